/*
 * Reads and writes biometric-template rows on a device, all against the biotemplate table.
 * ObjBioTemplate objects are turned into text and passed to the device server inherited from
 * BaseServer. Each record becomes Key=value pairs joined by tabs, and list operations join records
 * with CRLF so several go out in one call. Counting and deleting call the device server directly,
 * while reading goes through the inherited GetList and keeps only ObjBioTemplate results. Every
 * method catches exceptions from the device call and returns -999 instead, so callers check the
 * int rather than catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBMEVAN.MachinesManager.Data
{
    /// <summary>
    /// 生物模板DAL
    /// </summary>
    public class BioTemplateDal : BaseServer, OBMEVAN.Data.IDAL.PullSDK.IBioTemplate
    {
        /// <summary>
        /// Returned for null or empty input and whenever a device call throws; the exception is
        /// discarded, so its cause is lost.
        /// </summary>
        private int m_errorNo = -999;
        private string tableName = "biotemplate";

        /// <summary>
        /// Reads and writes the biotemplate table of the device.
        /// </summary>
        public BioTemplateDal(OBMEVAN.Framework.IApplication ia)
            : base(ia)
        {
        }

        /// <summary>
        /// 内部读写生成新的生物模板记录
        /// </summary>
        public int Add(OBMEVAN.Data.Model.PullSDK.ObjBioTemplate model)
        {
            try
            {
                StringBuilder Sb = new StringBuilder();
                // Fields are written in a fixed order with no trailing separator. A null value
                // concatenates as nothing, giving for example Pin= with an empty value.
                Sb.Append("Pin=" + model.Pin + "\t");
                Sb.Append("ValidFlag=" + model.ValidFlag + "\t");
                Sb.Append("IsDuress=" + model.IsDuress + "\t");
                Sb.Append("Type=" + model.Type + "\t");
                Sb.Append("MajorVer=" + model.MajorVer + "\t");
                Sb.Append("MinorVer=" + model.MinorVer + "\t");
                Sb.Append("Format=" + model.Format + "\t");
                Sb.Append("No=" + model.No + "\t");
                Sb.Append("Index=" + model.Index + "\t");
                Sb.Append("Tmp=" + model.Tmp);
                // The third argument is passed empty, and the device server's return code is
                // passed back unchanged.
                int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                return ret;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写生成新的生物模板记录(一次写入整个列表)
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate> list)
        {
            // A null or empty list returns -999 without contacting the device.
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjBioTemplate modelTmp = null;

                try
                {
                    StringBuilder Sb = new StringBuilder();
                    for (int i = 0; i < list.Count; i++)
                    {
                        modelTmp = list[i];
                        Sb.Append("Pin=" + modelTmp.Pin + "\t");
                        Sb.Append("ValidFlag=" + modelTmp.ValidFlag + "\t");
                        Sb.Append("IsDuress=" + modelTmp.IsDuress + "\t");
                        Sb.Append("Type=" + modelTmp.Type + "\t");
                        Sb.Append("MajorVer=" + modelTmp.MajorVer + "\t");
                        Sb.Append("MinorVer=" + modelTmp.MinorVer + "\t");
                        Sb.Append("Format=" + modelTmp.Format + "\t");
                        Sb.Append("No=" + modelTmp.No + "\t");
                        Sb.Append("Index=" + modelTmp.Index + "\t");
                        // Each record ends in CRLF, so two records make two lines, sent together
                        // in one SetDeviceData call. A null entry throws inside the try and yields
                        // -999.
                        Sb.Append("Tmp=" + modelTmp.Tmp + "\r\n");
                    }
                    int ret = m_devServer.SetDeviceData(tableName, Sb.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 获取所有生物模板记录的集合
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate> GetList(ref int ret)
        {
            return GetList("", "", ref ret);
        }

        /// <summary>
        /// 根据过滤条件和选项得到生物模板记录的集合
        /// </summary>
        /// <param name="filter">过滤条件</param>
        /// <param name="options">选项</param>
        public List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate> GetList(string filter, string options, ref int ret)
        {
            // ret is filled by the inherited reader through the ref argument.
            List<object> lstObj = GetList(filter, options, tableName, ref ret);
            // Returns null, not an empty list, when nothing comes back. Entries that are not
            // ObjBioTemplate are dropped without notice.
            if (lstObj != null && lstObj.Count > 0)
            {
                List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate> lst = new List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate>();
                for (int i = 0; i < lstObj.Count; i++)
                {
                    OBMEVAN.Data.Model.PullSDK.ObjBioTemplate tempModel = lstObj[i] as OBMEVAN.Data.Model.PullSDK.ObjBioTemplate;
                    if (tempModel != null)
                    {
                        lst.Add(tempModel);
                    }
                }
                return lst;
            }
            else
                return null;
        }

        /// <summary>
        /// 根据过滤条件得到某一类型的生物模板(每行过滤条件都加上类型)
        /// </summary>
        public List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate> GetList(string filter, string options, OBMEVAN.Data.Model.BioTemplateType bioType, ref int ret)
        {
            string typeFilter = "Type=" + (int)bioType;
            StringBuilder Sb = new StringBuilder();
            // Splitting on both CR and LF with empty entries removed drops blank lines, so a
            // filter made only of line breaks counts as no filter.
            string[] lines = (filter ?? "").Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                // Example: filter lines Pin=1 and Pin=2 with a type whose int value is 2 become
                // Pin=1, tab, Type=2, CRLF, then Pin=2, tab, Type=2, CRLF.
                Sb.Append(lines[i] + "\t" + typeFilter + "\r\n");
            }
            // With no filter lines the type condition alone is sent, so every template of that
            // type is requested.
            return GetList(lines.Length > 0 ? Sb.ToString() : typeFilter, options, ref ret);
        }

        /// <summary>
        /// Hands the base class a new, empty ObjBioTemplate on every call.
        /// </summary>
        public override object GetModelEvent()
        {
            OBMEVAN.Data.Model.PullSDK.ObjBioTemplate model = new OBMEVAN.Data.Model.PullSDK.ObjBioTemplate();
            return model;
        }

        /// <summary>
        /// 检查所有记录的数目
        /// </summary>
        public int GetAllCount()
        {
            try
            {
                // Empty filter and options ask for a count of every row in the table; an exception
                // returns -999.
                int count = m_devServer.GetDeviceDataCount(tableName, "", "");
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 检查符合过滤条件的记录数目
        /// </summary>
        public int GetAllCount(string filter, string options)
        {
            try
            {
                int count = m_devServer.GetDeviceDataCount(tableName, filter, options);
                return count;
            }
            catch { return m_errorNo; }
        }

        /// <summary>
        /// 内部读写删除生物模板记录
        /// </summary>
        public int Delete(OBMEVAN.Data.Model.PullSDK.ObjBioTemplate model)
        {
            if (model != null)
            {
                // Only Pin, Type, No and Index identify the row to delete; the other fields of the
                // model are ignored.
                StringBuilder filter = new StringBuilder();
                filter.Append("Pin=" + model.Pin + "\t");
                filter.Append("Type=" + model.Type + "\t");
                filter.Append("No=" + model.No + "\t");
                filter.Append("Index=" + model.Index);

                try
                {
                    int ret = m_devServer.DeleteDeviceData(tableName, filter.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 内部读写删除生物模板记录(列表中每条记录一行过滤条件; 跳过键值为空的记录)
        /// </summary>
        public int Delete(List<OBMEVAN.Data.Model.PullSDK.ObjBioTemplate> list)
        {
            if (list != null && list.Count > 0)
            {
                OBMEVAN.Data.Model.PullSDK.ObjBioTemplate modelTmp = null;

                StringBuilder filter = new StringBuilder();
                for (int i = 0; i < list.Count; i++)
                {
                    modelTmp = list[i];
                    // A record is skipped when any key value converts to null or empty. A null
                    // entry in the list throws here, outside any try, so that exception reaches
                    // the caller.
                    if (!string.IsNullOrEmpty(Convert.ToString(modelTmp.Pin)) && !string.IsNullOrEmpty(Convert.ToString(modelTmp.Type)) && !string.IsNullOrEmpty(Convert.ToString(modelTmp.No)) && !string.IsNullOrEmpty(Convert.ToString(modelTmp.Index)))
                    {
                        filter.Append("Pin=" + modelTmp.Pin + "\t");
                        filter.Append("Type=" + modelTmp.Type + "\t");
                        filter.Append("No=" + modelTmp.No + "\t");
                        filter.Append("Index=" + modelTmp.Index + "\r\n");
                    }
                }
                // 没有可删除的记录时不发送空条件(空条件会清除全部记录)
                if (filter.Length == 0)
                    return m_errorNo;
                try
                {
                    int ret = m_devServer.DeleteDeviceData(tableName, filter.ToString(), "");
                    return ret;
                }
                catch { return m_errorNo; }
            }
            else
                return m_errorNo;
        }

        /// <summary>
        /// 内部读写删除生物模板记录（清除全部记录）
        /// </summary>
        public int Delete()
        {
            try
            {
                int ret = m_devServer.DeleteDeviceData(tableName, "", "");
                return ret;
            }
            catch { return m_errorNo; }
        }
    }
}
