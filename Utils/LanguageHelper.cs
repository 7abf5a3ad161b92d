/*
 * Keeps one XML language document per language in a Languages folder beside the program, and uses
 * it both to put translated captions on Windows Forms and to record the captions those forms
 * currently show. The Lang property reads or saves the Language app setting and calls Load, which
 * fills the shared static doc and root. The other entry points read Lang first whenever root is
 * still null, so whichever of them runs first triggers the load. LocaleForm reads one form's
 * section into a lower-cased Hashtable through ReadResource and applies it in two ways: by walking
 * the Controls tree and by matching the form's fields by exact type. It then calls OutInfos, which
 * writes each field's name and text back into that form's Controls section and saves the whole
 * document. The file keeps a Resource root holding Form elements, each with Name then Controls,
 * and each Control element carries a name attribute and a text attribute.
 */
using System;
using System.Collections;
using System.Xml;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Utils
{
    /// <summary>
    /// 语言帮助类
    /// </summary>
    public static partial class LanguageHelper
    {
        #region 属性
        /// <summary>
        /// An empty value means "not loaded yet"; the Lang getter fills it and loads the matching
        /// file on first use.
        /// </summary>
        private static string m_lang = string.Empty;
        /// <summary>
        /// 取得当前语言
        /// </summary>
        public static string Lang
        {
            get
            {
                // The getter has side effects: on first read it may write a default into the exe's
                // config file and it always loads the language document.
                if (string.IsNullOrEmpty(m_lang))
                {
                    // AppSettings returns null when the key is absent, and both null and an empty
                    // value fall through to the English default below.
                    m_lang = ConfigurationManager.AppSettings["Language"];
                    if (string.IsNullOrEmpty(m_lang))
                    {
                        // With no Language setting, English is chosen and written to the exe's
                        // config file so later runs use the same value.
                        m_lang = "en";
                        // ConfigurationUserLevel.None opens the application's own exe config file
                        // rather than a per-user file, so the saved value applies to every user
                        // who runs this install.
                        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                        // Add is needed when the key is absent because reading Value through the
                        // indexer on a missing key would dereference null.
                        if (config.AppSettings.Settings["Language"] == null)
                            config.AppSettings.Settings.Add("Language", m_lang);
                        else
                            config.AppSettings.Settings["Language"].Value = m_lang;
                        // Modified mode writes only the settings that changed in this
                        // Configuration object, which here is the single Language entry.
                        config.Save(ConfigurationSaveMode.Modified);
                        // RefreshSection makes the next AppSettings read see the value that was
                        // just saved instead of the cached one.
                        ConfigurationManager.RefreshSection("AppSettings");
                    }
                    // Load runs from the getter only while m_lang is still empty; after that the
                    // getter returns the cached string and does not touch the config or the file
                    // again.
                    Load(m_lang);
                }
                // The returned code is the bare language code used in the file name, for example
                // en for language_en.xml.
                return m_lang;
            }
            // The setter does not compare the new value with the current one, so assigning the
            // language already in use still rewrites the config and reloads the file.
            set
            {
                // Setting the language saves it to config and reloads the XML right away,
                // replacing any unsaved edits in the document.
                m_lang = value;
                // The same open, add-or-update, save sequence as in the getter, but with the value
                // supplied by the caller.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                if (config.AppSettings.Settings["Language"] == null)
                    config.AppSettings.Settings.Add("Language", m_lang);
                else
                    config.AppSettings.Settings["Language"].Value = m_lang;
                // The setting is saved before Load runs, so if Load then throws, the config
                // already names the new language while doc still holds the old one.
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("AppSettings");
                // Load replaces the contents of doc and resets root, so XmlNode references that
                // callers got earlier from GetRootNode or GetFromControlsNode are no longer part
                // of the document afterwards.
                Load(m_lang);
            }
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// doc is shared by every method of this partial class in both files: Load fills it, the
        /// lookup methods add sections to it in place, and Save writes it to disk.
        /// </summary>
        static XmlDocument doc = new XmlDocument();
        /// <summary>
        /// root caches doc.DocumentElement. Several methods treat null as meaning that no language
        /// file has been loaded yet, and read Lang to trigger a load.
        /// </summary>
        private static XmlNode root;
        /// <summary>
        /// Load makes sure the Languages folder exists, then either parses the existing language
        /// file or writes a starter file and parses the same text. In both cases root points at the
        /// Resource element afterwards.
        /// </summary>
        private static void Load(string lang)
        {
            // BaseDirectory normally ends with a backslash, so the four escaped backslashes make a
            // doubled separator; Windows accepts this and DirectoryInfo cleans up the path.
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "\\\\Languages");
            // The folder is checked on every load, not just the first, so deleting it while the
            // program runs is handled the next time the language loads.
            if (!dir.Exists)
            {
                // Create also makes any missing parent directories. The folder has to exist before
                // the StreamWriter below opens its file and before Save writes there.
                dir.Create();
            }
            // File names follow language_{lang}.xml, for example language_en.xml.
            FileInfo fileInfo = new FileInfo(dir.FullName + "\\language_" + lang + ".xml");
            // Only the existence of the file is tested; an existing file is parsed whatever its
            // content.
            if (fileInfo.Exists)
            {
                // XmlDocument.Load throws XmlException on malformed XML, and nothing in this
                // method catches it, so the exception goes to whoever read or set Lang.
                doc.Load(fileInfo.FullName);
                // DocumentElement is the Resource element, which the lookups below treat as the
                // parent of every Form, ComboBoxs and message section.
                root = doc.DocumentElement;
            }
            else
            {

                // A missing file is created with a starter structure that holds a single MainForm
                // entry, so GetFromControlsNode always finds a Form section to extend.
                StreamWriter sw = new StreamWriter(fileInfo.FullName);
                sw.Write(
                        @"<?xml version=""1.0"" encoding=""utf-8""?><Resource LanType = 'English-EN'><VerXml><data value = ""1.2.0.0""/></VerXml><Form><Name>MainForm</Name><Controls></Controls></Form></Resource>");
                // The writer is flushed and closed before the in-memory load below, which releases
                // the file handle so a later Save can overwrite the file.
                sw.Flush();
                sw.Close();
                sw = null;
                // The same text is loaded into memory so root is ready without reading the file
                // back from disk.
                doc.LoadXml(@"<?xml version=""1.0"" encoding=""utf-8""?><Resource LanType = 'English-EN'><VerXml><data value = ""1.2.0.0""/></VerXml><Form><Name>MainForm</Name><Controls></Controls></Form></Resource>");
                // After this branch root is set just as in the file branch, so callers need not
                // know whether the file existed.
                root = doc.DocumentElement;
            }
        }
        #endregion

        #region 本地化方法
        /// <summary>
        /// 读取tree中存储的语言资源文件
        /// </summary>
        /// <param name="frmName">窗体名称</param>
        /// <returns></returns>
        public static Hashtable ReadResource(string frmName)
        {
            // The table is created before any check, so every path through this method, including
            // load failure and a caught exception, returns a non-null table.
            Hashtable retTable = new Hashtable();
            // A null root means nothing has been loaded yet; reading Lang triggers the load.
            if (root == null)//加载语言文件
            {
                // The local is never used. The read exists only for the getter's side effect of
                // calling Load.
                string lang = LanguageHelper.Lang;
            }

            // root can still be null here. If an earlier Load threw after m_lang was set, the
            // getter sees a non-empty language and skips loading, and this method then returns an
            // empty table.
            if (root != null)
            {
                try
                {
                    // frmName is placed directly in the XPath query, so a form name containing a
                    // single quote makes SelectNodes throw, and the outer catch then returns an
                    // empty table.
                    XmlNodeList nodelist = root.SelectNodes("Form[Name='" + frmName + "']/Controls/Control");

                    // SelectNodes returns an empty list rather than null when nothing matches, so
                    // a form with no section ends here with an empty table.
                    if (nodelist != null && nodelist.Count > 0)
                    {
                        foreach (XmlNode node in nodelist)
                        {
                            // DoEvents keeps the UI responsive while large forms load, but it can
                            // run other event handlers partway through this loop.
                            Application.DoEvents();
                            try
                            {
                                // Only Control elements with exactly two attributes, name first,
                                // are read; the second attribute is taken as the text whatever its
                                // name.
                                if (node.Attributes != null && node.Attributes.Count == 2 && node.Attributes[0].Name.ToLower() == "name")
                                {
                                    // Keys are lower-cased so lookups by control name ignore case;
                                    // a duplicate name makes Hashtable.Add throw, and that
                                    // exception is not a FormatException, so the outer catch ends
                                    // the whole read and returns only the entries read so far.
                                    retTable.Add(node.Attributes[0].Value.ToLower(), node.Attributes[1].Value);
                                }
                            }
                            catch (FormatException ex)
                            {
                                // Only format errors are written to the console, and the loop then
                                // moves on to the next Control element.
                                System.Console.WriteLine(ex.ToString());
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            // Example: a Form whose Name is MainForm and that holds a Control element with name
            // btnOk and text OK gives a single entry, btnok mapped to OK.
            return retTable;
        }

        /// <summary>
        /// 本地化窗体
        /// </summary>
        /// <param name="form">泛型窗体对象</param>
        /// <param name="frmName">窗体名称NameInfo</param>
        public static void LocaleForm(Object form, string frmName)
        {
            // ht stays null when the guard below fails, but it is only used inside that guard.
            Hashtable ht = null;

            // A null form or an empty name does nothing at all, not even the write-back through
            // OutInfos.
            if (form != null && !string.IsNullOrEmpty(frmName))
            {
                // ReadResource loads the language file on demand, so LocaleForm can be the very
                // first call into this class.
                ht = ReadResource(frmName);

                // ReadResource never returns null, so this is only a guard.
                if (ht == null)
                {
                    ht = new Hashtable();
                }

                try
                {
                    // The as cast lets UserControls pass through: they skip the caption step but
                    // still get the Controls walk and the field matching.
                    var tmpForm = form as System.Windows.Forms.Form;
                    if (tmpForm != null)
                    {
                        // The form's own caption is stored under the form name, so a control with
                        // the same name as the form would share that entry.
                        if (ht.Contains(frmName.ToLower()))
                        {
                            // The cast to string holds because ReadResource stores only attribute
                            // values. For a form named MainForm the caption key is mainform.
                            string nValue = (string)ht[frmName.ToLower()];
                            if (!string.IsNullOrEmpty(nValue))
                            {
                                // An empty caption in the file leaves the form's design-time Text
                                // in place, the same rule the control setters use.
                                tmpForm.Text = nValue;
                            }
                        }
                    }
                    // Controls is read through reflection so that any object with a Controls
                    // property can be passed; a non-control object throws and the catch skips the
                    // filling steps.
                    FillSubControls(form.GetType().InvokeMember("Controls", System.Reflection.BindingFlags.GetProperty, null, form, null) as Control.ControlCollection, ht);
                    // FillProps runs after the Controls walk, so a control reached both ways is
                    // set twice from the same table and ends with the same text. Fields such as
                    // tool strip items, columns and column headers are reached only here.
                    FillProps(form, ht);
                }
                catch (Exception)
                {
                }
                // After the captions are applied, the form's current texts are written back and
                // saved, so every call to LocaleForm rewrites the language file.
                LanguageHelper.OutInfos(form, frmName);
            }
        }

        #region 填充子类
        /// <summary>
        /// 填充子类
        /// </summary>
        /// <param name="controls"></param>
        /// <param name="langtable"></param>
        public static void FillSubControls(Control.ControlCollection controls, Hashtable langtable)
        {
            // BaseControl changes only Text, never the collection, so iterating with foreach while
            // assigning is allowed.
            foreach (Control control in controls)
            {
                // The whole control tree is walked, so nested controls are matched by name no
                // matter how deep they sit.
                if (langtable.Contains(control.Name.ToLower()))
                {
                    // The key test was already done, so BaseControl repeats it; the text is
                    // assigned only when the stored value is not empty.
                    BaseControl(control, langtable);
                }

                // Recursion depth equals how deeply the controls are nested. A control with no
                // children ends that branch.
                if (control.Controls.Count > 0)
                {
                    // Child collections are passed with the same table, so a name anywhere in the
                    // tree maps to the same form section.
                    FillSubControls(control.Controls, langtable);
                }
            }
        }

        /// <summary>
        /// 从语言包字典加载已定义的内容到控件中
        /// </summary>
        /// <param name="control"></param>
        /// <param name="langtable"></param>
        private static void BaseControl(Control control, Hashtable langtable)
        {
            // Empty entries are ignored, so a blank value in the file keeps the caption set at
            // design time.
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                // The cast assumes string values, which holds for tables built by ReadResource.
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    // Assigning Text on a Form or any other Control changes the caption shown on
                    // screen at once.
                    control.Text = str;
                }
            }
        }
        #endregion

        #region 填充成员
        /// <summary>
        /// 根据成员对象类型转换成语言包所需的内容
        /// </summary>
        /// <param name="form"></param>
        /// <param name="langtable"></param>
        public static void FillProps(object form, Hashtable langtable)
        {
            // The fields are read from the declared type of the object, which is where
            // designer-generated controls live; private fields of base classes are not returned.
            System.Reflection.FieldInfo[] filedInfo = form.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            // One try surrounds the whole loop, so an exception on any field stops localization of
            // all later fields, while earlier fields keep their new text.
            try
            {
                // Fields are visited in the order Type.GetFields returns them, which is not
                // guaranteed to match declaration order.
                for (int i = 0; i < filedInfo.Length; i++)
                {
                    // DoEvents runs once per field, so on a form with many fields the pending
                    // window messages are handled repeatedly during localization.
                    Application.DoEvents();
                    // The exact type is compared, not assignability, so a subclass of Label
                    // matches no branch here and only gets its text through the Controls walk.
                    if (typeof(System.Windows.Forms.Label) == filedInfo[i].FieldType)
                    {
                        // SetLable and SetBotton go through BaseControl, while the other branches
                        // repeat the lookup inline. The rule is the same: lower-cased Name,
                        // non-empty value, then assign.
                        SetLable(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.Button) == filedInfo[i].FieldType)
                    {
                        SetBotton(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ToolStripItem) == filedInfo[i].FieldType)
                    {
                        // ToolStripItem is an abstract class, so this branch matches only a field
                        // declared with that exact base type. Concrete item types go to their own
                        // branches.
                        SetToolStripItem(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ToolStripMenuItem) == filedInfo[i].FieldType)
                    {
                        SetToolStripMenuItem(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.DataGridViewTextBoxColumn) == filedInfo[i].FieldType)
                    {
                        // Grid columns get their HeaderText here because they are components of a
                        // DataGridView and the Controls walk cannot see them.
                        SetDataGridViewTextBoxColumn(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.DataGridViewCheckBoxColumn) == filedInfo[i].FieldType)
                    {
                        SetDataGridViewCheckBoxColumn(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ToolStripButton) == filedInfo[i].FieldType)
                    {
                        SetToolStripButton(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ToolStripDropDownButton) == filedInfo[i].FieldType)
                    {
                        SetToolStripDropDownButton(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.CheckBox) == filedInfo[i].FieldType)
                    {
                        SetCheckBox(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.RadioButton) == filedInfo[i].FieldType)
                    {
                        SetRadioButton(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ColumnHeader) == filedInfo[i].FieldType)
                    {
                        // ColumnHeader is a Component rather than a Control, so this field match
                        // is the only way its text is set.
                        SetColumnHeader(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.GroupBox) == filedInfo[i].FieldType)
                    {
                        SetGroupBox(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.TabPage) == filedInfo[i].FieldType)
                    {
                        SetTabPage(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.TreeView) == filedInfo[i].FieldType)
                    {
                        // For a tree view only node texts change; the TreeView's own Text is left
                        // alone.
                        SetTreeView(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.LinkLabel) == filedInfo[i].FieldType)
                    {
                        SetLinkLabel(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ToolStripStatusLabel) == filedInfo[i].FieldType)
                    {
                        SetToolStripStatusLabel(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.ComboBox) == filedInfo[i].FieldType)
                    {
                    }
                    else if (typeof(System.Windows.Forms.DataGridViewComboBoxColumn) == filedInfo[i].FieldType)
                    {
                        // Combo box columns are handled like the text and check box columns: the
                        // header only, never the drop-down items.
                        SetDataGridViewComboBoxColumn(filedInfo[i], form, langtable);
                    }
                    else if (typeof(System.Windows.Forms.TextBox) == filedInfo[i].FieldType)
                    {
                        // TextBox fields go to a method that changes nothing, so their content is
                        // never replaced from the language file.
                        LocalizeWinFormTextBox(filedInfo[i], form, langtable);
                    }

                    // This starts a second, separate chain, so a field goes through both the
                    // standard checks above and the custom control checks below.
                    if (typeof(Utils.UserControls.LabelX) == filedInfo[i].FieldType)
                    {
                        // GetValue returns the field's current reference. A field not yet created
                        // yields null, which SetControlTextByName skips.
                        UserControls.LabelX value = (UserControls.LabelX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ButtonX) == filedInfo[i].FieldType)
                    {
                        // As with every branch in this chain, the cast type equals the tested
                        // field type, so the cast cannot fail on a matching field.
                        UserControls.ButtonX value = (UserControls.ButtonX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ToolStripItemX) == filedInfo[i].FieldType)
                    {
                        // Custom tool strip types take the same dynamic path as controls, so they
                        // need Name and Text properties even though they are not Controls.
                        UserControls.ToolStripItemX value = (UserControls.ToolStripItemX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ToolStripMenuItemX) == filedInfo[i].FieldType)
                    {
                        UserControls.ToolStripMenuItemX value = (UserControls.ToolStripMenuItemX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ToolStripButtonX) == filedInfo[i].FieldType)
                    {
                        UserControls.ToolStripButtonX value = (UserControls.ToolStripButtonX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ToolStripDropDownButtonX) == filedInfo[i].FieldType)
                    {
                        UserControls.ToolStripDropDownButtonX value = (UserControls.ToolStripDropDownButtonX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.CheckBoxX) == filedInfo[i].FieldType)
                    {
                        // Custom check boxes and radio buttons get only their Text; checked state
                        // is not touched.
                        UserControls.CheckBoxX value = (UserControls.CheckBoxX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.RadioButtonX) == filedInfo[i].FieldType)
                    {
                        UserControls.RadioButtonX value = (UserControls.RadioButtonX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.GroupBoxX) == filedInfo[i].FieldType)
                    {
                        UserControls.GroupBoxX value = (UserControls.GroupBoxX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.TabPageX) == filedInfo[i].FieldType)
                    {
                        // Tab pages are set both here and, being Controls, in the tree walk, with
                        // the same value from the same table.
                        UserControls.TabPageX value = (UserControls.TabPageX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.TreeViewX) == filedInfo[i].FieldType)
                    {
                        // For TreeViewX only the control's own Text is set through the dynamic
                        // call; its nodes are not walked the way SetTreeView walks standard tree
                        // views.
                        UserControls.TreeViewX value = (UserControls.TreeViewX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.LinkLabelX) == filedInfo[i].FieldType)
                    {
                        UserControls.LinkLabelX value = (UserControls.LinkLabelX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ToolStripStatusLabelX) == filedInfo[i].FieldType)
                    {
                        UserControls.ToolStripStatusLabelX value = (UserControls.ToolStripStatusLabelX)filedInfo[i].GetValue(form);
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(Utils.UserControls.ComboBoxX) == filedInfo[i].FieldType)
                    {
                    }

                    else if (typeof(Utils.UserControls.TextBoxX) == filedInfo[i].FieldType)
                    {
                        UserControls.TextBoxX value = (UserControls.TextBoxX)filedInfo[i].GetValue(form);
                        // Unlike the standard TextBox branch, custom text boxes do get their Text
                        // replaced when the file has a non-empty entry for their name.
                        SetControlTextByName(value, langtable);
                    }
                    else if (typeof(global::UserControls.DateTimePickerX2) == filedInfo[i].FieldType)
                    {
                        // DateTimePickerX2 comes from the global UserControls namespace, which is
                        // distinct from the Utils.UserControls namespace the other custom branches
                        // use.
                        global::UserControls.DateTimePickerX2 value = (global::UserControls.DateTimePickerX2)filedInfo[i].GetValue(form);
                        // This field takes the global calendar mode rather than a text from the
                        // language file; a null field here throws and ends the loop through the
                        // catch.
                        value.CalendarMode = GlobalVaribles.CalendarMode;
                    }
                }
            }
            catch (Exception ex)
            {
                // The error goes only to the console; LocaleForm then carries on with OutInfos.
                System.Console.WriteLine(ex.ToString());
            }
        }


        /// <summary>
        /// Label
        /// </summary>
        /// <param name="field"></param>
        /// <param name="form"></param>
        /// <param name="langtable"></param>
        private static void SetLable(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // The direct cast works because the caller has already matched the field type exactly;
            // a null field value makes the check below skip the label.
            System.Windows.Forms.Label control = (System.Windows.Forms.Label)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                BaseControl(control, langtable);
            }
        }

        /// <summary>
        /// Button
        /// </summary>
        /// <param name="field"></param>
        /// <param name="form"></param>
        /// <param name="langtable"></param>
        private static void SetBotton(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // Same pattern as SetLable: read the field, look up its lower-cased name, and let
            // BaseControl assign a non-empty text.
            System.Windows.Forms.Button control = (System.Windows.Forms.Button)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                BaseControl(control, langtable);
            }
        }


        /// <summary>
        /// Each helper from here on reads one field, looks up its lower-cased Name, and assigns
        /// only a non-empty string, so an empty entry in the file keeps the design-time text.
        /// </summary>
        private static void SetToolStripItem(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // A ToolStripItem's Name comes from the designer, and an item with an empty Name looks
            // up the empty key.
            System.Windows.Forms.ToolStripItem control = (System.Windows.Forms.ToolStripItem)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }

        private static void SetToolStripMenuItem(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // Menu items nested under this item are separate fields on the form and are matched by
            // their own entries.
            System.Windows.Forms.ToolStripMenuItem control = (System.Windows.Forms.ToolStripMenuItem)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }
        private static void SetDataGridViewTextBoxColumn(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // The column's Name, not its DataPropertyName, is the lookup key, so it must match the
            // name attribute written by OutDataGridViewTextBoxColumn.
            System.Windows.Forms.DataGridViewTextBoxColumn control = (System.Windows.Forms.DataGridViewTextBoxColumn)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    // Grid columns are not Controls, so the FillSubControls walk never reaches
                    // them; their header text is set only here.
                    control.HeaderText = str;
                }
            }
        }

        private static void SetDataGridViewCheckBoxColumn(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // Same as the text box column: only HeaderText changes, never cell values.
            System.Windows.Forms.DataGridViewCheckBoxColumn control = (System.Windows.Forms.DataGridViewCheckBoxColumn)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.HeaderText = str;
                }
            }
        }



        private static void SetToolStripButton(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // Only Text changes; ToolTipText and images stay as designed.
            System.Windows.Forms.ToolStripButton control = (System.Windows.Forms.ToolStripButton)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }
        private static void SetToolStripDropDownButton(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // The drop-down button's own text changes here; its menu items are matched through
            // their own fields.
            System.Windows.Forms.ToolStripDropDownButton control = (System.Windows.Forms.ToolStripDropDownButton)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }
        private static void SetCheckBox(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // CheckBox is matched by exact type, so a subclass of CheckBox does not reach this
            // method.
            System.Windows.Forms.CheckBox control = (System.Windows.Forms.CheckBox)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }
        private static void SetRadioButton(System.Reflection.FieldInfo field, Object form, Hashtable langtable)
        {
            // Only the caption changes; Checked and grouping are untouched.
            System.Windows.Forms.RadioButton control = (System.Windows.Forms.RadioButton)field.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }
        private static void SetColumnHeader(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            // ColumnHeader.Name is the key, so headers need a designer name to be matched.
            System.Windows.Forms.ColumnHeader control = (System.Windows.Forms.ColumnHeader)fieldInfo.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }
        private static void SetGroupBox(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            // A group box is also reached through the Controls walk; both paths assign the same
            // value.
            System.Windows.Forms.GroupBox control = (System.Windows.Forms.GroupBox)fieldInfo.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }

        private static void SetTabPage(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            // Changing a TabPage's Text updates the caption shown on its tab.
            System.Windows.Forms.TabPage control = (System.Windows.Forms.TabPage)fieldInfo.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }

        private static void SetTreeView(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            // Unlike the other helpers there is no key check on the control itself: the tree
            // view's name plays no part, and lookup happens per node.
            System.Windows.Forms.TreeView control = (System.Windows.Forms.TreeView)fieldInfo.GetValue(form);
            if (control != null)
            {
                // Only the top two levels of the tree are translated; nodes at the third level and
                // below keep their text.
                foreach (var tmpnode in control.Nodes)
                {
                    // TreeNodeCollection holds only TreeNode items, so the as cast yields a node
                    // here.
                    var node = tmpnode as System.Windows.Forms.TreeNode;
                    // The Hashtable indexer returns null for a missing key, so no ContainsKey
                    // check is needed here.
                    string str = (string)langtable[node.Name.ToLower()];
                    if (!string.IsNullOrEmpty(str))
                    {
                        // The value is looked up a second time instead of reusing str; both reads
                        // return the same string.
                        node.Text = (string)langtable[node.Name.ToLower()];
                    }
                    // Only direct children of each root node are visited, which gives the
                    // two-level limit.
                    foreach (var tmpnodeS in node.Nodes)
                    {
                        var forTreeInfo = tmpnodeS as System.Windows.Forms.TreeNode;
                        // Second-level node names share the same key space as controls, so a node
                        // whose name matches a control's name gets that control's text.
                        string str2 = (string)langtable[forTreeInfo.Name.ToLower()];
                        if (!string.IsNullOrEmpty(str2))
                        {
                            forTreeInfo.Text = str2;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LinkLabel is matched by exact type, so it does not also fall into the Label branch.
        /// </summary>
        private static void SetLinkLabel(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            System.Windows.Forms.LinkLabel control = (System.Windows.Forms.LinkLabel)fieldInfo.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }

        private static void SetToolStripStatusLabel(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            // Status bar labels are tool strip items, not Controls, so they are reached only
            // through this field match.
            System.Windows.Forms.ToolStripStatusLabel control = (System.Windows.Forms.ToolStripStatusLabel)fieldInfo.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.Text = str;
                }
            }
        }



        private static void SetDataGridViewComboBoxColumn(System.Reflection.FieldInfo fieldInfo, object form, Hashtable langtable)
        {
            // Only the column header is translated; the items in the drop-down list are left as
            // they are.
            System.Windows.Forms.DataGridViewComboBoxColumn control = (System.Windows.Forms.DataGridViewComboBoxColumn)fieldInfo.GetValue(form);
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    control.HeaderText = str;
                }
            }

        }

        /// <summary>
        /// 本地化TextBox
        /// </summary>
        /// <param name="fieldInfo"></param>
        /// <param name="form"></param>
        /// <param name="langtable"></param>
        private static void LocalizeWinFormTextBox(System.Reflection.FieldInfo fieldInfo, Object form, Hashtable langtable)
        {
            // The as cast gives null for a field holding null, and the method then returns early.
            System.Windows.Forms.TextBox control = fieldInfo.GetValue(form) as System.Windows.Forms.TextBox;
            // This step only checks its inputs; a TextBox's text is user content and is never
            // replaced from the file.
            if (form == null || langtable == null || null == control) { return; }
        }

        /// <summary>
        /// 按控件的Name属性从语言包中取文本并设置到控件的Text属性
        /// </summary>
        /// <param name="control"></param>
        /// <param name="langtable"></param>
        private static void SetControlTextByName(dynamic control, Hashtable langtable)
        {
            // The parameter is dynamic so one method serves every custom control type, but a type
            // with no Name or Text property fails only when the call runs.
            if (control != null && langtable.ContainsKey(control.Name.ToLower()))
            {
                // The dynamic dispatch resolves Name and Text on the runtime type each time this
                // runs.
                string str = (string)langtable[control.Name.ToLower()];
                if (!string.IsNullOrEmpty(str))
                {
                    // A type whose Text setter is read-only or missing throws a
                    // RuntimeBinderException here, which ends the FillProps loop through its
                    // catch.
                    control.Text = str;
                }
            }
        }
        #endregion

        #endregion

        #region 输出所有控件的信息用于生产语言文件
        /// <summary>
        /// 输出控件中所有可能的信息，用于生产语言包
        /// </summary>
        /// <param name="form"></param>
        /// <param name="formName"></param>
        public static void OutInfos(object form, string formName)
        {
            // An empty formName skips everything, so nothing is written and the file is not saved.
            if (!string.IsNullOrEmpty(formName))
            {
                // The Controls section for the form is created when missing, so the file gains a
                // new section the first time a form is seen.
                XmlNode node = GetFromControlsNode(formName);
                // node is the Controls element of this form's section, found or newly created, and
                // every entry below is added under it.
                if (node != null)
                {
                    // The same field set as FillProps, so the names written here are the names
                    // that FillProps and ReadResource later look up.
                    System.Reflection.FieldInfo[] filedInfo = form.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                    try
                    {
                        // The as cast lets UserControls through without a caption entry; only
                        // Forms record their own Text.
                        System.Windows.Forms.Form tmpform = form as System.Windows.Forms.Form;
                        if (tmpform != null)
                        {
                            // The form's caption is stored under the form's name, matching the key
                            // LocaleForm reads back.
                            SetControlNodeValue(formName, tmpform.Text, node);
                        }
                        // Each branch records the current text, so running this after LocaleForm
                        // writes back the translated text that was just applied.
                        for (int i = 0; i < filedInfo.Length; i++)
                        {
                            // DoEvents runs once per field, as in FillProps.
                            Application.DoEvents();
                            // Same exact-type dispatch as FillProps, but standard and custom types
                            // share a single else-if chain here, so each field matches at most one
                            // branch.
                            if (typeof(System.Windows.Forms.Label) == filedInfo[i].FieldType)
                            {
                                OutLable(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.Button) == filedInfo[i].FieldType)
                            {
                                OutBotton(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripItem) == filedInfo[i].FieldType)
                            {
                                // Fields declared with the abstract ToolStripItem type are
                                // recorded like any other item, by Name and Text.
                                OutToolStripItem(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripMenuItem) == filedInfo[i].FieldType)
                            {
                                OutToolStripMenuItem(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.DataGridViewTextBoxColumn) == filedInfo[i].FieldType)
                            {
                                // Column entries store HeaderText under the column Name, which is
                                // what SetDataGridViewTextBoxColumn reads back.
                                OutDataGridViewTextBoxColumn(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.DataGridViewCheckBoxColumn) == filedInfo[i].FieldType)
                            {
                                OutDataGridViewCheckBoxColumn(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripButton) == filedInfo[i].FieldType)
                            {
                                OutToolStripButton(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripDropDownButton) == filedInfo[i].FieldType)
                            {
                                OutToolStripDropDownButton(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.CheckBox) == filedInfo[i].FieldType)
                            {
                                OutCheckBox(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.RadioButton) == filedInfo[i].FieldType)
                            {
                                OutRadioButton(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.ColumnHeader) == filedInfo[i].FieldType)
                            {
                                OutColumnHeader(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.GroupBox) == filedInfo[i].FieldType)
                            {
                                OutGroupBox(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.TabPage) == filedInfo[i].FieldType)
                            {
                                OutTabPage(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.TreeView) == filedInfo[i].FieldType)
                            {
                                // Standard tree views are routed to a method with an empty body.
                                OutTreeView(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.LinkLabel) == filedInfo[i].FieldType)
                            {
                                OutLinkLabel(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripStatusLabel) == filedInfo[i].FieldType)
                            {
                                OutToolStripStatusLabel(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.DataGridViewComboBoxColumn) == filedInfo[i].FieldType)
                            {
                                OutDataGridViewComboBoxColumn(filedInfo[i], form, node);
                            }
                            else if (typeof(System.Windows.Forms.TableLayoutPanel) == filedInfo[i].FieldType)
                            {
                                // Panels get the form name rather than the node, because OutInfo
                                // looks up the section again by name and records the panel's
                                // direct children.
                                OutTableLayoutPanel(filedInfo[i], form, node, formName);
                            }

                            else if (typeof(Utils.UserControls.LabelX) == filedInfo[i].FieldType)
                            {
                                OutLableX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.ButtonX) == filedInfo[i].FieldType)
                            {
                                OutBottonX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripItemX) == filedInfo[i].FieldType)
                            {
                                OutToolStripItemX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripMenuItemX) == filedInfo[i].FieldType)
                            {
                                OutToolStripMenuItemX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripButtonX) == filedInfo[i].FieldType)
                            {
                                OutToolStripButtonX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripDropDownButtonX) == filedInfo[i].FieldType)
                            {
                                OutToolStripDropDownButtonX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.CheckBoxX) == filedInfo[i].FieldType)
                            {
                                OutCheckBoxX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.RadioButtonX) == filedInfo[i].FieldType)
                            {
                                OutRadioButtonX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.GroupBoxX) == filedInfo[i].FieldType)
                            {
                                OutGroupBoxX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.TabPageX) == filedInfo[i].FieldType)
                            {
                                OutTabPageX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.LinkLabelX) == filedInfo[i].FieldType)
                            {
                                OutLinkLabelX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripStatusLabelX) == filedInfo[i].FieldType)
                            {
                                OutToolStripStatusLabelX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.TreeViewX) == filedInfo[i].FieldType)
                            {
                                OutTreeViewX(filedInfo[i], form, node);
                            }
                            else if (typeof(Utils.UserControls.TableLayoutPanelX) == filedInfo[i].FieldType)
                            {
                                // Custom table layout panels are handled exactly like standard
                                // ones, through OutInfo.
                                OutTableLayoutPanelX(filedInfo[i], form, node, formName);
                            }
                        }
                        // The whole document is saved after every form, so many forms mean many
                        // full file writes.
                        Save();
                    }
                    catch (Exception ex)
                    {
                        // Save sits inside the try, so an exception on any field means none of
                        // this call's changes reach disk, though they stay in doc until a later
                        // Save.
                        System.Console.WriteLine(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 直接处理控件的String类的语言包
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="formName">窗体名称</param>
        /// <param name="control">控件</param>
        public static void OutInfo(object form, string formName, Control control)
        {
            // An empty form name returns without writing anything.
            if (!string.IsNullOrEmpty(formName))
            {
                // This finds the same Controls element that OutInfos is using, because both look
                // up the section by the same form name.
                XmlNode node = GetFromControlsNode(formName);
                if (node != null)
                {
                    // control must not be null; both callers check for null before calling.
                    System.Windows.Forms.Control.ControlCollection controls = control.Controls;
                    try
                    {
                        var tmpform = form as System.Windows.Forms.Form;
                        if (tmpform != null)
                        {
                            // The form caption is written again under the form name, updating the
                            // entry OutInfos already made with the same text.
                            SetControlNodeValue(formName, tmpform.Text, node);
                        }
                        // Children are visited by index in collection order, and each one matches
                        // at most one branch.
                        for (int i = 0; i < controls.Count; i++)
                        {
                            Application.DoEvents();
                            // Here the runtime type of each child control is checked, not a field
                            // type; only direct children of the panel are visited and nested
                            // panels are not entered.
                            if (typeof(System.Windows.Forms.Label) == controls[i].GetType())
                            {
                                // Every standard Control branch records Name and Text through the
                                // dynamic helper.
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.Button) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripItem) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripMenuItem) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.DataGridViewTextBoxColumn) == controls[i].GetType())
                            {
                                OutControlNameHeaderHext(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.DataGridViewCheckBoxColumn) == controls[i].GetType())
                            {
                                OutControlNameHeaderHext(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripButton) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripDropDownButton) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.CheckBox) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.RadioButton) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.ColumnHeader) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.GroupBox) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.TabPage) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.TreeView) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.LinkLabel) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.ToolStripStatusLabel) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.DataGridViewComboBoxColumn) == controls[i].GetType())
                            {
                                OutControlNameHeaderHext(controls[i], node);
                            }
                            else if (typeof(System.Windows.Forms.TableLayoutPanel) == controls[i].GetType())
                            {
                                // A nested TableLayoutPanel gets an entry for its own Text only.
                                OutControlNameText(controls[i], node);
                            }

                            else if (typeof(Utils.UserControls.LabelX) == controls[i].GetType())
                            {
                                // Custom controls inside the panel are recorded the same way as
                                // standard ones, by Name and Text.
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.ButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripItemX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripMenuItemX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripDropDownButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.CheckBoxX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.RadioButtonX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.GroupBoxX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.TabPageX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.LinkLabelX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.ToolStripStatusLabelX) == controls[i].GetType())
                            {
                                OutControlNameText(controls[i], node);
                            }
                            else if (typeof(Utils.UserControls.TreeViewX) == controls[i].GetType())
                            {
                            }
                        }
                        // Each panel saves the whole document before OutInfos continues, so a form
                        // with several panels writes the file several times in one call.
                        Save();
                    }
                    catch (Exception ex)
                    {
                        // A failure inside a panel is caught here, so OutInfos carries on with its
                        // remaining fields.
                        System.Console.WriteLine(ex.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// 获取language.xml指定节点下的子节点，没有会自动添加
        /// </summary>
        /// <param name="frmName"></param>
        /// <returns></returns>
        private static XmlNode GetFromControlsNode(string frmName)
        {
            // Reading Lang loads the document when root is still empty.
            if (root == null)//加载语言文件
            {
                // The local is unused; reading Lang loads doc and root as a side effect.
                string lang = LanguageHelper.Lang;
            }

            // root can stay null if an earlier load failed after the language was set; the method
            // then returns null and callers skip writing.
            if (root != null)
            {
                // Only direct children of root are searched, so Form elements nested anywhere
                // deeper are ignored.
                System.Xml.XmlNodeList nodes = root.ChildNodes;
                if (nodes != null && nodes.Count != 0)
                {
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // The element name is compared without regard to case, so form, Form and
                        // FORM all count as sections.
                        if (nodes[i].Name.ToLower() == "form")
                        {
                            // Children are taken by position, so a comment or other node placed
                            // before Name moves the elements out of place and the section is not
                            // found.
                            System.Xml.XmlNodeList chNodes = nodes[i].ChildNodes;
                            // A Form section must list Name first and Controls second; the
                            // Controls section is found by its position, not by its element name.
                            if (chNodes != null && chNodes.Count > 1)
                            {
                                // Form names are compared exactly here while control names
                                // elsewhere ignore case, so a form name that differs only in case
                                // gets a second section.
                                if (chNodes[0].Name.ToLower() == "name" && chNodes[0].InnerText == frmName)
                                {
                                    // The returned element is live in doc, so entries added under
                                    // it change the document directly and are written by the next
                                    // Save.
                                    return chNodes[1];
                                }
                            }
                        }
                    }
                }
                //添加新节点
                XmlNode formnode = doc.CreateNode(XmlNodeType.Element, "Form", "");//创建一个Form节点 
                // The new Form is appended after all of root's existing children, so sections stay
                // in the order forms were first seen.
                root.AppendChild(formnode);
                XmlNode tmpNode = doc.CreateNode(XmlNodeType.Element, "Name", ""); //创建节点
                // InnerXml treats the name as markup, so a name containing < or & would be parsed
                // as XML rather than stored as plain text.
                tmpNode.InnerXml = frmName;
                // Name is appended before Controls, which gives the Name-then-Controls order the
                // lookup above relies on.
                formnode.AppendChild(tmpNode);

                tmpNode = doc.CreateNode(XmlNodeType.Element, "Controls", ""); //创建节点
                formnode.AppendChild(tmpNode);
                // The new Controls element starts empty and is filled by SetControlNodeValue.
                return tmpNode;
            }
            else
                return null;
        }

        /// <summary>
        /// 设置控件节点的name=nodeName的值为nodeValue
        /// name=当前控件的Name属性，value=当前控件(UserControls.XXX/System.Windows.Form.XXXX)Text属性
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="nodeValue"></param>
        /// <param name="node"></param>
        private static void SetControlNodeValue(string nodeName, string nodeValue, XmlNode node)
        {
            // A null node does nothing, which covers GetFromControlsNode returning null.
            if (node != null)
            {
                System.Xml.XmlNodeList nodes = node.ChildNodes;
                // hasFind decides between updating an existing entry and appending a new one.
                bool hasFind = false;
                if (nodes != null && nodes.Count != 0)
                {
                    // Entries are scanned in document order.
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // Controls are matched by the first attribute ignoring case, and only
                        // elements with exactly two attributes count, so edited entries with more
                        // attributes are duplicated rather than updated.
                        if (nodes[i].Attributes != null && nodes[i].Attributes.Count == 2 && nodes[i].Attributes[0].Value.ToLower() == nodeName.ToLower())
                        {
                            // An existing entry is overwritten with the current text, so captions
                            // already loaded from the file are written back unchanged.
                            nodes[i].Attributes[1].Value = nodeValue;
                            hasFind = true;
                            // Only the first matching entry is updated; any later duplicates keep
                            // their old text.
                            break;
                        }
                    }
                }
                // Example: the first call with btnOk and OK appends a Control element with name
                // btnOk and text OK. A later call with BTNOK and Okay finds that element and sets
                // its text to Okay, keeping the name as btnOk.
                if (!hasFind)
                {
                    XmlNode tmpNode = doc.CreateNode(XmlNodeType.Element, "Control", ""); //创建节点

                    // The name attribute is appended first, matching the name-first, two-attribute
                    // shape that ReadResource and the lookup above both require.
                    XmlAttribute attr = doc.CreateAttribute("name");  //给节点增加属性
                    attr.Value = nodeName;
                    tmpNode.Attributes.Append(attr);

                    attr = doc.CreateAttribute("text");  //给节点增加属性
                    attr.Value = nodeValue;
                    tmpNode.Attributes.Append(attr);
                    // The new element goes at the end of the Controls section, so file order
                    // follows the order in which controls were recorded.
                    node.AppendChild(tmpNode);
                }
            }
        }

        /// <summary>
        /// 输出控件的文本
        /// 将控件的Name和Text写入XML节点
        /// </summary>
        /// <param name="control"></param>
        /// <param name="node"></param>
        public static void OutControlNameText(dynamic control, XmlNode node)
        {
            // A null control is skipped; the Out helpers pass field values through unchecked and
            // rely on this.
            if (control != null)
            {
                // The dynamic call requires Name and Text properties at run time; grid columns use
                // OutControlNameHeaderHext instead.
                SetControlNodeValue(control.Name, control.Text, node);
            }
        }
        /// <summary>
        /// 输出列的HeaderText
        /// 将列的Name和HeaderText写入XML节点
        /// </summary>
        /// <param name="control"></param>
        /// <param name="node"></param>
        public static void OutControlNameHeaderHext(dynamic control, XmlNode node)
        {
            if (control != null)
            {
                // DataGridView columns keep their caption in HeaderText, so this records that
                // instead of Text.
                SetControlNodeValue(control.Name, control.HeaderText, node);
            }
        }
        /// <summary>
        /// Each Out helper from here casts the field value to the field's own type and hands it to
        /// a shared writer; null values pass through and are skipped there.
        /// </summary>
        private static void OutLable(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            System.Windows.Forms.Label control = (System.Windows.Forms.Label)field.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutBotton(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            // Buttons are recorded by Name and Text like labels.
            System.Windows.Forms.Button control = (System.Windows.Forms.Button)field.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutToolStripItem(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            System.Windows.Forms.ToolStripItem control = (System.Windows.Forms.ToolStripItem)field.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutToolStripMenuItem(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            System.Windows.Forms.ToolStripMenuItem control = (System.Windows.Forms.ToolStripMenuItem)field.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutDataGridViewTextBoxColumn(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            // Column helpers use the HeaderText writer, matching the setters that read the header
            // back.
            System.Windows.Forms.DataGridViewTextBoxColumn control = (System.Windows.Forms.DataGridViewTextBoxColumn)field.GetValue(form);
            OutControlNameHeaderHext(control, node);
        }

        private static void OutDataGridViewCheckBoxColumn(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            System.Windows.Forms.DataGridViewCheckBoxColumn control = (System.Windows.Forms.DataGridViewCheckBoxColumn)field.GetValue(form);
            OutControlNameHeaderHext(control, node);
        }



        private static void OutToolStripButton(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            // Tool strip buttons are recorded by Name and Text.
            System.Windows.Forms.ToolStripButton control = (System.Windows.Forms.ToolStripButton)field.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutToolStripDropDownButton(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            System.Windows.Forms.ToolStripDropDownButton control = (System.Windows.Forms.ToolStripDropDownButton)field.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutCheckBox(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            System.Windows.Forms.CheckBox control = (System.Windows.Forms.CheckBox)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutRadioButton(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            System.Windows.Forms.RadioButton control = (System.Windows.Forms.RadioButton)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutColumnHeader(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            // ColumnHeader has both Name and Text properties, so the dynamic Text writer works for
            // it even though it is not a Control.
            System.Windows.Forms.ColumnHeader control = (System.Windows.Forms.ColumnHeader)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutGroupBox(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            System.Windows.Forms.GroupBox control = (System.Windows.Forms.GroupBox)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutTabPage(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            // Tab page captions are recorded under the page's Name.
            System.Windows.Forms.TabPage control = (System.Windows.Forms.TabPage)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }

        /// <summary>
        /// Tree view nodes are never written out, so their entries must be added to the file by
        /// hand.
        /// </summary>
        private static void OutTreeView(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
        }

        private static void OutLinkLabel(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            System.Windows.Forms.LinkLabel control = (System.Windows.Forms.LinkLabel)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutToolStripStatusLabel(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            System.Windows.Forms.ToolStripStatusLabel control = (System.Windows.Forms.ToolStripStatusLabel)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutDataGridViewComboBoxColumn(System.Reflection.FieldInfo fieldInfo, object form, XmlNode node)
        {
            // Combo box columns record only the header, matching SetDataGridViewComboBoxColumn.
            System.Windows.Forms.DataGridViewComboBoxColumn control = (System.Windows.Forms.DataGridViewComboBoxColumn)fieldInfo.GetValue(form);
            OutControlNameHeaderHext(control, node);
        }
        private static void OutTableLayoutPanel(System.Reflection.FieldInfo fieldInfo, object form, XmlNode node, string formName)
        {
            // A null panel skips OutInfo, which would otherwise dereference control.Controls.
            System.Windows.Forms.TableLayoutPanel control = (System.Windows.Forms.TableLayoutPanel)fieldInfo.GetValue(form);
            if (control != null)
            {
                // The panel's children are written into the same form section; OutInfo also saves
                // the document and writes the form caption again.
                OutInfo(form, formName, control);
            }
        }
        private static void OutTableLayoutPanelX(System.Reflection.FieldInfo fieldInfo, object form, XmlNode node, string formName)
        {
            // Same as the standard panel: OutInfo records the direct children under the form's
            // section.
            UserControls.TableLayoutPanelX control = (UserControls.TableLayoutPanelX)fieldInfo.GetValue(form);
            if (control != null)
            {
                // node is not passed on; OutInfo finds the section again from formName.
                OutInfo(form, formName, control);
            }
        }

        private static void OutLableX(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            // Custom labels are recorded by Name and Text through the same dynamic writer.
            UserControls.LabelX control = (UserControls.LabelX)field.GetValue(form);
            OutControlNameText(control, node);
        }


        private static void OutCheckBoxX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            UserControls.CheckBoxX control = (UserControls.CheckBoxX)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutToolStripDropDownButtonX(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            UserControls.ToolStripDropDownButtonX control = (UserControls.ToolStripDropDownButtonX)field.GetValue(form);
            // Custom drop-down buttons record only their own text, not their menu items.
            OutControlNameText(control, node);
        }
        private static void OutToolStripStatusLabelX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            UserControls.ToolStripStatusLabelX control = (UserControls.ToolStripStatusLabelX)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutToolStripButtonX(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            UserControls.ToolStripButtonX control = (UserControls.ToolStripButtonX)field.GetValue(form);
            // Custom tool strip buttons are written the same way as standard ones.
            OutControlNameText(control, node);
        }
        private static void OutToolStripMenuItemX(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            UserControls.ToolStripMenuItemX control = (UserControls.ToolStripMenuItemX)field.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutBottonX(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            UserControls.ButtonX control = (UserControls.ButtonX)field.GetValue(form);
            // Custom buttons go through the dynamic writer, so they need Name and Text at run
            // time.
            OutControlNameText(control, node);
        }


        private static void OutToolStripItemX(System.Reflection.FieldInfo field, Object form, XmlNode node)
        {
            UserControls.ToolStripItemX control = (UserControls.ToolStripItemX)field.GetValue(form);
            OutControlNameText(control, node);
        }
        private static void OutLinkLabelX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            UserControls.LinkLabelX control = (UserControls.LinkLabelX)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }

        private static void OutTabPageX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            UserControls.TabPageX control = (UserControls.TabPageX)fieldInfo.GetValue(form);
            // Custom tab pages record their caption under their Name.
            OutControlNameText(control, node);
        }

        private static void OutGroupBoxX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            UserControls.GroupBoxX control = (UserControls.GroupBoxX)fieldInfo.GetValue(form);
            OutControlNameText(control, node);
        }



        private static void OutRadioButtonX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
            UserControls.RadioButtonX control = (UserControls.RadioButtonX)fieldInfo.GetValue(form);
            // Custom radio buttons record only their caption.
            OutControlNameText(control, node);
        }





        /// <summary>
        /// Custom tree views get a method with an empty body, the same as standard tree views.
        /// </summary>
        private static void OutTreeViewX(System.Reflection.FieldInfo fieldInfo, Object form, XmlNode node)
        {
        }
        #endregion
    }
}
