/*
 * Builds and edits the language-pack XML held in the shared static fields doc and root. Generation
 * first constructs every Form and UserControl type by reflection, filling constructor arguments
 * from a table of placeholder values and dropping each instance at once. It then walks a source
 * directory tree for ShowMsgInfos.GetInfo("code", "desc") calls and hands each pair back to
 * ShowMsgInfos.GetInfo. Lookup helpers find or create named elements, read and write Add
 * name/value entries, and map ComboBox/Type/Add trees to nested dictionaries, while Save writes
 * doc to a per-language file. Two drawing helpers size combo drop-downs and paint form
 * backgrounds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid;


namespace Utils
{
    /// <summary>
    /// 语言包生产类（所有转化规则可供参考）
    /// </summary>
    public static partial class LanguageHelper
    {
        #region 生产
        /// <summary>
        /// 生产语言包
        /// ps:窗体的显示文本，提示信息，接口类名，属性名，命名空间等。所有只能“中文”的东西，先提取出来
        /// </summary>
        /// <param name="classes">窗体对象类型表达式</param>
        /// <param name="SolutionPath">解决方案路径:使用当前代码 System.IO.Path.GetDirectoryName(Application.ExecutablePath)(需要修改该方法中的源码，为程序目录下所有的文件) 正确的路径为桌面安装版本，加载代码所在的位置：UI->bin->Design</param>
        /// <param name="dicFailedType">生产时失败的类型（由于构造函数中参数不能进行转化）</param>
        public static void GenerateLanguageFile(Type[] classes, string SolutionPath, out Dictionary<string, System.Reflection.ConstructorInfo> dicFailedType)
        {
            // Assigned first so the out parameter holds null, not an unassigned value, when
            // GenerateControlLang throws before it creates its dictionary.
            dicFailedType = null;
            // Any exception from either stage is swallowed here, so the caller's only report of
            // failure is what dicFailedType holds.
            try
            {
                //把所有窗体下的当前语言的属性都输出来（即窗体对象不需执行任何一个方法而初始化出来的属性）
                GenerateControlLang(classes, out dicFailedType);

                //当前解决方案的绝对路径（指向项目文件本身,以bin结尾）
                string solutionName = System.IO.Path.GetDirectoryName(SolutionPath);
                //目录的NameInfo
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(solutionName);
                // The scan root is the parent of SolutionPath, because GetDirectoryName drops the
                // last segment: "X:\Sln\UI\bin\Design" gives "X:\Sln\UI\bin". Control generation
                // has already finished by the time the message scan starts.
                if (null == dirInfo) return;
                //解决方案目录下所有所有 ShowMsgInfos.GetInfo方法调用语句（所有窗体、服务类、工具类的所有调用）
                GenerateMsgLang(dirInfo);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 生成控件语言包
        /// 目前反射表达式生成的语言包，默认为简体中文（因为现阶段没有做多语言开发）
        /// </summary>
        /// <param name="classes"></param>
        /// <param name="dicFailedType"></param>
        private static void GenerateControlLang(Type[] classes, out Dictionary<string, System.Reflection.ConstructorInfo> dicFailedType)
        {
            bool isDone;
            object[] parameters = null;
            object tempObj = null;
            System.Reflection.ConstructorInfo[] ctors = null;
            // Placeholder argument per exact parameter type; a constructor is usable only if every
            // parameter type appears here as a key.
            Dictionary<Type, object> dicDefault = LanguageHelper.GetTypeDefaultValue();
            // Created before the null check, so a null classes array yields an empty dictionary
            // rather than null.
            dicFailedType = new Dictionary<string, System.Reflection.ConstructorInfo>();
            if (null == classes) return;
            // Types that derive neither from Form nor from UserControl are skipped without being
            // recorded.
            foreach (Type t in classes)
            {
                //需要构造函数中所有参数都需提供实参值
                if (t.IsSubclassOf(typeof(Form)) || t.IsSubclassOf(typeof(UserControl)))
                {
                    // Every public constructor is tried in turn, so a type with two usable
                    // constructors is built twice.
                    ctors = t.GetConstructors();
                    //反射创建对象
                    for (int i = 0; i < ctors.Length; i++)
                    {
                        // Reset for each constructor so one failure does not block the next
                        // overload.
                        isDone = true;
                        parameters = null;
                        System.Reflection.ParameterInfo[] pars = ctors[i].GetParameters();
                        if (pars != null && pars.Length > 0)
                        {
                            // Filled by ParameterInfo.Position, so argument order matches the
                            // declaration whatever order the loop sees.
                            parameters = new object[pars.Length];
                            foreach (System.Reflection.ParameterInfo info in pars)
                            {
                                // Lookup is by exact type, so an object, nullable or enum
                                // parameter has no entry. The key is the full type name plus the
                                // constructor index, e.g. "App.FrmMain:1" for the second
                                // constructor.
                                if (!dicDefault.ContainsKey(info.ParameterType))
                                {
                                    isDone = false;
                                    dicFailedType.Add(t.FullName + ":" + i.ToString(), ctors[i]);
                                    break;
                                }
                                parameters[info.Position] = dicDefault[info.ParameterType];
                            }
                            // Constructors that throw during CreateInstance are not added to
                            // dicFailedType; only those with an unsupported parameter type are.
                            if (isDone)
                            {
                                try
                                {
                                    // The instance is discarded at once; only its construction
                                    // matters here. An exception, abstract types included, is
                                    // swallowed so the remaining constructors and types still run.
                                    tempObj = Activator.CreateInstance(t, parameters);
                                    //使用Activator类创建&ldquo;形式很抽象&rdquo;（abstract）类型的对象实例会抛出异常
                                    tempObj = null;
                                }
                                catch (Exception ex) { var excep = ex; }
                            }
                        }
                        else
                        {
                            try
                            {
                                // Parameterless constructors need no placeholder values.
                                tempObj = Activator.CreateInstance(t);
                                //使用Activator类创建&ldquo;形式很抽象&rdquo;（abstract）类型的对象实例会抛出异常
                                tempObj = null;
                            }
                            catch (Exception ex) { var excep = ex; }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 生成错误提示语言包
        /// </summary>
        /// <param name="dirInfo"></param>
        private static void GenerateMsgLang(System.IO.DirectoryInfo dirInfo)
        {
            //取得当前目录下所有.cs文件
            System.IO.DirectoryInfo[] dirInfoList;
            System.IO.FileInfo[] fileInfoList;
            System.IO.FileStream fileStream = null;
            System.IO.StreamReader sr = null;
            int st, et;
            //GetInfo参数使用引号引起来的部分提取最终语言包
            string beginC = "ShowMsgInfos.GetInfo(\"";
            // endC closes the code literal; endCNumPolic is then used twice to find the opening
            // and closing quotes of the description literal.
            string endC = "\"";

            string endCNumPolic = "\"";

            if (null == dirInfo) return;
            //遍历当前目录的文件
            fileInfoList = dirInfo.GetFiles();
            // Files in this directory are handled before any subdirectory.
            if (fileInfoList != null && fileInfoList.Length > 0)
            {
                for (int i = 0; i < fileInfoList.Length; i++)
                {
                    // The suffix test is case-sensitive, so a file ending in ".CS" is skipped.
                    if (!fileInfoList[i].Name.EndsWith(".cs"))
                        continue;//过滤非cs文件
                    try
                    {
                        // The file is opened for reading only and shared with other writers, so a
                        // read-only file or one held open elsewhere can still be read.
                        fileStream = System.IO.File.Open(fileInfoList[i].FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                        sr = new System.IO.StreamReader(fileStream);
                        //当前cs源文件的所有代码
                        string context = sr.ReadToEnd().Replace("\r\n", "");
                        //遍历现行文件内所有调用GetInfo方法的地方
                        st = context.IndexOf(beginC);
                        // Removing "\r\n" joins the file into one line, so a call whose arguments
                        // span lines is still matched. The loop ends once IndexOf returns -1.
                        while (st > 0)
                        {
                            string code = string.Empty, desc = string.Empty;
                            // Worked case for ShowMsgInfos.GetInfo("E01", "Save failed") with st =
                            // 100: beginC is 22 characters, so the literal starts at 122 and its
                            // closing quote is at 125. The search begins at 123, one character
                            // into the literal.
                            et = context.IndexOf(endC, st + beginC.Length + 1);
                            if (et > 0)
                            {
                                // Continuing the example: Substring(122, 125 - 100 - 22 = 3) gives
                                // "E01".
                                code = context.Substring(st + beginC.Length, et - st - beginC.Length);
                                // The description starts after the next opening quote, which only
                                // lines up when the second argument is a string literal.
                                st = context.IndexOf(endCNumPolic, et + 1) + 1;
                                // Continuing: the next quote after 126 opens "Save failed" at 128,
                                // so st is 129 and et finds the closing quote at 140.
                                et = context.IndexOf(endCNumPolic, st);
                                // When no further quote exists, IndexOf returns -1, st becomes 0,
                                // and desc stays empty.
                                if (st > 0 && et > 0)
                                {
                                    // Continuing: Substring(129, 11) gives "Save failed".
                                    desc = context.Substring(st, et - st);
                                }
                                // A call whose first literal is empty is not passed on; the
                                // description may be empty.
                                if (!string.IsNullOrEmpty(code))
                                    ShowMsgInfos.GetInfo(code, desc);
                            }
                            // Searching resumes from the last quote consumed, so each call in the
                            // file is read once.
                            st = context.IndexOf(beginC, et);
                        }
                        // Reader and stream are closed on success; on failure the catch below
                        // closes whichever is open and moves on to the next file, so one
                        // unreadable file does not stop the scan.
                        sr.Close();
                        fileStream.Close();
                        sr = null;
                        fileStream = null;
                    }
                    catch (Exception)
                    {
                        if (null != sr)
                        {
                            sr.Close();
                            sr = null;
                        }
                        if (null != fileStream)
                        {
                            fileStream.Close();
                            fileStream = null;
                        }
                    }
                }
            }
            //查找子目录的所有文件
            dirInfoList = dirInfo.GetDirectories();
            // Recursion is depth-first, and each subdirectory gets the same file-then-subdirectory
            // treatment.
            if (dirInfoList != null && dirInfoList.Length > 0)
            {
                foreach (System.IO.DirectoryInfo d in dirInfoList)
                {
                    GenerateMsgLang(d);
                }
            }
        }
        /// <summary>
        /// 各种数据类型对应的实参值表达式
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Type, object> GetTypeDefaultValue()
        {
            // A new dictionary is built on each call, so callers may change it freely. Numbers use
            // 1, strings "1", bool false, and List<int> a one-element list holding 1.
            Dictionary<Type, object> dicDefault = new Dictionary<Type, object>();
            dicDefault.Add(typeof(bool), false);
            dicDefault.Add(typeof(byte), (byte)1);
            dicDefault.Add(typeof(sbyte), (sbyte)1);
            dicDefault.Add(typeof(char), '1');
            dicDefault.Add(typeof(decimal), (decimal)1);
            dicDefault.Add(typeof(double), (double)1);
            dicDefault.Add(typeof(float), (float)1);
            dicDefault.Add(typeof(short), (short)1);
            dicDefault.Add(typeof(ushort), (ushort)1);
            dicDefault.Add(typeof(int), (int)1);
            dicDefault.Add(typeof(uint), (uint)1);
            dicDefault.Add(typeof(long), (long)1);
            dicDefault.Add(typeof(ulong), (ulong)1);
            dicDefault.Add(typeof(string), "1");
            List<int> listInt = new List<int>();
            listInt.Add(1);
            dicDefault.Add(typeof(List<int>), listInt);
            return dicDefault;
        }
        /// <summary>
        /// 保存语言包
        /// </summary>
        public static void Save()
        {
            // The target is the executable's directory plus "\Languages\language_" + m_lang +
            // ".xml". With m_lang "en" that is "...\Languages\language_en.xml", and any existing
            // file there is overwritten.
            doc.Save(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Languages\\language_" + m_lang + ".xml");
        }
        /// <summary>
        /// 获取指定节点，不存在则会自动忝加节点到根目录下
        /// </summary>
        /// <param name="nodeName"></param>
        /// <returns></returns>
        public static XmlNode GetRootNode(string nodeName)
        {
            // Only the Lang getter runs here; its value is discarded, and root is tested again
            // below since it may still be null.
            if (root == null)//加载语言文件
            {
                string lang = LanguageHelper.Lang;
            }

            if (root != null)
            {
                // nodeName is used as a relative XPath, so it must be a valid element name. A
                // missing element is appended to root and returned, so later calls find it.
                XmlNode node = root.SelectSingleNode(nodeName);
                if (null == node)
                {
                    node = doc.CreateNode(XmlNodeType.Element, nodeName, "");
                    root.AppendChild(node);
                }
                return node;
            }
            else
                return null;
        }
        /// <summary>
        /// 忝加/更新语言节点
        /// </summary>
        /// <param name="nodeName">根节点（ToolTipInfos，ShowMsgInfos）</param>
        /// <param name="nodeValue">提示内容或错误信息</param>
        /// <param name="node">在LanguageHelper.root节点下的指定子节点，如ToolTips、Msgs</param>
        /// <param name="CaseSensitive">是否大小写敏感，默认否</param>
        public static void SetAddNodeValue(string nodeName, string nodeValue, System.Xml.XmlNode node,bool CaseSensitive=false)
        {
            // Nothing happens when node is null.
            if (node != null)
            {
                System.Xml.XmlNodeList nodes = node.ChildNodes;
                bool hasFind = false;
                // A node with no children skips the lookup and goes straight to creating a new
                // Add.
                if (nodes != null && nodes.Count != 0)
                {
                    System.Xml.XmlNode tmp ;
                    if (CaseSensitive)
                    {
                        tmp = node.SelectSingleNode("Add[@name='" + nodeName + "']");
                    }
                    else
                    {
                        // translate upper-cases only ASCII letters in the stored name, and it is
                        // compared with nodeName.ToUpper(). A stored "Save" therefore matches
                        // "SAVE" or "save". nodeName must not contain a single quote, because it
                        // sits inside a quoted XPath literal.
                        tmp = node.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + nodeName.ToUpper() + "']");
                    }
                    if (null != tmp)
                    {
                        hasFind = true;
                        // Only the first matching Add is updated, in place.
                        tmp.Attributes["value"].Value = nodeValue;
                    }
                }
                if (!hasFind)
                {
                    // Appends <Add name="..." value="..."/> as the last child of node.
                    System.Xml.XmlNode resultnode = doc.CreateNode(XmlNodeType.Element, "Add", "");//创建Add节点 

                    System.Xml.XmlAttribute attr = doc.CreateAttribute("name");//忝加name属性 
                    attr.Value = nodeName;
                    resultnode.Attributes.Append(attr);

                    attr = doc.CreateAttribute("value");	//忝加value属性 
                    attr.Value = nodeValue;
                    resultnode.Attributes.Append(attr);
                    node.AppendChild(resultnode);
                }
            }
        }
        /// <summary>
        /// 通过查找Add对象name属性的方式，获取name属性为nodeName的Add对象的value值
        /// </summary>
        /// <param name="node">节点对象</param>
        /// <param name="nodeName">name属性取值</param>
        /// <param name="CaseSensitive">是否大小写敏感，默认否</param>
        /// <returns></returns>
        public static string GetAddNodeValueByName(string nodeName, System.Xml.XmlNode node,bool CaseSensitive=false)
        {
            // An empty string comes back for a null node, a node with no children, or no match.
            // That result cannot be told apart from a stored empty value.
            string Result = string.Empty;
            if (node != null)
            {
                System.Xml.XmlNodeList nodes = node.ChildNodes;
                if (nodes != null && nodes.Count != 0)
                {
                    System.Xml.XmlNode tmp ;
                    if(CaseSensitive)
                    {
                        // Same XPath matching as SetAddNodeValue, including the case-insensitive
                        // form and the single-quote precondition.
                        tmp = node.SelectSingleNode("Add[@name='" + nodeName + "']");
                    }
                    else
                    {
                        tmp = node.SelectSingleNode("Add[translate(@name, 'abcdefghijklmnopqrstuvwxyz', 'ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" + nodeName.ToUpper() + "']");
                    }
                    if (null != tmp)
                    {
                        Result = tmp.Attributes["value"].Value;
                        return Result;
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// 设置窗体的图片背景（主要是解决：当LCD屏幕的像素很低时，不能显示背景图的问题）
        /// </summary>
        /// <param name="frm">窗体对象</param>
        /// <param name="bgColor">背景色</param>
        private static void SetFormBackImg(Form frm, Color bgColor)
        {
            // The bitmap matches the current client size and is filled entirely with bgColor. It
            // then becomes the form's BackgroundImage, so the form holds it after this returns.
            SolidBrush backBrush = new SolidBrush(bgColor);
            Bitmap backImg = new Bitmap(frm.ClientSize.Width, frm.ClientSize.Height);
            Graphics g = Graphics.FromImage(backImg);
            g.FillRectangle(backBrush ,new Rectangle(new Point(0, 0), frm.ClientSize));
            frm.BackgroundImage = backImg;
            g.Dispose();
            g = null;
        }
        /// <summary>
        /// ComboBox自动适应文本宽度
        /// </summary>
        /// <param name="cmb">ComboBox</param>
        /// <param name="form">UserControl宿主窗体</param>
        public static void ComboBoxAutoSize(ComboBox cmb, UserControl form)
        {
            int tmpDropDownWidth = 0;
            int buffer = 0;
            // A list longer than MaxDropDownItems shows a vertical scrollbar, so 16 pixels are
            // added to leave room for it.
            if (cmb.Items.Count > cmb.MaxDropDownItems)
            {
                buffer = 16;
            }
            var g = form.CreateGraphics();
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                // Widths come from the host's Graphics and are truncated to int. Items measuring
                // 80.6 and 120.3 with no buffer give 120.
                var size = g.MeasureString(cmb.Items[i].ToString(), cmb.Font);
                if (tmpDropDownWidth < (int)size.Width)
                {
                    tmpDropDownWidth = (int)size.Width + buffer;
                }
            }
            g.Dispose();
            // The drop-down is never narrower than the control: with width 100 it becomes 120;
            // with width 150 it stays 150.
            cmb.DropDownWidth = cmb.Width;
            if (cmb.DropDownWidth < tmpDropDownWidth)
            {
                cmb.DropDownWidth = tmpDropDownWidth;
            }
        }
        /// <summary>
        /// ComboBox自动适应文本宽度
        /// </summary>
        /// <param name="cmb">ComboBox</param>
        /// <param name="form">宿主窗体</param>
        public static void ComboBoxAutoSize(ComboBox cmb, Form form)
        {
            int tmpDropDownWidth = 0;
            int buffer = 0;
            // Same sizing as the UserControl overload, measured with the hosting Form's Graphics.
            if (cmb.Items.Count > cmb.MaxDropDownItems)
            {
                buffer = 16;
            }
            var g = form.CreateGraphics();
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                var size = g.MeasureString(cmb.Items[i].ToString(), cmb.Font);
                if (tmpDropDownWidth < (int)size.Width)
                {
                    tmpDropDownWidth = (int)size.Width + buffer;
                }
            }
            g.Dispose();
            cmb.DropDownWidth = cmb.Width;
            if (cmb.DropDownWidth < tmpDropDownWidth)
            {
                cmb.DropDownWidth = tmpDropDownWidth;
            }
        }
        /// <summary>
        /// 根据nodeName动态获取root根目录下的Combobox子节点
        /// </summary>
        /// <param name="node">root根目录</param>
        /// <param name="nodeName">nodeName</param>
        /// <returns></returns>
        public static XmlNode GetComboxNode(XmlNode node, string nodeName)
        {
            // Matches child elements named "combobox" in any case. The test is on the value of the
            // first attribute, whatever that attribute is called, compared without case.
            XmlNodeList nodes = node.ChildNodes;
            if (nodes != null && nodes.Count != 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (nodes[i].Name.ToLower() == "combobox")
                    {
                        //根据节点属性值返回对应的COMBOX节点
                        if (nodes[i].Attributes != null && nodes[i].Attributes.Count > 0 && nodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            return nodes[i];
                        }
                    }
                }
            }
            // With no match, a new ComboBox with a name attribute is appended. The method
            // therefore never returns null, and a lookup can change doc.
            XmlNode tmpResult = doc.CreateNode(XmlNodeType.Element, "ComboBox", "");//创建一个Combobox节点 
            node.AppendChild(tmpResult);

            XmlAttribute attr = doc.CreateAttribute("name");//给新创建的节点增加name属性
            attr.Value = nodeName;
            tmpResult.Attributes.Append(attr);
            return tmpResult;
        }
        /// <summary>
        /// 通过节点名称“Type”获取定义的ComboBox各种类型子节点
        /// </summary>
        /// <param name="node">指定节点（根节点下的ComboBox节点）</param>
        /// <param name="nodeName">name属性节点值</param>
        /// <returns></returns>
        public static XmlNode GetComboxTypeNode(XmlNode node, string nodeName)
        {
            // Same find-or-create pattern as GetComboxNode, one level down, for Type elements.
            XmlNodeList nodes = node.ChildNodes;
            if (nodes != null && nodes.Count != 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    if (nodes[i].Name.ToLower() == "type")
                    {
                        if (nodes[i].Attributes != null && nodes[i].Attributes.Count > 0 && nodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            return nodes[i];
                        }
                    }
                }
            }
            XmlNode tmpNode = doc.CreateNode(XmlNodeType.Element, "Type", "");//创建一个Type节点 
            node.AppendChild(tmpNode);

            XmlAttribute attr = doc.CreateAttribute("name");//给新创建的节点增加name属性
            attr.Value = nodeName;
            tmpNode.Attributes.Append(attr);
            return tmpNode;
        }
        /// <summary>
        /// 获取ComboBoxs节点下指定名称的Combobox元素
        /// </summary>
        /// <param name="nodeName">name属性</param>
        /// <returns>key=Type节点解析出来的name属性，value=Type子节点下所有value节点属性的内容</returns>
        public static Dictionary<string, Dictionary<string, string>> GetComboxInfo(string nodeName)
        {
            Dictionary<string, Dictionary<string, string>> result = new Dictionary<string, Dictionary<string, string>>();

            // Reading through GetRootNode and GetComboxNode creates the ComboBoxs and ComboBox
            // elements when they are missing. A lookup can therefore change doc, and Save would
            // persist the change.
            XmlNode rootnode = GetRootNode("ComboBoxs");
            if (rootnode != null)
            {
                XmlNode node = GetComboxNode(rootnode, nodeName);
                if (node != null)
                {
                    XmlNodeList nodes = node.ChildNodes;
                    if (nodes != null && nodes.Count != 0)
                    {
                        for (int i = 0; i < nodes.Count; i++)
                        {
                            if (nodes[i].Name.ToLower() == "type")
                            {
                                if (nodes[i].Attributes != null && nodes[i].Attributes.Count > 0)
                                {
                                    // Keys are lower-cased, so Type names differing only in case
                                    // merge. The first one wins and later duplicates are skipped
                                    // entirely.
                                    if (!result.ContainsKey(nodes[i].Attributes[0].Value.ToLower()))
                                    {
                                        Dictionary<string, string> cur = new Dictionary<string, string>();
                                        result.Add(nodes[i].Attributes[0].Value.ToLower(), cur);
                                        XmlNodeList nodeslist = nodes[i].ChildNodes;
                                        if (nodeslist != null && nodeslist.Count > 0)
                                        {
                                            for (int j = 0; j < nodeslist.Count; j++)
                                            {
                                                // Entries are read by attribute position, not name:
                                                // the first attribute, lower-cased, is the key and
                                                // the second is the value. <Add name="Yes"
                                                // value="1"/> gives "yes" → "1". Children with fewer
                                                // than two attributes are ignored.
                                                if (nodeslist[j].Attributes != null && nodeslist[j].Attributes.Count>=2)
                                                {
                                                    if (!cur.ContainsKey(nodeslist[j].Attributes[0].Value.ToLower()))
                                                    {
                                                        cur.Add(nodeslist[j].Attributes[0].Value.ToLower(), nodeslist[j].Attributes[1].Value);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 给语言包写入一指定的节点
        /// </summary>
        /// <param name="nodeName">name属性值</param>
        /// <param name="mlist">key=Type节点的name属性值，value=该类型下的name/value对</param>
        public static void SetComboxInfo(string nodeName, Dictionary<string, Dictionary<string, string>> mlist)
        {
            // A null mlist writes nothing, although the ComboBoxs element may still be created by
            // GetRootNode.
            XmlNode rootnode = GetRootNode("ComboBoxs");
            if (rootnode != null && mlist != null)
            {
                XmlNode node = GetComboxNode(rootnode, nodeName);
                if (node != null)
                {
                    XmlNode tmpNode;
                    foreach (var cur in mlist)
                    {
                        // Each Type element is found or created by its key without regard to case,
                        // so repeated calls update rather than duplicate.
                        tmpNode = GetComboxTypeNode(node, cur.Key);
                        if (tmpNode != null)
                        {//创建子节点
                            foreach (var inner in cur.Value)
                            {
                                // Goes through the case-insensitive SetAddNodeValue, so an
                                // existing Add whose name differs only in case is overwritten.
                                // Entries absent from mlist are left as they are.
                                SetAddNodeValue(inner.Key, inner.Value, tmpNode);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
