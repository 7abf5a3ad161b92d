/*
 * Reads and writes the acc_levelset_door_group table, where each row links a level set id to a
 * door, that door's number and device, and a time segment id. Single-row operations and list
 * queries build SQL text and run it through DbHelperOleDb, and rows read back become
 * AccLevelsetDoorGroup models through DataConvert. GetLevelsetMachineIdDic folds the table into a
 * map from level set id to distinct device ids. AccLevelsetDoorGroup_Addnew inserts many rows
 * through an ADODB recordset instead of the helper. The class holds no fields, so its methods are
 * independent of one another and need no call order.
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
    /// 数据访问类:AccLevelsetDoorGroupDal
    /// </summary>
    public class AccLevelsetDoorGroupDal : IAccLevelsetDoorGroup
    {
        public AccLevelsetDoorGroupDal()
        { }

        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("id", "acc_levelset_door_group");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_levelset_door_group");
            strSql.Append(" where id=@p_id");
            // The id is bound as a 4-byte integer parameter rather than pasted into the text. The
            // helper's Exists turns the count(1) result into the returned boolean.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.AccLevelsetDoorGroup model)
        {
            StringBuilder strSql = new StringBuilder();
            // id is left out of the column list, so the insert leaves that column's value to the
            // database.
            strSql.Append("insert into acc_levelset_door_group(");
            strSql.Append("acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id)");
            strSql.Append(" values (");
            strSql.Append("@acclevelset_id,@accdoor_id,@accdoor_no_exp,@accdoor_device_id,@level_timeseg_id)");
            // The array follows the order of the placeholders in the values clause, because OleDb
            // binds parameters by position, not by name.
            OleDbParameter[] parameters = {
					new OleDbParameter("@acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_id", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_no_exp", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_device_id", OleDbType.Integer,4),
					new OleDbParameter("@level_timeseg_id", OleDbType.Integer,4)};
            parameters[0].Value = model.acclevelset_id;
            parameters[1].Value = model.accdoor_id;
            parameters[2].Value = model.accdoor_no_exp;
            parameters[3].Value = model.accdoor_device_id;
            parameters[4].Value = model.level_timeseg_id;

            // Returns the helper's result as is, while Update and the Delete methods turn the same
            // call's result into a boolean by testing it against zero.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.AccLevelsetDoorGroup model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update acc_levelset_door_group set ");
            strSql.Append("id=@p_id,");
            strSql.Append("acclevelset_id=@p_acclevelset_id,");
            strSql.Append("accdoor_id=@p_accdoor_id,");
            strSql.Append("accdoor_no_exp=@accdoor_no_exp,");
            strSql.Append("accdoor_device_id=@accdoor_device_id,");
            strSql.Append("level_timeseg_id=@level_timeseg_id");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4),
					new OleDbParameter("@p_acclevelset_id", OleDbType.Integer,4),
					new OleDbParameter("@p_accdoor_id", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_no_exp", OleDbType.Integer,4),
					new OleDbParameter("@accdoor_device_id", OleDbType.Integer,4),
					new OleDbParameter("@level_timeseg_id", OleDbType.Integer,4)};
            parameters[0].Value = model.id;
            parameters[1].Value = model.acclevelset_id;
            parameters[2].Value = model.accdoor_id;
            parameters[3].Value = model.accdoor_no_exp;
            parameters[4].Value = model.accdoor_device_id;
            parameters[5].Value = model.level_timeseg_id;

            // True only when at least one row was changed, so an id with no row gives false rather
            // than an exception.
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
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where id=@p_id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            // False means no row had this id, not that the command failed.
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
        /// 删除符合条件的数据
        /// </summary>
        public bool DeleteByAcclevelsetID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            // Removes every door link of one level set at once. False only means that level set
            // had no links, so callers clearing a level set can treat it as success.
            strSql.Append(" where acclevelset_id=@p_id");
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
        /// 删除符合条件的数据
        /// </summary>
        public bool DeleteByDoorID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            // Removes the door's links from every level set. As above, false means there was
            // nothing to delete.
            strSql.Append(" where accdoor_id=@p_id");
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
            // Each comma-separated piece must parse as an integer or it is dropped, and survivors
            // are re-rendered from the parsed value. For example, "3, x,7" gives "3,7", so the
            // command becomes "where id in (3,7)".
            List<string> ids = new List<string>();
            foreach (string part in (idlist ?? "").Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    ids.Add(value.ToString());
                }
            }
            // A null, empty or wholly non-numeric list returns false without running any SQL.
            if (ids.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_door_group ");
            strSql.Append(" where id in (" + string.Join(",", ids) + ")  ");
            // No parameters are used, since the id list is built into the text from parsed
            // integers only.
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
        public OBMEVAN.Data.Model.AccLevelsetDoorGroup DataConvert(DataRow dr)
        {
            OBMEVAN.Data.Model.AccLevelsetDoorGroup model = new OBMEVAN.Data.Model.AccLevelsetDoorGroup();
            // A DBNull cell turns into an empty string and is skipped, so that property keeps the
            // model's default value.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                // int.Parse throws a FormatException if the column holds non-integer text.
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["acclevelset_id"] != null && dr["acclevelset_id"].ToString() != "")
            {
                model.acclevelset_id = int.Parse(dr["acclevelset_id"].ToString());
            }
            if (dr["accdoor_id"] != null && dr["accdoor_id"].ToString() != "")
            {
                model.accdoor_id = int.Parse(dr["accdoor_id"].ToString());
            }
            if (dr["accdoor_no_exp"] != null && dr["accdoor_no_exp"].ToString() != "")
            {
                model.accdoor_no_exp = int.Parse(dr["accdoor_no_exp"].ToString());
            }
            if (dr["accdoor_device_id"] != null && dr["accdoor_device_id"].ToString() != "")
            {
                model.accdoor_device_id = int.Parse(dr["accdoor_device_id"].ToString());
            }
            if (dr["level_timeseg_id"] != null && dr["level_timeseg_id"].ToString() != "")
            {
                model.level_timeseg_id = int.Parse(dr["level_timeseg_id"].ToString());
            }

            return model;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.AccLevelsetDoorGroup GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(" id,acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id");
            strSql.Append(" from acc_levelset_door_group ");
            // The int id is concatenated into the SQL instead of being passed as a parameter.
            strSql.Append(" where id=" + id);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // Returns null when the query returns no DataSet, no table or no row, so callers must
            // check for null before using the model.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is converted.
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
            strSql.Append("select id,acclevelset_id,accdoor_id,accdoor_no_exp,accdoor_device_id,level_timeseg_id");
            strSql.Append(" FROM acc_levelset_door_group ");
            // A blank or whitespace-only strWhere returns every row. Otherwise it is appended
            // verbatim after "where", so it must be a valid condition on this table, and it must
            // not be null because Trim is called on it.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        #endregion  BasicMethod
        #region ExtensionMethod
        /// <summary>
        /// 获取每个权限组包含的设备EquipmentID
        /// </summary>
        public Dictionary<int, List<int>> GetLevelsetMachineIdDic()
        {
            Dictionary<int, List<int>> levelsetMachineIdDic = new Dictionary<int, List<int>>();
             StringBuilder sb = new StringBuilder();
            // Keeps only pairs whose level set exists in acc_levelset and whose device appears as
            // a device_id in acc_door. Group by then collapses repeated level set and device
            // pairs.
            sb.Append("Select acclevelset_id,accdoor_device_id from acc_levelset_door_group ");
            sb.Append("Where acclevelset_id in(Select id from acc_levelset) ");
            sb.Append("And accdoor_device_id in(Select device_id from acc_door) ");
            sb.Append("Group by  acclevelset_id,accdoor_device_id ");
            // The first table is taken without a check, so this relies on the helper returning a
            // DataSet with one table.
            DataTable dt = DbHelperOleDb.Query(sb.ToString()).Tables[0];
           foreach(DataRow dr in dt.Rows)
           {
               int levelsetID;
               int deviceID;
               // Rows whose ids do not parse as integers are skipped rather than failing the whole
               // map.
               if(!int.TryParse(dr["acclevelset_id"].ToString(),out levelsetID))
               {
                   continue;
               }
               if(!int.TryParse(dr["accdoor_device_id"].ToString(),out deviceID))
               {
                   continue;
               }
               // The first device seen for a level set creates its list. For example, rows (1,10),
               // (1,12) and (2,10) give {1: [10, 12], 2: [10]}.
               if(levelsetMachineIdDic.ContainsKey(levelsetID))
               {
                    // Keeps each device once per level set, even if the query returned the same
                    // pair twice.
                    if(!levelsetMachineIdDic[levelsetID].Contains(deviceID))
                    {
                        levelsetMachineIdDic[levelsetID].Add(deviceID);
                    }                      
               }
               else
               {
                   levelsetMachineIdDic.Add(levelsetID, new List<int>());
                   levelsetMachineIdDic[levelsetID].Add(deviceID);
               }
           }
            return levelsetMachineIdDic;
        }
        #endregion ExtensionMethod


        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Has no where clause, so it removes every row while leaving the table itself in
            // place.
            strSql.Append("delete from acc_levelset_door_group");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());

        }


        /// <summary>
        /// 批量添加
        /// </summary>
        public bool AccLevelsetDoorGroup_Addnew(List<OBMEVAN.Data.Model.AccLevelsetDoorGroup> list)
        {
            // Uses the ADODB helper's connection string, not the OleDb helper's, because this bulk
            // path opens its own COM connection.
            string ConnectionString = DbHelperADODB.ConnectionString;
            ADODB.Connection connection = new ADODB.Connection();
            ADODB.Recordset recordset = new ADODB.Recordset();

            try
            {
                // Empty user id and password strings and option 0 are passed, so the credentials
                // come from the connection string itself.
                connection.Open(ConnectionString, "", "", 0);
                // Opens the table itself with a keyset cursor and optimistic locking, so each
                // Update call writes its added record back one at a time.
                recordset.Open("acc_levelset_door_group", connection, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, (int)ADODB.CommandTypeEnum.adCmdTable);

                // Missing.Value stands in for the optional field-list and value-list arguments of
                // AddNew and Update, so fields are set one by one instead.
                object missingType = System.Reflection.Missing.Value;

                for (int index = 0; index < list.Count; index++)
                {
                    OBMEVAN.Data.Model.AccLevelsetDoorGroup add_ModelList = (OBMEVAN.Data.Model.AccLevelsetDoorGroup)list[index];

                    // Each item gets its own new record. id is not assigned, matching Add, so its
                    // value is left to the database.
                    recordset.AddNew(missingType, missingType);


                    recordset.Fields["acclevelset_id"].Value = add_ModelList.acclevelset_id;
                    recordset.Fields["accdoor_id"].Value = add_ModelList.accdoor_id;
                    recordset.Fields["accdoor_no_exp"].Value = add_ModelList.accdoor_no_exp;
                    recordset.Fields["accdoor_device_id"].Value = add_ModelList.accdoor_device_id;
                    recordset.Fields["level_timeseg_id"].Value = add_ModelList.level_timeseg_id;

                    // Records written before a later failure stay in the table, since no
                    // transaction is opened around the loop.
                    recordset.Update(missingType, missingType);
                }

                recordset.Close();
                connection.Close();
                return true;
            }
            catch (Exception)
            {

                // Any exception gives false, including a null list, which fails at list.Count
                // inside the try. An empty list opens and closes the recordset and returns true.
                return false;

            }

        }
    }
}
