/*
 * Parses key=value config lines for one data file into fifteen string settings covering the chart
 * name, the x axis, the y axes and a wallpaper image, and returns them as label/value rows for
 * display. Values are kept as raw text; nothing here parses them as numbers. The parameterless
 * constructor leaves every setting empty, which is the state EGD_Source_File starts in before
 * Config_Set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class EGD_Source_File_Config
{
    public EGD_Source_File_Config(string[] raw_cfg)
    {
        chart_name = "";
        wallpaper_filename = "";
        wallpaper_x_zoom = "";
        wallpaper_y_zoom = "";
        wallpaper_x_offset = "";
        wallpaper_y_offset = "";

        x_axis_series_name = "";
        x_axis_min = "";
        x_axis_max = "";
        x_axis_major_interval = "";
        x_axis_minor_interval = "";
        x_axis_data_type = "";
        x_axis_interval_type = "";

        y_axis_pri_name = "";
        y_axis_sec_name = "";

        string[] keyval;
        for (int i = 0; i < raw_cfg.Length; i++)
        {
            string pair = raw_cfg[i];
            // RemoveEmptyEntries drops empty pieces, so "key=" and "=value" each yield one piece
            // and the line is skipped. With more than one '=', only the first two pieces count:
            // "a=b=c" sets a to "b".
            keyval = pair.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
            if (keyval != null)
            {
                if (keyval.Length >= 2)
                {
                    keyval[0] = (keyval[0].Trim());
                    // Both sides are trimmed and every comma is stripped from the value, so
                    // "x_axis_min = 1,000" stores "1000".
                    keyval[1] = (keyval[1].Trim()).Replace(",", "");            // remove the commas from value

                    // Keys are compared exactly, case included; unknown keys are ignored, and when
                    // a key appears twice the later line wins.
                    if (keyval[0] == "chart_name") chart_name = keyval[1];
                    if (keyval[0] == "x_axis_series_name") x_axis_series_name = keyval[1];
                    if (keyval[0] == "x_axis_min") x_axis_min = keyval[1];
                    if (keyval[0] == "x_axis_max") x_axis_max = keyval[1];
                    if (keyval[0] == "x_axis_major_interval") x_axis_major_interval = keyval[1];
                    if (keyval[0] == "x_axis_minor_interval") x_axis_minor_interval = keyval[1];
                    if (keyval[0] == "x_axis_data_type") x_axis_data_type = keyval[1];
                    if (keyval[0] == "x_axis_interval_type") x_axis_interval_type = keyval[1];

                    if (keyval[0] == "y_axis_pri_name") y_axis_pri_name = keyval[1];
                    if (keyval[0] == "y_axis_sec_name") y_axis_sec_name = keyval[1];

                    if (keyval[0] == "wallpaper_filename") wallpaper_filename = keyval[1];
                    if (keyval[0] == "wallpaper_x_zoom") wallpaper_x_zoom = keyval[1];
                    if (keyval[0] == "wallpaper_y_zoom") wallpaper_y_zoom = keyval[1];
                    if (keyval[0] == "wallpaper_x_offset") wallpaper_x_offset = keyval[1];
                    if (keyval[0] == "wallpaper_y_offset") wallpaper_y_offset = keyval[1];
                }
            }
        }
    }

    /// <summary>
    /// A setting missing from the config lines stays an empty string.
    /// </summary>
    public string chart_name = "";
    public string wallpaper_filename = "";
    public string wallpaper_x_zoom = "";
    public string wallpaper_y_zoom = "";
    public string wallpaper_x_offset = "";
    public string wallpaper_y_offset = "";

    public string x_axis_series_name = "";
    public string x_axis_min = "";
    public string x_axis_max = "";
    public string x_axis_major_interval = "";
    public string x_axis_minor_interval = "";
    public string x_axis_data_type = "";
    public string x_axis_interval_type = "";

    public string y_axis_pri_name = "";
    public string y_axis_sec_name = "";

    public EGD_Source_File_Config()
    {
    }

    /// <summary>
    /// Rows come out in a fixed order: chart name, x-axis settings, y-axis names, then wallpaper
    /// settings, which differs from the field order. A new list is built on each call.
    /// </summary>
    public List<string[]> Config_AsStringRowCol_List_Get()
    {
        List<string[]> strCol_List = new List<string[]>();

        strCol_List.Add(new string[] { "chart_name", chart_name });
        strCol_List.Add(new string[] { "x_axis_series_name", x_axis_series_name });
        strCol_List.Add(new string[] { "x_axis_min", x_axis_min });
        strCol_List.Add(new string[] { "x_axis_max", x_axis_max });
        strCol_List.Add(new string[] { "x_axis_major_interval", x_axis_major_interval });
        strCol_List.Add(new string[] { "x_axis_minor_interval", x_axis_minor_interval });
        strCol_List.Add(new string[] { "x_axis_data_type", x_axis_data_type });
        strCol_List.Add(new string[] { "x_axis_interval_type", x_axis_interval_type });
        strCol_List.Add(new string[] { "y_axis_pri_name", y_axis_pri_name });
        strCol_List.Add(new string[] { "y_axis_sec_name", y_axis_sec_name });

        strCol_List.Add(new string[] { "wallpaper_filename", wallpaper_filename });
        strCol_List.Add(new string[] { "wallpaper_x_zoom", wallpaper_x_zoom });
        strCol_List.Add(new string[] { "wallpaper_y_zoom", wallpaper_y_zoom });
        strCol_List.Add(new string[] { "wallpaper_x_offset", wallpaper_x_offset });
        strCol_List.Add(new string[] { "wallpaper_y_offset", wallpaper_y_offset });

        return (strCol_List);
    }
}
