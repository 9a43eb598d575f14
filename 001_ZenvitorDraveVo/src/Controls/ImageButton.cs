using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Zenvitor.DraveVo.Controls
{
    /// <summary>
    /// A flat button that draws one of three images, centred at ImageSize, for the normal, hover
    /// and pressed states. A checked button draws its pressed image.
    /// </summary>
    public class ImageButton : Control
    {
        private bool hover;
        private bool down;
        private bool isChecked;
        private readonly ToolTip toolTip = new ToolTip();

        public ImageButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            Cursor = Cursors.Hand;
        }

        [DefaultValue(null)]
        public Image ImageNormal { get; set; }

        [DefaultValue(null)]
        public Image ImageHover { get; set; }

        [DefaultValue(null)]
        public Image ImageDown { get; set; }

        public Size ImageSize { get; set; }

        [DefaultValue(false)]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                Invalidate();
            }
        }

        public void SetImages(Image normal, Image hover, Image down)
        {
            ImageNormal = normal;
            ImageHover = hover;
            ImageDown = down;
            Invalidate();
        }

        public void SetToolTipText(string text)
        {
            toolTip.SetToolTip(this, text);
        }

        protected bool IsHover => hover;

        protected Image CurrentImage
        {
            get { return down || isChecked ? ImageDown : hover ? ImageHover : ImageNormal; }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hover = down = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            down = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            down = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = CurrentImage ?? ImageNormal;
            if (image != null)
            {
                Size size = ImageSize.IsEmpty ? image.Size : ImageSize;
                e.Graphics.DrawImage(image, (Width - size.Width) / 2, (Height - size.Height) / 2, size.Width, size.Height);
            }
        }
    }

    /// <summary>
    /// An image button with a title to the right of its image; AutoSize fits both.
    /// </summary>
    public class ImageTextButton : ImageButton
    {
        private string titleText = "";

        public string TitleText
        {
            get { return titleText; }
            set
            {
                titleText = value ?? "";
                UpdateSize();
                Invalidate();
            }
        }

        public Color NormalTextColor { get; set; } = Color.Black;
        public Color HoverTextColor { get; set; } = Color.Black;
        public Color DownTextColor { get; set; } = Color.Black;

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateSize();
        }

        private int Gap => DpiHelper.GetScaledValue(4, ScaleXY.X);

        private void UpdateSize()
        {
            if (AutoSize)
            {
                Size text = TextRenderer.MeasureText(titleText, Font);
                Width = ImageSize.Width + Gap * 3 + text.Width;
                Height = Math.Max(ImageSize.Height, text.Height) + Gap;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = CurrentImage ?? ImageNormal;
            if (image != null)
            {
                e.Graphics.DrawImage(image, Gap, (Height - ImageSize.Height) / 2, ImageSize.Width, ImageSize.Height);
            }
            Color color = IsChecked ? DownTextColor : IsHover ? HoverTextColor : NormalTextColor;
            Rectangle textRect = new Rectangle(ImageSize.Width + Gap * 2, 0, Width - ImageSize.Width - Gap * 2, Height);
            TextRenderer.DrawText(e.Graphics, titleText, Font, textRect, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>
    /// A button of the left bar: its image above its title; selected, it is drawn highlighted.
    /// A click selects it.
    /// </summary>
    public class ViewButton : Control
    {
        private bool isSelected;
        private bool hover;
        private string title = "";
        private static readonly Color selectedBack = Color.FromArgb(232, 240, 255);
        private static readonly Color selectedText = Color.FromArgb(40, 107, 255);

        public event Action<ViewButton> Selected = delegate { };

        public ViewButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint
                | ControlStyles.ResizeRedraw, true);
            Cursor = Cursors.Hand;
        }

        [DefaultValue(null)]
        public Image ImageNormal { get; set; }

        [DefaultValue(null)]
        public Image ImageSelected { get; set; }

        public Size ImageSize { get; set; }

        /// <summary>
        /// Setting it to true when it was false raises Selected.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                bool selecting = value && !isSelected;
                isSelected = value;
                Invalidate();
                if (selecting)
                {
                    Selected(this);
                }
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value ?? "";
                Invalidate();
            }
        }

        public void SetImages(Image normal, Image selected)
        {
            ImageNormal = normal;
            ImageSelected = selected;
            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            IsSelected = true;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            hover = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hover = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(isSelected ? selectedBack : BackColor);
            Image image = isSelected || hover ? ImageSelected : ImageNormal;
            int textHeight = Font.Height;
            int gap = DpiHelper.GetScaledValue(8, ScaleXY.Y);
            int top = (Height - ImageSize.Height - gap - textHeight) / 2;
            if (image != null)
            {
                e.Graphics.DrawImage(image, (Width - ImageSize.Width) / 2, top, ImageSize.Width, ImageSize.Height);
            }
            Rectangle textRect = new Rectangle(0, top + ImageSize.Height + gap, Width, textHeight);
            TextRenderer.DrawText(e.Graphics, title, Font, textRect, isSelected || hover ? selectedText : ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
