/*
 * Reads and writes rows of the acc_levelset_emp table, where each row pairs an acclevelset_id with
 * an employee_id under its own id. Single-row reads and deletes, the one-row Add and Update go
 * through DbHelperSQL with typed parameters. Bulk inserts take three routes: batched SQL text
 * through DbHelperSqlDbEx (the list Add), per-row ADODB recordset inserts (AccLevelsetEmp_Addnew),
 * or one parameterised insert per call through DbHelperSqlDbEx (AddEx). IsConnectDb and the list
 * Add open and close the DbHelperSqlDbEx connection. GetUserLevelsetIdDic folds the table into a
 * per-employee lookup of level set ids.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;//Please add references
using System.Collections.Generic;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:AccLevelsetEmp
	/// </summary>
    public class AccLevelsetEmpDal : IAccLevelsetEmp
    {
        public AccLevelsetEmpDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// Passes the id column and this table's name to DbHelperSQL.GetMaxID, so the result
		// follows whatever rule that helper applies.
		return DbHelperSQL.GetMaxID("id", "acc_levelset_emp"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_levelset_emp");
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The count query returns one number, and DbHelperSQL.Exists turns it into the
			// boolean.
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
        public void Add(List<Model.AccLevelsetEmp> list)
		{

            // A null or empty list does nothing: no connection is opened and no SQL runs.
            if (list != null && list.Count > 0)
            {
                StringBuilder strSql = new StringBuilder();
                //临时将连接改为 SqlServer
                DbHelperSqlDbEx.Open();

                for (int i = 0; i < list.Count; i++)
                {
                    Model.AccLevelsetEmp model = list[i];

                    strSql.Append("insert into acc_levelset_emp(");
                    strSql.Append("acclevelset_id,employee_id)");
                    strSql.Append(" values (");
                    // The two ids are written into the SQL text as numbers, and each statement
                    // ends with a semicolon so many inserts can share one batch string.
                    strSql.Append(model.acclevelset_id + "," + model.employee_id + ");");

                    // A batch is flushed when i is a non-zero multiple of 2000, so the first batch
                    // holds items 0 through 2000 (2001 statements) and later ones hold 2000 each.
                    // With 4500 items, batches run at i=2000 and i=4000, and the last 499
                    // statements stay in the builder for the step after the loop.
                    if (i > 0 && i % 2000 == 0)
                    {
                        //一次执行2000条记录
                        DbHelperSqlDbEx.ExecuteSql(strSql.ToString());
                        //清空已经执行2000条记录的sql语句
                        strSql = new StringBuilder();
                    }
                }

                //关闭 SqlServer 连接
                DbHelperSqlDbEx.Close();

                // The leftover statements after the last full batch go through DbHelperSQL rather
                // than DbHelperSqlDbEx, after the DbHelperSqlDbEx connection has already been
                // closed. If the count ends right on a flush, the builder is empty and this step
                // is skipped.
                if (!string.IsNullOrEmpty(strSql.ToString()))
                {
                    DbHelperSQL.ExecuteSql(strSql.ToString());
                }
            }
		}
        public bool AccLevelsetEmp_Addnew(List<Model.AccLevelsetEmp> list)
        {
            string sql = DbHelperSqlDbEx.ConnectionString;//数据库连接字符串
            ADODB.Connection conn = new ADODB.Connection();//创建Connection对象
            ADODB.Recordset rs = new ADODB.Recordset();///创建Recordset对象
            try
            {
                // The value read from DbHelperSqlDbEx is replaced here, so the connection always
                // uses DbHelperADODB.ConnectionString.
                sql = DbHelperADODB.ConnectionString;
                conn.ConnectionString = sql;
                conn.Open(null, null, null, 0);//以同步方式打开数据库
                // The table is opened directly as a keyset cursor with optimistic locking, which
                // is what lets AddNew and Update insert rows through the recordset.
                rs.Open("acc_levelset_emp", conn, ADODB.CursorTypeEnum.adOpenKeyset, ADODB.LockTypeEnum.adLockOptimistic, (int)ADODB.CommandTypeEnum.adCmdTable);

                // Missing.Value stands in for the optional field-list and value arguments of the
                // COM AddNew and Update calls.
                object file = System.Reflection.Missing.Value;
                for (int i = 0; i < list.Count; i++)
                {
                    Model.AccLevelsetEmp model =list[i];
                    
                    rs.AddNew(file, file);//增加记录
                   
                    rs.Fields["acclevelset_id"].Value = model.acclevelset_id;
                    rs.Fields["employee_id"].Value = model.employee_id;

                  
                    // Each row is written on its own Update, so rows saved before a failure stay
                    // in the table.
                    rs.Update(file, file);//更新数据库
                    
                }

                rs.Close();//关闭Recordset记录集
                conn.Close();//        关闭数据库连接
                return true;
            }
            catch (Exception)
            {
                // Any exception, including a null list or a failure to open, is reported only as
                // false. No exception details reach the caller.
                return false;
            }


        }
        public int AddEx(OBMEVAN.Data.Model.AccLevelsetEmp model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into acc_levelset_emp(");
            strSql.Append("acclevelset_id,employee_id)");
            strSql.Append(" values (");
            strSql.Append("@acclevelset_id,@employee_id)");
            SqlParameter[] parameters = {
					new SqlParameter("@acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@employee_id", SqlDbType.Int,4)};
            parameters[0].Value = model.acclevelset_id;
            parameters[1].Value = model.employee_id;

            // Same insert as Add below, but sent through DbHelperSqlDbEx. The returned number is
            // whatever that helper's ExecuteSql reports.
            return DbHelperSqlDbEx.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccLevelsetEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_levelset_emp(");
			strSql.Append("acclevelset_id,employee_id)");
			strSql.Append(" values (");
			strSql.Append("@acclevelset_id,@employee_id)");
			SqlParameter[] parameters = {
					new SqlParameter("@acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@employee_id", SqlDbType.Int,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;

            // Returns the number that DbHelperSQL.ExecuteSql reports for the insert.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccLevelsetEmp model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update acc_levelset_emp set ");
			strSql.Append("acclevelset_id=@p_acclevelset_id,");
			strSql.Append("employee_id=@p_employee_id");
			// Both link columns are overwritten on the row whose id matches model.id. If no row
			// has that id, the result is false.
			strSql.Append(" where id=@p_id ");
			SqlParameter[] parameters = {
					new SqlParameter("@p_acclevelset_id", SqlDbType.Int,4),
					new SqlParameter("@p_employee_id", SqlDbType.Int,4),
					new SqlParameter("@p_id", SqlDbType.Int,4)};
			parameters[0].Value = model.acclevelset_id;
			parameters[1].Value = model.employee_id;
			parameters[2].Value = model.id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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


        public bool DeleteEmployee(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_emp ");
            // Removes every pairing for the given employee, not a single row. The result is false
            // when the employee had none.
            strSql.Append(" where employee_id=@employee_id");
            SqlParameter[] parameters = {
					new SqlParameter("@employee_id", SqlDbType.Int,4)		};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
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
        public bool DeleteByAcclevelsetID(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from acc_levelset_emp ");
            // Removes every pairing for the given level set. The result is false when nothing
            // matched.
            strSql.Append(" where acclevelset_id=@p_id");
            SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)		};
            parameters[0].Value = id;

            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset_emp ");
			// Removes one row by its own id.
			strSql.Append(" where id=@p_id");
			SqlParameter[] parameters = {
					new SqlParameter("@p_id", SqlDbType.Int,4)		};
			parameters[0].Value = id;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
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
			// Each comma-separated piece is trimmed and re-written as a plain integer, so " 3, 07"
			// becomes "3,7" before it is joined into the IN list. A null or empty input splits
			// into one empty piece that fails parsing. That case, or any non-integer piece,
			// returns false before any SQL runs.
			string[] ids = (idlist ?? "").Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				int value;
				if (!int.TryParse(ids[i].Trim(), out value))
				{
					return false;
				}
				ids[i] = value.ToString();
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_levelset_emp ");
			strSql.Append(" where id in ("+string.Join(",", ids) + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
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
		/// 得到一个对象实体
		/// </summary>
        public Model.AccLevelsetEmp DataConvert(DataRow dr)
        {
            Model.AccLevelsetEmp model=new OBMEVAN.Data.Model.AccLevelsetEmp();
 
            // Database nulls turn into an empty string through ToString, so null or missing values
            // leave the field at its default of 0. Text that is not an integer makes int.Parse
            // throw.
            if (dr["id"] != null && dr["id"].ToString() != "")
            {
                model.id = int.Parse(dr["id"].ToString());
            }
            if (dr["acclevelset_id"] != null && dr["acclevelset_id"].ToString() != "")
            {
                model.acclevelset_id = int.Parse(dr["acclevelset_id"].ToString());
            }
            if (dr["employee_id"] != null && dr["employee_id"].ToString() != "")
            {
                model.employee_id = int.Parse(dr["employee_id"].ToString());
            }

            return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public Model.AccLevelsetEmp GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,acclevelset_id,employee_id ");
			strSql.Append(" from acc_levelset_emp ");
			// The integer id goes straight into the SQL text. Only the first returned row is
			// converted, and null means no row has that id.
			strSql.Append(" where id="+id);
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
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
			strSql.Append("select id,acclevelset_id,employee_id ");
			strSql.Append(" FROM acc_levelset_emp ");
			// strWhere is added unchanged after "where", so the caller supplies valid SQL. An
			// all-blank filter returns every row, while null throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
        /// 初始化权限数据表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Truncate empties the whole table. The row count it returns is not used.
            strSql.Append("truncate table acc_levelset_emp");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
        }
        public void IsConnectDb(bool isConnect)
        {
            // true opens and false closes the DbHelperSqlDbEx connection, the same helper that
            // AddEx and the list Add use.
            if (isConnect)
                DbHelperSqlDbEx.Open();
            else
                DbHelperSqlDbEx.Close();

        }
        public Dictionary<int, List<int>> GetUserLevelsetIdDic()
        {
            Dictionary<int, List<int>> userLevelsetDic = new Dictionary<int, List<int>>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Select acclevelset_id,employee_id from acc_levelset_emp ");
            // Grouping by both columns gives each distinct (level set, employee) pair once.
            strSql.Append("Group by  acclevelset_id,employee_id ");
           DataTable dt= DbHelperSQL.Query(strSql.ToString()).Tables[0];
           int pin = 0;
           int acclevelsetId = 0;
           foreach (DataRow dr in dt.Rows)
           {
               // Rows where either value does not parse as an integer are skipped rather than
               // failing the whole load.
               if (!int.TryParse(dr["employee_id"].ToString(), out pin))
                   continue;
               if(!int.TryParse(dr["acclevelset_id"].ToString(), out acclevelsetId))
                   continue;
               // The result maps each employee_id to its level set ids. For example, the
               // (acclevelset_id, employee_id) rows (1,5), (2,5) and (1,6) give 5 → [1,2] and 6 →
               // [1]. The Contains check keeps each list free of repeats, and list order follows
               // the row order of the query.
               if (userLevelsetDic.ContainsKey(pin))
               {
                   if (!userLevelsetDic[pin].Contains(acclevelsetId))
                   {
                       userLevelsetDic[pin].Add(acclevelsetId);
                   }

               }
               else
               {
                   userLevelsetDic.Add(pin,new List<int>());
                   userLevelsetDic[pin].Add(acclevelsetId);
               }

           }
            return userLevelsetDic;
        }
		#endregion  BasicMethod
    }
}
