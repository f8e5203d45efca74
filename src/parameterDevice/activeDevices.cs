/*
 * Ties a set of device-control UI components, a CAN dongle, a database control and a parameter
 * display to one ParameterDevice, which this component creates and later replaces. Assigning the
 * control properties subscribes to their events. When the database control raises
 * DataControlChange with an InitData sender, the old ParameterDevice is disposed and a new one is
 * built from that data's coupled parameter list and the initial settings. Each attached
 * DeviceControl is then re-initialised, and CAN is restarted if a dongle is already active.
 * Checkbox events from the controls start or stop the IO, motor and power parts of that device and
 * add or remove their parameters on the display, while combo box changes write into the initial
 * settings. Device status and sim messages are re-raised as this component's own events, and an
 * out-of-range parameter value triggers a motor and power shutdown sequence.
 */
using System;
using System.Windows.Forms;
using Diagnose;
using System.ComponentModel;
using CanBus;
using Devices;

namespace parameterDevice
{
    public class ActiveDevices : System.ComponentModel.Component
    {
        private CanDongleComponent canDongle;
        private DeviceControl motorControl;
        private DeviceControl powerControl;
        private DeviceControl ioControl;
        /// <summary>
        /// Current parameter device. It is null until the first InitData selection and replaced on
        /// each later one, which is why almost every member checks it for null first.
        /// </summary>
        private ParameterDevice localPmD;
        private InitDatabase.DataBaseControl dataBaseControl;
        /// <summary>
        /// Last InitData received from the database control; its ParamValueOutOfRange event drives
        /// the shutdown handler.
        /// </summary>
        private InitDatabase.InitData SelectedDatabase;
        /// <summary>
        /// Optional; every handler that lists or removes parameters skips the display when this is
        /// null.
        /// </summary>
        private ParameterControls.ParameterDisplay activeParameterDisplay;
        private System.ComponentModel.IContainer components;


        public event EventHandler MotorActivateChange;
        public event EventHandler SendSimMessage;
		public event EventHandler StatusChange;

        /// <summary>
        /// The first argument is forwarded as the event sender, so subscribers receive whatever
        /// object the device passed as sender rather than this component.
        /// </summary>
        protected void OnSendSimMessage(Object code, EventArgs e)
        {
            if (SendSimMessage != null)
                SendSimMessage(code, e);
        }

        protected void OnStatusChange(Object status, EventArgs e)
        {
            if (StatusChange != null)
                StatusChange(status, e);

        }

        protected void OnMotorActivateChange(Object status, EventArgs e)
        {
            if (MotorActivateChange != null)
                MotorActivateChange(status, e);
        }

        private bool stopDevices;

        /// <summary>
        /// Cached enable flags. They are pushed to the matching control only inside their setters
        /// and only while that control is Active, so a value set while the control is inactive is
        /// not forwarded until the property is set again.
        /// </summary>
        private bool motorRunEnable = true;
        private bool powerRunEnable = true;
    

        public ActiveDevices()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Registering with the container lets the container that owns it dispose this component
        /// together with its other components.
        /// </summary>
        public ActiveDevices(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }


        /// <summary>
        /// Stops the whole parameter device without touching any control's RunCheck flag, unlike
        /// stopMotor and stopPower.
        /// </summary>
        public void stop()
        {
            if (localPmD != null)
            {
                localPmD.Stop();
            }
        }
        /// <summary>
        /// Acts only when a motor control is attached and active and a device exists; after StopMb
        /// it clears the control's RunCheck flag to match.
        /// </summary>
        public void stopMotor()
        {
            if ((motorControl != null) && (motorControl.Active) && (localPmD != null))
            {
                localPmD.StopMb();
                motorControl.RunCheck = false;
            }

        }

        /// <summary>
        /// Same pattern as stopMotor, using StopPwr and the power control.
        /// </summary>
        public void stopPower()
        {
            if ((powerControl != null) && (powerControl.Active) && (localPmD != null))
            {
                localPmD.StopPwr();
                powerControl.RunCheck = false;
            }

        }


        [System.ComponentModel.Category("Custom"),
         System.ComponentModel.DefaultValueAttribute("None"),
         System.ComponentModel.Description("Parameter Display control")]
        public ParameterControls.ParameterDisplay ActiveParameterDisplay
        {
            get
            {
                return activeParameterDisplay;
            }
            set
            {
                activeParameterDisplay = value;
            }
        }


        [System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValueAttribute("None"),
         System.ComponentModel.Description("Active canbus component")]
        public CanDongleComponent CanDongle
        {
            get
            {
                return canDongle;
            }
            // Subscribes to open and close so CAN on the device follows the dongle. No CAN start
            // happens here, so a dongle that is already open reaches the device only through the
            // ActiveDongle check in the database-change handler.
            set
            {
                canDongle = value;
                if (canDongle != null)
                {
                    canDongle.DongleOpen += new EventHandler(canDongle_DongleOpen);
                    canDongle.DongleClose += new EventHandler(canDongle_DongleClose);
                }
            }
        }

        private void canDongle_DongleClose(object sender, EventArgs e)
        {
            if (localPmD != null)
                localPmD.StopCan();

        }

        /// <summary>
        /// Hands the dongle to the current device. If no device exists yet the open is not
        /// remembered; the later rebuild checks ActiveDongle instead.
        /// </summary>
        private void canDongle_DongleOpen(object sender, EventArgs e)
        {
            if (localPmD != null)
                localPmD.StartCan(canDongle);
        }

        [System.ComponentModel.Category("Custom"),
         System.ComponentModel.DefaultValueAttribute(true),
         System.ComponentModel.Description("Set motor run enable")]
        public bool MotorRunEnable
        {
            get
            {
                return motorRunEnable;
            }
            // Stores the flag even when no active motor control exists, so the getter always
            // reflects the last value set.
            set
            {
                motorRunEnable = value;
                if ((MotorControl != null) && (MotorControl.Active))
                    MotorControl.RunEnable = motorRunEnable;
            }
        }

        [System.ComponentModel.Category("Custom"),
	     System.ComponentModel.DefaultValueAttribute(true),
	     System.ComponentModel.Description("Stop Devices")]
        public bool StopDevices
        {
            get
            {
                return stopDevices;
            }
            // Only a true value acts, by stopping the device; setting false just records the flag
            // and restarts nothing.
            set
            {
                stopDevices = value;
                if ((localPmD != null) && ( stopDevices))
                {
                    localPmD.Stop();
                }
            }
        }


        [System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValueAttribute(true),
        System.ComponentModel.Description("Set power run enable")]
        public bool PowerRunEnable
        {
            get
            {
                return powerRunEnable;
            }
            set
            {
                powerRunEnable = value;
                if ((PowerControl != null) && (PowerControl.Active))
                    PowerControl.RunEnable = powerRunEnable;
            }
        }

        /// <summary>
        /// -1 marks that no parameter device exists yet; otherwise the device's value is returned.
        /// </summary>
        public int Xtal
        {
            get
            {
                if (localPmD != null)
                    return localPmD.Xtal;
                else
                    return -1;
            }
        }

        /// <summary>
        /// Returns an empty string when no device exists.
        /// </summary>
        public string LastIOError
        {
            get
            {
                if (localPmD != null)
                    return localPmD.LastIOError;
                else
                    return "";
            }
        }

        /// <summary>
        /// Reads the control's Active state, not the device, so it can be true before any database
        /// has been selected.
        /// </summary>
        public bool MotorActive
        {
            get
            {
                if (MotorControl != null)
                    return MotorControl.Active;
                else
                    return false;
            }
        }

        public bool PowerActive
        {
            get
            {
                if (PowerControl != null)
                    return PowerControl.Active;
                else
                    return false;
            }
        }

        public bool IODeviceActive
        {
            get
            {
                if (ioControl != null)
                    return ioControl.Active;
                else
                    return false;
            }
        }


        [System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValueAttribute("None"),
         System.ComponentModel.Description("Database control")]
        public InitDatabase.DataBaseControl DataBaseControl
        {
            get
            {
                return dataBaseControl;
            }
            // This subscription is what makes database selection create the parameter device;
            // without a database control localPmD stays null.
            set
            {
                dataBaseControl = value;
                if (dataBaseControl != null)
                {
                    dataBaseControl.DataControlChange += new EventHandler(dataBaseControl_DataControlChange);
                }
            }
        }


        [System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValueAttribute("None"),
         System.ComponentModel.Description("Motor control")]
        public DeviceControl MotorControl
        {
            get
            {
                return motorControl;
            }
            // Wires three handlers. IOControl wires only ActivateChange and DeviceSettingChange,
            // because nothing here starts or stops IO from a run event.
            set
            {
                motorControl = value;
                if (motorControl != null)
                {
                    motorControl.ActivateChange += new EventHandler(motorControl_ActivateChange);
                    motorControl.RunDevice += new EventHandler(motorControl_RunDevice);
                    motorControl.DeviceSettingChange += new EventHandler(motorControl_DeviceSettingChange);
                }
            }
        }


        [System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValueAttribute("None"),
         System.ComponentModel.Description("Power control")]
        public DeviceControl PowerControl
        {
            get
            {
                return powerControl;
            }
            set
            {
                powerControl = value;
                if (powerControl != null)
                {
                    powerControl.ActivateChange += new EventHandler(powerControl_ActivateChange);
                    powerControl.RunDevice += new EventHandler(powerControl_RunDevice);
                    powerControl.DeviceSettingChange += new EventHandler(powerControl_DeviceSettingChange);
                }
            }
        }


        [System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValueAttribute("None"),
         System.ComponentModel.Description("IO control")]
        public DeviceControl IOControl
        {
            get
            {
                return ioControl;
            }
            set
            {
                ioControl = value;
                if (ioControl != null)
                {
                    ioControl.ActivateChange += new EventHandler(ioControl_ActivateChange);
                    ioControl.DeviceSettingChange += new EventHandler(ioControl_DeviceSettingChange);
                }
            }
        }

        /// <summary>
        /// The three Available properties ask the device, unlike the Active properties, and return
        /// false while no device exists.
        /// </summary>
        public bool MotorAvailable
        {
            get
            {
                if (localPmD != null)
                    return localPmD.MotorAvailable;
                else
                    return false;
            }
        }

        public bool IoDeviceAvailable
        {
            get
            {
                if (localPmD != null)
                    return localPmD.IODeviceAvailable;
                else
                    return false;
            }
        }

        public bool PowerAvailable
        {
            get
            {
                if (localPmD != null)
                    return localPmD.PowersupplyAvailable;
                else
                    return false;
            }
        }


        //Event definition updateActivedevices
        public event EventHandler UpdateActivedevices;

        // Function updateActivedevices
        protected void OnUpdateActivedevices(ParameterDevice Pd, EventArgs e)
        {
            if (UpdateActivedevices != null)
                UpdateActivedevices(Pd, e);
        }

        /// <summary>
        /// The sender must be the control's CheckBox. Checked starts the IO part and lists both
        /// outgoing and incoming IO parameters on the display. Unchecked stops it and removes the
        /// display's parameters under the IO device label.
        /// </summary>
        private void ioControl_ActivateChange(Object sender, EventArgs e)
        {
            if (localPmD != null)
            {
                if ((sender as CheckBox).Checked)
                {
                    localPmD.StartIo();

                    if (activeParameterDisplay != null)
                    {
                        //Add outgoing IO paramters
                        foreach (Diagnose.Parameter item in localPmD.OutgoingIOParameters)
                        {
                            activeParameterDisplay.UpdateParameterList(item, false);

                        }
                        //Add incoming IO paramters
                        foreach (Diagnose.Parameter item in localPmD.IncomingIOParameters)
                        {
                            activeParameterDisplay.UpdateParameterList(item, false);

                        }
                    }

                }
                else
                {
                    localPmD.StopIo();

                    if (activeParameterDisplay != null)
                    {
                        activeParameterDisplay.RemoveDeviceParameters("LABJACK", true);
                    }
                }

            }
        }
        /// <summary>
        /// When checked, SetPowerDevice(true) must succeed before startDevice is called, but the
        /// power parameters are added to the display whether or not it succeeds.
        /// </summary>
        private void powerControl_ActivateChange(Object sender, EventArgs e)
        {
            if (localPmD != null)
            {
                if ((sender as CheckBox).Checked)
                {
                    if (localPmD.SetPowerDevice((sender as CheckBox).Checked))
                    {
                        // This handler passes 2 to both startDevice and stopDevice, and the motor
                        // handler passes 1 to both, so each number must stay paired across its
                        // start and stop calls.
                        localPmD.startDevice(2);

                    }

                    if (activeParameterDisplay != null)
                    {
                        //Add outgoing Power paramters
                        foreach (Diagnose.Parameter item in localPmD.OutgoingPwrParameters)
                        {
                            activeParameterDisplay.UpdateParameterList(item, false);

                        }
                        //Add incoming Power paramters
                        foreach (Diagnose.Parameter item in localPmD.IncomingPwrParameters)
                        {
                            activeParameterDisplay.UpdateParameterList(item, false);

                        }
                    }
                }
                else
                {
                    localPmD.stopDevice(2);

                    if (activeParameterDisplay != null)
                    {
                        // Removal uses the POWER label, matching the group this handler added from
                        // the power parameter lists.
                        activeParameterDisplay.RemoveDeviceParameters("POWER", true);
                    }
                }
            }
        }

        /// <summary>
        /// Raises MotorActivateChange before acting, and only when a device exists; the rest
        /// mirrors the power handler with SetMotorDevice and the motor parameter lists.
        /// </summary>
        private void motorControl_ActivateChange(Object sender, EventArgs e)
        {
            if (localPmD != null)
            {
                OnMotorActivateChange(sender, e);
                if ((sender as CheckBox).Checked)
                {
                    if (localPmD.SetMotorDevice((sender as CheckBox).Checked))
                    {
                        localPmD.startDevice(1);
                    }

                    if (activeParameterDisplay != null)
                    {
                        //Add outgoing Motor paramters
                        foreach (Diagnose.Parameter item in localPmD.OutgoingMbParameters)
                        {
                            activeParameterDisplay.UpdateParameterList(item, false);

                        }
                        //Add incoming Motor paramters
                        foreach (Diagnose.Parameter item in localPmD.IncomingMbParameters)
                        {
                            activeParameterDisplay.UpdateParameterList(item, false);

                        }
                    }
                }
                else
                {
                    localPmD.stopDevice(1);
                    if (activeParameterDisplay != null)
                    {
                        activeParameterDisplay.RemoveDeviceParameters("MOTOR", true);
                    }
                }
            }
        }

        /// <summary>
        /// Checked with a device calls StartPwr. Every other case, including an unchecked box with
        /// no device, reaches the else branch, where the null check prevents the stop call.
        /// </summary>
        private void powerControl_RunDevice(Object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked & localPmD != null)
                localPmD.StartPwr();
            else
            {
                if (localPmD != null)
                    localPmD.StopPwr();
            }
        }

        /// <summary>
        /// Same as the power run handler but with StartMb and StopMb; here the condition uses the
        /// short-circuit operator.
        /// </summary>
        private void motorControl_RunDevice(Object sender, EventArgs e)
        {
            if ((sender as CheckBox).Checked && localPmD != null)
                localPmD.StartMb();
            else
            {
                if (localPmD != null)
                    localPmD.StopMb();
            }
        }

        /// <summary>
        /// Copies the combo box text into all three motor Sn fields of InitialSettings at once, so
        /// each of them holds the same value. The sender must be a ComboBox.
        /// </summary>
        private void motorControl_DeviceSettingChange(Object sender, EventArgs e)
        {
            if ((dataBaseControl != null) && (dataBaseControl.InitialSettings != null))
            {
                dataBaseControl.InitialSettings.SnModbusASTRONIC = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnModbusDSG6 = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnModbusDSG7 = (sender as ComboBox).Text;
            }
        }

        /// <summary>
        /// Same pattern for the three power Sn fields.
        /// </summary>
        private void powerControl_DeviceSettingChange(Object sender, EventArgs e)
        {
            if ((dataBaseControl != null) && (dataBaseControl.InitialSettings != null))
            {
                dataBaseControl.InitialSettings.SnPowerASTRONIC = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnPowerDSG6 = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnPowerDSG7 = (sender as ComboBox).Text;
            }
        }

        /// <summary>
        /// The IO selection is written to five Sn fields, two more than for motor or power.
        /// </summary>
        private void ioControl_DeviceSettingChange(Object sender, EventArgs e)
        {
            if ((dataBaseControl != null) && (dataBaseControl.InitialSettings != null))
            {
                dataBaseControl.InitialSettings.SnIOASTRONIC = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnIODSG6 = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnIODSG7 = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnIOTurbo = (sender as ComboBox).Text;
                dataBaseControl.InitialSettings.SnIOValve = (sender as ComboBox).Text;
            }
        }

        /// <summary>
        /// Only an InitData sender triggers a rebuild; any other sender is ignored.
        /// </summary>
        private void dataBaseControl_DataControlChange(object sender, EventArgs e)
        {
            if (sender is InitDatabase.InitData)
            {
                SelectedDatabase = sender as InitDatabase.InitData;
                if (SelectedDatabase != null)
                {
                    try
                    {
                        // The previous localPmD is stopped, detached and disposed before it is replaced.
                        if (localPmD != null)
                        {
                            // Removing with a new delegate works because delegate removal matches
                            // on target and method, not on the delegate instance.
                            localPmD.StatusChange -= new EventHandler(localPmD_StatusChange);
                            localPmD.SendSimMessage -= new EventHandler(localPmD_SendSimMessage);
                            localPmD.Stop();
                            localPmD.Dispose();
                            localPmD = null;
                        }
                        // The new device gets the same InitialSettings object that the
                        // DeviceSettingChange handlers write to, so later combo box edits change
                        // that shared object.
                        localPmD = new ParameterDevice(SelectedDatabase.CoupledParameterList, dataBaseControl.InitialSettings);
                        localPmD.StatusChange += new EventHandler(localPmD_StatusChange);
                        localPmD.SendSimMessage += new EventHandler(localPmD_SendSimMessage);

                        // Initialize devices
                        if (ioControl != null)
                        {
                            // A control that is not attached is skipped, and its device type from
                            // the settings is then applied nowhere. Each attached control gets its
                            // DeviceType before its Init call.
                            ioControl.DeviceType = dataBaseControl.InitialSettings.IODevice;
                            ioControl.Init();
                        }
                        if (motorControl != null)
                        {
                            motorControl.DeviceType = dataBaseControl.InitialSettings.MotorDevice;
                            motorControl.Init();
                        }
                        if (powerControl != null)
                        {
                            powerControl.DeviceType = dataBaseControl.InitialSettings.PowerDevice;
                            powerControl.Init();
                        }
                        // Init parameter device
                        localPmD.Init();
                        // CAN stopped with the previous device goes on through the new one.
                        if (canDongle != null && canDongle.ActiveDongle != null && canDongle.ActiveDongle.active)
                            localPmD.StartCan(canDongle);


                        // Subscribers receive the new device as sender, together with the original
                        // event args.
                        OnUpdateActivedevices(localPmD, e);
                        // Set out of range event
                        SelectedDatabase.ParamValueOutOfRange += new EventHandler(SelectedDatabase_ParamValueOutOfRange);

                    }
                    catch (Exception Err)
                    {
                        // Any failure during the rebuild is shown in a message box and swallowed.
                        // If the constructor threw, localPmD is left null; if a later step threw,
                        // it holds a device whose setup did not finish.
                        MessageBox.Show(Err.Message);
                    }


                }
            }
        }

        private void localPmD_SendSimMessage(object sender, EventArgs e)
        {
            OnSendSimMessage(sender, e);
        }

        private void localPmD_StatusChange(object sender, EventArgs e)
        {
            OnStatusChange(sender, e);
        }

        /// <summary>
        /// The nested finally blocks make MotorRevDown, MotorOff and PowerOff run in that order
        /// even if an earlier call throws. An exception from any of them still propagates to the
        /// raiser once the later calls have run.
        /// </summary>
        private void SelectedDatabase_ParamValueOutOfRange(object sender, EventArgs e)
        {
            if (localPmD != null)
            {
                try
                {
                    // Stop rotor
                    localPmD.MotorRevDown();

                }
                finally
                {
                    try
                    {
                        //Disable PWM
                        localPmD.MotorOff();

                    }
                    finally
                    {
                        // Stop power
                        localPmD.PowerOff();
                    }
                }
                
            }

        }

        /// <summary>
        /// The parameter device is disposed only on an explicit dispose, and only when the
        /// components container exists, which InitializeComponent always creates.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (localPmD != null)
                {
                    localPmD.Dispose();
                }
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }

}
