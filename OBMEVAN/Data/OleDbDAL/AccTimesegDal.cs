/*
 * Stores and reads access-control time segments in the acc_timeseg table through the static
 * DbHelperOleDb helpers; the class itself holds no state between calls. Each segment row carries
 * audit columns, a name, a memo, start/end time pairs for three windows on each weekday and on
 * three holiday types, and four zone ids. Add and Update copy a model into a long parameter array
 * whose order must match the SQL column order. GetModel and GetList read rows back, and
 * DataConvert turns one row into a model. IsUsing looks for references in three other tables;
 * Delete and DeleteList do not call it themselves.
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
	/// 数据访问类:AccTimesegDal
	/// </summary>
	public class AccTimesegDal:IAccTimeseg
	{
		#region  BasicMethod
        /// <summary>
        /// 取最大的ID值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Passes the key column and table names to the shared helper, so the result is
            // whatever that helper computes for acc_timeseg.id; the method adds no logic of its
            // own.
            return DbHelperOleDb.GetMaxID("id", "acc_timeseg");
        }

        /// <summary>
        /// 按时间段名称搜索
        /// </summary>
        /// <param name="strdata"></param>
        /// <returns></returns>
        public int Search(string strdata)
        {
            // Builds a lookup of the id for a segment name, returning -1 when the query yields
            // nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id ");
            strSql.Append(" FROM acc_timeseg ");
            // Starts with an empty parameter array so the unfiltered query can still be passed to
            // GetSingle when no name is given.
            OleDbParameter[] parameters = new OleDbParameter[0];
            // A blank or whitespace-only name adds no filter, so the query runs over the whole
            // table and the result is whatever GetSingle returns for it. A null strdata throws
            // NullReferenceException here, before any query runs.
            if (strdata.Trim() != "")
            {
                strSql.Append(" where timeseg_name=@p_timeseg_name");
                parameters = new OleDbParameter[] {
                    new OleDbParameter("@p_timeseg_name", OleDbType.VarChar, 50) };
                // The untrimmed text is bound, so " Night" (with a leading space) only matches a
                // row stored with that space, even though the blank check above trimmed it.
                parameters[0].Value = strdata;
            }
            // GetSingle hands back a single scalar; it can be null or DBNull when no row matched,
            // and both cases are handled next.
            object obj = DbHelperOleDb.GetSingle(strSql.ToString(), parameters);
            // Both null and DBNull.Value count as "not found", so callers can test for -1 without
            // caring which form the helper produced.
            if (object.Equals(obj, null) || object.Equals(obj, DBNull.Value))
            {
                return -1;
            }
            else
            {
                // The scalar goes through its string form and int.Parse, e.g. an id of 12 becomes
                // "12" and then 12; a non-integer value would throw FormatException.
                return int.Parse(obj.ToString());
            }
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) gives exactly one row whose value is the number of matching ids, 0 or more,
			// which the helper's Exists interprets.
			strSql.Append("select count(1) from acc_timeseg");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			// The int id is bound as a 4-byte OleDb integer, matching the Integer,4 size used for
			// id in Update, Delete and DeleteList.
			parameters[0].Value = id;

			// The result comes straight from DbHelperOleDb.Exists with no further checks, so its
			// reading of the count decides true or false.
			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 查询该时间段是否被其他组件所使用
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsUsing(int id)
        {
            //验证门信息
            StringBuilder strSql=new StringBuilder();
            // The first check looks at doors, where a segment can be referenced through either of
            // two columns.
            strSql.Append(" select count(1) from acc_door ");
            // The id is an int, so the concatenated text is always a plain number, e.g. id 4 gives
            // "where lock_active_id=4 or long_open_id =4".
            strSql.Append(" where lock_active_id="+id+" or long_open_id ="+id);
            // Returns as soon as one table references the segment, so later tables are only
            // queried when earlier ones had no match.
            if (DbHelperOleDb.Exists(strSql.ToString()))
            {
                return true;
            }

            //验证权限组信息
            strSql = new StringBuilder();
            // The second check covers access-level rows whose level_timeseg_id points at this
            // segment.
            strSql.Append(" select count(1) from acc_levelset ");
            strSql.Append(" where level_timeseg_id=" + id);
            if (DbHelperOleDb.Exists(strSql.ToString()))
            {
                return true;
            }

            //验证首卡开门信息
            strSql = new StringBuilder();
            strSql.Append(" select count(1) from acc_firstopen ");
            // The third check covers first-card-open rows whose timeseg_id points at this segment.
            strSql.Append(" where timeseg_id=" + id);
            if (DbHelperOleDb.Exists(strSql.ToString()))
            {
                return true;
            }


            // False only after all three tables (door, level set and first-open) report no
            // reference; other tables are not consulted.
            return false;
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string name)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_timeseg");
			// Matches the name exactly through a bound parameter; this overload does not trim,
			// unlike Search.
			strSql.Append(" where timeseg_name=@p_timeseg_name");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_timeseg_name", OleDbType.VarChar)			};
			parameters[0].Value = name;

			// Like Exists(int), the answer depends on how DbHelperOleDb.Exists reads the count,
			// e.g. two rows with the same name still yield a count of 2.
			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccTimeseg model)
		{
			StringBuilder strSql=new StringBuilder();
			// id is not in the insert column list, so the new row's id is not set by this method.
			strSql.Append("insert into acc_timeseg(");
            // Column order is fixed: six audit columns, status, name, memo, then six time columns
            // per group for Sunday through Saturday and holiday types 1 to 3, 69 columns in all.
            // [status] and [memo] are bracketed so they are read as plain column names.
            strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],timeseg_name,[memo],sunday_start1,sunday_end1,sunday_start2,sunday_end2,sunday_start3,sunday_end3,monday_start1,monday_end1,monday_start2,monday_end2,monday_start3,monday_end3,tuesday_start1,tuesday_end1,tuesday_start2,tuesday_end2,tuesday_start3,tuesday_end3,wednesday_start1,wednesday_end1,wednesday_start2,wednesday_end2,wednesday_start3,wednesday_end3,thursday_start1,thursday_end1,thursday_start2,thursday_end2,thursday_start3,thursday_end3,friday_start1,friday_end1,friday_start2,friday_end2,friday_start3,friday_end3,saturday_start1,saturday_end1,saturday_start2,saturday_end2,saturday_start3,saturday_end3,holidaytype1_start1,holidaytype1_end1,holidaytype1_start2,holidaytype1_end2,holidaytype1_start3,holidaytype1_end3,holidaytype2_start1,holidaytype2_end1,holidaytype2_start2,holidaytype2_end2,holidaytype2_start3,holidaytype2_end3,holidaytype3_start1,holidaytype3_end1,holidaytype3_start2,holidaytype3_end2,holidaytype3_start3,holidaytype3_end3");
			// The four zone id columns follow the time columns and bring the total to 73 inserted
			// values.
			strSql.Append(",TimeZone1Id,TimeZone2Id,TimeZone3Id,TimeZoneHolidayId)");
			strSql.Append(" values (");
            // The placeholders follow the column list one for one; OleDb binds parameters by
            // position rather than by name, so this order, not the @p_ names, decides which value
            // lands in which column.
            strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_timeseg_name,@p_memo,@p_sunday_start1,@p_sunday_end1,@p_sunday_start2,@p_sunday_end2,@p_sunday_start3,@p_sunday_end3,@p_monday_start1,@p_monday_end1,@p_monday_start2,@p_monday_end2,@p_monday_start3,@p_monday_end3,@p_tuesday_start1,@p_tuesday_end1,@p_tuesday_start2,@p_tuesday_end2,@p_tuesday_start3,@p_tuesday_end3,@p_wednesday_start1,@p_wednesday_end1,@p_wednesday_start2,@p_wednesday_end2,@p_wednesday_start3,@p_wednesday_end3,@p_thursday_start1,@p_thursday_end1,@p_thursday_start2,@p_thursday_end2,@p_thursday_start3,@p_thursday_end3,@p_friday_start1,@p_friday_end1,@p_friday_start2,@p_friday_end2,@p_friday_start3,@p_friday_end3,@p_saturday_start1,@p_saturday_end1,@p_saturday_start2,@p_saturday_end2,@p_saturday_start3,@p_saturday_end3,@p_holidaytype1_start1,@p_holidaytype1_end1,@p_holidaytype1_start2,@p_holidaytype1_end2,@p_holidaytype1_start3,@p_holidaytype1_end3,@p_holidaytype2_start1,@p_holidaytype2_end1,@p_holidaytype2_start2,@p_holidaytype2_end2,@p_holidaytype2_start3,@p_holidaytype2_end3,@p_holidaytype3_start1,@p_holidaytype3_end1,@p_holidaytype3_start2,@p_holidaytype3_end2,@p_holidaytype3_start3,@p_holidaytype3_end3");
            // Closes the value list with the four zone id placeholders, matching the last four
            // columns above.
            strSql.Append(",@p_TimeZone1Id,@p_TimeZone2Id,@p_TimeZone3Id,@p_TimeZoneHolidayId)");
			// The array must list parameters in exactly the placeholder order; swapping two
			// entries would silently store values in the wrong columns, since names are not used
			// for matching.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_timeseg_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
					new OleDbParameter("@p_sunday_start1", OleDbType.Date),
					new OleDbParameter("@p_sunday_end1", OleDbType.Date),
					new OleDbParameter("@p_sunday_start2", OleDbType.Date),
					new OleDbParameter("@p_sunday_end2", OleDbType.Date),
					new OleDbParameter("@p_sunday_start3", OleDbType.Date),
					new OleDbParameter("@p_sunday_end3", OleDbType.Date),
					new OleDbParameter("@p_monday_start1", OleDbType.Date),
					new OleDbParameter("@p_monday_end1", OleDbType.Date),
					new OleDbParameter("@p_monday_start2", OleDbType.Date),
					new OleDbParameter("@p_monday_end2", OleDbType.Date),
					new OleDbParameter("@p_monday_start3", OleDbType.Date),
					new OleDbParameter("@p_monday_end3", OleDbType.Date),
					new OleDbParameter("@p_tuesday_start1", OleDbType.Date),
					new OleDbParameter("@p_tuesday_end1", OleDbType.Date),
					new OleDbParameter("@p_tuesday_start2", OleDbType.Date),
					new OleDbParameter("@p_tuesday_end2", OleDbType.Date),
					new OleDbParameter("@p_tuesday_start3", OleDbType.Date),
					new OleDbParameter("@p_tuesday_end3", OleDbType.Date),
					new OleDbParameter("@p_wednesday_start1", OleDbType.Date),
					new OleDbParameter("@p_wednesday_end1", OleDbType.Date),
					new OleDbParameter("@p_wednesday_start2", OleDbType.Date),
					new OleDbParameter("@p_wednesday_end2", OleDbType.Date),
					new OleDbParameter("@p_wednesday_start3", OleDbType.Date),
					new OleDbParameter("@p_wednesday_end3", OleDbType.Date),
					new OleDbParameter("@p_thursday_start1", OleDbType.Date),
					new OleDbParameter("@p_thursday_end1", OleDbType.Date),
					new OleDbParameter("@p_thursday_start2", OleDbType.Date),
					new OleDbParameter("@p_thursday_end2", OleDbType.Date),
					new OleDbParameter("@p_thursday_start3", OleDbType.Date),
					new OleDbParameter("@p_thursday_end3", OleDbType.Date),
					new OleDbParameter("@p_friday_start1", OleDbType.Date),
					new OleDbParameter("@p_friday_end1", OleDbType.Date),
					new OleDbParameter("@p_friday_start2", OleDbType.Date),
					new OleDbParameter("@p_friday_end2", OleDbType.Date),
					new OleDbParameter("@p_friday_start3", OleDbType.Date),
					new OleDbParameter("@p_friday_end3", OleDbType.Date),
					new OleDbParameter("@p_saturday_start1", OleDbType.Date),
					new OleDbParameter("@p_saturday_end1", OleDbType.Date),
					new OleDbParameter("@p_saturday_start2", OleDbType.Date),
					new OleDbParameter("@p_saturday_end2", OleDbType.Date),
					new OleDbParameter("@p_saturday_start3", OleDbType.Date),
					new OleDbParameter("@p_saturday_end3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_start1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_end1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_start2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_end2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_start3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_end3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_start1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_end1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_start2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_end2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_start3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_end3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_start1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_end1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_start2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_end2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_start3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_end3", OleDbType.Date),
                    new OleDbParameter("@p_TimeZone1Id", OleDbType.Integer,4),
                    new OleDbParameter("@p_TimeZone2Id", OleDbType.Integer,4),
                    new OleDbParameter("@p_TimeZone3Id", OleDbType.Integer,4),
                    new OleDbParameter("@p_TimeZoneHolidayId", OleDbType.Integer,4)};
			// Indices 0 to 8 are the audit fields, status, name and memo; each model value is
			// assigned as-is, including defaults the model may hold.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.timeseg_name;
			parameters[8].Value = model.memo;
			// From index 9 on, each group takes six slots in start1, end1, start2, end2, start3,
			// end3 order. The start of window k in group g (Sunday 0 … Saturday 6, holiday types 7
			// to 9) is at 9 + 6g + 2(k-1), e.g. Wednesday window 2 is 9 + 18 + 2 = 29.
			parameters[9].Value = model.sunday_start1;
			parameters[10].Value = model.sunday_end1;
			parameters[11].Value = model.sunday_start2;
			parameters[12].Value = model.sunday_end2;
			parameters[13].Value = model.sunday_start3;
			parameters[14].Value = model.sunday_end3;
			// Monday is group 1, so its block begins at 9 + 6 = 15, matching the index used for
			// monday_start1.
			parameters[15].Value = model.monday_start1;
			parameters[16].Value = model.monday_end1;
			parameters[17].Value = model.monday_start2;
			parameters[18].Value = model.monday_end2;
			parameters[19].Value = model.monday_start3;
			parameters[20].Value = model.monday_end3;
			parameters[21].Value = model.tuesday_start1;
			parameters[22].Value = model.tuesday_end1;
			parameters[23].Value = model.tuesday_start2;
			parameters[24].Value = model.tuesday_end2;
			parameters[25].Value = model.tuesday_start3;
			parameters[26].Value = model.tuesday_end3;
			parameters[27].Value = model.wednesday_start1;
			parameters[28].Value = model.wednesday_end1;
			parameters[29].Value = model.wednesday_start2;
			parameters[30].Value = model.wednesday_end2;
			parameters[31].Value = model.wednesday_start3;
			parameters[32].Value = model.wednesday_end3;
			parameters[33].Value = model.thursday_start1;
			parameters[34].Value = model.thursday_end1;
			parameters[35].Value = model.thursday_start2;
			parameters[36].Value = model.thursday_end2;
			parameters[37].Value = model.thursday_start3;
			parameters[38].Value = model.thursday_end3;
			parameters[39].Value = model.friday_start1;
			parameters[40].Value = model.friday_end1;
			parameters[41].Value = model.friday_start2;
			parameters[42].Value = model.friday_end2;
			parameters[43].Value = model.friday_start3;
			parameters[44].Value = model.friday_end3;
			parameters[45].Value = model.saturday_start1;
			parameters[46].Value = model.saturday_end1;
			parameters[47].Value = model.saturday_start2;
			parameters[48].Value = model.saturday_end2;
			parameters[49].Value = model.saturday_start3;
			parameters[50].Value = model.saturday_end3;
			// The holiday-type blocks continue the same layout as group 7 onward, e.g.
			// holidaytype1_start1 at 9 + 42 = 51 and holidaytype3_end3 at 9 + 54 + 4 + 1 = 68.
			parameters[51].Value = model.holidaytype1_start1;
			parameters[52].Value = model.holidaytype1_end1;
			parameters[53].Value = model.holidaytype1_start2;
			parameters[54].Value = model.holidaytype1_end2;
			parameters[55].Value = model.holidaytype1_start3;
			parameters[56].Value = model.holidaytype1_end3;
			parameters[57].Value = model.holidaytype2_start1;
			parameters[58].Value = model.holidaytype2_end1;
			parameters[59].Value = model.holidaytype2_start2;
			parameters[60].Value = model.holidaytype2_end2;
			parameters[61].Value = model.holidaytype2_start3;
			parameters[62].Value = model.holidaytype2_end3;
			parameters[63].Value = model.holidaytype3_start1;
			parameters[64].Value = model.holidaytype3_end1;
			parameters[65].Value = model.holidaytype3_start2;
			parameters[66].Value = model.holidaytype3_end2;
			parameters[67].Value = model.holidaytype3_start3;
			parameters[68].Value = model.holidaytype3_end3;
            // Indices 69 to 72 carry the four zone ids, after the last time slot at 68; the array
            // length is 73.
            parameters[69].Value = model.TimeZone1Id;
            parameters[70].Value = model.TimeZone2Id;
            parameters[71].Value = model.TimeZone3Id;
            parameters[72].Value=model.TimeZoneHolidayId;
			// Returns whatever ExecuteSql reports for the insert; Update and Delete treat the same
			// call's result as the number of affected rows.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccTimeseg model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column except id is overwritten from the model, so fields left at their
			// defaults in the model replace the stored values.
			strSql.Append("update acc_timeseg set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			// [status] is bracketed here just as in Add so it is read as a column name.
			strSql.Append("[status]=@p_status,");
			strSql.Append("timeseg_name=@p_timeseg_name,");
			strSql.Append("[memo]=@p_memo,");
			strSql.Append("sunday_start1=@p_sunday_start1,");
			strSql.Append("sunday_end1=@p_sunday_end1,");
			strSql.Append("sunday_start2=@p_sunday_start2,");
			strSql.Append("sunday_end2=@p_sunday_end2,");
			strSql.Append("sunday_start3=@p_sunday_start3,");
			strSql.Append("sunday_end3=@p_sunday_end3,");
			strSql.Append("monday_start1=@p_monday_start1,");
			strSql.Append("monday_end1=@p_monday_end1,");
			strSql.Append("monday_start2=@p_monday_start2,");
			strSql.Append("monday_end2=@p_monday_end2,");
			strSql.Append("monday_start3=@p_monday_start3,");
			strSql.Append("monday_end3=@p_monday_end3,");
			strSql.Append("tuesday_start1=@p_tuesday_start1,");
			strSql.Append("tuesday_end1=@p_tuesday_end1,");
			strSql.Append("tuesday_start2=@p_tuesday_start2,");
			strSql.Append("tuesday_end2=@p_tuesday_end2,");
			strSql.Append("tuesday_start3=@p_tuesday_start3,");
			strSql.Append("tuesday_end3=@p_tuesday_end3,");
			strSql.Append("wednesday_start1=@p_wednesday_start1,");
			strSql.Append("wednesday_end1=@p_wednesday_end1,");
			strSql.Append("wednesday_start2=@p_wednesday_start2,");
			strSql.Append("wednesday_end2=@p_wednesday_end2,");
			strSql.Append("wednesday_start3=@p_wednesday_start3,");
			strSql.Append("wednesday_end3=@p_wednesday_end3,");
			strSql.Append("thursday_start1=@p_thursday_start1,");
			strSql.Append("thursday_end1=@p_thursday_end1,");
			strSql.Append("thursday_start2=@p_thursday_start2,");
			strSql.Append("thursday_end2=@p_thursday_end2,");
			strSql.Append("thursday_start3=@p_thursday_start3,");
			strSql.Append("thursday_end3=@p_thursday_end3,");
			strSql.Append("friday_start1=@p_friday_start1,");
			strSql.Append("friday_end1=@p_friday_end1,");
			strSql.Append("friday_start2=@p_friday_start2,");
			strSql.Append("friday_end2=@p_friday_end2,");
			strSql.Append("friday_start3=@p_friday_start3,");
			strSql.Append("friday_end3=@p_friday_end3,");
			strSql.Append("saturday_start1=@p_saturday_start1,");
			strSql.Append("saturday_end1=@p_saturday_end1,");
			strSql.Append("saturday_start2=@p_saturday_start2,");
			strSql.Append("saturday_end2=@p_saturday_end2,");
			strSql.Append("saturday_start3=@p_saturday_start3,");
			strSql.Append("saturday_end3=@p_saturday_end3,");
			strSql.Append("holidaytype1_start1=@p_holidaytype1_start1,");
			strSql.Append("holidaytype1_end1=@p_holidaytype1_end1,");
			strSql.Append("holidaytype1_start2=@p_holidaytype1_start2,");
			strSql.Append("holidaytype1_end2=@p_holidaytype1_end2,");
			strSql.Append("holidaytype1_start3=@p_holidaytype1_start3,");
			strSql.Append("holidaytype1_end3=@p_holidaytype1_end3,");
			strSql.Append("holidaytype2_start1=@p_holidaytype2_start1,");
			strSql.Append("holidaytype2_end1=@p_holidaytype2_end1,");
			strSql.Append("holidaytype2_start2=@p_holidaytype2_start2,");
			strSql.Append("holidaytype2_end2=@p_holidaytype2_end2,");
			strSql.Append("holidaytype2_start3=@p_holidaytype2_start3,");
			strSql.Append("holidaytype2_end3=@p_holidaytype2_end3,");
			strSql.Append("holidaytype3_start1=@p_holidaytype3_start1,");
			strSql.Append("holidaytype3_end1=@p_holidaytype3_end1,");
			strSql.Append("holidaytype3_start2=@p_holidaytype3_start2,");
			strSql.Append("holidaytype3_end2=@p_holidaytype3_end2,");
			strSql.Append("holidaytype3_start3=@p_holidaytype3_start3,");
            // The last time column has no trailing comma because the zone id assignments below
            // supply their own leading commas.
            strSql.Append("holidaytype3_end3=@p_holidaytype3_end3");
            strSql.Append(",TimeZone1Id=@p_TimeZone1Id");
            strSql.Append(",TimeZone2Id=@p_TimeZone2Id");
            strSql.Append(",TimeZone3Id=@p_TimeZone3Id");
            strSql.Append(",TimeZoneHolidayId=@p_TimeZoneHolidayId");
			// The WHERE placeholder comes after all SET placeholders, so its parameter must be the
			// last entry in the array.
			strSql.Append(" where id=@p_id");
            // Same layout as Add for indices 0 to 72, plus @p_id at index 73, giving 74 parameters
            // that bind by position.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_timeseg_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_memo", OleDbType.VarChar,50),
					new OleDbParameter("@p_sunday_start1", OleDbType.Date),
					new OleDbParameter("@p_sunday_end1", OleDbType.Date),
					new OleDbParameter("@p_sunday_start2", OleDbType.Date),
					new OleDbParameter("@p_sunday_end2", OleDbType.Date),
					new OleDbParameter("@p_sunday_start3", OleDbType.Date),
					new OleDbParameter("@p_sunday_end3", OleDbType.Date),
					new OleDbParameter("@p_monday_start1", OleDbType.Date),
					new OleDbParameter("@p_monday_end1", OleDbType.Date),
					new OleDbParameter("@p_monday_start2", OleDbType.Date),
					new OleDbParameter("@p_monday_end2", OleDbType.Date),
					new OleDbParameter("@p_monday_start3", OleDbType.Date),
					new OleDbParameter("@p_monday_end3", OleDbType.Date),
					new OleDbParameter("@p_tuesday_start1", OleDbType.Date),
					new OleDbParameter("@p_tuesday_end1", OleDbType.Date),
					new OleDbParameter("@p_tuesday_start2", OleDbType.Date),
					new OleDbParameter("@p_tuesday_end2", OleDbType.Date),
					new OleDbParameter("@p_tuesday_start3", OleDbType.Date),
					new OleDbParameter("@p_tuesday_end3", OleDbType.Date),
					new OleDbParameter("@p_wednesday_start1", OleDbType.Date),
					new OleDbParameter("@p_wednesday_end1", OleDbType.Date),
					new OleDbParameter("@p_wednesday_start2", OleDbType.Date),
					new OleDbParameter("@p_wednesday_end2", OleDbType.Date),
					new OleDbParameter("@p_wednesday_start3", OleDbType.Date),
					new OleDbParameter("@p_wednesday_end3", OleDbType.Date),
					new OleDbParameter("@p_thursday_start1", OleDbType.Date),
					new OleDbParameter("@p_thursday_end1", OleDbType.Date),
					new OleDbParameter("@p_thursday_start2", OleDbType.Date),
					new OleDbParameter("@p_thursday_end2", OleDbType.Date),
					new OleDbParameter("@p_thursday_start3", OleDbType.Date),
					new OleDbParameter("@p_thursday_end3", OleDbType.Date),
					new OleDbParameter("@p_friday_start1", OleDbType.Date),
					new OleDbParameter("@p_friday_end1", OleDbType.Date),
					new OleDbParameter("@p_friday_start2", OleDbType.Date),
					new OleDbParameter("@p_friday_end2", OleDbType.Date),
					new OleDbParameter("@p_friday_start3", OleDbType.Date),
					new OleDbParameter("@p_friday_end3", OleDbType.Date),
					new OleDbParameter("@p_saturday_start1", OleDbType.Date),
					new OleDbParameter("@p_saturday_end1", OleDbType.Date),
					new OleDbParameter("@p_saturday_start2", OleDbType.Date),
					new OleDbParameter("@p_saturday_end2", OleDbType.Date),
					new OleDbParameter("@p_saturday_start3", OleDbType.Date),
					new OleDbParameter("@p_saturday_end3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_start1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_end1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_start2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_end2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_start3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype1_end3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_start1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_end1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_start2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_end2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_start3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype2_end3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_start1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_end1", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_start2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_end2", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_start3", OleDbType.Date),
					new OleDbParameter("@p_holidaytype3_end3", OleDbType.Date),
                    new OleDbParameter("@p_TimeZone1Id", OleDbType.Integer,4),
                    new OleDbParameter("@p_TimeZone2Id", OleDbType.Integer,4),
                    new OleDbParameter("@p_TimeZone3Id", OleDbType.Integer,4),
                    new OleDbParameter("@p_TimeZoneHolidayId", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			// The value assignments reuse Add's index layout exactly, so a column added in one
			// method must be added at the same index in the other.
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.timeseg_name;
			parameters[8].Value = model.memo;
			// Index 9 again begins the Sunday block; the 9 + 6g + 2(k-1) layout from Add applies
			// here unchanged.
			parameters[9].Value = model.sunday_start1;
			parameters[10].Value = model.sunday_end1;
			parameters[11].Value = model.sunday_start2;
			parameters[12].Value = model.sunday_end2;
			parameters[13].Value = model.sunday_start3;
			parameters[14].Value = model.sunday_end3;
			parameters[15].Value = model.monday_start1;
			parameters[16].Value = model.monday_end1;
			parameters[17].Value = model.monday_start2;
			parameters[18].Value = model.monday_end2;
			parameters[19].Value = model.monday_start3;
			parameters[20].Value = model.monday_end3;
			parameters[21].Value = model.tuesday_start1;
			parameters[22].Value = model.tuesday_end1;
			parameters[23].Value = model.tuesday_start2;
			parameters[24].Value = model.tuesday_end2;
			parameters[25].Value = model.tuesday_start3;
			parameters[26].Value = model.tuesday_end3;
			parameters[27].Value = model.wednesday_start1;
			parameters[28].Value = model.wednesday_end1;
			parameters[29].Value = model.wednesday_start2;
			parameters[30].Value = model.wednesday_end2;
			parameters[31].Value = model.wednesday_start3;
			parameters[32].Value = model.wednesday_end3;
			parameters[33].Value = model.thursday_start1;
			parameters[34].Value = model.thursday_end1;
			parameters[35].Value = model.thursday_start2;
			parameters[36].Value = model.thursday_end2;
			parameters[37].Value = model.thursday_start3;
			parameters[38].Value = model.thursday_end3;
			parameters[39].Value = model.friday_start1;
			parameters[40].Value = model.friday_end1;
			parameters[41].Value = model.friday_start2;
			parameters[42].Value = model.friday_end2;
			parameters[43].Value = model.friday_start3;
			parameters[44].Value = model.friday_end3;
			parameters[45].Value = model.saturday_start1;
			parameters[46].Value = model.saturday_end1;
			parameters[47].Value = model.saturday_start2;
			parameters[48].Value = model.saturday_end2;
			parameters[49].Value = model.saturday_start3;
			parameters[50].Value = model.saturday_end3;
			parameters[51].Value = model.holidaytype1_start1;
			parameters[52].Value = model.holidaytype1_end1;
			parameters[53].Value = model.holidaytype1_start2;
			parameters[54].Value = model.holidaytype1_end2;
			parameters[55].Value = model.holidaytype1_start3;
			parameters[56].Value = model.holidaytype1_end3;
			parameters[57].Value = model.holidaytype2_start1;
			parameters[58].Value = model.holidaytype2_end1;
			parameters[59].Value = model.holidaytype2_start2;
			parameters[60].Value = model.holidaytype2_end2;
			parameters[61].Value = model.holidaytype2_start3;
			parameters[62].Value = model.holidaytype2_end3;
			parameters[63].Value = model.holidaytype3_start1;
			parameters[64].Value = model.holidaytype3_end1;
			parameters[65].Value = model.holidaytype3_start2;
			parameters[66].Value = model.holidaytype3_end2;
			parameters[67].Value = model.holidaytype3_start3;
            parameters[68].Value = model.holidaytype3_end3;
            parameters[69].Value = model.TimeZone1Id;
            parameters[70].Value = model.TimeZone2Id;
            parameters[71].Value = model.TimeZone3Id;
            parameters[72].Value = model.TimeZoneHolidayId;
            // The id fills the final slot, index 73, which binds to the placeholder in the WHERE
            // clause.
            parameters[73].Value = model.id;

			// rows is the count of rows the update touched; an id with no matching row gives 0.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one row was updated, so an unknown id returns false rather than
			// throwing.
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
			// Removes one segment by id; references in door, level-set or first-open rows are not
			// checked here.
			strSql.Append("delete from acc_timeseg ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// A missing id deletes nothing and yields 0, which maps to false below.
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
		public bool DeleteList(string idlist)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_timeseg ");
			// Splits a comma-separated id string; "3, 7,12" gives "3", " 7" and "12". An empty
			// string gives one empty element, which then fails to parse.
			string[] ids = idlist.Split(',');
			// One parameter per id, so the array length always equals the number of placeholders
			// built in the loop.
			OleDbParameter[] parameters = new OleDbParameter[ids.Length];
			strSql.Append(" where id in (");
			// Builds "@p_id0,@p_id1,…" in step with the parameter array, so position i in the SQL
			// always matches parameters[i].
			for (int i = 0; i < ids.Length; i++)
			{
				// The comma goes before every placeholder except the first, so no leading or
				// trailing comma appears.
				if (i > 0)
				{
					strSql.Append(",");
				}
				// For "3, 7,12" the clause becomes "where id in (@p_id0,@p_id1,@p_id2)".
				strSql.Append("@p_id" + i);
				parameters[i] = new OleDbParameter("@p_id" + i, OleDbType.Integer, 4);
				// Each piece is trimmed then parsed, so " 7" becomes 7; a blank or non-numeric
				// piece such as in "3,,7" throws FormatException before any SQL runs.
				parameters[i].Value = int.Parse(ids[i].Trim());
			}
			// Closes the IN list; the SQL is only complete once every id has been appended.
			strSql.Append(")  ");
			// All listed ids are deleted in one statement, so rows can be anywhere from 0 to the
			// number of ids.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			// True when at least one row was deleted, even if some of the listed ids did not
			// exist.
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
		public OBMEVAN.Data.Model.AccTimeseg DataConvert(System.Data.DataRow dr)
		{ 
			// A fresh model is filled field by field; any column skipped below keeps the value the
			// model gave it on construction.
			OBMEVAN.Data.Model.AccTimeseg model=new OBMEVAN.Data.Model.AccTimeseg();
			// A DataRow returns DBNull for an empty cell, and DBNull's string form is empty, so
			// the second test is what skips null columns. A row lacking any of these columns
			// throws, so the row must contain every column selected by GetModel and GetList.
			if (dr["id"]!=null && dr["id"].ToString()!="")
			{
				// Numeric columns go through their string form and int.Parse, e.g. an id cell of
				// 15 becomes "15" and then 15.
				model.id=int.Parse(dr["id"].ToString());
			}
			if (dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
			{
				model.change_operator=dr["change_operator"].ToString();
			}
			if (dr["change_time"]!=null && dr["change_time"].ToString()!="")
			{
				// Dates are turned into text and parsed back with DateTime.Parse, so the round
				// trip relies on the same culture formatting the value and reading it.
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
				model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
			}
			if (dr["status"]!=null && dr["status"].ToString()!="")
			{
				// status is parsed as an int the same way as id; a non-integer value in this
				// column would throw FormatException.
				model.status=int.Parse(dr["status"].ToString());
			}
			if (dr["timeseg_name"]!=null && dr["timeseg_name"].ToString()!="")
			{
				model.timeseg_name=dr["timeseg_name"].ToString();
			}
			if (dr["memo"]!=null && dr["memo"].ToString()!="")
			{
				model.memo=dr["memo"].ToString();
			}
			// The 60 time columns all follow this pattern: a filled cell is parsed into a
			// DateTime, an empty cell leaves the model's field unchanged.
			if (dr["sunday_start1"]!=null && dr["sunday_start1"].ToString()!="")
			{
				model.sunday_start1=DateTime.Parse(dr["sunday_start1"].ToString());
			}
			if (dr["sunday_end1"]!=null && dr["sunday_end1"].ToString()!="")
			{
				model.sunday_end1=DateTime.Parse(dr["sunday_end1"].ToString());
			}
			if (dr["sunday_start2"]!=null && dr["sunday_start2"].ToString()!="")
			{
				model.sunday_start2=DateTime.Parse(dr["sunday_start2"].ToString());
			}
			if (dr["sunday_end2"]!=null && dr["sunday_end2"].ToString()!="")
			{
				model.sunday_end2=DateTime.Parse(dr["sunday_end2"].ToString());
			}
			if (dr["sunday_start3"]!=null && dr["sunday_start3"].ToString()!="")
			{
				model.sunday_start3=DateTime.Parse(dr["sunday_start3"].ToString());
			}
			if (dr["sunday_end3"]!=null && dr["sunday_end3"].ToString()!="")
			{
				model.sunday_end3=DateTime.Parse(dr["sunday_end3"].ToString());
			}
			if (dr["monday_start1"]!=null && dr["monday_start1"].ToString()!="")
			{
				model.monday_start1=DateTime.Parse(dr["monday_start1"].ToString());
			}
			if (dr["monday_end1"]!=null && dr["monday_end1"].ToString()!="")
			{
				model.monday_end1=DateTime.Parse(dr["monday_end1"].ToString());
			}
			if (dr["monday_start2"]!=null && dr["monday_start2"].ToString()!="")
			{
				model.monday_start2=DateTime.Parse(dr["monday_start2"].ToString());
			}
			if (dr["monday_end2"]!=null && dr["monday_end2"].ToString()!="")
			{
				model.monday_end2=DateTime.Parse(dr["monday_end2"].ToString());
			}
			if (dr["monday_start3"]!=null && dr["monday_start3"].ToString()!="")
			{
				model.monday_start3=DateTime.Parse(dr["monday_start3"].ToString());
			}
			if (dr["monday_end3"]!=null && dr["monday_end3"].ToString()!="")
			{
				model.monday_end3=DateTime.Parse(dr["monday_end3"].ToString());
			}
			if (dr["tuesday_start1"]!=null && dr["tuesday_start1"].ToString()!="")
			{
				model.tuesday_start1=DateTime.Parse(dr["tuesday_start1"].ToString());
			}
			if (dr["tuesday_end1"]!=null && dr["tuesday_end1"].ToString()!="")
			{
				model.tuesday_end1=DateTime.Parse(dr["tuesday_end1"].ToString());
			}
			if (dr["tuesday_start2"]!=null && dr["tuesday_start2"].ToString()!="")
			{
				model.tuesday_start2=DateTime.Parse(dr["tuesday_start2"].ToString());
			}
			if (dr["tuesday_end2"]!=null && dr["tuesday_end2"].ToString()!="")
			{
				model.tuesday_end2=DateTime.Parse(dr["tuesday_end2"].ToString());
			}
			if (dr["tuesday_start3"]!=null && dr["tuesday_start3"].ToString()!="")
			{
				model.tuesday_start3=DateTime.Parse(dr["tuesday_start3"].ToString());
			}
			if (dr["tuesday_end3"]!=null && dr["tuesday_end3"].ToString()!="")
			{
				model.tuesday_end3=DateTime.Parse(dr["tuesday_end3"].ToString());
			}
			if (dr["wednesday_start1"]!=null && dr["wednesday_start1"].ToString()!="")
			{
				model.wednesday_start1=DateTime.Parse(dr["wednesday_start1"].ToString());
			}
			if (dr["wednesday_end1"]!=null && dr["wednesday_end1"].ToString()!="")
			{
				model.wednesday_end1=DateTime.Parse(dr["wednesday_end1"].ToString());
			}
			if (dr["wednesday_start2"]!=null && dr["wednesday_start2"].ToString()!="")
			{
				model.wednesday_start2=DateTime.Parse(dr["wednesday_start2"].ToString());
			}
			if (dr["wednesday_end2"]!=null && dr["wednesday_end2"].ToString()!="")
			{
				model.wednesday_end2=DateTime.Parse(dr["wednesday_end2"].ToString());
			}
			if (dr["wednesday_start3"]!=null && dr["wednesday_start3"].ToString()!="")
			{
				model.wednesday_start3=DateTime.Parse(dr["wednesday_start3"].ToString());
			}
			if (dr["wednesday_end3"]!=null && dr["wednesday_end3"].ToString()!="")
			{
				model.wednesday_end3=DateTime.Parse(dr["wednesday_end3"].ToString());
			}
			if (dr["thursday_start1"]!=null && dr["thursday_start1"].ToString()!="")
			{
				model.thursday_start1=DateTime.Parse(dr["thursday_start1"].ToString());
			}
			if (dr["thursday_end1"]!=null && dr["thursday_end1"].ToString()!="")
			{
				model.thursday_end1=DateTime.Parse(dr["thursday_end1"].ToString());
			}
			if (dr["thursday_start2"]!=null && dr["thursday_start2"].ToString()!="")
			{
				model.thursday_start2=DateTime.Parse(dr["thursday_start2"].ToString());
			}
			if (dr["thursday_end2"]!=null && dr["thursday_end2"].ToString()!="")
			{
				model.thursday_end2=DateTime.Parse(dr["thursday_end2"].ToString());
			}
			if (dr["thursday_start3"]!=null && dr["thursday_start3"].ToString()!="")
			{
				model.thursday_start3=DateTime.Parse(dr["thursday_start3"].ToString());
			}
			if (dr["thursday_end3"]!=null && dr["thursday_end3"].ToString()!="")
			{
				model.thursday_end3=DateTime.Parse(dr["thursday_end3"].ToString());
			}
			if (dr["friday_start1"]!=null && dr["friday_start1"].ToString()!="")
			{
				model.friday_start1=DateTime.Parse(dr["friday_start1"].ToString());
			}
			if (dr["friday_end1"]!=null && dr["friday_end1"].ToString()!="")
			{
				model.friday_end1=DateTime.Parse(dr["friday_end1"].ToString());
			}
			if (dr["friday_start2"]!=null && dr["friday_start2"].ToString()!="")
			{
				model.friday_start2=DateTime.Parse(dr["friday_start2"].ToString());
			}
			if (dr["friday_end2"]!=null && dr["friday_end2"].ToString()!="")
			{
				model.friday_end2=DateTime.Parse(dr["friday_end2"].ToString());
			}
			if (dr["friday_start3"]!=null && dr["friday_start3"].ToString()!="")
			{
				model.friday_start3=DateTime.Parse(dr["friday_start3"].ToString());
			}
			if (dr["friday_end3"]!=null && dr["friday_end3"].ToString()!="")
			{
				model.friday_end3=DateTime.Parse(dr["friday_end3"].ToString());
			}
			if (dr["saturday_start1"]!=null && dr["saturday_start1"].ToString()!="")
			{
				model.saturday_start1=DateTime.Parse(dr["saturday_start1"].ToString());
			}
			if (dr["saturday_end1"]!=null && dr["saturday_end1"].ToString()!="")
			{
				model.saturday_end1=DateTime.Parse(dr["saturday_end1"].ToString());
			}
			if (dr["saturday_start2"]!=null && dr["saturday_start2"].ToString()!="")
			{
				model.saturday_start2=DateTime.Parse(dr["saturday_start2"].ToString());
			}
			if (dr["saturday_end2"]!=null && dr["saturday_end2"].ToString()!="")
			{
				model.saturday_end2=DateTime.Parse(dr["saturday_end2"].ToString());
			}
			if (dr["saturday_start3"]!=null && dr["saturday_start3"].ToString()!="")
			{
				model.saturday_start3=DateTime.Parse(dr["saturday_start3"].ToString());
			}
			if (dr["saturday_end3"]!=null && dr["saturday_end3"].ToString()!="")
			{
				model.saturday_end3=DateTime.Parse(dr["saturday_end3"].ToString());
			}
			if (dr["holidaytype1_start1"]!=null && dr["holidaytype1_start1"].ToString()!="")
			{
				model.holidaytype1_start1=DateTime.Parse(dr["holidaytype1_start1"].ToString());
			}
			if (dr["holidaytype1_end1"]!=null && dr["holidaytype1_end1"].ToString()!="")
			{
				model.holidaytype1_end1=DateTime.Parse(dr["holidaytype1_end1"].ToString());
			}
			if (dr["holidaytype1_start2"]!=null && dr["holidaytype1_start2"].ToString()!="")
			{
				model.holidaytype1_start2=DateTime.Parse(dr["holidaytype1_start2"].ToString());
			}
			if (dr["holidaytype1_end2"]!=null && dr["holidaytype1_end2"].ToString()!="")
			{
				model.holidaytype1_end2=DateTime.Parse(dr["holidaytype1_end2"].ToString());
			}
			if (dr["holidaytype1_start3"]!=null && dr["holidaytype1_start3"].ToString()!="")
			{
				model.holidaytype1_start3=DateTime.Parse(dr["holidaytype1_start3"].ToString());
			}
			if (dr["holidaytype1_end3"]!=null && dr["holidaytype1_end3"].ToString()!="")
			{
				model.holidaytype1_end3=DateTime.Parse(dr["holidaytype1_end3"].ToString());
			}
			if (dr["holidaytype2_start1"]!=null && dr["holidaytype2_start1"].ToString()!="")
			{
				model.holidaytype2_start1=DateTime.Parse(dr["holidaytype2_start1"].ToString());
			}
			if (dr["holidaytype2_end1"]!=null && dr["holidaytype2_end1"].ToString()!="")
			{
				model.holidaytype2_end1=DateTime.Parse(dr["holidaytype2_end1"].ToString());
			}
			if (dr["holidaytype2_start2"]!=null && dr["holidaytype2_start2"].ToString()!="")
			{
				model.holidaytype2_start2=DateTime.Parse(dr["holidaytype2_start2"].ToString());
			}
			if (dr["holidaytype2_end2"]!=null && dr["holidaytype2_end2"].ToString()!="")
			{
				model.holidaytype2_end2=DateTime.Parse(dr["holidaytype2_end2"].ToString());
			}
			if (dr["holidaytype2_start3"]!=null && dr["holidaytype2_start3"].ToString()!="")
			{
				model.holidaytype2_start3=DateTime.Parse(dr["holidaytype2_start3"].ToString());
			}
			if (dr["holidaytype2_end3"]!=null && dr["holidaytype2_end3"].ToString()!="")
			{
				model.holidaytype2_end3=DateTime.Parse(dr["holidaytype2_end3"].ToString());
			}
			if (dr["holidaytype3_start1"]!=null && dr["holidaytype3_start1"].ToString()!="")
			{
				model.holidaytype3_start1=DateTime.Parse(dr["holidaytype3_start1"].ToString());
			}
			if (dr["holidaytype3_end1"]!=null && dr["holidaytype3_end1"].ToString()!="")
			{
				model.holidaytype3_end1=DateTime.Parse(dr["holidaytype3_end1"].ToString());
			}
			if (dr["holidaytype3_start2"]!=null && dr["holidaytype3_start2"].ToString()!="")
			{
				model.holidaytype3_start2=DateTime.Parse(dr["holidaytype3_start2"].ToString());
			}
			if (dr["holidaytype3_end2"]!=null && dr["holidaytype3_end2"].ToString()!="")
			{
				model.holidaytype3_end2=DateTime.Parse(dr["holidaytype3_end2"].ToString());
			}
			if (dr["holidaytype3_start3"]!=null && dr["holidaytype3_start3"].ToString()!="")
			{
				model.holidaytype3_start3=DateTime.Parse(dr["holidaytype3_start3"].ToString());
			}
			if (dr["holidaytype3_end3"]!=null && dr["holidaytype3_end3"].ToString()!="")
			{
				model.holidaytype3_end3=DateTime.Parse(dr["holidaytype3_end3"].ToString());
			}
			// The four zone ids are parsed as integers; an empty cell leaves the model's default
			// in place rather than storing 0 explicitly.
			if (dr["TimeZone1Id"]!=null && dr["TimeZone1Id"].ToString()!="")
			{
				model.TimeZone1Id=int.Parse(dr["TimeZone1Id"].ToString());
			}
			if (dr["TimeZone2Id"]!=null && dr["TimeZone2Id"].ToString()!="")
			{
				model.TimeZone2Id=int.Parse(dr["TimeZone2Id"].ToString());
			}
			if (dr["TimeZone3Id"]!=null && dr["TimeZone3Id"].ToString()!="")
			{
				model.TimeZone3Id=int.Parse(dr["TimeZone3Id"].ToString());
			}
			if (dr["TimeZoneHolidayId"]!=null && dr["TimeZoneHolidayId"].ToString()!="")
			{
				model.TimeZoneHolidayId=int.Parse(dr["TimeZoneHolidayId"].ToString());
			}
			// The returned model reflects only the non-empty columns of the row; empty cells are
			// indistinguishable from model defaults.
			return model;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public OBMEVAN.Data.Model.AccTimeseg GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			// Selects the same 69 non-zone columns, plus id, that DataConvert reads; all of them
			// must stay in this list or DataConvert throws on the missing column.
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,timeseg_name,memo,sunday_start1,sunday_end1,sunday_start2,sunday_end2,sunday_start3,sunday_end3,monday_start1,monday_end1,monday_start2,monday_end2,monday_start3,monday_end3,tuesday_start1,tuesday_end1,tuesday_start2,tuesday_end2,tuesday_start3,tuesday_end3,wednesday_start1,wednesday_end1,wednesday_start2,wednesday_end2,wednesday_start3,wednesday_end3,thursday_start1,thursday_end1,thursday_start2,thursday_end2,thursday_start3,thursday_end3,friday_start1,friday_end1,friday_start2,friday_end2,friday_start3,friday_end3,saturday_start1,saturday_end1,saturday_start2,saturday_end2,saturday_start3,saturday_end3,holidaytype1_start1,holidaytype1_end1,holidaytype1_start2,holidaytype1_end2,holidaytype1_start3,holidaytype1_end3,holidaytype2_start1,holidaytype2_end1,holidaytype2_start2,holidaytype2_end2,holidaytype2_start3,holidaytype2_end3,holidaytype3_start1,holidaytype3_end1,holidaytype3_start2,holidaytype3_end2,holidaytype3_start3,holidaytype3_end3 ");
            strSql.Append(",TimeZone1Id,TimeZone2Id,TimeZone3Id,TimeZoneHolidayId ");
			strSql.Append(" from acc_timeseg ");
			// id is an int, so the appended text is always a plain number, e.g. id 5 gives "where
			// id=5".
			strSql.Append(" where id="+id);
			// Query returns a DataSet; the checks below cover a null result, no tables and no
			// rows.
			DataSet ds=DbHelperOleDb.Query(strSql.ToString());
			// Each level of nesting guards one way the lookup can come back empty, so none of them
			// throws for a missing id.
			if(ds!=null)
			{
				if(ds.Tables.Count>0)
				{
					if (ds.Tables[0].Rows.Count > 0)
					{
						// Only the first row is converted; since id is the filter, more than one
						// row would still yield just the first.
						return DataConvert(ds.Tables[0].Rows[0]);
					}
				}
			}
			// Null signals "not found", so callers must check for it before using the model.
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// Uses the same column list as GetModel, so rows from this DataSet can be passed to
			// DataConvert one by one.
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,timeseg_name,memo,sunday_start1,sunday_end1,sunday_start2,sunday_end2,sunday_start3,sunday_end3,monday_start1,monday_end1,monday_start2,monday_end2,monday_start3,monday_end3,tuesday_start1,tuesday_end1,tuesday_start2,tuesday_end2,tuesday_start3,tuesday_end3,wednesday_start1,wednesday_end1,wednesday_start2,wednesday_end2,wednesday_start3,wednesday_end3,thursday_start1,thursday_end1,thursday_start2,thursday_end2,thursday_start3,thursday_end3,friday_start1,friday_end1,friday_start2,friday_end2,friday_start3,friday_end3,saturday_start1,saturday_end1,saturday_start2,saturday_end2,saturday_start3,saturday_end3,holidaytype1_start1,holidaytype1_end1,holidaytype1_start2,holidaytype1_end2,holidaytype1_start3,holidaytype1_end3,holidaytype2_start1,holidaytype2_end1,holidaytype2_start2,holidaytype2_end2,holidaytype2_start3,holidaytype2_end3,holidaytype3_start1,holidaytype3_end1,holidaytype3_start2,holidaytype3_end2,holidaytype3_start3,holidaytype3_end3 ");
            strSql.Append(",TimeZone1Id,TimeZone2Id,TimeZone3Id,TimeZoneHolidayId ");
			strSql.Append(" FROM acc_timeseg ");
			// An empty or whitespace-only condition returns every row; a null strWhere throws
			// NullReferenceException on Trim.
			if(strWhere.Trim()!="")
			{
				// The condition text is appended verbatim after "where", so it must be valid Jet
				// SQL in terms of these column names, e.g. "status=1".
				strSql.Append(" where "+strWhere);
			}
			// The DataSet is returned unconverted; callers that want models call DataConvert on
			// each row.
			return DbHelperOleDb.Query(strSql.ToString());
		}

        /// <summary>
        /// 清空表
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every row with no condition; unlike IsUsing, nothing here checks the door,
            // level-set or first-open tables.
            strSql.Append("delete from acc_timeseg");
            // The row count is kept in a local and not returned, so the caller cannot tell how
            // many rows were removed.
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
