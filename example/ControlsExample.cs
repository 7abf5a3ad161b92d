// Example of the control library: a FormWithTitlePanel holding a ButtonEX, a DateTimePickerX2 and
// an ITable, translated by LanguageHelper.LocaleForm, and a FormSkinBase with its caption buttons.
// Not part of OBMEVAN.exe. Build and run it in OBMEVAN.exe's output folder (the language file
// Languages/language_<lang>.xml is read and written there); an optional argument EN, ZH or IR
// picks the calendar of the date picker:
//   mcs -r:OBMEVAN.exe -r:System.Windows.Forms -r:System.Drawing -r:System.Data -out:ControlsExample.exe <repo>/example/ControlsExample.cs
//   MONO_IOMAP=all xvfb-run -a mono ControlsExample.exe IR
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LorriNo;
using OBMEVAN.Utils.ITables;

class ControlsExample : FormWithTitlePanel
{
    private ButtonEX btnDisable = new ButtonEX();
    private UserControls.DateTimePickerX2 dtpDate = new UserControls.DateTimePickerX2();
    private ITable tblData = new ITable();

    public ControlsExample()
    {
        this.Name = "ControlsExample";
        this.Text = "Control library";
        this.ClientSize = new Size(440, 300);
        btnDisable.Name = "btnDisable";
        btnDisable.Text = "Disable";
        btnDisable.FlatStyle = FlatStyle.Flat;
        btnDisable.Bounds = new Rectangle(10, 60, 90, 25);
        btnDisable.Click += delegate { btnDisable.Enabled = false; };
        dtpDate.Name = "dtpDate";
        dtpDate.Location = new Point(110, 62);
        tblData.Name = "tblData";
        tblData.Bounds = new Rectangle(10, 95, 420, 195);
        tblData.PageRowCount = 6;
        tblData.IsPage = true;
        DataTable dt = new DataTable();
        dt.Columns.Add("Department");
        dt.Columns.Add("Name");
        dt.Columns.Add("Card");
        foreach (string line in new string[] { "Sales,Zhang San,1001", "Sales,Li Si,1002", "Sales,Wang Wu,1003", "R&D,Zhao Liu,2001", "R&D,Sun Qi,2002", "Admin,Zhou Ba,3001", "Admin,Wu Jiu,3002" })
        {
            dt.Rows.Add(line.Split(','));
        }
        tblData.DataSource = dt;
        tblData.Bind();
        tblData.Group(1);
        this.Controls.Add(btnDisable);
        this.Controls.Add(dtpDate);
        this.Controls.Add(tblData);
    }

    [STAThread]
    static void Main(string[] args)
    {
        if (args.Length > 0)
            Utils.GlobalVaribles.CalendarMode = (UserControls.CalendarType)Enum.Parse(typeof(UserControls.CalendarType), "Type_" + args[0]);
        ControlsExample form = new ControlsExample();
        // Texts come from the form's section of the language file; the form's own texts are
        // written there on the first run, so that section can be translated.
        Utils.LanguageHelper.LocaleForm(form, form.Name);
        form.StartPosition = FormStartPosition.Manual;
        form.Location = new Point(20, 20);

        FormSkinBase skin = new FormSkinBase();
        skin.Text = "FormSkinBase";
        skin.StartPosition = FormStartPosition.Manual;
        skin.Bounds = new Rectangle(500, 20, 300, 200);
        skin.MinButton = CaptionButton("_");
        skin.MaxButton = CaptionButton("[]");
        skin.CloseButton = CaptionButton("X");
        skin.ControlButtons.AddRange(new ControlBoxItem[] { skin.MinButton, skin.MaxButton, skin.CloseButton });
        skin.MaxButtonNormalImage = skin.MaxButton.NormalImage;
        skin.RestoreButtonNormalImage = skin.MaxButton.NormalImage;
        skin.Show();
        Application.Run(form);
    }

    /// <summary>
    /// A caption button whose image shows its text.
    /// </summary>
    static ControlBoxItem CaptionButton(string caption)
    {
        Bitmap image = new Bitmap(24, 20);
        using (Graphics g = Graphics.FromImage(image))
        {
            g.Clear(Color.FromArgb(122, 193, 66));
            TextRenderer.DrawText(g, caption, SystemFonts.DefaultFont, new Rectangle(0, 0, 24, 20), Color.White);
        }
        ControlBoxItem item = new ControlBoxItem();
        item.Caption = caption;
        item.NormalImage = image;
        item.MouseHoverImage = image;
        return item;
    }
}
