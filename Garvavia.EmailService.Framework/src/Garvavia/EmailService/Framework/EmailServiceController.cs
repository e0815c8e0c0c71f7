/*
 * Runs the email service from start to stop. OnStart sets up the event-log and text-log sinks,
 * loads the configuration and checks the license. It then loads protocol plugin factories, starts
 * a queued file logger, the email sender and the database processor, builds one terminal per
 * enabled configured machine and connects them. Terminals report back through events: log messages
 * are queued to the file-logger thread, valid email requests become MailMessage objects queued to
 * the EmailProcessor, and database results are routed back to the terminal by its position.
 * m_Machines holds one slot per enabled configuration entry, null for a failure, and StartAll,
 * DisconnectAllTerminals and the query handler all rely on that layout. A background heartbeat
 * thread rechecks the license and can stop the service and exit the process, while OnStop
 * disconnects terminals before stopping the logger, emailer and database.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Mail;
using System.Net;
using System.Security.Principal;
using System.Threading;
using Garvavia.Configuration;
using Garvavia.EmailService.Framework.Configurations;
using Garvavia.EmailService.Framework.Database;
using Garvavia.EmailService.Plugins;
using Garvavia.EmailService.Plugins.Configurations;
using Garvavia.Framework;
using Garvavia.Logging;
using Garvavia.Threading;
using Garvavia.EmailService.Plugins.Database;
using Garvavia.Security;
using Environment = System.Environment;

namespace Garvavia.EmailService.Framework {

    /// <summary>
    /// Class that manages the plugins and machine. 
    /// </summary>
    public class EmailServiceController {

        // data variables

        /// <summary>
        /// Used to hold the list of terminals being started.
        /// Machine ID's are based on the terminal's position in this list.
        /// This does mean that a terminal can not be removed from this list. 
        /// Terminals can be disabled within the configuration to prevent them from connecting.
        /// </summary>
        private List<ITerminal> m_Machines = new List<ITerminal>();

        /// <summary>
        /// List of text logs that failed to load.
        /// </summary>
        private List<string> m_FailedTextLogs = new List<string>();

        /// <summary>
        /// Used to keep the heart beat checking thread alive.
        /// </summary>
        private bool m_LicenseContinueFlag = true;

        /// <summary>
        /// Thread that checks the license.
        /// </summary>
        private Thread m_LicenseHeartBeatThread = null;

        /// <summary>
        /// Service configuration.
        /// </summary>
        private EmailServiceConfiguration m_Config = new EmailServiceConfiguration();

        /// <summary>
        /// Licensing settings licence type.
        /// </summary>
        private LicenseSettings m_LicenseSettings = new LicenseSettings();

        /// <summary>
        /// List of directories containing plugins.
        /// </summary>
        private Dictionary<string, string> m_PluginPaths = new Dictionary<string, string>();

        /// <summary>
        /// List of protocol plugins.
        /// </summary>
        private Dictionary<string, IPluginFactory> m_Plugins = new Dictionary<string, IPluginFactory>();
        
        /// <summary>
        /// Logging system.
        /// </summary>
        private LogSystem m_Logging = new LogSystem();
        
        /// <summary>
        /// Processor of the email messages.
        /// </summary>
        private EmailProcessor m_Emailer = new EmailProcessor();
        
        /// <summary>
        /// Per Device Threaded File logger.
        /// </summary>
        private ProcessQueue<GarvaviaFileLoggerMessageEventArgs> m_PerMachineFileLogger = null;
        
        /// <summary>
        /// Database processor.
        /// </summary>
        private DatabaseProcessor m_DatabaseProcessor = null;

        /// <summary>
        /// License Information.
        /// </summary>
        public LicenseSettings m_LicenseInfo = new LicenseSettings();

        /// <summary>
        /// Service stop message placed within the module configuration file.
        /// </summary>
        private string m_ServiceStopMessage = "Service Stopped";

        /// <summary>
        /// Service start message placed within the module configuration file.
        /// </summary>
        private string m_ServiceStartMessage = "Service Started";

        #region Events

        /// <summary>
        /// An event from the service.
        /// </summary>
        public event EventHandler<DeviceLogEventArgs> EmailServiceLog;

        /// <summary>
        /// A successfully sent email message.
        /// </summary>
        public event EventHandler<EmailMessageEventArgs> EmailMessage;

        #endregion

        #region Properties

        /// <summary>
        /// Service stop message (placed within the .mod configuration file).
        /// </summary>
        public string ServiceStopMessage {
            get {
                return m_ServiceStopMessage;
            }
            set {
                // The stop text is queued for each loaded machine by DisconnectAllTerminals and
                // written to the main log last in OnStop, so a value set before OnStop is what
                // both show.
                m_ServiceStopMessage = value;
            }
        }

        /// <summary>
        /// Service start message (placed within the .mod configuration file).
        /// </summary>
        public string ServiceStartMessage {
            get {
                return m_ServiceStartMessage;
            }
            set {
                // Read by LogPerMachineStartMessage for each loaded machine and by
                // LicenseHeartBeat when it decides on the thirty-minute test-mode shutdown.
                m_ServiceStartMessage = value;
            }
        }

        /// <summary>
        /// Terminals.
        /// </summary>
        public List<ITerminal> Machines {
            get {
                return m_Machines;
            }
            set {
                // Positions in this list map to configuration entries as described on m_Machines;
                // a list assigned here must keep that layout for StartAll, DisconnectAllTerminals
                // and query routing, and OnStart replaces it with a new list.
                m_Machines = value;
            }
        }

        /// <summary>
        /// Log system.
        /// </summary>
        public LogSystem Log {
            get {
                return m_Logging;
            }
            set {
                // Every log key registered in OnStart and TerminalFromConfig is held by this
                // LogSystem, and later writes look logs up by key, so a replacement set after
                // start must hold the same keys.
                m_Logging = value;
            }
        }

        /// <summary>
        /// Configuration.
        /// </summary>
        public EmailServiceConfiguration Config {
            get {
                return m_Config;
            }
            set {
                // OnStart replaces this through LoadAndHandleConfiguration, so a value set before
                // the service starts is discarded.
                m_Config = value;
            }
        }

        /// <summary>
        /// File logger.
        /// </summary>
        public ProcessQueue<GarvaviaFileLoggerMessageEventArgs> FileLogger {
            get {
                return m_PerMachineFileLogger;
            }
            set {
                // LoadLoggers creates a new queue and overwrites this; terminal_LogError posts
                // every device log message through this property.
                m_PerMachineFileLogger = value;
            }
        }

        #endregion

        #region Management

        /// <summary>
        /// Stops the DNC services, plugins, and logs.
        /// </summary>
        public void OnStop() {
            // With no configuration nothing was started, which also makes the OnStop call after a
            // failed configuration load return at once, because m_Config is then null.
            if (m_Config == null) {
                return;
            }

            try {

                //disconnect terminals first to ensure they log an stop message to the log systems.
                DisconnectAllTerminals();

                if (m_PerMachineFileLogger != null) {
                    //wait for the file logger to finish logging any last messages.
                    m_PerMachineFileLogger.Stop();
                }
                if (m_Emailer != null) {
                    m_Emailer.Stop();
                }
                if (m_DatabaseProcessor != null) {
                    m_DatabaseProcessor.Stop();
                }
                // Clearing m_LicenseContinueFlag asks LicenseHeartBeat to leave its loop; it reads
                // the flag once per pass, and each pass waits about 20 seconds in PumpingSleep, so
                // the join below allows roughly one pass.
                if (m_LicenseHeartBeatThread != null && m_LicenseHeartBeatThread.IsAlive) {
                    //join the thread for a short period of time, abort if greater than 20 seconds
                    m_LicenseContinueFlag = false;
                    if (!m_LicenseHeartBeatThread.Join(TimeSpan.FromSeconds(20))) {
                        m_LicenseHeartBeatThread.Abort();
                    }
                    // Cleared so that a second OnStop call skips this block.
                    m_LicenseHeartBeatThread = null;
                }
            }
            catch (Exception ex) {
                // An exception here skips the remaining stop steps, but the stop message below is
                // still written.
                m_Logging[LogSystem.EventLogKey].WriteEntry(ex.Message + "\r\n" + ex.StackTrace, EventLogEntryType.Error);
            }
            //notify service stop message, the reason for being last is if there was a file lock it should now be removed.
            m_Logging[LogSystem.MainTextLogKey].WriteEntry(m_ServiceStopMessage, EventLogEntryType.Error);
        }

        /// <summary>
        /// Loads the main configuration file and handles a failed load.
        /// </summary>
        private bool LoadAndHandleConfiguration() {
            // The lock is taken on the configuration object that exists before loading; the object
            // assigned inside is a different instance, and later lock(m_Config) calls lock on that
            // one.
            lock (m_Config) {
                m_Config = LoadConfiguration(Resources.SettingsSavePath);
                // LoadConfiguration returns null when the settings file does not exist; OnStart
                // then calls OnStop, which returns at once on the null configuration.
                if (m_Config == null) {
                    m_Logging[LogSystem.EventLogKey].WriteEntry(Resources.ErrorLoadingConfigurationFile, EventLogEntryType.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        /// <param name="startUpPath"></param>
        /// <param name="log"></param>
        public void OnStart(string startUpPath, EventLog log) {
            // A fresh list, so the slots built by LoadAllTerminalsFromConfiguration start at
            // position zero on each start.
            m_Machines = new List<ITerminal>();
            // Fixing the culture on this thread keeps numbers and dates formatted here in en-US
            // form, whatever the machine's regional settings are.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            //setup a default log listener to the Event Viewer.
            MultiLog events = new MultiLog();
            // The event-log key is registered first so that configuration and license failures
            // below have somewhere to be written.
            m_Logging[LogSystem.EventLogKey] = events;
            // A supplied EventLog sends entries to the Windows event log; without one, the same
            // entries go to a text file at a fixed path.
            if (log != null) {
                events.Logs.Add(new SystemEventSubLog(log));
            }
            else {
                events.Logs.Add(new FileLog(@"C:\Garvavia Software\Email Service\Logs\Email Service Event Replacement.log"));
            }

            try {
                if(!LoadAndHandleConfiguration()) {
                    OnStop();
                    return;
                }

                // Main-log writes fan out through this MultiLog to the service log and, when
                // enabled, the trace log, so one write to MainTextLogKey reaches both files.
                MultiLog generalMessages = new MultiLog();

                m_Logging[LogSystem.MainTextLogKey] = generalMessages;
                // IgnoreLog is the default trace sink, so writes to MainTraceLogKey are discarded
                // unless trace logging is enabled below.
                m_Logging[LogSystem.MainTraceLogKey] = new IgnoreLog();
                if (m_Config.ServiceLogEnabled) {
                    FileLog serviceLogTempHolder = new FileLog(m_Config.ServiceLogPath);
                    generalMessages.Logs.Add(serviceLogTempHolder);
                    //observe for when the log is written to by the device_LogError
                    if (!serviceLogTempHolder.CheckLogIsWritable()) {
                        // Unwritable paths are only collected here; they are reported together in
                        // one event-log entry after the terminals load.
                        m_FailedTextLogs.Add(m_Config.ServiceLogPath);
                    }
                }
                if (m_Config.TraceLogEnabled) {
                    FileLog serviceTraceLogTempHolder = new FileLog(m_Config.TraceLogPath);
                    generalMessages.Logs.Add(serviceTraceLogTempHolder);
                    // The trace file is both a member of the main MultiLog and the MainTraceLogKey
                    // sink, so it receives main messages as well as trace-only ones such as
                    // StartAll's connection messages.
                    m_Logging[LogSystem.MainTraceLogKey] = serviceTraceLogTempHolder;
                    //observe for when the log is written to by the device_LogError
                    if (!serviceTraceLogTempHolder.CheckLogIsWritable()) {
                        m_FailedTextLogs.Add(m_Config.TraceLogPath);
                    }
                }

                // The wrapper is disposed right after the settings are read; LicenseHeartBeat
                // opens its own wrapper for the repeated checks.
                using (LicenseWrapper beginTestLicenseInfoCheck = new LicenseWrapper(Products.EmailService)) {
                    m_LicenseSettings = beginTestLicenseInfoCheck.GetLicenseSettings(false);
                }

                // Without a valid license the service still starts, but RemoveAllButFirstMachine
                // runs on the configuration before LoadAllTerminalsFromConfiguration reads the
                // machine list, so any entry it removes never gets a terminal or a slot.
                if (!m_LicenseSettings.Valid) {
                    string message = "Running in Demo mode.";
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(message, EventLogEntryType.Error);
                    m_Logging[LogSystem.EventLogKey].WriteEntry(message, EventLogEntryType.Error);
                    m_Config.RemoveAllButFirstMachine();
                }

                if(!m_LicenseInfo.Valid && m_Machines.Count > 1) {
                    string message = "License information not found or invalid. Demo mode only allows a single device.";
                    m_Logging?[LogSystem.MainTextLogKey]?.WriteEntry(message, EventLogEntryType.Error);
                    m_Logging?[LogSystem.EventLogKey]?.WriteEntry(message, EventLogEntryType.Error);
                    OnStop();
                    return;
                }

                // WindowsIdentity.GetCurrent gives the account this process runs under; its name
                // is logged next to the version so that permission failures on logs or the
                // registry can be matched to an account.
                WindowsIdentity currentUser = WindowsIdentity.GetCurrent();

                m_Logging[LogSystem.MainTextLogKey].WriteEntry(m_ServiceStartMessage, EventLogEntryType.Error);
                // GetVersionInformation returns an empty string when the manager executable is not
                // in startUpPath, and the line then shows no version.
                m_Logging[LogSystem.MainTextLogKey].WriteEntry($"Garvavia Email Service Version: {GetVersionInformation(startUpPath)}", EventLogEntryType.Error);
                if (currentUser != null) {
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry("User is: " + currentUser.Name, EventLogEntryType.Error);
                }

                m_Logging[LogSystem.MainTextLogKey].WriteEntry("----------- Loading Plugins -----------", EventLogEntryType.Error);

                // Plugins must be loaded before terminals, because TerminalFromConfig looks up
                // each machine's protocol in m_Plugins.
                LoadPlugins(startUpPath);

                // LoadLoggers must run before terminals load, because LoadTerminal queues a start
                // message through m_PerMachineFileLogger, which is null until this call.
                LoadLoggers();

                // A missing mail host ends start-up here, after plugins and the file logger are
                // running but before the database, heartbeat thread and terminals exist; OnStop is
                // not called on this path.
                if (!InitializeEmailer()) {
                    return;
                }

                // The database processor must exist before terminals load, because LoadTerminal
                // passes it to each terminal's LoadSettings.
                InitializeDatabase();

                // The heartbeat thread starts before terminals connect, so its thirty-minute demo
                // limit counts from this point.
                StartLicenseHeartBeatThread();

                m_Logging[LogSystem.MainTextLogKey].WriteEntry("----------- Loading Machines -----------", EventLogEntryType.Error);
                LoadAllTerminalsFromConfiguration();

                // m_FailedTextLogs also holds per-machine paths added by TerminalFromConfig, so
                // this one entry lists every unwritable log found during start-up.
                if (m_FailedTextLogs.Count != 0) {
                    string message = "Some text logs failed the creation process.\r\nCheck folder/file permission for this user for these files: " + string.Join(",", m_FailedTextLogs) + "\r\n";
                    m_Logging[LogSystem.EventLogKey].WriteEntry(message, EventLogEntryType.Error);
                }
                // StartAll connects each loaded terminal in list order, with half a second between
                // them.
                StartAll();
            }
            catch (Exception ex) {
                // Any exception during start-up is logged to the event log and start-up stops
                // there; parts already started stay running.
                m_Logging[LogSystem.EventLogKey].WriteEntry(ex.Message + "\r\n" + ex.StackTrace, EventLogEntryType.Error);
            }
        }
        #endregion

        #region Load Plugins

        /// <summary>
        /// Loads the terminal plugin. Returns true if everything loaded correctly.
        /// Note that the terminal will still be added to the machines collection and will retain the same machine ID (i.e. position in the machines list).
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="config"></param>
        /// <param name="machineID">For the machine.</param>
        /// <returns></returns>
        private bool LoadTerminal(ITerminal terminal , DeviceConfiguration config, uint machineID) {
            bool success = false;

            try {
                // LoadSettings receives the database processor and the configuration index;
                // terminal_LogError and m_DatabaseProcessor_QueryProcessed treat the MachineID
                // they receive as that index.
                success = terminal.LoadSettings(config, m_DatabaseProcessor , machineID);
                if (success) {
                    m_Machines.Add(terminal);
                    // Handlers are attached only to terminals that loaded; a failed machine has no
                    // handlers and sits in its slot as null.
                    terminal.LogError += new EventHandler<DeviceLogEventArgs>(terminal_LogError);
                    terminal.SendEmail += new EventHandler<EmailMessageEventArgs>(terminal_SendEmail);
                    string logMsg = string.Format("Successfully loaded machine '{0}'", config.DeviceName);
                    // The start message is queued for the file-logger thread, while the three
                    // writes below go straight to the main, per-machine and trace logs from this
                    // thread.
                    LogPerMachineStartMessage(machineID);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(logMsg, EventLogEntryType.Error);
                    m_Logging[config.LogPath].WriteEntry(logMsg, EventLogEntryType.Error);
                    m_Logging["Trace - " + config.LogPath].WriteEntry(logMsg, EventLogEntryType.Error);
                }
                else {
                    // A null placeholder keeps this machine's position in m_Machines, so later
                    // machines stay in line with their configuration entries. Everything that walks
                    // m_Machines must therefore allow null entries.
                    m_Machines.Add(null);
                    string logMsg = string.Format(Resources.ErrorMachineFailedToLoad, config.DeviceName);
                    m_Logging[LogSystem.EventLogKey].WriteEntry(logMsg, EventLogEntryType.Error);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(logMsg, EventLogEntryType.Error);
                    m_Logging[config.LogPath].WriteEntry(logMsg, EventLogEntryType.Error);
                    m_Logging["Trace - " + config.LogPath].WriteEntry(logMsg, EventLogEntryType.Error);
                }
            }
            catch (Exception caught) {
                // The resource format receives the device name, the exception message and the
                // stack trace.
                string logMsg = string.Format(Resources.ErrorTerminalFailedToLoadException, config.DeviceName, caught.Message, caught.StackTrace);
                m_Logging[LogSystem.EventLogKey].WriteEntry(logMsg, EventLogEntryType.Error);
                m_Logging[LogSystem.MainTextLogKey].WriteEntry(logMsg, EventLogEntryType.Error);
                m_Logging[config.LogPath].WriteEntry(logMsg, EventLogEntryType.Error);
                m_Logging["Trace - " + config.LogPath].WriteEntry(logMsg, EventLogEntryType.Error);
                // An exception adds nothing to m_Machines here; LoadAllTerminalsFromConfiguration
                // adds the placeholder, so later machines keep their positions.
                return false;
            }
            return success;
        }

        /// <summary>
        /// Starts a thread to check if the license is okay.
        /// </summary>
        public void StartLicenseHeartBeatThread() {
            Thread license = new Thread(LicenseHeartBeat);
            // The thread runs as STA, and PumpingSleep pumps Windows messages on it while it
            // waits.
            license.SetApartmentState(ApartmentState.STA);
            license.Name = "Email Service watcher thread.";
            // As a background thread it does not keep the process alive once the foreground
            // threads end.
            license.IsBackground = true;
            license.Start();
        }

        /// <summary>
        /// Pumps windows messages for a specific amount of time.
        /// </summary>
        private void PumpingSleep(int sleepInSeconds) {
            // Each pass pumps pending Windows messages with Application.DoEvents and then sleeps
            // 100 ms, so a 20-second wait takes about 200 passes.
            DateTime msgStartTime = DateTime.Now;
            bool doPump = true;
            do {
                System.Windows.Forms.Application.DoEvents();
                // TimeSpan.Seconds is the seconds part of the elapsed time, from 0 to 59, which
                // equals the whole elapsed seconds for the 20-second waits used here.
                int secondsPassed = (DateTime.Now - msgStartTime).Seconds;
                if (secondsPassed < sleepInSeconds) {
                    Thread.Sleep(100);
                }
                else {
                    doPump = false;
                }
            } while (doPump);
        }

        /// <summary>
        /// Terminal has been and error. Log the error.
        /// 
        /// All logging occurs here.
        /// </summary>
        void terminal_LogError(object sender, Garvavia.EmailService.Plugins.DeviceLogEventArgs e) {
            // Runs on whatever thread the terminal raises LogError from; it only builds a queue
            // item, and the file write happens later on the file-logger thread in
            // m_PerDeviceFileLogger_ProcessItem.
            GarvaviaFileLoggerMessageEventArgs logThis = new GarvaviaFileLoggerMessageEventArgs();
            logThis.LogMessageReceived = e.Message;
            // MachineID is the configuration index passed to LoadSettings, so it selects this
            // machine's log path and protocol name below.
            logThis.MachineID = (uint)e.MachineID;
            logThis.ReceivedAt = DateTime.Now;
            logThis.MessageReceived = e.Message;
            // A severity of "Trace" later sends the message only to the trace log.
            logThis.Severity = e.LogSeverity;
            // The configuration is read under its lock because handlers on other threads read it
            // too.
            lock (m_Config) {
                logThis.FilePath = m_Config[e.MachineID].LogPath;
                logThis.ProtocolName = m_Config[e.MachineID].Protocol;
            }
            FileLogger.QueueItemToProcess(logThis);
        }

        /// <summary>
        /// Terminal has sent a email message.
        /// </summary>
        void terminal_SendEmail(object sender, EmailMessageEventArgs e) {
            // A request with no recipient is dropped with an EmailServiceLog event rather than an
            // exception.
            if(string.IsNullOrWhiteSpace(e.Message.To)) {
                OnEmailServiceLog(new DeviceLogEventArgs($"Unable to send email. Email To field unset for device '{e.DeviceID}'"));
                return;
            }
            // The sender address always comes from the service's server settings, never from the
            // device.
            if (string.IsNullOrWhiteSpace(m_Config.EmailServerDetails.From)) {
                OnEmailServiceLog(new DeviceLogEventArgs("Unable to send email. Email From field unset"));
                return;
            }

            // The MailMessage constructor throws if either address is not a valid mail address,
            // and that exception propagates to the terminal that raised SendEmail.
            MailMessage msg = new MailMessage(m_Config.EmailServerDetails.From, e.Message.To);
            if (!string.IsNullOrWhiteSpace(e.Message.BCC)) {
                // BCC and CC strings are added as given; MailAddressCollection.Add accepts a
                // comma-separated list of addresses.
                msg.Bcc.Add(e.Message.BCC);
            }
            if (!string.IsNullOrWhiteSpace(e.Message.CC)) {
                msg.CC.Add(e.Message.CC);
            }
            
            msg.Subject = e.Message.Subject;
            msg.Body = e.Message.Body;

            // The message is paired with the device ID and handed to the EmailProcessor queue; the
            // sending and its success or failure events happen later on that processor.
            m_Emailer.QueueMessageToSend(new Tuple<MailMessage, uint>(msg, e.DeviceID));
        }

        /// <summary>
        /// Loads all terminals from the configuration.
        /// </summary>
        private void LoadAllTerminalsFromConfiguration() {
            int machineID;
            lock(m_Config) {
                // machineID counts every configuration entry, disabled ones included, so it is the
                // entry's index. Example: entries [A, B disabled, C] give A index 0 and C index 2,
                // while m_Machines gets two slots, A then C.
                machineID = -1;
                foreach (Garvavia.EmailService.Plugins.Configurations.DeviceConfiguration config in m_Config.Machines) {
                    machineID++;
                    // Disabled entries get no terminal, no log registration and no slot.
                    if (config.Disabled == true) {
                        continue;
                    }

                    // Every enabled machine takes one position in m_Machines, a null placeholder
                    // when it failed to load for any reason.
                    int loadedBefore = m_Machines.Count;
                    // Besides building the terminal, this registers the machine's text and trace
                    // logs unless the registry or protocol check fails first.
                    TerminalFromConfig(config, (uint)machineID);
                    if (m_Machines.Count == loadedBefore) {
                        m_Machines.Add(null);
                    }
                }
            }
        }

        /// <summary>
        /// Loads plugins from the app directory.
        /// </summary>
        /// <param name="startupPath"></param>
        public void LoadPlugins(string startupPath) {

            try {
                // On any exception m_Plugins keeps its previous value, an empty dictionary before
                // the first load, and every terminal then fails its protocol lookup.
                m_Plugins = LoadPluginPaths(startupPath);
            }
            catch (Exception ex) {
                string msg = "failed to load plugin paths, exception: " + ex.Message + "\r\n" + ex.StackTrace;
                m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Loads all plugins found in the specified path.
        /// </summary>
        /// <param name="startupPath"></param>
        private Dictionary<string, IPluginFactory> LoadPluginPaths(string startupPath) {
            
            string errorMessages = string.Empty;
            Dictionary<string, IPluginFactory> toRet = new Dictionary<string, IPluginFactory>();

            //find plugins and their paths
            List<string> pluginPaths = PluginSystem.FindPluginPaths(startupPath, out errorMessages);

            // FindPluginPaths can report errors and still return paths, so the errors are logged
            // and loading carries on.
            if (!string.IsNullOrWhiteSpace(errorMessages)) {
                m_Logging[LogSystem.EventLogKey].WriteEntry("Error while loading plugins.\r\n" + errorMessages, EventLogEntryType.Error);
                m_Logging[LogSystem.MainTextLogKey].WriteEntry("Error while loading plugins.\r\n" + errorMessages, EventLogEntryType.Error);
            }

            // With no list, the empty result leaves every machine without a matching protocol.
            if (pluginPaths == null) {                
                m_Logging[LogSystem.EventLogKey].WriteEntry("No plugin paths found.", EventLogEntryType.Error);
                m_Logging[LogSystem.MainTextLogKey].WriteEntry("No plugin paths found.", EventLogEntryType.Error);
                return toRet;
            }

            m_Logging[LogSystem.MainTextLogKey].WriteEntry("--- Loading Plugins ---", EventLogEntryType.Error);
            //load each plugin group
            foreach (string path in pluginPaths) {
                PluginInformation info = null;
                try {
                    // Reading a plugin's information may throw; that path is logged and skipped,
                    // and the remaining paths still load.
                    info = PluginSystem.PluginProtocolInformation(path);
                }
                catch (Exception exceptionCaught) {                    
                    string msg = string.Format("Attempted to load {0}. Failed with exception {1}", path, exceptionCaught.Message);
                    m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    continue;
                }

                // A missing or empty name leaves nothing to match a machine's Protocol against, so
                // that plugin is not loaded.
                if (info == null || info.Name == "") {
                    string msg = string.Format(Resources.ErrorProtocolFailedToProvideDetails, path);
                    m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
                }
                else {
                    // Names are unique keys: the first path that reports a name wins, and later
                    // paths reporting the same name are logged and ignored.
                    if (!toRet.ContainsKey(info.Name)) {
                        IPluginFactory pluginFactory = PluginSystem.DynamicallyLoadPlugin(path);
                        if (pluginFactory == null) {
                            string message = string.Format("Failed to load plugin named '{0}'", info.Name);
                            m_Logging[LogSystem.MainTextLogKey].WriteEntry(message, EventLogEntryType.Error);
                        }
                        else {
                            // The key is the plugin's own reported name, which TerminalFromConfig
                            // compares with DeviceConfiguration.Protocol.
                            toRet.Add(info.Name, pluginFactory);
                            string message = string.Format("Successfully loaded plugin '{0}'", info.Name);
                            m_Logging[LogSystem.MainTextLogKey].WriteEntry(message, EventLogEntryType.Error);
                        }
                    }
                    else {
                        string message = string.Format("Failed to load plugin named '{0}', plugin named all ready listed as loaded", info.Name);
                        m_Logging[LogSystem.MainTextLogKey].WriteEntry(message, EventLogEntryType.Error);
                    }
                }
            }

            return toRet;
        }

        /// <summary>
        /// Loads the service configuration file.
        /// </summary>
        /// <param name="path"></param>
        private EmailServiceConfiguration LoadConfiguration(string path) {
            // Returns null when the settings file is absent; the error is written here and again
            // by LoadAndHandleConfiguration.
            if (File.Exists(Resources.SettingsSavePath) == false) {
                m_Logging[LogSystem.EventLogKey].WriteEntry(Resources.ErrorLoadingConfigurationFile, EventLogEntryType.Error);
                return null;
            }

            //load configuration details
            return new EmailServiceConfiguration(path);
        }
        #endregion        

        /// <summary>
        /// Calls the email server log fail event.
        /// </summary>
        /// <param name="e"></param>
        void OnEmailServiceLog(DeviceLogEventArgs e) {
            if (EmailServiceLog != null) {
                EmailServiceLog(this, e);
            }
        }

        /// <summary>
        /// Calls the email message sent event.
        /// </summary>
        /// <param name="e"></param>
        void OnEmailMessage(EmailMessageEventArgs e) {
            if (EmailMessage != null) {
                EmailMessage(this, e);
            }
        }

        /// <summary>
        /// Disconnects and ends all terminals.
        /// </summary>
        public void DisconnectAllTerminals() {
            int machineID = -1;
            foreach (ITerminal terminal in m_Machines) {
                machineID++;

                // m_Machines has no slots for disabled entries, so this skips disabled
                // configuration entries until machineID is this terminal's index. Example: entries
                // [A, B disabled, C] and list [A, C]; on the second item machineID becomes 1, B is
                // disabled, so it moves to 2, which is C.
                for (; m_Config[machineID].Disabled; machineID++) {
                    ;
                }

                // A null slot is a machine that failed to load; its device name is logged instead
                // of a disconnect.
                if (terminal == null) {
                    string msg;
                    lock (m_Config) {
                        msg = string.Format(Resources.ErrorMachineFailedToDisconnectNull, m_Config[machineID].DeviceName);
                    }
                    m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    continue;
                }
                // The stop message is queued before Disconnect, so it is already in the file
                // logger's queue when OnStop stops that logger.
                LogPerMachineEndMessage((uint)machineID);
                terminal.Disconnect();
                // A false JoinWait is only logged; the loop goes on to the next terminal.
                if (!terminal.JoinWait()) {
                    string msg;
                    lock (m_Config) {
                        msg = string.Format(Resources.ErrorMachineFailedToDisconnect, m_Config[machineID].DeviceName);
                    }
                    m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
                }                
            }           
        }

        /// <summary>
        /// Loads and registers a terminal, binding up events and look ups for database queries.
        /// This function can be called multiple times to reload settings from the specified configuration. 
        /// </summary>
        /// <param name="config"></param>
        /// <param name="machineID">Machine ID of the terminal.</param>
        /// <returns></returns>
        public bool TerminalFromConfig(DeviceConfiguration config, uint machineID) {
            ITerminal terminal = null;

            // The registry check runs before anything is registered, so on failure this machine
            // gets no logs and LoadAllTerminalsFromConfiguration gives it a null slot.
            if (!Registry.CheckRegistryPermission()) {
                m_Logging[LogSystem.EventLogKey].WriteEntry("Registry not readable. Service user account lacks registry read permissions.", EventLogEntryType.Error);
                m_Logging[LogSystem.MainTextLogKey].WriteEntry("Registry not readable. Service user account lacks registry read permissions.", EventLogEntryType.Error);
                return false;
            }

            // config.Protocol must equal a plugin name loaded by LoadPluginPaths.
            if (!m_Plugins.ContainsKey(config.Protocol)) {
                m_Logging[LogSystem.EventLogKey].WriteEntry(Resources.ErrorProtocolNotFound, EventLogEntryType.Error);
                m_Logging[LogSystem.MainTextLogKey].WriteEntry(Resources.ErrorProtocolNotFound, EventLogEntryType.Error);
                return false;
            }

            // Log keys are the machine's log path itself and "Trace - " plus that path;
            // terminal_LogError and the file-logger handlers build the same keys from the path.
            string logPath = m_Config[(int)machineID].LogPath;

            FileLog textLogTempHolder = new FileLog(m_Config[(int)machineID].LogPath);
            // Assigning by key replaces any log registered under the same path on an earlier call.
            m_Logging[logPath] = textLogTempHolder;
            if (!textLogTempHolder.CheckLogIsWritable()) {
                m_FailedTextLogs.Add(logPath);
            }
            //only log trace if trace logging is enabled.
            if (m_Config.TraceLogEnabled) {                
                // Every ".log" in the path becomes " - Trace.log", so "Logs\Press.log" gives
                // "Logs\Press - Trace.log".
                FileLog textTraceLogTempHolder = new FileLog(m_Config[(int)machineID].LogPath.Replace(".log"," - Trace.log"));
                m_Logging["Trace - " + logPath] = textTraceLogTempHolder;
                if (!textTraceLogTempHolder.CheckLogIsWritable()) {
                    m_FailedTextLogs.Add(logPath);
                }
            }
            else {
                // IgnoreLog under the trace key lets writes to "Trace - " plus the path go through
                // while they are discarded.
                m_Logging[("Trace - " + logPath)] = new IgnoreLog();
            }

            //load terminal from protocol plugin
            if (!config.Disabled) {                
                // The factory for this protocol supplies the terminal; a null result is treated as
                // a load failure.
                terminal = m_Plugins[config.Protocol].GetTerminal();

                if (terminal == null) {
                    string msg = string.Format(Resources.ErrorProtocolFailedToLoad, config.Protocol);
                    m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    return false;
                }
            }
            
            if (!config.Disabled) {               
                //bind terminal events
                return LoadTerminal(terminal, config, machineID);
            }
            // A disabled configuration still has its logs registered and counts as success, though
            // no terminal is created.
            return true;
        }

        /// <summary>
        /// Loads all the loggers used by protocols.
        /// </summary>
        public void LoadLoggers() {
            // The queue processes items on its own thread; ProcessItem writes each queued entry,
            // and ErrorProcessing receives the entries that ProcessQueue reports as failed.
            m_PerMachineFileLogger = new ProcessQueue<GarvaviaFileLoggerMessageEventArgs>("File Logger Thread");
            m_PerMachineFileLogger.ErrorProcessing += new EventHandler<ErrorThreadingEventArgs<GarvaviaFileLoggerMessageEventArgs>>(m_PerDeviceFileLogger_ErrorProcessing);
            m_PerMachineFileLogger.ProcessItem += new EventHandler<ThreadingEventArgs<GarvaviaFileLoggerMessageEventArgs>>(m_PerDeviceFileLogger_ProcessItem);
            // Started here so that the start messages queued while terminals load are written.
            m_PerMachineFileLogger.Start();
        }

        /// <summary>
        /// Loads the email server and parses credentials.
        /// </summary>
        public bool InitializeEmailer() {
            // SystemDefault lets the operating system choose the TLS version for SMTP connections
            // that use SSL.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            // A new processor replaces the one created with the field, so the handlers are
            // attached to the instance that is started.
            m_Emailer = new EmailProcessor();
            m_Emailer.LogFailure += new EventHandler<DeviceLogEventArgs>(m_Emailer_LogFailureSent);
            m_Emailer.EmailSent += new EventHandler<EmailMessageEventArgs>(m_Emailer_MessageSent);
            // The delivery method text is matched case-insensitively: "Network" gives Network,
            // "IIS Directory" gives PickupDirectoryFromIis, "Pickup Directory" gives
            // SpecifiedPickupDirectory, and any other text falls back to Network.
            string deliveryMethodString = m_Config.EmailServerDetails.DeliveryMethod.ToLowerInvariant();
            SmtpDeliveryMethod deliveryMethod = SmtpDeliveryMethod.Network;
            if (deliveryMethodString == "network") {
                deliveryMethod = SmtpDeliveryMethod.Network;
            }
            else if (deliveryMethodString == "iis directory") {
                deliveryMethod = SmtpDeliveryMethod.PickupDirectoryFromIis;
            }
            else if (deliveryMethodString == "pickup directory") {
                deliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            }
            else {
                deliveryMethod = SmtpDeliveryMethod.Network;
            }
            // The host is required for every delivery method; a blank host fails start-up with a
            // main-log entry and an EmailServiceLog event.
            if(string.IsNullOrWhiteSpace(m_Config.EmailServerDetails.Host)) {
                string msg = "Email Server Host value not set.";
                m_Logging[LogSystem.MainTextLogKey].WriteEntry(msg, EventLogEntryType.Error);
                OnEmailServiceLog(new DeviceLogEventArgs(msg));
                return false;
            }
            // With explicit credentials the From address serves as the SMTP user name, paired with
            // the configured password.
            if (m_Config.EmailServerDetails.DefaultCredentials == false) {
                //using specified credentials
                NetworkCredential passwordDetails = new NetworkCredential(m_Config.EmailServerDetails.From, m_Config.EmailServerDetails.Password);                               
                // Port is cast to int, and PickupDirectoryLocation is set in both branches but is
                // used by SmtpClient only for the specified pickup-directory method.
                m_Emailer.SmtpClient = new SmtpClient { Host = m_Config.EmailServerDetails.Host, Port = (int)m_Config.EmailServerDetails.Port, EnableSsl = m_Config.EmailServerDetails.SSLEnabled, UseDefaultCredentials = m_Config.EmailServerDetails.DefaultCredentials, DeliveryMethod = deliveryMethod, Credentials = passwordDetails, PickupDirectoryLocation = m_Config.EmailServerDetails.DeliveryDirectory };
            }
            else {
                // No Credentials are set here, and UseDefaultCredentials is true because this
                // branch is taken only when DefaultCredentials is true.
                m_Emailer.SmtpClient = new SmtpClient { Host = m_Config.EmailServerDetails.Host, Port = (int)m_Config.EmailServerDetails.Port, EnableSsl = m_Config.EmailServerDetails.SSLEnabled, UseDefaultCredentials = m_Config.EmailServerDetails.DefaultCredentials, DeliveryMethod = deliveryMethod, PickupDirectoryLocation = m_Config.EmailServerDetails.DeliveryDirectory };
            }

            m_Emailer.Start();
            return true;
        }

        /// <summary>
        /// Loads the database.
        /// </summary>
        public void InitializeDatabase() {
            // Only the SQL implementation is created here, with the configured connection string.
            var db = new Garvavia.EmailService.Framework.Database.SQL.Database();
            db.ConnectionString = m_Config.ConnectionDetails.ConnectionString;

            // Terminals send queries through this processor; results come back on QueryProcessed,
            // and failures on LogFailureSent, which writes them to the main log.
            m_DatabaseProcessor = new DatabaseProcessor(db);
            m_DatabaseProcessor.LogFailureSent += new EventHandler<DeviceLogEventArgs>(m_DatabaseProcessor_LogFailureSent);
            m_DatabaseProcessor.QueryProcessed += new EventHandler<QueryResultEventArgs>(m_DatabaseProcessor_QueryProcessed);
            m_DatabaseProcessor.Start();
        }

        /// <summary>
        /// Database query processed.
        /// </summary>
        void m_DatabaseProcessor_QueryProcessed(object sender, QueryResultEventArgs e) {
            // e.MachineID is the configuration index. m_Machines holds one entry per enabled
            // machine, so the position counts the enabled machines before it.
            int position = 0;
            lock (m_Config) {
                for (int i = 0; i < (int)e.MachineID; i++) {
                    if (!m_Config[i].Disabled) {
                        position++;
                    }
                }
            }
            // Example: entries [A, B disabled, C] and a result for ID 2 count one enabled entry
            // before it, A, so the result goes to m_Machines[1], which is C.
            m_Machines[position].EnqueueDatabaseResponse(e.QueryID, e.Results);
        }

        /// <summary>
        /// Log from the database.
        /// </summary>
        void m_DatabaseProcessor_LogFailureSent(object sender, DeviceLogEventArgs e) {
            // Database failures go only to the main text log, not to EmailServiceLog subscribers.
            m_Logging[LogSystem.MainTextLogKey].WriteEntry(e.Message, EventLogEntryType.Error);
        }

        /// <summary>
        /// Event for when a email has been sent succesfully.
        /// </summary>
        void m_Emailer_MessageSent(object sender, EmailMessageEventArgs e) {
            // Passes the EmailProcessor's success on to this controller's EmailMessage
            // subscribers, with this controller as the sender.
            OnEmailMessage(e);
        }

        /// <summary>
        /// Event for when sending an email failed.
        /// </summary>
        void m_Emailer_LogFailureSent(object sender, DeviceLogEventArgs e) {
            // Passes the EmailProcessor's failures on to this controller's EmailServiceLog
            // subscribers.
            OnEmailServiceLog(e);
        }

        /// <summary>
        /// Logs to the file.
        /// </summary>
        void m_PerDeviceFileLogger_ProcessItem(object sender, ThreadingEventArgs<GarvaviaFileLoggerMessageEventArgs> e) {

            // Runs on the file-logger thread once for each queued entry.
            GarvaviaFileLoggerMessageEventArgs item = e.Item;
            // Entries without a log path are dropped, for example those for a machine whose
            // LogPath is empty.
            if (string.IsNullOrEmpty(item.FilePath) || item.FilePath.Trim() == string.Empty) {
                return;
            }
            // Null texts become empty so that the Replace calls below cannot throw.
            if (item.LogMessageReceived == null) {
                item.LogMessageReceived = string.Empty;
            }
            if (item.MessageReceived == null) {
                item.MessageReceived = string.Empty;
            }
            string toWrite;
            // Start and stop messages from LogPerMachineMessage set SucceededSendToDNC and are
            // written without a protocol prefix.
            if (item.SucceededSendToDNC == true) {
                // Carriage returns and line feeds become the literal text \13 and \10, so a
                // multi-line message stays on one log line; "a\r\nb" is written as "a\13\10b".
                toWrite = item.MessageReceived.Replace("\r", @"\13").Replace("\n", @"\10");
            }
            else {
                item.LogMessageReceived = item.LogMessageReceived.Replace("\r", @"\13").Replace("\n", @"\10");
                // Other entries are prefixed with the protocol name, so "timeout" from protocol P
                // is written as "P : timeout".
                if (item.ProtocolName != string.Empty) {
                    toWrite = string.Format("{0} : {1}", item.ProtocolName, item.LogMessageReceived);
                }
                else {
                    toWrite = item.LogMessageReceived;
                }
            }
            // Every entry goes to the trace log; one with severity "Trace" stops there, and the
            // rest also go to the machine's own log.
            m_Logging[("Trace - " + e.Item.FilePath)].WriteEntry(toWrite, EventLogEntryType.Error);
            if (e.Item.Severity == "Trace") {
                return;
            }
            m_Logging[e.Item.FilePath].WriteEntry(toWrite, EventLogEntryType.Error);
        }

        /// <summary>
        /// Handles errors when logging to file fails. 
        /// </summary>
        void m_PerDeviceFileLogger_ErrorProcessing(object sender, ErrorThreadingEventArgs<GarvaviaFileLoggerMessageEventArgs> e) {
            // Receives an entry that ProcessQueue reports as failed; the entry is written again by
            // this second route and also raised to EmailServiceLog subscribers.
            DeviceLogEventArgs deviceNotifyArgs = new DeviceLogEventArgs();
            deviceNotifyArgs.MachineID = (int)e.Item.MachineID;
            deviceNotifyArgs.Message = e.Item.MessageReceived;
            deviceNotifyArgs.LogSeverity = e.Item.Severity;
            
            lock (m_Config) {                
                // With the service log disabled, nothing is written to files and subscribers only
                // receive the event.
                if (m_Config.ServiceLogEnabled == false) {
                    OnEmailServiceLog(deviceNotifyArgs);
                    return;
                }

                try {
                    string machineID = string.Empty;
                    machineID = "Machine ID: " + e.Item.MachineID.ToString();

                    // The timestamp uses the invariant culture, so its form does not depend on the
                    // thread's culture.
                    string logMessage = string.Format(Resources.LogMessage, DateTime.Now.ToString(CultureInfo.InvariantCulture), e.Item.MessageReceived, machineID);
                    m_Logging[("Trace - " + e.Item.FilePath)].WriteEntry(logMessage, EventLogEntryType.Error);
                    // Trace messages go only to the trace log, as in m_PerDeviceFileLogger_ProcessItem.
                    if (deviceNotifyArgs.LogSeverity == "Trace") {
                        // Returning here inside the try also skips the EmailServiceLog event at
                        // the end of the method.
                        return;
                    }
                    m_Logging[e.Item.FilePath].WriteEntry(logMessage, EventLogEntryType.Error);
                    // Non-trace entries are copied to the main text log as well.
                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(logMessage, EventLogEntryType.Error);
                }
                catch (Exception ex) {
                    string message = "Failed to log to file the message: '" + ex.Message + "'" + ex.StackTrace;
                    // A failure of this fallback write goes to the event log, and the event below
                    // is still raised.
                    m_Logging[LogSystem.EventLogKey].WriteEntry(message, EventLogEntryType.Error);
                }
            }

            OnEmailServiceLog(deviceNotifyArgs);
        }

        /// <summary>
        /// Per Machine logging start machine message.
        /// </summary>
        public void LogPerMachineStartMessage(uint machineID) {
            
            // machineID is a configuration index, so it must be a valid index into m_Config.
            LogPerMachineMessage(machineID, m_ServiceStartMessage);
        }

        /// <summary>
        /// Logs a message per machine, internally is dependent on machine id of -1 which indicates N/A or Service.
        /// </summary>
        private void LogPerMachineMessage(Garvavia.EmailService.Plugins.DeviceLogEventArgs e) {
            string logPath = string.Empty;
            GarvaviaFileLoggerMessageEventArgs args;

            lock (m_Config) {
                // A negative MachineID with the service log enabled selects the service log path;
                // any other MachineID is used as a configuration index.
                if (e.MachineID < 0 && m_Config.ServiceLogEnabled) {
                    logPath = m_Config.ServiceLogPath;
                }
                else {
                    logPath = m_Config[e.MachineID].LogPath;
                }
            }
            // An empty path means there is no file to write, so nothing is queued.
            if (logPath == string.Empty) {
                return;
            }

            //create new message with message to send, and then send
            args = new GarvaviaFileLoggerMessageEventArgs();
            args.FilePath = logPath;
            args.LogMessageReceived = e.Message;
            args.MachineID = (uint)e.MachineID;
            args.MessageReceived = e.Message;
            args.ReceivedAt = DateTime.Now;
            // False sends the entry through ProcessItem's device-message branch, which escapes the
            // line breaks in LogMessageReceived.
            args.SucceededSendToDNC = false;

            m_PerMachineFileLogger.QueueItemToProcess(args);
        }

        /// <summary>
        /// Logs a per machine message.
        /// </summary>
        private void LogPerMachineMessage(uint machineID, string message) {
            GarvaviaFileLoggerMessageEventArgs args = new GarvaviaFileLoggerMessageEventArgs();
            // All fields are filled under the configuration lock; SucceededSendToDNC set to true
            // makes ProcessItem write MessageReceived unchanged apart from escaped line breaks.
            lock (m_Config) {
                args.FilePath = m_Config[(int)machineID].LogPath;
                args.MachineID = machineID;
                args.ReceivedAt = DateTime.Now;
                args.SucceededSendToDNC = true;
                args.LogMessageReceived = message;
                args.MessageReceived = message;
            }
            m_PerMachineFileLogger.QueueItemToProcess(args);
        }

        /// <summary>
        /// Per Machine logging end machine message.
        /// </summary>
        public void LogPerMachineEndMessage(uint machineID) {
            // DisconnectAllTerminals queues this for each loaded terminal before disconnecting it.
            LogPerMachineMessage(machineID, m_ServiceStopMessage);
        }

        /// <summary>
        /// Starts all services.
        /// </summary>
        public void StartAll() {
            m_PerMachineFileLogger.Start();

            //start terminals
            int machineID = -1;
            foreach (ITerminal terminal in m_Machines) {
                machineID++;

                // Skips disabled configuration entries, as DisconnectAllTerminals does, so
                // machineID is the configuration index of this terminal.
                for (; m_Config[machineID].Disabled; machineID++) {
                    ;
                }
                // A null slot is a machine that failed to load; it is reported without a device
                // name and skipped after the same half-second pause.
                if (terminal == null) {
                    m_Logging[LogSystem.EventLogKey].WriteEntry(Resources.ErrorMachineFailedNull, EventLogEntryType.Error);                    
                    Thread.Sleep(500);
                    continue;
                }

                // Terminals connect in list order, which follows the configuration order.
                bool success = terminal.Connect();

                // A success is written only to the main trace log, which is IgnoreLog unless trace
                // logging is enabled; a failure goes to the event log with the device name.
                lock (m_Config) {
                    if (success) {
                        string msg = string.Format("Machine ID#{0}, connected successfuly.", machineID);
                        m_Logging[LogSystem.MainTraceLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    }
                    else {
                        string msg = string.Format(Resources.ErrorMachineFailedToConnect, m_Config[machineID].DeviceName);
                        m_Logging[LogSystem.EventLogKey].WriteEntry(msg, EventLogEntryType.Error);
                    }
                }
                Thread.Sleep(500); //brief break between starting.
            }
        }

        /// <summary>
        /// Returns the version of the Email Service Manager.
        /// </summary>
        public static string GetVersionInformation(string startupPath) {

            //File paths and names
            string managerPath = Path.Combine(startupPath, "Garvavia Email Service Manager v12.exe");
            //Verify the existence of the files
            if (!File.Exists(managerPath)) {
                // An empty string, not null, when the manager executable is not found in
                // startupPath.
                return string.Empty;
            }

            //Get the file version infromation
            System.Diagnostics.FileVersionInfo managerVersionInfo =
                System.Diagnostics.FileVersionInfo.GetVersionInfo(managerPath);

            // FileVersion is read from the executable's version resource and can be null when it
            // has none.
            return managerVersionInfo.FileVersion;
        }

        /// <summary>
        /// Thread that checks for license issues.
        /// </summary>
        private void LicenseHeartBeat() {
            
            // The wrapper stays open for the life of the thread and is disposed when the method
            // returns.
            using (LicenseWrapper FireLuaSGeneral = new LicenseWrapper(Products.EmailService)) {
                // startTime marks when this thread began; the demo-mode time limit counts from
                // here.
                DateTime startTime = DateTime.Now;
                string messageToSend = "";
                try {
                    while (true) {
                        // The stop flag is read under a lock on this controller; once OnStop has
                        // cleared it, this thread calls OnStop itself and ends.
                        lock (this) {
                            if (!m_LicenseContinueFlag) {
                                OnStop();
                                return;
                            }
                        }
                        
                        if (m_LicenseSettings.Valid) {
                            // With a valid license each pass renews it through KeepAlive, and
                            // messageToSend receives the wrapper's error text.
                            bool keepAlive = FireLuaSGeneral.KeepAlive(ref messageToSend);
                            if (keepAlive == false) {
                                string logMessage = string.Format("Failed to contact license server for license check. Email Service is Shutting Down. Error Message: '{0}'", messageToSend);
                                m_Logging[LogSystem.EventLogKey].WriteEntry(logMessage, EventLogEntryType.Error);
                                m_Logging[LogSystem.MainTextLogKey].WriteEntry(logMessage, EventLogEntryType.Error);
                                OnStop();
                                // Environment.Exit ends the whole process, not just this thread,
                                // after OnStop has run.
                                Environment.Exit(0);
                                return;
                            }
                        }
                        else {
                            // TimeSpan.Minutes is the minutes part of the elapsed time, so this
                            // fires on the first pass at least 30 minutes after the thread began.
                            int timePassed = (DateTime.Now - startTime).Minutes;
                            if (timePassed >= 30) {
                                // In this branch m_LicenseSettings.Valid is false, so the
                                // condition holds whenever it is reached and the shutdown follows.
                                if(m_ServiceStartMessage.Contains("Test Mode Service Started") || !m_LicenseSettings.Valid) {
                                    string logMessage = "Test mode is only valid for thirty minutes. Shutting down.";
                                    m_Logging[LogSystem.EventLogKey].WriteEntry(logMessage, EventLogEntryType.Error);
                                    m_Logging[LogSystem.MainTextLogKey].WriteEntry(logMessage, EventLogEntryType.Error);
                                    OnStop();
                                    Environment.Exit(0);
                                    return;
                                }
                            }
                        }
                        // Each pass waits about 20 seconds while pumping messages, which sets how
                        // often the stop flag and the license are checked.
                        PumpingSleep(20);
                    }
                }
                catch (Exception ex2) {
                    // An exception ends the watcher: it is written to the trace log and the
                    // service is stopped, but the process is not exited.
                    string message = string.Format("Email Service watcher thread Shutting down: message '{0}'", ex2.Message);
                    m_Logging[LogSystem.MainTraceLogKey].WriteEntry(message, EventLogEntryType.Error);
                    OnStop();
                }
            }
        }
    }
}
