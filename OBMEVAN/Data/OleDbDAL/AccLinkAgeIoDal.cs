/*
 * Reads and writes rows of the acc_linkageio table through the static DbHelperOleDb helper,
 * mapping them to and from the AccLinkAgeIo model. Writes build parameterized OLE DB commands
 * whose parameter arrays follow the placeholder order in the SQL. Update and the delete methods
 * turn the helper's affected-row count into a bool. GetModel hands the first row of its query
 * result to DataConvert, which copies each non-empty column into a new model, while GetList
 * returns the raw DataSet for callers to convert with DataConvert. The class keeps no fields, so
 * its methods share no state and need no call order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccLinkAgeIo
	/// </summary>
	public class AccLinkAgeIoDal:IAccLinkAgeIo
	{
		public AccLinkAgeIoDal()
		{}
		#region  BasicMethod

		

        /// <summary>
        /// 得到Access自增字段当前最大值
        /// </summary>
        public int GetMaxId()
        {
        // Passes the key column name and table name to the helper; the result comes entirely from
        // DbHelperOleDb.GetMaxID.
        return DbHelperOleDb.GetMaxID("id", "acc_linkageio"); 

        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Counts rows with the given id; DbHelperOleDb.Exists turns that count into the bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_linkageio");
			strSql.Append(" where id=@p_id");
			// OLE DB binds parameters by position, not by name, so this array's order must match
			// the placeholder order in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name)
        {
            // Same count query as the id overload but matched on linkage_name, with the name
            // passed as a 50-character VarChar parameter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_linkageio");
            strSql.Append(" where linkage_name=@p_linkage_name");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_linkage_name", OleDbType.VarChar,50)};
            parameters[0].Value = name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(OBMEVAN.Data.Model.AccLinkAgeIo model)
		{
			// The id column is not in the insert list, so the database assigns it; status is not
			// inserted either and is written only through Update.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_linkageio(");
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,linkage_name,device_id,trigger_opt,in_address_hide,in_address,out_type_hide,out_address_hide,out_address,action_type,delay_time,video_linkageio_id,lchannel_num)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_linkage_name,@p_device_id,@p_trigger_opt,@p_in_address_hide,@p_in_address,@p_out_type_hide,@p_out_address_hide,@p_out_address,@p_action_type,@p_delay_time,@p_video_linkageio_id,@p_lchannel_num)");
			// Eighteen parameters in the same order as the column list and the values list; adding
			// a column means inserting it at the same position in all three places and in the
			// assignments below.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_linkage_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_trigger_opt", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address", OleDbType.Integer,4),
					new OleDbParameter("@p_out_type_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address", OleDbType.Integer,4),
					new OleDbParameter("@p_action_type", OleDbType.Integer,4),
					new OleDbParameter("@p_delay_time", OleDbType.Integer,4),
					new OleDbParameter("@p_video_linkageio_id", OleDbType.Integer,4),
					new OleDbParameter("@p_lchannel_num", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			// delete_time is sent as text (VarChar), unlike the two other time fields, which are
			// sent as Date.
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.linkage_name;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.trigger_opt;
			parameters[9].Value = model.in_address_hide;
			parameters[10].Value = model.in_address;
			parameters[11].Value = model.out_type_hide;
			parameters[12].Value = model.out_address_hide;
			parameters[13].Value = model.out_address;
			parameters[14].Value = model.action_type;
			parameters[15].Value = model.delay_time;
			parameters[16].Value = model.video_linkageio_id;
			parameters[17].Value = model.lchannel_num;

			// Returns whatever ExecuteSql returns; the other methods read this value as the number
			// of affected rows, so a successful insert gives 1 here, not the new id.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccLinkAgeIo model)
		{
			// Rewrites every column except id, including the create_* fields, so callers must pass
			// a fully loaded model (for example from GetModel) or those columns get overwritten
			// with the model's defaults.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_linkageio set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("linkage_name=@p_linkage_name,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("trigger_opt=@p_trigger_opt,");
			strSql.Append("in_address_hide=@p_in_address_hide,");
			strSql.Append("in_address=@p_in_address,");
			strSql.Append("out_type_hide=@p_out_type_hide,");
			strSql.Append("out_address_hide=@p_out_address_hide,");
			strSql.Append("out_address=@p_out_address,");
			strSql.Append("action_type=@p_action_type,");
			strSql.Append("delay_time=@p_delay_time,");
			strSql.Append("video_linkageio_id=@p_video_linkageio_id,");
			strSql.Append("lchannel_num=@p_lchannel_num,");
			strSql.Append("status=@p_status");
			strSql.Append(" where id=@p_id");
			// The twenty parameters follow the SET clause order, with status and then id last
			// because the where clause comes after the SET list; reordering the SQL without
			// reordering this array silently writes values into the wrong columns.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.VarChar,50),
					new OleDbParameter("@p_linkage_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_trigger_opt", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_in_address", OleDbType.Integer,4),
					new OleDbParameter("@p_out_type_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address_hide", OleDbType.Integer,4),
					new OleDbParameter("@p_out_address", OleDbType.Integer,4),
					new OleDbParameter("@p_action_type", OleDbType.Integer,4),
					new OleDbParameter("@p_delay_time", OleDbType.Integer,4),
					new OleDbParameter("@p_video_linkageio_id", OleDbType.Integer,4),
					new OleDbParameter("@p_lchannel_num", OleDbType.Integer,4),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.linkage_name;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.trigger_opt;
			parameters[9].Value = model.in_address_hide;
			parameters[10].Value = model.in_address;
			parameters[11].Value = model.out_type_hide;
			parameters[12].Value = model.out_address_hide;
			parameters[13].Value = model.out_address;
			parameters[14].Value = model.action_type;
			parameters[15].Value = model.delay_time;
            parameters[16].Value = model.video_linkageio_id;
            parameters[17].Value = model.lchannel_num;
			parameters[18].Value = model.status;
			parameters[19].Value = model.id;

            // False means no row had this id, since a matched update affects at least one row.
            int n = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (n > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}

        /// <summary>
        /// Deletes every row whose device_id equals the argument, not the row with that id; returns
        /// true if at least one row was removed, so a device with no rows gives false.
        /// </summary>
        public bool DeleteByDevID(int id)
        {		
            StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_linkageio ");
			strSql.Append(" where device_id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = id;

			int n =  DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
            if (n > 0)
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
			
			// Removes the single row with this primary key; returns false when no such row exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_linkageio ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = id;

			int n =  DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
            if (n > 0)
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
			// Rebuilds the id list from parsed integers only: for example " 3, x,7" yields "3,7",
			// and entries that fail int.TryParse are dropped without error.
			StringBuilder ids = new StringBuilder();
			// A null idlist becomes "", whose Split gives one empty part, so nothing parses and
			// the method returns false below.
			foreach (string part in (idlist ?? "").Split(','))
			{
				int value;
				if (int.TryParse(part.Trim(), out value))
				{
					if (ids.Length > 0)
					{
						ids.Append(",");
					}
					ids.Append(value);
				}
			}
			// Returns before querying when no entry parsed, which also avoids sending an empty "in
			// ()" list to the database.
			if (ids.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_linkageio ");
			// Duplicate ids such as "3,3" stay in the list; IN matches the row once, so duplicates
			// do not change the result.
			strSql.Append(" where id in ("+ids.ToString() + ")  ");
            int n = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (n > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLinkAgeIo DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.AccLinkAgeIo model=new OBMEVAN.Data.Model.AccLinkAgeIo();
			// Each column is copied only when its text is non-empty; a DBNull value converts to
			// "", so null columns leave the model's default value in place.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				// int.Parse throws FormatException if the column holds non-integer text, and every
				// column named here must exist in the row or the DataRow indexer throws.
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// DateTime.Parse reads the text form of the value using the current culture.
				model.change_time=DateTime.Parse(dr["change_time"].ToString());
			}
			if (dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
			{
				model.create_operator=dr["create_operator"].ToString();
			}
			if (dr["create_time"]!=null && dr["create_time"].ToString()!="")
			{
				model.create_time=DateTime.Parse(dr["create_time"].ToString());
			}
			if (dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
			{
				model.delete_operator=dr["delete_operator"].ToString();
			}
			if (dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
			{
				// delete_time is kept as a string, matching the VarChar parameter used when
				// writing it.
				model.delete_time=dr["delete_time"].ToString();
			}
			// status is read here even though Add never writes it, so rows inserted by Add show
			// whatever the table holds in that column.
			if (dr["status"]!=null && dr["status"].ToString()!="")
			{
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["linkage_name"]!=null && dr["linkage_name"].ToString()!="")
			{
				model.linkage_name=dr["linkage_name"].ToString();
			}
			if (dr["device_id"]!=null && dr["device_id"].ToString()!="")
			{
				model.device_id=int.Parse(dr["device_id"].ToString());
			}
			if (dr["trigger_opt"]!=null && dr["trigger_opt"].ToString()!="")
			{
				model.trigger_opt=int.Parse(dr["trigger_opt"].ToString());
			}
			if (dr["in_address_hide"]!=null && dr["in_address_hide"].ToString()!="")
			{
				model.in_address_hide=int.Parse(dr["in_address_hide"].ToString());
			}
			if (dr["in_address"]!=null && dr["in_address"].ToString()!="")
			{
				model.in_address=int.Parse(dr["in_address"].ToString());
			}
			if (dr["out_type_hide"]!=null && dr["out_type_hide"].ToString()!="")
			{
				model.out_type_hide=int.Parse(dr["out_type_hide"].ToString());
			}
			if (dr["out_address_hide"]!=null && dr["out_address_hide"].ToString()!="")
			{
				model.out_address_hide=int.Parse(dr["out_address_hide"].ToString());
			}
			if (dr["out_address"]!=null && dr["out_address"].ToString()!="")
			{
				model.out_address=int.Parse(dr["out_address"].ToString());
			}
			if (dr["action_type"]!=null && dr["action_type"].ToString()!="")
			{
				model.action_type=int.Parse(dr["action_type"].ToString());
			}
			if (dr["delay_time"]!=null && dr["delay_time"].ToString()!="")
			{
				model.delay_time=int.Parse(dr["delay_time"].ToString());
			}
			if (dr["video_linkageio_id"]!=null && dr["video_linkageio_id"].ToString()!="")
			{
				model.video_linkageio_id=int.Parse(dr["video_linkageio_id"].ToString());
			}
			if (dr["lchannel_num"]!=null && dr["lchannel_num"].ToString()!="")
			{
				model.lchannel_num=int.Parse(dr["lchannel_num"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccLinkAgeIo GetModel(int id)
		{
			// The select list matches the columns DataConvert reads; dropping any of them makes
			// DataConvert throw.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,linkage_name,device_id,trigger_opt,in_address_hide,in_address,out_type_hide,out_address_hide,out_address,action_type,delay_time,video_linkageio_id,lchannel_num ");
			strSql.Append(" from acc_linkageio ");
			// id is an int, so the concatenated text is only digits and an optional minus sign.
			strSql.Append(" where id="+id+"");
			DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			// Returns null when the helper gives no DataSet, no table or no matching row;
			// otherwise only the first row is converted.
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
			// Returns the raw DataSet without running DataConvert; callers that want models pass
			// each row to DataConvert themselves.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,linkage_name,device_id,trigger_opt,in_address_hide,in_address,out_type_hide,out_address_hide,out_address,action_type,delay_time,video_linkageio_id,lchannel_num ");
			strSql.Append(" FROM acc_linkageio ");
			// strWhere must not be null, because Trim is called on it; an empty or blank string
			// selects every row.
			if(strWhere.Trim()!="")
			{
				// The condition text is appended exactly as given, so it must be valid Access SQL
				// written against these column names.
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

	
		#endregion  BasicMethod
        
        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            // Empties the whole table in one statement with no where clause.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_linkageio");
            int n = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
	}
}
