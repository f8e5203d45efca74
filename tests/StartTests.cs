using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Programmer.Tests
{
    /// <summary>
    /// Starts the main window as Program.Main does (new Form1 with no argument), on the stand-in
    /// CAN adapter and the built Turbo database, and checks the start-up, the settings, the Lua
    /// init script and the Lua editor.
    /// </summary>
    [Collection("Database")]
    public class StartTests : IDisposable
    {
        private readonly List<CanBus.CanBusDongle> adapters = new List<CanBus.CanBusDongle>();

        internal static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("Programmer.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        /// <summary>
        /// Every test starts from a never-saved window in non-expert mode without logging.
        /// </summary>
        public StartTests()
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "LWAC0001:CANUSB");
            Settings["ExpertMode"] = false;
            Settings["Logging"] = false;
            Settings["Size"] = Size.Empty;
            Settings["LuaInitScript"] = "";
            Settings.Save();
        }

        /// <summary>
        /// Closing the window only stops the adapter; the device itself is closed here, as the
        /// end of the process would.
        /// </summary>
        public void Dispose()
        {
            foreach (CanBus.CanBusDongle adapter in adapters)
                if (adapter != null)
                    adapter.Close();
        }

        internal static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static void Pump()
        {
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        Form1 Start()
        {
            Form1 form = new Form1("");
            form.Show();
            Pump();
            adapters.Add(Get<CanBus.CanDongleComponent>(form, "canDongleComponent1").ActiveDongle);
            return form;
        }

        [Fact]
        public void StartShowsAdapterOpensDatabaseAndLeavesTheInitScriptPages()
        {
            Form1 form = Start();
            try
            {
                CanBus.CanDongleComponent dongles = Get<CanBus.CanDongleComponent>(form, "canDongleComponent1");
                Assert.Contains("LWAC", dongles.Setting);
                Assert.EndsWith(" Device serialno: " + dongles.Setting, form.Text);
                Assert.True(Get<InitDatabase.DataBaseControl>(form, "MaindataBase").InitialSettings.Dbase.Active);
                // Non-expert mode: the init script shows Calibration and Settings only.
                Assert.EndsWith("InitScript.lua", Get<ToolStripStatusLabel>(form, "lblStatus").Text);
                TabControl tabs = Get<TabControl>(form, "CentralTab");
                Assert.Equal(new[] { Get<TabPage>(form, "tabPage6"), Get<TabPage>(form, "tabPage1") }, tabs.TabPages.Cast<TabPage>());
                Assert.Same(Get<TabPage>(form, "tabPage6"), tabs.SelectedTab);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void InitScriptWithASyntaxErrorIsReportedNotFatal()
        {
            string bad = Path.Combine(Path.GetTempPath(), "StartTests" + Guid.NewGuid().ToString("N") + ".lua");
            File.WriteAllText(bad, "arg1 = = \"true\"\n");
            Settings["LuaInitScript"] = bad;
            Settings.Save();
            Form1 form = Start();
            try
            {
                Assert.Contains("unexpected symbol", Get<ToolStripStatusLabel>(form, "lblStatus").Text);
                // The pages stay as the constructor left them.
                Assert.Equal(new[] { Get<TabPage>(form, "tabPage1"), Get<TabPage>(form, "tabPage6") }, Get<TabControl>(form, "CentralTab").TabPages.Cast<TabPage>());
            }
            finally
            {
                form.Close();
                File.Delete(bad);
            }
        }

        [Fact]
        public void SaveSettingsAndCloseThenRestartKeepsExpertModeLoggingAndSize()
        {
            Form1 form = Start();
            CanBus.CanDongleComponent dongles = Get<CanBus.CanDongleComponent>(form, "canDongleComponent1");
            dongles.open(1000000);
            CanBus.CanBusDongle dongle = dongles.ActiveDongle;
            Assert.True(dongle.active);
            form.WindowState = FormWindowState.Normal;
            form.Size = new Size(900, 720);
            Get<CheckBox>(form, "chckBxExpertMode").Checked = true;
            Get<CheckBox>(form, "chckBxLogging").Checked = true;
            Get<TabControl>(form, "CentralTab").SelectedTab = Get<TabPage>(form, "tabPage1");
            Get<Button>(form, "btnSave").PerformClick();
            // Closing saves the settings and stops the adapter.
            form.Close();
            Assert.False(dongle.active);

            form = Start();
            try
            {
                Assert.True(Get<CheckBox>(form, "chckBxExpertMode").Checked);
                Assert.True(Get<CheckBox>(form, "chckBxLogging").Checked);
                Assert.Equal(new Size(900, 720), form.Size);
                // Expert mode keeps every page and the Lua buttons.
                Assert.Equal(5, Get<TabControl>(form, "CentralTab").TabPages.Count);
                Assert.True(Get<Button>(form, "btnLua").Visible);
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void SelectWaveStoresTheChosenFileOfTheWaveformFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "StartTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "wave.dtlg"), "");
            Settings["ExpertMode"] = true;
            Settings["WaveformLocation"] = folder + Path.DirectorySeparatorChar;
            Settings.Save();
            Form1 form = Start();
            System.Windows.Forms.Timer choose = new System.Windows.Forms.Timer() { Interval = 100 };
            choose.Tick += (s, e) =>
            {
                choose.Stop();
                frmSelectWave dialog = Application.OpenForms.OfType<frmSelectWave>().Single();
                Get<ListBox>(dialog, "lstBxWaves").SelectedItem = "wave.dtlg";
                Get<Button>(dialog, "btnOk").PerformClick();
            };
            try
            {
                Get<TabControl>(form, "CentralTab").SelectedTab = Get<TabPage>(form, "tabPage7");
                choose.Start();
                Get<Button>(form, "button3").PerformClick();
                Assert.Equal("wave.dtlg", Get<TextBox>(form, "txtBxFile").Text);
                Assert.Equal("wave.dtlg", Settings["WaveForm"]);
            }
            finally
            {
                form.Close();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void LuaEditorOpensSavesAndRunsAScriptAndReportsASyntaxError()
        {
            string folder = Path.Combine(Path.GetTempPath(), "StartTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "test.lua");
            string ran = Path.Combine(folder, "ran.txt");
            File.WriteAllText(script, "replyMessage = \"true\"\n");
            Settings["ExpertMode"] = true;
            Settings.Save();
            Form1 form = Start();
            try
            {
                Get<TextBox>(form, "txtBxScriptFile").Text = script;
                Get<Button>(form, "btnLua").PerformClick();
                Form editor = Get<List<Form>>(form, "editors").Single();
                RichTextBox text = Get<RichTextBox>(editor, "rTxtBxScript");
                ToolStripStatusLabel status = Get<ToolStripStatusLabel>(editor, "lblStatus");
                Assert.Equal("replyMessage = \"true\"\n", text.Text);

                text.Text = "io.open([[" + ran + "]], \"w\"):close()\nreplyMessage = \"true\"\n";
                Get<ToolStripButton>(editor, "btnSave").PerformClick();
                Assert.Equal(text.Text, File.ReadAllText(script));
                Get<ToolStripButton>(editor, "btnRun").PerformClick();
                Assert.True(File.Exists(ran));
                Assert.Equal("OK!", status.Text);

                // A syntax error is shown by check and by run; the editor and the window stay.
                text.Text = "x = = 1\n";
                Get<ToolStripButton>(editor, "btnCheck").PerformClick();
                Assert.Contains("unexpected symbol", status.Text);
                Get<ToolStripButton>(editor, "btnRun").PerformClick();
                Assert.Contains("unexpected symbol", status.Text);
                Assert.False(editor.IsDisposed);
                Assert.False(form.IsDisposed);
            }
            finally
            {
                form.Close();
                Directory.Delete(folder, true);
            }
        }
    }
}
