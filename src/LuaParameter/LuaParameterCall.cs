using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using parameterDevice;
using Logging;
using Base;
using Melding;
using Diagnose;

namespace LuaParameter
{
    /// <summary>
    /// Bridge between Lua test scripts and the bench devices. Nearly every script-facing call runs
    /// CheckEmergencyParams first and returns FatalError instead of acting when it fails. Results
    /// go back to Lua as strings, "true"/"false" or a message text.
    /// </summary>
    public class LuaParameterCall
    {
        /// <summary>
        /// Localy assigned parameter list
        /// </summary>
        private List<Parameter> LocalParameterList;
        /// <summary>
        /// Localy assigned InfoPrameter, for logging status message
        /// </summary>
        private Parameter InfoParameter;

        /// <summary>
        /// Localy assigned InfoPrameter, for logging diagnose status message
        /// </summary>
        private Parameter DiagInfoParameter;

        private bool errorsReceived;
        private Log TestLog;
        private bool _logging;
        private Log log = new Log("", false, null, false);

        /// <summary>
        /// Localy assigned global parameter device class
        /// </summary>
        public ParameterDevice LocalParameterDevice;

        /// <summary>
        /// Replaced with a localized message from Meldingen when an emergency input trips, and
        /// returned to the script in place of the normal result.
        /// </summary>
        public string FatalError = "Fatale fout opgetreden opdrachten worden niet meer uitgevoerd!"; //has to be check in every function!!

        /// <summary>
        /// Fixed en-US culture, so script values parse with a dot as decimal separator whatever the
        /// Windows regional settings are. "1.5" parses as 1.5 here, while under nl-NL it would read
        /// as 15.
        /// </summary>
        CultureInfo culture = new CultureInfo("en-US");

        /// <summary>
        /// Culture name used only by the reflection-based double getters and setters. It holds the
        /// same value as culture but is kept separately.
        /// </summary>
        private string _numberNotation = "en-US";
        /// <summary>
        /// Set to false by DontStopOnErrors. After that, CheckEmergencyParams always returns true,
        /// so both the emergency inputs and FatalErrorCondition are ignored.
        /// </summary>
        private bool StopOnErrors = true; //if error occured throw exceptions e.g. call .NET functions

        /// <summary>
        /// Once true, every guarded call returns FatalError until ResetFatalError. Only
        /// ResetFatalError and Shuttdown clear it.
        /// </summary>
        public bool FatalErrorCondition = false; //if exeptions ocurred don't execute actions, read actions are allowed

        /// <summary>
        /// These three flags let a script disable the check for one emergency input through
        /// SetEmergencyTest. The input is still read, but it no longer triggers a shutdown.
        /// </summary>
        private bool TestClampLock = true;
        private bool TestNoodstop = true;
        private bool TestUserstop = true;

        private MeldingLijst Meldingen = new MeldingLijst();

        private bool MotorInit = false;
        private bool PowerInit = false;
        private bool IODeviceInit = false;
        private bool CanbusInit = false;
        
        /// <summary>
        /// Language code passed to Meldingen.GetMelding for every message this class produces.
        /// </summary>
        public string Taal = "NL";

        /// <summary>
        /// Base constructor of this class
        /// </summary>
        /// <returns>No return value.</returns>
        public LuaParameterCall()
        {
        }

        /// <summary>
        /// Blocking pause of 100 passed to Delay. It gives the motor and power off commands time to
        /// go out before Application.Exit tears the process down.
        /// </summary>
        public void delay()
        {
            Delay del = new Delay(100);
        }

        /// <summary>
        /// Method for initialisation of the output parameter for logging messages on status screen
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pml">parameter list</param>
        public void InitParamList(List<Parameter> pml)
        {
          LocalParameterList = pml;
        }

        /// <summary>
        /// Does nothing when no device has been assigned yet.
        /// </summary>
        public void InitGearLever()
        {
            if (LocalParameterDevice != null)
                LocalParameterDevice.InitMCPDevice();
        }

        public bool logging
        {
            get
            {
                return _logging;
            }
            set
            {
                _logging = value;
            }

        }

        public bool ErrorsReceived
        {
            get
            {
                return errorsReceived;
            }
            set
            {
                errorsReceived = value;
            }
        }

        public bool MotorState
        {
            get
            {
                return MotorInit;
            }
            set
            {
                MotorInit = value;
            }
        }

      /// <summary>
      /// Eventhandler for updating output parameter in modbus parameter list
      /// </summary>
      /// <returns>No return value.</returns>
      /// <param name="UpdateList">update list for linked parameter</param>
      /// <param name="e">EventArgs</param>
        public event EventHandler UpdateLinkedParameter;
        /// <summary>
        /// Eventhandler for sending parameter to Lua for updateing ???
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pm">parameter to be added in Lua scripting </param>
        /// <param name="e">EventArgs</param>
        public event EventHandler UpdateLuaParameter;


        /// <summary>
        /// Eventhandler for sending parameter to Lua for updating ???
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pm">parameter to be added in Lua scripting </param>
        /// <param name="e">EventArgs</param>
        public event EventHandler DeleteLuaParameter;

        /// <summary>
        /// Eventhandler for updating parameter in Lua with new can value ???
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pm">parameter to be added in Lua scripting </param>
        /// <param name="e">EventArgs</param>
        public event EventHandler UpdateLuaCanParameter;

        /// <summary>
        /// Eventhandler for ordering the localparameters from modbus class
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pm">parameter to be added in Lua scripting </param>
        /// <param name="e">EventArgs</param>
        public event EventHandler OrderLuaParameters;


        /// <summary>
        /// Eventhandler for removing a parameter from its list ( on request from LUA script 
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pm">parameter to be added in Lua scripting </param>
        /// <param name="e">EventArgs</param>
        public event EventHandler RemoveLuaParameters;

        public event EventHandler CreateDiagnosticParameter;

        public event EventHandler UpdateDiagnoseModule;

        public event EventHandler StartStopDiagnoseModule;

        public event EventHandler GetDiagnoseModuleErrors;

        public event EventHandler ClearDiagnoseModuleErrors;

        public event EventHandler UpdateDiagnoseParameter;

        public event EventHandler StatusMessage;

        /// <summary>
        /// Eventhandler for initialising IXXAT device directly, instead via button operation
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="On">start-stop</param>
        /// <param name="e">EventArgs</param>
        public event EventHandler InitDongle;

        /// <summary>
        /// Eventhandler for calling Sim message from outside this class
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">Sim message code</param>
        /// <param name="e">EventArgs</param>
        public event EventHandler TriggerSimMessage;

        /// <summary>
        /// Eventhandler for sending serial command to external address via LUA scripting
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">serial command</param>
        /// <param name="e">EventArgs</param>
        public event EventHandler TriggerSerialCommand;

        /// <summary>
        /// Eventhandler for gerring serial reply from a selecterd address for example WenglorIO-LINK device
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">serial command</param>
        /// <param name="e">EventArgs</param>
        public event EventHandler TriggerSerialReply;

        /// <summary>
        /// Protected method for global eventhandler for updating output parameter in modbus parameter list
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="UpdateList">update list for linked parameter</param>
        /// <param name="e">EventArgs</param>
        protected void OnUpdateLinkedParameter(string UpdateList, EventArgs e)
        {
          if (UpdateLinkedParameter != null)
          {
            UpdateLinkedParameter(UpdateList, e);
          }
        }

        /// <summary>
        /// Protected method for global eventhandler for initialising IXXAT device directly, instead via button operation
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="On">start-stop</param>
        /// <param name="e">EventArgs</param>
        protected void OnInitDongle(bool On, EventArgs e)
        {
            if (InitDongle != null)
                InitDongle(On, e);
        }


        /// <summary>
        /// Protected method for global eventhandler for updating parameter in Lua ????
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="pm">parameter to update</param>
        /// <param name="e">EventArgs</param>
        protected void OnUpdateLuaParameter(Parameter pm, EventArgs e)
        {
          if (UpdateLuaParameter != null)
          {
            UpdateLuaParameter(pm, e);
          }
        }


        /// <summary>
        /// Protected method for global eventhandler for updating parameter in Lua ??
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">parameter code of CAN parameter</param>
        /// <param name="e">EventArgs</param>
        protected void OnUpdateLuaCanParameter(string Code, EventArgs e)
        {
          if (UpdateLuaCanParameter != null)
          {
            UpdateLuaCanParameter(Code, e);
          }
        }

        /// <summary>
        /// Protected method for global eventhandler for ordering modbus parameter ???
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">2 letter code for order parameter in X axis or Y axis</param>
        /// <param name="e">EventArgs</param>
        protected void OnOrderLuaParameters(string Code, EventArgs e)
        {
           if (OrderLuaParameters != null)
            {
                OrderLuaParameters(Code, e);
            }
       }

        /// <summary>
        /// Protected method for global eventhandler for removing modbus parameter ??
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">2 letter code for removing parameterern axis or Y axis</param>
        /// <param name="e">EventArgs</param>
        protected void OnRemoveLuaParameters(string Code, EventArgs e)
        {
            if (RemoveLuaParameters != null)
            {
                RemoveLuaParameters(Code, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for logging message on info screen
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Message">message itslef as string</param>
        /// <param name="e">EventArgs</param>
        protected void OnStatusMessage(string Message, EventArgs e)
        {
            if (StatusMessage != null)
            {
                StatusMessage(Message, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for deleting modbus parameter??
        /// </summary>
       /// <returns>No return value.</returns>
        /// <param name="pm">parameter to be deleted</param>
        /// <param name="e">EventArgs</param>
        protected void OnDeleteLuaParameter(Parameter pm, EventArgs e)
        {
          if (DeleteLuaParameter != null)
          {
            DeleteLuaParameter(pm, e);
          }
        }

        /// <summary>
        /// Protected method for global eventhandler for updating selected DiagnoseModule by LUA request
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="vm">module name</param>
        /// <param name="e">EventArgs</param>
        protected void OnUpdateDiagnoseModule(string vm, EventArgs e)
        {
            if (UpdateDiagnoseModule != null)
            {
                UpdateDiagnoseModule(vm, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for starting or stopping DiagnoseModule by LUA request
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="start">True or false</param>
        /// <param name="e">EventArgs</param>
        protected void OnStartStopDiagnoseModule(bool start, EventArgs e)
        {
            if (StartStopDiagnoseModule != null)
            {
                StartStopDiagnoseModule(start, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for retrieving failure list from DiagnoseModule by LUA request
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="o">Diagnose Parameter with errors to execute</param>
        /// <param name="e">EventArgs</param>
        protected void OnGetDiagnoseModuleErrors(object o, EventArgs e)
        {
            if (GetDiagnoseModuleErrors != null)
            {
                GetDiagnoseModuleErrors(o, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for clearing failure list from DiagnoseModule by LUA request
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="o">Diagnose Parameter with errors to execute</param>
        /// <param name="e">EventArgs</param>
        protected void OnClearDiagnoseModuleErrors(object o, EventArgs e)
        {
            if (ClearDiagnoseModuleErrors != null)
            {
                ClearDiagnoseModuleErrors(o, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for Updating Doagnose parameter by LUA request
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="o">Diagnose Parameter</param>
        /// <param name="e">EventArgs</param>
        protected void OnUpdateDiagnoseParameter(object o, EventArgs e)
        {
            if (UpdateDiagnoseParameter != null)
            {
                UpdateDiagnoseParameter(o, e);
            }
        }

       /// <summary>
       /// Protected method for global eventhandler for Creating Doagnose parameter by LUA request
       /// </summary>
       /// <returns>No return value.</returns>
       /// <param name="o">Diagnose Parameter</param>
       /// <param name="e">EventArgs</param>

        protected void OnCreateDiagnosticParameter(object o, EventArgs e)
        {
            if (CreateDiagnosticParameter != null)
            {
                CreateDiagnosticParameter(o, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for calling Sim message from outside
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">message code as string</param>
        /// <param name="e">EventArgs</param>
        protected void OnTriggerSimMessage(string Code, EventArgs e)
        {
            if (TriggerSimMessage != null)
            {
                TriggerSimMessage(Code, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for sending serial command
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">serial command</param>
        /// <param name="e">EventArgs</param>
        protected void OnTriggerSerialCommand(string Code, EventArgs e)
        {
            if (TriggerSerialCommand != null)
            {
                TriggerSerialCommand(Code, e);
            }
        }

        /// <summary>
        /// Protected method for global eventhandler for retrieving serial reply
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="Code">serial Reply</param>
        /// <param name="e">EventArgs</param>
        protected void OnTriggerSerialReply(SerialReply Code, EventArgs e)
        {
            if (TriggerSerialReply != null)
            {
                TriggerSerialReply(Code, e);
            }
        }

        /// <summary>
        /// Method for putting all device in shuttdown and emergency mode
        /// </summary>
        /// <returns>No return value.</returns>
        public void EmergencyShuttdown()
        {
            // Set before the device is touched, so any call that arrives during shutdown is
            // refused.
            FatalErrorCondition = true; //because fatal error action can not be executed !! only read actions

            // Application.Exit only runs when a device is assigned. Without a device the flag is
            // set and the application stays open.
            if (LocalParameterDevice != null)
            {
                LocalParameterDevice.MotorOff();
                LocalParameterDevice.PowerOff();
                delay();

                Application.Exit(); //so shuttdown in whole system !
            }
        }

        /// <summary>
        /// Method for putting all device in shuttdown mode
        /// </summary>
        /// <returns>No return value.</returns>
        public void Shuttdown()
        {
            // Clears the fatal flag, so a user stop only turns the motor off. Power stays on and
            // scripts may continue on the next call, unless the STOPTEST input is still active;
            // then the next check shuts the motor down again.
            FatalErrorCondition = false;

            if (LocalParameterDevice != null)
            {
                LocalParameterDevice.MotorOff();
            }
         }

        /// <summary>
        /// Method for returning reference to parameter by its code and table index
        /// </summary>
        /// <returns>Parameter</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">if parameter has more than one response the response table could be selected via this index</param>
        private Parameter FindParameter(string code, int ResIndex = 0)
        {
            // Returns null until InitParamList has been called.
            if (LocalParameterList != null)
            {
                // A parameter is identified by the pair OpCode and EnumIndex. If several entries
                // share that pair, List.Find returns the first one.
                return LocalParameterList.Find(pm => pm.OpCode == code && pm.EnumIndex == ResIndex);
            }
            return null;
        }

        /// <summary>
        /// Method for checking an emergenyc button is pressed ( TRUE or FALSE )
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code of emergency parameter</param>
        private bool EmergencyParamSet(string code)
        {
            // Emergency inputs are always looked up at response index 0. A missing parameter
            // counts as not pressed.
            Parameter pm = FindParameter(code, 0);
            if (pm != null)
            {
                return pm.blnValue;
            }
            return false;
        }


        /// <summary>
        /// The codes are matched exactly and case-sensitively. An unknown code is ignored.
        /// </summary>
        public void SetEmergencyTest(string code,bool val)
        {
            if (code == "CLAMPLOCK")
                TestClampLock = val;
            if (code == "STOP")
                TestNoodstop = val;
            if (code == "STOPTEST")
                TestUserstop = val;
        }

        /// <summary>
        /// Method for checking emergency buttons active and emergency enabled
        /// </summary>
        /// <returns>True or False</returns>
        public bool CheckEmergencyParams()
        {
            // Order matters here. An existing fatal condition is reported before the inputs are
            // read, and CLAMPLOCK takes precedence over STOP. STOPTEST is checked only when
            // neither of those fired.
            if (StopOnErrors)
            {
                if (FatalErrorCondition)
                {
                    return false;
                }
                if (EmergencyParamSet("CLAMPLOCK") && TestClampLock)
                {
                    // Message 2 for the clamp lock, message 3 for both stop inputs.
                    FatalError = Meldingen.GetMelding(Taal, 2);
                    EmergencyShuttdown();
                    return false;
                }
                else
                if ((EmergencyParamSet("STOP") && TestNoodstop))
                {
                    FatalError = Meldingen.GetMelding(Taal, 3);
                    EmergencyShuttdown();
                    return false;
                }

                // The user stop leads to the soft Shuttdown, not the emergency path. It still
                // returns false, so the current call is refused.
                if (EmergencyParamSet("STOPTEST") && TestUserstop)
                {
                    FatalError = Meldingen.GetMelding(Taal, 3);
                    Shuttdown();
                    return false;
                }

                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Method for disable stop on errors by .NET calls
        /// </summary>
        public void DontStopOnErrors()
        {
            StopOnErrors = false;
        }

        /// <summary>
        /// Method for resetting error condition and awaiting to execute base actions again !
        /// </summary>
        public void ResetFatalError()
        {
            FatalErrorCondition = false;
        }

        /// <summary>
        /// Method for triggering a Sim message by its code
        /// </summary>
        /// <returns>True or fatal error message</returns>
        /// <param name="code">Sim message code</param>
        public string SendSimMessage(string code)
        {
            // The emergency gate runs on every call, so scripts that poll often also keep the
            // emergency inputs polled.
            if (CheckEmergencyParams() == true)
            {
                OnTriggerSimMessage(code, EventArgs.Empty);
                return "true";
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for selecting the language of the messages
        /// </summary>
        /// <returns>No return value.</returns>
        /// <param name="taal">language code</param>
        public void Language(string taal)
        {
            // The language change is dropped silently when the check fails.
            if (CheckEmergencyParams() == true)
                Taal = taal;
        }

        /// <summary>
        /// Method for logging message from Lua script on test info scherrn
        /// </summary>
        /// <returns>True</returns>
        /// <param name="message">message to log on sucess screen</param>
        /// <param name="red">a string to chnage color of message</param>
        public void LogEntry(string message,string red = "")
        {
            if (CheckEmergencyParams())
            {
                if (InfoParameter != null)
                {
                    InfoParameter.strValue = message + '\n';
                    // "1" gives red and "0" gives yellow. Any other non-empty value leaves the
                    // previous colours in place, while an empty string selects green.
                    if (red != "")
                    {
                        if (red == "1")
                        {
                            InfoParameter.Red = true;
                            InfoParameter.Yellow = false;
                            InfoParameter.Green = false;
                        }
                        if (red == "0")
                        {
                            InfoParameter.Red = false;
                            InfoParameter.Yellow = true;
                            InfoParameter.Green = false;
                        }
                    }
                    else
                    {
                        InfoParameter.Red = false;
                        InfoParameter.Yellow = false;
                        InfoParameter.Green = true;
                    }
                    // blnChange appears to mark the parameter for a display refresh. The text is
                    // also sent to StatusMessage and to the test log further down.
                    InfoParameter.blnChange = true;
                }

                OnStatusMessage(message, EventArgs.Empty);

                if (TestLog != null)
                    TestLog.logEntry(message);
            }
        }



        /// <summary>
        /// Method for logging message from Lua script on test info diagnose screen
        /// </summary>
        /// <returns>True</returns>
        /// <param name="message">message to log on sucess screen</param>
        /// <param name="red">a string to chnage color of message</param>
        public void DiagEntry(string message,string red = "")
        {
            // Same colour rules as LogEntry, but written to the DIAGINFO parameter. The message
            // also goes to the status screen and the log.
            if (CheckEmergencyParams())
            {
                if (DiagInfoParameter != null)
                {
                    DiagInfoParameter.strValue = message + '\n';

                    if (red != "")
                    {
                        if (red == "1")
                        {
                            DiagInfoParameter.Red = true;
                            DiagInfoParameter.Yellow = false;
                            DiagInfoParameter.Green = false;
                        }

                        if (red == "0")
                        {
                            DiagInfoParameter.Red = false;
                            DiagInfoParameter.Yellow = true;
                            DiagInfoParameter.Green = false;
                        }
                    }
                    else
                    {
                        DiagInfoParameter.Red = false;
                        DiagInfoParameter.Yellow = false;
                        DiagInfoParameter.Green = true;
                    }
                    DiagInfoParameter.blnChange = true;
                }

                OnStatusMessage(message, EventArgs.Empty);

                if (TestLog != null)
                    TestLog.logEntry(message);
            }
        }

        /// <summary>
        /// Method for opening a log file for logging message from Lua script
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="Filename">the logfile name and path</param>
        public string OpenLog(string Filename)
        {
            // Each call replaces the previous log object. The result is always "true".
            TestLog = new Log(Filename, true, null, false);
            return "true";
        }

        /// <summary>
        /// Method for sending a serial command
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="command">a serial command as string with out special characters</param>
        public string SendSerialCommand(string command)
        {
            // Not gated by the emergency check. It always returns "true", whether or not a handler
            // is attached.
            OnTriggerSerialCommand(command, EventArgs.Empty);
            return "true";
        }

        /// <summary>
        /// Method for getting a reply of a serial message
        /// </summary>
        /// <returns>Reply as string</returns>

        public string GetSerialReply()
        {
            // The handler is expected to fill sr.Reply synchronously. With no subscriber, the
            // reply is whatever SerialReply starts with.
            SerialReply sr = new SerialReply();
            OnTriggerSerialReply(sr, EventArgs.Empty);
            return sr.Reply;
        }

        /// <summary>
        /// Method for checking init of a device (TRUE or FALSE)
        /// </summary>
        /// <returns>Init stete of device</returns>
        /// <param name="device">Power, Motor, Labjack or Canbus devicename</param>
        public void SetInit(string device)
        {
            // Names are compared case-insensitively. "DIAGNOSE" shares the CAN bus flag, so
            // marking either one marks both.
            if (device.ToUpper() == "MOTOR")
                MotorInit = true;

            if (device.ToUpper() == "POWER")
                PowerInit = true;

            if (device.ToUpper() == "LABJACK")
                IODeviceInit = true;

            if (device.ToUpper() == "CANBUS")
                CanbusInit = true;

            if (device.ToUpper() == "DIAGNOSE")
                CanbusInit = true;
        }

        /// <summary>
        /// Method for resetting init of a device (TRUE or FALSE)
        /// </summary>
        /// <returns>Init state of device</returns>
        /// <param name="device">Power, Motor, Labjack or Canbus devicename</param>
        public void ResetInit(string device)
        {
            // Resetting "DIAGNOSE" also clears the CAN bus flag.
            if (device.ToUpper() == "MOTOR")
                MotorInit = false;
            if (device.ToUpper() == "POWER")
                PowerInit = false;
            if (device.ToUpper() == "LABJACK")
                IODeviceInit = false;
            if (device.ToUpper() == "CANBUS")
                CanbusInit = false;
            if (device.ToUpper() == "DIAGNOSE")
                CanbusInit = false;
        }

        /// <summary>
        /// Method for getting the init state of a device (TRUE or FALSE)
        /// </summary>
        /// <returns>current state as boolean</returns>
        /// <param name="device">Power, Motor, Labjack or Canbus devicename</param>
        public bool GetInit(string device)
        {
            // Any unknown device name reads as not initialised.
            if (device.ToUpper() == "MOTOR")
                return MotorInit;
            if (device.ToUpper() == "POWER")
                return PowerInit;
            if (device.ToUpper() == "LABJACK")
                return IODeviceInit;

            if (device.ToUpper() == "CANBUS")
                return CanbusInit;

            if (device.ToUpper() == "DIAGNOSE")
                return CanbusInit;

            return false;
        }

        /// <summary>
        /// Method for getting the unique serial number of the selected device
        /// </summary>
        /// <returns>serial number as string</returns>
        /// <param name="device">Power, Motor, Labjack as devicename</param>
        public string DeviceSerialNo(string device)
        {
            // Returns "None" for a missing device, for CANBUS and for any unknown name.
            if (LocalParameterDevice == null)
                return "None";

            if (device.ToUpper() == "MOTOR")
               return LocalParameterDevice.ModbusSerialNo;
            
            if (device.ToUpper() == "POWER")
                return LocalParameterDevice.PowerSerialNo;

            if (device.ToUpper() == "LABJACK")
                return LocalParameterDevice.IODeviceSerialNo;
             
             return "None";
        }

        /// <summary>
        /// Method for starting a device (True or False)
        /// </summary>
        /// <returns>true if device started</returns>
        /// <param name="device">Power, Motor, Labjack or Canbus devicename</param>
        public string StartDevice(string device)
        {
            // CANBUS is handled before the null check because it only raises InitDongle and needs
            // no device. It always returns "true".
            if ( device.ToUpper() == "CANBUS")
            {
                OnInitDongle(true, EventArgs.Empty);
                return "true";
            }

            if (LocalParameterDevice == null)
                return "false";

            // The device is selected first, then started. 1 and 2 are the indices startDevice
            // takes for motor and power. Success does not set the init flag; scripts call SetInit
            // for that.
            if (device.ToUpper() == "MOTOR")
            {
                if (LocalParameterDevice.SetMotorDevice(true))
                {
                    if (LocalParameterDevice.startDevice(1))
                        return "true";
                    else
                        return "false";
                }
                else
                    return "false";
            }

            if (device.ToUpper() == "POWER")
            {
                if (LocalParameterDevice.SetPowerDevice(true))
                {
                    if (LocalParameterDevice.startDevice(2))
                        return "true";
                    else
                        return "false";
                }
                else
                    return "false";
            }
            
            if (device.ToUpper() == "LABJACK")
            {
                if (LocalParameterDevice.StartIo())
                    return "true";
                else
                    return "false";
             }

            return "false";

        }


        /// <summary>
        /// Method for stopping a device (True or False)
        /// </summary>
        /// <returns>true if device started</returns>
        /// <param name="device">Power, Motor, Labjack or Canbus devicename</param>
        public string StopDevice(string device)
        {
            if (device.ToUpper() == "CANBUS")
            {
                OnInitDongle(false, EventArgs.Empty);
                return "true";
            }

            if (LocalParameterDevice == null)
                return "false";

            // Stopping also goes through SetMotorDevice(true) and SetPowerDevice(true). The init
            // flag is cleared only when stopDevice reports success.
            if (device.ToUpper() == "MOTOR")
            {
                if (LocalParameterDevice.SetMotorDevice(true))
                {
                    if (LocalParameterDevice.stopDevice(1))
                    {
                        ResetInit(device);
                        return "true";
                    }
                    else
                        return "false";
                }
                else
                    return "false";
            }

            if (device.ToUpper() == "POWER")
            {
                if (LocalParameterDevice.SetPowerDevice(true))
                {
                    if (LocalParameterDevice.stopDevice(2))
                    {
                        ResetInit(device);
                        return "true";
                    }
                    else
                        return "false";
                }
                else
                    return "false";
            }

            // LABJACK stop leaves IODeviceInit unchanged.
            if (device.ToUpper() == "LABJACK")
            {
                if (LocalParameterDevice.StopIo())
                    return "true";
                else
                    return "false";
            }
            return "false";
        }

        /// <summary>
        /// Method for starting diagnose mode
        /// </summary>
        /// <returns>True or False</returns>
        public string StartDiagnose()
        {
            // The 100 delay gives the diagnose module handler time to react before the script's
            // next call.
            if (CheckEmergencyParams() == true)
            {
             OnStartStopDiagnoseModule(true, EventArgs.Empty);
             Delay del = new Delay(100);

             return "true";
            }
            else
                return FatalError;

        }

        /// <summary>
        /// Method for stopping diagnose mode
        /// </summary>
        /// <returns>True or False</returns>
        public string StopDiagnose()
        {
            if (CheckEmergencyParams() == true)
            {
                OnStartStopDiagnoseModule(false, EventArgs.Empty);
                Delay del = new Delay(100);

                return "true";
            }
            else
                return FatalError;

        }

        /// <summary>
        /// Method for set diagnose module as String
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">name of module</param>
        public string SetDiagnoseModule(string name, bool log = true)
        {
            if (CheckEmergencyParams() == true)
            {
                 // An empty module name is refused with message 4, which is returned to the script
                 // and also logged when log is true.
                 if (name == "")
                    {
                        string nofind = Meldingen.GetMelding(Taal, 4);
                        if ((TestLog != null) && (log))
                        TestLog.logEntry(nofind);
                     return nofind;
                    }

                 OnUpdateDiagnoseModule(name, EventArgs.Empty);

                return "true";
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for clearing dianostic module failures

        /// </summary>
        /// <returns>True</returns>
        /// <param name="log">log the process</param>
        public string ClearModuleErrors(bool log = true)
        {
            if (CheckEmergencyParams() == true)
            {
                OnClearDiagnoseModuleErrors(this, EventArgs.Empty);
 
                return "true";
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for executing dianostic module failurelist retrieving mechanism 
        /// </summary>
        /// <returns>True</returns>
        /// <param name="log">log the process</param>
        public string GetModuleErrors(bool log = true)
        {
            if (CheckEmergencyParams() == true)
            {
                OnGetDiagnoseModuleErrors(this, EventArgs.Empty);
                return "true";
            }
            else
                return FatalError;
        }


        /// <summary>
        /// Method for removing parameters from its parsing list by list
        /// </summary>
        /// <returns>True</returns>
        /// <param name="code">module code of list for removing</param>
        public void RemoveParams(string code)
        {
         if (CheckEmergencyParams() == true)
         {
          OnRemoveLuaParameters(code, EventArgs.Empty);
         }
        }

        
        /// <summary>
        /// Method for setting up a link with one parameter to an other parameter of one parameterplot
        /// </summary>
        /// <returns>True</returns>
        /// <param name="orgOpcode">Org plot number</param>
        /// <param name="orgIndex">Two letter code of original parameter</param>
        /// <param name="destOpcode">Two letter code of destination parameter</param>
        /// <param name="destIndex">Dest plot number</param>
        public void SetLinkedParam(string orgOpcode, int orgIndex, string destOpcode, int destIndex)
        {
            if (CheckEmergencyParams() == true)
            {
                // Packed as "orgOpcode,orgIndex,destOpcode,destIndex" for the handler, for example
                // "AB,0,CD,1". A comma inside an opcode would break that split.
                string UpdateList = orgOpcode + "," + orgIndex.ToString() + "," + destOpcode + "," + destIndex.ToString();
                OnUpdateLinkedParameter(UpdateList, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Method for ordering modbus parameter lists for viewing in X and Y direction( On Request Lua )
        /// </summary>
        /// <returns>True</returns>
        /// <param name="dir">2 letter code fro X of Y direction</param>
        public void OrderParam(string dir)
        {
            if (CheckEmergencyParams() == true)
            {
                OnOrderLuaParameters(dir, EventArgs.Empty);
            }
        }

        //methods read and execute parameters

        // Methods for Get or Execute Parameters

        /// <summary>
        /// Method for executing a modbus parameter
        /// </summary>
        /// <returns>return string retrieved from parameter</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="log"> if true the log file will be written for post stituation</param>
        public string ExeParam(string code, bool log = false)
        {
            // Execute path: the value is sent to or fetched from the device before it is returned.
            if (CheckEmergencyParams() == true)
                return RetrieveParam(code, true, log);

            else
                return FatalError; 
        }

        // Methods for Get or Execute Parameters
        /// <summary>
        /// Method for retrieving parameter values of any type
        /// </summary>
        /// <returns>function return string</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="log"> if true the log file will be written for post situation</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string GetParam(string code, bool log = true, int ResIndex = 0)
        {

            // Read path: returns the stored value without touching the device.
            if (CheckEmergencyParams() == true)
              return RetrieveParam(code, false, log, ResIndex);

            else
                return FatalError;
        }

        /// <summary>
        /// Method for deleting parameters from parameter list
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string DelParam(string code, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    OnDeleteLuaParameter(pm, EventArgs.Empty);
                    return "true";
                }
                else
                    return "false";
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for checking of a parameter is given true response
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string ParamValid(string code, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if (pm.ValueValid)
                        return "true";
                    else
                        return "false";
                }
                else
                    return "false";
            }
            else
                return FatalError;
        }
        
        /// <summary>
        /// Method for checking if a parameter is created in parameter list
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string ParamExists(string code, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm == null)
                    return "false";
                else
                    return "true";
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for crating can parameters for sending can messages
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="Device">Device where message to send of including parameter can be requested</param>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">start parameter value as string</param>
        /// <param name="log"> if true the log file will be written for post stituation</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        /// <param name="X">optional giving FFT or parameter plot tab location for modbus parameter value view</param>
        /// <param name="Y">optional giving plot window location for modbus parameter value view</param>
        public string InitParam(string Device, string code, string waarde, bool log = true, int ResIndex = 0, int X = -1, int Y = -1)
        {
            if (CheckEmergencyParams() == true)
            {
                // Creation call. Device is non-empty, so the parameter is registered with Lua and
                // initialised, and Init prevents the boolean and enum kinds from executing.
                return ParameterSet(code, waarde, log, Device, ResIndex, false, true, X, Y); //create parameter
             }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for setting a parameter's value
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">new value as a string</param>
        /// <param name="log"> if true the log file will be written for post stituation</param>
        public string SetParam(string code, string waarde, bool log = false)
        {
            if (CheckEmergencyParams() == true)
                return ParameterSet(code, waarde, log);
            else
                return FatalError;
        }

        /// <summary>
        /// Method for getting a description of a paramter as information for scripting !
        /// </summary>
        /// <returns>name in form of " name"</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string GetParamDiscr(string code, int ResIndex = 0)
        {

            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    // Returned with a leading and trailing space, for example " Speed (rpm) ".
                    return " " + pm.Name + " (" + pm.Eenheid + ") ";
                }
                else
                {
                    string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for converting a string to an integer
        /// </summary>
        /// <returns>integer value</returns>
        /// <param name="waarde">float value as string</param>
        public int FloatToInt(string waarde)
        {
            // Truncates toward zero, so "2.9" gives 2 and "-2.9" gives -2. Text that is not a
            // number throws FormatException back to the caller.
            return (int)double.Parse(waarde, culture);
        }

        /// <summary>
        /// Method for calculating offset between two crankangle values, direction is available
        /// </summary>
        /// <returns>offset value in degree of crankangle </returns>
        /// <param name="waarde">float value as string</param>
        /// <param name="waarde2">float value as a string</param>
        /// <param name="cw">shaft encoder direction</param>
        public string OffsetAngle(string waarde,string waarde2,bool cw)
        {
          // Gives the angular distance from the first to the second angle in the chosen rotation
          // direction. For example, cw with 350 and 10 gives 360-350+10 = 20, and ccw with 10 and
          // 350 gives 20 as well. Any result above 120 degrees is reported as 0.
          double degs = double.Parse(waarde, culture);
          double degs2 = double.Parse(waarde2, culture);

          double errdegs = 0;

          if (cw)
          {
              if (degs2 >= degs)
                  errdegs = degs2 - degs;
              else
              {
                  errdegs = 360 - degs + degs2;
                  if (errdegs < 0)
                      errdegs += 360;
              }
          }
          else
          {
              if (degs >= degs2)
                  errdegs = degs - degs2;
              else
              {
                  errdegs = 360 - degs2 + degs;
                  if (errdegs < 0)
                      errdegs += 360;
              }
          }
          if (errdegs > 120)
              errdegs = 0;

            // Six decimals, with en-US grouping commas and a trailing space. 20 becomes "20.000000
            // ".
            return string.Format("{0} ", errdegs.ToString("N6",culture));

        }

        
        // Methods for Parameter properties
        /// <summary>
        /// Method for setting a field of parameter class ( no list parameters allowed by LUA)
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="field">property becomes like "field" of parameter you want</param>
        /// <param name="waarde">field property you want of parameter you want</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string SetParamProperty(string code, string field, string waarde, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    Type type = pm.GetType();
                    // Property names are matched case-sensitively against the runtime type of pm.
                    // Only double, int, string and bool properties are written; any other type
                    // falls through to "false".
                    PropertyInfo propInfo = type.GetProperty(field);

                    if (propInfo != null)
                    {
                        if (propInfo.PropertyType == typeof(double))
                        {

                            // Parsing with _numberNotation here, while the int branch uses
                            // culture. The two only agree while both hold en-US.
                            CultureInfo td = new CultureInfo(_numberNotation);
                            double d = double.Parse(waarde,td);
                            propInfo.SetValue(pm,d); // is only working if class implements proper set methode 
                            // ChangeScale runs after every successful write.
                            pm.ChangeScale();
                            return "true";
                        }

                        if (propInfo.PropertyType == typeof(int))
                        {
                            propInfo.SetValue(pm, int.Parse(waarde, culture));
                            pm.ChangeScale();
                            return "true";
                        }

                        if (propInfo.PropertyType == typeof(string))
                        {
                            propInfo.SetValue(pm, waarde);
                            pm.ChangeScale();
                            return "true";
                        }

                        if (propInfo.PropertyType == typeof(bool))
                        {
                            // Only the exact lower-case "true" gives true. Anything else,
                            // including "True", gives false.
                            propInfo.SetValue(pm, waarde == "true");
                            pm.ChangeScale();
                            return "true";
                        }
                    }
                }
            }
            return "false";
        }


        /// <summary>
        /// Method for setting a parameter index, it sets time property of patamter (described in code)
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">new value as a string</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string SetParamIndex(string code, string waarde, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    int ivalue = 0;
                    // Text that is not a number sets Time to 0 without any error.
                    int.TryParse(waarde, out ivalue);
                    pm.Time = ivalue;
                    return "true";
                }
                else
                {
                    string mb = Meldingen.GetMelding(Taal, 8) + code + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for updating parameter list acces see child list
        /// </summary>
        /// <returns>always True</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="transfer">transfer parameter from main list to sub list</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string UpdateParamList(string code, bool transfer = false, int ResIndex = 0)
        {
            // Always returns "true", even for an unknown code or when the emergency check fails.
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList) && (pm.ParameterList != null))
                    {
                        // Only tree lists need the full UpdateList before the detail list is
                        // refreshed.
                        if (pm.TypeList == ListType.Master)
                            pm.ParameterList.UpdateList();

                        pm.ParameterList.UpdateDetailList(transfer);

                    }
                }
            }
            return "true";
        }


        /// <summary>
        /// Method for clear footer report information which can create a report
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string ClearFooterReport(string code, int ResIndex = 0)
        {
            // These footer and report calls always return "true", even when nothing was done or
            // the emergency check failed.
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if (pm.IsList == true)
                    {
                        pm.FooterList.Clear();
                    }
                }
            }
            return "true";
        }


        /// <summary>
        /// Method for adding footer report information which can create a report
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="line">Report line itself</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string AddFooterLine(string code, string line ,int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if (pm.IsList == true)
                    {
                        pm.FooterList.Add(line);
                    }
                }
            }
            return "true";
        }


        /// <summary>
        /// Method for printing a report if report lines created
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="preview">if True, user wants a preview released, otherwise direct report printed option is released</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string PrintListReport(string code, bool preview = true, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList) && (pm.ParameterList != null))
                    {
                             pm.PrintPreview = preview;
                             pm.PrintReport();
                     }
                }
            }
            return "true";
        }

        /// <summary>
        /// Method for deleting signal parameter list detail from sub list
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string DelParamSublist(string code, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                // A missing parameter and a non-list parameter get the same "not found" message.
                if (pm != null && pm.IsList == true)
                {
                    if ((pm.ParameterList != null) && (pm.SelectedPdObject != null))
                    {
                        // The detail list is deleted first and the work list rebuilt afterwards.
                        // The rebuild depends on the deleted state.
                        pm.SelectedPdObject.DetailList.DeleteDetailList(pm.SelectedPdObject);
                        pm.SelectedPdObject.CreateWorkList();
                    }
                    return "true";
                }
                else
                {
                    string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }
            else
                return FatalError;
        }


        /// <summary>
        /// Method for creating a new detail list in selected list parameter
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        public string CreateListDetail(string code)
        {
            if (CheckEmergencyParams() == true)
            {
                // The list helpers without a ResIndex argument always use response index 0.
                Parameter pm = FindParameter(code, 0);
                if (pm != null)
                {
                    if ((pm.IsList == true) && (pm.SelectedPdObject != null))
                    {
                        pm.SelectedPdObject.NewDetail();
                        return "true";
                    }
                }
                return "false";
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method for creating a new root node in a tree list parameter
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">name of root to create as a string</param>
        public string CreateRootNode(string code, string waarde = "")
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, 0);
                if (pm != null)
                {
                    if (pm.IsList == true)
                    {
                        PDBase rng = pm.AddNewRoot();
                        if (rng != null)
                        {
                            // An empty or null name leaves the node's info at whatever default
                            // AddNewRoot gives it.
                            if (!string.IsNullOrEmpty(waarde))
                                rng.info = waarde;
                            return "true";
                        }
                        else
                            return "false";
                    }
                    else
                        return "false";
                }
                return "false";
            }
            else
                return FatalError;
        }



        /// <summary>
        /// Method for creating a new detail list in selected list parameter
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">value og tree cell to be written as string</param>
        public string CreateSubListDetail(string code, string waarde = "")
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, 0);
                if (pm != null)
                {
                    if (pm.IsList == true)
                    {
                        PDBase rng = pm.AddSubdetail();
                        if (rng != null)
                        {
                            if (!string.IsNullOrEmpty(waarde))
                                rng.info = waarde;
                            return "true";
                        }
                        else
                            return "false";
                    }
                    else
                        return "false";
                }
                return "false";
            }
            else
                return FatalError;
        }

        
        /// <summary>
        /// Method for selecting list detail of selected signal parameter list 
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">value in Object meant by code value</param>
        public string FindInList(string code,string waarde)
        {
          if (CheckEmergencyParams() == true)
          {
            Parameter pm = FindParameter(code, 0);
            if (pm != null)
            {
              if (pm.IsList == true && pm.ParameterList != null)
              {
                  // The selection only changes when the lookup returns an object. Otherwise the
                  // previous selection stays active.
                  PDBase detail = pm.ParameterList.FindAddObjectByInfo(waarde);
                  if (detail != null) //open param box for changes
                    {
                        pm.SelectedPdObject = detail;
                        return "true";
                    }
                }
            }
            return "false";
          }
          else
                return FatalError;
        }


        /// <summary>
        /// Method for saving selected list detail in parameter list (not sub list) but from object of signal parameter list (so maybe tree too)
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        public string SaveSelectedListItem(string code)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, 0);
                if (pm != null)
                {
                    if (pm.IsList == true && pm.SelectedPdObject != null && pm.SelectedPdObject.DmObject != null)
                    {
                        pm.SelectedPdObject.Save();
                        return "true";
                    }
                }
            }
            return "false";
        }


        /// <summary>
        /// Method for storing list edit for list and tree object, needed if all done by lua
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string StoreListDetail(string code, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList == true) && (pm.ParameterList != null) && pm.SelectedPdObject != null)
                    {
                        pm.SelectedPdObject.StoreDetail();
                        return "true";
                    }
                }
            }
            return "false";
        }

        /// <summary>
        /// Finds a detail of the selected object by field and value and saves it. Returns "false"
        /// when no match is found or the match has no DmObject.
        /// </summary>
        public string SaveListDetail(string code, string field, string value, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList == true) && pm.SelectedPdObject != null)
                    {
                        PDBase subm = pm.SelectedPdObject.SeekDetailByFieldValue(field, value);

                        if (subm != null && subm.DmObject != null)
                        {
                            subm.Save();
                            return "true";
                         }
                    }
                }
            }
            return "false";
        }

        /// <summary>
        /// Method for cancelling list edit for list parameters
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string ReStoreListDetail(string code, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList == true) && (pm.ParameterList != null) && pm.SelectedPdObject != null)
                    {
                        pm.SelectedPdObject.ReStoreDetail();
                        return "true";
                    }
                }
            }
            return "false"; 

        }

        /// <summary>
        /// Method for retrieving fields of selected list detail
        /// </summary>
        /// <returns>value of field</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="field">class propery in form of "field" as a string</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string GetParamListField(string code, string field, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);

                if (pm != null)
                {
                    if (pm.IsList == true)
                    {
                        if (pm.ParameterList != null && pm.SelectedPdObject != null)
                        {
                            // Reflects on the selected object itself, not on pm. Doubles come back
                            // with two decimals, for example "3.14 ". Ints are padded to width 2
                            // as in " 5 ". Bools come back as "Yes" or "No" and enums as their
                            // number.
                            Type type = pm.SelectedPdObject.GetType();

                            PropertyInfo propInfo = type.GetProperty(field);

                            if (propInfo != null)
                            {
                                if (propInfo.PropertyType == typeof(double))
                                {
                                    CultureInfo td = new CultureInfo(_numberNotation);
                                    double d = (double)propInfo.GetValue(pm.SelectedPdObject, null);
                                    return string.Format("{0} ", d.ToString("N2", td));

                                }

                                if (propInfo.PropertyType == typeof(int))
                                {
                                    int i = (int)propInfo.GetValue(pm.SelectedPdObject, null);
                                    return string.Format("{0,2} ", i) ;
                                    
                                }

                                if (propInfo.PropertyType == typeof(string))
                                    return (string)propInfo.GetValue(pm.SelectedPdObject, null);

                                if (propInfo.PropertyType == typeof(bool))
                                {
                                    if ((bool)propInfo.GetValue(pm.SelectedPdObject, null))
                                        return "Yes";
                                    else
                                        return "No";
                                }

                                if (propInfo.PropertyType.IsEnum)
                                {
                                    int i = (int)propInfo.GetValue(pm.SelectedPdObject, null);
                                    return i.ToString();
                                }

                                return "false";
                            }
                        }
                        // Returns "true" when there is no list or no selection, and "false" for a
                        // field name that does not exist or a type that is not handled.
                        return "true";
                    }
                    else
                    {
                        string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                        if (TestLog != null)
                            TestLog.logEntry(mb);
                        return mb;
                    }
                }
                else
                {
                    string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }

            }
            else
                return FatalError;
        }


        /// <summary>
        /// Method setting fields of selected list detail fields
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">new value, type of function parameter dependend</param>
        /// <param name="field">class property in form of "field" as a string</param>
        /// <param name="log"> if true the log file will be written for post stituation</param>
        public string SetParamDetailField(string code, string waarde, string field = "", bool log = false)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, 0);

                if (pm != null)
                {
                    // The raw text is stored first. The writes below then read pm.dblValue and
                    // pm.intValue, which are expected to derive from the stored value.
                    pm.strValue = waarde;

                    if (waarde == "true")
                        pm.blnValue = true;
                    else
                        pm.blnValue = false;


                    if (pm.SelectedPdObject != null)
                    {
                        if (pm.SelectedPdObject.Detail != null)
                        {
                            // Writes to the Detail of the selected object, not to the selected
                            // object itself. String properties are not handled here.
                            Base.PDBase DataObject = pm.SelectedPdObject.Detail;

                            Type type = DataObject.GetType();
                            PropertyInfo propInfo = type.GetProperty(field);

                            if (propInfo != null)
                            {
                                if (propInfo.PropertyType == typeof(double))
                                    propInfo.SetValue(DataObject, pm.dblValue);
                                else if (propInfo.PropertyType == typeof(int))
                                    propInfo.SetValue(DataObject, pm.intValue);
                                else if (propInfo.PropertyType == typeof(bool))
                                    propInfo.SetValue(DataObject, pm.blnValue);
                            }
                        }
                    }
                    return "true";
                }
                else
                {
                    string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method setting fields of selected list detail fields
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">new value, type of function parameter dependend</param>
        /// <param name="field">class property in form of "field" as a string</param>
        /// <param name="log"> if true the log file will be written for post stituation</param>
        /// <param name="diff"> if true subtract the next entery from existing val if so select second value </param>
        public string SetParamListField(string code, string waarde, string field = "", bool log = false,bool diff = false)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, 0);

                if (pm != null)
                {
                    pm.strValue = waarde;

                    if (waarde == "true")
                        pm.blnValue = true;
                    else
                        pm.blnValue = false;

                    if (pm.SelectedPdObject != null)
                    {
                            Base.PDBase DataObject = pm.SelectedPdObject;

                            Type type = DataObject.GetType();
                            PropertyInfo propInfo = type.GetProperty(field);

                            if (propInfo != null)
                            {
                                if (propInfo.PropertyType == typeof(double))
                                {
                                    double dtmp = pm.dblValue;
                                    // With diff, the stored value becomes the absolute difference
                                    // from the existing one. For example, existing 12.5 and new 20
                                    // give 7.5.
                                    if(diff)
                                    {
                                       dtmp = (double)propInfo.GetValue(DataObject, null);
                                       dtmp -= pm.dblValue;
                                       dtmp = Math.Abs(dtmp); 
                                    }
                                    propInfo.SetValue(DataObject, dtmp);
                                }
                                else if (propInfo.PropertyType == typeof(int))
                                {
                                    int itmp = pm.intValue;
                                    if (diff)
                                    {
                                        itmp = (int)propInfo.GetValue(DataObject, null);
                                        itmp -= pm.intValue;
                                        itmp = Math.Abs(itmp);
                                    }
                                    // Math.Abs(int.MinValue) throws OverflowException.
                                    propInfo.SetValue(DataObject, itmp);
                                }
                                else if (propInfo.PropertyType == typeof(bool))
                                    propInfo.SetValue(DataObject, pm.blnValue);
                                else if (propInfo.PropertyType == typeof(string))
                                    propInfo.SetValue(DataObject, pm.strValue);
                            }
                    }
                    return "true";
                }
                else
                {
                    string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }
            else
                return FatalError;
        }

        /// <summary>
        /// Method retrieving details in list from root object
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="field">class property where to search for</param>
        /// <param name="value">value as a string</param>
        /// <param name="ResIndex">optional giving index for response list</param>

        public string GetRootDetailByFieldValue(string code, string field, string value, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList == true) && (pm.ParameterList != null) && pm.RootNode != null)
                    {
                        Base.PDBase DataObject = pm.RootNode.SeekDetailByFieldValue(field, value);

                        if (DataObject != null)
                        {
                            // Both lookups put their result in RootNodeDetail, which
                            // GetRootDetailField later reads from.
                            pm.RootNodeDetail = DataObject;
                            return "true";
                         }
                    }
                }
            }
            return "false";
        }


        /// <summary>
        /// Method retrieving details in list
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="field">class property where to search for</param>
        /// <param name="value">value as a string</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string GetDetailByFieldValue(string code, string field, string value, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);
                if (pm != null)
                {
                    if ((pm.IsList == true) && (pm.SelectedPdObject != null))
                    {
                        Base.PDBase DataObject = pm.SelectedPdObject.SeekDetailByFieldValue(field, value);

                        if (DataObject != null)
                        {
                            pm.RootNodeDetail = DataObject;
                            return "true";
                        }
                    }
                }
            }
            return "false";
        }

        /// <summary>
        /// Method for getting fields of selected root detail in tree
        /// </summary>
        /// <returns>value of field</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="field">class propery in form of "field" as a string</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string GetRootDetailField(string code, string field, int ResIndex = 0)
        {
            if (CheckEmergencyParams() == true)
            {
                Parameter pm = FindParameter(code, ResIndex);

                if (pm != null)
                {
                    if (pm.IsList == true)
                    {
                        if (pm.ParameterList != null && pm.RootNodeDetail != null)
                        {
                            Type type = pm.RootNodeDetail.GetType();
                            PropertyInfo propInfo = type.GetProperty(field);

                            if (propInfo != null)
                            {
                                
                                if (propInfo.PropertyType == typeof(double))
                                {
                                    CultureInfo td = new CultureInfo(_numberNotation);
                                    double d = (double)propInfo.GetValue(pm.RootNodeDetail, null);
                                    // Six decimals here, compared with two in GetParamListField.
                                    return string.Format("{0} ", d.ToString("N6", td)); 

                                }

                                if (propInfo.PropertyType == typeof(int))
                                {
                                    int i = (int)propInfo.GetValue(pm.RootNodeDetail, null);
                                    return string.Format("{0,2} ", i) ;

                                }

                                if (propInfo.PropertyType == typeof(string))
                                    return (string)propInfo.GetValue(pm.RootNodeDetail, null);

                                if (propInfo.PropertyType == typeof(bool))
                                {
                                    if ((bool)propInfo.GetValue(pm.RootNodeDetail, null))
                                        return "Yes";
                                    else
                                        return "No";
                                }

                                if (propInfo.PropertyType.IsEnum)
                                {
                                    int i = (int)propInfo.GetValue(pm.RootNodeDetail, null);
                                    return i.ToString();
                                }

                                return "false";
                            }
                        }
                        return "false";
                    }
                    else
                    {
                        string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                        if (TestLog != null)
                            TestLog.logEntry(mb);
                        return mb;
                    }
                }
                else
                {
                    string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }
            else
                return FatalError;
        }


        /// <summary>
        /// Method retrieving parameter execute or Get values
        /// </summary>
        /// <returns>true or false of execution of the value the Lua script wants as a string</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="log"> if true the log file will be written for post stituation</param>
        /// <param name="Execute">if TRUE the parameter will be executet, get or set</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        public string RetrieveParam(string code, bool Execute, bool log = true, int ResIndex = 0)
        {
            // RetrieveParam has no emergency gate of its own. It depends on ExeParam and GetParam
            // having run the check before calling it.
            Parameter pm = FindParameter(code, ResIndex);
            if (pm != null)
            {
                //Setting and processing value parameter

                if (pm.idUnit == "value" || pm.idUnit == "can")
                {
                    var messageAdded = "";
                    // The value is logged before execution, so an execute call logs the value from
                    // before the device update.
                    if ((TestLog != null) && log == true)
                        TestLog.logEntry(code + " " + pm.Name + " = " + pm.strValue);

                    if (Execute == true)
                    {
                        messageAdded = ExecuteParameter(pm);
                        if (messageAdded != "true")
                            return messageAdded;
                    }

                    return pm.strValue;
                }
                else
                    // boolean value parameter
                    if (pm.idUnit == "boolean")
                {
                    var messageAdded = "";

                    if ((TestLog != null) && log == true)
                        TestLog.logEntry(code + " " + pm.Name + " = " + messageAdded);

                    if (Execute == true)
                    {
                        messageAdded = ExecuteParameter(pm);
                        if (messageAdded != "true")
                            return messageAdded;
                    }

                    if (pm.blnValue == true)
                        messageAdded = "true";
                    else
                        messageAdded = "false";

                    return messageAdded;
                }
                else
                    // Enum Value 
                    if (pm.idUnit == "enum")
                {
                    // Falls back to response table 0 when no table is selected yet.
                    if (pm.SelectedEnumTable == null)
                        pm.FindTable(0); //look for 0 index response if exists


                    if (pm.SelectedEnumTable != null)
                    { 
                        // ResponseType 1 returns the current raw value. Any other type returns the
                        // value text of the selected table.
                        if (pm.ResponseType == 1)
                        {
                            var messageAdded = "";

                            if ((TestLog != null) && log == true)
                                TestLog.logEntry(code + " " + pm.Name + " " + pm.SelectedEnumTable.Discription + " = " + pm.CurrentValue);

                            if (Execute == true)
                            {
                                messageAdded =  ExecuteParameter(pm);
                                if (messageAdded != "true")
                                    return messageAdded;
                            }
                           
                            return pm.CurrentValue;
                        }
                        else

                        {
                            var messageAdded = "";

                            if ((TestLog != null) && log == true)
                                TestLog.logEntry(code + " " + pm.Name + " = " + pm.SelectedEnumTable.value);

                            if (Execute == true)
                            {
                                messageAdded = ExecuteParameter(pm);
                                if (messageAdded != "true")
                                    return messageAdded;
                            }
                            return pm.SelectedEnumTable.value;
                        }
                    }


                    // Reached when no response table could be found, even after the fallback to
                    // table 0.
                    string err = "Error: " + code + " " + pm.Name + Meldingen.GetMelding(Taal, 11);

                    if (TestLog != null)
                        TestLog.logEntry(err);
                    return err; 

                }
                else
                    // List Value 
                    if (pm.idUnit == "list")
                {
                     // List parameters are always executed, even when only a Get was requested.
                     return ExecuteParameter(pm);
                }
                else
                {
                 
                        string mb = "Error: " + code + " " + pm.Name + Meldingen.GetMelding(Taal, 12);
                    

                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;

                }

            }
            else
            {
                string mb = "Error: " + code + " " + Meldingen.GetMelding(Taal, 13);

                if (TestLog != null)
                    TestLog.logEntry(mb);
                return mb;
            }
        }


        /// <summary>
        /// Method for executing values of a parameter
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="pm">modbus parameter to execute</param>
        /// <param name="field">field name, not used</param>

        public string ExecuteParameter(Parameter pm,string field = "")
        {
            // Binding is refreshed before and after the device exchange, so the view shows the
            // values on both sides of it. The call assumes LocalParameterDevice is assigned; the
            // resulting exception is caught and returned as a message.
            if (pm.IsPower || pm.IsLabjack || pm.IsModbus)
            {
                pm.TriggerThreadsaveBinding();
                // Incoming parameters refresh all incoming values in one pass. Outgoing parameters
                // send this single command.
                if (pm.In == true)
                {
                    try
                    {
                        if (!LocalParameterDevice.UpdateIncomingValues())
                            return "Error while executing incoming parameter, check log!";
                    }
                    catch (Exception ex)
                    {
                        return pm.OpCode + ": " + ex.Message;
                    }

                }
                else
                    {
                    try
                    {
                        if (!LocalParameterDevice.exeCommand(pm,true))
                            return "Error while executing outgoing parameter, check log!";
                    }
                    catch (Exception ex)
                    {
                        return pm.OpCode + ": " + ex.Message;
                    }

                }

                pm.TriggerThreadsaveBinding();
                return "true";
            }
            else
                if (pm.IsCanLibRec == true)
            {
                // For CAN receive parameters, only non-"can" units are flagged changed here. The
                // "can" path in ParameterSet has already written Value, which sends the update.
                if (pm.idUnit != "can")
                    pm.blnChange = true;
                return "true";
            }
            else
                if (pm.isSpn == true)
            {
                pm.TriggerThreadsaveBinding();
                pm.blnChange = true;
                return "true";
            }
            else
            if(pm.isDiagnose == true)
            {
                // Marked invalid until the diagnose handler delivers a value, so ParamValid reads
                // "false" in between. The delay gives the handler time to answer.
                pm.ValueValid = false;
                OnUpdateDiagnoseParameter(pm, EventArgs.Empty);
                if (_logging)
                    log.logging("Try retrieving diag param: " + pm.OpCode);
                Delay del = new Delay(100);

                return "true";
            }
            else
                if(pm.luaControl == true)
            {
                pm.TriggerThreadsaveBinding();
                return "true";
            }
            else
                return "false";
        }

        /// <summary>
        /// Method for setting modbus parameter values
        /// </summary>
        /// <returns>True or False</returns>
        /// <param name="code">two letter code for parameter on X axis of bottom screen</param>
        /// <param name="waarde">new value as a string</param>
        /// <param name="logv"> if true the log file will be written for post stituation</param>
        /// <param name="Device">Device where message to send of including parameter can be requested</param>
        /// <param name="ResIndex">optional giving index for response list</param>
        /// <param name="TrendOn">of "true" releases a ParameterViewer for upcoming parameter</param>
        /// <param name="Init">no parameter executing, only creating purpose</param>
        /// <param name="X">optional giving FFT or parameter plot tab location for modbus parameter value view</param>
        /// <param name="Y">optional giving plot window location for modbus parameter value view</param>
        public string ParameterSet(string code, string waarde, bool logv = false, string Device = "", int ResIndex = 0, bool TrendOn = false, bool Init = false,int X = -1, int Y = -1)
        {
            Parameter pm = FindParameter(code, ResIndex);
            if (pm == null)
            {
                // With a Device name and no existing parameter, only "DIAGNOSE" can create one,
                // through an event. Every other device gets message 14. Without a Device, a
                // missing code falls through to the error with message 13 at the end.
                if (Device != "")
                {
                    if (Device == "DIAGNOSE")
                    {
                        OnCreateDiagnosticParameter(code, EventArgs.Empty);
                        return "true";
                    }

                    string mb = Meldingen.GetMelding(Taal, 8) + code + Meldingen.GetMelding(Taal, 14);
                    if (TestLog != null)
                        TestLog.logEntry(mb);
                    return mb;
                }
            }

            if (pm != null)
            {

                if (Device != "")
                {
                   
                   // LOGINFO and DIAGINFO are kept for LogEntry and DiagEntry. Those helpers write
                   // nothing until the parameter has been created with a Device name.
                   if (pm.OpCode == "LOGINFO")
                        InfoParameter = pm;
                   if (pm.OpCode == "DIAGINFO")
                        DiagInfoParameter = pm; 

                    OnUpdateLuaParameter(pm, EventArgs.Empty); //Add To Lua list

                    // Initialisation runs after the parameter is registered with Lua.
                    pm.ParameterInitialise(); //set trends for example, or new properties by the script

                }

                if (pm.IsCanLibRec || pm.isDiagnose)
                {
                    if ((TestLog != null) && (logv) && (Device == ""))
                        TestLog.logEntry(code + Meldingen.GetMelding(Taal, 16));

                    if (pm.idUnit == "can")
                    {
                        pm.strValue = waarde;
                        double waardex = 0;
                        try
                        {
                            // Text that cannot be parsed sends 0 instead of failing. The original
                            // text is still kept in strValue and written to the test log.
                            waardex = double.Parse(waarde, culture);
                        }
                        catch (Exception ex)
                        {
                            waardex = 0;
                            if (_logging)
                                log.logging(pm.OpCode + " Lua: " + ex.Message);

                            if (TestLog != null)
                                TestLog.logEntry(code + ": " + waarde);
                        }

                        pm.Value = waardex; //will do update to the network

                      if ((TestLog != null) && (logv))
                            TestLog.logEntry(code + " := " + waarde);

                      return ExecuteParameter(pm); //send to host
                    }
                    else
                        return "true"; // do nothing  
                }
                else
                {
                    if (pm.idUnit == "value")
                    {
                        pm.strValue = waarde;

                        double waardex = 0;
                        try
                        {
                            waardex = double.Parse(waarde, culture);
                        }
                        catch (Exception ex)
                        {
                            waardex = 0;
                            if (_logging)
                                log.logging(pm.OpCode + " Lua: " + ex.Message);

                            if (TestLog != null)
                                TestLog.logEntry(code + ": " + waarde);
                        }

                        pm.Value = waardex;

                        if ((TestLog != null) && (logv))
                            TestLog.logEntry(code + " := " + waarde);

                        pm.blnChange = true;
                        return ExecuteParameter(pm);
                    }
                    else
                        if (pm.idUnit == "can" && (!pm.In))
                    {
                        double waardex = 0;
                        try
                        {
                            waardex = double.Parse(waarde, culture);
                        }
                        catch (Exception ex)
                        {
                            waardex = 0;
                            if (_logging)
                                log.logging(pm.OpCode + " Lua: " + ex.Message);

                            if (TestLog != null)
                                TestLog.logEntry(code + ": " + waarde);
                        }

                        pm.Value = waardex;

                        if ((TestLog != null) && (logv))
                            TestLog.logEntry(code + " := " + waarde);

                        return "true";
                    }
                    else

                    
                        if (pm.idUnit == "boolean")
                    {
                        // Only the exact lower-case "true" switches on.
                        pm.blnValue = waarde == "true";

                        if ((TestLog != null) && (logv))
                            TestLog.logEntry(code + " := " + waarde);

                        pm.blnChange = true;

                        // During creation the value is stored without executing. The same applies
                        // to the enum branches below. Its controls show the stored value.
                        if (Init)
                        {
                            pm.TriggerThreadsaveBinding();
                            return "true";
                        }

                        return ExecuteParameter(pm);

                    }
                    else
                        if (pm.idUnit == "enum")
                    {
            
                        if (pm.In) // incomming values should be set with its type ( no enum but code)
                        {
                            // For incoming enums, waarde itself is not checked. Only the table for
                            // the parameter's own EnumIndex has to exist.
                            if (pm.FindTable(pm.EnumIndex) != null)
                            {
                                if ((TestLog != null) && (logv))
                                    TestLog.logEntry(code + " := " + waarde);

                                pm.blnChange = true;
                                if (Init)
                                    return "true";

                                return ExecuteParameter(pm);
                            }
                            else
                            {
                                string mb = Meldingen.GetMelding(Taal, 8) + code + " " + pm.Name + ": " + waarde + Meldingen.GetMelding(Taal, 17);
                                if (TestLog != null)

                                    TestLog.logEntry(mb);
                                return mb;
                            }
                        }

                        int ivalue = 0;
                        // waarde is accepted as either the table key text or a number. Text that
                        // is not a number becomes 0, so table 0 can match by accident.
                        int.TryParse(waarde,out ivalue );

                        if (pm.FindTable(waarde) != null || pm.FindTable(ivalue) != null )
                        {
                            if ((TestLog != null) && (logv))
                                TestLog.logEntry(code + " := " + waarde);

                            pm.blnChange = true;
                            if (Init)
                                return "true";
                            return ExecuteParameter(pm);
                        }
                        else
                        {
                            string mb = Meldingen.GetMelding(Taal, 8)  + code + " " + pm.Name + ": " + waarde + Meldingen.GetMelding(Taal, 17);
                            if (TestLog != null)
                                TestLog.logEntry(mb);
                            return mb;
                        }

                    }
                    else
                        if (pm.idUnit == "list")
                    {
                        // Only list parameters store X and Y. The -1 defaults leave the position
                        // unset.
                        pm.X = X;
                        pm.Y = Y;
                        pm.strValue = waarde;
                        if (waarde == "true")
                            pm.blnValue = true;
                        else
                            pm.blnValue = false;

                        return "true";
                    }
                    else
                    {
                        string mb = Meldingen.GetMelding(Taal, 8) + code + " " + pm.Name + Meldingen.GetMelding(Taal, 12);

                        if (TestLog != null)
                            TestLog.logEntry(mb);

                        return mb;
                    }
                }

            }

            // Reached when the parameter does not exist and no Device was given, or when an
            // incoming "can" parameter falls through every branch.
            string mb2 = Meldingen.GetMelding(Taal, 8) + code + Meldingen.GetMelding(Taal, 13);

            if (TestLog != null)
                TestLog.logEntry(mb2);

            return mb2;
        }
       }
 }
