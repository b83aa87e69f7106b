/*
 * Field-only holders for Y-axis scaling: a major/minor tick spacing pair, and autoscale state that
 * starts with no update pending and with every limit, previous config value and check rate at
 * zero.
 */
using System;


using System.Windows.Forms.DataVisualization.Charting;
using System.Diagnostics;  // Used by StackTrace object



internal class YScale_TickMarks
{
    public float major;
    public float minor;
   
    public YScale_TickMarks(float _major,float _minor)
    {
        this.major = _major;
        this.minor = _minor;
    }
}




internal class YScale_Auto
{
    public Boolean update_needed;
    public float y_min;
    public float y_max;
    public float prev_band_cfg;
    public int prev_samples_cfg;
    public int shrink_check_rate;

    public YScale_Auto()
    {
        this.update_needed = false;
        this.y_min = 0;
        this.y_max = 0;
        this.prev_band_cfg = 0;
        this.prev_samples_cfg = 0;
        this.shrink_check_rate = 0;
    }
}
