using System;
using System.Collections.Generic;

namespace ZenneNix
{
    /// <summary>
    /// Downloads the files of one DownServer thread, chunk by chunk, and joins each file into
    /// updateDowns\Files when its last chunk is in. Chunks already in FileModel.DownFiles (saved
    /// by an earlier run) are not fetched again.
    /// </summary>
    public class DownFileServer
    {
        /// <summary>
        /// Shared by every server: version, chunk size, language and the server's addresses.
        /// </summary>
        public static DownFileHelper m_helper = new DownFileHelper();

        private volatile bool m_isStop = false;
        private volatile bool m_isfinish = false;
        private int m_index;

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
        List<FileModel> m_fileList = new List<FileModel>();
        public List<FileModel> FileList
        {
            get
            {
                return m_fileList;
            }
        }
        public delegate void GetFileHandle(FileModel file, DownFileInfo info);
        public event GetFileHandle GetFileEvent = null;
        public event EventHandler FilishEvent = null;
        /// <summary>
        /// The exception is the sender.
        /// </summary>
        public event EventHandler ExcaptionEvent = null;

        public void Stop()
        {
            m_isStop = true;
        }
        public bool IsFinish()
        {
            return m_isfinish;
        }

        /// <summary>
        /// Thread body: returns when every file is joined, on Stop, or after an error.
        /// </summary>
        public void Start()
        {
            try
            {
                for (int i = 0; i < m_fileList.Count; i++)
                {
                    FileModel file = m_fileList[i];
                    List<DownFileInfo> infos = new List<DownFileInfo>();
                    int index = 0;
                    while (true)
                    {
                        if (m_isStop)
                            return;
                        DownFileInfo info = null;
                        if (!file.DownFiles.TryGetValue(index, out info))
                        {
                            info = m_helper.GetFileInfo(file.FileID, index);
                            if (info == null || info.IsOK != 1)
                            {
                                throw new Exception("update server refused chunk " + index + " of file " + file.FileID);
                            }
                            info.FileID = file.FileID;
                            info.RangeIndex = index;
                            file.DownFiles[index] = info;
                            if (GetFileEvent != null)
                            {
                                GetFileEvent(file, info);
                            }
                        }
                        infos.Add(info);
                        if (info.IsFinish == 1)
                            break;
                        index++;
                    }
                    if (!FileHelper.SaveFile(file, infos))
                    {
                        throw new Exception("cannot join file " + file.FileID);
                    }
                }
                m_isfinish = true;
                if (FilishEvent != null)
                {
                    FilishEvent(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                if (ExcaptionEvent != null)
                {
                    ExcaptionEvent(ex, EventArgs.Empty);
                }
            }
        }
    }
}
