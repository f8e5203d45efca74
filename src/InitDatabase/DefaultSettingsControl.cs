/*
 * Shows a read-only summary of the active initial settings in a list box, and opens the matching
 * log file or data folder when a row is double-clicked. Assigning DataBaseControl subscribes to
 * its DataControlChange event. Each time that event fires, the list is cleared and rebuilt from
 * InitialSettings, so nothing is listed before the first change. The double-click handler maps the
 * row order built there back to files, and selectedIndex carries the last selection between the
 * two handlers. F1 and F2 open keyword-indexed help for this control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Base;
using System.Diagnostics;
using System.IO;
using Logging;

namespace InitDatabase
{
	public class DefaultSettingsControl : UserControl
	{
		/// <summary>
		/// Holds the settings source. Every rebuild and the data-folder double-click actions read
		/// InitialSettings through it, so those paths need it to be assigned first.
		/// </summary>
		private DataBaseControl ldataBaseControl = null;
		[System.ComponentModel.Category("Custom"),
			System.ComponentModel.DefaultValue("None"),
			System.ComponentModel.Description("Tittle")
		]
		public DataBaseControl DataBaseControl
		{
			get
			{
				return ldataBaseControl;
			}
			set
			{
				ldataBaseControl = value;
				// A null value only clears the field. The handler is attached only for a non-null
				// control, and the list is filled only when that control raises DataControlChange.
				if (ldataBaseControl != null)
				{
					ldataBaseControl.DataControlChange += new System.EventHandler(ldataBaseControl_DataControlChange);
                }
			}
		}
		/// <summary>
		/// Rebuilds every row from scratch. Row 0 is always the general log path. The data and
		/// data-log rows follow only when their locations are non-null, and then come the device
		/// details, which depend on TestDevice and IODevice.
		/// </summary>
		private void ldataBaseControl_DataControlChange(object sender, EventArgs e)
		{
            // settings values:
            listBox1.Items.Clear();
            listBox1.Items.Add("general Log location: " + log.FileName);
            if (ldataBaseControl.InitialSettings.LuaLocation != null)
                listBox1.Items.Add("Data location: " + ldataBaseControl.InitialSettings.LuaLocation);
            if (ldataBaseControl.InitialSettings.LogLocation != null)
                listBox1.Items.Add("Data LOG location: " + ldataBaseControl.InitialSettings.LogLocation);

            string Temp;
            // Motor reference, I2C status and the library line appear only for the Turbo, TurboLv2
            // and ITB1000 test devices; any other test device goes straight to the IODevice line.
            switch (ldataBaseControl.InitialSettings.TestDevice)
            {
                case DefaultSettings.ActiveDatabase.Turbo:
                case DefaultSettings.ActiveDatabase.TurboLv2:
                case DefaultSettings.ActiveDatabase.ITB1000:
                    listBox1.Items.Add("Motor reference = " + ldataBaseControl.InitialSettings.MotorReference.ToString());
                    Temp = "I2C Active: ";
                    // I2C is reported as active only for the two NL3000 device types, and only
                    // when I2CActive is true. For example, NL3000_LIN with I2CActive false gives
                    // "I2C Active: No.", and every other device type always prints "No.".
                    switch (ldataBaseControl.InitialSettings.IODevice)
                    {
                        case Base.IODeviceType.AlrevexLIN:
                            listBox1.Items.Add(Temp + "No.");
                            break;
                        case Base.IODeviceType.NL3000_LIN:
                            listBox1.Items.Add(Temp + (ldataBaseControl.InitialSettings.I2CActive ? "Yes" : "No."));
                            break;
                        case Base.IODeviceType.NL3000_USB:
                            listBox1.Items.Add(Temp + (ldataBaseControl.InitialSettings.I2CActive ? "Yes" : "No."));
                            break;
                        case Base.IODeviceType.None:
                            listBox1.Items.Add(Temp + "No.");
                            break;
                        default:
                            listBox1.Items.Add(Temp + "No.");
                            break;
                    }
                    if (ldataBaseControl.InitialSettings.DeviceLib != null)
                        listBox1.Items.Add("Candat library: " + ldataBaseControl.InitialSettings.DeviceLib);
                    break;
                default:
                    break;
            }
            Temp = "IODevice = ";
            // Each of the four listed IODeviceType values prints its enum name, so NL3000_USB
            // yields "IODevice = NL3000_USB". Any value outside those cases prints "None."
            // instead.
            switch (ldataBaseControl.InitialSettings.IODevice)
            {
                case Base.IODeviceType.AlrevexLIN:
                    listBox1.Items.Add(Temp + Enum.GetName(typeof(Base.IODeviceType), ldataBaseControl.InitialSettings.IODevice));
                    break;
                case Base.IODeviceType.NL3000_LIN:
                    listBox1.Items.Add(Temp + Enum.GetName(typeof(Base.IODeviceType), ldataBaseControl.InitialSettings.IODevice));
                    break;
                case Base.IODeviceType.NL3000_USB:
                    listBox1.Items.Add(Temp + Enum.GetName(typeof(Base.IODeviceType), ldataBaseControl.InitialSettings.IODevice));
                    break;
                case Base.IODeviceType.None:
                    listBox1.Items.Add(Temp + Enum.GetName(typeof(Base.IODeviceType), ldataBaseControl.InitialSettings.IODevice));
                    break;
                default:
                    listBox1.Items.Add(Temp + "None.");
                    break;
            }

            // The PWM line is added only for the Turbo test device, and its text is chosen by the
            // PWM144Hz flag.
            if (ldataBaseControl.InitialSettings.TestDevice == DefaultSettings.ActiveDatabase.Turbo)
            {
                if (ldataBaseControl.InitialSettings.PWM144Hz)
                    listBox1.Items.Add("PWM frequency 140 Hz.");
                else
                    listBox1.Items.Add("PWM frequency 288 Hz.");
            }
        }
        /// <summary>
        /// Log instance whose FileName fills row 0; it is also the file opened when row 0 is
        /// double-clicked.
        /// </summary>
        Logging.Log log = new Log("", false);

        /// <summary>
        /// F1 and F2 open help files at the keyword "DefaultSettingsControl" and return true, so
        /// the key is treated as handled. All other keys go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                System.Windows.Forms.HelpNavigator navigator = new System.Windows.Forms.HelpNavigator();
                navigator = HelpNavigator.KeywordIndex;
                Help.ShowHelp(this, "Transvision.chm", navigator, "DefaultSettingsControl");
                return true;
            }
            else
            {
                if (keyData == Keys.F2)
                {
                    System.Windows.Forms.HelpNavigator navigator = new System.Windows.Forms.HelpNavigator();
                    navigator = HelpNavigator.KeywordIndex;
                    Help.ShowHelp(this, "AlrevexComponents.chm", navigator, "DefaultSettingsControl");
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
		private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private ListBox listBox1;



        /// <summary>
        /// Last index reported by the list box. It is -1 until a row is selected, and at -1 a
        /// double-click does nothing.
        /// </summary>
        int selectedIndex = -1;
		public DefaultSettingsControl()
		{
			InitializeComponent();
		}

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedIndex = (sender as ListBox).SelectedIndex;
        }

        private void listBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Indexes follow the row order from ldataBaseControl_DataControlChange. Index 0 opens
            // the general log if that file exists, 1 opens the data location in Explorer, and 2
            // opens LuaLog.txt appended directly to the data location. Because of that direct
            // appending, the location string needs its own trailing separator.
            switch (selectedIndex)
            {
                case 0:
                    if (File.Exists(log.FileName))
                        Process.Start("explorer.exe",log.FileName);
                    break;
                case 1:
                    Process.Start("explorer.exe", ldataBaseControl.InitialSettings.LuaLocation);
                    break;
                case 2:
                    if (File.Exists(ldataBaseControl.InitialSettings.LuaLocation+ "LuaLog.txt"))
                        Process.Start("explorer.exe", ldataBaseControl.InitialSettings.LuaLocation + "LuaLog.txt");
                    break;
                default:
                    break;
            }
        }


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the base class releases the child
			// controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(418, 149);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // listBox1
            // 
            this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(6, 10);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(406, 134);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listBox1_MouseDoubleClick);
            // 
            // DefaultSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "DefaultSettingsControl";
            this.Size = new System.Drawing.Size(424, 165);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
