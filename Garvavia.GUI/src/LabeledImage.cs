/*
 * Shows a picture box and a label side by side as one control: the image is a square at the left
 * edge whose side follows the control's height, and the label starts right after it. Text, Image,
 * Font and BackColor are passed through to the children. Clicks and mouse-ups on either child are
 * raised again as this control's own events, with the label's mouse coordinates shifted into this
 * control's space. A null or standard default Font is replaced by a shared 24-point font that
 * matches the label's initial font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvavia.GUI
{
    public class LabeledImage : UserControl
    {
        /// <summary>
        /// Hides the inherited FontChanged; OnFontChanged raises only this event and does not call
        /// the base implementation.
        /// </summary>
        [Description("Raised when the font has changed.")]
        [Category("Property Changed")]
        [Browsable(true)]
        public new event EventHandler? FontChanged;

        /// <summary>
        /// Shared by every instance and used as the font whenever Font is set to null or to
        /// Control.DefaultFont.
        /// </summary>
        private static Font m_DefaultFont = new Font("Microsoft Sans Serif", 24f, FontStyle.Regular, GraphicsUnit.Point, 0);

        private IContainer components;

        private PictureBox InternalPictureBox;

        private Label InternalLabel;

        [Localizable(true)]
        [Description("The image appearing to the left of the text")]
        [Bindable(true)]
        [Category("Appearance")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(System.Drawing.Image), "null")]
        public Image Image
        {
            get
            {
                return InternalPictureBox.Image;
            }
            set
            {
                InternalPictureBox.Image = value;
            }
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Appearance")]
        [Browsable(true)]
        [SettingsBindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return InternalLabel.Text;
            }
            set
            {
                InternalLabel.Text = value;
                // OnTextChanged is called by hand because the text is stored on the label, and
                // base.Text is never set here.
                OnTextChanged(EventArgs.Empty);
            }
        }

        [Category("Appearance")]
        [SettingsBindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
                // Copied to both children so they show the same background as the control.
                InternalLabel.BackColor = value;
                InternalPictureBox.BackColor = value;
            }
        }

        public override Font Font
        {
            get
            {
                // Reads from the label, so after a reset it reports the shared default font.
                return InternalLabel.Font;
            }
            set
            {
                // Both null and Control.DefaultFont map to the shared 24-point font, so ResetFont,
                // which passes null, leaves the label in that font rather than the system default.
                if (value == null)
                {
                    InternalLabel.Font = m_DefaultFont;
                }
                else if (value == DefaultFont)
                {
                    InternalLabel.Font = m_DefaultFont;
                }
                else
                {
                    InternalLabel.Font = value;
                }
                Invalidate();
                // Raises the FontChanged declared in this class through the override below.
                OnFontChanged(EventArgs.Empty);
            }
        }

        public LabeledImage()
        {
            InitializeComponent();
        }

        public bool ShouldSerializeFont()
        {
            // The designer writes Font out whenever this returns true, which holds while the
            // shared default font exists.
            return !(m_DefaultFont is null);
        }

        public override void ResetFont()
        {
            Font = null;
        }

        /// <summary>
        /// Keeps the picture box square with the given side and moves the label's left edge to the
        /// same value. After a resize to 452 by 80, the picture box is 80 by 80 and the label
        /// starts at x = 80.
        /// </summary>
        private void ChangeHeight(int height)
        {
            InternalPictureBox.SuspendLayout();
            InternalPictureBox.Height = height;
            InternalPictureBox.Width = height;
            InternalLabel.SuspendLayout();
            InternalLabel.Left = height;
            InternalLabel.ResumeLayout();
            InternalPictureBox.ResumeLayout();
        }

        private void LabeledImage_Resize(object sender, EventArgs e)
        {
            ChangeHeight(Height);
        }

        /// <summary>
        /// Clicks on either child count as clicks on this control.
        /// </summary>
        private void InternalLabel_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        private void InternalPictureBox_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }

        /// <summary>
        /// The label's mouse coordinates are moved by its location, so they are relative to this
        /// control. The picture box sits at the origin, so its coordinates are forwarded unchanged.
        /// </summary>
        private void InternalLabel_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + InternalLabel.Left, e.Y + InternalLabel.Top, e.Delta));
        }

        private void InternalPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            OnMouseUp(e);
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            this.FontChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.InternalPictureBox = new System.Windows.Forms.PictureBox();
            this.InternalLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.InternalPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // InternalPictureBox
            // 
            this.InternalPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.InternalPictureBox.Location = new System.Drawing.Point(0, 0);
            this.InternalPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.InternalPictureBox.Name = "InternalPictureBox";
            this.InternalPictureBox.Size = new System.Drawing.Size(64, 64);
            this.InternalPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.InternalPictureBox.TabIndex = 0;
            this.InternalPictureBox.TabStop = false;
            this.InternalPictureBox.Click += new System.EventHandler(this.InternalPictureBox_Click);
            this.InternalPictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InternalPictureBox_MouseUp);
            // 
            // InternalLabel
            // 
            this.InternalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InternalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.InternalLabel.Location = new System.Drawing.Point(64, 0);
            this.InternalLabel.Margin = new System.Windows.Forms.Padding(0);
            this.InternalLabel.Name = "InternalLabel";
            this.InternalLabel.Size = new System.Drawing.Size(385, 64);
            this.InternalLabel.TabIndex = 1;
            this.InternalLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.InternalLabel.Click += new System.EventHandler(this.InternalLabel_Click);
            this.InternalLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.InternalLabel_MouseUp);
            // 
            // LabeledImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.InternalLabel);
            this.Controls.Add(this.InternalPictureBox);
            this.Name = "LabeledImage";
            this.Size = new System.Drawing.Size(452, 64);
            this.Resize += new System.EventHandler(this.LabeledImage_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.InternalPictureBox)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
