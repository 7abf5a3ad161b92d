/*
 * Connects the OleDb data-access classes to the host application. On load it points the static
 * DbHelperOleDb and DbHelperOleDbEx helpers at the host's connection string. It subscribes to the
 * host's change event so both helpers follow later changes. It then registers one DAL instance per
 * IDAL interface as a host service. Registration is gated on whether an IAccDoor service already
 * exists, so that one service stands for the whole set. Unloading removes only IAccDoor.
 */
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
            // Records the assembly that contains this plugin and its DAL classes on PlugAssembly.
            this.PlugAssembly = typeof(OBMEVAN.Data.OleDbDAL.OleDalPlug).Assembly;
        }
        /// <summary>
        /// 加载
        /// </summary>
        public override void Load()
        {
            // base.Load runs before anything else. If Application is null, no connection string is
            // set, no handler is attached and no service is registered.
            base.Load();

            if (this.Application != null)
            {
                // The handler below copies every later change of the host's connection string into
                // both helpers.
                this.Application.ConnectionStringCahengedEvent += new EventHandler(Application_ConnectionStringCahengedEvent);
                // Both helpers are static, so every DAL instance registered below shares this one
                // connection string. Changing it affects all of them at once.
                DbHelperOleDb.connectionString = this.Application.ConnectionString;
                DbHelperOleDbEx.ConnectionString = this.Application.ConnectionString;

                // Only IAccDoor is checked. If anything already supplied it, none of the services
                // below are added, including those for all the other interfaces.
                object oper = this.Application.GetService(typeof(IAccDoor));

                if (oper == null)
                {
                    #region 服务绑定
                    // Each interface gets a single shared instance, so every caller that looks up
                    // a service receives the same object; AccHolidaysDal, for one, has no fields
                    // that calls could share.
                    this.Application.AddService(typeof(IAccDoor), new AccDoorDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IUserInfo), new UserInfoDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDepartments), new DepartmentsDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthGroup), new AuthGroupDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthGroupPermissions), new AuthGroupPermissionsDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthPermission), new AuthPermissionDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAuthUser), new AuthUserDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ITemplate), new TemplateDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IPersonnelIssuecard), new PersonnelIssuecardDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IPersonnelArea), new PersonnelAreaDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IMachines), new MachinesDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccHolidays), new AccHolidaysDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccTimeseg), new AccTimesegDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccAntiback), new AccAntibackDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccInterlock), new AccInterlockDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLinkAgeIo), new AccLinkAgeIoDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccFirstOpen), new AccFirstOpenDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelset), new AccLevelsetDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccFirstOpenEmp), new AccFirstOpenEmpDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardempGroup), new AccMorecardempGroupDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardGroup), new AccMorecardGroupDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMorecardset), new AccMorecardsetDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetEmp), new AccLevelsetEmpDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetDoorGroup), new AccLevelsetDoorGroupDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMap), new AccMapDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMapdoorpos), new AccMapdoorposDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccMonitorLog), new AccMonitorLogDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ICheckInOut), new CheckInOutDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ILevelDataClass), new LevelDataClassDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDeptAdmin), new DeptAdminDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAreaAdmin), new AreaAdminDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IActionLog), new ActionLogDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDbBackUpLog), new DbBackUpLogDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IIClockDsTime), new IClockDsTimeDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccWiegandfmt), new AccWiegandfmtDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IDevCmds), new DevCmdsDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAttParam), new AttParamDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IFingerVein), new FingerVeinDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccReader), new AccReaderDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAccAuxiliary), new AccAuxiliaryDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IFaceTemp), new FaceTempDal());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.ISTD_WiegandFmt), new STD_WiegandFmtDAL());
                    this.Application.AddService(typeof(IDAL.ICustomReport), new CustomReportDAL());
                    this.Application.AddService(typeof(IDAL.IReportField), new ReportFieldDAL());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IBioTemplate), new BioTemplateDAL());
                    this.Application.AddService(typeof(OBMEVAN.Data.IDAL.IAlarmLog), new AlarmLogDal());
                    #endregion
                }
            }
        }

        void Application_ConnectionStringCahengedEvent(object sender, EventArgs e)
        {
            // Mirrors the host's current string into both static helpers, so queries issued after
            // the event use the new database.
            DbHelperOleDb.connectionString = this.Application.ConnectionString;
            DbHelperOleDbEx.ConnectionString = this.Application.ConnectionString;
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public override void UnLoad()
        {
            // base.UnLoad runs first, and the service check below is skipped when there is no
            // Application.
            base.UnLoad();

            if (this.Application != null)
            {
                // Only IAccDoor is removed; the other services stay registered. Because Load keys
                // on IAccDoor, a later Load finds it absent and adds the full set again.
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
