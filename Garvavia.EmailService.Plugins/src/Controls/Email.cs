/*
 * Keeps five text boxes and a bound EmailTemplate in step. AddRow builds each labelled box and
 * hooks its TextChanged to one shared handler, which copies all five boxes into the template on
 * any change. A null template field keeps that handler idle, both before the first Bind and while
 * Bind fills the boxes.
 */
using System;
using System.Windows.Forms;
using Garvavia.EmailService.Plugins.Configurations;

namespace Garvavia.EmailService.Plugins.Controls {
	/// <summary>
	/// Editor for an e-mail template: To, CC, BCC, Subject and Body. Bind shows a template and
	/// writes each edit back into it; SettingsChanged follows every edit.
	/// </summary>
	public class Email : UserControl {

		private EmailTemplate m_Template;
		private TableLayoutPanel m_Layout;
		private TextBox ToTextBox;
		private TextBox CCTextBox;
		private TextBox BCCTextBox;
		private TextBox SubjectTextBox;
		private TextBox BodyTextBox;

		public event EventHandler SettingsChanged;

		public Email() {
			InitializeComponent();
		}

		/// <summary>
		/// Shows the template's fields; from then on each edit is stored in the template.
		/// </summary>
		public void Bind(EmailTemplate template) {
			// Cleared first so that the TextChanged events raised by the assignments below return
			// early. The template is then not written and SettingsChanged stays silent while the
			// boxes load.
			m_Template = null;
			ToTextBox.Text = template.To;
			CCTextBox.Text = template.CC;
			BCCTextBox.Text = template.BCC;
			SubjectTextBox.Text = template.Subject;
			BodyTextBox.Text = template.Body;
			m_Template = template;
		}

		private void AnyTextBox_TextChanged(object sender, EventArgs e) {
			if (m_Template == null)
				return;
			// All five fields are copied whichever box changed, so one handler serves every row.
			m_Template.To = ToTextBox.Text;
			m_Template.CC = CCTextBox.Text;
			m_Template.BCC = BCCTextBox.Text;
			m_Template.Subject = SubjectTextBox.Text;
			m_Template.Body = BodyTextBox.Text;
			SettingsChanged?.Invoke(this, EventArgs.Empty);
		}

		private TextBox AddRow(string label, int row) {
			var textBox = new TextBox { Dock = DockStyle.Fill, Name = label + "TextBox" };
			textBox.TextChanged += AnyTextBox_TextChanged;
			m_Layout.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleRight }, 0, row);
			m_Layout.Controls.Add(textBox, 1, row);
			return textBox;
		}

		private void InitializeComponent() {
			m_Layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 5 };
			SuspendLayout();
			m_Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 60F));
			m_Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			for (int row = 0; row < 4; row++)
				m_Layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
			m_Layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			ToTextBox = AddRow("To", 0);
			CCTextBox = AddRow("CC", 1);
			BCCTextBox = AddRow("BCC", 2);
			SubjectTextBox = AddRow("Subject", 3);
			BodyTextBox = AddRow("Body", 4);
			BodyTextBox.Multiline = true;
			BodyTextBox.AcceptsReturn = true;
			BodyTextBox.ScrollBars = ScrollBars.Vertical;
			Controls.Add(m_Layout);
			Name = "Email";
			Size = new System.Drawing.Size(492, 271);
			ResumeLayout(false);
		}
	}
}
