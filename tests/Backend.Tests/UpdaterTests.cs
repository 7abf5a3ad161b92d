/*
 * Exercises the updater end to end: each test serves random files from a temporary folder over a
 * loopback listener, downloads them through DownServer or Form1, and compares the joined result
 * byte for byte with what was served. Serve must run first in every test, because it starts the
 * listener and points both AppSite.Instance and DownFileServer.m_helper at it. Download and
 * RunForm then block, for up to 30 seconds, until the updater reports an end. Chunk records in
 * updateDowns/FileInfos are named f-FileID-RangeIndex.temp, so deleting one makes the next run
 * fetch that chunk again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZenneNix;

namespace Backend.Tests
{
    /// <summary>
    /// The updater (011) against the update stand-in. The updater keeps its records in updateDowns
    /// and installs beside Application.ExecutablePath (the tests' folder, the runner being copied
    /// there); each test clears updateDowns and the files it installed and puts AppSite.Xml back.
    /// The tests share the statics AppSite.Instance and DownFileServer.m_helper, so they stay in
    /// this one class.
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        readonly string m_appDir = Path.GetDirectoryName(Application.ExecutablePath);
        readonly string m_serverDir = TestDirs.New();
        readonly string m_appSite;
        readonly byte[] m_appSiteBytes;
        /// <summary>
        /// Names of every file written to the server folder; Dispose deletes each of them from the
        /// application folder, since a finished install copies them there.
        /// </summary>
        readonly List<string> m_served = new List<string>();
        UpdateServer.UpdateListener m_server;

        public UpdaterTests()
        {
            m_appSite = Path.Combine(m_appDir, "AppSite.Xml");
            // Null records that no AppSite.Xml existed, so Dispose deletes the file instead of
            // restoring it.
            m_appSiteBytes = File.Exists(m_appSite) ? File.ReadAllBytes(m_appSite) : null;
            // Clears records left by an earlier run, which would otherwise make resumed downloads
            // skip chunks.
            DeleteDowns();
        }

        public void Dispose()
        {
            m_server?.Stop();
            DeleteDowns();
            foreach (string name in m_served)
                File.Delete(Path.Combine(m_appDir, name));
            if (m_appSiteBytes != null)
                File.WriteAllBytes(m_appSite, m_appSiteBytes);
            else
                File.Delete(m_appSite);
            Directory.Delete(m_serverDir, true);
        }

        void DeleteDowns()
        {
            string dir = Path.Combine(m_appDir, "updateDowns");
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }

        /// <summary>
        /// Path of one chunk record, for example Record("f-1-2.temp") for chunk 2 of file 1.
        /// </summary>
        string Record(string name) => Path.Combine(m_appDir, "updateDowns", "FileInfos", name);

        /// <summary>
        /// Serves the files as version newVer over version newVer - 1, points AppSite at the stand-in, sets 1000-byte
        /// chunks and fetches the update info as Program.Main does.
        /// </summary>
        UpdateInfo Serve(int newVer, params (string Name, int Size)[] files)
        {
            // The Ok test serves three versions in a row, so the previous listener is stopped
            // before a new one takes a port.
            m_server?.Stop();
            // Seeding with the version makes the content repeatable within a version and different
            // between versions, so each install is checked against new bytes.
            Random random = new Random(newVer);
            foreach (var file in files)
            {
                byte[] data = new byte[file.Size];
                random.NextBytes(data);
                File.WriteAllBytes(Path.Combine(m_serverDir, file.Name), data);
                m_served.Add(file.Name);
            }
            // Binding to port 0 lets the system pick a free port; the probe is stopped so the
            // listener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_server = new UpdateServer.UpdateListener(port, m_serverDir, newVer);
            m_server.Start();

            AppSite site = AppSite.Instance;
            site.Ver = newVer - 1;
            site.GetFileUrl = "http://127.0.0.1:" + port + "/getfile";
            site.UpdateUrl = "http://127.0.0.1:" + port + "/update";
            // m_helper's settings are assigned separately from AppSite's, so both are set to the
            // same version, language and URLs.
            DownFileServer.m_helper.Ver = site.Ver;
            DownFileServer.m_helper.Lan = site.Lan;
            DownFileServer.m_helper.GetFileInfoUrl = site.GetFileUrl;
            DownFileServer.m_helper.GetUpdateInfoUrl = site.UpdateUrl;
            // With 1000-byte chunks, a 4500-byte file splits into chunks 0 to 4 and a 3000-byte
            // file into chunks 0 to 2, eight in all.
            DownFileServer.m_helper.RangeSize = 1000;
            return DownFileServer.m_helper.GetUpdateInfo();
        }

        /// <summary>
        /// Starts a DownServer the way Form1's OK does and waits for its end; returns the chunks
        /// fetched from the server as "FileID-RangeIndex".
        /// </summary>
        static List<string> Download(List<FileModel> files, out Exception error)
        {
            List<string> fetched = new List<string>();
            Exception failure = null;
            ManualResetEvent done = new ManualResetEvent(false);
            DownServer down = new DownServer();
            // Chunk events can arrive from more than one thread, so the list is locked on every
            // add and on the final read.
            down.GetFileEvent += (file, info) => { lock (fetched) fetched.Add(file.FileID + "-" + info.RangeIndex); };
            down.FilishEvent += (s, e) => done.Set();
            // DownServer passes the exception as the sender; setting done stops the wait as
            // FilishEvent does.
            down.ExcaptionEvent += (s, e) => { failure = s as Exception; done.Set(); };
            down.FileList.AddRange(files);
            down.OnStart(AppSite.Instance.Ver, DownFileServer.m_helper.RangeSize, AppSite.Instance.Lan, AppSite.Instance.GetFileUrl, AppSite.Instance.UpdateUrl);
            // Fails the test if neither FilishEvent nor ExcaptionEvent fires within 30 seconds.
            Assert.True(done.WaitOne(30000));
            error = failure;
            lock (fetched)
                return fetched.OrderBy(x => x).ToList();
        }

        void AssertJoined(int fileID, string name)
        {
            // Compares the served file with the joined download in updateDowns/Files, named by
            // FileID.
            Assert.Equal(File.ReadAllBytes(Path.Combine(m_serverDir, name)),
                File.ReadAllBytes(Path.Combine(m_appDir, "updateDowns", "Files", fileID + ".temp")));
        }

        /// <summary>Shows Form1 as Program.Main does, clicks OK, then the button (OK again at once, Cancel once the label shows a first chunk), and pumps messages until the window closes or the label reads "finish".</summary>
        static string RunForm(UpdateInfo info, string button)
        {
            using (Form1 form = new Form1(info))
            {
                form.Show();
                Control label = form.Controls["lb_info"];
                string before = label.Text;
                ((Button)form.Controls["btn_ok"]).PerformClick();
                if (button == "btn_ok")
                    ((Button)form.Controls[button]).PerformClick();
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!form.IsDisposed && label.Text != "finish" && DateTime.Now < end)
                {
                    // Cancel is pressed once the label first changes, that is, once a chunk has
                    // arrived.
                    if (button == "btn_cancel" && label.Text != before)
                        ((Button)form.Controls[button]).PerformClick();
                    // Pumps the form's messages on this thread so its handlers and label updates
                    // run while the loop waits.
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // A closed window reports "closed"; otherwise the label text, either "finish" or
                // whatever it read when the 30 seconds ran out.
                return form.IsDisposed ? "closed" : label.Text;
            }
        }

        [Fact]
        public void Ok_InstallsEachLaterVersionOfTheSameFiles()
        {
            foreach (int ver in new[] { 1001, 1002, 1003 })
            {
                UpdateInfo info = Serve(ver, ("upd-a.bin", 4500), ("upd-b.bin", 3000));
                Assert.Equal(2, info.FileList.Count);

                Assert.Equal("finish", RunForm(info, "btn_ok"));
                foreach (string name in m_served)
                    Assert.Equal(File.ReadAllBytes(Path.Combine(m_serverDir, name)), File.ReadAllBytes(Path.Combine(m_appDir, name)));
                // A fresh AppSite must report the served version, which shows the new version was
                // stored.
                Assert.Equal(ver, new AppSite().Ver);
                // After a finished install, no chunk record remains.
                Assert.Empty(Directory.GetFiles(Path.Combine(m_appDir, "updateDowns", "FileInfos")));
            }
        }

        [Fact]
        public void Cancel_StopsTheDownloadAndTheNextStartResumes()
        {
            UpdateInfo info = Serve(1001, ("upd-a.bin", 2000000));

            Assert.Equal("closed", RunForm(info, "btn_cancel"));
            // 2000000 bytes at 1000 bytes per chunk gives 2000 chunks; kept counts those saved
            // before Cancel.
            int kept = Directory.GetFiles(Path.Combine(m_appDir, "updateDowns", "FileInfos")).Length;
            Thread.Sleep(500);
            // An unchanged count after half a second shows the download really stopped.
            Assert.Equal(kept, Directory.GetFiles(Path.Combine(m_appDir, "updateDowns", "FileInfos")).Length);
            Assert.InRange(kept, 1, 1999);

            // Resuming must fetch exactly the chunks without a record, for example 1995 when 5
            // were kept.
            Assert.Equal(2000 - kept, Download(DownFileServer.m_helper.GetUpdateInfo().FileList, out Exception error).Count);
            Assert.Null(error);
            AssertJoined(1, "upd-a.bin");
        }

        [Fact]
        public void Resume_FetchesOnlyTheChunksWhoseRecordsAreGone()
        {
            UpdateInfo info = Serve(1001, ("upd-a.bin", 4500), ("upd-b.bin", 3000));
            Assert.Equal(8, Download(info.FileList, out _).Count);
            // Deleting two records means only chunks 1-2 and 2-0 are missing, so only those two
            // are fetched again.
            File.Delete(Record("f-1-2.temp"));
            File.Delete(Record("f-2-0.temp"));

            List<string> fetched = Download(DownFileServer.m_helper.GetUpdateInfo().FileList, out Exception error);

            Assert.Null(error);
            Assert.Equal(new[] { "1-2", "2-0" }, fetched);
            AssertJoined(1, "upd-a.bin");
            AssertJoined(2, "upd-b.bin");
        }

        [Fact]
        public void Resume_WithOnlyAnEmptyChunkSaved_KeepsTheChunkSize()
        {
            UpdateInfo info = Serve(1001, ("upd-a.bin", 2500), ("upd-c.txt", 0));
            Download(info.FileList, out _);
            foreach (string name in new[] { "f-1-0.temp", "f-1-1.temp", "f-1-2.temp" })
                File.Delete(Record(name));

            List<string> fetched = Download(DownFileServer.m_helper.GetUpdateInfo().FileList, out Exception error);

            Assert.Null(error);
            // File 1 of 2500 bytes must still split into three 1000-byte chunks, 1-0 to 1-2,
            // beside the single chunk 2-0 of the 0-byte file.
            Assert.Equal(new[] { "1-0", "1-1", "1-2", "2-0" }, fetched);
            AssertJoined(1, "upd-a.bin");
            Assert.Empty(File.ReadAllBytes(Path.Combine(m_appDir, "updateDowns", "Files", "2.temp")));
        }

        [Fact]
        public void ChunkAnsweredNotOk_RaisesExcaptionEvent()
        {
            UpdateInfo info = Serve(1001, ("upd-a.bin", 2500), ("upd-b.bin", 2500));
            // Removing the second file after Serve makes the listener refuse its chunks, while
            // file 1's three chunks still arrive.
            File.Delete(Path.Combine(m_serverDir, "upd-b.bin"));

            List<string> fetched = Download(info.FileList, out Exception error);

            Assert.Equal(new[] { "1-0", "1-1", "1-2" }, fetched);
            Assert.Contains("refused chunk 0 of file 2", error.Message);
        }
    }
}
