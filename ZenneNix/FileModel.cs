/*
 * Holds one file's descriptive fields and the chunks downloaded for it, and turns the fields into
 * bytes and back. GetByteInfos writes the fields into a scratch buffer, then wraps them behind a
 * leading int written as zero. GetModelEx reads that int and the wrapped block, and GetModel
 * parses the fields in the order they were written. DownFiles is not part of the byte form.
 */
using System.Collections.Generic;
using System.Text;


namespace ZenneNix
{
    public class FileModel
    {

        /// <summary>
        /// 设置字符串编码
        /// </summary>
        private static System.Text.Encoding m_enc = System.Text.Encoding.Unicode;
        /// <summary>
        /// Shared by all instances and used both for writing and reading strings, so bytes written
        /// under one encoding must be read back with the same one.
        /// </summary>
        public static System.Text.Encoding Enc
        {
            get
            {
                return m_enc;
            }
            set
            {
                m_enc = value;
            }
        }
        private int m_fileID;

        public int FileID
        {
            get { return m_fileID; }
            set { m_fileID = value; }
        }
        private string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        private string m_fileName;

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }
        private int m_fileType;

        public int FileType
        {
            get { return m_fileType; }
            set { m_fileType = value; }
        }
        private int m_fileSize;

        public int FileSize
        {
            get { return m_fileSize; }
            set { m_fileSize = value; }
        }
        private int m_fileZipSize;

        public int FileZipSize
        {
            get { return m_fileZipSize; }
            set { m_fileZipSize = value; }
        }
        private int m_fileFormat;

        public int FileFormat
        {
            get { return m_fileFormat; }
            set { m_fileFormat = value; }
        }
        private string m_fileUrl;

        public string FileUrl
        {
            get { return m_fileUrl; }
            set { m_fileUrl = value; }
        }
        private string m_filePath;

        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        /// <summary>
        /// Fields are written in a fixed order that GetModel reads back in the same order, so
        /// adding or moving a field means changing both methods. The scratch buffer is 10 KB, and
        /// only its first offset bytes are copied out.
        /// </summary>
        public byte[] GetByteInfos()
        {
            byte[] buffer = new byte[1024 * 10];
            int offset = 0;
            DataConvertHelper.AppInt(ref buffer, ref offset, this.FileID);
            DataConvertHelper.AppString(ref buffer, ref offset, this.Name,Enc);
            DataConvertHelper.AppString(ref buffer, ref offset, this.FileName,Enc);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.FileType);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.FileSize);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.FileZipSize);
            DataConvertHelper.AppInt(ref buffer, ref offset, this.FileFormat);
            DataConvertHelper.AppString(ref buffer, ref offset, this.FileUrl,Enc);
            DataConvertHelper.AppString(ref buffer, ref offset, this.FilePath,Enc);

            // Eight bytes beyond the field data are set aside for the leading int and what
            // AppBytes writes with the copied block.
            byte[] data = new byte[offset + 8];
            int ds = 0;
            DataConvertHelper.AppInt(ref data, ref ds, 0);
            DataConvertHelper.AppBytes(ref data, ref ds, buffer, 0, offset);
            return data;
        }
        /// <summary>
        /// Chunks keyed by range index; BackInit fills it with restored chunks, and GetByteInfos
        /// leaves it out.
        /// </summary>
        Dictionary<int, DownFileInfo> m_downFiles = new Dictionary<int, DownFileInfo>();
        public Dictionary<int, DownFileInfo> DownFiles
        {
            get
            {
                return m_downFiles;
            }
        }
        /// <summary>
        /// Reverses GetByteInfos: the leading int is read and set aside, then the wrapped byte
        /// block is handed to GetModel.
        /// </summary>
        public static FileModel GetModelEx(byte[] dataBuffer)
        {
            int offset = 0;
            int rs = 0;
            DataConvertHelper.GetInt(ref dataBuffer, ref offset, out rs);
            byte[] data = null;
            DataConvertHelper.GetBytes(ref dataBuffer, ref offset, out data);
            return GetModel(data);
        }
        /// <summary>
        /// Expects the bare field bytes, without the wrapping that GetByteInfos adds; the returned
        /// model starts with an empty DownFiles.
        /// </summary>
        public static FileModel GetModel(byte[] dataBuffer)
        {
            FileModel m_infos = new FileModel();
            int offset = 0;
            m_infos.FileID = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_infos.Name = DataConvertHelper.GetString(ref dataBuffer, ref offset, m_enc);
            m_infos.FileName = DataConvertHelper.GetString(ref dataBuffer, ref offset, m_enc);
            m_infos.FileType = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_infos.FileSize = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_infos.FileZipSize = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_infos.FileFormat = DataConvertHelper.GetInt(ref dataBuffer, ref offset);
            m_infos.FileUrl = DataConvertHelper.GetString(ref dataBuffer, ref offset, m_enc);
            m_infos.FilePath = DataConvertHelper.GetString(ref dataBuffer, ref offset, m_enc);
            return m_infos;
        }
    }

}
