/*
 * Holds one loaded data file: its path parts, its parsed columns split into one x series and
 * several y series, metadata for each y series, its parsed config and its own chart window.
 * Config_Set should run before Series_Data_Set, because the split matches column headers against
 * cfg.x_axis_series_name. EGD_Info_AsStringRowCol_List_Get flattens the file, series and config
 * into label/value rows, and disposing the object disposes the chart window it owns.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class EGD_Source_File : IDisposable
{
    /// <summary>
    /// Created in the constructor with the title "EGD-" plus the index; Dispose releases it.
    /// </summary>
    public ChartForm chart_form;

    public string path_and_filename = "";
    public string path = "";
    public string filename = "";
    public string filename_no_ext = "";

    public CSV_Column x_series = new CSV_Column();
    public List<CSV_Column> y_series = new List<CSV_Column>();
    public List<EGD_YSeries_Meta> y_series_hdr_meta = new List<EGD_YSeries_Meta>();

    public EGD_Source_File_Config cfg = new EGD_Source_File_Config();

    public EGD_Source_File(int index)
    {
        chart_form = new ChartForm("EGD-" + index);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Dispose managed resources
            chart_form?.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public void File_Info_Set(string _path_and_filename)
    {
        path_and_filename = _path_and_filename;

        // Example: "C:\data\run.csv" gives path "C:\data\" with the trailing backslash added,
        // filename "run.csv" and filename_no_ext "run".
        path = Path.GetDirectoryName(_path_and_filename) + "\\";
        filename = Path.GetFileName(path_and_filename);
        filename_no_ext = Path.GetFileNameWithoutExtension(path_and_filename);
    }

    public List<string[]> EGD_Info_AsStringRowCol_List_Get()
    {
        List<string[]> strCol_List = new List<string[]>();

        // Each row is a label and a value; section headers carry an empty value, and the point
        // counts are the lengths of each column's data array.
        strCol_List.Add(new string[] { "-- FILE --", "" });
        strCol_List.Add(new string[] { "file", filename });
        strCol_List.Add(new string[] { "path", path });

        strCol_List.Add(new string[] { "-- X SERIES DATA --", ""});
        strCol_List.Add(new string[] { x_series.header, System.Convert.ToString(x_series.data.Length) + " pts" });

        strCol_List.Add(new string[] { "-- Y SERIES DATA --", ""});
        foreach(CSV_Column col in y_series)
        {
            strCol_List.Add(new string[] { col.header, System.Convert.ToString(col.data.Length) + " pts" });
        }

        strCol_List.Add( new string[] { "-- CONFIG --", ""});
        strCol_List.AddRange(cfg.Config_AsStringRowCol_List_Get());

        return (strCol_List);
    }


    public void Config_Set(string[] raw_cfg)
    {
        cfg = new EGD_Source_File_Config(raw_cfg);
    }

    public void Series_Data_Set(List<CSV_Column> _xy_series_cols)
    {
        // Only y_series is reset here; x_series keeps its previous column unless a header matches
        // the configured x name, and if several headers match, the last one wins.
        y_series.Clear();

        foreach(CSV_Column col in _xy_series_cols)
        {
            if(col.header == cfg.x_axis_series_name)
                this.x_series = col;
            else
            {
                string[] tmp_data = col.data;
                // A y column is kept as soon as one cell is non-empty, so a column whose cells are
                // all empty strings is dropped.
                for(int data_idx = 0; data_idx < tmp_data.Length; data_idx ++)
                {
                    if(tmp_data[data_idx] != "")
                    {
                        this.y_series.Add(col);
                        break;
                    }
                }
            }
        }
    }

    public void YSeries_MetaData_Set(string[] _y_series_meta_lines)
    {
        y_series_hdr_meta.Clear();

        Dictionary<string, string[]> meta_row_fast_lookup_dict = new Dictionary<string, string[]>();
        for(int i = 0; i < _y_series_meta_lines.Length; i ++)
        {
            // The first cell, trimmed, is the key and the remaining cells form the row:
            // "Temp,degC,blue" gives key "Temp" and row ["degC","blue"]. A repeated key makes
            // Dictionary.Add throw.
            string[] meta_row_cols = _y_series_meta_lines[i].Split(new char[] { ',' }, StringSplitOptions.None);
            string key = meta_row_cols[0].Trim();
            int start = 1;
            int end = meta_row_cols.Length-1;
            string[] meta_row = new string[end];
            Array.Copy(meta_row_cols, start, meta_row, 0, end);
            meta_row_fast_lookup_dict.Add(key, meta_row);
        }

        for(int i = 0; i < _y_series_meta_lines.Length; i ++)
        {
            y_series_hdr_meta.Add(new EGD_YSeries_Meta(meta_row_fast_lookup_dict, i));
        }
    }
}
