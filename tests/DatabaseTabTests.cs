using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Diagnose;
using InitDatabase;
using Xunit;

namespace Programmer.Tests
{
	/// <summary>
	/// The Database tab (jobs 19-21) built as Form1.Designer builds it, with handlers that do what
	/// Form1's do, on the embedded Turbo database. The list is filled as the database's
	/// DataControlChange fills it: EditReportList.DataControl set, DbReportList.init(true, "", true).
	/// </summary>
	[Collection("Database")]
	public class DatabaseTabTests : IDisposable
	{
		private readonly DatabaseFixture db;
		private readonly Form form = new Form();
		private readonly EditReportList editRepListParameters = new EditReportList();
		private readonly DbReportList dbRepListParameters = new DbReportList();
		private readonly ReportFilter repFilterParameters = new ReportFilter();
		private readonly EditReportList editRepListCandat = new EditReportList();
		private readonly DbReportList dbRepListCandat = new DbReportList();
		private readonly CoupleDecouple coupleDecoupleCandat = new CoupleDecouple();

		public DatabaseTabTests(DatabaseFixture fixture)
		{
			db = fixture;
			editRepListParameters.ReportListControl = dbRepListParameters;
			dbRepListParameters.ExportVisible = true;
			dbRepListParameters.Tittle = "Parameters";
			repFilterParameters.CurrentIndex = -1;
			repFilterParameters.ReportListControl = dbRepListParameters;
			repFilterParameters.IndexChange += (s, e) =>
				db.Data.FillParameters(s as ListView, (Device)(e as FilterEventArgs).index, 0);
			editRepListCandat.ReportListControl = dbRepListCandat;
			dbRepListCandat.Tittle = "Can list";
			dbRepListCandat.InitList += (s, e) => db.Data.FillCanlibitems(false, s as ListView, "Info");
			coupleDecoupleCandat.SourceReportListControl = dbRepListParameters;
			coupleDecoupleCandat.TargetReportListControl = dbRepListCandat;
			form.Controls.AddRange(new Control[] { editRepListParameters, dbRepListParameters, repFilterParameters,
				editRepListCandat, dbRepListCandat, coupleDecoupleCandat });
			form.Show();
			editRepListParameters.DataControl = db.Data;
			editRepListCandat.DataControl = db.Data;
			dbRepListParameters.init(true, "", true);
			dbRepListCandat.init(true, "", true);
			repFilterParameters.DataSource = Device.None;
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private static ListView List(DbReportList report)
		{
			return report.Controls[0].Controls.OfType<ListView>().Single();
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		private static void Raise(Control control, string onEvent, EventArgs e)
		{
			control.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
				.Invoke(control, new object[] { e });
		}

		/// <summary>
		/// The next modal dialog is handed to act once it shows (act closes it).
		/// </summary>
		private static Form[] WhenDialogShows(Action<Form> act)
		{
			Form[] shown = new Form[1];
			EventHandler idle = null;
			idle = (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
				if (dialog != null)
				{
					Application.Idle -= idle;
					shown[0] = dialog;
					try { act(dialog); }
					catch (Exception) { dialog.Close(); }
				}
			};
			Application.Idle += idle;
			return shown;
		}

		/// <summary>
		/// Form1.OpenParameter: the parameter edit dialog.
		/// </summary>
		private static void OpenParameter(object sender, EventArgs e)
		{
			Parameter parameter = sender is ListViewItem ? (sender as ListViewItem).Tag as Parameter : sender as Parameter;
			ParameterControls.ParameterEditControl pec = new ParameterControls.ParameterEditControl();
			pec.initParameter(parameter);
			Form frm = new Form() { Width = pec.Width + 20, Height = pec.Height + 20, Controls = { pec } };
			frm.ShowDialog();
		}

		[Fact]
		public void ParameterFilterListsTheDevicesParameters_OpenEditsOne_AddCreatesOne()
		{
			repFilterParameters.CurrentIndex = (int)Device.Lua;
			ListView lv = List(dbRepListParameters);
			Assert.Equal(new[] { "CABLEID1", "CABLEID2", "ALREVEXOK", "PASSED", "FAILED", "LOGINFO", "DIAGINFO" }, lv.Items.Cast<ListViewItem>().Select(i => (i.Tag as Parameter).OpCode).ToArray());

			dbRepListParameters.OpenItem += OpenParameter;
			lv.Items[1].Selected = true;
			Form[] dialog = WhenDialogShows(f => f.Close());
			Raise(lv, "OnDoubleClick", EventArgs.Empty);
			Assert.Equal("CABLEID2", Find<TextBox>(dialog[0], "txtBxCode").Text);

			editRepListParameters.AddItem += OpenParameter;
			WhenDialogShows(f => Find<Button>(f, "btnOK").PerformClick());
			Find<Button>(editRepListParameters, "btnAdd").PerformClick();
			Assert.Equal(8, lv.Items.Count);
			Assert.True((lv.Items[7].Tag as Parameter).Saved);
			(lv.Items[7].Tag as Parameter).Delete();
		}

		[Fact]
		public void CanListShowsTelbevoRecords_OpenShowsCanInfoForm_OkSaves()
		{
			dbRepListCandat.OpenItem += (s, e) =>
			{
				CanLibRec rec = (s as ListViewItem).Tag as CanLibRec;
				CanInfoForm ce = new CanInfoForm(rec);
				ce.ShowDialog();
				if (ce.DialogResult == DialogResult.OK)
					rec.Save();
			};
			ListView lv = List(dbRepListCandat);
			Assert.Equal(new[] { "TURBOANGLE", "DUTYCYCLE", "TEMP", "EXTRADC" }, lv.Items.Cast<ListViewItem>().Select(i => (i.Tag as CanLibRec).Code).ToArray());

			ListViewItem temp = lv.Items[2];
			temp.Selected = true;
			Form[] dialog = WhenDialogShows(f => { Find<TextBox>(f, "txtBxComment").Text = "sensor"; Find<Button>(f, "btnOK").PerformClick(); });
			Raise(lv, "OnKeyDown", new KeyEventArgs(Keys.Enter));
			Assert.IsType<CanInfoForm>(dialog[0]);
			CanLibRec stored = new CanLibRec();
			Diagnose.DMCanLibRec dm = new Diagnose.DMCanLibRec(db.Database, temp.Tag as CanLibRec);
			stored.DmObject = dm;
			Assert.True(dm.nextObject(stored));
			Assert.Equal("sensor", stored.Comment);
			(temp.Tag as CanLibRec).Comment = "";
			(temp.Tag as CanLibRec).Save();
		}

		[Fact]
		public void CoupleSetsIdParameter_DecoupleClearsIt()
		{
			coupleDecoupleCandat.Couple += (s, e) =>
			{
				(s as CanLibRec).parameter = (e as CoupleEventArgs).Source as Parameter;
				(s as CanLibRec).Save();
			};
			coupleDecoupleCandat.DeCouple += (s, e) =>
			{
				CanLibRec canrec = s as CanLibRec;
				canrec.parameter.Id.strId = "";
				canrec.Save();
				canrec.parameter = null;
			};
			repFilterParameters.CurrentIndex = (int)Device.Lua;
			List(dbRepListParameters).Items[0].Selected = true;
			ListViewItem temp = List(dbRepListCandat).Items[2];
			temp.Selected = true;
			Func<string> storedLink = () =>
			{
				CanLibRec stored = new CanLibRec();
				Diagnose.DMCanLibRec dm = new Diagnose.DMCanLibRec(db.Database, temp.Tag as CanLibRec);
				stored.DmObject = dm;
				dm.nextObject(stored);
				return stored.IDParameter;
			};

			Find<Button>(coupleDecoupleCandat, "btnCouple").PerformClick();
			Assert.Equal("2a000000000000000000000000000003", storedLink());
			Find<Button>(coupleDecoupleCandat, "btnDecouple").PerformClick();
			Assert.Equal("", storedLink().Trim());
			Assert.Null((temp.Tag as CanLibRec).parameter);
		}

		[Fact]
		public void ExportWritesTheListAsCsv()
		{
			string dir = Directory.GetCurrentDirectory();
			string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(tmp);
			Directory.SetCurrentDirectory(tmp);
			try
			{
				dbRepListCandat.Export(true);
				string[] lines = File.ReadAllLines(Path.Combine(tmp, "Can list.csv"));
				Assert.Equal(5, lines.Length);
				Assert.Equal(List(dbRepListCandat).Columns.Count, lines[0].Split(';').Length);
				Assert.StartsWith("Temperature", lines[3]);
			}
			finally
			{
				Directory.SetCurrentDirectory(dir);
			}
		}

		[Fact]
		public void ColumnSortOrdersTextNumbersAndDatesAsSuch()
		{
			ListView lv = List(dbRepListParameters);
			lv.Items.Clear();
			lv.Columns.Clear();
			lv.Columns.Add("text");
			lv.Columns.Add("number");
			lv.Columns.Add("date");
			lv.Items.Add(new ListViewItem(new[] { "b", "10.5 ", "02-03-2026 00.00.00.000" }));
			lv.Items.Add(new ListViewItem(new[] { "A", "9 ", "15-01-2025 00.00.00.000" }));
			lv.Items.Add(new ListViewItem(new[] { "c", "1,000.00 ", "01-06-2026 00.00.00.000" }));
			dbRepListParameters.UseSingleColumnSorter = true;
			dbRepListParameters.SetSortManager(new[] { typeof(ParameterControls.ListViewTextSort), typeof(ParameterControls.ListViewDoubleSort), typeof(ParameterControls.ListViewDateSort) });
			Func<string> order = () => string.Join(",", lv.Items.Cast<ListViewItem>().Select(i => i.Text));

			Raise(lv, "OnColumnClick", new ColumnClickEventArgs(0));
			Assert.Equal("A,b,c", order());
			Raise(lv, "OnColumnClick", new ColumnClickEventArgs(0));
			Assert.Equal("c,b,A", order());
			Raise(lv, "OnColumnClick", new ColumnClickEventArgs(2));
			Assert.Equal("A,b,c", order());
			Raise(lv, "OnColumnClick", new ColumnClickEventArgs(1));
			Raise(lv, "OnColumnClick", new ColumnClickEventArgs(1));
			Assert.Equal("c,b,A", order());
		}

		[Fact]
		public void OpenOrCopyWithNothingSelectedDoesNothing()
		{
			int opened = 0;
			dbRepListParameters.OpenItem += (s, e) => opened++;
			editRepListParameters.AddItem += (s, e) => opened++;
			repFilterParameters.CurrentIndex = (int)Device.Lua;
			ListView lv = List(dbRepListParameters);
			Raise(lv, "OnDoubleClick", EventArgs.Empty);
			Find<Button>(editRepListParameters, "btnCopy").PerformClick();
			Assert.Equal(0, opened);
			Assert.Equal(7, lv.Items.Count);
		}
	}
}
