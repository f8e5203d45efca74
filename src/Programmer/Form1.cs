/*
 * Main window of a program that calibrates and programs actuators through a CAN dongle, with its
 * data held in an embedded MySQL database. The constructor builds folder paths from the
 * executable's location, restores user settings and forces several of them, and then activates the
 * database control. The database control's InitControl event leads to SelectGeneralDatabase and
 * then openDatabase, and its DataControlChange event loads the parameters and CAN records that
 * later handlers use. Choosing an actuator in the list readdresses those CAN records, switches the
 * PWM output and reads the EEPROM. The Calibration tab quantises the angles through
 * correctAngleValue, and ProgramSelectedActuator writes them and checks them. The fields actFreq,
 * maxAngle, comCan and the settings object are shared by these handlers, and the settings are
 * saved again when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Configuration;
using System.Diagnostics;

namespace Programmer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Directory of the running assembly with the URI scheme removed; all the script, data and
        /// log locations below are built from it.
        /// </summary>
        string pad = "";
        string initLuaLocation = "";
        string logLocation = "";
        string luaLocation = "";
        string embeddedMySqlLocation = "";
        /// <summary>
        /// Assigned only when the database control reports turbo data; the filter and CAN list
        /// handlers read their lists from it, so that event has to come first.
        /// </summary>
        TurboActObjects.InitTurboActData localInitTurboData;
        Mysql.EmbeddedMysql EmbeddedMySqlConnection;
        /// <summary>
        /// These parameters are looked up by opcode each time turbo data arrives; CanSnd is written
        /// by the trackbar handler for CAN actuators.
        /// </summary>
        Diagnose.Parameter actuatorList;
        Diagnose.Parameter TorqueList;
        Diagnose.Parameter turboTesterList;
        Diagnose.Parameter TurboAngle;
        Diagnose.Parameter cableId1;
        Diagnose.Parameter cableId2;
        Diagnose.Parameter CanSnd;
        /// <summary>
        /// Last top-level actuator chosen in the actuator list; it is also handed to the diagnose
        /// control as its current actuator.
        /// </summary>
        TurboActObjects.TurboAct SelectedTurboActuator;
        /// <summary>
        /// Each time a CAN actuator is selected, the CanId of these four records is set from that
        /// actuator's data or request address.
        /// </summary>
        Diagnose.CanLibRec TurboRec;
        Diagnose.CanLibRec TurboSnd;
        Diagnose.CanLibRec TurboTemp;
        Diagnose.CanLibRec TurboExtra;
        TurboActObjects.ActuatorSettings actuatorSettings;
        Properties.Settings settings = Properties.Settings.Default;
        Logging.Log log = new Logging.Log();
        Diagnose.Device device;
        /// <summary>
        /// PWM frequency passed to every duty-cycle send; it starts at 140 and takes the selected
        /// actuator's PwmFrequency when that is positive.
        /// </summary>
        int actFreq = 140;
        /// <summary>
        /// Full sensor range in degrees; it sets the quantisation step (maxAngle / 1000) and the
        /// work range shown on the Calibration tab.
        /// </summary>
        int maxAngle = 120;
        bool testActive = false;
        /// <summary>
        /// Stays true until the first top-level actuator selection; that first selection only sends
        /// the Off PWM message and reads nothing.
        /// </summary>
        bool start = true;
        /// <summary>
        /// True while the selected actuator communicates over CAN; only then does the trackbar also
        /// write the CAN send parameter.
        /// </summary>
        bool comCan = false;
        /// <summary>
        /// Read once in the constructor; ticking the checkbox takes effect only after Save settings
        /// and a restart.
        /// </summary>
        bool CurrentExpertMode = true;
        /// <summary>
        /// Lua editor windows opened from this form; OnClosed closes each of them.
        /// </summary>
        List<Form> editors = new List<Form>();
        /// <summary>
        /// Set only when the MySQL share file exists; closeDatabase and CLoseAll skip their work
        /// while it is null.
        /// </summary>
        Base.DataBase selectedDatabase;
        /// <summary>
        /// Device settings object taken from the database control's InitControl and ChangeHost
        /// events.
        /// </summary>
        DefaultSettings.InitialDeviceSettings initSettings;

        /// <summary>
        /// Returns the ClickOnce deployment version when the program was network-deployed and the
        /// assembly version otherwise; on mono this call can throw TypeLoadException, which the
        /// constructor catches.
        /// </summary>
        private System.Version GetRunningVersion()
        {
            if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                return System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion;
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// InitializeComponent must run first, because every later line uses its controls.
        /// MaindataBase_InitControl copies the paths computed here into the device settings, so
        /// they are set before the database is activated.
        /// </summary>
        public Form1(string inst = "")
        {
            InitializeComponent();
            // The cable type combo lists the names of the communication type enum, in declaration
            // order.
            cmbBxCableType.DataSource = Enum.GetNames(typeof(TurboActObjects.TurboCommunicationType));

            string codeBase = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            // GetDirectoryName on the CodeBase URI yields for example file:\C:\Tools on Windows,
            // and the next step turns that into C:\Tools.
            pad = Path.GetDirectoryName(codeBase);
            // Windows gives "file:\C:\...", mono "file:/...": only the scheme and Windows' separator go.
            pad = pad.Remove(0, pad.StartsWith("file:\\") ? 6 : 5);
            // Lua and the MySQL server open these paths natively: they get this host's separator.
            initLuaLocation = pad + @"\TurboActObjects\script\".Replace('\\', Path.DirectorySeparatorChar);
            // With pad C:\Tools this gives C:\Tools\TurboActObjects\script\Turbo\; with pad
            // /opt/tool on mono it gives /opt/tool/TurboActObjects/script/Turbo/.
            luaLocation = pad + @"\TurboActObjects\script\Turbo\".Replace('\\', Path.DirectorySeparatorChar);
            // This path has no trailing separator; SelectGeneralDatabase appends Sharepath to it
            // when it checks for the MySQL error message file.
            embeddedMySqlLocation = pad + @"\mysqlembeddeddata".Replace('\\', Path.DirectorySeparatorChar);
            logLocation = pad + @"\TurboActObjects\logging\".Replace('\\', Path.DirectorySeparatorChar);
            // These handlers copy the window position and size into settings as they change; the
            // manual start position lets the restored Location take effect.
            this.LocationChanged += new EventHandler(Form1_LocationChanged);
            this.Resize += new EventHandler(Form1_Resize);
            this.StartPosition = FormStartPosition.Manual;

            #region restore previous settings
            // Reload throws ConfigurationException when the user config file cannot be read; the
            // handler takes the file name from the inner exception and deletes the file, so the
            // defaults apply from then on.
            try
            {
                settings.Reload();
                this.Location = settings.Location;
            }
            catch (ConfigurationException ex)
            {
                string strConfLocation = ((ConfigurationException)ex.InnerException).Filename;
                MessageBox.Show("User settings corrupt. File will be deleted: " + strConfLocation, "Config error, you will have to reconfigure!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                System.IO.File.Delete(strConfLocation);
            }
            // These values are forced on every start, whatever Save settings stored: 500 kBps, the
            // Turbo database, database and dongles active, database type "2" and checksum on.
            if (settings.CanBusSpeed != (int)CanBus.ECBps.Baud500kBps) settings.CanBusSpeed = (int)CanBus.ECBps.Baud500kBps;
            if (settings.DefaultDbase != "Turbo") settings.DefaultDbase = "Turbo";
            settings.DbaseActive = true;          
            settings.DonglesActive = true;
            settings.DatabaseType = "2";
            settings.CheckSum = true;
            txtBxWaveformLoc.Text = settings.WaveformLocation;
            txtBxFile.Text = settings.WaveForm;
            // A saved size of 0 by 0 means no size has been stored yet, so the window opens
            // maximized; otherwise the saved state is used, and the saved size is applied only to
            // a normal window.
            if (settings.Size.Width == 0 && settings.Size.Height == 0)
                this.WindowState = FormWindowState.Maximized;
            else
            {           
                this.WindowState = Programmer.Properties.Settings.Default.State;
                if (this.WindowState == FormWindowState.Normal)
                    this.Size = settings.Size;
            }
            string VersionLabel = "";
            System.Version ClickOnceVersion = null;
            try
            {
                ClickOnceVersion = GetRunningVersion();
            }
            catch (TypeLoadException)
            {
                // Mono's System.Deployment holds no ApplicationDeployment type.
            }
            if (ClickOnceVersion == null)
                VersionLabel = Application.ProductVersion;
            else
                VersionLabel = ClickOnceVersion.Major.ToString() + "." + ClickOnceVersion.Minor.ToString();
            this.Text = Application.ProductName + " " + VersionLabel;
            repFilterParameters.DataSource = device;
            if (settings.CanDeviceSN != "")
                canDongleComponent1.Setting = settings.CanDeviceSN;
            // The Logfile button is shown only while logging is on; chckBxLogging_CheckedChanged
            // keeps the two in step later.
            chckBxLogging.Checked = settings.Logging;
            btnLogfile.Visible = settings.Logging;
            chckBxReport.Checked = settings.ReportAfterTest;
            chckBxChecksum.Checked = settings.CheckSum;
            turboActuatorDiagnose1.CheckSum = settings.CheckSum;
            chckBxEnglish.Checked = settings.LanguageEnglish;
            CurrentExpertMode = settings.ExpertMode;
            chckBxExpertMode.Checked = CurrentExpertMode;
            ChckBxProgramm.Checked = settings.lawicel;
            luaScript1.ExpertMode = CurrentExpertMode;

            // DatabaseType is always "2" at this point, and Enum.TryParse accepts a numeric
            // string, so dbType becomes the member with value 2. On a failed parse TryParse would
            // set the zero value rather than keep this preset.
            Base.DataBaseType dbType = Base.DataBaseType.MYSQLDATABASE;
            Enum.TryParse(settings.DatabaseType, out dbType);
            MaindataBase.DataBase = dbType;

            // DefaultDbase was forced to "Turbo" above, so this parse yields ActiveDatabase.Turbo,
            // which is the case openDatabase handles.
            DefaultSettings.ActiveDatabase dbBase = DefaultSettings.ActiveDatabase.None;
            Enum.TryParse(settings.DefaultDbase, out dbBase);
            MaindataBase.Setting = dbBase;
            if (settings.DbaseActive)
                MaindataBase.ActivateDatabase();

            // The designer leaves this box unchecked and DonglesActive is forced true, so this
            // assignment raises CheckedChanged, and that event initialises the dongles.
            chckBxActivateCan.Checked = settings.DonglesActive;
            // The log locations are assigned after the dongle initialisation that the line above
            // triggers.
            canDongleComponent1.LogLocation = logLocation;
            canRecord1.LogLocation = logLocation;

            #endregion

            // Without expert mode the Parameters, Database and Analyse tabs are removed, which
            // leaves Settings and Calibration until the init script rearranges the tabs.
            if (CurrentExpertMode == false)
            {           
                CentralTab.TabPages.Remove(tabPage3);
                CentralTab.TabPages.Remove(tabPage5);
                CentralTab.TabPages.Remove(tabPage7);
            }
            CentralTab.SelectedTab = tabPage1;

            // expertmode only
            txtBxScriptFile.Visible = CurrentExpertMode;
            btnLua.Visible = CurrentExpertMode;
            btnLuaScript.Visible = CurrentExpertMode;
            btnLuaScript.Enabled = CurrentExpertMode;

            // The title ends with the dongle serial number, or with the designer default "None"
            // when no serial number is stored.
            this.Text = this.Text + " Device serialno: " + canDongleComponent1.Setting;  
        }

        /// <summary>
        /// Formats a byte as two uppercase hex digits, optionally followed by a space: 0x0A gives
        /// "0A" or "0A ".
        /// </summary>
        private string byte2String(byte b, bool addSpace = false)
        {
            string B = Convert.ToString(b, 16).PadLeft(2, '0').ToUpper();
            if (addSpace)
                B = Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' ').ToUpper();
            return B;
        }

        /// <summary>
        /// Removes the spaces and parses each pair of hex digits, so "0A 1F" gives {0x0A, 0x1F}. An
        /// odd number of digits makes the last Substring call throw, and a non-hex pair throws
        /// FormatException.
        /// </summary>
        private byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits and a space, so {0x0A, 0x1F} gives "0A 1F "
        /// with a trailing space; an empty array gives "".
        /// </summary>
        private string ByteArrayToHexString(byte[] data)
        {
            if (data.Length > 0)
            {
                StringBuilder sb = new StringBuilder(data.Length * 3);
                foreach (byte b in data)
                    sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
                return sb.ToString().ToUpper();
            }
            else
                return "";
        }

        private void usb_byte2ascii(byte tx_byte)
        {
            // Nibbles 10 to 15 plus '7' (0x37) give 'A' to 'F', so 0x3C gives the characters '3'
            // and 'C'.
            char a = ((tx_byte >> 4) < 10) ? (char)((tx_byte >> 4 & 0x0F) + '0') : (char)((tx_byte >> 4 & 0x0F) + '7');
            char b = ((tx_byte & 0x0F) < 10) ? (char)((tx_byte & 0x0F) + '0') : (char)((tx_byte & 0x0F) + '7');
            string msg = a.ToString() + b.ToString();
        }

        /// <summary>
        ///
        /// Calculate 16bit CRC byte
        ///
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns>ushort</returns>
        private ushort Crc16Ccitt(byte[] bytes)
        {
            // The 256-entry table for polynomial 0x1021 is rebuilt on every call. Processing is
            // MSB-first, starts from 0xFFFF and applies no final XOR, so the ASCII bytes of
            // "123456789" give 0x29B1, and an empty array returns 0xFFFF.
            ushort[] table = new ushort[256];
            ushort poly = 0x1021;
            for (int i = 0; i < table.Length; i++)
            {
                ushort temp = 0;
                ushort a = (ushort)(i << 8);
                for (int j = 0; j < 8; j++)
                {
                    if (((temp ^ a) & 0x8000) != 0)
                        temp = (ushort)((temp << 1) ^ poly);
                    else
                        temp <<= 1;
                    a <<= 1;
                }
                table[i] = temp;
            }
            ushort crc = 0xFFFF;
            for (int i = 0; i < bytes.Length; ++i)
            {
                // The high byte of crc is XORed with the input byte to pick a table entry. The
                // shift left drops that high byte when the result is cast to ushort.
                crc = (ushort)((crc << 8) ^ table[((crc >> 8) ^ (0xff & bytes[i]))]);
            }
            return crc;
        }

        private void ChckBxLawicel_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checking the box initialises the dongles and then applies the stored bus speed when it
        /// is positive; unchecking it stops the active dongle.
        /// </summary>
        private void chckBxActivateCan_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked)
            {
                canDongleComponent1.Init("", false);
                if (settings.CanBusSpeed > 0)
                    canDongleComponent1.DefaultSpeed = (CanBus.ECBps)settings.CanBusSpeed;
            }
            else
                closeCanDongles();
        }

        private void chckBxChecksum_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The size is stored only for a normal window, so a maximized size never replaces the
        /// restored one. The values reach disk only on the next settings.Save, at the latest in
        /// CLoseAll.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            Programmer.Properties.Settings.Default.State = this.WindowState;
            if (this.WindowState == FormWindowState.Normal)
                settings.Size = this.Size;
        }

        private void Form1_LocationChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Normal)
                settings.Location = this.Location;
        }

        /// <summary>
        /// The enum member name is used as the database name, so ActiveDatabase.Turbo opens
        /// "Turbo".
        /// </summary>
        private string GetDatabaseName(DefaultSettings.ActiveDatabase database)
        {
            return Enum.GetName(typeof(DefaultSettings.ActiveDatabase), database);
        }

        /// <summary>
        /// Opening is skipped when Dbase was not assigned, and an Open failure is only logged. In
        /// both cases the Turbo branch still builds the turbo data lists for the stored ConfigId
        /// and triggers an update.
        /// </summary>
        private void openDatabase()
        {
            if (initSettings.Dbase != null)
            {
                try
                {
                    initSettings.Dbase.Open(GetDatabaseName(initSettings.TestDevice), initSettings.Host, initSettings.UserName, initSettings.PasWord);
                }
                catch (Exception ex)
                {
                    log.logging(ex.Message);
                }
            }
            switch (initSettings.TestDevice)
            {
                case DefaultSettings.ActiveDatabase.Turbo:
                    MaindataBase.DataListBase = new TurboActObjects.InitTurboActData();
                    (MaindataBase.DataListBase as TurboActObjects.InitTurboActData).CreateListst(null, settings.ConfigId);
                    MaindataBase.TriggerUpdate();
                    break;
            }
        }

        /// <summary>
        /// Closes the database only if one was created; nothing here resets selectedDatabase
        /// afterwards.
        /// </summary>
        private void closeDatabase()
        {
            if (selectedDatabase != null)
            {
                selectedDatabase.close();
            }
        }

        /// <summary>
        /// Only the MySQL type gets a connection here; for any other type openDatabase runs with
        /// whatever Dbase already holds. For non-expert users all database type choices and the
        /// selection are then switched off.
        /// </summary>
        private void SelectGeneralDatabase()
        {
            if (initSettings != null)
            {
                switch (initSettings.DbType)
                {
                    case Base.DataBaseType.MYSQLDATABASE:
                        {
                            if (initSettings.TestDevice != DefaultSettings.ActiveDatabase.None)
                            {
                                // The embedded server is created from the data directory even when
                                // the share file check below fails; in that case Dbase stays
                                // unassigned.
                                EmbeddedMySqlConnection = new Mysql.EmbeddedMysql(initSettings.mySqlLocation);

                                // Dbase is only assigned when the share file exists. openDatabase
                                // relies on that to skip opening. Sharepath is Windows style.
                                if (!File.Exists((initSettings.mySqlLocation + initSettings.Sharepath).Replace('\\', Path.DirectorySeparatorChar)))
                                    MessageBox.Show("Mysql errormessages not found! place it here: " + initSettings.mySqlLocation + initSettings.Sharepath);
                                else
                                {
                                    selectedDatabase = new Mysql.MySqlDatabase(EmbeddedMySqlConnection);
                                    initSettings.Dbase = selectedDatabase;
                                }
                                // Both logging flags follow the Logging setting that
                                // MaindataBase_InitControl copied in.
                                EmbeddedMySqlConnection.logging = initSettings.logging;
                                EmbeddedMySqlConnection.Debuglogging = initSettings.logging;
                            }
                            break;
                        }
                }
                openDatabase();

                if (CurrentExpertMode == false)
                {                   
                    new Logging.Delay(100);
                    initSettings.EnableMySQLDbase = false;
                    initSettings.EnableMsSQLDbase = false;
                    initSettings.EnableNetMySQLDbase = false;
                    initSettings.EnableSQLiteDbase = false;
                    initSettings.SelectDatabase = false;
                }
            }
        }

        /// <summary>
        /// Acts only when the sender is the turbo data object. It resolves the parameters by opcode
        /// and the CAN records by code, and subscribes to selection changes in the actuator list
        /// when that list exists.
        /// </summary>
        private void dataBaseControl1_DataControlChange(object sender, EventArgs e)
        {
            if ((sender is TurboActObjects.InitTurboActData) == true)
            {
                localInitTurboData = sender as TurboActObjects.InitTurboActData;
                actuatorList = localInitTurboData.GetCoupledParameterByOpcode("TURBOACTLST");
                if (actuatorList.ParameterList != null)
                    actuatorList.ParameterList.ChangedSelectedItem += new EventHandler(ParameterList_ChangedSelectedItem);
                TorqueList = localInitTurboData.GetCoupledParameterByOpcode("TURBOTRQLST");
                TurboAngle = localInitTurboData.GetCoupledParameterByOpcode("TURBOANGLE");
                cableId1 = localInitTurboData.GetCoupledParameterByOpcode("CABLEID1");
                cableId2 = localInitTurboData.GetCoupledParameterByOpcode("CABLEID2");
                turboTesterList = localInitTurboData.GetCoupledParameterByOpcode("TTT");
                CanSnd = localInitTurboData.GetCoupledParameterByOpcode("TURBOSND");            

                TurboRec = localInitTurboData.GetCanLibRecByCode("TURBOANGLE");
                TurboSnd = localInitTurboData.GetCanLibRecByCode("DUTYCYCLE");
                TurboTemp = localInitTurboData.GetCanLibRecByCode("TEMP");
                TurboExtra = localInitTurboData.GetCanLibRecByCode("EXTRADC");

                turboActuatorDiagnose1.UseAlternateBaseAddres = true;
            }
        }

        /// <summary>
        /// The actuator is saved first, and only top-level entries (TreeLevel 0) go further. This
        /// handler uses the CAN records, so DataControlChange must have run before it.
        /// </summary>
        private void ParameterList_ChangedSelectedItem(object sender, EventArgs e)
        {
            if (sender != null && sender is TurboActObjects.TurboAct)
            {
                SelectedTurboActuator = sender as TurboActObjects.TurboAct;
                SelectedTurboActuator.Save();
                if (SelectedTurboActuator.TreeLevel == 0)
                {
                    // For a CAN actuator the three receive records listen on its DataAddress and
                    // the send record uses its RequestAddress.
                    comCan = (SelectedTurboActuator.CommunicationType == TurboActObjects.TurboCommunicationType.Can);
                    if (comCan)
                    {
                        TurboRec.CanId = SelectedTurboActuator.DataAddress;
                        TurboSnd.CanId = SelectedTurboActuator.RequestAddress;
                        TurboTemp.CanId = SelectedTurboActuator.DataAddress;
                        TurboExtra.CanId = SelectedTurboActuator.DataAddress;
                    }
                    turboActuatorDiagnose1.CurrentActuator = SelectedTurboActuator;
                    if (start)
                    {
                        // The duty is 100 minus the trackbar value, so the default trackbar value
                        // of 5 sends 95; the false flag is the same one the Off button sends.
                        turboActuatorDiagnose1.SendMess60FrequencyDutyCycle(actFreq, 100 - trackBar1.Value, 208, false); // send pwm regeltransit
                        start = false;
                    }
                    else
                    {
                        // The OEM flag is true exactly when ActType is non-empty; this replaces
                        // whatever the OEM checkbox set.
                        turboActuatorDiagnose1.OEM = !string.IsNullOrEmpty(SelectedTurboActuator.ActType);
                        if (SelectedTurboActuator.PwmFrequency > 0)
                        {
                            actFreq = SelectedTurboActuator.PwmFrequency;
                            turboActuatorDiagnose1.SendMess60FrequencyDutyCycle(actFreq, 100 - trackBar1.Value, 208, true); // send pwm regeltransit
                        }
                        try
                        {
                            // A failed EEPROM read is shown in a message box and does not stop the
                            // optional programming step below.
                            ReadActuator();
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message);
                        }
                    }
                    // With Programm checked, every later top-level selection also writes the
                    // golden EEPROM values, not only the angles.
                    if (ChckBxProgramm.Checked)
                        ProgramSelectedActuator(false);
                }
            }
        }

        /// <summary>
        /// Several of these values (database, type, speed, dongles, database active, checksum) are
        /// overwritten by the constructor on the next start. The expert mode flag is what takes
        /// effect after a restart.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            settings.DefaultDbase = Enum.GetName(typeof(DefaultSettings.ActiveDatabase), MaindataBase.Setting);
            settings.DatabaseType = Enum.GetName(typeof(Base.DataBaseType), MaindataBase.DataBase);
            settings.CanDeviceSN = canDongleComponent1.Setting;
            settings.CanBusSpeed = (int)canDongleComponent1.DefaultSpeed;
            settings.ExpertMode = chckBxExpertMode.Checked;
            settings.DonglesActive = chckBxActivateCan.Checked;
            settings.DbaseActive = MaindataBase.Autoselect;
            settings.ReportAfterTest = chckBxReport.Checked;
            settings.LanguageEnglish = chckBxEnglish.Checked;
            settings.CheckSum = chckBxChecksum.Checked;

            settings.Save();
        }

        /// <summary>
        /// The sender is the device settings object. It receives the logging flag, the script and
        /// MySQL paths and the saved host, if one is stored, before the database is chosen and
        /// opened.
        /// </summary>
        private void MaindataBase_InitControl(object sender, EventArgs e)
        {
            initSettings = sender as DefaultSettings.InitialDeviceSettings;
            initSettings.logging = settings.Logging;
            initSettings.initluaLocationDefault = initLuaLocation;
            initSettings.luaLocationTurbo = luaLocation;
            initSettings.mySqlLocation = embeddedMySqlLocation;
            if (!string.IsNullOrEmpty(settings.Host))
                initSettings.Host = settings.Host;
            SelectGeneralDatabase();
        }

        private void MaindataBase_StatusChange(object sender, EventArgs e)
        {
            lblStatus.Text = sender as string;
        }

        /// <summary>
        /// The dongle info control is flagged before the active dongle is stopped; nothing is
        /// stopped when no dongle is active.
        /// </summary>
        private void closeCanDongles()
        {
            canDongleInfo1.NotClosing = false;
            if(canDongleComponent1.ActiveDongle != null)
                canDongleComponent1.ActiveDongle.Stop();
        }

        /// <summary>
        /// Only for non-expert users: a stored init script is used if that file exists, and
        /// otherwise InitScript.lua in the script folder is used. When neither file exists, the
        /// expected path is only shown. The status timer is started in every case of that branch.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {        
            if (CurrentExpertMode == false)
            {
                string initScriptFile = initLuaLocation + "InitScript.lua";
                try
                {
                    if (File.Exists(settings.LuaInitScript))
                        luaScript1.InitScript = settings.LuaInitScript;
                    else if (File.Exists(initScriptFile))
                    {
                        lblStatus.Text = initScriptFile;
                        luaScript1.InitScript = initScriptFile;
                    }
                    else
                        lblStatus.Text = initScriptFile;
                }
                catch (NLua.Exceptions.LuaException ex)
                {
                    // Windows raises Shown inside the message loop, whose handler reports the
                    // error; mono raises it before the loop, so the error is reported here.
                    lblStatus.Text = ex.Message;
                }
                timer1.Enabled = true;
            }
        }

        /// <summary>
        /// The settings are saved before shutdown, which stores the window state, size and location
        /// kept by the resize and move handlers. The actuator is sent the Off PWM message before
        /// the dongles stop, because that message needs the dongle to send it.
        /// </summary>
        private void CLoseAll()
        {
            settings.Save();
            turboActuatorDiagnose1.SendMess60FrequencyDutyCycle(actFreq, 100 - trackBar1.Value, 208, false);
            closeCanDongles();
            // The embedded server keeps the tables written in this run open; they are closed
            // before the program ends, or the next start finds them marked as crashed.
            if (selectedDatabase != null && selectedDatabase.Opened)
                EmbeddedMySqlConnection.Execsql("FLUSH TABLES");

        }

        /// <summary>
        /// Editors that the user already closed remain in the list; Close is still called on each
        /// entry that is not null.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            CLoseAll();
            foreach (Form child in editors)
            {
                if (child != null)
                    child.Close();
            }
            base.OnClosed(e);
        }

        /// <summary>
        /// Shows a modal window 20 pixels larger than the edit control in each direction, with the
        /// control filling it.
        /// </summary>
        private void OpenParameter(Diagnose.Parameter parameter)
        {
            ParameterControls.ParameterEditControl pec = new ParameterControls.ParameterEditControl();
            pec.initParameter(parameter);
            pec.Dock = DockStyle.Fill;
            Form frm = new Form() { Width = pec.Width + 20, Height = pec.Height + 20, Controls = { pec } };
            frm.ShowDialog();
        }

        /// <summary>
        /// The filter's index is cast to a device value, and the sending list view is refilled with
        /// that device's parameters.
        /// </summary>
        private void repFilterParameters_IndexChange(object sender, EventArgs e)
        {
            if (e is InitDatabase.FilterEventArgs && sender != null && sender is ListView)
            {
                int deviceCode = (e as InitDatabase.FilterEventArgs).index;
                device = (Diagnose.Device)deviceCode;
                localInitTurboData.FillParameters((sender as ListView), device, 0);
            }
        }

        private void editRepListParameters_AddItem(object sender, EventArgs e)
        {
            Diagnose.Parameter parameter = (sender as Diagnose.Parameter);
            OpenParameter(parameter);
        }

        private void dbRepListParameters_OpenItem(object sender, EventArgs e)
        {
            Diagnose.Parameter parameter = (sender as ListViewItem).Tag as Diagnose.Parameter;
            OpenParameter(parameter);
        }

        /// <summary>
        /// The CAN list stays empty until turbo data has been loaded.
        /// </summary>
        private void dbRepListCandat_InitList(object sender, EventArgs e)
        {       
            if(localInitTurboData != null)
                localInitTurboData.FillCanlibitems(false, sender as System.Windows.Forms.ListView, "Info");
        }

        /// <summary>
        /// The record is saved only when the dialog closes with OK.
        /// </summary>
        private void dbRepListCandat_OpenItem(object sender, EventArgs e)
        {
            Diagnose.CanLibRec canrec = (sender as ListViewItem).Tag as Diagnose.CanLibRec;
            InitDatabase.CanInfoForm ce = new InitDatabase.CanInfoForm(canrec);
            ce.ShowDialog();
            if (ce.DialogResult == DialogResult.OK)
            {       
                canrec.Save();
            }
        }

        private void coupleDecoupleCandat_Couple(object sender, EventArgs e)
        {
            // Coupling needs a sender that is both a PDBase and a CAN record, and a source that is
            // a Parameter; any other combination is ignored.
            if (e is InitDatabase.CoupleEventArgs && sender != null && sender is Base.PDBase && sender is Diagnose.CanLibRec && ((e as InitDatabase.CoupleEventArgs).Source != null) && ((e as InitDatabase.CoupleEventArgs).Source is Diagnose.Parameter))
            {
                Diagnose.CanLibRec canrec = sender as Diagnose.CanLibRec;
                Diagnose.Parameter parameter = (e as InitDatabase.CoupleEventArgs).Source as Diagnose.Parameter;
                canrec.parameter = parameter;
                canrec.Save();
            }
        }

        /// <summary>
        /// The coupled parameter's strId is blanked before the record is saved, and the reference
        /// is dropped only afterwards.
        /// </summary>
        private void coupleDecoupleCandat_DeCouple(object sender, EventArgs e)
        {
            if (sender != null && sender is Diagnose.CanLibRec)
            {
                Diagnose.CanLibRec canrec = sender as Diagnose.CanLibRec;
                if (canrec.parameter != null)
                {
                    canrec.parameter.Id.strId = "";
                    canrec.Save();
                    canrec.parameter = null;
                }
            }
        }

        private void editRepListCandat_AddItem(object sender, EventArgs e)
        {
            Diagnose.CanLibRec canrec = sender as Diagnose.CanLibRec;
            InitDatabase.CanInfoForm ce = new InitDatabase.CanInfoForm(canrec);
            ce.ShowDialog();
            if (ce.DialogResult == DialogResult.OK)
            {
                canrec.Save();
            }
        }

        /// <summary>
        /// Quantises an angle to the actuator's step of maxAngle / 1000 and truncates toward zero.
        /// With maxAngle 120 the step is 0.12, so 10.1 gives 84 steps, which is 10.08. The ushort
        /// bytes are reassembled little-endian. A count within a millionth of a step stays on that
        /// step, so an angle read back as 9.9599999999999937 keeps its 83 steps.
        /// </summary>
        private decimal correctAngleValue(decimal val)
        {
            double angleStep = (double)maxAngle / 1000.0;
            byte[] open = BitConverter.GetBytes((ushort)Math.Round((double)val / angleStep, 6)); ;
            // The conversion of 0.12 from double to decimal keeps 15 significant digits and gives
            // exactly 0.12, so 84 steps return 10.08 and not a binary approximation.
            return (decimal)(open[0] + open[1] * 256) * (decimal)angleStep;
        }

        /// <summary>
        /// Exceptions from GetEEprom propagate to the caller and leave the "please wait" text in
        /// place; the selection handler catches them, while the Read and Transfer buttons do not.
        /// </summary>
        private void ReadActuator()
        {
            lblStatus.Text = "Reading actuator, please wait...";
            new Logging.Delay(500);
            turboActuatorDiagnose1.GetEEprom();
            lblStatus.Text = "Reading complete.";
        }

        private void btnReadAct_Click(object sender, EventArgs e)
        {
            ReadActuator();
        }

        private void btnWriteAct_Click(object sender, EventArgs e)
        {
            ProgramSelectedActuator();
        }

        /// <summary>
        /// With maxAngle 120, a close angle of 10.1 becomes 10.08 and an open angle of 20 becomes
        /// 166 steps, which is 19.92. The work range is then 120 - 10.08 - 19.92 = 90.00, and the
        /// right offset is the truncated 19.
        /// </summary>
        private void nUpDwnOpen_ValueChanged(object sender, EventArgs e)
        {
            decimal angle = correctAngleValue((sender as NumericUpDown).Value);
            parameterAngleRangeControl.RightOffset = (int)angle;
            decimal closeAngle = correctAngleValue(nUpDwnClose.Value);
            decimal workRange = (decimal)maxAngle - closeAngle - angle;
            nTxtbxWork.Text = workRange.ToString();
            txtBxOpen.Text = angle.ToString();
        }

        /// <summary>
        /// This mirrors the open-angle handler: the quantised close angle sets the left offset and
        /// the same work range is recomputed.
        /// </summary>
        private void nUpDwnClose_ValueChanged(object sender, EventArgs e)
        {
            decimal angle = correctAngleValue((sender as NumericUpDown).Value);
            parameterAngleRangeControl.LeftOffset = (int)angle;
            decimal openAngle = correctAngleValue(nUpDwnOpen.Value);
            decimal workRange = (decimal)maxAngle - angle - openAngle;
            nTxtbxWork.Text = workRange.ToString();
            txtBxClose.Text = angle.ToString();
        }

        private void canDongleComponent1_StatusChange(object sender, EventArgs e)
        {
            lblStatus.Text = sender as string;
        }

        private void canDongleComponent1_StartStopRecordData(object sender, EventArgs e)
        {
            testActive = (bool)sender;
        }

        /// <summary>
        /// The dongle is opened with the same argument ProgramSelectedActuator uses, before the
        /// diagnose control reads.
        /// </summary>
        private void turboActuatorDiagnose1_BeforeRead(object sender, EventArgs e)
        {
            canDongleComponent1.open(1000000);
        }

        /// <summary>
        /// Values outside the spinner limits (0 to 120 in the designer) are skipped, because
        /// assigning them to Value would throw. An accepted value raises ValueChanged, which
        /// updates the text boxes and the range control.
        /// </summary>
        private void turboActuatorDiagnose1_SaveActuator(object sender, EventArgs e)
        {
            actuatorSettings = sender as TurboActObjects.ActuatorSettings;
            if (actuatorSettings != null)
            {
                if ((decimal)actuatorSettings.CloseAngle <= nUpDwnClose.Maximum && (decimal)actuatorSettings.CloseAngle >= nUpDwnClose.Minimum)
                    nUpDwnClose.Value = (decimal)actuatorSettings.CloseAngle;
                if ((decimal)actuatorSettings.OpenAngle <= nUpDwnOpen.Maximum && (decimal)actuatorSettings.OpenAngle >= nUpDwnOpen.Minimum)
                    nUpDwnOpen.Value = (decimal)actuatorSettings.OpenAngle;
            }
        }

        private void off()
        {
        }

        /// <summary>
        /// Sends the current frequency and inverted duty with the false flag; closing the window
        /// and the first selection send the same message.
        /// </summary>
        private void btnOff_Click(object sender, EventArgs e)
        {
            turboActuatorDiagnose1.SendMess60FrequencyDutyCycle(actFreq, 100 - trackBar1.Value, 208, false);
        }

        /// <summary>
        /// F5 focuses the close angle and F6 the open angle, but only while the Calibration tab is
        /// in the tab control, since the init script may have removed it.
        /// </summary>
        private void tabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5 && CentralTab.TabPages.Contains(tabPage6))
            {
                CentralTab.SelectedTab = tabPage6;
                nUpDwnClose.Focus();
            }
            if (e.KeyCode == Keys.F6 && CentralTab.TabPages.Contains(tabPage6))
            {
                CentralTab.SelectedTab = tabPage6;
                nUpDwnOpen.Focus();
            }
        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            turboActuatorDiagnose1.SendMess60FrequencyDutyCycle(actFreq, 100 - trackBar1.Value, 208, true);
        }

        /// <summary>
        /// The sender is an int used directly as the bar value; the designer sets the bar's range
        /// to 0 to 144.
        /// </summary>
        private void turboActuatorDiagnose1_ReadProgress(object sender, EventArgs e)
        {
            progressBar1.Value = (int)sender;
        }

        private void btnLuaScript_Click(object sender, EventArgs e)
        {
            // Help opens only when Control is the sole modifier held, so Ctrl+Shift opens the file
            // dialog instead.
            if (Control.ModifierKeys == Keys.Control)
            {
                HelpNavigator nav = HelpNavigator.KeywordIndex;
                System.Windows.Forms.Help.ShowHelp(this , "Transvision.chm", nav, "Lua functies");
            }
            else
            {
                openScriptFileDialog.InitialDirectory = MaindataBase.InitialSettings.LuaLocation;
                if (openScriptFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Backslashes become forward slashes, so C:\s\a.lua is passed to the script
                    // runner as C:/s/a.lua.
                    string fn = openScriptFileDialog.FileName.Replace('\\', '/');
                    txtBxScriptFile.Text = fn;
                    luaScript1.ScriptFile = fn;
                }
            }
        }

        private void btnTransferData_Click(object sender, EventArgs e)
        {
            lblStatus.Text = "Transferring...";
            ReadActuator();
            turboActuatorDiagnose1.TransferData();         
            lblStatus.Text = "Transfer commplete.";
        }

        /// <summary>
        /// The default (angles only) path writes the quantised angles, reads the EEPROM back and
        /// verifies it, and transfers only after a successful check. The other path, used from
        /// actuator selection, writes the golden EEPROM values with no check or status text.
        /// </summary>
        private void ProgramSelectedActuator(bool anglesOnly = true)
        {
            canDongleComponent1.open(1000000);
            if (anglesOnly)
            {      
                lblStatus.Text = "Please wait until programming is complete...";
                turboActuatorDiagnose1.CloseAngle = (double)correctAngleValue(nUpDwnClose.Value);
                turboActuatorDiagnose1.OpenAngle = (double)correctAngleValue(nUpDwnOpen.Value);
                turboActuatorDiagnose1.SetOpenCloseAgles();
                new Logging.Delay(500);
                turboActuatorDiagnose1.GetEEprom();
                if (turboActuatorDiagnose1.VerifyOpenCLoseAngles())
                {
                    lblStatus.Text = "Programming complete.";
                    if(chckBxTransfer.Checked)
                      turboActuatorDiagnose1.TransferData();
                }
                else
                    lblStatus.Text = "Error while Programming!";
            }
            else
            {   
                turboActuatorDiagnose1.SetGoldenEepromValues(0);
            }
            
        }

        /// <summary>
        /// Set sends type 1 and reset sends type 2, each after reading the actuator; the warning
        /// box appears only when setting.
        /// </summary>
        private void manualControl(bool set)
        {
            if (set)
                lblInfo.Text = "Busy setting manual control...";
            else
                lblInfo.Text = "Busy resetting manual control...";
            int val = set ? 1 : 2;
            ReadActuator();
            new Logging.Delay(100);
            turboActuatorDiagnose1.ChangeType(val, 0, 0);
            new Logging.Delay(400);
            off();
            new Logging.Delay(200);     
            if (set)
                MessageBox.Show("Be sure to reset this setting before you disconnect the actuator!!!");
            if (set)
            {
                lblInfo.Text = "Manual control set.";
                lblStatus.Text = "Manual control set.";
            }
            else
            {
                lblInfo.Text = "Manual control reset.";
                lblStatus.Text = "Manual control reset.";
            }
        }

        private void chckBxManualControl_CheckedChanged(object sender, EventArgs e)
        {
            manualControl((sender as CheckBox).Checked);
        }

        /// <summary>
        /// All five tabs are removed first, and then Calibration, Analyse and Database are added
        /// back when Arg2, Arg3 or Arg4 is exactly "true". The comparison is case-sensitive and the
        /// Parameters tab is never re-added. For example, Arg1 and Arg2 both "true" leave
        /// Calibration and Settings, with Calibration selected, while all four not "true" leave
        /// only Settings.
        /// </summary>
        private void luaScript1_AfterInitScriptExe(object sender, EventArgs e)
        {      
            CentralTab.TabPages.Remove(tabPage1);
            CentralTab.TabPages.Remove(tabPage3);
            CentralTab.TabPages.Remove(tabPage5);
            CentralTab.TabPages.Remove(tabPage6);
            CentralTab.TabPages.Remove(tabPage7);
            bool vis = false;
            if ((e as LuaParameter.SCriptEventArgs).Arg2 == "true") // calibration
            {
                CentralTab.TabPages.Add(tabPage6);
                CentralTab.SelectedTab = tabPage6;
                vis = true;
            }
            if ((e as LuaParameter.SCriptEventArgs).Arg3 == "true")
            {
                CentralTab.TabPages.Add(tabPage7);
                CentralTab.SelectedTab = tabPage7;
                vis = true;
            }
            if ((e as LuaParameter.SCriptEventArgs).Arg4 == "true")
            {
                CentralTab.TabPages.Add(tabPage5);
                CentralTab.SelectedTab = tabPage5;
                vis = true;
            }         
            if ((e as LuaParameter.SCriptEventArgs).Arg1 == "true" || !vis) //settings
            {
                if (!CentralTab.TabPages.Contains(tabPage1))
                    CentralTab.TabPages.Add(tabPage1);
                if (CentralTab.TabPages.Contains(tabPage6))           
                    CentralTab.SelectedTab = tabPage6;
                else
                    CentralTab.SelectedTab = tabPage1;    
            }
        }

        /// <summary>
        /// The actuator list is refreshed after each script run so that values the script changed
        /// are shown.
        /// </summary>
        private void luaScript1_AfterScriptExe(object sender, EventArgs e)
        {
            if (actuatorList != null && actuatorList.ParameterList != null) 
                actuatorList.ParameterList.UpdateList();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            HelpNavigator nav = HelpNavigator.KeywordIndex;
            System.Windows.Forms.Help.ShowHelp(this, "Actcalibrator.chm", nav, "Mainscreen");
        }

        /// <summary>
        /// The new host reaches disk only with the next settings.Save.
        /// </summary>
        private void MaindataBase_ChangeHost(object sender, EventArgs e)
        {
            initSettings = sender as DefaultSettings.InitialDeviceSettings;
            settings.Host = initSettings.Host;
        }

        /// <summary>
        /// Only the file name is stored and it is saved at once; the folder comes from the waveform
        /// location setting.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            frmSelectWave frmSW = new frmSelectWave(settings.WaveformLocation);
            if ((frmSW.ShowDialog() == DialogResult.OK) && (!string.IsNullOrEmpty(frmSW.opgave)))
            {
                txtBxFile.Text = Path.GetFileName(frmSW.opgave);
                txtBxFile.Focus();
                settings.WaveForm = txtBxFile.Text;
                settings.Save();
            }
        }

        /// <summary>
        /// After a folder has been chosen, the text box holds a directory ending in a backslash, so
        /// File.Exists is false and only FileName is preset. The settings are saved even when the
        /// dialog is cancelled.
        /// </summary>
        private void btnWaveformloc_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtBxWaveformLoc.Text) && File.Exists(txtBxWaveformLoc.Text))
            {
                openDBFileDialog.FileName = txtBxWaveformLoc.Text;
                openDBFileDialog.InitialDirectory = Path.GetDirectoryName(openDBFileDialog.FileName);
            }
            else
                openDBFileDialog.FileName = txtBxWaveformLoc.Text;

            if (openDBFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The trailing backslash lets btnIntelHex_Click join this folder and the file name
                // by plain concatenation.
                settings.WaveformLocation = Path.GetDirectoryName(openDBFileDialog.FileName) + @"\";
                txtBxWaveformLoc.Text = settings.WaveformLocation;
            }
            settings.Save();
        }

        private void btnShowWave_Click(object sender, EventArgs e)
        {
            // The window is shown modeless, so several wave viewers can be open at once.
            frmSelectWave frmSW = new frmSelectWave(settings.WaveformLocation);
            frmSW.Show();
        }

        private void btnIntelHex_Click(object sender, EventArgs e)
        {
            // The path is built by concatenation, for example C:\Waves\ and a.wav give
            // C:\Waves\a.wav; the start address is the value of the hex box, which defaults to the
            // text "5000".
            string fifl = txtBxWaveformLoc.Text + txtBxFile.Text;
            turboActuatorDiagnose1.ConvertWaveFile(fifl, hexTxtbxStartAddress.IntValue);
        }

        private void btnLua_Click(object sender, EventArgs e) // lua editor
        {
            // Each editor is kept in editors so that OnClosed can close it together with the main
            // window.
            LuaDesign ld = new LuaDesign(imageListLuaEditor, MaindataBase, luaScript1, txtBxScriptFile.Text);
            editors.Add(ld);
            ld.Show();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            HelpNavigator nav = HelpNavigator.KeywordIndex;
            System.Windows.Forms.Help.ShowHelp(this, "Transvision.chm", nav, "Wave file");
        }

        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // The trackbar runs from 2 to 97; a value of 30 shows "30%" and sends a duty of 70
            // with the same flag the On button uses.
            textBox3.Text = (sender as TrackBar).Value.ToString() + "%";
            turboActuatorDiagnose1.SendMess60FrequencyDutyCycle(actFreq, 100 - (sender as TrackBar).Value, 208, true); // send pwm regeltransit
            // The CAN send parameter only gets the raw trackbar value for CAN actuators, not the
            // inverted duty; blnSwitch has the CAN task send it, as a parameter control does.
            if (comCan)
            {
                CanSnd.Value = (sender as TrackBar).Value;
                CanSnd.blnSwitch = true;
            }

        }

        /// <summary>
        /// Only bit 0 of the status byte counts: 0x03 turns the indicator red with the fault text,
        /// while 0x02 turns it lime.
        /// </summary>
        private void canStatus1_StatusResult(object sender, EventArgs e)
        {
            if (sender != null)
            {
                byte diag = (byte)sender;
                if ((diag & 0x01) == 0x01)
                {
                    panel2.BackColor = Color.Red;
                    lblInfo.Text = "Pwm signal fault!";
                }
                else
                {
                    panel2.BackColor = Color.Lime;
                    lblInfo.Text = "Pwm signal OK!";
                }
            }
        }

        /// <summary>
        /// Polls the dongle status every 500 ms; the timer is enabled only in Form1_Shown for
        /// non-expert users.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            canStatus1.GetDongleStatus();
        }

        /// <summary>
        /// The selected dongle serial number is saved immediately, so it survives even without Save
        /// settings.
        /// </summary>
        private void canDongleComponent1_DeviceSettingChange(object sender, EventArgs e)
        {
            settings.CanDeviceSN = canDongleComponent1.Setting;
            settings.Save();
        }

        /// <summary>
        /// The sensor angle is truncated, so 119.9 gives 119 and a step of 0.119. The spinners are
        /// not re-quantised until their values next change.
        /// </summary>
        private void turboActuatorDiagnose1_MaxAngleChange(object sender, EventArgs e)
        {
            actuatorSettings = sender as TurboActObjects.ActuatorSettings;
            if (actuatorSettings != null)
                maxAngle = (int)(actuatorSettings.MaxSensorAngle);
        }

        private void canDongleComponent1_DeviceError(object sender, EventArgs e)
        {
            MessageBox.Show("Device not found!");
        }

        /// <summary>
        /// The next top-level actuator selection replaces this value with one derived from the
        /// actuator's ActType.
        /// </summary>
        private void chckBxOem_CheckedChanged(object sender, EventArgs e)
        {
            turboActuatorDiagnose1.OEM = (sender as CheckBox).Checked;
        }

        private void MaindataBase_CloseControl(object sender, EventArgs e)
        {
            closeDatabase();
        }

        /// <summary>
        /// The setting is saved at once. The database logging flags copy it only when InitControl
        /// next runs.
        /// </summary>
        private void chckBxLogging_CheckedChanged(object sender, EventArgs e)
        {
            settings.Logging = (sender as CheckBox).Checked;
            settings.Save();
            btnLogfile.Visible = settings.Logging;
        }

        private void btnLogfile_Click(object sender, EventArgs e)
        {
            // The path is quoted so that explorer receives a log file path containing spaces as a
            // single argument.
            Process.Start("explorer.exe", "\"" + log.FileName + "\"");
        }
    }
}
