/*
 * Reads and writes CHECKINOUT rows, mapping them to and from CheckInOut models, through the static
 * DbHelperOleDb helper for single-row work and DbHelperOleDbEx for the batch insert. Every lookup,
 * update and delete is keyed on USERID, so each one acts on all rows sharing that value rather
 * than on one record. The batch Add opens DbHelperOleDbEx once, inserts each model in its own try
 * block, closes it after the loop, and collects only the rows that went in. GetModel hands the
 * first row of its query to DataConvert, while GetList returns the whole DataSet.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Data.OleDb;
namespace OBMEVAN.Data.OleDbDAL
{
	
	/// <summary>
	/// 数据访问类:CheckInOut
	/// </summary>
	public class CheckInOutDal:ICheckInOut
	{
		public CheckInOutDal()
		{}
		#region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Passes USERID as the column and CHECKINOUT as the table to DbHelperOleDb.GetMaxID
            // and returns its result.
            return DbHelperOleDb.GetMaxID("USERID", "CHECKINOUT");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int USERID)
		{
            // The boolean comes straight from DbHelperOleDb.Exists for a count of rows with this
            // USERID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from CHECKINOUT");
            strSql.Append(" where USERID=@p_USERID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
            parameters[0].Value = USERID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.CheckInOut model)
		{
			// Inserts one row with all nine columns taken from the model; the result of
			// DbHelperOleDb.ExecuteSql is returned without being turned into a bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into CHECKINOUT(");
			strSql.Append("USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt)");
			strSql.Append(" values (");
			strSql.Append("@p_USERID,@p_CHECKTIME,@p_CHECKTYPE,@p_VERIFYCODE,@p_SENSORID,@p_Memoinfo,@p_WorkCode,@p_sn,@p_UserExtFmt)");
			// With positional OleDb binding, the array order must match the column list and
			// placeholder list above. CHECKTYPE is declared one character wide and UserExtFmt as
			// SmallInt, which pairs with the short.Parse in DataConvert.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4),
					new OleDbParameter("@p_CHECKTIME", OleDbType.Date),
					new OleDbParameter("@p_CHECKTYPE", OleDbType.VarChar,1),
					new OleDbParameter("@p_VERIFYCODE", OleDbType.Integer,4),
					new OleDbParameter("@p_SENSORID", OleDbType.VarChar,5),
					new OleDbParameter("@p_Memoinfo", OleDbType.VarChar,30),
					new OleDbParameter("@p_WorkCode", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_UserExtFmt", OleDbType.SmallInt)};
			parameters[0].Value = model.USERID;
			parameters[1].Value = model.CHECKTIME;
			parameters[2].Value = model.CHECKTYPE;
			parameters[3].Value = model.VERIFYCODE;
			parameters[4].Value = model.SENSORID;
			parameters[5].Value = model.Memoinfo;
			parameters[6].Value = model.WorkCode;
			parameters[7].Value = model.sn;
			parameters[8].Value = model.UserExtFmt;

			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 增加一批数据
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.CheckInOut> list, out List<OBMEVAN.Data.Model.CheckInOut> lstCheckInOut)
        {
            // The out list is created before the null check, so a null or empty input leaves it
            // empty, skips Open and Close entirely, and the method still returns 1.
            lstCheckInOut = new List<OBMEVAN.Data.Model.CheckInOut>();
            if (list != null && list.Count > 0)
            {
                // Open has to come before the loop and Close after it, because these inserts go
                // through DbHelperOleDbEx rather than DbHelperOleDb.
                DbHelperOleDbEx.Open();
                for (int i = 0; i < list.Count; i++)
                {
                    // Each insert is wrapped on its own, so an exception on one model is swallowed
                    // and the loop moves to the next; that model is simply absent from
                    // lstCheckInOut.
                    try
                    {
                        OBMEVAN.Data.Model.CheckInOut model = list[i];
                        int rowsAffected = 0;
                        StringBuilder strSql = new StringBuilder();
                        strSql.Append("insert into CHECKINOUT(");
                        strSql.Append("USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt)");
                        strSql.Append(" values (");
                        strSql.Append("@p_USERID,@p_CHECKTIME,@p_CHECKTYPE,@p_VERIFYCODE,@p_SENSORID,@p_Memoinfo,@p_WorkCode,@p_sn,@p_UserExtFmt) ");

                        OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4),
					new OleDbParameter("@p_CHECKTIME", OleDbType.Date),
					new OleDbParameter("@p_CHECKTYPE", OleDbType.VarChar,1),
					new OleDbParameter("@p_VERIFYCODE", OleDbType.Integer,4),
					new OleDbParameter("@p_SENSORID", OleDbType.VarChar,5),
					new OleDbParameter("@p_Memoinfo", OleDbType.VarChar,30),
					new OleDbParameter("@p_WorkCode", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_UserExtFmt", OleDbType.SmallInt)};
                        parameters[0].Value = model.USERID;
                        parameters[1].Value = model.CHECKTIME;
                        parameters[2].Value = model.CHECKTYPE;
                        parameters[3].Value = model.VERIFYCODE;
                        parameters[4].Value = model.SENSORID;
                        parameters[5].Value = model.Memoinfo;
                        parameters[6].Value = model.WorkCode;
                        parameters[7].Value = model.sn;
                        parameters[8].Value = model.UserExtFmt;

                        // A model is recorded only when its insert reports at least one affected
                        // row. Example: with three models where the second throws, lstCheckInOut
                        // holds the first and third, and the return value is still 1.
                        rowsAffected = DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
                        if (rowsAffected > 0)
                        {
                            lstCheckInOut.Add(model);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                DbHelperOleDbEx.Close();
            }
            // The return value is 1 in every case, so a caller has to compare lstCheckInOut with
            // the input to learn how many rows were written.
            return 1;
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.CheckInOut model)
		{
            // Sets every column except USERID on each row whose USERID equals model.USERID; USERID
            // is only used for matching, so it cannot be changed here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update CHECKINOUT set ");
            strSql.Append("CHECKTIME=@p_CHECKTIME,");
            strSql.Append("CHECKTYPE=@p_CHECKTYPE,");
            strSql.Append("VERIFYCODE=@p_VERIFYCODE,");
            strSql.Append("SENSORID=@p_SENSORID,");
            strSql.Append("Memoinfo=@p_Memoinfo,");
            strSql.Append("WorkCode=@p_WorkCode,");
            strSql.Append("sn=@p_sn,");
            strSql.Append("UserExtFmt=@p_UserExtFmt");
            strSql.Append(" where USERID=@p_USERID");
            // @p_USERID is the last placeholder, so its parameter is last in the array and in the
            // Value assignments; the indexes here are one lower than in Add because CHECKTIME
            // comes first.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_CHECKTIME", OleDbType.Date),
					new OleDbParameter("@p_CHECKTYPE", OleDbType.VarChar,1),
					new OleDbParameter("@p_VERIFYCODE", OleDbType.Integer,4),
					new OleDbParameter("@p_SENSORID", OleDbType.VarChar,5),
					new OleDbParameter("@p_Memoinfo", OleDbType.VarChar,30),
					new OleDbParameter("@p_WorkCode", OleDbType.Integer,4),
					new OleDbParameter("@p_sn", OleDbType.VarChar,20),
					new OleDbParameter("@p_UserExtFmt", OleDbType.SmallInt),
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)};
            parameters[0].Value = model.CHECKTIME;
            parameters[1].Value = model.CHECKTYPE;
            parameters[2].Value = model.VERIFYCODE;
            parameters[3].Value = model.SENSORID;
            parameters[4].Value = model.Memoinfo;
            parameters[5].Value = model.WorkCode;
            parameters[6].Value = model.sn;
            parameters[7].Value = model.UserExtFmt;
            parameters[8].Value = model.USERID;

            int rowsAffected = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rowsAffected > 0)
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
		public bool Delete(int USERID)
		{
			
			// Removes every row with the given USERID, not a single record; true when at least one
			// row went.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CHECKINOUT ");
			strSql.Append(" where USERID=@p_USERID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_USERID", OleDbType.Integer,4)			};
			parameters[0].Value = USERID;

			int rowsAffected=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
            if (rowsAffected > 0)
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
		public bool DeleteList(string USERIDlist )
		{
            // Same checks as the id lists elsewhere: null or empty gives false, and each trimmed
            // piece must parse as an int or the whole call returns false with nothing deleted.
            // Example: "12, 40" yields "where USERID in (12,40)".
            if (string.IsNullOrEmpty(USERIDlist))
            {
                return false;
            }
            List<string> ids = new List<string>();
            foreach (string item in USERIDlist.Split(','))
            {
                int value;
                if (!int.TryParse(item.Trim(), out value))
                {
                    return false;
                }
                ids.Add(value.ToString());
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from CHECKINOUT ");
			strSql.Append(" where USERID in ("+string.Join(",", ids) + ")  ");
			int rowsAffected=DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rowsAffected > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}

        /// <summary>
        /// 数据行转化成列
        /// </summary>
        public OBMEVAN.Data.Model.CheckInOut DataConvert(DataRow dr)
        {
            // Columns that are DBNull render as an empty string, so they are skipped and keep the
            // model's defaults. The row must contain all nine columns or the indexer throws
            // ArgumentException, and int.Parse, short.Parse and DateTime.Parse (current culture)
            // throw on text they cannot read.
            OBMEVAN.Data.Model.CheckInOut model = new OBMEVAN.Data.Model.CheckInOut();
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.USERID = int.Parse(dr["USERID"].ToString());
            }
            if (dr["CHECKTIME"] != null && dr["CHECKTIME"].ToString() != "")
            {
                model.CHECKTIME = DateTime.Parse(dr["CHECKTIME"].ToString());
            }
            if (dr["CHECKTYPE"] != null && dr["CHECKTYPE"].ToString() != "")
            {
                model.CHECKTYPE = dr["CHECKTYPE"].ToString();
            }
            if (dr["VERIFYCODE"] != null && dr["VERIFYCODE"].ToString() != "")
            {
                model.VERIFYCODE = int.Parse(dr["VERIFYCODE"].ToString());
            }
            if (dr["SENSORID"] != null && dr["SENSORID"].ToString() != "")
            {
                model.SENSORID = dr["SENSORID"].ToString();
            }
            if (dr["Memoinfo"] != null && dr["Memoinfo"].ToString() != "")
            {
                model.Memoinfo = dr["Memoinfo"].ToString();
            }
            if (dr["WorkCode"] != null && dr["WorkCode"].ToString() != "")
            {
                model.WorkCode = int.Parse(dr["WorkCode"].ToString());
            }
            if (dr["sn"] != null && dr["sn"].ToString() != "")
            {
                model.sn = dr["sn"].ToString();
            }
            if (dr["UserExtFmt"] != null && dr["UserExtFmt"].ToString() != "")
            {
                model.UserExtFmt = short.Parse(dr["UserExtFmt"].ToString());
            }
            return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.CheckInOut GetModel(int USERID)
		{
			
			// No ORDER BY is given, so when several rows share the USERID, the one converted is
			// whichever the database returns first; null comes back when there is no DataSet,
			// table or row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt ");
			strSql.Append(" from CHECKINOUT ");
			strSql.Append(" where USERID="+USERID);
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select USERID,CHECKTIME,CHECKTYPE,VERIFYCODE,SENSORID,Memoinfo,WorkCode,sn,UserExtFmt ");
			strSql.Append(" FROM CHECKINOUT ");
			// strWhere goes in as written after "where"; it must not be null because of the Trim
			// call, and a blank string returns the whole table.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            return DbHelperOleDb.Query(strSql.ToString());
		}


        /// <summary>
        /// Clears CHECKINOUT completely and drops the affected-row count.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from CHECKINOUT");
            int rowsAffected = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
