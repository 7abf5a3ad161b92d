/*
 * Skins a Windows Forms window by painting its non-client area itself when the OS major version is
 * below 6. It draws a gradient caption, the caption text, a solid border and image buttons taken
 * from ControlButtons. WndProc lets the base handler run first and then paints over the frame
 * through a window DC on WM_NCPAINT and WM_NCACTIVATE. It also swaps button images as the pointer
 * hovers, and hit-tests presses to call the maximize, minimize and close handlers plus each item's
 * PerformClick. Drawing, hover and click code all lay the visible buttons out in list order as a
 * row right-aligned against the right border, and a button hidden by ControlBox, MaximizeBox or
 * MinimizeBox takes no slot in any of them. On major version 6 and above the box properties pass
 * straight to the base form, and WndProc only forwards messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace LorriNo
{
	public class FormSkinBase : System.Windows.Forms.Form
	{
		#region DllImports

		/// <summary>
		/// GetWindowDC returns a device context covering the whole window, caption and border
		/// included, with (0,0) at the window's top-left corner; each one obtained in WndProc is
		/// handed back through ReleaseDC.
		/// </summary>
		[DllImport("User32.dll", EntryPoint = "GetWindowDC")]
		private static extern IntPtr GetWindowDC(IntPtr hwnd);

		[DllImport("User32.dll", EntryPoint = "ReleaseDC")]
		private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("Kernel32.dll", EntryPoint = "GetLastError")]
		private static extern int GetLastError();

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		private static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		#endregion

		#region private Mothed

		private const int WM_NCPAINT = 0x0085;
		private const int WM_NCACTIVATE = 0x0086;
		private const int WM_NCCALCSIZE = 0x0083;
		private const int WM_SETCURSOR = 0x0020;
		private const int WM_NCLBUTTONDBLCLK = 0x00A3;
		private const int WM_NCUAHDRAWFRAME = 0x00AF;
		private const int WM_NCUAHDRAWCAPTION = 0x00AE;

		private IContainer components = null;

		#region private field

		/// <summary>
		/// Below OS major version 6 these three flags replace the base properties: the native boxes
		/// stay off, and the flags decide which custom buttons are drawn and clickable.
		/// </summary>
		private bool _ControlBox;
		private bool _MaximizeBox;
		private bool _MinimizeBox;
		/// <summary>
		/// Buttons drawn in the caption in list order; MinButton, MaxButton and CloseButton are
		/// matched against entries here by reference, so they appear only if they are also added to
		/// this list.
		/// </summary>
		private List<ControlBoxItem> lstControlButton;
		private Color _capForeColor;
		private Color _capBGColor;
		private Color _BorderColor;
		private Font _capFont;
		private StringAlignment _capAlignment;
		private ControlBoxItem o;
		private ControlBoxItem p;
		private ControlBoxItem q;
		private Image r;
		private Image s;
		private Image t;
		private Image u;

		#endregion //end region of private field

		#endregion //end region of private mothed

		public FormSkinBase()
		{
			// InitializeComponent's box assignments go through the new properties below, and its
			// Text assignment finds no handle yet, so it sends no repaint.
			InitializeComponent();
			// Hide the Control Box
			base.ControlBox = false;
			// Hide Maximum Box
			base.MaximizeBox = false;
			// Hide Minimiize Box
			base.MinimizeBox = false;

			// After the base boxes were switched off above, these calls go through the new
			// properties: below major version 6 they set only the private flags, so the native
			// boxes stay hidden and the custom ones are enabled; on 6 and above they turn the
			// native boxes back on.
			this.ControlBox = true;
			this.MaximizeBox = true;
			this.MinimizeBox = true;

            this.BackColor = Color.WhiteSmoke;
            this.BorderColor = Color.Green;
            this.CaptionBackgroundColor = Color.FromArgb(122, 193, 66);
            this.CaptionForeColor = Color.White;
            this.CaptionAlignment = StringAlignment.Center;
            this.CaptionFont =
                new Font(SystemFonts.DefaultFont.FontFamily, 11, FontStyle.Bold);

            // The list starts empty, so DrawControlBox and both mouse handlers return at once
            // until buttons are added.
            lstControlButton = new List<ControlBoxItem>();
		}

		#region Window state

		/// <summary>
		/// Get or set the form's caption.
		/// </summary>
		public override string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
				// Equal text returns early so no repaint message is sent.
				if (base.Text == value)
					return;
				base.Text = value;
				// Checking IsHandleCreated avoids reading Handle, which would create the window
				// early; without a handle the value is simply picked up by the first frame paint.
				if (this.IsHandleCreated)
				{
					SendMessage(this.Handle, WM_NCPAINT, 1, 0);
				}
			}
		}

		/// <summary>
		/// Show or hide the control box(close, maximize and minimize button) which is shown in the title bar on WinXP OS.
		/// </summary>
		public new bool ControlBox
		{
			get
			{
				// Below major version 6 the value lives only in _ControlBox and never reaches the
				// base form. MaximizeBox and MinimizeBox below split the same way.
				if (System.Environment.OSVersion.Version.Major < 6)
				{
					return this._ControlBox;
				}
				else
				{
					return base.ControlBox;
				}
			}
			set
			{
				if (System.Environment.OSVersion.Version.Major < 6)
				{
					this._ControlBox = value;
				}
				else
				{
					base.ControlBox = value;
				}
			}
		}

		/// <summary>
		/// Determines whether the 'maximize' button(inside the context menu) can appear on the title bar area on WinXP.
		/// </summary>
		public new bool MaximizeBox
		{
			get
			{
				if (System.Environment.OSVersion.Version.Major < 6)
				{
					return this._MaximizeBox;
				}
				else
				{
					return base.MaximizeBox;
				}
			}
			set
			{
				if (System.Environment.OSVersion.Version.Major < 6)
				{
					this._MaximizeBox = value;
				}
				else
				{
					base.MaximizeBox = value;
				}
			}
		}

		/// <summary>
		/// Determines whether the 'minimize' button(inside the context menu) can appear on the title bar area on WinXP.
		/// </summary>
		public new bool MinimizeBox
		{
			get
			{
				if (System.Environment.OSVersion.Version.Major < 6)
				{
					return this._MinimizeBox;
				}
				else
				{
					return base.MinimizeBox;
				}
			}
			set
			{
				if (System.Environment.OSVersion.Version.Major < 6)
				{
					this._MinimizeBox = value;
				}
				else
				{
					base.MinimizeBox = value;
				}
			}
		}

		[Browsable(true)]
		public new FormWindowState WindowState
		{
			get
			{
				return base.WindowState;
			}
			set
			{
				if (base.WindowState == value)
					return;

				if (System.Environment.OSVersion.Version.Major < 6)
				{
					if (value == FormWindowState.Maximized)
					{
						// A borderless form, or one with empty text and no control box, is not
						// maximized natively: it is sized and placed to the primary screen's
						// working area, so base.WindowState and this getter do not report
						// Maximized. E.g. a 1280x1024 screen with a 40-pixel taskbar at the bottom
						// gives Size 1280x984 at (0,0).
						if (this.FormBorderStyle == FormBorderStyle.None || ( this.Text == "" && this.ControlBox == false))
						{
							this.Size = Screen.PrimaryScreen.WorkingArea.Size;
							this.Location = Screen.PrimaryScreen.WorkingArea.Location;
						}
						else
						{
							base.WindowState = value;
						}
					}
					else
					{
						base.WindowState = value;
					}
				}
				else
				{
					base.WindowState = value;
				}
			}
		}

		// Collections and settings for control box
		[Category("CustomControlBox"),
		Description("The control box which will be show in the title bar."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(CollectionConverter))]
		public List<ControlBoxItem> ControlButtons
		{
			get
			{
				// Never returns null: the list is recreated if the field was cleared.
				if (null == lstControlButton)
				{
					lstControlButton = new List<ControlBoxItem>();
				}
				return lstControlButton;
			}
		}

		/// <summary>
		/// Marks which entry of ControlButtons acts as minimize; it is drawn from its own images
		/// and hidden unless MinimizeBox and ControlBox are both true.
		/// </summary>
		[Category("CustomControlBox"),
		Description("The minimum box of the window.")]
		public ControlBoxItem MinButton
		{
			get
			{
				return this.o;
			}
			set
			{
				this.o = value;
			}
		}

		/// <summary>
		/// Marks the maximize entry; its own images are not used, the four form-level images below
		/// are chosen by WindowState instead.
		/// </summary>
		[Category("CustomControlBox"),
		Description("The maximum box of the window.")]
		public ControlBoxItem MaxButton
		{
			get
			{
				return this.p;
			}
			set
			{
				this.p = value;
			}
		}

		/// <summary>
		/// Marks the close entry, hidden whenever ControlBox is false; a press on it closes the
		/// form before its PerformClick runs.
		/// </summary>
		[Category("CustomControlBox"),
		Description("The close box of the window.")]
		public ControlBoxItem CloseButton
		{
			get
			{
				return this.q;
			}
			set
			{
				this.q = value;
			}
		}

		/// <summary>
		/// The max pair is used for MaxButton in Normal state and the restore pair when Maximized;
		/// in Minimized state none of them is drawn.
		/// </summary>
		[Category("CustomControlBox")]
		public Image MaxButtonNormalImage
		{
			get
			{
				return this.r;
			}
			set
			{
				this.r = value;
			}
		}

		[Category("CustomControlBox")]
		public Image MaxButtonMouseHoverImage
		{
			get
			{
				return this.s;
			}
			set
			{
				this.s = value;
			}
		}

		[Category("CustomControlBox")]
		public Image RestoreButtonNormalImage
		{
			get
			{
				return this.t;
			}
			set
			{
				this.t = value;
			}
		}

		[Category("CustomControlBox")]
		public Image RestoreButtonMouseHoverImage
		{
			get
			{
				return this.u;
			}
			set
			{
				this.u = value;
			}
		}

		#endregion

		#region Custom Style

		/// <summary>
		/// Each style setter stores the value and, once a handle exists, sends WM_NCPAINT so
		/// WndProc repaints the frame with it.
		/// </summary>
		[Category("CustomStyle")]
		[DisplayName("CaptionForeColor")]
		[System.ComponentModel.Description("The color of caption text.")]
		[System.ComponentModel.DefaultValue(typeof(Color), "Green")]
		public Color CaptionForeColor
		{
			get
			{
				return this._capForeColor;
			}
			set
			{
				this._capForeColor = value;
				if (this.IsHandleCreated)
				{
					SendMessage(this.Handle, WM_NCPAINT, 1, 0);
				}
			}
		}

		[Category("CustomStyle")]
		public Font CaptionFont
		{
			get
			{
				return this._capFont;
			}
			set
			{
				this._capFont = value;
				if (this.IsHandleCreated)
				{
					SendMessage(this.Handle, WM_NCPAINT, 1, 0);
				}
			}
		}

        [Category("CustomStyle")]
        [DisplayName("CaptionBackgroundColor")]
        [Description("The color of caption's background.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color CaptionBackgroundColor
        {
            get
            {
                return this._capBGColor;
            }
            set
            {
                this._capBGColor = value;
                if (this.IsHandleCreated)
                {
                    SendMessage(this.Handle, WM_NCPAINT, 1, 0);
                }
            }
        }

		[Category("CustomStyle")]
		[DisplayName("CaptionAlignment")]
		[Description("The Alignment of the caption")]
		[DefaultValue(typeof(StringAlignment), "Center")]
		public StringAlignment CaptionAlignment
		{
			get
			{
				return this._capAlignment;
			}
			set
			{
				this._capAlignment = value;
				if (this.IsHandleCreated)
				{
					SendMessage(this.Handle, WM_NCPAINT, 1, 0);
				}
			}
		}

		[Category("CustomStyle")]
		[DisplayName("BorderColor")]
		[Description("The color of the form's boder.")]
		[DefaultValue(typeof(Color), "Green")]
		public Color BorderColor
		{
			get
			{
				return this._BorderColor;
			}
			set
			{
				this._BorderColor = value;
				if (this.IsHandleCreated)
				{
					SendMessage(this.Handle, WM_NCPAINT, 1, 0);
				}
			}
		}

		#endregion //end region of Custom style

		#region Custom paint function

		/// <summary>
		/// Below major version 6 every message except the dropped ones goes through base.WndProc
		/// first and the custom work runs after it, so the skin lands on top of the default drawing
		/// and presses are handled after default processing.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (System.Environment.OSVersion.Version.Major < 6)
			{
				if (m.Msg == 0x112)//WM_SYSCOMMAND
				{
					// The low four bits of a system command are used by the system, so they are
					// masked off before comparing; e.g. 0xF012 becomes 0xF010 (SC_MOVE).
					int msgType = m.WParam.ToInt32() & 0xFFF0;

					// While maximized, move and restore system commands are swallowed; leaving
					// that state goes through the WindowState setter from the custom button or the
					// caption double-click.
					if ((msgType == 0xF010)//SC_MOVE
						&& this.WindowState == FormWindowState.Maximized)
					{
						return;
					}
                    else if (msgType == 0xF120//SC_RESTORE
                        && this.WindowState == FormWindowState.Maximized)
                    {
                        return;
                    }
				}

				// Dropped for bordered forms so base.WndProc never processes them; borderless
				// forms pass them on.
				if ((m.Msg == WM_NCUAHDRAWFRAME || m.Msg == WM_NCUAHDRAWCAPTION)
					&& this.FormBorderStyle != FormBorderStyle.None)
				{
					return;
				}

				base.WndProc(ref m);

				// Borderless forms get default handling only: no skin and no button hit-testing.
				if (this.FormBorderStyle == FormBorderStyle.None)
				{
					return;
				}

				switch (m.Msg)
				{
					// Order matters: the caption background goes first, then text, border and
					// buttons are drawn over it.
					case WM_NCPAINT:
					case WM_NCACTIVATE:
						{
							IntPtr hWind = GetWindowDC(m.HWnd);
							Graphics g = Graphics.FromHdc(hWind);

							//Now you can draw what you want
							DrawCaptionBackground(g);

							DrawCationText(g);

							DrawFormBoder(g);

							DrawControlBox(g);

							// The Graphics is disposed before its DC is released back to the
							// window.
							g.Dispose();
							ReleaseDC(m.HWnd, hWind);

							break;
						}
					// Cursor.Position is in screen coordinates; subtracting the form's Left and
					// Top turns it into window coordinates matching the window DC. E.g. form at
					// (100,50) and cursor at (400,60) give (300,10).
					case 0xA0://WM_NCMOUSEMOVE
						{
							IntPtr hWind = GetWindowDC(m.HWnd);
							Graphics g = Graphics.FromHdc(hWind);

							Point ptCurrent = System.Windows.Forms.Cursor.Position;
							ptCurrent.Offset(-this.Left, -this.Top);

							OnNCMouseMove(ptCurrent, g);

							g.Dispose();
							ReleaseDC(m.HWnd, hWind);
              
							break;
						}
                    // The default handler has already processed the press; OnNCMouseDown only
                    // decides whether it hit a custom button.
                    case 0xA1://WM_NCLBUTTONDOWN
                        {
                            Point ptCurrent = System.Windows.Forms.Cursor.Position;
                            //screen -> window
                            ptCurrent.Offset(-this.Left, -this.Top);

                            this.OnNCMouseDown(ptCurrent);

                            break;
                        }
                    // Toggles through the WindowState setter, so a borderless or captionless form
                    // gets the working-area sizing rather than a native maximize.
                    case WM_NCLBUTTONDBLCLK:
                        {
                            if (this.ControlBox && this.MaximizeBox)
                            {
                                this.WindowState = (this.WindowState == FormWindowState.Maximized
                                    ? FormWindowState.Normal : FormWindowState.Maximized);
                            }
                            break;
                        }
                    case 0x200://WM_MOUSEMOVE
                        {
                            // Client-area moves are re-sent as WM_NCMOUSEMOVE so OnNCMouseMove
                            // sees the pointer leave the caption and returns hovered buttons to
                            // their normal images; that handler reads Cursor.Position, not the
                            // message parameters.
                            SendMessage(this.Handle, 0xA0, m.WParam.ToInt32(), m.LParam.ToInt32());
                            break;
                        }
					default:
						break;
				}
			}
            else//else of If the OS is more than WinXP
            {
                base.WndProc(ref m);
            }

		}

		#region Draw function

		/// <summary>
		/// Fills a band across the full window width, from the top down to the caption's bottom
		/// including the top border, with a vertical gradient from CaptionBackgroundColor to
		/// BorderColor; this band also serves as the top border. E.g. caption 18 and border height
		/// 4 give a 22-pixel band.
		/// </summary>
		private void DrawCaptionBackground(Graphics g)
		{
			//define caption's height
			int captionHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;

			//define rectangle
			Rectangle fillrect = new Rectangle(0, 0, this.Size.Width, captionHeight);

			//fill the caption back color
            g.FillRectangle(new LinearGradientBrush(fillrect, CaptionBackgroundColor, BorderColor, LinearGradientMode.Vertical), fillrect);
        }

		/// <summary>
		/// The text box starts inside the left border and below the top border, spans the width
		/// between both side borders and is one caption tall; e.g. a 300-wide window with 4-pixel
		/// borders gives x 4 and width 292.
		/// </summary>
		private void DrawCationText(Graphics g)
		{
			// Empty or whitespace-only text draws nothing, leaving the caption band bare.
			if (this.Text == null || "" == this.Text.Trim())
				return;

			//caption location
			Rectangle fillRect = new Rectangle(
				SystemInformation.FrameBorderSize.Width,
				SystemInformation.FrameBorderSize.Height,
				this.Size.Width - SystemInformation.FrameBorderSize.Width * 2,
				SystemInformation.CaptionHeight);

			SolidBrush textBrush = new SolidBrush(this.CaptionForeColor);

            //set up caption alignment
			StringFormat captionFormat = new StringFormat();
			captionFormat.Alignment = this.CaptionAlignment;
			// CaptionAlignment chooses left, centre or right; LineAlignment centres the text
			// vertically within the caption height.
			captionFormat.LineAlignment = StringAlignment.Center;

			g.DrawString(this.Text, this.CaptionFont, textBrush, fillRect, captionFormat);
		}

		/// <summary>
		/// Side strips start at the caption band's bottom, so the top corners belong to
		/// DrawCaptionBackground. The bottom strip starts FrameBorderSize.Width above the window's
		/// bottom edge and is FrameBorderSize.Height tall.
		/// </summary>
		private void DrawFormBoder(Graphics g)
		{
			SolidBrush borderBrush = new SolidBrush(this.BorderColor);
			int captionHeight = SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;

			//Left
			Rectangle fillRect = new Rectangle(0,
											   captionHeight, 
											   SystemInformation.FrameBorderSize.Width, 
											   this.Size.Height - captionHeight);
			g.FillRectangle(borderBrush, fillRect);

			//Right
			fillRect = new Rectangle(this.Size.Width - SystemInformation.FrameBorderSize.Width,
									 captionHeight, 
									 SystemInformation.FrameBorderSize.Width, 
									 this.Size.Height - captionHeight);
			g.FillRectangle(borderBrush, fillRect);

			//Bottom
			fillRect = new Rectangle(0, this.Size.Height - SystemInformation.FrameBorderSize.Width, 
									 this.Size.Width, SystemInformation.FrameBorderSize.Height);
			g.FillRectangle(borderBrush, fillRect);
		}

		private void DrawControlBox(Graphics g)
		{
			if (this.ControlButtons == null || this.ControlButtons.Count <= 0)
				return;

			//define caption's height
			int captionHeight = SystemInformation.CaptionHeight;

			//get border and caption size
			Size buttonSize = SystemInformation.CaptionButtonSize;//max,min,close button
			Size borderSize = SystemInformation.FrameBorderSize;

			//Offset for draw control Box
			int offsetX = 0;

			////How many boxes we have to draw 
			int buttonCount = ControlButtons.Count - (MaxButton == null ||
				(this.MaximizeBox && this.ControlBox) ? 0 : 1);

			// buttonCount is the number of visible buttons: the list size less one for each
			// designated button that is set but switched off. E.g. four entries with MaxButton set
			// and MaximizeBox false give 3.
			buttonCount -= (MinButton == null ||
				(this.MinimizeBox && this.ControlBox) ? 0 : 1);

			buttonCount -= (CloseButton == null ||
				this.ControlBox) ? 0 : 1;

			// Each visible button takes the next slot at x = Width - (buttonCount - offsetX) *
			// button width - border width, y = border height. E.g. width 300, border 4, button
			// width 18 and three visible buttons give x 242, 260 and 278, the last ending at 296.
			// Hidden buttons continue without taking a slot; a visible button with no image still
			// takes one.
			for (int i = 0; i < this.ControlButtons.Count; i++)
			{
				if (null != MaxButton && this.ControlButtons[i] == MaxButton)
				{
					if (!this.MaximizeBox || !this.ControlBox)
					{
						continue;
					}
					// Maximized shows the restore image and Normal the max image; when Minimized
					// nothing is drawn but the slot is still used.
					if (this.WindowState == FormWindowState.Maximized)
					{
						if (null != this.RestoreButtonNormalImage)
						{
							g.DrawImage(this.RestoreButtonNormalImage,
								this.Width - (buttonCount - offsetX) * buttonSize.Width - borderSize.Width, borderSize.Height,
								buttonSize.Width, buttonSize.Height);
						}
					}
					else if (this.WindowState == FormWindowState.Normal)
					{
						if (null != this.MaxButtonNormalImage)
						{
							g.DrawImage(this.MaxButtonNormalImage,
								this.Width - (buttonCount - offsetX) * buttonSize.Width - borderSize.Width, borderSize.Height,
								buttonSize.Width, buttonSize.Height);
						}
					}
				}
				else if (null != MinButton && this.ControlButtons[i] == MinButton)
				{
					if (!this.MinimizeBox || !this.ControlBox)
					{
						continue;
					}
					if (null != this.ControlButtons[i].NormalImage)
					{
						g.DrawImage(this.ControlButtons[i].NormalImage,
							this.Width - (buttonCount - offsetX) * buttonSize.Width - borderSize.Width, borderSize.Height,
							buttonSize.Width, buttonSize.Height);
					}
				}
				else if (null != CloseButton && this.ControlButtons[i] == CloseButton)
				{
					if (!this.ControlBox)
					{
						continue;
					}
					if (null != this.ControlButtons[i].NormalImage)
					{
						g.DrawImage(this.ControlButtons[i].NormalImage,
							this.Width - (buttonCount - offsetX) * buttonSize.Width - borderSize.Width, borderSize.Height,
							buttonSize.Width, buttonSize.Height);
					}
				}
				else // Custom defined boxs
				{
					if (null != this.ControlButtons[i].NormalImage)
					{
						g.DrawImage(this.ControlButtons[i].NormalImage,
							this.Width - (buttonCount - offsetX) * buttonSize.Width - borderSize.Width, borderSize.Height,
							buttonSize.Width, buttonSize.Height);
					}
				}

				offsetX++;
			}
		}

		/// <summary>
		/// Uses the same visible count and list order as DrawControlBox: the point is tested
		/// against the whole button row first, then against each visible button's cell.
		/// </summary>
		protected void OnNCMouseDown(Point pt)
		{
			if (this.ControlButtons == null || this.ControlButtons.Count <= 0)
				return;

			int rectOffset = 0;

			//Get how many buttons to be painted on the border
			int buttonCount = ControlButtons.Count - (MaxButton == null ||
				(this.MaximizeBox && this.ControlBox) ? 0 : 1);

			buttonCount -= (MinButton == null ||
				(this.MinimizeBox && this.ControlBox) ? 0 : 1);

			buttonCount -= (CloseButton == null ||
				this.ControlBox) ? 0 : 1;

			//Get the size of the button
			Size buttonSize = SystemInformation.CaptionButtonSize;
			//Get the size of the border
			Size frameBorderSize = SystemInformation.FrameBorderSize;
			//Get the height of the caption
			int captionHeight = SystemInformation.CaptionHeight;

			//buttonCount * 1 is the length of border
			Rectangle rectRange = new Rectangle(0, 0,
				buttonSize.Width * buttonCount, buttonSize.Height);
			// E.g. width 300, border 4, 18x18 buttons and three visible give a row spanning x 239
			// to 292 and y 3 to 20, with 17x17 cells starting every 18 pixels from x 239.
			rectRange.Offset(new Point(this.Width - frameBorderSize.Width - rectRange.Size.Width - buttonCount, frameBorderSize.Height - 1));
			if (!rectRange.Contains(pt))
			{
				return;
			}

			for (int i = 0; i < this.ControlButtons.Count; i++)
			{
				// Hidden designated buttons are skipped without advancing rectOffset, keeping
				// cells in step with the drawn order.
				if ((null != MaxButton && this.ControlButtons[i] == MaxButton && (!this.MaximizeBox || !this.ControlBox))
					|| (null != MinButton && this.ControlButtons[i] == MinButton && (!this.MinimizeBox || !this.ControlBox))
					|| (null != CloseButton && this.ControlButtons[i] == CloseButton && !this.ControlBox))
				{
					continue;
				}
				Rectangle rect = new Rectangle(0, 0, buttonSize.Width - 1, buttonSize.Height - 1);
				rect.Offset(rectRange.Location);
				rect.Offset(rectOffset * buttonSize.Width, 0);//Draw horizontal
				if (rect.Contains(pt))
				{
					// A designated button first runs its overridable handler; PerformClick then
					// runs for every hit entry, custom ones included, even after
					// OnCloseButtonClick has closed the form.
					if (null != MaxButton && this.ControlButtons[i] == MaxButton)
					{
						this.OnMaxButtonClick(ControlButtons[i]);
					}
					else if (null != MinButton && this.ControlButtons[i] == MinButton)
					{
						this.OnMinButtonClick(ControlButtons[i]);
					}
					else if (null != CloseButton && this.ControlButtons[i] == CloseButton)
					{
						this.OnCloseButtonClick(ControlButtons[i]);
					}
					ControlButtons[i].PerformClick();
				}
				rectOffset++;
			}
		}

		/// <summary>
		/// Each item's Tag is its hover flag: null means normal, non-null (an empty string) means
		/// hovered. A button is repainted only when the pointer crosses its edge, so moves that
		/// stay inside or outside a button draw nothing.
		/// </summary>
		protected void OnNCMouseMove(Point pt, Graphics g)
		{
			if (this.ControlButtons == null || this.ControlButtons.Count <= 0)
				return;

			int rectOffset = 0;

			//Get how many buttons to be painted on the border
			int buttonCount = ControlButtons.Count - (MaxButton == null ||
				(this.MaximizeBox && this.ControlBox) ? 0 : 1);

			buttonCount -= (MinButton == null ||
				(this.MinimizeBox && this.ControlBox) ? 0 : 1);

			buttonCount -= (CloseButton == null ||
				this.ControlBox) ? 0 : 1;

			//Get the size of the button
			Size buttonSize = SystemInformation.CaptionButtonSize;
			//Get the size of the border
			Size frameBorderSize = SystemInformation.FrameBorderSize;
			//Get the height of the caption
			int captionHeight = SystemInformation.CaptionHeight;

			//buttonCount * 1 is the length of border
			Rectangle rectRange = new Rectangle(0, 0, 
				buttonSize.Width * buttonCount, buttonSize.Height);
			// This row starts exactly where DrawControlBox draws, at y = border height.
			rectRange.Offset(new Point(this.Width - frameBorderSize.Width - rectRange.Size.Width,
				frameBorderSize.Height));
			Image img = null;
			bool needUpdateViusal = false;
			object ti;
			for (int i = 0; i < this.ControlButtons.Count; i++)
			{
				img = null;
				needUpdateViusal = false;
				ti = this.ControlButtons[i].Tag;
				Rectangle rect = new Rectangle(0, 0, buttonSize.Width, buttonSize.Height - 1);
				rect.Offset(rectRange.Location);
				rect.Offset(rectOffset * buttonSize.Width, 0);
				if (!rect.Contains(pt))
				{
					if (null != this.ControlButtons[i].Tag)
					{
						ti = null;
						needUpdateViusal = true;
					}
				}
				else
				{
					if (null == this.ControlButtons[i].Tag)
					{
						ti = "";
						needUpdateViusal = true;
					}
				}

				// Hidden designated buttons continue before rectOffset advances and before their
				// Tag is touched.
				if (null != MaxButton && this.ControlButtons[i] == MaxButton)
				{
					if (!this.MaximizeBox || !this.ControlBox)
					{
						continue;
					}
					if (this.WindowState == FormWindowState.Maximized)
					{
						img = (ti == null) ?
							RestoreButtonNormalImage : RestoreButtonMouseHoverImage;
					}
					else if (this.WindowState == FormWindowState.Normal)
					{
						img = (ti == null) ?
							MaxButtonNormalImage : MaxButtonMouseHoverImage;
					}
				}
				else if (null != MinButton && this.ControlButtons[i] == MinButton)
				{
					if (!this.MinimizeBox || !this.ControlBox)
					{
						continue;
					}
					img = (ti == null) ?
							ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage;
				}
				else if (null != CloseButton && this.ControlButtons[i] == CloseButton)
				{
					if (!this.ControlBox)
					{
						continue;
					}
					img = (ti == null) ?
							ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage;
				}
				else
				{
					img = (ti == null) ?
							ControlButtons[i].NormalImage : ControlButtons[i].MouseHoverImage;
				}


				// With no transition, or no image for the new state (such as the max button while
				// minimized), neither picture nor Tag changes, so the transition is tried again on
				// the next move.
				if (!needUpdateViusal || null == img)
				{
					rectOffset++;
					continue;
				}

                // The button's column is refilled from the top with the caption gradient over
                // nearly the caption band's height, so transparent parts of the new image do not
                // show the old one.
                Rectangle strechRect = new Rectangle(rect.X,
                    0,
                    rect.Width,
                    captionHeight + SystemInformation.FrameBorderSize.Height - 1);
                g.FillRectangle(
                    new LinearGradientBrush(
                     strechRect,
                    CaptionBackgroundColor, BorderColor, LinearGradientMode.Vertical),
                    strechRect
                    );

				g.DrawImage(img, rect);
				// Tag is updated only after the new image has been drawn.
				this.ControlButtons[i].Tag = ti;
				rectOffset++;
			}
		}
		/// <summary>
		/// Derived forms can override these three handlers; the base versions toggle Maximized and
		/// Normal through the WindowState setter, minimize, or close the form.
		/// </summary>
		protected virtual void OnMaxButtonClick(object sender)
		{
			//set form's max or restore
            this.WindowState = (this.WindowState == FormWindowState.Maximized ?
                FormWindowState.Normal : FormWindowState.Maximized);
		}

		protected virtual void OnCloseButtonClick(ControlBoxItem controlBoxItem)
		{
			//close the form

			this.Close();
		}
		protected virtual void OnMinButtonClick(ControlBoxItem controlBoxItem)
		{
			//mini the form
            this.WindowState = FormWindowState.Minimized;
		}

		#endregion
         
		#endregion //end region of Custom paint function

        #region Form' code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormSkinBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSkinBase";
            this.Text = "FormSkinBase";
            this.ResumeLayout(false);

        }

        #endregion //end region of Form's code
	}
}
