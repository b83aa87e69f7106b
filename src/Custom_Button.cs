/*
 * Builds a WinForms button with a shared look in one of three ways: on a Panel at a fixed width
 * and location, filling a TableLayoutPanel cell with spans, or free-standing at a location and
 * size. Each constructor calls Standard_Init for the common font, height and alignment, then
 * applies its own sizing. If any step throws, it disposes the half-built button.
 */
using System;

using System.Drawing;
using System.Windows.Forms;



public class Custom_Button : Button
{
    public Custom_Button(string text, Panel parent_panel, int width, Point location)
    {
        // Set true only at the end of the try, so the finally block disposes the button whenever a
        // step throws; the exception still propagates to the caller.
        Boolean success = false;

        try
        {
            if (parent_panel != null) parent_panel.Controls.Add(this);

            this.Standard_Init(text, DockStyle.None);
            // Width is applied after Standard_Init, but AutoSize is on, so the button can still
            // grow to fit its text.
            this.Width = width;
            this.Location = location;

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }



    public Custom_Button(string text, TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span)
    {
        Boolean success = false;

        try
        {
            if (parent_tlp != null)     // TLP is not always available
            {
                parent_tlp.Controls.Add(this, tlp_col, tlp_row);
                parent_tlp.SetRowSpan(this, tlp_row_span);
                parent_tlp.SetColumnSpan(this, tlp_col_span);
            }

            this.Standard_Init(text, DockStyle.Fill);

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }


    }


    public Custom_Button(string text, Point location, Size size)
    {
        Boolean success = false;

        try
        {
            this.Standard_Init(text, DockStyle.None);
            this.Location = location;
            this.Size = size;

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }




    private void Standard_Init(string text, DockStyle dock_style)
    {
	    this.Text = text;
	    this.AllowDrop = false;
	    this.AutoSize = true;
	    this.Dock = dock_style;
	    this.Font = new Font("Tahoma", 12, FontStyle.Regular, GraphicsUnit.Pixel, 0);
	    this.UseVisualStyleBackColor = true;
        this.Height = 24;
        this.Padding = new Padding(0);
        this.Margin = new Padding(3);
        this.TextAlign = ContentAlignment.MiddleCenter;
    }




}
