/*
 * Base form that gives each instance a fixed starting client size, an icon loaded from its
 * resources, and a centered start position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.ComponentModel;
using System.Reflection.Emit;

namespace UserControls
{
    public class FormX : Form
    {
        public FormX()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormX));
            this.SuspendLayout();
            // 
            // FormX
            // 
            this.ClientSize = new Size(284, 261);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
