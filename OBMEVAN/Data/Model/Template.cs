/*
 * Serializable entity for one stored biometric template: template and bitmap data are byte arrays,
 * and operator and time fields are named for create, change and delete. Accessors are plain, so
 * arrays are shared by reference, not copied. The non-nullable DateTime fields read
 * DateTime.MinValue when never set.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// Template:实体类
    /// </summary>
    [Serializable]
    public class Template
    {
        #region Model
        public int TEMPLATEID { get; set; }
        public int USERID { get; set; }
        public int FINGERID { get; set; }
        public byte[] TempPlate { get; set; }
        public byte[] TEMPLATE2 { get; set; }
        public byte[] BITMAPPICTURE { get; set; }
        public byte[] BITMAPPICTURE2 { get; set; }
        public byte[] BITMAPPICTURE3 { get; set; }
        public byte[] BITMAPPICTURE4 { get; set; }
        public string EMACHINENUM { get; set; }
        public byte[] TEMPLATE1 { get; set; }
        public short Flag { get; set; }
        public byte[] TEMPLATE4 { get; set; }
        public byte[] TEMPLATE3 { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        /// <summary>
        /// status, Valid, SN and bio_type are plain ints with no checks; their codes are
        /// interpreted by whatever reads them.
        /// </summary>
        public int status { get; set; }
        public int Valid { get; set; }
        public string Fpversion { get; set; }
        public int bio_type { get; set; }
        public int SN { get; set; }
        public DateTime UTime { get; set; }
        public short USETYPE { get; set; }
        public short DivisionFP { get; set; }
        /// <summary>
        /// 人员编号 (不存 TEMPLATE 表)
        /// </summary>
        public string Pin { get; set; }
        #endregion Model
    }
}
