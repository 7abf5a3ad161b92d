using System;
using System.Collections.Generic;

namespace ZenneNix
{
    /// <summary>
    /// The update server's answer: the new version and the files that make it up.
    /// </summary>
    public class UpdateInfo
    {
        private int m_ver;

        /// <summary>
        /// 新版本号，安装完成后写回 AppSite
        /// </summary>
        public int Ver
        {
            get { return m_ver; }
            set { m_ver = value; }
        }
        List<FileModel> m_fileList = new List<FileModel>();
        public List<FileModel> FileList
        {
            get
            {
                return m_fileList;
            }
        }

        /// <summary>
        /// Reads [int Ver][int n], then n files, each as [int len] and the bytes of
        /// FileModel.GetByteInfos. Returns null on a short buffer.
        /// </summary>
        public static UpdateInfo GetModel(byte[] dataBuffer)
        {
            UpdateInfo m_info = new UpdateInfo();
            int offset = 0;
            int ver = 0;
            int count = 0;
            if (!DataConvertHelper.GetInt(ref dataBuffer, ref offset, out ver) || !DataConvertHelper.GetInt(ref dataBuffer, ref offset, out count))
                return null;
            m_info.Ver = ver;
            for (int i = 0; i < count; i++)
            {
                byte[] data = null;
                if (!DataConvertHelper.GetBytes(ref dataBuffer, ref offset, out data))
                    return null;
                m_info.FileList.Add(FileModel.GetModelEx(data));
            }
            return m_info;
        }

        /// <summary>
        /// True when both lists hold the same files: matched by FileID in any order, with every
        /// field equal. A null list or a null entry never matches.
        /// </summary>
        public static bool IsEqlFileModels(List<FileModel> saved, List<FileModel> current)
        {
            if (saved == null || current == null || saved.Count != current.Count)
                return false;
            for (int i = 0; i < current.Count; i++)
            {
                if (current[i] == null || saved[i] == null)
                    return false;
            }
            for (int i = 0; i < current.Count; i++)
            {
                FileModel model = saved.Find(m => m.FileID == current[i].FileID);
                if (model == null)
                    return false;
                byte[] a = model.GetByteInfos();
                byte[] b = current[i].GetByteInfos();
                if (a.Length != b.Length)
                    return false;
                for (int j = 0; j < a.Length; j++)
                {
                    if (a[j] != b[j])
                        return false;
                }
            }
            return true;
        }
    }
}
