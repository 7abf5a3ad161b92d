/*
 * Reads and writes rows of the SQL Server Machines table for the Machines model through the static
 * DbHelperSQL helper. Add and Update load each model property into a SqlParameter array by index,
 * and those parameter names must match the placeholders in the SQL text. DataConvert turns a
 * DataRow from GetModel or GetList back into a model, so the column lists of the insert, update
 * and select statements and the reads in DataConvert have to stay in step. The Exists variants
 * count rows that match one key, optionally narrowed by a raw SQL filter. Delete and DeleteList
 * remove machine rows and then clear related rows in other tables through other DAL classes.
 * Instances keep no state between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.OleDbDAL;
namespace OBMEVAN.Data.SqlDbDAL
{
	/// <summary>
	/// 数据访问类:Machines
	/// </summary>
	public class MachinesDal:IMachines
	{
		/// <summary>
		/// Has no fields to set up; each method builds its own SQL and hands it to DbHelperSQL.
		/// </summary>
		public MachinesDal()
		{}
		#region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Passes the key column name and table name to the shared helper, which runs the query
            // and returns its result.
            return OBMEVAN.Data.DBUtility.DbHelperSQL.GetMaxID("ID", "Machines");
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
            // Counts rows with this ID through a typed parameter. DbHelperSQL.Exists turns that
            // count into the boolean.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where ID=@p_ID");
			SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
			parameters[0].Value = ID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
		}

        /// <summary>
        /// 考勤机个数
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public int MachineCount(string strWhere)
        {
            // Returns how many machines match an optional condition. The condition is SQL text
            // inserted as is after "where".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            // Trim is called before the empty test, so a null strWhere throws
            // NullReferenceException. An empty or whitespace-only strWhere counts the whole table.
            if (!string.IsNullOrEmpty(strWhere.Trim()))
            {
                strSql.Append(" where " + strWhere);
            }

            // If the scalar comes back null, the method returns 0 instead of parsing.
            object obj = DbHelperSQL.GetSingle(strSql.ToString());
            if (obj == null)
            {
                return 0;
            }
            // The scalar arrives as an object and is parsed from its text. For example, a boxed 3
            // becomes "3" and then 3.
            return int.Parse(obj.ToString());
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string name, string filter = "")
        {
            // Matches on MachineAlias, not on ID, by forwarding both arguments unchanged to
            // ExistsDevice.
            return ExistsDevice(name,filter);
        }

        public bool ExistsDevice(string device, string filter = "")
        {
            // Tests whether any row has this alias, optionally also meeting the raw SQL condition
            // in filter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineAlias=@p_MachineAlias");
            // When filter is non-empty, it is inserted verbatim after " and ", so it must be a
            // complete boolean SQL expression over Machines columns. An empty or null filter skips
            // this clause.
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            // The alias goes in as a sized NVarChar(20) parameter, so SqlClient sends at most 20
            // characters of it. Two aliases that differ only after the twentieth character
            // therefore count as the same.
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20)			};
            parameters[0].Value = device;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        public bool ExistsIP(string ip, string filter = "")
        {
            // Checks whether an address is already taken, the same way ExistsDevice checks an
            // alias, but matching the IP column.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where IP=@p_IP");
            if (!string.IsNullOrEmpty(filter))
            {
                // Same rule as in ExistsDevice: filter is raw SQL joined with "and" to the IP
                // match.
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_IP", SqlDbType.NVarChar,20)			};
            parameters[0].Value = ip;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        public bool ExistsRS485(int rs485, string filter = "")
        {
            // Only rows whose ConnectType is 0 can match, so a machine number used under another
            // connect type never counts as a clash here.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineNumber=@p_MachineNumber and ConnectType=0");
            if (!string.IsNullOrEmpty(filter))
            {
                // The extra raw SQL condition is appended after the fixed ConnectType test, so
                // both must hold.
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineNumber", SqlDbType.Int,4)			};
            parameters[0].Value = rs485;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        public bool ExistsRS485(int rs485,int SerialPort, string filter = "")
        {
            // Narrower than the one-argument overload: the same machine number on a different
            // SerialPort does not count as existing. For example, number 1 on port 2 does not
            // clash with number 1 on port 3.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where MachineNumber=@p_MachineNumber and SerialPort=@p_SerialPort and ConnectType=0");
            if (!string.IsNullOrEmpty(filter))
            {
                strSql.Append(string.Format(" and {0} ", filter));
            }
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineNumber", SqlDbType.Int,4),
                    new SqlParameter("@p_SerialPort",SqlDbType.Int,4)};
            // Array positions follow the declaration order above: the machine number first, the
            // serial port second.
            parameters[0].Value = rs485;
            parameters[1].Value = SerialPort;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        public bool ExistsArea(string areaID)
        {
            // Tells whether any machine is assigned to the given area, which arrives as text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Machines");
            strSql.Append(" where area_id=@p_areaID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_areaID", SqlDbType.NVarChar,20)			};
            // The text is parsed before any query runs, so a non-numeric or empty areaID throws
            // FormatException and never reaches the database.
            parameters[0].Value = int.Parse(areaID);

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(OBMEVAN.Data.Model.Machines model)
		{
			// Inserts every model field except ID as one new row. The column list, the placeholder
			// list and the parameter array are three parallel sequences that must match item for
			// item.
			StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into Machines(");
            // ID is left out, so the row's ID is whatever the database assigns, not model.ID. Some
            // properties land in differently named columns: VOLUME goes to StdVolume,
            // UDataTableDescription to UTableDesc, FpVersion to Fpversion and simpleEventType to
            // SimpleEventType.
            strSql.Append("[MachineAlias],[IP],[SerialPort],[Port],[Baudrate],[IsHost],[Enabled],[CommPassword],[UILanguage],[DateFormat],[InOutRecordWarn],[Idle],[Voice],[managercount],[usercount],[fingercount],[SecretCount],[FirmwareVersion],[ProductType],[LockControl],[Purpose],[ProduceKind],[sn],[PhotoStamp],IsIfChangeConfigServer2,[pushver],change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],device_type,last_activity,trans_times,[TransInterval],log_stamp,oplog_stamp,photo_stamp,[UpdateDB],device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,[volume],is_tft,[platform],[brightness],oem_vendor,[city],[AccFun],[TZAdj],comm_type,agent_ipaddress,subnet_mask,[gateway],area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,[realtime],[delay],[encrypt],dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,ConnectType,MachineNumber,[alias],[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt,[FP1_1Threshold],[FP1_NThreshold],[Face1_1Threshold],[Face1_NThreshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues)");
			strSql.Append(" values (");
            // SqlClient binds placeholders by name, so a placeholder here only needs a parameter
            // with the same name somewhere in the array, not at the same position.
            strSql.Append("@p_MachineAlias,@p_IP,@p_SerialPort,@p_Port,@p_Baudrate,@p_IsHost,@p_Enabled,@p_CommPassword,@p_UILanguage,@p_DateFormat,@p_InOutRecordWarn,@p_Idle,@p_Voice,@p_managercount,@p_usercount,@p_fingercount,@p_SecretCount,@p_FirmwareVersion,@p_ProductType,@p_LockControl,@p_Purpose,@p_ProduceKind,@p_sn,@p_PhotoStamp,@p_IsIfChangeConfigServer2,@p_pushver,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_device_type,@p_last_activity,@p_trans_times,@p_TransInterval,@p_log_stamp,@p_oplog_stamp,@p_photo_stamp,@p_UpdateDB,@p_device_name,@p_transaction_count,@p_main_time,@p_max_user_count,@p_max_finger_count,@p_max_attlog_count,@p_alg_ver,@p_flash_size,@p_free_flash_size,@p_language,@p_lng_encode,@p_volume,@p_is_tft,@p_platform,@p_brightness,@p_oem_vendor,@p_city,@p_AccFun,@p_TZAdj,@p_comm_type,@p_agent_ipaddress,@p_subnet_mask,@p_gateway,@p_area_id,@p_acpanel_type,@p_sync_time,@p_four_to_two,@p_video_login,@p_fp_mthreshold,@p_Fpversion,@p_max_comm_size,@p_max_comm_count,@p_realtime,@p_delay,@p_encrypt,@p_dstime_id,@p_door_count,@p_reader_count,@p_aux_in_count,@p_aux_out_count,@p_IsOnlyRFMachine,@p_ConnectType,@p_MachineNumber,@p_alias,@p_ipaddress,@p_com_port,@p_com_address,@p_SimpleEventType,@p_FvFunOn,@p_fvcount,@p_deviceOption,@p_DevSDKType,@p_UTableDesc,@p_IsTFTMachine,@p_PinWidth,@p_UserExtFmt,@p_FP1_1Threshold,@p_FP1_NThreshold,@p_Face1_1Threshold,@p_Face1_NThreshold,@p_Only1_1Mode,@p_OnlyCheckCard,@p_MifireMustRegistered,@p_RFCardOn,@p_Mifire,@p_MifireId,@p_NetOn,@p_RS232On,@p_RS485On,@p_FreeType,@p_FreeTime,@p_NoDisplayFun,@p_VoiceTipsOn,@p_TOMenu,@p_StdVolume,@p_VRYVH,@p_KeyPadBeep,@p_BatchUpdate,@p_CardFun,@p_FaceFunOn,@p_FaceCount,@p_FingerFunOn,@p_CompatOldFirmware,@p_ParamValues)");
            // Holds 125 parameters at indexes 0 to 124. The assignments below reach them by index,
            // so inserting a new entry mid-array shifts every later index and silently misassigns
            // values unless every assignment after it is renumbered.
            SqlParameter[] parameters = {
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20),
					new SqlParameter("@p_IP", SqlDbType.NVarChar,20),
					new SqlParameter("@p_SerialPort", SqlDbType.Int,4),
					new SqlParameter("@p_Port", SqlDbType.Int,4),
					new SqlParameter("@p_Baudrate", SqlDbType.Int,4),
					new SqlParameter("@p_IsHost", SqlDbType.Int,1),
					new SqlParameter("@p_Enabled", SqlDbType.Int,1),
					new SqlParameter("@p_CommPassword", SqlDbType.NVarChar,12),
					new SqlParameter("@p_UILanguage", SqlDbType.SmallInt),
					new SqlParameter("@p_DateFormat", SqlDbType.SmallInt),
					new SqlParameter("@p_InOutRecordWarn", SqlDbType.SmallInt),
					new SqlParameter("@p_Idle", SqlDbType.SmallInt),
					new SqlParameter("@p_Voice", SqlDbType.SmallInt),
					new SqlParameter("@p_managercount", SqlDbType.SmallInt),
					new SqlParameter("@p_usercount", SqlDbType.SmallInt),
					new SqlParameter("@p_fingercount", SqlDbType.SmallInt),
					new SqlParameter("@p_SecretCount", SqlDbType.SmallInt),
					new SqlParameter("@p_FirmwareVersion", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ProductType", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LockControl", SqlDbType.SmallInt),
					new SqlParameter("@p_Purpose", SqlDbType.SmallInt),
					new SqlParameter("@p_ProduceKind", SqlDbType.Int,4),
					new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PhotoStamp", SqlDbType.NVarChar,20),
					new SqlParameter("@p_IsIfChangeConfigServer2", SqlDbType.Int,4),
					new SqlParameter("@p_pushver", SqlDbType.Int,4),
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_type", SqlDbType.Int,4),
					new SqlParameter("@p_last_activity", SqlDbType.DateTime),
					new SqlParameter("@p_trans_times", SqlDbType.NVarChar,50),
					new SqlParameter("@p_TransInterval", SqlDbType.Int,4),
					new SqlParameter("@p_log_stamp", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oplog_stamp", SqlDbType.Binary),
					new SqlParameter("@p_photo_stamp", SqlDbType.Binary),
					new SqlParameter("@p_UpdateDB", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_transaction_count", SqlDbType.Int,4),
					new SqlParameter("@p_main_time", SqlDbType.NVarChar,50),
					new SqlParameter("@p_max_user_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_finger_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_attlog_count", SqlDbType.Int,4),
					new SqlParameter("@p_alg_ver", SqlDbType.NVarChar,50),
					new SqlParameter("@p_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_free_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_language", SqlDbType.NVarChar,50),
					new SqlParameter("@p_lng_encode", SqlDbType.NVarChar,50),
					new SqlParameter("@p_volume", SqlDbType.NVarChar,50),
					new SqlParameter("@p_is_tft", SqlDbType.NVarChar,50),
					new SqlParameter("@p_platform", SqlDbType.NVarChar,50),
					new SqlParameter("@p_brightness", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oem_vendor", SqlDbType.NVarChar,50),
					new SqlParameter("@p_city", SqlDbType.NVarChar,50),
					new SqlParameter("@p_AccFun", SqlDbType.Int,4),
					new SqlParameter("@p_TZAdj", SqlDbType.Int,4),
					new SqlParameter("@p_comm_type", SqlDbType.Int,4),
					new SqlParameter("@p_agent_ipaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_subnet_mask", SqlDbType.NVarChar,50),
					new SqlParameter("@p_gateway", SqlDbType.NVarChar,50),
					new SqlParameter("@p_area_id", SqlDbType.Int,4),
					new SqlParameter("@p_acpanel_type", SqlDbType.Int,4),
					new SqlParameter("@p_sync_time", SqlDbType.Int,1),
					new SqlParameter("@p_four_to_two", SqlDbType.Int,1),
					new SqlParameter("@p_video_login", SqlDbType.NVarChar,50),
					new SqlParameter("@p_fp_mthreshold", SqlDbType.Int,4),
					new SqlParameter("@p_Fpversion", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_size", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_count", SqlDbType.Int,4),
					new SqlParameter("@p_realtime", SqlDbType.Int,1),
					new SqlParameter("@p_delay", SqlDbType.Int,4),
					new SqlParameter("@p_encrypt", SqlDbType.Int,1),
					new SqlParameter("@p_dstime_id", SqlDbType.Int,4),
					new SqlParameter("@p_door_count", SqlDbType.Int,4),
					new SqlParameter("@p_reader_count", SqlDbType.Int,4),
					new SqlParameter("@p_aux_in_count", SqlDbType.Int,4),
                    new SqlParameter("@p_aux_out_count", SqlDbType.Int,4),
                    new SqlParameter("@p_IsOnlyRFMachine",SqlDbType.Int,4),
                    new SqlParameter("@p_ConnectType",SqlDbType.Int,4),
                    new SqlParameter("@p_MachineNumber",SqlDbType.Int,4),
                    new SqlParameter("@p_alias",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_ipaddress",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_com_port",SqlDbType.Int),
                    new SqlParameter("@p_com_address",SqlDbType.Int),
                    new SqlParameter("@p_SimpleEventType",SqlDbType.Int),
                    new SqlParameter("@p_FvFunOn",SqlDbType.Int),
                    new SqlParameter("@p_fvcount",SqlDbType.SmallInt),
                    new SqlParameter("@p_deviceOption",SqlDbType.Binary),
                    new SqlParameter("@p_DevSDKType",SqlDbType.Int),
                    new SqlParameter("@p_UTableDesc",SqlDbType.Binary),
                    new SqlParameter("@p_IsTFTMachine", SqlDbType.Bit,1),
                    new SqlParameter("@p_PinWidth",SqlDbType.Int,4),
                    new SqlParameter("@p_UserExtFmt",SqlDbType.Int,4),
                    new SqlParameter("@p_FP1_1Threshold",SqlDbType.Int,4),
                    new SqlParameter("@p_FP1_NThreshold",SqlDbType.Int,4),
                    new SqlParameter("@p_Face1_1Threshold",SqlDbType.Int,4),
                    new SqlParameter("@p_Face1_NThreshold",SqlDbType.Int,4),
                    new SqlParameter("@p_Only1_1Mode",SqlDbType.Int,4),
                    new SqlParameter("@p_OnlyCheckCard",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireMustRegistered",SqlDbType.Int,4),
                    new SqlParameter("@p_RFCardOn",SqlDbType.Int,4),
                    new SqlParameter("@p_Mifire",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireId",SqlDbType.Int,4),
                    new SqlParameter("@p_NetOn",SqlDbType.Int,4),
                    new SqlParameter("@p_RS232On",SqlDbType.Int,4),
                    new SqlParameter("@p_RS485On",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeType",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeTime",SqlDbType.Int,4),
                    new SqlParameter("@p_NoDisplayFun",SqlDbType.Int,4),
                    new SqlParameter("@p_VoiceTipsOn",SqlDbType.Int,4),
                    new SqlParameter("@p_TOMenu",SqlDbType.Int,4),
                    new SqlParameter("@p_StdVolume",SqlDbType.Int,4),
                    new SqlParameter("@p_VRYVH",SqlDbType.Int,4),
                    new SqlParameter("@p_KeyPadBeep",SqlDbType.Int,4),
                    new SqlParameter("@p_BatchUpdate", SqlDbType.Int,4),
                    new SqlParameter("@p_CardFun",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceFunOn",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceCount",SqlDbType.Int,4),
                    new SqlParameter("@p_FingerFunOn",SqlDbType.NVarChar,5),
                    new SqlParameter("@p_CompatOldFirmware",SqlDbType.NVarChar,5),
                    new SqlParameter("@p_ParamValues",SqlDbType.Binary)};
            // Values go in by position in the parameter array. Index 0 is @p_MachineAlias, index
            // 93 is @p_UTableDesc, and the last, index 124, is @p_ParamValues.
            parameters[0].Value = model.MachineAlias;
            parameters[1].Value = model.IP;
            parameters[2].Value = model.SerialPort;
            parameters[3].Value = model.Port;
            parameters[4].Value = model.Baudrate;
            // Booleans such as IsHost and Enabled are passed as bool values into parameters typed
            // Int. DataConvert later accepts either "1" or "true" when reading them back.
            parameters[5].Value = model.IsHost;
            parameters[6].Value = model.Enabled;
            parameters[7].Value = model.CommPassword;
            parameters[8].Value = model.UILanguage;
            parameters[9].Value = model.DateFormat;
            parameters[10].Value = model.InOutRecordWarn;
            parameters[11].Value = model.Idle;
            parameters[12].Value = model.Voice;
            parameters[13].Value = model.managercount;
            parameters[14].Value = model.usercount;
            parameters[15].Value = model.fingercount;
            parameters[16].Value = model.SecretCount;
            parameters[17].Value = model.FirmwareVersion;
            parameters[18].Value = model.ProductType;
            parameters[19].Value = model.LockControl;
            parameters[20].Value = model.Purpose;
            parameters[21].Value = model.ProduceKind;
            parameters[22].Value = model.sn;
            parameters[23].Value = model.PhotoStamp;
            parameters[24].Value = model.IsIfChangeConfigServer2;
            parameters[25].Value = model.pushver;
            parameters[26].Value = model.change_operator;
            parameters[27].Value = model.change_time;
            parameters[28].Value = model.create_operator;
            parameters[29].Value = model.create_time;
            parameters[30].Value = model.delete_operator;
            parameters[31].Value = model.delete_time;
            parameters[32].Value = model.status;
            parameters[33].Value = model.device_type;
            parameters[34].Value = model.last_activity;
            parameters[35].Value = model.trans_times;
            parameters[36].Value = model.TransInterval;
            parameters[37].Value = model.log_stamp;
            parameters[38].Value = model.oplog_stamp;
            parameters[39].Value = model.photo_stamp;
            parameters[40].Value = model.UpdateDB;
            parameters[41].Value = model.device_name;
            parameters[42].Value = model.transaction_count;
            parameters[43].Value = model.main_time;
            parameters[44].Value = model.max_user_count;
            parameters[45].Value = model.max_finger_count;
            parameters[46].Value = model.max_attlog_count;
            parameters[47].Value = model.alg_ver;
            parameters[48].Value = model.flash_size;
            parameters[49].Value = model.free_flash_size;
            parameters[50].Value = model.language;
            parameters[51].Value = model.lng_encode;
            parameters[52].Value = model.volume;
            parameters[53].Value = model.is_tft;
            parameters[54].Value = model.platform;
            parameters[55].Value = model.brightness;
            parameters[56].Value = model.oem_vendor;
            parameters[57].Value = model.city;
            parameters[58].Value = model.AccFun;
            parameters[59].Value = model.TZAdj;
            parameters[60].Value = model.comm_type;
            parameters[61].Value = model.agent_ipaddress;
            parameters[62].Value = model.subnet_mask;
            parameters[63].Value = model.gateway;
            parameters[64].Value = model.area_id;
            parameters[65].Value = model.acpanel_type;
            parameters[66].Value = model.sync_time;
            parameters[67].Value = model.four_to_two;
            parameters[68].Value = model.video_login;
            parameters[69].Value = model.fp_mthreshold;
            parameters[70].Value = model.FpVersion;
            parameters[71].Value = model.max_comm_size;
            parameters[72].Value = model.max_comm_count;
            parameters[73].Value = model.realtime;
            parameters[74].Value = model.delay;
            parameters[75].Value = model.encrypt;
            parameters[76].Value = model.dstime_id;
            parameters[77].Value = model.door_count;
            parameters[78].Value = model.reader_count;
            parameters[79].Value = model.aux_in_count;
            parameters[80].Value = model.aux_out_count;
            parameters[81].Value = model.IsOnlyRFMachine;
            parameters[82].Value = model.ConnectType;
            parameters[83].Value = model.MachineNumber;
            parameters[84].Value = model.alias;
            parameters[85].Value = model.ipaddress;
            parameters[86].Value = model.com_port;
            parameters[87].Value = model.com_address;
            parameters[88].Value = model.simpleEventType;
            parameters[89].Value = model.FvFunOn;
            parameters[90].Value = model.fvcount;
            // Byte-array properties are handed over as they are. A null array becomes a null
            // parameter value, and what the database stores for that is decided by SqlClient and
            // the column definition.
            parameters[91].Value = model.deviceOption;
            parameters[92].Value = model.DevSDKType;
            // A null or empty description is stored as DBNull. DataConvert skips DBNull, so an
            // empty string saved here reads back as null, not as "".
            if (string.IsNullOrEmpty(model.UDataTableDescription))
            {
                parameters[93].Value = DBNull.Value;
            }
            else
            {
                // Encodes with the process default encoding. DataConvert decodes with the same
                // Encoding.Default, so the text only round-trips when writer and reader share that
                // default.
                parameters[93].Value = System.Text.Encoding.Default.GetBytes(model.UDataTableDescription);
            }
            parameters[94].Value = model.IsTFTMachine;
            parameters[95].Value = model.PinWidth;
            parameters[96].Value = model.UserExtFmt;
            parameters[97].Value = model.FP1_1Threshold;
            parameters[98].Value = model.FP1_NThreshold;
            parameters[99].Value = model.Face1_1Threshold;
            parameters[100].Value = model.Face1_NThreshold;
            parameters[101].Value = model.Only1_1Mode;
            parameters[102].Value = model.OnlyCheckCard;
            parameters[103].Value = model.MifireMustRegistered;
            parameters[104].Value = model.RFCardOn;
            parameters[105].Value = model.Mifire;
            parameters[106].Value = model.MifireId;
            parameters[107].Value = model.NetOn;
            parameters[108].Value = model.RS232On;
            parameters[109].Value = model.RS485On;
            parameters[110].Value = model.FreeType;
            parameters[111].Value = model.FreeTime;
            parameters[112].Value = model.NoDisplayFun;
            parameters[113].Value = model.VoiceTipsOn;
            parameters[114].Value = model.TOMenu;
            // The integer VOLUME fills the StdVolume parameter. The string volume went to index 52
            // for the volume column.
            parameters[115].Value = model.VOLUME;
            parameters[116].Value = model.VRYVH;
            parameters[117].Value = model.KeyPadBeep;
            // Turned into an explicit 1 or 0 for the integer column. DataConvert treats any stored
            // value above 0 as true.
            parameters[118].Value = model.BatchUpdate?1:0;
            parameters[119].Value = model.CardFun;
            parameters[120].Value = model.FaceFunOn;
            parameters[121].Value = model.FaceCount;
            parameters[122].Value = model.FingerFunOn;
            parameters[123].Value = model.CompatOldFirmware;
            parameters[124].Value = model.ParamValues;

            // Returns the raw result of ExecuteSql, which Update and Delete treat as an
            // affected-row count. It is not the new row's ID.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(OBMEVAN.Data.Model.Machines model)
		{
			// Overwrites every stored column of the row whose ID equals model.ID with the model's
			// current values. Properties left at their defaults therefore overwrite the stored
			// data too, so a model from GetModel should be changed and passed back whole.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update Machines set ");
            strSql.Append("MachineAlias=@p_MachineAlias,");
            strSql.Append("[IP]=@p_IP,");
            strSql.Append("SerialPort=@p_SerialPort,");
            strSql.Append("Port=@p_Port,");
            strSql.Append("Baudrate=@p_Baudrate,");
            strSql.Append("IsHost=@p_IsHost,");
            strSql.Append("Enabled=@p_Enabled,");
            strSql.Append("CommPassword=@p_CommPassword,");
            strSql.Append("UILanguage=@p_UILanguage,");
            strSql.Append("DateFormat=@p_DateFormat,");
            strSql.Append("InOutRecordWarn=@p_InOutRecordWarn,");
            strSql.Append("Idle=@p_Idle,");
            strSql.Append("Voice=@p_Voice,");
            strSql.Append("managercount=@p_managercount,");
            strSql.Append("usercount=@p_usercount,");
            strSql.Append("fingercount=@p_fingercount,");
            strSql.Append("SecretCount=@p_SecretCount,");
            strSql.Append("FirmwareVersion=@p_FirmwareVersion,");
            strSql.Append("ProductType=@p_ProductType,");
            strSql.Append("LockControl=@p_LockControl,");
            strSql.Append("Purpose=@p_Purpose,");
            strSql.Append("ProduceKind=@p_ProduceKind,");
            strSql.Append("[sn]=@p_sn,");
            strSql.Append("PhotoStamp=@p_PhotoStamp,");
            strSql.Append("IsIfChangeConfigServer2=@p_IsIfChangeConfigServer2,");
            strSql.Append("pushver=@p_pushver,");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("device_type=@p_device_type,");
            strSql.Append("last_activity=@p_last_activity,");
            strSql.Append("trans_times=@p_trans_times,");
            strSql.Append("TransInterval=@p_TransInterval,");
            strSql.Append("log_stamp=@p_log_stamp,");
            strSql.Append("oplog_stamp=@p_oplog_stamp,");
            strSql.Append("photo_stamp=@p_photo_stamp,");
            strSql.Append("UpdateDB=@p_UpdateDB,");
            strSql.Append("device_name=@p_device_name,");
            strSql.Append("transaction_count=@p_transaction_count,");
            strSql.Append("main_time=@p_main_time,");
            strSql.Append("max_user_count=@p_max_user_count,");
            strSql.Append("max_finger_count=@p_max_finger_count,");
            strSql.Append("max_attlog_count=@p_max_attlog_count,");
            strSql.Append("alg_ver=@p_alg_ver,");
            strSql.Append("flash_size=@p_flash_size,");
            strSql.Append("free_flash_size=@p_free_flash_size,");
            strSql.Append("[language]=@p_language,");
            strSql.Append("lng_encode=@p_lng_encode,");
            strSql.Append("volume=@p_volume,");
            strSql.Append("is_tft=@p_is_tft,");
            strSql.Append("platform=@p_platform,");
            strSql.Append("brightness=@p_brightness,");
            strSql.Append("oem_vendor=@p_oem_vendor,");
            strSql.Append("city=@p_city,");
            strSql.Append("AccFun=@p_AccFun,");
            strSql.Append("TZAdj=@p_TZAdj,");
            strSql.Append("comm_type=@p_comm_type,");
            strSql.Append("agent_ipaddress=@p_agent_ipaddress,");
            strSql.Append("subnet_mask=@p_subnet_mask,");
            strSql.Append("gateway=@p_gateway,");
            strSql.Append("area_id=@p_area_id,");
            strSql.Append("acpanel_type=@p_acpanel_type,");
            strSql.Append("sync_time=@p_sync_time,");
            strSql.Append("four_to_two=@p_four_to_two,");
            strSql.Append("video_login=@p_video_login,");
            strSql.Append("fp_mthreshold=@p_fp_mthreshold,");
            strSql.Append("Fpversion=@p_Fpversion,");
            strSql.Append("max_comm_size=@p_max_comm_size,");
            strSql.Append("max_comm_count=@p_max_comm_count,");
            strSql.Append("realtime=@p_realtime,");
            strSql.Append("delay=@p_delay,");
            strSql.Append("encrypt=@p_encrypt,");
            strSql.Append("dstime_id=@p_dstime_id,");
            strSql.Append("door_count=@p_door_count,");
            strSql.Append("reader_count=@p_reader_count,");
            strSql.Append("aux_in_count=@p_aux_in_count,");
            strSql.Append("aux_out_count=@p_aux_out_count,");
            strSql.Append("IsOnlyRFMachine=@p_IsOnlyRFMachine,");
            strSql.Append("ConnectType=@p_ConnectType,");
            strSql.Append("MachineNumber=@p_MachineNumber,");
            strSql.Append("[alias]=@p_alias,");
            strSql.Append("ipaddress=@p_ipaddress,");
            strSql.Append("com_port=@p_com_port,");
            strSql.Append("com_address=@p_com_address,");
            strSql.Append("SimpleEventType=@p_SimpleEventType,");
            strSql.Append("FvFunOn=@p_FvFunOn,");
            strSql.Append("fvcount=@p_fvcount,");
            // From here on each item starts with its own leading comma, and this item has none
            // after it. A column added below must start with ", " so the SET list stays well
            // formed.
            strSql.Append("deviceOption=@p_deviceOption ");
            strSql.Append(",UTableDesc=@p_UTableDesc ");
            strSql.Append(",IsTFTMachine=@p_IsTFTMachine ");
            strSql.Append(",PinWidth=@p_PinWidth ");
            strSql.Append(",UserExtFmt=@p_UserExtFmt ");
            strSql.Append(",FP1_1Threshold=@p_FP1_1Threshold ");
            strSql.Append(",FP1_NThreshold=@p_FP1_NThreshold ");
            strSql.Append(",Face1_1Threshold=@p_Face1_1Threshold ");
            strSql.Append(",Face1_NThreshold=@p_Face1_NThreshold ");
            strSql.Append(",Only1_1Mode=@p_Only1_1Mode ");
            strSql.Append(",OnlyCheckCard=@p_OnlyCheckCard ");
            strSql.Append(",MifireMustRegistered=@p_MifireMustRegistered ");
            strSql.Append(",RFCardOn=@p_RFCardOn ");
            strSql.Append(",Mifire=@p_Mifire ");
            strSql.Append(",MifireId=@p_MifireId ");
            strSql.Append(",NetOn=@p_NetOn ");
            strSql.Append(",RS232On=@p_RS232On ");
            strSql.Append(",RS485On=@p_RS485On ");
            strSql.Append(",FreeType=@p_FreeType ");
            strSql.Append(",FreeTime=@p_FreeTime ");
            strSql.Append(",NoDisplayFun=@p_NoDisplayFun ");
            strSql.Append(",VoiceTipsOn=@p_VoiceTipsOn ");
            strSql.Append(",TOMenu=@p_TOMenu ");
            strSql.Append(",StdVolume=@p_StdVolume ");
            strSql.Append(",VRYVH=@p_VRYVH ");
            strSql.Append(",KeyPadBeep=@p_KeyPadBeep ");
            strSql.Append(",[BatchUpdate]=@p_BatchUpdate ");
            strSql.Append(",[CardFun]=@p_CardFun ");
            strSql.Append(",[FaceFunOn]=@p_FaceFunOn ");
            strSql.Append(",[FaceCount]=@p_FaceCount ");
            strSql.Append(",[FingerFunOn]=@p_FingerFunOn ");
            strSql.Append(",[CompatOldFirmware]=@p_CompatOldFirmware ");
            strSql.Append(",[ParamValues]=@p_ParamValues ");
            // The key is bound as the last parameter, @p_ID, which is assigned at index 125 below.
            strSql.Append(" where ID=@p_ID");
			// The same 125 entries as in Add, in the same order, plus @p_ID appended as a 126th
			// entry. Keeping both arrays identical lets index numbers in the two methods be
			// compared line by line.
			SqlParameter[] parameters = {
					new SqlParameter("@p_MachineAlias", SqlDbType.NVarChar,20),
					new SqlParameter("@p_IP", SqlDbType.NVarChar,20),
					new SqlParameter("@p_SerialPort", SqlDbType.Int,4),
					new SqlParameter("@p_Port", SqlDbType.Int,4),
					new SqlParameter("@p_Baudrate", SqlDbType.Int,4),
					new SqlParameter("@p_IsHost", SqlDbType.Int,1),
					new SqlParameter("@p_Enabled", SqlDbType.Int,1),
					new SqlParameter("@p_CommPassword", SqlDbType.NVarChar,12),
					new SqlParameter("@p_UILanguage", SqlDbType.SmallInt),
					new SqlParameter("@p_DateFormat", SqlDbType.SmallInt),
					new SqlParameter("@p_InOutRecordWarn", SqlDbType.SmallInt),
					new SqlParameter("@p_Idle", SqlDbType.SmallInt),
					new SqlParameter("@p_Voice", SqlDbType.SmallInt),
					new SqlParameter("@p_managercount", SqlDbType.SmallInt),
					new SqlParameter("@p_usercount", SqlDbType.SmallInt),
					new SqlParameter("@p_fingercount", SqlDbType.SmallInt),
					new SqlParameter("@p_SecretCount", SqlDbType.SmallInt),
					new SqlParameter("@p_FirmwareVersion", SqlDbType.NVarChar,50),
					new SqlParameter("@p_ProductType", SqlDbType.NVarChar,20),
					new SqlParameter("@p_LockControl", SqlDbType.SmallInt),
					new SqlParameter("@p_Purpose", SqlDbType.SmallInt),
					new SqlParameter("@p_ProduceKind", SqlDbType.Int,4),
					new SqlParameter("@p_sn", SqlDbType.NVarChar,20),
					new SqlParameter("@p_PhotoStamp", SqlDbType.NVarChar,20),
					new SqlParameter("@p_IsIfChangeConfigServer2", SqlDbType.Int,4),
					new SqlParameter("@p_pushver", SqlDbType.Int,4),
					new SqlParameter("@p_change_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_change_time", SqlDbType.DateTime),
					new SqlParameter("@p_create_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_create_time", SqlDbType.DateTime),
					new SqlParameter("@p_delete_operator", SqlDbType.NVarChar,50),
					new SqlParameter("@p_delete_time", SqlDbType.DateTime),
					new SqlParameter("@p_status", SqlDbType.Int,4),
					new SqlParameter("@p_device_type", SqlDbType.Int,4),
					new SqlParameter("@p_last_activity", SqlDbType.DateTime),
					new SqlParameter("@p_trans_times", SqlDbType.NVarChar,50),
					new SqlParameter("@p_TransInterval", SqlDbType.Int,4),
					new SqlParameter("@p_log_stamp", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oplog_stamp", SqlDbType.Binary),
					new SqlParameter("@p_photo_stamp", SqlDbType.Binary),
					new SqlParameter("@p_UpdateDB", SqlDbType.NVarChar,50),
					new SqlParameter("@p_device_name", SqlDbType.NVarChar,50),
					new SqlParameter("@p_transaction_count", SqlDbType.Int,4),
					new SqlParameter("@p_main_time", SqlDbType.NVarChar,50),
					new SqlParameter("@p_max_user_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_finger_count", SqlDbType.Int,4),
					new SqlParameter("@p_max_attlog_count", SqlDbType.Int,4),
					new SqlParameter("@p_alg_ver", SqlDbType.NVarChar,50),
					new SqlParameter("@p_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_free_flash_size", SqlDbType.NVarChar,50),
					new SqlParameter("@p_language", SqlDbType.NVarChar,50),
					new SqlParameter("@p_lng_encode", SqlDbType.NVarChar,50),
					new SqlParameter("@p_volume", SqlDbType.NVarChar,50),
					new SqlParameter("@p_is_tft", SqlDbType.NVarChar,50),
					new SqlParameter("@p_platform", SqlDbType.NVarChar,50),
					new SqlParameter("@p_brightness", SqlDbType.NVarChar,50),
					new SqlParameter("@p_oem_vendor", SqlDbType.NVarChar,50),
					new SqlParameter("@p_city", SqlDbType.NVarChar,50),
					new SqlParameter("@p_AccFun", SqlDbType.Int,4),
					new SqlParameter("@p_TZAdj", SqlDbType.Int,4),
					new SqlParameter("@p_comm_type", SqlDbType.Int,4),
					new SqlParameter("@p_agent_ipaddress", SqlDbType.NVarChar,50),
					new SqlParameter("@p_subnet_mask", SqlDbType.NVarChar,50),
					new SqlParameter("@p_gateway", SqlDbType.NVarChar,50),
					new SqlParameter("@p_area_id", SqlDbType.Int,4),
					new SqlParameter("@p_acpanel_type", SqlDbType.Int,4),
					new SqlParameter("@p_sync_time", SqlDbType.Int,1),
					new SqlParameter("@p_four_to_two", SqlDbType.Int,1),
					new SqlParameter("@p_video_login", SqlDbType.NVarChar,50),
					new SqlParameter("@p_fp_mthreshold", SqlDbType.Int,4),
					new SqlParameter("@p_Fpversion", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_size", SqlDbType.Int,4),
					new SqlParameter("@p_max_comm_count", SqlDbType.Int,4),
					new SqlParameter("@p_realtime", SqlDbType.Int,1),
					new SqlParameter("@p_delay", SqlDbType.Int,4),
					new SqlParameter("@p_encrypt", SqlDbType.Int,1),
					new SqlParameter("@p_dstime_id", SqlDbType.Int,4),
					new SqlParameter("@p_door_count", SqlDbType.Int,4),
					new SqlParameter("@p_reader_count", SqlDbType.Int,4),
					new SqlParameter("@p_aux_in_count", SqlDbType.Int,4),
                    new SqlParameter("@p_aux_out_count", SqlDbType.Int,4),
                    new SqlParameter("@p_IsOnlyRFMachine",SqlDbType.Int,4),
                    new SqlParameter("@p_ConnectType",SqlDbType.Int,4),
                    new SqlParameter("@p_MachineNumber",SqlDbType.Int,4),
                    new SqlParameter("@p_alias",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_ipaddress",SqlDbType.NVarChar,50),
                    new SqlParameter("@p_com_port",SqlDbType.Int),
                    new SqlParameter("@p_com_address",SqlDbType.Int),
                    new SqlParameter("@p_SimpleEventType",SqlDbType.Int),
                    new SqlParameter("@p_FvFunOn",SqlDbType.Int),
                    new SqlParameter("@p_fvcount",SqlDbType.SmallInt),
                    new SqlParameter("@p_deviceOption",SqlDbType.Binary),
                    new SqlParameter("@p_DevSDKType",SqlDbType.Int),
                    new SqlParameter("@p_UTableDesc",SqlDbType.Binary),
                    new SqlParameter("@p_IsTFTMachine", SqlDbType.Bit,1),
                    new SqlParameter("@p_PinWidth",SqlDbType.Int,4),
                    new SqlParameter("@p_UserExtFmt",SqlDbType.Int,4),
                    new SqlParameter("@p_FP1_1Threshold",SqlDbType.Int,4),
                    new SqlParameter("@p_FP1_NThreshold",SqlDbType.Int,4),
                    new SqlParameter("@p_Face1_1Threshold",SqlDbType.Int,4),
                    new SqlParameter("@p_Face1_NThreshold",SqlDbType.Int,4),
                    new SqlParameter("@p_Only1_1Mode",SqlDbType.Int,4),
                    new SqlParameter("@p_OnlyCheckCard",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireMustRegistered",SqlDbType.Int,4),
                    new SqlParameter("@p_RFCardOn",SqlDbType.Int,4),
                    new SqlParameter("@p_Mifire",SqlDbType.Int,4),
                    new SqlParameter("@p_MifireId",SqlDbType.Int,4),
                    new SqlParameter("@p_NetOn",SqlDbType.Int,4),
                    new SqlParameter("@p_RS232On",SqlDbType.Int,4),
                    new SqlParameter("@p_RS485On",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeType",SqlDbType.Int,4),
                    new SqlParameter("@p_FreeTime",SqlDbType.Int,4),
                    new SqlParameter("@p_NoDisplayFun",SqlDbType.Int,4),
                    new SqlParameter("@p_VoiceTipsOn",SqlDbType.Int,4),
                    new SqlParameter("@p_TOMenu",SqlDbType.Int,4),
                    new SqlParameter("@p_StdVolume",SqlDbType.Int,4),
                    new SqlParameter("@p_VRYVH",SqlDbType.Int,4),
                    new SqlParameter("@p_KeyPadBeep",SqlDbType.Int,4),
                    new SqlParameter("@p_BatchUpdate", SqlDbType.Int,4),
                    new SqlParameter("@p_CardFun",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceFunOn",SqlDbType.Int,4),
                    new SqlParameter("@p_FaceCount",SqlDbType.Int,4),
                    new SqlParameter("@p_FingerFunOn",SqlDbType.VarChar,5),
                    new SqlParameter("@p_CompatOldFirmware",SqlDbType.NVarChar,5),
                    new SqlParameter("@p_ParamValues",SqlDbType.Binary),
                    new SqlParameter("@p_ID", SqlDbType.Int,4)};
			parameters[0].Value = model.MachineAlias;
			parameters[1].Value = model.IP;
			parameters[2].Value = model.SerialPort;
			parameters[3].Value = model.Port;
			parameters[4].Value = model.Baudrate;
			parameters[5].Value = model.IsHost;
			parameters[6].Value = model.Enabled;
			parameters[7].Value = model.CommPassword;
			parameters[8].Value = model.UILanguage;
			parameters[9].Value = model.DateFormat;
			parameters[10].Value = model.InOutRecordWarn;
			parameters[11].Value = model.Idle;
			parameters[12].Value = model.Voice;
			parameters[13].Value = model.managercount;
			parameters[14].Value = model.usercount;
			parameters[15].Value = model.fingercount;
			parameters[16].Value = model.SecretCount;
			parameters[17].Value = model.FirmwareVersion;
			parameters[18].Value = model.ProductType;
			parameters[19].Value = model.LockControl;
			parameters[20].Value = model.Purpose;
			parameters[21].Value = model.ProduceKind;
			parameters[22].Value = model.sn;
			parameters[23].Value = model.PhotoStamp;
			parameters[24].Value = model.IsIfChangeConfigServer2;
			parameters[25].Value = model.pushver;
			parameters[26].Value = model.change_operator;
			parameters[27].Value = model.change_time;
			parameters[28].Value = model.create_operator;
			parameters[29].Value = model.create_time;
			parameters[30].Value = model.delete_operator;
			parameters[31].Value = model.delete_time;
			parameters[32].Value = model.status;
			parameters[33].Value = model.device_type;
			parameters[34].Value = model.last_activity;
			parameters[35].Value = model.trans_times;
			parameters[36].Value = model.TransInterval;
			parameters[37].Value = model.log_stamp;
			parameters[38].Value = model.oplog_stamp;
			parameters[39].Value = model.photo_stamp;
			parameters[40].Value = model.UpdateDB;
			parameters[41].Value = model.device_name;
			parameters[42].Value = model.transaction_count;
			parameters[43].Value = model.main_time;
			parameters[44].Value = model.max_user_count;
			parameters[45].Value = model.max_finger_count;
			parameters[46].Value = model.max_attlog_count;
			parameters[47].Value = model.alg_ver;
			parameters[48].Value = model.flash_size;
			parameters[49].Value = model.free_flash_size;
			parameters[50].Value = model.language;
			parameters[51].Value = model.lng_encode;
			parameters[52].Value = model.volume;
			parameters[53].Value = model.is_tft;
			parameters[54].Value = model.platform;
			parameters[55].Value = model.brightness;
			parameters[56].Value = model.oem_vendor;
			parameters[57].Value = model.city;
			parameters[58].Value = model.AccFun;
			parameters[59].Value = model.TZAdj;
			parameters[60].Value = model.comm_type;
			parameters[61].Value = model.agent_ipaddress;
			parameters[62].Value = model.subnet_mask;
			parameters[63].Value = model.gateway;
			parameters[64].Value = model.area_id;
			parameters[65].Value = model.acpanel_type;
			parameters[66].Value = model.sync_time;
			parameters[67].Value = model.four_to_two;
			parameters[68].Value = model.video_login;
			parameters[69].Value = model.fp_mthreshold;
			parameters[70].Value = model.FpVersion;
			parameters[71].Value = model.max_comm_size;
			parameters[72].Value = model.max_comm_count;
			parameters[73].Value = model.realtime;
			parameters[74].Value = model.delay;
			parameters[75].Value = model.encrypt;
			parameters[76].Value = model.dstime_id;
			parameters[77].Value = model.door_count;
			parameters[78].Value = model.reader_count;
			parameters[79].Value = model.aux_in_count;
            parameters[80].Value = model.aux_out_count;
            parameters[81].Value = model.IsOnlyRFMachine;
            parameters[82].Value = model.ConnectType;
            parameters[83].Value = model.MachineNumber;
            parameters[84].Value = model.alias;
            parameters[85].Value = model.ipaddress;
            parameters[86].Value = model.com_port;
            parameters[87].Value = model.com_address;
            parameters[88].Value = model.simpleEventType;
            parameters[89].Value = model.FvFunOn;
            parameters[90].Value = model.fvcount;
            parameters[91].Value = model.deviceOption;
            parameters[92].Value = model.DevSDKType;
            // Same encoding rule as in Add: an empty description becomes DBNull, otherwise the
            // bytes come from Encoding.Default.
            if (string.IsNullOrEmpty(model.UDataTableDescription))
            {
                parameters[93].Value = DBNull.Value;
            }
            else 
            {
                parameters[93].Value = System.Text.Encoding.Default.GetBytes(model.UDataTableDescription);
            }
            parameters[94].Value = model.IsTFTMachine;
            parameters[95].Value = model.PinWidth;
            parameters[96].Value = model.UserExtFmt;
            parameters[97].Value = model.FP1_1Threshold;
            parameters[98].Value = model.FP1_NThreshold;
            parameters[99].Value = model.Face1_1Threshold;
            parameters[100].Value = model.Face1_NThreshold;
            parameters[101].Value = model.Only1_1Mode;
            parameters[102].Value = model.OnlyCheckCard;
            parameters[103].Value = model.MifireMustRegistered;
            parameters[104].Value = model.RFCardOn;
            parameters[105].Value = model.Mifire;
            parameters[106].Value = model.MifireId;
            parameters[107].Value = model.NetOn;
            parameters[108].Value = model.RS232On;
            parameters[109].Value = model.RS485On;
            parameters[110].Value = model.FreeType;
            parameters[111].Value = model.FreeTime;
            parameters[112].Value = model.NoDisplayFun;
            parameters[113].Value = model.VoiceTipsOn;
            parameters[114].Value = model.TOMenu;
            parameters[115].Value = model.VOLUME;
            parameters[116].Value = model.VRYVH;
            parameters[117].Value = model.KeyPadBeep;
            // Same 1 or 0 conversion as in Add, so the stored form of BatchUpdate does not depend
            // on which method wrote it.
            parameters[118].Value = model.BatchUpdate?1:0;
            parameters[119].Value = model.CardFun;
            parameters[120].Value = model.FaceFunOn;
            parameters[121].Value = model.FaceCount;
            parameters[122].Value = model.FingerFunOn;
            parameters[123].Value = model.CompatOldFirmware;
            parameters[124].Value = model.ParamValues;
            // The key sits at the end, matching the position of @p_ID in the array.
            parameters[125].Value = model.ID;

            // No row with that ID means 0 affected rows, and the method returns false without an
            // exception.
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
		public bool Delete(int ID)
		{
			
			// Deletes the machine by key and, only when a row was actually removed, clears rows in
			// other tables that refer to that machine.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines ");
			strSql.Append(" where ID=@p_ID");
            SqlParameter[] parameters = {
					new SqlParameter("@p_ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
            // The dependent cleanups below run only when this count is above 0. Deleting an ID
            // that is not present returns false and touches nothing else.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                // Each cleanup is a separate call made after the machine row is already gone. An
                // exception in one stops the cleanups after it, while the machine row stays
                // deleted.
                AccLinkAgeIoDal accLinkIODal = new AccLinkAgeIoDal();
                accLinkIODal.DeleteByDevID(ID);

                AccAntibackDal accAntibackDal = new AccAntibackDal();
                accAntibackDal.DeleteByDevID(ID);

                AccInterlockDal accInterlockDal = new AccInterlockDal();
                accInterlockDal.DeleteByDevID(ID);

                // Removes only those queued rows for this machine whose status is 0, and leaves
                // rows with any other status in place. ID is an int, so the concatenated text
                // holds only digits.
                DbHelperSQL.ExecuteSql("delete from devcmds where SN_id=" + ID + " and status=0 ");

                AccAuxiliaryDal auxiDal = new AccAuxiliaryDal();
                // This helper takes a comma-separated list, so the single ID is passed as its
                // text, for example "12".
                auxiDal.DeleteByMachineIdList(ID.ToString());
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
			// Deletes several machines named in comma-separated text. Every piece must parse as an
			// integer before anything is deleted.
			string[] ids = IDlist.Split(',');
			for (int i = 0; i < ids.Length; i++)
			{
				int v;
				// A single bad piece, or an empty string (which splits into one empty piece),
				// makes the method return false with nothing deleted. A null IDlist throws on
				// Split.
				if (!int.TryParse(ids[i].Trim(), out v))
				{
					return false;
				}
				// Each piece is rewritten from its parsed value, so " 3, 07 ,12" becomes "3,7,12".
				// That normalized list is used both in the SQL below and in the auxiliary cleanup.
				ids[i] = v.ToString();
			}
			IDlist = string.Join(",", ids);
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from Machines ");
			strSql.Append(" where ID in ("+IDlist + ")  ");
            // One statement removes all listed rows. IDs that are not present are ignored, and the
            // call still returns true if at least one row went.
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                // Only the auxiliary rows are cleared here. The linkage, antiback, interlock and
                // devcmds cleanups that Delete performs are not run for these IDs.
                AccAuxiliaryDal auxiDal = new AccAuxiliaryDal();
                auxiDal.DeleteByMachineIdList(IDlist);
                return true;
            }
            else
            {
                return false;
            }
		}

        /// <summary>
        /// Fills a new model from one row, column by column. The row must contain every column read
        /// here, because the DataRow indexer throws ArgumentException for a missing column;
        /// GetModel and both GetList methods select them all. A database NULL arrives as DBNull,
        /// whose text is "", so the property keeps its default: 0, false, null or
        /// DateTime.MinValue.
        /// </summary>
        public Model.Machines DataConvert(DataRow dr)
        {
            Model.Machines model = new Model.Machines();
            if (dr["ID"] != null && dr["ID"].ToString() != "")
            {
                // Numbers are parsed from the value's text. A value that is present but not
                // numeric throws FormatException and aborts the whole conversion.
                model.ID = int.Parse(dr["ID"].ToString());
            }
            if (dr["MachineAlias"] != null && dr["MachineAlias"].ToString() != "")
            {
                model.MachineAlias = dr["MachineAlias"].ToString();
            }
            if (dr["ConnectType"] != null && dr["ConnectType"].ToString() != "")
            {
                model.ConnectType = int.Parse(dr["ConnectType"].ToString());
            }
            if (dr["IP"] != null && dr["IP"].ToString() != "")
            {
                model.IP = dr["IP"].ToString();
            }
            if (dr["SerialPort"] != null && dr["SerialPort"].ToString() != "")
            {
                model.SerialPort = int.Parse(dr["SerialPort"].ToString());
            }
            if (dr["Port"] != null && dr["Port"].ToString() != "")
            {
                model.Port = int.Parse(dr["Port"].ToString());
            }
            if (dr["Baudrate"] != null && dr["Baudrate"].ToString() != "")
            {
                model.Baudrate = int.Parse(dr["Baudrate"].ToString());
            }
            if (dr["MachineNumber"] != null && dr["MachineNumber"].ToString() != "")
            {
                model.MachineNumber = int.Parse(dr["MachineNumber"].ToString());
            }
            if (dr["IsHost"] != null && dr["IsHost"].ToString() != "")
            {
                // A value counts as true when its text is "1" or "true" in any case. A bit column
                // gives "True", which matches; anything else, such as "0", gives false.
                if ((dr["IsHost"].ToString() == "1") || (dr["IsHost"].ToString().ToLower() == "true"))
                {
                    model.IsHost = true;
                }
                else
                {
                    model.IsHost = false;
                }
            }
            if (dr["Enabled"] != null && dr["Enabled"].ToString() != "")
            {
                if ((dr["Enabled"].ToString() == "1") || (dr["Enabled"].ToString().ToLower() == "true"))
                {
                    model.Enabled = true;
                }
                else
                {
                    model.Enabled = false;
                }
            }
            if (dr["CommPassword"] != null && dr["CommPassword"].ToString() != "")
            {
                model.CommPassword = dr["CommPassword"].ToString();
            }
            if (dr["UILanguage"] != null && dr["UILanguage"].ToString() != "")
            {
                // Short fields use short.Parse, so a stored number outside -32768 to 32767 throws
                // OverflowException here.
                model.UILanguage = short.Parse(dr["UILanguage"].ToString());
            }
            if (dr["DateFormat"] != null && dr["DateFormat"].ToString() != "")
            {
                model.DateFormat = short.Parse(dr["DateFormat"].ToString());
            }
            if (dr["InOutRecordWarn"] != null && dr["InOutRecordWarn"].ToString() != "")
            {
                model.InOutRecordWarn = short.Parse(dr["InOutRecordWarn"].ToString());
            }
            if (dr["Idle"] != null && dr["Idle"].ToString() != "")
            {
                model.Idle = short.Parse(dr["Idle"].ToString());
            }
            if (dr["Voice"] != null && dr["Voice"].ToString() != "")
            {
                model.Voice = short.Parse(dr["Voice"].ToString());
            }
            if (dr["managercount"] != null && dr["managercount"].ToString() != "")
            {
                model.managercount = short.Parse(dr["managercount"].ToString());
            }
            if (dr["usercount"] != null && dr["usercount"].ToString() != "")
            {
                model.usercount = short.Parse(dr["usercount"].ToString());
            }
            if (dr["fingercount"] != null && dr["fingercount"].ToString() != "")
            {
                model.fingercount = short.Parse(dr["fingercount"].ToString());
            }
            if (dr["SecretCount"] != null && dr["SecretCount"].ToString() != "")
            {
                model.SecretCount = short.Parse(dr["SecretCount"].ToString());
            }
            if (dr["FirmwareVersion"] != null && dr["FirmwareVersion"].ToString() != "")
            {
                model.FirmwareVersion = dr["FirmwareVersion"].ToString();
            }
            if (dr["ProductType"] != null && dr["ProductType"].ToString() != "")
            {
                model.ProductType = dr["ProductType"].ToString();
            }
            if (dr["LockControl"] != null && dr["LockControl"].ToString() != "")
            {
                model.LockControl = short.Parse(dr["LockControl"].ToString());
            }
            if (dr["Purpose"] != null && dr["Purpose"].ToString() != "")
            {
                model.Purpose = short.Parse(dr["Purpose"].ToString());
            }
            if (dr["ProduceKind"] != null && dr["ProduceKind"].ToString() != "")
            {
                model.ProduceKind = int.Parse(dr["ProduceKind"].ToString());
            }
            if (dr["sn"] != null && dr["sn"].ToString() != "")
            {
                model.sn = dr["sn"].ToString();
            }
            if (dr["PhotoStamp"] != null && dr["PhotoStamp"].ToString() != "")
            {
                model.PhotoStamp = dr["PhotoStamp"].ToString();
            }
            if (dr["IsIfChangeConfigServer2"] != null && dr["IsIfChangeConfigServer2"].ToString() != "")
            {
                model.IsIfChangeConfigServer2 = int.Parse(dr["IsIfChangeConfigServer2"].ToString());
            }
            if (dr["pushver"] != null && dr["pushver"].ToString() != "")
            {
                model.pushver = int.Parse(dr["pushver"].ToString());
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // The date is turned into text and parsed back using the current culture, so both
                // steps must run under the same culture settings.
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
            if (dr["device_type"] != null && dr["device_type"].ToString() != "")
            {
                model.device_type = int.Parse(dr["device_type"].ToString());
            }
            if (dr["last_activity"] != null && dr["last_activity"].ToString() != "")
            {
                model.last_activity = DateTime.Parse(dr["last_activity"].ToString());
            }
            if (dr["trans_times"] != null && dr["trans_times"].ToString() != "")
            {
                model.trans_times = dr["trans_times"].ToString();
            }
            if (dr["TransInterval"] != null && dr["TransInterval"].ToString() != "")
            {
                model.TransInterval = int.Parse(dr["TransInterval"].ToString());
            }
            if (dr["log_stamp"] != null && dr["log_stamp"].ToString() != "")
            {
                model.log_stamp = dr["log_stamp"].ToString();
            }
            if (dr["oplog_stamp"] != null && dr["oplog_stamp"].ToString() != "")
            {
                // A byte array's ToString is "System.Byte[]", so any binary value, even a
                // zero-length one, passes the guard and is cast directly. A non-binary column type
                // would throw InvalidCastException here.
                model.oplog_stamp = (byte[])dr["oplog_stamp"];
            }
            if (dr["photo_stamp"] != null && dr["photo_stamp"].ToString() != "")
            {
                model.photo_stamp = (byte[])dr["photo_stamp"];
            }
            if (dr["UpdateDB"] != null && dr["UpdateDB"].ToString() != "")
            {
                model.UpdateDB = dr["UpdateDB"].ToString();
            }
            if (dr["device_name"] != null && dr["device_name"].ToString() != "")
            {
                model.device_name = dr["device_name"].ToString();
            }
            if (dr["transaction_count"] != null && dr["transaction_count"].ToString() != "")
            {
                model.transaction_count = int.Parse(dr["transaction_count"].ToString());
            }
            if (dr["main_time"] != null && dr["main_time"].ToString() != "")
            {
                model.main_time = dr["main_time"].ToString();
            }
            if (dr["max_user_count"] != null && dr["max_user_count"].ToString() != "")
            {
                model.max_user_count = int.Parse(dr["max_user_count"].ToString());
            }
            if (dr["max_finger_count"] != null && dr["max_finger_count"].ToString() != "")
            {
                model.max_finger_count = int.Parse(dr["max_finger_count"].ToString());
            }
            if (dr["max_attlog_count"] != null && dr["max_attlog_count"].ToString() != "")
            {
                model.max_attlog_count = int.Parse(dr["max_attlog_count"].ToString());
            }
            if (dr["alg_ver"] != null && dr["alg_ver"].ToString() != "")
            {
                model.alg_ver = dr["alg_ver"].ToString();
            }
            if (dr["flash_size"] != null && dr["flash_size"].ToString() != "")
            {
                model.flash_size = dr["flash_size"].ToString();
            }
            if (dr["free_flash_size"] != null && dr["free_flash_size"].ToString() != "")
            {
                model.free_flash_size = dr["free_flash_size"].ToString();
            }
            if (dr["language"] != null && dr["language"].ToString() != "")
            {
                model.language = dr["language"].ToString();
            }
            if (dr["lng_encode"] != null && dr["lng_encode"].ToString() != "")
            {
                model.lng_encode = dr["lng_encode"].ToString();
            }
            if (dr["volume"] != null && dr["volume"].ToString() != "")
            {
                model.volume = dr["volume"].ToString();
            }
            if (dr["is_tft"] != null && dr["is_tft"].ToString() != "")
            {
                model.is_tft = dr["is_tft"].ToString();
            }
            if (dr["platform"] != null && dr["platform"].ToString() != "")
            {
                model.platform = dr["platform"].ToString();
            }
            if (dr["brightness"] != null && dr["brightness"].ToString() != "")
            {
                model.brightness = dr["brightness"].ToString();
            }
            if (dr["oem_vendor"] != null && dr["oem_vendor"].ToString() != "")
            {
                model.oem_vendor = dr["oem_vendor"].ToString();
            }
            if (dr["city"] != null && dr["city"].ToString() != "")
            {
                model.city = dr["city"].ToString();
            }
            if (dr["AccFun"] != null && dr["AccFun"].ToString() != "")
            {
                model.AccFun = int.Parse(dr["AccFun"].ToString());
            }
            if (dr["TZAdj"] != null && dr["TZAdj"].ToString() != "")
            {
                model.TZAdj = int.Parse(dr["TZAdj"].ToString());
            }
            if (dr["comm_type"] != null && dr["comm_type"].ToString() != "")
            {
                model.comm_type = int.Parse(dr["comm_type"].ToString());
            }
            if (dr["agent_ipaddress"] != null && dr["agent_ipaddress"].ToString() != "")
            {
                model.agent_ipaddress = dr["agent_ipaddress"].ToString();
            }
            if (dr["subnet_mask"] != null && dr["subnet_mask"].ToString() != "")
            {
                model.subnet_mask = dr["subnet_mask"].ToString();
            }
            if (dr["gateway"] != null && dr["gateway"].ToString() != "")
            {
                model.gateway = dr["gateway"].ToString();
            }
            if (dr["area_id"] != null && dr["area_id"].ToString() != "")
            {
                model.area_id = int.Parse(dr["area_id"].ToString());
            }
            if (dr["acpanel_type"] != null && dr["acpanel_type"].ToString() != "")
            {
                model.acpanel_type = int.Parse(dr["acpanel_type"].ToString());
            }
            if (dr["sync_time"] != null && dr["sync_time"].ToString() != "")
            {
                if ((dr["sync_time"].ToString() == "1") || (dr["sync_time"].ToString().ToLower() == "true"))
                {
                    model.sync_time = true;
                }
                else
                {
                    model.sync_time = false;
                }
            }
            if (dr["four_to_two"] != null && dr["four_to_two"].ToString() != "")
            {
                if ((dr["four_to_two"].ToString() == "1") || (dr["four_to_two"].ToString().ToLower() == "true"))
                {
                    model.four_to_two = true;
                }
                else
                {
                    model.four_to_two = false;
                }
            }
            if (dr["video_login"] != null && dr["video_login"].ToString() != "")
            {
                model.video_login = dr["video_login"].ToString();
            }
            if (dr["fp_mthreshold"] != null && dr["fp_mthreshold"].ToString() != "")
            {
                model.fp_mthreshold = int.Parse(dr["fp_mthreshold"].ToString());
            }
            // Reads the column spelled Fpversion into the property FpVersion.
            if (dr["Fpversion"] != null && dr["Fpversion"].ToString() != "")
            {
                model.FpVersion = int.Parse(dr["Fpversion"].ToString());
            }
            if (dr["max_comm_size"] != null && dr["max_comm_size"].ToString() != "")
            {
                model.max_comm_size = int.Parse(dr["max_comm_size"].ToString());
            }
            if (dr["max_comm_count"] != null && dr["max_comm_count"].ToString() != "")
            {
                model.max_comm_count = int.Parse(dr["max_comm_count"].ToString());
            }
            if (dr["realtime"] != null && dr["realtime"].ToString() != "")
            {
                if ((dr["realtime"].ToString() == "1") || (dr["realtime"].ToString().ToLower() == "true"))
                {
                    model.realtime = true;
                }
                else
                {
                    model.realtime = false;
                }
            }
            if (dr["delay"] != null && dr["delay"].ToString() != "")
            {
                model.delay = int.Parse(dr["delay"].ToString());
            }
            if (dr["encrypt"] != null && dr["encrypt"].ToString() != "")
            {
                if ((dr["encrypt"].ToString() == "1") || (dr["encrypt"].ToString().ToLower() == "true"))
                {
                    model.encrypt = true;
                }
                else
                {
                    model.encrypt = false;
                }
            }
            if (dr["dstime_id"] != null && dr["dstime_id"].ToString() != "")
            {
                model.dstime_id = int.Parse(dr["dstime_id"].ToString());
            }
            if (dr["door_count"] != null && dr["door_count"].ToString() != "")
            {
                model.door_count = int.Parse(dr["door_count"].ToString());
            }
            if (dr["reader_count"] != null && dr["reader_count"].ToString() != "")
            {
                model.reader_count = int.Parse(dr["reader_count"].ToString());
            }
            if (dr["aux_in_count"] != null && dr["aux_in_count"].ToString() != "")
            {
                model.aux_in_count = int.Parse(dr["aux_in_count"].ToString());
            }
            if (dr["aux_out_count"] != null && dr["aux_out_count"].ToString() != "")
            {
                model.aux_out_count = int.Parse(dr["aux_out_count"].ToString());
            }
            if (dr["IsOnlyRFMachine"] != null && dr["IsOnlyRFMachine"].ToString() != "")
            {
                model.IsOnlyRFMachine = int.Parse(dr["IsOnlyRFMachine"].ToString());
            }
            if (dr["alias"] != null && dr["alias"].ToString() != "")
            {
                model.alias = dr["alias"].ToString();
            }
            if (dr["ipaddress"] != null && dr["ipaddress"].ToString() != "")
            {
                model.ipaddress = dr["ipaddress"].ToString();
            }
            if (dr["com_port"] != null && dr["com_port"].ToString() != "")
            {
                model.com_port = int.Parse(dr["com_port"].ToString());
            }
            if (dr["com_address"] != null && dr["com_address"].ToString() != "")
            {
                model.com_address = int.Parse(dr["com_address"].ToString());
            }
            if (dr["SimpleEventType"] != null && dr["SimpleEventType"].ToString() != "")
            {
                // The column SimpleEventType fills the property simpleEventType.
                model.simpleEventType = int.Parse(dr["SimpleEventType"].ToString());
            }
            if (dr["FvFunOn"] != null && dr["FvFunOn"].ToString() != "")
            {
                model.FvFunOn = int.Parse(dr["FvFunOn"].ToString());
            }
            if (dr["fvcount"] != null && dr["fvcount"].ToString() != "")
            {
                model.fvcount = short.Parse(dr["fvcount"].ToString());
            }
            if (dr["deviceOption"] != null && dr["deviceOption"].ToString() != "")
            {
                model.deviceOption = (byte[])dr["deviceOption"];
            }
            if (dr["DevSDKType"] != null && dr["DevSDKType"].ToString() != "")
            {
                // A value that fails to parse leaves devType at 0 and stores (SDKType)0. A parsed
                // value outside 0 to 2 falls back to FFSDK; for example, 5 becomes FFSDK, while 2
                // is cast directly.
                int devType;
                int.TryParse(dr["DevSDKType"].ToString(), out devType);
                if ((devType < 0) || (devType > 2))
                    model.DevSDKType = Data.Model.SDKType.FFSDK;
                else
                    model.DevSDKType = (Data.Model.SDKType)devType;
            }
            if (dr["UTableDesc"] != null && dr["UTableDesc"].ToString() != "")
            {
                // Decodes the stored bytes with Encoding.Default, matching how Add and Update
                // encoded them. The cast requires a binary column.
                model.UDataTableDescription = System.Text.Encoding.Default.GetString((byte[])dr["UTableDesc"]);
            }
            if (dr["IsTFTMachine"] != null && dr["IsTFTMachine"].ToString() != "")
            {
                if ((dr["IsTFTMachine"].ToString() == "1") || (dr["IsTFTMachine"].ToString().ToLower() == "true"))
                {
                    model.IsTFTMachine = true;
                }
                else
                {
                    model.IsTFTMachine = false;
                }
            }
            if (dr["PinWidth"] != null && dr["PinWidth"].ToString() != "")
            {
                model.PinWidth = int.Parse(dr["PinWidth"].ToString());
            }
            if (dr["UserExtFmt"] != null && dr["UserExtFmt"].ToString() != "")
            {
                model.UserExtFmt = int.Parse(dr["UserExtFmt"].ToString());
            }
            if (dr["FP1_1Threshold"] != null && dr["FP1_1Threshold"].ToString() != "")
            {
                model.FP1_1Threshold = int.Parse(dr["FP1_1Threshold"].ToString());
            }
            if (dr["FP1_NThreshold"] != null && dr["FP1_NThreshold"].ToString() != "")
            {
                model.FP1_NThreshold = int.Parse(dr["FP1_NThreshold"].ToString());
            }
            if (dr["Face1_1Threshold"] != null && dr["Face1_1Threshold"].ToString() != "")
            {
                model.Face1_1Threshold = int.Parse(dr["Face1_1Threshold"].ToString());
            }
            if (dr["Face1_NThreshold"] != null && dr["Face1_NThreshold"].ToString() != "")
            {
                model.Face1_NThreshold = int.Parse(dr["Face1_NThreshold"].ToString());
            }
            if (dr["Only1_1Mode"] != null && dr["Only1_1Mode"].ToString() != "")
            {
                model.Only1_1Mode = int.Parse(dr["Only1_1Mode"].ToString());
            }
            if (dr["OnlyCheckCard"] != null && dr["OnlyCheckCard"].ToString() != "")
            {
                model.OnlyCheckCard = int.Parse(dr["OnlyCheckCard"].ToString());
            }
            if (dr["MifireMustRegistered"] != null && dr["MifireMustRegistered"].ToString() != "")
            {
                model.MifireMustRegistered = int.Parse(dr["MifireMustRegistered"].ToString());
            }
            if (dr["RFCardOn"] != null && dr["RFCardOn"].ToString() != "")
            {
                model.RFCardOn = int.Parse(dr["RFCardOn"].ToString());
            }
            if (dr["Mifire"] != null && dr["Mifire"].ToString() != "")
            {
                model.Mifire = int.Parse(dr["Mifire"].ToString());
            }
            if (dr["MifireId"] != null && dr["MifireId"].ToString() != "")
            {
                model.MifireId = int.Parse(dr["MifireId"].ToString());
            }
            if (dr["NetOn"] != null && dr["NetOn"].ToString() != "")
            {
                model.NetOn = int.Parse(dr["NetOn"].ToString());
            }
            if (dr["RS232On"] != null && dr["RS232On"].ToString() != "")
            {
                model.RS232On = int.Parse(dr["RS232On"].ToString());
            }
            if (dr["RS485On"] != null && dr["RS485On"].ToString() != "")
            {
                model.RS485On = int.Parse(dr["RS485On"].ToString());
            }
            if (dr["FreeType"] != null && dr["FreeType"].ToString() != "")
            {
                model.FreeType = int.Parse(dr["FreeType"].ToString());
            }
            if (dr["FreeTime"] != null && dr["FreeTime"].ToString() != "")
            {
                model.FreeTime = int.Parse(dr["FreeTime"].ToString());
            }
            if (dr["NoDisplayFun"] != null && dr["NoDisplayFun"].ToString() != "")
            {
                model.NoDisplayFun = int.Parse(dr["NoDisplayFun"].ToString());
            }
            if (dr["VoiceTipsOn"] != null && dr["VoiceTipsOn"].ToString() != "")
            {
                model.VoiceTipsOn = int.Parse(dr["VoiceTipsOn"].ToString());
            }
            if (dr["TOMenu"] != null && dr["TOMenu"].ToString() != "")
            {
                model.TOMenu = int.Parse(dr["TOMenu"].ToString());
            }
            if (dr["StdVolume"] != null && dr["StdVolume"].ToString() != "")
            {
                // The integer StdVolume column fills VOLUME. It is separate from the string volume
                // column read into volume above.
                model.VOLUME = int.Parse(dr["StdVolume"].ToString());
            }
            if (dr["VRYVH"] != null && dr["VRYVH"].ToString() != "")
            {
                model.VRYVH = int.Parse(dr["VRYVH"].ToString());
            }
            if (dr["KeyPadBeep"] != null && dr["KeyPadBeep"].ToString() != "")
            {
                model.KeyPadBeep = int.Parse(dr["KeyPadBeep"].ToString());
            }
            if (dr["BatchUpdate"] != null && dr["BatchUpdate"].ToString() != "")
            {
                // Any stored integer above 0 counts as true. For example, 2 reads as true and 0 as
                // false.
                model.BatchUpdate = int.Parse(dr["BatchUpdate"].ToString()) > 0;
            }

            if (dr["CardFun"] != null && dr["CardFun"].ToString() != "")
            {
                model.CardFun = int.Parse(dr["CardFun"].ToString());
            }
            if (dr["FaceFunOn"] != null && dr["FaceFunOn"].ToString() != "")
            {
                model.FaceFunOn = int.Parse(dr["FaceFunOn"].ToString());
            }
            if (dr["FaceCount"] != null && dr["FaceCount"].ToString() != "")
            {
                model.FaceCount = int.Parse(dr["FaceCount"].ToString());
            }
            if (dr["FingerFunOn"] != null && dr["FingerFunOn"].ToString() != "")
            {
                model.FingerFunOn = dr["FingerFunOn"].ToString();
            }
            if (dr["CompatOldFirmware"] != null && dr["CompatOldFirmware"].ToString() != "")
            {
                model.CompatOldFirmware = dr["CompatOldFirmware"].ToString();
            }
            if (dr["ParamValues"] != null && dr["ParamValues"].ToString() != "")
            {
                // The stored bytes become the property directly, with no decoding, mirroring how
                // Add and Update store them.
                model.ParamValues = (byte[])dr["ParamValues"];
            }

            // Columns that were DBNull keep the defaults of a new Machines object.
            return model;
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public OBMEVAN.Data.Model.Machines GetModel(int ID)
		{	
			// Loads one machine by key. ID is an int, so the concatenated condition contains only
			// digits.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  ");
            // This list must include every column that DataConvert reads; a column removed here
            // makes DataConvert throw for every row.
            strSql.Append(" [ID],[MachineAlias],[ConnectType],[IP],[SerialPort],[Port],[Baudrate],[MachineNumber],[IsHost],[Enabled],[CommPassword],UILanguage,DateFormat,InOutRecordWarn,Idle,[Voice],managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,[status],device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,[language],lng_encode,volume,is_tft,platform,brightness,oem_vendor,[city],AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,[Fpversion],max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,[ipaddress],com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption ,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues ");
			strSql.Append(" from Machines ");
			strSql.Append(" where ID="+ID);
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			// Returns null when the query gives no DataSet, no table or no rows. Only the first
			// row is converted.
			if(ds != null)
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
        /// Returns matching rows as a raw DataSet without converting them. Rows can be passed to
        /// DataConvert, because the select list covers every column it reads.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,MachineAlias,ConnectType,IP,SerialPort,Port,Baudrate,MachineNumber,IsHost,Enabled,CommPassword,UILanguage,DateFormat,InOutRecordWarn,Idle,Voice,managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,language,lng_encode,volume,is_tft,platform,brightness,oem_vendor,city,AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,Fpversion,max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,ipaddress,com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption ,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues ");
            strSql.Append(" FROM Machines ");
            // strWhere is SQL text placed after "where". An empty or whitespace value returns all
            // rows, and a null value throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A positive Top adds "top N", so Top 10 returns at most 10 rows. Zero or a negative
            // value returns all rows.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" ID,MachineAlias,ConnectType,IP,SerialPort,Port,Baudrate,MachineNumber,IsHost,Enabled,CommPassword,UILanguage,DateFormat,InOutRecordWarn,Idle,Voice,managercount,usercount,fingercount,SecretCount,FirmwareVersion,ProductType,LockControl,Purpose,ProduceKind,sn,PhotoStamp,IsIfChangeConfigServer2,pushver,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,device_type,last_activity,trans_times,TransInterval,log_stamp,oplog_stamp,photo_stamp,UpdateDB,device_name,transaction_count,main_time,max_user_count,max_finger_count,max_attlog_count,alg_ver,flash_size,free_flash_size,language,lng_encode,volume,is_tft,platform,brightness,oem_vendor,city,AccFun,TZAdj,comm_type,agent_ipaddress,subnet_mask,gateway,area_id,acpanel_type,sync_time,four_to_two,video_login,fp_mthreshold,Fpversion,max_comm_size,max_comm_count,realtime,delay,encrypt,dstime_id,door_count,reader_count,aux_in_count,aux_out_count,IsOnlyRFMachine,alias,ipaddress,com_port,com_address,SimpleEventType,FvFunOn,fvcount,deviceOption,DevSDKType,UTableDesc,IsTFTMachine,PinWidth,UserExtFmt ,[FP1_NThreshold],[FP1_1Threshold],[Face1_NThreshold],[Face1_1Threshold],[Only1_1Mode],[OnlyCheckCard],[MifireMustRegistered],[RFCardOn],[Mifire],[MifireId],[NetOn],[RS232On],[RS485On],[FreeType],[FreeTime],[NoDisplayFun],[VoiceTipsOn],[TOMenu],[StdVolume],[VRYVH],[KeyPadBeep],[BatchUpdate],CardFun,FaceFunOn,FaceCount,FingerFunOn,CompatOldFirmware,ParamValues ");
            strSql.Append(" FROM Machines ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // "order by" is always appended, so filedOrder must be a non-empty ordering expression
            // such as a column name. An empty value leaves "order by" with nothing after it and
            // the statement cannot run.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Empties the Machines table in one statement. Unlike Delete and DeleteList, it clears
        /// none of the related rows in other tables.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("truncate table Machines");
            int rows = DbHelperSQL.ExecuteSql(strSql.ToString());        
        }
		#endregion  BasicMethod
    }
}
