/*
 * Reads and writes rows of the acc_antiback table through the static DbHelperOleDb helper, and
 * maps each row to and from the AccAntiback model. Writes build parameterized OleDb commands whose
 * parameter arrays are filled in the same order as the placeholders appear in the SQL text.
 * GetModel and GetList select the same nineteen columns, so DataConvert can read every one of them
 * from the rows they return. Deletes come in three forms, by primary key, by device_id and by a
 * comma-separated key list, and each reports success only when at least one row was affected.
 * InitTable empties the table outright.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.Model;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccAntibackDal
	/// </summary>
	public class AccAntibackDal:OBMEVAN.Data.IDAL.IAccAntiback
	{
		public AccAntibackDal()
		{}
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Both names go to the shared helper as plain text, and this class adds no locking or
            // reservation around the value it returns.
            return DbHelperOleDb.GetMaxID("id", "acc_antiback");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // The key is passed as the single parameter and the helper receives a one-value count
            // query, so no row data is loaded just to test whether the row is there.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_antiback");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccAntiback model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_antiback(");
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType)");
            strSql.Append(" values (");
            // The OleDb provider binds parameters by position, not by name, so the names here only
            // document intent: the k-th placeholder takes parameters[k]. The column list, the
            // placeholder list and the array below must therefore stay in the same order.
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_id,@p_one_mode,@p_two_mode,@p_three_mode,@p_four_mode,@p_five_mode,@p_six_mode,@p_seven_mode,@p_eight_mode,@p_nine_mode,@p_AntibackType)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time",OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time",OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time",OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_one_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_two_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_three_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_five_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_six_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_seven_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_eight_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_nine_mode", OleDbType.Boolean,1),
                    new OleDbParameter("@p_AntibackType", OleDbType.Integer,4)};
            // Indexes 0 to 17 follow the array order above. id is not in the column list, so the
            // model's id value is ignored by this insert.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.device_id;
            parameters[8].Value = model.one_mode;
            parameters[9].Value = model.two_mode;
            parameters[10].Value = model.three_mode;
            parameters[11].Value = model.four_mode;
            parameters[12].Value = model.five_mode;
            parameters[13].Value = model.six_mode;
            parameters[14].Value = model.seven_mode;
            parameters[15].Value = model.eight_mode;
            parameters[16].Value = model.nine_mode;
            parameters[17].Value = model.AntibackType;
            // Returns the helper's result unchanged rather than a new key. The other write methods
            // in this class treat that same result as an affected-row count.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccAntiback model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_antiback set ");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("[status]=@p_status,");
            strSql.Append("device_id=@p_device_id,");
            strSql.Append("one_mode=@p_one_mode,");
            strSql.Append("two_mode=@p_two_mode,");
            strSql.Append("three_mode=@p_three_mode,");
            strSql.Append("four_mode=@p_four_mode,");
            strSql.Append("five_mode=@p_five_mode,");
            strSql.Append("six_mode=@p_six_mode,");
            strSql.Append("seven_mode=@p_seven_mode,");
            // AntibackType sits between seven_mode and eight_mode here, unlike in Add. Because
            // binding is positional, the parameter array below keeps it at the same position
            // (index 15), and moving one without the other would write values into the wrong
            // columns.
            strSql.Append("AntibackType=@p_AntibackType,");
            strSql.Append("eight_mode=@p_eight_mode,");
            strSql.Append("nine_mode=@p_nine_mode");
            // The key comes last in the text, so @p_id must be the last parameter, at index 18.
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time",OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time",OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time",OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_one_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_two_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_three_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_four_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_five_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_six_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_seven_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_AntibackType", OleDbType.Integer,4),
					new OleDbParameter("@p_eight_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_nine_mode", OleDbType.Boolean,1),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
            // These value indexes must follow this method's array, not Add's order: index 15 is
            // AntibackType here, while in Add it is index 17.
            parameters[0].Value = model.change_operator;
            parameters[1].Value = model.change_time;
            parameters[2].Value = model.create_operator;
            parameters[3].Value = model.create_time;
            parameters[4].Value = model.delete_operator;
            parameters[5].Value = model.delete_time;
            parameters[6].Value = model.status;
            parameters[7].Value = model.device_id;
            parameters[8].Value = model.one_mode;
            parameters[9].Value = model.two_mode;
            parameters[10].Value = model.three_mode;
            parameters[11].Value = model.four_mode;
            parameters[12].Value = model.five_mode;
            parameters[13].Value = model.six_mode;
            parameters[14].Value = model.seven_mode;
            parameters[15].Value = model.AntibackType;
            parameters[16].Value = model.eight_mode;
            parameters[17].Value = model.nine_mode;
            // Every column is overwritten from the model, including the create and delete fields,
            // so any field left unset on the model replaces the stored value. Callers should pass
            // a fully loaded model, such as one from GetModel.
            parameters[18].Value = model.id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // An id with no matching row yields 0 rows and therefore false. No exception marks a
            // missing record.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //delete the antiback by device_id
        public bool DeleteByDevID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback ");
            // The parameter is named @p_id but is compared with device_id. Every antiback row for
            // that device is removed, so one call can delete several rows.
            strSql.Append(" where device_id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Returns true when at least one row was removed. A device with no rows gives false,
            // and that is not an error.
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
            strSql.Append("delete from acc_antiback ");
            // Matches on the primary key, so at most the rows carrying this id are removed. The
            // result is false when none exist.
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
            // Each comma-separated piece is kept only if it parses as an Int32, and it is
            // rewritten from the parsed value. Only digits and a sign therefore reach the SQL
            // text. Example: " 3, x,07" keeps 3 and 7 and gives id in (3,7), while "x" or an
            // out-of-range number like 99999999999 is dropped.
            List<string> safeIds = new List<string>();
            // A null list is treated as empty. Splitting "" yields one empty piece, which fails to
            // parse.
            foreach (string item in (idlist ?? "").Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                {
                    safeIds.Add(value.ToString());
                }
            }
            // With no valid key the method returns false without touching the database.
            if (safeIds.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_antiback ");
            // Duplicates such as "3,3" are kept in the list. IN still matches each row once, so
            // each row is deleted and counted once.
            strSql.Append(" where id in (" + string.Join(",", safeIds) + ")  ");
            // Returns true if any listed id existed. Ids with no row are skipped silently, so a
            // partial match still returns true.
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
        /// 数据行转换
        /// </summary>
        public Model.AccAntiback DataConvert(DataRow dr)
        {
            // Each column is copied only when its value is non-null and its text is not empty.
            // DBNull converts to an empty string, so NULL columns leave the model's default in
            // place. Indexing by name throws when a column is missing, so the row must carry all
            // nineteen columns that GetModel and GetList select.
            Model.AccAntiback model = new Model.AccAntiback();
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // int.Parse throws on text that is not a whole number. The same holds for status,
                // device_id and AntibackType below.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // The date is converted to text and parsed back, and both steps use the current
                // culture.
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
            if (dr["device_id"] != null && dr["device_id"].ToString() != "")
            {
                model.device_id = int.Parse(dr["device_id"].ToString());
            }
            if (dr["AntibackType"] != null && dr["AntibackType"].ToString() != "")
            {
                model.AntibackType = int.Parse(dr["AntibackType"].ToString());
            }
            if (dr["one_mode"] != null && dr["one_mode"].ToString() != "")
            {
                // The flag is set only by "1" or by "true" in any casing. A Boolean column's True
                // prints as "True" and passes, while "0", "False" or any other text such as "-1"
                // or "yes" sets false. The eight flags below follow the same rule.
                if ((dr["one_mode"].ToString() == "1") || (dr["one_mode"].ToString().ToLower() == "true"))
                {
                    model.one_mode = true;
                }
                else
                {
                    model.one_mode = false;
                }
            }
            if (dr["two_mode"] != null && dr["two_mode"].ToString() != "")
            {
                if ((dr["two_mode"].ToString() == "1") || (dr["two_mode"].ToString().ToLower() == "true"))
                {
                    model.two_mode = true;
                }
                else
                {
                    model.two_mode = false;
                }
            }
            if (dr["three_mode"] != null && dr["three_mode"].ToString() != "")
            {
                if ((dr["three_mode"].ToString() == "1") || (dr["three_mode"].ToString().ToLower() == "true"))
                {
                    model.three_mode = true;
                }
                else
                {
                    model.three_mode = false;
                }
            }
            if (dr["four_mode"] != null && dr["four_mode"].ToString() != "")
            {
                if ((dr["four_mode"].ToString() == "1") || (dr["four_mode"].ToString().ToLower() == "true"))
                {
                    model.four_mode = true;
                }
                else
                {
                    model.four_mode = false;
                }
            }
            if (dr["five_mode"] != null && dr["five_mode"].ToString() != "")
            {
                if ((dr["five_mode"].ToString() == "1") || (dr["five_mode"].ToString().ToLower() == "true"))
                {
                    model.five_mode = true;
                }
                else
                {
                    model.five_mode = false;
                }
            }
            if (dr["six_mode"] != null && dr["six_mode"].ToString() != "")
            {
                if ((dr["six_mode"].ToString() == "1") || (dr["six_mode"].ToString().ToLower() == "true"))
                {
                    model.six_mode = true;
                }
                else
                {
                    model.six_mode = false;
                }
            }
            if (dr["seven_mode"] != null && dr["seven_mode"].ToString() != "")
            {
                if ((dr["seven_mode"].ToString() == "1") || (dr["seven_mode"].ToString().ToLower() == "true"))
                {
                    model.seven_mode = true;
                }
                else
                {
                    model.seven_mode = false;
                }
            }
            if (dr["eight_mode"] != null && dr["eight_mode"].ToString() != "")
            {
                if ((dr["eight_mode"].ToString() == "1") || (dr["eight_mode"].ToString().ToLower() == "true"))
                {
                    model.eight_mode = true;
                }
                else
                {
                    model.eight_mode = false;
                }
            }
            if (dr["nine_mode"] != null && dr["nine_mode"].ToString() != "")
            {
                if ((dr["nine_mode"].ToString() == "1") || (dr["nine_mode"].ToString().ToLower() == "true"))
                {
                    model.nine_mode = true;
                }
                else
                {
                    model.nine_mode = false;
                }
            }

            // Columns that were skipped keep whatever value the AccAntiback constructor gave them.
            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.AccAntiback GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType ");
            strSql.Append(" from acc_antiback ");
            // id is an int, so it is appended as digits; for example, id 12 gives "where id=12".
            strSql.Append(" where id=" + id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Null is returned when the query yields no data set, no table or no row. When several
            // rows match, only the first is converted.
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
            strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,one_mode,two_mode,three_mode,four_mode,five_mode,six_mode,seven_mode,eight_mode,nine_mode,AntibackType ");
            strSql.Append(" FROM acc_antiback ");
            // strWhere must not be null, since Trim is called on it. A blank or whitespace-only
            // value returns every row, and any other text is appended verbatim after where, so it
            // must be a complete SQL condition such as "device_id=5".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // Returns the DataSet as the helper gives it. Callers can pass its rows to DataConvert
            // to get models.
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// 初始化表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no where clause, so every row of acc_antiback is removed. The affected-row
            // count is not reported to the caller.
            strSql.Append("delete from acc_antiback");
            int ret = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }

        #endregion  BasicMethod
    }
}
