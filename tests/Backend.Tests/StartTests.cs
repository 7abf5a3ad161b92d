/*
 * Covers two start-up paths: AppSite settings saved to AppSite.Xml beside the executable and read
 * back by a new instance, and CreateApplication registering the data and device services for a new
 * directory.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using OBMEVAN.ConfigManager;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Framework;
using OBMEVAN.MachinesManager;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The start: settings beside the program, and the application with its plug-ins.
    /// </summary>
    [Collection("Database")]
    public class StartTests
    {
        [Fact]
        public void AppSiteSettingsAndFontRoundTripThroughTheFileBesideTheProgram()
        {
            string file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "AppSite.Xml");
            // The file's text is kept and written back in finally, so later tests see the settings
            // unchanged.
            string original = File.ReadAllText(file);
            try
            {
                AppSite site = new AppSite();
                Assert.Equal(DataType.Access, site.DataType);
                site.DataType = DataType.SqlServer;
                site.SetFont(new Font(Control.DefaultFont.Name, 12f, FontStyle.Bold));
                site.Save();

                AppSite reread = new AppSite();
                // Each new AppSite becomes AppSite.Instance.
                Assert.Same(reread, AppSite.Instance);
                Assert.Equal(DataType.SqlServer, reread.DataType);
                Font font = reread.GetFont();
                Assert.Equal(12f, font.Size);
                Assert.Equal(FontStyle.Bold, font.Style);
            }
            finally
            {
                File.WriteAllText(file, original);
                // Reloads the restored file, so Instance again reflects the original settings.
                new AppSite();
            }
        }

        [Fact]
        public void TheStartsApplicationLoadsThePlugInsAndTheirServices()
        {
            string dir = TestDirs.New();
            IApplication app = OBMEVAN.Access.Program.CreateApplication(dir);

            // The connection string contains the database path inside the given directory.
            Assert.Contains(Path.Combine(dir, OBMEVAN.Access.Program.DatabaseFile), app.ConnectionString);
            Assert.IsType<OBMEVAN.Data.OleDbDAL.AccDoorDal>(app.GetService(typeof(IAccDoor)));
            Assert.NotNull(app.GetService(typeof(IBioTemplate)));
            Assert.NotNull(app.GetService(typeof(IAlarmLog)));
            Assert.IsType<DevServer>(app.GetService(typeof(OBMEVAN.Data.IDAL.PullSDK.IDeviceServer)));
            Assert.NotNull(app.GetService(typeof(OBMEVAN.Data.IDAL.PullSDK.IUser)));
        }
    }
}
