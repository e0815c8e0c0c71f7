/*
 * Dialog for choosing a protocol plugin to base a new device on. On load it reads the plugin
 * factories from Model, orders them by key and shows one icon item per plugin, grouped by the
 * plugin's protocol style. Add asks the model to create a machine for the chosen key, stores it in
 * NewMachine and closes with DialogResult.OK, while Cancel closes with DialogResult.Cancel. Model
 * must be set before the form loads, or the list stays empty and Add stays disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Garvavia.EmailService.Plugins;
using Garvavia.Generics;
using Garvavia.EmailService.Manager.Properties;

namespace Garvavia.EmailService.Manager.GUIComponents
{
    public class AddNewDeviceForm : Form
    {
        private EmailServiceManagerModel m_Model;
        private DeviceEntry m_NewMachine;
        private IContainer components = null;
        private Button AddDeviceButton;
        private Button CancelAddButton;
        private ListView MachineProtocolsListView;

        public DeviceEntry NewMachine
        {
            get { return m_NewMachine; }
            set { m_NewMachine = value; }
        }
        public EmailServiceManagerModel Model
        {
            get => m_Model;
            set => m_Model = value;
        }
        public AddNewDeviceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each image is appended just before its item, so Count - 1 is that item's image. Plugins
        /// without an icon get the default device image. A style not matched by the switch leaves
        /// the item ungrouped.
        /// </summary>
        private void AddProtocolToListView(string protocolName, PluginInformation plugin)
        {
            ListViewItem protocolItem = new ListViewItem();

            switch (plugin.ProtocolStyle)
            {
                case ProtocolStyle.Local:
                    protocolItem.Group = MachineProtocolsListView.Groups["LocalOnlyProtocolsListViewGroup"];
                    break;
                case ProtocolStyle.RemoteOrLocal:
                    protocolItem.Group = MachineProtocolsListView.Groups["RemoteOrLocalProtocolsListViewGroup"];
                    break;
                case ProtocolStyle.Secure:
                    protocolItem.Group = MachineProtocolsListView.Groups["SecureProtocolsListViewGroup"];
                    break;
            }
            protocolItem.Text = protocolName;

            if (plugin.Icon == null)
                MachineProtocolsListView.LargeImageList.Images.Add(Properties.Resources.Invalid_DefaultDevice);
            else MachineProtocolsListView.LargeImageList.Images.Add(plugin.Icon);
            protocolItem.ImageIndex = MachineProtocolsListView.LargeImageList.Images.Count - 1;
            MachineProtocolsListView.Items.Add(protocolItem);
        }

        private void AddNewDeviceForm_Load(object sender, EventArgs e)
        {
            AddDeviceButton.Enabled = false;

            if (Model == null)
                return;

            // Every image is shown at 64x64.
            MachineProtocolsListView.LargeImageList = new ImageList();
            MachineProtocolsListView.LargeImageList.ImageSize = new Size(64, 64);

            AlphanumComparator<string> stringComparator = new AlphanumComparator<string>();
            // The key, not anything from PluginInformation, becomes the item text that
            // AddDeviceButton_Click later passes to CreateNewMachine.
            foreach (KeyValuePair<string, IPluginFactory> pluginFactory in Model.Plugins.OrderBy(kvp => kvp.Key, stringComparator))
            {
                PluginInformation pluginInfo = pluginFactory.Value.GetProtocolInformation();
                AddProtocolToListView(pluginFactory.Key, pluginInfo);
            }
        }

        private void MachineProtocolsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // MultiSelect is off, so at most one item is selected. Enabling Add only while one is
            // selected is what makes SelectedItems[0] in the click handler valid.
            AddDeviceButton.Enabled = (MachineProtocolsListView.SelectedItems.Count != 0);
        }

        private void AddDeviceButton_Click(object sender, EventArgs e)
        {
            string selectedProtocol = MachineProtocolsListView.SelectedItems[0].Text;
            NewMachine = Model.CreateNewMachine(selectedProtocol);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelAddButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            // The list view does not dispose the image list that the load made.
            if (disposing && MachineProtocolsListView.LargeImageList != null)
                MachineProtocolsListView.LargeImageList.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The group Name values must match the keys that AddProtocolToListView looks up. Renaming
        /// one leaves items of that style without a group.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewGroup localOnlyGroup = new ListViewGroup("Local Only Protocols", HorizontalAlignment.Center);
            ListViewGroup remoteOrLocalGroup = new ListViewGroup("Remote or Local Protocols", HorizontalAlignment.Center);
            ListViewGroup secureGroup = new ListViewGroup("Garvavia Secure Protocols", HorizontalAlignment.Center);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddNewDeviceForm));
            AddDeviceButton = new Button();
            CancelAddButton = new Button();
            MachineProtocolsListView = new ListView();
            SuspendLayout();

            AddDeviceButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            AddDeviceButton.Location = new Point(511, 322);
            AddDeviceButton.Name = "AddDeviceButton";
            AddDeviceButton.Size = new Size(84, 23);
            AddDeviceButton.TabIndex = 0;
            AddDeviceButton.Text = "Add Device";
            AddDeviceButton.UseVisualStyleBackColor = true;
            AddDeviceButton.Click += new EventHandler(AddDeviceButton_Click);

            CancelAddButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            CancelAddButton.Location = new Point(430, 322);
            CancelAddButton.Name = "CancelAddButton";
            CancelAddButton.Size = new Size(75, 23);
            CancelAddButton.TabIndex = 1;
            CancelAddButton.Text = "Cancel";
            CancelAddButton.UseVisualStyleBackColor = true;
            CancelAddButton.Click += new EventHandler(CancelAddButton_Click);

            MachineProtocolsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            localOnlyGroup.Header = "Local Only Protocols";
            localOnlyGroup.HeaderAlignment = HorizontalAlignment.Center;
            localOnlyGroup.Name = "LocalOnlyProtocolsListViewGroup";
            remoteOrLocalGroup.Header = "Remote or Local Protocols";
            remoteOrLocalGroup.HeaderAlignment = HorizontalAlignment.Center;
            remoteOrLocalGroup.Name = "RemoteOrLocalProtocolsListViewGroup";
            secureGroup.Header = "Garvavia Secure Protocols";
            secureGroup.HeaderAlignment = HorizontalAlignment.Center;
            secureGroup.Name = "SecureProtocolsListViewGroup";
            MachineProtocolsListView.Groups.AddRange(new ListViewGroup[] { localOnlyGroup, remoteOrLocalGroup, secureGroup });
            MachineProtocolsListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            MachineProtocolsListView.Location = new Point(13, 13);
            MachineProtocolsListView.MultiSelect = false;
            MachineProtocolsListView.Name = "MachineProtocolsListView";
            MachineProtocolsListView.Size = new Size(582, 303);
            MachineProtocolsListView.TabIndex = 2;
            MachineProtocolsListView.UseCompatibleStateImageBehavior = false;
            MachineProtocolsListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(MachineProtocolsListView_ItemSelectionChanged);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(607, 357);
            Controls.Add(MachineProtocolsListView);
            Controls.Add(CancelAddButton);
            Controls.Add(AddDeviceButton);
            DoubleBuffered = true;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "AddNewDeviceForm";
            Text = "Add New Device...";
            Load += new EventHandler(AddNewDeviceForm_Load);
            ResumeLayout(false);
        }
    }
}
