using System;
using System.Windows.Forms;
using Garvavia.GUI;
using Xunit;

namespace Garvavia.Tests {
	/// <summary>
	/// The Garvavia.GUI controls on a shown form. TextFileBox has no case: it hides its caret through user32.dll
	/// before it writes any text, which Mono cannot call, so no text reaches its box here.
	/// </summary>
	public class GuiTests {
		static void OnShownForm(Control control, Action check) {
			using (var form = new Form()) {
				form.Controls.Add(control);
				form.Show();
				check();
				form.Close();
			}
		}

		[Fact]
		public void CheckedGroupBox_CheckBoxStaysUsableWhenUnchecked() {
			var group = new CheckedGroupBox { Text = "Use SMTP login" };
			OnShownForm(group, () => {
				var checkBox = (CheckBox)group.Controls.Find("GroupBoxCheckBox", true)[0];
				checkBox.Checked = true;
				checkBox.Checked = false;
				Assert.False(group.Controls.Find("InternalGroupBox", true)[0].Enabled);
				Assert.True(checkBox.Enabled);
			});
		}

		[Fact]
		public void PasswordTextBox_TextFollowsTheInnerBoxBothWays() {
			var password = new PasswordTextBox { Text = "old" };
			OnShownForm(password, () => {
				var inner = password.Controls.Find("InternalTextBox", true)[0];
				password.Text = "prefilled";
				Assert.Equal("prefilled", inner.Text);
				inner.Text = "typed";   // as typing does, with no validation before an accept button's click
				Assert.Equal("typed", password.Text);
			});
		}
	}
}
