/*
 * Helper object of wrappers around a WinForms DataGridView that is passed to each call. The
 * wrappers create text columns, read and write cells, rows and combo box selections, and set
 * visibility, sizing and sorting. They also fill a register-bit grid and export the visible
 * columns to CSV. Several setters grow RowCount to reach the target row and ignore a column index
 * past the last column. The only state is a Utils instance, used for bit-string conversion and for
 * opening the CSV writer, and released by Dispose. Most methods end with GC.KeepAlive(this),
 * keeping the instance reachable until the call finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;

public partial class DGV : IDisposable
{
    /// <summary>
    /// Created in the constructor and disposed by Dispose(true); RegisterBits_DGV_UpdateValue_Col
    /// and DGV_To_CSV depend on it.
    /// </summary>
    private Utils utils;

    public DGV()
    {
        utils = new Utils();
    }

    private void Release_Utils()
    {
        var obj = this.utils;
        if (obj != null)
        {
            ((IDisposable)obj).Dispose();
        }
        GC.KeepAlive(this);
    }



    public void Columns_All_Delete(System.Windows.Forms.DataGridView dgv)
    {
        dgv.RowCount = 0;
        dgv.ColumnCount = 0;
        GC.KeepAlive(this);
    }

    public void Columns_Text_Create(System.Windows.Forms.DataGridView dgv, string[] headings)
    {
        int i;
        i = 0;
        int length = headings.Length;
        while (i < length)
        {
            string text = headings[i];
            // Each heading becomes a new text column appended at the end and named after the
            // heading; Count - 1 then addresses that new column.
            dgv.Columns.AddRange(new DataGridViewColumn[] { new DataGridViewTextBoxColumn() });
            dgv.Columns[dgv.Columns.Count - 1].Name = text;
            dgv.Columns[dgv.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Grid-wide settings are reapplied on every pass; with no headings the loop never
            // runs, and they stay as they were.
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgv.AllowUserToResizeColumns = true;
            // In Programmatic mode a header click does not sort by itself, so sorting has to be
            // done through a call such as Sort.
            dgv.Columns[dgv.Columns.Count - 1].SortMode = DataGridViewColumnSortMode.Programmatic;
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
    }

    public void Cell_Set_Single(System.Windows.Forms.DataGridView dgv, object value, int row, int col)
    {
        // A column past the last one is silently ignored; a row past the end grows the grid, e.g.
        // row 7 on a 5-row grid makes RowCount 8.
        if (col >= dgv.ColumnCount)
        {
            GC.KeepAlive(this);
        }
        else
        {
            if (row >= dgv.RowCount)
            {
                dgv.RowCount = checked(row + 1);
            }
            dgv.Rows[row].Cells[col].Value = value;
            GC.KeepAlive(this);
        }
    }

    public void Cell_Set_Single_Tag(System.Windows.Forms.DataGridView dgv, object tag, int row, int col)
    {
        // No range checks here, unlike Cell_Set_Single: the row and column must already exist.
        dgv.Rows[row].Cells[col].Tag = tag;
        GC.KeepAlive(this);
    }

    public void Cell_Set_Single_Tooltip(System.Windows.Forms.DataGridView dgv, string tooltip, int row, int col)
    {
        dgv.Rows[row].Cells[col].ToolTipText = tooltip;
        GC.KeepAlive(this);
    }

    public void Cell_Set_SingleForecolor(System.Windows.Forms.DataGridView dgv, int row, int col, System.Drawing.Color forecolor)
    {
        if (col >= dgv.ColumnCount) { GC.KeepAlive(this); }
        else
        {
            if (row >= dgv.RowCount) { dgv.RowCount = checked(row + 1); }
            dgv.Rows[row].Cells[col].Style.ForeColor = forecolor;
            GC.KeepAlive(this);
        }
    }

    public void Cell_Set_MultipleRows(System.Windows.Forms.DataGridView dgv, int integer, int integer_increment, int start_row, int qty, int col)
    {
        int j;
        // qty - 1 + 1 is just qty elements; qty 0 gives an empty array, which the array overload
        // treats as a request to clear the column.
        Object[] value = new Object[qty - 1 + 1];

        j = 0;
        int last = qty - 1;
        while (j <= last)
        {
            // Values start at integer and step by integer_increment; integer 5, increment 2 and
            // qty 3 give 5, 7, 9 in rows start_row to start_row + 2.
            value[j] = integer;
            integer = integer_increment + integer;
            j = checked(j + 1);
        }
        this.Cell_Set_MultipleRows(dgv, value, start_row, col);
    }

    public void Cell_Set_MultipleRows(System.Windows.Forms.DataGridView dgv, object value, int start_row, int qty, int col)
    {
        int j;
        Object[] values = new Object[qty - 1 + 1];

        j = 0;
        int last = (qty - 1);
        while (j <= last)
        {
            // Every element holds the same value, so qty rows from start_row receive one identical
            // value.
            values[j] = value;
            j = checked(j + 1);
        }
        this.Cell_Set_MultipleRows(dgv, values, start_row, col);
    }

    public void Cell_Set_MultipleRows(System.Windows.Forms.DataGridView dgv, object[] values, int start_row, int col)
    {
        // prevent invalid cell sets
        if (col >= dgv.ColumnCount) { GC.KeepAlive(this); return; }

        if (values != null && values.Length > 0)
        {
            // The grid grows to hold the last value; start_row 2 with 3 values on a 4-row grid
            // sets RowCount 5 and then fills rows 2 to 4.
            var needed_rows = start_row + values.Length;
            
            if(needed_rows > dgv.RowCount)
            {
                dgv.RowCount = needed_rows;
            }

            for (int i = 0; i < values.Length; i++)
            {
                object value = values[i];
                dgv.Rows[start_row++].Cells[col].Value = value;
            }
        } else
        {
            // Null or empty values blank the whole column with empty strings instead of writing
            // nothing.
            for(int i = 0; i < dgv.RowCount; i++)
            {
                dgv.Rows[i].Cells[col].Value = "";
            }
        }
        GC.KeepAlive(this);
    }

    public void Cell_Set_MultipleCols(System.Windows.Forms.DataGridView dgv, object[] values, int row, int start_col)
    {
        // prevent invalid cell sets
        if (start_col >= dgv.ColumnCount) { GC.KeepAlive(this); return; }

        // Only the row is grown here; cells are written from start_col rightward, one per value.
        if (row >= dgv.RowCount) { dgv.RowCount = checked(row + 1); }

        for (int i = 0; i < values.Length; i++)
        {
            object value = values[i];
            dgv.Rows[row].Cells[start_col++].Value = value;
        }
        GC.KeepAlive(this);
    }

    public System.Collections.ArrayList Cell_Get_MultipleRows(System.Windows.Forms.DataGridView dgv, int start_row, int col)
    {
        int i;
        ArrayList list = new ArrayList();

        // prevent invalid cell reads
        if (col >= dgv.ColumnCount) { GC.KeepAlive(this); return null; }
        if (start_row >= dgv.RowCount) { GC.KeepAlive(this); return null; }

        i = 0;
        // last is the number of rows from start_row to the end, minus one, so the list holds every
        // value from start_row down, nulls included.
        int last = checked(dgv.RowCount - 1 - start_row);
        while (i <= last)
        {
            list.Add(dgv.Rows[checked(i + start_row)].Cells[col].Value);
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
        return list;
    }

    public string Cell_Get(System.Windows.Forms.DataGridView dgv, int row, int col)
    {
        // prevent invalid cell reads
        if (col >= dgv.ColumnCount) { GC.KeepAlive(this); return null; }
        // Null means out of range, not an empty cell; an in-range cell returns its value's text.
        if (row >= dgv.RowCount) { GC.KeepAlive(this); return null; }

        string str = dgv.Rows[row].Cells[col].Value.ToString();
        GC.KeepAlive(this);
        return str;
    }

    public void Cell_Set_Current(System.Windows.Forms.DataGridView dgv, int row, int col)
    {
        // The indexer takes the column first, then the row; the cell must already exist.
        dgv.CurrentCell = dgv[col, row];
        GC.KeepAlive(this);
    }

    public int Cell_ComboBox_SelectedItem_Get(System.Windows.Forms.DataGridView dgv, int row, int col)
    {
        if (col >= dgv.ColumnCount) { GC.KeepAlive(this); return -1; }
        // -1 covers out-of-range cells, cells that are not combo boxes, an unset value, and a
        // value that IndexOf does not find among the items.
        if (row >= dgv.RowCount) { GC.KeepAlive(this); return -1; }

        // get selection
        DataGridViewComboBoxCell cbCell = dgv.Rows[row].Cells[col] as DataGridViewComboBoxCell;
        if (cbCell != null)
        {
            Object selectedValue = cbCell.Value; //Save Off Value
            
            if (selectedValue != null)
            {
                int index = cbCell.Items.IndexOf(selectedValue);
                GC.KeepAlive(this);
                return index;
            }
        }
        GC.KeepAlive(this);
        return -1;
    }

    public void Cell_ComboBox_SelectedItem_Set(System.Windows.Forms.DataGridView dgv, int row, int col, int item_idx)
    {
        // prevent exceptions
        
        if (col >= dgv.ColumnCount) { GC.KeepAlive(this); return; }
        if (row >= dgv.RowCount) { GC.KeepAlive(this); return; }

        // get selection
        DataGridViewComboBoxCell cbCell = dgv.Rows[row].Cells[col] as DataGridViewComboBoxCell;
        if (cbCell != null)
        {
            // An index outside the items leaves the cell unchanged, as do out-of-range cells and
            // cells that are not combo boxes.
            if (item_idx >= 0 && item_idx < cbCell.Items.Count)
            {
                cbCell.Value = cbCell.Items[item_idx];
            }
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Selects the first item whose text equals value under comparison. Returns false, leaving the
    /// cell unchanged, when the cell is null or no item matches.
    /// </summary>
    public bool Cell_Combobox_SelectItem_ByValue(System.Windows.Forms.DataGridViewComboBoxCell cbCell, string value, StringComparison comparison)
    {
        if (cbCell != null && value != null)
        {
            foreach (Object item in cbCell.Items)
            {
                if (item != null && string.Equals(item.ToString(), value, comparison))
                {
                    cbCell.Value = item;
                    GC.KeepAlive(this);
                    return true;
                }
            }
        }
        GC.KeepAlive(this);
        return false;
    }

    public void Row_Set_Current(System.Windows.Forms.DataGridView dgv, int row)
    {
        // Uses column 0, so the grid must have at least one column and the row must exist.
        dgv.CurrentCell = dgv[0, row];
        GC.KeepAlive(this);
    }

    public void Row_Set_Backcolor(System.Windows.Forms.DataGridView dgv, int row, System.Drawing.Color backcolor)
    {
        if (row >= dgv.RowCount)
        {
            // The grid grows to reach the row, as in Cell_Set_Single; the row's default style
            // colours every cell in it that has no back colour of its own.
            dgv.RowCount = row + 1;
        }
        dgv.Rows[row].DefaultCellStyle.BackColor = backcolor;
        GC.KeepAlive(this);
    }

    public void Row_Select(System.Windows.Forms.DataGridView dgv, int row)
    {
        // Out-of-range rows or a grid with no columns do nothing; cells that are already selected
        // stay selected.
        if (row >= 0 && dgv.RowCount >= (row + 1) && dgv.ColumnCount > 0) { dgv.Rows[row].Cells[0].Selected = true; }
        GC.KeepAlive(this);
    }

    public void Rows_ClearAllSelection(System.Windows.Forms.DataGridView dgv)
    {
        dgv.ClearSelection();
        GC.KeepAlive(this);
    }

    public void Row_Hide(System.Windows.Forms.DataGridView dgv, int row)
    {
        dgv.Rows[row].Visible = false;
        GC.KeepAlive(this);
    }

    public void Rows_HideAll(System.Windows.Forms.DataGridView dgv)
    {
        var loopTo_i = checked(dgv.RowCount - 1);
        int i = 0;
        while (i <= loopTo_i)
        {
            // Hidden rows stay in the grid and in RowCount; only their Visible flag changes.
            dgv.Rows[i].Visible = false;
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
    }

    public void Row_Show(System.Windows.Forms.DataGridView dgv, int row)
    {
        dgv.Rows[row].Visible = true;
        GC.KeepAlive(this);
    }

    public void Rows_ShowAll(System.Windows.Forms.DataGridView dgv)
    {
        var loopTo_i = checked(dgv.RowCount - 1);
        int i = 0;
        while (i <= loopTo_i)
        {
            dgv.Rows[i].Visible = true;
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
    }

    public void Row_AddorInsert(System.Windows.Forms.DataGridView dgv, int at_row_index)
    {
        this.Row_AddorInsert(dgv, at_row_index, (Object[])null);
    }

    /// <summary>
    /// An index inside the grid inserts the row there; a negative index or one past the last row
    /// adds it at the end. values fill the cells from column 0; null leaves the row empty.
    /// </summary>
    public void Row_AddorInsert(System.Windows.Forms.DataGridView dgv, int at_row_index, Object[] values)
    {
        if (at_row_index < 0 || at_row_index >= dgv.RowCount)
        {
            if (values == null) { dgv.Rows.Add(); } else { dgv.Rows.Add(values); }
        }
        else
        {
            if (values == null) { dgv.Rows.Insert(at_row_index, 1); } else { dgv.Rows.Insert(at_row_index, values); }
        }
        GC.KeepAlive(this);
    }

    public void Sort(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.DataGridViewColumn column, System.ComponentModel.ListSortDirection sort_direction)
    {
        dgv.Sort(column, sort_direction);
        GC.KeepAlive(this);
    }

    public void SizeAuto_All(System.Windows.Forms.DataGridView dgv)
    {
        // The grid-wide mode and each column's mode are both set to AllCells, so widths follow
        // header and cell content until they are changed.
        dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        foreach (DataGridViewColumn col in dgv.Columns)
        {
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        }
        GC.KeepAlive(this);
    }
    
    public void SizeAuto_Column_OnOff(System.Windows.Forms.DataGridView dgv, int col, DGV_AUTOSIZE_ONOFF onoff)
    {
        if (onoff == DGV_AUTOSIZE_ONOFF.ON)
        {
            dgv.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        } else
        {
            dgv.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        }
        GC.KeepAlive(this);
    }

    public void Column_AutoSize(System.Windows.Forms.DataGridView dgv, int col_idx)
    {
        dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
        // Auto-size measures the content width; switching the column back to None then keeps that
        // width fixed as content changes. The grid-wide mode is left at AllCellsExceptHeader.
        dgv.Columns[col_idx].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
        int width = dgv.Columns[col_idx].Width;
        dgv.Columns[col_idx].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        dgv.Columns[col_idx].Width = width;
        GC.KeepAlive(this);
    }

    public void Columns_Sort_Mode(System.Windows.Forms.DataGridView dgv, System.Windows.Forms.DataGridViewColumnSortMode sort_mode)
    {
        foreach (DataGridViewColumn dataGridViewColumn in dgv.Columns)
        {
            // Applies to every existing column, overriding the Programmatic mode that
            // Columns_Text_Create sets.
            dataGridViewColumn.SortMode = sort_mode;
        }
        GC.KeepAlive(this);
    }

    public int Height_Total_Get(System.Windows.Forms.DataGridView dgv)
    {
        int i;
        // Starts from the header height and adds every row, hidden ones included, unlike
        // Rows_CalculateTotalHeight.
        int height = dgv.ColumnHeadersHeight;

        i = 0;
        int last = checked(dgv.RowCount - 1);
        while (i <= last)
        {
            height = checked(dgv.Rows[i].Height + height);
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
        return height;
    }

    /// <summary>
    /// Height of the visible rows first_row to last_row inclusive, header excluded. last_row below
    /// first_row (an empty grid) gives 0.
    /// </summary>
    public int Rows_CalculateTotalHeight(System.Windows.Forms.DataGridView dgv, int first_row, int last_row)
    {
        int height = 0;
        // Stops at the grid's last row even when last_row is larger.
        for (int i = first_row; i <= last_row && i < dgv.RowCount; i++)
        {
            if (dgv.Rows[i].Visible) { height += dgv.Rows[i].Height; }
        }
        GC.KeepAlive(this);
        return height;
    }

    public void RegisterBits_DGV_Init(System.Windows.Forms.DataGridView dgv, int rows)
    {
        int i;
        int bit;
        // Row 0 gets the highest bit number; with rows 4, column 0 reads 3, 2, 1, 0 from top to
        // bottom.
        bit = checked(rows - 1);
        dgv.RowCount = rows;
        var loopTo_i = checked(dgv.RowCount - 1);
        i = 0;
        while (i <= loopTo_i)
        {
            dgv.Rows[i].Cells[0].Value = bit;
            bit = checked(bit - 1);
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
    }

    public void RegisterBits_DGV_UpdateName_Col(System.Windows.Forms.DataGridView dgv, string[] bit_name_list)
    {
        int i;
        int j;

        j = 0;
        var loopTo_i = checked(dgv.RowCount - 1);
        i = 0;
        while (i <= loopTo_i)
        {
            // Each row is blanked first, so rows beyond a short or null name list end up empty.
            dgv.Rows[i].Cells[1].Value = "";
            if (bit_name_list != null)
            {
                if (j < bit_name_list.Length)
                {
                    dgv.Rows[i].Cells[1].Value = bit_name_list[j];
                    j = checked(j + 1);
                }
            }
            i = checked(i + 1);
        }
        GC.KeepAlive(this);
    }

    public void RegisterBits_DGV_UpdateValue_Col(System.Windows.Forms.DataGridView dgv, int value, int col)
    {
        int i;
        string[] bitarray_str;

        // Passes RowCount - 1 and RowCount along with the value; element i of the result goes to
        // row i, which RegisterBits_DGV_Init labelled with bit RowCount - 1 - i.
        bitarray_str = utils.Convert_Int32_To_BitStrArray(value, checked(dgv.RowCount - 1), dgv.RowCount);

        var loopTo_i = checked(dgv.RowCount - 1);
        i = 0;
        while (i <= loopTo_i)
        {
            // A null result, or one shorter than the grid, leaves the remaining cells as they
            // were.
            if (bitarray_str != null)
            {
                if (i < bitarray_str.Length)
                {
                    dgv.Rows[i].Cells[col].Value = bitarray_str[i];
                }
            }
            i = checked(i + 1);
        }

        GC.KeepAlive(this);
    }

    public bool DGV_To_CSV(System.Windows.Forms.DataGridView dgv, string csv_path_and_filename)
    {
        bool result = true;
        int i;
        int j = 0;
        int iRow;
        Object[] arr_Content;
        string sFormat;

        arr_Content = new Object[] { };

        StreamWriter sw = utils.File_Text_CreateStreamWriter(csv_path_and_filename, "csv", false);
        // Returns false only when no writer could be opened; past this point the method returns
        // true.
        if (sw == null) { GC.KeepAlive(this); return false; }
        
        // generate format
        j = 0;
        sFormat = null;
        foreach (DataGridViewColumn col in dgv.Columns)
        {
            // result is still true here, so this test keeps visible columns only; hidden columns
            // stay out of both the format and the row content, so their counts match.
            if (col.Visible == result)
            {
                // concatenate all of the column format items: {#,#:S},{#,#:S},{#,#:S}...
                if (j != 0) { sFormat = sFormat + ","; }
                // Builds {0,0:S},{1,0:S},... for the visible columns; alignment 0 adds no padding,
                // and the S format does not change string arguments.
                sFormat = sFormat + ("{" + j + ",0:S}");
                j = checked(j + 1);
            }
        }

        // The pass with iRow at -1 writes each visible column's HeaderText before the data rows.
        for (iRow = -1; iRow <= dgv.RowCount - 1; iRow++)
        {
            arr_Content = Array.Empty<Object>();
            for (i = 0; i <= dgv.ColumnCount - 1; i++)
            {
                // Hidden columns are skipped here too; with none visible the content stays empty
                // and every row is skipped, so the file gets no lines.
                if (dgv.Columns[i].Visible == result)
                {
                    // add a column content item for each for the content for this row
                    Array.Resize(ref arr_Content, arr_Content.Length + 1);
                    // is this the header row? if so, add the column heading
                    if (iRow == -1)
                    {
                        arr_Content[arr_Content.Length - 1] = dgv.Columns[i].HeaderText;
                    } else
                    {
                        // nope, this is just content
                        if(dgv.Rows[iRow].Cells[i].Value != null) { arr_Content[arr_Content.Length - 1] = dgv.Rows[iRow].Cells[i].Value.ToString(); }
                        else { arr_Content[arr_Content.Length - 1] = ""; }
                        
                    }
                }
            }

            // is this row empty?
            if (arr_Content.Length == 0) { continue; }
            // quote any value holding a comma, quote or line break, doubling inner quotes
            for (int k = 0; k < arr_Content.Length; k++)
            {
                // Headings and cell texts alike are quoted when needed: the value a"b is written
                // as "a""b", and a,b as "a,b".
                string s = arr_Content[k] as string;
                if (s != null && s.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                {
                    arr_Content[k] = "\"" + s.Replace("\"", "\"\"") + "\"";
                }
            }
            // write the content row
            sw.WriteLine(string.Format(sFormat, arr_Content));
            // reset array size to 0 for next loop
            Array.Resize(ref arr_Content, 0);
        }

        sw.Flush();
        sw.Close();
        GC.KeepAlive(this);

        return true;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // Only the Utils instance is released; with disposing false nothing happens.
        if (disposing)
        {
            this.Release_Utils();
        }
    }

    public void Dispose()
    {
        // SuppressFinalize follows disposal, as in the standard dispose pattern.
        this.Dispose(true);
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
}
