/*
 * On a user-committed selection, pushes SelectedItem straight to each binding set to update on
 * property change.
 */
using System;
using System.Windows.Forms;

namespace Garvavia.GUI
{
	// Bindable ComboBox with writing on change for use with DataBindings

	public class BindableComboBox : ComboBox
	{
		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted(e);
			foreach (var binding in this.DataBindings)
			{
				var bnd = binding as Binding;
				if (bnd.PropertyName != "SelectedItem") continue;
				if (bnd.DataSourceUpdateMode != DataSourceUpdateMode.OnPropertyChanged) continue;
				
				bnd.WriteValue();
				// Reading back shows whatever value the source kept.
				bnd.ReadValue();
			}
		}
	}
}
