/*
 * A tab control with one-pixel-high flat-button tabs, so its pages act as switchable panels with a
 * barely visible tab strip.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Garvavia.GUI
{
	public class DynamicPanel : TabControl
	{
		private IContainer components;

		public DynamicPanel()
		{
			this.Appearance = TabAppearance.FlatButtons;
			this.ItemSize = new System.Drawing.Size(0, 1);
			// Fixed mode makes ItemSize apply.
			this.SizeMode = TabSizeMode.Fixed;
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
			this.SuspendLayout();
			this.Padding = new System.Drawing.Point(0, 0);
			this.Size = new System.Drawing.Size(200, 216);
			this.TabStop = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
