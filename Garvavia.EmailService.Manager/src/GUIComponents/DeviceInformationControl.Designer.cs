namespace Garvavia.EmailService.Manager.GUIComponents
{
	partial class DeviceInformationControl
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.MachineInformationTabControl = new System.Windows.Forms.TabControl();
			this.ConfigurationTabPage = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.DeleteMachineCheckBox = new System.Windows.Forms.CheckBox();
			this.PluginDynamicPanel = new Garvavia.GUI.DynamicPanel();
			this.UnknownProtocolTabPage = new System.Windows.Forms.TabPage();
			this.UnknownProtocolLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.GarvaviaPortNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.IPAddressLabel = new System.Windows.Forms.Label();
			this.GarvaviaAddressTextBox = new Garvavia.GUI.PingAddressBox();
			this.PortNumLabel = new System.Windows.Forms.Label();
			this.DisableMachineCheckBox = new System.Windows.Forms.CheckBox();
			this.DeviceDetailsGroupBox = new System.Windows.Forms.GroupBox();
			this.MachineNameLabel = new System.Windows.Forms.Label();
			this.ProtocolLabel = new System.Windows.Forms.Label();
			this.MachineNameTextBox = new System.Windows.Forms.TextBox();
			this.ProtocolComboBox = new System.Windows.Forms.ComboBox();
			this.TestSettingsButton = new System.Windows.Forms.Button();
			this.AdvancedMachineConnectionCheckBox = new System.Windows.Forms.CheckBox();
			this.NotesTabPage = new System.Windows.Forms.TabPage();
			this.NotesTextBox = new System.Windows.Forms.TextBox();
			this.LogTabPage = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.logContentsTextBox = new System.Windows.Forms.TextBox();
			this.LogMaximumSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.PerMachineLoggingCheckBox = new System.Windows.Forms.CheckBox();
			this.LogPathBrowseButton = new System.Windows.Forms.Button();
			this.LogPathTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.PerDeviceLogPathSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.DeviceInformationControlToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.MachineInformationTabControl.SuspendLayout();
			this.ConfigurationTabPage.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.PluginDynamicPanel.SuspendLayout();
			this.UnknownProtocolTabPage.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GarvaviaPortNumericUpDown)).BeginInit();
			this.DeviceDetailsGroupBox.SuspendLayout();
			this.NotesTabPage.SuspendLayout();
			this.LogTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogMaximumSizeNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// MachineInformationTabControl
			// 
			this.MachineInformationTabControl.Controls.Add(this.ConfigurationTabPage);
			this.MachineInformationTabControl.Controls.Add(this.NotesTabPage);
			this.MachineInformationTabControl.Controls.Add(this.LogTabPage);
			this.MachineInformationTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MachineInformationTabControl.Location = new System.Drawing.Point(0, 0);
			this.MachineInformationTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.MachineInformationTabControl.Name = "MachineInformationTabControl";
			this.MachineInformationTabControl.SelectedIndex = 0;
			this.MachineInformationTabControl.Size = new System.Drawing.Size(587, 537);
			this.MachineInformationTabControl.TabIndex = 0;
			// 
			// ConfigurationTabPage
			// 
			this.ConfigurationTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.ConfigurationTabPage.Controls.Add(this.tableLayoutPanel1);
			this.ConfigurationTabPage.Location = new System.Drawing.Point(4, 22);
			this.ConfigurationTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.ConfigurationTabPage.Name = "ConfigurationTabPage";
			this.ConfigurationTabPage.Size = new System.Drawing.Size(579, 511);
			this.ConfigurationTabPage.TabIndex = 0;
			this.ConfigurationTabPage.Text = "Configuration";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel1.ColumnCount = 4;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.60622F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18.65285F));
			this.tableLayoutPanel1.Controls.Add(this.DeleteMachineCheckBox, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.PluginDynamicPanel, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.groupBox1, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.DisableMachineCheckBox, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.DeviceDetailsGroupBox, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.TestSettingsButton, 3, 3);
			this.tableLayoutPanel1.Controls.Add(this.AdvancedMachineConnectionCheckBox, 2, 3);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(579, 511);
			this.tableLayoutPanel1.TabIndex = 1;
			// 
			// DeleteMachineCheckBox
			// 
			this.DeleteMachineCheckBox.AutoSize = true;
			this.DeleteMachineCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DeleteMachineCheckBox.Location = new System.Drawing.Point(3, 81);
			this.DeleteMachineCheckBox.Name = "DeleteMachineCheckBox";
			this.DeleteMachineCheckBox.Size = new System.Drawing.Size(138, 24);
			this.DeleteMachineCheckBox.TabIndex = 2;
			this.DeleteMachineCheckBox.Text = "Delete";
			this.DeleteMachineCheckBox.UseVisualStyleBackColor = true;
			this.DeleteMachineCheckBox.CheckedChanged += new System.EventHandler(this.AnyCheckBox_CheckedChanged);
			// 
			// PluginDynamicPanel
			// 
			this.PluginDynamicPanel.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this.tableLayoutPanel1.SetColumnSpan(this.PluginDynamicPanel, 4);
			this.PluginDynamicPanel.Controls.Add(this.UnknownProtocolTabPage);
			this.PluginDynamicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PluginDynamicPanel.ItemSize = new System.Drawing.Size(0, 1);
			this.PluginDynamicPanel.Location = new System.Drawing.Point(3, 111);
			this.PluginDynamicPanel.Name = "PluginDynamicPanel";
			this.PluginDynamicPanel.SelectedIndex = 0;
			this.PluginDynamicPanel.Size = new System.Drawing.Size(573, 397);
			this.PluginDynamicPanel.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.PluginDynamicPanel.TabIndex = 6;
			this.PluginDynamicPanel.TabStop = false;
			// 
			// UnknownProtocolTabPage
			// 
			this.UnknownProtocolTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.UnknownProtocolTabPage.Controls.Add(this.UnknownProtocolLabel);
			this.UnknownProtocolTabPage.Location = new System.Drawing.Point(4, 5);
			this.UnknownProtocolTabPage.Name = "UnknownProtocolTabPage";
			this.UnknownProtocolTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.UnknownProtocolTabPage.Size = new System.Drawing.Size(565, 388);
			this.UnknownProtocolTabPage.TabIndex = 0;
			this.UnknownProtocolTabPage.Text = "Unknown Protocol";
			// 
			// UnknownProtocolLabel
			// 
			this.UnknownProtocolLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.UnknownProtocolLabel.Location = new System.Drawing.Point(3, 3);
			this.UnknownProtocolLabel.Name = "UnknownProtocolLabel";
			this.UnknownProtocolLabel.Size = new System.Drawing.Size(559, 382);
			this.UnknownProtocolLabel.TabIndex = 0;
			this.UnknownProtocolLabel.Text = "Warning! Unknown Protocol. This device will not be loaded at run time.";
			this.UnknownProtocolLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.groupBox1, 2);
			this.groupBox1.Controls.Add(this.GarvaviaPortNumericUpDown);
			this.groupBox1.Controls.Add(this.IPAddressLabel);
			this.groupBox1.Controls.Add(this.GarvaviaAddressTextBox);
			this.groupBox1.Controls.Add(this.PortNumLabel);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(291, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(285, 72);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Garvavia Connection Information";
			this.groupBox1.Visible = false;
			// 
			// GarvaviaPortNumericUpDown
			// 
			this.GarvaviaPortNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.GarvaviaPortNumericUpDown.Location = new System.Drawing.Point(73, 41);
			this.GarvaviaPortNumericUpDown.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this.GarvaviaPortNumericUpDown.Name = "GarvaviaPortNumericUpDown";
			this.GarvaviaPortNumericUpDown.Size = new System.Drawing.Size(205, 20);
			this.GarvaviaPortNumericUpDown.TabIndex = 3;
			this.GarvaviaPortNumericUpDown.Value = new decimal(new int[] {
			30,
			0,
			0,
			0});
			this.GarvaviaPortNumericUpDown.ValueChanged += new System.EventHandler(this.GarvaviaPortNumericUpDown_ValueChanged);
			this.GarvaviaPortNumericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnyModification_KeyPress);
			// 
			// IPAddressLabel
			// 
			this.IPAddressLabel.AutoSize = true;
			this.IPAddressLabel.Location = new System.Drawing.Point(9, 22);
			this.IPAddressLabel.Name = "IPAddressLabel";
			this.IPAddressLabel.Size = new System.Drawing.Size(58, 13);
			this.IPAddressLabel.TabIndex = 0;
			this.IPAddressLabel.Text = "IP Address";
			// 
			// GarvaviaAddressTextBox
			// 
			this.GarvaviaAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.GarvaviaAddressTextBox.AutoHighlightColor = System.Drawing.Color.Blue;
			this.GarvaviaAddressTextBox.DoFileSystem = false;
			this.GarvaviaAddressTextBox.DoHttp = false;
			this.GarvaviaAddressTextBox.Location = new System.Drawing.Point(73, 19);
			this.GarvaviaAddressTextBox.MinimumSize = new System.Drawing.Size(102, 20);
			this.GarvaviaAddressTextBox.Name = "GarvaviaAddressTextBox";
			this.GarvaviaAddressTextBox.Size = new System.Drawing.Size(206, 20);
			this.GarvaviaAddressTextBox.TabIndex = 1;
			this.GarvaviaAddressTextBox.TextChanged += new System.EventHandler(this.AnyTextBox_TextChanged);
			this.GarvaviaAddressTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnyModification_KeyPress);
			// 
			// PortNumLabel
			// 
			this.PortNumLabel.AutoSize = true;
			this.PortNumLabel.Location = new System.Drawing.Point(41, 43);
			this.PortNumLabel.Name = "PortNumLabel";
			this.PortNumLabel.Size = new System.Drawing.Size(26, 13);
			this.PortNumLabel.TabIndex = 2;
			this.PortNumLabel.Text = "Port";
			// 
			// DisableMachineCheckBox
			// 
			this.DisableMachineCheckBox.AutoSize = true;
			this.DisableMachineCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DisableMachineCheckBox.Location = new System.Drawing.Point(147, 81);
			this.DisableMachineCheckBox.Name = "DisableMachineCheckBox";
			this.DisableMachineCheckBox.Size = new System.Drawing.Size(138, 24);
			this.DisableMachineCheckBox.TabIndex = 3;
			this.DisableMachineCheckBox.Text = "Disable";
			this.DisableMachineCheckBox.UseVisualStyleBackColor = true;
			this.DisableMachineCheckBox.CheckedChanged += new System.EventHandler(this.AnyCheckBox_CheckedChanged);
			// 
			// DeviceDetailsGroupBox
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.DeviceDetailsGroupBox, 2);
			this.DeviceDetailsGroupBox.Controls.Add(this.MachineNameLabel);
			this.DeviceDetailsGroupBox.Controls.Add(this.ProtocolLabel);
			this.DeviceDetailsGroupBox.Controls.Add(this.MachineNameTextBox);
			this.DeviceDetailsGroupBox.Controls.Add(this.ProtocolComboBox);
			this.DeviceDetailsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DeviceDetailsGroupBox.Location = new System.Drawing.Point(3, 3);
			this.DeviceDetailsGroupBox.Name = "DeviceDetailsGroupBox";
			this.DeviceDetailsGroupBox.Size = new System.Drawing.Size(282, 72);
			this.DeviceDetailsGroupBox.TabIndex = 0;
			this.DeviceDetailsGroupBox.TabStop = false;
			this.DeviceDetailsGroupBox.Text = "Device Details";
			// 
			// MachineNameLabel
			// 
			this.MachineNameLabel.AutoSize = true;
			this.MachineNameLabel.Location = new System.Drawing.Point(10, 20);
			this.MachineNameLabel.Name = "MachineNameLabel";
			this.MachineNameLabel.Size = new System.Drawing.Size(75, 13);
			this.MachineNameLabel.TabIndex = 0;
			this.MachineNameLabel.Text = "Device Name:";
			// 
			// ProtocolLabel
			// 
			this.ProtocolLabel.AutoSize = true;
			this.ProtocolLabel.Location = new System.Drawing.Point(43, 46);
			this.ProtocolLabel.Name = "ProtocolLabel";
			this.ProtocolLabel.Size = new System.Drawing.Size(49, 13);
			this.ProtocolLabel.TabIndex = 2;
			this.ProtocolLabel.Text = "Protocol:";
			// 
			// MachineNameTextBox
			// 
			this.MachineNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.MachineNameTextBox.Location = new System.Drawing.Point(98, 17);
			this.MachineNameTextBox.Name = "MachineNameTextBox";
			this.MachineNameTextBox.Size = new System.Drawing.Size(169, 20);
			this.MachineNameTextBox.TabIndex = 1;
			this.MachineNameTextBox.TextChanged += new System.EventHandler(this.MachineNameTextBox_TextChanged);
			this.MachineNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnyModification_KeyPress);
			// 
			// ProtocolComboBox
			// 
			this.ProtocolComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ProtocolComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
			this.ProtocolComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.ProtocolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ProtocolComboBox.FormattingEnabled = true;
			this.ProtocolComboBox.Location = new System.Drawing.Point(97, 43);
			this.ProtocolComboBox.Name = "ProtocolComboBox";
			this.ProtocolComboBox.Size = new System.Drawing.Size(170, 21);
			this.ProtocolComboBox.TabIndex = 3;
			this.ProtocolComboBox.SelectedValueChanged += new System.EventHandler(this.ProtocolComboBox_SelectedValueChanged);
			// 
			// TestSettingsButton
			// 
			this.TestSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.TestSettingsButton.Location = new System.Drawing.Point(494, 81);
			this.TestSettingsButton.Name = "TestSettingsButton";
			this.TestSettingsButton.Size = new System.Drawing.Size(82, 23);
			this.TestSettingsButton.TabIndex = 5;
			this.TestSettingsButton.Text = "Test Settings";
			this.DeviceInformationControlToolTip.SetToolTip(this.TestSettingsButton, "Test settings of this Machine");
			this.TestSettingsButton.UseVisualStyleBackColor = true;
			this.TestSettingsButton.Click += new System.EventHandler(this.TestSettingsButton_Click);
			// 
			// AdvancedMachineConnectionCheckBox
			// 
			this.AdvancedMachineConnectionCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AdvancedMachineConnectionCheckBox.Location = new System.Drawing.Point(291, 81);
			this.AdvancedMachineConnectionCheckBox.Name = "AdvancedMachineConnectionCheckBox";
			this.AdvancedMachineConnectionCheckBox.Size = new System.Drawing.Size(176, 24);
			this.AdvancedMachineConnectionCheckBox.TabIndex = 4;
			this.AdvancedMachineConnectionCheckBox.Text = "Advanced Connection";
			this.AdvancedMachineConnectionCheckBox.UseVisualStyleBackColor = true;
			this.AdvancedMachineConnectionCheckBox.Visible = false;
			this.AdvancedMachineConnectionCheckBox.CheckedChanged += new System.EventHandler(this.AnyCheckBox_CheckedChanged);
			// 
			// NotesTabPage
			// 
			this.NotesTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.NotesTabPage.Controls.Add(this.NotesTextBox);
			this.NotesTabPage.Location = new System.Drawing.Point(4, 22);
			this.NotesTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.NotesTabPage.Name = "NotesTabPage";
			this.NotesTabPage.Size = new System.Drawing.Size(579, 511);
			this.NotesTabPage.TabIndex = 2;
			this.NotesTabPage.Text = "Notes";
			// 
			// NotesTextBox
			// 
			this.NotesTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.NotesTextBox.Location = new System.Drawing.Point(0, 0);
			this.NotesTextBox.Multiline = true;
			this.NotesTextBox.Name = "NotesTextBox";
			this.NotesTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.NotesTextBox.Size = new System.Drawing.Size(579, 511);
			this.NotesTextBox.TabIndex = 0;
			this.NotesTextBox.TextChanged += new System.EventHandler(this.AnyTextBox_TextChanged);
			this.NotesTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AnyModification_KeyPress);
			// 
			// LogTabPage
			// 
			this.LogTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.LogTabPage.Controls.Add(this.label3);
			this.LogTabPage.Controls.Add(this.logContentsTextBox);
			this.LogTabPage.Controls.Add(this.LogMaximumSizeNumericUpDown);
			this.LogTabPage.Controls.Add(this.label2);
			this.LogTabPage.Controls.Add(this.PerMachineLoggingCheckBox);
			this.LogTabPage.Controls.Add(this.LogPathBrowseButton);
			this.LogTabPage.Controls.Add(this.LogPathTextBox);
			this.LogTabPage.Controls.Add(this.label1);
			this.LogTabPage.Location = new System.Drawing.Point(4, 22);
			this.LogTabPage.Margin = new System.Windows.Forms.Padding(0);
			this.LogTabPage.Name = "LogTabPage";
			this.LogTabPage.Size = new System.Drawing.Size(579, 511);
			this.LogTabPage.TabIndex = 1;
			this.LogTabPage.Text = "Log";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 54);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "Log contents:";
			// 
			// logContentsTextBox
			// 
			this.logContentsTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.logContentsTextBox.Enabled = false;
			this.logContentsTextBox.Location = new System.Drawing.Point(3, 70);
			this.logContentsTextBox.Multiline = true;
			this.logContentsTextBox.Name = "logContentsTextBox";
			this.logContentsTextBox.Size = new System.Drawing.Size(573, 438);
			this.logContentsTextBox.TabIndex = 7;
			// 
			// LogMaximumSizeNumericUpDown
			// 
			this.LogMaximumSizeNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LogMaximumSizeNumericUpDown.Enabled = false;
			this.LogMaximumSizeNumericUpDown.Location = new System.Drawing.Point(501, 47);
			this.LogMaximumSizeNumericUpDown.Maximum = new decimal(new int[] {
			1024,
			0,
			0,
			0});
			this.LogMaximumSizeNumericUpDown.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.LogMaximumSizeNumericUpDown.Name = "LogMaximumSizeNumericUpDown";
			this.LogMaximumSizeNumericUpDown.Size = new System.Drawing.Size(75, 20);
			this.LogMaximumSizeNumericUpDown.TabIndex = 6;
			this.LogMaximumSizeNumericUpDown.Value = new decimal(new int[] {
			32,
			0,
			0,
			0});
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(364, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(131, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Maximum Size of Log (kb):";
			// 
			// PerMachineLoggingCheckBox
			// 
			this.PerMachineLoggingCheckBox.AutoSize = true;
			this.PerMachineLoggingCheckBox.Location = new System.Drawing.Point(189, 50);
			this.PerMachineLoggingCheckBox.Name = "PerMachineLoggingCheckBox";
			this.PerMachineLoggingCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.PerMachineLoggingCheckBox.Size = new System.Drawing.Size(162, 17);
			this.PerMachineLoggingCheckBox.TabIndex = 4;
			this.PerMachineLoggingCheckBox.Text = "Enabled Per Device Logging";
			this.PerMachineLoggingCheckBox.UseVisualStyleBackColor = true;
			this.PerMachineLoggingCheckBox.CheckedChanged += new System.EventHandler(this.AnyCheckBox_CheckedChanged);
			// 
			// LogPathBrowseButton
			// 
			this.LogPathBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LogPathBrowseButton.Location = new System.Drawing.Point(501, 3);
			this.LogPathBrowseButton.Name = "LogPathBrowseButton";
			this.LogPathBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.LogPathBrowseButton.TabIndex = 2;
			this.LogPathBrowseButton.Text = "Browse...";
			this.LogPathBrowseButton.UseVisualStyleBackColor = true;
			this.LogPathBrowseButton.Click += new System.EventHandler(this.LogPathBrowseButton_Click);
			// 
			// LogPathTextBox
			// 
			this.LogPathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LogPathTextBox.Location = new System.Drawing.Point(64, 5);
			this.LogPathTextBox.Name = "LogPathTextBox";
			this.LogPathTextBox.Size = new System.Drawing.Size(431, 20);
			this.LogPathTextBox.TabIndex = 1;
			this.LogPathTextBox.TextChanged += new System.EventHandler(this.AnyTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Log Path:";
			// 
			// PerDeviceLogPathSaveFileDialog
			// 
			this.PerDeviceLogPathSaveFileDialog.CheckPathExists = false;
			this.PerDeviceLogPathSaveFileDialog.DefaultExt = "log";
			this.PerDeviceLogPathSaveFileDialog.OverwritePrompt = false;
			this.PerDeviceLogPathSaveFileDialog.RestoreDirectory = true;
			this.PerDeviceLogPathSaveFileDialog.SupportMultiDottedExtensions = true;
			// 
			// DeviceInformationControlToolTip
			// 
			this.DeviceInformationControlToolTip.ShowAlways = true;
			// 
			// DeviceInformationControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.MachineInformationTabControl);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "DeviceInformationControl";
			this.Size = new System.Drawing.Size(587, 537);
			this.MachineInformationTabControl.ResumeLayout(false);
			this.ConfigurationTabPage.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.PluginDynamicPanel.ResumeLayout(false);
			this.UnknownProtocolTabPage.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GarvaviaPortNumericUpDown)).EndInit();
			this.DeviceDetailsGroupBox.ResumeLayout(false);
			this.DeviceDetailsGroupBox.PerformLayout();
			this.NotesTabPage.ResumeLayout(false);
			this.NotesTabPage.PerformLayout();
			this.LogTabPage.ResumeLayout(false);
			this.LogTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.LogMaximumSizeNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl MachineInformationTabControl;
		private System.Windows.Forms.TabPage ConfigurationTabPage;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.CheckBox DeleteMachineCheckBox;
		private System.Windows.Forms.Label MachineNameLabel;
		private System.Windows.Forms.Label ProtocolLabel;
		private System.Windows.Forms.TextBox MachineNameTextBox;
		private System.Windows.Forms.ComboBox ProtocolComboBox;
		private Garvavia.GUI.DynamicPanel PluginDynamicPanel;
		private System.Windows.Forms.TabPage UnknownProtocolTabPage;
		private System.Windows.Forms.Label UnknownProtocolLabel;
		private System.Windows.Forms.Button TestSettingsButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown GarvaviaPortNumericUpDown;
		private System.Windows.Forms.Label IPAddressLabel;
		private Garvavia.GUI.PingAddressBox GarvaviaAddressTextBox;
		private System.Windows.Forms.Label PortNumLabel;
		private System.Windows.Forms.TabPage LogTabPage;
		private System.Windows.Forms.Button LogPathBrowseButton;
		private System.Windows.Forms.TextBox LogPathTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox PerMachineLoggingCheckBox;
		private System.Windows.Forms.NumericUpDown LogMaximumSizeNumericUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox logContentsTextBox;
		private System.Windows.Forms.CheckBox DisableMachineCheckBox;
		private System.Windows.Forms.GroupBox DeviceDetailsGroupBox;
		private System.Windows.Forms.CheckBox AdvancedMachineConnectionCheckBox;
		private System.Windows.Forms.SaveFileDialog PerDeviceLogPathSaveFileDialog;
		private System.Windows.Forms.ToolTip DeviceInformationControlToolTip;
		private System.Windows.Forms.TabPage NotesTabPage;
		private System.Windows.Forms.TextBox NotesTextBox;
	}
}
