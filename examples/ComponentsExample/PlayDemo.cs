using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CanBus;
using Diagnose;
using FTDIport;
using InitDatabase;
using LocalComponents;

namespace ComponentsExample
{
    /// <summary>
    /// PlayCandata in text mode (no database) loads the message file candata.txt beside the program
    /// and plays it through a CanDongleComponent on the virtual adapter LWAC0001, keeping the time
    /// between the messages. A second adapter, LWAC0002, listens on the same bus and prints what
    /// arrives.
    /// </summary>
    public static class PlayDemo
    {
        public static void Run()
        {
            CanDongleComponent bus = J1939Demo.Bus("LWAC0001");
            CanUsbOs listener = new CanUsbOs();
            listener.SerialNumber = "LWAC0002";
            listener.Open(ECBps.Baud500kBps, 1000000);
            listener.Start();
            // The sender of MessageReceived is the received message.
            int received = 0;
            listener.MessageReceived += (s, e) =>
            {
                Console.WriteLine("Received: " + Frame((CanMess)s));
                Interlocked.Increment(ref received);
            };

            Form form = new Form { Text = "Play CAN data", Width = 900, Height = 600 };
            DataBaseControl dataBaseControl = new DataBaseControl();
            PlayCandata play = new PlayCandata { Dock = DockStyle.Fill, TextOnly = true, UseDelay = true, CanDongle = bus, DataBaseControl = dataBaseControl };
            play.StatusChange += (s, e) => Console.WriteLine(s);
            bool stopped = false;
            play.StopPlaying += (s, e) => stopped = true;
            form.Controls.Add(play);
            form.Show();
            // The database control hands its data model to the player; without a database the
            // messages stay in memory.
            dataBaseControl.DataListBase = new InitData();
            dataBaseControl.TriggerUpdate();

            play.LoadMainFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "candata.txt"));
            J1939Demo.Find<CheckBox>(play, "chckBxPlayCan").Checked = true;
            // The player's worker reports on the thread pool, so the window is not pumped (nor
            // painted) while it plays. Waits for the end of the file and its four frames.
            SynchronizationContext.SetSynchronizationContext(null);
            J1939Demo.Find<RadioButton>(play, "rdBtnPlay").Checked = true;
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!(stopped && received == 4) && DateTime.Now < end)
                Thread.Sleep(20);

            form.Dispose();
            bus.close();
            bus.ActiveDongle.Close();
            listener.Close();
        }

        private static string Frame(CanMess message)
        {
            return message.CanId.ToString("X8") + " [" + message.DataLength + "] " + BitConverter.ToString(message.Data, 0, message.DataLength).Replace('-', ' ');
        }
    }
}
