/*
 * Builds a TableLayoutPanel docked to fill a form, with every row and column first fixed at 30
 * pixels. Callers then resize chosen rows and columns by passing lists of Custom_Tlp_Size_Item.
 * Layout stays suspended from construction until Custom_ResumeLayout, so styles and controls can
 * be set up without repeated layouts.
 */
using System.Windows.Forms;
using System.Drawing;

public class Custom_Tlp_Size_Item
{
    /// <summary>
    /// Index into RowStyles, or into ColumnStyles when the item is passed to
    /// Custom_Col_AdjustSizes.
    /// </summary>
    public int row_idx;
    public SizeType size_type;
    /// <summary>
    /// Becomes the style's Height or Width, so its unit follows size_type.
    /// </summary>
    public int size;

    public Custom_Tlp_Size_Item(int _row_idx, SizeType _size_type, int _size)
    {
        row_idx = _row_idx;
        size_type = _size_type;
        size = _size;
    }
}


public class Custom_TableLayoutPanel : TableLayoutPanel
{
    public Custom_TableLayoutPanel(Form parent_form, int rows, int cols) : base()
    {
        bool init_ok = false;
        try
        {
            Standard_Init(rows, cols);
            // parent_form is used without a null check; a null form throws here, and the finally
            // block disposes the panel.
            parent_form.Controls.Add(this);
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

    private void Standard_Init(int rows, int cols)
    {
        this.SuspendLayout();
        AutoSize = false;
        AutoSizeMode = AutoSizeMode.GrowOnly;
        // FixedSize keeps the grid at the given rows and columns; adding a control once every cell
        // is full throws instead of growing the grid.
        GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        DoubleBuffered = true;
        Dock = DockStyle.Fill;
        Padding = (Margin = new Padding(0));
        RowCount = rows;
        int added = 0;
        while (added < rows)
        {
            // One 30-pixel style per row; the adjust methods later overwrite entries by index, so
            // these entries must already exist.
            RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            added = checked(added + 1);
        }
        ColumnCount = cols;
        added = 0;
        while (added < cols)
        {
            ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30f));
            added = checked(added + 1);
        }
    }

    public void Custom_ResumeLayout()
    {
        ResumeLayout(false);
        PerformLayout();
    }

    public void Custom_Row_AdjustSizes(params Custom_Tlp_Size_Item[] size_list)
    {
        int i;
        Custom_Tlp_Size_Item Custom_Tlp_Size_Item;

        i = 0;
        int last = checked(size_list.Length - 1);
        while (i <= last)
        {
            Custom_Tlp_Size_Item = size_list[i];
            // Each item rewrites one existing style; an index past the last style throws, and a
            // later item for the same row wins.
            base.RowStyles[Custom_Tlp_Size_Item.row_idx].SizeType = Custom_Tlp_Size_Item.size_type;
            base.RowStyles[Custom_Tlp_Size_Item.row_idx].Height = (float)Custom_Tlp_Size_Item.size;
            i = checked(i + 1);
        }
    }

    public void Custom_Col_AdjustSizes(params Custom_Tlp_Size_Item[] size_list)
    {
        int i;
        Custom_Tlp_Size_Item Custom_Tlp_Size_Item;

        i = 0;
        int last = checked(size_list.Length - 1);
        while (i <= last)
        {
            Custom_Tlp_Size_Item = size_list[i];
            base.ColumnStyles[Custom_Tlp_Size_Item.row_idx].SizeType = Custom_Tlp_Size_Item.size_type;
            base.ColumnStyles[Custom_Tlp_Size_Item.row_idx].Width = (float)Custom_Tlp_Size_Item.size;
            i = checked(i + 1);
        }
    }

    public Size Custom_Size_GetOverall()
    {
        Size sz;
        int v_int;

        sz = new Size(0, 0);

        // Sums the raw Width and Height values truncated to int, so the result is in pixels only
        // while every style is Absolute; with three default 30-pixel rows the height is 90.
        foreach (ColumnStyle item in base.ColumnStyles)
        {
            v_int = (int)item.Width;
            sz.Width = checked(sz.Width + v_int);
        }

        foreach (RowStyle item1 in this.RowStyles)
        {
            v_int = (int)item1.Height;
            sz.Height = checked(sz.Height + v_int);
        }
        return sz;
    }
}
