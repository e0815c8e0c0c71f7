/*
 * Masked text entry with a checkbox that reveals the text, laid out in a one-row table whose first
 * column takes all the width the auto-sized checkbox column leaves. The control's own Text holds
 * the value and is kept in step with the inner text box by a two-way binding set up in the
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvavia.GUI
{
    public class PasswordTextBox : UserControl
    {
        private IContainer components;

        private TextBox InternalTextBox;

        private CheckBox ViewPasswordCheckBox;

        private TableLayoutPanel InternalTableLayoutPanel;

        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(false)]
        public bool UseSystemPasswordChar
        {
            get
            {
                // Reads the inner box, so it reflects masking set by either the checkbox or a
                // caller.
                return InternalTextBox.UseSystemPasswordChar;
            }
            set
            {
                InternalTextBox.UseSystemPasswordChar = value;
            }
        }

        /// <summary>
        /// Holds the value itself. The binding below fills it from the inner box on each keystroke,
        /// and setting it raises TextChanged, which fills the inner box.
        /// </summary>
        public override string Text { get { return base.Text; } set { base.Text = value; } }

        public PasswordTextBox()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates InternalTextBox. With formatting
            // off, the string passes unchanged in both directions.
            InternalTextBox.DataBindings.Add("Text", this, "Text", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void ViewPasswordCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Checked shows the plain text; the box starts masked with the checkbox unchecked.
            UseSystemPasswordChar = !ViewPasswordCheckBox.Checked;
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
            this.InternalTextBox = new System.Windows.Forms.TextBox();
            this.ViewPasswordCheckBox = new System.Windows.Forms.CheckBox();
            this.InternalTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.InternalTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // InternalTextBox
            // 
            this.InternalTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InternalTextBox.Location = new System.Drawing.Point(0, 0);
            this.InternalTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.InternalTextBox.Name = "InternalTextBox";
            this.InternalTextBox.Size = new System.Drawing.Size(828, 31);
            this.InternalTextBox.TabIndex = 0;
            this.InternalTextBox.UseSystemPasswordChar = true;
            // 
            // ViewPasswordCheckBox
            // 
            this.ViewPasswordCheckBox.AutoSize = true;
            this.ViewPasswordCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewPasswordCheckBox.Location = new System.Drawing.Point(831, 3);
            this.ViewPasswordCheckBox.Name = "ViewPasswordCheckBox";
            this.ViewPasswordCheckBox.Size = new System.Drawing.Size(28, 27);
            this.ViewPasswordCheckBox.TabIndex = 2;
            this.ViewPasswordCheckBox.UseVisualStyleBackColor = true;
            this.ViewPasswordCheckBox.CheckedChanged += new System.EventHandler(this.ViewPasswordCheckBox_CheckedChanged);
            // 
            // InternalTableLayoutPanel
            // 
            this.InternalTableLayoutPanel.ColumnCount = 2;
            this.InternalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InternalTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.InternalTableLayoutPanel.Controls.Add(this.InternalTextBox, 0, 0);
            this.InternalTableLayoutPanel.Controls.Add(this.ViewPasswordCheckBox, 1, 0);
            this.InternalTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InternalTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.InternalTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.InternalTableLayoutPanel.Name = "InternalTableLayoutPanel";
            this.InternalTableLayoutPanel.RowCount = 1;
            this.InternalTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.InternalTableLayoutPanel.Size = new System.Drawing.Size(862, 33);
            this.InternalTableLayoutPanel.TabIndex = 3;
            // 
            // PasswordTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.InternalTableLayoutPanel);
            this.Name = "PasswordTextBox";
            this.Size = new System.Drawing.Size(862, 33);
            this.InternalTableLayoutPanel.ResumeLayout(false);
            this.InternalTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
