// Stand-in for System.Windows.Forms.DataVisualization.Charting (the Chart control), whose Mono build
// throws NotImplementedException from BeginInit, ChartAreas.Add and Series.Add. Only the types and
// members the client calls exist: a chart with one area, line series of Y values bound or added,
// titles, and axis ranges (NaN = taken from the data). It draws each series as a line on paint.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartDashStyle { NotSet, Solid }
    public enum ChartColorPalette { None, Pastel }
    public enum TextAntiAliasingQuality { Normal }
    public enum SeriesChartType { Line, Spline }

    public class Chart : Control, ISupportInitialize
    {
        public NamedCollection<ChartArea> ChartAreas { get; } = new NamedCollection<ChartArea>();
        public NamedCollection<Series> Series { get; } = new NamedCollection<Series>();
        public NamedCollection<Title> Titles { get; } = new NamedCollection<Title>();
        public Color BorderlineColor { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; }
        public ChartColorPalette Palette { get; set; }
        public TextAntiAliasingQuality TextAntiAliasingQuality { get; set; }

        readonly Timer repaint = new Timer { Interval = 200 };

        public Chart()
        {
            DoubleBuffered = true;
            repaint.Tick += (s, e) => Invalidate();     // the points change without telling the chart
            repaint.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) repaint.Dispose();
            base.Dispose(disposing);
        }

        public void BeginInit() { }
        public void EndInit() { Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            int top = 0;
            foreach (Title t in Titles)
            {
                g.DrawString(t.Text ?? "", Font, Brushes.Black, 4, top);
                top += Font.Height;
            }
            Rectangle plot = new Rectangle(r.X + 40, r.Y + top + 4, Math.Max(1, r.Width - 50), Math.Max(1, r.Height - top - 24));
            if (ChartAreas.Count > 0)
                using (Brush b = new SolidBrush(ChartAreas[0].BackColor)) g.FillRectangle(b, plot);
            // ChartType and each series' ChartArea are ignored here. Every series is drawn as
            // straight segments in the first area, unlike the real Chart, which curves a Spline
            // and places a series in its named area.
            foreach (Series s in Series)
            {
                double[] y = s.Points.Select(p => p.YValues[0]).ToArray();
                double[] valid = y.Where(v => !double.IsNaN(v)).ToArray();
                if (valid.Length == 0) continue;
                ChartArea a = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
                double min = double.IsNaN(a.AxisY.Minimum) ? valid.Min() : a.AxisY.Minimum;
                double max = double.IsNaN(a.AxisY.Maximum) ? valid.Max() : a.AxisY.Maximum;
                if (max <= min) { max = min + 1; min -= 1; }
                g.DrawString(max.ToString("G4"), Font, Brushes.Black, 0, plot.Top);
                g.DrawString(min.ToString("G4"), Font, Brushes.Black, 0, plot.Bottom - Font.Height);
                List<PointF> line = new List<PointF>();
                using (Pen pen = new Pen(s.Color.IsEmpty ? Color.Blue : s.Color, 2))
                    for (int i = 0; i <= y.Length; i++)
                    {
                        if (i == y.Length || double.IsNaN(y[i]))
                        {
                            if (line.Count > 1) g.DrawLines(pen, line.ToArray());
                            line.Clear();
                            continue;
                        }
                        line.Add(new PointF(plot.Left + (float)(plot.Width * i / Math.Max(1.0, y.Length - 1)),
                            plot.Bottom - (float)(plot.Height * (y[i] - min) / (max - min))));
                    }
            }
        }
    }

    public class NamedCollection<T> : List<T> where T : ChartNamedElement
    {
        public T this[string name] { get { return this.First(e => e.Name == name); } }
    }

    public class ChartNamedElement
    {
        public string Name { get; set; }
    }

    public class ChartArea : ChartNamedElement
    {
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
        public Cursor CursorY { get; } = new Cursor();
        public Color BackColor { get; set; } = Color.White;
    }

    public class Axis
    {
        public bool IsStartedFromZero { get; set; } = true;
        public Font TitleFont { get; set; }
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public AxisScaleView ScaleView { get; } = new AxisScaleView();
    }

    public class AxisScaleView
    {
        public bool Zoomable { get; set; }
        /// <summary>
        /// ZoomReset does nothing in this stub, unlike the real AxisScaleView, which restores the
        /// unzoomed view.
        /// </summary>
        public void ZoomReset() { }
    }

    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public string Text { get; set; }
    }

    public class Series : ChartNamedElement
    {
        public string ChartArea { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        public int AddXY(double x, double y)
        {
            Add(new DataPoint { XValue = x, YValues = new[] { y } });
            return Count - 1;
        }

        /// <summary>replaces the points with the values, at X = 1, 2, …</summary>
        public void DataBindY(params System.Collections.IEnumerable[] yValues)
        {
            Clear();
            foreach (object y in yValues[0])
                AddXY(Count + 1, Convert.ToDouble(y));
        }
    }
}
