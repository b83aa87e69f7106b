/*
 * Plain field holders. ParentSeries_Tag keeps a series' mode, default marker colour and size,
 * autoscale setting, live label and linked average series, while AveSeries_Tag keeps only a mode
 * and a live label.
 */
using System;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;




internal class ParentSeries_Tag
{
    public CF_SERIES_MODE series_mode;
    public System.Drawing.Color marker_default_colour;
    public Int32 marker_default_size;
    public CF_Y_ALLOW_AUTOSCALE y_allow_autoscale;
    public Custom_RectAnnotation live_label;
    /// <summary>
    /// This is the average series paired with the parent. AveSeries_Tag has no field that points
    /// back to the parent.
    /// </summary>
    public Series ave_series;




    public ParentSeries_Tag (CF_SERIES_MODE _series_mode, System.Drawing.Color _marker_default_colour, Int32 _marker_default_size, CF_Y_ALLOW_AUTOSCALE _y_allow_autoscale, Custom_RectAnnotation _live_label, Series _ave_series)
    {
        this.series_mode = _series_mode;
        this.marker_default_colour = _marker_default_colour;
        this.marker_default_size = _marker_default_size;
        this.y_allow_autoscale = _y_allow_autoscale;
        this.live_label = _live_label;
        this.ave_series = _ave_series;
    }


}




internal class AveSeries_Tag
{
    public CF_SERIES_MODE series_mode;
    public Custom_RectAnnotation live_label;




    public AveSeries_Tag (CF_SERIES_MODE _series_mode, Custom_RectAnnotation _live_label)
    {
        this.series_mode = _series_mode;
        this.live_label = _live_label;
    }

}
