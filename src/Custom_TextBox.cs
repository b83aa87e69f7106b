/*
 * Builds a TextBox on a Panel at a set width and location, filling a TableLayoutPanel cell with
 * spans, or free-standing at a location and size. Each constructor applies docking and multiline
 * mode through Standard_Init before its own sizing, and disposes the box if any step throws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Web.Configuration;

public partial class Custom_TextBox : TextBox
{
    public Custom_TextBox(Panel parent_panel, int width, Point location, MULTILINE multiline)
    {
        Boolean success = false;

        try
        {
            if (parent_panel != null) parent_panel.Controls.Add(this);

            this.Standard_Init(multiline, DockStyle.None);
            this.Width = width;
            this.Location = location;

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }



    /// <summary>
    /// The box fills its cell (DockStyle.Fill), so the TLP's row and column sizes decide the box
    /// size rather than any width passed here.
    /// </summary>
    public Custom_TextBox(TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span, MULTILINE multiline)
    {
        Boolean success = false;

        try
        {
            if (parent_tlp != null)             // TLP is not always available
            {
                parent_tlp.Controls.Add(this, tlp_col, tlp_row);
                parent_tlp.SetRowSpan(this, tlp_row_span);
                parent_tlp.SetColumnSpan(this, tlp_col_span);
            }

            this.Standard_Init(multiline, DockStyle.Fill);

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }


    public Custom_TextBox(Point location, Size size, MULTILINE multiline)
    {
        Boolean success = false;

        try
        {
            // Docking is None here, so the given Location and Size stay as set.
            this.Standard_Init(multiline, DockStyle.None);
            this.Location = location;
            this.Size = size;
            this.Dock = DockStyle.None;

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }



    private void Standard_Init(MULTILINE multiline, DockStyle dock_style)
    {
        this.Dock = dock_style;
        // Only MULTILINE.YES turns multiline on; any other value leaves a single-line box with no
        // scroll bars.
        this.Multiline = (multiline == MULTILINE.YES);
        // A multi-line box scrolls vertically once its text is taller than the box.
        if (this.Multiline) this.ScrollBars = ScrollBars.Vertical;
    }


}
