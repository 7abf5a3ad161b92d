/*
 * Manages card-issue records in the personnel_issuecard table, each tied to a user through
 * UserID_id, and reads USERINFO and departments where cards meet user data. Single-row reads and
 * writes go through the static DbHelperOleDb helper. The two list inserts instead open their own
 * ADODB connection and transaction and write through an updatable recordset. DataConvert turns a
 * DataRow into a PersonnelIssuecard for GetModel, which Delete calls first to find the card's user
 * before clearing that user's card number. Bulk deletes pass their id lists through SafeIdList
 * before building the in () clause.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using OBMEVAN.Data.Model;
using System.Collections.Generic;

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:personnel_issuecardDal
    /// </summary>
    public class PersonnelIssuecardDal : IPersonnelIssuecard
    {
        public PersonnelIssuecardDal()
        { }

        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "personnel_issuecard");
        }

        /// <summary>
        /// Looks in USERINFO, not personnel_issuecard: returns true when any user row carries this
        /// card number in CardNo.
        /// </summary>
        public bool ExistsCard(string cardNO)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select count(1) from USERINFO ");
            strSql.Append(" where CardNo=@p_cardno");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50)			};
            parameters[0].Value = cardNO;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 查询ID
        /// </summary>
        public int Search(int userID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id");
            strSql.Append(" FROM personnel_issuecard ");
            strSql.Append(" where UserID_id=" + userID);
              
            object obj = DbHelperOleDb.GetSingle(strSql.ToString());
            // Returns -1 when the helper yields null or DBNull, meaning no card row for this user;
            // otherwise the returned id is parsed from its string form.
            if (Object.Equals(obj, null) || Object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            else
            {
                return int.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from personnel_issuecard");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PersonnelIssuecard model)
        {
            // Writes every column except id; the return value is the affected-row count, not the
            // new id.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into personnel_issuecard(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate)");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_UserID_id,@p_cardno,@p_effectivenessdate,@p_isvalid,@p_cardpwd,@p_failuredate,@p_cardstatus,@p_issuedate)");
            // OleDb binds these by position, so the fifteen entries must stay in the same order as
            // the column list, the placeholder list and the Value assignments below.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_UserID_id", OleDbType.Integer,4),
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50),
					new OleDbParameter("@p_effectivenessdate", OleDbType.Date),
					new OleDbParameter("@p_isvalid", OleDbType.Boolean,1),
					new OleDbParameter("@p_cardpwd", OleDbType.VarChar,50),
					new OleDbParameter("@p_failuredate", OleDbType.Date),
					new OleDbParameter("@p_cardstatus", OleDbType.VarChar,50),
					new OleDbParameter("@p_issuedate", OleDbType.Date)};

            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.UserID_id;
            parameters[8].Value = model.cardno;
            parameters[9].Value = model.effectivenessdate;
            parameters[10].Value = model.isvalid;
            parameters[11].Value = model.cardpwd;
            parameters[12].Value = model.failuredate;
            parameters[13].Value = model.cardstatus;
            parameters[14].Value = model.issuedate;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);

            return rows;
        }


        /// <summary>
        /// 添加记录集
        /// </summary>
        public int Add(List<PersonnelIssuecard> mList)
        {
            // Null or empty input returns 0 without opening a connection.
            if (mList == null || mList.Count <= 0)
                return 0;

            int ret = 0;

            // Uses the ADODB connection string rather than DbHelperOleDb so that the whole batch
            // runs on one connection inside one transaction.
            string connStr = OBMEVAN.Data.DBUtility.DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Recordset rs = new ADODB.Recordset();
            // inTrans tells the catch block whether a transaction is open and must be rolled back.
            // It is cleared right after commit, so a later failure while closing does not try to
            // roll back a committed transaction.
            bool inTrans = false;
            try
            {
                conn.Open(connStr, "", "", 0);
                conn.BeginTrans();
                inTrans = true;
                // Missing.Value fills the optional COM arguments of AddNew and Update. As a
                // result, AddNew starts an empty record whose fields are set one by one, and
                // Update saves them.
                object oMissing = System.Reflection.Missing.Value;

                // Each entry first deletes any existing card rows for its user, so the user is
                // left holding only the card from the list. UserID_id is an int, so the format
                // produces a numeric literal.
                string strDel = "Delete From personnel_issuecard where UserID_id={0}";
                // Opens the whole table as a keyset cursor with optimistic locking so that AddNew
                // and Update can append rows.
                rs.Open("personnel_issuecard", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, (int)ADODB.CommandTypeEnum.adCmdTable);

                object t;
                foreach (PersonnelIssuecard mModel in mList)
                {
                    // Runs on the same connection and transaction as the recordset, so a rollback
                    // also restores the deleted rows. If two entries share a UserID_id, the later
                    // delete removes the row just added for the earlier one, yet ret still counts
                    // both.
                    conn.Execute(string.Format(strDel,mModel.UserID_id),out t,-1);
                    rs.AddNew(oMissing, oMissing);

                    rs.Fields["change_operator"].Value = mModel.change_operator;
                    rs.Fields["change_time"].Value = mModel.change_time;
                    rs.Fields["create_operator"].Value = mModel.create_operator;
                    rs.Fields["create_time"].Value = mModel.create_time;
                    rs.Fields["delete_operator"].Value = mModel.delete_operator;
                    rs.Fields["delete_time"].Value = mModel.delete_time;
                    rs.Fields["status"].Value = mModel.status;
                    rs.Fields["UserID_id"].Value = mModel.UserID_id;
                    rs.Fields["cardno"].Value = mModel.cardno;
                    rs.Fields["effectivenessdate"].Value = mModel.effectivenessdate;
                    rs.Fields["isvalid"].Value = mModel.isvalid;
                    rs.Fields["cardpwd"].Value = mModel.cardpwd;
                    rs.Fields["failuredate"].Value = mModel.failuredate;
                    rs.Fields["cardstatus"].Value = mModel.cardstatus;                    
                    rs.Fields["issuedate"].Value = mModel.issuedate;
                    
                    // Writes the new row; an error here jumps to the catch block, which undoes
                    // every delete and insert made so far.
                    rs.Update(oMissing, oMissing);

                    // ret counts the entries processed and is returned only if nothing in the try
                    // block throws.
                    ret++;
                }

                conn.CommitTrans();
                inTrans = false;

                // State is compared with adStateClosed so that Close is called only on an open
                // object.
                if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    rs.Close();

                if (conn != null && conn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    conn.Close();
            }
            catch (Exception)
            {
                // RollbackTrans runs only while the transaction is still open; if the failure came
                // after CommitTrans, the committed rows stay.
                if (inTrans)
                    conn.RollbackTrans();

                if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    rs.Close();

                if (conn != null && conn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    conn.Close();

                // Any failure, including one while opening the connection or while closing after
                // commit, yields 0 and discards the exception; a failure after commit therefore
                // returns 0 even though the rows were saved.
                ret = 0;
            }


            return ret;
        }


        /// <summary>
        /// 添加记录集
        /// </summary>
        public int AddEx(List<PersonnelIssuecard> mList)
        {
            if (mList == null || mList.Count <= 0)
                return 0;

            int ret = 0;

            string connStr = OBMEVAN.Data.DBUtility.DbHelperADODB.ConnectionString;
            ADODB.Connection conn = new ADODB.Connection();
            ADODB.Recordset rs = new ADODB.Recordset();
            bool inTrans = false;
            try
            {
                conn.Open(connStr, "", "", 0);
                conn.BeginTrans();
                inTrans = true;
                object oMissing = System.Reflection.Missing.Value;

                // Unlike Add, no existing rows are deleted first, so a user who already has a card
                // row gains another. The recordset is opened from a select * text command instead
                // of from the table name.
                string strExe = "Select * from personnel_issuecard ";
                rs.Open(strExe, conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, (int)ADODB.CommandTypeEnum.adCmdText);

                foreach (PersonnelIssuecard mModel in mList)
                {
                    // Same field mapping as Add; the two loops must be kept in step when columns
                    // change.
                    rs.AddNew(oMissing, oMissing);

                    rs.Fields["change_operator"].Value = mModel.change_operator;
                    rs.Fields["change_time"].Value = mModel.change_time;
                    rs.Fields["create_operator"].Value = mModel.create_operator;
                    rs.Fields["create_time"].Value = mModel.create_time;
                    rs.Fields["delete_operator"].Value = mModel.delete_operator;
                    rs.Fields["delete_time"].Value = mModel.delete_time;
                    rs.Fields["status"].Value = mModel.status;
                    rs.Fields["UserID_id"].Value = mModel.UserID_id;
                    rs.Fields["cardno"].Value = mModel.cardno;
                    rs.Fields["effectivenessdate"].Value = mModel.effectivenessdate;
                    rs.Fields["isvalid"].Value = mModel.isvalid;
                    rs.Fields["cardpwd"].Value = mModel.cardpwd;
                    rs.Fields["failuredate"].Value = mModel.failuredate;
                    rs.Fields["cardstatus"].Value = mModel.cardstatus;
                    rs.Fields["issuedate"].Value = mModel.issuedate;

                    rs.Update(oMissing, oMissing);

                    ret++;
                }

                // The commit makes the whole batch visible at once. On failure, the catch block
                // rolls it back and returns 0, just as Add does.
                conn.CommitTrans();
                inTrans = false;

                if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    rs.Close();

                if (conn != null && conn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    conn.Close();
            }
            catch (Exception)
            {
                if (inTrans)
                    conn.RollbackTrans();

                if (rs != null && rs.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    rs.Close();

                if (conn != null && conn.State != (int)ADODB.ObjectStateEnum.adStateClosed)
                    conn.Close();

                ret = 0;
            }


            return ret;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.PersonnelIssuecard model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update personnel_issuecard set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("UserID_id=@p_UserID_id,");
            strSql.Append("cardno=@p_cardno,");
            strSql.Append("effectivenessdate=@p_effectivenessdate,");
            strSql.Append("isvalid=@p_isvalid,");
            strSql.Append("cardpwd=@p_cardpwd,");
            strSql.Append("failuredate=@p_failuredate,");
            strSql.Append("cardstatus=@p_cardstatus,");
            strSql.Append("issuedate=@p_issuedate");
            strSql.Append(" where id=@p_id");
            // Sixteen positional parameters: the fifteen columns in the order of the set list,
            // then id last for the where clause.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_UserID_id", OleDbType.Integer,4),
					new OleDbParameter("@p_cardno", OleDbType.VarChar,50),
					new OleDbParameter("@p_effectivenessdate", OleDbType.Date),
					new OleDbParameter("@p_isvalid", OleDbType.Boolean,1),
					new OleDbParameter("@p_cardpwd", OleDbType.VarChar,50),
					new OleDbParameter("@p_failuredate", OleDbType.Date),
					new OleDbParameter("@p_cardstatus", OleDbType.VarChar,50),
					new OleDbParameter("@p_issuedate", OleDbType.Date),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.UserID_id;
            parameters[8].Value = model.cardno;
            parameters[9].Value = model.effectivenessdate;
            parameters[10].Value = model.isvalid;
            parameters[11].Value = model.cardpwd;
            parameters[12].Value = model.failuredate;
            parameters[13].Value = model.cardstatus;
            parameters[14].Value = model.issuedate;
            parameters[15].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // True when at least one row with model.id was updated.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool DeleteByUserId(int userID)
        {
            // Removes every card row of the user; returns false when the user had none.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where UserID_id=" + userID);

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            //更新userinfo
            PersonnelIssuecard info = GetModel(id);
            // GetModel runs first to learn the card's user. When no card has this id, the method
            // returns false before touching either table.
            if (info != null)
                DbHelperOleDb.ExecuteSql("update userinfo set cardno='' where userid=" + info.UserID_id);
            else
                return false;


            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // Returns false without running SQL when no part of idlist parses as an integer.
            string safeIds = SafeIdList(idlist);
            if (safeIds == "")
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where id in (" + safeIds + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteListByUserIDs(string idlist)
        {
            // Same filtering as DeleteList, but the numbers are matched against UserID_id, which
            // deletes all cards of the listed users.
            string safeIds = SafeIdList(idlist);
            if (safeIds == "")
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard ");
            strSql.Append(" where UserID_id in (" + safeIds + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Examples: " 3, x,5 ,," gives "3,5", and "-2,+4" gives "-2,4". A part outside the Int32
        /// range fails TryParse and is dropped.
        /// </summary>
        private static string SafeIdList(string idlist)
        {
            List<string> ids = new List<string>();
            if (!string.IsNullOrEmpty(idlist))
            {
                foreach (string part in idlist.Split(','))
                {
                    int value;
                    if (int.TryParse(part.Trim(), out value))
                    {
                        ids.Add(value.ToString());
                    }
                }
            }
            return string.Join(",", ids.ToArray());
        }


        public OBMEVAN.Data.Model.PersonnelIssuecard DataConvert(DataRow dr)
        {
            Model.PersonnelIssuecard model = new Model.PersonnelIssuecard();
            // A NULL column converts to an empty string and is skipped, leaving the model's
            // default value; non-empty values are turned into text and parsed back.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // The stored date is formatted by ToString and re-parsed by DateTime.Parse, both
                // under the current culture.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["UserID_id"] != null && dr["UserID_id"].ToString() != "")
            {
                model.UserID_id = int.Parse(dr["UserID_id"].ToString());
            }
            if (dr["cardno"] != null && dr["cardno"].ToString() != "")
            {
                model.cardno = dr["cardno"].ToString();
            }
            if (dr["effectivenessdate"] != null && dr["effectivenessdate"].ToString() != "")
            {
                model.effectivenessdate = DateTime.Parse(dr["effectivenessdate"].ToString());
            }
            if (dr["isvalid"] != null && dr["isvalid"].ToString() != "")
            {
                // Accepts both numeric and boolean storage: "1", or "true" in any case, gives true
                // (for example, "True" lowers to "true"). Any other non-empty text, such as "0" or
                // "False", gives false.
                if ((dr["isvalid"].ToString() == "1") || (dr["isvalid"].ToString().ToLower() == "true"))
                {
                    model.isvalid = true;
                }
                else
                {
                    model.isvalid = false;
                }

            }
            if (dr["cardpwd"] != null && dr["cardpwd"].ToString() != "")
            {
                model.cardpwd = dr["cardpwd"].ToString();
            }
            if (dr["failuredate"] != null && dr["failuredate"].ToString() != "")
            {
                model.failuredate = DateTime.Parse(dr["failuredate"].ToString());
            }
            if (dr["cardstatus"] != null && dr["cardstatus"].ToString() != "")
            {
                model.cardstatus = dr["cardstatus"].ToString();
            }
            if (dr["issuedate"] != null && dr["issuedate"].ToString() != "")
            {
                model.issuedate = DateTime.Parse(dr["issuedate"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.PersonnelIssuecard GetModel(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,UserID_id,cardno,effectivenessdate,isvalid,cardpwd,failuredate,cardstatus,issuedate ");
            strSql.Append(" from personnel_issuecard ");
            strSql.Append(" where id=" + id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when there is no DataSet, table or row; a match yields the first row
            // converted by DataConvert.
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
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // The inner select joins each card to its user, and the outer select adds the
            // department code and name through the user's defaultdeptid. The result holds every
            // personnel_issuecard column plus defaultdeptid, badgenumber, name, lastname, code and
            // deptname.
            strSql.Append(" select A.*,departments.code,departments.deptname from (select personnel_issuecard.*,USERINFO.defaultdeptid,USERINFO.badgenumber,USERINFO.name,USERINFO.lastname ");
            strSql.Append(" FROM personnel_issuecard left join USERINFO on USERINFO.userid=personnel_issuecard.UserID_id");
            // Because this test is on a USERINFO column, cards whose UserID_id matches no user are
            // dropped as well. Their defaultdeptid is NULL, and NULL <> -1 is not true, so this
            // left join acts like an inner join.
            strSql.Append(" where  USERINFO.defaultdeptid <> -1 ");

            // strWhere must not be null. A non-blank filter is joined with and inside the
            // subquery, so it can refer to personnel_issuecard and USERINFO columns but not to
            // departments.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" and " + strWhere);
            }

            // The left join keeps users whose department is missing; code and deptname are then
            // NULL.
            strSql.Append(" ) as A left join departments on departments.DEPTID=A.defaultdeptid ");

            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// Deletes every row of personnel_issuecard without touching USERINFO card numbers, unlike
        /// Delete; the row count is discarded.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from personnel_issuecard");
            var ret = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion
    }
}
