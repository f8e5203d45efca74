/*
 * Keeps the program's user-scoped settings in one shared, thread-synchronized
 * ApplicationSettingsBase instance. Each property is a typed view over the base indexer: the
 * getter unboxes the stored object with a cast, and the setter boxes the new value back under the
 * same key string. When user.config holds no value, the settings system converts the
 * DefaultSettingValue text to the property type on first read. Changes stay in memory until Save
 * is called on the instance, so a caller that sets values must save them for the next run to see
 * them.
 */
namespace Programmer.Properties
{
    /// <summary>
    /// The user settings of Form1, kept in the user.config file. A Size of 0 x 0 means the window
    /// size was never saved, so Form1 opens maximised.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// The instance is created once, when the type is first used. Synchronized wraps it so that
        /// reads and writes from several threads go through one lock, and every caller shares this
        /// one object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        /// <summary>
        /// Always returns the same wrapped instance, so a value set through Default anywhere is
        /// seen by every later reader in the process.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public int CanBusSpeed
        {
            // The key string must equal the property name, because the settings system registers
            // each setting under its property name. A mismatch makes the lookup fail at run time,
            // not at compile time.
            get { return ((int)(this["CanBusSpeed"])); }
            // Assigning through the indexer raises the base class's SettingChanging and
            // PropertyChanged events, and a SettingChanging handler can cancel the change.
            set { this["CanBusSpeed"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CanDeviceSN
        {
            get { return ((string)(this["CanDeviceSN"])); }
            set { this["CanDeviceSN"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool CheckSum
        {
            get { return ((bool)(this["CheckSum"])); }
            set { this["CheckSum"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("all")]
        public string ConfigId
        {
            get { return ((string)(this["ConfigId"])); }
            set { this["ConfigId"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public string DatabaseType
        {
            // The type is string even though the default text is the digit 2, so any numeric use
            // of this value needs parsing by the caller.
            get { return ((string)(this["DatabaseType"])); }
            set { this["DatabaseType"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DbaseActive
        {
            get { return ((bool)(this["DbaseActive"])); }
            set { this["DbaseActive"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DonglesActive
        {
            get { return ((bool)(this["DonglesActive"])); }
            set { this["DonglesActive"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Turbo")]
        public string DefaultDbase
        {
            get { return ((string)(this["DefaultDbase"])); }
            set { this["DefaultDbase"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ExpertMode
        {
            get { return ((bool)(this["ExpertMode"])); }
            set { this["ExpertMode"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool LanguageEnglish
        {
            get { return ((bool)(this["LanguageEnglish"])); }
            set { this["LanguageEnglish"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Logging
        {
            get { return ((bool)(this["Logging"])); }
            set { this["Logging"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReportAfterTest
        {
            get { return ((bool)(this["ReportAfterTest"])); }
            set { this["ReportAfterTest"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool lawicel
        {
            get { return ((bool)(this["lawicel"])); }
            set { this["lawicel"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Host
        {
            get { return ((string)(this["Host"])); }
            set { this["Host"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point Location
        {
            // The Point type converter turns the default text 0, 0 into a Point, so a location
            // that was never saved reads back as the origin.
            get { return ((global::System.Drawing.Point)(this["Location"])); }
            set { this["Location"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Size Size
        {
            get { return ((global::System.Drawing.Size)(this["Size"])); }
            set { this["Size"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Normal")]
        public global::System.Windows.Forms.FormWindowState State
        {
            // Enum settings are stored by name, so the default text Normal converts to
            // FormWindowState.Normal.
            get { return ((global::System.Windows.Forms.FormWindowState)(this["State"])); }
            set { this["State"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LuaInitScript
        {
            // The whole script is one string value, so it is kept in user.config as a single entry
            // of any length.
            get { return ((string)(this["LuaInitScript"])); }
            set { this["LuaInitScript"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WaveForm
        {
            // Like the other text settings here, this is empty by default, so callers must handle
            // an empty value before using it.
            get { return ((string)(this["WaveForm"])); }
            set { this["WaveForm"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WaveformLocation
        {
            get { return ((string)(this["WaveformLocation"])); }
            set { this["WaveformLocation"] = value; }
        }
    }
}
