using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Diagnose;
using ParameterControls;
using Xunit;
using static Programmer.Tests.StartTests;

namespace Programmer.Tests
{
	[Collection("Database")]
	public class ParameterControlsTests
	{
		private readonly DatabaseFixture db;

		public ParameterControlsTests(DatabaseFixture fixture)
		{
			db = fixture;
		}

		private Parameter Param(string code)
		{
			return db.Data.GetCoupledParameterByOpcode(code);
		}

		/// <summary>
		/// Saves a field of pm for each property, named after it and set by set, as the field editor
		/// saves them, and reloads pm's fields.
		/// </summary>
		private List<ListField> AddFields(Parameter pm, Action<ListField> set, params string[] properties)
		{
			var fields = properties.Select(prop =>
			{
				var lf = db.Data.NewListField();
				lf.ParameterId = pm.Id.strId;
				lf.Discription = prop;
				lf.PropName = prop;
				set(lf);
				lf.Save();
				return lf;
			}).ToList();
			pm.GetFieldTableList(true);
			return fields;
		}

		/// <summary>
		/// Saves the component of pm that a ParameterGraph takes, showing the values as idUnit.
		/// </summary>
		private ParameterComponent GraphComponent(Parameter pm, string idUnit)
		{
			var pc = db.Data.NewBlockTable();
			pc.ParameterId = pm.Id.strId;
			pc.ControlId = new ParameterGraph().Id.strId;
			pc.idUnit = idUnit;
			pc.ControlSize = 400;
			pc.Save();
			return pc;
		}

		private Parameter Reload(Parameter pm)
		{
			var copy = new Parameter();
			copy.DmObject = new DMParameter(db.Database);
			copy.Id.Id = pm.Id.strId;
			copy.load();
			return copy;
		}

		[Fact]
		public void ParameterShowsAsAParameterControlWithItsValue()
		{
			var display = new ParameterDisplay();
			var panel = new Panel();
			display.ParameterPanel = panel;
			// The database control hands the loaded data to the display as the sender of DataControlChange.
			Call(display, "dataBaseControl_DataControlChange", db.Data, EventArgs.Empty);

			var pm = Param("CABLEID1");
			display.UpdateParameterList(pm);
			var control = Assert.IsType<ParameterControl>(pm.Parametercontrol);
			Assert.Contains(control, panel.Controls.Cast<Control>());
			Assert.Equal("Edit Parameter", control.ContextMenu.MenuItems[0].Text);

			pm.CurrentValue = "42.5";
			Assert.Equal("42.5", Find<TextBox>(control, "textBox1").Text);
			display.UpdateParameterList(pm, true);
			Assert.Null(pm.Parametercontrol);
		}

		[Fact]
		public void EditDialogChangesAndSavesTheParameter()
		{
			var pm = Param("CABLEID2");
			string caption = pm.Caption;
			double max = pm.maxValue;
			double min = pm.minValue;
			var edit = new ParameterEditControl();
			edit.initParameter(pm);
			try
			{
				using (var form = new Form())
				{
					form.Controls.Add(edit);
					form.Show();
					Find<TextBox>(edit, "txtBxCaption").Text = "Cable two";
					Find<TextBox>(edit, "txtBxMax").Text = "250.5";
					// A cleared number box keeps its value.
					Find<TextBox>(edit, "txtBxMin").Text = "";
					Find<Button>(edit, "btnOK").PerformClick();
				}

				var copy = Reload(pm);
				Assert.Equal("Cable two", copy.Caption);
				Assert.Equal(250.5, copy.maxValue);
				Assert.Equal(min, copy.minValue);
			}
			finally
			{
				pm.Caption = caption;
				pm.maxValue = max;
				pm.Save();
			}
		}

		[Fact]
		public void GraphTakesTwoSeriesOfValues()
		{
			// An enum parameter draws one line per enum table entry; DataSerie picks the line a value goes to.
			var pm = db.Data.NewParameter();
			pm.Name = "Graph test";
			pm.OpCode = "GRAPHTEST";
			pm.idUnit = "enum";
			pm.Save();
			foreach (string name in new[] { "Low", "High" })
			{
				var et = db.Data.NewEnumTable();
				et.ParameterId = pm.Id.strId;
				et.Discription = name;
				et.Save();
			}
			var pc = GraphComponent(pm, "value");

			try
			{
				var graph = new ParameterGraph(pm);
				pm.DataSerie = 0;
				pm.CurrentValue = "3";
				pm.DataSerie = 1;
				pm.CurrentValue = "5";
				pm.CurrentValue = "6";

				var plot = Find<Panel>(graph, "panel1").Controls.OfType<OxyPlot.WindowsForms.Plot>().Single();
				var lines = plot.Model.Series.OfType<OxyPlot.Series.TwoColorLineSeries>().ToList();
				Assert.Equal(new[] { "Low", "High" }, lines.Select(l => l.Title));
				Assert.Equal(new[] { 3.0 }, lines[0].Points.Select(p => p.Y));
				Assert.Equal(new[] { 5.0, 6.0 }, lines[1].Points.Select(p => p.Y));
			}
			finally
			{
				pm.GetTableList(true).ForEach(t => t.Delete());
				pc.Delete();
				pm.Delete();
			}
		}

		[Fact]
		public void EnumGraphOfAValueKeepsOneCategoryAxisOverClears()
		{
			var pm = db.Data.NewParameter();
			pm.Name = "Category test";
			pm.OpCode = "CATEGORYTEST";
			pm.idUnit = "value";
			pm.Range = 50;
			pm.Save();
			var pc = GraphComponent(pm, "enum");
			try
			{
				var graph = new ParameterGraph(pm);
				Call(graph, "button1_Click", null, EventArgs.Empty);
				Call(graph, "button1_Click", null, EventArgs.Empty);

				var plot = Find<Panel>(graph, "panel1").Controls.OfType<OxyPlot.WindowsForms.Plot>().Single();
				Assert.Single(plot.Model.Axes.OfType<OxyPlot.Axes.CategoryAxis>(), a => a.Position == OxyPlot.Axes.AxisPosition.Bottom);
			}
			finally
			{
				pc.Delete();
				pm.Delete();
			}
		}

		[Fact]
		public void Dsg7GearDrawsItsRimBelowTheLabelBand()
		{
			// The height follows the width.
			var gear = new ParameterInDSG7Gear { Width = 200 };
			using (var page = new System.Drawing.Bitmap(gear.Width, gear.Height))
			using (var g = System.Drawing.Graphics.FromImage(page))
				Call(gear, "OnPaintBackground", new PaintEventArgs(g, gear.ClientRectangle));
			var background = Get<System.Drawing.Bitmap>(gear, "backgroundImg");
			// The left edge of the lower half against its middle, where only the dial is.
			int y = gear.Height * 3 / 4;
			Assert.NotEqual(background.GetPixel(gear.Width / 2, y), background.GetPixel(1, y));
		}

		[Fact]
		public void PrintPdfWritesTheListWithItsFieldNamesAndValues()
		{
			var pm = Param("TURBOACTLST");
			var fields = AddFields(pm, lf => { lf.Discription += " column"; lf.Displaylength = 20; lf.ShowReport = true; }, "Name", "PwmFrequency");
			string pdf = pm.Name + ".pdf";
			try
			{
				var report = new ParameterListReport(pm);
				pm.ExpertMode = true;
				// A right-click on the rows opens this menu: they have none of their own.
				Assert.Null(Find<ListView>(report, "listView1").ContextMenu);
				// A page drawn first, as a preview draws it, leaves its page count behind.
				pm.ParameterList.SelectedItem = pm.ParameterList.pdBaseList[0];
				PrintPage(report).Dispose();
				report.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == "Print PDF").PerformClick();

				var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
				string text = pdftotext.StandardOutput.ReadToEnd();
				pdftotext.WaitForExit();
				Assert.Contains("Page: 1", text);
				Assert.Contains("Name column", text);
				Assert.Contains("PwmFrequency column", text);
				foreach (TurboActObjects.TurboAct act in pm.ParameterList.pdBaseList)
				{
					Assert.Contains(act.Name, text);
					Assert.Contains(act.PwmFrequency.ToString(), text);
				}
			}
			finally
			{
				pm.ExpertMode = false;
				fields.ForEach(f => f.Delete());
				pm.GetFieldTableList(true);
				File.Delete(pdf);
			}
		}

		[Fact]
		public void ListGraphDrawsTheDetailRowsOfTheSelectedActuator()
		{
			// The angle list of the selected actuator, its duty cycle on the x axis.
			var pm = Param("TURBOANGLLST");
			var fields = AddFields(pm, lf => { lf.GraphXaxis = lf.PropName == "DutyCycle"; lf.ShowGraph = lf.PropName == "Angle"; }, "DutyCycle", "Angle");
			// A graph made while no component is stored for it.
			var bare = new ParameterGraph(pm);
			var pc = GraphComponent(pm, null);
			try
			{
				var graph = new ParameterGraph(pm);
				pm.ParameterList.SelectedItem = pm.ParameterList.pdBaseList.Cast<TurboActObjects.TurboAct>().Single(a => a.Name == "Actuator 1");

				var plot = Find<Panel>(graph, "panel1").Controls.OfType<OxyPlot.WindowsForms.Plot>().Single();
				var line = plot.Model.Series.OfType<OxyPlot.Series.TwoColorLineSeries>().Single();
				Assert.Equal("Angle", line.Title);
				Assert.Equal(new[] { "10:1", "50:49", "90:95" }, line.Points.Select(p => p.X + ":" + p.Y).OrderBy(p => p));
				Assert.Equal(3, Find<Panel>(bare, "panel1").Controls.OfType<OxyPlot.WindowsForms.Plot>().Single().Model.Series.OfType<OxyPlot.Series.TwoColorLineSeries>().Single().Points.Count);

				// A print also saves the image, named after the title without its path characters.
				Find<Label>(graph, "lblTittle").Text = "Angles 1/2";
				PrintPage(graph).Dispose();
				Assert.True(File.Exists("C:\\Angles 1_2 Act.bmp"));

				// Without an x field every field of a record has the record's number as its x. Each
				// field's position is its series.
				fields.ForEach(f => { f.GraphXaxis = false; f.ShowGraph = true; f.Index = fields.IndexOf(f); f.Save(); });
				pm.GetFieldTableList(true);
				var numbered = new ParameterGraph(pm);
				pm.ParameterList.SelectedItem = pm.ParameterList.SelectedItem;
				var series = Find<Panel>(numbered, "panel1").Controls.OfType<OxyPlot.WindowsForms.Plot>().Single().Model.Series.OfType<OxyPlot.Series.TwoColorLineSeries>();
				Assert.All(series, l => Assert.Equal(new[] { 1.0, 2.0, 3.0 }, l.Points.Select(p => p.X).OrderBy(x => x)));
				Assert.Equal(2, series.Count());
			}
			finally
			{
				fields.ForEach(f => f.Delete());
				pm.GetFieldTableList(true);
				pc.Delete();
				File.Delete("C:\\Angles 1_2 Act.bmp");
			}
		}

		private class KeyProbe : LocalComponents.NumericTextbox
		{
			public bool Takes(char key)
			{
				var e = new KeyPressEventArgs(key);
				OnKeyPress(e);
				return !e.Handled;
			}
		}

		[Fact]
		public void NumericTextboxTakesDigitsAndRefusesLettersAndMinusUnlessAllowed()
		{
			var box = new KeyProbe { numberNotation = "en-US", UseNegativeSign = false };
			Assert.True(box.Takes('7'));
			Assert.True(box.Takes('.'));
			Assert.False(box.Takes('a'));
			Assert.False(box.Takes('-'));
			box.UseNegativeSign = true;
			Assert.True(box.Takes('-'));
		}
	}
}
