using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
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
        private static readonly List<Form1> started = new List<Form1>();
        // The handler of WhenDialogShows that no dialog took yet: CloseStarted removes it.
        private static EventHandler dialogHandler;
        // A folder of the test's own for the scripts and files it writes; Dispose removes it.
        private readonly string folder = Path.Combine(Path.GetTempPath(), "StartTests" + Guid.NewGuid().ToString("N"));

        internal static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("Programmer.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        public StartTests()
        {
            Reset(false);
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Every test starts from a never-saved window without logging and without an init script
        /// of its own, in non-expert mode unless it says otherwise.
        /// </summary>
        internal static void Reset(bool expertMode)
        {
            Settings["ExpertMode"] = expertMode;
            Settings["Logging"] = false;
            Settings["Size"] = Size.Empty;
            Settings["LuaInitScript"] = "";
            Settings.Save();
        }

        /// <summary>
        /// Closes the windows a test left open and removes its folder. Closing the window only
        /// stops the adapter; the device itself is closed here, as the end of the process would.
        /// </summary>
        public void Dispose()
        {
            CloseStarted();
            Directory.Delete(folder, true);
        }

        internal static void CloseStarted()
        {
            Application.Idle -= dialogHandler;
            dialogHandler = null;
            foreach (Form1 form in started)
            {
                if (!form.IsDisposed)
                    form.Close();
                CanBus.CanBusDongle adapter = Get<CanBus.CanDongleComponent>(form, "canDongleComponent1").ActiveDongle;
                if (adapter != null)
                    adapter.Close();
            }
            started.Clear();
        }

        internal static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Calls a non-public method of target, as the control itself or its event would.
        /// </summary>
        internal static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// One page of owner's print document, drawn by its own PrintPage handler on a bitmap as a
        /// print or preview draws it; the print controller then ends the page with that Graphics.
        /// </summary>
        internal static Bitmap PrintPage(object owner)
        {
            Bitmap page = new Bitmap(850, 1100);
            using (Graphics g = Graphics.FromImage(page))
            {
                Call(owner, "prnDocument_PrintPage", null, new PrintPageEventArgs(g, new Rectangle(50, 50, 750, 1000), new Rectangle(0, 0, 850, 1100), null));
                g.DrawLine(Pens.Black, 0, 0, 1, 1);
            }
            return page;
        }

        /// <summary>
        /// The control of that name among the children of parent, at any depth.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The next modal dialog is handed to act once it shows (act closes it).
        /// </summary>
        internal static Form[] WhenDialogShows(Action<Form> act)
        {
            Form[] shown = new Form[1];
            EventHandler handler = null;
            handler = (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null)
                {
                    Application.Idle -= handler;
                    shown[0] = dialog;
                    try { act(dialog); }
                    catch (Exception) { dialog.Close(); }
                }
            };
            // A handler no dialog took is removed when the test ends.
            dialogHandler = handler;
            Application.Idle += handler;
            return shown;
        }

        internal static void Pump(int times = 30)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps until done, for 100 rounds at most.
        /// </summary>
        internal static void PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Pump(1);
        }

        /// <summary>
        /// Starts the main window as Program.Main does, on the devices of FTD2XX_DEVICES: the
        /// adapter LWAC0001 unless others are named.
        /// </summary>
        internal static Form1 Start(string devices = "LWAC0001:CANUSB")
        {
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", devices);
            Form1 form = new Form1("");
            form.Show();
            Pump();
            started.Add(form);
            return form;
        }

        [Fact]
        public void StartShowsAdapterOpensDatabaseAndLeavesTheInitScriptPages()
        {
            Form1 form = Start();
            CanBus.CanDongleComponent dongles = Get<CanBus.CanDongleComponent>(form, "canDongleComponent1");
            Assert.Contains("LWAC", dongles.Setting);
            Assert.EndsWith(" Device serialno: " + dongles.Setting, form.Text);
            Assert.True(Get<InitDatabase.DataBaseControl>(form, "MaindataBase").InitialSettings.Dbase.Active);
            // Non-expert mode: the init script shows Calibration and Settings only.
            Assert.EndsWith("InitScript.lua", Get<ToolStripStatusLabel>(form, "lblStatus").Text);
            TabControl tabs = Get<TabControl>(form, "CentralTab");
            Assert.Equal(new[] { Get<TabPage>(form, "tabPage6"), Get<TabPage>(form, "tabPage1") }, tabs.TabPages.Cast<TabPage>());
            Assert.Same(Get<TabPage>(form, "tabPage6"), tabs.SelectedTab);
            // A list parameter gets a field for each report field of its records, once however
            // often the program starts (the database fixture started it first).
            List<string> fields = ((TurboActObjects.InitTurboActData)Get<InitDatabase.DataBaseControl>(form, "MaindataBase").DataListBase)
                .GetCoupledParameterByOpcode("TURBOACTLST").GetFieldTableList(true).Cast<Diagnose.ListField>().Select(f => f.PropName).ToList();
            Assert.Contains("Gnummer", fields);
            Assert.Equal(fields.Distinct(), fields);
        }

        [Fact]
        public void StartScriptShowsTheActuatorTreeTheAngleAndThePassedResultBesideTheCalibrationBoxes()
        {
            Form1 form = Start();
            TabPage calibration = Get<TabPage>(form, "tabPage6");
            int boxes = Get<GroupBox>(form, "groupBox5").Right;
            ParameterControls.ParameterTree tree = calibration.Controls.OfType<ParameterControls.ParameterTree>().Single();
            TreeView nodes = Get<TreeView>(tree, "treeView1");
            Assert.Equal("Golden unit - Can", nodes.Nodes[0].Text);
            Assert.Equal("Actuator 1", nodes.Nodes[0].Nodes[0].Text);
            Assert.True(tree.Left > boxes);
            Assert.True(calibration.Controls.OfType<ParameterControls.ParameterGauge>().Single().Left > boxes);
            // The script replied "pass": its result shows green.
            Assert.Equal(Color.Green, calibration.Controls.OfType<ParameterControls.ParameterRoundControl>().Single().RoundColor);

            // A double click in the list selects the golden unit for the actuator panel.
            nodes.SelectedNode = nodes.Nodes[0];
            Call(tree, "treeView1_DoubleClick", nodes, EventArgs.Empty);
            Assert.Equal("Golden unit", Get<TurboActObjects.TurboActuatorDiagnose>(form, "turboActuatorDiagnose1").CurrentActuator.Name);
        }

        [Fact]
        public void StartScriptThatFailsShowsTheFailedResultAndLogsNoMissingParameter()
        {
            string log = Path.Combine(folder, "test.log");
            File.WriteAllText(Path.Combine(folder, "init.lua"), "arg2 = \"true\"\nSetStartScript([[" + Path.Combine(folder, "start.lua") + "]])\n");
            File.WriteAllText(Path.Combine(folder, "start.lua"), "OpenLog([[" + log + "]])\nInitParam(\"LUA\", \"ALREVEXOK\", \"false\")\nreplyMessage = \"fail\"\n");
            Settings["LuaInitScript"] = Path.Combine(folder, "init.lua");
            Settings.Save();
            Form1 form = Start();
            Assert.Equal(Color.Red, Get<TabPage>(form, "tabPage6").Controls.OfType<ParameterControls.ParameterRoundControl>().Single().RoundColor);
            Assert.Contains("FAILED := true", File.ReadAllText(log));
            Assert.DoesNotContain("bestaat niet", File.ReadAllText(log));
        }

        [Fact]
        public void ScriptSettingALuaParameterShowsEachValueInItsControl()
        {
            Reset(true);
            Form1 form = Start();
            LuaParameter.LuaScript lua = Get<LuaParameter.LuaScript>(form, "luaScript1");
            foreach (string value in new[] { "12", "34" })
            {
                string script = Path.Combine(folder, value + ".lua");
                File.WriteAllText(script, "InitParam(\"LUA\", \"CABLEID1\", \"0\")\nSetParam(\"CABLEID1\", \"" + value + "\")\nreplyMessage = \"true\"\n");
                lua.ScriptFile = script;
                ParameterControls.ParameterControl control = Get<TabPage>(form, "tabPage3").Controls.OfType<ParameterControls.ParameterControl>()
                    .Single(c => c.parameter.OpCode == "CABLEID1");
                Assert.Equal(value, Get<TextBox>(control, "textBox1").Text);
            }
            // A script that gives no reply fails, whatever the one before it replied.
            string log = Path.Combine(folder, "test.log");
            File.WriteAllText(Path.Combine(folder, "noreply.lua"), "OpenLog([[" + log + "]])\n");
            lua.ScriptFile = Path.Combine(folder, "noreply.lua");
            Assert.Contains("FAILED := true", File.ReadAllText(log));
        }

        [Fact]
        public void ScriptsGetTheDeviceScriptFolderAndALogFolderToAddANameTo()
        {
            Reset(true);
            Form1 form = Start();
            DefaultSettings.InitialDeviceSettings settings = Get<InitDatabase.DataBaseControl>(form, "MaindataBase").InitialSettings;
            LuaParameter.LuaScript lua = Get<LuaParameter.LuaScript>(form, "luaScript1");
            // Without a log folder for the device, logs go into the exe's folder.
            settings.luaLocationTurbo = "";
            File.WriteAllText(Path.Combine(folder, "log.lua"), "replyMessage = \"true\"\n");
            lua.ScriptFile = Path.Combine(folder, "log.lua");
            Assert.Equal(Path.GetDirectoryName(typeof(Form1).Assembly.Location) + Path.DirectorySeparatorChar, Get<NLua.Lua>(lua, "glua")["LogPath"]);

            // The needle bench logs into the valve folder and keeps its scripts in the turbo folder.
            settings.TestDevice = DefaultSettings.ActiveDatabase.dbacu;
            settings.ExternalConfig = "Needle";
            settings.luaLocationTurbo = folder + Path.DirectorySeparatorChar;
            settings.luaLocationValve = "";
            File.WriteAllText(Path.Combine(folder, "init.lua"), "c_File1 = OpenDatabase()\n");
            lua.InitScript = Path.Combine(folder, "init.lua");
            Assert.Equal(folder, Get<string>(lua, "c_File1"));
        }

        [Fact]
        public void InitScriptWithASyntaxErrorIsReportedNotFatal()
        {
            string bad = Path.Combine(folder, "bad.lua");
            File.WriteAllText(bad, "arg1 = = \"true\"\n");
            Settings["LuaInitScript"] = bad;
            Settings.Save();
            Form1 form = Start();
            Assert.Contains("unexpected symbol", Get<ToolStripStatusLabel>(form, "lblStatus").Text);
            // The pages stay as the constructor left them.
            Assert.Equal(new[] { Get<TabPage>(form, "tabPage1"), Get<TabPage>(form, "tabPage6") }, Get<TabControl>(form, "CentralTab").TabPages.Cast<TabPage>());
            // Later scripts still run.
            string log = Path.Combine(folder, "test.log");
            File.WriteAllText(Path.Combine(folder, "later.lua"), "OpenLog([[" + log + "]])\nreplyMessage = \"true\"\n");
            Get<LuaParameter.LuaScript>(form, "luaScript1").ScriptFile = Path.Combine(folder, "later.lua");
            Assert.True(File.Exists(log));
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
            Assert.True(Get<CheckBox>(form, "chckBxExpertMode").Checked);
            Assert.True(Get<CheckBox>(form, "chckBxLogging").Checked);
            Assert.Equal(new Size(900, 720), form.Size);
            // Expert mode keeps every page and the Lua buttons.
            Assert.Equal(5, Get<TabControl>(form, "CentralTab").TabPages.Count);
            Assert.True(Get<Button>(form, "btnLua").Visible);
        }

        [Fact]
        public void SelectWaveStoresTheChosenFileOfTheWaveformFolder()
        {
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
            Get<TabControl>(form, "CentralTab").SelectedTab = Get<TabPage>(form, "tabPage7");
            choose.Start();
            Get<Button>(form, "button3").PerformClick();
            Assert.Equal("wave.dtlg", Get<TextBox>(form, "txtBxFile").Text);
            Assert.Equal("wave.dtlg", Settings["WaveForm"]);
        }

        [Fact]
        public void LuaEditorOpensSavesAndRunsAScriptAndReportsASyntaxError()
        {
            string script = Path.Combine(folder, "test.lua");
            string ran = Path.Combine(folder, "ran.txt");
            File.WriteAllText(script, "replyMessage = \"true\"\n");
            Reset(true);
            Form1 form = Start();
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

        [Fact]
        public void RecordWritesTheChangedFramesAndTheMonitorShowsTheirCount()
        {
            Form1 form = Start("LWAC0001:CANUSB,ACT00001:ACTUATOR");
            CanBus.CanRecord record = Get<CanBus.CanRecord>(form, "canRecord1");
            // The build makes the logging folder beside the exe; here it is beside the tests.
            string logFolder = Get<string>(form, "logLocation");
            Directory.CreateDirectory(logFolder);
            string logIn = null;
            try
            {
                // The read opens the adapter, which starts the CAN task; its worker reports on the
                // thread pool, as in the trackbar test.
                SynchronizationContext.SetSynchronizationContext(null);
                TurboActuatorDiagnoseTests.SelectGoldenUnit(form);
                CanBus.CanDongleInfo monitor = Get<CanBus.CanDongleInfo>(form, "canDongleInfo1");
                Get<CheckBox>(monitor, "chckBxCount").Checked = true;
                // The monitor starts empty, as after "Clear".
                Call(monitor, "ClearLists");
                Get<RadioButton>(record, "RBRec2").Checked = true;
                logIn = Get<TextBox>(record, "txtBxLastname").Text;
                // Each move of the trackbar sends message 60 at once and the duty cycle record
                // (300) on the CAN task's next pass.
                ListBox rows = Get<ListBox>(monitor, "lstBxSend");
                foreach (int value in new[] { 50, 40, 50 })
                {
                    Get<TrackBar>(form, "trackBar1").Value = value;
                    string duty = " 300 8 " + value.ToString("X2") + " ";
                    // The worker adds rows from the pool while they are read: a read it interrupts is
                    // taken again on the next round.
                    PumpUntil(() => { try { return rows.Items.Cast<object>().Any(r => rows.GetItemText(r).Contains(duty)); } catch (InvalidOperationException) { return false; } });
                }
                Get<Button>(form, "btnOff").PerformClick();
                Get<RadioButton>(record, "rbStop2").Checked = true;

                Assert.Equal(Path.Combine(logFolder, Path.GetFileName(logIn)), logIn);
                Assert.True(File.Exists(logIn.Replace("LOGIn_", "LOG_")));
                // Every changed frame is written, each with its own time.
                string[] sent = File.ReadAllLines(logIn.Replace("LOGIn_", "LOGOut_"));
                Assert.Equal(new[] { "060 5 D0 00 8C 32 01", "300 8 32 00 00 00 00 00 00 00", "060 5 D0 00 8C 3C 01", "300 8 28 00 00 00 00 00 00 00",
                    "060 5 D0 00 8C 32 01", "300 8 32 00 00 00 00 00 00 00", "060 5 D0 00 8C 32 00" }, sent.Select(line => line.Substring(13)));
                // The monitor keeps one row a message, with the newest frame, its time and its count
                // (the CAN task may send the record more than once a move).
                Assert.Equal(" 060 5 D0 00 8C 32 00 (4)", rows.GetItemText(rows.Items[0]).Substring(12));
                Assert.StartsWith(" 300 8 32 00 00 00 00 00 00 00 (", rows.GetItemText(rows.Items[1]).Substring(12));
                Assert.True(string.CompareOrdinal(rows.GetItemText(rows.Items[1]), sent[3]) > 0);
            }
            finally
            {
                if (!string.IsNullOrEmpty(logIn))
                    foreach (string name in new[] { "LOG_", "LOGIn_", "LOGOut_" })
                        File.Delete(logIn.Replace("LOGIn_", name));
            }
        }

        [Fact]
        public void BackupThenRestoreBringsBackTheDataTheServerKeeps()
        {
            Reset(true);
            Form1 form = Start();
            InitDatabase.DataBaseControl database = Get<InitDatabase.DataBaseControl>(form, "MaindataBase");
            // The one server of a test run keeps its data in the database fixture's copy of the
            // data folder (MYSQL_HOME): Form1 is pointed at that copy and opens Turbo again.
            string folder = Environment.GetEnvironmentVariable("MYSQL_HOME");
            string backup = Path.Combine(folder, "Turbo.zip");
            Get<CheckBox>(database, "chckBxOpen").Checked = false;
            typeof(Form1).GetField("embeddedMySqlLocation", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, folder);
            Get<CheckBox>(database, "chckBxOpen").Checked = true;
            System.Windows.Forms.Timer choose = new System.Windows.Forms.Timer() { Interval = 100 };
            choose.Tick += (s, e) =>
            {
                choose.Stop();
                // The file name box has the focus: the backup's path goes in, then Open.
                Form dialog = Application.OpenForms.Cast<Form>().Last();
                dialog.ActiveControl.Text = backup;
                dialog.AcceptButton.PerformClick();
            };
            Base.DataBase turbo = database.InitialSettings.Dbase;
            TurboActObjects.TurboAct act = ((TurboActObjects.InitTurboActData)database.DataListBase).GetCoupledParameterByOpcode("TURBOACTLST").ParameterList.pdBaseList.Cast<TurboActObjects.TurboAct>().First();
            Func<int> stored = () => DataLayerTests.Reload(turbo, act).PwmFrequency;
            int before = stored();

            Get<Button>(database, "btnBackup").PerformClick();
            // One folder for Turbo: the one the server uses (lower_case_table_names).
            Assert.Equal(new[] { Path.Combine(folder, "turbo") }, Directory.GetDirectories(Path.GetDirectoryName(folder), Path.GetFileName(folder) + "*")
                .Concat(Directory.GetDirectories(folder)).Where(dir => dir.ToLower().EndsWith("turbo")));
            act.PwmFrequency = before + 1;
            act.Save();
            Assert.Equal(before + 1, stored());

            choose.Start();
            Get<Button>(database, "btnRestore").PerformClick();
            Assert.True(turbo.Opened);
            Assert.Equal(before, stored());
        }
    }
}
