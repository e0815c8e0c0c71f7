/*
 * Shows one service through a ServiceControllerEx and changes it on the user's request.
 * UpdateServiceStatus is the one place that reads the service and sets the status text and which
 * controls are enabled. It runs at construction, whenever Controller is set, and after each status
 * change. The four buttons pass the controller's matching method to ChangeServiceStatus, which
 * runs it behind a modal wait form. The start-up list and the Apply button write straight to the
 * controller.
 */
using System;
using System.Windows.Forms;
using Garvavia.ComponentServices;
using ServiceControllerStatus = System.ServiceProcess.ServiceControllerStatus;

namespace Garvavia.GUI.ComponentServices
{
	/// <summary>
	/// Shows the state of a service and lets the user start, stop, pause and continue it, choose
	/// its start-up mode and set the account it logs on as.
	/// </summary>
	public class ServiceSettingsControl : UserControl
	{
		/// <summary>
		/// Null until Controller is set. The handlers below use it unchecked; UpdateServiceStatus
		/// disables all their controls while it is null or the service is not installed.
		/// </summary>
		private ServiceControllerEx m_Controller;

		public ServiceSettingsControl()
		{
			InitializeComponent();

			// The items follow the order of ServiceStartUpMode, so an item's index is the mode's
			// value.
			StartUpModeComboBox.Items.AddRange(new object[]
				{
					Resources.ServiceStartupModeBoot,
					Resources.ServiceStartupModeSystem,
					Resources.ServiceStartupModeAutomatic,
					Resources.ServiceStartupModeManual,
					Resources.ServiceStartupModeDisabled
				});
			// Manual is shown until a controller supplies its own mode. Setting SelectedIndex in
			// code does not raise SelectionChangeCommitted, so nothing is written to a service.
			StartUpModeComboBox.SelectedIndex = (int)ServiceStartUpMode.Manual;

			// No controller exists yet, so this shows the not-installed state.
			UpdateServiceStatus();
		}

		/// <summary>
		/// The service shown by the control. Null, or a service that is not installed, shows
		/// "Not installed" with every action disabled.
		/// </summary>
		public ServiceControllerEx Controller
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				UpdateServiceStatus();
			}
		}

		/// <summary>
		/// The start-up mode shown in the list. Setting it changes only the list; a choice made by
		/// the user is also written to the service.
		/// </summary>
		public ServiceStartUpMode StartUpMode
		{
			get { return (ServiceStartUpMode)StartUpModeComboBox.SelectedIndex; }
			set { StartUpModeComboBox.SelectedIndex = (int)value; }
		}

		/// <summary>
		/// Reads the service again and updates the status text, the buttons, the start-up mode and
		/// the log-on account. The status is read only for an installed service.
		/// </summary>
		private void UpdateServiceStatus()
		{
			// IsInstalled is called only when a controller exists.
			bool installed = m_Controller != null && m_Controller.IsInstalled();

			// These controls depend only on installation, not on the run state, so they are set
			// before the early return.
			StartUpModeComboBox.Enabled = installed;
			AccountTextBox.Enabled = installed;
			PasswordTextBox.Enabled = installed;
			SetAccountButton.Enabled = installed;

			if (!installed)
			{
				ServiceStatusLabel.Text = Resources.NotInstalledServiceStatus;
				StartButton.Enabled = false;
				StopButton.Enabled = false;
				PauseButton.Enabled = false;
				ContinueButton.Enabled = false;
				return;
			}

			// The controller caches the status until it is refreshed.
			m_Controller.Refresh();
			ServiceControllerStatus status = m_Controller.Status;
			bool canPauseAndContinue = m_Controller.CanPauseAndContinue;

			ServiceStatusLabel.Text = StatusText(status);
			// A paused service that can pause and continue enables only Stop and Continue; every
			// pending state enables none of the four buttons.
			StartButton.Enabled = status == ServiceControllerStatus.Stopped;
			StopButton.Enabled = status == ServiceControllerStatus.Running || status == ServiceControllerStatus.Paused;
			PauseButton.Enabled = canPauseAndContinue && status == ServiceControllerStatus.Running;
			ContinueButton.Enabled = canPauseAndContinue && status == ServiceControllerStatus.Paused;

			// Set through the property, which changes only the list, so reading the mode does not
			// write it back to the service.
			StartUpMode = m_Controller.StartUpMode;
			// Null means the account could not be read, and shows as an empty box.
			AccountTextBox.Text = m_Controller.GetServiceLogInUserName();
			// The real password is never shown; this dummy text is what SetAccountButton_Click
			// compares against.
			PasswordTextBox.Text = Resources.DummyPasswordAsterisk;
		}

		/// <summary>
		/// The resources have no text for StopPending, so it shows as unknown.
		/// </summary>
		private static string StatusText(ServiceControllerStatus status)
		{
			switch (status)
			{
				case ServiceControllerStatus.Running:
					return Resources.RunningServiceStatus;
				case ServiceControllerStatus.Stopped:
					return Resources.StoppedServiceStatus;
				case ServiceControllerStatus.Paused:
					return Resources.PausedServiceStatus;
				case ServiceControllerStatus.StartPending:
					return Resources.StartPendingServiceStatus;
				case ServiceControllerStatus.PausePending:
					return Resources.PausePendingServiceStatus;
				case ServiceControllerStatus.ContinuePending:
					return Resources.ContinuePendingServiceStatus;
				default:
					return Resources.UnknownServiceStatus;
			}
		}

		/// <summary>
		/// Runs the call in a <see cref="ServiceStatusChangingForm"/>, which waits for the service to
		/// reach the matching state, then shows the new state.
		/// </summary>
		private void ChangeServiceStatus(string message, string title, ServiceStatusChangingForm.WaitCallDelegate waitCall)
		{
			// ShowDialog blocks until the form closes, so the state read afterwards follows the
			// finished call; the using block disposes the form.
			using (var form = new ServiceStatusChangingForm(message, title, m_Controller))
			{
				form.WaitCall = waitCall;
				form.ShowDialog(this);
			}

			UpdateServiceStatus();
		}

		private void StartButton_Click(object sender, EventArgs e)
		{
			// The method group is bound to m_Controller when the button is clicked. The button is
			// only enabled when an installed controller is set.
			ChangeServiceStatus(Resources.ServiceStartingChangeMessage, Resources.ServiceStartingChangeTitleMessage, m_Controller.Start);
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			ChangeServiceStatus(Resources.ServiceStoppingChangeMessage, Resources.ServiceStoppingChangeTitleMessage, m_Controller.Stop);
		}

		private void PauseButton_Click(object sender, EventArgs e)
		{
			ChangeServiceStatus(Resources.ServicePausingChangeMessage, Resources.ServicePausingChangeTitleMessage, m_Controller.Pause);
		}

		private void ContinueButton_Click(object sender, EventArgs e)
		{
			ChangeServiceStatus(Resources.ServiceResumingChangeMessage, Resources.ServiceResumingChangeTitleMessage, m_Controller.Continue);
		}

		/// <summary>
		/// Raised only for a choice made by the user. The mode is read back afterwards, so a write
		/// the registry refused shows the mode still in force.
		/// </summary>
		private void StartUpModeComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			m_Controller.StartUpMode = StartUpMode;
			StartUpMode = m_Controller.StartUpMode;
		}

		/// <summary>
		/// The password box starts with a dummy text shown as asterisks. Left unchanged, it is
		/// passed on as null, which keeps the service's current password.
		/// </summary>
		private void SetAccountButton_Click(object sender, EventArgs e)
		{
			// A typed password equal to the dummy text is also taken as unchanged.
			string password = PasswordTextBox.Text == Resources.DummyPasswordAsterisk ? null : PasswordTextBox.Text;

			// On failure only a message is shown; the boxes keep what the user typed and are not
			// read again.
			if (!m_Controller.SetServiceLogIn(AccountTextBox.Text, password))
				MessageBox.Show(this, Resources.SetServiceAccountFailure);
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
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Designer-built controls; UpdateServiceStatus sets the status label's text and the
		/// enabled state of the buttons, the list and the log-on boxes.
		/// </summary>
		private System.Windows.Forms.GroupBox StatusGroupBox;
		private System.Windows.Forms.Label StatusCaptionLabel;
		private System.Windows.Forms.Label ServiceStatusLabel;
		private System.Windows.Forms.TableLayoutPanel ButtonsTableLayoutPanel;
		private System.Windows.Forms.Button StartButton;
		private System.Windows.Forms.Button StopButton;
		private System.Windows.Forms.Button PauseButton;
		private System.Windows.Forms.Button ContinueButton;
		private System.Windows.Forms.GroupBox StartUpModeGroupBox;
		private System.Windows.Forms.ComboBox StartUpModeComboBox;
		private System.Windows.Forms.GroupBox LogOnGroupBox;
		private System.Windows.Forms.Label AccountLabel;
		private System.Windows.Forms.TextBox AccountTextBox;
		private System.Windows.Forms.Label PasswordLabel;
		private System.Windows.Forms.TextBox PasswordTextBox;
		private System.Windows.Forms.Button SetAccountButton;

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.StatusGroupBox = new System.Windows.Forms.GroupBox();
			this.StatusCaptionLabel = new System.Windows.Forms.Label();
			this.ServiceStatusLabel = new System.Windows.Forms.Label();
			this.ButtonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.StartButton = new System.Windows.Forms.Button();
			this.StopButton = new System.Windows.Forms.Button();
			this.PauseButton = new System.Windows.Forms.Button();
			this.ContinueButton = new System.Windows.Forms.Button();
			this.StartUpModeGroupBox = new System.Windows.Forms.GroupBox();
			this.StartUpModeComboBox = new System.Windows.Forms.ComboBox();
			this.LogOnGroupBox = new System.Windows.Forms.GroupBox();
			this.AccountLabel = new System.Windows.Forms.Label();
			this.AccountTextBox = new System.Windows.Forms.TextBox();
			this.PasswordLabel = new System.Windows.Forms.Label();
			this.PasswordTextBox = new System.Windows.Forms.TextBox();
			this.SetAccountButton = new System.Windows.Forms.Button();
			this.StatusGroupBox.SuspendLayout();
			this.ButtonsTableLayoutPanel.SuspendLayout();
			this.StartUpModeGroupBox.SuspendLayout();
			this.LogOnGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// StatusGroupBox
			// 
			this.StatusGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.StatusGroupBox.Controls.Add(this.StatusCaptionLabel);
			this.StatusGroupBox.Controls.Add(this.ServiceStatusLabel);
			this.StatusGroupBox.Controls.Add(this.ButtonsTableLayoutPanel);
			this.StatusGroupBox.Location = new System.Drawing.Point(3, 3);
			this.StatusGroupBox.Name = "StatusGroupBox";
			this.StatusGroupBox.Size = new System.Drawing.Size(330, 84);
			this.StatusGroupBox.TabIndex = 0;
			this.StatusGroupBox.TabStop = false;
			this.StatusGroupBox.Text = "Service Status";
			// 
			// StatusCaptionLabel
			// 
			this.StatusCaptionLabel.AutoSize = true;
			this.StatusCaptionLabel.Location = new System.Drawing.Point(6, 22);
			this.StatusCaptionLabel.Name = "StatusCaptionLabel";
			this.StatusCaptionLabel.Size = new System.Drawing.Size(40, 13);
			this.StatusCaptionLabel.TabIndex = 0;
			this.StatusCaptionLabel.Text = "Status:";
			// 
			// ServiceStatusLabel
			// 
			this.ServiceStatusLabel.AutoSize = true;
			this.ServiceStatusLabel.Location = new System.Drawing.Point(70, 22);
			this.ServiceStatusLabel.Name = "ServiceStatusLabel";
			this.ServiceStatusLabel.Size = new System.Drawing.Size(0, 13);
			this.ServiceStatusLabel.TabIndex = 1;
			// 
			// ButtonsTableLayoutPanel
			// 
			this.ButtonsTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonsTableLayoutPanel.ColumnCount = 4;
			this.ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.ButtonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.ButtonsTableLayoutPanel.Controls.Add(this.StartButton, 0, 0);
			this.ButtonsTableLayoutPanel.Controls.Add(this.StopButton, 1, 0);
			this.ButtonsTableLayoutPanel.Controls.Add(this.PauseButton, 2, 0);
			this.ButtonsTableLayoutPanel.Controls.Add(this.ContinueButton, 3, 0);
			this.ButtonsTableLayoutPanel.Location = new System.Drawing.Point(3, 45);
			this.ButtonsTableLayoutPanel.Name = "ButtonsTableLayoutPanel";
			this.ButtonsTableLayoutPanel.RowCount = 1;
			this.ButtonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.ButtonsTableLayoutPanel.Size = new System.Drawing.Size(324, 29);
			this.ButtonsTableLayoutPanel.TabIndex = 2;
			// 
			// StartButton
			// 
			this.StartButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StartButton.Location = new System.Drawing.Point(3, 3);
			this.StartButton.Name = "StartButton";
			this.StartButton.Size = new System.Drawing.Size(75, 23);
			this.StartButton.TabIndex = 0;
			this.StartButton.Text = "Start";
			this.StartButton.UseVisualStyleBackColor = true;
			this.StartButton.Click += new System.EventHandler(this.StartButton_Click);
			// 
			// StopButton
			// 
			this.StopButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.StopButton.Location = new System.Drawing.Point(84, 3);
			this.StopButton.Name = "StopButton";
			this.StopButton.Size = new System.Drawing.Size(75, 23);
			this.StopButton.TabIndex = 1;
			this.StopButton.Text = "Stop";
			this.StopButton.UseVisualStyleBackColor = true;
			this.StopButton.Click += new System.EventHandler(this.StopButton_Click);
			// 
			// PauseButton
			// 
			this.PauseButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PauseButton.Location = new System.Drawing.Point(165, 3);
			this.PauseButton.Name = "PauseButton";
			this.PauseButton.Size = new System.Drawing.Size(75, 23);
			this.PauseButton.TabIndex = 2;
			this.PauseButton.Text = "Pause";
			this.PauseButton.UseVisualStyleBackColor = true;
			this.PauseButton.Click += new System.EventHandler(this.PauseButton_Click);
			// 
			// ContinueButton
			// 
			this.ContinueButton.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ContinueButton.Location = new System.Drawing.Point(246, 3);
			this.ContinueButton.Name = "ContinueButton";
			this.ContinueButton.Size = new System.Drawing.Size(75, 23);
			this.ContinueButton.TabIndex = 3;
			this.ContinueButton.Text = "Continue";
			this.ContinueButton.UseVisualStyleBackColor = true;
			this.ContinueButton.Click += new System.EventHandler(this.ContinueButton_Click);
			// 
			// StartUpModeGroupBox
			// 
			this.StartUpModeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.StartUpModeGroupBox.Controls.Add(this.StartUpModeComboBox);
			this.StartUpModeGroupBox.Location = new System.Drawing.Point(3, 93);
			this.StartUpModeGroupBox.Name = "StartUpModeGroupBox";
			this.StartUpModeGroupBox.Size = new System.Drawing.Size(330, 53);
			this.StartUpModeGroupBox.TabIndex = 1;
			this.StartUpModeGroupBox.TabStop = false;
			this.StartUpModeGroupBox.Text = "Start-up Mode";
			// 
			// StartUpModeComboBox
			// 
			this.StartUpModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.StartUpModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.StartUpModeComboBox.Location = new System.Drawing.Point(6, 19);
			this.StartUpModeComboBox.Name = "StartUpModeComboBox";
			this.StartUpModeComboBox.Size = new System.Drawing.Size(318, 21);
			this.StartUpModeComboBox.TabIndex = 0;
			this.StartUpModeComboBox.SelectionChangeCommitted += new System.EventHandler(this.StartUpModeComboBox_SelectionChangeCommitted);
			// 
			// LogOnGroupBox
			// 
			this.LogOnGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LogOnGroupBox.Controls.Add(this.AccountLabel);
			this.LogOnGroupBox.Controls.Add(this.AccountTextBox);
			this.LogOnGroupBox.Controls.Add(this.PasswordLabel);
			this.LogOnGroupBox.Controls.Add(this.PasswordTextBox);
			this.LogOnGroupBox.Controls.Add(this.SetAccountButton);
			this.LogOnGroupBox.Location = new System.Drawing.Point(3, 152);
			this.LogOnGroupBox.Name = "LogOnGroupBox";
			this.LogOnGroupBox.Size = new System.Drawing.Size(330, 105);
			this.LogOnGroupBox.TabIndex = 2;
			this.LogOnGroupBox.TabStop = false;
			this.LogOnGroupBox.Text = "Log On As";
			// 
			// AccountLabel
			// 
			this.AccountLabel.AutoSize = true;
			this.AccountLabel.Location = new System.Drawing.Point(6, 22);
			this.AccountLabel.Name = "AccountLabel";
			this.AccountLabel.Size = new System.Drawing.Size(50, 13);
			this.AccountLabel.TabIndex = 0;
			this.AccountLabel.Text = "Account:";
			// 
			// AccountTextBox
			// 
			this.AccountTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.AccountTextBox.Location = new System.Drawing.Point(70, 19);
			this.AccountTextBox.Name = "AccountTextBox";
			this.AccountTextBox.Size = new System.Drawing.Size(254, 20);
			this.AccountTextBox.TabIndex = 1;
			// 
			// PasswordLabel
			// 
			this.PasswordLabel.AutoSize = true;
			this.PasswordLabel.Location = new System.Drawing.Point(6, 48);
			this.PasswordLabel.Name = "PasswordLabel";
			this.PasswordLabel.Size = new System.Drawing.Size(56, 13);
			this.PasswordLabel.TabIndex = 2;
			this.PasswordLabel.Text = "Password:";
			// 
			// PasswordTextBox
			// 
			this.PasswordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.PasswordTextBox.Location = new System.Drawing.Point(70, 45);
			this.PasswordTextBox.Name = "PasswordTextBox";
			this.PasswordTextBox.Size = new System.Drawing.Size(254, 20);
			this.PasswordTextBox.TabIndex = 3;
			this.PasswordTextBox.UseSystemPasswordChar = true;
			// 
			// SetAccountButton
			// 
			this.SetAccountButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SetAccountButton.Location = new System.Drawing.Point(249, 71);
			this.SetAccountButton.Name = "SetAccountButton";
			this.SetAccountButton.Size = new System.Drawing.Size(75, 23);
			this.SetAccountButton.TabIndex = 4;
			this.SetAccountButton.Text = "Apply";
			this.SetAccountButton.UseVisualStyleBackColor = true;
			this.SetAccountButton.Click += new System.EventHandler(this.SetAccountButton_Click);
			// 
			// ServiceSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.StatusGroupBox);
			this.Controls.Add(this.StartUpModeGroupBox);
			this.Controls.Add(this.LogOnGroupBox);
			this.MinimumSize = new System.Drawing.Size(339, 365);
			this.Name = "ServiceSettingsControl";
			this.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.Size = new System.Drawing.Size(339, 403);
			this.StatusGroupBox.ResumeLayout(false);
			this.StatusGroupBox.PerformLayout();
			this.ButtonsTableLayoutPanel.ResumeLayout(false);
			this.StartUpModeGroupBox.ResumeLayout(false);
			this.LogOnGroupBox.ResumeLayout(false);
			this.LogOnGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
