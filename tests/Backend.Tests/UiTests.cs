/*
 * Drives the control library inside a real message loop, where a display such as Xvfb is present.
 * Mouse and click input is simulated by calling controls' protected On… methods through reflection
 * and by moving Cursor.Position. The skinned forms, ButtonEX and FormX are checked, then the date
 * picker and CalendarTrans in English, Chinese and Persian modes. LanguageHelper and ShowMsgInfos
 * are checked against language files written per test, with the process-wide language always
 * switched back afterwards. The ITable grid's paging, grouping and selection events and CNGoogle's
 * pinyin lookups come last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LorriNo;
using OBMEVAN.Utils;
using OBMEVAN.Utils.ITables;
using UserControls;
using Utils;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The control library (012 skinned forms, date picker, language files; 003 ITable, CNGoogle),
    /// under Xvfb. In the "Database" collection because the language tests switch the process-wide
    /// language of LanguageHelper, which the screen reads too.
    /// </summary>
    [Collection("Database")]
    public class UiTests
    {
        /// <summary>
        /// Raises a protected On… event method of a control, as a mouse or click would.
        /// </summary>
        private static void Raise(Control control, string method, EventArgs e)
        {
            // The method is looked up on Control itself but invoked on the given instance, so a
            // derived control's override runs; a name Control does not declare leaves GetMethod
            // null and the Invoke throws.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private class SkinForm : FormSkinBase
        {
            /// <summary>
            /// Exposes the protected non-client mouse handler, so a caption click can be sent
            /// without a real window-manager event.
            /// </summary>
            public void NcMouseDown(Point pt) { OnNCMouseDown(pt); }
        }

        private class TitleForm : FormWithTitlePanel
        {
            /// <summary>
            /// Exposes the protected title panel so the test can read its Caption and send mouse
            /// events to it.
            /// </summary>
            public TitlePanel Title { get { return pnlTitle; } }
        }

        [Fact]
        public void SkinnedWindows_CaptionButtonsTitleDragIconAndDisabledLook()
        {
            // FormSkinBase: a click on the close button's slot of the caption strip closes the form
            // and clicks that ControlBoxItem.
            SkinForm skin = new SkinForm();
            skin.MinButton = new ControlBoxItem();
            skin.MaxButton = new ControlBoxItem();
            skin.CloseButton = new ControlBoxItem();
            // The three buttons are added in minimize, maximize, close order, which the slot
            // arithmetic below relies on.
            skin.ControlButtons.AddRange(new ControlBoxItem[] { skin.MinButton, skin.MaxButton, skin.CloseButton });
            bool closeClicked = false;
            skin.CloseButton.Click += delegate { closeClicked = true; };
            skin.Show();
            Size button = SystemInformation.CaptionButtonSize;
            Size frame = SystemInformation.FrameBorderSize;
            // Left edge of the three caption slots: the width minus the frame, three button widths
            // and 3 more pixels. With width 300, frame 4 and buttons 24 wide this is 221.
            int left = skin.Width - frame.Width - 3 * button.Width - 3;
            // Aims at the middle of the third slot, the close button: in that example 221 + 48 +
            // 12 = 281, with y half a button below the frame's top.
            skin.NcMouseDown(new Point(left + 2 * button.Width + button.Width / 2, frame.Height - 1 + button.Height / 2));
            Assert.True(closeClicked);
            Assert.True(skin.IsDisposed);

            // FormWithTitlePanel: caption and text follow each other; dragging the title moves the form.
            using (TitleForm form = new TitleForm())
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(50, 50);
                form.Show();
                form.Text = "Doors";
                Assert.Equal("Doors", form.Title.Caption);
                form.Title.Caption = "Groups";
                Assert.Equal("Groups", form.Text);
                Point start = form.Location;
                // The test moves Cursor.Position as well as passing event coordinates, so the same
                // 30 by 20 offset appears whichever source the drag code reads.
                Cursor.Position = form.Title.PointToScreen(new Point(10, 10));
                Raise(form.Title, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Cursor.Position = new Point(Cursor.Position.X + 30, Cursor.Position.Y + 20);
                Raise(form.Title, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 40, 30, 0));
                Raise(form.Title, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 40, 30, 0));
                Assert.Equal(new Point(start.X + 30, start.Y + 20), form.Location);
                // Dragging the drawn border's bottom-right corner resizes it.
                Size size = form.Size;
                // The bottom-right client pixel, where the drawn border's resize corner lies.
                Point corner = new Point(form.ClientSize.Width - 1, form.ClientSize.Height - 1);
                Cursor.Position = form.PointToScreen(corner);
                Raise(form, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, corner.X, corner.Y, 0));
                Cursor.Position = new Point(Cursor.Position.X + 20, Cursor.Position.Y + 10);
                Raise(form, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, corner.X + 20, corner.Y + 10, 0));
                Raise(form, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, corner.X + 20, corner.Y + 10, 0));
                Assert.Equal(new Size(size.Width + 20, size.Height + 10), form.Size);

                // ButtonEX: silver while disabled, its painted colours back when enabled.
                ButtonEX btn = new ButtonEX();
                btn.FlatStyle = FlatStyle.Flat;
                btn.ForeColor = Color.Navy;
                form.Controls.Add(btn);
                // The button is painted once before being disabled, so its colours are already set
                // when Enabled changes.
                btn.Refresh();
                btn.Enabled = false;
                Assert.Equal(Color.Silver, btn.ForeColor);
                btn.Enabled = true;
                Assert.Equal(Color.Navy, btn.ForeColor);
            }

            // FormX takes its icon from its resources.
            using (FormX formX = new FormX())
            {
                Assert.NotNull(formX.Icon);
            }
        }

        [Fact]
        public void Dates_PickerInEnglishChineseAndPersianModes()
        {
            using (Form form = new Form())
            {
                DateTimePickerX2 picker = new DateTimePickerX2();
                form.Controls.Add(picker);
                form.Show();
                // English and Chinese modes must hand back the exact instant that was set.
                DateTime nowruz = new DateTime(2024, 3, 20, 10, 30, 0);
                foreach (CalendarType mode in new CalendarType[] { CalendarType.Type_EN, CalendarType.Type_ZH })
                {
                    picker.CalendarMode = mode;
                    picker.Value = nowruz;
                    Assert.Equal(nowruz, picker.Value);
                }

                picker.CalendarMode = CalendarType.Type_IR;
                picker.Value = nowruz;
                // Persian mode shows the Persian-calendar date with hours and minutes, while Value
                // still returns the Gregorian instant.
                Assert.Equal("1403-01-01 10:30", picker.Text);
                Assert.Equal(nowruz, picker.Value);
                // Setting Text in Persian mode parses it back to the Gregorian DateTime.
                picker.Text = "1403-12-30 08:05";
                Assert.Equal(new DateTime(2025, 3, 20, 8, 5, 0), picker.Value);
            }
        }

        [Fact]
        public void PersianDates_RoundTripAndInvalidDay()
        {
            DateTime date = new DateTime(2020, 1, 1, 23, 59, 0);
            // Step 7 over 3000 days gives 429 dates (0 to 2996), each formatted in Persian and
            // parsed back; the 23:59 time must survive, since the format keeps minutes.
            for (int i = 0; i < 3000; i += 7)
            {
                DateTime back;
                Assert.True(CalendarTrans.ParseDateTime(CalendarType.Type_IR, CalendarTrans.GetDateTimeStr(CalendarType.Type_IR, date.AddDays(i)), out back));
                Assert.Equal(date.AddDays(i), back);
            }
            // English mode gives year-month-day with dashes.
            Assert.Equal("2020-01-01", CalendarTrans.GetDateStr(CalendarType.Type_EN, date));

            // 1404 is not a leap year: its Esfand has 29 days.
            DateTime none;
            Assert.False(CalendarTrans.ParseDate(CalendarType.Type_IR, "1404-12-30", out none));
            Assert.True(CalendarTrans.ParseDate(CalendarType.Type_IR, "1403-12-30", out none));
        }

        /// <summary>
        /// Switches LanguageHelper to a language of its own (its file written first when xml is
        /// given), runs body with the file's path, then switches back and deletes the file.
        /// </summary>
        private static void WithLanguage(string xml, Action<string> body)
        {
            // A random name such as t followed by eight hex digits, so no existing language file
            // is reused or overwritten.
            string lang = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", "language_" + lang + ".xml");
            string old = LanguageHelper.Lang;
            try
            {
                if (xml != null)
                {
                    File.WriteAllText(file, xml);
                }
                // Lang is switched only after the file exists, so LanguageHelper loads the test's
                // content and not a starter file.
                LanguageHelper.Lang = lang;
                body(file);
            }
            finally
            {
                // Restored in finally so a failing body cannot leave later tests in the collection
                // on this language; File.Delete does nothing if no file was created.
                LanguageHelper.Lang = old;
                File.Delete(file);
            }
        }

        private class LangForm : Form
        {
            public Button btnOk = new Button();
            public Label lblNew = new Label();

            public LangForm()
            {
                // The form's Name matches the Form entry in the test's xml.
                Name = "UiLangForm";
                Text = "Form";
                btnOk.Name = "btnOk";
                btnOk.Text = "OK";
                lblNew.Name = "lblNew";
                lblNew.Text = "New label";
                Panel panel = new Panel();
                // btnOk sits inside a panel, so translation has to reach nested controls, not only
                // the form's direct children.
                panel.Controls.Add(btnOk);
                Controls.Add(panel);
                Controls.Add(lblNew);
            }
        }

        private static XmlDocument LoadXml(string file)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        [Fact]
        public void Language_PickLoadTranslateComboListsAndMessages()
        {
            // A language with no file gets a new starter file.
            WithLanguage(null, delegate(string file)
            {
                Assert.True(File.Exists(file));
                // The starter file is expected to contain a MainForm section.
                Assert.NotNull(LoadXml(file).SelectSingleNode("Resource/Form[Name='MainForm']"));
            });

            // Entries exist for the form's text and btnOk but not for lblNew, plus one message.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Resource><Form><Name>UiLangForm</Name><Controls>"
                + "<Control name=\"UiLangForm\" text=\"Translated form\" /><Control name=\"btnOk\" text=\"Translated OK\" />"
                + "</Controls></Form><ShowMsgInfos><Add name=\"UiGreeting\" value=\"Hello from the file\" /></ShowMsgInfos></Resource>";
            WithLanguage(xml, delegate(string file)
            {
                using (LangForm form = new LangForm())
                {
                    LanguageHelper.LocaleForm(form, "UiLangForm");
                    Assert.Equal("Translated form", form.Text);
                    Assert.Equal("Translated OK", form.btnOk.Text);
                    // The label had no entry: its text is written to the file.
                    Assert.Equal("New label", LoadXml(file).SelectSingleNode("//Form[Name='UiLangForm']/Controls/Control[@name='lblNew']/@text").Value);
                }

                // A combo name that is not in the file yields an empty dictionary, not null.
                Assert.Empty(LanguageHelper.GetComboxInfo("uiGender"));
                Dictionary<string, Dictionary<string, string>> genders = new Dictionary<string, Dictionary<string, string>>();
                genders.Add("0", new Dictionary<string, string> { { "M", "Male" }, { "F", "Female" } });
                LanguageHelper.SetComboxInfo("uiGender", genders);
                // Save writes the combo entries to the language file, which the XPath check below
                // reads.
                LanguageHelper.Save();
                // The entry was added under uppercase F but is found with lowercase f, while the
                // file keeps M as written, so keys match without regard to case.
                Assert.Equal("Female", LanguageHelper.GetComboxInfo("uiGender")["0"]["f"]);
                Assert.NotNull(LoadXml(file).SelectSingleNode("//ComboBoxs/ComboBox[@name='uiGender']/Type[@name='0']/Add[@name='M'][@value='Male']"));

                Assert.Equal("Hello from the file", ShowMsgInfos.GetInfo("UiGreeting", "Hello"));
                // A key absent from the file, asked for with no default, is expected to give
                // Error.
                Assert.Equal("Error", ShowMsgInfos.GetInfo("ErrorCaption"));
            });
        }

        [Fact]
        public void Language_MissingMessageFallsBackToDefaultAndIsWrittenBack()
        {
            // A random key, so a value written back by an earlier run can never satisfy the check.
            string key = "UiMissing" + Guid.NewGuid().ToString("N").Substring(0, 8);
            WithLanguage("<?xml version=\"1.0\" encoding=\"utf-8\"?><Resource><ShowMsgInfos /></Resource>", delegate(string file)
            {
                // The key is missing, so the default is returned and then added to the file's
                // ShowMsgInfos section.
                Assert.Equal("Fallback text", ShowMsgInfos.GetInfo(key, "Fallback text"));
                Assert.NotNull(LoadXml(file).SelectSingleNode("//ShowMsgInfos/Add[@name='" + key + "'][@value='Fallback text']"));
            });
        }

        private static ITable PagedTable(Form form, params string[] rows)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Dept");
            dt.Columns.Add("Name");
            foreach (string row in rows)
            {
                // Each row string is split on the comma into Dept and Name.
                dt.Rows.Add(row.Split(','));
            }
            ITable table = new ITable();
            table.Size = new Size(300, 200);
            form.Controls.Add(table);
            // Paging is switched on and sized before DataSource and Bind, so Bind lays out only
            // the first page.
            table.IsPage = true;
            table.PageRowCount = 2;
            table.DataSource = dt;
            table.Bind();
            return table;
        }

        [Fact]
        public void Grid_BindsPagesGroupsAndRaisesSelection()
        {
            using (Form form = new Form())
            {
                form.Show();
                ITable table = PagedTable(form, "A,1", "A,2", "B,3", "B,4", "C,5");
                Assert.Equal(2, table.Columns.Count);
                Assert.Equal(2, table.Rows.Count);
                // Five rows at two per page gives three pages; Rows holds just the current page's
                // two.
                Assert.Equal(3, table.PageAllCount);
                Assert.Equal("2", table.Rows[1][1].Text);

                table.GroupColumnCount = 1;
                // Grouping on the first column merges the two A cells: the top one spans two rows
                // at twice the cell height and the lower one is hidden.
                Assert.Equal(2, table.Rows[0][0].RowSpan);
                Assert.False(table.Rows[1][0].Visible);
                Assert.Equal(2 * table.CellHeight, table.Rows[0][0].Height);

                List<ITableRow> selected = new List<ITableRow>();
                table.Rows.SelectIndexChanged += delegate(ITable t, ITableRow row) { selected.Add(row); };
                // A click on one cell selects its whole row, paints it in SelectColor and raises
                // SelectIndexChanged once with that row.
                Raise(table.Rows[1][1], "OnClick", EventArgs.Empty);
                Assert.Equal(new ITableRow[] { table.Rows[1] }, selected);
                Assert.Equal(table.Rows.SelectColor, table.Rows[1][1].BackColor);
                // Clearing the selection with -1 raises the event again with a null row and
                // restores the normal back colour.
                table.Rows.SelectIndex = -1;
                Assert.Null(selected[1]);
                Assert.Equal(table.CellBackColor, table.Rows[1][1].BackColor);

                // PageIndex is zero-based, so 2 is the last page, holding one row; the second row
                // is still there with empty text.
                table.PageIndex = 2;
                Assert.Equal("C", table.Rows[0][0].Text);
                Assert.Equal("", table.Rows[1][0].Text);
            }
        }

        [Fact]
        public void Grid_GroupingAfterPageChangeShowsTheNewRuns()
        {
            using (Form form = new Form())
            {
                form.Show();
                ITable table = PagedTable(form, "A,1", "A,2", "B,3", "C,4");
                table.GroupColumnCount = 1;
                Assert.False(table.Rows[1][0].Visible);

                // Page 1 holds B and C; grouping is recomputed for the new rows, so C is visible
                // and the B cell spans one row at a single cell height.
                table.PageIndex = 1;
                Assert.Equal("C", table.Rows[1][0].Text);
                Assert.True(table.Rows[1][0].Visible);
                Assert.Equal(1, table.Rows[0][0].RowSpan);
                Assert.Equal(table.CellHeight, table.Rows[0][0].Height);
            }
        }

        [Fact]
        public void CNGoogle_FindsChineseNamesByInitialsAndFullPinyin()
        {
            CNGoogle google = new CNGoogle();
            foreach (string name in new string[] { "张三", "李四", "吕布abc" })
            {
                google.Add(name);
            }
            // Initials come back in upper case with Latin letters kept, and the full pinyin comes
            // back in lower case.
            Assert.Equal("ZS", google.GetSpellChar("张三"));
            Assert.Equal("zhangsan", google.GetAllChars("张三"));
            Assert.Equal("LBABC", google.GetSpellChar("吕布abc"));
            Assert.Equal("lvbuabc", google.GetAllChars("吕布abc"));

            List<int> byInitials = new List<int>();
            List<int> byPinyin = new List<int>();
            // Indexes follow the order of Add, so the second name added is index 1, and only it
            // matches either the initials prefix or the full pinyin.
            for (int i = 0; i < google.Count; i++)
            {
                if (google.GetSpellCharAt(i).StartsWith("LS")) byInitials.Add(i);
                if (google.GetAllCharsAt(i).Contains("lisi")) byPinyin.Add(i);
            }
            Assert.Equal(new int[] { 1 }, byInitials);
            Assert.Equal(new int[] { 1 }, byPinyin);
        }
    }
}
