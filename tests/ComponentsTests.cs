/*
 * Drives the CAN record and replay, run cutting, data transfer, error code and measuring block
 * components end to end on the shared database fixture. The constructor opens both virtual
 * adapters at 500K and wires PlayCandata, ManipulateCandata and the recorder to one
 * DataBaseControl on a shown form. It then hands that control the diagnose data model; Dispose
 * closes the form and both adapters. Frames that reach the recorder's adapter are queued in
 * received, so a test can wait for them. Frames turns message lists into strings that can be
 * compared, and each test presses the components' buttons and then checks the data model or the
 * run list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Base;
using CanBus;
using Diagnose;
using InitDatabase;
using LocalComponents;
using Xunit;
using static Programmer.Tests.StartTests;

namespace Programmer.Tests
{
	/// <summary>
	/// The library components for CAN record and replay, data transfer and measuring blocks
	/// on the embedded Turbo database and the virtual CAN adapters of the FTDI stand-in.
	/// PlayCandata plays through a CanDongleComponent on LWAC0001; CanDongleComponent1 records on LWAC0002.
	/// </summary>
	[Collection("Database")]
	public class ComponentsTests : IDisposable
	{
		private readonly DatabaseFixture db;
		private readonly Form form = new Form();
		private readonly DataBaseControl dataBaseControl = new DataBaseControl();
		private readonly PlayCandata play = new PlayCandata();
		private readonly ManipulateCandata cut = new ManipulateCandata();
		private readonly CanDongleComponent dongle = new CanDongleComponent();
		private readonly CanDongleComponent1 recorder = new CanDongleComponent1();
		/// <summary>
		/// Filled from the recorder adapter's receive event in the constructor; the replay test
		/// takes from it with a timeout, so it waits for frames without polling.
		/// </summary>
		private readonly BlockingCollection<CanMess> received = new BlockingCollection<CanMess>();
		private readonly InitDiagDatabase data = new InitDiagDatabase();

		public ComponentsTests(DatabaseFixture fixture)
		{
			db = fixture;
			// Names the two virtual devices, each a CANUSB, and is set before either component
			// opens an adapter.
			Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0001:CANUSB,LWAC0002:CANUSB");
			// The player's dongle is given no serial number, while the recorder below asks for
			// LWAC0002 by name.
			dongle.Init("", false);
			dongle.DefaultSpeed = ECBps.CAN_SPEED_500K;
			dongle.open(1000000);
			recorder.Init("LWAC0002", false);
			recorder.DefaultSpeed = ECBps.CAN_SPEED_500K;
			recorder.open(1000000);
			// After the recorder's own handler, so a frame taken here is already recorded.
			recorder.activeCanBusDongle.MessageReceived += (s, e) => received.Add((CanMess)s);

			play.DataBaseControl = dataBaseControl;
			play.CanDongle = dongle;
			cut.DataBaseControl = dataBaseControl;
			cut.PlayCandata = play;
			recorder.DataBaseControl = dataBaseControl;
			form.Controls.AddRange(new Control[] { dataBaseControl, play, cut, recorder });
			form.Show();
			// The model gets an empty data manager list and the fixture's open database before
			// DataControlChange hands it to the control, and through it to the components wired
			// above.
			data.DatamanagersList = new List<DMBase>();
			data.Database = db.Database;
			DataControlChange(dataBaseControl, data);
		}

		/// <summary>
		/// The form goes first; then each component is closed before its own adapter.
		/// </summary>
		public void Dispose()
		{
			form.Dispose();
			dongle.close();
			dongle.ActiveDongle.Close();
			recorder.close();
			recorder.activeCanBusDongle.Close();
		}

		/// <summary>
		/// The DataBaseControl tells its listeners which data model it opened.
		/// </summary>
		private static void DataControlChange(DataBaseControl control, InitData sender)
		{
			// Passes sender and empty event args to the control's OnDataControlChange through
			// Call.
			Call(control, "OnDataControlChange", sender, EventArgs.Empty);
		}

		private static string[] Frames(IEnumerable<PDBase> list)
		{
			// Only the first DataLength bytes count: id 0x123 with length 3 and data AA BB CC 00
			// 00 00 00 00 gives "00000123 AA-BB-CC".
			return list.Cast<CanMess>().Select(m => m.CanId.ToString("X8") + " " + BitConverter.ToString(m.Data, 0, m.DataLength)).ToArray();
		}

		[Fact]
		public void MessageFileSavedAsRunReloads_PlayedItIsRecordedInOrder_ACutMakesANewRun()
		{
			string file = Path.GetTempFileName();
			// A header line and three frames with 29-bit and 11-bit ids; the data column always
			// holds eight bytes, but the Len column decides how many are kept.
			File.WriteAllLines(file, new[] {
				"DD MM YYYY Time          IdLen       ID  RTR Len  Data",
				"14-12-2026 10.00.00.000  29    18FEF100  0   8    01 02 03 04 05 06 07 08 ",
				"14-12-2026 10.00.00.020  11    00000123  0   3    AA BB CC 00 00 00 00 00 ",
				"14-12-2026 10.00.00.050  29    0CF00400  0   2    10 20 00 00 00 00 00 00 " });
			// The file is deleted right after loading, so every later check reads the data model
			// or the database, not the file.
			play.LoadMainFile(file);
			File.Delete(file);
			string[] loaded = Frames(data.GetCanMsglijst());
			Assert.Equal(new[] { "18FEF100 01-02-03-04-05-06-07-08", "00000123 AA-BB-CC", "0CF00400 10-20" }, loaded);

			TabControl tabs = Find<TabControl>(play, "tabControl1");
			tabs.SelectedTab = tabs.TabPages["tabPage2"];
			// The dialog handler is set before the click that opens the name dialog; it types the
			// run name and accepts.
			WhenDialogShows(f => { f.Controls.OfType<TextBox>().Single().Text = "replay test"; f.AcceptButton.PerformClick(); });
			Find<Button>(play, "btnSaveDatabase").PerformClick();
			ComboBox runs = Find<ComboBox>(play, "cmbBxDiagrun");
			runs.SelectedItem = runs.Items.Cast<DiagnoseRun>().Single(r => r.Name == "replay test");
			Find<Button>(play, "btnOpen").PerformClick();
			// Opening the saved run replaces the model's messages, so equality shows the run gives
			// back the three frames in order.
			Assert.Equal(loaded, Frames(data.GetCanMsglijst()));

			// The filter keeps the frames of its ids; an empty entry is not taken.
			play.ShowCanFilter = true;
			HexTextbox filter = Find<HexTextbox>(play, "hxTxtbxFilterCanmsg");
			filter.Text = "18FEF100";
			Find<Button>(play, "btnCanMessageAdd").PerformClick();
			filter.Text = "";
			Find<Button>(play, "btnCanMessageAdd").PerformClick();
			// With id 18FEF100 and the ignored empty entry, copying keeps only the first frame;
			// clearing the filter and reopening the run brings all three back for playback.
			Find<Button>(play, "btnCopyto").PerformClick();
			Assert.Equal(loaded.Take(1), Frames(data.GetCanMsglijst()));
			Find<Button>(play, "btnClrFilter").PerformClick();
			Find<Button>(play, "btnOpen").PerformClick();

			play.UseDelay = true;
			Find<CheckBox>(play, "chckBxPlayCan").Checked = true;
			System.Threading.SynchronizationContext.SetSynchronizationContext(null);
			// CanDongleComponent1 on the second adapter records what arrives as a database run.
			recorder.StartRecording();
			Find<RadioButton>(play, "rdBtnPlay").Checked = true;
			List<CanMess> arrived = new List<CanMess>();
			CanMess mess;
			// At most three frames, each waited for up to 3 s; if one does not arrive, the loop
			// stops early and the comparison below fails instead of hanging.
			while (arrived.Count < 3 && received.TryTake(out mess, 3000))
				arrived.Add(mess);
			Assert.Equal(loaded, Frames(arrived));
			// The run is later looked up as "recorded", the name typed here before StopRecording.
			Find<TextBox>(recorder, "txtBxLastname").Text = "recorded";
			recorder.StopRecording();
			runs.SelectedItem = runs.Items.Cast<DiagnoseRun>().Single(r => r.Name == "recorded");
			Find<Button>(play, "btnOpen").PerformClick();
			Assert.Equal(loaded, Frames(data.GetCanMsglijst()));

			// ManipulateCandata cuts messages 2 to 3 into a new run.
			Find<TextBox>(cut, "nTxtbxMessageIndex").Text = "2";
			// Index 2 with limit 3 keeps the second and third messages, so the new run equals
			// loaded without its first frame.
			Find<TextBox>(cut, "nTxtbxLimit").Text = "3";
			WhenDialogShows(f => { f.Controls.OfType<TextBox>().Single().Text = "cut test"; f.AcceptButton.PerformClick(); });
			Find<Button>(cut, "btnSaveEvalPart").PerformClick();
			runs.SelectedItem = runs.Items.Cast<DiagnoseRun>().Single(r => r.Name == "cut test");
			Find<Button>(play, "btnOpen").PerformClick();
			Assert.Equal(loaded.Skip(1), Frames(data.GetCanMsglijst()));

			play.ShowHistory = true;
			CheckedListBox list = Find<CheckedListBox>(play, "chckdLstBxTestrun");
			// Every run in the history list is checked, so one delete must leave the run combo box
			// empty, including the runs made above.
			for (int i = 0; i < list.Items.Count; i++)
				list.SetItemChecked(i, true);
			Find<Button>(play, "btnDelete").PerformClick();
			Assert.Empty(runs.Items);
		}

		[Fact]
		public void ErrorCodeFileLoadsIntoTheDiagnoseModel()
		{
			string file = Path.GetTempFileName();
			File.WriteAllLines(file, new[] { "16684 P0300 Random/Multiple Cylinder Misfire Detected", "16685 P0301 Cylinder 1 Misfire Detected" });
			// Each line holds the code, the OBD code and the text; the text comes back in the NL
			// field, and the three rebuild each line exactly.
			data.LoadErrorMsgFromFile(file);
			File.Delete(file);
			Assert.Equal(new[] { "16684 P0300 Random/Multiple Cylinder Misfire Detected", "16685 P0301 Cylinder 1 Misfire Detected" },
				data.GetErrorMsglijst().Cast<DiagErrorCodes>().Select(c => c.code + " " + c.OBDcode + " " + c.NL));
		}

		[Fact]
		public void DatatransferCopiesTheCheckedTablesRowsToTheOtherDatabase()
		{
			DiagnoseRun run = data.NewDiagnoseRun();
			run.Name = "transferred run";
			// Saved into the Turbo database, so the transfer has a row of dbdiagnoserun to copy.
			run.Save();
			// A second database on the same embedded server, through a connection of its own.
			db.Connection.Execsql("CREATE DATABASE IF NOT EXISTS turbocopy");
			DataBase copy = DatabaseFixture.Client(db.DataFolder);
			Assert.True(copy.Open("turbocopy", "localhost", "dbacu", ""));
			DataBaseControl toControl = new DataBaseControl();
			Datatransfer transfer = new Datatransfer { FromDataBaseControl = dataBaseControl, ToDataBaseControl = toControl };
			form.Controls.Add(transfer);
			// Both controls announce their models after the transfer component is on the form, so
			// it sees the source and the target database.
			DataControlChange(dataBaseControl, data);
			DataControlChange(toControl, new InitData(false) { Database = copy });

			CheckedListBox tables = Find<CheckedListBox>(transfer, "chckdLstBxTables");
			// Only the dbdiagnoserun table is checked, found by its data manager's table name.
			tables.SetItemChecked(tables.Items.Cast<DMBase>().ToList().FindIndex(dm => dm.Tablename == "dbdiagnoserun"), true);
			Find<Button>(transfer, "btnTransfer").PerformClick();
			// Deleting the source run after the transfer means the name can then be found in
			// turbocopy alone; that database is dropped at the end.
			run.Delete();

			DMDiagnoseRun copied = new DMDiagnoseRun(copy, false);
			copied.CreateAll();
			Assert.Contains(new DiagnoseRunLijst(typeof(DiagnoseRun), copied, null).pdBaseList.Cast<DiagnoseRun>(), r => r.Name == "transferred run");
			db.Connection.Execsql("DROP DATABASE turbocopy");
		}

		[Fact]
		public void LabelFileGivesTheBlocksParametersAndABlockDecodesThroughTheUnitScript()
		{
			string labels = Path.GetTempFileName();
			File.WriteAllLines(labels, new[] {
				"; VAG label file",
				"1,0,Idle",
				"1,1,Engine speed,,Display Range: 0...6000 /min",
				"1,2,Coolant temperature" });
			// The unit script (VAGUNIT.LUA): unit 1 is engine speed, 0.2 * a * b.
			string unitScript = Path.GetTempFileName();
			// Sets Eenh and dbl for unit 1 only; any other unit keeps the empty unit and 0.
			File.WriteAllText(unitScript, "Eenh = '' dbl = 0 StrResult = ''\nif Unit == 1 then Eenh = '/min' dbl = 0.2 * a * b end\n");
			KWPMeasuringBlocks.MeasuringBlockList blocks = new KWPMeasuringBlocks.MeasuringBlockList(labels);
			blocks.LuaLocation = unitScript;

			KWPMeasuringBlocks.MeasuringBlock block = blocks.measuringBlockList.Single();
			Assert.Equal("1 Idle", block.BlockName);
			Parameter speed = block.ParameterList[1];
			// The display range text on the label line gives min 0, max 6000 and the unit /min.
			Assert.Equal(new object[] { "Engine speed ", 1, 0.0, 6000.0, "/min" }, new object[] { speed.Name, speed.BlockParamNumber, speed.minValue, speed.maxValue, speed.Eenheid });

			Buffer.ReadWriteBuffer response = new Buffer.ReadWriteBuffer(64);
			// After the 61 01 header, the bytes 01 FA 14 are what the speed parameter reads: unit
			// 1, a = 250, b = 20, and the script gives 0.2 * 250 * 20 = 1000.
			response.Write(new byte[] { 0x61, 0x01, 0x01, 0xFA, 0x14, 0x05, 0x00, 0x00 });
			blocks.UpdateData(response);
			blocks.Dispose();
			File.Delete(labels);
			File.Delete(unitScript);
			Assert.Equal(new[] { "1000", "01 FA 14 " }, new[] { speed.CurrentValue, speed.Response });
		}
	}
}
