/*
 * Edits one connection-details object for one of four database types through a WinForms user
 * control. The type combo box picks the type, and each type has its own tab page of fields. Bind
 * clears old bindings, stores the object, binds the tab for its type, selects the type in the
 * combo box and validates. m_SettingsChangeUpdateFlag keeps SettingsChanged quiet while Bind runs.
 * Changing the selection rebinds only the chosen tab and shows its page. The test buttons raise
 * TestConnection for the host, which reports back through AppendConnectionMessage and
 * ClearConnectionMessage; those two marshal onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Garvavia.Database;
using Garvavia.GUI;

namespace Garvavia.GUI.Database
{
    /// <summary>
    /// Most public properties forward to the bound settings object, not to controls. Because the
    /// bindings write back on every change, a read returns what the user has typed so far.
    /// DatabaseOptions and InitialSimulatePath are the two that keep their own state.
    /// </summary>
    public class DatabaseConnectionControl : UserControl
    {
        /// <summary>
        /// This may be null before Bind or after Bind(null). The properties below then read as
        /// empty and ignore writes.
        /// </summary>
        private IConnectionDetails m_Settings;

        /// <summary>
        /// Assigning a list rebuilds the combo box items and raises the flag again. The list must
        /// be non-empty whenever the current type is absent from it, because index 0 is then used
        /// as the new type.
        /// </summary>
        public List<string> DatabaseOptions
        {
            get
            {
                return m_DatabaseOptions;
            }
            set
            {
                // The caller's list is kept by reference. Later changes to that list are not seen
                // by the combo box until this property is set again.
                m_DatabaseOptions = value;
                m_SettingsChangeUpdateFlag = true;
                DatabaseTypeComboBox.Items.Clear();
                // These items replace the four the designer added. A name outside the four known
                // types validates nothing, and when selected it is bound as SQL Server. With no
                // settings bound, DatabaseType reads as empty, so the Contains check usually fails
                // and index 0 is assigned, but that write is ignored.
                DatabaseTypeComboBox.Items.AddRange(m_DatabaseOptions.ToArray());

                // Default the selected option to the first one if the currently selected one does not appear in the new set
                if (!m_DatabaseOptions.Contains(DatabaseType))
                    DatabaseType = m_DatabaseOptions[0];
            }
        }

        /// <summary>
        /// The Access file box and the Simulation path box both bind this one settings property.
        /// Switching between those two types therefore carries the same path across.
        /// </summary>
        public string SimulationPath
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.SimulationPath;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.SimulationPath = value;
            }
        }

        /// <summary>
        /// Both custom check boxes, on the SQL and Oracle tabs, bind to this one stored flag.
        /// </summary>
        public bool CustomConnectEnabled
        {
            get
            {
                // False when no settings are bound.
                return m_Settings != null && m_Settings.CustomConnectEnabled;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.CustomConnectEnabled = value;
            }
        }

        public string CustomConnectString
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.CustomConnectString;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.CustomConnectString = value;
            }
        }

        /// <summary>
        /// Source, UserName and Password are bound on both the SQL and Oracle tabs, so one stored
        /// value shows on whichever tab is selected.
        /// </summary>
        public string DatabaseSource
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.Source;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.Source = value;
            }
        }

        /// <summary>
        /// Only the SQL tab binds Name. The Oracle tab's second field is Host, which no public
        /// property here exposes.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.Name;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.Name = value;
            }
        }

        public string UserName
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.UserName;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.UserName = value;
            }
        }

        public string Password
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.Password;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.Password = value;
            }
        }

        /// <summary>
        /// After Bind, this is the same settings property that the combo box SelectedItem binding
        /// writes into.
        /// </summary>
        public string DatabaseType
        {
            get
            {
                if (m_Settings != null)
                    return m_Settings.Type;

                return string.Empty;
            }
            set
            {
                if (m_Settings != null)
                    m_Settings.Type = value;
            }
        }

        /// <summary>
        /// Only the Simulation browse dialog reads this, as its starting folder. The Access browse
        /// dialog does not use it.
        /// </summary>
        public string InitialSimulatePath
        {
            get { return m_InitialSimulatePath; }
            set { m_InitialSimulatePath = value; }
        }

        string m_InitialSimulatePath = string.Empty;

        /// <summary>
        /// Raised by any of the three Connect buttons. The sender is this control, not the button,
        /// so the host reads the selected type from the settings.
        /// </summary>
        public event EventHandler TestConnection;
        /// <summary>
        /// Raised on key presses, type changes, custom check box toggles and custom string edits. A
        /// TextChanged in an ordinary field only revalidates and does not raise it.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// This gates OnSettingsChanged; Bind holds it false while it changes controls itself.
        /// </summary>
        private bool m_SettingsChangeUpdateFlag = true;

        /// <summary>
        /// This is the default set of type names. The switch statements compare against these exact
        /// strings.
        /// </summary>
        private List<string> m_DatabaseOptions = new List<string>() { "Access", "SQL Server", "Oracle", "Simulation" };

        /// <summary>
        /// After construction no settings are bound, so the wrappers read empty until Bind is
        /// called. The combo box holds the designer's four items in the same order as
        /// m_DatabaseOptions.
        /// </summary>
        public DatabaseConnectionControl()
        {
            InitializeComponent();
        }

        #region [ Private Methods ]

        /// <summary>
        /// This raises nothing when there are no subscribers or while Bind is running.
        /// </summary>
        private void OnSettingsChanged()
        {
            if (SettingsChanged != null && m_SettingsChangeUpdateFlag)
                SettingsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The host performs the actual connection test; this only signals that the button was
        /// pressed.
        /// </summary>
        private void OnTestConnection()
        {
            if (TestConnection != null)
                TestConnection(this, EventArgs.Empty);
        }

        // Clear any existing bindings in the control, we don't want to return the user any unreachable 
        // database configurations
        private void ClearBindings()
        {
            // The combo box binding is cleared along with every tab's bindings.
            DatabaseTypeComboBox.DataBindings.Clear();
            // The selection handler clears these same four groups but leaves the combo box binding
            // in place. Only Bind removes that one.
            ClearSimulationBindings();
            ClearOracleBindings();
            ClearSQLBindings();
            ClearAccessBindings();
        }

        private void ClearAccessBindings()
        {
            AccessDatabaseTextBox.DataBindings.Clear();
        }

        private void ClearSimulationBindings()
        {
            SimulationPathTextBox.DataBindings.Clear();
        }

        private void ClearOracleBindings()
        {
            OracleDatabaseSourceTextBox.DataBindings.Clear();
            OracleHostStringTextBox.DataBindings.Clear();
            OracleUserNameTextBox.DataBindings.Clear();
            OraclePasswordTextBox.DataBindings.Clear();
            OracleCustomConnectionStringCheckBox.DataBindings.Clear();
            // These six controls hold the seven bindings BindOracle adds. The custom text box
            // carries two of them, Enabled and Text, and Clear drops both.
            OracleCustomConnectTextBox.DataBindings.Clear();
        }

        private void ClearSQLBindings()
        {
            SQLDatabaseSourceTextBox.DataBindings.Clear();
            SQLDatabaseNameTextBox.DataBindings.Clear();
            SQLUserNameTextBox.DataBindings.Clear();
            SQLPasswordTextBox.DataBindings.Clear();
            SQLCustomConnectionStringCheckBox.DataBindings.Clear();
            SQLCustomConnectTextBox.DataBindings.Clear();
        }


        /// <summary>
        /// The Access file path is stored in SimulationPath, the same property the simulation tab
        /// uses. It reads m_Settings, not the parameter.
        /// </summary>
        private void BindAccess(IConnectionDetails databaseConnectionSettings)
        {
            // This setup should take care of updating the connection string embedded in the m_Settings variable definition
            AccessDatabaseTextBox.Text = m_Settings.SimulationPath;
            // OnPropertyChanged writes every edit straight back to the settings object, not only
            // when focus leaves the box.
            AccessDatabaseTextBox.DataBindings.Add("Text", m_Settings, "SimulationPath", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// Like BindAccess, this reads m_Settings rather than the parameter, so it needs a non-null
        /// object stored by Bind first. The selection handler also calls it with m_Settings.
        /// </summary>
        private void BindSQL(IConnectionDetails databaseConnectionSettings)
        {
            // Apply initial state first
            SQLCustomConnectionStringCheckBox.Checked = m_Settings.CustomConnectEnabled;
            // The custom text box starts enabled exactly when the custom flag is set, the reverse
            // of the eight manual-field lines below.
            SQLCustomConnectTextBox.Enabled = m_Settings.CustomConnectEnabled;
            SQLCustomConnectTextBox.Text = m_Settings.CustomConnectString;

            // These lines set the SQL half of what SetCustomConnection sets again at the end of
            // this method; that call also covers the Oracle half.
            SQLDatabaseSourceTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            SQLDatabaseNameTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            SQLUserNameTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            SQLPasswordTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            SQLDatabaseSourceLabel.Enabled = !m_Settings.CustomConnectEnabled;
            SQLDatabaseNameLabel.Enabled = !m_Settings.CustomConnectEnabled;
            SQLUserNameLabel.Enabled = !m_Settings.CustomConnectEnabled;
            SQLPasswordLabel.Enabled = !m_Settings.CustomConnectEnabled;

            // Each of these assignments fires Any_TextChanged. That validates against whatever the
            // combo box selects at this moment, and the later ValidateSettings call in Bind or the
            // selection handler settles the button states.
            SQLDatabaseSourceTextBox.Text = m_Settings.Source;
            SQLDatabaseNameTextBox.Text = m_Settings.Name;
            SQLUserNameTextBox.Text = m_Settings.UserName;
            SQLPasswordTextBox.Text = m_Settings.Password;

            // This setup should take care of updating the connection string embedded in the m_Settings variable definition
            SQLDatabaseSourceTextBox.DataBindings.Add("Text", m_Settings, "Source", true, DataSourceUpdateMode.OnPropertyChanged);
            SQLDatabaseNameTextBox.DataBindings.Add("Text", m_Settings, "Name", true, DataSourceUpdateMode.OnPropertyChanged);
            SQLUserNameTextBox.DataBindings.Add("Text", m_Settings, "UserName", true, DataSourceUpdateMode.OnPropertyChanged);
            SQLPasswordTextBox.DataBindings.Add("Text", m_Settings, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
            // Unlike the Oracle bindings, these three are added with formatting turned off.
            SQLCustomConnectionStringCheckBox.DataBindings.Add("Checked", m_Settings, "CustomConnectEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            SQLCustomConnectTextBox.DataBindings.Add("Enabled", m_Settings, "CustomConnectEnabled", false, DataSourceUpdateMode.OnPropertyChanged);
            SQLCustomConnectTextBox.DataBindings.Add("Text", m_Settings, "CustomConnectString", false, DataSourceUpdateMode.OnPropertyChanged);

            // This keeps both tabs' manual fields in step with the stored custom flag.
            SetCustomConnection(m_Settings.CustomConnectEnabled);
        }

        /// <summary>
        /// Oracle's second field is Host, not Name, so a stored database name is neither shown nor
        /// edited on this tab.
        /// </summary>
        private void BindOracle(IConnectionDetails databaseConnectionSettings)
        {
            // Apply initial state first
            OracleCustomConnectionStringCheckBox.Checked = m_Settings.CustomConnectEnabled;
            OracleCustomConnectTextBox.Enabled = m_Settings.CustomConnectEnabled;
            OracleCustomConnectTextBox.Text = m_Settings.CustomConnectString;

            OracleDatabaseSourceTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            OracleHostStringTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            OracleUserNameTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            OraclePasswordTextBox.Enabled = !m_Settings.CustomConnectEnabled;
            OracleDatabaseSourceLabel.Enabled = !m_Settings.CustomConnectEnabled;
            OracleHostStringLabel.Enabled = !m_Settings.CustomConnectEnabled;
            OracleUserNameLabel.Enabled = !m_Settings.CustomConnectEnabled;
            OraclePasswordLabel.Enabled = !m_Settings.CustomConnectEnabled;

            OracleDatabaseSourceTextBox.Text = m_Settings.Source;
            OracleHostStringTextBox.Text = m_Settings.Host;
            OracleUserNameTextBox.Text = m_Settings.UserName;
            OraclePasswordTextBox.Text = m_Settings.Password;

            // This setup should take care of updating the connection string embedded in the m_Settings variable definition
            OracleDatabaseSourceTextBox.DataBindings.Add("Text", m_Settings, "Source", true, DataSourceUpdateMode.OnPropertyChanged);
            OracleHostStringTextBox.DataBindings.Add("Text", m_Settings, "Host", true, DataSourceUpdateMode.OnPropertyChanged);
            OracleUserNameTextBox.DataBindings.Add("Text", m_Settings, "UserName", true, DataSourceUpdateMode.OnPropertyChanged);
            OraclePasswordTextBox.DataBindings.Add("Text", m_Settings, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
            OracleCustomConnectionStringCheckBox.DataBindings.Add("Checked", m_Settings, "CustomConnectEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            OracleCustomConnectTextBox.DataBindings.Add("Enabled", m_Settings, "CustomConnectEnabled", true, DataSourceUpdateMode.OnPropertyChanged);
            OracleCustomConnectTextBox.DataBindings.Add("Text", m_Settings, "CustomConnectString", true, DataSourceUpdateMode.OnPropertyChanged);

            SetCustomConnection(m_Settings.CustomConnectEnabled);
        }

        /// <summary>
        /// The text is assigned directly as well as bound, so the stored path appears immediately.
        /// </summary>
        private void BindSimulation(IConnectionDetails databaseConnectionSettings)
        {
            // This setup should take care of updating the connection string embedded in the m_Settings variable definition
            // This feels dirty to directly assign a control value, given a one-way binding, but simulation must be an allowed
            // option
            SimulationPathTextBox.Text = m_Settings.SimulationPath;
            // Every change here writes SimulationPath, which BindAccess also binds. Both callers
            // clear every group before binding one, so only one box writes the path at a time.
            SimulationPathTextBox.DataBindings.Add("Text", m_Settings, "SimulationPath", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>
        /// The custom connection check boxes and text boxes are shown only when TraceMode is true.
        /// m_Settings must not be null here.
        /// </summary>
        public void UpdateTraceModeUI()
        {
            //If not in simulation mode, hide the custom connection settings controls
            OracleCustomConnectionStringCheckBox.Visible = m_Settings.TraceMode;
            // Hiding the check boxes leaves CustomConnectEnabled as it is. A stored true flag
            // therefore still disables the manual fields through SetCustomConnection while the
            // check box is hidden.
            OracleCustomConnectTextBox.Visible = m_Settings.TraceMode;
            SQLCustomConnectionStringCheckBox.Visible = m_Settings.TraceMode;
            SQLCustomConnectTextBox.Visible = m_Settings.TraceMode;
        }

        #endregion

        #region [ Public Methods ]

        /// <summary>
        /// Order matters here: bindings are cleared, the new settings are bound, and only then is
        /// the flag set back, so nothing done in this method raises SettingsChanged to the host.
        /// </summary>
        public void Bind(IConnectionDetails databaseConnectionSettings)
        {
            // At the outset of the function, clear this flag so that binding updates made here
            // do not raise SettingsChanged to the parent form
            m_SettingsChangeUpdateFlag = false;

            ClearBindings();

            // The old bindings are cleared before m_Settings is replaced, so no control keeps
            // writing into the previous settings object.
            m_Settings = databaseConnectionSettings;

            // We don't do any bindings if we don't have a good value
            if (m_Settings == null)
            {
                // With null settings the flag is restored and no controls are bound; the property
                // wrappers then return empty strings or false, and setting them does nothing.
                m_SettingsChangeUpdateFlag = true;
                return;
            }

            // If we're not supporting a simulation mode (or a new connection set with source DBMS), then we disable simulation mode
            if (!m_Settings.TraceMode && m_Settings.Type == "Simulation")
            {
                // A stored type of "Simulation" without TraceMode is rewritten to "SQL Server" in
                // the settings object itself, so the host sees the change after binding.
                m_Settings.Type = "SQL Server";

                // Remove Simulation from the list of available selections
                DatabaseTypeComboBox.Items.Remove("Simulation");
            }

            // The branches below bind nothing for a type outside the four known names, whereas the
            // selection handler treats any unlisted value as SQL Server. A Simulation entry
            // removed above stays out of the list on later drop-downs while TraceMode is false.
            UpdateTraceModeUI();

            // Setup General UI tab and bindings
            if (m_Settings.Type == "SQL Server")
                BindSQL(m_Settings);
            else if (m_Settings.Type == "Oracle")
                BindOracle(m_Settings);
            else if (m_Settings.Type == "Access")
                BindAccess(m_Settings);
            else if (m_Settings.Type == "Simulation")
                BindSimulation(m_Settings);

            // We set Database Type and configuration binding only after we have done Source, HostString, etc. such that database type is required to
            // invoke the database connection settings update
            DatabaseTypeComboBox.SelectedItem = m_Settings.Type;
            // When the SelectedItem assignment just above changes the index, it raises
            // SelectedIndexChanged, and that handler clears and rebinds the tab and shows its
            // page; with the flag still false, its OnSettingsChanged call stays silent. If the
            // type equals the previous selection, no event fires and the page already shown stays.
            DatabaseTypeComboBox.DataBindings.Add("SelectedItem", m_Settings, "Type", true, DataSourceUpdateMode.OnPropertyChanged);

            // This runs after the type is selected, because validation reads the combo box
            // selection and the text boxes, not m_Settings.
            ValidateSettings();

            // Re-enabled only at the end, so that later user edits raise SettingsChanged.
            m_SettingsChangeUpdateFlag = true;
        }

        /// <summary>
        /// Appends a message to the ongoing list of status messages.
        /// </summary>
        public void AppendConnectionMessage(string text)
        {
            // When called from another thread, the call is queued to the UI thread and returns
            // before the text is appended.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    // On the UI thread InvokeRequired is false, so this queued call takes the
                    // direct path below.
                    AppendConnectionMessage(text);
                }));

                return;
            }

            // Each message ends with CRLF so the multiline box shows one message per line.
            ConnectionTestStatusTextBox.AppendText(text + "\r\n");
        }

        /// <summary>
        /// Clears any ongoing status messages.
        /// </summary>
        public void ClearConnectionMessage()
        {
            // Same marshalling as AppendConnectionMessage; the clear happens later when called off
            // the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() =>
                {
                    ClearConnectionMessage();
                }));

                return;
            }

            // Clear empties the whole box, including every line that AppendConnectionMessage
            // added.
            ConnectionTestStatusTextBox.Clear();
        }

        #endregion

        #region [ Event Handlers ]

        /// <summary>
        /// Checks use the visible control text and enable only the test button for the selected
        /// type. SQL Server is valid with source and name plus either both credentials or neither.
        /// For example, user "sa" with an empty password fails, while both left blank passes. A
        /// checked custom box with non-blank text is valid on its own. Oracle needs all four
        /// fields, and its custom string is not considered. Simulation only needs the file to exist
        /// and has no test button.
        /// </summary>
        private void ValidateSettings()
        {
            bool settingsAreValid = false;

            // A null or unlisted selection matches no case, so the button states stay as they
            // were.
            switch (DatabaseTypeComboBox.SelectedItem as string)
            {
                case "SQL Server":
                    // A name made only of spaces counts as missing. For example, user "   " with
                    // password "x" gives one side provided and one missing, so this half of the
                    // test fails.
                    bool isUserNameNull = string.IsNullOrWhiteSpace(SQLUserNameTextBox.Text.Trim());
                    bool isPasswordNull = string.IsNullOrWhiteSpace(SQLPasswordTextBox.Text.Trim());
                    bool noCredentialsProvided = isUserNameNull && isPasswordNull;
                    bool credentialsAreProvided = !isUserNameNull && !isPasswordNull;
                    // The check box must be ticked and the text non-blank. For example, ticked
                    // with "  " is not enough, and unticked with a full string is ignored.
                    bool customConnAreProvided = SQLCustomConnectionStringCheckBox.Checked &&
                                                 !string.IsNullOrWhiteSpace(SQLCustomConnectTextBox.Text.Trim());

                    // The custom-string test is ORed in, so an empty source or name does not block
                    // a checked, non-blank custom string.
                    settingsAreValid =
                        (!string.IsNullOrWhiteSpace(SQLDatabaseSourceTextBox.Text) &&
                         !string.IsNullOrWhiteSpace(SQLDatabaseNameTextBox.Text) &&
                         (noCredentialsProvided || credentialsAreProvided)) || customConnAreProvided;
                    // Only the selected type's button can end up enabled here; the other two are
                    // forced off, so switching types leaves no stale button active.
                    SQLTestDatabaseButton.Enabled = settingsAreValid;
                    OracleTestDatabaseButton.Enabled = false;
                    AccessTestDatabaseButton.Enabled = false;
                    break;
                case "Oracle":
                    settingsAreValid = !string.IsNullOrWhiteSpace(OracleDatabaseSourceTextBox.Text) &&
                                       !string.IsNullOrWhiteSpace(OracleHostStringTextBox.Text) &&
                                       !string.IsNullOrWhiteSpace(OracleUserNameTextBox.Text) &&
                                       !string.IsNullOrWhiteSpace(OraclePasswordTextBox.Text);
                    OracleTestDatabaseButton.Enabled = settingsAreValid;
                    SQLTestDatabaseButton.Enabled = false;
                    AccessTestDatabaseButton.Enabled = false;
                    break;
                case "Simulation":
                    // File.Exists returns false for an empty or null path, so no separate blank
                    // check is needed here.
                    settingsAreValid = File.Exists(SimulationPathTextBox.Text);
                    OracleTestDatabaseButton.Enabled = false;
                    SQLTestDatabaseButton.Enabled = false;
                    AccessTestDatabaseButton.Enabled = false;
                    break;
                case "Access":
                    settingsAreValid = !string.IsNullOrWhiteSpace(AccessDatabaseTextBox.Text) && File.Exists(AccessDatabaseTextBox.Text);
                    AccessTestDatabaseButton.Enabled = settingsAreValid;
                    OracleTestDatabaseButton.Enabled = false;
                    SQLTestDatabaseButton.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// KeyPress fires before the typed character reaches Text, so this validation sees the
        /// previous text. The TextChanged handlers validate again with the new value.
        /// </summary>
        private void AnyTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The combo box's KeyPress is wired here as well, so typing in the drop-down raises
            // SettingsChanged even when the selection does not change. Here SettingsChanged goes
            // out before validation, the reverse of the selection handler.
            OnSettingsChanged();
            ValidateSettings();
        }

        /// <summary>
        /// All three Connect buttons share this handler, and it does not look at the selected type.
        /// A button can only be clicked once ValidateSettings has enabled it.
        /// </summary>
        private void TestDatabaseButton_Click(object sender, EventArgs e)
        {
            OnTestConnection();
        }

        /// <summary>
        /// Every type's bindings are cleared first, so only the selected tab writes into
        /// m_Settings. Any selection that is not listed falls to the SQL Server branch.
        /// </summary>
        private void DatabaseTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ClearSQLBindings();
            ClearOracleBindings();
            ClearAccessBindings();
            ClearSimulationBindings();

            switch (DatabaseTypeComboBox.SelectedItem as string)
            {
                case "SQL Server":
                // A null selection, where SelectedItem as string gives null, also falls here and
                // binds the SQL tab.
                default:
                    BindSQL(m_Settings);
                    ConnectionInfoDynamicPanel.SelectedTab = SQLConnectionInfoTabPage;
                    break;
                case "Oracle":
                    BindOracle(m_Settings);
                    ConnectionInfoDynamicPanel.SelectedTab = OracleConnectionInfoTabPage;
                    break;
                case "Access":
                    BindAccess(m_Settings);
                    ConnectionInfoDynamicPanel.SelectedTab = AccessConnectionInfoTabPage;
                    break;
                case "Simulation":
                    BindSimulation(m_Settings);
                    ConnectionInfoDynamicPanel.SelectedTab = SimulateConnectionInfoTabPage;
                    break;
            }

            // Validation runs after binding, so it reads the text the newly bound tab has just
            // loaded.
            ValidateSettings();
            // SettingsChanged is raised after validation, and it is suppressed while Bind is
            // running.
            OnSettingsChanged();
        }

        private void SimulatePathBrowseButton_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog after each browse. When the Simulation tab is
            // bound, the chosen path also reaches SimulationPath through the binding, yet no
            // SettingsChanged is raised for it.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // This starts the dialog in InitialSimulatePath, which is empty by default.
                openFileDialog.InitialDirectory = m_InitialSimulatePath;

                // Setting Text raises no validation here, since the simulation box has only a KeyPress
                // handler.
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    SimulationPathTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// This handler only validates, so pasted or programmatic text changes update the buttons
        /// without raising SettingsChanged.
        /// </summary>
        private void Any_TextChanged(object sender, EventArgs e)
        {
            ValidateSettings();
        }

        /// <summary>
        /// The list is adjusted each time it opens, so the "Simulation" entry follows the current
        /// TraceMode. This requires m_Settings to have been bound.
        /// </summary>
        private void DatabaseTypeComboBox_DropDown(object sender, EventArgs e)
        {
            // We add the "Simulation" option depending on whether we have TraceMode data available to play
            bool containsSimulation = (DatabaseTypeComboBox.Items.Contains("Simulation"));

            // With TraceMode true and the entry already present, nothing changes. Add appends, so
            // Simulation goes last whatever order DatabaseOptions set.
            if (m_Settings.TraceMode == true && containsSimulation == false)
            {
                // Add Simulation as an option in the combobox
                DatabaseTypeComboBox.Items.Add("Simulation");
            }
            else if (m_Settings.TraceMode == false)
            {
                // Old connection with Source DBMS - Force Oracle or SQL configuration for updates
                if (containsSimulation == true)
                    DatabaseTypeComboBox.Items.Remove("Simulation");
            }
        }

        private void CustomConnectionStringCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            bool customConnectionEnable = false;
            // One handler serves both check boxes, so the sender decides which Checked value
            // applies.
            if (sender == OracleCustomConnectionStringCheckBox)
                customConnectionEnable = OracleCustomConnectionStringCheckBox.Checked;
            else
                customConnectionEnable = SQLCustomConnectionStringCheckBox.Checked;

            // The manual fields on both tabs follow the box that was toggled. Only the bound tab's
            // check box writes CustomConnectEnabled, because the other tab's bindings are cleared.
            SetCustomConnection(customConnectionEnable);
            // This handler also runs when BindSQL or BindOracle change Checked. Inside Bind the
            // cleared flag keeps the call silent, but from the selection handler SettingsChanged
            // is raised.
            OnSettingsChanged();
        }

        // Update UI based on custom connection string check
        private void SetCustomConnection(bool customConnectionEnable)
        {
            // The chained assignment gives all sixteen labels and boxes the same value, the
            // negation of the argument; true disables every manual field on both tabs. The custom
            // text boxes are left out, since their Enabled comes from BindSQL and BindOracle and
            // their bindings.
            OracleDatabaseSourceLabel.Enabled = OracleDatabaseSourceTextBox.Enabled =
            OracleHostStringLabel.Enabled = OracleHostStringTextBox.Enabled =
            OracleUserNameLabel.Enabled = OracleUserNameTextBox.Enabled =
            OraclePasswordLabel.Enabled = OraclePasswordTextBox.Enabled =
            SQLDatabaseSourceLabel.Enabled = SQLDatabaseSourceTextBox.Enabled =
            SQLDatabaseNameLabel.Enabled = SQLDatabaseNameTextBox.Enabled =
            SQLUserNameLabel.Enabled = SQLUserNameTextBox.Enabled =
            SQLPasswordLabel.Enabled = SQLPasswordTextBox.Enabled =
                !customConnectionEnable;
        }

        // Repond to textbox edit and other key events and update validation message/button states
        // as needed.  If a valid custom connect string are present, validation still passes because
        // the application will prefer this path in connection string editor control.
        private void CustomConnectTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // This one validates before raising SettingsChanged, the reverse of
            // AnyTextBox_KeyPress.
            ValidateSettings();
            OnSettingsChanged();
        }

        /// <summary>
        /// A single typed character fires both KeyPress and TextChanged, so SettingsChanged goes
        /// out twice for it.
        /// </summary>
        private void CustomConnectTextBox_TextChanged(object sender, EventArgs e)
        {
            ValidateSettings();
            OnSettingsChanged();
        }

        /// <summary>
        /// The ".mdb" default extension only applies when a typed name has no extension. No filter
        /// restricts which files can be picked.
        /// </summary>
        private void AccessBrowseButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.DefaultExt = ".mdb";
                DialogResult result = openFileDialog.ShowDialog();

                if (result != DialogResult.OK)
                    return;

                // This assignment fires Any_TextChanged, so ValidateSettings has already run by
                // the time the Access button is set directly below.
                AccessDatabaseTextBox.Text = openFileDialog.FileName;

                // Only the Access test button is updated here; a cancelled dialog leaves the text and
                // the button unchanged.
                bool valid = !string.IsNullOrWhiteSpace(openFileDialog.FileName) && File.Exists(openFileDialog.FileName);
                AccessTestDatabaseButton.Enabled = valid;
            }
        }
        #endregion

        #region [ Component Designer ]

        private IContainer components;
        private DynamicPanel ConnectionInfoDynamicPanel;
        private TableLayoutPanel ConfigControlTableLayoutPanel;
        private ComboBox DatabaseTypeComboBox;
        private Label DatabaseTypeLabel;
        private TextBox ConnectionTestStatusTextBox;
        private TabPage SQLConnectionInfoTabPage;
        private TableLayoutPanel SQLConnectionInfoTableLayoutPanel;
        private Label SQLUserNameLabel;
        private TextBox SQLUserNameTextBox;
        private Label SQLCustomConnectLabel;
        private TextBox SQLPasswordTextBox;
        private Label SQLDatabaseSourceLabel;
        private Label SQLDatabaseNameLabel;
        private Label SQLPasswordLabel;
        private TextBox SQLDatabaseNameTextBox;
        private TextBox SQLDatabaseSourceTextBox;
        private Button SQLTestDatabaseButton;
        private CheckBox SQLCustomConnectionStringCheckBox;
        private TextBox SQLCustomConnectTextBox;
        private TabPage OracleConnectionInfoTabPage;
        private TableLayoutPanel OracleConnectionInfoTableLayoutPanel;
        private Label OracleUserNameLabel;
        private TextBox OracleUserNameTextBox;
        private Label OracleTestConnectionLabel;
        private TextBox OraclePasswordTextBox;
        private Label OracleDatabaseSourceLabel;
        private Label OracleHostStringLabel;
        private Label OraclePasswordLabel;
        private TextBox OracleHostStringTextBox;
        private TextBox OracleDatabaseSourceTextBox;
        private Button OracleTestDatabaseButton;
        private CheckBox OracleCustomConnectionStringCheckBox;
        private TextBox OracleCustomConnectTextBox;
        private TabPage SimulateConnectionInfoTabPage;
        private TableLayoutPanel SimulationTableLayoutPanel;
        private Label SimulationPathLabel;
        private TextBox SimulationPathTextBox;
        private Button SimulatePathBrowseButton;
        private TabPage AccessConnectionInfoTabPage;
        private TableLayoutPanel AccessTableLayoutPanel;
        private Label AccessTestConnectLabel;
        private Label AccessDBFileLabel;
        private TextBox AccessDatabaseTextBox;
        private Button AccessTestDatabaseButton;
        private Button AccessBrowseButton;

        /// <summary>
        /// Child controls in Controls are disposed by the base UserControl.Dispose. The components
        /// container is disposed here only when it is not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-column table: the type label and combo box on row 0, the status box in
        /// column 2 spanning both rows, and the DynamicPanel with four tab pages spanning two
        /// columns on row 1. The event handlers here are the class's only subscriptions, so a new
        /// text box needs TextChanged and KeyPress wired here to take part in validation. The
        /// simulation path box gets KeyPress only.
        /// </summary>
        private void InitializeComponent()
        {
            ConnectionInfoDynamicPanel = new DynamicPanel();
            SQLConnectionInfoTabPage = new TabPage();
            SQLConnectionInfoTableLayoutPanel = new TableLayoutPanel();
            SQLUserNameLabel = new Label();
            SQLUserNameTextBox = new TextBox();
            SQLCustomConnectLabel = new Label();
            SQLPasswordTextBox = new TextBox();
            SQLDatabaseSourceLabel = new Label();
            SQLDatabaseNameLabel = new Label();
            SQLPasswordLabel = new Label();
            SQLDatabaseNameTextBox = new TextBox();
            SQLDatabaseSourceTextBox = new TextBox();
            SQLTestDatabaseButton = new Button();
            SQLCustomConnectionStringCheckBox = new CheckBox();
            SQLCustomConnectTextBox = new TextBox();
            OracleConnectionInfoTabPage = new TabPage();
            OracleConnectionInfoTableLayoutPanel = new TableLayoutPanel();
            OracleUserNameLabel = new Label();
            OracleUserNameTextBox = new TextBox();
            OracleTestConnectionLabel = new Label();
            OraclePasswordTextBox = new TextBox();
            OracleDatabaseSourceLabel = new Label();
            OracleHostStringLabel = new Label();
            OraclePasswordLabel = new Label();
            OracleHostStringTextBox = new TextBox();
            OracleDatabaseSourceTextBox = new TextBox();
            OracleTestDatabaseButton = new Button();
            OracleCustomConnectionStringCheckBox = new CheckBox();
            OracleCustomConnectTextBox = new TextBox();
            SimulateConnectionInfoTabPage = new TabPage();
            SimulationTableLayoutPanel = new TableLayoutPanel();
            SimulationPathLabel = new Label();
            SimulationPathTextBox = new TextBox();
            SimulatePathBrowseButton = new Button();
            AccessConnectionInfoTabPage = new TabPage();
            AccessTableLayoutPanel = new TableLayoutPanel();
            AccessTestConnectLabel = new Label();
            AccessDBFileLabel = new Label();
            AccessDatabaseTextBox = new TextBox();
            AccessTestDatabaseButton = new Button();
            AccessBrowseButton = new Button();
            ConnectionTestStatusTextBox = new TextBox();
            DatabaseTypeLabel = new Label();
            DatabaseTypeComboBox = new ComboBox();
            ConfigControlTableLayoutPanel = new TableLayoutPanel();
            ConnectionInfoDynamicPanel.SuspendLayout();
            SQLConnectionInfoTabPage.SuspendLayout();
            SQLConnectionInfoTableLayoutPanel.SuspendLayout();
            OracleConnectionInfoTabPage.SuspendLayout();
            OracleConnectionInfoTableLayoutPanel.SuspendLayout();
            SimulateConnectionInfoTabPage.SuspendLayout();
            SimulationTableLayoutPanel.SuspendLayout();
            AccessConnectionInfoTabPage.SuspendLayout();
            AccessTableLayoutPanel.SuspendLayout();
            ConfigControlTableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // ConnectionInfoDynamicPanel
            // 
            ConnectionInfoDynamicPanel.Appearance = TabAppearance.FlatButtons;
            ConfigControlTableLayoutPanel.SetColumnSpan(ConnectionInfoDynamicPanel, 2);
            ConnectionInfoDynamicPanel.Controls.Add(SQLConnectionInfoTabPage);
            ConnectionInfoDynamicPanel.Controls.Add(OracleConnectionInfoTabPage);
            ConnectionInfoDynamicPanel.Controls.Add(SimulateConnectionInfoTabPage);
            ConnectionInfoDynamicPanel.Controls.Add(AccessConnectionInfoTabPage);
            ConnectionInfoDynamicPanel.Dock = DockStyle.Fill;
            ConnectionInfoDynamicPanel.ItemSize = new Size(0, 1);
            ConnectionInfoDynamicPanel.Location = new Point(0, 33);
            ConnectionInfoDynamicPanel.Margin = new Padding(0);
            ConnectionInfoDynamicPanel.Name = "ConnectionInfoDynamicPanel";
            ConnectionInfoDynamicPanel.SelectedIndex = 0;
            ConnectionInfoDynamicPanel.Size = new Size(387, 580);
            ConnectionInfoDynamicPanel.SizeMode = TabSizeMode.Fixed;
            ConnectionInfoDynamicPanel.TabIndex = 16;
            // 
            // SQLConnectionInfoTabPage
            // 
            SQLConnectionInfoTabPage.Controls.Add(SQLConnectionInfoTableLayoutPanel);
            SQLConnectionInfoTabPage.Location = new Point(4, 5);
            SQLConnectionInfoTabPage.Margin = new Padding(0);
            SQLConnectionInfoTabPage.Name = "SQLConnectionInfoTabPage";
            SQLConnectionInfoTabPage.Size = new Size(379, 571);
            SQLConnectionInfoTabPage.TabIndex = 0;
            SQLConnectionInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // SQLConnectionInfoTableLayoutPanel
            // 
            SQLConnectionInfoTableLayoutPanel.ColumnCount = 3;
            SQLConnectionInfoTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 105F));
            SQLConnectionInfoTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 115F));
            SQLConnectionInfoTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLUserNameLabel, 0, 2);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLUserNameTextBox, 1, 2);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLCustomConnectLabel, 0, 6);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLPasswordTextBox, 1, 3);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLDatabaseSourceLabel, 0, 0);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLDatabaseNameLabel, 0, 1);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLPasswordLabel, 0, 3);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLDatabaseNameTextBox, 1, 1);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLDatabaseSourceTextBox, 1, 0);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLTestDatabaseButton, 1, 6);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLCustomConnectionStringCheckBox, 0, 4);
            SQLConnectionInfoTableLayoutPanel.Controls.Add(SQLCustomConnectTextBox, 1, 4);
            SQLConnectionInfoTableLayoutPanel.Dock = DockStyle.Fill;
            SQLConnectionInfoTableLayoutPanel.Location = new Point(0, 0);
            SQLConnectionInfoTableLayoutPanel.Margin = new Padding(0);
            SQLConnectionInfoTableLayoutPanel.Name = "SQLConnectionInfoTableLayoutPanel";
            SQLConnectionInfoTableLayoutPanel.RowCount = 8;
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            SQLConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            SQLConnectionInfoTableLayoutPanel.Size = new Size(379, 571);
            SQLConnectionInfoTableLayoutPanel.TabIndex = 0;
            // 
            // SQLUserNameLabel
            // 
            SQLUserNameLabel.AutoSize = true;
            SQLUserNameLabel.Dock = DockStyle.Fill;
            SQLUserNameLabel.Location = new Point(6, 64);
            SQLUserNameLabel.Margin = new Padding(6, 0, 6, 0);
            SQLUserNameLabel.Name = "SQLUserNameLabel";
            SQLUserNameLabel.Size = new Size(93, 32);
            SQLUserNameLabel.TabIndex = 4;
            SQLUserNameLabel.Text = "User Name";
            SQLUserNameLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SQLUserNameTextBox
            // 
            SQLConnectionInfoTableLayoutPanel.SetColumnSpan(SQLUserNameTextBox, 2);
            SQLUserNameTextBox.Dock = DockStyle.Fill;
            SQLUserNameTextBox.Location = new Point(111, 70);
            SQLUserNameTextBox.Margin = new Padding(6);
            SQLUserNameTextBox.Name = "SQLUserNameTextBox";
            SQLUserNameTextBox.Size = new Size(262, 20);
            SQLUserNameTextBox.TabIndex = 5;
            SQLUserNameTextBox.TextChanged += Any_TextChanged;
            SQLUserNameTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // SQLCustomConnectLabel
            // 
            SQLCustomConnectLabel.AutoSize = true;
            SQLCustomConnectLabel.Dock = DockStyle.Fill;
            SQLCustomConnectLabel.Location = new Point(6, 180);
            SQLCustomConnectLabel.Margin = new Padding(6, 0, 6, 0);
            SQLCustomConnectLabel.Name = "SQLCustomConnectLabel";
            SQLCustomConnectLabel.Size = new Size(93, 35);
            SQLCustomConnectLabel.TabIndex = 2;
            SQLCustomConnectLabel.Text = "Test Connection";
            SQLCustomConnectLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SQLPasswordTextBox
            // 
            SQLConnectionInfoTableLayoutPanel.SetColumnSpan(SQLPasswordTextBox, 2);
            SQLPasswordTextBox.Dock = DockStyle.Fill;
            SQLPasswordTextBox.Location = new Point(111, 102);
            SQLPasswordTextBox.Margin = new Padding(6);
            SQLPasswordTextBox.Name = "SQLPasswordTextBox";
            SQLPasswordTextBox.Size = new Size(262, 20);
            SQLPasswordTextBox.TabIndex = 7;
            SQLPasswordTextBox.UseSystemPasswordChar = true;
            SQLPasswordTextBox.TextChanged += Any_TextChanged;
            SQLPasswordTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // SQLDatabaseSourceLabel
            // 
            SQLDatabaseSourceLabel.AutoSize = true;
            SQLDatabaseSourceLabel.Dock = DockStyle.Fill;
            SQLDatabaseSourceLabel.Location = new Point(6, 0);
            SQLDatabaseSourceLabel.Margin = new Padding(6, 0, 6, 0);
            SQLDatabaseSourceLabel.Name = "SQLDatabaseSourceLabel";
            SQLDatabaseSourceLabel.Size = new Size(93, 32);
            SQLDatabaseSourceLabel.TabIndex = 0;
            SQLDatabaseSourceLabel.Text = "Database Source";
            SQLDatabaseSourceLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SQLDatabaseNameLabel
            // 
            SQLDatabaseNameLabel.AutoSize = true;
            SQLDatabaseNameLabel.Dock = DockStyle.Fill;
            SQLDatabaseNameLabel.Location = new Point(6, 32);
            SQLDatabaseNameLabel.Margin = new Padding(6, 0, 6, 0);
            SQLDatabaseNameLabel.Name = "SQLDatabaseNameLabel";
            SQLDatabaseNameLabel.Size = new Size(93, 32);
            SQLDatabaseNameLabel.TabIndex = 2;
            SQLDatabaseNameLabel.Text = "Database Name";
            SQLDatabaseNameLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SQLPasswordLabel
            // 
            SQLPasswordLabel.AutoSize = true;
            SQLPasswordLabel.Dock = DockStyle.Fill;
            SQLPasswordLabel.Location = new Point(6, 96);
            SQLPasswordLabel.Margin = new Padding(6, 0, 6, 0);
            SQLPasswordLabel.Name = "SQLPasswordLabel";
            SQLPasswordLabel.Size = new Size(93, 32);
            SQLPasswordLabel.TabIndex = 6;
            SQLPasswordLabel.Text = "Password";
            SQLPasswordLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SQLDatabaseNameTextBox
            // 
            SQLConnectionInfoTableLayoutPanel.SetColumnSpan(SQLDatabaseNameTextBox, 2);
            SQLDatabaseNameTextBox.Dock = DockStyle.Fill;
            SQLDatabaseNameTextBox.Location = new Point(111, 38);
            SQLDatabaseNameTextBox.Margin = new Padding(6);
            SQLDatabaseNameTextBox.Name = "SQLDatabaseNameTextBox";
            SQLDatabaseNameTextBox.Size = new Size(262, 20);
            SQLDatabaseNameTextBox.TabIndex = 3;
            SQLDatabaseNameTextBox.TextChanged += Any_TextChanged;
            SQLDatabaseNameTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // SQLDatabaseSourceTextBox
            // 
            SQLConnectionInfoTableLayoutPanel.SetColumnSpan(SQLDatabaseSourceTextBox, 2);
            SQLDatabaseSourceTextBox.Dock = DockStyle.Fill;
            SQLDatabaseSourceTextBox.Location = new Point(111, 6);
            SQLDatabaseSourceTextBox.Margin = new Padding(6);
            SQLDatabaseSourceTextBox.Name = "SQLDatabaseSourceTextBox";
            SQLDatabaseSourceTextBox.Size = new Size(262, 20);
            SQLDatabaseSourceTextBox.TabIndex = 1;
            SQLDatabaseSourceTextBox.TextChanged += Any_TextChanged;
            SQLDatabaseSourceTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // SQLTestDatabaseButton
            // 
            SQLTestDatabaseButton.AutoSize = true;
            SQLTestDatabaseButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            SQLTestDatabaseButton.Dock = DockStyle.Fill;
            SQLTestDatabaseButton.Location = new Point(111, 186);
            SQLTestDatabaseButton.Margin = new Padding(6);
            SQLTestDatabaseButton.Name = "SQLTestDatabaseButton";
            SQLTestDatabaseButton.Size = new Size(103, 23);
            SQLTestDatabaseButton.TabIndex = 3;
            SQLTestDatabaseButton.Text = "Connect";
            SQLTestDatabaseButton.UseVisualStyleBackColor = true;
            SQLTestDatabaseButton.Click += TestDatabaseButton_Click;
            // 
            // SQLCustomConnectionStringCheckBox
            // 
            SQLCustomConnectionStringCheckBox.AutoSize = true;
            SQLCustomConnectionStringCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            SQLCustomConnectionStringCheckBox.Dock = DockStyle.Fill;
            SQLCustomConnectionStringCheckBox.Location = new Point(6, 134);
            SQLCustomConnectionStringCheckBox.Margin = new Padding(6);
            SQLCustomConnectionStringCheckBox.Name = "SQLCustomConnectionStringCheckBox";
            SQLCustomConnectionStringCheckBox.Size = new Size(93, 20);
            SQLCustomConnectionStringCheckBox.TabIndex = 8;
            SQLCustomConnectionStringCheckBox.Text = "Custom";
            SQLCustomConnectionStringCheckBox.TextAlign = ContentAlignment.MiddleRight;
            SQLCustomConnectionStringCheckBox.UseVisualStyleBackColor = true;
            SQLCustomConnectionStringCheckBox.CheckedChanged += CustomConnectionStringCheckBox_CheckedChanged;
            // 
            // SQLCustomConnectTextBox
            // 
            SQLConnectionInfoTableLayoutPanel.SetColumnSpan(SQLCustomConnectTextBox, 2);
            SQLCustomConnectTextBox.Dock = DockStyle.Fill;
            SQLCustomConnectTextBox.Location = new Point(111, 134);
            SQLCustomConnectTextBox.Margin = new Padding(6);
            SQLCustomConnectTextBox.Name = "SQLCustomConnectTextBox";
            SQLCustomConnectTextBox.Size = new Size(262, 20);
            SQLCustomConnectTextBox.TabIndex = 9;
            SQLCustomConnectTextBox.TextChanged += CustomConnectTextBox_TextChanged;
            SQLCustomConnectTextBox.KeyPress += CustomConnectTextBox_KeyPress;
            // 
            // OracleConnectionInfoTabPage
            // 
            OracleConnectionInfoTabPage.Controls.Add(OracleConnectionInfoTableLayoutPanel);
            OracleConnectionInfoTabPage.Location = new Point(4, 5);
            OracleConnectionInfoTabPage.Margin = new Padding(0);
            OracleConnectionInfoTabPage.Name = "OracleConnectionInfoTabPage";
            OracleConnectionInfoTabPage.Size = new Size(601, 571);
            OracleConnectionInfoTabPage.TabIndex = 2;
            OracleConnectionInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // OracleConnectionInfoTableLayoutPanel
            // 
            OracleConnectionInfoTableLayoutPanel.ColumnCount = 3;
            OracleConnectionInfoTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 198F));
            OracleConnectionInfoTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 191F));
            OracleConnectionInfoTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleUserNameLabel, 0, 2);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleUserNameTextBox, 1, 2);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleTestConnectionLabel, 0, 6);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OraclePasswordTextBox, 1, 3);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleDatabaseSourceLabel, 0, 0);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleHostStringLabel, 0, 1);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OraclePasswordLabel, 0, 3);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleHostStringTextBox, 1, 1);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleDatabaseSourceTextBox, 1, 0);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleTestDatabaseButton, 1, 6);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleCustomConnectionStringCheckBox, 0, 4);
            OracleConnectionInfoTableLayoutPanel.Controls.Add(OracleCustomConnectTextBox, 1, 4);
            OracleConnectionInfoTableLayoutPanel.Dock = DockStyle.Fill;
            OracleConnectionInfoTableLayoutPanel.Location = new Point(0, 0);
            OracleConnectionInfoTableLayoutPanel.Margin = new Padding(0);
            OracleConnectionInfoTableLayoutPanel.Name = "OracleConnectionInfoTableLayoutPanel";
            OracleConnectionInfoTableLayoutPanel.RowCount = 8;
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle());
            OracleConnectionInfoTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            OracleConnectionInfoTableLayoutPanel.Size = new Size(601, 571);
            OracleConnectionInfoTableLayoutPanel.TabIndex = 1;
            // 
            // OracleUserNameLabel
            // 
            OracleUserNameLabel.AutoSize = true;
            OracleUserNameLabel.Dock = DockStyle.Fill;
            OracleUserNameLabel.Location = new Point(6, 64);
            OracleUserNameLabel.Margin = new Padding(6, 0, 6, 0);
            OracleUserNameLabel.Name = "OracleUserNameLabel";
            OracleUserNameLabel.Size = new Size(186, 32);
            OracleUserNameLabel.TabIndex = 4;
            OracleUserNameLabel.Text = "User Name";
            OracleUserNameLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // OracleUserNameTextBox
            // 
            OracleConnectionInfoTableLayoutPanel.SetColumnSpan(OracleUserNameTextBox, 2);
            OracleUserNameTextBox.Dock = DockStyle.Fill;
            OracleUserNameTextBox.Location = new Point(204, 70);
            OracleUserNameTextBox.Margin = new Padding(6);
            OracleUserNameTextBox.Name = "OracleUserNameTextBox";
            OracleUserNameTextBox.Size = new Size(391, 20);
            OracleUserNameTextBox.TabIndex = 5;
            OracleUserNameTextBox.TextChanged += Any_TextChanged;
            OracleUserNameTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // OracleTestConnectionLabel
            // 
            OracleTestConnectionLabel.AutoSize = true;
            OracleTestConnectionLabel.Dock = DockStyle.Fill;
            OracleTestConnectionLabel.Location = new Point(6, 180);
            OracleTestConnectionLabel.Margin = new Padding(6, 0, 6, 0);
            OracleTestConnectionLabel.Name = "OracleTestConnectionLabel";
            OracleTestConnectionLabel.Size = new Size(186, 35);
            OracleTestConnectionLabel.TabIndex = 2;
            OracleTestConnectionLabel.Text = "Test Connection";
            OracleTestConnectionLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // OraclePasswordTextBox
            // 
            OracleConnectionInfoTableLayoutPanel.SetColumnSpan(OraclePasswordTextBox, 2);
            OraclePasswordTextBox.Dock = DockStyle.Fill;
            OraclePasswordTextBox.Location = new Point(204, 102);
            OraclePasswordTextBox.Margin = new Padding(6);
            OraclePasswordTextBox.Name = "OraclePasswordTextBox";
            OraclePasswordTextBox.Size = new Size(391, 20);
            OraclePasswordTextBox.TabIndex = 7;
            OraclePasswordTextBox.UseSystemPasswordChar = true;
            OraclePasswordTextBox.TextChanged += Any_TextChanged;
            OraclePasswordTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // OracleDatabaseSourceLabel
            // 
            OracleDatabaseSourceLabel.AutoSize = true;
            OracleDatabaseSourceLabel.Dock = DockStyle.Fill;
            OracleDatabaseSourceLabel.Location = new Point(6, 0);
            OracleDatabaseSourceLabel.Margin = new Padding(6, 0, 6, 0);
            OracleDatabaseSourceLabel.Name = "OracleDatabaseSourceLabel";
            OracleDatabaseSourceLabel.Size = new Size(186, 32);
            OracleDatabaseSourceLabel.TabIndex = 0;
            OracleDatabaseSourceLabel.Text = "Database Source";
            OracleDatabaseSourceLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // OracleHostStringLabel
            // 
            OracleHostStringLabel.AutoSize = true;
            OracleHostStringLabel.Dock = DockStyle.Fill;
            OracleHostStringLabel.Location = new Point(6, 32);
            OracleHostStringLabel.Margin = new Padding(6, 0, 6, 0);
            OracleHostStringLabel.Name = "OracleHostStringLabel";
            OracleHostStringLabel.Size = new Size(186, 32);
            OracleHostStringLabel.TabIndex = 2;
            OracleHostStringLabel.Text = "Host String";
            OracleHostStringLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // OraclePasswordLabel
            // 
            OraclePasswordLabel.AutoSize = true;
            OraclePasswordLabel.Dock = DockStyle.Fill;
            OraclePasswordLabel.Location = new Point(6, 96);
            OraclePasswordLabel.Margin = new Padding(6, 0, 6, 0);
            OraclePasswordLabel.Name = "OraclePasswordLabel";
            OraclePasswordLabel.Size = new Size(186, 32);
            OraclePasswordLabel.TabIndex = 6;
            OraclePasswordLabel.Text = "Password";
            OraclePasswordLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // OracleHostStringTextBox
            // 
            OracleConnectionInfoTableLayoutPanel.SetColumnSpan(OracleHostStringTextBox, 2);
            OracleHostStringTextBox.Dock = DockStyle.Fill;
            OracleHostStringTextBox.Location = new Point(204, 38);
            OracleHostStringTextBox.Margin = new Padding(6);
            OracleHostStringTextBox.Name = "OracleHostStringTextBox";
            OracleHostStringTextBox.Size = new Size(391, 20);
            OracleHostStringTextBox.TabIndex = 3;
            OracleHostStringTextBox.TextChanged += Any_TextChanged;
            OracleHostStringTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // OracleDatabaseSourceTextBox
            // 
            OracleConnectionInfoTableLayoutPanel.SetColumnSpan(OracleDatabaseSourceTextBox, 2);
            OracleDatabaseSourceTextBox.Dock = DockStyle.Fill;
            OracleDatabaseSourceTextBox.Location = new Point(204, 6);
            OracleDatabaseSourceTextBox.Margin = new Padding(6);
            OracleDatabaseSourceTextBox.Name = "OracleDatabaseSourceTextBox";
            OracleDatabaseSourceTextBox.Size = new Size(391, 20);
            OracleDatabaseSourceTextBox.TabIndex = 1;
            OracleDatabaseSourceTextBox.TextChanged += Any_TextChanged;
            OracleDatabaseSourceTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // OracleTestDatabaseButton
            // 
            OracleTestDatabaseButton.AutoSize = true;
            OracleTestDatabaseButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            OracleTestDatabaseButton.Dock = DockStyle.Fill;
            OracleTestDatabaseButton.Location = new Point(204, 186);
            OracleTestDatabaseButton.Margin = new Padding(6);
            OracleTestDatabaseButton.Name = "OracleTestDatabaseButton";
            OracleTestDatabaseButton.Size = new Size(179, 23);
            OracleTestDatabaseButton.TabIndex = 3;
            OracleTestDatabaseButton.Text = "Connect";
            OracleTestDatabaseButton.UseVisualStyleBackColor = true;
            OracleTestDatabaseButton.Click += TestDatabaseButton_Click;
            // 
            // OracleCustomConnectionStringCheckBox
            // 
            OracleCustomConnectionStringCheckBox.AutoSize = true;
            OracleCustomConnectionStringCheckBox.CheckAlign = ContentAlignment.MiddleRight;
            OracleCustomConnectionStringCheckBox.Dock = DockStyle.Fill;
            OracleCustomConnectionStringCheckBox.Location = new Point(6, 134);
            OracleCustomConnectionStringCheckBox.Margin = new Padding(6);
            OracleCustomConnectionStringCheckBox.Name = "OracleCustomConnectionStringCheckBox";
            OracleCustomConnectionStringCheckBox.Size = new Size(186, 20);
            OracleCustomConnectionStringCheckBox.TabIndex = 8;
            OracleCustomConnectionStringCheckBox.Text = "Custom";
            OracleCustomConnectionStringCheckBox.TextAlign = ContentAlignment.MiddleRight;
            OracleCustomConnectionStringCheckBox.UseVisualStyleBackColor = true;
            OracleCustomConnectionStringCheckBox.CheckedChanged += CustomConnectionStringCheckBox_CheckedChanged;
            // 
            // OracleCustomConnectTextBox
            // 
            OracleConnectionInfoTableLayoutPanel.SetColumnSpan(OracleCustomConnectTextBox, 2);
            OracleCustomConnectTextBox.Dock = DockStyle.Fill;
            OracleCustomConnectTextBox.Location = new Point(204, 134);
            OracleCustomConnectTextBox.Margin = new Padding(6);
            OracleCustomConnectTextBox.Name = "OracleCustomConnectTextBox";
            OracleCustomConnectTextBox.Size = new Size(391, 20);
            OracleCustomConnectTextBox.TabIndex = 9;
            OracleCustomConnectTextBox.TextChanged += CustomConnectTextBox_TextChanged;
            OracleCustomConnectTextBox.KeyPress += CustomConnectTextBox_KeyPress;
            // 
            // SimulateConnectionInfoTabPage
            // 
            SimulateConnectionInfoTabPage.Controls.Add(SimulationTableLayoutPanel);
            SimulateConnectionInfoTabPage.Location = new Point(4, 5);
            SimulateConnectionInfoTabPage.Margin = new Padding(0);
            SimulateConnectionInfoTabPage.Name = "SimulateConnectionInfoTabPage";
            SimulateConnectionInfoTabPage.Size = new Size(601, 571);
            SimulateConnectionInfoTabPage.TabIndex = 1;
            SimulateConnectionInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // SimulationTableLayoutPanel
            // 
            SimulationTableLayoutPanel.ColumnCount = 3;
            SimulationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 105F));
            SimulationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
            SimulationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 124F));
            SimulationTableLayoutPanel.Controls.Add(SimulationPathLabel, 0, 0);
            SimulationTableLayoutPanel.Controls.Add(SimulationPathTextBox, 1, 0);
            SimulationTableLayoutPanel.Controls.Add(SimulatePathBrowseButton, 2, 0);
            SimulationTableLayoutPanel.Dock = DockStyle.Fill;
            SimulationTableLayoutPanel.Location = new Point(0, 0);
            SimulationTableLayoutPanel.Margin = new Padding(0);
            SimulationTableLayoutPanel.Name = "SimulationTableLayoutPanel";
            SimulationTableLayoutPanel.RowCount = 2;
            SimulationTableLayoutPanel.RowStyles.Add(new RowStyle());
            SimulationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 38F));
            SimulationTableLayoutPanel.Size = new Size(601, 571);
            SimulationTableLayoutPanel.TabIndex = 0;
            // 
            // SimulationPathLabel
            // 
            SimulationPathLabel.AutoSize = true;
            SimulationPathLabel.Dock = DockStyle.Fill;
            SimulationPathLabel.Location = new Point(6, 0);
            SimulationPathLabel.Margin = new Padding(6, 0, 6, 0);
            SimulationPathLabel.Name = "SimulationPathLabel";
            SimulationPathLabel.Size = new Size(172, 49);
            SimulationPathLabel.TabIndex = 0;
            SimulationPathLabel.Text = "Path:";
            SimulationPathLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // SimulationPathTextBox
            // 
            SimulationPathTextBox.Dock = DockStyle.Fill;
            SimulationPathTextBox.Location = new Point(190, 6);
            SimulationPathTextBox.Margin = new Padding(6);
            SimulationPathTextBox.Name = "SimulationPathTextBox";
            SimulationPathTextBox.Size = new Size(268, 20);
            SimulationPathTextBox.TabIndex = 1;
            SimulationPathTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // SimulatePathBrowseButton
            // 
            SimulatePathBrowseButton.Location = new Point(470, 6);
            SimulatePathBrowseButton.Margin = new Padding(6);
            SimulatePathBrowseButton.Name = "SimulatePathBrowseButton";
            SimulatePathBrowseButton.Size = new Size(112, 37);
            SimulatePathBrowseButton.TabIndex = 2;
            SimulatePathBrowseButton.Text = "Browse";
            SimulatePathBrowseButton.UseVisualStyleBackColor = true;
            SimulatePathBrowseButton.Click += SimulatePathBrowseButton_Click;
            // 
            // AccessConnectionInfoTabPage
            // 
            AccessConnectionInfoTabPage.Controls.Add(AccessTableLayoutPanel);
            AccessConnectionInfoTabPage.Location = new Point(4, 5);
            AccessConnectionInfoTabPage.Name = "AccessConnectionInfoTabPage";
            AccessConnectionInfoTabPage.Size = new Size(601, 571);
            AccessConnectionInfoTabPage.TabIndex = 3;
            AccessConnectionInfoTabPage.UseVisualStyleBackColor = true;
            // 
            // AccessTableLayoutPanel
            // 
            AccessTableLayoutPanel.ColumnCount = 4;
            AccessTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 105F));
            AccessTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 115F));
            AccessTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AccessTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 131F));
            AccessTableLayoutPanel.Controls.Add(AccessTestConnectLabel, 0, 6);
            AccessTableLayoutPanel.Controls.Add(AccessDBFileLabel, 0, 0);
            AccessTableLayoutPanel.Controls.Add(AccessDatabaseTextBox, 1, 0);
            AccessTableLayoutPanel.Controls.Add(AccessTestDatabaseButton, 1, 6);
            AccessTableLayoutPanel.Controls.Add(AccessBrowseButton, 3, 0);
            AccessTableLayoutPanel.Dock = DockStyle.Fill;
            AccessTableLayoutPanel.Location = new Point(0, 0);
            AccessTableLayoutPanel.Margin = new Padding(0, 6, 0, 6);
            AccessTableLayoutPanel.Name = "AccessTableLayoutPanel";
            AccessTableLayoutPanel.RowCount = 8;
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle());
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle());
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle());
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle());
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle());
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle());
            AccessTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            AccessTableLayoutPanel.Size = new Size(601, 571);
            AccessTableLayoutPanel.TabIndex = 1;
            // 
            // AccessTestConnectLabel
            // 
            AccessTestConnectLabel.AutoSize = true;
            AccessTestConnectLabel.Dock = DockStyle.Fill;
            AccessTestConnectLabel.Location = new Point(6, 63);
            AccessTestConnectLabel.Margin = new Padding(6, 0, 6, 0);
            AccessTestConnectLabel.Name = "AccessTestConnectLabel";
            AccessTestConnectLabel.Size = new Size(188, 35);
            AccessTestConnectLabel.TabIndex = 2;
            AccessTestConnectLabel.Text = "Test Connection";
            AccessTestConnectLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // AccessDBFileLabel
            // 
            AccessDBFileLabel.AutoSize = true;
            AccessDBFileLabel.Dock = DockStyle.Fill;
            AccessDBFileLabel.Location = new Point(6, 0);
            AccessDBFileLabel.Margin = new Padding(6, 0, 6, 0);
            AccessDBFileLabel.Name = "AccessDBFileLabel";
            AccessDBFileLabel.Size = new Size(188, 43);
            AccessDBFileLabel.TabIndex = 0;
            AccessDBFileLabel.Text = "Access DB File";
            AccessDBFileLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // AccessDatabaseTextBox
            // 
            AccessTableLayoutPanel.SetColumnSpan(AccessDatabaseTextBox, 2);
            AccessDatabaseTextBox.Dock = DockStyle.Fill;
            AccessDatabaseTextBox.Location = new Point(206, 6);
            AccessDatabaseTextBox.Margin = new Padding(6);
            AccessDatabaseTextBox.Name = "AccessDatabaseTextBox";
            AccessDatabaseTextBox.Size = new Size(258, 20);
            AccessDatabaseTextBox.TabIndex = 1;
            AccessDatabaseTextBox.TextChanged += Any_TextChanged;
            AccessDatabaseTextBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // AccessTestDatabaseButton
            // 
            AccessTestDatabaseButton.AutoSize = true;
            AccessTestDatabaseButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            AccessTestDatabaseButton.Dock = DockStyle.Fill;
            AccessTestDatabaseButton.Location = new Point(206, 69);
            AccessTestDatabaseButton.Margin = new Padding(6);
            AccessTestDatabaseButton.Name = "AccessTestDatabaseButton";
            AccessTestDatabaseButton.Size = new Size(177, 23);
            AccessTestDatabaseButton.TabIndex = 3;
            AccessTestDatabaseButton.Text = "Connect";
            AccessTestDatabaseButton.UseVisualStyleBackColor = true;
            AccessTestDatabaseButton.Click += TestDatabaseButton_Click;
            // 
            // AccessBrowseButton
            // 
            AccessBrowseButton.Location = new Point(473, 3);
            AccessBrowseButton.Name = "AccessBrowseButton";
            AccessBrowseButton.Size = new Size(125, 37);
            AccessBrowseButton.TabIndex = 4;
            AccessBrowseButton.Text = "Browse...";
            AccessBrowseButton.UseVisualStyleBackColor = true;
            AccessBrowseButton.Click += AccessBrowseButton_Click;
            // 
            // ConnectionTestStatusTextBox
            // 
            ConnectionTestStatusTextBox.Dock = DockStyle.Fill;
            ConnectionTestStatusTextBox.Location = new Point(393, 6);
            ConnectionTestStatusTextBox.Margin = new Padding(6);
            ConnectionTestStatusTextBox.Multiline = true;
            ConnectionTestStatusTextBox.Name = "ConnectionTestStatusTextBox";
            ConnectionTestStatusTextBox.ReadOnly = true;
            ConfigControlTableLayoutPanel.SetRowSpan(ConnectionTestStatusTextBox, 2);
            ConnectionTestStatusTextBox.ScrollBars = ScrollBars.Vertical;
            ConnectionTestStatusTextBox.Size = new Size(786, 601);
            ConnectionTestStatusTextBox.TabIndex = 4;
            // 
            // DatabaseTypeLabel
            // 
            DatabaseTypeLabel.AutoSize = true;
            DatabaseTypeLabel.Dock = DockStyle.Fill;
            DatabaseTypeLabel.Location = new Point(6, 0);
            DatabaseTypeLabel.Margin = new Padding(6, 0, 6, 0);
            DatabaseTypeLabel.Name = "DatabaseTypeLabel";
            DatabaseTypeLabel.Size = new Size(98, 33);
            DatabaseTypeLabel.TabIndex = 0;
            DatabaseTypeLabel.Text = "Database Type";
            DatabaseTypeLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // DatabaseTypeComboBox
            // 
            DatabaseTypeComboBox.Dock = DockStyle.Fill;
            DatabaseTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            DatabaseTypeComboBox.FormattingEnabled = true;
            DatabaseTypeComboBox.Items.AddRange(new object[] { "Access", "SQL Server", "Oracle", "Simulation" });
            DatabaseTypeComboBox.Location = new Point(116, 6);
            DatabaseTypeComboBox.Margin = new Padding(6);
            DatabaseTypeComboBox.Name = "DatabaseTypeComboBox";
            DatabaseTypeComboBox.Size = new Size(265, 21);
            DatabaseTypeComboBox.TabIndex = 1;
            DatabaseTypeComboBox.DropDown += DatabaseTypeComboBox_DropDown;
            DatabaseTypeComboBox.SelectedIndexChanged += DatabaseTypeComboBox_SelectedIndexChanged;
            DatabaseTypeComboBox.KeyPress += AnyTextBox_KeyPress;
            // 
            // ConfigControlTableLayoutPanel
            // 
            ConfigControlTableLayoutPanel.ColumnCount = 3;
            ConfigControlTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            ConfigControlTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 277F));
            ConfigControlTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            ConfigControlTableLayoutPanel.Controls.Add(DatabaseTypeComboBox, 1, 0);
            ConfigControlTableLayoutPanel.Controls.Add(DatabaseTypeLabel, 0, 0);
            ConfigControlTableLayoutPanel.Controls.Add(ConnectionTestStatusTextBox, 2, 0);
            ConfigControlTableLayoutPanel.Controls.Add(ConnectionInfoDynamicPanel, 0, 1);
            ConfigControlTableLayoutPanel.Dock = DockStyle.Fill;
            ConfigControlTableLayoutPanel.Location = new Point(0, 0);
            ConfigControlTableLayoutPanel.Margin = new Padding(0);
            ConfigControlTableLayoutPanel.Name = "ConfigControlTableLayoutPanel";
            ConfigControlTableLayoutPanel.RowCount = 2;
            ConfigControlTableLayoutPanel.RowStyles.Add(new RowStyle());
            ConfigControlTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            ConfigControlTableLayoutPanel.Size = new Size(1185, 613);
            ConfigControlTableLayoutPanel.TabIndex = 0;
            // 
            // DatabaseConnectionControl
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(ConfigControlTableLayoutPanel);
            Name = "DatabaseConnectionControl";
            Size = new Size(1185, 613);
            ConnectionInfoDynamicPanel.ResumeLayout(false);
            SQLConnectionInfoTabPage.ResumeLayout(false);
            SQLConnectionInfoTableLayoutPanel.ResumeLayout(false);
            SQLConnectionInfoTableLayoutPanel.PerformLayout();
            OracleConnectionInfoTabPage.ResumeLayout(false);
            OracleConnectionInfoTableLayoutPanel.ResumeLayout(false);
            OracleConnectionInfoTableLayoutPanel.PerformLayout();
            SimulateConnectionInfoTabPage.ResumeLayout(false);
            SimulationTableLayoutPanel.ResumeLayout(false);
            SimulationTableLayoutPanel.PerformLayout();
            AccessConnectionInfoTabPage.ResumeLayout(false);
            AccessTableLayoutPanel.ResumeLayout(false);
            AccessTableLayoutPanel.PerformLayout();
            ConfigControlTableLayoutPanel.ResumeLayout(false);
            ConfigControlTableLayoutPanel.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
