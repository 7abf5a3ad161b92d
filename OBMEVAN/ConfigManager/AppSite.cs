/*
 * Keeps application settings in an XML file named AppSite.Xml beside the executable, which the
 * constructor loads into an in-memory XmlDocument. Settings are elements under the root whose
 * first attribute is the key and whose second is the value. GetNodeValueByName reads them, and
 * SetNodeValue updates or appends them. The DataType property and the GetFont/SetFont pair map
 * typed values onto these string entries and fall back to defaults when an entry is missing or
 * unparsable. Edits stay in memory until Save writes the whole document back to the same path.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace OBMEVAN.ConfigManager
{
    public class AppSite
    {
        /// <summary>
        /// The constructor sets this as well as the getter, so any AppSite created with new becomes
        /// the shared instance and replaces the earlier one.
        /// </summary>
        private static AppSite _instance = null;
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


        /// <summary>
        /// Holds every setting in memory; SetNodeValue, the DataType setter and SetFont change only
        /// this tree, and nothing reaches disk until Save writes it to url.
        /// </summary>
        private XmlDocument doc = null;
        private string url = "";
        public void load()
        {
            // The null check makes the body run once per object, so later calls keep the in-memory
            // tree, including unsaved edits, instead of rereading the file.
            if (doc==null)
            {
                doc = new XmlDocument();
                // With the resolver cleared, Load does not fetch external resources such as a DTD
                // referenced by the file.
                doc.XmlResolver = null;
                // url is fixed here, so Save writes beside the executable even when the file did
                // not exist and the defaults below were used.
                url = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\AppSite.Xml";

                if (File.Exists(url))
                {
                    doc.Load(url);
                }
                else
                {
                    // Without a file, a default tree with a single systemName entry whose value is
                    // empty is built in memory only.
                    string strXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?><root>";
                    strXML += "<add name=\"systemName\" value=\"\"/>";
                    strXML += "</root>";
                    doc.LoadXml(strXML);
                }


            }
        }

        public AppSite()
        {
            _instance = this;
            load(); //读取配置
        }

        //返回相同属性的值
        public List<string> GetNodeListValueByName(string rootName)
        {
            // Scans the root's children whose element name equals rootName ignoring case; from
            // each of their children with exactly two attributes it adds first value + "_" +
            // second value. For example, <Group><add name="a" value="b"/></Group> with rootName
            // "group" yields "a_b". All matching groups are collected, and no match gives an empty
            // list.
            XmlElement root = doc.DocumentElement;
            List<string> list = new List<string>();
            if (root != null)
            {
                XmlNodeList node = root.ChildNodes;
                if (node != null && node.Count > 0)
                {
                    //判断是否存在
                    for (int i = 0; i < node.Count; i++)
                    {
                        if (node[i] != null && node[i].Name.ToLower() == rootName.ToLower())
                        {
                            XmlNode childNode = root.ChildNodes[i];
                            XmlNodeList childLocalizedNode = childNode.ChildNodes;

                            for (int j = 0; j < childLocalizedNode.Count; j++)
                            {
                                // Attributes are taken by position, not by name, so the first must
                                // be the key and the second the value.
                                if (childLocalizedNode[j].Attributes != null && childLocalizedNode[j].Attributes.Count == 2)
                                {
                                    string keyValue = childLocalizedNode[j].Attributes[0].Value + "_" + childLocalizedNode[j].Attributes[1].Value;
                                    list.Add(keyValue);
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Looks up a setting by the first attribute of the root's direct children, compared
        /// ignoring case, and returns the second attribute; elements without exactly two attributes
        /// are skipped and the first match wins.
        /// </summary>
        public string GetNodeValueByName(string nodeName)
        {
            XmlElement root = doc.DocumentElement;
            if (root != null)
            {
                XmlNodeList nodes = root.ChildNodes;
                if (nodes != null && nodes.Count > 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (nodes[i].Attributes != null && nodes[i].Attributes.Count == 2 && nodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            return nodes[i].Attributes[1].Value;
                        }

                    }
                }
            }

            // A missing key and a key stored with an empty value both give an empty string, which
            // DataType and GetFont treat as unset.
            return string.Empty;
        }

        // 添加节点信息
        public void SetNodeValue(string nodeName, string nodeValue)
        {
            // Updates the second attribute of the first matching entry, or appends a new add
            // element; if the document has no root element nothing happens.
            XmlElement root = doc.DocumentElement;
            if (root != null)
            {
                XmlNodeList nodes = root.ChildNodes;
                bool isFind = false;
                if (nodes != null && nodes.Count > 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        if (nodes[i].Attributes != null && nodes[i].Attributes.Count == 2 && nodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            nodes[i].Attributes[1].Value = nodeValue;
                            isFind = true;
                            // Stopping at the first match leaves duplicate keys untouched,
                            // consistent with GetNodeValueByName, which also reads only the first.
                            break;
                        }
                    }
                }

                if (!isFind)
                {
                    // New entries get name before value so that the positional lookups above find
                    // them.
                    XmlNode newNode = doc.CreateNode(XmlNodeType.Element, "add", "");
                    XmlAttribute attribute = doc.CreateAttribute("name");
                    attribute.Value = nodeName;
                    newNode.Attributes.Append(attribute);
                    attribute = doc.CreateAttribute("value");
                    attribute.Value = nodeValue;
                    newNode.Attributes.Append(attribute);
                    root.AppendChild(newNode);
                }
            }
        }


        /// <summary>
        /// 获取或设置数据库类型
        /// </summary>
        public DataType DataType
        {
            get
            {
                // 如果是空，或者匹配SqlServer，那么即为SqlServer格式，其他格式均视为Access
                string dt = GetNodeValueByName("data");
                // For example, a stored "SQLSERVER" or an empty value gives SqlServer, while
                // "Access" or "xyz" gives Access.
                if (string.IsNullOrEmpty(dt) || dt.ToLower() == "sqlserver")
                {
                    return DataType.SqlServer;
                }
                else
                {
                    return DataType.Access;
                }
            }
            set
            {
                // Only the two known values are written; any other value leaves the stored entry
                // unchanged.
                switch (value)
                {
                    case DataType.Access:
                        SetNodeValue("data", "Access");
                        break;
                    case DataType.SqlServer:
                        SetNodeValue("data", "SqlServer");
                        break;
                    default:
                        break;
                }
            }
        }
        public void Save()
        {
            // Writes to the path fixed by load, creating AppSite.Xml if it was absent; exceptions
            // from the write are not caught here.
            doc.Save(url);
        }
        

        /// <summary>
        /// 获取程序中保存的字体
        /// </summary>
        /// <returns></returns>
        public Font GetFont()
        {
            string fontCharSet;

            // Each font property starts from Control.DefaultFont, so a setting that fails to parse
            // falls back to the default value.
            string fontName = Control.DefaultFont.Name;
            float fontSize = Control.DefaultFont.Size;
            byte gdiCharSet = Control.DefaultFont.GdiCharSet;
            bool gdiVerticalFont = Control.DefaultFont.GdiVerticalFont;
            GraphicsUnit fontSizeUnit = Control.DefaultFont.Unit;
            FontStyle fontStyle = Control.DefaultFont.Style;
            try
            {
                // 字符集
                fontCharSet = GetNodeValueByName("FontCharSet");
                if (!byte.TryParse(fontCharSet, out gdiCharSet))
                {
                    gdiCharSet = Control.DefaultFont.GdiCharSet;
                }

                // 字体 指定字体名称
                fontCharSet = GetNodeValueByName("FontName");
                if (!string.IsNullOrEmpty(fontCharSet))
                {
                    fontName = fontCharSet;
                }
                else
                {
                    // Without a stored name, the charset read above is overridden with 0 together
                    // with the Arial fallback.
                    fontName = "Arial";
                    gdiCharSet = 0;
                }

                // 文字大小
                fontCharSet = GetNodeValueByName("FontSize");
                if (!float.TryParse(fontCharSet, out fontSize))
                {
                    // Size falls back to 9, not to the default font's size; for example, an empty
                    // or "abc" FontSize gives 9.
                    fontSize = 9;
                }

                // 是否垂直
                fontCharSet = GetNodeValueByName("GdiVerticalFont");
                if (!bool.TryParse(fontCharSet, out gdiVerticalFont))
                {
                    gdiVerticalFont = Control.DefaultFont.GdiVerticalFont;
                }

                // 文字尺寸度量
                fontCharSet = GetNodeValueByName("FontSizeUnit");
                try
                {
                    // int.Parse throws on an empty or non-numeric value and the catch restores the
                    // default unit; the cast does not check that the number is a defined
                    // GraphicsUnit.
                    fontSizeUnit = (GraphicsUnit)int.Parse(fontCharSet);
                }
                catch (Exception ex)
                {
                    fontSizeUnit = Control.DefaultFont.Unit;
                }

                // 绑定样式，是粗、斜
                fontCharSet = GetNodeValueByName("FontStyle");
                try
                {
                    // Style is stored as the integer of the flags, for example Bold|Italic is 3; a
                    // parse failure restores the default style.
                    fontStyle = (FontStyle)int.Parse(fontCharSet);
                }
                catch (Exception ex)
                {
                    fontStyle = Control.DefaultFont.Style;
                }

                Font nowFont = new Font(fontName, fontSize, fontStyle, fontSizeUnit, gdiCharSet, gdiVerticalFont);
                return nowFont;
            }
            catch (Exception ex)
            {
                // If anything above throws, including the Font constructor rejecting an argument,
                // the shared Control.DefaultFont is returned instead of a new font.
                return Control.DefaultFont;
            }
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="newFont">指定的字体</param>
        public void SetFont(Font newFont)
        {
            // Writes the six keys in the forms GetFont parses: unit and style as integers, the
            // bool as True or False, and the size via ToString in the current culture, which
            // float.TryParse also uses. Save must be called to persist them.
            SetNodeValue("FontName", newFont.Name);
            SetNodeValue("FontSize", newFont.Size.ToString());
            SetNodeValue("FontCharSet", newFont.GdiCharSet.ToString());
            SetNodeValue("GdiVerticalFont", newFont.GdiVerticalFont.ToString());
            SetNodeValue("FontSizeUnit", ((int)(newFont.Unit)).ToString());
            SetNodeValue("FontStyle", ((int)(newFont.Style)).ToString());
        }
    }
}
