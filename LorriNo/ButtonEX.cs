/*
 * A Button that greys out its text and flat border while disabled and restores its own earlier
 * colors when re-enabled. The colors to restore are captured once, on the first paint that happens
 * while the button is enabled, and the focus rectangle is never drawn.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace LorriNo
{
    public class ButtonEX : Button
    {
        public Color ForeBackUp;
        public Color BorderBackup;
        /// <summary>
        /// Stays true until the first enabled paint has stored the backup colors.
        /// </summary>
        private bool init = true;
        private System.ComponentModel.IContainer components = null;
        public ButtonEX()
            : base()
        {
            InitializeComponent();
            // Greying is driven by EnabledChanged, so only a change of state recolors; a button
            // created disabled stays in its designed colors until toggled.
            this.EnabledChanged += new EventHandler(OnDisabled);            
            this.Paint += new PaintEventHandler(ButtonEX_Paint);
             
        }
        void ButtonEX_Paint(object sender, PaintEventArgs e)
        {
            // Captures the colors only once, so later ForeColor changes made while enabled are
            // lost on the next disable and enable. If the button is re-enabled before any enabled
            // paint, the backups still hold default Color values.
            if (init && this.Enabled)
            {
                ForeBackUp = this.ForeColor;
                BorderBackup = this.FlatAppearance.BorderColor;
                init=false;
            }
        }

        protected override bool ShowFocusCues
        {
            get
            {
                // Returning false stops Windows Forms from drawing the dotted focus rectangle.
                return false;
            }
        }

        public void OnDisabled(object sender, EventArgs e)
        {
            if (!this.Enabled)
            {                
                this.ForeColor = Color.Silver;               
                this.FlatAppearance.BorderColor = Color.Silver;
            }
            else
            {
                // Restores the colors captured in ButtonEX_Paint.
                this.ForeColor = ForeBackUp;
                this.FlatAppearance.BorderColor = BorderBackup;
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
