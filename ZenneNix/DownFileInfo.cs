using System;

namespace ZenneNix
{
    /// <summary>
    /// One chunk of an update file, as the update server answers it and as it is kept under
    /// updateDowns\FileInfos. GetByteInfos and GetModel are exact inverses.
    /// </summary>
    public class DownFileInfo
    {
        private int m_fileID;

        public int FileID
        {
            get { return m_fileID; }
            set { m_fileID = value; }
        }
        private int m_rangeIndex;

        public int RangeIndex
        {
            get { return m_rangeIndex; }
            set { m_rangeIndex = value; }
        }
        private int m_rangeSize;

        public int RangeSize
        {
            get { return m_rangeSize; }
            set { m_rangeSize = value; }
        }
        private int m_ver;

        public int Ver
        {
            get { return m_ver; }
            set { m_ver = value; }
        }
        private int m_isOK;

        public int IsOK
        {
            get { return m_isOK; }
            set { m_isOK = value; }
        }
        private int m_isFinish;

        /// <summary>
        /// 1 on the last chunk of a file.
        /// </summary>
        public int IsFinish
        {
            get { return m_isFinish; }
            set { m_isFinish = value; }
        }
        private byte[] m_data;

        public byte[] Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        /// <summary>
        /// FileID, RangeIndex, RangeSize, Ver, IsOK, IsFinish, then Data with its length in front;
        /// the buffer is sized from Data, so 28 bytes plus the data.
        /// </summary>
        public byte[] GetByteInfos()
        {
            int len = this.Data == null ? 0 : this.Data.Length;
            byte[] buffer = new byte[28 + len];
            int offset = 0;
            DataConvertHelper.AppInt(ref buffer, ref offset, this.FileID);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.RangeIndex);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.RangeSize);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.Ver);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.IsOK);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.IsFinish);
            DataConvertHelper.AppBytes(ref buffer, ref offset, this.Data);
            return buffer;
        }

        /// <summary>
        /// Reads what GetByteInfos writes. Returns null when the buffer is shorter than the fields
        /// or than the data length it names. Empty data comes back as null.
        /// </summary>
        public static DownFileInfo GetModel(byte[] dataBuffer)
        {
            if (dataBuffer == null || dataBuffer.Length < 28)
                return null;
            DownFileInfo m_info = new DownFileInfo();
            int offset = 0;
            m_info.FileID = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_info.RangeIndex = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_info.RangeSize = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_info.Ver = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_info.IsOK = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_info.IsFinish = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            int pot = offset;
            int len = DataConvertHelper.GetInt(ref dataBuffer, ref pot);
            if (len < 0 || len > dataBuffer.Length - pot)
                return null;
            m_info.Data = DataConvertHelper.GetBytes(ref dataBuffer, ref offset);
            return m_info;
        }
    }
}
