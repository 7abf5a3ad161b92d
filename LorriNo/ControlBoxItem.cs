/*
 * A selectable user control that shows a caption and a background image and switches colors and
 * images between four looks: normal, hover, selected, and selected with hover. Every property
 * change, mouse enter or leave, and selection runs RefreshState. RefreshState decides whether the
 * mouse is over the control and assigns BackColor, ForeColor and BackgroundImage. Assigning
 * BackgroundImage runs FitWidth, which may resize the control when IsAutoWidth is on. OnPaint
 * draws the caption over whatever background RefreshState left in place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Design;

namespace LorriNo
{
    /// <summary>
    /// 针对整体的CONTROL
    /// </summary>
    [DefaultEvent("Click"), DefaultProperty("Caption")]
    public class ControlBoxItem : System.Windows.Forms.UserControl
    {
        #region 事件
        /// <summary>
        /// Raised by the Caption setter only when the text actually changes, after the width and
        /// look have been updated.
        /// </summary>
        public event EventHandler CaptionChanged;
        //事件：当控件选中与否发生时，触发此事件
        public event EventHandler SelectionChanged;
        #endregion

        #region 变量
        /// <summary>
        /// Counts as selected for display only when _CanSelected is also true; see RefreshState.
        /// </summary>
        protected bool isSelected = false;//控件是否被选中
        /// <summary>
        /// None of the images is drawn directly; RefreshState copies the chosen one into
        /// BackgroundImage.
        /// </summary>
        protected Image _NormalImage;
        protected Image _MouseHoverImage;//当鼠标移动上去的时候，显示的图片
        protected Image _SelectedImage;//选中的时候，显示的图片   
        /// <summary>
        /// These colors default to Color.Empty, and assigning Empty to BackColor or ForeColor makes
        /// the control follow its parent's color.
        /// </summary>
        protected Color _NormalBackColor;
        protected Color _NormalFontColor;
        protected Color _MouseHoverBackColor;
        protected Color _MouseHoverFontColor;
        protected Color _SelectedFontColor;
        protected Color _SelectedBackColor;
        protected Color _SelectedAndMouseHoverFontColor;
        protected Color _SelectedAndMouseHoverBackColor;
        protected bool _CanSelected;
        protected ContentAlignment _TextAlign;
        protected string _Text;//插入的文字
        /// <summary>
        /// Backs IsAutoWidth; while false, FitWidth returns without resizing.
        /// </summary>
        protected bool _IsFitWidthByText = false;//是否根据文字的宽度自适应大小
        protected AutoWidthModeEnum _AutoWidthMode = AutoWidthModeEnum.MaxOfAll;//如何根据文字的宽度自适应大小
        /// <summary>
        /// Decides whether the image, the caption, both or neither take part in painting and width
        /// fitting.
        /// </summary>
        protected ToolStripItemDisplayStyle _DisplayStyle;
        #endregion
        System.ComponentModel.IContainer components = null;  
        #region 构造函数
        /// <summary>
        /// Assigning DisplayStyle through its property already runs RefreshState and FitWidth here;
        /// FitWidth returns at once because IsAutoWidth is still false.
        /// </summary>
        public ControlBoxItem()
        {
            InitializeComponent();
            this.BackgroundImageLayout = ImageLayout.Center;
            _IsFitWidthByText = false;
            _CanSelected = true;
            _Text = "";

            _TextAlign = ContentAlignment.MiddleCenter;

            _AutoWidthMode = AutoWidthModeEnum.MaxOfAll;
            DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }
        #endregion

        #region 属性
        protected bool IsDesignMode
        {
            get
            {
                // True when a designer host is reachable through the site, or when the license
                // manager reports design time.
                if (this.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) != null || System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
                {
                    return true;
                }
                return false;
            }
        }



        /// <summary>
        /// 获取或设置一般情况下的图片
        /// </summary>
        [Browsable(true)]//设置是否在VS2008IDE的控件属性面板中显示
        public Image NormalImage
        {
            get { return _NormalImage; }
            set
            {
                // Each setter skips work when the value is unchanged, so re-assigning a value
                // causes no refresh and no repaint.
                if (_NormalImage == value)
                    return;
                _NormalImage = value;
                RefreshState(0);
            }
        }

        /// <summary>
        /// 获取或设置当鼠标移动到控件上面显示的图片
        /// </summary>
        [Browsable(true)]
        public Image MouseHoverImage
        {
            get { return _MouseHoverImage; }
            set
            {
                if (_MouseHoverImage == value)
                    return;
                _MouseHoverImage = value;
                RefreshState(0);
            }
        }

        /// <summary>
        /// 获取或设置选中项的时候，显示的图片
        /// </summary>
        [Browsable(true)]
        public Image SelectedImage
        {
            get { return _SelectedImage; }
            set
            {
                if (_SelectedImage == value)
                    return;
                _SelectedImage = value;
                RefreshState(0);

            }
        }
        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color NormalBackColor
        {
            get { return _NormalBackColor; }
            set
            {
                if (_NormalBackColor == value)
                    return;
                _NormalBackColor = value;
                RefreshState(0);
            }
        }

        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color NormalFontColor
        {
            get { return _NormalFontColor; }
            set
            {
                if (_NormalFontColor == value)
                    return;
                _NormalFontColor = value;
                RefreshState(0);
            }
        }

        /// <summary>
        /// 获取或设置鼠标游离的时候的背景颜色
        /// </summary>
        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color MouseHoverBackColor
        {
            get { return _MouseHoverBackColor; }
            set
            {
                if (_MouseHoverBackColor == value)
                    return;
                _MouseHoverBackColor = value;
                RefreshState(0);
            }
        }

        /// <summary>
        /// 获取或设置鼠标游离的时候的字体颜色
        /// </summary>
        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color MouseHoverFontColor
        {
            get { return _MouseHoverFontColor; }
            set
            {
                if (_MouseHoverFontColor == value)
                    return;
                _MouseHoverFontColor = value;
                // Forces the hover look, so the new hover color is visible at once even without
                // the mouse over the control; it stays until the mouse leaves or another refresh
                // runs.
                RefreshState(1);
            }
        }

        /// <summary>
        /// 获取或设置当选中状态的显示的背景颜色
        /// </summary>
        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color SelectedBackColor
        {
            get { return _SelectedBackColor; }
            set
            {
                if (_SelectedBackColor == value)
                    return;
                _SelectedBackColor = value;
                RefreshState(0);

            }
        }

        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color SelectedFontColor
        {
            get { return _SelectedFontColor; }
            set
            {
                if (_SelectedFontColor == value)
                    return;
                _SelectedFontColor = value;
                RefreshState(0);
            }
        }

        /// <summary>
        /// 获取或设置选中状态并且鼠标游离的时候的字体颜色
        /// </summary>
        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color SelectedAndMouseHoverFontColor
        {
            get { return _SelectedAndMouseHoverFontColor; }
            set
            {
                if (_SelectedAndMouseHoverFontColor == value)
                    return;
                _SelectedAndMouseHoverFontColor = value;
                RefreshState(1);
            }
        }

        /// <summary>
        /// 获取或设置选中状态并且鼠标游离的时候的背景颜色
        /// </summary>
        [Browsable(true), DefaultValue(typeof(Color), "Empty")]
        public Color SelectedAndMouseHoverBackColor
        {
            get { return _SelectedAndMouseHoverBackColor; }
            set
            {
                if (_SelectedAndMouseHoverBackColor == value)
                    return;
                _SelectedAndMouseHoverBackColor = value;
                RefreshState(1);
            }
        }

        /// <summary>
        /// 获取或设置控件是否被选中
        /// </summary>
        [Browsable(true), DefaultValue(false)]
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (isSelected == value)
                    return;
                // The look is refreshed before SelectionChanged fires, so handlers already see the
                // selected colors.
                isSelected = value;
                RefreshState(0);
                if (null != SelectionChanged)
                {
                    SelectionChanged(this, new EventArgs());
                }
            }
        }

        [Browsable(true), DefaultValue(true)]
        public bool CanBeSelected
        {
            get
            {
                return _CanSelected;
            }
            set
            {
                if (_CanSelected == value)
                    return;
                // With this false, IsSelected may still be true but RefreshState shows the
                // unselected looks, and OnClick no longer selects.
                _CanSelected = value;
                RefreshState(0);
            }
        }
        #endregion

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Enter and leave force the hover state rather than testing the cursor position, which
            // may not yet lie inside the bounds when these events fire.
            RefreshState(1);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshState(2);
        }

        #region 重写
        /// <summary>
        /// Matches the Center layout set in the constructor, so the designer does not serialize it.
        /// </summary>
        [DefaultValue(ImageLayout.Center)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Hidden because RefreshState overwrites BackColor on every state change; set
        /// NormalBackColor and the other color properties instead.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
                // Every image switch made by RefreshState comes through here, so with IsAutoWidth
                // on the width follows the image of the current state.
                FitWidth();
            }
        }
        #endregion 

        /// <summary>
        /// 控件上显示的文字
        /// </summary>
        [DefaultValue(""), Category("Appearance"), Browsable(true)]
        public string Caption
        {
            get { return _Text; }
            set
            {
                if (_Text == value)
                    return;
                _Text = value;
                // The width is fitted before the look is refreshed, and CaptionChanged fires last.
                FitWidth();
                RefreshState(0);
                Invalidate();
                if (null != CaptionChanged)
                {
                    CaptionChanged(this, new EventArgs());
                }
            }
        }

        [Category("Appearance"), Browsable(true), DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get { return _TextAlign; }
            set
            {
                if (_TextAlign == value)
                    return;
                _TextAlign = value;
                RefreshState(0);
            }
        }

        /// <summary>
        /// 判断是否在设计时根据文字的宽度自适应宽度
        /// </summary>
        [Browsable(true), DefaultValue(false)]
        public bool IsAutoWidth
        {
            get { return _IsFitWidthByText; }
            set
            {
                if (_IsFitWidthByText == value)
                    return;
                _IsFitWidthByText = value;
                FitWidth();
                RefreshState(0);
            }
        }

        /// <summary>
        /// 设置在设计时宽度自适应用文字的宽度还是背景图片的宽度
        /// </summary>
        [Browsable(true), DefaultValue(typeof(AutoWidthModeEnum), "MaxOfAll")]
        public AutoWidthModeEnum AutoWidthMode
        {
            get { return _AutoWidthMode; }
            set
            {
                if (_AutoWidthMode == value)
                    return;
                _AutoWidthMode = value;
                FitWidth();
                RefreshState(0);
            }
        }

        /// <summary>
        /// Declared with new, so FitWidth runs only when Padding is set through a ControlBoxItem
        /// reference; setting it through a Control reference skips the refit.
        /// </summary>
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                if (base.Padding == value)
                    return;
                base.Padding = value;
                FitWidth();
                RefreshState(0);
            }

        }

        [DefaultValue(typeof(ToolStripItemDisplayStyle), "ImageAndText"), Browsable(true)]
        public ToolStripItemDisplayStyle DisplayStyle
        {
            get { return _DisplayStyle; }
            set
            {
                // Unlike the other setters this one has no equality check, so assigning the same
                // value still refreshes, refits and repaints.
                _DisplayStyle = value;
                RefreshState(0);
                FitWidth();
                Invalidate();
            }
        }
        //控件是否允许抢夺焦点
        public new bool CanFocus
        {
            get
            {
                // Because this member is declared with new, it reads false only through a
                // ControlBoxItem reference; Control.CanFocus is unaffected.
                return false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A click only ever selects; deselecting has to be done by setting IsSelected to
            // false.
            if (!this.CanBeSelected) return;
            this.IsSelected = true;
        }

        #region 方法
        /// <summary>
        /// 设置当前控件的状态,主要的图片和颜色
        /// Type=0 根据鼠标位置自动更改
        /// Type=1 强制鼠标游离
        /// Type=2 强制鼠标不游离（离开控件的状态）
        /// </summary>
        protected virtual void RefreshState(int Type = 0)//设置当前控件的状态,主要的图片和颜色,Type是强制游离还是不游离
        {
            // Types 1 and 2 force the hover flag. Any other value, including the default 0, tests
            // the cursor against the control's screen rectangle.
            bool mouseHover = true;
            if (this.IsDisposed) return;
            switch (Type)
            {
                case 1://强制游离
                    mouseHover = true;
                    break;
                case 2://强制不游离
                    mouseHover = false;
                    break;
                default://超出范围后就是false
                    // The test is inclusive on all four edges. Example: a control at screen
                    // (100,50) sized 80x30 counts (180,80) as hovered but not (181,80).
                    Point tp = Control.MousePosition;
                    Point p = this.PointToScreen(new Point(0, 0));
                    if ((tp.X < p.X) || (tp.Y < p.Y))
                    {
                        mouseHover = false;
                    }
                    else
                    {
                        p.Offset(this.Width, this.Height);
                        if ((tp.X > p.X) || (tp.Y > p.Y))
                        {
                            mouseHover = false;
                        }
                    }
                    break;
            }
            //如果是设计模式下
            if (IsDesignMode)
            {
                //设置一般状态颜色
                this.BackColor = NormalBackColor;
                // In the designer, only the normal look is applied, whatever the selection and
                // mouse state are.
                ForeColor = NormalFontColor;
                if (DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                    BackgroundImage = NormalImage;
                else
                    BackgroundImage = null;
                return;
            }

            // Both flags are required; otherwise the unselected branch below runs.
            if (this.CanBeSelected && this.IsSelected)
            {
                if (mouseHover == true)
                {
                    this.ForeColor = SelectedAndMouseHoverFontColor;
                    this.BackColor = SelectedAndMouseHoverBackColor;
                }
                else
                {
                    this.BackColor = SelectedBackColor;
                    this.ForeColor = SelectedFontColor;
                }

                // Without a SelectedImage, hover uses MouseHoverImage if one is set and otherwise
                // keeps the current image. Without hover, it falls back to NormalImage, or to no
                // image when DisplayStyle excludes images.
                if (this.SelectedImage == null)
                {
                    if (mouseHover)
                    {
                        if (this.MouseHoverImage != null)
                        {
                            this.BackgroundImage = this.MouseHoverImage;
                        }
                    }
                    else
                        if (DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                            this.BackgroundImage = this.NormalImage;
                        else
                            this.BackgroundImage = null;
                }
                else
                {
                    this.BackgroundImage = this.SelectedImage;
                }
            }
            else
            {
                if (mouseHover)
                {
                    this.BackColor = this.MouseHoverBackColor;
                    this.ForeColor = this.MouseHoverFontColor;
                    // When no hover image is set, the background image from the previous state
                    // stays in place.
                    if (!(this.MouseHoverImage == null))
                    {
                        this.BackgroundImage = this.MouseHoverImage;
                    }
                }
                else
                {
                    this.BackColor = this.NormalBackColor;
                    this.ForeColor = this.NormalFontColor;
                    if (DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText)
                        this.BackgroundImage = this.NormalImage;
                    else
                        this.BackgroundImage = null;
                }
            }
            // Refresh repaints at once instead of waiting for the next paint cycle, so the new
            // colors show immediately.
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            //绘画字符
            if ((!string.IsNullOrEmpty(Caption))
                && (DisplayStyle == ToolStripItemDisplayStyle.ImageAndText || DisplayStyle == ToolStripItemDisplayStyle.Text)
            )
            {
                StringFormat format = new StringFormat();
                // The first switch picks the vertical position and the second the horizontal one.
                // Example: BottomRight gives LineAlignment Far and Alignment Far, placing the text
                // in the lower right corner.
                switch (TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        format.LineAlignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        format.LineAlignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        format.LineAlignment = StringAlignment.Far;
                        break;
                }
                switch (TextAlign)
                {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        format.Alignment = StringAlignment.Near;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        format.Alignment = StringAlignment.Center;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        format.Alignment = StringAlignment.Far;
                        break;
                }
                SolidBrush brushForeColor = new SolidBrush(this.ForeColor);//设置字体颜色

                // The text is laid out over the whole client area, so Padding affects only the
                // width computed in FitWidth, not where the text is drawn.
                g.DrawString(Caption,
                    this.Font,//字体
                    brushForeColor,//画笔
                    new Rectangle(0, 0, this.Width, this.Height),//范围
                    format);//样式                
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // FitWidth sets Width, which raises this event again; the second pass finds the width
            // already equal to the target and stops.
            if (IsAutoWidth)
            {
                FitWidth();
            }
        }

        protected void FitWidth()
        {
            // Width is never changed while IsAutoWidth is false or when DisplayStyle is None.
            if (!IsAutoWidth || DisplayStyle == ToolStripItemDisplayStyle.None)
                return;//如果设置为不允许自动调整宽度，则直接退出
            // Reading Handle creates the window handle if it does not exist yet, so the text can
            // be measured even before the control is shown.
            Graphics g = Graphics.FromHwnd(this.Handle);//获取画板            
            //根据字体获取文字的宽度
            int iWidFromText = (int)(g.MeasureString(Caption, Font).Width) + Padding.Left + Padding.Right;
            g.Dispose();
            int iWidFromImage = ((BackgroundImage == null) ? 0 : BackgroundImage.Size.Width) + Padding.Left + Padding.Right;
            // The part that DisplayStyle does not show is set to zero, so it cannot widen the
            // control.
            switch (this.DisplayStyle)
            {
                case ToolStripItemDisplayStyle.ImageAndText: break;
                case ToolStripItemDisplayStyle.Image: iWidFromText = 0; break;
                case ToolStripItemDisplayStyle.Text:
                default:
                    iWidFromImage = 0;
                    break;
            }
            switch (this.AutoWidthMode)
            {
                // Text mode applies the text width directly. BackgroundImage mode only resizes
                // while an image is set; otherwise the width is left as it is.
                case AutoWidthModeEnum.Text: if (this.Width != iWidFromText) this.Width = iWidFromText; return;
                case AutoWidthModeEnum.BackgroundImage: if (BackgroundImage != null && this.Width != iWidFromImage) this.Width = iWidFromImage; return;
            }


            //如果图片的宽度和文字的宽度加上背景的XY轴不相同的话，重新设置宽度
            int iMaxWid = Math.Max(iWidFromText, iWidFromImage);
            // MaxOfAll takes the larger of the two widths. Example: text 67 and image 48 + 10 = 58
            // with ImageAndText gives 67.
            if (this.Width != iMaxWid)
                this.Width = iMaxWid;
        }


        public void PerformClick()
        {
            // Runs the same path as a real click: the Click event is raised, and the control is
            // selected when CanBeSelected is true.
            OnClick(new EventArgs());
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components container is created in InitializeComponent and is disposed only on
            // the disposing path.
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
            this.SuspendLayout();
            // 
            // ControlBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ControlBox";
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Chooses what FitWidth measures: the caption, the background image, or the larger of the
        /// two.
        /// </summary>
        public enum AutoWidthModeEnum
        {
            Text, //根据文字自动调整控件大小
            BackgroundImage, //根据图片自动调整控件大小
            MaxOfAll//根据图片和文字获取最大的值来自动调整控件大小
        }
    }
}
