/*
 * Keeps application settings in an XML file beside the executable, stored as "add" elements with
 * name and value attributes under a root element. Loading reads that file, or builds an in-memory
 * document holding only a systemName entry when the file is absent. Reads and writes go through
 * GetNodeValueByName and SetNodeValue, which match names case-insensitively, and the Ver, Lan,
 * GetFileUrl and UpdateUrl properties wrap them with defaults. Changes stay in memory until Save
 * writes the document back to the path chosen by load.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace ZenneNix
{
    public class AppSite
    {
        /// <summary>
        /// Set by the constructor as well as by Instance, so the most recently constructed AppSite
        /// becomes the shared one that Ver and Lan read and write.
        /// </summary>
        private static AppSite _instance = null;
        private XmlDocument doc = null;
        /// <summary>
        /// Stays empty until load runs; Save writes to whatever path is held here.
        /// </summary>
        private string url = "";
        public static AppSite Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AppSite();
                }

                return _instance;
            }

        }

        public AppSite()
        {
            _instance = this;
            load();
        }

        public void load()
        {
            // Guards so a second call to load keeps the in-memory document and any unsaved
            // changes.
            if (doc == null)
            {
                doc = new XmlDocument();
                // For an executable in C:\App this gives C:\App\AppSite.Xml.
                url = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "AppSite.Xml";
                if (File.Exists(url))
                {
                    doc.Load(url);
                }
                else
                {
                    // The built document is not written to disk here; the file only appears after
                    // Save.
                    string strXml = "<root>";
                    strXml += "<add name=\"systemName\" " + "value=\"" + "" + "\"/>";
                    strXml += "</root>";
                    doc.LoadXml(strXml);

                }
            }
        }

        /// <summary>
        /// Only direct children of the root are checked, and the first attribute is taken as the
        /// name and the second as the value whatever they are called. A missing entry and an empty
        /// value both return an empty string.
        /// </summary>
        public string GetNodeValueByName(string nodeName)
        {
            XmlElement xmlElement = doc.DocumentElement;
            if (xmlElement != null)
            {
                XmlNodeList nodeList = xmlElement.ChildNodes;
                if (nodeList != null && nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        // Text and comment nodes have null Attributes and are skipped, as are
                        // elements with other than exactly two attributes.
                        if (nodeList[i].Attributes != null && nodeList[i].Attributes.Count == 2)
                        {
                            // Both sides are lowercased, so asking for "VER" matches an entry
                            // named "ver".
                            if (nodeList[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                            {
                                return nodeList[i].Attributes[1].Value;
                            }
                        }
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the first matching entry is changed; if none matches, a new add element is appended
        /// with the name in the caller's casing.
        /// </summary>
        public void SetNodeValue(string nodeName, string nodeValue)
        {
            XmlElement xmlElement = doc.DocumentElement;
            if (xmlElement != null)
            {
                XmlNodeList nodeList = xmlElement.ChildNodes;
                bool can_find_node = false;
                if (nodeList != null && nodeList.Count > 0)
                {
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        if (nodeList[i].Attributes != null && nodeList[i].Attributes.Count == 2)
                        {
                            if (nodeList[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                            {
                                nodeList[i].Attributes[1].Value = nodeValue;
                                can_find_node = true;
                                break;
                            }
                        }
                    }
                }
                if (!can_find_node)
                {
                    XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "add", "");
                    XmlAttribute xmlAttr = doc.CreateAttribute("name");
                    xmlAttr.Value = nodeName;
                    newNode.Attributes.Append(xmlAttr);
                    xmlAttr = doc.CreateAttribute("value");
                    xmlAttr.Value = nodeValue;
                    newNode.Attributes.Append(xmlAttr);
                    xmlElement.AppendChild(newNode);
                }
            }
        }

        /// <summary>
        /// 获取或设置当前软件的版本
        /// </summary>
        public int Ver
        {
            get
            {
                // A missing or empty entry is written back as "1000"; text that is not an integer
                // makes int.Parse throw, and the empty catch leaves the result at 1000.
                int ver = 1000;
                string temp = Instance.GetNodeValueByName("ver");
                if (string.IsNullOrEmpty(temp))
                {
                    temp = "1000";
                    Instance.SetNodeValue("ver", temp);
                }
                try
                {
                    ver = int.Parse(temp);
                }
                catch
                {

                }
                return ver;
            }
            set
            {
                // Values below 1000 are ignored without error.
                if (value >= 1000)
                {
                    Instance.SetNodeValue("ver", value.ToString());
                }
            }
        }

        /// <summary>
        /// 获取或设置当前软件语言
        /// </summary>
        public int Lan
        {
            get
            {
                // Only "en" in any casing gives 1; an empty entry, "chs" or any other text gives
                // 0.
                int Lan = 0;
                string temp = Instance.GetNodeValueByName("Language");
                if (!string.IsNullOrEmpty(temp)) //空串则默认为为中文
                {
                    switch (temp.ToLower())
                    {
                        case "en":
                            Lan = 1;
                            break;
                        case "chs":
                        default:
                            Lan = 0;
                            break;
                    }
                }
                return Lan;
            }
            set
            {
                // Only 0 and 1 write a value; every other number leaves the entry unchanged.
                if (value >= 0)
                {
                    switch (value)
                    {
                        case 0:
                            Instance.SetNodeValue("Language", "chs");
                            break;
                        case 1:
                            Instance.SetNodeValue("Language", "en");
                            break;
                    }
                }
            }
        }

        public string GetFileUrl
        {
            get
            {
                string GetFileUrl = GetNodeValueByName("GetFileUrl");
                // A missing entry is added with an empty value, so a later Save writes the key
                // into the file; the getter still returns an empty string.
                if (string.IsNullOrEmpty(GetFileUrl))
                {
                    SetNodeValue("GetFileUrl", "");
                }
                return GetFileUrl;
            }
            set
            {
                SetNodeValue("GetFileUrl", value);
            }
        }

        public string UpdateUrl
        {
            get
            {
                string UpdateUrl = GetNodeValueByName("UpdateUrl");
                // Same pattern as GetFileUrl: a missing key is created empty and the empty string
                // is returned.
                if (string.IsNullOrEmpty(UpdateUrl))
                {
                    SetNodeValue("UpdateUrl", "");
                }
                return UpdateUrl;
            }
            set
            {
                SetNodeValue("UpdateUrl", value);
            }
        }

        public void Save()
        {
            // Overwrites or creates the file at the path set by load.
            doc.Save(url);
        }
    }
}
