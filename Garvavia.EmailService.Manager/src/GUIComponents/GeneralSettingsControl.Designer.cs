namespace Garvavia.EmailService.Manager.GUIComponents
{
    partial class GeneralSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettingsControl));
            this.ProtocolLabel = new System.Windows.Forms.Label();
            this.GeneralTabControl = new System.Windows.Forms.TabControl();
            this.PluginStatusTabPage = new System.Windows.Forms.TabPage();
            this.ErrorMessagesTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ProtocolListView = new System.Windows.Forms.ListView();
            this.ServiceStatusTabPage = new System.Windows.Forms.TabPage();
            this.ServiceSettingsControl = new Garvavia.GUI.ComponentServices.ServiceSettingsControl();
            this.ServiceLogTabPage = new System.Windows.Forms.TabPage();
            this.ServiceLogTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.TraceLogPathBrowseButton = new System.Windows.Forms.Button();
            this.TraceLogPathTextBox = new System.Windows.Forms.TextBox();
            this.ServiceLogEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.ServiceLogPathTextBox = new System.Windows.Forms.TextBox();
            this.ServiceLogPathBrowseButton = new System.Windows.Forms.Button();
            this.TraceLogEnableCheckBox = new System.Windows.Forms.CheckBox();
            this.DatabaseTabPage = new System.Windows.Forms.TabPage();
            this.DatabaseControl = new Garvavia.GUI.Database.DatabaseConnectionControl();
            this.EmailServerTabPage = new System.Windows.Forms.TabPage();
            this.EmailServerTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.SMTPHostLabel = new System.Windows.Forms.Label();
            this.HostTextBox = new System.Windows.Forms.TextBox();
            this.SMTPPortLabel = new System.Windows.Forms.Label();
            this.SMTPPortNumericUpDown = new Garvavia.GUI.GarvaviaNumericUpDown();
            this.SSLEnabledCheckBox = new System.Windows.Forms.CheckBox();
            this.DeliveryMethodLabel = new System.Windows.Forms.Label();
            this.DeliveryMethodComboBox = new System.Windows.Forms.ComboBox();
            this.EmailFromLabel = new System.Windows.Forms.Label();
            this.DefaultCredentialsCheckBox = new System.Windows.Forms.CheckBox();
            this.EmailFromTextBox = new System.Windows.Forms.TextBox();
            this.PasswordLabel = new System.Windows.Forms.Label();
            this.PasswordTextBox = new System.Windows.Forms.TextBox();
            this.DeliveryDirectoryLabel = new System.Windows.Forms.Label();
            this.DeliveryDirectoryTextBox = new System.Windows.Forms.TextBox();
            this.BrowseDeliveryDirectoryButton = new System.Windows.Forms.Button();
            this.LogPathDialog = new System.Windows.Forms.SaveFileDialog();
            this.EmailTabPage = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.GeneralTabControl.SuspendLayout();
            this.PluginStatusTabPage.SuspendLayout();
            this.ServiceStatusTabPage.SuspendLayout();
            this.ServiceLogTabPage.SuspendLayout();
            this.ServiceLogTableLayoutPanel.SuspendLayout();
            this.DatabaseTabPage.SuspendLayout();
            this.EmailServerTabPage.SuspendLayout();
            this.EmailServerTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPPortNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ProtocolLabel
            // 
            this.ProtocolLabel.AutoSize = true;
            this.ProtocolLabel.Location = new System.Drawing.Point(3, 0);
            this.ProtocolLabel.Name = "ProtocolLabel";
            this.ProtocolLabel.Size = new System.Drawing.Size(95, 13);
            this.ProtocolLabel.TabIndex = 73;
            this.ProtocolLabel.Text = "Installed Protocol's";
            // 
            // GeneralTabControl
            // 
            this.GeneralTabControl.Controls.Add(this.PluginStatusTabPage);
            this.GeneralTabControl.Controls.Add(this.ServiceStatusTabPage);
            this.GeneralTabControl.Controls.Add(this.ServiceLogTabPage);
            this.GeneralTabControl.Controls.Add(this.DatabaseTabPage);
            this.GeneralTabControl.Controls.Add(this.EmailServerTabPage);
            this.GeneralTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GeneralTabControl.Location = new System.Drawing.Point(0, 0);
            this.GeneralTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.GeneralTabControl.Name = "GeneralTabControl";
            this.GeneralTabControl.SelectedIndex = 0;
            this.GeneralTabControl.Size = new System.Drawing.Size(674, 510);
            this.GeneralTabControl.TabIndex = 78;
            // 
            // PluginStatusTabPage
            // 
            this.PluginStatusTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.PluginStatusTabPage.Controls.Add(this.ErrorMessagesTextBox);
            this.PluginStatusTabPage.Controls.Add(this.label1);
            this.PluginStatusTabPage.Controls.Add(this.ProtocolListView);
            this.PluginStatusTabPage.Controls.Add(this.ProtocolLabel);
            this.PluginStatusTabPage.Location = new System.Drawing.Point(4, 22);
            this.PluginStatusTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.PluginStatusTabPage.Name = "PluginStatusTabPage";
            this.PluginStatusTabPage.Size = new System.Drawing.Size(666, 484);
            this.PluginStatusTabPage.TabIndex = 0;
            this.PluginStatusTabPage.Text = "Plugin Status";
            // 
            // ErrorMessagesTextBox
            // 
            this.ErrorMessagesTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ErrorMessagesTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.ErrorMessagesTextBox.Location = new System.Drawing.Point(3, 200);
            this.ErrorMessagesTextBox.Multiline = true;
            this.ErrorMessagesTextBox.Name = "ErrorMessagesTextBox";
            this.ErrorMessagesTextBox.ReadOnly = true;
            this.ErrorMessagesTextBox.Size = new System.Drawing.Size(660, 281);
            this.ErrorMessagesTextBox.TabIndex = 79;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 184);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 78;
            this.label1.Text = "Errors";
            // 
            // ProtocolListView
            // 
            this.ProtocolListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ProtocolListView.Location = new System.Drawing.Point(3, 16);
            this.ProtocolListView.Name = "ProtocolListView";
            this.ProtocolListView.Size = new System.Drawing.Size(660, 165);
            this.ProtocolListView.TabIndex = 74;
            this.ProtocolListView.UseCompatibleStateImageBehavior = false;
            this.ProtocolListView.View = System.Windows.Forms.View.List;
            // 
            // ServiceStatusTabPage
            // 
            this.ServiceStatusTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.ServiceStatusTabPage.Controls.Add(this.ServiceSettingsControl);
            this.ServiceStatusTabPage.Location = new System.Drawing.Point(4, 22);
            this.ServiceStatusTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.ServiceStatusTabPage.Name = "ServiceStatusTabPage";
            this.ServiceStatusTabPage.Size = new System.Drawing.Size(666, 484);
            this.ServiceStatusTabPage.TabIndex = 1;
            this.ServiceStatusTabPage.Text = "Service Status";
            // 
            // ServiceSettingsControl
            // 
            this.ServiceSettingsControl.Controller = null;
            this.ServiceSettingsControl.Location = new System.Drawing.Point(0, 0);
            this.ServiceSettingsControl.MinimumSize = new System.Drawing.Size(339, 365);
            this.ServiceSettingsControl.Name = "ServiceSettingsControl";
            this.ServiceSettingsControl.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.ServiceSettingsControl.Size = new System.Drawing.Size(339, 403);
            this.ServiceSettingsControl.StartUpMode = Garvavia.ComponentServices.ServiceStartUpMode.Manual;
            this.ServiceSettingsControl.TabIndex = 0;
            this.ServiceSettingsControl.Load += new System.EventHandler(this.ServiceSettingsControl_Load);
            // 
            // ServiceLogTabPage
            // 
            this.ServiceLogTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.ServiceLogTabPage.Controls.Add(this.ServiceLogTableLayoutPanel);
            this.ServiceLogTabPage.Location = new System.Drawing.Point(4, 22);
            this.ServiceLogTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.ServiceLogTabPage.Name = "ServiceLogTabPage";
            this.ServiceLogTabPage.Size = new System.Drawing.Size(666, 484);
            this.ServiceLogTabPage.TabIndex = 2;
            this.ServiceLogTabPage.Text = "Service Log";
            // 
            // ServiceLogTableLayoutPanel
            // 
            this.ServiceLogTableLayoutPanel.ColumnCount = 3;
            this.ServiceLogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            this.ServiceLogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ServiceLogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.ServiceLogTableLayoutPanel.Controls.Add(this.TraceLogPathBrowseButton, 2, 2);
            this.ServiceLogTableLayoutPanel.Controls.Add(this.TraceLogPathTextBox, 1, 2);
            this.ServiceLogTableLayoutPanel.Controls.Add(this.ServiceLogEnableCheckBox, 0, 1);
            this.ServiceLogTableLayoutPanel.Controls.Add(this.ServiceLogPathTextBox, 1, 1);
            this.ServiceLogTableLayoutPanel.Controls.Add(this.ServiceLogPathBrowseButton, 2, 1);
            this.ServiceLogTableLayoutPanel.Controls.Add(this.TraceLogEnableCheckBox, 0, 2);
            this.ServiceLogTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ServiceLogTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.ServiceLogTableLayoutPanel.Name = "ServiceLogTableLayoutPanel";
            this.ServiceLogTableLayoutPanel.RowCount = 5;
            this.ServiceLogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ServiceLogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ServiceLogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.ServiceLogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.ServiceLogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.ServiceLogTableLayoutPanel.Size = new System.Drawing.Size(666, 484);
            this.ServiceLogTableLayoutPanel.TabIndex = 0;
            // 
            // TraceLogPathBrowseButton
            // 
            this.TraceLogPathBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TraceLogPathBrowseButton.Location = new System.Drawing.Point(589, 53);
            this.TraceLogPathBrowseButton.Name = "TraceLogPathBrowseButton";
            this.TraceLogPathBrowseButton.Size = new System.Drawing.Size(74, 24);
            this.TraceLogPathBrowseButton.TabIndex = 5;
            this.TraceLogPathBrowseButton.Text = "Browse...";
            this.TraceLogPathBrowseButton.UseVisualStyleBackColor = true;
            this.TraceLogPathBrowseButton.Click += new System.EventHandler(this.TraceLogPathBrowseButton_Click);
            // 
            // TraceLogPathTextBox
            // 
            this.TraceLogPathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TraceLogPathTextBox.Location = new System.Drawing.Point(127, 53);
            this.TraceLogPathTextBox.Name = "TraceLogPathTextBox";
            this.TraceLogPathTextBox.Size = new System.Drawing.Size(456, 20);
            this.TraceLogPathTextBox.TabIndex = 4;
            // 
            // ServiceLogEnableCheckBox
            // 
            this.ServiceLogEnableCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ServiceLogEnableCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ServiceLogEnableCheckBox.Location = new System.Drawing.Point(3, 23);
            this.ServiceLogEnableCheckBox.Name = "ServiceLogEnableCheckBox";
            this.ServiceLogEnableCheckBox.Size = new System.Drawing.Size(118, 24);
            this.ServiceLogEnableCheckBox.TabIndex = 0;
            this.ServiceLogEnableCheckBox.Text = "Email Service Log";
            this.ServiceLogEnableCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ServiceLogEnableCheckBox.UseVisualStyleBackColor = true;
            this.ServiceLogEnableCheckBox.CheckedChanged += new System.EventHandler(this.ServiceLogEnableCheckBox_CheckedChanged);
            // 
            // ServiceLogPathTextBox
            // 
            this.ServiceLogPathTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ServiceLogPathTextBox.Location = new System.Drawing.Point(127, 23);
            this.ServiceLogPathTextBox.Name = "ServiceLogPathTextBox";
            this.ServiceLogPathTextBox.Size = new System.Drawing.Size(456, 20);
            this.ServiceLogPathTextBox.TabIndex = 1;
            this.ServiceLogPathTextBox.TextChanged += new System.EventHandler(this.ServiceLogPathTextBox_TextChanged);
            // 
            // ServiceLogPathBrowseButton
            // 
            this.ServiceLogPathBrowseButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ServiceLogPathBrowseButton.Location = new System.Drawing.Point(589, 23);
            this.ServiceLogPathBrowseButton.Name = "ServiceLogPathBrowseButton";
            this.ServiceLogPathBrowseButton.Size = new System.Drawing.Size(74, 24);
            this.ServiceLogPathBrowseButton.TabIndex = 2;
            this.ServiceLogPathBrowseButton.Text = "Browse...";
            this.ServiceLogPathBrowseButton.UseVisualStyleBackColor = true;
            this.ServiceLogPathBrowseButton.Click += new System.EventHandler(this.ServiceLogPathBrowseButton_Click);
            // 
            // TraceLogEnableCheckBox
            // 
            this.TraceLogEnableCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.TraceLogEnableCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TraceLogEnableCheckBox.Location = new System.Drawing.Point(3, 53);
            this.TraceLogEnableCheckBox.Name = "TraceLogEnableCheckBox";
            this.TraceLogEnableCheckBox.Size = new System.Drawing.Size(118, 24);
            this.TraceLogEnableCheckBox.TabIndex = 3;
            this.TraceLogEnableCheckBox.Text = "Trace Log";
            this.TraceLogEnableCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.TraceLogEnableCheckBox.UseVisualStyleBackColor = true;
            this.TraceLogEnableCheckBox.CheckedChanged += new System.EventHandler(this.ServiceLogEnableCheckBox_CheckedChanged);
            // 
            // DatabaseTabPage
            // 
            this.DatabaseTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.DatabaseTabPage.Controls.Add(this.DatabaseControl);
            this.DatabaseTabPage.Location = new System.Drawing.Point(4, 22);
            this.DatabaseTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.DatabaseTabPage.Name = "DatabaseTabPage";
            this.DatabaseTabPage.Size = new System.Drawing.Size(666, 484);
            this.DatabaseTabPage.TabIndex = 3;
            this.DatabaseTabPage.Text = "Database";
            // 
            // DatabaseControl
            // 
            this.DatabaseControl.CustomConnectEnabled = false;
            this.DatabaseControl.CustomConnectString = "";
            this.DatabaseControl.DatabaseName = "";
            this.DatabaseControl.DatabaseOptions = ((System.Collections.Generic.List<string>)(resources.GetObject("DatabaseControl.DatabaseOptions")));
            this.DatabaseControl.DatabaseSource = "";
            this.DatabaseControl.DatabaseType = "";
            this.DatabaseControl.InitialSimulatePath = "C:\\Fabrikam Labs\\Email Service\\test.json";
            this.DatabaseControl.Location = new System.Drawing.Point(0, 3);
            this.DatabaseControl.Name = "DatabaseControl";
            this.DatabaseControl.Password = "";
            this.DatabaseControl.SimulationPath = "";
            this.DatabaseControl.Size = new System.Drawing.Size(666, 481);
            this.DatabaseControl.TabIndex = 0;
            this.DatabaseControl.UserName = "";
            this.DatabaseControl.TestConnection += new System.EventHandler(this.TestDatabaseButton_Click);
            this.DatabaseControl.SettingsChanged += new System.EventHandler(this.DatabaseControl_SettingsChanged);
            // 
            // EmailServerTabPage
            // 
            this.EmailServerTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.EmailServerTabPage.Controls.Add(this.EmailServerTableLayoutPanel);
            this.EmailServerTabPage.Location = new System.Drawing.Point(4, 22);
            this.EmailServerTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.EmailServerTabPage.Name = "EmailServerTabPage";
            this.EmailServerTabPage.Size = new System.Drawing.Size(666, 484);
            this.EmailServerTabPage.TabIndex = 4;
            this.EmailServerTabPage.Text = "Email Server";
            // 
            // EmailServerTableLayoutPanel
            // 
            this.EmailServerTableLayoutPanel.ColumnCount = 3;
            this.EmailServerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            this.EmailServerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.EmailServerTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.EmailServerTableLayoutPanel.Controls.Add(this.SMTPHostLabel, 0, 8);
            this.EmailServerTableLayoutPanel.Controls.Add(this.HostTextBox, 1, 8);
            this.EmailServerTableLayoutPanel.Controls.Add(this.SMTPPortLabel, 0, 9);
            this.EmailServerTableLayoutPanel.Controls.Add(this.SMTPPortNumericUpDown, 1, 9);
            this.EmailServerTableLayoutPanel.Controls.Add(this.SSLEnabledCheckBox, 0, 7);
            this.EmailServerTableLayoutPanel.Controls.Add(this.DeliveryMethodLabel, 0, 5);
            this.EmailServerTableLayoutPanel.Controls.Add(this.DeliveryMethodComboBox, 1, 5);
            this.EmailServerTableLayoutPanel.Controls.Add(this.EmailFromLabel, 0, 2);
            this.EmailServerTableLayoutPanel.Controls.Add(this.DefaultCredentialsCheckBox, 0, 1);
            this.EmailServerTableLayoutPanel.Controls.Add(this.EmailFromTextBox, 1, 2);
            this.EmailServerTableLayoutPanel.Controls.Add(this.PasswordLabel, 0, 3);
            this.EmailServerTableLayoutPanel.Controls.Add(this.PasswordTextBox, 1, 3);
            this.EmailServerTableLayoutPanel.Controls.Add(this.DeliveryDirectoryLabel, 0, 6);
            this.EmailServerTableLayoutPanel.Controls.Add(this.DeliveryDirectoryTextBox, 1, 6);
            this.EmailServerTableLayoutPanel.Controls.Add(this.BrowseDeliveryDirectoryButton, 2, 6);
            this.EmailServerTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailServerTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.EmailServerTableLayoutPanel.Name = "EmailServerTableLayoutPanel";
            this.EmailServerTableLayoutPanel.RowCount = 13;
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.EmailServerTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.EmailServerTableLayoutPanel.Size = new System.Drawing.Size(666, 484);
            this.EmailServerTableLayoutPanel.TabIndex = 1;
            // 
            // SMTPHostLabel
            // 
            this.SMTPHostLabel.AutoSize = true;
            this.SMTPHostLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SMTPHostLabel.Location = new System.Drawing.Point(3, 194);
            this.SMTPHostLabel.Name = "SMTPHostLabel";
            this.SMTPHostLabel.Size = new System.Drawing.Size(118, 26);
            this.SMTPHostLabel.TabIndex = 7;
            this.SMTPHostLabel.Text = "SMTP Host";
            this.SMTPHostLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // HostTextBox
            // 
            this.HostTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.HostTextBox.Location = new System.Drawing.Point(127, 197);
            this.HostTextBox.Name = "HostTextBox";
            this.HostTextBox.Size = new System.Drawing.Size(456, 20);
            this.HostTextBox.TabIndex = 8;
            this.HostTextBox.TextChanged += new System.EventHandler(this.DatabaseControl_SettingsChanged);
            // 
            // SMTPPortLabel
            // 
            this.SMTPPortLabel.AutoSize = true;
            this.SMTPPortLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SMTPPortLabel.Location = new System.Drawing.Point(3, 220);
            this.SMTPPortLabel.Name = "SMTPPortLabel";
            this.SMTPPortLabel.Size = new System.Drawing.Size(118, 26);
            this.SMTPPortLabel.TabIndex = 9;
            this.SMTPPortLabel.Text = "SMTP Port";
            this.SMTPPortLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SMTPPortNumericUpDown
            // 
            this.SMTPPortNumericUpDown.DigitsDisplayed = ((uint)(1u));
            this.SMTPPortNumericUpDown.Location = new System.Drawing.Point(127, 223);
            this.SMTPPortNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.SMTPPortNumericUpDown.Name = "SMTPPortNumericUpDown";
            this.SMTPPortNumericUpDown.Size = new System.Drawing.Size(120, 20);
            this.SMTPPortNumericUpDown.TabIndex = 10;
            this.SMTPPortNumericUpDown.ValueChanged += new System.EventHandler(this.DatabaseControl_SettingsChanged);
            this.SMTPPortNumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnyControl_KeyPress);
            // 
            // SSLEnabledCheckBox
            // 
            this.SSLEnabledCheckBox.AutoSize = true;
            this.SSLEnabledCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SSLEnabledCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SSLEnabledCheckBox.Location = new System.Drawing.Point(3, 174);
            this.SSLEnabledCheckBox.Name = "SSLEnabledCheckBox";
            this.SSLEnabledCheckBox.Size = new System.Drawing.Size(118, 17);
            this.SSLEnabledCheckBox.TabIndex = 11;
            this.SSLEnabledCheckBox.Text = "SSL Enabled";
            this.SSLEnabledCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.SSLEnabledCheckBox.UseVisualStyleBackColor = true;
            this.SSLEnabledCheckBox.CheckedChanged += new System.EventHandler(this.DatabaseControl_SettingsChanged);
            // 
            // DeliveryMethodLabel
            // 
            this.DeliveryMethodLabel.AutoSize = true;
            this.DeliveryMethodLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeliveryMethodLabel.Location = new System.Drawing.Point(3, 115);
            this.DeliveryMethodLabel.Name = "DeliveryMethodLabel";
            this.DeliveryMethodLabel.Size = new System.Drawing.Size(118, 27);
            this.DeliveryMethodLabel.TabIndex = 12;
            this.DeliveryMethodLabel.Text = "Delivery Method";
            this.DeliveryMethodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DeliveryMethodComboBox
            // 
            this.DeliveryMethodComboBox.FormattingEnabled = true;
            this.DeliveryMethodComboBox.Items.AddRange(new object[] {
            "Network",
            "IIS Directory",
            "Pickup Directory"});
            this.DeliveryMethodComboBox.Location = new System.Drawing.Point(127, 118);
            this.DeliveryMethodComboBox.Name = "DeliveryMethodComboBox";
            this.DeliveryMethodComboBox.Size = new System.Drawing.Size(121, 21);
            this.DeliveryMethodComboBox.TabIndex = 13;
            // 
            // EmailFromLabel
            // 
            this.EmailFromLabel.AutoSize = true;
            this.EmailFromLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EmailFromLabel.Location = new System.Drawing.Point(3, 43);
            this.EmailFromLabel.Name = "EmailFromLabel";
            this.EmailFromLabel.Size = new System.Drawing.Size(118, 26);
            this.EmailFromLabel.TabIndex = 6;
            this.EmailFromLabel.Text = "Email From";
            this.EmailFromLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DefaultCredentialsCheckBox
            // 
            this.DefaultCredentialsCheckBox.AutoSize = true;
            this.DefaultCredentialsCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DefaultCredentialsCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DefaultCredentialsCheckBox.Location = new System.Drawing.Point(3, 23);
            this.DefaultCredentialsCheckBox.Name = "DefaultCredentialsCheckBox";
            this.DefaultCredentialsCheckBox.Size = new System.Drawing.Size(118, 17);
            this.DefaultCredentialsCheckBox.TabIndex = 15;
            this.DefaultCredentialsCheckBox.Text = "Default Credentials";
            this.DefaultCredentialsCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.DefaultCredentialsCheckBox.UseVisualStyleBackColor = true;
            // 
            // EmailFromTextBox
            // 
            this.EmailFromTextBox.Location = new System.Drawing.Point(127, 46);
            this.EmailFromTextBox.Name = "EmailFromTextBox";
            this.EmailFromTextBox.Size = new System.Drawing.Size(456, 20);
            this.EmailFromTextBox.TabIndex = 1;
            this.EmailFromTextBox.TextChanged += new System.EventHandler(this.DatabaseControl_SettingsChanged);
            // 
            // PasswordLabel
            // 
            this.PasswordLabel.AutoSize = true;
            this.PasswordLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PasswordLabel.Location = new System.Drawing.Point(3, 69);
            this.PasswordLabel.Name = "PasswordLabel";
            this.PasswordLabel.Size = new System.Drawing.Size(118, 26);
            this.PasswordLabel.TabIndex = 16;
            this.PasswordLabel.Text = "Password";
            this.PasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PasswordTextBox
            // 
            this.PasswordTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PasswordTextBox.Location = new System.Drawing.Point(127, 72);
            this.PasswordTextBox.Name = "PasswordTextBox";
            this.PasswordTextBox.Size = new System.Drawing.Size(456, 20);
            this.PasswordTextBox.TabIndex = 17;
            this.PasswordTextBox.UseSystemPasswordChar = true;
            // 
            // DeliveryDirectoryLabel
            // 
            this.DeliveryDirectoryLabel.AutoSize = true;
            this.DeliveryDirectoryLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeliveryDirectoryLabel.Location = new System.Drawing.Point(3, 142);
            this.DeliveryDirectoryLabel.Name = "DeliveryDirectoryLabel";
            this.DeliveryDirectoryLabel.Size = new System.Drawing.Size(118, 29);
            this.DeliveryDirectoryLabel.TabIndex = 18;
            this.DeliveryDirectoryLabel.Text = "Delivery Directory";
            this.DeliveryDirectoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // DeliveryDirectoryTextBox
            // 
            this.DeliveryDirectoryTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeliveryDirectoryTextBox.Location = new System.Drawing.Point(127, 145);
            this.DeliveryDirectoryTextBox.Name = "DeliveryDirectoryTextBox";
            this.DeliveryDirectoryTextBox.Size = new System.Drawing.Size(456, 20);
            this.DeliveryDirectoryTextBox.TabIndex = 19;
            this.DeliveryDirectoryTextBox.TextChanged += new System.EventHandler(this.DatabaseControl_SettingsChanged);
            this.DeliveryDirectoryTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnyControl_KeyPress);
            // 
            // BrowseDeliveryDirectoryButton
            // 
            this.BrowseDeliveryDirectoryButton.Location = new System.Drawing.Point(589, 145);
            this.BrowseDeliveryDirectoryButton.Name = "BrowseDeliveryDirectoryButton";
            this.BrowseDeliveryDirectoryButton.Size = new System.Drawing.Size(74, 23);
            this.BrowseDeliveryDirectoryButton.TabIndex = 20;
            this.BrowseDeliveryDirectoryButton.Text = "Browse...";
            this.BrowseDeliveryDirectoryButton.UseVisualStyleBackColor = true;
            this.BrowseDeliveryDirectoryButton.Click += new System.EventHandler(this.BrowseDeliveryDirectoryButton_Click);
            // 
            // LogPathDialog
            // 
            this.LogPathDialog.DefaultExt = "log";
            this.LogPathDialog.FileName = "EmailService.log";
            this.LogPathDialog.Filter = "Log Files|*.log";
            this.LogPathDialog.InitialDirectory = "c:\\Fabrikam Labs\\Email Service\\Logs";
            this.LogPathDialog.OverwritePrompt = false;
            this.LogPathDialog.RestoreDirectory = true;
            this.LogPathDialog.Title = "Select location for Email Service Log";
            this.LogPathDialog.ValidateNames = false;
            // 
            // EmailTabPage
            // 
            this.EmailTabPage.BackColor = System.Drawing.SystemColors.Control;
            this.EmailTabPage.Location = new System.Drawing.Point(4, 22);
            this.EmailTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.EmailTabPage.Name = "EmailTabPage";
            this.EmailTabPage.Size = new System.Drawing.Size(666, 484);
            this.EmailTabPage.TabIndex = 4;
            this.EmailTabPage.Text = "Email Server";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 66);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 26);
            this.label3.TabIndex = 7;
            this.label3.Text = "SMTP Host";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GeneralSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GeneralTabControl);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "GeneralSettingsControl";
            this.Size = new System.Drawing.Size(674, 510);
            this.GeneralTabControl.ResumeLayout(false);
            this.PluginStatusTabPage.ResumeLayout(false);
            this.PluginStatusTabPage.PerformLayout();
            this.ServiceStatusTabPage.ResumeLayout(false);
            this.ServiceLogTabPage.ResumeLayout(false);
            this.ServiceLogTableLayoutPanel.ResumeLayout(false);
            this.ServiceLogTableLayoutPanel.PerformLayout();
            this.DatabaseTabPage.ResumeLayout(false);
            this.EmailServerTabPage.ResumeLayout(false);
            this.EmailServerTableLayoutPanel.ResumeLayout(false);
            this.EmailServerTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SMTPPortNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControl GeneralTabControl;
        private System.Windows.Forms.TabPage PluginStatusTabPage;
        private System.Windows.Forms.TextBox ErrorMessagesTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView ProtocolListView;
        private System.Windows.Forms.TabPage ServiceStatusTabPage;
        private Garvavia.GUI.ComponentServices.ServiceSettingsControl ServiceSettingsControl;
        private System.Windows.Forms.TabPage ServiceLogTabPage;
        private System.Windows.Forms.TableLayoutPanel ServiceLogTableLayoutPanel;
        private System.Windows.Forms.CheckBox ServiceLogEnableCheckBox;
        private System.Windows.Forms.TextBox ServiceLogPathTextBox;
        private System.Windows.Forms.Button ServiceLogPathBrowseButton;
        private System.Windows.Forms.SaveFileDialog LogPathDialog;
        private System.Windows.Forms.CheckBox TraceLogEnableCheckBox;
        private System.Windows.Forms.TextBox TraceLogPathTextBox;
        private System.Windows.Forms.Button TraceLogPathBrowseButton;
        private System.Windows.Forms.TabPage DatabaseTabPage;
        private Garvavia.GUI.Database.DatabaseConnectionControl DatabaseControl;
        private System.Windows.Forms.TabPage EmailServerTabPage;
        private System.Windows.Forms.TableLayoutPanel EmailServerTableLayoutPanel;
        private System.Windows.Forms.TextBox EmailFromTextBox;
        private System.Windows.Forms.Label EmailFromLabel;
        private System.Windows.Forms.TabPage EmailTabPage;
        private System.Windows.Forms.Label SMTPHostLabel;
        private System.Windows.Forms.TextBox HostTextBox;
        private System.Windows.Forms.Label SMTPPortLabel;
        private System.Windows.Forms.Label label3;
        private Garvavia.GUI.GarvaviaNumericUpDown SMTPPortNumericUpDown;
        private System.Windows.Forms.CheckBox SSLEnabledCheckBox;
        private System.Windows.Forms.Label DeliveryMethodLabel;
        private System.Windows.Forms.ComboBox DeliveryMethodComboBox;
        private System.Windows.Forms.CheckBox DefaultCredentialsCheckBox;
        private System.Windows.Forms.Label PasswordLabel;
        private System.Windows.Forms.TextBox PasswordTextBox;
        private System.Windows.Forms.Label DeliveryDirectoryLabel;
        private System.Windows.Forms.TextBox DeliveryDirectoryTextBox;
        private System.Windows.Forms.Button BrowseDeliveryDirectoryButton;
    }
}
