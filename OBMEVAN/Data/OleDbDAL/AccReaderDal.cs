/*
 * Reads and writes the acc_reader table, where each reader row holds a door id, a reader number, a
 * name and a state. Inserts, updates and single deletes go through DbHelperOleDb with OleDb
 * parameters. List deletes and GetModel put integers straight into the SQL text. DataConvert maps
 * each selected row to an AccReader model and turns the stored state number into the model's
 * AccReaderState enum. DeleteByDoorIdList removes readers by the door they belong to rather than
 * by their own id.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.Collections.Generic;

namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccReader
	/// </summary>
	public class AccReaderDal:IAccReader
	{
        /// <summary>
        /// 得到最大编号
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_reader");
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_reader");
			strSql.Append(" where ID=@p_ID");
			// ID is bound as a 4-byte integer, while Update binds its ID as an 8-byte BigInt to
			// match the Int64 model.Id.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;            
            return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccReader model)
		{
            StringBuilder strSql = new StringBuilder();
            // Square brackets quote the column names. id is not supplied, so the insert leaves its
            // value to the database.
            strSql.Append("insert into acc_reader([door_id],[reader_no],[reader_name],[reader_state])");
			strSql.Append(" values (@p_door_id,@p_reader_no,@p_reader_name,@p_reader_state)");
			// The parameters follow the order of the placeholders in the values clause, as OleDb
			// binds by position.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_no", OleDbType.Integer,4),
                    new OleDbParameter("@p_reader_name",OleDbType.VarChar,50),
                    new OleDbParameter("@p_reader_state", OleDbType.Integer,4)};
            parameters[0].Value = model.DoorId;
            parameters[1].Value = model.ReaderNo;
            parameters[2].Value = model.ReaderName;
            parameters[3].Value = model.ReaderState;
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccReader model)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update [acc_reader] set ");
            strSql.Append("[door_id]=@p_door_id,");
            strSql.Append("[reader_no]=@p_reader_no,");
            strSql.Append("[reader_name]=@p_reader_name,");
            strSql.Append("[reader_state]=@p_reader_state ");
            strSql.Append(" where ID=@p_ID");
            // The order matches the set clause followed by the where clause, which is why ID comes
            // last.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_no", OleDbType.Integer,4),
                    new OleDbParameter("@p_reader_name",OleDbType.VarChar,50),
                    new OleDbParameter("@p_reader_state", OleDbType.Integer,4),
					new OleDbParameter("@p_ID", OleDbType.BigInt,8)};
            parameters[0].Value = model.DoorId;
            parameters[1].Value = model.ReaderNo;
            parameters[2].Value = model.ReaderName;
            parameters[3].Value = model.ReaderState;
            parameters[4].Value = model.Id;

			// True only when a row with that ID existed and was updated.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
		public bool Delete(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_reader ");
			strSql.Append(" where ID=@p_ID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_ID", OleDbType.Integer,4)			};
			parameters[0].Value = ID;

			// False means no reader had this ID.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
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
		public bool DeleteList(string IDlist )
		{
            // Only pieces that parse as integers are kept. For example, " 4,,9" gives "4,9", and a
            // list with no integers returns false without touching the database.
            List<string> ids = new List<string>();
            foreach (string part in (IDlist ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    ids.Add(value.ToString());
                }
            }
            if (ids.Count == 0)
            {
                return false;
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_reader ");
			strSql.Append(" where ID in ("+string.Join(",", ids) + ")  ");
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
        public bool DeleteByDoorIdList(string strIDs)
        {
            // Deletes every reader of each listed door. For example, "12,abc,15" runs "where
            // [door_id] in (12,15)", and false means none of those doors had readers.
            List<string> ids = new List<string>();
            foreach (string part in (strIDs ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    ids.Add(value.ToString());
                }
            }
            if (ids.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_reader ");
            strSql.Append(" where [door_id] in (" + string.Join(",", ids) + ")");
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
		/// 数据DataRow转换为model
		/// </summary>
		public OBMEVAN.Data.Model.AccReader DataConvert(DataRow dr)
		{
            OBMEVAN.Data.Model.AccReader model = new OBMEVAN.Data.Model.AccReader();
			// A DBNull cell turns into an empty string and is skipped, leaving the model's default
			// for that property.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
                // id is parsed as a 32-bit int and then widened, so a stored value beyond int
                // range throws an OverflowException here.
                model.Id = (Int64)int.Parse(dr["id"].ToString());
			}
            if (dr["door_id"] != null && dr["door_id"].ToString() != "")
            {
                model.DoorId = int.Parse(dr["door_id"].ToString());
            }
			if (dr["reader_no"]!=null && dr["reader_no"].ToString()!="")
			{
                model.ReaderNo = int.Parse(dr["reader_no"].ToString());
			}
			if (dr["reader_name"]!=null && dr["reader_name"].ToString()!="")
			{
                model.ReaderName = dr["reader_name"].ToString();
			}
			if (dr["reader_state"]!=null && dr["reader_state"].ToString()!="")
			{
                // Casting to the enum accepts any integer, including values that match no named
                // AccReaderState member.
                model.ReaderState = (OBMEVAN.Data.Model.AccReader.AccReaderState)int.Parse(dr["reader_state"].ToString());
			}
            
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccReader GetModel(int ID)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT [id],[door_id],[reader_no],[reader_name],[reader_state] FROM [acc_reader] ");
			// The int ID is concatenated directly, and only the first returned row is converted.
			strSql.Append(" where ID="+ID);
			DataSet ds= DbHelperOleDb.Query(strSql.ToString());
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
			// null signals that no reader has this ID.
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public  DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            strSql.Append("SELECT [id],[door_id],[reader_no],[reader_name],[reader_state] FROM [acc_reader] ");
			// A blank strWhere returns all readers. Otherwise the text is appended unchanged after
			// "where", and a null strWhere fails at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

		#region  ExtensionMethod
        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Empties acc_reader completely, with no condition.
            strSql.Append("delete from acc_reader");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion
	}
}
