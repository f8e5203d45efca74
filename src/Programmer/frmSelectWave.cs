using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Programmer
{
    /// <summary>
    /// Lists the files in the waveform folder and draws the wave of the one selected. Shown as a
    /// dialog it chooses a wave: OK leaves the selected file in opgave. Shown modeless it only
    /// shows the waves.
    /// </summary>
    public partial class frmSelectWave : Form
    {
        private string waveLocation = "";
        private List<double> wave;

        /// <summary>
        /// The selected wave file: the waveform folder followed by the file name, empty while
        /// nothing is selected.
        /// </summary>
        public string opgave = "";

        public frmSelectWave(string waveformLocation)
        {
            InitializeComponent();
            waveLocation = waveformLocation ?? "";
            // The folder is stored with a trailing separator, so a file name is joined directly.
            if (waveLocation != "" && Directory.Exists(waveLocation))
            {
                foreach (string file in Directory.GetFiles(waveLocation))
                    lstBxWaves.Items.Add(Path.GetFileName(file));
            }
            lblWave.Text = waveLocation;
        }

        private void lstBxWaves_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstBxWaves.SelectedItem == null)
                return;
            opgave = waveLocation + (string)lstBxWaves.SelectedItem;
            double interval;
            string result;
            try
            {
                result = NiWaveFile.NiWaveFile.openWaveFile(opgave, out wave, out interval);
            }
            catch (Exception exc)
            {
                result = opgave + ": " + exc.Message;
            }
            // Only a wave that was read is drawn; any other result is shown as text.
            if (result != "ok")
                wave = null;
            lblWave.Text = result == "ok" ? opgave + " (" + wave.Count.ToString() + " samples)" : result;
            pnlWave.Invalidate();
        }

        /// <summary>
        /// Draws the samples left to right over the width of the panel, scaled from their lowest
        /// to their highest value.
        /// </summary>
        private void pnlWave_Paint(object sender, PaintEventArgs e)
        {
            if (wave == null || wave.Count < 2)
                return;
            double min = wave.Min();
            double max = wave.Max();
            double range = (max - min) == 0 ? 1 : max - min;
            int height = pnlWave.ClientSize.Height - 1;
            PointF[] points = new PointF[wave.Count];
            for (int i = 0; i < wave.Count; i++)
                points[i] = new PointF(i * (pnlWave.ClientSize.Width - 1) / (float)(wave.Count - 1),
                                       height - (float)((wave[i] - min) / range * height));
            e.Graphics.DrawLines(Pens.Blue, points);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // As a dialog the button's DialogResult closes the form; shown modeless it is closed
            // here.
            if (!Modal)
                Close();
        }
    }
}
