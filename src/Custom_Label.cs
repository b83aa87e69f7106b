/*
 * Label subclass with three placements: at a point on a Panel, filling a TableLayoutPanel cell
 * span, or at a fixed point and size with no parent. Each constructor places the label and then
 * applies the shared Standard_Init styling. If any step throws, the half-built control is
 * disposed. Calling Custom_LabelIsVertical switches OnPaint to drawing the text rotated and
 * centred in its table cell.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

public class Custom_Label : Label
{
    /// <summary>
    /// Set only by Custom_LabelIsVertical, and nothing here clears it, so once true OnPaint always
    /// takes the rotated path.
    /// </summary>
    private bool is_vertical = false;
    public Custom_Label(string text, Panel parent_panel, int location_x, int location_y) : base()
    {
        bool init_ok = false;
        try
        {
            if (parent_panel != null)
            {
                parent_panel.Controls.Add(this);
            }
            Standard_Init(text, DockStyle.None, ContentAlignment.MiddleLeft);
            var loc = new Point(location_x, location_y);
            Location = loc;
            init_ok = true;
        }
        finally
        {
            // init_ok stays false if anything above threw, so the control is disposed before the
            // exception leaves the constructor.
            if (!init_ok)
            {
                base.Dispose(true);
            }
        }
    }

    public Custom_Label(string text, TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span, ContentAlignment text_alignment) : base()
    {
        bool init_ok = false;
        try
        {
            if (parent_tlp != null)
            {
                // Controls.Add takes the column before the row, the reverse of this constructor's
                // parameter order.
                parent_tlp.Controls.Add(this, tlp_col, tlp_row);
                parent_tlp.SetRowSpan(this, tlp_row_span);
                parent_tlp.SetColumnSpan(this, tlp_col_span);
            }
            Standard_Init(text, DockStyle.Fill, text_alignment);
            init_ok = true;
        }
        finally
        {
            if (!init_ok)
            {
                base.Dispose(true);
            }
        }
    }

    public Custom_Label(string text, Point location, Size size, ContentAlignment text_alignment) : base()
    {
        bool init_ok = false;
        try
        {
            Standard_Init(text, DockStyle.None, text_alignment);
            Location = location;
            // Must come after Standard_Init, which turns AutoSize on; with AutoSize still on, the
            // Size set next would be replaced by the text size.
            AutoSize = false;
            Size = size;
            init_ok = true;
        }
        finally
        {
            if (!init_ok)
            {
                base.Dispose(true);
            }
        }
    }

    public void Custom_LabelIsVertical()
    {
        is_vertical = true;
        // Refresh repaints at once, so the rotation shows without waiting for another
        // invalidation.
        Refresh();
    }

    private void Standard_Init(string text, DockStyle dock_style, ContentAlignment text_alignment)
    {
        Text = text;
        AllowDrop = false;
        AutoSize = true;
        Dock = dock_style;
        Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        Padding = (Margin = new Padding(0));
        TextAlign = text_alignment;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        bool myval_true = true;
        if (is_vertical == myval_true)
        {
            var text = Text;
            var brush = new SolidBrush(ForeColor);
            // The rotated text is centred on the parent table cell, so this path needs the label
            // to sit in a TableLayoutPanel.
            var label_tlp = this.Parent as TableLayoutPanel;

            var lbl_row = label_tlp.GetRow(this);
            var lbl_col = label_tlp.GetColumn(this);
            var lbl_rowheight = (label_tlp.GetRowHeights()[lbl_row]) / 2;
            var lbl_colwidth = (label_tlp.GetColumnWidths()[lbl_col]) / 2;

            float textWidth = e.Graphics.MeasureString(text, this.Font).Width;
            float textHeight = this.Font.Height;
            
            // The origin moves to the cell centre, nudged 2 pixels left; for a cell 30 wide and
            // 120 tall it lands at (13, 60). Rotating 270 degrees makes the text run bottom to
            // top, and drawing at minus half the measured width and font height centres it on that
            // point.
            e.Graphics.TranslateTransform(lbl_colwidth - 2, lbl_rowheight);
            e.Graphics.RotateTransform(270);
            e.Graphics.DrawString(text, this.Font, brush, (float)(-textWidth * 0.5), (float)(-textHeight * 0.5));

            brush.Dispose();
        }
        else
        {
            // Only the normal path calls base.OnPaint, so the rotated path replaces the standard
            // text drawing.
            base.OnPaint(e);
        }
    }
}
