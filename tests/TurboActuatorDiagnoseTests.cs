using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Base;
using Diagnose;
using TurboActObjects;
using Xunit;
using static Programmer.Tests.StartTests;

namespace Programmer.Tests
{
	/// <summary>
	/// The actuator jobs of the main window, started as Program.Main does, on the virtual adapter
	/// LWAC0001 with the actuator stand-in on the bus (stubs/Actuator.cs, its EEPROM image the
	/// golden unit of Turbo.sql). An actuator keeps its image for the process's life, so a test
	/// that programs one uses its own.
	/// </summary>
	[Collection("Database")]
	public class TurboActuatorDiagnoseTests : IDisposable
	{
		public TurboActuatorDiagnoseTests()
		{
			Reset(false);
		}

		public void Dispose()
		{
			CloseStarted();
		}

		/// <summary>
		/// Chooses the golden unit in the actuator list as its list control does; the first
		/// choice after the start, which only sends the PWM off, was made by the list control
		/// that the start script shows, so this choice reads.
		/// </summary>
		internal static void SelectGoldenUnit(Form1 form)
		{
			PDList list = Get<Parameter>(form, "actuatorList").ParameterList;
			list.SelectedItem = list.pdBaseList.Find(a => ((TurboAct)a).Name == "Golden unit");
		}

		static string Analysed(Form1 form)
		{
			return Find<TextBox>(Get<TurboActuatorDiagnose>(form, "turboActuatorDiagnose1"), "txtBxSettings").Text;
		}

		[Fact]
		public void SelectingTheGoldenUnitReadsItsImage()
		{
			Form1 form = Start("LWAC0001:CANUSB,ACT00001:ACTUATOR");
			SelectGoldenUnit(form);
			Assert.Equal(144, Get<ProgressBar>(form, "progressBar1").Value);
			Assert.Equal(12m, Get<NumericUpDown>(form, "nUpDwnClose").Value);
			Assert.Equal(12m, Get<NumericUpDown>(form, "nUpDwnOpen").Value);
			Assert.Equal("96.00", Get<LocalComponents.NumericTextbox>(form, "nTxtbxWork").Text);
			string analysed = Analysed(form);
			Assert.Contains("G-number: 06123x G456", analysed);
			Assert.Contains("Duty cycle min/max: 10 / 90 %", analysed);
			Assert.Contains("Base / request / data id: 000(11) / 300(11) / 301(11)", analysed);
			Assert.Contains("Checksum: 06 00 OK", analysed);
		}

		[Fact]
		public void ProgramNewAnglesWritesTheActuatorAndANewReadShowsThem()
		{
			Form1 form = Start("LWAC0001:CANUSB,ACT00002:ACTUATOR");
			SelectGoldenUnit(form);
			NumericUpDown close = Get<NumericUpDown>(form, "nUpDwnClose");
			NumericUpDown open = Get<NumericUpDown>(form, "nUpDwnOpen");
			ToolStripStatusLabel status = Get<ToolStripStatusLabel>(form, "lblStatus");
			close.Value = 15m;
			open.Value = 10m;
			// The second round programs the angles that the first read back: the same steps.
			for (int round = 0; round < 2; round++)
			{
				Get<Button>(form, "btnWriteAct").PerformClick();
				Assert.Equal("Programming complete.", status.Text);
				close.Value = 0;
				open.Value = 0;
				SelectGoldenUnit(form);
				Assert.Equal("15.00", Get<TextBox>(form, "txtBxClose").Text);
				Assert.Equal("9.96", Get<TextBox>(form, "txtBxOpen").Text);
			}
			Assert.Contains("Checksum: 30 00 OK", Analysed(form));
		}

		[Fact]
		public void PwmOnOffAndTheTrackbarDriveTheActuator()
		{
			Form1 form = Start("LWAC0001:CANUSB,ACT00001:ACTUATOR");
			// The read opens the adapter, which starts the CAN task. Its worker reports on the
			// thread pool here: mono's WinForms context posts to the first thread that made a
			// control, which the test's thread need not be.
			SynchronizationContext.SetSynchronizationContext(null);
			SelectGoldenUnit(form);
			CanBus.CanDongleInfo analyse = Get<CanBus.CanDongleInfo>(form, "canDongleInfo1");
			ParameterControls.ParameterGauge dial = Get<TabPage>(form, "tabPage6").Controls.OfType<ParameterControls.ParameterGauge>().Single();
			Func<string, string[]> shown = list => Get<List<CanMess>>(analyse, list).ToArray().Select(m => m.info.Substring(13)).ToArray();
			// The read switched the PWM on; the lists start empty, as after "Clear".
			Call(analyse, "ClearLists");

			Get<Button>(form, "btnOff").PerformClick();
			Pump();
			Assert.Contains("060 5 D0 00 8C 5F 00", shown("messageOutList"));
			Assert.DoesNotContain(shown("messageInList"), m => m.StartsWith("301"));

			// Duty cycle 50 % (trackbar 50): half way between the limits 10 and 90 %, 60 degrees.
			// The CAN task sends the duty cycle record on its next pass; the actuator's position
			// frames answer and move the Calibration page's dial.
			Func<float> angle = () => Get<float>(dial, "currentValue");
			Get<TrackBar>(form, "trackBar1").Value = 50;
			PumpUntil(() => shown("messageOutList").Contains("300 8 32 00 00 00 00 00 00 00") && Math.Round(angle()) == 60);
			Assert.Contains("060 5 D0 00 8C 32 01", shown("messageOutList"));
			Assert.Contains("300 8 32 00 00 00 00 00 00 00", shown("messageOutList"));
			Assert.Contains(shown("messageInList"), m => m.StartsWith("301"));
			Assert.Equal(60f, angle(), 3);

			// Duty cycle 95 % (trackbar 5): held at the upper limit, 108 degrees.
			Get<TrackBar>(form, "trackBar1").Value = 5;
			Get<Button>(form, "button2").PerformClick();
			PumpUntil(() => Math.Round(angle()) == 108);
			Assert.Contains("060 5 D0 00 8C 5F 01", shown("messageOutList"));
			Assert.Equal(108f, angle(), 3);
		}

		[Fact]
		public void WithoutTheActuatorTheReadFailsAndThePwmSignalIsAFault()
		{
			Form1 form = Start("LWAC0001:CANUSB");
			SelectGoldenUnit(form);
			Assert.Equal("No answer from the actuator.", Find<Label>(Get<TurboActuatorDiagnose>(form, "turboActuatorDiagnose1"), "lblStatus").Text);
			Assert.Equal(0m, Get<NumericUpDown>(form, "nUpDwnClose").Value);
			Pump(60);
			Assert.Equal("Pwm signal fault!", Get<ToolStripStatusLabel>(form, "lblInfo").Text);
			Assert.Equal(Color.Red, Get<Panel>(form, "panel2").BackColor);

			Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0001:CANUSB,ACT00001:ACTUATOR");
			Pump(60);
			Assert.Equal("Pwm signal OK!", Get<ToolStripStatusLabel>(form, "lblInfo").Text);
			Assert.Equal(Color.Lime, Get<Panel>(form, "panel2").BackColor);
		}

		[Fact]
		public void WaveFileBecomesIntelHexAtTheStartAddress()
		{
			TurboActuatorDiagnose diag = new TurboActuatorDiagnose();
			string dir = Path.Combine(Path.GetTempPath(), "wave-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "sine.dtlg");
			double[] samples = Enumerable.Range(0, 20).Select(i => 127.5 + 120 * Math.Sin(i / 3.0)).ToArray();
			File.WriteAllBytes(file, Dtlg(samples, 0.001));

			diag.ConvertWaveFile(file, 0x5000);
			string[] records = File.ReadAllLines(Path.ChangeExtension(file, ".hex"));
			Assert.Equal(new[] { ":", ":", ":00000001FF" }, records.Select(r => r.Length > 11 ? ":" : r));
			List<byte> data = new List<byte>();
			foreach (string r in records)
			{
				byte[] b = Enumerable.Range(0, (r.Length - 1) / 2).Select(i => Convert.ToByte(r.Substring(1 + 2 * i, 2), 16)).ToArray();
				Assert.Equal(0, b.Sum(x => x) & 0xFF);
				if (b[3] == 0)
				{
					Assert.Equal(0x5000 + data.Count, b[1] << 8 | b[2]);
					data.AddRange(b.Skip(4).Take(b[0]));
				}
			}
			Assert.Equal(samples.Select(s => (byte)Math.Round(s)), data);

			File.Delete(Path.ChangeExtension(file, ".hex"));
			diag.ConvertWaveFile(Path.Combine(dir, "missing.dtlg"), 0x5000);
			Assert.Equal("No file selected...", Find<Label>(diag, "lblStatus").Text);
			Assert.False(File.Exists(Path.Combine(dir, "missing.hex")));
		}

		/// <summary>
		/// A LabVIEW datalog of one variable-length array of big-endian doubles, laid out as
		/// NiWaveFile.openWaveFile reads it.
		/// </summary>
		private static byte[] Dtlg(double[] samples, double interval)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write("DTLG0000".ToCharArray());
			w.Write((uint)1);
			w.Write(new string('x', 14).ToCharArray());
			w.Write((ushort)0);
			w.Write((byte)0);
			w.Write((byte)64);
			w.Write((ushort)256);
			w.Write(uint.MaxValue);
			w.Write(new string('x', 22).ToCharArray());
			w.Write(new byte[] { 0, 0, 0, 62 });      // header size: no extra header
			w.Write(new string('x', 20).ToCharArray());
			w.Write(BigEndian(BitConverter.GetBytes(interval)));
			w.Write(BigEndian(BitConverter.GetBytes((uint)samples.Length)));
			foreach (double s in samples)
				w.Write(BigEndian(BitConverter.GetBytes(s)));
			return ms.ToArray();
		}

		private static byte[] BigEndian(byte[] bytes)
		{
			Array.Reverse(bytes);
			return bytes;
		}
	}
}
