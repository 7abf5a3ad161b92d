/*
 * Moves door records between the acc_door table and the AccDoor model over OLE DB. Add and Update
 * bind model fields to positional parameters and pass force_pwd and supper_pwd through
 * Rijndael.Instatnce.Encrypt. DataConvert, which GetModel uses and callers can apply to GetList
 * rows, parses each column back and runs Decrypt on those two. Deleting a single door by id also
 * removes its first-open, level-set door group and reader rows through their own data classes,
 * while batch deletion removes only reader rows. GetListCount and IsConnectDb work through
 * DbHelperOleDbEx and its Open and Close calls; every other method uses the static DbHelperOleDb.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Utils;
namespace OBMEVAN.Data.OleDbDAL
{
	/// <summary>
	/// 数据访问类:AccDoor
	/// </summary>
	public class AccDoorDal:IAccDoor
	{
		public AccDoorDal()
		{}
		#region  BasicMethod

		/// <summary>
		/// 获得ID值
		/// </summary>
		public int GetMaxId()
		{
			// Passes the key column "id" and table "acc_door" to the shared helper and returns its
			// result unchanged, so whatever rule it applies (the maximum itself or a next free
			// value) comes from DbHelperOleDb.
			return DbHelperOleDb.GetMaxID("id", "acc_door"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// A count query, so the answer depends only on whether some row carries this id;
			// Exists turns the count into a bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from acc_door");
			strSql.Append(" where id=@p_id");
			// Size 4 matches a 32-bit integer column; the id is always bound as a parameter, never
			// spliced into the text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbHelperOleDb.Exists(strSql.ToString(),parameters);
		}
        public bool Exists(string name)
        {
            // Compares door_name for equality, so a duplicate-name check holds only as far as the
            // database's text comparison does, including its rules for case and trailing spaces.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from acc_door");
            strSql.Append(" where door_name=@p_door_name");
            // No size is given for this VarChar, so the provider takes the length from the value,
            // and names longer than the 50 used by Add are not cut here.
            OleDbParameter[] parameters = {
					new OleDbParameter("@p_door_name", OleDbType.VarChar)			};
            parameters[0].Value = name;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.AccDoor model)
		{
			// OLE DB binds parameters by position, not by name, so the column list, the
			// placeholder list, the parameters array and the Value assignments below must all keep
			// the same order, index 0 through 37.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into acc_door(");
			// id is left out, so the database must supply it, for example through an auto-number
			// column; the model's id is ignored on insert.
			strSql.Append("change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,door_no,door_name,lock_delay,back_lock,sensor_delay,opendoor_type,inout_state,lock_active_id,long_open_id,wiegand_fmt_id,card_intervaltime,reader_type,is_att,force_pwd,supper_pwd,door_sensor_status,map_id,duration_apb,reader_io_state,open_door_delay,door_normal_open,enable_normal_open,disenable_normal_open,wiegandInType,wiegandOutType,wiegand_fmt_out_id,SRBOn,ManualCtlMode,ErrTimes,SensorAlarmTime)");
			strSql.Append(" values (");
			strSql.Append("@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_id,@p_door_no,@p_door_name,@p_lock_delay,@p_back_lock,@p_sensor_delay,@p_opendoor_type,@p_inout_state,@p_lock_active_id,@p_long_open_id,@p_wiegand_fmt_id,@p_card_intervaltime,@p_reader_type,@p_is_att,@p_force_pwd,@p_supper_pwd,@p_door_sensor_status,@p_map_id,@p_duration_apb,@p_reader_io_state,@p_open_door_delay,@p_door_normal_open,@p_enable_normal_open,@p_disenable_normal_open,@p_wiegandInType,@p_wiegandOutType,@p_wiegand_fmt_out_id,@p_SRBOn,@p_ManualCtlMode,@p_ErrTimes,@p_SensorAlarmTime)");
			// The sizes (50 for names and operators, 100 for the two password columns) bound what
			// is sent; a stored password is the encrypted text, so its length after Encrypt must
			// fit in 100.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_door_no", OleDbType.Integer,4),
					new OleDbParameter("@p_door_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_lock_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_back_lock", OleDbType.Boolean,1),
					new OleDbParameter("@p_sensor_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_opendoor_type", OleDbType.Integer,4),
					new OleDbParameter("@p_inout_state", OleDbType.Integer,4),
					new OleDbParameter("@p_lock_active_id", OleDbType.Integer,4),
					new OleDbParameter("@p_long_open_id", OleDbType.Integer,4),
					new OleDbParameter("@p_wiegand_fmt_id", OleDbType.Integer,4),
					new OleDbParameter("@p_card_intervaltime", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_type", OleDbType.Integer,4),
					new OleDbParameter("@p_is_att", OleDbType.Boolean,1),
					new OleDbParameter("@p_force_pwd", OleDbType.VarChar,100),
					new OleDbParameter("@p_supper_pwd", OleDbType.VarChar,100),
					new OleDbParameter("@p_door_sensor_status", OleDbType.Integer,4),
					new OleDbParameter("@p_map_id", OleDbType.Integer,4),
					new OleDbParameter("@p_duration_apb", OleDbType.Integer),
					new OleDbParameter("@p_reader_io_state", OleDbType.Integer),
					new OleDbParameter("@p_open_door_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_door_normal_open", OleDbType.Boolean,1),
					new OleDbParameter("@p_enable_normal_open", OleDbType.Boolean,1),
					new OleDbParameter("@p_disenable_normal_open", OleDbType.Boolean,1),
					new OleDbParameter("@p_wiegandInType", OleDbType.Integer),
					new OleDbParameter("@p_wiegandOutType", OleDbType.Integer),
					new OleDbParameter("@p_wiegand_fmt_out_id", OleDbType.Integer),
					new OleDbParameter("@p_SRBOn", OleDbType.Integer),
					new OleDbParameter("@p_ManualCtlMode", OleDbType.Integer),
					new OleDbParameter("@p_ErrTimes", OleDbType.Integer),
					new OleDbParameter("@p_SensorAlarmTime", OleDbType.Integer)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.door_no;
			parameters[9].Value = model.door_name;
			parameters[10].Value = model.lock_delay;
			parameters[11].Value = model.back_lock;
			parameters[12].Value = model.sensor_delay;
			parameters[13].Value = model.opendoor_type;
			parameters[14].Value = model.inout_state;
			parameters[15].Value = model.lock_active_id;
			parameters[16].Value = model.long_open_id;
			parameters[17].Value = model.wiegand_fmt_id;
			parameters[18].Value = model.card_intervaltime;
			parameters[19].Value = model.reader_type;
			parameters[20].Value = model.is_att;
			// Encrypt runs on every insert, so DataConvert must always Decrypt the same field on
			// read; storing plain text here would make that read fail or return garbage.
			parameters[21].Value = Rijndael.Instatnce.Encrypt(model.force_pwd);
			parameters[22].Value = Rijndael.Instatnce.Encrypt(model.supper_pwd);
			parameters[23].Value = model.door_sensor_status;
			parameters[24].Value = model.map_id;
			parameters[25].Value = model.duration_apb;
			// The model property readerIOState feeds column reader_io_state; DataConvert maps it
			// back under the same pairing.
			parameters[26].Value = model.readerIOState;
			parameters[27].Value = model.open_door_delay;
			parameters[28].Value = model.door_normal_open;
			parameters[29].Value = model.enable_normal_open;
			parameters[30].Value = model.disenable_normal_open;
			parameters[31].Value = model.wiegandInType;
			parameters[32].Value = model.wiegandOutType;
			parameters[33].Value = model.wiegand_fmt_out_id;
			parameters[34].Value = model.SRBOn;
			parameters[35].Value = model.ManualCtlMode;
			// Two names differ across the layers: model.ERRTimes goes to column ErrTimes, and
			// model.DoorSensorTimeout goes to column SensorAlarmTime.
			parameters[36].Value = model.ERRTimes;
			parameters[37].Value = model.DoorSensorTimeout;
			// Returns whatever ExecuteSql yields; Update and Delete treat that same value as an
			// affected-row count, so callers should not read it as the new door id.
			return DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.AccDoor model)
		{
			// Every column is rewritten, including the create_* and delete_* audit fields, so the
			// caller must pass a fully loaded model (typically from GetModel) or those values are
			// overwritten with the model's defaults.
			StringBuilder strSql=new StringBuilder();

			strSql.Append("update acc_door set ");
			strSql.Append("change_operator=@p_change_operator,");
			strSql.Append("change_time=@p_change_time,");
			strSql.Append("create_operator=@p_create_operator,");
			strSql.Append("create_time=@p_create_time,");
			strSql.Append("delete_operator=@p_delete_operator,");
			strSql.Append("delete_time=@p_delete_time,");
			strSql.Append("status=@p_status,");
			strSql.Append("device_id=@p_device_id,");
			strSql.Append("door_no=@p_door_no,");
			strSql.Append("door_name=@p_door_name,");
			strSql.Append("lock_delay=@p_lock_delay,");
			strSql.Append("back_lock=@p_back_lock,");
			strSql.Append("sensor_delay=@p_sensor_delay,");
			strSql.Append("opendoor_type=@p_opendoor_type,");
			strSql.Append("inout_state=@p_inout_state,");
			strSql.Append("lock_active_id=@p_lock_active_id,");
			strSql.Append("long_open_id=@p_long_open_id,");
			strSql.Append("wiegand_fmt_id=@p_wiegand_fmt_id,");
			strSql.Append("card_intervaltime=@p_card_intervaltime,");
			strSql.Append("reader_type=@p_reader_type,");
			strSql.Append("is_att=@p_is_att,");
			strSql.Append("force_pwd=@p_force_pwd,");
			strSql.Append("supper_pwd=@p_supper_pwd,");
			strSql.Append("door_sensor_status=@p_door_sensor_status,");
			strSql.Append("map_id=@p_map_id,");
			strSql.Append("duration_apb=@p_duration_apb,");
			strSql.Append("reader_io_state=@p_reader_io_state,");
			strSql.Append("open_door_delay=@p_open_door_delay,");
			strSql.Append("door_normal_open=@p_door_normal_open,");
			strSql.Append("enable_normal_open=@p_enable_normal_open,");
			strSql.Append("disenable_normal_open=@p_disenable_normal_open,");
			strSql.Append("wiegandInType=@p_wiegandInType,");
			strSql.Append("wiegandOutType=@p_wiegandOutType,");
			strSql.Append("wiegand_fmt_out_id=@p_wiegand_fmt_out_id,");
			strSql.Append("SRBOn=@p_SRBOn,");
			// The comma sits at the start of the next two fragments instead of the end of this
			// one, so the SET list still ends with no trailing comma before WHERE.
			strSql.Append("ManualCtlMode=@p_ManualCtlMode");
            strSql.Append(",ErrTimes=@p_ErrTimes");
            strSql.Append(",SensorAlarmTime=@p_SensorAlarmTime");
            // The WHERE placeholder comes last in the text, so its parameter must also be last in
            // the array, index 38.
            strSql.Append(" where id=@p_id");
			// Same order as in Add, plus @p_id appended at the end to match the WHERE clause.
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_change_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_change_time", OleDbType.Date),
					new OleDbParameter("@p_create_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_create_time", OleDbType.Date),
					new OleDbParameter("@p_delete_operator", OleDbType.VarChar,50),
					new OleDbParameter("@p_delete_time", OleDbType.Date),
					new OleDbParameter("@p_status", OleDbType.Integer,4),
					new OleDbParameter("@p_device_id", OleDbType.Integer,4),
					new OleDbParameter("@p_door_no", OleDbType.Integer,4),
					new OleDbParameter("@p_door_name", OleDbType.VarChar,50),
					new OleDbParameter("@p_lock_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_back_lock", OleDbType.Boolean,1),
					new OleDbParameter("@p_sensor_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_opendoor_type", OleDbType.Integer,4),
					new OleDbParameter("@p_inout_state", OleDbType.Integer,4),
					new OleDbParameter("@p_lock_active_id", OleDbType.Integer,4),
					new OleDbParameter("@p_long_open_id", OleDbType.Integer,4),
					new OleDbParameter("@p_wiegand_fmt_id", OleDbType.Integer,4),
					new OleDbParameter("@p_card_intervaltime", OleDbType.Integer,4),
					new OleDbParameter("@p_reader_type", OleDbType.Integer,4),
					new OleDbParameter("@p_is_att", OleDbType.Boolean,1),
					new OleDbParameter("@p_force_pwd", OleDbType.VarChar,100),
					new OleDbParameter("@p_supper_pwd", OleDbType.VarChar,100),
					new OleDbParameter("@p_door_sensor_status", OleDbType.Integer,4),
					new OleDbParameter("@p_map_id", OleDbType.Integer,4),
					new OleDbParameter("@p_duration_apb", OleDbType.Integer),
					new OleDbParameter("@p_reader_io_state", OleDbType.Integer,4),
					new OleDbParameter("@p_open_door_delay", OleDbType.Integer,4),
					new OleDbParameter("@p_door_normal_open", OleDbType.Boolean,1),
					new OleDbParameter("@p_enable_normal_open", OleDbType.Boolean,1),
					new OleDbParameter("@p_disenable_normal_open", OleDbType.Boolean,1),
					new OleDbParameter("@p_wiegandInType", OleDbType.Integer),
					new OleDbParameter("@p_wiegandOutType", OleDbType.Integer,4),
					new OleDbParameter("@p_wiegand_fmt_out_id", OleDbType.Integer,4),
					new OleDbParameter("@p_SRBOn", OleDbType.Integer,4),
					new OleDbParameter("@p_ManualCtlMode", OleDbType.Integer,4),
					new OleDbParameter("@p_ErrTimes", OleDbType.Integer,4),
					new OleDbParameter("@p_SensorAlarmTime", OleDbType.Integer,4),
					new OleDbParameter("@p_id", OleDbType.Integer,4)};
			parameters[0].Value = model.change_operator;
			parameters[1].Value = model.change_time;
			parameters[2].Value = model.create_operator;
			parameters[3].Value = model.create_time;
			parameters[4].Value = model.delete_operator;
			parameters[5].Value = model.delete_time;
			parameters[6].Value = model.status;
			parameters[7].Value = model.device_id;
			parameters[8].Value = model.door_no;
			parameters[9].Value = model.door_name;
			parameters[10].Value = model.lock_delay;
			parameters[11].Value = model.back_lock;
			parameters[12].Value = model.sensor_delay;
			parameters[13].Value = model.opendoor_type;
			parameters[14].Value = model.inout_state;
			parameters[15].Value = model.lock_active_id;
			parameters[16].Value = model.long_open_id;
			parameters[17].Value = model.wiegand_fmt_id;
			parameters[18].Value = model.card_intervaltime;
			parameters[19].Value = model.reader_type;
			parameters[20].Value = model.is_att;
			// Password fields are encrypted again on every update, so the model must hold plain
			// text; handing back the encrypted text read straight from the table would encrypt it
			// twice.
			parameters[21].Value = Rijndael.Instatnce.Encrypt(model.force_pwd);
			parameters[22].Value = Rijndael.Instatnce.Encrypt(model.supper_pwd);
			parameters[23].Value = model.door_sensor_status;
			parameters[24].Value = model.map_id;
			parameters[25].Value = model.duration_apb;
			parameters[26].Value = model.readerIOState;
			parameters[27].Value = model.open_door_delay;
			parameters[28].Value = model.door_normal_open;
			parameters[29].Value = model.enable_normal_open;
			parameters[30].Value = model.disenable_normal_open;
			parameters[31].Value = model.wiegandInType;
			parameters[32].Value = model.wiegandOutType;
			parameters[33].Value = model.wiegand_fmt_out_id;
			parameters[34].Value = model.SRBOn;
			parameters[35].Value = model.ManualCtlMode;
			parameters[36].Value = model.ERRTimes;
			parameters[37].Value = model.DoorSensorTimeout;
			// If id matches no row, nothing changes and Update returns false without an error.
			parameters[38].Value = model.id;

			// Any positive count means success; with id as the key, at most one row should match.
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
		public bool Delete(int id)
		{
			
			// The door row is removed first; the related tables are cleaned only when that delete
			// reports at least one row, so a missing id leaves them untouched.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_door ");
			strSql.Append(" where id=@p_id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@p_id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// The cascading deletes below run as separate calls, not in one transaction, so a
			// failure part way through can leave some related rows behind.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString(),parameters);
			if (rows > 0)
			{
                // Removes first-open records keyed to this door.
                AccFirstOpenDal accFirstOpenDal = new AccFirstOpenDal();
                accFirstOpenDal.DeleteByDoorId(id);
                // Removes level-set door group links for this door, so no access level keeps
                // pointing at the deleted door.
                AccLevelsetDoorGroupDal accLevelsetDoorGroupDal = new AccLevelsetDoorGroupDal();
                accLevelsetDoorGroupDal.DeleteByDoorID(id);

                // DeleteByDoorIdList takes a comma-separated list, so the single id is passed as
                // its string form, for example 12 becomes "12".
                new AccReaderDal().DeleteByDoorIdList(id.ToString());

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
			// Rebuilds the list from integers only, so just digits and an optional sign reach the
			// IN clause; for example " 3, x,7,,12" becomes "3,7,12".
			StringBuilder safeIds = new StringBuilder();
			// A null idlist is treated as empty; an empty string still splits into one empty part,
			// which fails to parse and adds nothing.
			foreach (string part in (idlist ?? "").Split(','))
			{
				int value;
				// Parts that are blank, non-numeric or beyond the int range (for example
				// "99999999999") are dropped silently rather than failing the call.
				if (int.TryParse(part.Trim(), out value))
				{
					// A comma is added before every value except the first, so the list never
					// starts or ends with a comma.
					if (safeIds.Length > 0)
					{
						safeIds.Append(",");
					}
					safeIds.Append(value);
				}
			}
			// With no valid id left, the query is not sent and the method returns false, the same
			// result as when no row matched.
			if (safeIds.Length == 0)
			{
				return false;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from acc_door ");
			// Duplicate ids such as "3,3" are kept; IN treats them as one value, so they do no
			// harm.
			strSql.Append(" where id in ("+safeIds.ToString() + ")  ");
			// No parameters are needed here because safeIds holds only integer text built above.
			int rows=DbHelperOleDb.ExecuteSql(strSql.ToString());
			if (rows > 0)
			{
                // Only reader rows are cleared for a batch; unlike Delete, first-open and
                // level-set door group rows for these doors are not removed here.
                new AccReaderDal().DeleteByDoorIdList(safeIds.ToString());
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
		public OBMEVAN.Data.Model.AccDoor DataConvert(DataRow dr)
		{
			// Starts from a new model, so any column that is empty keeps the model's default
			// value.
			OBMEVAN.Data.Model.AccDoor model=new OBMEVAN.Data.Model.AccDoor();			
				// A database NULL shows up in a DataRow as DBNull.Value, whose ToString() is "",
				// so the empty-string test is what actually skips NULL columns; the row must still
				// contain every column read below, or the indexer throws.
				if(dr["id"]!=null && dr["id"].ToString()!="")
				{
					model.id=int.Parse(dr["id"].ToString());
				}
				if(dr["change_operator"]!=null && dr["change_operator"].ToString()!="")
				{
					model.change_operator=dr["change_operator"].ToString();
				}
				if(dr["change_time"]!=null && dr["change_time"].ToString()!="")
				{
					// Dates are turned to text and parsed back, so both steps use the current
					// culture; a date that round-trips under one culture may fail to parse under
					// another.
					model.change_time=DateTime.Parse(dr["change_time"].ToString());
				}
				if(dr["create_operator"]!=null && dr["create_operator"].ToString()!="")
				{
					model.create_operator=dr["create_operator"].ToString();
				}
				if(dr["create_time"]!=null && dr["create_time"].ToString()!="")
				{
					model.create_time=DateTime.Parse(dr["create_time"].ToString());
				}
				if(dr["delete_operator"]!=null && dr["delete_operator"].ToString()!="")
				{
					model.delete_operator=dr["delete_operator"].ToString();
				}
				if(dr["delete_time"]!=null && dr["delete_time"].ToString()!="")
				{
					model.delete_time=DateTime.Parse(dr["delete_time"].ToString());
				}
				if(dr["status"]!=null && dr["status"].ToString()!="")
				{
					model.status=int.Parse(dr["status"].ToString());
				}
				if(dr["device_id"]!=null && dr["device_id"].ToString()!="")
				{
					model.device_id=int.Parse(dr["device_id"].ToString());
				}
				if(dr["door_no"]!=null && dr["door_no"].ToString()!="")
				{
					model.door_no=int.Parse(dr["door_no"].ToString());
				}
				if(dr["door_name"]!=null && dr["door_name"].ToString()!="")
				{
					model.door_name=dr["door_name"].ToString();
				}
				if(dr["lock_delay"]!=null && dr["lock_delay"].ToString()!="")
				{
					model.lock_delay=int.Parse(dr["lock_delay"].ToString());
				}
				if(dr["back_lock"]!=null && dr["back_lock"].ToString()!="")
				{
					// Accepts "1" or "true" in any case as true; any other non-empty text, such as
					// "0", "False" or "-1", becomes false. The same rule is used for is_att and
					// the three normal-open flags.
					if((dr["back_lock"].ToString()=="1")||(dr["back_lock"].ToString().ToLower()=="true"))
					{
					model.back_lock=true;
					}
					else
					{
					model.back_lock=false;
					}
				}
				if(dr["sensor_delay"]!=null && dr["sensor_delay"].ToString()!="")
				{
					model.sensor_delay=int.Parse(dr["sensor_delay"].ToString());
				}
				if(dr["opendoor_type"]!=null && dr["opendoor_type"].ToString()!="")
				{
					model.opendoor_type=int.Parse(dr["opendoor_type"].ToString());
				}
				if(dr["inout_state"]!=null && dr["inout_state"].ToString()!="")
				{
					model.inout_state=int.Parse(dr["inout_state"].ToString());
				}
				if(dr["lock_active_id"]!=null && dr["lock_active_id"].ToString()!="")
				{
					model.lock_active_id=int.Parse(dr["lock_active_id"].ToString());
				}
				if(dr["long_open_id"]!=null && dr["long_open_id"].ToString()!="")
				{
					model.long_open_id=int.Parse(dr["long_open_id"].ToString());
				}
				if(dr["wiegand_fmt_id"]!=null && dr["wiegand_fmt_id"].ToString()!="")
				{
					model.wiegand_fmt_id=int.Parse(dr["wiegand_fmt_id"].ToString());
				}
				if(dr["card_intervaltime"]!=null && dr["card_intervaltime"].ToString()!="")
				{
					model.card_intervaltime=int.Parse(dr["card_intervaltime"].ToString());
				}
				if(dr["reader_type"]!=null && dr["reader_type"].ToString()!="")
				{
					model.reader_type=int.Parse(dr["reader_type"].ToString());
				}
				if(dr["is_att"]!=null && dr["is_att"].ToString()!="")
				{
					if((dr["is_att"].ToString()=="1")||(dr["is_att"].ToString().ToLower()=="true"))
					{
					model.is_att=true;
					}
					else
					{
					model.is_att=false;
					}
				}
				// Passwords are decrypted only when non-empty, so an empty or NULL column leaves
				// the model's default instead of calling Decrypt on an empty string.
				if(dr["force_pwd"]!=null && dr["force_pwd"].ToString()!="")
				{
					model.force_pwd=dr["force_pwd"].ToString();
					// Undoes the Encrypt applied in Add and Update, so the model always carries
					// plain text after loading.
					model.force_pwd = Rijndael.Instatnce.Decrypt(model.force_pwd);
				}
				if(dr["supper_pwd"]!=null && dr["supper_pwd"].ToString()!="")
				{
					model.supper_pwd=dr["supper_pwd"].ToString();
					model.supper_pwd = Rijndael.Instatnce.Decrypt(model.supper_pwd);
				}
				if(dr["door_sensor_status"]!=null && dr["door_sensor_status"].ToString()!="")
				{
					model.door_sensor_status=int.Parse(dr["door_sensor_status"].ToString());
				}
                // Same test as the other columns, written as two nested checks; a NULL map_id
                // leaves the model default.
                if (dr["map_id"] != null)
                {
                    if (dr["map_id"].ToString() != "")
                    {
                        model.map_id = int.Parse(dr["map_id"].ToString());
                    }
                }
				if(dr["duration_apb"]!=null && dr["duration_apb"].ToString()!="")
				{
					model.duration_apb=int.Parse(dr["duration_apb"].ToString());
				}
                if (dr["reader_io_state"] != null && dr["reader_io_state"].ToString() != "")
				{
                    // Reads column reader_io_state into the model property readerIOState, the
                    // reverse of the binding in Add and Update.
                    model.readerIOState = int.Parse(dr["reader_io_state"].ToString());
				}
				if(dr["open_door_delay"]!=null && dr["open_door_delay"].ToString()!="")
				{
					model.open_door_delay=int.Parse(dr["open_door_delay"].ToString());
				}
				if(dr["door_normal_open"]!=null && dr["door_normal_open"].ToString()!="")
				{
					if((dr["door_normal_open"].ToString()=="1")||(dr["door_normal_open"].ToString().ToLower()=="true"))
					{
					model.door_normal_open=true;
					}
					else
					{
					model.door_normal_open=false;
					}
				}
				if(dr["enable_normal_open"]!=null && dr["enable_normal_open"].ToString()!="")
				{
					if((dr["enable_normal_open"].ToString()=="1")||(dr["enable_normal_open"].ToString().ToLower()=="true"))
					{
					model.enable_normal_open=true;
					}
					else
					{
					model.enable_normal_open=false;
					}
				}
				if(dr["disenable_normal_open"]!=null && dr["disenable_normal_open"].ToString()!="")
				{
					if((dr["disenable_normal_open"].ToString()=="1")||(dr["disenable_normal_open"].ToString().ToLower()=="true"))
					{
					model.disenable_normal_open=true;
					}
					else
					{
					model.disenable_normal_open=false;
					}
				}
				if(dr["wiegandInType"]!=null && dr["wiegandInType"].ToString()!="")
				{
					model.wiegandInType=int.Parse(dr["wiegandInType"].ToString());
				}
				if(dr["wiegandOutType"]!=null && dr["wiegandOutType"].ToString()!="")
				{
					model.wiegandOutType=int.Parse(dr["wiegandOutType"].ToString());
				}
				if(dr["wiegand_fmt_out_id"]!=null && dr["wiegand_fmt_out_id"].ToString()!="")
				{
					model.wiegand_fmt_out_id=int.Parse(dr["wiegand_fmt_out_id"].ToString());
				}
				if(dr["SRBOn"]!=null && dr["SRBOn"].ToString()!="")
				{
					model.SRBOn=int.Parse(dr["SRBOn"].ToString());
				}
				if(dr["ManualCtlMode"]!=null && dr["ManualCtlMode"].ToString()!="")
				{
					model.ManualCtlMode=int.Parse(dr["ManualCtlMode"].ToString());
				}
                if (dr["ErrTimes"] != null && dr["ErrTimes"].ToString() != "")
                {
                    // Column ErrTimes fills model.ERRTimes; int.Parse throws on any non-integer
                    // text, so a bad value stops the whole conversion instead of being skipped.
                    model.ERRTimes = int.Parse(dr["ErrTimes"].ToString());
                }
                if (dr["SensorAlarmTime"] != null && dr["SensorAlarmTime"].ToString() != "")
                {
                    // Column SensorAlarmTime fills model.DoorSensorTimeout, the reverse of the
                    // mapping used when writing.
                    model.DoorSensorTimeout = int.Parse(dr["SensorAlarmTime"].ToString());
                }
			return model;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.AccDoor GetModel(int id)
		{
			// Selects exactly the columns DataConvert reads, in the same names, so a column added
			// in one place must be added to the other.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
			strSql.Append(" id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,door_no,door_name,lock_delay,back_lock,sensor_delay,opendoor_type,inout_state,lock_active_id,long_open_id,wiegand_fmt_id,card_intervaltime,reader_type,is_att,force_pwd,supper_pwd,door_sensor_status,map_id,duration_apb,reader_io_state,open_door_delay,door_normal_open,enable_normal_open,disenable_normal_open,wiegandInType,wiegandOutType,wiegand_fmt_out_id,SRBOn,ManualCtlMode,ErrTimes,SensorAlarmTime ");
			strSql.Append(" from acc_door ");
			// The id is an int, so only its digits and an optional minus sign are put into the
			// text.
			strSql.Append(" where id="+id+"" );
			DataSet ds = DbHelperOleDb.Query(strSql.ToString());
			// A missing DataSet, an empty table list or zero rows all lead to the null return
			// below.
			if(ds!=null)
			{
			    if (ds.Tables.Count > 0)
			    {
                    if (ds.Tables[0].Rows.Count > 0)
			        {
				        // Only the first row is converted; with id as the key, at most one row
				        // should match.
				        return DataConvert(ds.Tables[0].Rows[0]);
                    }
				}
			}
			// Callers must handle null for an unknown id.
			return null;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			// The column list matches GetModel's, so each row of the result can be passed to
			// DataConvert.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_id,door_no,door_name,lock_delay,back_lock,sensor_delay,opendoor_type,inout_state,lock_active_id,long_open_id,wiegand_fmt_id,card_intervaltime,reader_type,is_att,force_pwd,supper_pwd,door_sensor_status,map_id,duration_apb,reader_io_state,open_door_delay,door_normal_open,enable_normal_open,disenable_normal_open,wiegandInType ,wiegandOutType,wiegand_fmt_out_id,SRBOn,ManualCtlMode,ErrTimes,SensorAlarmTime ");
			strSql.Append(" FROM acc_door ");
			// strWhere must not be null, or Trim throws; an empty or whitespace-only string
			// returns every row.
			if(strWhere.Trim()!="")
			{
				// The text is appended as is after " where ", with no parameters, so it must be a
				// complete SQL condition such as "device_id=5".
				strSql.Append(" where "+strWhere);
			}
			return DbHelperOleDb.Query(strSql.ToString());
		}
        /// <summary>
        /// Despite the parameter name, strWhere is run as the entire query, not as a condition; the
        /// result is the row count of the first table returned.
        /// </summary>
        public int GetListCount(string strWhere)
        {
            // Goes through DbHelperOleDbEx rather than DbHelperOleDb, so it uses that helper's own
            // connection.
            DataSet ds = DbHelperOleDbEx.Query(strWhere.ToString());
            DataTable dt = new DataTable();
            // Assumes Query returns a DataSet with at least one table; a null result or no tables
            // throws here.
            dt = ds.Tables[0];
            return dt.Rows.Count;

        }
        /// <summary>
        /// With isConect true the string is run as a full query; with false the Ex connection is
        /// closed and an empty DataSet with no tables is returned.
        /// </summary>
        public DataSet GetListCount(string strWhere, bool isConect)
        {
            if (isConect)
                return DbHelperOleDbEx.Query(strWhere);
            else
            {
                // Callers must check Tables.Count before reading Tables[0] when they pass false.
                DbHelperOleDbEx.Close();
                DataSet ds = new DataSet();
                return ds;
            }
        }
        /// <summary>
        /// Opens or closes the connection held by DbHelperOleDbEx; the other methods here that use
        /// DbHelperOleDb are not affected.
        /// </summary>
        public void IsConnectDb(bool isConnect)
        {
            if (isConnect)
            {
                DbHelperOleDbEx.Open();
            }
            else
            {
                DbHelperOleDbEx.Close();
            }
        }
        /// <summary>
        /// Empties acc_door entirely with no WHERE clause.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike Delete and DeleteList, no reader, first-open or level-set door group rows are
            // removed, so those tables keep their rows for the deleted doors.
            strSql.Append("delete from acc_door ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
