/*
 * Reads and writes STD_WiegandFmt rows, keyed by integer id, converting them to and from
 * STD_WiegandFmt model objects through the static DbHelperOleDb helper. Writes bind model
 * properties into OleDbParameter arrays whose order must follow the placeholders in the SQL text.
 * Lookups return a DataSet or, through GetModel, the first row mapped by DataConvert. Rows can
 * also be tested by DoorId, and InitTable empties the whole table. No state is held between calls.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using	OBMEVAN.Data.IDAL;
using	OBMEVAN.Data.DBUtility;



namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:STD_WiegandFmt
	/// </summary>
	public class STD_WiegandFmtDAL:ISTD_WiegandFmt
	{
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// The whole result comes from DbHelperOleDb.GetMaxID, given the id column and this table
		// name; any offset or empty-table value is decided there.
		return DbHelperOleDb.GetMaxID("id", "STD_WiegandFmt"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from STD_WiegandFmt");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 根据DoorId是否存在该记录
        /// </summary>
        /// <param name="DoorId"></param>
        /// <returns></returns>
        public bool ExistsDoorId(int DoorId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from STD_WiegandFmt");
            strSql.Append(" where DoorId=@p_DoorId");
            // Only existence is tested. Add does not call this check, so several rows may share a
            // DoorId.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_DoorId", OleDbType.Integer)	};
            parameters[0].Value = DoorId;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.STD_WiegandFmt model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into STD_WiegandFmt(");
			// id is not in the column list, so the inserted row takes whatever id the table itself
			// supplies.
			strSql.Append("DoorId,OutWiegandFmt,OutFailureId,OutAreaCode,OutPulseWidth,OutPulseInterval,OutContent,InWiegandFmt,InBitCount,InPulseWidth,InPulseInterval,InContent) ");
			strSql.Append(" values (");
			strSql.Append("@DoorId,@OutWiegandFmt,@OutFailureId,@OutAreaCode,@OutPulseWidth,@OutPulseInterval,@OutContent,@InWiegandFmt,@InBitCount,@InPulseWidth,@InPulseInterval,@InContent)");
			// There are twelve parameters, bound by position in the same order as the column and
			// placeholder lists; the @ names play no part in matching them.
			OleDbParameter[] parameters = {
					new OleDbParameter("@DoorId", OleDbType.Integer,4),
					new OleDbParameter("@OutWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@OutFailureId", OleDbType.Integer,4),
					new OleDbParameter("@OutAreaCode", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@OutContent", OleDbType.Integer,4),
					new OleDbParameter("@InWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@InBitCount", OleDbType.Integer,4),
					new OleDbParameter("@InPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@InPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@InContent", OleDbType.Integer,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.OutWiegandFmt;
			parameters[2].Value = model.OutFailureId;
			parameters[3].Value = model.OutAreaCode;
			parameters[4].Value = model.OutPulseWidth;
			parameters[5].Value = model.OutPulseInterval;
			parameters[6].Value = model.OutContent;
			parameters[7].Value = model.InWiegandFmt;
			parameters[8].Value = model.InBitCount;
			parameters[9].Value = model.InPulseWidth;
			parameters[10].Value = model.InPulseInterval;
			parameters[11].Value = model.InContent;

            // The ExecuteSql result is returned as is. Update and Delete in this class read that
            // value as the affected-row count, so 1 means one row inserted.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.STD_WiegandFmt model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update STD_WiegandFmt set ");
			// Every column is rewritten, DoorId included, so stored values are overwritten by
			// whatever the model holds, even for properties that were never set.
			strSql.Append("[DoorId] = @DoorId");
			strSql.Append(",[OutWiegandFmt] = @OutWiegandFmt");
			strSql.Append(",[OutFailureId] = @OutFailureId");
			strSql.Append(",[OutAreaCode] = @OutAreaCode");
			strSql.Append(",[OutPulseWidth] = @OutPulseWidth");
			strSql.Append(",[OutPulseInterval] = @OutPulseInterval");
			strSql.Append(",[OutContent] = @OutContent");
			strSql.Append(",[InWiegandFmt] = @InWiegandFmt");
			strSql.Append(",[InBitCount] = @InBitCount");
			strSql.Append(",[InPulseWidth] = @InPulseWidth");
			strSql.Append(",[InPulseInterval] = @InPulseInterval");
			strSql.Append(",[InContent] = @InContent");
			strSql.Append(" WHERE id=@id");
			// @id is the thirteenth and last parameter, matching the position of the WHERE clause.
			// Because binding is positional, reordering it in one place needs the same change in
			// the other.
			OleDbParameter[] parameters = {
					new OleDbParameter("@DoorId", OleDbType.Integer,4),
					new OleDbParameter("@OutWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@OutFailureId", OleDbType.Integer,4),
					new OleDbParameter("@OutAreaCode", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@OutPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@OutContent", OleDbType.Integer,4),
					new OleDbParameter("@InWiegandFmt", OleDbType.VarChar,100),
					new OleDbParameter("@InBitCount", OleDbType.Integer,4),
					new OleDbParameter("@InPulseWidth", OleDbType.Integer,4),
					new OleDbParameter("@InPulseInterval", OleDbType.Integer,4),
					new OleDbParameter("@InContent", OleDbType.Integer,4),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.DoorId;
			parameters[1].Value = model.OutWiegandFmt;
			parameters[2].Value = model.OutFailureId;
			parameters[3].Value = model.OutAreaCode;
			parameters[4].Value = model.OutPulseWidth;
			parameters[5].Value = model.OutPulseInterval;
			parameters[6].Value = model.OutContent;
			parameters[7].Value = model.InWiegandFmt;
			parameters[8].Value = model.InBitCount;
			parameters[9].Value = model.InPulseWidth;
			parameters[10].Value = model.InPulseInterval;
			parameters[11].Value = model.InContent;
			parameters[12].Value = model.Id;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// False when no row has model.Id, for example for a model whose Id was never set.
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
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from STD_WiegandFmt ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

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
		public bool DeleteList(string idlist )
		{
			// Each comma-separated piece must parse as an int. The first piece that fails returns
			// false before any SQL runs, so nothing is deleted. An empty idlist splits into one
			// empty piece and so also returns false.
			string[] ids = idlist.Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				int v;
				if (!int.TryParse(ids[i].Trim(), out v))
				{
					return false;
				}
				// Each piece is replaced by its parsed value, so " 3, 05" becomes "3,5" in the IN
				// list.
				ids[i] = v.ToString();
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from STD_WiegandFmt ");
			strSql.Append(" where id in ("+string.Join(",", ids) + ")  ");
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			// True if at least one listed id had a row; ids with no row simply match nothing in
			// the IN clause.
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
		/// 转化一个DataRow为一个对象
		/// </summary>
		public OBMEVAN.Data.Model.STD_WiegandFmt DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.STD_WiegandFmt ret = new OBMEVAN.Data.Model.STD_WiegandFmt();
				// DBNull turns into an empty string, so NULL columns leave the int properties at
				// their defaults. Non-numeric text makes int.Parse throw FormatException, and a
				// column missing from the row makes the indexer throw.
				if(dr["id"]!=null && dr["id"].ToString()!="")
				{
					ret.Id=int.Parse(dr["id"].ToString());
				}
				if(dr["DoorId"]!=null && dr["DoorId"].ToString()!="")
				{
					ret.DoorId=int.Parse(dr["DoorId"].ToString());
				}
			// The text columns are copied as strings, with no parsing; empty or NULL values leave
			// the property unset.
			if(dr["OutWiegandFmt"]!=null && dr["OutWiegandFmt"].ToString()!="")
			{
			ret.OutWiegandFmt=dr["OutWiegandFmt"].ToString();
			}
				if(dr["OutFailureId"]!=null && dr["OutFailureId"].ToString()!="")
				{
					ret.OutFailureId=int.Parse(dr["OutFailureId"].ToString());
				}
				if(dr["OutAreaCode"]!=null && dr["OutAreaCode"].ToString()!="")
				{
					ret.OutAreaCode=int.Parse(dr["OutAreaCode"].ToString());
				}
				if(dr["OutPulseWidth"]!=null && dr["OutPulseWidth"].ToString()!="")
				{
					ret.OutPulseWidth=int.Parse(dr["OutPulseWidth"].ToString());
				}
				if(dr["OutPulseInterval"]!=null && dr["OutPulseInterval"].ToString()!="")
				{
					ret.OutPulseInterval=int.Parse(dr["OutPulseInterval"].ToString());
				}
				if(dr["OutContent"]!=null && dr["OutContent"].ToString()!="")
				{
					ret.OutContent=int.Parse(dr["OutContent"].ToString());
				}
			if(dr["InWiegandFmt"]!=null && dr["InWiegandFmt"].ToString()!="")
			{
			ret.InWiegandFmt=dr["InWiegandFmt"].ToString();
			}
				if(dr["InBitCount"]!=null && dr["InBitCount"].ToString()!="")
				{
					ret.InBitCount=int.Parse(dr["InBitCount"].ToString());
				}
				if(dr["InPulseWidth"]!=null && dr["InPulseWidth"].ToString()!="")
				{
					ret.InPulseWidth=int.Parse(dr["InPulseWidth"].ToString());
				}
				if(dr["InPulseInterval"]!=null && dr["InPulseInterval"].ToString()!="")
				{
					ret.InPulseInterval=int.Parse(dr["InPulseInterval"].ToString());
				}
				if(dr["InContent"]!=null && dr["InContent"].ToString()!="")
				{
					ret.InContent=int.Parse(dr["InContent"].ToString());
				}
			return ret;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.STD_WiegandFmt GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// select * must still return every column DataConvert reads, or conversion throws on
			// the first missing name.
			strSql.Append("select * ");
			strSql.Append(" from STD_WiegandFmt ");
			// Appending an int yields plain digits, for example "where id=42" or "where id=-1".
			strSql.Append(" where id="+id+"" );
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Null comes back when the query gives no DataSet, table or row; otherwise only the
			// first row is mapped.
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count>0)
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
			strSql.Append("Select *");
			strSql.Append(" FROM STD_WiegandFmt ");
			// A null strWhere throws on Trim; a blank one adds no WHERE clause and returns the
			// whole table.
			if (strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化韦根格式
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from STD_WiegandFmt ");
            // Every row is removed, since there is no WHERE clause. The row count is stored but
            // never used or returned, so callers cannot tell how many formats were cleared.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
