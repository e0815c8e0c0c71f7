using System;
using System.Windows.Forms;
using Garvavia.ComponentServices;
using ServiceControllerStatus = System.ServiceProcess.ServiceControllerStatus;

namespace Garvavia.GUI.ComponentServices
{
    public class ServiceStatusChangingForm : Form
	{
        public delegate void WaitCallDelegate();
        public WaitCallDelegate WaitCall;

		private readonly IServiceController m_Controller;

		public ServiceStatusChangingForm(string message, string title, IServiceController controller)
		{
			InitializeComponent();
		    m_Controller = controller;

			// This centres the label horizontally, one label height from the top. Load centres it
			// again after the text has auto-sized the label.
			MessageLabel.Location = new System.Drawing.Point((Width / 2) - (MessageLabel.Width / 2), MessageLabel.Height);
			MessageLabel.Text = message;

			Text = title;
		}

		public sealed override string Text
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		private void ServiceStatusChangingForm_Shown(object sender, EventArgs e)
		{
		}
                
		/// <summary>
		/// Compares <see cref="WaitCall"/> to a matching <see cref="ServiceControllerStatus"/>,
		/// which can be waited for using the <see cref="ServiceControllerEx.WaitForStatus"/> method
		/// </summary>
		/// <remarks>
		/// That is, we want to wait for the appropriate service status at the end of <see cref="WaitCall"/>
		/// </remarks>
		/// <returns>
		/// Returns the matching <see cref="ServiceControllerStatus"/> if it can be determined, else null
		/// </returns>
		private ServiceControllerStatus? DetermineStatusToWaitFor()
		{
			// Delegate equality compares both the method and its target. Only a delegate bound to
			// this same controller instance matches; one bound to another controller falls through
			// to null.
			if (WaitCall == m_Controller.Start)
				return ServiceControllerStatus.Running;
			if (WaitCall == m_Controller.Stop)
				return ServiceControllerStatus.Stopped;
			if (WaitCall == m_Controller.Pause)
				return ServiceControllerStatus.Paused;
			// Continue ends in Running, the same as Start.
			if (WaitCall == m_Controller.Continue)
				return ServiceControllerStatus.Running;

			return null;
		}

		private void ServiceStatusChangingForm_Load(object sender, EventArgs e)
		{
			// Center after autoresize
			MessageLabel.Location = new System.Drawing.Point((Width / 2) - (MessageLabel.Width / 2), MessageLabel.Location.Y);

			// WaitCall must be assigned before the form is shown. If it is null, the form closes
			// without showing anything.
			if (WaitCall == null)
			{
				Close();
				return;
			}

			var waitStatus = DetermineStatusToWaitFor();

			if (!waitStatus.HasValue)
			{
				// Can't determine status to wait for, so no need to display the dialog
				Close();
				return;
			}

			try
			{
				WaitCall();
			}
			catch (Exception ex)
			{
                // The caption is the inner exception's message when there is one, otherwise the
                // form title.
                MessageBox.Show(ex.Message, ex.InnerException != null ? ex.InnerException.Message : Text, MessageBoxButtons.OK);
			    Close();
				return;
			}

            // WaitCall is issued first, and the form closes once WaitForStatus returns. The wait runs
            // off the UI thread, so the dialog shows and its bar moves meanwhile.
            ProgressDummyTimer.Start();
			var statusWaiter = new System.ComponentModel.BackgroundWorker();
			statusWaiter.DoWork += delegate { m_Controller.WaitForStatus(waitStatus.Value); };
			statusWaiter.RunWorkerCompleted += delegate { Close(); };
			statusWaiter.RunWorkerAsync();
		}

		private void ProgressDummyTimer_Tick(object sender, EventArgs e)
		{
			// With Step 1, the bar goes back to its minimum on reaching the maximum, so it cycles
			// instead of stopping full.
			if (DummyProgressBar.Value == DummyProgressBar.Maximum)
				DummyProgressBar.Value = DummyProgressBar.Minimum;

			DummyProgressBar.PerformStep();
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

        private System.Windows.Forms.Label MessageLabel;
        private System.Windows.Forms.ProgressBar DummyProgressBar;
        private System.Windows.Forms.Timer ProgressDummyTimer;

	    #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.DummyProgressBar = new System.Windows.Forms.ProgressBar();
            this.ProgressDummyTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // MessageLabel
            // 
            this.MessageLabel.AutoSize = true;
            this.MessageLabel.Location = new System.Drawing.Point(141, 9);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(0, 13);
            this.MessageLabel.TabIndex = 0;
            this.MessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DummyProgressBar
            // 
            this.DummyProgressBar.Location = new System.Drawing.Point(12, 42);
            this.DummyProgressBar.Name = "DummyProgressBar";
            this.DummyProgressBar.Size = new System.Drawing.Size(260, 23);
            this.DummyProgressBar.Step = 1;
            this.DummyProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.DummyProgressBar.TabIndex = 1;
            // 
            // ProgressDummyTimer
            // 
            this.ProgressDummyTimer.Tick += new System.EventHandler(this.ProgressDummyTimer_Tick);
            // 
            // ServiceStatusChangingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 73);
            this.ControlBox = false;
            this.Controls.Add(this.DummyProgressBar);
            this.Controls.Add(this.MessageLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServiceStatusChangingForm";
            this.ShowIcon = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ServiceStatusChangingForm_Load);
            this.Shown += new System.EventHandler(this.ServiceStatusChangingForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion
	}
}
