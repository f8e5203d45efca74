/*
 * Drives the Database tab of the main window. Each test starts the program as Program.Main does,
 * finds controls by name and calls their handlers, then closes the window in Dispose. Rows are
 * read back from the database through Stored, which proves what was saved. Records that a test
 * adds or changes are deleted or put back, because the Turbo database is shared with the other
 * tests in the collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Diagnose;
using InitDatabase;
using Xunit;
using static Programmer.Tests.StartTests;

namespace Programmer.Tests
{
	/// <summary>
	/// The Database tab of the main window, started as Program.Main starts it, in expert mode, on
	/// the built Turbo database: the Parameters list with its filter and edit strip, the Can list
	/// and the couple control, each driven through the window's own handlers.
	/// </summary>
	[Collection("Database")]
	public class DatabaseTabTests : IDisposable
	{
		private readonly DatabaseFixture db;

		public DatabaseTabTests(DatabaseFixture fixture)
		{
			db = fixture;
			// Reset runs before every test, and the Dispose below closes the window that each test
			// started.
			Reset(true);
		}

		public void Dispose()
		{
			CloseStarted();
		}

		/// <summary>
		/// The list of the Database tab's page, shown so that its selection counts.
		/// </summary>
		private static ListView List(Form1 form, string report, string page)
		{
			// Both tabs are selected and the message queue is run once, so the page's list is
			// shown before a selection or a click is made on it.
			Get<TabControl>(form, "CentralTab").SelectedTab = Get<TabPage>(form, "tabPage5");
			Get<TabControl>(form, "brimeRen1").SelectedTab = Get<TabPage>(form, page);
			Application.DoEvents();
			// The ListView sits inside the first child control of the DbReportList.
			return Get<DbReportList>(form, report).Controls[0].Controls.OfType<ListView>().Single();
		}

		private static ListView Parameters(Form1 form)
		{
			return List(form, "dbRepListParameters", "tabPage8");
		}

		private static ListView CanList(Form1 form)
		{
			return List(form, "dbRepListCandat", "tabPage9");
		}

		/// <summary>
		/// Walks the control tree depth first, each parent before its children, so that controls
		/// nested in a dialog can be found.
		/// </summary>
		private static IEnumerable<Control> Controls(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Controls(child))
					yield return grandChild;
			}
		}

		private ListView ParametersOf(Form1 form, Device device)
		{
			ListView lv = Parameters(form);
			// The filter index is the numeric value of the Device, so Device.Lua picks the Lua
			// parameters.
			Get<ReportFilter>(form, "repFilterParameters").CurrentIndex = (int)device;
			return lv;
		}

		private CanLibRec Stored(CanLibRec rec)
		{
			CanLibRec stored = new CanLibRec();
			DMCanLibRec dm = new DMCanLibRec(db.Database, rec);
			stored.DmObject = dm;
			// A new data manager reads the row again, so the assertions check what the database
			// holds and not the cached object.
			dm.nextObject(stored);
			return stored;
		}

		[Fact]
		public void ParameterFilterListsTheDevicesParameters_OpenEditsOne_AddCreatesOne()
		{
			Form1 form = Start();
			ListView lv = ParametersOf(form, Device.Lua);
			Assert.Equal(new[] { "CABLEID1", "CABLEID2", "ALREVEXOK", "PASSED", "FAILED", "LOGINFO", "DIAGINFO" }, lv.Items.Cast<ListViewItem>().Select(i => (i.Tag as Parameter).OpCode).ToArray());

			lv.Items[1].Selected = true;
			Form[] dialog = WhenDialogShows(f => f.Close());
			// Item 1 is CABLEID2, so the edit dialog opened by the double click shows that code.
			Call(lv, "OnDoubleClick", EventArgs.Empty);
			Assert.Equal("CABLEID2", Find<TextBox>(dialog[0], "txtBxCode").Text);

			WhenDialogShows(f => Find<Button>(f, "btnOK").PerformClick());
			// Accepting the new-parameter dialog adds a saved eighth row. It is deleted afterwards
			// to keep the shared database unchanged.
			Find<Button>(Get<EditReportList>(form, "editRepListParameters"), "btnAdd").PerformClick();
			Assert.Equal(8, lv.Items.Count);
			Assert.True((lv.Items[7].Tag as Parameter).Saved);
			(lv.Items[7].Tag as Parameter).Delete();
		}

		[Fact]
		public void SaveWritesTheListedParametersToATextFileAndTheProgramGoesOn()
		{
			Form1 form = Start();
			ParametersOf(form, Device.Lua);
			string file = Path.Combine(Path.GetTempPath(), "parameters" + Guid.NewGuid().ToString("N") + ".txt");
			WhenDialogShows(f =>
			{
				// The file dialog: the name box is the combo box that takes typed text.
				ComboBox name = Controls(f).OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown);
				name.Text = file;
				// The mnemonic ampersand is removed before the Save button's text is compared.
				Controls(f).OfType<Button>().Single(b => b.Text.Replace("&", "") == "Save").PerformClick();
			});
			Find<Button>(Get<EditReportList>(form, "editRepListParameters"), "btnSave").PerformClick();
			try
			{
				string[] lines = File.ReadAllLines(file);
				// The file holds a header line and then one line for each of the seven listed Lua
				// parameters.
				Assert.Equal(8, lines.Length);
				Assert.StartsWith("Code;", lines[0]);
				Assert.StartsWith("\"CABLEID1\" \"Cable id 1\"", lines[1]);
				Assert.StartsWith("\"CABLEID2\" \"Cable id 2\"", lines[2]);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void CanListShowsTelbevoRecords_OpenShowsCanInfoForm_OkSaves()
		{
			Form1 form = Start();
			ListView lv = CanList(form);
			Assert.Equal(new[] { "TURBOANGLE", "DUTYCYCLE", "TEMP", "EXTRADC" }, lv.Items.Cast<ListViewItem>().Select(i => (i.Tag as CanLibRec).Code).ToArray());

			ListViewItem temp = lv.Items[2];
			temp.Selected = true;
			Form[] dialog = WhenDialogShows(f => { Find<TextBox>(f, "txtBxComment").Text = "sensor"; Find<Button>(f, "btnOK").PerformClick(); });
			// Enter on the selected TEMP row opens a CanInfoForm. Its OK saves the comment, and
			// afterwards the comment is cleared and saved again.
			Call(lv, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.IsType<CanInfoForm>(dialog[0]);
			Assert.Equal("sensor", Stored(temp.Tag as CanLibRec).Comment);
			(temp.Tag as CanLibRec).Comment = "";
			(temp.Tag as CanLibRec).Save();
		}

		[Fact]
		public void AddedCanRecordIsInTheCanListAfterARestartWithoutALink()
		{
			Form1 form = Start();
			CanList(form);
			WhenDialogShows(f =>
			{
				Find<TextBox>(f, "txtBxName").Text = "Boost pressure";
				Find<TextBox>(f, "txtBxCode").Text = "H5BOOSTPRS";
				Find<TextBox>(f, "txtBxCanId").Text = "302";
				Find<Button>(f, "btnOK").PerformClick();
			});
			Find<Button>(Get<EditReportList>(form, "editRepListCandat"), "btnAdd").PerformClick();
			form.Close();

			// The window is closed and started again, so the list shows what was stored. The new
			// record has no linked parameter, which is why it stays null.
			ListView lv = CanList(Start());
			CanLibRec added = lv.Items.Cast<ListViewItem>().Select(i => i.Tag as CanLibRec).Single(r => r.Code == "H5BOOSTPRS");
			try
			{
				Assert.Equal(5, lv.Items.Count);
				Assert.Equal(new object[] { "Boost pressure", 0x302, null }, new object[] { added.Name, added.CanId, added.parameter });
			}
			finally
			{
				added.Delete();
			}
		}

		[Fact]
		public void CoupleSetsIdParameter_DecoupleClearsIt()
		{
			Form1 form = Start();
			// The first Lua parameter and the third CAN record are selected, so Couple links the
			// TEMP record to that parameter.
			ParametersOf(form, Device.Lua).Items[0].Selected = true;
			ListViewItem temp = CanList(form).Items[2];
			temp.Selected = true;
			CoupleDecouple couple = Get<CoupleDecouple>(form, "coupleDecoupleCandat");

			Find<Button>(couple, "btnCouple").PerformClick();
			Assert.Equal("2a000000000000000000000000000003", Stored(temp.Tag as CanLibRec).IDParameter);
			Find<Button>(couple, "btnDecouple").PerformClick();
			// Trim is used because the stored field may hold spaces after decoupling.
			Assert.Equal("", Stored(temp.Tag as CanLibRec).IDParameter.Trim());
			Assert.Null((temp.Tag as CanLibRec).parameter);
		}

		[Fact]
		public void ExportWritesTheListAsCsv()
		{
			Form1 form = Start();
			string dir = Directory.GetCurrentDirectory();
			string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tmp);
			// Export writes "Can list.csv" into the current directory, so the test switches to an
			// empty temp directory and switches back in the finally block.
			Directory.SetCurrentDirectory(tmp);
			try
			{
				Get<DbReportList>(form, "dbRepListCandat").Export(true);
				string[] lines = File.ReadAllLines(Path.Combine(tmp, "Can list.csv"));
				// The file holds a header line plus the four records, and the third record begins
				// with its name.
				Assert.Equal(5, lines.Length);
				Assert.Equal(CanList(form).Columns.Count, lines[0].Split(';').Length);
				Assert.StartsWith("Temperature", lines[3]);
				// Its menu offers export and print, and no import: that one reads a list report's fields.
				Assert.Equal(new[] { "Export", "Export csv", "Print", "Print preview" },
					CanList(form).ContextMenu.MenuItems.Cast<MenuItem>().Where(m => m.Visible).Select(m => m.Text));
			}
			finally
			{
				Directory.SetCurrentDirectory(dir);
			}
		}

		[Fact]
		public void PrintPageTakesEveryRowOfTheCanList()
		{
			Form1 form = Start();
			DbReportList list = Get<DbReportList>(form, "dbRepListCandat");
			PrintPage(list).Dispose();
			// One call of PrintPage takes every row of the list, so the counter that the report
			// keeps equals the number of rows.
			Assert.Equal(CanList(form).Items.Count, Get<int>(list, "lijstCount"));
		}

		[Fact]
		public void ColumnSortOrdersTextNumbersAndDatesAsSuch()
		{
			Form1 form = Start();
			DbReportList report = Get<DbReportList>(form, "dbRepListParameters");
			ListView lv = Parameters(form);
			lv.Items.Clear();
			// The sample columns and rows take the place of the list's own, so that each sorter
			// meets text, numbers and dates of a known order.
			lv.Columns.Clear();
			lv.Columns.Add("text");
			lv.Columns.Add("number");
			lv.Columns.Add("date");
			lv.Items.Add(new ListViewItem(new[] { "b", "10.5 ", "02-03-2026 00.00.00.000" }));
			lv.Items.Add(new ListViewItem(new[] { "A", "9 ", "15-01-2025 00.00.00.000" }));
			lv.Items.Add(new ListViewItem(new[] { "c", "1,000.00 ", "01-06-2026 00.00.00.000" }));
			report.UseSingleColumnSorter = true;
			report.SetSortManager(new[] { typeof(ParameterControls.ListViewTextSort), typeof(ParameterControls.ListViewDoubleSort), typeof(ParameterControls.ListViewDateSort) });
			Func<string> order = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text));

			Call(lv, "OnColumnClick", new ColumnClickEventArgs(0));
			Assert.Equal("A,b,c", order());
			// A second click on the same column reverses the order.
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(0));
			Assert.Equal("c,b,A", order());
			// Dates are read day first: 15-01-2025 comes before 02-03-2026, which comes before
			// 01-06-2026.
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(2));
			Assert.Equal("A,b,c", order());
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(1));
			// A new column first sorts up, and the second click sorts down: 1,000.00 is above
			// 10.5, which is above 9. Compared as text, the order would differ.
			Call(lv, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal("c,b,A", order());
		}

		[Fact]
		public void OpenOrCopyWithNothingSelectedOpensNothing()
		{
			Form1 form = Start();
			ListView lv = ParametersOf(form, Device.Lua);
			Form[] dialog = WhenDialogShows(f => f.Close());
			Call(lv, "OnDoubleClick", EventArgs.Empty);
			Find<Button>(Get<EditReportList>(form, "editRepListParameters"), "btnCopy").PerformClick();
			Application.DoEvents();
			// With no row selected, no dialog is shown, so the slot stays null and copying adds no
			// row.
			Assert.Null(dialog[0]);
			Assert.Equal(7, lv.Items.Count);
		}
	}
}
