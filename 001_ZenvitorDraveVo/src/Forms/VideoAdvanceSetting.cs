/*
 * Lets the user edit the compression settings of one VideoFile: output resolution, video bitrate,
 * frame rate, audio bitrate and sample rate. The constructor builds the resolution choices from
 * the source size, and InitialWindow binds the combo boxes and restores the indexes and custom
 * texts saved in VideoConvertInfo. Choosing a resolution or typing a custom width sets
 * thisfile.Rate and rebuilds the bitrate list, scaled by the square of the width ratio.
 * btnSure_Click writes CompressSize, a space-separated CompressParameter string and the chosen
 * indexes back to the file before closing, while Cancel and the close button close without writing
 * anything. The form is borderless; it is dragged by its title panel and gets its outline from
 * either DWM or a class drop shadow.
 */
using Zenvitor.DraveVo.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zenvitor.DraveVo.Forms
{
	public class VideoAdvanceSetting : Form
	{
		[DllImport("Gdi32.dll")]
		private static extern nint CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);
		
		/// <summary>
		/// Static, so it is shared by every instance: ShowTip opens the tip on its own at most once
		/// per process run.
		/// </summary>
		private static bool tipShowed;

		/// <summary>
		/// Cursor offset inside the title panel, recorded on MouseDown and subtracted from the
		/// screen cursor position while dragging, so the form keeps the same grab point.
		/// </summary>
		private Point mousePoint;

		/// <summary>
		/// Source width divided by height, from VideoSize. txtWidth_TextChanged uses it to derive
		/// the custom height; for 1920x1080 it is about 1.778, so a width of 1280 gives 720.
		/// </summary>
		private double aspectRatio;

		private VideoFile thisfile;

		/// <summary>
		/// The first, unscaled entry of videoBps. btnSure_Click falls back to it when the custom
		/// bitrate text does not parse.
		/// </summary>
		private double minBit;

		/// <summary>
		/// Set each time CreateParams is read. It decides whether WndProc extends the DWM frame or
		/// the class drop-shadow style is used instead.
		/// </summary>
		private bool m_aeroEnabled;

		private const int CS_DROPSHADOW = 131072;

		private const int WM_NCPAINT = 133;

		private const int WM_ACTIVATEAPP = 28;

		private const int WM_NCHITTEST = 132;

		private const int HTCLIENT = 1;

		private const int HTCAPTION = 2;

		private IContainer components;

		private ImageButton imgBtn;

		private PictureBox imgTitle;

		private Label lblTitle;

		private Panel panel1;

		private Label label1;

		private TextBox txtHeight;

		private TextBox txtWidth;

		private ComboBox cBoxResolution;

		private Label lblResolution;

		private ComboBox cBoxBit;

		private Label lblBit;

		private TextBox txtBit;

		private Label lblVideo;

		private Label lblAudio;

		private ComboBox cBoxABit;

		private Label lblABit;

		private ComboBox cBoxFrame;

		private Label lblVFrame;

		private Button btnCancel;

		private Button btnSure;

		private ComboBox cBoxSample;

		private Label lblSample;

		private Label label2;

		private Panel panelTitle;

		private Panel panelVideo;

		private Panel panelAudio;

		private Panel panel3;

		private ImageButton imgBtnHelp;

		/// <summary>
		/// Resolution choices bound to cBoxResolution. Index 0 is always the original size and the
		/// last entry is always the custom item, whose size is null; the handlers test for "last
		/// index" to detect custom input.
		/// </summary>
		private List<Selection> selections = new List<Selection>();

		/// <summary>
		/// LoadComboxData must run after InitializeComponent because it fills cBoxBit. A saved
		/// resolution index of -1 means no earlier choice, and it is replaced by the custom entry's
		/// index before InitialWindow selects it.
		/// </summary>
		public VideoAdvanceSetting(VideoFile file)
		{
			this.thisfile = file;
			this.aspectRatio = (double)this.thisfile.VideoSize.Width / this.thisfile.VideoSize.Height;
			this.m_aeroEnabled = false;
			this.InitializeComponent();
			this.LoadComboxData(this.thisfile.VideoInfo.Width, this.thisfile.VideoInfo.Height);
			if (file.VideoInfo.VideoConvertInfo.vResolutionIndex == -1)
			{
				file.VideoInfo.VideoConvertInfo.vResolutionIndex = this.selections.Count - 1;
			}
			this.InitialWindow();
		}

		/// <summary>
		/// Besides localizing the labels, this hides the video or audio panel as the file requires.
		/// Because those panels are docked to the top, the panels below move up, so only the form
		/// height has to shrink. If the file has neither video nor audio, the form closes at once.
		/// </summary>
		private void InitialWindow()
		{
			this.panelVideo.Visible = this.thisfile.VideoInfo.VideoConvertInfo.hasVideo;
			this.panelAudio.Visible = this.thisfile.VideoInfo.VideoConvertInfo.hasAudio;
			this.lblResolution.Text = LangEx.Get("Resolution");
			this.lblSample.Text = LangEx.Get("Sample");
			// Assigning the DataSource and SelectedIndex here fires
			// cBoxResolution_SelectedIndexChanged, which rebuilds cBoxBit and selects index 0. The
			// saved bit index must therefore be applied after this, and after the custom width
			// below, whose TextChanged does the same, or it is overwritten.
			this.cBoxResolution.DataSource = this.selections;
			this.cBoxResolution.SelectedIndex = this.thisfile.VideoInfo.VideoConvertInfo.vResolutionIndex;
			this.cBoxFrame.DataSource = this.thisfile.VideoInfo.VideoConvertInfo.videoFps;
			this.cBoxFrame.SelectedIndex = this.thisfile.VideoInfo.VideoConvertInfo.vFpsIndex;
			this.cBoxABit.DataSource = this.thisfile.VideoInfo.VideoConvertInfo.audioBps;
			this.cBoxABit.SelectedIndex = this.thisfile.VideoInfo.VideoConvertInfo.aBitIndex;
			this.cBoxSample.DataSource = this.thisfile.VideoInfo.VideoConvertInfo.samples;
			this.cBoxSample.SelectedIndex = this.thisfile.VideoInfo.VideoConvertInfo.aSampleIndex;
			this.lblVideo.Text = LangEx.Get("Video");
			this.lblAudio.Text = LangEx.Get("Audio");
			this.lblBit.Text = LangEx.Get("Bit");
			this.lblVFrame.Text = LangEx.Get("Frame");
			this.lblABit.Text = LangEx.Get("Bit");
			this.btnCancel.Text = LangEx.Get("Cancel");
			this.btnSure.Text = LangEx.Get("Sure");
			// Setting this text fires txtWidth_TextChanged. A numeric saved width recomputes
			// txtHeight and rebuilds cBoxBit, which is why the saved height is assigned
			// afterwards.
			this.txtWidth.Text = this.thisfile.VideoInfo.VideoConvertInfo.customWidth;
			this.txtWidth.ForeColor = ColorTranslator.FromHtml("#999999");
			this.txtHeight.Text = this.thisfile.VideoInfo.VideoConvertInfo.customHeight;
			this.txtHeight.ForeColor = ColorTranslator.FromHtml("#999999");
			this.cBoxBit.SelectedIndex = this.thisfile.VideoInfo.VideoConvertInfo.vBitIndex;
			this.txtBit.Text = this.thisfile.VideoInfo.VideoConvertInfo.customBit;
			this.txtBit.ForeColor = ColorTranslator.FromHtml("#999999");
			this.imgBtn.ImageNormal = ResMgr.Table.CloseNormal;
			this.imgBtn.ImageHover = ResMgr.Table.CloseHover;
			this.imgBtn.ImageDown = ResMgr.Table.CloseDown;
			this.lblTitle.Text = LangEx.Get("Advance");
			this.imgTitle.Image = SvgImageHelper.GetImage("setting", new Size(20, 20));
			// Places the help icon just past the measured width of the localized title text.
			this.imgBtnHelp.Left = this.lblTitle.Left + TextRenderer.MeasureText(this.lblTitle.Text, this.Font).Width;
			this.imgBtnHelp.SetToolTipText(LangEx.Get("Help"));
			if (this.thisfile.VideoInfo.VideoConvertInfo.hasVideo)
			{
				if (this.thisfile.VideoInfo.VideoConvertInfo.hasAudio)
				{
					return;
				}
				// Only the audio panel is hidden, so the form loses a DPI-scaled 120 pixels. The
				// video-only branch below removes 190.
				base.Height -= DpiHelper.GetScaledValue(120, ScaleXY.X);
				return;
			}
			else
			{
				if (this.thisfile.VideoInfo.VideoConvertInfo.hasAudio)
				{
					base.Height -= DpiHelper.GetScaledValue(190, ScaleXY.X);
					return;
				}
				base.Close();
				return;
			}
		}

		/// <summary>
		/// The first entry is the source size. Next come the NormalVideoSizes whose aspect ratio
		/// equals the source ratio exactly, as doubles; 1280x720 matches 1920x1080 because both
		/// give 16/9. The last entry is always the custom item.
		/// </summary>
		private void LoadComboxData(int width, int height)
		{
			VideoSize base_size = new VideoSize(width, height, LangEx.Get("OriginalSize"));
			this.selections.Add(new Selection
			{
				displayText = base_size.ToString(),
				size = base_size
			});
			foreach (VideoSize vs in VideoFileHelper.NormalVideoSizes)
			{
				if ((double)width / height == (double)vs.Width / vs.Height)
				{
					this.selections.Add(new Selection
					{
						displayText = vs.ToString(),
						size = vs
					});
				}
			}
			// At most one ratio match was found, since the original entry counts as one. In that
			// case every PresetVideoSizes entry is added, whatever its ratio.
			if (this.selections.Count < 3)
			{
				foreach (VideoSize vs in VideoFileHelper.PresetVideoSizes)
				{
					this.selections.Add(new Selection
					{
						displayText = vs.ToString(),
						size = vs
					});
				}
			}
			// Fills cBoxBit with the unscaled bitrates, and later with the custom item. Reading
			// videoBps[0] makes an empty array throw here.
			foreach (int vb in this.thisfile.VideoInfo.VideoConvertInfo.videoBps)
			{
				this.cBoxBit.Items.Add(vb);
			}
			this.minBit = this.thisfile.VideoInfo.VideoConvertInfo.videoBps[0];
			this.selections.Add(new Selection
			{
				displayText = LangEx.Get("Diy")
			});
			this.cBoxBit.Items.Add(LangEx.Get("Diy"));
		}

		/// <summary>
		/// WinForms reads this when it creates the window handle. Without desktop composition, the
		/// class drop-shadow style supplies the outline.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				this.m_aeroEnabled = this.CheckAeroEnabled();
				CreateParams cp = base.CreateParams;
				if (!this.m_aeroEnabled)
				{
					cp.ClassStyle |= CS_DROPSHADOW;
				}
				return cp;
			}
		}

		/// <summary>
		/// Versions of Windows below major version 6 have no DWM. From version 6 on, the
		/// composition state is queried, and only a result of 1 counts as enabled.
		/// </summary>
		private bool CheckAeroEnabled()
		{
			if (Environment.OSVersion.Version.Major < 6)
			{
				return false;
			}
			int enabled = 0;
			DwmIsCompositionEnabled(ref enabled);
			if (enabled != 1)
			{
				return false;
			}
			return true;
		}

		[DllImport("dwmapi.dll")]
		public static extern int DwmExtendFrameIntoClientArea(nint hWnd, ref MARGINS pMarInset);

		[DllImport("dwmapi.dll")]
		public static extern int DwmSetWindowAttribute(nint hwnd, int attr, ref int attrValue, int attrSize);

		[DllImport("dwmapi.dll")]
		public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

		/// <summary>
		/// On non-client paint with composition on, this sets a DWM window attribute and extends
		/// the frame one pixel into each side of the client area. DWM then draws its frame effects
		/// around the borderless form. The message is still passed on to the base class.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_NCPAINT && this.m_aeroEnabled)
			{
				int attrValue = 2;
				DwmSetWindowAttribute(base.Handle, 2, ref attrValue, 4);
				MARGINS margins = new MARGINS
				{
					bottomHeight = 1,
					leftWidth = 1,
					rightWidth = 1,
					topHeight = 1
				};
				DwmExtendFrameIntoClientArea(base.Handle, ref margins);
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// The field order left, right, top, bottom matches the Win32 MARGINS layout, which the
		/// by-ref P/Invoke call depends on.
		/// </summary>
		public struct MARGINS
		{
			public int leftWidth;

			public int rightWidth;

			public int topHeight;

			public int bottomHeight;
		}

		/// <summary>
		/// cBoxResolution binds to these property names through DisplayMember "displayText" and
		/// ValueMember "size", so renaming them breaks the binding.
		/// </summary>
		public class Selection
		{
			public string displayText
			{
				get;
				set;
			}

			public VideoSize size
			{
				get;
				set;
			}
		}

		private void imgBtn_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Accepts only characters for which char.IsNumber is true, plus backspace. Any text that
		/// still does not parse is dealt with later by TryParse.
		/// </summary>
		private void txtWidth_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// An empty box gets back its gray placeholder, which does not parse and so skips the
		/// clamp. A number is clamped to the range 50 through the source width: for a source width
		/// of 1920, "4000" becomes "1920" and "20" becomes "50". Each rewrite fires TextChanged
		/// again.
		/// </summary>
		private void txtWidth_Leave(object sender, EventArgs e)
		{
			if (this.txtWidth.Text.Trim().Length == 0)
			{
				this.txtWidth.ForeColor = ColorTranslator.FromHtml("#999999");
				this.txtWidth.Text = LangEx.Get("Width");
			}
			int width = this.thisfile.VideoInfo.Width;
			int validation = 0;
			if (int.TryParse(this.txtWidth.Text, out validation))
			{
				if (validation > width)
				{
					this.txtWidth.Text = width.ToString();
				}
				if (validation < 50)
				{
					this.txtWidth.Text = "50";
				}
			}
		}

		private void txtBit_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Clamps to the first and last entries of the unscaled videoBps, which assumes the array
		/// is in ascending order. For example, with an array running from 500 to 8000, "100"
		/// becomes "500".
		/// </summary>
		private void txtBit_Leave(object sender, EventArgs e)
		{
			if (this.txtBit.Text.Trim().Length == 0)
			{
				this.txtBit.ForeColor = ColorTranslator.FromHtml("#999999");
				this.txtBit.Text = "Kbps";
			}
			int[] all_bit = this.thisfile.VideoInfo.VideoConvertInfo.videoBps;
			int validation = 0;
			if (int.TryParse(this.txtBit.Text, out validation))
			{
				if (validation < all_bit[0])
				{
					this.txtBit.Text = all_bit[0].ToString();
				}
				if (validation > all_bit[all_bit.Length - 1])
				{
					this.txtBit.Text = all_bit[all_bit.Length - 1].ToString();
				}
			}
		}

		/// <summary>
		/// The placeholder is recognized only by its text, so a value equal to the localized
		/// placeholder would also be cleared.
		/// </summary>
		private void txtWidth_Enter(object sender, EventArgs e)
		{
			if (this.txtWidth.Text == LangEx.Get("Width"))
			{
				this.txtWidth.ForeColor = Color.Black;
				this.txtWidth.Text = "";
			}
		}

		private void txtHeight_Enter(object sender, EventArgs e)
		{
			if (this.txtHeight.Text == LangEx.Get("Height"))
			{
				this.txtHeight.ForeColor = Color.Black;
				this.txtHeight.Text = "";
			}
		}

		private void txtHeight_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		private void txtHeight_Leave(object sender, EventArgs e)
		{
			if (this.txtHeight.Text.Trim().Length == 0)
			{
				this.txtHeight.ForeColor = ColorTranslator.FromHtml("#999999");
				this.txtHeight.Text = LangEx.Get("Height");
			}
		}

		private void txtBit_Enter(object sender, EventArgs e)
		{
			if (this.txtBit.Text == "Kbps")
			{
				this.txtBit.ForeColor = Color.Black;
				this.txtBit.Text = "";
			}
		}

		/// <summary>
		/// Selecting the last item shows the custom width and height boxes with their placeholders.
		/// Any other item sets Rate to the chosen width divided by the source width, and each
		/// bitrate is scaled by Rate squared to follow the pixel count. For example, going from
		/// 1920 to 1280 gives a Rate of about 0.667, and 3000 becomes (int)1333.3, which is 1333.
		/// </summary>
		private void cBoxResolution_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox c = sender as ComboBox;
			if (c.SelectedIndex == c.Items.Count - 1)
			{
				this.panel1.Visible = true;
				this.txtWidth.Text = LangEx.Get("Width");
				this.txtWidth.ForeColor = ColorTranslator.FromHtml("#999999");
				this.txtHeight.Text = LangEx.Get("Height");
				this.txtHeight.ForeColor = ColorTranslator.FromHtml("#999999");
				return;
			}
			this.panel1.Visible = false;
			this.txtWidth.Text = "";
			this.txtHeight.Text = "";
			double rate = (double)this.selections[c.SelectedIndex].size.Width / this.thisfile.VideoSize.Width;
			this.thisfile.Rate = rate;
			this.cBoxBit.Items.Clear();
			foreach (int vb in this.thisfile.VideoInfo.VideoConvertInfo.videoBps)
			{
				this.cBoxBit.Items.Add((int)(vb * rate * rate));
			}
			this.cBoxBit.Items.Add(LangEx.Get("Diy"));
			// Selecting index 0 fires cBoxBit_SelectedIndexChanged, which hides and clears txtBit.
			this.cBoxBit.SelectedIndex = 0;
		}

		/// <summary>
		/// The last item is the custom entry. It shows txtBit with the gray "Kbps" placeholder,
		/// which txtBit_Enter clears.
		/// </summary>
		private void cBoxBit_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox c = sender as ComboBox;
			if (c.SelectedIndex == c.Items.Count - 1)
			{
				this.txtBit.Visible = true;
				this.txtBit.ForeColor = ColorTranslator.FromHtml("#999999");
				this.txtBit.Text = "Kbps";
				return;
			}
			this.txtBit.Visible = false;
			this.txtBit.Text = "";
		}

		/// <summary>
		/// Builds a string with a leading space in the form " width height bitrate fps audioBitrate
		/// sampleRate", for example " 1280 720 1333 30 128 44100". Custom sizes that do not parse
		/// fall back to the file's current CompressSize and are written back into the boxes.
		/// </summary>
		private void btnSure_Click(object sender, EventArgs e)
		{
			string compressParameter = " ";
			if (this.cBoxResolution.SelectedIndex == this.cBoxResolution.Items.Count - 1)
			{
				int width;
				int height;
				if (!int.TryParse(this.txtWidth.Text, out width) || !int.TryParse(this.txtHeight.Text, out height))
				{
					width = this.thisfile.CompressSize.Width;
					height = this.thisfile.CompressSize.Height;
					this.txtWidth.Text = width.ToString();
					this.txtHeight.Text = height.ToString();
				}
				compressParameter = compressParameter + width.ToString() + " " + height.ToString();
				this.thisfile.CompressSize = new VideoSize(width, height, null);
			}
			else
			{
				// SelectedValue is the size property of the chosen Selection, because
				// cBoxResolution's ValueMember is "size".
				VideoSize size = this.cBoxResolution.SelectedValue as VideoSize;
				compressParameter = compressParameter + size.Width.ToString() + " " + size.Height.ToString();
				this.thisfile.CompressSize = size;
			}
			if (this.cBoxBit.SelectedIndex == this.cBoxBit.Items.Count - 1)
			{
				int bit;
				// Text that does not parse, such as the gray placeholder, falls back to the lowest
				// bitrate and writes it back into the box.
				if (!int.TryParse(this.txtBit.Text, out bit))
				{
					bit = (int)this.minBit;
					this.txtBit.Text = bit.ToString();
				}
				compressParameter = compressParameter + " " + bit.ToString();
			}
			else
			{
				compressParameter = compressParameter + " " + this.cBoxBit.SelectedItem;
			}
			compressParameter = compressParameter + " " + this.cBoxFrame.SelectedItem + " " + this.cBoxABit.SelectedItem + " " + this.cBoxSample.SelectedItem;
			this.thisfile.CompressParameter = compressParameter;
			// Saving the indexes and texts is what lets InitialWindow restore this state the next
			// time the dialog opens.
			this.thisfile.VideoInfo.VideoConvertInfo.vResolutionIndex = this.cBoxResolution.SelectedIndex;
			this.thisfile.VideoInfo.VideoConvertInfo.vBitIndex = this.cBoxBit.SelectedIndex;
			this.thisfile.VideoInfo.VideoConvertInfo.vFpsIndex = this.cBoxFrame.SelectedIndex;
			this.thisfile.VideoInfo.VideoConvertInfo.aBitIndex = this.cBoxABit.SelectedIndex;
			this.thisfile.VideoInfo.VideoConvertInfo.aSampleIndex = this.cBoxSample.SelectedIndex;
			this.thisfile.VideoInfo.VideoConvertInfo.customHeight = this.txtHeight.Text;
			this.thisfile.VideoInfo.VideoConvertInfo.customWidth = this.txtWidth.Text;
			this.thisfile.VideoInfo.VideoConvertInfo.customBit = this.txtBit.Text;
			base.Close();
		}

		/// <summary>
		/// Fires on every keystroke. An empty width clears the height. A numeric width sets the
		/// height to Convert.ToInt32(width / aspectRatio), which rounds halves to even; 1280 at
		/// 16/9 gives 720. It then recomputes Rate, rebuilds the scaled bitrate list and selects
		/// index 0.
		/// </summary>
		private void txtWidth_TextChanged(object sender, EventArgs e)
		{
			int width = 0;
			if (this.txtWidth.Text == "")
			{
				this.txtHeight.Text = "";
			}
			if (int.TryParse(this.txtWidth.Text, out width))
			{
				this.txtHeight.Text = Convert.ToInt32(width / this.aspectRatio).ToString();
				double rate = (double)width / this.thisfile.VideoSize.Width;
				this.thisfile.Rate = rate;
				this.cBoxBit.Items.Clear();
				foreach (int vb in this.thisfile.VideoInfo.VideoConvertInfo.videoBps)
				{
					this.cBoxBit.Items.Add((int)(vb * rate * rate));
				}
				this.cBoxBit.Items.Add(LangEx.Get("Diy"));
				this.cBoxBit.SelectedIndex = 0;
			}
		}

		private void VideoAdvanceSetting_MouseClick(object sender, MouseEventArgs e)
		{
			this.label2.Focus();
			this.label2.Select();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		/// <summary>
		/// Draws a one-pixel gray outline at the form's edge. The form's one-pixel Padding keeps
		/// the docked panels from covering it.
		/// </summary>
		private void VideoAdvanceSetting_Paint(object sender, PaintEventArgs e)
		{
			using (Pen p = new Pen(Color.FromArgb(102, 102, 102)))
			{
				e.Graphics.DrawRectangle(p, 0, 0, base.Width - 1, base.Height - 1);
			}
		}

		private void panelTitle_MouseDown(object sender, MouseEventArgs e)
		{
			this.mousePoint.X = e.X;
			this.mousePoint.Y = e.Y;
		}

		/// <summary>
		/// Only a left-button drag moves the form. The new position is the screen cursor minus the
		/// offset stored on MouseDown.
		/// </summary>
		private void panelTitle_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				base.Top = Control.MousePosition.Y - this.mousePoint.Y;
				base.Left = Control.MousePosition.X - this.mousePoint.X;
			}
		}

		/// <summary>
		/// Draws a separator line along the top edge of the audio panel.
		/// </summary>
		private void panelAudio_Paint(object sender, PaintEventArgs e)
		{
			using (Pen p = new Pen(Color.FromArgb(102, 102, 102)))
			{
				e.Graphics.DrawLine(p, 0, 0, this.panelAudio.Width, 0);
			}
		}

		private void VideoAdvanceSetting_Shown(object sender, EventArgs e)
		{
			this.ShowTip();
		}

		/// <summary>
		/// Runs only while the config flag is on and no tip has been shown in this process. The
		/// screen bounds of the form and of each combo box are passed to the tip. When
		/// AdvanceTipForm.Show returns true, the flag is turned off for later sessions.
		/// </summary>
		public void ShowTip()
		{
			if (AppConfig.AppShowVideoAdvanceTip && !tipShowed)
			{
				AppConfig.AppShowVideoAdvanceTip = !AdvanceTipForm.Show(MainForm.Instance, this.GetBoundsOnScreen(), new Rectangle[]
				{
					this.cBoxResolution.GetBoundsOnScreen(),
					this.cBoxBit.GetBoundsOnScreen(),
					this.cBoxFrame.GetBoundsOnScreen(),
					this.cBoxABit.GetBoundsOnScreen(),
					this.cBoxSample.GetBoundsOnScreen()
				});
				tipShowed = true;
			}
		}

		/// <summary>
		/// Unlike ShowTip, this ignores both the config flag and tipShowed. It still stores the
		/// inverted result of AdvanceTipForm.Show in the config flag.
		/// </summary>
		private void imgBtnHelp_Click(object sender, EventArgs e)
		{
			AppConfig.AppShowVideoAdvanceTip = !AdvanceTipForm.Show(MainForm.Instance, this.GetBoundsOnScreen(), new Rectangle[]
			{
				this.cBoxResolution.GetBoundsOnScreen(),
				this.cBoxBit.GetBoundsOnScreen(),
				this.cBoxFrame.GetBoundsOnScreen(),
				this.cBoxABit.GetBoundsOnScreen(),
				this.cBoxSample.GetBoundsOnScreen()
			});
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The docked panels are laid out from the last one added to the first. panelTitle
		/// therefore sits at the top, then panelVideo and panelAudio, with panel3 docked to the
		/// right below them; the designer locations 1, 36 and 176 reflect this order.
		/// </summary>
		private void InitializeComponent()
		{
			this.imgTitle = new PictureBox();
			this.lblTitle = new Label();
			this.panel1 = new Panel();
			this.label1 = new Label();
			this.txtHeight = new TextBox();
			this.txtWidth = new TextBox();
			this.cBoxResolution = new ComboBox();
			this.lblResolution = new Label();
			this.cBoxBit = new ComboBox();
			this.lblBit = new Label();
			this.txtBit = new TextBox();
			this.lblVideo = new Label();
			this.lblAudio = new Label();
			this.cBoxABit = new ComboBox();
			this.lblABit = new Label();
			this.cBoxFrame = new ComboBox();
			this.lblVFrame = new Label();
			this.btnCancel = new Button();
			this.btnSure = new Button();
			this.cBoxSample = new ComboBox();
			this.lblSample = new Label();
			this.label2 = new Label();
			this.imgBtn = new ImageButton();
			this.panelTitle = new Panel();
			this.panelVideo = new Panel();
			this.panelAudio = new Panel();
			this.panel3 = new Panel();
			this.imgBtnHelp = new ImageButton();
			((ISupportInitialize)this.imgTitle).BeginInit();
			this.panel1.SuspendLayout();
			this.panelTitle.SuspendLayout();
			this.panelVideo.SuspendLayout();
			this.panelAudio.SuspendLayout();
			this.panel3.SuspendLayout();
			base.SuspendLayout();
			this.imgTitle.Location = new Point(2, 6);
			this.imgTitle.Margin = new Padding(2);
			this.imgTitle.Name = "imgTitle";
			this.imgTitle.Size = new Size(24, 24);
			this.imgTitle.TabIndex = 1;
			this.imgTitle.TabStop = false;
			this.lblTitle.AutoSize = true;
			this.lblTitle.Location = new Point(32, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(41, 12);
			this.lblTitle.TabIndex = 5;
			this.lblTitle.Text = "label2";
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.txtHeight);
			this.panel1.Controls.Add(this.txtWidth);
			this.panel1.Location = new Point(102, 58);
			this.panel1.Margin = new Padding(2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(155, 34);
			this.panel1.TabIndex = 14;
			this.label1.AutoSize = true;
			this.label1.Font = new Font("微软雅黑", 9f, FontStyle.Regular, GraphicsUnit.Point, 134);
			this.label1.Location = new Point(70, 6);
			this.label1.Margin = new Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(16, 17);
			this.label1.TabIndex = 2;
			this.label1.Text = "X";
			this.txtHeight.Enabled = false;
			this.txtHeight.Location = new Point(90, 6);
			this.txtHeight.Margin = new Padding(2);
			this.txtHeight.Name = "txtHeight";
			this.txtHeight.Size = new Size(63, 21);
			this.txtHeight.TabIndex = 1;
			this.txtHeight.Enter += new EventHandler(this.txtHeight_Enter);
			this.txtHeight.KeyPress += new KeyPressEventHandler(this.txtHeight_KeyPress);
			this.txtHeight.Leave += new EventHandler(this.txtHeight_Leave);
			this.txtWidth.Location = new Point(2, 6);
			this.txtWidth.Margin = new Padding(2);
			this.txtWidth.Name = "txtWidth";
			this.txtWidth.Size = new Size(63, 21);
			this.txtWidth.TabIndex = 0;
			this.txtWidth.TextChanged += new EventHandler(this.txtWidth_TextChanged);
			this.txtWidth.Enter += new EventHandler(this.txtWidth_Enter);
			this.txtWidth.KeyPress += new KeyPressEventHandler(this.txtWidth_KeyPress);
			this.txtWidth.Leave += new EventHandler(this.txtWidth_Leave);
			this.cBoxResolution.BackColor = Color.White;
			this.cBoxResolution.DisplayMember = "displayText";
			this.cBoxResolution.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBoxResolution.Font = new Font("宋体", 9f);
			this.cBoxResolution.FormattingEnabled = true;
			this.cBoxResolution.IntegralHeight = false;
			this.cBoxResolution.ItemHeight = 12;
			this.cBoxResolution.Location = new Point(90, 35);
			this.cBoxResolution.Margin = new Padding(2);
			this.cBoxResolution.Name = "cBoxResolution";
			this.cBoxResolution.Size = new Size(190, 20);
			this.cBoxResolution.TabIndex = 13;
			this.cBoxResolution.ValueMember = "size";
			this.cBoxResolution.SelectedIndexChanged += new EventHandler(this.cBoxResolution_SelectedIndexChanged);
			this.lblResolution.AutoSize = true;
			this.lblResolution.Location = new Point(6, 38);
			this.lblResolution.Name = "lblResolution";
			this.lblResolution.Size = new Size(41, 12);
			this.lblResolution.TabIndex = 5;
			this.lblResolution.Text = "label1";
			this.cBoxBit.BackColor = Color.White;
			this.cBoxBit.DisplayMember = "operation";
			this.cBoxBit.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBoxBit.Font = new Font("宋体", 9f);
			this.cBoxBit.FormattingEnabled = true;
			this.cBoxBit.Location = new Point(383, 35);
			this.cBoxBit.Margin = new Padding(2);
			this.cBoxBit.Name = "cBoxBit";
			this.cBoxBit.Size = new Size(190, 20);
			this.cBoxBit.TabIndex = 16;
			this.cBoxBit.ValueMember = "operation";
			this.cBoxBit.SelectedIndexChanged += new EventHandler(this.cBoxBit_SelectedIndexChanged);
			this.lblBit.AutoSize = true;
			this.lblBit.Location = new Point(318, 38);
			this.lblBit.Name = "lblBit";
			this.lblBit.Size = new Size(41, 12);
			this.lblBit.TabIndex = 5;
			this.lblBit.Text = "label1";
			this.txtBit.Location = new Point(430, 65);
			this.txtBit.Margin = new Padding(2);
			this.txtBit.Name = "txtBit";
			this.txtBit.Size = new Size(81, 21);
			this.txtBit.TabIndex = 17;
			this.txtBit.Enter += new EventHandler(this.txtBit_Enter);
			this.txtBit.KeyPress += new KeyPressEventHandler(this.txtBit_KeyPress);
			this.txtBit.Leave += new EventHandler(this.txtBit_Leave);
			this.lblVideo.AutoSize = true;
			this.lblVideo.Location = new Point(6, 10);
			this.lblVideo.Margin = new Padding(2, 0, 2, 0);
			this.lblVideo.Name = "lblVideo";
			this.lblVideo.Size = new Size(41, 12);
			this.lblVideo.TabIndex = 5;
			this.lblVideo.Text = "label3";
			this.lblAudio.AutoSize = true;
			this.lblAudio.Location = new Point(3, 27);
			this.lblAudio.Name = "lblAudio";
			this.lblAudio.Size = new Size(41, 12);
			this.lblAudio.TabIndex = 20;
			this.lblAudio.Text = "label3";
			this.cBoxABit.BackColor = Color.White;
			this.cBoxABit.DisplayMember = "operation";
			this.cBoxABit.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBoxABit.Font = new Font("宋体", 9f);
			this.cBoxABit.FormattingEnabled = true;
			this.cBoxABit.Location = new Point(90, 62);
			this.cBoxABit.Margin = new Padding(2);
			this.cBoxABit.Name = "cBoxABit";
			this.cBoxABit.Size = new Size(187, 20);
			this.cBoxABit.TabIndex = 22;
			this.cBoxABit.ValueMember = "operation";
			this.lblABit.AutoSize = true;
			this.lblABit.Location = new Point(3, 64);
			this.lblABit.Name = "lblABit";
			this.lblABit.Size = new Size(41, 12);
			this.lblABit.TabIndex = 5;
			this.lblABit.Text = "label1";
			this.cBoxFrame.BackColor = Color.White;
			this.cBoxFrame.DisplayMember = "operation";
			this.cBoxFrame.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBoxFrame.Font = new Font("宋体", 10f);
			this.cBoxFrame.FormattingEnabled = true;
			this.cBoxFrame.Location = new Point(90, 105);
			this.cBoxFrame.Margin = new Padding(2);
			this.cBoxFrame.Name = "cBoxFrame";
			this.cBoxFrame.Size = new Size(190, 21);
			this.cBoxFrame.TabIndex = 26;
			this.cBoxFrame.ValueMember = "operation";
			this.lblVFrame.AutoSize = true;
			this.lblVFrame.Location = new Point(6, 113);
			this.lblVFrame.Name = "lblVFrame";
			this.lblVFrame.Size = new Size(41, 12);
			this.lblVFrame.TabIndex = 5;
			this.lblVFrame.Text = "label1";
			this.btnCancel.AutoSize = true;
			this.btnCancel.Font = new Font("宋体", 9f);
			this.btnCancel.Location = new Point(54, 6);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(80, 28);
			this.btnCancel.TabIndex = 16;
			this.btnCancel.Text = "button2";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnSure.AutoSize = true;
			this.btnSure.Font = new Font("宋体", 9f);
			this.btnSure.Location = new Point(204, 6);
			this.btnSure.Name = "btnSure";
			this.btnSure.Size = new Size(80, 28);
			this.btnSure.TabIndex = 16;
			this.btnSure.Text = "button1";
			this.btnSure.UseVisualStyleBackColor = true;
			this.btnSure.Click += new EventHandler(this.btnSure_Click);
			this.cBoxSample.BackColor = Color.White;
			this.cBoxSample.DisplayMember = "operation";
			this.cBoxSample.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cBoxSample.Font = new Font("宋体", 9f);
			this.cBoxSample.FormattingEnabled = true;
			this.cBoxSample.Location = new Point(383, 62);
			this.cBoxSample.Margin = new Padding(2);
			this.cBoxSample.Name = "cBoxSample";
			this.cBoxSample.Size = new Size(190, 20);
			this.cBoxSample.TabIndex = 30;
			this.cBoxSample.ValueMember = "operation";
			this.lblSample.AutoSize = true;
			this.lblSample.Location = new Point(316, 64);
			this.lblSample.Name = "lblSample";
			this.lblSample.Size = new Size(41, 12);
			this.lblSample.TabIndex = 5;
			this.lblSample.Text = "label1";
			this.label2.AutoSize = true;
			this.label2.Location = new Point(6, 312);
			this.label2.Margin = new Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new Size(41, 12);
			this.label2.TabIndex = 31;
			this.label2.Text = "label2";
			this.label2.Visible = false;
			this.imgBtn.ImageDown = null;
			this.imgBtn.ImageHover = null;
			this.imgBtn.ImageNormal = null;
			this.imgBtn.ImageSize = new Size(30, 30);
			this.imgBtn.Location = new Point(554, 6);
			this.imgBtn.Name = "imgBtn";
			this.imgBtn.Size = new Size(24, 24);
			this.imgBtn.TabIndex = 0;
			this.imgBtn.Click += new EventHandler(this.imgBtn_Click);
			this.panelTitle.Controls.Add(this.imgBtnHelp);
			this.panelTitle.Controls.Add(this.lblTitle);
			this.panelTitle.Controls.Add(this.imgTitle);
			this.panelTitle.Controls.Add(this.imgBtn);
			this.panelTitle.Dock = DockStyle.Top;
			this.panelTitle.Location = new Point(1, 1);
			this.panelTitle.Margin = new Padding(2);
			this.panelTitle.Name = "panelTitle";
			this.panelTitle.Size = new Size(580, 35);
			this.panelTitle.TabIndex = 34;
			this.panelTitle.MouseDown += new MouseEventHandler(this.panelTitle_MouseDown);
			this.panelTitle.MouseMove += new MouseEventHandler(this.panelTitle_MouseMove);
			this.panelVideo.Controls.Add(this.lblVideo);
			this.panelVideo.Controls.Add(this.lblResolution);
			this.panelVideo.Controls.Add(this.cBoxResolution);
			this.panelVideo.Controls.Add(this.cBoxBit);
			this.panelVideo.Controls.Add(this.panel1);
			this.panelVideo.Controls.Add(this.lblBit);
			this.panelVideo.Controls.Add(this.cBoxFrame);
			this.panelVideo.Controls.Add(this.txtBit);
			this.panelVideo.Controls.Add(this.lblVFrame);
			this.panelVideo.Dock = DockStyle.Top;
			this.panelVideo.Location = new Point(1, 36);
			this.panelVideo.Margin = new Padding(2);
			this.panelVideo.Name = "panelVideo";
			this.panelVideo.Size = new Size(580, 140);
			this.panelVideo.TabIndex = 32;
			this.panelAudio.Controls.Add(this.lblAudio);
			this.panelAudio.Controls.Add(this.lblABit);
			this.panelAudio.Controls.Add(this.cBoxABit);
			this.panelAudio.Controls.Add(this.cBoxSample);
			this.panelAudio.Controls.Add(this.lblSample);
			this.panelAudio.Dock = DockStyle.Top;
			this.panelAudio.Location = new Point(1, 176);
			this.panelAudio.Margin = new Padding(2);
			this.panelAudio.Name = "panelAudio";
			this.panelAudio.Size = new Size(580, 107);
			this.panelAudio.TabIndex = 33;
			this.panelAudio.Paint += new PaintEventHandler(this.panelAudio_Paint);
			this.panel3.Controls.Add(this.btnCancel);
			this.panel3.Controls.Add(this.btnSure);
			this.panel3.Dock = DockStyle.Right;
			this.panel3.Location = new Point(267, 283);
			this.panel3.Margin = new Padding(2);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(314, 50);
			this.panel3.TabIndex = 35;
			this.imgBtnHelp.Cursor = Cursors.Hand;
			this.imgBtnHelp.ImageDown = Properties.Resources.helpIcon;
			this.imgBtnHelp.ImageHover = Properties.Resources.helpIcon;
			this.imgBtnHelp.ImageNormal = Properties.Resources.helpIcon;
			this.imgBtnHelp.ImageSize = new Size(15, 15);
			this.imgBtnHelp.Location = new Point(79, 10);
			this.imgBtnHelp.Name = "imgBtnHelp";
			this.imgBtnHelp.Size = new Size(15, 15);
			this.imgBtnHelp.TabIndex = 36;
			this.imgBtnHelp.Click += new EventHandler(this.imgBtnHelp_Click);
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = Color.White;
			base.ClientSize = new Size(582, 334);
			base.Controls.Add(this.panel3);
			base.Controls.Add(this.panelAudio);
			base.Controls.Add(this.panelVideo);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.panelTitle);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Margin = new Padding(2);
			base.Name = "VideoAdvanceSetting";
			base.Padding = new Padding(1);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "VideoAdvanceSetting";
			base.Shown += new EventHandler(this.VideoAdvanceSetting_Shown);
			base.Paint += new PaintEventHandler(this.VideoAdvanceSetting_Paint);
			base.MouseClick += new MouseEventHandler(this.VideoAdvanceSetting_MouseClick);
			((ISupportInitialize)this.imgTitle).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelTitle.ResumeLayout(false);
			this.panelTitle.PerformLayout();
			this.panelVideo.ResumeLayout(false);
			this.panelVideo.PerformLayout();
			this.panelAudio.ResumeLayout(false);
			this.panelAudio.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
