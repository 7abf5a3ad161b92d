using System;
using OBMEVAN.Framework;
using OBMEVAN.Data.OleDbDAL;
using OBMEVAN.Data.SqlDbDAL;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.DBUtility;
using System.ComponentModel.Design;

namespace OBMEVAN.Data.OleDbDAL
{
    public class OleDalPlug : PluginBase
    {
        #region 公共函数

        public OleDalPlug()
        {
            this.PlugAssembly = typeof(OBMEVAN.Data.OleDbDAL.OleDalPlug).Assembly;
        }
        /// <summary>
        /// 加载
        /// </summary>
        public override void Load()
        {
            base.Load();

            if (this.Application != null)
            {
                this.Application.ConnectionStringCahengedEvent += new EventHandler(Application_ConnectionStringCahengedEvent);
                DbHelperOleDb.connectionString = this.Application.ConnectionString;
                DbHelperOleDbEx.ConnectionString = this.Application.ConnectionString;

                object oper = this.Application.GetService(typeof(IAccDoor));

                if (oper == null)
                {
                    #region 服务绑定
                    AccDoorDal accDoorDal = new AccDoorDal();
                    this.Application.AddService(typeof(IAccDoor), (object)accDoorDal);
                    UserInfoDal userInfoDal = new UserInfoDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IUserInfo), (object)userInfoDal);
                    DepartmentsDal departmentsDal = new DepartmentsDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDepartments), (object)departmentsDal);
                    AuthGroupDal authGroupDal = new AuthGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthGroup), (object)authGroupDal);
                    AuthGroupPermissionsDal authGroupPermissionsDal = new AuthGroupPermissionsDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthGroupPermissions), (object)authGroupPermissionsDal);
                    AuthPermissionDal authPermissionDal = new AuthPermissionDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthPermission), (object)authPermissionDal);
                    AuthUserDal authUserDal = new AuthUserDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthUser), (object)authUserDal);
                    TemplateDal templateDal = new TemplateDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ITemplate), (object)templateDal);
                    PersonnelIssuecardDal personnelIssuecardDal = new PersonnelIssuecardDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IPersonnelIssuecard), (object)personnelIssuecardDal);
                    PersonnelAreaDal personnelAreaDal = new PersonnelAreaDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IPersonnelArea), (object)personnelAreaDal);
                    MachinesDal machinesDal = new MachinesDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IMachines), (object)machinesDal);
                    AccHolidaysDal accHolidaysDal = new AccHolidaysDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccHolidays), (object)accHolidaysDal);
                    AccTimesegDal accTimesegDal = new AccTimesegDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccTimeseg), (object)accTimesegDal);
                    AccAntibackDal accAntibackDal = new AccAntibackDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccAntiback), (object)accAntibackDal);
                    AccInterlockDal accInterlockDal = new AccInterlockDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccInterlock), (object)accInterlockDal);
                    AccLinkAgeIoDal accLinkAgeIoDal = new AccLinkAgeIoDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLinkAgeIo), (object)accLinkAgeIoDal);
                    AccFirstOpenDal accFirstOpenDal = new AccFirstOpenDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccFirstOpen), (object)accFirstOpenDal);
                    AccLevelsetDal accLevelsetDal = new AccLevelsetDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelset), (object)accLevelsetDal);
                    AccFirstOpenEmpDal accFirstOpenEmpDal = new AccFirstOpenEmpDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccFirstOpenEmp), (object)accFirstOpenEmpDal);
                    AccMorecardempGroupDal accMorecardempGroupDal = new AccMorecardempGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardempGroup), (object)accMorecardempGroupDal);
                    AccMorecardGroupDal accMorecardGroupDal = new AccMorecardGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardGroup), (object)accMorecardGroupDal);
                    AccMorecardsetDal accMorecardsetDal = new AccMorecardsetDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardset), (object)accMorecardsetDal);
                    AccLevelsetEmpDal accLevelsetEmpDal = new AccLevelsetEmpDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetEmp), (object)accLevelsetEmpDal);
                    AccLevelsetDoorGroupDal accLevelsetDoorGroupDal = new AccLevelsetDoorGroupDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetDoorGroup), (object)accLevelsetDoorGroupDal);
                    AccMapDal accMapDal = new AccMapDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMap), (object)accMapDal);
                    AccMapdoorposDal accMapdoorposDal = new AccMapdoorposDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMapdoorpos), (object)accMapdoorposDal);
                    AccMonitorLogDal accMonitorLogDal = new AccMonitorLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMonitorLog), (object)accMonitorLogDal);
                    CheckInOutDal checkInOutDal = new CheckInOutDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ICheckInOut), (object)checkInOutDal);
                    LevelDataClassDal levelDataClassDal = new LevelDataClassDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ILevelDataClass), (object)levelDataClassDal);
                    DeptAdminDal deptAdminDal = new DeptAdminDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDeptAdmin), (object)deptAdminDal);
                    AreaAdminDal areaAdminDal = new AreaAdminDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAreaAdmin), (object)areaAdminDal);
                    ActionLogDal actionLogDal = new ActionLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IActionLog), (object)actionLogDal);
                    DbBackUpLogDal dbBackUpLogDal = new DbBackUpLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDbBackUpLog), (object)dbBackUpLogDal);
                    IClockDsTimeDal iClockDsTimeDal = new IClockDsTimeDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IIClockDsTime), (object)iClockDsTimeDal);
                    AccWiegandfmtDal accWiegandfmtDal = new AccWiegandfmtDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccWiegandfmt), (object)accWiegandfmtDal);
                    DevCmdsDal devCmdsDal = new DevCmdsDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDevCmds), (object)devCmdsDal);
                    AttParamDal attParamDal = new AttParamDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAttParam), (object)attParamDal);
                    FingerVeinDal fingerVeinDal = new FingerVeinDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IFingerVein), (object)fingerVeinDal);
                    AccReaderDal accReaderDal = new AccReaderDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccReader), (object)accReaderDal);
                    AccAuxiliaryDal accAuxiliaryDal = new AccAuxiliaryDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccAuxiliary), (object)accAuxiliaryDal);
                    FaceTempDal faceTempDal = new FaceTempDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IFaceTemp), (object)faceTempDal);
                    STD_WiegandFmtDAL stdWiegandFmtDAL = new STD_WiegandFmtDAL();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ISTD_WiegandFmt), (object)stdWiegandFmtDAL);
                    CustomReportDAL customReport = new CustomReportDAL();
                    this.Application.AddService(typeof(IDAL.ICustomReport), (object)customReport);
                    ReportFieldDAL reportField = new ReportFieldDAL();
                    this.Application.AddService(typeof(IDAL.IReportField), (object)reportField);
                    BioTemplateDAL bioTemplateDAL = new BioTemplateDAL();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IBioTemplate), (object)bioTemplateDAL);
                    AlarmLogDal alarmLogDal = new AlarmLogDal();
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAlarmLog), (object)alarmLogDal);
                    #endregion
                }
            }
        }

        void Application_ConnectionStringCahengedEvent(object sender, EventArgs e)
        {
            DbHelperOleDb.connectionString = this.Application.ConnectionString;
            DbHelperOleDbEx.ConnectionString = this.Application.ConnectionString;
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public override void UnLoad()
        {
            base.UnLoad();

            if (this.Application != null)
            {
                object oper = this.Application.GetService(typeof(IAccDoor));

                if (oper != null)
                {
                    this.Application.RemoveService(typeof(IAccDoor));
                }
            }
        }
        #endregion
    }
}
