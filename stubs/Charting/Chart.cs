// Stand-in for the .NET Framework's chart control (System.Windows.Forms.DataVisualization),
// which Mono lacks: only the members VibroMonitor calls. It keeps the points, stacks the chart
// areas one under another, draws each series as a curve in its area and the legend below.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Keeps each series' Y values as plain doubles, stacks the chart areas one under another above
    /// one line for each legend, and draws each series that has two or more points as a curve
    /// scaled to its area's Y range; Docking has only Bottom here, while the library also has Top,
    /// Right and Left.
    /// </summary>
    public enum Docking { Bottom }

    /// <summary>
    /// Only Spline is defined here, while the library has many chart types.
    /// </summary>
    public enum SeriesChartType { Spline }

    public abstract class ChartElement
    {
        internal Chart Chart;

        public string Name { get; set; }
    }

    public class ChartArea : ChartElement
    {
        // The Y axis; the X axis spans the points of each series.
        internal double Minimum = 0, Maximum = 1;

        /// <summary>
        /// Fits the Y axis to the points of the series drawn in this area.
        /// </summary>
        public void RecalculateAxesScale()
        {
            var values = Chart.Series.Where(s => s.ChartArea == Name).SelectMany(s => s.Points).ToList();
            Minimum = values.Count > 0 ? values.Min() : 0;
            Maximum = values.Count > 0 ? values.Max() : 1;
            if (Maximum - Minimum < 1e-9)
            {
                Minimum -= 0.5;
                Maximum += 0.5;
            }
            Chart.Invalidate();
        }
    }

    public class Legend : ChartElement
    {
        public Docking Docking { get; set; }
    }

    public class Series : ChartElement
    {
        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public string ChartArea { get; set; }

        public SeriesChartType ChartType { get; set; }

        public string Legend { get; set; }

        public DataPointCollection Points { get; private set; }
    }

    /// <summary>
    /// The Y values of a series, one a point; every change repaints the chart.
    /// </summary>
    public class DataPointCollection : Collection<double>
    {
        private readonly Series series;

        internal DataPointCollection(Series series)
        {
            this.series = series;
        }

        /// <summary>
        /// Here AddY returns nothing and the points are plain doubles; in the library the points
        /// are DataPoint objects and AddY returns the new point's index.
        /// </summary>
        public void AddY(double y)
        {
            Add(y);
        }

        protected override void InsertItem(int index, double item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }

        private void Changed()
        {
            if (series.Chart != null)
            {
                series.Chart.Invalidate();
            }
        }
    }

    /// <summary>
    /// The chart's areas, legends or series, found by index or by name.
    /// </summary>
    public class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        private readonly Chart chart;

        internal ChartElementCollection(Chart chart)
        {
            this.chart = chart;
        }

        public T this[string name]
        {
            // Here an unknown name throws InvalidOperationException from First, while the library
            // throws ArgumentException.
            get { return this.First(e => e.Name == name); }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Chart = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        private static readonly Color[] Palette = { Color.RoyalBlue, Color.DarkOrange, Color.SeaGreen, Color.Crimson };

        public Chart()
        {
            ChartAreas = new ChartElementCollection<ChartArea>(this);
            Legends = new ChartElementCollection<Legend>(this);
            Series = new ChartElementCollection<Series>(this);
            BackColor = Color.White;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public ChartElementCollection<ChartArea> ChartAreas { get; private set; }

        public ChartElementCollection<Legend> Legends { get; private set; }

        public ChartElementCollection<Series> Series { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle plot = ClientRectangle;
            int line = Font.Height + 8;

            // Each legend takes one line at the bottom, the areas share the rest.
            foreach (Legend legend in Legends)
            {
                plot.Height -= line;
                DrawLegend(g, legend, new Rectangle(plot.Left, plot.Bottom, plot.Width, line));
            }
            for (int i = 0; i < ChartAreas.Count; i++)
            {
                int height = plot.Height / ChartAreas.Count;
                DrawArea(g, ChartAreas[i], new Rectangle(plot.Left, plot.Top + i * height, plot.Width, height));
            }
        }

        private void DrawArea(Graphics g, ChartArea area, Rectangle bounds)
        {
            // The left margin holds the Y axis' bounds.
            Rectangle box = Rectangle.FromLTRB(bounds.Left + 60, bounds.Top + 10, bounds.Right - 10, bounds.Bottom - 10);
            g.DrawRectangle(Pens.Gray, box);
            g.DrawString(area.Maximum.ToString("0.####"), Font, Brushes.Black, bounds.Left + 4, box.Top);
            g.DrawString(area.Minimum.ToString("0.####"), Font, Brushes.Black, bounds.Left + 4, box.Bottom - Font.Height);

            double span = area.Maximum - area.Minimum;
            g.SetClip(box);
            foreach (Series series in Series.Where(s => s.ChartArea == area.Name && s.Points.Count > 1))
            {
                PointF[] points = series.Points.Select((y, i) => new PointF(
                    box.Left + box.Width * i / (float)(series.Points.Count - 1),
                    box.Bottom - (float)((y - area.Minimum) / span * box.Height))).ToArray();
                using (var pen = new Pen(ColorOf(series), 2))
                {
                    g.DrawCurve(pen, points);
                }
            }
            g.ResetClip();
        }

        private void DrawLegend(Graphics g, Legend legend, Rectangle bounds)
        {
            var entries = Series.Where(s => s.Legend == legend.Name).ToList();
            int width = entries.Sum(s => 30 + (int)g.MeasureString(s.Name, Font).Width);
            int x = bounds.Left + (bounds.Width - width) / 2;
            foreach (Series series in entries)
            {
                using (var brush = new SolidBrush(ColorOf(series)))
                {
                    g.FillRectangle(brush, x, bounds.Top + 4, 20, Font.Height);
                }
                g.DrawString(series.Name, Font, Brushes.Black, x + 24, bounds.Top + 4);
                x += 30 + (int)g.MeasureString(series.Name, Font).Width;
            }
        }

        private Color ColorOf(Series series)
        {
            return Palette[Series.IndexOf(series) % Palette.Length];
        }
    }
}
