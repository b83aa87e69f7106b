/*
 * Computes the pixel size of a block of table cells from its row and column styles. When the table
 * is null or the span runs past the last row or column, it falls back to 1 by 1.
 */
using System.Drawing;
using System.Windows.Forms;

public class Utils_TLP
{
    public static Size Custom_Size_GetSection(TableLayoutPanel tlp, int row, int col, int row_span, int col_span)
    {
        int height;
        int width;

        if (tlp != null && row + row_span <= tlp.RowCount && col + col_span <= tlp.ColumnCount)
        {
            var SZ = new Size(0, 0);
            var new_SZ = SZ;
            // Counts the span down, adding rows row + span - 1 back to row; for row 1, span 2 and
            // heights 30 and 40 the height is 70. Columns are summed the same way.
            while (row_span > 0)
            {
                row_span = checked(row_span - 1);
                height = (int)tlp.RowStyles[row + row_span].Height;
                new_SZ.Height = checked(new_SZ.Height + height);
            }
            while (col_span > 0)
            {
                col_span = checked(col_span - 1);
                width = (int)tlp.ColumnStyles[col + col_span].Width;
                new_SZ.Width = checked(new_SZ.Width + width);
            }
            return new_SZ;
        } else
        {
            return new Size(1, 1);
        }
    }
}
