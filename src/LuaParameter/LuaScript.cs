/*
 * Runs Lua scripts through NLua and connects them to the host's database, parameter display,
 * device and CAN controls. An init script runs once in its own engine, created for that run and
 * then disposed. It can pick and open a database, set a start script and hand back four c_File
 * values and four args. Main scripts run in one shared engine, glua. They call methods of the
 * LuaParameterCall object lp. The events lp raises are either sent on to the display and dongle
 * controls or raised again as this component's own events. After each main script, replyMessage
 * decides between pass and fail, and scriptRunning blocks any second script while one is running.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NLua;
using Base;
using Diagnose;
using InitDatabase;
using Melding;
using DefaultSettings;
using ParameterControls;
using parameterDevice;
using System.ComponentModel;
using CanBus;

namespace LuaParameter
{
    /// <summary>
    /// Holds one reply string, which reads as an empty string until something is assigned to Reply.
    /// </summary>
    public class SerialReply
    {
        private string rep = "";
        public string Reply
        {
            get { return rep; }
            set { rep = value; }
        }
    }


    /// <summary>
    /// A designer component whose control properties are wired by the host form. Assigning
    /// ScriptFile or InitScript can run a script right away, on the calling thread.
    /// </summary>
    public class LuaScript : Component
    {
        private MeldingLijst meldingen = new MeldingLijst();
        private DataBaseControl dataBaseControl;
        /// <summary>
        /// Assigned only in dataBaseControl_DataControlChange. StartScript does nothing while this
        /// is null, so a database must be chosen before any main script can run.
        /// </summary>
        private InitData selectedDatabase;
        private ParameterDisplay activeParameterDisplay;
        private ActiveDevices activeDevicesControl;
        /// <summary>
        /// The device last reported by the ActiveDevices control. StartScript initialises it before
        /// each run.
        /// </summary>
        private ParameterDevice localPMD;
        private CanDongleComponent canDongle;
       
        private ListBox errorListbox;

        /// <summary>
        /// A comma-separated list: the script path first, then up to four arguments. It is read
        /// only when expert mode is off, after an init script.
        /// </summary>
        private string LocalStartScript = "";
        private string LocalStopScript = "";
        private string scriptFile = "";
        private string initScript = "";
        /// <summary>
        /// Passed to every main script as the ROFNR global.
        /// </summary>
        private string currentROFnr = "LuaLog";
        /// <summary>
        /// Guards both script paths. It is true only while DoFile runs, so a script that triggers
        /// another one, through a setter or a parameter event, is ignored rather than nested.
        /// </summary>
        private bool scriptRunning;
        private bool logging;
        private bool english;
        /// <summary>
        /// Starts as true, which skips the automatic start script in InitLuaScript until the host
        /// sets ExpertMode to false.
        /// </summary>
        private bool expertMode = true;
        private bool visionOk;

        /// <summary>
        /// One engine shared by all main scripts. Globals a script leaves behind stay visible to
        /// the next run unless StartScript overwrites them, as it does replyMessage and the args.
        /// It is disposed in Dispose.
        /// </summary>
        private NLua.Lua glua = new NLua.Lua();
        private System.Globalization.CultureInfo culture = new CultureInfo("en-US");
        /// <summary>
        /// Set to false by ReadACUEeprom and WriteACUEeprom, and set back to true only by
        /// SetAcuReady. ACUReady therefore reports whether an EEPROM request is still outstanding.
        /// </summary>
        private bool aCUReady = true;
        private string lastMessage = "";

        /// <summary>
        /// Carried from one init script to the next: each one is passed into the init engine and
        /// read back after the script ends, so values a script assigns reach the following init
        /// run.
        /// </summary>
        private string c_File1 = "";
        private string c_File2 = "";
        private string c_File3 = "";
        private string c_File4 = "";
        public bool VisionOk
        {
            get { return visionOk; }
            set { visionOk = value; }
        }

        /// <summary>
        /// Set to "OK!" at the start of each main script and replaced by the exception message if
        /// that script throws.
        /// </summary>
        public string LastMessage
        {
            get { return lastMessage; }
            set { lastMessage = value; }
        }

        /// <summary>
        /// Each event carries its payload in the sender argument, such as a status string, a script
        /// name or "read"/"write", while the EventArgs is passed through or left empty.
        /// </summary>
        public event EventHandler StatusChange;
        public event EventHandler InfoChange;
        public event EventHandler SendSimMessage;
        public event EventHandler SendSerialCommand;
        public event EventHandler GetSerialReply;
        public event EventHandler AfterScriptExe;
        public event EventHandler AfterInitScriptExe;
        public event EventHandler Eeprom;
        
        /// <summary>
        /// The object whose methods become the Lua functions. Its events are subscribed in both
        /// constructors, and its handlers route them to this component's controls and events.
        /// </summary>
        public LuaParameterCall lp = new LuaParameterCall();
        /// <summary>
        /// Receives "read" or "write" as eepromType from ReadACUEeprom and WriteACUEeprom.
        /// </summary>
        protected void OnEeprom(object eepromType, EventArgs e)
        {
            if (Eeprom != null)
                Eeprom(eepromType, e); // Invokes delegates that are subscribed
        }
        protected void OnInfoChange(object status, EventArgs e)
        {
            if (InfoChange != null)
                InfoChange(status, e); // Invokes delegates that are subscribed
        }
        protected void OnStatusChange(object status, EventArgs e)
        {
            if (StatusChange != null)
                StatusChange(status, e); // Invokes delegates that are subscribed
        }
        protected void OnAfterScript(object script, EventArgs e) 
        {
            if (AfterScriptExe != null)
                AfterScriptExe(script, e); // Invokes delegates that are subscribed
        }
        protected void OnAfterInitScript(object script, EventArgs e)
        {
            if (AfterInitScriptExe != null)
                AfterInitScriptExe(script, e); // Invokes delegates that are subscribed
        }
        protected void OnSendSimMessage(object code, EventArgs e)
        {
            if (SendSimMessage != null)
                SendSimMessage(code, e); // Invokes delegates that are subscribed
        }
        protected void OnSendSerialCommand(object code, EventArgs e)
        {
            if (SendSerialCommand != null)
                SendSerialCommand(code, e); // Invokes delegates that are subscribed
        }
        protected void OnGetSerialReply(object code, EventArgs e)
        {
            if (GetSerialReply != null)
                GetSerialReply(code, e); // Invokes delegates that are subscribed
        }
        /// <summary>
        /// Subscribes the same fourteen lp events as the container constructor. A new lp event has
        /// to be wired in both places.
        /// </summary>
        public LuaScript()
        {
            InitializeComponent();
            lp.UpdateLuaParameter += new EventHandler(lp_UpdateLuaParameter);
            lp.UpdateLuaCanParameter += new EventHandler(lp_UpdateLuaCanParameter);
            lp.DeleteLuaParameter += new EventHandler(lp_DeleteLuaParameter);
            lp.RemoveLuaParameters += new EventHandler(lp_RemoveLuaParameters);
            lp.UpdateLinkedParameter += new EventHandler(lp_UpdateLinkedParameter);
            lp.InitDongle += new EventHandler(lp_InitDongle);
            lp.OrderLuaParameters += new EventHandler(lp_OrderLuaParameters);
            lp.StatusMessage += new EventHandler(lp_StatusMessage);
            lp.ClearDiagnoseModuleErrors += new EventHandler(lp_ClearDiagnoseModuleErrors);
            lp.GetDiagnoseModuleErrors += new EventHandler(lp_GetDiagnoseModuleErrors);
            lp.StartStopDiagnoseModule += new EventHandler(lp_StartStopDiagnoseModule);
            lp.TriggerSimMessage += new EventHandler(lp_TriggerSimMessage);
            lp.TriggerSerialCommand += new EventHandler(lp_TriggerSerialCommand);
            lp.TriggerSerialReply += new EventHandler(lp_TriggerSerialReply);
        }

        /// <summary>
        /// Passes lp's serial-reply request on as GetSerialReply, keeping lp's sender and args
        /// unchanged.
        /// </summary>
        void lp_TriggerSerialReply(object sender, EventArgs e)
        {
            OnGetSerialReply(sender, e);
        }

        void lp_TriggerSerialCommand(object sender, EventArgs e)
        {
            OnSendSerialCommand(sender, e);
        }

        /// <summary>
        /// Registers with the designer container first, then does the same setup as the
        /// parameterless constructor.
        /// </summary>
        public LuaScript(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            lp.UpdateLuaParameter += new EventHandler(lp_UpdateLuaParameter);
            lp.UpdateLuaCanParameter += new EventHandler(lp_UpdateLuaCanParameter);
            lp.DeleteLuaParameter += new EventHandler(lp_DeleteLuaParameter);
            lp.RemoveLuaParameters += new EventHandler(lp_RemoveLuaParameters);
            lp.UpdateLinkedParameter += new EventHandler(lp_UpdateLinkedParameter);
            lp.InitDongle += new EventHandler(lp_InitDongle);
            lp.OrderLuaParameters += new EventHandler(lp_OrderLuaParameters);
            lp.StatusMessage += new EventHandler(lp_StatusMessage);
            lp.ClearDiagnoseModuleErrors += new EventHandler(lp_ClearDiagnoseModuleErrors);
            lp.GetDiagnoseModuleErrors += new EventHandler(lp_GetDiagnoseModuleErrors);
            lp.StartStopDiagnoseModule += new EventHandler(lp_StartStopDiagnoseModule);
            lp.TriggerSimMessage += new EventHandler(lp_TriggerSimMessage);
            lp.TriggerSerialCommand += new EventHandler(lp_TriggerSerialCommand);
            lp.TriggerSerialReply += new EventHandler(lp_TriggerSerialReply);
        }

        void lp_TriggerSimMessage(object sender, EventArgs e)
        {
            OnSendSimMessage(sender, e);
        }

        private void lp_StartStopDiagnoseModule(object sender, EventArgs e)
        {
            
        }

        private void lp_GetDiagnoseModuleErrors(object sender, EventArgs e)
        {
            
        }

        private void lp_ClearDiagnoseModuleErrors(object sender, EventArgs e)
        {
            
        }

        [Category("Custom"), DefaultValue("None"), Description("ErrorListbox control")]
        public ListBox ErrorListbox
        {
            get { return errorListbox; }
            set
            {
                errorListbox = value;
            }
        }

        public bool ScriptRunning
        {
            get { return scriptRunning; }
        }
        
        [Category("Custom"), DefaultValue("None"), Description("Parameter display control")]
        public ParameterDisplay ActiveParameterDisplay
        {
            get { return activeParameterDisplay; }
            set
            {
                activeParameterDisplay = value;
            }
        }

        private void activeDiagnoseControl_ErrorsReceived(object sender, EventArgs e)
        {
            // The error list arrives as the sender. A sender that is not a string reaches
            // ProcessErrorlist as null.
            ProcessErrorlist(sender as string);
        }

        [Category("Custom"), DefaultValue("None"), Description("ActiveDevices control")]
        public ActiveDevices ActiveDevicesControl
        {
            get { return activeDevicesControl; }
            set
            {
                // Every assignment of a non-null control adds both handlers. A null value just
                // clears the field.
                activeDevicesControl = value;
                if (activeDevicesControl != null)
                {
                    activeDevicesControl.UpdateActivedevices+=new EventHandler(activeDevicesControl_UpdateActivedevices);
                    activeDevicesControl.MotorActivateChange += new EventHandler(activeDevicesControl_MotorActivateChange);
                }
            }
        }

        private void activeDevicesControl_MotorActivateChange(object sender, EventArgs e)
        {
            // The sender is expected to be a CheckBox. Only unchecking has an effect here: it
            // tells lp that the motor is off, and checking the box changes nothing.
            if (!(sender as CheckBox).Checked)
            {
                if (lp != null)
                    lp.MotorState = false;
            }
        }

        [Category("Custom"), DefaultValue("None"), Description("Active canbus component")]
        public CanDongleComponent CanDongle
        {
            get { return canDongle; }
            set { canDongle = value; }
        }

        private void activeDevicesControl_UpdateActivedevices(object sender, EventArgs e)
        {

            // A sender that is not a ParameterDevice sets localPMD to null, while lp keeps the
            // device it was last given.
            localPMD = sender as ParameterDevice;
            if (lp != null && localPMD != null)
            {
                lp.LocalParameterDevice = localPMD;
            }
        }

        [Category("Custom"), Description("Script file ")]
        public string ScriptFile
        {
            get { return scriptFile; }
            set
            {
                // The path is always stored, but the script starts only if the file exists and no
                // script is running. StartScript also returns early until a database is selected.
                scriptFile = value;
                if ((scriptFile != "") && (File.Exists(scriptFile)) && !scriptRunning)
                    StartScript();
            }
        }
        
        [Category("Custom"), Description("Init Script file ")]
        public string InitScript
        {
            get { return initScript; }
            set
            {
                // Runs the init script synchronously. An exception from the script passes out of
                // this setter to the code that assigned it.
                initScript = value;
                if ((initScript != "") && (File.Exists(initScript)) && !scriptRunning)
                    InitLuaScript(initScript);
            }
        }


        [Category("Custom"), DefaultValue("None"), Description("Database control")]
        public DataBaseControl DataBaseControl
        {
            get { return dataBaseControl; }
            set
            {
                // Subscribing here is what lets DataControlChange later fill selectedDatabase and
                // lp's parameter list.
                dataBaseControl = value;
                if (dataBaseControl != null)
                {
                    dataBaseControl.DataControlChange += new EventHandler(dataBaseControl_DataControlChange);
                }
            }
        }


        [Category("Custom"), DefaultValue(false), Description("Set logging")]
        public bool Logging
        {
            get { return logging; }
            set
            {
                // Copied into lp right away, so a change also reaches a script that is running.
                logging = value;
                if (lp != null)
                    lp.logging = logging;
            }
        }
        [Category("Custom"), DefaultValue(false), Description("Set English")]
        public bool English
        {
            get { return english; }
            // Read at the start of each main script to set its Taal global: "GB" when true and
            // "NL" when false.
            set{english = value;}
        }

        [Category("Custom"), DefaultValue(true), Description("Set Expert mode")]
        public bool ExpertMode
        {
            get { return expertMode; }
            // Copied into the database settings on each database change. When false, InitLuaScript
            // goes on to run the configured start script.
            set{expertMode = value;}
        }
        //********* lua engine event handlers ************


        private void lp_StatusMessage(object sender, EventArgs e)
        {
            OnStatusChange(sender, e);
        }

        /// <summary>
        /// The sender is the device name whose parameters the display should reorder.
        /// </summary>
        private void lp_OrderLuaParameters(object sender, EventArgs e)
        {
            if (activeParameterDisplay != null)
            {
                string deviceName = sender as string;
                activeParameterDisplay.OrderParameters(deviceName);
            }
        }


        /// <summary>
        /// Fills errorListbox from the error list, then writes one line per decoded error. With a
        /// DIAGINFO parameter the lines go into its value; without one each line goes to
        /// lp.LogEntry. ErrorsReceived is set whenever a database is selected, even if no errors
        /// were decoded.
        /// </summary>
        public void ProcessErrorlist(string EerrorList)
        {
            if (selectedDatabase != null)
            {
                // Looked up first so its value can be rebuilt from scratch below. Without the
                // parameter, the errors are logged instead.
                Parameter param = selectedDatabase.CoupledParameterList.Find(pm => pm.OpCode == "DIAGINFO");
                // All three languages make the same call. If Taal is anything other than NL, DE or
                // GB, errorListbox is not filled here.
                if (lp.Taal == "NL")
                    selectedDatabase.FillDiagErrorCodes(errorListbox, EerrorList, false);
                if (lp.Taal == "DE")
                    selectedDatabase.FillDiagErrorCodes(errorListbox, EerrorList, false);
                if (lp.Taal == "GB")
                    selectedDatabase.FillDiagErrorCodes(errorListbox, EerrorList, false);
                // Each entry is cast to DiagErrorCodes to reach its text for the current language.
                // Message 18 from MeldingLijst is put in front of each line.
                if (selectedDatabase.GetDiagErrorCodeLijst() != null)
                {
                    // The DIAGINFO parameter collects one line per error of this list.
                    if (param != null)
                        param.strValue = "";
                    foreach (PDBase pd in selectedDatabase.GetDiagErrorCodeLijst())
                    {
                        if (pd != null)
                        {
                            if (param != null)
                            {
                                // For example, with two errors and Taal "GB", the value becomes
                                // message 18 plus the first InfoGB and a newline, followed by the
                                // same for the second. blnChange is set for each entry.
                                if (lp.Taal == "NL")
                                    param.strValue += meldingen.GetMelding(lp.Taal, 18) + (pd as DiagErrorCodes).InfoNL + "\n";
                                if (lp.Taal == "DE")
                                    param.strValue += meldingen.GetMelding(lp.Taal, 18) + (pd as DiagErrorCodes).InfoDE + "\n";
                                if (lp.Taal == "GB")
                                    param.strValue += meldingen.GetMelding(lp.Taal, 18) + (pd as DiagErrorCodes).InfoGB + "\n";
                                param.blnChange = true;
                            }
                            else
                            {
                                if (lp.Taal == "NL")
                                    lp.LogEntry(meldingen.GetMelding(lp.Taal, 18) + (pd as DiagErrorCodes).InfoNL, "");
                                if (lp.Taal == "DE")
                                    lp.LogEntry(meldingen.GetMelding(lp.Taal, 18) + (pd as DiagErrorCodes).InfoDE, "");
                                if (lp.Taal == "GB")
                                    lp.LogEntry(meldingen.GetMelding(lp.Taal, 18) + (pd as DiagErrorCodes).InfoGB, "");
                            }
                        }
                    }
                }
                // Set even when the list was empty.
                lp.ErrorsReceived = true;
            }
        }

        private void lp_InitDongle(object sender, EventArgs e)
        {
            if (canDongle !=null)
            {
                // The sender must be a boxed bool: true opens the dongle with the fixed argument
                // 1000000 and false closes it. Nothing happens when no dongle is assigned.
                if ((Boolean)sender)
                {
                    canDongle.open(1000000u);
                }
                else
                {
                    canDongle.close();
                }
            }
        }

        /// <summary>
        /// Refreshes the display's entry for the parameter the script linked. Without a display,
        /// the call is dropped.
        /// </summary>
        private void lp_UpdateLinkedParameter(object sender, EventArgs e)
        {
            Parameter pm = sender as Parameter;
            if (pm != null)
            {
                if (activeParameterDisplay != null)
                    activeParameterDisplay.UpdateParameterList(pm, false);
            }
        }

        /// <summary>
        /// The sender is a device name. Its parameters are removed from the display, with true
        /// passed as the second argument.
        /// </summary>
        private void lp_RemoveLuaParameters(object sender, EventArgs e)
        {
            if (activeParameterDisplay != null)
                activeParameterDisplay.RemoveDeviceParameters(sender as string, true);
        }

        private void lp_DeleteLuaParameter(object sender, EventArgs e)
        {
            Parameter pm = sender as Parameter;
            if (pm != null)
            {
                if (activeParameterDisplay != null)
                    activeParameterDisplay.RemoveParameter(pm, "");
            }
        }

        /// <summary>
        /// The sender is a CAN opcode string, not a Parameter. The parameter is looked up in the
        /// selected database first and skipped if none matches.
        /// </summary>
        private void lp_UpdateLuaCanParameter(object sender, EventArgs e)
        {
            if (selectedDatabase != null)
            {
                Parameter pm = selectedDatabase.GetCanInParameterByOpcode(sender as string);
                if (pm != null)
                {
                    if (activeParameterDisplay != null)
                        activeParameterDisplay.UpdateParameterList(pm, false);
                }
            }
        }

        /// <summary>
        /// Shows the parameter and attaches the script-run handler to it. A parameter whose script
        /// is later triggered then starts that script through pm_ParameterExecLuaScript.
        /// </summary>
        private void lp_UpdateLuaParameter(object sender, EventArgs e)
        {
            Parameter pm = sender as Parameter;

            if (pm != null)
            {
                if (activeParameterDisplay != null)
                {
                    activeParameterDisplay.UpdateParameterList(pm, false);
                    // LuaHandlerExists keeps the handler from being added twice when the same
                    // parameter is updated again. A parameter updated while no display is assigned
                    // gets no handler.
                    if (!pm.LuaHandlerExists())
                        pm.ParameterExecLuaScript += new EventHandler(pm_ParameterExecLuaScript);
                }
            }

        }

        /// <summary>
        /// Returns at once with the string "true". It does not wait for the EEPROM work, and
        /// aCUReady stays false until SetAcuReady is called.
        /// </summary>
        public string ReadACUEeprom()
        {
            aCUReady = false;
            
            OnEeprom("read", EventArgs.Empty);
            return "true";
        }
        public string WriteACUEeprom()
        {
            aCUReady = false;
            
            OnEeprom("write", EventArgs.Empty);
            return "true";
        }

        /// <summary>
        /// Reports false while a read or write requested through the methods above is waiting for
        /// SetAcuReady.
        /// </summary>
        public bool ACUReady()
        {
            return aCUReady;
        }

        public void SetAcuReady()
        {
            aCUReady = true;
        }
      
        /// <summary>
        /// Registered for init scripts. The name must match an ActiveDatabase member.
        /// </summary>
        public void SetDatabase(string databaseName)
        {
            if (DataBaseControl != null)
            {
                ActiveDatabase pmdEEp = ActiveDatabase.None;
                // The parsed value is assigned whether or not parsing succeeds. On an unknown
                // name, TryParse sets it to the enum's zero value, not to the None assigned above.
                Enum.TryParse<ActiveDatabase>(databaseName, out pmdEEp);
                DataBaseControl.Setting = pmdEEp;
             }
        }

        /// <summary>
        /// Registered for init scripts. It takes a DataBaseType member name, and unknown names
        /// behave as in SetDatabase.
        /// </summary>
        public void SetDatabaseType(string databaseNameType)
        {
            if (DataBaseControl != null)
            {
                DataBaseType dBType = DataBaseType.ODS;
                // As in SetDatabase, a failed parse overwrites the ODS default with the enum's
                // zero value.
                Enum.TryParse<DataBaseType>(databaseNameType, out dBType);
                DataBaseControl.DataBase = dBType ;
            }
        }

        /// <summary>
        /// Registered for init scripts. It activates the database and returns a folder: that of
        /// LuaLocation when LuaLocation is set, otherwise the folder of the running assembly.
        /// </summary>
        public string OpenDatabase()
        {
            if (DataBaseControl != null)
                DataBaseControl.ActivateDatabase();
            // This is the assembly directory as a local path. It is replaced by the folder of
            // LuaLocation when that is non-empty.
            string afilename = Path.GetDirectoryName(
                new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
            // Path.GetDirectoryName keeps only the folder part, so LuaLocation may name a file.
            if (DataBaseControl != null && DataBaseControl.InitialSettings.LuaLocation != "")
                afilename = Path.GetDirectoryName(DataBaseControl.InitialSettings.LuaLocation);

            return afilename;
        }

        /// <summary>
        /// Stored unchecked, as a comma-separated path and argument list. It is split and checked
        /// in InitLuaScript.
        /// </summary>
        public void SetStartScript(string startScript)
        {
            LocalStartScript = (startScript);
        }

        public void SetStopScript(string stopScript)
        {
            // A path that does not exist is ignored, and the stop script set earlier stays in
            // place.
            if (File.Exists(stopScript))
            {
                LocalStopScript = stopScript;
            }
        }

        /// <summary>
        /// Starts a parameter's script. The sender is the script path and LuaArgs, when present,
        /// supplies four arguments; otherwise all four are empty strings.
        /// </summary>
        private void pm_ParameterExecLuaScript(object sender, EventArgs e)
        {
            string arg1 = "";
            string arg2 = "";
            string arg3 = "";
            string arg4 = "";

            if (e is LuaArgs)
            {
                arg1 = (e as LuaArgs).Arg1;
                arg2 = (e as LuaArgs).Arg2;
                arg3 = (e as LuaArgs).Arg3;
                arg4 = (e as LuaArgs).Arg4;
            }
            
            // Writes the field directly instead of going through the ScriptFile setter. A request
            // that arrives while a script is running still replaces the stored path but starts
            // nothing.
            scriptFile = sender as string;
            if (!scriptRunning && scriptFile!="")
                StartScript(arg1, arg2, arg3, arg4);
        }

        /// <summary>
        /// Runs whenever the database control switches databases. Any sender that is not an
        /// InitData is ignored.
        /// </summary>
        private void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            if (sender is InitData)
            {
                selectedDatabase = (sender as InitData);
                if (selectedDatabase != null)
                {
                    lp.InitParamList(selectedDatabase.CoupledParameterList);
                }
                // Keeps the database settings in line with this component's expert-mode flag.
                if (dataBaseControl != null)
                    dataBaseControl.InitialSettings.Expertmode = expertMode;
            }
        }

        /// <summary>
        /// Runs an init script in a new engine of its own and raises AfterInitScriptExe. When
        /// expert mode is off, it then runs the start script, even if the init step was skipped
        /// because a script was running.
        /// </summary>
        private void InitLuaScript(string scriptName, string arg1 = "false", string arg2 = "false", string arg3 = "false", string arg4 = "false")
        {
            // Only the init step is guarded. The start-script part below always runs, and
            // StartScript checks scriptRunning again.
            if (!scriptRunning)
            {
                NLua.Lua lLua = new NLua.Lua();
                string afilename = Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                // CodeBase is a file URI, so its folder name begins with a "file:" prefix, which
                // is cut off. For example, file:\C:\App becomes C:\App.
                afilename = afilename.Remove(0, afilename.StartsWith("file:\\") ? 6 : 5);
                lLua["ScriptPath"] = afilename;
                
                // Scripts can overwrite these four globals. They are read back afterwards and
                // passed on in the AfterInitScriptExe args.
                lLua["arg1"] = arg1;
                lLua["arg2"] = arg2;
                lLua["arg3"] = arg3;
                lLua["arg4"] = arg4;
                lLua["c_File1"] = c_File1;
                lLua["c_File2"] = c_File2;
                lLua["c_File3"] = c_File3;
                lLua["c_File4"] = c_File4;

                // Init scripts get only this small set of functions. The parameter and device
                // functions are registered only in the main engine.
                lLua.RegisterFunction("DontStopOnErrors", lp, lp.GetType().GetMethod("DontStopOnErrors"));
                lLua.RegisterFunction("SetEmergencyTest", lp, lp.GetType().GetMethod("SetEmergencyTest"));

                lLua.RegisterFunction("SetDatabase", this, GetType().GetMethod("SetDatabase"));
                lLua.RegisterFunction("SetDatabaseType", this, GetType().GetMethod("SetDatabaseType"));
                lLua.RegisterFunction("OpenDatabase", this, GetType().GetMethod("OpenDatabase"));

                lLua.RegisterFunction("SetStartScript", this, GetType().GetMethod("SetStartScript"));
                lLua.RegisterFunction("SetStopScript", this, GetType().GetMethod("SetStopScript"));

                lLua.RegisterFunction("LogEntry", lp, lp.GetType().GetMethod("LogEntry"));
                lLua.RegisterFunction("Delay", lp, lp.GetType().GetMethod("delay"));

                // scriptRunning is set while the init script runs so that property setters fired
                // from inside it cannot start a second script. An error thrown by the script
                // clears it and disposes the engine before it goes on to the caller, so later
                // scripts still start.
                scriptRunning = true;
                try
                {
                    lLua.DoFile(scriptName);
                }
                catch
                {
                    scriptRunning = false;
                    lLua.Dispose();
                    throw;
                }
                // Arg5 "init" marks these args as coming from an init run.
                SCriptEventArgs e = new SCriptEventArgs();
                e.Arg1 = (string)lLua["arg1"];
                e.Arg2 = (string)lLua["arg2"];
                e.Arg3 = (string)lLua["arg3"];
                e.Arg4 = (string)lLua["arg4"];
                e.Arg5 = "init";
                // Whatever the script left in c_File1 to c_File4 is stored for the next init run.
                c_File1 = (string)lLua["c_File1"];
                c_File2 = (string)lLua["c_File2"];
                c_File3 = (string)lLua["c_File3"];
                c_File4 = (string)lLua["c_File4"];
                scriptRunning = false;
                lLua.Dispose();
                
                OnAfterInitScript(scriptName, e);
            }

            // Runs the script given through SetStartScript, typically during the init script,
            // after the init engine is gone.
            if (!expertMode)
            {
                if (LocalStartScript != "")
                {
                    LuaArgs arg = new LuaArgs();
                    // For example, "run.lua,A,B" gives the script path run.lua, with Arg1 "A" and
                    // Arg2 "B". Entries after the fifth are ignored.
                    string[] scripts = LocalStartScript.Split(',');
                    if (scripts.Length > 1)
                    {
                        for(int i = 1; i < scripts.Length; i++)
                        {
                            switch(i)
                            {
                                case 1:arg.Arg1 = scripts[1];
                                    break;
                                case 2:arg.Arg2 = scripts[2];
                                    break;
                                case 3: arg.Arg3 = scripts[3];
                                    break;
                                case 4:arg.Arg4 = scripts[4];
                                    break;
                            }
                        }
                    }
                    // Sets the field directly, as pm_ParameterExecLuaScript does, so the
                    // ScriptFile setter's auto-start does not fire.
                    scriptFile = scripts[0];

                    // A path that does not exist is skipped without any message. A relative path
                    // is checked against the current directory.
                    if (File.Exists(scriptFile))
                    {
                        StartScript(arg.Arg1, arg.Arg2, arg.Arg3, arg.Arg4);
                    }
                }
            }
        }


        /// <summary>
        /// Runs scriptFile in the shared engine after preparing devices and globals, then records
        /// pass or fail from replyMessage. It runs only when no script is running, a database is
        /// selected, its settings exist and scriptFile is non-empty. Otherwise it returns without
        /// doing anything.
        /// </summary>
        private void StartScript(string arg1 = "", string arg2 = "", string arg3 = "", string arg4 = "")
        {
            if (!ScriptRunning)
            {
                // Only the database control's change event assigns selectedDatabase, so
                // dataBaseControl has been set by the time this passes.
                if (selectedDatabase != null)
                {
                    if (dataBaseControl.InitialSettings != null)
                    {
                        string afilename = dataBaseControl.InitialSettings.LuaLocation;
                        if (scriptFile != "")
                        {
                            glua["arg1"] = arg1;
                            glua["arg2"] = arg2;
                            glua["arg3"] = arg3;
                            glua["arg4"] = arg4;
                            // Main scripts only ever see "GB" or "NL" from this flag.
                            if (english)
                                glua["Taal"] = "GB";
                            else
                                glua["Taal"] = "NL";
                      
                            // localPMD is set only by the UpdateActivedevices event; until that
                            // event has fired there is no device to initialise.
                            if (activeDevicesControl != null)
                            {
                                // Before each run, the device is initialised and motor and power
                                // are stopped. The script then finds them stopped whatever state
                                // the last run left.
                                if (localPMD != null)
                                    localPMD.InitMCPDevice();
                                activeDevicesControl.stopMotor();
                                activeDevicesControl.stopPower();
                                if (activeDevicesControl.MotorActive)
                                    activeDevicesControl.MotorRunEnable = !scriptRunning;
                                if (activeDevicesControl.PowerActive)
                                    activeDevicesControl.PowerRunEnable = !scriptRunning;
                                // These tell the script which devices the host has active, so it
                                // can skip hardware that is absent.
                                glua["PowerOn"] = activeDevicesControl.PowerActive;
                                glua["MotorOn"] = activeDevicesControl.MotorActive;
                                glua["LabjackOn"] = activeDevicesControl.IODeviceActive;
                            }

                            //start by clearing readed parameters
                            try
                            {

                                // Clears the parameters the previous run linked, so that the
                                // display and lookups start empty.
                                if (selectedDatabase != null)
                                    selectedDatabase.LinkedParameterlist.Clear();

                                // Fixed globals for every run: the ROFNR log name and DiagnoseOn
                                // and CanbusOn, both true.
                                glua["ROFNR"] = currentROFnr;
                                glua["DiagnoseOn"] = true;
                                glua["CanbusOn"] = true;
                                string logFileName = Path.GetDirectoryName(
                                 new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath) + Path.DirectorySeparatorChar;

                                // LogPath ends in a separator, so a script can add a file name:
                                // a backslash after a configured LogLocation, and the system's
                                // separator after the fallback assembly directory.
                                if (dataBaseControl.InitialSettings.LogLocation != "")
                                    logFileName = Path.GetDirectoryName(dataBaseControl.InitialSettings.LogLocation) + "\\";

                                glua["LogPath"] = logFileName;
                                glua["ScriptPath"] = afilename;

                                // Every function is registered again on each run. Each name is
                                // bound to the lp method looked up by reflection.
                                glua.RegisterFunction("InitParam", lp, lp.GetType().GetMethod("InitParam"));
                                glua.RegisterFunction("SetLinkedParam", lp, lp.GetType().GetMethod("SetLinkedParam"));
                                glua.RegisterFunction("DelParam", lp, lp.GetType().GetMethod("DelParam"));

                                glua.RegisterFunction("SetParam", lp, lp.GetType().GetMethod("SetParam"));
                                glua.RegisterFunction("GetParam", lp, lp.GetType().GetMethod("GetParam"));
                                glua.RegisterFunction("GetParamDiscr", lp, lp.GetType().GetMethod("GetParamDiscr"));
                                glua.RegisterFunction("ExeParam", lp, lp.GetType().GetMethod("ExeParam"));
                                glua.RegisterFunction("RemoveParams", lp, lp.GetType().GetMethod("RemoveParams"));
                                glua.RegisterFunction("OrderParam", lp, lp.GetType().GetMethod("OrderParam"));
                                glua.RegisterFunction("ParamExists", lp, lp.GetType().GetMethod("ParamExists"));
                                glua.RegisterFunction("ParamValid", lp, lp.GetType().GetMethod("ParamValid"));
                                glua.RegisterFunction("SetParamProperty", lp, lp.GetType().GetMethod("SetParamProperty"));
                                glua.RegisterFunction("SetParamIndex", lp, lp.GetType().GetMethod("SetParamIndex"));

                                glua.RegisterFunction("SetParamListField", lp, lp.GetType().GetMethod("SetParamListField"));
                                glua.RegisterFunction("FindInList", lp, lp.GetType().GetMethod("FindInList"));
                                glua.RegisterFunction("SetParamDetailField", lp, lp.GetType().GetMethod("SetParamDetailField"));
                                glua.RegisterFunction("DelParamSublist", lp, lp.GetType().GetMethod("DelParamSublist"));
                                glua.RegisterFunction("GetParamListField", lp, lp.GetType().GetMethod("GetParamListField"));

                                glua.RegisterFunction("GetRootDetailByFieldValue", lp, lp.GetType().GetMethod("GetRootDetailByFieldValue"));
                                glua.RegisterFunction("GetRootDetailField", lp, lp.GetType().GetMethod("GetRootDetailField"));
                                glua.RegisterFunction("GetDetailByFieldValue", lp, lp.GetType().GetMethod("GetDetailByFieldValue"));
                                glua.RegisterFunction("UpdateParamList", lp, lp.GetType().GetMethod("UpdateParamList"));
                                glua.RegisterFunction("StoreListDetail", lp, lp.GetType().GetMethod("StoreListDetail"));
                                glua.RegisterFunction("ReStoreListDetail", lp, lp.GetType().GetMethod("ReStoreListDetail"));
                                glua.RegisterFunction("CreateRootNode", lp, lp.GetType().GetMethod("CreateRootNode"));
                                glua.RegisterFunction("CreateSubListDetail", lp, lp.GetType().GetMethod("CreateSubListDetail"));
                                glua.RegisterFunction("CreateListDetail", lp, lp.GetType().GetMethod("CreateListDetail"));
                                glua.RegisterFunction("SaveListDetail", lp, lp.GetType().GetMethod("SaveListDetail"));
                                glua.RegisterFunction("SaveSelectedListItem", lp, lp.GetType().GetMethod("SaveSelectedListItem"));
                                glua.RegisterFunction("PrintListReport", lp, lp.GetType().GetMethod("PrintListReport"));
                                glua.RegisterFunction("ClearFooterReport", lp, lp.GetType().GetMethod("ClearFooterReport"));
                                glua.RegisterFunction("AddFooterLine", lp, lp.GetType().GetMethod("AddFooterLine"));


                                glua.RegisterFunction("OpenLog", lp, lp.GetType().GetMethod("OpenLog"));
                                glua.RegisterFunction("Delay", lp, lp.GetType().GetMethod("delay"));
                                glua.RegisterFunction("LogEntry", lp, lp.GetType().GetMethod("LogEntry"));
                                glua.RegisterFunction("DiagEntry", lp, lp.GetType().GetMethod("DiagEntry"));
                                glua.RegisterFunction("Language", lp, lp.GetType().GetMethod("Language"));
                                glua.RegisterFunction("DontStopOnErrors", lp, lp.GetType().GetMethod("DontStopOnErrors"));
                                glua.RegisterFunction("ResetFatalError", lp, lp.GetType().GetMethod("ResetFatalError"));
                                glua.RegisterFunction("SetEmergencyTest", lp, lp.GetType().GetMethod("SetEmergencyTest"));

                                glua.RegisterFunction("StartDevice", lp, lp.GetType().GetMethod("StartDevice"));
                                glua.RegisterFunction("StopDevice", lp, lp.GetType().GetMethod("StopDevice"));

                                glua.RegisterFunction("SetInit", lp, lp.GetType().GetMethod("SetInit"));
                                glua.RegisterFunction("GetInit", lp, lp.GetType().GetMethod("GetInit"));
                                glua.RegisterFunction("ResetInit", lp, lp.GetType().GetMethod("ResetInit"));
                                glua.RegisterFunction("DeviceSerialNo", lp, lp.GetType().GetMethod("DeviceSerialNo"));
                                glua.RegisterFunction("SendSimMessage", lp, lp.GetType().GetMethod("SendSimMessage"));
                                glua.RegisterFunction("FloatToInt", lp, lp.GetType().GetMethod("FloatToInt"));
                                glua.RegisterFunction("InitGearLever", lp, lp.GetType().GetMethod("InitGearLever"));
                                glua.RegisterFunction("OffsetAngle", lp, lp.GetType().GetMethod("OffsetAngle"));
                                glua.RegisterFunction("SendSerialCommand", lp, lp.GetType().GetMethod("SendSerialCommand"));
                                glua.RegisterFunction("GetSerialReply", lp, lp.GetType().GetMethod("GetSerialReply"));
                                

                                // Assumed for a script that finishes without throwing. The catch
                                // below replaces it with the error text.
                                lastMessage = "OK!";
                                
                                // Script errors are caught so the pass/fail step below still runs.
                                // replyMessage is cleared first, so a script that never sets it
                                // gives null and is treated as a failure, whatever an earlier run
                                // on the shared engine replied.
                                try
                                {
                                    scriptRunning = true;
                                    glua["replyMessage"] = null;
                                    glua.DoFile(scriptFile);
                                }
                                catch (Exception e)
                                {
                                    lastMessage = e.Message;
                                    OnStatusChange(e.Message, EventArgs.Empty);
                                }

                                // Pumps pending window messages, including UI updates queued by
                                // the script, before the reply is read and reported.
                                Application.DoEvents();
                                // Whatever the script left in replyMessage is cast to a string. A
                                // script that never set it gives null here.
                                string replyString = (string)glua["replyMessage"];
                                OnStatusChange(replyString, EventArgs.Empty);

                                // Only "true" or "pass" counts as success. Both set ALREVEXOK,
                                // and "pass" also sets PASSED. Any other value, including null,
                                // sets FAILED and calls Shuttdown.
                                if ((replyString == "true")||(replyString == "pass"))
                                {
                                    // Records the pass in parameters created through InitParam:
                                    // ALREVEXOK for both "true" and "pass", and PASSED only for
                                    // "pass". AfterScriptExe gets only the file name and the four
                                    // args.
                                    lp.InitParam("none", "ALREVEXOK", "true", true,  0, -1, -1);
                                    if (replyString == "pass")
                                        lp.InitParam("none", "PASSED", "true", true, 0, -1, -1);
                                    SCriptEventArgs e = new SCriptEventArgs();
                                    e.Arg1 = arg1;
                                    e.Arg2 = arg2;
                                    e.Arg3 = arg3;
                                    e.Arg4 = arg4;
                                    OnAfterScript(Path.GetFileName(scriptFile), e);
                                }
                                else
                                {
                                    // Any other reply records FAILED and calls lp.Shuttdown.
                                    // AfterScriptExe is not raised.
                                    lp.InitParam("none", "FAILED", "true", true,  0, -1, -1);
                                    lp.Shuttdown();
                                }
                            }
                            finally
                            {
                                // The finally block clears the guard even if reporting the result
                                // throws. scriptRunning is then false, so each active motor or
                                // power output gets its run enable set to true.
                                scriptRunning = false;
                                if (activeDevicesControl != null)
                                {
                                    if (activeDevicesControl.MotorActive)
                                        activeDevicesControl.MotorRunEnable = !scriptRunning;
                                    if (activeDevicesControl.PowerActive)
                                        activeDevicesControl.PowerRunEnable = !scriptRunning;
                                }
                               
                            }
                        }
                    }
                }
            }
        }

        #region Component Designer generated code

        private IContainer components;

        /// <summary>
        /// components is created in InitializeComponent, which both constructors call. When
        /// disposing, the shared glua engine is therefore released together with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (glua != null)
                    glua.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion 
    }
}
