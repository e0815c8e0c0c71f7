using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Garvavia.GUI
{
    public partial class PingAddressBox
    {
        private HighlightTextBox URLTextBox;
        private PictureBox StatusPictureBox;
        private Timer PingStartTimer;
        private ToolTip StatusToolTip;
        // NOTE: Required by the Windows Form Designer
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            StatusPictureBox = new PictureBox();
            PingStartTimer = new Timer(components);
            StatusToolTip = new ToolTip(components);
            URLTextBox = new HighlightTextBox();
            ((System.ComponentModel.ISupportInitialize)StatusPictureBox).BeginInit();
            this.SuspendLayout();
            //StatusPictureBox
            StatusPictureBox.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            StatusPictureBox.Location = new Point(200, 0);
            StatusPictureBox.Margin = new Padding(0);
            StatusPictureBox.Name = "StatusPictureBox";
            StatusPictureBox.Size = new Size(20, 20);
            StatusPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            StatusPictureBox.TabIndex = 1;
            StatusPictureBox.TabStop = false;
            StatusToolTip.SetToolTip(StatusPictureBox, "Invalid address.");
            StatusPictureBox.Click += new EventHandler(ChildControl_Click);
            StatusPictureBox.ControlAdded += new ControlEventHandler(ChildControl_ControlAdded);
            StatusPictureBox.ControlRemoved += new ControlEventHandler(ChildControl_ControlRemoved);
            StatusPictureBox.DragDrop += new DragEventHandler(ChildControl_DragDrop);
            StatusPictureBox.GiveFeedback += new GiveFeedbackEventHandler(ChildControl_GiveFeedback);
            StatusPictureBox.HelpRequested += new HelpEventHandler(ChildControl_HelpRequested);
            StatusPictureBox.Paint += new PaintEventHandler(StatusPictureBox_Paint);
            StatusPictureBox.QueryContinueDrag += new QueryContinueDragEventHandler(ChildControl_QueryContinueDrag);
            StatusPictureBox.DoubleClick += new EventHandler(ChildControl_DoubleClick);
            StatusPictureBox.MouseClick += new MouseEventHandler(ChildControl_MouseClick);
            StatusPictureBox.MouseDoubleClick += new MouseEventHandler(ChildControl_MouseDoubleClick);
            StatusPictureBox.MouseCaptureChanged += new EventHandler(ChildControl_MouseCaptureChanged);
            StatusPictureBox.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            StatusPictureBox.MouseMove += new MouseEventHandler(ChildControl_MouseMove);
            StatusPictureBox.MouseUp += new MouseEventHandler(ChildControl_MouseUp);
            StatusPictureBox.ChangeUICues += new UICuesEventHandler(ChildControl_ChangeUICues);
            StatusPictureBox.StyleChanged += new EventHandler(ChildControl_StyleChanged);
            StatusPictureBox.SystemColorsChanged += new EventHandler(ChildControl_SystemColorsChanged);
            StatusPictureBox.Validating += new CancelEventHandler(ChildControl_Validating);
            StatusPictureBox.Validated += new EventHandler(ChildControl_Validated);
            //PingStartTimer
            PingStartTimer.Interval = 3000;
            PingStartTimer.Tick += new EventHandler(PingStartTimer_Tick);
            //URLTextBox
            URLTextBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
            URLTextBox.AutoHighlightColor = Color.Blue;
            URLTextBox.Location = new Point(0, 0);
            URLTextBox.Margin = new Padding(0);
            URLTextBox.Multiline = false;
            URLTextBox.Name = "URLTextBox";
            URLTextBox.Size = new Size(200, 20);
            URLTextBox.TabIndex = 0;
            URLTextBox.PropertyChanged += new PropertyChangedEventHandler(URLTextBox_PropertyChanged);
            URLTextBox.TextChanged += new EventHandler(URLTextBox_TextChanged);
            URLTextBox.Click += new EventHandler(ChildControl_Click);
            URLTextBox.ControlAdded += new ControlEventHandler(ChildControl_ControlAdded);
            URLTextBox.ControlRemoved += new ControlEventHandler(ChildControl_ControlRemoved);
            URLTextBox.DragDrop += new DragEventHandler(ChildControl_DragDrop);
            URLTextBox.GiveFeedback += new GiveFeedbackEventHandler(ChildControl_GiveFeedback);
            URLTextBox.HelpRequested += new HelpEventHandler(ChildControl_HelpRequested);
            URLTextBox.QueryContinueDrag += new QueryContinueDragEventHandler(ChildControl_QueryContinueDrag);
            URLTextBox.DoubleClick += new EventHandler(ChildControl_DoubleClick);
            URLTextBox.KeyDown += new KeyEventHandler(URLTextBox_KeyDown);
            URLTextBox.KeyPress += new KeyPressEventHandler(URLTextBox_KeyPress);
            URLTextBox.KeyUp += new KeyEventHandler(URLTextBox_KeyUp);
            URLTextBox.MouseClick += new MouseEventHandler(ChildControl_MouseClick);
            URLTextBox.MouseDoubleClick += new MouseEventHandler(ChildControl_MouseDoubleClick);
            URLTextBox.MouseCaptureChanged += new EventHandler(ChildControl_MouseCaptureChanged);
            URLTextBox.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            URLTextBox.MouseMove += new MouseEventHandler(ChildControl_MouseMove);
            URLTextBox.MouseUp += new MouseEventHandler(ChildControl_MouseUp);
            URLTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(URLTextBox_PreviewKeyDown);
            URLTextBox.ChangeUICues += new UICuesEventHandler(ChildControl_ChangeUICues);
            URLTextBox.StyleChanged += new EventHandler(ChildControl_StyleChanged);
            URLTextBox.SystemColorsChanged += new EventHandler(ChildControl_SystemColorsChanged);
            URLTextBox.Validating += new CancelEventHandler(ChildControl_Validating);
            URLTextBox.Validated += new EventHandler(ChildControl_Validated);
            URLTextBox.ImeModeChanged += new EventHandler(URLTextBox_ImeModeChanged);
            //PingAddressBox
            Controls.Add(StatusPictureBox);
            Controls.Add(URLTextBox);
            Name = "PingAddressBox";
            Size = new Size(220, 20);
            ((System.ComponentModel.ISupportInitialize)StatusPictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
