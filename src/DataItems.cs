using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// Per-series line colour and which Y axis, primary or secondary, the series uses.
/// </summary>
public class EGD_YSeries_Meta
{
    public Color line_colour;
    public AxisType y_axis_type;

    /// <summary>
    /// Made from line `index` of the YSERIESMETA section, "series,colour,axis", kept in the
    /// dictionary under its series name in line order: for example "Pressure,Red,Secondary". The
    /// colour is a colour name and the axis Primary or Secondary (any case); a line with fewer
    /// cells, or another axis name, throws.
    /// </summary>
    public EGD_YSeries_Meta(Dictionary<string, string[]> meta_rows, int index)
    {
        string[] meta_row = meta_rows.Values.ElementAt(index);

        line_colour = Color.FromName(meta_row[0].Trim());
        y_axis_type = (AxisType) Enum.Parse(typeof(AxisType), meta_row[1].Trim(), true);
    }
}

public class Imac2_Trip_Log_Item
{
    public ValueType datetime;
    public ushort[] modbus_map_raw;
    public Imac_Modbus_Map_Item modbus_map_item;
    public bool data_error;
    public int time_offset;
}
