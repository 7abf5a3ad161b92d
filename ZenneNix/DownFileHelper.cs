using System;
using System.Net;

namespace ZenneNix
{
    /// <summary>
    /// Settings shared by every DownFileServer (DownFileServer.m_helper), and the two requests to
    /// the update server.
    /// </summary>
    public class DownFileHelper
    {
        private int m_ver = 1000;

        public int Ver
        {
            get { return m_ver; }
            set { m_ver = value; }
        }
        private int m_rangeSize = 64 * 1024;

        /// <summary>
        /// 每块大小 (64 KB until set)
        /// </summary>
        public int RangeSize
        {
            get { return m_rangeSize; }
            set { m_rangeSize = value; }
        }
        private int m_lan;

        public int Lan
        {
            get { return m_lan; }
            set { m_lan = value; }
        }
        private string m_getFileInfoUrl;

        public string GetFileInfoUrl
        {
            get { return m_getFileInfoUrl; }
            set { m_getFileInfoUrl = value; }
        }
        private string m_getUpdateInfoUrl;

        public string GetUpdateInfoUrl
        {
            get { return m_getUpdateInfoUrl; }
            set { m_getUpdateInfoUrl = value; }
        }

        /// <summary>
        /// Asks GetFileInfoUrl for chunk index of a file, RangeSize bytes long.
        /// </summary>
        public DownFileInfo GetFileInfo(int fileID, int index)
        {
            string url = GetFileInfoUrl + "?fileid=" + fileID + "&index=" + index + "&size=" + RangeSize + "&ver=" + Ver + "&lan=" + Lan;
            return DownFileInfo.GetModel(Request(url));
        }

        /// <summary>
        /// Asks GetUpdateInfoUrl for the files that update version Ver; none when it is current.
        /// </summary>
        public UpdateInfo GetUpdateInfo()
        {
            string url = GetUpdateInfoUrl + "?ver=" + Ver + "&lan=" + Lan;
            return UpdateInfo.GetModel(Request(url));
        }

        private static byte[] Request(string url)
        {
            using (WebClient client = new WebClient())
            {
                return client.DownloadData(url);
            }
        }
    }
}
