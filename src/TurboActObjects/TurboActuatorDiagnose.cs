using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CanBus;
using Diagnose;

namespace TurboActObjects
{
    /// <summary>
    /// Reads and programs the actuator EEPROM over the CAN dongle, sends the PWM message 60 and
    /// converts wave files to Intel hex. Shows the settings of the last read. Every call blocks
    /// until it is done or timed out; bus trouble gives a failure result, never an exception.
    /// </summary>
    public class TurboActuatorDiagnose : UserControl
    {
        #region protocol
        // The code fixes no request or reply format for the actuator memory; these values are
        // this control's own convention. Requests go to the base id, replies come on base id + 1.
        // Read:  [0x01, space, addrHi, addrLo, n]  reply [addrHi, addrLo, d0 .. dn-1]
        // Write: [0x02, space, addrHi, addrLo, d]  reply echoes the request
        // space is the MemoryMapRange (EEprom = 0); EEPROM addresses run from 0 to 127.
        // Message 60: id 0x060, [x, freqHi, freqLo, duty, on]
        private const byte CmdRead = 0x01;
        private const byte CmdWrite = 0x02;
        private const int ReadBlock = 6;
        private const int ReplyOffset = 1;
        private const int Mess60Id = 0x060;
        private const int ReplyTimeout = 250;
        private const int EepromSize = 128;
        private const int ProgressMax = 144;
        #endregion protocol

        #region members
        private CanDongleComponent canDongle;
        private InitDatabase.DataBaseControl dataBaseControl;
        private TurboAct currentActuator;
        private int alternateBaseAddress = 1000;
        private bool useAlternateBaseAddres = true;
        private bool programmBaseAddress;
        private bool checkSum = true;
        private bool oem;
        private double closeAngle;
        private double openAngle = 120;
        private double workAngle = 120;

        /// <summary>
        /// Image of the last successful read; null after a failed one, so nothing stale is verified.
        /// </summary>
        private MemMap memMap;
        private ActuatorSettings actuatorSettings;
        private bool busy;
        private int replyId = -1;
        private Queue<byte[]> replies = new Queue<byte[]>();
        #endregion members

        #region events
        public event EventHandler BeforeRead;
        public event EventHandler ReadProgress;
        public event EventHandler MaxAngleChange;
        public event EventHandler SaveActuator;
        #endregion events

        public TurboActuatorDiagnose()
        {
            InitializeComponent();
        }

        #region properties
        [Category("Custom"), DefaultValue(1000), Description("Base id used instead of the actuator's own")]
        public int AlternateBaseAddress
        {
            get { return alternateBaseAddress; }
            set { alternateBaseAddress = value; }
        }

        [Category("Custom"), DefaultValue(true), Description("Use AlternateBaseAddress")]
        public bool UseAlternateBaseAddres
        {
            get { return useAlternateBaseAddres; }
            set { useAlternateBaseAddres = value; }
        }

        /// <summary>
        /// While false the base id bytes 9 and 10 of the EEPROM are never written.
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("Program the base address")]
        public bool ProgrammBaseAddress
        {
            get { return programmBaseAddress; }
            set { programmBaseAddress = value; }
        }

        [Category("Custom"), Description("Candongle")]
        public CanDongleComponent CanDongle
        {
            get { return canDongle; }
            set
            {
                if (canDongle != null && !this.DesignMode)
                    canDongle.Messagereceived -= CanDongle_Messagereceived;
                canDongle = value;
                if (canDongle != null && !this.DesignMode)
                    canDongle.Messagereceived += CanDongle_Messagereceived;
            }
        }

        [Category("Custom"), Description("Database control")]
        public InitDatabase.DataBaseControl DataBaseControl
        {
            get { return dataBaseControl; }
            set { dataBaseControl = value; }
        }

        /// <summary>
        /// When set every write also writes the two checksum bytes 80 and 81.
        /// </summary>
        [Category("Custom"), DefaultValue(true), Description("Write checksum")]
        public bool CheckSum
        {
            get { return checkSum; }
            set { checkSum = value; }
        }

        /// <summary>
        /// OEM checksum: bytes 48-53 and 112-117 are left out of the sums.
        /// </summary>
        [Category("Custom"), DefaultValue(false), Description("OEM checksum")]
        public bool OEM
        {
            get { return oem; }
            set { oem = value; }
        }

        /// <summary>
        /// The golden unit whose base address and EEPROM lines are used.
        /// </summary>
        [Browsable(false)]
        public TurboAct CurrentActuator
        {
            get { return currentActuator; }
            set { currentActuator = value; }
        }

        /// <summary>
        /// Requested close angle in degrees.
        /// </summary>
        [Category("Custom"), Description("Close angle")]
        public double CloseAngle
        {
            get { return closeAngle; }
            set { closeAngle = value; }
        }

        /// <summary>
        /// Requested open zone in degrees: MaxSensorAngle - MaxAngle, as in ActuatorSettings.
        /// </summary>
        [Category("Custom"), Description("Open angle")]
        public double OpenAngle
        {
            get { return openAngle; }
            set { openAngle = value; }
        }

        [Category("Custom"), Description("Work angle")]
        public double WorkAngle
        {
            get { return workAngle; }
            set { workAngle = value; }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Reads the 128 EEPROM bytes and decodes them. On success MaxAngleChange and then
        /// SaveActuator get the new ActuatorSettings; on failure the previous read is dropped.
        /// </summary>
        public void GetEEprom()
        {
            if (busy)
                return;
            busy = true;
            try
            {
                if (ReadImage())
                {
                    actuatorSettings = new ActuatorSettings(memMap, true, oem);
                    ShowSettings("Reading complete.");
                    MaxAngleChange?.Invoke(actuatorSettings, EventArgs.Empty);
                    SaveActuator?.Invoke(actuatorSettings, EventArgs.Empty);
                }
                else
                    ShowSettings("No answer from the actuator.");
            }
            finally
            {
                busy = false;
            }
        }

        /// <summary>
        /// Writes the duty cycles for CloseAngle and OpenAngle (bytes 3-4 and 5-6) into the
        /// actuator read just before.
        /// </summary>
        public void SetOpenCloseAgles()
        {
            if (busy)
                return;
            busy = true;
            try
            {
                if (ReadImage())
                {
                    double maxSensorAngle = new ActuatorSettings(memMap, true, oem).MaxSensorAngle;
                    int dc3 = (int)Math.Round(closeAngle * 1000 / maxSensorAngle);
                    int dc5 = 1000 - (int)Math.Round(openAngle * 1000 / maxSensorAngle);
                    MemoryChangeList changes = new MemoryChangeList();
                    changes.Add(3, (byte)(dc3 >> 8));
                    changes.Add(4, (byte)dc3);
                    changes.Add(5, (byte)(dc5 >> 8));
                    changes.Add(6, (byte)dc5);
                    ShowSettings(WriteImage(changes) ? "Angles written." : "No answer while writing.");
                }
                else
                    ShowSettings("No answer from the actuator.");
            }
            finally
            {
                busy = false;
            }
        }

        /// <summary>
        /// True when the last read holds CloseAngle and OpenAngle, within half a step
        /// of MaxSensorAngle / 1000.
        /// </summary>
        public bool VerifyOpenCLoseAngles()
        {
            if (actuatorSettings == null)
                return false;
            double halfStep = actuatorSettings.MaxSensorAngle / 2000.0;
            return Math.Abs(actuatorSettings.CloseAngle - closeAngle) < halfStep
                && Math.Abs(actuatorSettings.OpenAngle - openAngle) < halfStep;
        }

        /// <summary>
        /// Copies the settings of the last read into CurrentActuator and saves it.
        /// </summary>
        public void TransferData()
        {
            if (currentActuator == null || actuatorSettings == null)
                return;
            currentActuator.Gnummer = actuatorSettings.Gnummer;
            currentActuator.GnummerVoorloop = actuatorSettings.GnummerVoorloop;
            currentActuator.BaseAddress = actuatorSettings.BaseAddress;
            currentActuator.BaseAddressLen = actuatorSettings.BaseAddressLen;
            currentActuator.RequestAddress = actuatorSettings.RequestAddress;
            currentActuator.RequestAddressLen = actuatorSettings.RequestAddressLen;
            currentActuator.DataAddress = actuatorSettings.DataAddress;
            currentActuator.DataAddressLen = actuatorSettings.DataAddressLen;
            currentActuator.PWMActive = actuatorSettings.PWMActive;
            currentActuator.CloseAngle = actuatorSettings.CloseAngle;
            currentActuator.OpenAngle = actuatorSettings.OpenAngle;
            currentActuator.WorkAngle = actuatorSettings.WorkAngle;
            currentActuator.Line0 = actuatorSettings.Line0;
            currentActuator.Line2 = actuatorSettings.Line2;
            currentActuator.Line3 = actuatorSettings.Line3;
            currentActuator.Line5 = actuatorSettings.Line5;
            currentActuator.Line7 = actuatorSettings.Line7;
            currentActuator.Save();
        }

        /// <summary>
        /// Writes the stored lines 0, 2, 3, 5 and 7 of the golden unit (CurrentActuator) into the
        /// actuator; lines 1, 4 and 6 and, unless ProgrammBaseAddress, the base id stay as read.
        /// The argument is not used.
        /// </summary>
        public void SetGoldenEepromValues(int unit)
        {
            if (busy || currentActuator == null)
                return;
            busy = true;
            try
            {
                if (ReadImage())
                {
                    string[] lines = { currentActuator.Line0, null, currentActuator.Line2, currentActuator.Line3, null, currentActuator.Line5, null, currentActuator.Line7 };
                    MemoryChangeList changes = new MemoryChangeList();
                    for (int line = 0; line < lines.Length; line++)
                    {
                        byte[] golden = lines[line] != null && lines[line].Length == 32 ? CarDiagnose.DIAGModule.StringToByteArray(lines[line]) : null;
                        for (int i = 0; golden != null && i < 16; i++)
                        {
                            int address = line * 16 + i;
                            if ((address != 9 && address != 10) || programmBaseAddress)
                            {
                                if (memMap.EepromRange.ReadByte(address) != golden[i])
                                    changes.Add(address, golden[i]);
                            }
                        }
                    }
                    ShowSettings(WriteImage(changes) ? "Golden values written." : "No answer while writing.");
                }
                else
                    ShowSettings("No answer from the actuator.");
            }
            finally
            {
                busy = false;
            }
        }

        /// <summary>
        /// Its only caller in Form1 is not wired to any control, and the code does not fix what
        /// the values mean, so nothing is sent.
        /// </summary>
        public void ChangeType(int val, int par1, int par2)
        {
        }

        /// <summary>
        /// Sends message 60 with the PWM frequency (Hz), duty cycle (%) and on/off. Also works
        /// while a read is waiting.
        /// </summary>
        public void SendMess60FrequencyDutyCycle(int freq, int duty, int x, bool on)
        {
            Send(Mess60Id, new byte[] { (byte)x, (byte)(freq >> 8), (byte)freq, (byte)duty, (byte)(on ? 1 : 0) });
        }

        /// <summary>
        /// Converts a DTLG wave file to Intel hex beside it (extension .hex), one byte per sample
        /// (rounded, limited to 0..255) from startAddress on. A bad or missing file is reported in
        /// the status line and nothing is written.
        /// </summary>
        public void ConvertWaveFile(string file, int startAddress)
        {
            List<double> data = null;
            double interval;
            string result;
            try
            {
                result = NiWaveFile.NiWaveFile.openWaveFile(file, out data, out interval);
            }
            catch (Exception exc)
            {
                result = file + ": " + exc.Message;
            }
            if (result != "ok")
            {
                lblStatus.Text = result;
                return;
            }

            StringBuilder hex = new StringBuilder();
            for (int start = 0; start < data.Count; start += 16)
            {
                int count = Math.Min(16, data.Count - start);
                int address = startAddress + start;
                byte[] record = new byte[count + 5];
                record[0] = (byte)count;
                record[1] = (byte)(address >> 8);
                record[2] = (byte)address;
                record[3] = 0x00;
                for (int i = 0; i < count; i++)
                    record[4 + i] = (byte)Math.Max(0, Math.Min(255, Math.Round(data[start + i])));
                hex.Append(":");
                byte sum = 0;
                for (int i = 0; i < record.Length - 1; i++)
                {
                    sum += record[i];
                    hex.Append(record[i].ToString("X2"));
                }
                hex.Append(((byte)(0x100 - sum)).ToString("X2"));
                hex.AppendLine();
            }
            hex.AppendLine(":00000001FF");
            string hexFile = Path.ChangeExtension(file, ".hex");
            File.WriteAllText(hexFile, hex.ToString());
            lblStatus.Text = hexFile + " written.";
        }
        #endregion methods

        #region communication
        /// <summary>
        /// Reads the whole EEPROM into a new MemMap (addresses 0..127 of the EEPROM space).
        /// Returns false, with no image kept, when a request goes unanswered.
        /// </summary>
        private bool ReadImage()
        {
            BeforeRead?.Invoke(this, EventArgs.Empty);
            memMap = null;
            actuatorSettings = null;
            MemMap map = new MemMap();
            // To is one past the last address: MemRange never gives back its final byte.
            map.EepromRange = new MemRange(0, EepromSize, true);
            map.Range = MemoryMapRange.EEprom;
            ReadProgress?.Invoke(0, EventArgs.Empty);
            for (int address = 0; address < EepromSize; address += ReadBlock)
            {
                int count = Math.Min(ReadBlock, EepromSize - address);
                byte[] reply = Request(new byte[] { CmdRead, (byte)MemoryMapRange.EEprom, (byte)(address >> 8), (byte)address, (byte)count }, 2, 2);
                if (reply == null)
                    return false;
                for (int i = 0; i < count; i++)
                    map.EepromRange.Addbyte((ushort)(address + i), reply[2 + i]);
                ReadProgress?.Invoke((address + count) * ProgressMax / EepromSize, EventArgs.Empty);
            }
            memMap = map;
            return true;
        }

        /// <summary>
        /// Puts the changes in the image, adds the checksum bytes when CheckSum is set and writes
        /// every change. Returns false at the first unanswered write.
        /// </summary>
        private bool WriteImage(MemoryChangeList changes)
        {
            MemRange eeprom = memMap.EepromRange;
            foreach (MemoryChange change in changes.MemoryChangeLijst)
                eeprom.WriteAddress((ushort)change.Address, change.Data);
            if (checkSum)
            {
                ActuatorSettings sums = new ActuatorSettings(memMap, true, oem);
                changes.Add(80, sums.ChecksumPart1);
                changes.Add(81, sums.ChecksumPart2);
                eeprom.WriteAddress(80, sums.ChecksumPart1);
                eeprom.WriteAddress(81, sums.ChecksumPart2);
            }
            foreach (MemoryChange change in changes.MemoryChangeLijst)
            {
                if (Request(new byte[] { CmdWrite, (byte)MemoryMapRange.EEprom, (byte)(change.Address >> 8), (byte)change.Address, change.Data }, 0, 5) == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a request on the base id and waits, pumping messages, for the reply on base id + 1
        /// that starts with matchLength bytes of the request from matchFrom on (the address for a
        /// read, the whole request for a write). Null after ReplyTimeout ms.
        /// </summary>
        private byte[] Request(byte[] request, int matchFrom, int matchLength)
        {
            int baseId = (useAlternateBaseAddres || currentActuator == null) ? alternateBaseAddress : currentActuator.BaseAddress;
            lock (replies)
            {
                replies.Clear();
                replyId = baseId + ReplyOffset;
            }
            try
            {
                if (!Send(baseId, request))
                    return null;
                DateTime sent = DateTime.Now;
                while ((DateTime.Now - sent).TotalMilliseconds < ReplyTimeout)
                {
                    lock (replies)
                    {
                        while (replies.Count > 0)
                        {
                            byte[] reply = replies.Dequeue();
                            bool match = true;
                            for (int i = 0; i < matchLength; i++)
                                match &= reply[i] == request[matchFrom + i];
                            if (match)
                                return reply;
                        }
                    }
                    new Logging.Delay(1);
                }
                return null;
            }
            finally
            {
                lock (replies)
                {
                    replyId = -1;
                }
            }
        }

        private bool Send(int canId, byte[] data)
        {
            if (canDongle == null)
                return false;
            CanMess mess = new CanMess();
            mess.CanId = canId;
            mess.DataLength = data.Length;
            Array.Copy(data, mess.Data, data.Length);
            mess.CopyData2AlterData();
            return canDongle.SendMessage(mess);
        }

        /// <summary>
        /// May run on the dongle's receive thread: only copies the data of an awaited reply.
        /// </summary>
        private void CanDongle_Messagereceived(object sender, EventArgs e)
        {
            CanMess mess = sender as CanMess;
            if (mess == null)
                return;
            lock (replies)
            {
                if (mess.CanId == replyId)
                    replies.Enqueue((byte[])mess.Data.Clone());
            }
        }

        #endregion communication

        #region view
        private void ShowSettings(string status)
        {
            lblStatus.Text = status;
            ActuatorSettings s = actuatorSettings;
            if (s == null)
            {
                txtBxSettings.Text = "";
                return;
            }
            StringBuilder text = new StringBuilder();
            text.AppendLine("G-number: " + s.GnummerVoorloop + " " + s.Gnummer);
            text.AppendLine(string.Format("Duty cycle min/max: {0} / {1} %", s.MinDutyCyclePercent, s.MaxDutyCyclePercent));
            text.AppendLine(string.Format("Close / open / work / max angle: {0:0.00} / {1:0.00} / {2:0.00} / {3:0.00}", s.CloseAngle, s.OpenAngle, s.WorkAngle, s.MaxAngle));
            text.AppendLine(string.Format("Offset angle: {0:0.00}  start steering: {1:0.00}  real offset: {2:0.00}", s.OffsetAngle, s.StartSteering, s.RealOffset));
            text.AppendLine(string.Format("Base / request / data id: {0:X3}({1}) / {2:X3}({3}) / {4:X3}({5})", s.BaseAddress, s.BaseAddressLen, s.RequestAddress, s.RequestAddressLen, s.DataAddress, s.DataAddressLen));
            text.AppendLine(string.Format("PWM active: {0}  EEPROM inhibited: {1}  low duty min: {2}  cipos duty: {3}", s.PWMActive, s.EePromInhibited, s.LowDutyCycleMin, s.CiposDutyCycleActive));
            text.AppendLine(string.Format("Xtal check: {0}  little endian: {1}  temp or duty: {2}  interval: {3}", s.RealTimeCheckXtal, s.CanValueLittleEndian, s.TempOrDutycycle, s.IntervalTime));
            text.AppendLine(string.Format("Checksum: {0:X2} {1:X2} {2}", s.ChecksumPart1, s.ChecksumPart2, s.ChecksumOK ? "OK" : "wrong"));
            text.AppendLine("Line0: " + s.Line0);
            text.AppendLine("Line2: " + s.Line2);
            text.AppendLine("Line3: " + s.Line3);
            text.AppendLine("Line5: " + s.Line5);
            text.AppendLine("Line7: " + s.Line7);
            txtBxSettings.Text = text.ToString();
        }
        #endregion view

        #region InitializeComponent
        private Label lblStatus;
        private TextBox txtBxSettings;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtBxSettings = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // lblStatus
            //
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(768, 20);
            this.lblStatus.TabIndex = 0;
            //
            // txtBxSettings
            //
            this.txtBxSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxSettings.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtBxSettings.Multiline = true;
            this.txtBxSettings.Name = "txtBxSettings";
            this.txtBxSettings.ReadOnly = true;
            this.txtBxSettings.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtBxSettings.TabIndex = 1;
            //
            // TurboActuatorDiagnose
            //
            this.Controls.Add(this.txtBxSettings);
            this.Controls.Add(this.lblStatus);
            this.Name = "TurboActuatorDiagnose";
            this.Size = new System.Drawing.Size(768, 671);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion InitializeComponent
    }
}
