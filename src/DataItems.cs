using System;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// Per-series line colour and which Y axis, primary or secondary, the series uses.
/// </summary>
public class EGD_YSeries_Meta
{
    public Color line_colour;
    public AxisType y_axis_type;
}

public class Imac2_Trip_Log_Item
{
    public ValueType datetime;
    public ushort[] modbus_map_raw;
    public Imac_Modbus_Map_Item modbus_map_item;
    public bool data_error;
    public int time_offset;
}
