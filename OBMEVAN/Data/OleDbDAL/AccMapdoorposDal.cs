/*
 * Implements IAccMapdoorpos data access for the acc_mapdoorpos table over OleDb. Each row links a
 * map_door_id and a map_id to integer width, left and top values, and also holds operator and time
 * audit columns and a status. Every method builds its SQL in a StringBuilder and passes it to the
 * static DbHelperOleDb helper, and the class keeps no state between calls. Writes bind values
 * through positional OleDbParameter arrays. Reads return either a DataSet or a model built by
 * DataConvert from the first row.
 */
using System;
using System.Data.OleDb;
using System.Text;
using System.Data;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.IDAL;
namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    /// 数据访问类:AccMapdoorposDal
    /// </summary>
    public class AccMapdoorposDal : IAccMapdoorpos
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AccMapdoorposDal()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Passes the id column and the table name to the shared helper, which decides how the
            // maximum is computed and what an empty table yields.
            return DbHelperOleDb.GetMaxID("id", "acc_mapdoorpos");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) returns one row holding the number of matching ids, which the helper turns
            // into the boolean result.
            strSql.Append("select count(1) from acc_mapdoorpos");
            strSql.Append(" where id=@p_id");
            // OleDb binds parameters by position rather than by name for text commands, so this
            // single entry fills the lone placeholder whatever it is called.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccMapdoorpos model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_mapdoorpos(");
            // Brackets quote map_id, width, left and top as identifiers, so words such as LEFT and
            // TOP are not read as SQL keywords. The id and status columns are not written by this
            // insert.
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,map_door_id,[map_id],[width],[left],[top])");
            strSql.Append(" values (");
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_map_door_id,@p_map_id,@p_width,@p_left,@p_top)");
            // Array order must match the placeholder order in the values list exactly, because
            // OleDb binds by position. Adding a column means adding its parameter at the same
            // index and shifting the Value assignments below.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_map_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_map_id", OleDbType.Integer,4),
					new OleDbParameter("@p_width", OleDbType.Integer,4),
					new OleDbParameter("@p_left", OleDbType.Integer,4),
					new OleDbParameter("@p_top", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.map_door_id;
            parameters[7].Value = model.map_id;
            parameters[8].Value = model.width;
            parameters[9].Value = model.left;
            parameters[10].Value = model.top;

            // Returns the helper's result unchanged, which Update and the deletes treat as an
            // affected-row count, so it is not the new row's id.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccMapdoorpos model)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike Add, this also writes status, and it overwrites every column, including the
            // create and delete audit fields, with the model's values. The model must therefore
            // carry the current values of any fields that should stay unchanged.
            strSql.Append("update acc_mapdoorpos set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("map_door_id=@p_map_door_id,");
            strSql.Append("map_id=@p_map_id,");
            strSql.Append("[width]=@p_width,");
            strSql.Append("[left]=@p_left,");
            strSql.Append("[top]=@p_top,");
            strSql.Append("status=@p_status");
            strSql.Append(" where [id]=@p_id");
            // Twelve SET parameters in the same order as the SQL are followed by @p_id for the
            // where clause. Moving a column in the SQL without moving its parameter would write
            // values into the wrong columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_map_door_id", OleDbType.Integer,4),
					new OleDbParameter("@p_map_id", OleDbType.Integer,4),
					new OleDbParameter("@p_width", OleDbType.Integer,4),
					new OleDbParameter("@p_left", OleDbType.Integer,4),
					new OleDbParameter("@p_top", OleDbType.Integer,4),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.map_door_id;
            parameters[7].Value = model.map_id;
            parameters[8].Value = model.width;
            parameters[9].Value = model.left;
            parameters[10].Value = model.top;
            parameters[11].Value = model.status;
            parameters[12].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Zero rows means no record had that id, so false signals that nothing was found
            // rather than an error.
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

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_mapdoorpos ");
            // Removes at most the one row with this id and returns false when no row matched.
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
        /// 删除一条或多条数据
        /// </summary>
        public bool DeleteByDoorID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_mapdoorpos ");
            // Matches on map_door_id rather than id, so every row for that door goes in one
            // statement; false only when none existed.
            strSql.Append(" where map_door_id=@p_id");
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
        /// 删除一条或多条数据
        /// </summary>
        public bool DeleteByMapID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_mapdoorpos ");
            // Same pattern keyed by map_id, removing all rows that reference that map in one
            // statement.
            strSql.Append(" where map_id=@p_id");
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
        /// 删除一条或多条数据
        /// </summary>
        public bool DeleteList(string idlist)
        {
            // Rebuilds the list from parsed integers only, so the IN clause holds nothing but
            // numbers and commas. For example, " 3, x,5,,7" becomes "3,5,7", with the non-numeric
            // and empty parts dropped.
            StringBuilder ids = new StringBuilder();
            if (idlist != null)
            {
                foreach (string part in idlist.Split(','))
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
            }
            // Null, empty or wholly non-numeric input returns false without running any SQL, which
            // also avoids sending an empty IN () clause.
            if (ids.Length == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_mapdoorpos ");
            strSql.Append(" where id in (" + ids.ToString() + ")  ");
            // No parameters are passed because the list is already a literal built from parsed
            // integers.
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
        /// 数据转换
        /// </summary>
        /// <param name="dr">实体类</param>
        public OBMEVAN.Data.Model.AccMapdoorpos DataConvert(DataRow dr)
        {
            // A field is copied only when its column value is non-null and its text is non-empty.
            // DBNull.Value prints as an empty string, so database nulls leave the model's default
            // in place. Every listed column must exist in the row or the indexer throws, and
            // GetModel and GetList both select all thirteen.
            OBMEVAN.Data.Model.AccMapdoorpos model = new OBMEVAN.Data.Model.AccMapdoorpos();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // Numbers are parsed back from their text form, so a value that is not a whole
                // number throws a FormatException instead of being skipped.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Dates round-trip through ToString and DateTime.Parse under the current culture,
                // and text that does not parse back throws.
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
                // status is read here even though Add never writes it, so rows inserted by Add
                // show whatever the table holds for that column.
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["map_door_id"] != null && dr["map_door_id"].ToString() != "")
            {
                model.map_door_id = int.Parse(dr["map_door_id"].ToString());
            }
            if (dr["map_id"] != null && dr["map_id"].ToString() != "")
            {
                model.map_id = int.Parse(dr["map_id"].ToString());
            }
            if (dr["width"] != null && dr["width"].ToString() != "")
            {
                model.width = int.Parse(dr["width"].ToString());
            }
            if (dr["left"] != null && dr["left"].ToString() != "")
            {
                model.left = int.Parse(dr["left"].ToString());
            }
            if (dr["top"] != null && dr["top"].ToString() != "")
            {
                model.top = int.Parse(dr["top"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccMapdoorpos GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_door_id,map_id,[width],[left],[top] ");
            strSql.Append(" from acc_mapdoorpos ");
            // The id is an int, so appending it directly yields a plain numeric literal in the
            // where clause.
            strSql.Append(" where id=" + id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when the query yields no DataSet, no table or no row. If several rows
            // share the id, only the first one is converted.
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
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,map_door_id,map_id,[width],[left],[top] ");
            strSql.Append(" FROM acc_mapdoorpos ");
            // strWhere is appended verbatim after where, so it must be a complete condition in the
            // table's SQL dialect. It must not be null, because Trim on null throws, and a blank
            // string returns every row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();           
            // Removes every row of the table, and the affected-row count is discarded, so the
            // caller gets no sign of how many rows were removed.
            strSql.Append("delete from acc_mapdoorpos");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
