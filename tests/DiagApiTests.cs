/*
 * Plays the vehicle side of diagnosis sessions against apiDiag and Class1 on paired virtual
 * devices, checking both the bytes the tester sends and what the API makes of the answers. The
 * K-line test reads the tester's frames with Take and replies with Answer, which adds the byte-sum
 * checksum. The CAN test opens its own adapter on the second device, collects the tester's frames
 * and checks them with Next. The other tests cover a CAN request nobody answers, an absent K-line
 * serial number, and a measuring block module that must still close after its setup failed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiDiag;
using CanBus;
using CarDiagnose;
using Diagnose;
using FTD2XX_NET;
using FTDIport;
using QualaTo.AutoItExport;
using Xunit;
using static Programmer.Tests.CanAdapterTests;

namespace Programmer.Tests
{
	/// <summary>
	/// The diagnosis API (apiDiag and the static Class1) on the FTDI stand-in's virtual devices; the
	/// test plays the vehicle module on the device paired with the tester's: KLIN0002 is the null
	/// modem partner of KLIN0001, LWDG0002 sits on the virtual CAN bus of LWDG0001.
	/// </summary>
	public class DiagApiTests
	{
		/// <summary>
		/// Set for each test before any device is opened; the K-line pair is RS232 and the CAN pair
		/// is CANUSB.
		/// </summary>
		public DiagApiTests()
		{	Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWDG0001:CANUSB,LWDG0002:CANUSB,KLIN0001:RS232,KLIN0002:RS232");
		}

		/// <summary>
		/// Bytes arriving at the module's port until count are there or 3 s passed
		/// </summary>
		private static byte[] Take(FTDI port, int count)
		{	List<byte> got = new List<byte>();
			DateTime until = DateTime.Now.AddSeconds(3);
			// Polls every 5 ms and may return fewer than count bytes if the deadline passes first.
			while (got.Count < count && DateTime.Now < until)
			{	uint available = 0, read = 0;
				port.GetRxBytesAvailable(ref available);
				byte[] bytes = new byte[available];
				port.Read(bytes, available, ref read);
				got.AddRange(bytes.Take((int)read));
				Thread.Sleep(5);
			}
			return got.ToArray();
		}

		/// <summary>
		/// Writes a KWP frame with its byte-sum checksum
		/// </summary>
		private static void Answer(FTDI port, params byte[] frame)
		{	byte[] bytes = frame.Concat(new[] { (byte)frame.Sum(b => b) }).ToArray();
			uint written = 0;
			port.Write(bytes, bytes.Length, ref written);
		}

		private static byte[] Next(BlockingCollection<CanMess> frames, int id)
		{	CanMess mess;
			Assert.True(frames.TryTake(out mess, 2000));
			Assert.Equal(id, mess.CanId);
			// Fails if no frame comes within 2 s or its id differs; only the first DataLength data
			// bytes are returned.
			return mess.Data.Take(mess.DataLength).ToArray();
		}

		[Fact]
		public async Task KlineRequestIsTheBuiltKwpMessageAndTheReplyComesBackAsText()
		{	apiDiag api = new apiDiag();
			FTDI module = new FTDI();
			module.OpenBySerialNumber("KLIN0002");
			try
			{	api.SetCommunication(true);
				api.SetProtocol(0);
				Assert.Equal("KLIN0001,KLIN0002", api.FtdiList());

				// Fast init: the wake-up levels and StartCommunication 81 01 F1 81, answered with keywords EF 8F
				Task<byte[]> init = Task.Run(() => { byte[] got = Take(module, 8); Answer(module, 0x83, 0xF1, 0x01, 0xC1, 0xEF, 0x8F); return got; });
				Assert.Equal(1, api.OpenInterface(0x01, "KLIN0001", 241, 1));
				Assert.Equal(new byte[] { 0x81, 0x01, 0xF1, 0x81, 0xF4 }, (await init).Skip(3));
				// Clears what is left in the module's receive buffer, so the next Take sees only
				// the request.
				module.Purge(FTDI.FT_PURGE.FT_PURGE_RX);

				string command = api.CreateCommand(0x21, 0x01, "05");
				// The command is the header 82 01 F1 followed by SID 0x21 and the data 05, with no
				// checksum yet.
				Assert.Equal("8201F12105", command);
				Assert.Equal("OK", api.Send(command, SID.Custom));
				while (api.ReplyPending()) await Task.Delay(50);

				// The module answers with 0x61, 0x05 and the bytes 'H' and 'i', which
				// ReturnLastReply(false) gives back as the text Hi.
				Task<byte[]> request = Task.Run(() => { byte[] got = Take(module, 6); Answer(module, 0x84, 0xF1, 0x01, 0x61, 0x05, (byte)'H', (byte)'i'); return got; });
				Assert.Equal("Hi", api.ReturnLastReply(false));
				Assert.Equal(new byte[] { 0x82, 0x01, 0xF1, 0x21, 0x05, 0x9A }, await request);
				Assert.Equal(ErrorResponse.NoError, api.ReturnLastError());
			}
			finally
			{	api.CloseInterface();
				module.Close();
			}
		}

		[Fact]
		public void CanSetsUpTheChannelAndReturnsTheReassembledReply()
		{	CanUsbOs module = new CanUsbOs();
			module.SerialNumber = "LWDG0002";
			Assert.True(module.Open(ECBps.Baud500kBps, 9600) && module.Start());
			BlockingCollection<CanMess> frames = new BlockingCollection<CanMess>();
			module.MessageReceived += (s, e) => frames.Add((CanMess)s);
			try
			{	Class1.SetCommunication(false);
				Class1.SetProtocol(0);
				Assert.Equal("LWDG0001,LWDG0002", Class1.FtdiList());
				Assert.Equal(1, Class1.OpenInterface(0x01, "LWDG0001", 241));

				// Channel setup C0 to 0x200 asking replies on 0x300, D0 offers 0x740; A0/A1 parameters; session 0x89
				Assert.Equal(new byte[] { 0x01, 0xC0, 0x00, 0x10, 0x00, 0x03, 0x01 }, Next(frames, 0x200));
				module.SendMsg(Frame(0x201, false, 0x00, 0xD0, 0x00, 0x03, 0x40, 0x07, 0x01));
				Assert.Equal(new byte[] { 0xA0, 0x0F, 0x8A, 0xFF, 0x10, 0xFF }, Next(frames, 0x740));
				module.SendMsg(Frame(0x300, false, 0xA1, 0x0F, 0x8A, 0xFF, 0x4A, 0xFF));
				Assert.Equal(new byte[] { 0x10, 0x00, 0x02, 0x10, 0x89 }, Next(frames, 0x740));
				module.SendMsg(Frame(0x300, false, 0x10, 0x00, 0x02, 0x50, 0x89));
				Assert.Equal(new byte[] { 0xB0 }, Next(frames, 0x740));

				Assert.Equal("OK", Class1.Send("05", 0x21));
				Assert.Equal(new byte[] { 0x11, 0x00, 0x02, 0x21, 0x05 }, Next(frames, 0x740));
				Assert.True(Class1.ReplyPending());
				// The reply comes in two frames, the first carrying 61 05 AA BB CC and the second
				// DD, and the tester acknowledges with B2.
				module.SendMsg(Frame(0x300, false, 0x20, 0x00, 0x05, 0x61, 0x05, 0xAA, 0xBB, 0xCC));
				module.SendMsg(Frame(0x300, false, 0x11, 0xDD));
				Assert.Equal(new byte[] { 0xB2 }, Next(frames, 0x740));

				Assert.False(Class1.ReplyPending());
				// ReturnLastReply(true) gives the reassembled bytes as hex, each followed by a
				// space.
				Assert.Equal("61 05 AA BB CC DD ", Class1.ReturnLastReply(true));
			}
			finally
			{	Class1.CloseInterface();
				module.Close();
			}
		}

		[Fact]
		public async Task CanRequestWithoutAnswerEndsInTimeout()
		{	apiDiag api = new apiDiag();
			api.SetCommunication(false);
			try
			{	Assert.Equal(1, api.OpenInterface(0x01, "LWDG0001"));
				Assert.Equal("OK", api.Send("05", SID.ReadDataByLocalId));
				DateTime start = DateTime.Now;
				while (api.ReplyPending()) await Task.Delay(50);

				// No module answers on this bus, so the pending reply ends between 1.5 and 3 s
				// with Timeout.
				Assert.InRange((DateTime.Now - start).TotalSeconds, 1.5, 3);
				Assert.Equal(ErrorResponse.Timeout, api.ReturnLastError());
				Assert.Equal("", api.ReturnLastReply(true));
			}
			finally
			{	api.CloseInterface();
			}
		}

		[Fact]
		public void OpeningAnAbsentKlineSerialNumberFailsWithPortNotOpen()
		{	Class1.SetCommunication(true);
			// No device has this serial number, so opening returns -1 and the last error is
			// Port_not_open.
			Assert.Equal(-1, Class1.OpenInterface(0x01, "KLIN9999"));
			Assert.Equal((int)ErrorResponse.Port_not_open, Class1.ReturnLastError());
		}

		[Fact]
		public async Task MeasuringBlockModuleWhoseSetupFailedCloses()
		{	object module = Activator.CreateInstance(typeof(apiDiag).Assembly.GetType("KWPMeasuringBlocks.TELBEVOKlineModule"), (byte)0x10, "turbo", false);
			module.GetType().GetProperty("KlinePortSerialnr").SetValue(module, "KLIN9999");
			Assert.False((bool)module.GetType().GetMethod("SetUpCommunication").Invoke(module, new object[] { 0 }));
			Task close = Task.Run(() => module.GetType().GetMethod("CloseConnection").Invoke(module, null));
			// Close runs on its own task, and WhenAny returning that task within 10 s shows
			// CloseConnection does not hang after the failed setup.
			Assert.Same(close, await Task.WhenAny(close, Task.Delay(10000)));
		}
	}
}
