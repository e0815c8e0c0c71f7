/*
 * Wraps one DeviceConfiguration for editing inside EmailServiceManagerModel: each property reads
 * or writes the wrapped settings and then raises change events. Name, protocol and deletion
 * changes raise their own event first and then the general MachineSettingsChanged event, so a
 * listener on the general event sees every change. Validity checks go to the parent model. The
 * protocol must be a key in its plugin table, and the name must pass its name rule. The deletion
 * flag lives only here, and the parent uses it to leave the entry out when saving.
 */
using System;
using Garvavia.EmailService.Plugins.Configurations;

namespace Garvavia.EmailService.Manager
	{
	public class DeviceEntry
		{

		public delegate void MachineEntryEvent(DeviceEntry machine);
		public event EventHandler<DeviceEventArgs> MachineSettingsChanged;
		public event EventHandler<DeviceEventArgs> DeviceNameChanged;
		public event EventHandler<DeviceEventArgs> DeviceProtocolChanged;
		public event EventHandler<DeviceEventArgs> DeviceDeletedChanged;

		/// <summary>
		/// Every setter ends up here, either directly or through the specific On… methods below.
		/// The null check means raising the event with no subscribers does nothing rather than
		/// throwing.
		/// </summary>
		void OnMachineSettingsChanged()
			{
			if (MachineSettingsChanged != null)
				{
				MachineSettingsChanged(this, new DeviceEventArgs(this));
				}
			}

		/// <summary>
		/// The specific event fires before the general one, so DeviceNameChanged handlers run
		/// before settings listeners react to the same change.
		/// </summary>
		void OnDeviceNameChanged()
			{
			if (this.DeviceNameChanged != null)
				{
				DeviceNameChanged(this, new DeviceEventArgs(this));
				}
			this.OnMachineSettingsChanged();
			}

		void OnMachineProtocolChanged()
			{
			if (DeviceProtocolChanged != null)
				{
				DeviceProtocolChanged(this, new DeviceEventArgs(this));
				}
			this.OnMachineSettingsChanged();
			}

		void OnMachineDeletedChanged()
			{
			if (this.DeviceDeletedChanged != null)
				{
				DeviceDeletedChanged(this, new DeviceEventArgs(this));
				}
			this.OnMachineSettingsChanged();
			}

        #region Member Variables
        DeviceConfiguration m_MachineSettings = null;
		/// <summary>
		/// This flag is kept outside the DeviceConfiguration, so marking an entry deleted leaves
		/// the wrapped settings untouched. SaveConfiguration filters entries on this flag.
		/// </summary>
		bool m_Deleted = false;
		EmailServiceManagerModel m_Parent;
		#endregion
		#region Public Properties
		/// <summary>
		/// Every property that reads m_MachineSettings needs a non-null settings object. If
		/// DeviceSettings is set to null, these accessors throw NullReferenceException.
		/// </summary>
		public bool Disabled
			{
			get
				{
				return m_MachineSettings.Disabled;
				}
			set
				{
				m_MachineSettings.Disabled = value;
				this.OnMachineSettingsChanged();
				}
			}
		/// <summary>
		/// True when the parent's plugin table has no factory keyed by this protocol, for example a
		/// configured protocol whose plugin did not load. A null Protocol makes ContainsKey throw.
		/// </summary>
		public bool InvalidProtocol
			{
			get
				{
				return !m_Parent.Plugins.ContainsKey(this.Protocol);
				}
			}
		/// <summary>
		/// Delegates to the parent, which rejects a blank name or a name shared with another entry.
		/// </summary>
		public bool InvalidName
			{
			get
				{
				return !m_Parent.NameIsValid(this);
				}
			}

		public bool Deleted
			{
			get
				{
				return m_Deleted;
				}
			set
				{

				// The event is raised even when the value does not change; the same is true of
				// every setter in this class.
				m_Deleted = value;
				this.OnMachineDeletedChanged();
				}
			}

		public DeviceConfiguration DeviceSettings
			{
			get
				{
				return m_MachineSettings;
				}
			set
				{
				m_MachineSettings = value;
				OnMachineSettingsChanged();
				}
			}

		public string Protocol
			{
			get
				{
				return m_MachineSettings.Protocol;
				}
			set
				{
				m_MachineSettings.Protocol = value;
				this.OnMachineProtocolChanged();
				}
			}

		public string DeviceName
			{
			get
				{
				return m_MachineSettings.DeviceName;
				}
			set
				{
				m_MachineSettings.DeviceName = value;
				this.OnDeviceNameChanged();
				}
			}

		public string Notes
			{
			get
				{
				return m_MachineSettings.Notes;
				}
			set
				{
				m_MachineSettings.Notes = value;
				this.OnMachineSettingsChanged();
				}
			}

		public string LogPath
			{
			get
				{
				return m_MachineSettings.LogPath;
				}
			set
				{
				m_MachineSettings.LogPath = value;
				this.OnMachineSettingsChanged();
				}
			}
        #endregion

        #region Ctor

        /// <summary>
        /// Stores the settings reference that is passed in, so edits made through this entry act on
        /// that same object.
        /// </summary>
        public DeviceEntry(DeviceConfiguration machine, EmailServiceManagerModel parent)
			{
			m_MachineSettings = machine;
			m_Parent = parent;
			}

        #endregion
    }

    /// <summary>
    /// Carries the entry that an event concerns; the model also uses it for its selection and
    /// addition events.
    /// </summary>
    public class DeviceEventArgs : EventArgs
        {
        public DeviceEntry Device { get; set; }

        public DeviceEventArgs(DeviceEntry machine)
            {
            Device = machine;
            }
        }
    }
