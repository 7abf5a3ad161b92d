/*
 * Reads and writes rows of the USERINFO table and keeps several related tables in step with it.
 * Single-row work goes through DbHelperSQL, using either SqlParameter arrays or SQL text with
 * values spliced in. The list forms of Add and Update instead walk an ADODB recordset opened on
 * DbHelperADODB.ConnectionString. Add and Update, in both forms, pick the MVerifyPass or PASSWORD
 * column by AccCommon.IsECardTong and store Privilege.EMPPrivilege as Privilege.User, which
 * DataConvert maps back when a row is read. Comma-separated id lists pass through ToIdList before
 * they reach SQL, and Delete and DeleteList also clear the user's rows in personnel_issuecard,
 * acc_firstopen_emp, acc_levelset_emp, TEMPLATE and FingerVein.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Utils;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Const;
using ADODB;

namespace OBMEVAN.Data.SqlDbDAL
{
    /// <summary>
    /// Implements IUserInfo against the USERINFO table. It declares no fields, so an instance
    /// carries no state from one call to the next and each method works through the static helpers
    /// on its own.
    /// </summary>
    public class UserInfoDal : IUserInfo
    {
        public UserInfoDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// Hands the USERID column and the USERINFO table to DbHelperSQL.GetMaxID; what comes back
        /// for an empty table is decided by that helper.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("USERID", "USERINFO");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int USERID)
        {
            // Builds a count query for one USERID with a typed Int parameter and lets
            // DbHelperSQL.Exists turn that count query into the bool.
            var strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where USERID=@p_USERID");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_USERID", SqlDbType.Int,4)			};
            parameters[0].Value = USERID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 判断编号是否已存在
        /// </summary>
        public bool ExistsBadgenumber(string number)
        {
            var strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // The placeholder is named @p_USERID but carries the badge number; the name in the SQL
            // text and in the SqlParameter must match, so rename both together if either changes.
            strSql.Append(" where Badgenumber=@p_USERID");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_USERID", SqlDbType.NVarChar,20)			};
            parameters[0].Value = number;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 判断身份证号码是否已存在
        /// </summary>
        public bool ExistsIdentitycard(string IDnumber)
        {
            var strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // Same count pattern as Exists, matched on the identitycard column with an NVarChar
            // parameter of size 50.
            strSql.Append(" where identitycard=@p_identitycard");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_identitycard", SqlDbType.NVarChar,50)			};
            parameters[0].Value = IDnumber;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        } 

        /// <summary>
        /// 判断CardNo是否已存在
        /// </summary>
        public bool ExistsCardNo(string cardno)
        {
            var strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            strSql.Append(" where CardNo=@p_CardNo");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_CardNo", SqlDbType.NVarChar)			};
            parameters[0].Value = cardno;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到人员
        /// </summary>
        public int GetUserID(string number)
        {
            var strSql = new StringBuilder();
            strSql.Append("select USERID");
            strSql.Append(" FROM USERINFO ");
            // The badge number is spliced into the text instead of being parameterized, so each
            // single quote is doubled to keep the value inside the literal, and null becomes an
            // empty string; for A'1 the clause reads Badgenumber='A''1'.
            strSql.Append(" where Badgenumber='" + (number ?? "").Replace("'", "''") + "'");
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
            // A null or DBNull result is reported as -1, which callers must read as "no such badge
            // number"; any other result is turned back into an int through its text.
            if (Object.Equals(obj, null) || Object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            return int.Parse(obj.ToString());
        }
        /// <summary>
        /// 判断部门是否被员工使用
        /// </summary>
        public bool ExistsDept(int deptID)
        {
            var strSql = new StringBuilder();
            strSql.Append("select count(1) from USERINFO");
            // Counts users whose DEFAULTDEPTID equals deptID; the department table itself is not
            // read here.
            strSql.Append(" where DEFAULTDEPTID=@p_DEFAULTDEPTID");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_DEFAULTDEPTID", SqlDbType.Int)			};
            parameters[0].Value = deptID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 判断照片的格式是否可用
        /// </summary>
        private bool IsPicture(UserInfo model)
        {
            // Reads the first two bytes of Photo and rejects the photo only when both are zero.
            // Each byte's decimal text is appended, and "00" can only come from 0 followed by 0,
            // because any other byte gives longer text (0 then 10 gives "010"). A Photo shorter
            // than two bytes makes ReadByte throw, and the catch turns that, like any other
            // exception, into false.
            try
            {
                var photo = new System.IO.MemoryStream(model.Photo);
                var reader = new System.IO.BinaryReader(photo);
                string code;
                byte b;
                var byData = new byte[2];

                b = reader.ReadByte();
                byData[0] = b;
                code = b.ToString();

                b = reader.ReadByte();
                byData[1] = b;
                code += b.ToString();
                reader.Close();

                if (code == "00")
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// ADODBBulkAdd
        /// </summary>
        public int Add(List<UserInfo> list)
        {
            // A null or empty list returns 0 before any connection is opened.
            if (list == null || list.Count <= 0)
            {
                return 0;
            }
            string connStr = DbHelperADODB.ConnectionString;
            var conn = new ADODB.Connection();
            var rs = new ADODB.Recordset();
            int value = 0;
            try
            {
                conn.Open(connStr, "", "", 0);
                // Opens the whole UserInfo table as a keyset cursor with optimistic locking
                // (adCmdTable), which lets AddNew and Update append rows one by one without an
                // insert statement.
                rs.Open("UserInfo", conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdTable);
                // Missing.Value fills the optional COM arguments, so AddNew and Update are called
                // with no field list and no values, and the Fields assignments supply the data
                // instead.
                object missing = System.Reflection.Missing.Value;

                foreach (UserInfo model in list)
                {
                    // Starts a new pending row for this model; the Fields assignments below fill
                    // it and rs.Update at the end of the loop writes it.
                    rs.AddNew(missing, missing);
                    rs.Fields["Badgenumber"].Value = model.BadgeNumber;

                    // Null or empty SSN is stored as the text "0". Gender, TITLE, PAGER, street,
                    // CITY, STATE, ZIP, OPHONE, FPHONE and MINZU get an empty string in that case.
                    // These are the same defaults that the single-row Add applies to those fields.
                    if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                    {
                        rs.Fields["SSN"].Value = "0";
                    }
                    else
                    {
                        rs.Fields["SSN"].Value = model.SSN;
                    }
                    if (model.Name == null || string.IsNullOrEmpty(model.Name))
                    {
                        rs.Fields["Name"].Value = model.Name;
                    }
                    else
                    {
                        rs.Fields["Name"].Value = model.Name;
                    }
                    if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                    {
                        rs.Fields["Gender"].Value = "";
                    }
                    else
                    {
                        rs.Fields["Gender"].Value = model.Gender;
                    }
                    if (model.Title == null || string.IsNullOrEmpty(model.Title))
                    {
                        rs.Fields["TITLE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["TITLE"].Value = model.Title;
                    }
                    if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                    {
                        rs.Fields["PAGER"].Value = "";
                    }
                    else
                    {
                        rs.Fields["PAGER"].Value = model.Pager;
                    }
                    // Dates and the department id are copied as they stand; no default is
                    // substituted for them.
                    rs.Fields["BIRTHDAY"].Value = model.Birthday;
                    rs.Fields["HIREDDAY"].Value = model.HiredDay;
                    if (model.Street == null || string.IsNullOrEmpty(model.Street))
                    {
                        rs.Fields["street"].Value = "";
                    }
                    else
                    {
                        rs.Fields["street"].Value = model.Street;
                    }

                    if (model.City == null || string.IsNullOrEmpty(model.City))
                    {
                        rs.Fields["CITY"].Value = "";
                    }
                    else
                    {
                        rs.Fields["CITY"].Value = model.City;
                    }
                    if (model.State == null || string.IsNullOrEmpty(model.State))
                    {
                        rs.Fields["STATE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["STATE"].Value = model.State;
                    }
                    if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                    {
                        rs.Fields["ZIP"].Value = "";
                    }
                    else
                    {
                        rs.Fields["ZIP"].Value = model.Zip;
                    }
                    if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                    {
                        rs.Fields["OPHONE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["OPHONE"].Value = model.OPhone;
                    }
                    if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                    {
                        rs.Fields["FPHONE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["FPHONE"].Value = model.FPhone;
                    }
                    rs.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                    rs.Fields["HOLIDAY"].Value = model.HoliDay;
                    if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                    {
                        rs.Fields["MINZU"].Value = "";
                    }
                    else
                    {
                        rs.Fields["MINZU"].Value = model.MinZu;
                    }
                    // When AccCommon.IsECardTong is 1 the password goes to MVerifyPass and
                    // PASSWORD is not assigned; otherwise it is the reverse. A null password
                    // becomes an empty string in either case.
                    if (AccCommon.IsECardTong == 1)
                    {
                        rs.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                    }
                    else
                    {
                        rs.Fields["PASSWORD"].Value = model.PassWord ?? "";
                    }
                    
                    // A null photo, or one that IsPicture rejects, is stored as DBNull, so photo
                    // data whose first two bytes are both zero never reaches the table through
                    // this path.
                    if (model.Photo == null)
                    {
                        rs.Fields["PHOTO"].Value = DBNull.Value;
                    }
                    else if (!IsPicture(model))
                    {
                        rs.Fields["PHOTO"].Value = DBNull.Value;
                    }
                    else
                    {
                        rs.Fields["PHOTO"].Value = model.Photo;
                    }

                    // The remaining fields are copied with no null or empty substitution, unlike
                    // the text fields above.
                    rs.Fields["CardNo"].Value = model.CardNo;
                    rs.Fields["status"].Value = model.Status;
                    rs.Fields["lastname"].Value = model.LastName;
                    rs.Fields["AccGroup"].Value = model.AccGroup;
                    rs.Fields["TimeZones"].Value = model.TimeZones;
                    rs.Fields["identitycard"].Value = model.IdentityCard;
                    rs.Fields["Education"].Value = model.Education;
                    rs.Fields["morecard_group_id"].Value = model.MorecardGroupId;
                    rs.Fields["acc_startdate"].Value = model.AccStartDate;
                    rs.Fields["acc_enddate"].Value = model.AccEndDate;
                    rs.Fields["birthplace"].Value = model.BirthPlace;
                    rs.Fields["Political"].Value = model.Political;
                    rs.Fields["contry"].Value = model.Contry;
                    rs.Fields["hiretype"].Value = model.HireType;
                    rs.Fields["email"].Value = model.Email;
                    rs.Fields["homeaddress"].Value = model.HomeAddress;
                    rs.Fields["emptype"].Value = model.EmpType;
                    // Privilege.EMPPrivilege is written as Privilege.User, and DataConvert turns
                    // User back into EMPPrivilege on read, so this path never stores EMPPrivilege
                    // itself.
                    if (model.Privilege == (int)Privilege.EMPPrivilege)
                    {
                        rs.Fields["privilege"].Value = (int)Privilege.User;
                    }
                    else
                    {
                        rs.Fields["privilege"].Value = model.Privilege;
                    }
                    
                    // Writes the pending row; value counts only the rows that reached this point,
                    // so it equals list.Count when the loop finishes without an exception.
                    rs.Update(missing, missing);
                    value++;
                }
                rs.Close();
                conn.Close();
                return value;
            }
            catch (Exception ex)
            {
                // Any exception is logged through LogServer with its message, and the method
                // answers 0 whatever count had been reached. Rows already written by rs.Update are
                // not removed here.
                LogServer.Log("Add UserList Failed:" + ex.Message, true);
                return 0;
            }
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(UserInfo model)
        {
            // The values list holds 37 placeholders, matched by name to the 37 parameters below.
            // The column list switches between MVerifyPass and [PASSWORD] on
            // AccCommon.IsECardTong, while the placeholder stays @p_PASSWORD, so one parameter
            // feeds whichever column is chosen. USERID is not in the list, so the database assigns
            // it.
            var strSql = new StringBuilder();
            strSql.Append("insert into USERINFO(");
            strSql.Append("Badgenumber,SSN,Name,Gender,TITLE,PAGER,BIRTHDAY,HIREDDAY,street,CITY,STATE,ZIP,OPHONE,FPHONE,DEFAULTDEPTID,HOLIDAY,MINZU," +
                          (AccCommon.IsECardTong == 1 ? "MVerifyPass," : "[PASSWORD],") + 
                          "PHOTO,CardNo,status,lastname,AccGroup,TimeZones,identitycard,Education,morecard_group_id,acc_startdate,acc_enddate,birthplace,Political,contry,hiretype,email,homeaddress,emptype,privilege)");
            strSql.Append(" values (");
            strSql.Append("@p_Badgenumber,@p_SSN,@p_Name,@p_Gender,@p_TITLE,@p_PAGER,@p_BIRTHDAY,@p_HIREDDAY,@p_street,@p_CITY,@p_STATE,@p_ZIP,@p_OPHONE,@p_FPHONE,@p_DEFAULTDEPTID,@p_HOLIDAY,@p_MINZU,@p_PASSWORD,@p_PHOTO,@p_CardNo,@p_status,@p_lastname,@p_AccGroup,@p_TimeZones,@p_identitycard,@p_Education,@p_morecard_group_id,@p_acc_startdate,@p_acc_enddate,@p_birthplace,@p_Political,@p_contry,@p_hiretype,@p_email,@p_homeaddress,@p_emptype,@p_privilege)");
            SqlParameter[] parameters =
                {
                    new SqlParameter("@p_Badgenumber", SqlDbType.NVarChar,20),
                    new SqlParameter("@p_SSN", SqlDbType.NVarChar,20),
                    new SqlParameter("@p_Name", SqlDbType.NVarChar,40),
                    new SqlParameter("@p_Gender", SqlDbType.NVarChar,8),
                    new SqlParameter("@p_TITLE", SqlDbType.NVarChar,20),
                    new SqlParameter("@p_PAGER",SqlDbType.NVarChar,20),
                    new SqlParameter("@p_BIRTHDAY",SqlDbType.DateTime),
                    new SqlParameter("@p_HIREDDAY",SqlDbType.DateTime),
                    new SqlParameter("@p_street",SqlDbType.NVarChar,80),
                    new SqlParameter("@p_CITY",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_STATE",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_ZIP",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_OPHONE",SqlDbType.NVarChar,20),
                    new SqlParameter("@p_FPHONE",SqlDbType.NVarChar,20),
                    new SqlParameter("@p_DEFAULTDEPTID",SqlDbType.Int),
                    new SqlParameter("@p_HOLIDAY",SqlDbType.SmallInt),
                    new SqlParameter("@p_MINZU",SqlDbType.NVarChar,8),
                    new SqlParameter("@p_PASSWORD",SqlDbType.NVarChar,20),
                    new SqlParameter("@p_PHOTO",SqlDbType.Binary),
                    new SqlParameter("@p_CardNo",SqlDbType.NVarChar, 20),
                    new SqlParameter("@p_status", SqlDbType.Int,4),
                    new SqlParameter("@p_lastname", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_AccGroup", SqlDbType.Int,4),
                    new SqlParameter("@p_TimeZones", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_identitycard",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_Education", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_morecard_group_id", SqlDbType.Int,4),
                    new SqlParameter("@p_acc_startdate", SqlDbType.DateTime),
                    new SqlParameter("@p_acc_enddate", SqlDbType.DateTime),
                    new SqlParameter("@p_birthplace", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_Political", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_contry", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_hiretype", SqlDbType.Int,4),
                    new SqlParameter("@p_email", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_homeaddress", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_emptype", SqlDbType.Int,4),
                    new SqlParameter("@p_privilege", SqlDbType.Int,4)
                };
            // Values are set by array index, so the parameter order above and these indices must
            // stay in step; inserting a parameter shifts every later index by one.
            parameters[0].Value = model.BadgeNumber;
            // Null or empty SSN becomes "0", and the other optional text fields become "", so none
            // of these parameters is sent with a null value.
            if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
            {
                parameters[1].Value = "0";
            }
            else
            {
                parameters[1].Value = model.SSN;
            }
            if (model.Name == null || string.IsNullOrEmpty(model.Name))
            {
                parameters[2].Value = "";
            }
            else
            {
                parameters[2].Value = model.Name;
            }
            if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
            {
                parameters[3].Value = "";
            }
            else
            {
                parameters[3].Value = model.Gender;
            }
            if (model.Title == null || string.IsNullOrEmpty(model.Title))
            {
                parameters[4].Value = "";
            }
            else
            {
                parameters[4].Value = model.Title;
            }
            if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
            {
                parameters[5].Value = "";
            }
            else
            {
                parameters[5].Value = model.Pager;
            }
            parameters[6].Value = model.Birthday;
            parameters[7].Value = model.HiredDay;
            if (model.Street == null || string.IsNullOrEmpty(model.Street))
            {
                parameters[8].Value = "";
            }
            else
            {
                parameters[8].Value = model.Street;
            }

            if (model.City == null || string.IsNullOrEmpty(model.City))
            {
                parameters[9].Value = "";
            }
            else
            {
                parameters[9].Value = model.City;
            }
            if (model.State == null || string.IsNullOrEmpty(model.State))
            {
                parameters[10].Value = "";
            }
            else
            {
                parameters[10].Value = model.State;
            }
            if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
            {
                parameters[11].Value = "";
            }
            else
            {
                parameters[11].Value = model.Zip;
            }
            if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
            {
                parameters[12].Value = "";
            }
            else
            {
                parameters[12].Value = model.OPhone;
            }
            if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
            {
                parameters[13].Value = "";
            }
            else
            {
                parameters[13].Value = model.FPhone;
            }
            parameters[14].Value = model.DefaultDeptId;
            parameters[15].Value = model.HoliDay;
            if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
            {
                parameters[16].Value = "";
            }
            else
            {
                parameters[16].Value = model.MinZu;
            }
            // Index 17 is the @p_PASSWORD slot. It takes MVerifyPass or PassWord to match the
            // column that was chosen in the insert text, and null becomes "".
            if (AccCommon.IsECardTong == 1)
            {
                parameters[17].Value = model.MVerifyPass ?? "";
            }
            else
            {
                parameters[17].Value = model.PassWord ?? "";
            }
            
            // A null photo, or one that IsPicture rejects, is sent as DBNull; only a photo whose
            // first two bytes are not both zero is stored.
            if (model.Photo == null)
            {
                parameters[18].Value = DBNull.Value;
            }
            else if (!IsPicture(model))
            {
                parameters[18].Value = DBNull.Value;
            }
            else
            {
                parameters[18].Value = model.Photo;
            }
            // From CardNo onward the values go in as they stand, with no empty-string defaults.
            parameters[19].Value = model.CardNo;
            parameters[20].Value = model.Status;
            parameters[21].Value = model.LastName;
            parameters[22].Value = model.AccGroup;
            parameters[23].Value = model.TimeZones;
            parameters[24].Value = model.IdentityCard;
            parameters[25].Value = model.Education;
            parameters[26].Value = model.MorecardGroupId;
            parameters[27].Value = model.AccStartDate;
            parameters[28].Value = model.AccEndDate;
            parameters[29].Value = model.BirthPlace;
            parameters[30].Value = model.Political;
            parameters[31].Value = model.Contry;
            parameters[32].Value = model.HireType;
            parameters[33].Value = model.Email;
            parameters[34].Value = model.HomeAddress;
            parameters[35].Value = model.EmpType;

            // EMPPrivilege is stored as User, matching the list form of Add and the reverse
            // mapping in DataConvert.
            if (model.Privilege == (int)Privilege.EMPPrivilege)
            {
                parameters[36].Value = (int)Privilege.User;
            }
            else
            {
                parameters[36].Value = model.Privilege;
            }

            // Returns DbHelperSQL.ExecuteSql's result unchanged. The insert text selects nothing
            // back, so a caller that needs the new USERID can look it up with GetUserID by badge
            // number.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 分配多个人员给指定的组
        /// </summary>
        public void AddMutilGroup(int groupid, string userIDlist)
        {
            // ToIdList parses every id, so a malformed list throws before the update runs. With
            // groupid 3 and list "5, 9", the statement ends in morecard_group_id=3 where USERID
            // in(5,9).
            userIDlist = ToIdList(userIDlist);
            var strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=" + groupid);
            strSql.Append(" where USERID in(" + userIDlist + ") ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 批量从指定组删除
        /// </summary>
        public void DelMutilGroup(int groupid)
        {
            // Resets morecard_group_id to 0 for every user now in groupid, which is the same
            // statement that DeleteGroupID(int) runs.
            var strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            strSql.Append(" where morecard_group_id =" + groupid + " ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        /// <summary>
        /// 批量从指定组中删除
        /// </summary>
        public void DelMutilGroup(string userIDlist)
        {
            // Resets morecard_group_id to 0 for the listed users, whatever group each of them was
            // in.
            userIDlist = ToIdList(userIDlist);
            var strSql = new StringBuilder();
            strSql.Append(" update USERINFO set ");
            strSql.Append(" morecard_group_id=0 ");
            strSql.Append(" where USERID in(" + userIDlist + ") ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(UserInfo model)
        {
            // Rewrites every column except Badgenumber and USERID, so the badge number cannot be
            // changed here and USERID only selects the row. Unlike Add, the text fields go in as
            // they stand, with no "" or "0" defaults; only the password falls back to "".
            var strSql = new StringBuilder();
            strSql.Append("update USERINFO set ");
            strSql.Append("SSN=@p_SSN,");
            strSql.Append("Name=@p_Name,");
            strSql.Append("Gender=@p_Gender,");
            strSql.Append("TITLE=@p_TITLE,");
            strSql.Append("PAGER=@p_PAGER,");
            strSql.Append("BIRTHDAY=@p_BIRTHDAY,");
            strSql.Append("HIREDDAY=@p_HIREDDAY,");
            strSql.Append("street=@p_street,");
            strSql.Append("CITY=@p_CITY,");
            strSql.Append("STATE=@p_STATE,");
            strSql.Append("ZIP=@p_ZIP,");
            strSql.Append("OPHONE=@p_OPHONE,");
            strSql.Append("FPHONE=@p_FPHONE,");
            strSql.Append("DEFAULTDEPTID=@p_DEFAULTDEPTID,");
            strSql.Append("HOLIDAY=@p_HOLIDAY,");
            strSql.Append("MINZU=@p_MINZU,");
            // This is the same switch as in Add: the bracketed column is MVerifyPass or PASSWORD,
            // and @p_PASSWORD feeds either one.
            strSql.Append(AccCommon.IsECardTong == 1 ? "[MVerifyPass]=@p_PASSWORD," : "[PASSWORD]=@p_PASSWORD,");
            strSql.Append("PHOTO=@p_PHOTO,");
            strSql.Append("CardNo=@p_CardNo,");
            strSql.Append("status=@p_status,");
            strSql.Append("lastname=@p_lastname,");
            strSql.Append("AccGroup=@p_AccGroup,");
            strSql.Append("TimeZones=@p_TimeZones,");
            strSql.Append("identitycard=@p_identitycard,");
            strSql.Append("Education=@p_Education,");
            strSql.Append("morecard_group_id=@p_morecard_group_id,");
            strSql.Append("acc_startdate=@p_acc_startdate,");
            strSql.Append("acc_enddate=@p_acc_enddate,");
            strSql.Append("birthplace=@p_birthplace,");
            strSql.Append("Political=@p_Political,");
            strSql.Append("contry=@p_contry,");
            strSql.Append("hiretype=@p_hiretype,");
            strSql.Append("email=@p_email,");
            strSql.Append("homeaddress=@p_homeaddress,");
            strSql.Append("emptype=@p_emptype,");
            strSql.Append("privilege=@p_privilege");
            strSql.Append(" where USERID=@p_USERID");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_SSN", SqlDbType.NVarChar,20),
					new SqlParameter("@p_Name", SqlDbType.NVarChar,40),
					new SqlParameter("@p_Gender", SqlDbType.NVarChar,8),
					new SqlParameter("@p_TITLE", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PAGER", SqlDbType.NVarChar,20),
					new SqlParameter("@p_BIRTHDAY", SqlDbType.DateTime),
					new SqlParameter("@p_HIREDDAY", SqlDbType.DateTime),
					new SqlParameter("@p_street", SqlDbType.NVarChar,80),
					new SqlParameter("@p_CITY", SqlDbType.NVarChar,50),
					new SqlParameter("@p_STATE", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ZIP", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_OPHONE", SqlDbType.NVarChar,20),
                    new SqlParameter("@p_FPHONE", SqlDbType.NVarChar,20),
                    new SqlParameter("@p_DEFAULTDEPTID", SqlDbType.Int),
					new SqlParameter("@p_HOLIDAY", SqlDbType.SmallInt),
					new SqlParameter("@p_MINZU", SqlDbType.NVarChar,8),
					new SqlParameter("@p_PASSWORD", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PHOTO", SqlDbType.Binary),
					new SqlParameter("@p_CardNo", SqlDbType.NVarChar,20),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_lastname", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_AccGroup", SqlDbType.Int,4),
                    new SqlParameter("@p_TimeZones", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_identitycard", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_Education", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_morecard_group_id", SqlDbType.Int,4),
                    new SqlParameter("@p_acc_startdate",SqlDbType.DateTime),
                    new SqlParameter("@p_acc_enddate",SqlDbType.DateTime),
                    new SqlParameter("@p_birthplace",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_Political",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_contry",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_hiretype",SqlDbType.Int,4),
                    new SqlParameter("@p_email", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_homeaddress", SqlDbType.NVarChar,50),
                    new SqlParameter("@p_emptype",SqlDbType.Int,4),
                    new SqlParameter("@p_privilege",SqlDbType.Int,4),
					new SqlParameter("@p_USERID", SqlDbType.Int,4)
                      
                };
            // Indices here run one lower than in Add because Badgenumber is absent, and USERID
            // comes last at index 36.
            parameters[0].Value = model.SSN;
            parameters[1].Value = model.Name;
            parameters[2].Value = model.Gender;
            parameters[3].Value = model.Title;
            parameters[4].Value = model.Pager;
            parameters[5].Value = model.Birthday;
            parameters[6].Value = model.HiredDay;
            parameters[7].Value = model.Street;
            parameters[8].Value = model.City;
            parameters[9].Value = model.State;
            parameters[10].Value = model.Zip;
            parameters[11].Value = model.OPhone;
            parameters[12].Value = model.FPhone;
            parameters[13].Value = model.DefaultDeptId;
            parameters[14].Value = model.HoliDay;
            parameters[15].Value = model.MinZu;
            // Index 16 takes MVerifyPass or PassWord to match the column named in the SET list;
            // null becomes "".
            if (AccCommon.IsECardTong == 1)
            {
                parameters[16].Value = model.MVerifyPass ?? "";
            }
            else
            {
                parameters[16].Value = model.PassWord ?? "";
            }
            
            // A null photo, or one that IsPicture rejects, is written as DBNull, which overwrites
            // any photo already stored for that user.
            if (model.Photo == null)
            {
                parameters[17].Value = DBNull.Value;
            }
            else if (!IsPicture(model))
            {
                parameters[17].Value = DBNull.Value;
            }
            else
            {
                parameters[17].Value = model.Photo;
            }
            parameters[18].Value = model.CardNo;
            parameters[19].Value = model.Status;
            parameters[20].Value = model.LastName;
            parameters[21].Value = model.AccGroup;
            parameters[22].Value = model.TimeZones;
            parameters[23].Value = model.IdentityCard;
            parameters[24].Value = model.Education;
            parameters[25].Value = model.MorecardGroupId;
            parameters[26].Value = model.AccStartDate;
            parameters[27].Value = model.AccEndDate;
            parameters[28].Value = model.BirthPlace;
            parameters[29].Value = model.Political;
            parameters[30].Value = model.Contry;
            parameters[31].Value = model.HireType;
            parameters[32].Value = model.Email;
            parameters[33].Value = model.HomeAddress;
            parameters[34].Value = model.EmpType;
            // EMPPrivilege is stored as User, as in every Add and Update path.
            if (model.Privilege == (int)Privilege.EMPPrivilege)
            {
                parameters[35].Value = (int)Privilege.User;
            }
            else
            {
                parameters[35].Value = model.Privilege;
            }

            parameters[36].Value = model.UserId;

            // Answers true when ExecuteSql reports more than zero rows, so a UserId with no
            // matching row gives false.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        public bool Update(List<UserInfo> list)
        {
            // value counts the models whose row was found and rewritten. The method answers true
            // when at least one was, and false for an empty list, an exception, or a list with no
            // matching ids.
            int value = 0;
            if (list == null || list.Count <= 0)
            {
                return false;
            }
            string connStr =DbHelperADODB.ConnectionString;
            var conn = new ADODB.Connection();
            Recordset rs = null;
            try
            {
                conn.Open(connStr, "", "", 0);

                object missing = System.Reflection.Missing.Value;
                // UserId is an int, so formatting it into this select yields digits only; each
                // model gets its own recordset holding at most its own row.
                const string selStr = "Select * from UserInfo where UserId = {0}";
                foreach (UserInfo model in list)
                {
                    // The previous model's recordset is closed before a new one is opened on the
                    // same connection, so at most one recordset is open at a time.
                    if (rs != null && rs.State != 0)
                    {
                        rs.Close();
                        rs = null;
                    }
                    rs = new Recordset();
                    rs.Open(string.Format(selStr, model.UserId), conn, CursorTypeEnum.adOpenKeyset, LockTypeEnum.adLockOptimistic, (int)CommandTypeEnum.adCmdText);
                    // A model whose UserId matches no row is skipped without error and is not
                    // counted.
                    if (rs.RecordCount <= 0)
                    {
                        continue;
                    }
                    // The defaults match Add(List): SSN becomes "0" when null or empty, and the
                    // optional text fields below become "".
                    if (model.SSN == null || string.IsNullOrEmpty(model.SSN))
                    {
                        rs.Fields["SSN"].Value = "0";
                    }
                    else
                    {
                        rs.Fields["SSN"].Value = model.SSN;
                    }
                    if (model.Name == null || string.IsNullOrEmpty(model.Name))
                    {
                        rs.Fields["Name"].Value = model.Name;
                    }
                    else
                    {
                        rs.Fields["Name"].Value = model.Name;
                    }
                    if (model.Gender == null || string.IsNullOrEmpty(model.Gender))
                    {
                        rs.Fields["Gender"].Value = "";
                    }
                    else
                    {
                        rs.Fields["Gender"].Value = model.Gender;
                    }
                    if (model.Title == null || string.IsNullOrEmpty(model.Title))
                    {
                        rs.Fields["TITLE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["TITLE"].Value = model.Title;
                    }
                    if (model.Pager == "" || string.IsNullOrEmpty(model.Pager))
                    {
                        rs.Fields["PAGER"].Value = "";
                    }
                    else
                    {
                        rs.Fields["PAGER"].Value = model.Pager;
                    }
                    // Dates, the department id and HOLIDAY are copied straight onto the existing
                    // row.
                    rs.Fields["BIRTHDAY"].Value = model.Birthday;
                    rs.Fields["HIREDDAY"].Value = model.HiredDay;
                    if (model.Street == null || string.IsNullOrEmpty(model.Street))
                    {
                        rs.Fields["street"].Value = "";
                    }
                    else
                    {
                        rs.Fields["street"].Value = model.Street;
                    }

                    if (model.City == null || string.IsNullOrEmpty(model.City))
                    {
                        rs.Fields["CITY"].Value = "";
                    }
                    else
                    {
                        rs.Fields["CITY"].Value = model.City;
                    }
                    if (model.State == null || string.IsNullOrEmpty(model.State))
                    {
                        rs.Fields["STATE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["STATE"].Value = model.State;
                    }
                    if (model.Zip == null || string.IsNullOrEmpty(model.Zip))
                    {
                        rs.Fields["ZIP"].Value = "";
                    }
                    else
                    {
                        rs.Fields["ZIP"].Value = model.Zip;
                    }
                    if (model.OPhone == null || string.IsNullOrEmpty(model.OPhone))
                    {
                        rs.Fields["OPHONE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["OPHONE"].Value = model.OPhone;
                    }
                    if (model.FPhone == null || string.IsNullOrEmpty(model.FPhone))
                    {
                        rs.Fields["FPHONE"].Value = "";
                    }
                    else
                    {
                        rs.Fields["FPHONE"].Value = model.FPhone;
                    }
                    rs.Fields["DEFAULTDEPTID"].Value = model.DefaultDeptId;
                    rs.Fields["HOLIDAY"].Value = model.HoliDay;
                    if (model.MinZu == null || string.IsNullOrEmpty(model.MinZu))
                    {
                        rs.Fields["MINZU"].Value = "";
                    }
                    else
                    {
                        rs.Fields["MINZU"].Value = model.MinZu;
                    }
                    // The password goes to MVerifyPass or PASSWORD by AccCommon.IsECardTong, and
                    // null becomes "".
                    if (AccCommon.IsECardTong == 1)
                    {
                        rs.Fields["MVerifyPass"].Value = model.MVerifyPass ?? "";
                    }
                    else
                    {
                        rs.Fields["PASSWORD"].Value = model.PassWord ?? "";
                    }
                    
                    // A null or rejected photo clears the stored photo to DBNull.
                    if (model.Photo == null)
                    {
                        rs.Fields["PHOTO"].Value = DBNull.Value;
                    }
                    else if (!IsPicture(model))
                    {
                        rs.Fields["PHOTO"].Value = DBNull.Value;
                    }
                    else
                    {
                        rs.Fields["PHOTO"].Value = model.Photo;
                    }

                    rs.Fields["CardNo"].Value = model.CardNo;
                    rs.Fields["status"].Value = model.Status;
                    rs.Fields["lastname"].Value = model.LastName;
                    rs.Fields["AccGroup"].Value = model.AccGroup;
                    rs.Fields["TimeZones"].Value = model.TimeZones;
                    rs.Fields["identitycard"].Value = model.IdentityCard;
                    rs.Fields["Education"].Value = model.Education;
                    rs.Fields["morecard_group_id"].Value = model.MorecardGroupId;
                    rs.Fields["acc_startdate"].Value = model.AccStartDate;
                    rs.Fields["acc_enddate"].Value = model.AccEndDate;
                    rs.Fields["birthplace"].Value = model.BirthPlace;
                    rs.Fields["Political"].Value = model.Political;
                    rs.Fields["contry"].Value = model.Contry;
                    rs.Fields["hiretype"].Value = model.HireType;
                    rs.Fields["email"].Value = model.Email;
                    rs.Fields["homeaddress"].Value = model.HomeAddress;
                    rs.Fields["emptype"].Value = model.EmpType;
                    // EMPPrivilege is written as User, as in the other writers.
                    if (model.Privilege == (int)Privilege.EMPPrivilege)
                    {
                        rs.Fields["privilege"].Value = (int)Privilege.User;
                    }
                    else
                    {
                        rs.Fields["privilege"].Value = model.Privilege;
                    }

                    // Writes the edited row back; value counts the models updated so far.
                    rs.Update(missing, missing);
                    value++;
                }
                // The last recordset and the connection are closed only while still open; a State
                // of 0 means closed.
                if (rs != null && rs.State != 0)
                {
                    rs.Close();
                }
                if (conn != null && conn.State != 0)
                {
                    conn.Close();
                }
            }
            catch (Exception exp)
            {
                // On failure, whichever of the two is still open is closed, and false is returned
                // no matter how many models were already written.
                if (rs != null && rs.State != 0)
                {
                    rs.Close();
                }
                if (conn != null && conn.State != 0)
                {
                    conn.Close();
                }
                string info = exp.Message;
                return false;
            }
            if (value > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 修改指定条件的记录
        /// </summary>
        /// <param name="FieldValues">字段/值,多个用逗号分开</param>
        /// <param name="filter">过滤条件，必须要有，如果修改符合指定条件的所有值，则传入“1=1”</param>
        public int UpdateFields(string FieldValues, string filter)
        {

            // FieldValues and filter are spliced in verbatim, so FieldValues must be a valid SET
            // list such as status=1,AccGroup=2 and filter a valid condition. A null or empty
            // filter drops the where clause, so it reaches every row just as 1=1 does. The row
            // count from ExecuteSql is returned.
            string strSql = string.Format("update userinfo set {0} {1}", FieldValues,
                string.IsNullOrEmpty(filter) ? "" : " where " + filter);
            int rows = DbHelperSQL.ExecuteSql(strSql);
            return rows;
        }

        

        /// <summary>
        /// 人员组删除后的修改人员组ID
        /// </summary>
        public void DeleteGroupID(int groupId)
        {
            var strSql = new StringBuilder();
            // groupId is an int, so the spliced text is digits only; for example, 4 gives where
            // morecard_group_id=4.
            strSql.Append("update USERINFO set morecard_group_id=0 where  morecard_group_id=" + groupId);
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }

        public void DeleteGroupID()
        {
            // There is no where clause, so every user's morecard_group_id becomes 0.
            var strSql = new StringBuilder();
            strSql.Append("update USERINFO set morecard_group_id=0 ");
            DbHelperSQL.ExecuteSql(strSql.ToString());
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int USERID)
        {

            // Deletes the user by a parameterized id. Only when a row was actually removed does it
            // go on to the related tables, so an unknown id changes nothing and gives false.
            var strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID=@p_USERID");
            SqlParameter[] parameters =
                {
					new SqlParameter("@p_USERID", SqlDbType.Int,4)			};
            parameters[0].Value = USERID;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                // USERID is an int, so the spliced text is digits only. The related tables name
                // the user id column differently (UserID_id, employee_id, USERID, UserID), so each
                // statement names its own column.
                DbHelperSQL.ExecuteSql("delete from personnel_issuecard where UserID_id=" + USERID + " ");
                DbHelperSQL.ExecuteSql("delete from acc_firstopen_emp where employee_id =" + USERID);
                DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where employee_id=" + USERID);
                DbHelperSQL.ExecuteSql("delete from TEMPLATE where USERID=" + USERID);
                DbHelperSQL.ExecuteSql("delete from FingerVein where UserID=" + USERID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string USERIDlist)
        {
            // ToIdList normalizes the list first, so a non-numeric id throws before anything is
            // deleted.
            USERIDlist = ToIdList(USERIDlist);
            var strSql = new StringBuilder();
            strSql.Append("delete from USERINFO ");
            strSql.Append(" where USERID in (" + USERIDlist + ")  ");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            // The related-table deletes run whatever the main delete reported, unlike Delete, so
            // ids already gone from USERINFO still have their related rows removed.
            DbHelperSQL.ExecuteSql("delete from acc_levelset_emp where employee_id in (" + USERIDlist + ") ");
            DbHelperSQL.ExecuteSql("delete from TEMPLATE where USERID in (" + USERIDlist + ") ");
            DbHelperSQL.ExecuteSql("delete from personnel_issuecard where UserID_id in (" + USERIDlist + ") ");
            DbHelperSQL.ExecuteSql("delete from acc_firstopen_emp where employee_id in (" + USERIDlist + ") ");
            DbHelperSQL.ExecuteSql("delete from FingerVein where UserID in (" + USERIDlist + ") ");
            // Answers true when at least one USERINFO row was removed.
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each id is parsed as a number, so text that is not an id list throws before any SQL is
        /// sent.
        /// </summary>
        private static string ToIdList(string idlist)
        {
            // For " 3, 7 ,12" the split gives three items, each trimmed and parsed, and they
            // rejoin as "3,7,12"; "+5" and "007" come back as "5" and "7". An empty string or a
            // trailing comma leaves an empty item that int.Parse rejects, and a null list throws
            // at Split.
            string[] items = idlist.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = int.Parse(items[i].Trim()).ToString();
            }
            return string.Join(",", items);
        }
        /// <summary>
        /// 数据转换（OBMEVAN.Data.IDAL专用）
        /// </summary>
        public UserInfo DataConvert(DataRow dr)
        {         
            // A column is copied only when its text is non-empty. A DBNull cell's ToString is
            // empty, so NULL columns leave the model's default value. Every column read here
            // except DEPTNAME must exist in the row, or the indexer throws; MVerifyPass is read
            // only when AccCommon.IsECardTong is 1.
            UserInfo model = new UserInfo();
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.UserId = int.Parse(dr["USERID"].ToString());
            }
            if (dr["Badgenumber"] != null && dr["Badgenumber"].ToString() != "")
            {
                // Line breaks are stripped from Badgenumber, Name, PASSWORD and CardNo, so 12
                // followed by \r\n becomes 12.
                model.BadgeNumber = (dr["Badgenumber"].ToString()).Replace("\n", "").Replace("\r", "");
            }
            if (dr["SSN"] != null && dr["SSN"].ToString() != "")
            {
                model.SSN = dr["SSN"].ToString();
            }
            if (dr["Name"] != null && dr["Name"].ToString() != "")
            {
                model.Name = dr["Name"].ToString().Replace("\n", "").Replace("\r", "");
            }
            if (dr["Gender"] != null && dr["Gender"].ToString() != "")
            {
                // Gender is upper-cased and trimmed, so " m" becomes "M".
                model.Gender = (dr["Gender"].ToString()).ToUpper().Trim();
            }
            if (dr["TITLE"] != null && dr["TITLE"].ToString() != "")
            {
                model.Title = dr["TITLE"].ToString();
            }
            if (dr["PAGER"] != null && dr["PAGER"].ToString() != "")
            {
                model.Pager = dr["PAGER"].ToString();
            }
            if (dr["BIRTHDAY"] != null && dr["BIRTHDAY"].ToString() != "")
            {
                // Dates round-trip through their text and DateTime.Parse, which uses the current
                // culture; text that does not parse throws.
                model.Birthday = DateTime.Parse(dr["BIRTHDAY"].ToString());
            }
            if (dr["HIREDDAY"] != null && dr["HIREDDAY"].ToString() != "")
            {
                model.HiredDay = DateTime.Parse(dr["HIREDDAY"].ToString());
            }
            if (dr["street"] != null && dr["street"].ToString() != "")
            {
                model.Street = dr["street"].ToString();
            }
            if (dr["CITY"] != null && dr["CITY"].ToString() != "")
            {
                model.City = dr["CITY"].ToString();
            }
            if (dr["STATE"] != null && dr["STATE"].ToString() != "")
            {
                model.State = dr["STATE"].ToString();
            }
            if (dr["ZIP"] != null && dr["ZIP"].ToString() != "")
            {
                model.Zip = dr["ZIP"].ToString();
            }
            if (dr["OPHONE"] != null && dr["OPHONE"].ToString() != "")
            {
                model.OPhone = dr["OPHONE"].ToString();
            }
            if (dr["FPHONE"] != null && dr["FPHONE"].ToString() != "")
            {
                model.FPhone = dr["FPHONE"].ToString();
            }
            if (dr["DEFAULTDEPTID"] != null && dr["DEFAULTDEPTID"].ToString() != "")
            {
                model.DefaultDeptId = int.Parse(dr["DEFAULTDEPTID"].ToString());
            }
            if (dr["HOLIDAY"] != null && dr["HOLIDAY"].ToString() != "")
            {
                // HOLIDAY is parsed as a short, matching the SmallInt parameter used on write; a
                // value outside the short range throws.
                model.HoliDay = short.Parse(dr["HOLIDAY"].ToString());
            }
            if (dr["MINZU"] != null&&dr["MINZU"].ToString()!="")
            {
                model.MinZu = dr["MINZU"].ToString();
            }
            // PASSWORD is always read, even when the writers use MVerifyPass instead, so the row
            // must carry this column in either mode.
            if (dr["PASSWORD"] != null&&dr["PASSWORD"].ToString()!="")
            {
                model.PassWord = (dr["PASSWORD"].ToString()).Replace("\n", "").Replace("\r", "");
            }
            if (AccCommon.IsECardTong == 1)
            {
                if (dr["MVerifyPass"] != null && dr["MVerifyPass"].ToString() != "")
                {
                    model.MVerifyPass = dr["MVerifyPass"].ToString();
                }
            }
            
            // A byte[] cell's ToString is its type name, never empty, so any stored photo passes
            // this test and is cast. The DBNull PHOTO column that GetList adds when photos are
            // left out is skipped here.
            if (dr["PHOTO"] != null && dr["PHOTO"].ToString() != "")
            {
                model.Photo = (byte[]) dr["PHOTO"];
            }
            if (dr["CardNo"] != null && dr["CardNo"].ToString() != "")
            {
                model.CardNo = (dr["CardNo"].ToString()).Replace("\n", "").Replace("\r", "");
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.Status = int.Parse(dr["status"].ToString());
            }
            if (dr["lastname"] != null && dr["lastname"].ToString() != "")
            {
                model.LastName = dr["lastname"].ToString();
            }
            if (dr["AccGroup"] != null && dr["AccGroup"].ToString() != "")
            {
                model.AccGroup = int.Parse(dr["AccGroup"].ToString());
            }
            if (dr["TimeZones"] != null && dr["TimeZones"].ToString() != "")
            {
                model.TimeZones = dr["TimeZones"].ToString();
            }
            if (dr["identitycard"] != null && dr["identitycard"].ToString() != "")
            {
                model.IdentityCard = (dr["identitycard"].ToString());
            }
            if (dr["Education"] != null && dr["Education"].ToString() != "")
            {
                model.Education = dr["Education"].ToString();
            }
            if (dr["morecard_group_id"] != null && dr["morecard_group_id"].ToString() != "")
            {
                model.MorecardGroupId = int.Parse(dr["morecard_group_id"].ToString());
            }
            if (dr["acc_startdate"] != null && dr["acc_startdate"].ToString() != "")
            {
                model.AccStartDate = DateTime.Parse(dr["acc_startdate"].ToString());
            }
            if (dr["acc_enddate"] != null && dr["acc_enddate"].ToString() != "")
            {
                model.AccEndDate = DateTime.Parse(dr["acc_enddate"].ToString());
            }
            if (dr["birthplace"] != null && dr["birthplace"].ToString() != "")
            {
                model.BirthPlace = dr["birthplace"].ToString();
            }
            if (dr["Political"] != null && dr["Political"].ToString() != "")
            {
                model.Political = dr["Political"].ToString();
            }
            if (dr["contry"] != null && dr["contry"].ToString() != "")
            {
                model.Contry = dr["contry"].ToString();
            }
            if (dr["hiretype"] != null && dr["hiretype"].ToString() != "")
            {
                model.HireType = int.Parse(dr["hiretype"].ToString());
            }
            if (dr["email"] != null && dr["email"].ToString() != "")
            {
                model.Email = dr["email"].ToString();
            }
            if (dr["homeaddress"] != null && dr["homeaddress"].ToString() != "")
            {
                model.HomeAddress = dr["homeaddress"].ToString();
            }
            if (dr["emptype"] != null && dr["emptype"].ToString() != "")
            {
                model.EmpType = int.Parse(dr["emptype"].ToString());
            }
            if (dr["privilege"] != null && dr["privilege"].ToString() != "")
            {
                // A stored Privilege.User comes back as Privilege.EMPPrivilege, undoing the
                // mapping the writers apply; any other value is kept as it is.
                if (int.Parse(dr["privilege"].ToString()) == (int)Privilege.User)
                {
                    model.Privilege = (int)Privilege.EMPPrivilege;
                }
                else
                {
                    model.Privilege = int.Parse(dr["privilege"].ToString());
                }
            }

            // DEPTNAME exists only in rows from GetList's department join. For rows such as
            // GetModel's plain select the indexer throws, and the empty catch leaves DeptName
            // unset.
            try
            {
                if (dr["DEPTNAME"] != null && dr["DEPTNAME"].ToString() != "")
                {

                    model.DeptName = dr["DEPTNAME"].ToString();
                }
            }
            catch
            {
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public UserInfo GetModel(int USERID)
        {

            var strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" * ");
            strSql.Append(" from USERINFO ");
            // USERID is an int, so splicing it gives digits only. The first row, if any, goes
            // through DataConvert, and null means there was no result set or no matching row.
            strSql.Append(" where USERID=" + USERID);
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere,bool WithPhoto = false)
        {
            // Without photos, the column names come from an empty result (where 1=0), so every
            // USERINFO column except PHOTO is listed explicitly in brackets. With photos, or when
            // that schema query yields no table, USERINFO.* is used.
            string fileds = "USERINFO.*";
            if (!WithPhoto)
            {
                DataSet schema = DbHelperSQL.Query("select * from userinfo where 1=0");
                if (schema != null && schema.Tables.Count > 0)
                {
                    fileds = "";
                    DataTable table = schema.Tables[0];
                    // Remove photo column.
                    table.Columns.Remove("PHOTO");
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        fileds += "USERINFO.[" + table.Columns[i].ColumnName + "],";
                    }
                    // Drops the trailing comma left by the loop; for columns USERID and Name the
                    // list becomes USERINFO.[USERID],USERINFO.[Name].
                    fileds = fileds.Substring(0, fileds.Length - 1);                    
                }
            }
      
            StringBuilder strSql=new StringBuilder();
            strSql.AppendFormat(" SELECT B.ACOUNT,C.ACOUNTFV,AA.* FROM ((select {0},departments.DEPTNAME,departments.code ", fileds);
            strSql.Append(" FROM USERINFO left join departments on departments.DEPTID=USERINFO.defaultdeptid ");
            // Users whose defaultdeptid is -1 are always left out. A non-blank strWhere is
            // appended with "and", so it must be a condition over USERINFO and departments
            // columns, and it must not be null, since Trim is called on it.
            strSql.Append(" where USERINFO.defaultdeptid <> -1 ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }
            // ACOUNT is the number of TEMPLATE rows per user and ACOUNTFV the number of distinct
            // FingerID values in FingerVein. Both are left joins, so a user with neither is still
            // listed, with NULL instead of 0.
            strSql.Append(" ) AS  AA  LEFT join (SELECT USERID,COUNT(*) AS ACOUNT FROM template GROUP BY USERID ) AS b on b.USERID = AA.USERID) ");
            strSql.Append(" LEFT join (SELECT USERID,COUNT(DISTINCT FingerID) AS ACOUNTFV FROM FingerVein GROUP BY USERID) AS c on c.USERID = AA.USERID");

            DataSet ds= DbHelperSQL.Query(strSql.ToString());
            // The photo-less result gets an empty byte[] PHOTO column, so DataConvert, which reads
            // dr["PHOTO"] unconditionally, works on these rows and leaves Photo null.
            if (!WithPhoto)
            {
                if (ds != null && ds.Tables.Count > 0)
                {
                    DataTable dataTable = ds.Tables[0];
                    if (!dataTable.Columns.Contains("PHOTO"))
                    {
                        dataTable.Columns.Add("PHOTO", typeof (byte[]));
                    }
                }
            }
            return ds;
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            var strSql = new StringBuilder();
            strSql.Append("select ");
            // A Top of 0 or less omits the TOP clause; Top 20 with filedOrder USERID gives select
            // top 20 * FROM USERINFO ... order by USERID.
            if (Top > 0)
            {
                strSql.Append(" top " + Top);
            }
            strSql.Append(" * ");
            strSql.Append(" FROM USERINFO ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // order by is always appended, so filedOrder must be a non-empty order expression, and
            // strWhere must be non-null for the Trim above.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  Method



        #region 获取badgenumber 与 userID之间映射关系

        /// <summary>
        /// 获取人员编号与人员编号的映射关系
        /// </summary>
        public Dictionary<string, int> GetBadgenumber_UserIdDic(string sqlWhere)
        {

            // sqlWhere is spliced in after Where; null or empty selects every user.
            string existsEmpSql = "Select BADGENUMBER,USERID From UserInfo " + (String.IsNullOrEmpty(sqlWhere) ? "" : "Where " + sqlWhere);
            DataTable existsEmpDT = DbHelperSQL.Query(existsEmpSql).Tables[0];
            Dictionary<string, int> badgeNumber_UserId_Dic = new Dictionary<string, int>();
            for (int i = 0; i < existsEmpDT.Rows.Count; i++)
            {
                // When several rows share a badge number, the first row returned keeps the entry
                // and later USERIDs are dropped. The query has no order by, so the server's row
                // order decides which USERID wins. A NULL badge number becomes the key "".
                if (!badgeNumber_UserId_Dic.ContainsKey(existsEmpDT.Rows[i]["BADGENUMBER"].ToString()))
                {
                    badgeNumber_UserId_Dic.Add(existsEmpDT.Rows[i]["BADGENUMBER"].ToString(), int.Parse(existsEmpDT.Rows[i]["USERID"].ToString()));
                }
            }
            return badgeNumber_UserId_Dic;
        }


        public Dictionary<int, string> GetUserId_BadgenumberDic(string sqlWhere)
        {
            string existsEmpSql = "Select BADGENUMBER,USERID From UserInfo " + (String.IsNullOrEmpty(sqlWhere) ? "" : "Where " + sqlWhere);
            DataTable existsEmpDT = DbHelperSQL.Query(existsEmpSql).Tables[0];
            Dictionary<int, string> userId_badgeNumber_Dic = new Dictionary<int, string>();
            for (int i = 0; i < existsEmpDT.Rows.Count; i++)
            {
                // Keyed by USERID parsed from its text; a repeated id keeps the badge number of
                // its first row.
                if (!userId_badgeNumber_Dic.ContainsKey(int.Parse(existsEmpDT.Rows[i]["USERID"].ToString())))
                {
                    userId_badgeNumber_Dic.Add(int.Parse(existsEmpDT.Rows[i]["USERID"].ToString()), existsEmpDT.Rows[i]["BADGENUMBER"].ToString());
                }
            }
            return userId_badgeNumber_Dic;
        }
        #endregion 获取badgenumber 与 userID之间映射关系



        /// <summary>
        /// 删除USERINFO表中所有信息
        /// </summary>
        public void InitTable()
        {
            var strSql = new StringBuilder();
            // TRUNCATE removes every USERINFO row in one statement. Unlike Delete and DeleteList,
            // it leaves TEMPLATE, FingerVein and the other related tables untouched.
            strSql.Append("truncate table USERINFO");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }

    }
}
