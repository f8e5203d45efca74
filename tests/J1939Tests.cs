using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Base;
using CanBus;
using Diagnose;
using InitDatabase;
using J1939Protocol;
using Xunit;
using static Programmer.Tests.CanAdapterTests;
using static Programmer.Tests.StartTests;

namespace Programmer.Tests
{
	/// <summary>
	/// The J1939 components on the J1939 database (a second client of the run's embedded server)
	/// and two virtual CAN adapters: ECUSim sends on LWAC0003, PNGMessages (with a DTCControl)
	/// decodes on LWAC0004. Each has its own DataBaseControl and J1939Lists, as two benches would.
	/// </summary>
	[Collection("Database")]
	public class J1939Tests : IDisposable
	{
		private readonly Form form = new Form();
		private readonly CanDongleComponent ecuBus = new CanDongleComponent();
		private readonly CanDongleComponent monitorBus = new CanDongleComponent();
		private readonly ECUSim sim = new ECUSim();
		private readonly PNGMessages monitor = new PNGMessages();
		private readonly DTCControl dtc = new DTCControl();
		private readonly J1939Lists simData = new J1939Lists();
		private readonly J1939Lists monitorData = new J1939Lists();
		private readonly BlockingCollection<CanMess> received = new BlockingCollection<CanMess>();
		// One client for the whole class, never closed: the embedded library closes a connection
		// only on the thread that made it, and xunit disposes tests on other threads.
		private static DataBase database;

		public J1939Tests(DatabaseFixture fixture)
		{
			Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0003:CANUSB,LWAC0004:CANUSB");
			Open(ecuBus, "LWAC0003");
			Open(monitorBus, "LWAC0004");
			if (database == null)
			{
				database = DatabaseFixture.Client(fixture.DataFolder);
				database.Open("J1939", "localhost", "", "");
			}

			sim.CanDongle = ecuBus;
			monitor.CanDongle = monitorBus;
			monitorBus.Messagereceived += (s, e) => received.Add((CanMess)s);
			dtc.pngMessages = monitor;
			form.Controls.AddRange(new Control[] { sim, monitor, dtc });
			// Showing the form focuses the checked radio button of the simulator: Stop, not Play.
			sim.rBStopSim.Checked = true;
			form.Show();
			sim.DataBaseControl = new DataBaseControl { Parameterlist = new GeneralParameterlist() };
			Open(sim.DataBaseControl, simData);
			monitor.DataBaseControl = new DataBaseControl { Parameterlist = new GeneralParameterlist() };
			Open(monitor.DataBaseControl, monitorData);
			// The simulator's worker reports on the pool: nothing pumps the form's messages here.
			SynchronizationContext.SetSynchronizationContext(null);
		}

		public void Dispose()
		{
			sim.rBStopSim.Checked = true;
			form.Dispose();
			ecuBus.ActiveDongle.Close();
			monitorBus.ActiveDongle.Close();
		}

		private static void Open(CanDongleComponent bus, string serial)
		{
			bus.Init(serial, false);
			bus.DefaultSpeed = ECBps.CAN_SPEED_500K;
			bus.open(1000000);
		}

		private void Open(DataBaseControl control, J1939Lists data)
		{
			control.InitialSettings.Dbase = database;
			control.J1939ListBase = data;
		}

		private static Parameter Spn(J1939Lists data, int spn)
		{
			return data.GetSPNParameterlijst().Cast<Parameter>().Single(p => p.spnnr == spn);
		}

		private static void Select(ComboBox addresses, int address)
		{
			addresses.SelectedItem = addresses.Items.Cast<SourceAddresses>().Single(a => a.AdresId == address);
		}

		[Fact]
		public void ValuesPlayedBySimulatorAreDecodedByMonitor()
		{
			monitor.ShowMessages = true;
			Find<Button>(sim, "btnCheckall").PerformClick();
			Spn(simData, 190).Value = 1500;
			Spn(simData, 110).Value = 85;

			sim.rBStartSim.Checked = true;
			for (int wait = 0; wait < 60 && (Spn(monitorData, 190).strValue != "1500" || Spn(monitorData, 110).strValue != "85"); wait++)
				Thread.Sleep(50);
			sim.rBStopSim.Checked = true;

			Assert.Equal("1500", Spn(monitorData, 190).strValue);
			Assert.Equal("85", Spn(monitorData, 110).strValue);
		}

		[Fact]
		public void RequestFromToolToEngineArrivesAsRequestForEec1()
		{
			monitor.ShowMessages = true;
			Select(Find<ComboBox>(sim, "cmbBxSourceAddress"), 249);
			Select(Find<ComboBox>(sim, "cmbBxDestAddress"), 0);
			Find<TextBox>(sim, "hxTxtbxMsb").Text = "F0";
			Find<TextBox>(sim, "hxTxtbxLsb").Text = "04";
			Find<Button>(sim, "btnRequest").PerformClick();

			CanMess request;
			Assert.True(received.TryTake(out request, 3000));
			Assert.Equal(0x18EA00F9, request.CanId);
			ListBox groups = Find<ListBox>(monitor, "lstBxPNGlist");
			string name = groups.GetItemText(groups.Items[0]);
			Assert.StartsWith("0 59904 Off Board Diagnostic-Service Tool #1 to Engine #1 ", name);
			Assert.EndsWith(" 3 04 F0 00 RQST - Request EEC1 - Electronic Engine Controller 1", name);
		}

		[Fact]
		public void BroadcastDm1ListsItsTroubleCodes()
		{
			monitor.ShowMessages = true;
			// BAM of 10 bytes of DM1 (65226) in two packets: lamps, then SPN 110 FMI 3 and SPN 190 FMI 0.
			ecuBus.SendMessage(Frame(0x1CECFF00, true, 0x20, 10, 0, 2, 0xFF, 0xCA, 0xFE, 0x00));
			ecuBus.SendMessage(Frame(0x1CEBFF00, true, 1, 0x04, 0xFF, 0x6E, 0x00, 0x03, 0x01, 0xBE));
			ecuBus.SendMessage(Frame(0x1CEBFF00, true, 2, 0x00, 0x00, 0x02, 0xFF, 0xFF, 0xFF, 0xFF));
			CanMess mess;
			for (int frames = 0; frames < 3; frames++)
				Assert.True(received.TryTake(out mess, 3000));

			monitor.ShowMessages = false;
			ListBox transports = Find<ListBox>(monitor, "lstBxDTC");
			transports.SelectedIndex = 0;
			Call(transports, "OnDoubleClick", EventArgs.Empty);

			ListBox codes = Find<ListBox>(dtc, "listBox1");
			Assert.Equal(new[] { " 6E  00  03  01  110 3", " BE  00  00  02  190 0" }, codes.Items.Cast<object>().Select(codes.GetItemText));
		}
	}
}
