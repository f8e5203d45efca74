using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Base;
using CanBus;
using Diagnose;
using InitDatabase;
using J1939Protocol;

namespace ComponentsExample
{
    /// <summary>
    /// ECUSim on the virtual CAN adapter LWAC0001 and PNGMessages on LWAC0002, each with its own
    /// DataBaseControl on the J1939 database, as two benches on one bus. The simulator plays its
    /// engine groups with an engine speed of 1500 rpm and a coolant temperature of 85 deg C and
    /// requests EEC1 from the engine; the monitor decodes what arrives. Prints the decoded SPN
    /// values and the monitor's list.
    /// </summary>
    public static class J1939Demo
    {
        public static void Run()
        {
            string dataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mysqlembeddeddata");
            // The server reads its option file from MYSQL_HOME.
            Environment.SetEnvironmentVariable("MYSQL_HOME", dataFolder);
            // The embedded MySQL classes are internal to the program: made as its Form1 makes them.
            Connection connection = (Connection)Activator.CreateInstance(typeof(DataBase).Assembly.GetType("Mysql.EmbeddedMysql"), dataFolder);
            DataBase database = (DataBase)Activator.CreateInstance(typeof(DataBase).Assembly.GetType("Mysql.MySqlDatabase"), connection);
            database.Open("J1939", "localhost", "", "");

            Form form = new Form { Text = "J1939", Width = 1300, Height = 500 };
            ECUSim sim = new ECUSim { Dock = DockStyle.Left };
            PNGMessages monitor = new PNGMessages { Dock = DockStyle.Fill };
            CanDongleComponent ecuBus = Bus("LWAC0001");
            CanDongleComponent monitorBus = Bus("LWAC0002");
            sim.CanDongle = ecuBus;
            monitor.CanDongle = monitorBus;
            form.Controls.AddRange(new Control[] { monitor, sim });
            sim.rBStopSim.Checked = true;
            form.Show();
            J1939Lists simData = new J1939Lists();
            J1939Lists monitorData = new J1939Lists();
            sim.DataBaseControl = new DataBaseControl { Parameterlist = new GeneralParameterlist() };
            Open(sim.DataBaseControl, database, simData);
            monitor.DataBaseControl = new DataBaseControl { Parameterlist = new GeneralParameterlist() };
            Open(monitor.DataBaseControl, database, monitorData);
            monitor.ShowMessages = true;

            // Check all groups (their default values), set two values and play until the monitor
            // has decoded both. The simulator's worker reports on the thread pool; the monitor
            // decodes and fills its list on the adapter's receive thread, so the window is not
            // pumped (nor painted) while the frames come in.
            Find<Button>(sim, "btnCheckall").PerformClick();
            Spn(simData, 190).Value = 1500;
            Spn(simData, 110).Value = 85;
            SynchronizationContext.SetSynchronizationContext(null);
            sim.rBStartSim.Checked = true;
            WaitFor(() => Spn(monitorData, 190).strValue == "1500" && Spn(monitorData, 110).strValue == "85");
            sim.rBStopSim.Checked = true;

            // Request PGN 0xF004 (EEC1; sent least significant byte first) from the engine.
            Select(Find<ComboBox>(sim, "cmbBxSourceAddress"), 249);
            Select(Find<ComboBox>(sim, "cmbBxDestAddress"), 0);
            Find<TextBox>(sim, "hxTxtbxMsb").Text = "F0";
            Find<TextBox>(sim, "hxTxtbxLsb").Text = "04";
            ListBox received = Find<ListBox>(monitor, "lstBxPNGlist");
            Find<Button>(sim, "btnRequest").PerformClick();
            WaitFor(() => received.Items.Count == 3);
            // The monitor takes no more frames while its list is read.
            monitor.ShowMessages = false;

            foreach (Parameter spn in monitorData.GetSPNParameterlijst())
                Console.WriteLine("SPN " + spn.spnnr + " " + spn.Name + ": " + spn.strValue + " " + spn.Eenheid);
            foreach (object pgn in received.Items)
                Console.WriteLine(received.GetItemText(pgn));

            form.Dispose();
            ecuBus.ActiveDongle.Close();
            monitorBus.ActiveDongle.Close();
            database.close();
        }

        internal static CanDongleComponent Bus(string serial)
        {
            CanDongleComponent bus = new CanDongleComponent();
            bus.Init(serial, false);
            bus.DefaultSpeed = ECBps.CAN_SPEED_500K;
            bus.open(1000000);
            return bus;
        }

        /// <summary>
        /// The database control hands the opened database to its J1939 lists and tells its
        /// components.
        /// </summary>
        private static void Open(DataBaseControl control, DataBase database, J1939Lists data)
        {
            control.InitialSettings.Dbase = database;
            control.J1939ListBase = data;
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static Parameter Spn(J1939Lists data, int spn)
        {
            return data.GetSPNParameterlijst().Cast<Parameter>().Single(p => p.spnnr == spn);
        }

        private static void Select(ComboBox box, int address)
        {
            box.SelectedItem = box.Items.Cast<SourceAddresses>().Single(a => a.AdresId == address);
        }

        /// <summary>
        /// Waits until done holds, at most 5 s.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
                Thread.Sleep(20);
        }
    }
}
