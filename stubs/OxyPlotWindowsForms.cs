// Stand-in for OxyPlot.WindowsForms.Plot, the WinForms control of the old OxyPlot package
// (OxyPlot.WindowsForms is not served; OxyPlot.Core 2.0.0 is). It holds the PlotModel and
// draws at most the model's line and scatter series as plain lines, scaled to their points.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OxyPlot;
using OxyPlot.Series;

namespace OxyPlot.WindowsForms
{
    /// <summary>
    /// Control that shows a <see cref="PlotModel"/>.
    /// </summary>
    public class Plot : Control
    {
        public Plot()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>The plot model shown.</summary>
        public PlotModel Model { get; set; }

        /// <summary>Resets the axes of the model to their full range.</summary>
        public void ResetAllAxes()
        {
            if (Model != null)
                Model.ResetAllAxes();
            Invalidate();
        }

        /// <summary>The points of a line or scatter series; other series give none.</summary>
        private static List<PointF> SeriesPoints(Series.Series s)
        {
            if (s is DataPointSeries)
                return ((DataPointSeries)s).Points.Select(p => new PointF((float)p.X, (float)p.Y)).ToList();
            if (s is ScatterSeries)
                return ((ScatterSeries)s).Points.Select(p => new PointF((float)p.X, (float)p.Y)).ToList();
            return new List<PointF>();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            if (Model == null)
                return;
            var lines = Model.Series.Select(SeriesPoints).Where(l => l.Count > 1).ToList();
            if (lines.Count == 0)
                return;
            var all = lines.SelectMany(l => l).ToList();
            float minX = all.Min(p => p.X), maxX = all.Max(p => p.X), minY = all.Min(p => p.Y), maxY = all.Max(p => p.Y);
            float sx = (Width - 1) / (maxX > minX ? maxX - minX : 1), sy = (Height - 1) / (maxY > minY ? maxY - minY : 1);
            foreach (var l in lines)
                e.Graphics.DrawLines(Pens.Black, l.Select(p => new PointF((p.X - minX) * sx, Height - 1 - (p.Y - minY) * sy)).ToArray());
        }
    }
}
