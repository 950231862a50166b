// Stand-in for System.Windows.Forms.DataVisualization.Charting. Mono's assembly of that name
// throws NotImplementedException on ChartAreas.Add, so the report screens could not open. This
// plain control, compiled into the program in its place, has only the members the screens use
// and draws the points of its first series as a pie, each slice with its label, under the
// title and above a legend of the points' names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Pie }

    public enum Docking { Top, Right, Bottom, Left }

    public class Area3DStyle
    {
        public bool Enable3D { get; set; }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public Area3DStyle Area3DStyle { get; } = new Area3DStyle();
    }

    public class Legend
    {
        public string Name { get; set; }
        public Docking Docking { get; set; }
    }

    public class Title
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public Font Font { get; set; }
    }

    public class DataPoint
    {
        public string AxisLabel { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal Chart chart;

        /// <summary>
        /// Nothing is returned here, while the library's AddXY returns the index of the new point.
        /// </summary>
        public void AddXY(object xValue, double yValue)
        {
            Add(new DataPoint { AxisLabel = Convert.ToString(xValue), YValues = new[] { yValue } });
        }

        public void DataBindXY(IEnumerable xValue, IEnumerable yValues)
        {
            Clear();
            IEnumerator y = yValues.GetEnumerator();
            foreach (object x in xValue)
                if (y.MoveNext())
                    AddXY(x, Convert.ToDouble(y.Current));
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            chart?.Invalidate();
        }
    }

    public class Series
    {
        readonly Dictionary<string, string> custom = new Dictionary<string, string>();

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public bool IsValueShownAsLabel { get; set; }
        public string Label { get; set; }
        public string LabelFormat { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();

        // Custom properties such as PieLabelStyle; kept, not drawn.
        public string this[string name]
        {
            get { string v; return custom.TryGetValue(name, out v) ? v : null; }
            set { custom[name] = value; }
        }

        // A point's label: Label with #VALX, #VALY and #PERCENT (in LabelFormat, else P2) put in,
        // else the value when IsValueShownAsLabel, else the point's name.
        internal string LabelOf(DataPoint p, double total)
        {
            double y = p.YValues[0];
            if (!string.IsNullOrEmpty(Label))
            {
                string percent = (total == 0 ? 0 : y / total).ToString(string.IsNullOrEmpty(LabelFormat) ? "P2" : LabelFormat);
                return Label.Replace("#VALX", p.AxisLabel).Replace("#VALY", y.ToString(CultureInfo.InvariantCulture)).Replace("#PERCENT", percent);
            }
            return IsValueShownAsLabel ? y.ToString(CultureInfo.InvariantCulture) : p.AxisLabel;
        }
    }

    public class SeriesCollection : Collection<Series>
    {
        readonly Chart chart;

        internal SeriesCollection(Chart chart) { this.chart = chart; }

        public Series this[string name]
        {
            // A missing name makes First throw InvalidOperationException, while the library's
            // collection throws ArgumentException instead.
            get { return this.First(s => s.Name == name); }
        }

        protected override void InsertItem(int index, Series item)
        {
            item.Points.chart = chart;
            base.InsertItem(index, item);
            chart.Invalidate();
        }
    }

    public class Chart : Control, ISupportInitialize
    {
        static readonly Color[] palette = { Color.SteelBlue, Color.Orange, Color.IndianRed, Color.SeaGreen, Color.MediumPurple, Color.Goldenrod, Color.SlateGray };

        public Chart()
        {
            Series = new SeriesCollection(this);
            BackColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public Collection<Title> Titles { get; } = new Collection<Title>();
        public SeriesCollection Series { get; }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Rectangle area = ClientRectangle;
            area.Inflate(-10, -10);
            foreach (Title t in Titles.Where(t => !string.IsNullOrEmpty(t.Text)))
            {
                Font font = t.Font ?? Font;
                SizeF size = g.MeasureString(t.Text, font);
                g.DrawString(t.Text, font, Brushes.Black, area.Left + (area.Width - size.Width) / 2, area.Top);
                area.Y += (int)size.Height + 4;
                area.Height -= (int)size.Height + 4;
            }
            if (Series.Count == 0)
                return;
            // Only the first series is drawn, and always as a pie. ChartType, the series'
            // ChartArea and Area3DStyle.Enable3D are kept but never read, while the library draws
            // every series by its own chart type in its own area.
            Series s = Series[0];
            List<DataPoint> points = s.Points.ToList();
            double total = points.Sum(p => p.YValues[0]);
            // The legend always runs in one row along the bottom, whatever Docking holds, while
            // the library places a legend on its docked side.
            if (Legends.Count > 0 && points.Count > 0)
            {
                int h = Font.Height + 6;
                area.Height -= h;
                float x = area.Left;
                for (int i = 0; i < points.Count; i++)
                {
                    using (Brush b = new SolidBrush(palette[i % palette.Length]))
                        g.FillRectangle(b, x, area.Bottom + 4, 12, 12);
                    g.DrawString(points[i].AxisLabel, Font, Brushes.Black, x + 14, area.Bottom + 2);
                    x += 20 + g.MeasureString(points[i].AxisLabel, Font).Width;
                }
            }
            // Room around the pie for the labels.
            int d = Math.Min(area.Width, area.Height) * 3 / 5;
            if (d <= 0)
                return;
            RectangleF pie = new RectangleF(area.Left + (area.Width - d) / 2f, area.Top + (area.Height - d) / 2f, d, d);
            g.DrawEllipse(Pens.Gray, pie);
            float start = -90;
            for (int i = 0; i < points.Count; i++)
            {
                // With nothing counted the pie stays empty and the labels go round it evenly.
                float sweep = total == 0 ? 360f / points.Count : (float)(360 * points[i].YValues[0] / total);
                if (total != 0 && sweep > 0)
                    using (Brush b = new SolidBrush(palette[i % palette.Length]))
                        g.FillPie(b, pie.X, pie.Y, pie.Width, pie.Height, start, sweep);
                if (sweep > 0)
                {
                    double mid = (start + sweep / 2) * Math.PI / 180;
                    string label = s.LabelOf(points[i], total);
                    SizeF size = g.MeasureString(label, Font);
                    float cx = pie.X + d / 2f + (float)Math.Cos(mid) * (d / 2f + 8 + size.Width / 2);
                    float cy = pie.Y + d / 2f + (float)Math.Sin(mid) * (d / 2f + 8 + size.Height / 2);
                    g.DrawString(label, Font, Brushes.Black, cx - size.Width / 2, cy - size.Height / 2);
                }
                start += sweep;
            }
        }
    }
}
