/*
 * Wraps two inputs for one date value: a standard DateTimePicker, and a panel holding a masked
 * text box plus a check box, which is shown only in Type_IR mode. In Type_IR mode, CalendarTrans
 * formats values into the mask and parses typed text back. Other modes delegate to the picker. The
 * Value setter writes both inputs on every call and clamps each to its own limits, so the inputs
 * stay in step when the mode changes. Either child's change event is forwarded as ValueChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.ComponentModel;
using Utils;

namespace UserControls
{
    public class DateTimePickerX2 : UserControlX
    {
        /// <summary>
        /// Visible for Type_EN, Type_ZH and any other mode except Type_IR; it also holds its own
        /// MinDate/MaxDate, separate from the Type_IR limits.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimePickerEN;
        /// <summary>
        /// Type_IR input. SwichFormat replaces its mask from format_IR, and the Value setter
        /// rewrites its text in every mode.
        /// </summary>
        private MaskedTextBoxX dateTimePickerIR_Mask;
        private CheckBoxX dateTimePickerIR_Check;
        /// <summary>
        /// Panel that sits at the same location as dateTimePickerEN; SwichCalendar keeps exactly
        /// one of the two visible.
        /// </summary>
        private PanelX dateTimePickerIR;

        /// <summary>
        /// Selects both the mask and the parse routine for Type_IR. The default Long matches the
        /// "0000-00-00 00:00" mask set at construction.
        /// </summary>
        private DateTimePickerFormat format_IR = DateTimePickerFormat.Long;
        private string dateTimeFormatShort_IR = "yyyy-MM-dd";
        /// <summary>
        /// For example "yyyy-MM-dd" + " " + "HH:mm" gives "yyyy-MM-dd HH:mm".
        /// </summary>
        private string dateTimeFormat_IR { get { return dateTimeFormatShort_IR + " " + timeFormat_IR; } }
        private string maskDateShort_IR = "0000-00-00";
        /// <summary>
        /// Gives "0000-00-00 00:00", the same pattern InitializeComponent assigns.
        /// </summary>
        private string maskDate_IR { get { return maskDateShort_IR + " " + maskTime_IR; } }
        private string timeFormat_IR = "HH:mm";
        private string maskTime_IR = "00:00";
        private bool showCheckBox = false;
        /// <summary>
        /// Limits for Type_IR only. The Value setter clamps the mask text against them in every
        /// mode, while the picker uses its own limits.
        /// </summary>
        private DateTime maxDate = DateTime.MaxValue;
        private DateTime minDate = DateTime.MinValue;
        private CalendarType calendarMode = CalendarType.Type_EN;

        public DateTimePickerX2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the children: the mask starts at x=20 to leave room for the check box, and the
        /// control's size is held to 103 wide by 21–22 high.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePickerIR_Mask = new MaskedTextBoxX();
            this.dateTimePickerEN = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerIR_Check = new CheckBoxX();
            this.dateTimePickerIR = new PanelX();
            this.dateTimePickerIR.SuspendLayout();
            this.SuspendLayout();
            // 
            // dateTimePickerIR_Mask
            // 
            this.dateTimePickerIR_Mask.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dateTimePickerIR_Mask.Location = new Point(20, 0);
            this.dateTimePickerIR_Mask.Margin = new Padding(0);
            this.dateTimePickerIR_Mask.Mask = "0000-00-00 00:00";
            this.dateTimePickerIR_Mask.Name = "dateTimePickerIR_Mask";
            this.dateTimePickerIR_Mask.Size = new Size(82, 21);
            this.dateTimePickerIR_Mask.TabIndex = 0;
            this.dateTimePickerIR_Mask.ValidatingType = typeof(DateTime);
            this.dateTimePickerIR_Mask.TextChanged += new EventHandler(this.dateTimePickerIR_Mask_TextChanged);
            this.dateTimePickerIR_Mask.Leave += new EventHandler(this.dateTimePickerIR_Mask_Leave);
            // 
            // dateTimePickerEN
            // 
            this.dateTimePickerEN.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dateTimePickerEN.Location = new Point(0, 0);
            this.dateTimePickerEN.Margin = new Padding(0);
            this.dateTimePickerEN.Name = "dateTimePickerEN";
            this.dateTimePickerEN.Size = new Size(102, 21);
            this.dateTimePickerEN.TabIndex = 1;
            this.dateTimePickerEN.ValueChanged += new EventHandler(this.dateTimePickerEN_ValueChanged);
            // 
            // dateTimePickerIR_Check
            // 
            this.dateTimePickerIR_Check.Checked = true;
            this.dateTimePickerIR_Check.CheckState = CheckState.Checked;
            this.dateTimePickerIR_Check.Location = new Point(1, 3);
            this.dateTimePickerIR_Check.Margin = new Padding(0, 0, 3, 0);
            this.dateTimePickerIR_Check.Name = "dateTimePickerIR_Check";
            this.dateTimePickerIR_Check.Size = new Size(16, 16);
            this.dateTimePickerIR_Check.TabIndex = 2;
            this.dateTimePickerIR_Check.UseVisualStyleBackColor = true;
            this.dateTimePickerIR_Check.CheckedChanged += new EventHandler(this.dateTimePickerIR_Check_CheckedChanged);
            // 
            // dateTimePickerIR
            // 
            this.dateTimePickerIR.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dateTimePickerIR.BackColor = Color.Transparent;
            this.dateTimePickerIR.Controls.Add(this.dateTimePickerIR_Check);
            this.dateTimePickerIR.Controls.Add(this.dateTimePickerIR_Mask);
            this.dateTimePickerIR.Location = new Point(0, 0);
            this.dateTimePickerIR.Margin = new Padding(0);
            this.dateTimePickerIR.Name = "dateTimePickerIR";
            this.dateTimePickerIR.Size = new Size(102, 22);
            this.dateTimePickerIR.TabIndex = 3;
            this.dateTimePickerIR.Visible = false;
            // 
            // DateTimePickerX2
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.Controls.Add(this.dateTimePickerEN);
            this.Controls.Add(this.dateTimePickerIR);
            this.MaximumSize = new Size(103, 22);
            this.MinimumSize = new Size(103, 21);
            this.Name = "DateTimePickerX2";
            this.Size = new Size(103, 22);
            this.Load += new EventHandler(this.DateTimePickerX_Load);
            this.dateTimePickerIR.ResumeLayout(false);
            this.dateTimePickerIR.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// SwichCalendar runs first so widths and visibility match the mode. Then Value is read in
        /// that mode and written back, which fills both children from one date.
        /// </summary>
        private void DateTimePickerX_Load(object sender, EventArgs e)
        {
            SwichCalendar();
            Value = Value;
        }

        /// <summary>
        /// Shows the input for the current mode and stretches it to Width - Left - 2, for example
        /// 103 - 0 - 2 = 101. Both branches set the mask culture to en-US.
        /// </summary>
        private void SwichCalendar()
        {
            switch (calendarMode)
            {
                case CalendarType.Type_IR:
                    dateTimePickerIR.Visible = true;
                    dateTimePickerEN.Visible = false;
                    dateTimePickerIR_Mask.Culture = CultureInfo.GetCultureInfo("en-US");
                    dateTimePickerIR.Width = Width - dateTimePickerIR.Left -2;
                    break;

                case CalendarType.Type_EN:
                case CalendarType.Type_ZH:
                default:
                    dateTimePickerIR.Visible = false;
                    dateTimePickerEN.Visible = true;
                    dateTimePickerIR_Mask.Culture = CultureInfo.GetCultureInfo("en-US");
                    dateTimePickerEN.Width = Width - dateTimePickerEN.Left - 2;
                    break;
            }
        }

        /// <summary>
        /// Setting the mode swaps the visible input at once but does not re-render the stored
        /// value.
        /// </summary>
        public CalendarType CalendarMode
        {
            get { return calendarMode; }
            set { calendarMode = value; SwichCalendar(); }
        }

        /// <summary>
        /// At design time the getter reports the full range and the setter does nothing. Each mode
        /// reads and writes only its own limit: the field for Type_IR, the picker otherwise.
        /// </summary>
        public DateTime MaxDate
        {
            get
            {
                if (IsDesignMode()) return DateTime.MaxValue;

                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return maxDate;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.MaxDate;
                }
            }
            set
            {
                if (IsDesignMode()) return;

                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        // Keeps max >= min. After this, a current Value above the new limit is
                        // pulled down through the Value setter, which updates both children.
                        if (value < minDate) value = minDate;
                        maxDate = value;

                        if (Value > maxDate) Value = maxDate;
                        break;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        // Any larger value is capped. For example, DateTime.MaxValue becomes
                        // 9998-12-31 before it reaches the picker.
                        if (value > new DateTime(9998, 12, 31)) value = new DateTime(9998, 12, 31);
                        dateTimePickerEN.MaxDate = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Mirrors MaxDate: design time short-circuits, and Type_IR works on the field while other
        /// modes work on the picker.
        /// </summary>
        public DateTime MinDate
        {
            get
            {
                if (IsDesignMode()) return DateTime.MinValue;

                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return minDate;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.MinDate;
                }
            }
            set
            {
                if (IsDesignMode()) return;

                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        // Keeps min <= max, then raises a current Value below the new limit.
                        if (value > maxDate) value = maxDate;
                        minDate = value;
                        if (Value < minDate) Value = minDate;
                        break;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        dateTimePickerEN.MinDate = value;
                        break;
                }
            }
        }

        /// <summary>
        /// In Type_IR the value is parsed back from the mask text each time it is read, so it
        /// reflects whatever is typed. Other modes return the picker's value.
        /// </summary>
        public DateTime Value
        {
            get
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        // The DateTime.Now start is only a placeholder, since every branch assigns
                        // value.
                        DateTime value = DateTime.Now;
                        switch (format_IR)
                        {
                            case DateTimePickerFormat.Short:
                                CalendarTrans.ParseDate(calendarMode, dateTimePickerIR_Mask.Text, out value);
                                break;

                            case DateTimePickerFormat.Time:
                                // With the Time format DateTime.Parse reads just "HH:mm" text and
                                // throws FormatException if the text is not a valid time.
                                value = DateTime.Parse(dateTimePickerIR_Mask.Text);
                                break;

                            case DateTimePickerFormat.Long:
                            case DateTimePickerFormat.Custom:
                            default:
                                CalendarTrans.ParseDateTime(calendarMode, dateTimePickerIR_Mask.Text, out value);
                                break;
                        }
                        return value;

                    case CalendarType.Type_EN:
                        return dateTimePickerEN.Value;

                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.Value;
                }
            }
            // The input is clamped to maxDate/minDate for the mask, then the unclamped original is
            // clamped again to the picker's own limits. For example, with maxDate 2020-01-01 and
            // an input of 2030-05-05, the mask renders 2020-01-01 while the picker receives
            // 2030-05-05.
            set
            {
                DateTime oldVal = value;

                if (value > maxDate) value = maxDate;
                if (value < minDate) value = minDate;

                // This switch runs in every mode, so the hidden mask stays current. A format
                // outside the four cases leaves the mask text unchanged.
                switch (format_IR)
                {
                    case DateTimePickerFormat.Long:
                        dateTimePickerIR_Mask.Text = CalendarTrans.GetDateTimeStr(CalendarType.Type_IR, value);
                        break;

                    case DateTimePickerFormat.Short:
                        dateTimePickerIR_Mask.Text = CalendarTrans.GetDateStr(CalendarType.Type_IR, value);
                        break;

                    case DateTimePickerFormat.Time:
                        // Time format keeps only hours and minutes, for example 14:05.
                        dateTimePickerIR_Mask.Text = value.ToString(timeFormat_IR);
                        break;

                    case DateTimePickerFormat.Custom:
                        dateTimePickerIR_Mask.Text = CalendarTrans.GetDateTimeStr(CalendarType.Type_IR, value);
                        break;
                }

                value = oldVal;
                if (value > dateTimePickerEN.MaxDate) value = dateTimePickerEN.MaxDate;
                if (value < dateTimePickerEN.MinDate) value = dateTimePickerEN.MinDate;
                // Writing the mask text raises TextChanged and a changed picker value raises
                // ValueChanged, so one assignment can fire the forwarded ValueChanged event twice.
                dateTimePickerEN.Value = value;
            }
        }

        /// <summary>
        /// At design time the getter returns the current time and the setter is ignored. In Type_IR
        /// the raw mask text is returned, with no parsing.
        /// </summary>
        public override string Text
        {
            get
            {
                if (IsDesignMode()) return DateTime.Now.ToString();

                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return dateTimePickerIR_Mask.Text;

                    case CalendarType.Type_EN:
                        return dateTimePickerEN.Text;

                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.Text;
                }
            }
            set
            {
                if (IsDesignMode()) return;

                // In Type_IR the text is parsed according to format_IR, clamped to the Type_IR
                // limits and then passed through the Value setter. Parse errors are not caught
                // here.
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        DateTime val = DateTime.Now;
                        switch (format_IR)
                        {
                            case DateTimePickerFormat.Short:
                                CalendarTrans.ParseDate(calendarMode, value, out val);
                                break;

                            case DateTimePickerFormat.Time:
                                val = DateTime.Parse(value);
                                break;

                            case DateTimePickerFormat.Long:
                            case DateTimePickerFormat.Custom:
                            default:
                                CalendarTrans.ParseDateTime(calendarMode, value, out val);
                                break;
                        }

                        if (val > maxDate) val = maxDate;
                        if (val < minDate) val = minDate;
                        Value = val;

                        break;

                    case CalendarType.Type_EN:
                        dateTimePickerEN.Text = value;
                        break;

                    case CalendarType.Type_ZH:
                    default:
                        dateTimePickerEN.Text = value;
                        break;
                }
            }
        }

        /// <summary>
        /// The getter reads the field in Type_IR and the picker otherwise. The setter lays out the
        /// mask in every mode and forwards the flag to the picker.
        /// </summary>
        public bool ShowCheckBox
        {
            get
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return showCheckBox;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.ShowCheckBox;
                }
            }
            set
            {
                showCheckBox = value;
                if (showCheckBox)
                {
                    dateTimePickerIR_Mask.Enabled = dateTimePickerIR_Check.Checked;
                    dateTimePickerIR_Check.Visible = true;
                    // The mask starts after the check box: 1 + 16 + 3 = 20, so at Width 103 its
                    // width is 103 - 20 - 1 = 82.
                    dateTimePickerIR_Mask.Left = dateTimePickerIR_Check.Left + dateTimePickerIR_Check.Width + 3;
                    dateTimePickerIR_Mask.Width = Width - dateTimePickerIR_Mask.Left -1;
                }
                else
                {
                    // Without the check box the mask is always enabled and widens to start at x=1,
                    // giving 101 at Width 103.
                    dateTimePickerIR_Mask.Enabled = true;
                    dateTimePickerIR_Check.Visible = false;
                    dateTimePickerIR_Mask.Left = dateTimePickerIR_Check.Left;
                    dateTimePickerIR_Mask.Width = Width - dateTimePickerIR_Mask.Left -1;
                }

                dateTimePickerEN.ShowCheckBox = value;
            }
        }

        public bool Checked
        {
            get
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return dateTimePickerIR_Check.Checked;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.Checked;
                }
            }
            // Both children are set. Changing the check box fires CheckedChanged, which enables or
            // disables the mask when ShowCheckBox is on.
            set
            {
                dateTimePickerIR_Check.Checked = value;
                dateTimePickerEN.Checked = value;
            }
        }

        /// <summary>
        /// In Type_IR the getter reports the fixed format string for format_IR. The setter reaches
        /// only the picker, so Type_IR formats cannot be changed through it.
        /// </summary>
        public string CustomFormat
        {
            get
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        switch (format_IR)
                        {
                            case DateTimePickerFormat.Custom:
                                return dateTimeFormat_IR;

                            case DateTimePickerFormat.Long:
                                return dateTimeFormat_IR;

                            case DateTimePickerFormat.Short:
                                return dateTimeFormatShort_IR;

                            case DateTimePickerFormat.Time:
                                return timeFormat_IR;

                            default:
                                return dateTimeFormat_IR;
                        }

                    case CalendarType.Type_EN:
                        return dateTimePickerEN.CustomFormat;

                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.CustomFormat;
                }
            }
            set
            {
                dateTimePickerEN.CustomFormat = value;
            }
        }

        /// <summary>
        /// Maps format_IR to a mask: Custom, Long and unknown values use the date-time mask, Short
        /// uses the date mask and Time uses the time mask.
        /// </summary>
        private void SwichFormat()
        {
            switch (format_IR)
            {
                case DateTimePickerFormat.Custom:
                    dateTimePickerIR_Mask.Mask = maskDate_IR;
                    break;

                case DateTimePickerFormat.Long:
                    dateTimePickerIR_Mask.Mask = maskDate_IR;
                    break;

                case DateTimePickerFormat.Short:
                    dateTimePickerIR_Mask.Mask = maskDateShort_IR;
                    break;

                case DateTimePickerFormat.Time:
                    dateTimePickerIR_Mask.Mask = maskTime_IR;
                    break;

                default:
                    dateTimePickerIR_Mask.Mask = maskDate_IR;
                    break;
            }
        }

        public DateTimePickerFormat Format
        {
            get
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return format_IR;

                    case CalendarType.Type_EN:
                        return dateTimePickerEN.Format;

                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.Format;
                }
            }
            // Sets both inputs. The Type_IR mask changes immediately, but the existing text is not
            // re-rendered in the new format.
            set
            {
                format_IR = value;
                SwichFormat();
                dateTimePickerEN.Format = value;
            }
        }

        /// <summary>
        /// Type_IR has no up-down mode: the getter reports false and the setter ignores the value.
        /// </summary>
        public bool ShowUpDown
        {
            get
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        return false;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        return dateTimePickerEN.ShowUpDown;
                }
            }
            set
            {
                switch (calendarMode)
                {
                    case CalendarType.Type_IR:
                        break;

                    case CalendarType.Type_EN:
                    case CalendarType.Type_ZH:
                    default:
                        dateTimePickerEN.ShowUpDown = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Only the getter is overridden, so assignments still reach the base setter; the
        /// attributes keep the property visible and serialized in the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
        }

        /// <summary>
        /// Raised from both children's change handlers with the child control as sender, not this
        /// control.
        /// </summary>
        public event EventHandler ValueChanged;

        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
        }

        /// <summary>
        /// An empty size is ignored, so the maximum cannot be cleared here. Each dimension is
        /// raised to at least the minimum, for example (90,20) with a minimum of (103,21) becomes
        /// (103,21).
        /// </summary>
        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set
            {
                if (value.IsEmpty) return;
                if (value.Width < this.MinimumSize.Width) value.Width = this.MinimumSize.Width;
                if (value.Height < this.MinimumSize.Height) value.Height = this.MinimumSize.Height;
                base.MaximumSize = value;
            }
        }

        /// <summary>
        /// Splits a date into its year, month and day in the Persian calendar.
        /// </summary>
        private void ChristianToHejri(DateTime date, out int aYear, out int aMonth, out int aDay)
        {
            System.Globalization.PersianCalendar aCalendar = new System.Globalization.PersianCalendar();

            aYear = aCalendar.GetYear(date);
            aMonth = aCalendar.GetMonth(date);
            aDay = aCalendar.GetDayOfMonth(date);
        }

        /// <summary>
        /// Returns true if any of three checks holds: a designer host service is available,
        /// LicenseManager is in design time, or the process is named devenv.
        /// </summary>
        private bool IsDesignMode()
        {
            if (null != base.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) || LicenseManager.UsageMode == LicenseUsageMode.Designtime || System.Diagnostics.Process.GetCurrentProcess().ProcessName.ToLowerInvariant() == "devenv")
                return true;
            else
                return false;
        }

        private void dateTimePickerIR_Check_CheckedChanged(object sender, EventArgs e)
        {
            // When the check box is hidden, the mask stays enabled, as the ShowCheckBox setter
            // leaves it.
            if (showCheckBox) dateTimePickerIR_Mask.Enabled = dateTimePickerIR_Check.Checked;
        }

        private void dateTimePickerEN_ValueChanged(object sender, EventArgs e)
        {
            if (null != ValueChanged) { ValueChanged(sender, e); }
        }

        /// <summary>
        /// Fires on every keystroke and on each programmatic write from the Value setter, including
        /// in modes where the mask is hidden.
        /// </summary>
        private void dateTimePickerIR_Mask_TextChanged(object sender, EventArgs e)
        {
            if (null != ValueChanged) { ValueChanged(sender, e); }
        }

        private void dateTimePickerIR_Mask_Leave(object sender, EventArgs e)
        {
            // Blank text is not parsed. Otherwise, reassigning Text re-parses the entry, clamps it
            // to the limits and rewrites it in the current format. Text that cannot be parsed is
            // left as typed.
            if (!string.IsNullOrWhiteSpace(dateTimePickerIR_Mask.Text))
            {
                if (calendarMode == CalendarType.Type_IR)
                {
                    // Assigning Text goes through the Value setter, which rewrites the mask text
                    // and so raises TextChanged again.
                    try { Text = dateTimePickerIR_Mask.Text; }
                    catch (FormatException) { }
                }
            }
        }
    }
}
