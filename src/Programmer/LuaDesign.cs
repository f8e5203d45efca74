using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using InitDatabase;
using LuaParameter;

namespace Programmer
{
    /// <summary>
    /// Lua editor: a text box with a tool bar to make, open, save, check, run, edit and print a
    /// script. Run saves the script and hands it to the LuaScript component, which runs it with
    /// the Lua API; check only compiles it. Errors are shown in the status line.
    /// </summary>
    public partial class LuaDesign : Form
    {
        private DataBaseControl dataBaseControl;
        private LuaScript luaScript;
        private string scriptFile = "";
        private string[] printLines;
        private int printLine;

        public LuaDesign(ImageList images, DataBaseControl dataBaseControl, LuaScript luaScript, string scriptFile)
        {
            InitializeComponent();
            toolStrip1.ImageList = images;
            this.dataBaseControl = dataBaseControl;
            this.luaScript = luaScript;
            if (!string.IsNullOrEmpty(scriptFile) && File.Exists(scriptFile))
                OpenScript(scriptFile);
        }

        /// <summary>
        /// The folder the file dialogs start in: that of the script, else the Lua folder of the
        /// selected database setup.
        /// </summary>
        private string ScriptFolder()
        {
            if (scriptFile != "")
                return Path.GetDirectoryName(scriptFile);
            if (dataBaseControl != null && dataBaseControl.InitialSettings != null)
                return dataBaseControl.InitialSettings.LuaLocation;
            return "";
        }

        private void OpenScript(string file)
        {
            rTxtBxScript.Text = File.ReadAllText(file);
            scriptFile = file;
            this.Text = "Lua editor - " + scriptFile;
            lblStatus.Text = scriptFile;
        }

        /// <summary>
        /// Writes the text to the script file; a new script first asks for a file name. Returns
        /// false when that is cancelled.
        /// </summary>
        private bool SaveScript()
        {
            if (scriptFile == "")
            {
                saveFileDialog1.InitialDirectory = ScriptFolder();
                if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return false;
                scriptFile = saveFileDialog1.FileName;
            }
            File.WriteAllText(scriptFile, rTxtBxScript.Text);
            this.Text = "Lua editor - " + scriptFile;
            lblStatus.Text = scriptFile + " saved.";
            return true;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            rTxtBxScript.Clear();
            scriptFile = "";
            this.Text = "Lua editor";
            lblStatus.Text = "";
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            openFileDialog1.InitialDirectory = ScriptFolder();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                OpenScript(openFileDialog1.FileName);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveScript();
        }

        /// <summary>
        /// Compiles the text in a Lua engine of its own without running it.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            using (NLua.Lua lua = new NLua.Lua())
            {
                try
                {
                    lua.LoadString(rTxtBxScript.Text, Path.GetFileName(scriptFile));
                    lblStatus.Text = "Syntax OK.";
                }
                catch (NLua.Exceptions.LuaException ex)
                {
                    lblStatus.Text = ex.Message;
                }
            }
        }

        /// <summary>
        /// Saves the script and runs it through LuaScript. LastMessage is "OK!" after a run, or
        /// the error the script stopped with; it stays empty when LuaScript did not start it (no
        /// database selected, or a script still running).
        /// </summary>
        private void btnRun_Click(object sender, EventArgs e)
        {
            if (luaScript == null || !SaveScript())
                return;
            try
            {
                luaScript.LastMessage = "";
                luaScript.ScriptFile = scriptFile;
                lblStatus.Text = luaScript.LastMessage == "" ? "Script not started." : luaScript.LastMessage;
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
        }

        private void btnCut_Click(object sender, EventArgs e)
        {
            rTxtBxScript.Cut();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            rTxtBxScript.Copy();
        }

        /// <summary>
        /// Copies the whole script to the clipboard.
        /// </summary>
        private void btnCopyToClipboard_Click(object sender, EventArgs e)
        {
            if (rTxtBxScript.Text != "")
                Clipboard.SetText(rTxtBxScript.Text);
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            rTxtBxScript.Undo();
        }

        private void btnRedo_Click(object sender, EventArgs e)
        {
            rTxtBxScript.Redo();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            printDocument1.DocumentName = scriptFile == "" ? "Lua script" : Path.GetFileName(scriptFile);
            printDialog1.Document = printDocument1;
            if (printDialog1.ShowDialog() == DialogResult.OK)
                printDocument1.Print();
        }

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            printLines = rTxtBxScript.Lines;
            printLine = 0;
        }

        /// <summary>
        /// Prints as many lines as fit between the margins; the rest go on the next page.
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            float lineHeight = rTxtBxScript.Font.GetHeight(e.Graphics);
            float y = e.MarginBounds.Top;
            while (printLine < printLines.Length && y + lineHeight <= e.MarginBounds.Bottom)
            {
                e.Graphics.DrawString(printLines[printLine++], rTxtBxScript.Font, Brushes.Black, e.MarginBounds.Left, y);
                y += lineHeight;
            }
            e.HasMorePages = printLine < printLines.Length;
        }
    }
}
