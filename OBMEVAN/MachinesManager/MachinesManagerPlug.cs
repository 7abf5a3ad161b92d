/*
 * A plugin that, on load, registers a device server and a set of data-access services with the
 * host application's service container. The constructor records which SDK flavour to use. Load
 * picks the device-server class from that choice and then registers each data-access object under
 * its interface type.
 */
using System.ComponentModel.Design;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.MachinesManager.Data;
using OBMEVAN.Data.Model;

namespace OBMEVAN.MachinesManager
{
    public class MachinesManagerPlug : OBMEVAN.Framework.PluginBase
    {
        /// <summary>
        /// Set at construction. Only STDPullSDK selects STDDevServer; every other value selects
        /// DevServer.
        /// </summary>
        private SDKType _SDKType;
        public MachinesManagerPlug(SDKType sdkType = SDKType.PullSDK)
        {
            _SDKType = sdkType;
            // Points the plugin base at the assembly that contains this class.
            PlugAssembly = typeof(MachinesManagerPlug).Assembly;
        }
        public override void Load()
        {
            base.Load();
            // Registration is skipped entirely when the plugin has no host application.
            if (Application != null)
            {
                object o = Application.GetService(typeof(IDeviceServer));
                // All registrations sit inside this check. A second Load, or another component
                // that already provided IDeviceServer, therefore leaves the existing services
                // untouched.
                if (o == null)
                {
                    if (_SDKType == SDKType.STDPullSDK)
                    {
                        STDDevServer _DeviceServer = new STDDevServer();
                        Application.AddService(typeof(IDeviceServer), _DeviceServer);
                    }
                    else
                    {
                        DevServer _DeviceServer = new DevServer();
                        Application.AddService(typeof(IDeviceServer), _DeviceServer);
                    }
                    // Each data-access object is built with the host application and registered
                    // under its own interface, so consumers look it up by that interface type.
                    DeviceParamDal _DeviceParam = new DeviceParamDal(Application);
                    Application.AddService(typeof(IDeviceParam), _DeviceParam);

                    FirstCardDal _FirstCard = new FirstCardDal(Application);
                    Application.AddService(typeof(IFirstCard), _FirstCard);

                    HolidayDal _Holiday = new HolidayDal(Application);
                    Application.AddService(typeof(IHoliday), _Holiday);

                    InOutFunDal _InOutFun = new InOutFunDal(Application);
                    Application.AddService(typeof(IInOutFun), _InOutFun);

                    MultimCardDal _MultimCard = new MultimCardDal(Application);
                    Application.AddService(typeof(IMultimCard), _MultimCard);

                    TemplateV10Dal _TemplateV10 = new TemplateV10Dal(Application);
                    Application.AddService(typeof(ITemplateV10), _TemplateV10);

                    TimeZoneDal _TimeZones = new TimeZoneDal(Application);
                    Application.AddService(typeof(ITimeZone), _TimeZones);

                    TransActionDal _TransAction = new TransActionDal(Application);
                    Application.AddService(typeof(ITransAction), _TransAction);

                    UserAuthorizeDal _UserAuthorize = new UserAuthorizeDal(Application);
                    Application.AddService(typeof(IUserAuthorize), _UserAuthorize);

                    UserDal _User = new UserDal(Application);
                    Application.AddService(typeof(IUser), _User);

                    FVTemplateDal _FVTemplate = new FVTemplateDal(Application);
                    Application.AddService(typeof(IFVTemplate), _FVTemplate);

                    FaceTempDal _FaceTemp = new FaceTempDal(Application);
                    Application.AddService(typeof(IFaceTemp), _FaceTemp);

                    BioTemplateDal _BioTemplate = new BioTemplateDal(Application);
                    Application.AddService(typeof(IBioTemplate), _BioTemplate);
                }
            }
        }
        public override void UnLoad()
        {
            base.UnLoad();
            if (Application != null)
            {
            }
        }
    }
}
