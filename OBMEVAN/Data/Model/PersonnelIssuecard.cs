/*
 * Serializable card issue record: create, change and delete operator and time fields with status,
 * the owning UserID_id, card number and password, effectiveness, failure and issue dates, a
 * boolean isvalid and a string cardstatus.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// personnel_issuecard:实体类
    /// </summary>
    [Serializable]
    public class PersonnelIssuecard
    {
        #region Model
        public int id { get; set; }
        public string change_operator { get; set; }
        public DateTime change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime delete_time { get; set; }
        public int status { get; set; }
        public int UserID_id { get; set; }
        public string cardno { get; set; }
        public DateTime effectivenessdate { get; set; }
        /// <summary>
        /// isvalid and cardstatus are stored separately, and nothing here keeps them consistent
        /// with each other.
        /// </summary>
        public bool isvalid { get; set; }
        public string cardpwd { get; set; }
        public DateTime failuredate { get; set; }
        public string cardstatus { get; set; }
        public DateTime issuedate { get; set; }
        #endregion Model
    }
}
