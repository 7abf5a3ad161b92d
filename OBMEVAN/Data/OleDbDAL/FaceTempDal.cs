/*
 * Reads and writes rows of the FaceTemp table through the static DbHelperOleDb helper and maps
 * them to and from the FaceTemp model. Single-row methods (Exists, Add, Delete, GetModel) bind
 * their values as OleDb parameters. The list, bulk-delete, grouping and field queries splice
 * caller-supplied SQL text straight into the statement. DataConvert is the row-to-model mapper
 * that GetModel relies on, and two dictionary builders reshape query results into per-user counts
 * and per-pin template maps. No state is kept between calls.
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
	/// 数据访问类:FaceTemp
	/// </summary>
	public class FaceTempDal:IFaceTemp
	{
		public int GetMaxId()
		{
			// Passes the key column and table name to the helper; the result is whatever the
			// helper computes for them.
			return DbHelperOleDb.GetMaxID("TEMPLATEID", "FaceTemp");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int TEMPLATEID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from FaceTemp");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			// OleDb binds parameters by position, so the array order must match the placeholder
			// order in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
       
        /// <summary>
		/// 增加一条数据
		/// </summary>		
		public int  Add(OBMEVAN.Data.Model.FaceTemp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into FaceTemp(");
			// The brackets quote these column names so the provider reads them as identifiers.
			strSql.Append("USERNO,[SIZE],pin,[FACEID],VALID,RESERVE,ACTIVETIME,VFCOUNT,TEMPLATE,FaceType)");
			strSql.Append(" values (");
			strSql.Append("@USERNO,@SIZE,@pin,@FACEID,@VALID,@RESERVE,@ACTIVETIME,@VFCOUNT,@TEMPLATE,@FaceType)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@USERNO", OleDbType.VarChar,24),
					new OleDbParameter("@SIZE", OleDbType.Integer,4),
					new OleDbParameter("@pin", OleDbType.Integer,4),
					new OleDbParameter("@FACEID", OleDbType.Integer,4),
					new OleDbParameter("@VALID", OleDbType.Integer,4),
					new OleDbParameter("@RESERVE", OleDbType.Integer,4),
					new OleDbParameter("@ACTIVETIME", OleDbType.Integer,4),
					new OleDbParameter("@VFCOUNT", OleDbType.Integer,4),
					new OleDbParameter("@TEMPLATE", OleDbType.Binary),
                    new OleDbParameter("@FaceType", OleDbType.TinyInt)                    
                    };
			// The model's UserId is written to the USERNO column; DataConvert reads it back from
			// UserNo.
			parameters[0].Value = model.UserId;
			parameters[1].Value = model.Size;
			parameters[2].Value = model.Pin;
			parameters[3].Value = model.FaceId;
			parameters[4].Value = model.Valid;
			parameters[5].Value = model.Reserve;
			parameters[6].Value = model.ActiveTime;
			parameters[7].Value = model.VFCOUNT;
			parameters[8].Value = model.Template;
            parameters[9].Value = model.FaceType;
			
			//此处返回执行结果受影响的行数
            return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TEMPLATEID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from FaceTemp ");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// True only when at least one row was removed; an unknown id gives false.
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
		public bool DeleteList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// The condition 0>1 is always false, so strWhere must begin with a connector such as "
			// or ..." to match anything; for example " or pin=5" gives "delete from FaceTemp where
			// 0>1 or pin=5", and an empty strWhere deletes nothing.
			strSql.Append("delete from FaceTemp where 0>1 ");
			strSql.Append(strWhere);
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        public bool DeleteByPinList(string PinList)
        {
            // A null or blank list returns true without touching the database.
            if (PinList == null || "" == PinList.Trim()) return true;
            StringBuilder strSql = new StringBuilder();
            // PinList is a comma-separated list used as is, e.g. "3,7" gives "pin in (3,7)".
            strSql.Append("delete from FaceTemp where pin in (" + PinList + ")");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            // True for any non-negative result, including zero rows deleted.
            return rows >= 0;
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.FaceTemp DataConvert(DataRow dr)
		{
			OBMEVAN.Data.Model.FaceTemp model=new OBMEVAN.Data.Model.FaceTemp();
            // Each column is copied only when the cell is non-null with non-empty text;
            // DBNull.Value formats as "", so database nulls leave the model's default. The row
            // must carry all eleven columns or indexing throws.
            if (dr["TEMPLATEID"] != null && dr["TEMPLATEID"].ToString() != "")
			{
				// Parsed as int and then widened, so text outside the int range throws.
				model.TemplateId =(long)int.Parse(dr["TEMPLATEID"].ToString());
			}
			if(dr["UserNo"]!=null && dr["UserNo"].ToString()!="")
			{
                model.UserId = int.Parse(dr["UserNo"].ToString());
			}
			if(dr["Size"]!=null && dr["Size"].ToString()!="")
			{
				model.Size=int.Parse(dr["Size"].ToString());
			}
			if(dr["Pin"]!=null && dr["Pin"].ToString()!="")
			{
				model.Pin=dr["Pin"].ToString();
			}
            if (dr["FaceId"] != null && dr["FaceId"].ToString() != "")
			{
				model.FaceId=int.Parse(dr["FaceId"].ToString());
			}
			if(dr["Valid"]!=null && dr["Valid"].ToString()!="")
			{
				model.Valid=int.Parse(dr["Valid"].ToString());
			}
			if(dr["Reserve"]!=null && dr["Reserve"].ToString()!="")
			{
				model.Reserve=int.Parse(dr["Reserve"].ToString());
			}
			if(dr["ActiveTime"]!=null && dr["ActiveTime"].ToString()!="")
			{
				model.ActiveTime=int.Parse(dr["ActiveTime"].ToString());
			}
			if(dr["VFCOUNT"]!=null && dr["VFCOUNT"].ToString()!="")
			{
				model.VFCOUNT=int.Parse(dr["VFCOUNT"].ToString());
			}
			if(dr["Template"]!=null && dr["Template"].ToString()!="")
			{
				// A byte array formats as its type name, never "", so the text check here only
				// filters DBNull.
				model.Template=(byte[])dr["Template"];
			}
            if (dr["FaceType"] != null && dr["FaceType"].ToString() != "")
            {
                model.FaceType = byte.Parse(dr["FaceType"].ToString());
            }
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.FaceTemp GetModel(int TEMPLATEID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select TEMPLATEID,UserNo,[Size],Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType from FaceTemp ");
			strSql.Append(" where TEMPLATEID=@TEMPLATEID");
			OleDbParameter[] parameters = {
					new OleDbParameter("@TEMPLATEID", OleDbType.Integer,4)			};
			parameters[0].Value = TEMPLATEID;

			OBMEVAN.Data.Model.FaceTemp model=new OBMEVAN.Data.Model.FaceTemp();
				// Returns the first matching row converted, or null when there is no data set,
				// table or row.
				DataSet ds = DbHelperOleDb.Query(strSql.ToString(), parameters);
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if(ds.Tables[0].Rows.Count > 0)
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
			strSql.Append("select TEMPLATEID,UserNo,[Size],Pin,[FaceId],Valid,Reserve,ActiveTime,VFCOUNT,Template,FaceType ");
			strSql.Append(" FROM FaceTemp ");
			// strWhere must not be null because Trim is called on it; blank text returns every
			// row.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得每个人员对应的人脸模板个数
        /// Key: UserNo,人员号码
        /// Value:FaceTemlpateCount,人员拥有的人脸数量
        /// 注意：该方法不会剔除ID不存在的记录，需由调用方剔除
        /// </summary>
        /// <param name="Filter">查询条件</param>
        /// <returns></returns>
        public Dictionary<int, int> GetUserId_FaceTempCountDic(string Filter)
        {
            Dictionary<int, int> dic = new Dictionary<int, int>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select Count(TEMPLATEID) as TemplateCount,UserNo From FaceTemp ");
            if (Filter != null && Filter.Trim() != "")
            {
                strSql.Append("where " + Filter);
            }
            strSql.Append(" Group by UserNo ");
            // The first table is used directly, with no check that the query returned one.
            DataTable dt = DbHelperOleDb.Query(strSql.ToString()).Tables[0];
            int faceTempCount, userId;
            foreach (DataRow row in dt.Rows)
            {
                // Groups whose count or UserNo text does not parse as an int are skipped, e.g. the
                // group for a null UserNo.
                if (!int.TryParse(row["TemplateCount"].ToString(), out faceTempCount)) continue;
                if (!int.TryParse(row["UserNo"].ToString(), out userId))
                    continue;
                // Add throws on a repeated key, so two UserNo texts that parse to the same number,
                // such as "07" and "7", make the call fail.
                dic.Add(userId, faceTempCount);
            }
            return dic;
        }
        /// <summary>
        /// 清空表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from FaceTemp");
            // Removes every row; the affected count is ignored.
            var n = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        /// <summary>
        /// 获得每个人员对应的人脸模板Id及人脸索引
        /// Key: Pin,人员号
        /// Value: Dictionary  Key:TemplateId,模板Id Value:FaceId,人脸索引
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, Dictionary<int, int>> GetPIN_FaceIdDic()
        {
            Dictionary<int, Dictionary<int, int>> resultDic = new Dictionary<int, Dictionary<int, int>>();
            // Sorting by pin and then faceid brings each pin's rows together with the lowest face
            // index first.
            String sql = "Select TemplateId,pin,faceid from FaceTemp order by pin,faceid";
            DataSet ds = DbHelperOleDb.Query(sql);
            if (ds == null || ds.Tables.Count <= 0) return resultDic;
            var dt = ds.Tables[0];
            int templateId, pin, faceId;
            Dictionary<int, int> tempDic = null;
            foreach (DataRow item in dt.Rows)
            {
                // A failed TryParse leaves 0, so unparsable or null values are treated as 0, e.g.
                // a null pin is grouped under pin 0.
                int.TryParse(item["TemplateId"].ToString(), out templateId);
                int.TryParse(item["pin"].ToString(), out pin);
                int.TryParse(item["faceId"].ToString(), out faceId);
                if (!resultDic.ContainsKey(pin))
                {
                    tempDic = new Dictionary<int, int>();
                    tempDic.Add(templateId, faceId);
                    resultDic.Add(pin, tempDic);
                }
                else
                {
                    tempDic = resultDic[pin];
                    // Only the first template seen for each face index is kept; rows
                    // (10,5,0),(11,5,0),(12,5,1) give {5: {10:0, 12:1}}.
                    if (!tempDic.ContainsValue(faceId))
                    {
                        tempDic.Add(templateId, faceId);
                    }
                    // Reassigns the same dictionary reference, so the entry's contents are
                    // unchanged by this line.
                    resultDic[pin] = tempDic;
                }
            }
            return resultDic;
        }

        public DataTable GetFields(string Fields, string strWhere)
        {
            string SQL = "Select {0} from FaceTemp {1}";
            // Fields is a column list and strWhere is optional; e.g. ("pin,faceid","pin=3") gives
            // "Select pin,faceid from FaceTemp  where pin=3".
            DataSet ds = DbHelperOleDb.Query(string.Format(SQL, Fields, (String.IsNullOrEmpty(strWhere)) ? "" : (" where " + strWhere)));
            return ds.Tables[0];
        }
	}
}
