/*
 * Coordinates a Modbus motor drive, a text-command power supply, an I/O device and a CAN dongle
 * around one shared list of Diagnose.Parameter objects. The constructor splits that list into
 * per-channel subsets, creates one BackgroundWorker per channel and hooks the bus objects'
 * MessageReceived events back into the parameters. Each worker loops on its own thread looking for
 * changed parameters and reports them through ProgressChanged. There, exeCommand turns a parameter
 * into an I/O write, a CAN frame, a power-supply text command or a Modbus request. Replies come
 * back through the MessageReceived handlers, which update the matching parameters and their
 * bindings. Init must run first because it creates the log and the I/O device, and SetPowerDevice,
 * SetMotorDevice or startDevice must set the availability flags that Start checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Devices;
using Diagnose;
using DefaultSettings;
using Logging;
using CanBus;
using System.IO.Ports;
using System.Globalization;
using FTDIport;
using System.Threading;

namespace parameterDevice {
    /// <summary>
    /// Each instance owns its ports and workers, but the parameter objects are shared with the
    /// caller; workers, reply handlers and exeCommand all read and write those same objects.
    /// </summary>
    public class ParameterDevice : IDisposable {
        /// <summary>
        /// Full-scale speed that calculateRpm divides by. SetMotorDevice overwrites it with
        /// settings.MotorReference, so 2500 only holds until then; a value of zero makes
        /// calculateRpm divide by zero.
        /// </summary>
        public  int MaxRpm = 2500;
        /// <summary>
        /// Starts true and is cleared only by SetIODevice, when the device type is None or unknown
        /// or FTDI construction throws. An empty SnIODevice leaves it true while localIODevice
        /// stays null, which is why the I/O paths also test localIODevice.
        /// </summary>
        public  bool IODeviceAvailable = true;
        private bool turboPWM140Hz = true;

        /// <summary>
        /// Fixed en-US culture, so MotorRevDown parses and prints speed strings with a '.' decimal
        /// separator whatever the machine's regional settings.
        /// </summary>
        private CultureInfo culture = new CultureInfo("en-US");

	    /// <summary>
	    /// Drive-side value that MaxRpm maps to: in calculateRpm a request equal to MaxRpm yields
	    /// exactly 8192.
	    /// </summary>
	    private int MaxRpmValue = 8192;
        /// <summary>
        /// Power-supply port, used through the TextPort cast by pbOpen, pbClose and exeCommand, and
        /// shared with ActivePowerSupply.
        /// </summary>
        private FTDITextPort pbPort = new FTDITextPort();

        /// <summary>
        /// Motor-drive port, shared with ActiveModbus; while it is open, exeCommand also raises
        /// SendSimMessage for every command.
        /// </summary>
        private FTDIHexPort mbPort = new FTDIHexPort();

        /// <summary>
        /// "None", null and empty are all treated by SetPowerDevice and SetMotorDevice as "no
        /// serial configured".
        /// </summary>
        private string localFTDISnPower = "None";
        private string localFTDISnModbus = "None";
        private string localIOSerialNo = "None";

        /// <summary>
        /// Per-direction subsets of LocalParameterList built by InitParameters.
        /// GetParameterByResponse searches IncomingIOParameters, and UpdateIncomingValues polls the
        /// incoming power and Modbus lists.
        /// </summary>
        public List<Diagnose.Parameter> IncomingIOParameters;
	    public List<Diagnose.Parameter> OutgoingIOParameters;
	    public List<Diagnose.Parameter> IncomingMbParameters;
		public List<Diagnose.Parameter> OutgoingMbParameters;
		public List<Diagnose.Parameter> IncomingPwrParameters;
        public List<Diagnose.Parameter> OutgoingPwrParameters;
        /// <summary>
        /// Incoming Modbus and power parameters together; I/O inputs are not part of it.
        /// </summary>
        public List<Diagnose.Parameter> IncomingParameters;

        /// <summary>
        /// Availability flags checked by StartMb and StartPwr, by UpdateIncomingValues and by the
        /// digital-input shutdown path. SetPowerDevice, SetMotorDevice and startDevice set them,
        /// and stopDevice clears them.
        /// </summary>
        public bool PowersupplyAvailable;
        public bool MotorAvailable;

	    /// <summary>
	    /// Last status text, which is also passed as the sender of StatusChange. SetPowerDevice and
	    /// SetMotorDevice append to it, while the other paths replace it.
	    /// </summary>
	    public string Status;

        /// <summary>
        /// Function-3 parameter found by startDevice(1). ActiveModbus_MessageReceived ignores every
        /// reply while this is null.
        /// </summary>
        Parameter ModbusReceive=null;
        

        //output for testpoints / analog outs / digital outs / relais
        //input for thermocouple / analog inputs / digital input (counter)
        private List<Parameter> LocalCanParameterList;
        /// <summary>
        /// The list passed to the constructor. Every per-channel list is a FindAll snapshot of it,
        /// so items added later appear only after InitParameters runs again, while value changes on
        /// shared items are seen everywhere.
        /// </summary>
        private List<Parameter> LocalParameterList;
        private List<Parameter> LocalIOParameterList;
        private List<Parameter> LocalPwrParameterList;
        private List<Parameter> LocalMbParameterList;

        /// <summary>
        /// Dongle supplied by StartCan; exeCommand sends CAN frames only while this is non-null.
        /// </summary>
        private CanDongleComponent canbd = null;
        private InitialDeviceSettings LocalSettings = null;

        /// <summary>
        /// Created once in the constructor around pbPort and mbPort; their MessageReceived events
        /// feed the reply handlers below.
        /// </summary>
        PowerBus ActivePowerSupply = null;
        Modbus ActiveModbus = null;

        /// <summary>
        /// One worker per channel. Each polls its own parameter list on a pool thread and hands
        /// changed parameters to its ProgressChanged handler.
        /// </summary>
        private BackgroundWorker UpdateMbTask;
        private BackgroundWorker UpdatePwrTask;
        private BackgroundWorker UpdateIOTask;
        private BackgroundWorker UpdateCanTask;

        /// <summary>
        /// Only the power bus follows later changes to this flag; ActiveModbus receives the value
        /// once, in the constructor.
        /// </summary>
        public bool logging
        {
            get {return _logging; }
            set
            {
                _logging = value;
                if(this.ActivePowerSupply!=null)
                    this.ActivePowerSupply.logging = this._logging;
            }
        }
        private bool _logging = false;

        Log log = null;

        public String ModbusSerialNo
        {
            get { return localFTDISnModbus;}
        }

        public String PowerSerialNo
        {
            get { return localFTDISnPower; }
        }

        public String IODeviceSerialNo
        {
            get{ return localIOSerialNo;}
        }

        /// <summary>
        /// Reports 0 while no I/O device has been created.
        /// </summary>
        public int Xtal
        {
            get
            {
                if (localIODevice != null)
                    return localIODevice.Xtal;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no device, so this alone cannot tell "no device"
        /// apart from "no error".
        /// </summary>
        public string LastIOError
        {
            get
            {
                if (localIODevice != null)
                    return localIODevice.lastError;
                else
                    return "";
            }
        }

        /// <summary>
        /// Creates the log, under LogLocation when that is set, then creates the I/O device and
        /// optionally enables I2C. This must run before any path that writes to log, and
        /// SetIODevice has to come before setIOTestDevice because the latter needs localIODevice.
        /// </summary>
        public void Init()
        {
            if(LocalSettings.LogLocation != "")
                this.log = new Log(LocalSettings.LogLocation + "DeviceLog.txt");
            else
                this.log = new Log();

            SetIODevice();
                
            setIOTestDevice();

        }

        /// <summary>
        /// Decides availability from the configured serial number and the caller's flag. A missing
        /// serial or powerChecked false marks the supply unavailable and appends a status note. The
        /// port is closed in both cases, so startDevice(2) or StartPwr must reopen it. Example:
        /// FTDISnPower "None" with powerChecked true returns false.
        /// </summary>
        public bool SetPowerDevice(bool powerChecked = false)
        {
            localFTDISnPower = LocalSettings.FTDISnPower;
            if (localFTDISnPower == null || localFTDISnPower == "None" || localFTDISnPower == "" || powerChecked == false)
            {
                Status = Status + " No Powersupply serialnumber defined for: " + LocalSettings.TestDevice;
                OnStatusChange(Status, EventArgs.Empty);
                PowersupplyAvailable = false;
            }
            else
            {
                PowersupplyAvailable = true;
            }

            pbClose();

            return PowersupplyAvailable;
        }

        /// <summary>
        /// Same pattern for the motor drive. It first copies MotorReference into MaxRpm, so
        /// calculateRpm uses the configured full scale. The status note is skipped for the Diagnose
        /// database and when MotorChecked is false.
        /// </summary>
        public bool SetMotorDevice(bool MotorChecked = false)
        {
            localFTDISnModbus = LocalSettings.FTDISnModbus;
            MaxRpm = LocalSettings.MotorReference;

            if (localFTDISnModbus == null || localFTDISnModbus == "None" || localFTDISnModbus == "" || MotorChecked == false)
            {
                if ((LocalSettings.TestDevice != ActiveDatabase.Diagnose) && MotorChecked)
                {
                    Status = Status + " No Modbus serialnumber defined for: " + LocalSettings.TestDevice;
                    OnStatusChange(Status, EventArgs.Empty);
                }
                MotorAvailable = false;
            }
            else
            {
                MotorAvailable = true;
            }
            mbClose();
            return MotorAvailable;
        }

        /// <summary>
        /// Code 1 closes the motor port and code 2 the power port, each returning true once its
        /// flag is cleared. Any other code asks the CAN worker to stop and returns false.
        /// </summary>
        public bool stopDevice(int SDevice)
        {
            switch (SDevice)
            {
                case 1:
                    mbClose();
                    MotorAvailable = false;
                    return !MotorAvailable;
                case 2:
                    pbClose();
                    PowersupplyAvailable = false;
                    return !PowersupplyAvailable;
                default:
                    StopCan();
                    return false;
            }
        }

        /// <summary>
        /// Code 1 opens the Modbus port and, on success, sizes ActiveModbus's expected reply from
        /// the function-3 parameter's ModbusValue at two bytes per register, so "4" gives 8. Code 2
        /// opens the power port. Any other code returns false.
        /// </summary>
        public bool startDevice(int SDevice)
        {
            switch (SDevice)
            {
                case 1:
                    MotorAvailable = mbOpen();
                    if (MotorAvailable)
                    {
                        ModbusReceive = LocalParameterList.Find(delegate(Diagnose.Parameter pdb) { return (pdb.ModbusFunction == 3); });
                        if (ModbusReceive != null)
                        {
                            Int32 rec = 2;
                            Int32.TryParse(ModbusReceive.ModbusValue, out rec);
                            ActiveModbus.ReceiveMessageNumberofbytes = (byte)((rec) * 2);
                        }
                    }
                    return MotorAvailable;
                case 2:
                    PowersupplyAvailable = (pbOpen());
                    return PowersupplyAvailable;
                default:
                    return false;
            }
           
        }
        /// <summary>
        /// Enables I2C on the I/O device when the settings ask for it. HasI2C records this so
        /// InitMCPDevice knows it may write the expander registers.
        /// </summary>
        private void setIOTestDevice()
        {
            
	        if (this.IODeviceAvailable && LocalSettings.I2CActive && localIODevice != null)
            {
                localIODevice.setI2C();
                HasI2C = true;
            }
        }
        private bool HasI2C = false;

        /// <summary>
        /// Splits LocalParameterList into the per-channel lists by the IsModbus, IsPower, IsLabjack
        /// and IsCanLibRec flags. A parameter with several flags lands in several lists. The
        /// constructor calls this after LocalParameterList is assigned.
        /// </summary>
        public void InitParameters()
        {
		    LocalMbParameterList = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) {return pm.IsModbus;});

		    IncomingMbParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) {return pm.In && pm.IsModbus;});
		    OutgoingMbParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return !pm.In && pm.IsModbus; });

            LocalPwrParameterList = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return pm.IsPower; });

            IncomingPwrParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return pm.In && pm.IsPower; });
            OutgoingPwrParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return !pm.In && pm.IsPower; });

            LocalIOParameterList = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return pm.IsLabjack; });

            IncomingIOParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return pm.In && pm.IsLabjack; });
            OutgoingIOParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return !pm.In && pm.IsLabjack; });

            IncomingParameters = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return pm.In && (pm.IsModbus || pm.IsPower); });

            LocalCanParameterList = LocalParameterList.FindAll(delegate(Diagnose.Parameter pm) { return pm.IsCanLibRec; });
            
        }

	    /// <summary>
	    /// Creates the device only when SnIODevice is set and the type is FTDI. If construction
	    /// throws, the flag is cleared, the error is logged and reported, and no handler is
	    /// attached. On success, localIODevice_MessageReceived is subscribed so readings flow into
	    /// the parameters.
	    /// </summary>
	    public void SetIODevice()
        {
	        if (!String.IsNullOrEmpty(LocalSettings.SnIODevice))
	        {
		        this.localIOSerialNo = LocalSettings.SnIODevice;
	            switch (LocalSettings.IODevice)
                {
                    case Base.IODeviceType.None:
                        this.IODeviceAvailable = false;
                        return;
                    case Base.IODeviceType.FTDI:
                        try
                        {
                            localIODevice = new FTDIIOPort(LocalSettings.SnIODevice);
                        }
                        catch (Exception ex)
                        {
                            IODeviceAvailable = false;
                            if (_logging)
                                this.log.logging(ex.Message);
                            Status = "FTDI I/O Device " + ex.Message;
                            OnStatusChange(Status, EventArgs.Empty);
                        }
                        if (!(IODeviceAvailable))
                        {
                            return;
                        }
                        localIODevice.MessageReceived += new EventHandler(localIODevice_MessageReceived);
                        return;
                    default:
                        this.IODeviceAvailable = false;
                        return;
                }
                
            }
        }

        private IODevice localIODevice;

    	/// <summary>
    	/// Stores the list and settings, wires the four workers, wraps both ports in their bus
    	/// objects and builds the per-channel lists. No port is opened here; that happens in
    	/// startDevice, StartMb or StartPwr.
    	/// </summary>
    	public ParameterDevice(List<Parameter> ParamList, InitialDeviceSettings settings)
    	{
            this.LocalParameterList = ParamList;

            this.turboPWM140Hz = settings.PWM144Hz;
            this.LocalSettings = settings;

            //--------------StandartTaskschedule-----------------
            this.UpdateMbTask = new BackgroundWorker();
            // Both switches are required: DoWork calls ReportProgress and reads
            // CancellationPending, and BackgroundWorker throws on ReportProgress or CancelAsync
            // when they are off.
            this.UpdateMbTask.WorkerReportsProgress = true;
            this.UpdateMbTask.WorkerSupportsCancellation = true;
            this.UpdateMbTask.DoWork += new DoWorkEventHandler(UpdateMbTask_DoWork);
            this.UpdateMbTask.ProgressChanged += new ProgressChangedEventHandler(UpdateMbTask_ProgressChanged);
            this.UpdateMbTask.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateMbTask_RunWorkerCompleted);

            this.UpdatePwrTask = new BackgroundWorker();
            this.UpdatePwrTask.WorkerReportsProgress = true;
            this.UpdatePwrTask.WorkerSupportsCancellation = true;
            this.UpdatePwrTask.DoWork += new DoWorkEventHandler(UpdatePwrTask_DoWork);
            this.UpdatePwrTask.ProgressChanged += new ProgressChangedEventHandler(UpdatePwrTask_ProgressChanged);
            this.UpdatePwrTask.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdatePwrTask_RunWorkerCompleted);

            this.UpdateIOTask = new BackgroundWorker();
            this.UpdateIOTask.WorkerReportsProgress = true;
            this.UpdateIOTask.WorkerSupportsCancellation = true;
            this.UpdateIOTask.DoWork += new DoWorkEventHandler(UpdateIOTask_DoWork);
            this.UpdateIOTask.ProgressChanged += new ProgressChangedEventHandler(UpdateIOTask_ProgressChanged);
            this.UpdateIOTask.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateIOTask_RunWorkerCompleted);

            this.UpdateCanTask = new BackgroundWorker();
            this.UpdateCanTask.WorkerReportsProgress = true;
            this.UpdateCanTask.WorkerSupportsCancellation = true;
            this.UpdateCanTask.DoWork += new DoWorkEventHandler(UpdateCanTask_DoWork);
            this.UpdateCanTask.ProgressChanged += new ProgressChangedEventHandler(UpdateCanTask_ProgressChanged);
            this.UpdateCanTask.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateCanTask_RunWorkerCompleted);

            // The bus objects use the same port instances created in the field initialisers, so
            // pbOpen, mbOpen and the close methods decide whether these objects can send.
            ActivePowerSupply = new PowerBus(pbPort);
            ActivePowerSupply.logging = this._logging;
            ActivePowerSupply.MessageReceived += ActivePowerSupply_MessageReceived;

            ActiveModbus = new Modbus(mbPort);
            ActiveModbus.logging = this._logging;
            ActiveModbus.MessageReceived += ActiveModbus_MessageReceived;

            // Depends on LocalParameterList, which was assigned at the start of the constructor.
            InitParameters();
        }

    	/// <summary>
    	/// On the disposing path, releases the four workers and both FTDI ports.
    	/// </summary>
    	protected virtual void Dispose(bool disposing)
    	{
    		if (disposing)
    		{
    			if (this.UpdateIOTask != null)
    				this.UpdateIOTask.Dispose();
    			if (this.UpdateMbTask != null)
    				this.UpdateMbTask.Dispose();
                if (this.UpdatePwrTask != null)
                    this.UpdatePwrTask.Dispose();
                if(this.pbPort!=null)
                    this.pbPort.Dispose();

                if (this.mbPort != null)
                    this.mbPort.Dispose();

                if(this.UpdateCanTask != null)
                    this.UpdateCanTask.Dispose();
    		}
    	}

        public virtual void Dispose()
        {
            this.Dispose(true);
            this.UpdateIOTask.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Asks ActiveModbus to clear its receive buffer when it exists.
        /// </summary>
        public void ResetModbusBuffer()
        {
            if (ActiveModbus!=null)
                ActiveModbus.ResetBuffer();
        }

        public event EventHandler StatusChange;
    	public event EventHandler SendSimMessage;

        /// <summary>
        /// Handlers receive the status text as the sender argument, not this object.
        /// </summary>
        protected void OnStatusChange(object status, EventArgs e)
        {
            if (StatusChange != null)
                this.StatusChange(status, e);
        }

        /// <summary>
        /// The parameter being executed is passed as sender. exeCommand calls this for every
        /// command while the Modbus port is open, not only for Modbus parameters.
        /// </summary>
        protected void OnSendSimMessage(object code,EventArgs e)
        {
            if (SendSimMessage != null)
                this.SendSimMessage(code,e);
        }

        private void UpdateCanTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Runs on the context that started the worker. Clearing blnSwitch keeps the DoWork loop
        /// from reporting the same parameter again until it is switched; then it stamps the time
        /// and sends the frame through exeCommand.
        /// </summary>
        private void UpdateCanTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null && e.UserState.GetType() == typeof(Parameter))
            {
                Parameter parameter = (Parameter)e.UserState;
                parameter.blnSwitch = false;
                parameter.Timestamp = DateTime.Now;
                this.exeCommand(parameter, false);
                parameter.TriggerThreadsaveBinding();
            }
        }

        /// <summary>
        /// Every 50 ms, reports each CAN parameter whose blnSwitch is set or whose Update() returns
        /// true; short-circuiting skips Update() when blnSwitch is already set. The loop ends only
        /// after CancelAsync, and e.Cancel marks the run as cancelled.
        /// </summary>
        private void UpdateCanTask_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                Thread.Sleep(50);
                foreach (Parameter parameter in LocalCanParameterList)
                {
                    if (parameter != null)
                    {
                        if ((parameter.blnSwitch || parameter.Update()))
                        {
                            this.UpdateCanTask.ReportProgress(0, parameter);
                        }
                    }
                }
            } while (!UpdateCanTask.CancellationPending);
            e.Cancel = true;
        }

        /// <summary>
        /// After the I/O worker ends, a pending device error is raised as an exception carrying the
        /// device type name and lastError.
        /// </summary>
        private void UpdateIOTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (localIODevice != null && localIODevice.Error)
                throw new Exception(localIODevice.GetType().Name + " message: " + localIODevice.lastError);
        }

        /// <summary>
        /// Outputs are always written. Inputs are re-executed only when their unit is "value" or
        /// "can" and blnValue is set; for LabjackType 3 this resets the device timer inside
        /// exeCommand.
        /// </summary>
        private void UpdateIOTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null && e.UserState.GetType() == typeof(Parameter))
            {
                Parameter parameter = (Parameter)e.UserState;
                if (!parameter.In ||
                    (parameter.In && (parameter.idUnit == "value" || parameter.idUnit == "can") && parameter.blnValue)
                    )
                {
                    this.exeCommand(parameter, false);
                }
                parameter.TriggerThreadsaveBinding();
            }
        }

        /// <summary>
        /// Each pass asks the device for incoming values, then reports every I/O parameter whose
        /// blnChange is set. The flag is cleared before reporting, so each change is reported once.
        /// Unlike the CAN loop, passes follow each other without a pause.
        /// </summary>
        private void UpdateIOTask_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                if(localIODevice!=null)
                    localIODevice.GetIncomingValues(false);

                foreach (Parameter parameter in LocalIOParameterList)
                {
                    if (parameter != null)
                    {
                        if (parameter.blnChange)
                        {
                            parameter.blnChange = false;
                            this.UpdateIOTask.ReportProgress(0, parameter);
                        }
                    }
                }
            } while (!UpdateIOTask.CancellationPending);
            e.Cancel = true;
        }

        /// <summary>
        /// Routes one I/O reading to its parameter by channel and LjPortType and returns early when
        /// nothing matches. Type 1 is analog, 0 digital input, 2 a count turned into a per-second
        /// rate, and 3 a reading rescaled with LabjackDivider.
        /// </summary>
        void localIODevice_MessageReceived(object sender, EventArgs e)
        {
            DeviceResponse response = sender as DeviceResponse;

            Diagnose.Parameter parameter = GetParameterByResponse(response);

            if (parameter == null)
                return;

            switch (response.LjPortType)
            {
                case 1:
                    // On channels 14 and 30 the reading is treated as kelvin and stored in
                    // Celsius, without a tolerance check; for example, 298.15 becomes 25.
                    if (response.Channel == 14 || response.Channel == 30)
                    {
                        if (parameter != null)
                        {
                            parameter.Value = response.dblValue - 273.15;
                            parameter.Timestamp = DateTime.Now;
                        }
                        return;
                    }

                    // Other analog channels update only when checkTolerance accepts the reading.
                    if (parameter.checkTolerance(response.dblValue))
                        parameter.Value = response.dblValue;
                    return;
                case 0:
                    //Digital In
                    parameter.blnValue = (response.dblValue == parameter.ActiveHighLow);

                    // blnValue is true when the raw level equals ActiveHighLow. With ResponseType
                    // 2, checkResponse set and the input active, the motor and power supply are
                    // switched off when available, Delay(100) runs, and the application exits.
                    if (parameter.ResponseType == 2)
                        if (parameter.checkResponse)
                            if (parameter.blnValue)
                            {
                                if (MotorAvailable)
                                    this.MotorOff();
                                if (PowersupplyAvailable)
                                    this.PowerOff();
                                new Delay(100);
                                System.Windows.Forms.Application.Exit();
                            }
                    return;
                case 2:
                    // ParameterTime holds the previous arrival and is replaced on every reading,
                    // even when the interval is too short to use. The count is divided by elapsed
                    // seconds: 50 counts after 500 ms give 50 / 0.5 = 100. Intervals of 20 ms or
                    // less are skipped, as are changes of 0.05 or less.
                    DateTime before = parameter.ParameterTime;
                    parameter.ParameterTime = DateTime.Now;
                    TimeSpan timeSpan = parameter.ParameterTime - before;
                    double total = timeSpan.TotalMilliseconds;
                    if (total > 20)
                    {
                        double tempValue = response.dblValue / ((total) * System.Math.Pow(10, -3));
                        if (parameter != null)
                        {
                            if (System.Math.Abs(parameter.Value - tempValue) > 0.05)
                            {
                                parameter.Value = tempValue;
                            }
                        }
                    }
                    return;
                case 3:

                    if (parameter != null)
                    {
                        // With a positive divider and reading, the value is rescaled and rounded:
                        // 48000 with LabjackDivider 2 gives 1 / (1000 × 10^-6) = 1000, times 60 /
                        // 2 = 30000.
                        if (parameter.LabjackDivider > 0 && response.dblValue > 0)
                        {
                            response.dblValue = System.Math.Round((1 / ((response.dblValue / 48)* System.Math.Pow(10, -6))) * (60 / parameter.LabjackDivider));
                        }
                        if (System.Math.Abs(parameter.Value - response.dblValue) > 0.05)
                        {
                            // TypeResponse 5 folds the value by 1440 (60 × 24). For example, 100
                            // becomes |100 − 1439| = 1339, 1500 becomes |1500 − 2879| = 1379, −100
                            // stays 100 because the truncated quotient is 0, and −1500 becomes
                            // |−1500 + 1440| = 60.
                            if (parameter.TypeResponse == 5)
                            {
                                double temp = response.dblValue;
                                double tempdiv = System.Math.Abs(response.dblValue) / 60 / 24;
                                if (temp <= 0)
                                {
                                    double differenz = (System.Math.Truncate(tempdiv) * 60 * 24);
                                    temp = temp + differenz;
                                }
                                else
                                {
                                    double differenz = (System.Math.Truncate(tempdiv) * 60 * 24) + (60 * 24) - 1;
                                    temp = temp - differenz;
                                }
                                parameter.Value = System.Math.Abs(temp);
                            }
                            else
                                parameter.Value = response.dblValue;
                        }
                    }
                    return;
            }
        }

        /// <summary>
        /// Returns the first incoming I/O parameter whose LabjackChannel and LabjackType equal the
        /// response's Channel and LjPortType, or null when none does.
        /// </summary>
        public Parameter GetParameterByResponse(DeviceResponse Response)
        {
            return IncomingIOParameters.Find(delegate(Diagnose.Parameter pm) { return pm.IsLabjack && (pm.LabjackChannel == Response.Channel && pm.LabjackType == Response.LjPortType); });
        } 

        public void InitMCPDevice()
        {
            // Acts only after setIOTestDevice enabled I2C during Init; otherwise the call does
            // nothing.
            if (this.IODeviceAvailable && this.HasI2C)
            {
                localIODevice.WriteI2CDIRA(0);          //set all pins to output direction
                localIODevice.WriteI2CDIRB(0);          //set all pins to output direction

                localIODevice.WriteI2CMSB(0xFF);        //Write High Bytes
                localIODevice.WriteI2CLSB(0xFF);        //Write Low Bytes
            }
        }

        private void UpdateMbTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Executes the reported Modbus parameter on the context that started the worker, then
        /// refreshes its binding.
        /// </summary>
        private void UpdateMbTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null && e.UserState.GetType() == typeof(Parameter))
            {
                Parameter parameter = (Parameter) e.UserState;
                this.exeCommand(parameter,false);
                parameter.TriggerThreadsaveBinding();
            }
        }

        /// <summary>
        /// Reports each Modbus parameter whose blnChange is set or whose Update() returns true,
        /// clearing blnChange and stamping the time before reporting. Update() is not called when
        /// blnChange is already set.
        /// </summary>
        private void UpdateMbTask_DoWork(object sender, DoWorkEventArgs e)
        {
            do
            {
                foreach (Parameter parameter in LocalMbParameterList)
                {
                    if (parameter != null)
                    {
                        if ((parameter.blnChange || parameter.Update()))
                        {
                            parameter.blnChange = false;
                            parameter.Timestamp = DateTime.Now;
                            this.UpdateMbTask.ReportProgress(0, parameter);
                        }
                    }
                }
            } while (!UpdateMbTask.CancellationPending);
            e.Cancel = true;
        }

        /// <summary>
        /// Handles only function-3 replies, and only after startDevice has set ModbusReceive. The
        /// three header bytes and two trailing CRC bytes are skipped, and each register is two
        /// big-endian bytes. So a 9-byte reply holds (9 − 5) / 2 = 2 registers, built from bytes
        /// 3–4 and 5–6; bytes 0x01 0x2C give 300.
        /// </summary>
        void ActiveModbus_MessageReceived(object sender, EventArgs e)
        {
            DeviceResponse Response = sender as DeviceResponse;

            if (Response != null && Response.MessageOk && ModbusReceive != null)
            {
                if (Response.Function == 3)
                {
                    ModbusReceive.ValueValid = true;
                    int size = (Response.Response.Length - 5) / 2;
                    Int16[] Values = new Int16[size];
                    for (int i = 0; i < ((Response.Response.Length - 5) / 2); i++)
                    {

                        Values[i] = Response.Response[2 * i + 3];
                        Values[i] = (Int16)(Values[i] << 8);
                        Values[i] = (Int16)(Values[i] + (Int16)Response.Response[2 * i + 4]);
                        
                    }
                    // Register i goes to the function-3 parameter whose EnumIndex is i. Only
                    // differing values are written and flagged with blnChange, so the Modbus
                    // worker picks them up on its next pass if the parameter is in
                    // LocalMbParameterList.
                    for (int i = 0; i < size; i++)
                    {
                        Parameter pmm = LocalParameterList.Find(delegate(Diagnose.Parameter pdb) { return (pdb.ModbusFunction == 3 && pdb.EnumIndex == i); });
                        if (pmm != null)
                        {
                            if (pmm.Value != Values[i])
                            {
                                pmm.strValue = Values[i].ToString();
                                pmm.blnChange = true;
                                pmm.ControlResponse();
                                pmm.TriggerThreadsaveBinding();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts pm.Value into the drive's scale and stores it in ModbusValue; nothing is sent
        /// here. The value is capped at Average when StayInRange is set, always capped at maxValue,
        /// and truncated to int before scaling: 1250 with MaxRpm 2500 gives 1250 × 8192 / 2500 =
        /// 4096.
        /// </summary>
        public void calculateRpm(Parameter pm)
        {
            double Unit = pm.Value;

            if (pm.StayInRange)
            {
                if (Unit > pm.Average) Unit = pm.Average;
            }

            if (Unit > pm.maxValue) Unit = pm.maxValue;

            int UnitInt = ((int)Unit * MaxRpmValue) / MaxRpm;
            pm.ModbusValue = UnitInt.ToString();
	    }

        /// <summary>
        /// Ramps the RPMU parameter down in two steps: first to Average if CurrentValue exceeds it,
        /// otherwise to half of it, then after 50 ms to "0". For example, "3000" with Average 2000
        /// gives "2000", and "1000" gives "500". An unparseable CurrentValue is logged and treated
        /// as 0. Each step only recomputes ModbusValue, so nothing reaches the drive until
        /// exeCommand sends this parameter.
        /// </summary>
        public void MotorRevDown()
        {
            Diagnose.Parameter leavingUnitParam = LocalParameterList.Find(delegate(Diagnose.Parameter pm) { return pm.ModbusCode.Trim() == "RPMU"; });
            if (leavingUnitParam != null)
            {
                string UnitNo = leavingUnitParam.CurrentValue;
                double Unit = 0;
                try { Unit = double.Parse(leavingUnitParam.CurrentValue, culture); }
                catch (Exception ex)
                {
                    if(this._logging)
                        this.log.logging("ModBus: " + ex.Message);
                }

                if (Unit > leavingUnitParam.Average)
                {
                    UnitNo = leavingUnitParam.Average.ToString(culture);
                }
                else
                {
                    Unit = Unit / 2;
                    UnitNo = Unit.ToString(culture);
                }
                leavingUnitParam.CurrentValue = UnitNo;

                calculateRpm(leavingUnitParam);

                System.Threading.Thread.Sleep(50);

                leavingUnitParam.CurrentValue = "0";

                calculateRpm(leavingUnitParam);
            }
        }

	    /// <summary>
	    /// Sends the parameter whose trimmed ModbusCode is START, and does nothing when there is
	    /// none.
	    /// </summary>
	    public void MotorOn()
	    {
            Diagnose.Parameter leavingUnitParam = LocalParameterList.Find(delegate(Diagnose.Parameter pm) { return pm.ModbusCode.Trim() == "START"; });
            if (leavingUnitParam != null)
            {
                exeCommand(leavingUnitParam);
            }
	    }

	    /// <summary>
	    /// Sends the parameter whose trimmed ModbusCode is STOP. The digital-input shutdown path
	    /// also calls this.
	    /// </summary>
	    public void MotorOff()
	    {
            Diagnose.Parameter leavingUnitParam = LocalParameterList.Find(delegate(Diagnose.Parameter pm) { return pm.ModbusCode.Trim() == "STOP"; });
            if (leavingUnitParam != null)
            {
                exeCommand(leavingUnitParam);
            }
	    }

    	/// <summary>
    	/// Same loop as the Modbus worker, run over the power-supply parameters.
    	/// </summary>
    	void UpdatePwrTask_DoWork(object sender, DoWorkEventArgs e)
    	{
    		do
    		{
				foreach (Parameter parameter in LocalPwrParameterList)
                {
                    if (parameter != null)
                    {
                        if ((parameter.blnChange || parameter.Update()))
                        {
                            parameter.blnChange = false;
                            parameter.Timestamp = DateTime.Now;
                            this.UpdatePwrTask.ReportProgress(0, parameter);
                        }
                    }
                }
    		} while (!UpdatePwrTask.CancellationPending);
    		e.Cancel = true;
    	}

    	void UpdatePwrTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    	{
    		
    	}

    	/// <summary>
    	/// Sends the reported power parameter through exeCommand, then refreshes its binding.
    	/// </summary>
    	void UpdatePwrTask_ProgressChanged(object sender, ProgressChangedEventArgs e)
    	{
    		if (e.UserState != null && e.UserState.GetType() == typeof (Parameter))
    		{
                Parameter parameter = (Parameter)e.UserState;
                this.exeCommand(parameter,false);
                parameter.TriggerThreadsaveBinding();
    		}
    	}

        /// <summary>
        /// Applies a power-supply reply to every parameter whose Id.strId equals the reply's
        /// ParameterId. ControlResponse runs for all of them, but ValueValid, blnChange and the
        /// binding change only when the reply text lacks "OK". A reply containing "OK" therefore
        /// leaves ValueValid as exeCommand left it, which is false.
        /// </summary>
        void ActivePowerSupply_MessageReceived(object sender, EventArgs e)
        {
            DeviceResponse res = sender as DeviceResponse;
            if (res != null)
            {
                if(res != null && res.MessageOk)
                {
                    List<Parameter> olist = LocalParameterList.FindAll(delegate(Parameter pdb) { return (pdb.Id.strId == res.ParameterId); });
                    foreach (Parameter pm in olist)
                    {
                        if (pm != null)
                        {
                            pm.CurrentResponse = res.TxtResponse;
                            pm.ControlResponse();

                            if (!pm.CurrentResponse.Contains("OK"))
                            {
                                pm.ValueValid = true;
                                pm.blnChange = true;
                                pm.TriggerThreadsaveBinding();
                            }
                        }
                    }

                    
                }
            }
            
        }

	    /// <summary>
	    /// Sends the parameter whose trimmed PowerCode is PSTOP, if there is one.
	    /// </summary>
	    public void PowerOff()
	    {
            Diagnose.Parameter PwrStop = LocalParameterList.Find(delegate(Diagnose.Parameter pm) { return pm.PowerCode.Trim() == "PSTOP"; });
            if (PwrStop != null)
            {
                this.exeCommand(PwrStop);
            }

	    }

	    /// <summary>
	    /// Opens the port and starts the worker only when the worker is idle. Returns true whenever
	    /// the motor is marked available, including when the worker was already running.
	    /// </summary>
	    public bool StartMb()
		{
			if(this.MotorAvailable)
			{
    			if (!UpdateMbTask.IsBusy)
                {
                    this.mbOpen();
                    UpdateMbTask.RunWorkerAsync();
                }
    			return true;
			}
            this.log.logging("Motor Device not started!");
			return false;
	    }

	    /// <summary>
	    /// CancelAsync only requests a stop: the DoWork loop exits after finishing its current
	    /// pass, while the port is closed immediately.
	    /// </summary>
	    public bool StopMb()
	    {
			if(this.MotorAvailable)
			{
    			if(UpdateMbTask.IsBusy)
    				UpdateMbTask.CancelAsync();
                
                this.mbClose();
    			return true;
			}
			return false;
	    }

    	/// <summary>
    	/// Same as StartMb, for the power supply and its port.
    	/// </summary>
    	public bool StartPwr()
    	{
    		if(this.PowersupplyAvailable)
    		{
        		if(!UpdatePwrTask.IsBusy)
                {
                    this.pbOpen();
        			UpdatePwrTask.RunWorkerAsync();
                }
        		return true;
    		}

            this.log.logging("Power Device not started!");
    		return false;
    	}

    	public bool StopPwr()
    	{
    		if (this.PowersupplyAvailable)
    		{
    			if (UpdatePwrTask.IsBusy)
    				UpdatePwrTask.CancelAsync();
                this.pbClose();
    			return true;
    		}
    		return false;
    	}

    	/// <summary>
    	/// No port is opened here, because the I/O device is created in SetIODevice.
    	/// </summary>
    	public bool StartIo()
    	{
    		if (this.IODeviceAvailable)
    		{
    			if (!UpdateIOTask.IsBusy)
    				UpdateIOTask.RunWorkerAsync();
    			return true;
    		}
            this.log.logging("IoDevice not started!");

    		return false;
    	}

    	public bool StopIo()
    	{
    		if (this.IODeviceAvailable)
    		{
    			if (UpdateIOTask.IsBusy)
    				UpdateIOTask.CancelAsync();

    			return true;
    		}
    		return false;
    	}

        /// <summary>
        /// Stores the dongle that exeCommand uses for CAN frames and starts the CAN worker if it is
        /// idle. A null dongle changes nothing and returns false.
        /// </summary>
        public bool StartCan(CanDongleComponent cbd)
        {
            if (cbd != null)
            {
                canbd = cbd;
                if (!UpdateCanTask.IsBusy)
                {
                    this.UpdateCanTask.RunWorkerAsync();
                }
                return true;
            }
            return false;
        }

        public bool StopCan()
        {
            if (this.UpdateCanTask.IsBusy)
            {
                this.UpdateCanTask.CancelAsync();
            }
            return true;
        }

        /// <summary>
        /// Starts the Modbus, power and I/O channels; CAN is started separately through StartCan
        /// because it needs a dongle.
        /// </summary>
        public void Start()
        {
            this.StartMb();
            this.StartPwr();
            this.StartIo();
        }

        /// <summary>
        /// Unlike Start, this also cancels the CAN worker.
        /// </summary>
        public void Stop()
        {
            this.StopMb();
            this.StopPwr();
            this.StopIo();
            this.StopCan();
        }

    	/// <summary>
    	/// Polls every incoming power parameter and then every incoming Modbus parameter, calling
    	/// exeCommand on each one to send its command. Within each group, the first failed send
    	/// ends that group.
    	/// </summary>
    	public bool UpdateIncomingValues()
    	{
    		bool ok = true;
    		if (this.PowersupplyAvailable)
    		{
    			foreach (Parameter parameter in IncomingPwrParameters)
    			{
					if( parameter != null)
					{
						parameter.Timestamp = DateTime.Now;

						ok = this.exeCommand(parameter, false);

						if (!ok)
							break;
					}
    			}
    		}
    		if (this.MotorAvailable)
    		{
    			foreach (Parameter parameter in IncomingMbParameters)
    			{
					if( parameter != null)
					{
						parameter.Timestamp = DateTime.Now;

						ok = this.exeCommand(parameter, false);

						if (!ok)
							break;
					}
    			}
    		}
            return ok;
    	}
        //----------------------------Paramterdevice------------------------

        public bool exeCommand(Parameter parameter, bool scriptcall = false)
        {
            // Dispatches one parameter by its channel flags in the order I/O device, CAN, power
            // supply, Modbus. I/O outputs return after the write and never reach the later
            // branches, while I/O inputs fall through. Power and Modbus parameters return their
            // branch's result; anything else logs "not executed" and returns false.
            if (parameter == null)
            {
                this.log.logging("Parameter is null!");
                return false;
            }
            if (((HexPort)mbPort).IsOpen())
                this.OnSendSimMessage(parameter, EventArgs.Empty);

            // Stamps the parent's BaseTimestamp with the time of this command.
            if (parameter.parent != null)
            {
                DateTime tempTime = parameter.parent.BaseTimestamp;
                parameter.parent.BaseTimestamp = DateTime.Now;
                TimeSpan span = (parameter.parent.BaseTimestamp - tempTime); 
            }

            if (parameter.IsLabjack && localIODevice != null)
            {
                if (parameter.In)
                {
                    switch (parameter.LabjackType)
                    {
                        // Timer input: resets the device timer using spnOffset and clears
                        // blnValue, then continues to the checks below.
                        case 3:
                            {
                                //ResetTimer
                                localIODevice.ResetTimer(parameter.LabjackChannel, parameter.spnOffset);
                                parameter.blnValue = false;
                            }
                            break;
                    }
                }
                else
                {
                    switch (parameter.LabjackType)
                    {
                        case 0://digital out/in
                            {
                                localIODevice.DigitalOut(parameter.LabjackChannel, parameter.blnValue);
                            }
                            break;
                        case 1:
                            {
                                localIODevice.AnalogOut(parameter.LabjackChannel, parameter.Value);
                            }
                            break;

                        case 4:
                            {
                                //tipTronik
                                if (parameter.SelectedEnumTable != null)
                                {
                                    // A non-zero WaardeRust plays the sequence rest, value, to,
                                    // value, rest, writing MSB then LSB for each step with
                                    // Delay(100) after each pair. When it is zero, the value pair
                                    // is written once. A null SelectedEnumTable returns false
                                    // without writing anything.
                                    if (parameter.SelectedEnumTable.WaardeRust != 0)
                                    {
                                        localIODevice.WriteI2CMSB((byte)parameter.SelectedEnumTable.getWaardeRustMsb(true));
                                        localIODevice.WriteI2CLSB((byte)parameter.SelectedEnumTable.getWaardeRustLsb(true));

                                        new Delay(100);

                                        localIODevice.WriteI2CMSB((byte)parameter.SelectedEnumTable.getWaardeMsb(true));
                                        localIODevice.WriteI2CLSB((byte)parameter.SelectedEnumTable.getWaardeLsb(true));

                                        new Delay(100);

                                        localIODevice.WriteI2CMSB((byte)parameter.SelectedEnumTable.getWaardeToMsb(true));
                                        localIODevice.WriteI2CLSB((byte)parameter.SelectedEnumTable.getWaardeToLsb(true));

                                        new Delay(100);

                                        localIODevice.WriteI2CMSB((byte)parameter.SelectedEnumTable.getWaardeMsb(true));
                                        localIODevice.WriteI2CLSB((byte)parameter.SelectedEnumTable.getWaardeLsb(true));

                                        new Delay(100);

                                        localIODevice.WriteI2CMSB((byte)parameter.SelectedEnumTable.getWaardeRustMsb(true));
                                        localIODevice.WriteI2CLSB((byte)parameter.SelectedEnumTable.getWaardeRustLsb(true));

                                        new Delay(100);
                                        if (_logging)
                                            log.logging("Tiptronic send!");
                                    }
                                    else//setI2C
                                    {
                                        localIODevice.WriteI2CMSB((byte)parameter.SelectedEnumTable.getWaardeMsb(true));
                                        localIODevice.WriteI2CLSB((byte)parameter.SelectedEnumTable.getWaardeLsb(true));
                                    }
                                }
                                else
                                    return false;
                            }
                            break;

                        case 16:
                            { //PWM Out
                                localIODevice.DutyCycleOut(parameter.LabjackChannel, parameter.LabjackDivider, parameter.intValue);
                            }
                            break;
                    }
                    // Reached by every output type, including types with no case above, which
                    // write nothing.
                    return true; 
                }
                
            }

            // Sends the parent CanLibRec's message through the dongle. When the unit is "can" and
            // spnOffset is non-zero, CanId is replaced by spnOffset first. Without a dongle
            // nothing is sent, and execution continues in both cases.
            if (parameter.IsCanLibRec && parameter.parent is CanLibRec)
            {
                if (canbd != null)
                {
                    CanLibRec clr = parameter.parent as CanLibRec;

                    if(parameter.idUnit == "can" && parameter.spnOffset != 0)
                        clr.canmessage.CanId = (int)parameter.spnOffset;
                    canbd.SendMessage(clr.canmessage);
                }
            }
            
            if(parameter.IsPower)
            {
                if (((TextPort)pbPort).IsOpen())
                {
                    try
                    {
                        // Commands are text ending in a carriage return. Outputs with unit "value"
                        // or "can" get a space and the trimmed CurrentValue appended, so command
                        // CMD with CurrentValue " 12.5 " is sent as CMD 12.5 followed by the
                        // carriage return.
                        string command = parameter.PowerCommand.Trim();

                        if (!parameter.In)
                        {
                            if (parameter.idUnit == "value" || parameter.idUnit == "can")
                                command = command + " " + parameter.CurrentValue.Trim();
                        }

                        command = command + "\r";

                        if (ActivePowerSupply != null)
                        {
                            // ActivePowerSupply_MessageReceived sets ValueValid again for a
                            // matching reply that lacks "OK".
                            parameter.ValueValid = false;
                            ActivePowerSupply.SendCommand(command, parameter.Id.strId);
                            if (logging)
                                this.log.logging("Command: " + command);
                            return true;
                        }
                        else
                        {
                            Status = "Device not active";
                            this.log.logging("Powersupply: " + Status);
                            OnStatusChange(Status, EventArgs.Empty);
                            return false;
                        }


                    }
                    catch (Exception ex)
                    {
                        Status = ex.Message;
                        this.log.logging("Powersupply: " + Status);
                        OnStatusChange(Status, EventArgs.Empty);
                        return false;
                    }
                }
                else
                {
                    Status = "Port not open";
                    this.log.logging("Powersupply: " + Status);
                    OnStatusChange(Status, EventArgs.Empty);
                    return false;
                }
            }
            else
            {
                if (parameter.IsModbus)
                {
                    bool ok = true;

                    // RPMU recomputes ModbusValue from Value, and ONOFF maps blnValue to maxValue
                    // or minValue. Both run before ModbusValue is read below.
                    if (parameter.ModbusCode.Trim() == "RPMU")
                    {
                        this.calculateRpm(parameter);
                    }

                    if (parameter.ModbusCode.Trim() == "ONOFF")
                    {
                        if (parameter.blnValue)
                            parameter.ModbusValue = parameter.maxValue.ToString();
                        else
                            parameter.ModbusValue = parameter.minValue.ToString();
                    }

                    // These conversions sit outside the try blocks, so an address or parameter
                    // number that does not fit a byte or ushort throws to the caller.
                    byte mbAdr = System.Convert.ToByte(parameter.ModbusAddress);
                    ushort mbPar = System.Convert.ToUInt16(parameter.ModbusParameter);
                    try
                    {
                        // A ModbusValue that does not parse as ushort is sent as 0. The same value
                        // also goes out as the single element of dd.
                        ushort mbValue = 0;
                        ushort.TryParse(parameter.ModbusValue, out mbValue);
                        
                        short[] dd = new short[1];
                        dd[0] = (short)mbValue;
                        try
                        {
                            if (((HexPort)this.mbPort).IsOpen())
                            {
                                if (ActiveModbus != null)
                                {
                                    parameter.ValueValid = false;
                                    ActiveModbus.SendModbusFc(parameter.ModbusFunction, mbAdr, mbPar, mbValue, parameter.Id.strId, dd);
                                }
                            }
                            else
                            {
                                ok = false;
                                Status = "Error while opening Com port.";
                                this.log.logging(Status);
                                OnStatusChange(Status, EventArgs.Empty);
                            }
                        }
                        catch (Exception ex)
                        {
                            ok = false;
                            Status = "Error in write function: " + ex.Message;
                            this.log.logging(Status);
                            OnStatusChange(Status, EventArgs.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        Status = ex.Message;
                        this.log.logging(ex.Message);
                        OnStatusChange(Status, EventArgs.Empty);
                    }

                    return ok;
                }
            }
            if(logging)
                this.log.logging(parameter.Name + " not executed!");
            return false;
        }
        /// <summary>
        /// Opens only when the port is not already open, using the Modbus serial number at 9600
        /// baud, 8 data bits and no parity. The serial number is copied in SetMotorDevice, so that
        /// must run first.
        /// </summary>
        public bool mbOpen()
        {
	        return ((HexPort)mbPort).IsOpen() || ((HexPort)mbPort).Open(this.localFTDISnModbus, 9600, 8, Parity.None, StopBits.None);
        }

        /// <summary>
        /// Closes the port if it is open and reports the outcome through Status and StatusChange.
        /// Returns false when the port was not open or closing threw.
        /// </summary>
        public bool mbClose()
        {
            if (((HexPort)mbPort).IsOpen())
            {
                try
                {
                    ((HexPort)mbPort).ClosePort();    
                }
                catch (System.Exception e)
                {
                    Status = "Error closing " + mbPort.PortName + ": " + e.Message;
                    OnStatusChange(this.Status, EventArgs.Empty);
                    return false;
                }
                Status = mbPort.PortName + " closed successfully";
                OnStatusChange(this.Status, EventArgs.Empty);
    			return true;
    		}

            Status = mbPort.PortName + " is not open";
            OnStatusChange(this.Status, EventArgs.Empty);
            return false;
        }

        /// <summary>
        /// Same pattern for the power supply, opened by the serial number copied in SetPowerDevice;
        /// unlike mbOpen, it passes 0 for both numeric settings.
        /// </summary>
        public bool pbOpen()
        {
            return ((TextPort)pbPort).IsOpen() || ((TextPort)pbPort).Open(this.localFTDISnPower, 0,0,Parity.None, StopBits.None);
        }

        /// <summary>
        /// Mirror of mbClose for the power-supply port, with the same status messages and return
        /// values.
        /// </summary>
        public bool pbClose()
        {
            if(((TextPort)pbPort).IsOpen())
            {
                try
                {
                    ((TextPort)pbPort).ClosePort();    
                }
                catch (System.Exception e)
                {
                    Status = "Error closing " + pbPort.PortName + ": " + e.Message;
                    OnStatusChange(this.Status, EventArgs.Empty);
                    return false;
                }
                Status = pbPort.PortName + " closed successfully";
                OnStatusChange(this.Status, EventArgs.Empty);
				return true;
			}

            Status = pbPort.PortName + " is not open";
            OnStatusChange(this.Status, EventArgs.Empty);
            return false;
        }
	}
}
