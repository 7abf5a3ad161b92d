/*
 * Builds a borderless form whose caption is shown by a TitlePanel docked at the top instead of a
 * native title bar. The form's Text and the panel's Caption are kept in step both ways:
 * OnTextChanged copies Text into the panel, and the panel's CaptionChanged event copies Caption
 * back into Text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace LorriNo
{
    public class FormWithTitlePanel : FormBase
    {
        protected TitlePanel pnlTitle;

        public FormWithTitlePanel()
        {
            this.BackColor = Color.WhiteSmoke;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowCustomSizeBorder = true;

            pnlTitle = new TitlePanel();
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(122, 193, 67);
            this.pnlTitle.Caption = "Test";
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Font = new System.Drawing.Font("Arial", 14F);
            this.pnlTitle.ForeColor = System.Drawing.Color.White;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.pnlTitle.Size = new System.Drawing.Size(300, 50);
            this.pnlTitle.TabIndex = 0;
            this.pnlTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pnlTitle.CaptionChanged += new System.EventHandler(this.panel1_CaptionChanged);
            this.Controls.Add(pnlTitle);
            // Docked controls are laid out from the back of the z-order, so sending the panel to
            // the back lets it take the top edge before any other control docked to the top.
            pnlTitle.SendToBack();

            // Register the title panel for dragging the form
            BindTitleAreaEventHandler(pnlTitle, true);
        }

        /// <summary>
        /// Adds DefaultValue None, matching the constructor, and makes the property browsable;
        /// reads and writes go straight to the base.
        /// </summary>
        [DefaultValue(typeof(FormBorderStyle), "None")]
        [Browsable(true)]
        public new FormBorderStyle FormBorderStyle
        {
            get
            {
                return base.FormBorderStyle;
            }
            set
            {
                base.FormBorderStyle = value;
            }
        }

        [DefaultValue(typeof(Color), "WhiteSmoke")]
        [Browsable(true)]
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Base runs first, so TextChanged subscribers see the new text before the panel is
            // updated.
            base.OnTextChanged(e);

            pnlTitle.Caption = this.Text;
        }

        private void panel1_CaptionChanged(object sender, EventArgs e)
        {
            //set caption
            this.Text = this.pnlTitle.Caption;
        }

        #region Form's code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormWithTitlePanel
            // 
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Name = "FormWithTitlePanel";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
