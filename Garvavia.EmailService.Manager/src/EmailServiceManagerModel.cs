/*
 * Holds the editor state for an email service configuration. That state is the configuration
 * passed to the constructor, license settings read at construction, plugin factories and their
 * config controls keyed by plugin name, and one DeviceEntry per configured device. Plugins should
 * be loaded with LoadAllPluginsInSubDirectories before BuildDeviceEntryCollection, because
 * building disables any device whose protocol has no loaded factory, as well as devices beyond the
 * licensed count. New devices get a generated unused name and go into both the configuration and
 * the entry list. SaveConfiguration writes back only entries not marked deleted, then logs the
 * save if the service log is enabled.
 */
using Garvavia.EmailService.Framework;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.EmailService.Plugins.Controls;
using Garvavia.Framework;
using Garvavia.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Garvavia.EmailService.Manager
	{
	public class EmailServiceManagerModel
		{
        #region Member variables

		Garvavia.EmailService.Framework.Configurations.EmailServiceConfiguration m_Config;
		LicenseSettings m_LicenseSettings;
		// Plugin Data
		Dictionary<string, IConfig> m_PluginControls = new Dictionary<string, IConfig>();
		/// <summary>
		/// Keyed by the PluginInformation.Name each factory reports. DeviceEntry.InvalidProtocol
		/// and BuildDeviceEntryCollection look up device protocols here, so a protocol string must
		/// match that name exactly (case-sensitive default comparer).
		/// </summary>
		Dictionary<string, IPluginFactory> m_Plugins = new Dictionary<string, IPluginFactory>();

		// Validity/Stats Data
		string m_ErrorMessages = string.Empty;
		/// <summary>
		/// Entries marked deleted stay in this list; deletion only takes effect at save. List order
		/// matters to the license check in ShouldBeLockedDisabled.
		/// </summary>
		List<DeviceEntry> m_DevicesInConfiguration = new List<DeviceEntry>();
		/// <summary>
		/// Numeric suffix for generated device names. It only ever increases, so numbers freed by
		/// deleting a device are not handed out again.
		/// </summary>
		uint m_LastDeviceIndexAdded = 0;

		DeviceEntry m_CurrentDeviceSelection = null;
		#endregion
		/// <summary>
		/// License settings are fetched once here, and the wrapper is disposed at the end of the
		/// using block.
		/// </summary>
		public EmailServiceManagerModel( ref EmailServiceConfiguration config )
			{
            using (LicenseWrapper licenseFetch = new LicenseWrapper(Products.EmailService))
                {
				this.m_LicenseSettings = licenseFetch.GetLicenseSettings(false);
                }
			m_Config = config;
            }

        #region Public Members
        public LicenseSettings Licensing
			{
			get
				{
				return m_LicenseSettings;
				}

			set
				{
				m_LicenseSettings = value;
				}
			}

		/// <summary>
		/// The getter uses `as`, so it yields null if the stored details do not implement the
		/// database interface. The setter casts directly and throws InvalidCastException for any
		/// other type.
		/// </summary>
		public Garvavia.Database.IConnectionDetails ConnectionDetails
			{
			get
				{
				return m_Config.ConnectionDetails as Garvavia.Database.IConnectionDetails;
				}

			set
				{
				m_Config.ConnectionDetails = (Garvavia.EmailService.Framework.Configurations.ConnectionDetails)value;
				}
			}

		public EmailServerDetails EmailServerDetails
			{
			get
				{
				return m_Config.EmailServerDetails;
				}

			set
				{
				m_Config.EmailServerDetails = value;
				}
			}

		public bool ServiceLogEnabled
			{
			get
				{
				return m_Config.ServiceLogEnabled;
				}

			set
				{
				m_Config.ServiceLogEnabled = value;
				}
			}


		public string ServiceLogPath
			{
			get
				{
				return m_Config.ServiceLogPath;
				}

			set
				{
				m_Config.ServiceLogPath = value;
				}
			}

		public bool TraceLogEnabled
			{
			get
				{
				return m_Config.TraceLogEnabled;
				}

			set
				{
				m_Config.TraceLogEnabled = value;
				}
			}


		public string TraceLogPath
			{
			get
				{
				return m_Config.TraceLogPath;
				}

			set
				{
				m_Config.TraceLogPath = value;
				}
			}

		public string ErrorMessages
			{
			get
				{
				return m_ErrorMessages;
				}

			set
				{
				m_ErrorMessages = value;
				}
			}

		public List<DeviceEntry> DevicesInConfiguration
			{
			get
				{
				return m_DevicesInConfiguration;
				}

			}

		public Dictionary<string, IPluginFactory> Plugins
			{
			get
				{
				return m_Plugins;
				}

			set
				{
				m_Plugins = value;
				}
			}

		public Dictionary<string, IConfig> PluginControls
			{
			get
				{
				return m_PluginControls;
				}

			set
				{
				m_PluginControls = value;
				}
			}

        /// <summary>
        /// Setting null clears the selection without raising DeviceSelected. Any non-null value
        /// raises it, even if the same entry is selected again.
        /// </summary>
        public DeviceEntry CurrentDeviceSelection
            {
            get
                {
                return m_CurrentDeviceSelection;
                }

            set
                {
                m_CurrentDeviceSelection = value;
                if (m_CurrentDeviceSelection != null)
                    {
                    OnDeviceSelected();
                    }
                }
            }

		/// <summary>
		/// Validity here is decided by device names alone.
		/// </summary>
		public bool ValidConfiguration
			{
			get
				{
				return AllDeviceNamesValid;
				}
			}

		/// <summary>
		/// Scans non-deleted entries in order and stops at the first name already seen or the first
		/// empty name. For example, live names A, B, A give false at the third entry, while A plus
		/// a deleted A gives true because deleted entries are skipped entirely.
		/// </summary>
		public bool AllDeviceNamesValid
			{
			get
				{
                List<string> deviceNames = new List<string>();
                bool hasDuplicateName = false;
                bool hasBlankName = false;
                foreach (DeviceEntry device in m_DevicesInConfiguration)
                    {
                    if (!device.Deleted)
                        {
                        if (deviceNames.Contains(device.DeviceName))
                            {
                            hasDuplicateName = true;
                            break;
                            }

                        if (device.DeviceName == "")
                            {
                            hasBlankName = true; 
                            break;
                            }

                        deviceNames.Add(device.DeviceName);
                        }

                    }

                if (hasDuplicateName || hasBlankName)
                    {
                    return false;
                    }

                return true;
				}
			}

		/// <summary>
		/// True as soon as any entry is found marked deleted; an empty list gives false.
		/// </summary>
		public bool HasDeletedItems
			{
			get
				{
				foreach (DeviceEntry dev in m_DevicesInConfiguration)
					{
					if (dev.Deleted == true)
						{
						return true;
						}
					}

				return false;
				}
			}

        public bool SettingsSaved
            {
            get
                {
                return m_Config.ScriptSaved;
                }
            }

        public string SavePath
            {
            get
                {
                return m_Config.ScriptPath;
                }
            }

		/// <summary>
		/// Advances the counter past any name already used in the configuration's machine list. For
		/// example, with New Device0 and New Device1 present and the counter at 0, it returns 2.
		/// Only m_Config.Machines is checked, not the entry list.
		/// </summary>
		uint LastDeviceIndexAdded
			{
			get
				{
				while (ContainsDeviceName("New Device" + m_LastDeviceIndexAdded))
					{
					m_LastDeviceIndexAdded++;
					}
				return m_LastDeviceIndexAdded;
				}
			}
		#endregion

		#region Events
		public event EventHandler SettingsChanged;
        public event EventHandler<DeviceEventArgs> DeviceSelected;
        public event EventHandler<DeviceEventArgs> DeviceAdded;
        /// <summary>
        /// Reports a message with a step count out of a total. A total of 0 marks the search phase,
        /// before the number of plugins is known.
        /// </summary>
        public delegate void ProgressChange(string progressMessage, int progressIndex, int progressTotal);

        public event ProgressChange LoadingProgressChange;
        public delegate void LoadingCompleteDelegate();
        public event LoadingCompleteDelegate LoadingComplete;

        /// <summary>
        /// Each raise helper checks for subscribers first, so an event with none is skipped.
        /// </summary>
        void OnProgressChange(string progressMessage, int count, int total)
            {
            if (LoadingProgressChange != null)
                {
                LoadingProgressChange(progressMessage, count, total);
                }
            }

        void OnLoadingComplete()
            {
            if (LoadingComplete != null)
                {
                LoadingComplete();
                }
            }

        void OnSettingsChanged()
			{
			if (SettingsChanged != null)
				{
				SettingsChanged(this, new EventArgs());
				}
			}

        void OnDeviceSelected()
            {

            if (DeviceSelected != null)
                {
                DeviceSelected(this, new DeviceEventArgs(this.CurrentDeviceSelection));
                }
            }

        /// <summary>
        /// Every addition also counts as a settings change, so SettingsChanged follows DeviceAdded.
        /// </summary>
        void OnDeviceAdded(DeviceEntry machine)
            {
            if (DeviceAdded != null)
                {
                DeviceAdded(this, new DeviceEventArgs(machine));
                }
            OnSettingsChanged();
            }
        #endregion

        #region Methods

        /// <summary>
        /// Appends to the existing list without clearing it. An entry is disabled when the list
        /// already holds MachineCount entries, e.g. the third device with MachineCount 2, since 2
        /// &gt;= 2. It is also disabled when its protocol has no loaded plugin. Disabling writes
        /// into that device's settings.
        /// </summary>
        public void BuildDeviceEntryCollection()
			{
			foreach (DeviceConfiguration mc in m_Config.Machines)
				{
				DeviceEntry me = new DeviceEntry(mc, this);
				if (m_DevicesInConfiguration.Count >= m_LicenseSettings.MachineCount)
					{
					me.Disabled = true;
					}
				if (!m_Plugins.ContainsKey(me.Protocol))
					{
					me.Disabled = true;
					}
				m_DevicesInConfiguration.Add(me);
				}
			}

		bool ContainsDeviceName(string name)
			{
			foreach (DeviceConfiguration mc in m_Config.Machines)
				{
				if (mc.DeviceName == name)
				{
				return true;
                    }
				}
			return false;
			}

		/// <summary>
		/// The no-errors resource text acts as a placeholder: the first real error replaces it, and
		/// later errors are appended on new lines.
		/// </summary>
		void AddErrorMessage(string errorMessage)
			{
			if (this.ErrorMessages == Properties.Resources.NoErrorsMessage)
				{
				this.ErrorMessages = errorMessage;
				}
			else
				{
				this.ErrorMessages = this.ErrorMessages + "\r\n" + errorMessage;
				}
			}

		/// <summary>
		/// Each pass takes the next unused generated name and then steps the counter past it. The
		/// loop repeats with a new name until m_Config.Add accepts the settings.
		/// </summary>
		public DeviceEntry CreateNewMachine(string protocol)
			{
			DeviceConfiguration mc  = new DeviceConfiguration();
			mc.Protocol = protocol;

            
            do
                {
                mc.DeviceName = "New Device" + this.LastDeviceIndexAdded;
				m_LastDeviceIndexAdded++;
				}
			while (!m_Config.Add(mc));
			
            DeviceEntry me = new DeviceEntry(mc, this);
			// Setting Protocol through the entry raises its protocol and settings events. Nothing
			// can be subscribed yet because the entry was just created.
			me.Protocol = protocol;
			m_DevicesInConfiguration.Add(me);
            OnDeviceAdded(me);
            // Selection comes last, so DeviceSelected fires after DeviceAdded and SettingsChanged.
            this.CurrentDeviceSelection = me;

            return me;
			}

		/// <summary>
		/// Returns null instead of throwing when the factory, its protocol information or its
		/// config control is null, or when any step throws. Only a thrown error adds an error
		/// message. A later plugin reporting the same name replaces the earlier factory and
		/// control.
		/// </summary>
		IPluginFactory LoadPlugin(string directoryOfPlugin)
			{
			try
				{
				IPluginFactory pFact = PluginSystem.DynamicallyLoadPlugin(directoryOfPlugin);
				if (pFact == null) return null;
				PluginInformation pi = pFact.GetProtocolInformation();
				if (pi == null) return null;
				IConfig config = pFact.GetConfigControl();
				if (config == null) return null;

				if (!this.m_PluginControls.ContainsKey(pi.Name))
					{
					this.m_PluginControls.Add(pi.Name, config);
					}
				else
					{
					this.m_PluginControls[pi.Name] = config;
					}

				if (!this.m_Plugins.ContainsKey(pi.Name))
					{
					this.m_Plugins.Add(pi.Name, pFact);
					}
				else
					{
					this.m_Plugins[pi.Name] = pFact;
					}
				return pFact;
				}
			catch (Exception ex)
				{
				this.AddErrorMessage(string.Format(Properties.Resources.ErrorPluginLoad, directoryOfPlugin, ex.Message));
				return null;
				}
			}

		/// <summary>
		/// Progress runs over paths + 1 steps, with step 1 used for the start. Three paths, for
		/// example, give 1/4, then 2/4, 3/4 and 4/4 as each plugin is tried. With no paths, the
		/// error text is replaced outright and loading completes early.
		/// </summary>
		public void LoadAllPluginsInSubDirectories(string parentDirectoryOfPlugins)
			{
			string result = string.Empty;
            OnProgressChange("Searching for plugins...", 0, 0);
            List<string> paths = PluginSystem.FindPluginPaths(parentDirectoryOfPlugins, out result);
            if (paths.Count == 0)
                {
                m_ErrorMessages = "No plugins found";
                OnProgressChange(m_ErrorMessages, 1, 1);
                OnLoadingComplete();
                return;
                }

			// An empty search result resets the error text to the no-errors placeholder, which
			// AddErrorMessage then replaces on the first failure. A non-empty result is appended
			// to the existing text instead.
			if (string.IsNullOrWhiteSpace(result))
				{
				this.m_ErrorMessages = Properties.Resources.NoErrorsMessage;
				}
			else
				{
				this.m_ErrorMessages += "\r\n" + result;
				}

			OnProgressChange("Loading plugins.", 1, (paths.Count + 1));
			int count = 1;

			foreach (string path in paths)
				{
				IPluginFactory pluginFactory = LoadPlugin(path);
				// The count is raised before the null check, so failed plugins still advance the
				// progress.
				count++;
                if (pluginFactory == null)
                    {
                    OnProgressChange(string.Format("Failed to load plugin: {0}", Path.GetFileNameWithoutExtension(path)), count, (paths.Count + 1));
                    continue;
                    }

				// LoadPlugin already rejected a null protocol information, and this asks the
				// factory for it a second time.
				PluginInformation pi = pluginFactory.GetProtocolInformation();
				if (pi == null)
                    {
                    OnProgressChange(string.Format("Failed to load plugin: {0}", Path.GetFileNameWithoutExtension(path)), count, (paths.Count + 1));

					continue;
                    }

                OnProgressChange(string.Format("Plugin {0} Loaded.", pi.Name), count, (paths.Count + 1));
                }

            OnLoadingComplete();
			}

        /// <summary>
        /// Counts entries sharing the name, the given entry included, so more than one match means
        /// a duplicate. A deleted entry is compared against all entries, deleted or not; a live
        /// entry only against live entries.
        /// </summary>
        public bool NameIsDuplicate(DeviceEntry machine)
            {

            List<string> deviceNames = new List<string>();
            if (machine.Deleted)
                {
                foreach(DeviceEntry device in this.m_DevicesInConfiguration)
                    {
                    if (device.DeviceName == machine.DeviceName)
                        {
                        deviceNames.Add(device.DeviceName);
                        }
                    }
                }
            else
                {
                foreach (DeviceEntry device in this.m_DevicesInConfiguration)
                    {
                    if (device.DeviceName == machine.DeviceName && !device.Deleted)
                        {
                        deviceNames.Add(device.DeviceName);
                        }
                    }
                }

            if (deviceNames.Count > 1)
                {
                return true;
                }
            return false;
            }

        /// <summary>
        /// For example, a live entry named A with another live A returns false, and so does an
        /// empty name. A lone live A returns true.
        /// </summary>
        public bool NameIsValid(DeviceEntry machine)
			{
			if (machine.DeviceName != "" && !NameIsDuplicate(machine))
				{
				return true;
				}
			return false;
			}

		/// <summary>
		/// Returns each live entry whose name appeared earlier among live entries, plus the first
		/// holder of that name, added once. For example, live A1, B, A2, A3 yields A2, A1, A3.
		/// </summary>
		public List<DeviceEntry> MachinesWithDuplicateNames()
			{
			Dictionary<string, DeviceEntry> names = new Dictionary<string, DeviceEntry>();
			List<DeviceEntry> badNames = new List<DeviceEntry>();

            
            foreach (DeviceEntry machine in m_DevicesInConfiguration)
				{
				
				if (names.ContainsKey(machine.DeviceName) && !machine.Deleted)
					{
					badNames.Add(machine);
					DeviceEntry dupe = names[machine.DeviceName];
					if (!badNames.Contains(dupe))
						{
                        badNames.Add(dupe);
                        }
					}
                else if (!machine.Deleted)
					{
					names.Add(machine.DeviceName, machine);
                    }

                }

            return badNames;
            }

        /// <summary>
        /// The configuration's machine list is replaced by the settings of live entries, in list
        /// order. Deleted entries remain in the model's own list after saving, and the log entry is
        /// written whatever SaveScript returns.
        /// </summary>
        public bool SaveConfiguration()
			{
			List<DeviceConfiguration> deviceConfigs = new List<DeviceConfiguration>();
			foreach (DeviceEntry machine in m_DevicesInConfiguration)
				{
				if (!machine.Deleted)
					{
					deviceConfigs.Add(machine.DeviceSettings);
					}
				}
			m_Config.Machines = deviceConfigs;

			var result = m_Config.SaveScript();
			this.WriteSettingsChangeLogEntry();
            return result;
            }

		void WriteSettingsChangeLogEntry()
			{
			if (!m_Config.ServiceLogEnabled)
				{
				return;
                }
			FileLog log = new FileLog(m_Config.ServiceLogPath);
			// Skipped when the service log is off.
			log.WriteEntry("Settings file saved", EventLogEntryType.Information);
			}

		/// <summary>
		/// Decides by position in the entry list, not by enabled state. With MachineCount 2,
		/// indexes 0 and 1 give false and index 2 onward give true. An item not in the list has
		/// index -1 and so gives false.
		/// </summary>
		public Boolean ShouldBeLockedDisabled(DeviceEntry item)
			{
			var entryIndex = this.m_DevicesInConfiguration.IndexOf(item);

			if (entryIndex >= m_LicenseSettings.MachineCount)
				return true;

			return false;
			}
        #endregion
    }
	}
