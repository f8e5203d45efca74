using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CanBus;
using CanUsbComponent;
using Diagnose;
using FTDIport;
using Xunit;

namespace Programmer.Tests
{
	/// <summary>
	/// The CAN adapter classes and the FTDI byte port on the virtual devices of the FTDI stand-in
	/// (environment variable FTD2XX_DEVICES).
	/// </summary>
	public class CanAdapterTests : IDisposable
	{
		private readonly List<CanBusDongle> opened = new List<CanBusDongle>();

		/// <summary>
		/// xUnit builds a new instance for each test, so this resets the process-wide variable that
		/// the last test empties. FT000001 and FT000002 are the first and second RS232 devices
		/// listed, so they form one null-modem pair.
		/// </summary>
		public CanAdapterTests()
		{	Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0001:CANUSB,LWAC0002:CANUSB,FT000001:RS232,FT000002:RS232");
		}

		public void Dispose()
		{	foreach (CanBusDongle dongle in opened)
				dongle.Close();
		}

		/// <summary>
		/// Opens the adapter with this serial at 500 kBit/s and starts it. The adapter is listed in
		/// opened before the assertion, so a failed open still gets closed in Dispose.
		/// </summary>
		private CanUsbOs Started(string serial)
		{	CanUsbOs dongle = new CanUsbOs();
			dongle.SerialNumber = serial;
			opened.Add(dongle);
			Assert.True(dongle.Open(ECBps.Baud500kBps, 1000000) && dongle.Start());
			return dongle;
		}

		/// <summary>
		/// The extended flag is kept as the string "29" or "11", and DataLength follows the data,
		/// so three bytes give 3.
		/// </summary>
		internal static CanMess Frame(int id, bool extended, params byte[] data)
		{	CanMess mess = new CanMess();
			mess.CanId = id;
			mess.Extended = extended ? "29" : "11";
			mess.DataLength = data.Length;
			Array.Copy(data, mess.AlterData, data.Length);
			return mess;
		}

		[Fact]
		public void ComponentListsOpensAndStartsTheAdapterAt500k()
		{	CanDongleComponent component = new CanDongleComponent();
			List<string> status = new List<string>();
			component.StatusChange += (s, e) => status.Add((string)s);
			component.DongleOpen += (s, e) => { };
			component.Init("", false);
			component.DefaultSpeed = ECBps.CAN_SPEED_500K;
			// After Init the component has settled on LWAC0001, the first adapter listed.
			Assert.Equal("LWAC0001", component.Setting);
			// The component's dongle is added to opened so Dispose closes it if an assertion below
			// fails.
			opened.Add(component.ActiveDongle);

			component.open(1000000);

			Assert.True(component.ActiveDongle.active);
			Assert.Equal("500 kBit/s", component.ActiveDongle.BaudRate());
			// StatusChange passes its text as sender, and open raises exactly these two texts in
			// this order.
			Assert.Equal(new[] { "Connection Open!", "Connection Started!" }, status);
			component.close();
			Assert.False(component.ActiveDongle.active);
		}

		[Fact]
		public void FrameSentOnOneAdapterArrivesOnTheOther()
		{	CanUsbOs sender = Started("LWAC0001");
			CanUsbOs receiver = Started("LWAC0002");
			BlockingCollection<CanMess> received = new BlockingCollection<CanMess>();
			receiver.MessageReceived += (s, e) => received.Add((CanMess)s);

			// The frames are sent in this order, so the standard one is taken first. It travels as
			// the line "t12330102AB", and the extended one starts with "T18FEF1008".
			Assert.True(sender.SendMsg(Frame(0x123, false, 1, 2, 0xAB)));
			Assert.True(sender.SendMsg(Frame(0x18FEF100, true, 8, 7, 6, 5, 4, 3, 2, 1)));

			CanMess standard, extended;
			Assert.True(received.TryTake(out standard, 2000));
			Assert.True(received.TryTake(out extended, 2000));
			Assert.Equal(new object[] { 0x123, false, 3, (byte)1, (byte)2, (byte)0xAB }, new object[] { standard.CanId, standard.ExtendedId, standard.DataLength, standard.Data[0], standard.Data[1], standard.Data[2] });
			Assert.Equal(new object[] { 0x18FEF100, true, 8 }, new object[] { extended.CanId, extended.ExtendedId, extended.DataLength });
			Assert.Equal(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, extended.Data);
		}

		[Fact]
		public void HexPortHandsOnWhatItsNullModemPartnerWrites()
		{	using (FTDIHexPort modbus = new FTDIHexPort())
			using (FTDIHexPort partner = new FTDIHexPort())
			{	BlockingCollection<byte[]> received = new BlockingCollection<byte[]>();
				modbus.HexMessageReceived += (s, e) => received.Add((byte[])s);
				Assert.True(((HexPort)modbus).Open("FT000001", 9600, 8, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.None));
				Assert.True(partner.Open("FT000002"));

				// FT000002 is index 1 in the RS232 list, so its partner is index 1 ^ 1 = 0,
				// FT000001, which receives these bytes unchanged.
				partner.Write(new byte[] { 1, 3, 2, 0x12, 0x34 });

				byte[] bytes;
				Assert.True(received.TryTake(out bytes, 2000));
				Assert.Equal(new byte[] { 1, 3, 2, 0x12, 0x34 }, bytes);
				Assert.Equal("FT000001", modbus.PortName);
			}
		}

		[Fact]
		public void ValveCommandTwelveGoesOutAsItsOwnRequestByte()
		{	using (FTDIHexPort valvePort = new FTDIHexPort())
			using (FTDIHexPort partner = new FTDIHexPort())
			{	BlockingCollection<byte[]> received = new BlockingCollection<byte[]>();
				partner.HexMessageReceived += (s, e) => received.Add((byte[])s);
				Assert.True(valvePort.Open("FT000001") && partner.Open("FT000002"));
				// The throttle valve driver is internal; a tick of its timer sends the queued request.
				object valve = Activator.CreateInstance(typeof(HexPort).Assembly.GetType("Devices.Gasklep"), valvePort);
				// Queues command 12 with six zero arguments.
				valve.GetType().GetMethod("SendValveCommando").Invoke(valve, new object[] { 12, 0, 0, 0, 0, 0, 0 });
				StartTests.Call(valve, "messageTimer_Tick", null, EventArgs.Empty);

				byte[] bytes;
				Assert.True(received.TryTake(out bytes, 2000));
				// The whole request is this one byte, received by the partner port.
				Assert.Equal(new byte[] { 0x3C }, bytes);
				((IDisposable)valve).Dispose();
			}
		}

		/// <summary>
		/// A text port whose writes fail until Works is set; Reply raises a received line.
		/// </summary>
		private class PowerSupplyPort : TextPort
		{	public bool Works;
			public override event EventHandler TextMessageReceived;
			protected override void OnTextMessagereceived(string message, EventArgs e) { TextMessageReceived(message, e); }
			public void Reply(string message) { OnTextMessagereceived(message, EventArgs.Empty); }
			/// <summary>
			/// Returning Works lets a test make a send fail without any device.
			/// </summary>
			public override bool Write(string message) { return Works; }
			public override bool IsOpen() { return true; }
			public override bool Open(string portName, int baudRate = 0, int databits = 0, System.IO.Ports.Parity parity = System.IO.Ports.Parity.None, System.IO.Ports.StopBits stopBits = System.IO.Ports.StopBits.None) { return true; }
			public override bool ClosePort() { return true; }
		}

		[Fact]
		public void PowerSupplyReplyIsPairedWithTheRequestThatWasSent()
		{	PowerSupplyPort port = new PowerSupplyPort();
			object power = Activator.CreateInstance(typeof(TextPort).Assembly.GetType("Devices.PowerBus"), port);
			Func<string, string, bool> send = (command, id) => (bool)power.GetType().GetMethod("SendCommand").Invoke(power, new object[] { command, id });
			List<Devices.DeviceResponse> replies = new List<Devices.DeviceResponse>();
			power.GetType().GetEvent("MessageReceived").AddEventHandler(power, new EventHandler((s, e) => replies.Add((Devices.DeviceResponse)s)));

			// This failed send is not paired with a reply; only CURR? is.
			Assert.False(send("VOLT 12\r", "volt"));
			port.Works = true;
			Assert.True(send("CURR?\r", "curr"));
			port.Reply("1.5");

			// Exactly one reply, made from the id and request of the successful send and the text
			// passed to Reply.
			Assert.Equal(new[] { "curr CURR?\r 1.5" }, replies.Select(r => r.ParameterId + " " + r.TxtRequest + " " + r.TxtResponse));
		}

		[Fact]
		public void AbsentAdapterFailsOpenAndSendRaisesDeviceError()
		{	CanUsbOs missing = new CanUsbOs();
			missing.SerialNumber = "LWAC9999";
			Assert.False(missing.Open(ECBps.Baud500kBps, 1000000));

			Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "");
			CanDongleComponent component = new CanDongleComponent();
			object error = null;
			component.DeviceError += (s, e) => error = s;
			CanMess mess = Frame(0x100, false, 1);

			// SendMessage fails and raises DeviceError with the failed message itself as sender.
			Assert.False(component.SendMessage(mess));
			Assert.Same(mess, error);
		}
	}
}
