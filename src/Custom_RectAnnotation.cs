using System;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;



public class Custom_RectAnnotation : RectangleAnnotation
{
    // Note: A Custom_RectAnnotation is essentially a TextBox. Thus, to maintain a constant font point size while the user zooms in/out, we need it to scale with the chart, and this means it needs
    // to be embedded inside a ChartArea (not just the chart itself).







    string name;
    Chart parent_chart;
    Series parent_series;
    
    CF_SERIES_MODE series_mode;
    string text_format;

    ChartArea parent_chart_area;




    public Custom_RectAnnotation(string _name, Chart _parent_chart, Series _parent_series, CF_SERIES_MODE _series_mode, string _text_format)
    {
        Boolean success = false;

        name = "";
        parent_chart = null;
        parent_series = null;
        series_mode = CF_SERIES_MODE.STATIC;
        text_format = "";
        parent_chart_area = null;

        try
        {
            name = _name;
            parent_chart = _parent_chart;
            parent_series = _parent_series;
            series_mode = _series_mode;
            text_format = _text_format;

            // Invoke needs a window handle. It runs the setup now if the chart already has one;
            // otherwise the setup waits for HandleCreated.
            if (_parent_chart.IsHandleCreated == true)
            {
                parent_chart.Invoke(new Action(Deferred_Standard_Init));
            }
            else
            {
                // The subscription keeps this annotation reachable from the chart until the handle
                // is created.
                parent_chart.HandleCreated += OnParentChartHandleCreated;
            }


            GC.KeepAlive(this);


            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }









    public void OnParentChartHandleCreated(object sender, EventArgs e)
    {
        parent_chart.Invoke(new Action(Deferred_Standard_Init));

        GC.KeepAlive(this);
    }





    private void Deferred_Standard_Init()
    {
        // The series must already name an existing chart area, because its axes are looked up
        // here.
        this.parent_chart_area = this.parent_chart.ChartAreas[this.parent_series.ChartArea];

        this.IsSizeAlwaysRelative = true;
        this.LineWidth = 0;
        // NaN width and height let the annotation size itself to its text.
        this.Height = Double.NaN;
        this.Width = Double.NaN;
        this.BackColor = System.Drawing.Color.White;  // Set a background because the text_box will be written over the line shape, but the line will snip into it unless there is a background covering that
        this.BackColor = System.Drawing.Color.White;  // Set a background AGAIN because it doesn't show up until the next change if only set it once!
        // Binding to the series' own axes makes X and Y data values. Y uses AxisY2 when the series
        // is on the secondary axis, so the label lines up with the plotted values.
        this.AxisX = this.parent_chart_area.AxisX;
        if (this.parent_series.YAxisType == AxisType.Primary) this.AxisY = this.parent_chart_area.AxisY;
                                                         else this.AxisY = this.parent_chart_area.AxisY2;
        if (this.series_mode == CF_SERIES_MODE.DYNAMIC)
        {
            this.Alignment = ContentAlignment.MiddleCenter;
        }
        else
        {
            this.Alignment = ContentAlignment.MiddleCenter;
        }

        this.X = 0.0;  // this will be overridden as soon as the position is ready to be seen by client-side API code
        this.Y = 0.0;  // this will be overridden as soon as the position is ready to be seen by client-side API code

        this.AnchorOffsetX = 0.0;
        this.AnchorOffsetY = 0.0;

        this.ForeColor = System.Drawing.Color.Black;
        this.Font = new Font("Tahoma", 13, FontStyle.Regular, GraphicsUnit.Pixel, 0);
        this.Text = "";
        this.Visible = true;

        // The annotation is added to the chart only after every property is set.
        this.parent_chart.Annotations.Add(this);
    }




    public void Annotation_Scroller_Update ()
    {
        // Invisible and Visible are the only ways of hiding and showing an annotation, respectively. You can't 'disable' that Property; the setter returns an exception.

        this.Visible = true;

        // The position is in X axis units because AxisX was bound during setup.
        this.X = 3;  // 3 axis units from the left of the chart (note this only needs to be done once. It will not move again.)

        // The series must hold at least one point. The label follows the first point, not the
        // last.
        this.Y = parent_series.Points[0].YValues[0];  // Only one Y value per point in a graph of the TagDetail type

        double y_value = parent_series.Points[0].YValues[0];
        ValueType vt_y_value = y_value;

        string format = this.text_format;

        // Annotation class requires a ValueType, boxed object for its Text Property (as opposed to what everyone would really probably like - a formatted string)
        // The String.Format() function appears to just create this for us...

        this.Text = String.Format(format, vt_y_value);

        GC.KeepAlive(this);
    }




    public void Annotation_Hide()
    {
        // Invisible and Visible are the only ways of hiding and showing an annotation, respectively. You can't 'disable' that Property; the setter returns an exception.

        this.Visible = false;
    }



}
