using System;
using System.Drawing;
using System.Windows.Forms;

namespace parameterDevice
{
    /// <summary>
    /// Selector for one device (motor, power supply or IO), the way CanDongleComponent selects a
    /// CAN adapter: a combo box of the serial numbers found, an "Active" box that activates the
    /// device and a "Run" box that runs it. The events pass the combo box or check box as sender.
    /// </summary>
    public class DeviceControl : UserControl
    {
        private Base.IODeviceType deviceType = Base.IODeviceType.None;
        private GroupBox grpBxDevice;
        private ComboBox cmbBxDevice;
        private CheckBox chckBxActive;
        private CheckBox chckBxRun;

        public event EventHandler ActivateChange;
        public event EventHandler RunDevice;
        public event EventHandler DeviceSettingChange;

        public DeviceControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the combo box with "None" and the serial numbers of the connected FTDI serial
        /// devices (none for device type None). The selection is left to the user, so the stored
        /// serial numbers stay as they are.
        /// </summary>
        public void Init()
        {
            cmbBxDevice.Items.Clear();
            cmbBxDevice.Items.Add("None");
            grpBxDevice.Text = deviceType.ToString();
            if (deviceType != Base.IODeviceType.None)
            {
                try
                {
                    FTDIport.FTDIDevicelist listofDevices = new FTDIport.FTDIDevicelist();
                    cmbBxDevice.Items.AddRange(listofDevices.GetSerialnumbers((int)FTDIport.FTDIID.RS232));
                }
                catch (Exception)
                {
                    // No FTDI driver or devices: only "None" is offered.
                }
            }
        }

        #region Properties
        public bool Active
        {
            get { return chckBxActive.Checked; }
        }

        public bool RunCheck
        {
            set { chckBxRun.Checked = value; }
        }

        public bool RunEnable
        {
            set { chckBxRun.Enabled = value; }
        }

        public Base.IODeviceType DeviceType
        {
            set { deviceType = value; }
        }
        #endregion

        #region ui events
        private void chckBxActive_CheckedChanged(object sender, EventArgs e)
        {
            ActivateChange?.Invoke(sender, e);
        }

        private void chckBxRun_CheckedChanged(object sender, EventArgs e)
        {
            RunDevice?.Invoke(sender, e);
        }

        private void cmbBxDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceSettingChange?.Invoke(sender, e);
        }
        #endregion ui events

        private void InitializeComponent()
        {
            this.grpBxDevice = new GroupBox();
            this.cmbBxDevice = new ComboBox();
            this.chckBxActive = new CheckBox();
            this.chckBxRun = new CheckBox();
            this.grpBxDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbBxDevice
            // 
            this.cmbBxDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBxDevice.Location = new Point(6, 16);
            this.cmbBxDevice.Name = "cmbBxDevice";
            this.cmbBxDevice.Size = new Size(103, 21);
            this.cmbBxDevice.SelectedIndexChanged += new EventHandler(this.cmbBxDevice_SelectedIndexChanged);
            // 
            // chckBxActive
            // 
            this.chckBxActive.Location = new Point(115, 16);
            this.chckBxActive.Name = "chckBxActive";
            this.chckBxActive.Size = new Size(60, 21);
            this.chckBxActive.Text = "Active";
            this.chckBxActive.CheckedChanged += new EventHandler(this.chckBxActive_CheckedChanged);
            // 
            // chckBxRun
            // 
            this.chckBxRun.Location = new Point(180, 16);
            this.chckBxRun.Name = "chckBxRun";
            this.chckBxRun.Size = new Size(50, 21);
            this.chckBxRun.Text = "Run";
            this.chckBxRun.CheckedChanged += new EventHandler(this.chckBxRun_CheckedChanged);
            // 
            // grpBxDevice
            // 
            this.grpBxDevice.Controls.Add(this.cmbBxDevice);
            this.grpBxDevice.Controls.Add(this.chckBxActive);
            this.grpBxDevice.Controls.Add(this.chckBxRun);
            this.grpBxDevice.Dock = DockStyle.Fill;
            this.grpBxDevice.Name = "grpBxDevice";
            this.grpBxDevice.Text = "Device";
            // 
            // DeviceControl
            // 
            this.Controls.Add(this.grpBxDevice);
            this.Name = "DeviceControl";
            this.Size = new Size(240, 45);
            this.grpBxDevice.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
