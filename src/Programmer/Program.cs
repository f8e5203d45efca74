using System;
using System.Windows.Forms;

namespace Programmer
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the first command line argument, when given, is handed to Form1.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args.Length > 0 ? args[0] : ""));
        }
    }
}
