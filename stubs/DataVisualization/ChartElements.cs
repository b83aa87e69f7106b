// Plain stand-in for the chart control (System.Windows.Forms.DataVisualization.Charting), written for
// this project: the chart areas with their axes, the series with their points, legends and titles.
// Only the members the program calls; an axis whose Minimum or Maximum is not set takes it from the
// data it shows.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartNamedElement, IDisposable
    {
        public Axis AxisX { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Color BackColor { get; set; }
        public ChartImageWrapMode BackImageWrapMode { get; set; }

        string back_image = "";
        Image back_image_loaded;

        public ChartArea()
        {
            AxisX = new Axis(this, true, false);
            AxisX2 = new Axis(this, true, true);
            AxisY = new Axis(this, false, false);
            AxisY2 = new Axis(this, false, true);
            CursorX = new Cursor();
            BackColor = Color.White;
        }

        /// <summary>
        /// File name of a picture drawn behind the plot; "" for none.
        /// </summary>
        public string BackImage
        {
            get { return back_image; }
            set
            {
                back_image = value ?? "";
                back_image_loaded?.Dispose();
                back_image_loaded = null;
                if (back_image != "")
                {
                    try
                    {
                        // a copy, so the file is not held open
                        using (Image image = Image.FromFile(back_image)) { back_image_loaded = new Bitmap(image); }
                    }
                    catch (Exception) { back_image_loaded = null; }
                }
                Chart_Invalidate();
            }
        }

        public void Dispose()
        {
            back_image_loaded?.Dispose();
            back_image_loaded = null;
        }

        /// <summary>
        /// The series drawn in this area: those naming it, and those naming no area when it is the first.
        /// </summary>
        internal List<Series> Series_Get()
        {
            List<Series> list = new List<Series>();
            if (chart == null) return list;
            foreach (Series series in chart.Series)
            {
                bool mine = (series.ChartArea == Name)
                    || (string.IsNullOrEmpty(series.ChartArea) && chart.ChartAreas.IndexOf(this) == 0);
                if (mine && series.Enabled) list.Add(series);
            }
            return list;
        }

        internal void Draw(Graphics g)
        {
            Rectangle plot = chart.Plot_Rectangle_Get(this);

            using (SolidBrush brush = new SolidBrush(BackColor)) { g.FillRectangle(brush, plot); }
            if (back_image_loaded != null) g.DrawImage(back_image_loaded, plot);

            foreach (Axis axis in new Axis[] { AxisX, AxisY, AxisY2 })
            {
                if (axis.Is_Shown()) axis.Grids_Draw(g, plot);
            }
            foreach (Axis axis in new Axis[] { AxisX, AxisX2, AxisY, AxisY2 })
            {
                axis.StripLines_Draw(g, plot);
                if (axis.Is_Shown()) axis.Line_And_Labels_Draw(g, plot, chart.Font);
            }

            g.SetClip(plot);
            foreach (Series series in Series_Get())
            {
                series.Draw(g, AxisX, series.YAxisType == AxisType.Secondary ? AxisY2 : AxisY, chart.Font);
            }
            CursorX.Draw(g, AxisX, plot);
            g.ResetClip();
        }
    }



    public class Axis
    {
        ChartArea area;
        bool is_x;
        bool is_secondary;
        double minimum = double.NaN;
        double maximum = double.NaN;

        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public bool IsReversed { get; set; }
        public double Crossing { get; set; }
        public bool IsStartedFromZero { get; set; }
        public AxisEnabled Enabled { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
        public StripLinesCollection StripLines { get; private set; }
        public AxisScaleView ScaleView { get; private set; }

        internal Axis(ChartArea _area, bool _is_x, bool _is_secondary)
        {
            area = _area;
            is_x = _is_x;
            is_secondary = _is_secondary;
            IntervalType = DateTimeIntervalType.Auto;
            Crossing = double.NaN;
            IsStartedFromZero = true;
            Enabled = AxisEnabled.Auto;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid(true, Color.LightGray);
            MinorGrid = new Grid(false, Color.Gainsboro);
            MajorTickMark = new TickMark(true);
            MinorTickMark = new TickMark(false);
            StripLines = new StripLinesCollection();
            ScaleView = new AxisScaleView();
        }

        /// <summary>
        /// The set value, or when not set the one taken from the data.
        /// </summary>
        public double Minimum
        {
            get { return Range_Get()[0]; }
            set { minimum = value; area.Chart_Invalidate(); }
        }

        public double Maximum
        {
            get { return Range_Get()[1]; }
            set { maximum = value; area.Chart_Invalidate(); }
        }

        /// <summary>
        /// Shown when enabled; Auto shows X and Y, and Y2 only when a series uses it.
        /// </summary>
        internal bool Is_Shown()
        {
            if (Enabled == AxisEnabled.True) return true;
            if (Enabled == AxisEnabled.False) return false;
            if (!is_secondary) return true;
            if (is_x) return false;
            foreach (Series series in area.Series_Get())
            {
                if (series.YAxisType == AxisType.Secondary) return true;
            }
            return false;
        }

        /// <summary>
        /// X2 is drawn at the top. Y crosses X at its minimum: on the left, or on the right when X
        /// is reversed; Y2 on the other side.
        /// </summary>
        internal bool Is_Far_Side()
        {
            if (is_x) return is_secondary;
            return is_secondary != area.AxisX.IsReversed;
        }

        // min and max: the set ones, the others from the values of the series on this axis, widened
        // to a whole number of label steps
        internal double[] Range_Get()
        {
            double min = minimum;
            double max = maximum;
            if (double.IsNaN(min) || double.IsNaN(max))
            {
                double data_min = double.MaxValue;
                double data_max = double.MinValue;
                foreach (Series series in area.Series_Get())
                {
                    if (!is_x && (series.YAxisType == AxisType.Secondary) != is_secondary) continue;
                    bool indexed = series.Is_Indexed();
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        DataPoint dp = series.Points[i];
                        if (dp.IsEmpty) continue;
                        double v = is_x ? (indexed ? i : dp.XValue) : dp.YValues[0];
                        data_min = Math.Min(data_min, v);
                        data_max = Math.Max(data_max, v);
                    }
                }
                if (data_min > data_max) { data_min = 0; data_max = 100; }
                if (!is_x && IsStartedFromZero) { data_min = Math.Min(data_min, 0); data_max = Math.Max(data_max, 0); }
                if (data_min == data_max) { data_min -= 1; data_max += 1; }
                double step = Step_Nice((data_max - data_min) / 5);
                if (double.IsNaN(min)) min = Math.Floor(data_min / step) * step;
                if (double.IsNaN(max)) max = Math.Ceiling(data_max / step) * step;
            }
            if (max <= min) max = min + 1;
            return new double[] { min, max };
        }

        // 1, 2 or 5 times a power of ten, at least the given step
        static double Step_Nice(double step)
        {
            if (step <= 0 || double.IsNaN(step) || double.IsInfinity(step)) return 1;
            double power = Math.Pow(10, Math.Floor(Math.Log10(step)));
            foreach (double m in new double[] { 1, 2, 5, 10 })
            {
                if (m * power >= step) return m * power;
            }
            return 10 * power;
        }

        internal double Interval_Get(double[] range)
        {
            if (Interval > 0 && !double.IsNaN(Interval)) return Interval;
            return Step_Nice((range[1] - range[0]) / 5);
        }

        internal static float Map(double value, double[] range, Rectangle plot, bool is_x, bool reversed)
        {
            double fraction = (value - range[0]) / (range[1] - range[0]);
            if (reversed) fraction = 1 - fraction;
            if (is_x) return (float)(plot.Left + fraction * plot.Width);
            return (float)(plot.Bottom - fraction * plot.Height);
        }

        internal float Map(double value, double[] range, Rectangle plot)
        {
            return Map(value, range, plot, is_x, IsReversed);
        }

        /// <summary>
        /// The chart pixel (x for X axes, y for Y axes) where the value is drawn.
        /// </summary>
        public double ValueToPixelPosition(double value)
        {
            return Map(value, Range_Get(), area.chart.Plot_Rectangle_Get(area));
        }

        public double PixelPositionToValue(double position)
        {
            double[] range = Range_Get();
            Rectangle plot = area.chart.Plot_Rectangle_Get(area);
            double fraction = is_x ? (position - plot.Left) / plot.Width : (plot.Bottom - position) / plot.Height;
            if (IsReversed) fraction = 1 - fraction;
            return range[0] + fraction * (range[1] - range[0]);
        }

        // values every interval up to max (at most 500 of them, max taken with a float's rounding),
        // from min + offset; or, when the axis chose its own interval, from the first multiple of it
        internal List<double> Positions_Get(double[] range, double interval, double offset)
        {
            List<double> list = new List<double>();
            if (!(interval > 0)) return list;
            if (double.IsNaN(offset)) offset = 0;
            double start = range[0];
            if (!(Interval > 0)) start = Math.Ceiling(range[0] / interval - 1e-9) * interval;
            for (double v = start + offset; v <= range[1] + interval * 1e-6 && list.Count < 500; v += interval)
            {
                list.Add(v);
            }
            return list;
        }

        internal void Grids_Draw(Graphics g, Rectangle plot)
        {
            double[] range = Range_Get();
            double interval = Interval_Get(range);
            foreach (Grid grid in new Grid[] { MinorGrid, MajorGrid })
            {
                if (!grid.Enabled) continue;
                double grid_interval = grid.Interval_Get(grid == MinorGrid ? interval / 5 : interval);
                double offset = double.IsNaN(grid.IntervalOffset) ? IntervalOffset : grid.IntervalOffset;
                using (Pen pen = new Pen(grid.LineColor))
                {
                    foreach (double v in Positions_Get(range, grid_interval, offset))
                    {
                        float p = Map(v, range, plot);
                        if (is_x) g.DrawLine(pen, p, plot.Top, p, plot.Bottom);
                        else g.DrawLine(pen, plot.Left, p, plot.Right, p);
                    }
                }
            }
        }

        internal void StripLines_Draw(Graphics g, Rectangle plot)
        {
            if (StripLines.Count == 0) return;
            double[] range = Range_Get();
            foreach (StripLine line in StripLines)
            {
                // Interval 0 is one line at IntervalOffset; otherwise one every Interval
                List<double> positions = new List<double>();
                if (line.Interval > 0) positions = Positions_Get(range, line.Interval, line.IntervalOffset);
                else positions.Add(line.IntervalOffset);
                foreach (double v in positions)
                {
                    foreach (double edge in new double[] { v, v + line.StripWidth })
                    {
                        if (edge < range[0] || edge > range[1]) continue;
                        float p = Map(edge, range, plot);
                        using (Pen pen = new Pen(line.BorderColor.IsEmpty ? Color.Black : line.BorderColor))
                        {
                            pen.DashStyle = Series.Dash_Get(line.BorderDashStyle);
                            if (is_x) g.DrawLine(pen, p, plot.Top, p, plot.Bottom);
                            else g.DrawLine(pen, plot.Left, p, plot.Right, p);
                        }
                        if (line.StripWidth == 0) break;
                    }
                    if (!string.IsNullOrEmpty(line.Text))
                    {
                        float p = Map(v, range, plot);
                        RectangleF box = is_x ? new RectangleF(p + 2, plot.Top, 200, plot.Height)
                                              : new RectangleF(plot.Left, p - 18, plot.Width, 16);
                        StringFormat format = new StringFormat { Alignment = line.TextAlignment, LineAlignment = line.TextLineAlignment };
                        g.DrawString(line.Text, SystemFonts.DefaultFont, Brushes.Black, box, format);
                    }
                }
            }
        }

        internal void Line_And_Labels_Draw(Graphics g, Rectangle plot, Font font)
        {
            double[] range = Range_Get();
            double interval = Interval_Get(range);

            // the axis line along its edge of the plot
            bool far = Is_Far_Side();
            float edge;
            if (is_x) edge = far ? plot.Top : plot.Bottom;
            else edge = far ? plot.Right : plot.Left;
            if (is_x) g.DrawLine(Pens.Black, plot.Left, edge, plot.Right, edge);
            else g.DrawLine(Pens.Black, edge, plot.Top, edge, plot.Bottom);

            // tick marks outside the plot
            foreach (TickMark tick in new TickMark[] { MinorTickMark, MajorTickMark })
            {
                if (!tick.Enabled) continue;
                double tick_interval = tick.Interval_Get(tick == MinorTickMark ? interval / 5 : interval);
                double offset = double.IsNaN(tick.IntervalOffset) ? IntervalOffset : tick.IntervalOffset;
                int length = (tick == MajorTickMark) ? 5 : 3;
                int outward = (far ? -1 : 1) * length;
                foreach (double v in Positions_Get(range, tick_interval, offset))
                {
                    float p = Map(v, range, plot);
                    if (is_x) g.DrawLine(Pens.Black, p, edge, p, edge + outward);
                    else g.DrawLine(Pens.Black, edge, p, edge - outward, p);
                }
            }

            // labels at the major steps, to a float's 7 significant digits of the axis (at least 4 of
            // the step), so that a step or minimum given as a float (0.4f) shows as given (0.4)
            double scale = Math.Max(interval, Math.Max(Math.Abs(range[0]), Math.Abs(range[1])));
            int digits = Math.Max(6 - (int)Math.Floor(Math.Log10(scale)), 3 - (int)Math.Floor(Math.Log10(interval)));
            foreach (double v in Positions_Get(range, interval, IntervalOffset))
            {
                string text = LabelStyle.Text_Get(Math.Round(v, Math.Max(0, Math.Min(15, digits))));
                SizeF size = g.MeasureString(text, font);
                float p = Map(v, range, plot);
                if (is_x)
                {
                    float y = far ? edge - 6 - size.Height : edge + 6;
                    g.DrawString(text, font, Brushes.Black, p - size.Width / 2, y);
                }
                else
                {
                    float x = far ? edge + 6 : edge - 6 - size.Width;
                    g.DrawString(text, font, Brushes.Black, x, p - size.Height / 2);
                }
            }
        }
    }



    public class Grid
    {
        public bool Enabled { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public Color LineColor { get; set; }

        internal Grid(bool enabled, Color line_colour)
        {
            Enabled = enabled;
            Interval = double.NaN;
            IntervalOffset = double.NaN;
            LineColor = line_colour;
        }

        // its own interval when set above 0, else the axis' one
        internal double Interval_Get(double axis_interval)
        {
            return (Interval > 0) ? Interval : axis_interval;
        }
    }


    public class TickMark : Grid
    {
        public float Size { get; set; }

        internal TickMark(bool enabled) : base(enabled, Color.Black) { Size = 1; }
    }


    public class LabelStyle
    {
        /// <summary>
        /// A composite format ("{0:F1}") or a plain one ("F1"); "" gives the number as it is.
        /// </summary>
        public string Format { get; set; } = "";

        internal string Text_Get(double value)
        {
            if (string.IsNullOrEmpty(Format)) return value.ToString();
            if (Format.Contains("{")) return string.Format(Format, value);
            return value.ToString(Format);
        }
    }


    public class AxisScaleView
    {
        public bool Zoomable { get; set; } = true;
    }


    /// <summary>
    /// The X cursor: a line where the user clicked and the range being dragged over.
    /// </summary>
    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public Color LineColor { get; set; } = Color.Red;
        public Color SelectionColor { get; set; } = Color.LightGray;

        internal double position = double.NaN;
        internal double selection_start = double.NaN;
        internal double selection_end = double.NaN;

        internal void Draw(Graphics g, Axis axis, Rectangle plot)
        {
            double[] range = axis.Range_Get();
            if (IsUserSelectionEnabled && !double.IsNaN(selection_start) && selection_start != selection_end)
            {
                float a = axis.Map(selection_start, range, plot);
                float b = axis.Map(selection_end, range, plot);
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(80, SelectionColor)))
                {
                    g.FillRectangle(brush, Math.Min(a, b), plot.Top, Math.Abs(b - a), plot.Height);
                }
            }
            if (IsUserEnabled && !double.IsNaN(position))
            {
                float p = axis.Map(position, range, plot);
                using (Pen pen = new Pen(LineColor)) { g.DrawLine(pen, p, plot.Top, p, plot.Bottom); }
            }
        }
    }


    public class StripLine
    {
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public string Text { get; set; } = "";
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;
        public object Tag { get; set; }
    }



    public class Series : ChartNamedElement
    {
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public string LegendText { get; set; } = "";
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public Color Color { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public MarkerStyle MarkerStyle { get; set; } = MarkerStyle.None;
        public int MarkerSize { get; set; } = 5;
        public Color MarkerColor { get; set; }
        public AxisType YAxisType { get; set; } = AxisType.Primary;
        public bool IsVisibleInLegend { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
        public DataPointCollection Points { get; private set; }

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        internal string Legend_Text() { return (LegendText != "") ? LegendText : Name; }

        internal Color Draw_Colour() { return Color.IsEmpty ? Color.Black : Color; }

        /// <summary>
        /// Points given no X (AddY, InsertY) are placed at their index: a series whose X values are
        /// all 0 is drawn that way.
        /// </summary>
        internal bool Is_Indexed()
        {
            foreach (DataPoint dp in Points)
            {
                if (dp.XValue != 0) return false;
            }
            return true;
        }

        internal static DashStyle Dash_Get(ChartDashStyle style)
        {
            if (style == ChartDashStyle.Dash) return DashStyle.Dash;
            if (style == ChartDashStyle.Dot) return DashStyle.Dot;
            return DashStyle.Solid;
        }

        // the points joined by lines (an empty point breaks the line), markers, and point labels
        internal void Draw(Graphics g, Axis axis_x, Axis axis_y, Font font)
        {
            Rectangle plot = chart.Plot_Rectangle_Get(chart.ChartAreas.FindByName(ChartArea) ?? chart.ChartAreas[0]);
            double[] range_x = axis_x.Range_Get();
            double[] range_y = axis_y.Range_Get();
            bool indexed = Is_Indexed();

            List<PointF> run = new List<PointF>();
            using (Pen pen = new Pen(Draw_Colour(), 2))
            {
                pen.DashStyle = Dash_Get(BorderDashStyle);
                for (int i = 0; i <= Points.Count; i++)
                {
                    DataPoint dp = (i < Points.Count) ? Points[i] : null;
                    if (dp == null || dp.IsEmpty)
                    {
                        if (run.Count > 1) g.DrawLines(pen, run.ToArray());
                        run.Clear();
                        continue;
                    }
                    PointF p = new PointF(axis_x.Map(indexed ? i : dp.XValue, range_x, plot), axis_y.Map(dp.YValues[0], range_y, plot));
                    run.Add(p);

                    // FastLine draws no markers
                    if (MarkerStyle == MarkerStyle.Circle && ChartType != SeriesChartType.FastLine)
                    {
                        int size = dp.marker_size ?? MarkerSize;
                        Color colour = !dp.MarkerColor.IsEmpty ? dp.MarkerColor : (!MarkerColor.IsEmpty ? MarkerColor : Draw_Colour());
                        using (SolidBrush brush = new SolidBrush(colour))
                        {
                            g.FillEllipse(brush, p.X - size / 2f, p.Y - size / 2f, size, size);
                        }
                    }

                    string label = (dp.Label != "") ? dp.Label : (dp.IsValueShownAsLabel ? dp.YValues[0].ToString() : "");
                    if (label != "")
                    {
                        g.DrawString(label, font, Brushes.Black, p.X + 4, p.Y - font.Height - 2);
                    }
                }
            }
        }
    }



    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public bool IsEmpty { get; set; }
        public string Label { get; set; } = "";
        public Color MarkerColor { get; set; }
        public bool IsValueShownAsLabel { get; set; }

        // not set: the series' marker size
        internal int? marker_size;

        public int MarkerSize
        {
            set { marker_size = value; }
        }

        internal DataPoint(double x_value, double y_value)
        {
            XValue = x_value;
            YValues = new double[] { y_value };
        }
    }



    public class DataPointCollection : Collection<DataPoint>
    {
        Series series;

        internal DataPointCollection(Series _series) { series = _series; }

        /// <returns>index of the new point</returns>
        public int AddY(double y_value)
        {
            Add(new DataPoint(0, y_value));
            return Count - 1;
        }

        public int AddXY(double x_value, double y_value)
        {
            Add(new DataPoint(x_value, y_value));
            return Count - 1;
        }

        public void InsertY(int index, double y_value)
        {
            Insert(index, new DataPoint(0, y_value));
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            series.Chart_Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            series.Chart_Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            series.Chart_Invalidate();
        }
    }



    public class Legend : ChartNamedElement
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public string DockedToChartArea { get; set; } = "";
        public Docking Docking { get; set; } = Docking.Top;
        public bool IsDockedInsideChartArea { get; set; }
        public bool IsEquallySpacedItems { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public LegendTableStyle TableStyle { get; set; }
    }


    public class Title : ChartNamedElement
    {
        string text = "";

        public string DockedToChartArea { get; set; } = "";
        public Docking Docking { get; set; } = Docking.Top;
        public int DockingOffset { get; set; }
        public bool IsDockedInsideChartArea { get; set; }

        public string Text
        {
            get { return text; }
            set { text = value; Chart_Invalidate(); }
        }
    }
}
