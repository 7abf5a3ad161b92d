using System;
using System.Windows.Forms;

namespace LorriNo
{
    /// <summary>
    /// Caption bar: a label whose Caption is its text. Setting Caption to the value it already has
    /// does nothing, so a form that copies Caption and Text into each other stops after one round.
    /// </summary>
    public class TitlePanel : Label
    {
        public event EventHandler CaptionChanged;

        public TitlePanel()
        {
            this.AutoSize = false;
        }

        public string Caption
        {
            get
            {
                return this.Text;
            }
            set
            {
                if (this.Text == value)
                    return;
                this.Text = value;
                if (CaptionChanged != null)
                {
                    CaptionChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
