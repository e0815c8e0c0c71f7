/*
 * A group box whose caption is a check box: ticking it enables the group's contents, and Text
 * reads and writes the check box caption.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garvavia.GUI
{
	public class CheckedGroupBox : UserControl
	{
		private IContainer components;
		private GroupBox InternalGroupBox;
		private CheckBox GroupBoxCheckBox;

		public CheckedGroupBox()
		{
			InitializeComponent();
		}

		private void GroupBoxCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Enabled follows the check state. Every child of the group box is disabled together
			// with it; the check box sits on this control above the group box, so it stays enabled.
			InternalGroupBox.Enabled = GroupBoxCheckBox.Checked;
		}

		public override string Text {
			get { return GroupBoxCheckBox.Text; }
			
			set { GroupBoxCheckBox.Text = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The check box is added before the group box so it stays in front of the docked group box
		/// at the same corner.
		/// </summary>
		private void InitializeComponent()
		{
			this.InternalGroupBox = new System.Windows.Forms.GroupBox();
			this.GroupBoxCheckBox = new System.Windows.Forms.CheckBox();
			this.InternalGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// InternalGroupBox
			// 
			this.Controls.Add(this.GroupBoxCheckBox);
			this.InternalGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.InternalGroupBox.Location = new System.Drawing.Point(0, 0);
			this.InternalGroupBox.Name = "InternalGroupBox";
			this.InternalGroupBox.Size = new System.Drawing.Size(377, 252);
			this.InternalGroupBox.TabIndex = 0;
			this.InternalGroupBox.TabStop = false;
			// 
			// GroupBoxCheckBox
			// 
			this.GroupBoxCheckBox.AutoSize = true;
			this.GroupBoxCheckBox.Location = new System.Drawing.Point(0, 0);
			this.GroupBoxCheckBox.Name = "GroupBoxCheckBox";
			this.GroupBoxCheckBox.Size = new System.Drawing.Size(15, 14);
			this.GroupBoxCheckBox.TabIndex = 0;
			this.GroupBoxCheckBox.UseVisualStyleBackColor = true;
			this.GroupBoxCheckBox.CheckedChanged += new System.EventHandler(this.GroupBoxCheckBox_CheckedChanged);
			// 
			// CheckedGroupBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.InternalGroupBox);
			this.Name = "CheckedGroupBox";
			this.Size = new System.Drawing.Size(377, 252);
			this.InternalGroupBox.ResumeLayout(false);
			this.InternalGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
