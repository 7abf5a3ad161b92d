/*
 * Splits a list of files across worker threads, one download server per thread, and passes the
 * servers' chunk, error and finish events on to its own subscribers. OnStart sets the shared
 * DownFileServer.m_helper settings, builds the servers and threads, restores saved chunks through
 * BackInit, saves the file models, deals the files out round-robin and starts the threads. Each
 * thread runs Start, which hooks the server's events to this class before starting it. Once every
 * server reports finished, FilishEvent is raised and IsFinish turns true, which lets the next
 * OnStart build a fresh set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace ZenneNix
{
    public class DownServer
    {
        private int m_theadCount = 1;
        private bool m_isfinish = false;
        /// <summary>
        /// Values of zero or below are ignored, so the count stays at least 1; it is read only when
        /// OnStart builds a new set.
        /// </summary>
        public int TheadCount
        {
            get
            {
                return m_theadCount;
            }
            set
            {
                if (value > 0)
                {
                    m_theadCount = value;
                }
            }
        }
        /// <summary>
        /// Blocks the caller for one second after asking each server to stop; the thread and server
        /// lists and the finish flag are left unchanged.
        /// </summary>
        public void OnStop()
        {
            for (int i = 0; i < servers.Count; i++)
            {
                servers[i].Stop();
            }
            System.Threading.Thread.Sleep(1000);
        }
        public bool IsFinish()
        {
            return m_isfinish;
        }
        public delegate void GetFileHandle(FileModel file, DownFileInfo info);
        public event GetFileHandle GetFileEvent = null;
        public event EventHandler FilishEvent = null;
        public event EventHandler ExcaptionEvent = null;
        List<FileModel> m_fileList = new List<FileModel>();
        public List<FileModel> FileList
        {
            get
            {
                return m_fileList;
            }
        }
        /// <summary>
        /// An empty file list makes this a no-op. Servers and threads are built only while the
        /// thread list is empty, so a call during a run adds nothing.
        /// </summary>
        public void OnStart(int ver, int size, int lan, string getFileUrl, string updateUrl)
        {
            if (m_fileList.Count <= 0)
                return;
            if (m_isfinish && theads.Count > 0)
            {
                theads.Clear();
                servers.Clear();
            }
            m_isfinish = false;
            if (theads.Count == 0)
            {
                DownFileServer.m_helper.Ver = ver;
                DownFileServer.m_helper.RangeSize = size;
                DownFileServer.m_helper.Lan = lan;
                DownFileServer.m_helper.GetFileInfoUrl = getFileUrl;
                DownFileServer.m_helper.GetUpdateInfoUrl = updateUrl;
                 servers.Clear();
                for (int i = 0; i < m_theadCount; i++)
				{
                    DownFileServer item = new DownFileServer();
                    item.Index = i;
                    servers.Add(item);
                    Thread tmp = new Thread(Start);
                    theads.Add(tmp);
				}
                // BackInit runs after the settings above because it may replace RangeSize, and
                // before the files are dealt out so the restored chunks are already in the file
                // models the servers receive.
                BackInit();
                SaveFileModel();
                for (int i = 0; i < m_fileList.Count; i++)
				{
                    // Round-robin: with 3 threads and 7 files, server 0 gets files 0, 3, 6, server
                    // 1 gets 1, 4 and server 2 gets 2, 5.
                    int sindex = i % TheadCount;
                    if (sindex < servers.Count)
                    {
                        servers[sindex].FileList.Add(m_fileList[i]);
                    }
				}
                for (int i = 0; i < theads.Count; i++)
                {
                    theads[i].Start(i);
                }
            }
        }
        List<DownFileServer> servers = new List<DownFileServer>();
        List<Thread> theads = new List<Thread>();
        /// <summary>
        /// Thread entry point that picks its server from the index given to Thread.Start, ignoring
        /// a null or out-of-range index; events are hooked before the server starts.
        /// </summary>
        private void Start(object index)
        {
            if (index != null)
            {
                int serverIndex = int.Parse(index.ToString());
                if (servers.Count > serverIndex && serverIndex >= 0)
                {
                    DownFileServer tmp = servers[serverIndex];
                    tmp.FilishEvent += new EventHandler(DownServer_FilishEvent);
                    tmp.GetFileEvent += new DownFileServer.GetFileHandle(DownServer_GetFileEvent);
                    tmp.ExcaptionEvent += new EventHandler(DownServer_ExcaptionEvent);
                    tmp.Start();
                }
            }
        }

        void DownServer_ExcaptionEvent(object sender, EventArgs e)
        {
            if (ExcaptionEvent != null)
            {
                this.ExcaptionEvent(sender, e);
            }
        }

        /// <summary>
        /// Chunks with a null file or info are dropped; the others are saved through FileHelper
        /// before subscribers hear of them.
        /// </summary>
        void DownServer_GetFileEvent(FileModel file,DownFileInfo info)
        {
            if (file!=null&&info!=null)
            {
                FileHelper.SaveDownFileInfo(info);
                if (GetFileEvent != null)
                {
                    GetFileEvent(file, info);
                }
            }
        }
        /// <summary>
        /// Runs each time a server finishes, but raises FilishEvent only when all servers report
        /// IsFinish; FilishEvent fires before m_isfinish is set, so a handler calling IsFinish
        /// still sees false.
        /// </summary>
        void DownServer_FilishEvent(object sender, EventArgs e)
        {
            bool bfilish = true;
            for (int i = 0; i < servers.Count; i++)
			{
			    if( !servers[i].IsFinish())
                {
                    bfilish = false;
                    break;
                }
			}
            if (bfilish)
            {
                if (FilishEvent != null)
                {
                    FilishEvent(this, null);
                }
                m_isfinish = true;
            }
        }
        /// <summary>
        /// Restores chunks only when the saved file models equal the current list. A chunk is
        /// skipped when its data is empty, when it is unfinished and its data length differs from
        /// its RangeSize, or when its RangeSize differs from the first accepted one: sizes 4096,
        /// 4096, 8192 keep the first two. An index already in DownFiles keeps its first entry, and
        /// chunks with no matching FileID are dropped.
        /// </summary>
        void BackInit()
        {
            List<FileModel> m_list=m_fileList;
            List<FileModel> filelist = FileHelper.GetFileModelsEx();
            if (filelist != null && UpdateInfo.IsEqlFileModels(filelist, m_list))
            {
                List<DownFileInfo> infolist = FileHelper.GetDownFileInfosEx();
                if (infolist != null && infolist.Count > 0)
                {
                    int rangsize = 0;
                    for (int i = 0; i < infolist.Count; i++)
                    {
                        if (infolist[i].Data == null || infolist[i].Data.Length == 0)
                            continue;
                        if (infolist[i].IsFinish == 0 && infolist[i].Data.Length != infolist[i].RangeSize)
                        {
                            continue;
                        }
                        //检查包大小是否一致
                        if (rangsize == 0)
                            rangsize = infolist[i].RangeSize;
                        else if (rangsize != infolist[i].RangeSize)
                        {
                            continue;
                        }
                        for (int j = 0; j < m_list.Count; j++)
                        {
                            if (m_list[j].FileID == infolist[i].FileID)
                            {
                                if (!m_list[j].DownFiles.ContainsKey(infolist[i].RangeIndex))
                                {
                                    m_list[j].DownFiles.Add(infolist[i].RangeIndex, infolist[i]);
                                }
                                break;
                            }
                        }
                    }
                    // The size passed to OnStart is replaced with the size shared by the accepted
                    // saved chunks, when any was accepted.
                    if (rangsize > 0)
                        DownFileServer.m_helper.RangeSize = rangsize;
                }
            }
        }

        void SaveFileModel()
        {
            for (int i = 0; i < m_fileList.Count; i++)
			{
                FileHelper.SaveFileModel(m_fileList[i]);
			}
        }
    }
}
