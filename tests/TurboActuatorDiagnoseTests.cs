using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CanBus;
using Diagnose;
using TurboActObjects;
using Xunit;

namespace Programmer.Tests
{
	/// <summary>
	/// The control as Form1's designer sets it up, on virtual adapter A of the FTDI stand-in; the
	/// test answers as the actuator on adapter B from a 128-byte image it made (requests on the
	/// alternate base id 1000, replies on 1001).
	/// </summary>
	[Collection("FTD2XX_DEVICES")]
	public class TurboActuatorDiagnoseTests : IDisposable
	{
		private readonly CanDongleComponent bench;
		private readonly CanDongleComponent actuatorBus;
		private readonly TurboActuatorDiagnose diag;
		private readonly List<string> events = new List<string>();
		private readonly List<string> received = new List<string>();
		private byte[] image;
		private bool answer = true;
		private bool apply = true;

		public TurboActuatorDiagnoseTests()
		{
			Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0001:CANUSB,LWAC0002:CANUSB");
			bench = new CanDongleComponent();
			bench.Setting = "LWAC0001";
			bench.DefaultSpeed = ECBps.CAN_SPEED_500K;
			bench.open(1000000);   // here: a BackgroundWorker started inside a test holds up xunit's end of test
			actuatorBus = new CanDongleComponent();
			actuatorBus.Setting = "LWAC0002";
			actuatorBus.DefaultSpeed = ECBps.CAN_SPEED_500K;
			actuatorBus.open(1000000);
			actuatorBus.Messagereceived += Actuator_Messagereceived;

			diag = new TurboActuatorDiagnose();
			diag.AlternateBaseAddress = 1000;
			diag.CanDongle = bench;
			diag.CheckSum = true;
			diag.CloseAngle = 0D;
			diag.CurrentActuator = null;
			diag.OpenAngle = 120D;
			diag.ProgrammBaseAddress = false;
			diag.UseAlternateBaseAddres = true;
			diag.WorkAngle = 120D;
			diag.BeforeRead += (s, e) => { events.Add("BeforeRead"); bench.open(1000000); };
			diag.ReadProgress += (s, e) => events.Add("ReadProgress " + (int)s);
			diag.MaxAngleChange += (s, e) => events.Add("MaxAngleChange " + ((ActuatorSettings)s).MaxSensorAngle);
			diag.SaveActuator += (s, e) => events.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "SaveActuator {0:0.00} {1:0.00}", ((ActuatorSettings)s).CloseAngle, ((ActuatorSettings)s).OpenAngle));
			image = MakeImage(100, 900);
		}

		public void Dispose()
		{
			bench.ActiveDongle.Close();
			actuatorBus.ActiveDongle.Close();
		}

		/// <summary>
		/// Arbitrary content with the duty cycles at 3-4 and 5-6 and valid checksums at 80-81.
		/// </summary>
		private static byte[] MakeImage(int minDc, int maxDc)
		{
			byte[] img = Enumerable.Range(0, 128).Select(i => (byte)(i * 37 + 11)).ToArray();
			img[3] = (byte)(minDc >> 8); img[4] = (byte)minDc;
			img[5] = (byte)(maxDc >> 8); img[6] = (byte)maxDc;
			ActuatorSettings sums = Decode(img);
			img[80] = sums.ChecksumPart1;
			img[81] = sums.ChecksumPart2;
			return img;
		}

		private static ActuatorSettings Decode(byte[] img)
		{
			MemMap map = new MemMap();
			map.EepromRange = new MemRange(0, 128, true);
			for (int i = 0; i < 128; i++)
				map.EepromRange.Addbyte((ushort)i, img[i]);
			map.Range = MemoryMapRange.EEprom;
			return new ActuatorSettings(map, true, false);
		}

		/// <summary>
		/// The actuator: read [1, space, hi, lo, n] → [hi, lo, data]; write [2, space, hi, lo, d] → echo.
		/// </summary>
		private void Actuator_Messagereceived(object sender, EventArgs e)
		{
			CanMess m = (CanMess)sender;
			byte[] d = (byte[])m.Data.Clone();
			lock (received)
				received.Add(m.CanId.ToString("X3") + ":" + BitConverter.ToString(d, 0, m.DataLength));
			if (!answer || m.CanId != 1000)
				return;
			int address = d[2] << 8 | d[3];
			byte[] reply;
			if (d[0] == 1)
				reply = new byte[] { d[2], d[3] }.Concat(image.Skip(address).Take(d[4])).ToArray();
			else
			{
				if (apply)
					image[address] = d[4];
				reply = d.Take(5).ToArray();
			}
			CanMess r = new CanMess { CanId = 1001, DataLength = reply.Length, Extended = "11" };
			Array.Copy(reply, r.Data, reply.Length);
			Array.Copy(reply, r.AlterData, reply.Length);
			actuatorBus.SendMessage(r);
		}

		[Fact]
		public void GetEEpromReadsTheImageAndHandsOnItsAngles()
		{
			diag.GetEEprom();
			Assert.Equal("BeforeRead", events.First());
			Assert.Equal(new[] { "ReadProgress 144", "MaxAngleChange 120", "SaveActuator 12.00 12.00" }, events.Skip(events.Count - 3));
			Assert.All(events.Where(s => s.StartsWith("ReadProgress")), s => Assert.InRange(int.Parse(s.Substring(13)), 0, 144));
		}

		[Fact]
		public void ProgrammedAnglesVerifyOnlyWhenTheActuatorAppliesThem()
		{
			diag.CloseAngle = 15.0;   // 125 steps of 0.12
			diag.OpenAngle = 9.96;    // 83 steps
			diag.SetOpenCloseAgles();
			ActuatorSettings written = Decode(image);
			Assert.Equal(125, written.MinimumDutyCycle);
			Assert.Equal(917, written.MaximumDutyCycle);
			Assert.True(written.ChecksumOK);
			diag.GetEEprom();
			Assert.True(diag.VerifyOpenCLoseAngles());
			Assert.Equal("SaveActuator 15.00 9.96", events.Last());

			apply = false;
			diag.CloseAngle = 20.04;
			diag.SetOpenCloseAgles();
			diag.GetEEprom();
			Assert.False(diag.VerifyOpenCLoseAngles());
		}

		[Fact]
		public void NoAnswerFailsWithoutException()
		{
			diag.GetEEprom();
			answer = false;
			events.Clear();
			diag.GetEEprom();
			Assert.DoesNotContain(events, s => s.StartsWith("SaveActuator"));
			Assert.False(diag.VerifyOpenCLoseAngles());
		}

		[Fact]
		public void Mess60CarriesFrequencyDutyCycleAndOnOff()
		{
			diag.SendMess60FrequencyDutyCycle(288, 95, 208, true);
			diag.SendMess60FrequencyDutyCycle(140, 3, 208, false);
			new Logging.Delay(200);
			lock (received)
				Assert.Equal(new[] { "060:D0-01-20-5F-01", "060:D0-00-8C-03-00" }, received);
		}

		[Fact]
		public void WaveFileBecomesIntelHexAtTheStartAddress()
		{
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
			Assert.Equal("No file selected...", diag.Controls.Find("lblStatus", true)[0].Text);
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
