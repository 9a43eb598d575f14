using System;
using System.Windows.Forms;

namespace Zenvitor.DraveVo.Forms
{
    /// <summary>
    /// Chooses the scale of the compressed images. Sure closes with DialogResult.Yes and the
    /// factor (1, 0.75, 0.5 or 0.25) in Tag.
    /// </summary>
    public class ImageAdvanceSetting : Form
    {
        private static readonly double[] scales = { 1, 0.75, 0.5, 0.25 };
        private readonly ImageFile file;
        private Label lblResolution;
        private ComboBox cBoxScale;
        private Button btnSure;
        private Button btnCancel;
        private System.ComponentModel.IContainer components = null;

        public ImageAdvanceSetting(ImageFile file)
        {
            this.file = file;
            InitializeComponent();
            this.Font = Fonts.Font12;
            this.Text = LangEx.Get("Advance");
            this.lblResolution.Text = LangEx.Get("Resolution");
            this.btnSure.Text = LangEx.Get("Sure");
            this.btnCancel.Text = LangEx.Get("Cancel");
            foreach (double scale in scales)
            {
                this.cBoxScale.Items.Add(string.Format("{0:0}% ({1}x{2})", scale * 100,
                    Convert.ToInt32(file.FileResolve.Width * scale), Convert.ToInt32(file.FileResolve.Height * scale)));
            }
            double current = file.FileResolve.Width > 0 ? file.FileCompressedResolve.Width / (double)file.FileResolve.Width : 1;
            int index = Array.FindIndex(scales, scale => Math.Abs(scale - current) < 0.01);
            this.cBoxScale.SelectedIndex = Math.Max(0, index);
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            this.Tag = scales[this.cBoxScale.SelectedIndex];
            this.DialogResult = DialogResult.Yes;
        }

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
            this.lblResolution = new System.Windows.Forms.Label();
            this.cBoxScale = new System.Windows.Forms.ComboBox();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblResolution
            // 
            this.lblResolution.Location = new System.Drawing.Point(20, 26);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(100, 20);
            this.lblResolution.TabIndex = 0;
            // 
            // cBoxScale
            // 
            this.cBoxScale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cBoxScale.Location = new System.Drawing.Point(124, 22);
            this.cBoxScale.Name = "cBoxScale";
            this.cBoxScale.Size = new System.Drawing.Size(196, 24);
            this.cBoxScale.TabIndex = 1;
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(124, 72);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(90, 28);
            this.btnSure.TabIndex = 2;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(230, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 28);
            this.btnCancel.TabIndex = 3;
            // 
            // ImageAdvanceSetting
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(340, 120);
            this.Controls.Add(this.lblResolution);
            this.Controls.Add(this.cBoxScale);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageAdvanceSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
