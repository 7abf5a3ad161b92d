/*
 * Serializable entity for one person record with contact, job, access and credential fields, all
 * plain auto-properties with no validation. Photo is a byte array held by reference. TimeZones is
 * a single string here, unlike the UInt16 array in User_TFT, so any split into separate zones
 * happens outside this class.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// USERINFO:实体类
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        #region Model
        public int UserId { get; set; }
        public string SSN { get; set; }
        public string Title { get; set; }
        public string Pager { get; set; }
        /// <summary>
        /// Birthday and HiredDay cannot be null and read DateTime.MinValue when unset. AccStartDate
        /// and AccEndDate below are nullable and can mark an absent value with null.
        /// </summary>
        public DateTime Birthday { get; set; }
        public DateTime HiredDay { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string OPhone { get; set; }
        public string FPhone { get; set; }
        public int DefaultDeptId { get; set; }
        public short HoliDay { get; set; }
        public string MinZu { get; set; }
        public string MVerifyPass { get; set; }
        public byte[] Photo { get; set; }
        public int Status { get; set; }
        public string LastName { get; set; }
        public int AccGroup { get; set; }
        public string TimeZones { get; set; }
        public string Education { get; set; }
        public int MorecardGroupId { get; set; }
        public DateTime? AccStartDate { get; set; }
        public DateTime? AccEndDate { get; set; }
        public string BirthPlace { get; set; }
        public string Political { get; set; }
        public string Contry { get; set; }
        public int HireType { get; set; }
        public string Email { get; set; }
        public string HomeAddress { get; set; }
        public int EmpType { get; set; }
        public int Privilege { get; set; }
        public string DeptName { get; set; }
        public string BadgeNumber { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// PassWord, MVerifyPass and CardNo are plain strings stored exactly as given.
        /// </summary>
        public string PassWord { get; set; }
        public string CardNo { get; set; }
        public string IdentityCard { get; set; }
        #endregion Model
    }
}
