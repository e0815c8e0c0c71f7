/*
 * Builds the Manager's window from the configuration file and keeps the device list, the two
 * settings pages and the model in step. The constructor loads the configuration, lets the model
 * load the plug-ins and build its device entries, and then fills the list with two fixed items and
 * one item per device, each device item holding its DeviceEntry in Tag. Choosing an item shows the
 * general settings, opens the add dialog or sets the model's current device. Edits reported by the
 * model or the pages mark the form unsaved until a save succeeds.
 */
using System;
using System.Windows.Forms;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Manager.GUIComponents;
using Garvavia.EmailService.Manager.Properties;
using Garvavia.GUI;

namespace Garvavia.EmailService.Manager
{
    /// <summary>
    /// The Manager's main window: "General Settings", one item per device and "Add Device" on the
    /// left, the page of the chosen item on the right, and Save below. The settings file is the one
    /// the engine reads, and the plug-ins come from the program's folder.
    /// </summary>
    public class EmailServiceManagerForm : Form
    {
        private EmailServiceConfiguration m_Config;
        private EmailServiceManagerModel m_Model;
        private IDeviceListViewItemDisplay m_ItemDisplay;
        /// <summary>
        /// Set by any edit the pages report and by an added device; cleared by a save.
        /// </summary>
        private bool m_Unsaved;

        private System.ComponentModel.IContainer components = null;
        private ListView DeviceListView;
        private DynamicPanel PagesDynamicPanel;
        private TabPage GeneralSettingsTabPage;
        private TabPage DeviceTabPage;
        private GeneralSettingsControl GeneralSettings;
        private DeviceInformationControl DeviceInformation;
        private Panel ButtonPanel;
        private Button SaveButton;

        public EmailServiceManagerForm()
        {
            InitializeComponent();
            // StartPosition is Manual in InitializeComponent, which is what lets this saved
            // location take effect.
            Location = Settings.Default.Location;

            m_Config = new EmailServiceConfiguration(Resources.ConfigurationSavePath);
            m_Model = new EmailServiceManagerModel(ref m_Config);
            // The plug-ins are loaded first; a device whose protocol has no plug-in is disabled.
            m_Model.LoadAllPluginsInSubDirectories(AppDomain.CurrentDomain.BaseDirectory);
            m_Model.BuildDeviceEntryCollection();
            m_Model.SettingsChanged += AnyPage_SettingsChanged;
            m_Model.DeviceAdded += m_Model_DeviceAdded;
            m_Model.DeviceSelected += m_Model_DeviceSelected;

            // The list is owner-drawn, so without this displayer's DrawItem handler its items
            // would not be painted.
            m_ItemDisplay = new ScaledIconDeviceItemDisplayer(DeviceListView, Settings.Default.IconSize);
            m_ItemDisplay.Model = m_Model;
            DeviceListView.DrawItem += m_ItemDisplay.DrawItem;

            GeneralSettings.SetModel(ref m_Model);
            DeviceInformation.SetModel(ref m_Model);
            GeneralSettings.SettingsChanged += AnyPage_SettingsChanged;
            DeviceInformation.SettingsChanged += AnyPage_SettingsChanged;

            // Order matters here: the two fixed items go in first, and each device is then
            // inserted before the last item. With two devices, [General, Add] becomes [General,
            // D1, Add] and then [General, D1, D2, Add].
            AddListItem(Resources.GeneralSettingsNameListItem, Resources.GeneralSettingsListItem, null);
            AddListItem(Resources.AddDeviceNameListItem, Resources.AddDeviceListItem, null);
            foreach (DeviceEntry device in m_Model.DevicesInConfiguration)
                AddListItem(string.Empty, device.DeviceName, device);
        }

        /// <summary>
        /// Device items go before "Add Device", the last item.
        /// </summary>
        private void AddListItem(string name, string text, DeviceEntry device)
        {
            // The displayer shapes the text for the list's current client width.
            var item = new ListViewItem(m_ItemDisplay.GetTextBlock(text, DeviceListView.ClientSize.Width));
            // Device items keep an empty Name, which is how the selection handler tells them apart
            // from the two fixed items.
            item.Name = name;
            item.Tag = device;
            item.Font = m_ItemDisplay.GetFont();
            if (device == null)
            {
                DeviceListView.Items.Add(item);
                return;
            }

            // Each device item subscribes on its own, so a rename or a state change on this device
            // updates its text.
            device.MachineSettingsChanged += device_MachineSettingsChanged;
            // Count - 1 is the index of "Add Device", so this insert depends on that item staying
            // last.
            DeviceListView.Items.Insert(DeviceListView.Items.Count - 1, item);
        }

        private void AnyPage_SettingsChanged(object sender, EventArgs e)
        {
            m_Unsaved = true;
        }

        private void m_Model_DeviceAdded(object sender, DeviceEventArgs e)
        {
            AddListItem(string.Empty, e.Device.DeviceName, e.Device);
        }

        private void m_Model_DeviceSelected(object sender, DeviceEventArgs e)
        {
            // Bindings are stopped before the page is rebound, so the values it is about to show
            // for the new device are not written into the old one.
            StopBindings(DeviceInformation);
            DeviceInformation.Bind(e.Device);
            PagesDynamicPanel.SelectedTab = DeviceTabPage;
            DeviceListView.Invalidate();
        }

        /// <summary>
        /// Mono leaves a cleared binding attached to its control, so it would go on writing what the
        /// page shows into the device shown before; the page's bindings, the plug-in page's
        /// included, stop writing before the page is bound to another device.
        /// </summary>
        private static void StopBindings(Control parent)
        {
            // Walks every nested control depth first, so bindings inside child panels and inside
            // the plug-in's page are reached too.
            foreach (Control control in parent.Controls)
            {
                foreach (Binding binding in control.DataBindings)
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                StopBindings(control);
            }
        }

        /// <summary>
        /// The item follows the device's name, and every icon is drawn again, since a name or a
        /// state change can make other devices valid or invalid.
        /// </summary>
        private void device_MachineSettingsChanged(object sender, DeviceEventArgs e)
        {
            foreach (ListViewItem item in DeviceListView.Items)
            {
                // Tag is typed as object, so == compares references and only the item made for
                // this DeviceEntry matches.
                if (item.Tag == e.Device)
                    item.Text = m_ItemDisplay.GetTextBlock(e.Device.DeviceName, DeviceListView.ClientSize.Width);
            }
            DeviceListView.Invalidate();
        }

        private void DeviceListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A change of selection raises this event once with nothing selected and once for the
            // new item; the empty round is ignored.
            if (DeviceListView.SelectedItems.Count == 0)
                return;

            ListViewItem item = DeviceListView.SelectedItems[0];
            if (item.Name == Resources.GeneralSettingsNameListItem)
            {
                // Clearing the model's selection leaves no device as current while the general
                // page shows.
                m_Model.CurrentDeviceSelection = null;
                PagesDynamicPanel.SelectedTab = GeneralSettingsTabPage;
                DeviceListView.Invalidate();
            }
            else if (item.Name == Resources.AddDeviceNameListItem)
            {
                // A device added here is selected by the model, which shows its page.
                using (var addForm = new AddNewDeviceForm())
                {
                    addForm.Model = m_Model;
                    // ShowDialog blocks until the dialog closes, and the using block disposes the
                    // dialog afterwards.
                    addForm.ShowDialog(this);
                }
                // Unselected so that choosing "Add Device" again is a change of selection.
                item.Selected = false;
            }
            else
            {
                // Only device items reach this branch, so Tag holds a DeviceEntry. The page is not
                // switched here; m_Model_DeviceSelected does that when the model reports the
                // selection.
                m_Model.CurrentDeviceSelection = (DeviceEntry)item.Tag;
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // The checks run in order: an invalid configuration is refused outright, deleted items
            // need the user's consent, and then the model saves.
            if (!m_Model.ValidConfiguration)
            {
                MessageBox.Show(this, Resources.InvalidConfigSaveError, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (m_Model.HasDeletedItems &&
                MessageBox.Show(this, Resources.SaveWithoutDeletedItemsWarning, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            if (!m_Model.SaveConfiguration())
            {
                MessageBox.Show(this, string.Format(Resources.SettingsSaveError, m_Model.SavePath), Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reached only after a successful save; a refused or failed save leaves the close
            // prompt active.
            m_Unsaved = false;
        }

        private void EmailServiceManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any answer other than Yes cancels the close and keeps the window open.
            if (m_Unsaved &&
                MessageBox.Show(this, Resources.QuitWithoutSaveWarningText, Resources.QuitWithoutSaveWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }

            // The position is stored only when the close goes ahead.
            Settings.Default.Location = Location;
            Settings.Default.Save();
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
        /// The Fill panel is added first, so the docked list and button panel claim their edges
        /// before it. The button panel takes the full 950-pixel strip at the bottom, the list takes
        /// the left 260 pixels of the 525 above it, and the pages get the remaining 690.
        /// </summary>
        private void InitializeComponent()
        {
            this.DeviceListView = new System.Windows.Forms.ListView();
            this.PagesDynamicPanel = new Garvavia.GUI.DynamicPanel();
            this.GeneralSettingsTabPage = new System.Windows.Forms.TabPage();
            this.GeneralSettings = new Garvavia.EmailService.Manager.GUIComponents.GeneralSettingsControl();
            this.DeviceTabPage = new System.Windows.Forms.TabPage();
            this.DeviceInformation = new Garvavia.EmailService.Manager.GUIComponents.DeviceInformationControl();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.SaveButton = new System.Windows.Forms.Button();
            this.PagesDynamicPanel.SuspendLayout();
            this.GeneralSettingsTabPage.SuspendLayout();
            this.DeviceTabPage.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // DeviceListView
            // 
            this.DeviceListView.Dock = System.Windows.Forms.DockStyle.Left;
            this.DeviceListView.HideSelection = false;
            this.DeviceListView.Location = new System.Drawing.Point(0, 0);
            this.DeviceListView.MultiSelect = false;
            this.DeviceListView.Name = "DeviceListView";
            this.DeviceListView.OwnerDraw = true;
            this.DeviceListView.Size = new System.Drawing.Size(260, 525);
            this.DeviceListView.SmallImageList = new System.Windows.Forms.ImageList();
            this.DeviceListView.TabIndex = 0;
            this.DeviceListView.UseCompatibleStateImageBehavior = false;
            this.DeviceListView.View = System.Windows.Forms.View.List;
            this.DeviceListView.SelectedIndexChanged += new System.EventHandler(this.DeviceListView_SelectedIndexChanged);
            // 
            // PagesDynamicPanel
            // 
            this.PagesDynamicPanel.Controls.Add(this.GeneralSettingsTabPage);
            this.PagesDynamicPanel.Controls.Add(this.DeviceTabPage);
            this.PagesDynamicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PagesDynamicPanel.Location = new System.Drawing.Point(260, 0);
            this.PagesDynamicPanel.Name = "PagesDynamicPanel";
            this.PagesDynamicPanel.SelectedIndex = 0;
            this.PagesDynamicPanel.Size = new System.Drawing.Size(690, 525);
            this.PagesDynamicPanel.TabIndex = 1;
            // 
            // GeneralSettingsTabPage
            // 
            this.GeneralSettingsTabPage.Controls.Add(this.GeneralSettings);
            this.GeneralSettingsTabPage.Name = "GeneralSettingsTabPage";
            this.GeneralSettingsTabPage.Text = "General Settings";
            // 
            // GeneralSettings
            // 
            this.GeneralSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GeneralSettings.Name = "GeneralSettings";
            this.GeneralSettings.TabIndex = 0;
            // 
            // DeviceTabPage
            // 
            this.DeviceTabPage.Controls.Add(this.DeviceInformation);
            this.DeviceTabPage.Name = "DeviceTabPage";
            this.DeviceTabPage.Text = "Device";
            // 
            // DeviceInformation
            // 
            this.DeviceInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeviceInformation.Name = "DeviceInformation";
            this.DeviceInformation.TabIndex = 0;
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.SaveButton);
            this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ButtonPanel.Location = new System.Drawing.Point(0, 525);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(950, 35);
            this.ButtonPanel.TabIndex = 2;
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SaveButton.Location = new System.Drawing.Point(863, 6);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "Save";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // EmailServiceManagerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(950, 560);
            this.Controls.Add(this.PagesDynamicPanel);
            this.Controls.Add(this.DeviceListView);
            this.Controls.Add(this.ButtonPanel);
            this.Icon = Garvavia.EmailService.Manager.Properties.Resources.GarvaviaEmailService_16;
            this.Name = "EmailServiceManagerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Garvavia Email Service Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EmailServiceManagerForm_FormClosing);
            this.PagesDynamicPanel.ResumeLayout(false);
            this.GeneralSettingsTabPage.ResumeLayout(false);
            this.DeviceTabPage.ResumeLayout(false);
            this.ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
