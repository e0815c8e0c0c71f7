using System.Windows.Forms;
using Garvavia.Database;
using Garvavia.GUI.Database;
using Xunit;

namespace Garvavia.Tests {
	public class DatabaseControlTests {
		[Fact]
		public void TypedAccessPathEnablesTheTestButton() {
			using (var folder = new TempFolder())
			using (var form = new Form())
			using (var control = new DatabaseConnectionControl()) {
				form.Controls.Add(control);
				// An empty path starts the test button disabled.
				control.Bind(new ConnectionDetails { Type = "Access", SimulationPath = "" });
				form.Show();
				// Lets queued messages run so the bound state is shown before it is read.
				Application.DoEvents();
				Control button = control.Controls.Find("AccessTestDatabaseButton", true)[0];
				Assert.False(button.Enabled);
				// Typed or pasted, not picked with Browse.
				control.Controls.Find("AccessDatabaseTextBox", true)[0].Text = folder.File("mail.mdb");
				Assert.True(button.Enabled);
			}
		}
	}
}
