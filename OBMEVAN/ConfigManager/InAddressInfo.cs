/*
 * Maps input address ids to display names, filling a shared static table with built-in names on
 * first use and replacing each with a localized name from the InAddress language section when one
 * exists.
 */
using System.Collections.Generic;

namespace OBMEVAN.ConfigManager
{
    public class InAddressInfo
    {
        /// <summary>
        /// Shared for the whole process; an empty dictionary signals that Load has not run yet.
        /// </summary>
        private static Dictionary<int, string> m_dic = new Dictionary<int, string>();

        public static void Load()
        {
                        // Loading happens once, because the defaults make the count nonzero, so
                        // later calls neither reread nor relocalize.
                        if (m_dic.Count == 0)
            {
                m_dic.Add(-1, "无");
                m_dic.Add(1, "辅助输入1");
                m_dic.Add(2, "辅助输入2");
                m_dic.Add(3, "辅助输入3");
                m_dic.Add(4, "辅助输入4");
                m_dic.Add(9, "辅助输入9");
                m_dic.Add(10, "辅助输入10");
                m_dic.Add(11, "辅助输入11");
                m_dic.Add(12, "辅助输入12");
                m_dic.Add(409, "辅助输入5");
                m_dic.Add(410, "辅助输入6");
                m_dic.Add(411, "辅助输入7");
                m_dic.Add(412, "辅助输入8");

                // When an InAddress section exists, each key's text is looked up; a non-empty
                // result replaces the default, and a missing one is written back with the default
                // before LanguageHelper.Save is called.
                System.Xml.XmlNode root = global::Utils.LanguageHelper.GetRootNode("InAddress");
                if (root != null)
                {
                    // New names go into a separate dictionary because assigning into m_dic while
                    // enumerating it would throw InvalidOperationException.
                    Dictionary<int, string> newDic = new Dictionary<int, string>();
                    foreach (KeyValuePair<int, string> kp in m_dic)
                    {
                        string strName = global::Utils.LanguageHelper.GetAddNodeValueByName(kp.Key.ToString(), root, false);
                        if (!string.IsNullOrEmpty(strName))
                        {
                            newDic.Add(kp.Key, strName);
                        }
                        else
                        {
                            newDic.Add(kp.Key, kp.Value);
                            global::Utils.LanguageHelper.SetAddNodeValue(kp.Key.ToString(), kp.Value, root, false);
                        }
                    }
                    global::Utils.LanguageHelper.Save();
                    foreach (KeyValuePair<int, string> kp in newDic)
                    {
                        m_dic[kp.Key] = kp.Value;
                    }
                }
            }
        }

        public static Dictionary<int, string> GetDic()
        {
            // Returns the shared dictionary itself, so changes a caller makes are seen by every
            // later GetInfo.
            Load();
            return m_dic;
        }

        public static string GetInfo(int inAddressInfoId)
        {
            int key = inAddressInfoId;
            Load();
            if (m_dic.ContainsKey(key))
            {
                return m_dic[key];
            }
            else
            {
                // Ids not in the table, for example 5, return the text ShowMsgInfos gives for
                // SUnknownError.
                return global::Utils.ShowMsgInfos.GetInfo("SUnknownError", "未知错误");
            }
        }
    }
}
