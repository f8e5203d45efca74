using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Base;
using System.Reflection;

namespace InitDatabase
{
    /// <summary>
    /// This control is designed for connecting a database with TA Control programm  
    /// There are two options to work with it: 
    /// the database should be already initialised and running on the computer or embedded database will be activated 
    /// </summary>
    public partial class DataBaseControl : UserControl
    {
        #region private fields

        /// <summary>
        /// Database configuration and parameters
        /// </summary>
        DefaultSettings.InitialDeviceSettings initialSettings = new DefaultSettings.InitialDeviceSettings();

        /// <summary>
        /// Returns initialized database configuration for further Database initialization
        /// </summary>
        public DefaultSettings.InitialDeviceSettings InitialSettings
        {
            // The same instance is passed to every event in this control, so handlers that change
            // it change the state this control reads.
            get { return initialSettings; }
        }

        /// <summary>
        /// General parameterlist
        /// </summary>
        private GeneralParameterlist generalParameterlist;

        /// <summary>
        /// Logging files
        /// </summary>
        Logging.Log log = new Logging.Log("", false);

        /// <summary>
        /// Logging files
        /// </summary>
        bool _logging = false;

        /// <summary>
        /// List that contains avaliable databases
        /// </summary>
        List<string> Databases = new List<string>();

        /// <summary>
        /// Database that is on an active (by default blank)
        /// </summary>
        string activeDatabase = "";

        /// <summary>
        /// Type of the  database
        /// </summary>
        DataBaseType selectedDatabaseType = DataBaseType.SQLite;

        /// <summary>
        /// Tittle of the form (by default "Database")
        /// </summary>
        string tittle = "Database";

        /// <summary>
        /// Setting is to extend the radio buttons with database types
        /// </summary>
        bool extend = true;

        /// <summary>
        /// Setting is to enable the control
        /// </summary>
        bool enable = true;

        /// <summary>
        /// Setting for selecting of database lists to load
        /// </summary>
        InitData dataListBase;

        /// <summary>
        /// Setting for selecting of database lists to load
        /// </summary>
        InitData j1939ListBase;

        bool transfer = false;

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataBaseControl()
        {
            InitializeComponent();
            string path = Assembly.GetExecutingAssembly().GetName().CodeBase;
            // The list holds enum names as strings, so the selection handler parses the selected
            // item back into the enum.
            cmbBxDatabase.DataSource = Enum.GetNames(typeof(DefaultSettings.ActiveDatabase));
        }

        /// <summary>
        /// Opens databse link
        /// </summary>
        public void open()
        {
            // Setting Checked runs chckBxOpen_CheckedChanged only when the value changes, so
            // calling this while the box is already ticked does nothing.
            this.chckBxOpen.Checked = true;
        }

        /// <summary>
        /// Gets and Sets data list base 
        /// </summary>
        public InitData DataListBase
        {
            get { return dataListBase; }
            set
            {
                dataListBase = value;
                if (dataListBase != null)
                {
                    try
                    {
                        if (this.generalParameterlist != null)
                        {
                            // The coupled list and data managers are passed on only if
                            // Parameterlist was set before this property.
                            dataListBase.CoupledParameterList = generalParameterlist.CoupledParameterList;
                            dataListBase.DatamanagersList = generalParameterlist.Datamanagers;
                        }
                        // The list copies paths, database and configuration id from the current
                        // settings, so it should be assigned after a setup has been selected;
                        // assigning it earlier copies the defaults.
                        dataListBase.Database = initialSettings.Dbase;
                        this.dataListBase.ScriptFilePath = initialSettings.LuaLocation;
                        this.dataListBase.InitScriptFilePath = initialSettings.InitLuaLocation;
                        this.dataListBase.ConfigId = initialSettings.ExternalConfig;
                        // The host and config boxes are filled from the settings here; their
                        // Validated handlers write the text back to the settings later.
                        this.txtBxIPnmbr.Text = initialSettings.Host;
                        this.txtBxConfig.Text = initialSettings.ExternalConfig;
                    }
                    catch (Exception ex)
                    {
                        // A failure part way through leaves the list assigned but only partly
                        // configured; the error is reported as status and logged, and it is not
                        // rethrown.
                        this.OnStatusChange(ex.Message, EventArgs.Empty);
                        this.log.logging(ex.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Gets and Sets data list base 
        /// </summary>
        public InitData J1939ListBase
        {
            get { return j1939ListBase; }
            set
            {
                j1939ListBase = value;
                if (j1939ListBase != null)
                {
                    try
                    {
                        if (this.generalParameterlist != null)
                        {
                            j1939ListBase.CoupledParameterList = generalParameterlist.CoupledParameterList;
                            j1939ListBase.DatamanagersList = generalParameterlist.Datamanagers;
                        }
                        j1939ListBase.Database = initialSettings.Dbase;
                        this.j1939ListBase.ScriptFilePath = initialSettings.LuaLocation;
                        this.j1939ListBase.InitScriptFilePath = initialSettings.InitLuaLocation;
                        // Unlike DataListBase, this list is built at once for all entries and
                        // DataControlChange is raised straight away with the list as sender.
                        this.j1939ListBase.CreateListst(null, "all");
                        OnDataControlChange(j1939ListBase, EventArgs.Empty);
                    }
                    catch (Exception ex)
                    {
                        this.OnStatusChange(ex.Message, EventArgs.Empty);
                        this.log.logging(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets  general parameterlist 
        /// </summary>
        [Category("Custom"), DefaultValue("None"), Description("General parameterlist")]
        public GeneralParameterlist Parameterlist
        {
            get { return generalParameterlist; }
            set { generalParameterlist = value; }
        }

        /// <summary>
        /// Gets and sets initial setting for the intialisation of databse 
        /// should be set during the initalsation of TAControl
        /// </summary>
        [Category("Custom"), DefaultValue(DefaultSettings.ActiveDatabase.None), Description("Setting")]
        public DefaultSettings.ActiveDatabase Setting
        {
            get { return setting; }
            set
            {
                // The field is written before the combo box text, so the handler raised by the
                // text change parses the name again and stores the same value.
                setting = value;
                string acttdb = Enum.GetName(typeof(DefaultSettings.ActiveDatabase), setting);
                // The wait cursor is not reset here; it stays until the next message loop run.
                Cursor.Current = Cursors.WaitCursor;
                clearAll();
                // Setting Text to a name in the list changes the selection, which runs
                // cmbBxDatabase_SelectedIndexChanged and reinitialises the settings.
                this.cmbBxDatabase.Text = acttdb;
                this.Invalidate();
            }
        }

        /// <summary>
        /// We need to get a copy since it is method invocation on a property
        /// </summary>
        DefaultSettings.ActiveDatabase setting = DefaultSettings.ActiveDatabase.None;

        /// <summary>
        /// Gets and Sets tittle of the form
        /// </summary>
        [Category("Custom"), DefaultValue(""), Description("Tittle")]
        public string Tittle
        {
            get { return tittle; }
            set
            {
                tittle = value;
                this.grpBxDatabase.Text = tittle;
                this.Invalidate();
            }
        }

        /// <summary>
        ///Gets and Sets logging variable
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("Logging")]
        public bool logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        /// <summary>
        /// Gets and Sets database type
        /// </summary>
        [Category("Custom"), DefaultValue(DataBaseType.SQLite), Description("Database Lists")]
        public DataBaseType DataBase
        {
            get { return selectedDatabaseType; }
            set
            {
                selectedDatabaseType = value;
                switch (value)
                {
                    // Setting Checked raises the radio button's CheckedChanged handler, which
                    // writes selectedDatabaseType again from the button.
                    case DataBaseType.MySQL: this.rdBtnMySQLEmbedded.Checked = true; break;
                    case DataBaseType.SQLite: this.rbBtnSQLite.Checked = true; break;
                    case DataBaseType.MSSQL: this.rdBtnMSSQL.Checked = true; break;
                    case DataBaseType.MySQLClient: this.rdBtnMySQLClient.Checked = true; break;
                    case DataBaseType.Access: this.rdBtnAcc.Checked = true; break;
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets and sets autoselect setting
        /// </summary>
        [Category("Custom"), DefaultValue(true), Description("Autoselect")]
        public bool Autoselect
        {
            // The value mirrors the open check box and has no setter, so the designer default has
            // no effect.
            get { return chckBxOpen.Checked; }
        }

        /// <summary>
        /// Gete and sets extend setting
        /// </summary>
        [Category("Custom"), DefaultValue(true), Description("Extend")]
        public bool Extend
        {
            get { return extend; }
            set
            {
                extend = value;
                // Hiding the group hides the engine choice and the host box together, since both
                // sit inside it.
                this.grpBxChk.Visible = extend;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets and sets enable setting
        /// </summary>
        [Category("Custom"), DefaultValue(true), Description("Enable")]
        public bool Enable
        {
            get { return enable; }
            set
            {
                enable = value;
                // Only the setup list follows this flag; the radio buttons, text boxes and buttons
                // stay enabled.
                cmbBxDatabase.Enabled = enable;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets value for transferring the data from SQLite to another db
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("Transfer")]
        public bool Transfer
        {
            get { return this.transfer; }
            set { this.transfer = value; }
        }

        /// <summary>
        /// Initiates the parameter 
        /// </summary>
        public event EventHandler ParameterValueOutOfRange;

        /// <summary>
        /// Initiate the parameter 
        /// </summary>
        public event EventHandler ParameterIndexChanged;

        /// <summary>
        /// Database change information
        /// </summary>
        public event EventHandler DataControlChange;

        /// <summary>
        /// Status change information
        /// </summary>
        public event EventHandler StatusChange;

        /// <summary>
        /// Type of database change information
        /// </summary>
        public event EventHandler DatabasetypeChange;

        /// <summary>
        /// Database control initialisation information 
        /// </summary>
        public event EventHandler InitControl;

        /// <summary>
        /// Database control close information 
        /// </summary>
        public event EventHandler CloseControl;

        public event EventHandler ChangeHost;

        public event EventHandler ChangeConfig;

        /// <summary>
        /// Assigns the method to event for Parameter Value change at runtime
        /// </summary>
        /// <param name="ParameterSettings"></param>
        /// <param name="e"></param>
        protected void OnParameterValueOutOfRange(Object setting, EventArgs e)
        {
            // The check and the call each read the field again, so a handler removed from another
            // thread in between can cause a null reference.
            if (this.ParameterValueOutOfRange != null)
                ParameterValueOutOfRange(setting, e);
        }

        /// <summary>
        /// Assigns the method to event for Parameter Index change at runtime
        /// </summary>
        /// <param name="ParameterSettings"></param>
        /// <param name="e"></param>
        protected void OnParameterIndexChanged(Object setting, EventArgs e)
        {
            if (this.ParameterIndexChanged != null)
                ParameterIndexChanged(setting, e);
        }

        /// <summary>
        /// Assigns the method to event Database type change
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="e"></param>
        protected void OnDatabasetypeChanged(Object setting, EventArgs e)
        {
            if (this.DatabasetypeChange != null)
                DatabasetypeChange(setting, e);
        }

        /// <summary>
        /// Assigns a method to a event change of database
        /// </summary>
        /// <param name="tcclst"></param>
        protected void OnDataControlChange(Object setting, EventArgs e)
        {
            // Copying the delegate and invoking through ?. avoids a race with a handler removed
            // between the check and the call.
            this.DataControlChange?.Invoke(setting, e);
        }

        /// <summary>
        /// Assigns a method to event for status information
        /// </summary>
        /// <param name="status"></param>
        /// <param name="e"></param>
        protected void OnStatusChange(Object status, EventArgs e)
        {
            if (this.StatusChange != null)
                StatusChange(status, e);
        }

        /// <summary>
        /// Assigns a method to event for initialisation of a control
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="e"></param>
        protected void OnInitControl(Object InitialControlSettings, EventArgs e)
        {
            if (this.InitControl != null)
                InitControl(InitialControlSettings, e);
        }

        protected void OnChangeHost(Object InitialControlSettings, EventArgs e)
        {
            if (this.ChangeHost != null)
                ChangeHost(InitialControlSettings, e);
        }

        protected void OnChangeConfig(Object InitialControlSettings, EventArgs e)
        {
            if (this.ChangeConfig != null)
                ChangeConfig(InitialControlSettings, e);
        }

        /// <summary>
        /// Assigns a method to event for closing of a control
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="e"></param>
        protected void OnCloseControl(Object InitialControlSettings, EventArgs e)
        {
            if (this.CloseControl != null)
                CloseControl(InitialControlSettings, e);
        }

        /// <summary>
        /// Interface to trigger update for list and grid
        /// </summary>
        public void TriggerUpdate()
        {
            // The list is raised as the sender even when it is null, so handlers must allow a null
            // sender.
            OnDataControlChange(this.DataListBase, EventArgs.Empty);
        }

        /// <summary>
        /// Process help key
        /// </summary>
        /// <param name="msg"> system message</param>
        /// <param name="keyData"> key</param>
        /// <returns>true if key function - false if not</returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // F1 and F2 are taken here before child controls see them, and both return true so the
            // key is not passed on.
            if (keyData == Keys.F1)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "Database");
                return true;
            }
            else if (keyData == Keys.F2)
            {
                HelpNavigator navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "DatabaseControl");
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Clears all databses
        /// </summary>
        private void clearAll()
        {
        }

        /// <summary>
        /// Initialisation of database component
        /// </summary>
        public void Init()
        {
            // The enum value is used directly as the combo box index, which matches only while the
            // DataSource holds Enum.GetNames in declaration order and the enum values run from
            // zero without gaps.
            cmbBxDatabase.SelectedIndex = (int)setting;
        }

        /// <summary>
        /// Parameter index has been changed at the main program
        /// </summary>
        /// <param name="sender">Sender of the method</param>
        /// <param name="e">Event args</param>
        private void currentDatabase_ParamIndexChanged(object sender, EventArgs e)
        {
            OnParameterIndexChanged(sender, e);
        }

        /// <summary>
        /// Parameter value out of range at the main program
        /// </summary>
        /// <param name="sender">Sender of the method</param>
        /// <param name="e">Event args</param>
        private void currentDatabase_ParamValueOutOfRange(object sender, EventArgs e)
        {
            OnParameterValueOutOfRange(sender, e);
        }

        /// <summary>
        /// Triggers a change of the acive database
        /// </summary>
        /// <param name="sender"> Sender of the form</param>
        /// <param name="e"> Event of the form</param>
        private void cmbBxDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cmbBx = (ComboBox)sender;
            this.setting = DefaultSettings.ActiveDatabase.None;
            // TryParse leaves setting at the default value when the selected item does not parse,
            // so a null or unknown item resets the setting to None and disables opening in
            // chckBxOpen_CheckedChanged.
            Enum.TryParse<DefaultSettings.ActiveDatabase>((string)cmbBx.SelectedItem, out this.setting);
            activeDatabase = Enum.GetName(typeof(DefaultSettings.ActiveDatabase), setting);
            // The settings are reinitialised from the chosen setup on every selection change,
            // including the change caused by the Setting property and by Init.
            initialSettings.Init(this.setting);
        }

        /// <summary>
        /// Changing the database type to MSSQL
        /// </summary>
        /// <param name="sender">Buttom sender</param>
        /// <param name="e">Event args</param>
        private void rdBtnMSSQL_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked) this.selectedDatabaseType = DataBaseType.MSSQL;
        }

        /// <summary>
        /// Changing the database type to MySQL
        /// </summary>
        /// <param name="sender">Buttom sender</param>
        /// <param name="e">Event args</param>
        private void rdBtnMySQL_CheckedChanged(object sender, EventArgs e)
        {
            // This handler sets MySQLEmbedded, while the handler wired to the embedded radio
            // button sets MySQL; whichever handler is wired decides the stored type.
            if ((sender as RadioButton).Checked) this.selectedDatabaseType = DataBaseType.MySQLEmbedded;
        }

        /// <summary>
        ///  Changing the database type to Embedded MySQL
        /// </summary>
        /// <param name="sender">Buttom sender</param>
        /// <param name="e">Event args</param>
        private void rdBtnMySQLEmbedded_CheckedChanged(object sender, EventArgs e)
        {
            // The designer wires this handler to rdBtnMySQLEmbedded, and it stores
            // DataBaseType.MySQL, matching the DataBase setter, which checks this button for
            // MySQL.
            if ((sender as RadioButton).Checked) this.selectedDatabaseType = DataBaseType.MySQL;
        }

        /// <summary>
        /// Changing the database type to SQLite
        /// </summary>
        /// <param name="sender">Buttom sender</param>
        /// <param name="e">Event args</param>
        private void rbBtnSQLite_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked) this.selectedDatabaseType = DataBaseType.SQLite;
        }

        /// <summary>
        /// Changing the database type to MySQL Client
        /// </summary>
        /// <param name="sender">Buttom sender</param>
        /// <param name="e">Event args</param>
        private void rdBtnMySQLClient_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked) this.selectedDatabaseType = DataBaseType.MySQLClient;
        }

        /// <summary>
        /// Does the database backup
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void btnBackup_Click(object sender, EventArgs e)
        {
            initialSettings.BackupCurrentDatabase();
        }

         /// <summary>
         /// Restores the database from a file
         /// </summary>
         /// <param name="sender">Sender</param>
         /// <param name="e">EventArgs</param>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            // The dialog result is compared by its name, so only the OK result starts a restore
            // and cancelling does nothing.
            if (openRestoreFile.ShowDialog().ToString() == "OK")
            {
                initialSettings.RestoreCurrentDatabase(openRestoreFile.FileName);
            }
        }

        /// <summary>
        /// Enables databse link
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void chckBxOpen_CheckedChanged(object sender, EventArgs e)
        {
            // With no setup selected, ticking or unticking the check box does nothing: neither
            // InitControl nor CloseControl is raised.
            if (setting != DefaultSettings.ActiveDatabase.None)
            {
                if ((sender as CheckBox).Checked)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        clearAll();
                        // The database type must be copied into the settings before InitControl is
                        // raised, so handlers see the engine picked with the radio buttons.
                        this.initialSettings.DbType = this.selectedDatabaseType;
                        OnInitControl(this.initialSettings, EventArgs.Empty);

                        // These flags are read after InitControl returns, so a handler can change
                        // which engines and buttons stay available before they are applied.
                        this.rdBtnMSSQL.Enabled = this.initialSettings.EnableMsSQLDbase;
                        this.rdBtnMySQLClient.Enabled = this.initialSettings.EnableMySQLDbase;
                        this.rbBtnSQLite.Enabled = this.initialSettings.EnableSQLiteDbase;
                        this.rdBtnMySQLEmbedded.Enabled = this.initialSettings.EnableEmbeddedMySQLDbase;
                        // When SelectDatabase is false, the setup list and the open check box are
                        // disabled and backup and restore are hidden, so the link can no longer be
                        // closed from this panel.
                        this.cmbBxDatabase.Enabled = this.initialSettings.SelectDatabase;
                        this.chckBxOpen.Enabled = this.initialSettings.SelectDatabase;
                        this.btnRestore.Visible = this.initialSettings.SelectDatabase;
                        this.btnBackup.Visible = this.initialSettings.SelectDatabase;
                    }

                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                }

                else
                {
                    // Unticking raises CloseControl with the same settings object that was passed
                    // to InitControl.
                    OnCloseControl(this.initialSettings, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Activates database link
        /// </summary>
        public void ActivateDatabase()
        {
            // This has the same effect as open: it raises the check box handler only if the box
            // was unticked.
            this.chckBxOpen.Checked=true;
        }

        /// <summary>
        /// Changing the database type to MSAccess
        /// </summary>
        /// <param name="sender">Buttom sender</param>
        /// <param name="e">Event args</param>
        private void rdBtnAcc_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked) this.selectedDatabaseType = DataBaseType.Access;
        }

        /// <summary>
        /// Sets IP address. If the validation is succssefull - it triggers the event-handler for further database initialsation
        /// </summary>
        /// <param name="sender">Sender of the object</param>
        /// <param name="e">Event of the object</param>
        private void txtBxIPnmbr_Validated(object sender, EventArgs e)
        {
            // An empty host box is ignored, so the previous host stays in the settings and
            // ChangeHost is not raised.
            if (!String.IsNullOrEmpty((sender as TextBox).Text))
            {
                this.initialSettings.Host = (sender as TextBox).Text;
                OnChangeHost(initialSettings, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets configuration-id. If the validation is succssefull - it triggers the event-handler for further database initialsation
        /// </summary>
        /// <param name="sender">Sender of the object</param>
        /// <param name="e">Event of the object</param>
        private void txtBxConfig_Validated(object sender, EventArgs e)
        {
            // An empty config box is ignored, so the previous configuration id stays in the
            // settings and ChangeConfig is not raised.
            if (!String.IsNullOrEmpty((sender as TextBox).Text))
            {
                this.initialSettings.ExternalConfig = (sender as TextBox).Text;
                OnChangeConfig(initialSettings, EventArgs.Empty);
            }
        }
    }
}
