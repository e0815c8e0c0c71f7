using System.Windows.Forms;

namespace SQLComponent.GUIComponents
{
    partial class SQLConfigControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SQLTabControl = new TabControl();
            TriggerQueryTabPage = new TabPage();
            TestTriggerQueryButton = new Button();
            TriggerQueryTextBox = new TextBox();
            DataQueryTabPage = new TabPage();
            TestDataQueryButton = new Button();
            DataQueryTextBox = new TextBox();
            EmailTabPage = new TabPage();
            TestEmailButton = new Button();
            EmailTemplateControl = new Garvavia.EmailService.Plugins.Controls.Email();
            SQLTabControl.SuspendLayout();
            TriggerQueryTabPage.SuspendLayout();
            DataQueryTabPage.SuspendLayout();
            EmailTabPage.SuspendLayout();
            SuspendLayout();
            // 
            // SQLTabControl
            // 
            SQLTabControl.Controls.Add(TriggerQueryTabPage);
            SQLTabControl.Controls.Add(DataQueryTabPage);
            SQLTabControl.Controls.Add(EmailTabPage);
            SQLTabControl.Dock = DockStyle.Fill;
            SQLTabControl.Location = new System.Drawing.Point(0, 0);
            SQLTabControl.Margin = new Padding(0);
            SQLTabControl.Name = "SQLTabControl";
            SQLTabControl.SelectedIndex = 0;
            SQLTabControl.Size = new System.Drawing.Size(500, 326);
            SQLTabControl.TabIndex = 0;
            // 
            // TriggerQueryTabPage
            // 
            TriggerQueryTabPage.BackColor = System.Drawing.SystemColors.Control;
            TriggerQueryTabPage.Controls.Add(TestTriggerQueryButton);
            TriggerQueryTabPage.Controls.Add(TriggerQueryTextBox);
            TriggerQueryTabPage.Location = new System.Drawing.Point(4, 22);
            TriggerQueryTabPage.Margin = new Padding(0);
            TriggerQueryTabPage.Name = "TriggerQueryTabPage";
            TriggerQueryTabPage.Size = new System.Drawing.Size(492, 300);
            TriggerQueryTabPage.TabIndex = 3;
            TriggerQueryTabPage.Text = "Trigger Query";
            // 
            // TestTriggerQueryButton
            // 
            TestTriggerQueryButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TestTriggerQueryButton.Location = new System.Drawing.Point(394, 274);
            TestTriggerQueryButton.Name = "TestTriggerQueryButton";
            TestTriggerQueryButton.Size = new System.Drawing.Size(95, 23);
            TestTriggerQueryButton.TabIndex = 1;
            TestTriggerQueryButton.Text = "Test Trigger...";
            TestTriggerQueryButton.UseVisualStyleBackColor = true;
            TestTriggerQueryButton.Visible = false;
            TestTriggerQueryButton.Click += TestTriggerQueryButton_Click;
            // 
            // TriggerQueryTextBox
            // 
            TriggerQueryTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TriggerQueryTextBox.Location = new System.Drawing.Point(0, 0);
            TriggerQueryTextBox.Margin = new Padding(0);
            TriggerQueryTextBox.Multiline = true;
            TriggerQueryTextBox.Name = "TriggerQueryTextBox";
            TriggerQueryTextBox.ScrollBars = ScrollBars.Vertical;
            TriggerQueryTextBox.Size = new System.Drawing.Size(492, 271);
            TriggerQueryTextBox.TabIndex = 0;
            TriggerQueryTextBox.TextChanged += AnyTextBox_TextChanged;
            // 
            // DataQueryTabPage
            // 
            DataQueryTabPage.BackColor = System.Drawing.SystemColors.Control;
            DataQueryTabPage.Controls.Add(TestDataQueryButton);
            DataQueryTabPage.Controls.Add(DataQueryTextBox);
            DataQueryTabPage.Location = new System.Drawing.Point(4, 22);
            DataQueryTabPage.Margin = new Padding(0);
            DataQueryTabPage.Name = "DataQueryTabPage";
            DataQueryTabPage.Size = new System.Drawing.Size(492, 300);
            DataQueryTabPage.TabIndex = 0;
            DataQueryTabPage.Text = "Email Data Query";
            // 
            // TestDataQueryButton
            // 
            TestDataQueryButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TestDataQueryButton.Location = new System.Drawing.Point(394, 274);
            TestDataQueryButton.Name = "TestDataQueryButton";
            TestDataQueryButton.Size = new System.Drawing.Size(95, 23);
            TestDataQueryButton.TabIndex = 1;
            TestDataQueryButton.Text = "Test Query...";
            TestDataQueryButton.UseVisualStyleBackColor = true;
            TestDataQueryButton.Visible = false;
            TestDataQueryButton.Click += TestDataQueryButton_Click;
            // 
            // DataQueryTextBox
            // 
            DataQueryTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            DataQueryTextBox.Location = new System.Drawing.Point(0, 0);
            DataQueryTextBox.Margin = new Padding(0);
            DataQueryTextBox.Multiline = true;
            DataQueryTextBox.Name = "DataQueryTextBox";
            DataQueryTextBox.ScrollBars = ScrollBars.Vertical;
            DataQueryTextBox.Size = new System.Drawing.Size(492, 271);
            DataQueryTextBox.TabIndex = 0;
            DataQueryTextBox.TextChanged += AnyTextBox_TextChanged;
            // 
            // EmailTabPage
            // 
            EmailTabPage.BackColor = System.Drawing.SystemColors.Control;
            EmailTabPage.Controls.Add(TestEmailButton);
            EmailTabPage.Controls.Add(EmailTemplateControl);
            EmailTabPage.Location = new System.Drawing.Point(4, 22);
            EmailTabPage.Margin = new Padding(0);
            EmailTabPage.Name = "EmailTabPage";
            EmailTabPage.Size = new System.Drawing.Size(492, 300);
            EmailTabPage.TabIndex = 1;
            EmailTabPage.Text = "EmailTemplate";
            // 
            // TestEmailButton
            // 
            TestEmailButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            TestEmailButton.Enabled = false;
            TestEmailButton.Location = new System.Drawing.Point(394, 274);
            TestEmailButton.Name = "TestEmailButton";
            TestEmailButton.Size = new System.Drawing.Size(95, 23);
            TestEmailButton.TabIndex = 1;
            TestEmailButton.Text = "Send Email...";
            TestEmailButton.UseVisualStyleBackColor = true;
            TestEmailButton.Click += TestEmailButton_Click;
            // 
            // EmailTemplateControl
            // 
            EmailTemplateControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            EmailTemplateControl.Location = new System.Drawing.Point(0, 0);
            EmailTemplateControl.Margin = new Padding(0);
            EmailTemplateControl.Name = "EmailTemplateControl";
            EmailTemplateControl.Size = new System.Drawing.Size(492, 271);
            EmailTemplateControl.TabIndex = 0;
            EmailTemplateControl.SettingsChanged += EmailTemplateControl_SettingsChanged;
            // 
            // SQLConfigControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(SQLTabControl);
            Margin = new Padding(0);
            Name = "SQLConfigControl";
            Size = new System.Drawing.Size(500, 326);
            SQLTabControl.ResumeLayout(false);
            TriggerQueryTabPage.ResumeLayout(false);
            TriggerQueryTabPage.PerformLayout();
            DataQueryTabPage.ResumeLayout(false);
            DataQueryTabPage.PerformLayout();
            EmailTabPage.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl SQLTabControl;
        private System.Windows.Forms.TabPage DataQueryTabPage;
        private System.Windows.Forms.TabPage EmailTabPage;
        private Garvavia.EmailService.Plugins.Controls.Email EmailTemplateControl;
        private System.Windows.Forms.TabPage TriggerQueryTabPage;
        private System.Windows.Forms.TextBox TriggerQueryTextBox;
        private System.Windows.Forms.TextBox DataQueryTextBox;
        private System.Windows.Forms.Button TestTriggerQueryButton;
        private System.Windows.Forms.Button TestDataQueryButton;
        private System.Windows.Forms.Button TestEmailButton;
    }
}
