// Plain stand-in for the chart control (System.Windows.Forms.DataVisualization.Charting), written for
// this project: the annotations, drawn over the chart as text, boxes and ellipses. Only the members
// the program calls.
using System;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// X and Y are values on AxisX/AxisY when those are set, else percent of the chart; a NaN X or Y
    /// takes AnchorX/AnchorY. Width and Height are percent of the chart; NaN sizes a text annotation
    /// to its text. (X, Y) is the top-left corner.
    /// </summary>
    public abstract class Annotation
    {
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
        public double AnchorOffsetX { get; set; }
        public double AnchorOffsetY { get; set; }
        public bool IsSizeAlwaysRelative { get; set; } = true;
        public bool Visible { get; set; } = true;
        public Color BackColor { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;

        protected virtual void Dispose(bool disposing)
        {
        }

        internal PointF Position_Get(Chart chart)
        {
            double x = double.IsNaN(X) ? AnchorX : X;
            double y = double.IsNaN(Y) ? AnchorY : Y;
            float px = (AxisX != null) ? (float)AxisX.ValueToPixelPosition(x) : (float)(x * chart.ClientSize.Width / 100);
            float py = (AxisY != null) ? (float)AxisY.ValueToPixelPosition(y) : (float)(y * chart.ClientSize.Height / 100);
            px += (float)(AnchorOffsetX * chart.ClientSize.Width / 100);
            py += (float)(AnchorOffsetY * chart.ClientSize.Height / 100);
            return new PointF(px, py);
        }

        internal SizeF Size_Get(Chart chart, SizeF when_not_set)
        {
            float w = double.IsNaN(Width) ? when_not_set.Width : (float)(Width * chart.ClientSize.Width / 100);
            float h = double.IsNaN(Height) ? when_not_set.Height : (float)(Height * chart.ClientSize.Height / 100);
            return new SizeF(w, h);
        }

        internal abstract void Draw(Graphics g, Chart chart);
    }



    public class TextAnnotation : Annotation
    {
        public string Text { get; set; } = "";
        public Color ForeColor { get; set; } = Color.Black;
        public Font Font { get; set; }
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;

        protected override void Dispose(bool disposing)
        {
            if (disposing) Font?.Dispose();
            base.Dispose(disposing);
        }

        internal Font Font_Get(Chart chart) { return Font ?? chart.Font; }

        internal override void Draw(Graphics g, Chart chart)
        {
            PointF p = Position_Get(chart);
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.DrawString(Text, Font_Get(chart), brush, p);
            }
        }
    }


    /// <summary>
    /// A box with its text: filled with BackColor, framed LineWidth wide (0: no frame).
    /// </summary>
    public class RectangleAnnotation : TextAnnotation
    {
        internal override void Draw(Graphics g, Chart chart)
        {
            // sized to its text and no text: nothing to show
            if (double.IsNaN(Width) && string.IsNullOrEmpty(Text)) return;
            Font font = Font_Get(chart);
            SizeF text_size = g.MeasureString(Text, font);
            RectangleF box = new RectangleF(Position_Get(chart), Size_Get(chart, new SizeF(text_size.Width + 6, text_size.Height + 4)));

            if (!BackColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(BackColor)) { g.FillRectangle(brush, box); }
            }
            if (LineWidth > 0)
            {
                using (Pen pen = new Pen(LineColor, LineWidth)) { g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height); }
            }

            StringFormat format = new StringFormat();
            // ContentAlignment is one bit: 1,2,4 top; 16,32,64 middle; 256,512,1024 bottom
            int bit = 0;
            while (bit < 11 && (1 << bit) != (int)Alignment) bit++;
            int column = bit % 4;
            int row = bit / 4;
            format.Alignment = (column == 0) ? StringAlignment.Near : (column == 1 ? StringAlignment.Center : StringAlignment.Far);
            format.LineAlignment = (row == 0) ? StringAlignment.Near : (row == 1 ? StringAlignment.Center : StringAlignment.Far);
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                g.DrawString(Text, font, brush, box, format);
            }
        }
    }


    public class EllipseAnnotation : Annotation
    {
        internal override void Draw(Graphics g, Chart chart)
        {
            RectangleF box = new RectangleF(Position_Get(chart), Size_Get(chart, new SizeF(8, 8)));
            if (!BackColor.IsEmpty)
            {
                using (SolidBrush brush = new SolidBrush(BackColor)) { g.FillEllipse(brush, box); }
            }
            using (Pen pen = new Pen(LineColor, Math.Max(1, LineWidth))) { g.DrawEllipse(pen, box); }
        }
    }
}
