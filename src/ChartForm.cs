/*
 * Wraps a Windows Forms window around one chart area, named MainChartArea, where callers add
 * scrolling or static series and set up the X and Y axes. Each scrolling value is inserted at the
 * front of its series and trimmed to the X-axis maximum. When the average graph is on, a running
 * average then goes into a companion "-AveSeries" series, and when an Auto Y-scale choice is
 * selected the Y range is re-checked. The config form hands its whole config back through
 * CallBackFromChild, and the two header comboboxes keep shared state in their Tag properties. The
 * constructor builds the GUI, wires the events and then loads saved settings, and Dispose saves
 * them back before releasing the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

public partial class ChartForm : IDisposable {
    /// <summary>
    /// Set by the constructor. It titles the form, is passed to the status log, config file and
    /// config form, and becomes a folder in the wallpaper temp path.
    /// </summary>
    string name;
    ConfigFile cfg_file;
    StatusLog status_log;
    Utils utils;

    /// <summary>
    /// Root layout of four rows and three columns, built in Gui_Create.
    /// </summary>
    Custom_TableLayoutPanel main_tlp;
        Custom_Panel header_panel;
        Custom_Panel footer_panel;
        Chart chart;
        ChartArea chart_area;
        Legend legend;
    /// <summary>
    /// Set by X_Axis_Config. The point highlight uses each point's XValue only when this is NUMBER.
    /// </summary>
    CF_X_AXIS_DATA_TYPE x_axis_data_type;
    Custom_Label x_axis_label;
    Custom_Label y_axis_left_label;
    Custom_Label y_axis_right_label;
    Custom_Label y_scale_label;
    /// <summary>
    /// Its Tag holds the List&lt;CCF_YScale_Item&gt; built by YScale_Cfg_Changed, in the same order
    /// as its items, so SelectedIndex indexes both.
    /// </summary>
    Custom_ComboBox y_scale_combobox;
    Custom_Button cfg_show_button;
    Custom_Button log_show_button;
    Custom_Button debug_button;
    Custom_TextBox debug_textbox;
    Custom_Label series_focus_label;
    /// <summary>
    /// Its Tag holds the focused Series itself, set on selection. Live labels and the highlight
    /// compare against it by reference.
    /// </summary>
    Custom_ComboBox series_focus_combobox;

    /// <summary>
    /// True between a left-button press and release on the chart. While it is true, mouse moves pan
    /// instead of highlighting.
    /// </summary>
    bool user_is_panning;
    /// <summary>
    /// Horizontal pixels moved since the last handled move. Moves of 3 pixels or less add up here
    /// until the total passes the threshold.
    /// </summary>
    int mouse_move_pixel_bucket;
    Point mouse_last_position;
    /// <summary>
    /// Axis units per pixel for X, left Y and right Y, recomputed on each chart paint.
    /// </summary>
    double axis_x_pixel_ratio;
    double axis_y_pixel_ratio;
    double axis_y2_pixel_ratio;
    double xValHighlight;
    double yValHighlight;

    /// <summary>
    /// Owns the chart settings. Its Config_Get result is read on each new value, and its saves come
    /// back through CallBackFromChild.
    /// </summary>
    ChartConfigForm chart_cfg_form;
    /// <summary>
    /// Keeps the auto Y-scale state between calls: the current limits, the last band and sample
    /// settings, the update flag and the shrink counter.
    /// </summary>
    YScale_Auto y_scale_auto;

    public Form form;


    //===== Config ============================================================
    void Config_Load()
    {
        // The config form's settings are applied before the combobox selections are loaded,
        // because the Y-scale choices only exist after YScale_Cfg_Changed has filled that
        // combobox.
        cfg_file.ReadKeysForm(form);
        CallBackFromChild(chart_cfg_form.Config_Get());
        y_scale_combobox.Custom_SelectedItem_LoadFromConfig(cfg_file);
        series_focus_combobox.Custom_SelectedItem_LoadFromConfig(cfg_file);
    }
    void Config_Save()
    {
        // Both selections are written into cfg_file before SaveToFile, so everything reaches the
        // file in one write.
        cfg_file.WriteKeysForm(form);
        y_scale_combobox.Custom_SelectedItem_SaveToConfig(cfg_file);
        series_focus_combobox.Custom_SelectedItem_SaveToConfig(cfg_file);
        cfg_file.SaveToFile();
    }


    void ChartArea_StartupDefaults()
    {
        // The dummy series goes in first so the chart always has a series. The X axis then starts
        // at 0 to 100, with major steps of 10 and minor steps of 5, so panning moves by 5.
        Series_AddDummySeries();
        X_Axis_Config("X-Axis", 0f, 100f, 10f, 5f, CF_X_AXIS_DATA_TYPE.NUMBER, DateTimeIntervalType.Number, CF_CHART_DIRECTION.LEFT_TO_RIGHT);
    }


    void Series_FocusCombobox_Update()
    {
        // Rebuilt from scratch on every series add or remove. Average series are listed too; only
        // DummySeries is left out, and the saved selection is then reloaded from the config file.
        series_focus_combobox.Items.Clear();

        foreach(Series series in chart.Series)
        {
            if(series.Name != "DummySeries")
            {
                series_focus_combobox.Items.Add(series.Name);
            }
        }
        
        series_focus_combobox.Custom_SelectedItem_LoadFromConfig(cfg_file);
    }

    
    #region Mouse Events

    void On_MouseDown(object sender, MouseEventArgs e)
    {
        // Only the left button starts panning; other buttons leave highlighting active.
        if(e.Button == MouseButtons.Left)
        {
            user_is_panning = true;
        }
    }
    
    /// <summary>
    /// Panning ends only when the left button is released.
    /// </summary>
    void On_MouseUp(object sender, MouseEventArgs e)
    {
        if(user_is_panning == true && e.Button == MouseButtons.Left)
        {
            user_is_panning = false;
        }
    }


    void On_MouseMove(object sender, MouseEventArgs e)
    {
        try
        {
            // The delta is added to whatever is left in the bucket, so slow movement still counts.
            // Moves of 2, 1 and 2 pixels give a bucket of 5 on the third event, which passes the
            // threshold.
            int mouse_delta_x = (e.X - mouse_last_position.X) + mouse_move_pixel_bucket;
            mouse_last_position = e.Location;
            mouse_move_pixel_bucket = mouse_delta_x;

            // Small totals return early without clearing the bucket, so they carry into the next
            // event.
            if( Math.Abs(mouse_move_pixel_bucket) <= 3) return;

            if(user_is_panning == true)
            {
                // Only the sign of the accumulated delta matters for panning, not its size.
                On_MouseMove_Panning(mouse_move_pixel_bucket);
            }
            else
            {
                On_MouseMove_HighLightDataPoint(sender, e);
            }
        
            // The bucket is cleared only after a handled move. If a handler throws, the catch logs
            // it and the bucket keeps its value.
            mouse_move_pixel_bucket = 0; //update after each event...
        }
        catch(Exception exc)
        {
            status_log.Add("ERROR - On_MouseMove()");
            status_log.Add(exc.Message);
        }
    }

    
    void On_MouseMove_Panning(int mouse_delta_x)
    {
        double minAreaX = 0F, maxAreaX = 0F;
        ChartArea chartArea = chart.ChartAreas["MainChartArea"];        
        minAreaX = chartArea.AxisX.Minimum;
        maxAreaX = chartArea.AxisX.Maximum;


        // A rightward drag (positive delta) shifts the visible window down by one minor-grid
        // interval, and a leftward drag shifts it up, however far the mouse went. For example, 0
        // to 100 with a minor interval of 5 and a positive delta becomes -5 to 95.
        double move = chartArea.AxisX.MinorGrid.Interval;        
        if(mouse_delta_x > 0)
        {
            minAreaX -= move;
            maxAreaX -= move;
        }
        else
        {
            minAreaX += move;
            maxAreaX += move;
        }

        //
        // Only move the chart if it new min is less then its new max !!!            
        if(maxAreaX > minAreaX) 
        {
            chartArea.AxisX.Minimum = minAreaX;
            chartArea.AxisX.Maximum = maxAreaX;
        }        
        
        chart.Invalidate();
    }

    
    void On_MouseMove_HighLightDataPoint(object sender, MouseEventArgs e)
    {

        // Nothing is highlighted until a series has been chosen in the Series Focus combobox.
        if(series_focus_combobox.Tag == null) return;

        Series series = (Series) series_focus_combobox.Tag;
        string series_name = series.Name;
        CF_SERIES_MODE mode;
        // Average series carry an AveSeries_Tag and parent series a ParentSeries_Tag. The tag type
        // is chosen by the name suffix that Series_Add gives average series.
        if(series_name.EndsWith("-AveSeries"))
        {
            mode = ((AveSeries_Tag) series.Tag).series_mode;
        }
        else
        {
            mode = ((ParentSeries_Tag) series.Tag).series_mode;
        }

        // Series in SCROLL mode are not highlighted; only other modes reach the nearest-point
        // search.
        if(mode == CF_SERIES_MODE.SCROLL) return;

        ChartArea chartArea = chart.ChartAreas["MainChartArea"];

        // The mouse pixel is converted to an X-axis value, then every point is scanned for the
        // smallest absolute X distance. On a tie the earlier point wins, because the test is
        // strict.
        double mouse_x = chartArea.AxisX.PixelPositionToValue(e.X);
        DataPoint closest_point = null; 
        double distance_to_closest_point = Double.MaxValue;
        foreach(DataPoint datapoint in series.Points)
        {
            double datapoint_x = 0;
            if(x_axis_data_type == CF_X_AXIS_DATA_TYPE.NUMBER)
            {
                datapoint_x = datapoint.XValue;
            }

            double diff = Math.Abs(mouse_x - datapoint_x);
            if(diff < distance_to_closest_point)
            {
                distance_to_closest_point = diff;
                closest_point = datapoint;
            }
        }

        if(closest_point != null)
        {
            // All annotations are cleared first, so only one label and one marker are shown at a
            // time.
            chart.Annotations.Clear();

            // The text annotation is anchored at the point's X and first Y value, and its text
            // shows both.
            TextAnnotation txts = new TextAnnotation();
            txts.AxisX = chartArea.AxisX;
            txts.AxisY = chartArea.AxisY;
            txts.AnchorX = closest_point.XValue;
            txts.AnchorY = closest_point.YValues[0];
            txts.Text = String.Format("X={0} Y={1}", closest_point.XValue, closest_point.YValues[0]);
            txts.X = closest_point.XValue; 
            txts.Y = closest_point.YValues[0];
            chart.Annotations.Add(txts);

            EllipseAnnotation ellipse = new EllipseAnnotation();
            ellipse.AxisX = chartArea.AxisX;
            ellipse.AxisY = chartArea.AxisY;
            // The marker height is scaled by the chart's width-to-height ratio. An 800 by 400
            // client area gives a ratio of 2, so width 0.3 and height 0.6.
            float aspect_ratio = chart.ClientSize.Width / (float) chart.ClientSize.Height;
            ellipse.Width = 0.3;
            ellipse.Height = aspect_ratio * 0.3;
            double x_adjust = ellipse.Width * 0.25;
            double y_adjust = ellipse.Height * 0.5;
            ellipse.X = closest_point.XValue - x_adjust; //required for some reason...
            ellipse.Y = closest_point.YValues[0] + y_adjust; //required for some reason...
            ellipse.LineColor = series.Color;
            ellipse.BackColor = series.Color;
            chart.Annotations.Add(ellipse);

            chart.Invalidate();
        }
    }


    void On_ChartPaint(object sender, PaintEventArgs e)
    {
        // Recomputed on each paint so the ratios follow zoom, pan and resizing.
        PixelsToAxisUnits_Ratio_Calc();
    }
    

    void On_MouseWheel(object sender, MouseEventArgs e)
    {
        double minAreaX = 0F, maxAreaX = 0F;
        ChartArea chartArea = chart.ChartAreas["MainChartArea"];        
        minAreaX = chartArea.AxisX.Minimum;
        maxAreaX = chartArea.AxisX.Maximum;
       
        // Each wheel notch moves both ends by one major interval: forward narrows the range (zoom
        // in) and backward widens it. For example, 0 to 100 with interval 10 becomes 10 to 90
        // forward or -10 to 110 backward. With 0 to 20, a forward notch gives 10 to 10, which the
        // check below ignores.
        double move = chartArea.AxisX.Interval;
        if(e.Delta > 0)
        {
            minAreaX = move + minAreaX;
            maxAreaX = maxAreaX - move;            
        }
        else
        {
            minAreaX = minAreaX - move;            
            maxAreaX = move + maxAreaX;      
        }

        //
        // Only zoom the chart if its new min is less then its new max !!!            
        if(maxAreaX > minAreaX) 
        {
            chartArea.AxisX.Minimum = minAreaX;
            chartArea.AxisX.Maximum = maxAreaX;
        }
                

        chart.Invalidate();
    }


    void PixelsToAxisUnits_Ratio_Calc()
    {
        // Each ratio is an axis range divided by its length in pixels. An X range of 100 drawn
        // across 500 pixels gives 0.2 units per pixel.
        ChartArea chartArea = chart.ChartAreas["MainChartArea"];        
        
        // one segment size in axis values / chart pixels        
        axis_x_pixel_ratio = (chartArea.AxisX.Maximum - chartArea.AxisX.Minimum) / Math.Abs( chartArea.AxisX.ValueToPixelPosition(chartArea.AxisX.Maximum) - chartArea.AxisX.ValueToPixelPosition(chartArea.AxisX.Minimum) );

        axis_y_pixel_ratio = (chartArea.AxisY.Maximum - chartArea.AxisY.Minimum) / Math.Abs( chartArea.AxisY.ValueToPixelPosition(chartArea.AxisY.Maximum) - chartArea.AxisY.ValueToPixelPosition(chartArea.AxisY.Minimum) );

        axis_y2_pixel_ratio = (chartArea.AxisY2.Maximum - chartArea.AxisY2.Minimum) / Math.Abs( chartArea.AxisY2.ValueToPixelPosition(chartArea.AxisY2.Maximum) - chartArea.AxisY2.ValueToPixelPosition(chartArea.AxisY2.Minimum) );
    }


    void On_AnyButtonClick(System.Object sender, EventArgs e)
    {
        // The sender is compared by reference against each button, so one handler serves all
        // three.
        if(sender == cfg_show_button)
        {
            chart_cfg_form.Gui_Show();
        }
        if(sender == log_show_button)
        {
            status_log.Gui_Show();
        }
        if(sender == debug_button)
        {
            Debug_Button_Clicked();
        }
    }


    void On_AnyComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A Manual choice applies its min and max at once. An Auto choice runs one auto-scale
        // check now, and Series_Scroller_Add_YValue repeats it on each new value.
        if(sender == y_scale_combobox)
        {
            //"Y-Scale" Config Line - Manual, Auto, etc...
            List<CCF_YScale_Item> yscale_list = (List<CCF_YScale_Item>) y_scale_combobox.Tag;
            int index_selected = y_scale_combobox.SelectedIndex;
            if(index_selected != -1)
            {
                if(yscale_list[index_selected].type == CHART_SCALE_TYPE.MANUAL)
                {
                    float min = yscale_list[index_selected].Min_GetFloat();
                    float max = yscale_list[index_selected].Max_GetFloat();
                    Y_Axis_Scale(min, max);
                }
                else
                {
                    Series_Scroller_Update_YScale_Auto(yscale_list[index_selected]);
                }
            }
        }

        if(sender == series_focus_combobox)
        {
            // The Series object itself goes into the Tag, so later checks compare references, not
            // names.
            string name = series_focus_combobox.SelectedItem.ToString();
            Series series = chart.Series.FindByName(name);
            series_focus_combobox.Tag = series;
        }
    }


    void Debug_Button_Clicked()
    {
        double val;
        if(!double.TryParse(debug_textbox.Text, out val))
        {
            val = 0; //for some reason passing directly to series results in 0
        }        
        // The value goes to the series named private-DebugSeries, which a caller has to add.
        // Without it, Series_Scroller_Add_YValue only logs an error.
        Series_Scroller_Add_YValue("private-DebugSeries", (float) val);        
    }
    #endregion Mouse Events

    
    #region Config File Callback Events

    /// <summary>
    /// The config form hands over its whole config, on load and on Save, and every part of it is
    /// applied: reference lines, Y-scale choices, then the average graph.
    /// </summary>
    void CallBackFromChild(object obj)
    {
        CCF_Config cfg = (CCF_Config) obj;

        YRefLines_Cfg_Changed(cfg);
        YScale_Cfg_Changed(cfg);
        AveGraph_Cfg_Changed(cfg);

        chart.Invalidate();
    }


    void YRefLines_Cfg_Changed(CCF_Config cfg)
    {
        ChartArea chart_area = chart.ChartAreas["MainChartArea"];

        //
        // ------ Remove other configuration striplines ------
        //
        StripLinesCollection strip_lines = chart_area.AxisY.StripLines;
        if(strip_lines != null)
        {
            // Only striplines tagged cfg-stripline are removed, and the loop walks backward so
            // RemoveAt does not shift entries not yet visited. Lines added by StripLine_AddY under
            // other names stay.
            for(int i = strip_lines.Count - 1; i >= 0; i--)
            {
                if(strip_lines[i].Tag != null
                    &&
                    strip_lines[i].Tag.ToString() == "cfg-stripline"
                )
                {
                    strip_lines.RemoveAt(i);
                }
            }
        }


        // Each valid item becomes one dashed line. An item that throws is logged and skipped
        // without stopping the rest.
        foreach(CCF_Yref_Line_Item item in cfg.yref_lines)
        {
            try
            {
                if(item.IsValid())
                {
                    StripLine axis_line = new StripLine();
                    float y_position = Convert.ToSingle(item.position);
                    // Interval 0 with StripWidth 0 draws a single line at IntervalOffset instead
                    // of a repeating band.
                    axis_line.Interval = 0;
                    axis_line.IntervalOffset = y_position;
                    axis_line.StripWidth = 0;
                    Color color = Color.FromName(item.colour);
                    axis_line.BorderColor = color;
                    axis_line.BorderDashStyle = ChartDashStyle.Dash;
                    // The label is the position rounded to a whole number, so 12.6 shows as 13.
                    axis_line.Text = string.Format("{0:F0}", y_position);
                    axis_line.TextAlignment = StringAlignment.Center;
                    axis_line.TextLineAlignment = StringAlignment.Far;
                    // This tag is what the removal loop above matches on the next config change.
                    axis_line.Tag = "cfg-stripline";
                    this.chart.ChartAreas["MainChartArea"].AxisY.StripLines.Add(axis_line);
                }                        
            }
            catch(Exception exc)
            {
                status_log.Add("ERROR - Exception (" + exc.Message + ")");
            }
        }
    }


    void YScale_Cfg_Changed(CCF_Config cfg)
    {
        // A new list goes into the Tag before the items are rebuilt. The Tag and the items are
        // then filled together, so index i in one is index i in the other.
        List<CCF_YScale_Item> yscale_list = new List<CCF_YScale_Item>();
        y_scale_combobox.Tag = yscale_list;
        
        string select_item_prev_text = "";
        // The current selection is remembered by text and by index so it can survive the rebuild.
        int select_item_prev_index = y_scale_combobox.SelectedIndex;
        if(y_scale_combobox.Items.Count != 0)
        {
            select_item_prev_text = (string) y_scale_combobox.Items[y_scale_combobox.SelectedIndex];
        }
        y_scale_combobox.Items.Clear();
                
        // Only valid items are listed, each shown as its type with its values.
        foreach(CCF_YScale_Item item in cfg.yscale)
        {
            if(item.IsValid() == true)
            {
                yscale_list.Add(item); //save y-scale item list for use elsewhere...

                string text = "";
                switch(item.type)
                {
                    case CHART_SCALE_TYPE.MANUAL :
                    {
                        text = "Manual (min, max = ";
                        text += item.min + ", ";
                        text += item.max + ")";
                        break;
                    }
                    case CHART_SCALE_TYPE.AUTO :
                    {
                        // An Auto item with min 5 and samples 50 reads "Auto (band = +/- 5)
                        // (Samples = 50)".
                        text = "Auto (band = +/- ";
                        text += item.min + ")";
                        string suffix = ")";
                        string extra = " (Samples = " + item.samples;
                        text += extra + suffix;
                        break;
                    }

                }//switch(item.type)
                y_scale_combobox.Items.Add(text);
            }
        }
        
        // The old text is looked up first. If nothing matches, index 0 is chosen and then replaced
        // by the old index when that is still in range. A changed SelectedIndex raises
        // SelectedIndexChanged, which applies the chosen scale.
        if(y_scale_combobox.Items.Count != 0)
        {
            int i = 0;
            foreach(object item in y_scale_combobox.Items)
            {
                if((string) item == select_item_prev_text)
                {
                    y_scale_combobox.SelectedIndex = i;
                    break;
                }
                i++;
            }

            if(y_scale_combobox.SelectedIndex == -1)
            {
                y_scale_combobox.SelectedIndex = 0;
                if(select_item_prev_index != -1 && y_scale_combobox.Items.Count > select_item_prev_index)
                {
                    y_scale_combobox.SelectedIndex = select_item_prev_index;
                }
            }
        }
    }


    void AveGraph_Cfg_Changed(CCF_Config cfg)
    {
        // Turning the average graph off empties every series whose name contains AveSeries but
        // keeps the series and their tags. Series_Scroller_Add_YValue stops feeding them while it
        // stays off.
        if(cfg.ave_graph.enabled == false)
        {
            foreach(Series series in this.chart.Series)
            {
                string name = series.Name;
                if(name.Contains("AveSeries") == true)
                {
                    series.Points.Clear();
                }
            }
        }
    }
    #endregion Config File Callback Events



    //===== Series ===========================================================
    #region Series
    public void Series_Add
    (
        string series_name, 
        CF_SERIES_MODE series_mode,
        SeriesChartType chart_type,         
        Color colour,
        ChartDashStyle line_style,
        MarkerStyle marker_style,
        AxisType y_axis_type,
        CF_Y_ALLOW_AUTOSCALE y_allow_autoscale,
        string annotation_text_format
    )
    {
        status_log.Add("Series_Add() - " + series_name);

        // The series and its average companion are created or reused by name, styled, then tagged.
        // Any exception is logged, and the setup steps after it are skipped.
        try
        {
            //
            // Setup Primary Parent Series ...
            //
            Series parent = Series_Add(series_name);
            parent.ChartArea = "MainChartArea"; //from documentation?
            parent.LegendText = series_name; //set to default
            parent.ChartType = chart_type;
            parent.Color = colour;
            parent.BorderDashStyle = line_style;
            parent.MarkerStyle = marker_style;
            parent.MarkerSize = 3;
            parent.MarkerColor = colour;
            parent.YAxisType = y_axis_type;
            // Each series gets its own Custom_RectAnnotation, built with the same mode and text
            // format, which is then handed to its tag.
            Custom_RectAnnotation parent_annotation = new Custom_RectAnnotation(parent.Name, chart, parent, series_mode, annotation_text_format);
  
            //
            // Setup Average Series ...
            //          
            Series ave = Series_Add(series_name + "-AveSeries");
            // The -AveSeries suffix is what the highlight code and AveGraph_Cfg_Changed look for.
            // The average is hidden from the legend and drawn dotted, in the parent colour passed
            // through Colour_AdjustOpacity.
            ave.IsVisibleInLegend = false;            
            ave.ChartType = SeriesChartType.Line;
            Color ave_colour = Utils.Colour_AdjustOpacity(colour, 50); 
            ave.Color = ave_colour;
            ave.BorderDashStyle = ChartDashStyle.Dot;
            Custom_RectAnnotation ave_annotation = new Custom_RectAnnotation(ave.Name, chart, ave, series_mode, annotation_text_format);

            // Setup Config...
            AveSeries_Tag ave_tag = new AveSeries_Tag(series_mode, ave_annotation);
            ave.Tag = ave_tag;

            //
            // Setup Tags and Store Config...
            //
            Color chart_marker_colour = parent.MarkerColor;

            // The parent tag keeps the default marker colour and size, which
            // Series_DataPoint_Highlight_ClearAll restores, plus the autoscale permission and the
            // average series.
            ParentSeries_Tag parent_tag = new ParentSeries_Tag
            (
                series_mode,
                chart_marker_colour,
                parent.MarkerSize,                
                y_allow_autoscale,
                parent_annotation,                
                ave
            );
            parent.Tag = parent_tag;

            // Refreshes the focus list so the new series and its average can be chosen.
            Series_FocusCombobox_Update();
        }
        catch(Exception exc)
        {
            status_log.Add("ERROR - (" + exc.Message + ")");
        }
    }


    Series Series_Add(string series_name)
    {
        // An existing series with this name is reused instead of a duplicate being added, so
        // calling Series_Add again restyles the same series.
        Series series = this.chart.Series.FindByName(series_name);
        if(series == null)
        {
            series = this.chart.Series.Add(series_name);
        }
        series.Name = series_name;
        return series;
    }


    void Series_AddDummySeries()
    {
        // Added only once. Series_Remove_All removes it with the rest and then calls back here to
        // put it back.
        if(chart.Series.FindByName("DummySeries") == null)
        {
            chart.Series.Add("DummySeries");
            
            //
            // Need to add a datapoint, otherwise Chart won't draw to the trend parsers, etc...
            chart.Series["DummySeries"].Points.AddXY(0, 0);
            // The point is marked empty so it occupies the series without being drawn as a value.
            chart.Series["DummySeries"].Points[0].IsEmpty = true;
            chart.Series["DummySeries"].IsVisibleInLegend = false;
        }
    }


    /// <summary>
    /// New values go in at index 0, so the newest point is first. Once the count reaches
    /// AxisX.Maximum, the oldest (last) points are dropped before inserting. For example, with
    /// Maximum 100 the count stays at 100.
    /// </summary>
    void Series_Scroller_Insert_YValue(Series series, float y_value)
    {
        //
        // Remove last datapoint (chart will not draw more points then axis dictates...)
        //
        if(series.Points != null)
        {
            // The loop trims until there is room for one more point. If AxisX.Maximum drops from
            // 100 to 50 while 100 points are held, 51 are removed here and the insert brings the
            // count to 50.
            while(series.Points.Count > 0 && series.Points.Count >= chart_area.AxisX.Maximum)
            {
                series.Points.RemoveAt(series.Points.Count - 1);
            }
        }
        

        //
        // Insert new datapoint at start...
        //
        series.Points.InsertY(0, y_value);
    }


    void Series_Scroller_Update_Average(Series parent_series)
    {
        float value_sum = 0;        
        // Sums from the newest point, checking the count after each add. With samples 3, the
        // points at indexes 0 to 3 are summed and divided by 4.
        int send_size = Convert.ToInt32(chart_cfg_form.Config_Get().ave_graph.samples); 
        int send_size_count = 0;
        foreach(DataPoint dp in parent_series.Points)
        {
            value_sum += Convert.ToSingle(dp.YValues[0]);
            if(send_size_count++ >= send_size)
                break;
        }
        
        // The quotient goes into the average series through the same scroller insert, so it is
        // trimmed to AxisX.Maximum like its parent.
        Series ave_series = ((ParentSeries_Tag) parent_series.Tag).ave_series;
        Series_Scroller_Insert_YValue(ave_series, value_sum / send_size_count);

        AveSeries_Tag ave_series_tag = (AveSeries_Tag) ave_series.Tag;
        // Like its parent, the average shows its live label only while it is the focused series.
        if(ave_series == series_focus_combobox.Tag) //annotation attached to focused series...
        {
            ave_series_tag.live_label.Annotation_Scroller_Update();
        }
        else
        {
            ave_series_tag.live_label.Annotation_Hide();
        }

    }
    
    
    void Series_Scroller_Update_YScale_Auto(CCF_YScale_Item y_scale_item)
    {         
        // Min and max start at the opposite extremes so the first sample replaces them.
        float data_min = float.MaxValue;
        float data_max = float.MinValue;

        float ave_min = float.MaxValue;
        float ave_max = float.MinValue;

        float band = y_scale_item.Band_GetFloat();
        int samples = y_scale_item.Samples_GetInt();
        
        // Samples are capped to AxisX.Maximum, which is also the most points a scrolling series
        // holds.
        if(samples > chart_area.AxisX.Maximum) samples = (int) chart_area.AxisX.Maximum;
                
        // A change of band or samples in the chosen item forces a rescale on this call.
        if(y_scale_auto.prev_band_cfg != band || y_scale_auto.prev_samples_cfg != samples)
        {
            y_scale_auto.update_needed = true;
            y_scale_auto.prev_band_cfg = band;
            y_scale_auto.prev_samples_cfg = samples;
        }

        // Only parent series that allow autoscale are scanned, together with their average series.
        // data_min and data_max cover the first samples points of each, which are the newest;
        // ave_min and ave_max cover all points.
        foreach(Series series in this.chart.Series)
        {
            ParentSeries_Tag tag = series.Tag as ParentSeries_Tag;
            if(tag != null)
            {
                if(tag.y_allow_autoscale == CF_Y_ALLOW_AUTOSCALE.ENABLED)
                {
                    int samples_count = 0;
                    foreach(DataPoint dp in series.Points)
                    {
                        if(samples_count < samples)
                        {
                            data_min = Math.Min(data_min, Convert.ToSingle(dp.YValues[0]));
                            data_max = Math.Max(data_max, Convert.ToSingle(dp.YValues[0]));
                        }                        

                        ave_min = Math.Min(ave_min, Convert.ToSingle(dp.YValues[0]));
                        ave_max = Math.Max(ave_max, Convert.ToSingle(dp.YValues[0]));

                        samples_count++;
                    }

                    int samples_count_ave = 0;
                    foreach(DataPoint dp in tag.ave_series.Points)
                    {
                        if(samples_count_ave < samples)
                        {
                            data_min = Math.Min(data_min, Convert.ToSingle(dp.YValues[0]));
                            data_max = Math.Max(data_max, Convert.ToSingle(dp.YValues[0]));
                        }

                        ave_min = Math.Min(ave_min, Convert.ToSingle(dp.YValues[0]));
                        ave_max = Math.Max(ave_max, Convert.ToSingle(dp.YValues[0]));


                        samples_count_ave++;
                    }
                }
            }
        }


        // check if bounds have been reached...
        double band_slop_min = Math.Abs(y_scale_auto.y_min * 0.01f);
        // A 1 percent margin inside the current limits triggers expansion. With y_min -100 and
        // y_max 200 the thresholds are -99 and 198, so data at or beyond either one rescales.
        float band_slop_min_reverse = (float) (y_scale_auto.y_min + band_slop_min);

        float band_slop_max = (float) Math.Abs(y_scale_auto.y_max * 0.01f);
        float band_slop_max_reverse = y_scale_auto.y_max - band_slop_max;
        
        //
        // do expansion of the band if not enough slop...
        //
        if(data_min <= band_slop_min_reverse || data_max >= band_slop_max_reverse)
        {
            y_scale_auto.update_needed = true;
            status_log.Add("Need to Expand Y band...");
        }

        //
        // do shrinking of the band else too much slop...
        // Note - shrink only ~1/3 as often as the x-axis length limit - from user event...
        //
        if(++y_scale_auto.shrink_check_rate >= chart_area.AxisX.Maximum / 3)
        {
            // This runs once every AxisX.Maximum / 3 calls (34 calls after a reset when Maximum is
            // 100). The gap between each data extreme and its current limit is compared with the
            // band, and a gap larger than the band on either side rescales to a tighter range.
            float band_new_min = (float) (y_scale_auto.y_max - data_max);
            float band_new_max = (float) (data_min - y_scale_auto.y_min);
            if(band_new_min > band || band_new_max > band)
            {
                y_scale_auto.update_needed = true;
                status_log.Add("Need to Shrink Y band...");
            }
            y_scale_auto.shrink_check_rate = 0; //reset loop..
        }


        //
        // update band if need...
        //
        if(y_scale_auto.update_needed == true)
        {
            // The new range is the data extremes widened by the band. Data from 10 to 50 with band
            // 5 gives 5 to 55, which is passed to Y_Axis_Scale.
            y_scale_auto.y_min = (float) (data_min - band);
            y_scale_auto.y_max = (float) (data_max + band);
            Y_Axis_Scale(y_scale_auto.y_min, y_scale_auto.y_max);

            status_log.Add("");
            status_log.Add("Series_Scroller_Update_YScale_Auto(...)");
            status_log.Add(string.Format("Data min({0:F1}) max({1:F1})", data_min, data_max));
            status_log.Add(string.Format("Y    min({0:F1}) max({1:F1})", y_scale_auto.y_min, y_scale_auto.y_max));
            
            // Clearing the flag means only a config change, a limit breach or a shrink check
            // triggers the next rescale.
            y_scale_auto.update_needed = false;
        }

        return;        
    }


    int YScale_MajorTickmark_Calc(float min, float max)
    {
        // Ranges of 10 or less keep a tick of 1. Larger ranges step the tick through 1 to 10, 20
        // to 100, 200 to 1000 and so on until at most 10 ticks fit. A range of 250 gives 30:
        // 250/20 = 12.5 is still too many, while 250/30 is about 8.3.
        int major_tick = 1;

        double range = max - min;
        if(range > 10)
        {
            while(range / major_tick > 10)
            {
                if(major_tick < 10) major_tick++;
                else if(major_tick < 100) major_tick += 10;                
                else if(major_tick < 1000) major_tick += 100;                
                else if(major_tick < 10000) major_tick += 1000;                
                else if(major_tick < 100000) major_tick += 10000;                
                else if(major_tick < 1000000) major_tick += 100000;                
                else if(major_tick < int.MaxValue - 1000000) major_tick += 1000000;
                else break;                
            }
        }
        
        return major_tick;
    }


    int YScale_MajorTick_LookupNextOption(int major_tick)
    {
        // Follows the same ladder as YScale_MajorTickmark_Calc, one step up from the given value:
        // 7 gives 8, 30 gives 40 and 500 gives 600. From 1,000,000 up it returns 1.
        if(major_tick < 10) return major_tick + 1;
        else if(major_tick < 100) return major_tick + 10;                
        else if(major_tick < 1000) return major_tick + 100;                
        else if(major_tick < 10000) return major_tick + 1000;                
        else if(major_tick < 100000) return major_tick + 10000;                
        else if(major_tick < 1000000) return major_tick + 100000;
        else return 1;
    }


    float YScale_MinorTick_Calc(int major_tick)
    { 
        float minor_tick_multiplier;

        
        //
        // determine base step type...
        //
        int multiplier_step = 1;
        // The tick is divided by 10 until one digit is left, and the removed power of ten is kept
        // in multiplier_step. So 30 becomes 3 with step 10, and 200 becomes 2 with step 100.
        if(major_tick >= 10)
        {
            while(major_tick >= 10)
            {
                major_tick = major_tick / 10;
                multiplier_step = multiplier_step * 10;
            }
        }
                
        
        // The leading digit picks a fraction of the step: 30 gives 0.5 × 10 = 5, 200 gives 0.5 ×
        // 100 = 50, and 1 gives 0.2. A tick below 1 leaves a digit outside 1 to 9 and falls to the
        // default of 0.2.
        switch(major_tick) //major_tick now reduced to base...
        {
            case 1:
            {
                minor_tick_multiplier = 0.2f;
                break;
            }
            case 2:
            {
                minor_tick_multiplier = 0.5f;
                break;
            }
            case 3:
            {
                minor_tick_multiplier = 0.5f;
                break;
            }
            case 4:
            {
                minor_tick_multiplier = 1.0f;
                break;
            }
            case 5:
            {
                minor_tick_multiplier = 1.0f;
                break;
            }
            case 6:
            {
                minor_tick_multiplier = 1.0f;
                break;
            }
            case 7:
            {
                minor_tick_multiplier = 1.0f;
                break;
            }
            case 8:
            {
                minor_tick_multiplier = 2.0f;
                break;
            }
            case 9:
            {
                minor_tick_multiplier = 3.0f;
                break;
            }
            default:
            {
                return 0.2f;
            }
        }//switch...

        return (float) multiplier_step * minor_tick_multiplier;
    }


    void Y_Axis_Scale(float min, float max)
    {
        status_log.Add("");
        status_log.Add(string.Format("Y_Axis_Scale({0:F2}, {1:F2})", min, max));
        
        // An inverted range is replaced by -100 to 100 rather than drawn backward.
        if(min > max)
        {
            min = -100;
            max = 100;
        }
     
        // Tick sizes come from the unrounded limits, and the limits are then widened to whole
        // numbers, so 2.4 to 7.6 is shown as 2 to 8.
        int major_interval = YScale_MajorTickmark_Calc(min, max);
        status_log.Add("major_interval = " + major_interval);
        
        float minor_interval = YScale_MinorTick_Calc(major_interval);
        status_log.Add(string.Format("minor_interval = {0:F1}", minor_interval));        

        min = (float) Math.Floor(min);
        max = (float) Math.Ceiling(max);

        chart_area.AxisY.Minimum = min;
        chart_area.AxisY.Maximum = max;
        // Crossing at the minimum keeps the X axis at the bottom of the plot.
        chart_area.AxisY.Crossing = min;

        chart_area.AxisY.MinorGrid.Interval = minor_interval;
        chart_area.AxisY.MinorTickMark.Interval = minor_interval;

        chart_area.AxisY.MajorGrid.Interval = major_interval;
        chart_area.AxisY.MajorTickMark.Interval = major_interval;
        chart_area.AxisY.MajorTickMark.IntervalOffset = major_interval;
        chart_area.AxisY.Interval = major_interval;

        //
        // Now need to adjust so a y-label falls on 0 (if in y-band)
        //
        if(min < 0)
        {
            //increment where zero is...
            int step_count = (int) (min / major_interval);
            // The offset moves the first label from min up to the next multiple of the interval,
            // so 0 lands on a label. With min -25 and interval 10, step_count is 2 and the offset
            // is 25 - 20 = 5, so labels fall at -20, -10, 0 and so on.
            step_count = (int) Math.Abs(step_count);      
            double offset = Math.Abs(min) - (major_interval * step_count);
            chart_area.AxisY.IntervalOffset = offset; 
        }
        else
        {
            // With a non-negative minimum, labels start at min itself.
            chart_area.AxisY.IntervalOffset = 0; 
        }
        status_log.Add(String.Format("IntervalOffset = {0:F1}", chart_area.AxisY.IntervalOffset));
    }
    #endregion Series    



    //====== Form Events =====================================================
    void Form_Closing(object sender, FormClosingEventArgs e)
    {
        // A close by the user only hides the form, so its state survives; application exit and
        // shutdown are not held up. Settings are saved from Dispose, not here.
        e.Cancel = e.CloseReason == CloseReason.UserClosing;
        form.Hide();
    }


    //====== Initialization ==================================================
    void Gui_Create()
    {
        // Form
        Custom_Form custom_form = new Custom_Form(new Size(600, 400), new Size(3840, 2160));
        form = custom_form;
        form.Name = name;
        form.Text = name;
        form.FormClosing += new FormClosingEventHandler(Form_Closing);

        // Form TableLayout
        main_tlp = new Custom_TableLayoutPanel(form, 4, 3);
        // Row 0 is the header, row 1 the chart, row 2 the X-axis title and row 3 the footer.
        main_tlp.Custom_Row_AdjustSizes(new Custom_Tlp_Size_Item(0, SizeType.Absolute, 30),
                                        new Custom_Tlp_Size_Item(1, SizeType.Percent, 100),
                                        new Custom_Tlp_Size_Item(2, SizeType.Absolute, 22),
                                        new Custom_Tlp_Size_Item(3, SizeType.Absolute, 32));
        // Columns 0 and 2 hold the left and right Y-axis titles. They stay 0 wide until
        // Y_Axis_Config gives a title to that side.
        main_tlp.Custom_Col_AdjustSizes(new Custom_Tlp_Size_Item(0, SizeType.Absolute, 0),
                                        new Custom_Tlp_Size_Item(1, SizeType.Percent, 100),
                                        new Custom_Tlp_Size_Item(2, SizeType.Absolute, 0));

        // --- header: Y-scale choice and the series in focus ---
        header_panel            = new Custom_Panel(main_tlp, 0, 0, 1, 3);
        y_scale_label           = new Custom_Label("Y-Scale", header_panel, 6, 7);
        y_scale_combobox        = new Custom_ComboBox("y_scale_combobox", header_panel, 280, 64, 3);
        series_focus_label      = new Custom_Label("Series Focus", header_panel, 360, 7);
        series_focus_combobox   = new Custom_ComboBox("series_focus_combobox", header_panel, 200, 450, 3);
        // Both comboboxes share one handler, which tells them apart by sender.
        y_scale_combobox        .SelectedIndexChanged += new EventHandler(On_AnyComboBox_SelectedIndexChanged);
        series_focus_combobox   .SelectedIndexChanged += new EventHandler(On_AnyComboBox_SelectedIndexChanged);

        // --- chart, with the axis titles round it ---
        chart = new Chart();
        chart.Name = "chart";
        chart.Dock = DockStyle.Fill;
        chart.Margin = new Padding(0);
        // The chart fills the middle cell, with the Y titles in columns 0 and 2 of the same row
        // and the X title below.
        main_tlp.Controls.Add(chart, 1, 1);

        chart_area = new ChartArea();
        // Other methods look the area up by this name or use the chart_area field; both refer to
        // the same object.
        chart_area.Name = "MainChartArea";
        chart.ChartAreas.Add(chart_area);

        legend = new Legend();
        legend.Name = "MainLegend";
        // The legend is docked above the chart area but drawn outside it, in a single row.
        legend.DockedToChartArea = "MainChartArea";
        legend.Docking = Docking.Top;
        legend.Alignment = StringAlignment.Center;
        legend.IsDockedInsideChartArea = false;
        legend.LegendStyle = LegendStyle.Row;
        chart.Legends.Add(legend);

        y_axis_left_label       = new Custom_Label("", main_tlp, 1, 0, 1, 1, ContentAlignment.MiddleCenter);
        y_axis_right_label      = new Custom_Label("", main_tlp, 1, 2, 1, 1, ContentAlignment.MiddleCenter);
        y_axis_left_label       .Custom_LabelIsVertical();
        y_axis_right_label      .Custom_LabelIsVertical();
        // The Y titles stay hidden until Y_Axis_Config sets one.
        y_axis_left_label       .Visible = false;
        y_axis_right_label      .Visible = false;
        x_axis_label            = new Custom_Label("", main_tlp, 2, 1, 1, 1, ContentAlignment.MiddleCenter);

        // --- footer: config, status log and the debug value entry ---
        footer_panel            = new Custom_Panel(main_tlp, 3, 0, 1, 3);
        cfg_show_button         = new Custom_Button("Config", footer_panel, 80, new Point(6, 4));
        log_show_button         = new Custom_Button("Status Log", footer_panel, 90, new Point(92, 4));
        debug_textbox           = new Custom_TextBox(footer_panel, 80, new Point(200, 5), MULTILINE.NO);
        debug_button            = new Custom_Button("Debug", footer_panel, 70, new Point(286, 4));
        cfg_show_button         .Click += new EventHandler(On_AnyButtonClick);
        log_show_button         .Click += new EventHandler(On_AnyButtonClick);
        debug_button            .Click += new EventHandler(On_AnyButtonClick);

        // Resume Layouts
        header_panel.Custom_ResumeLayout();
        footer_panel.Custom_ResumeLayout();
        main_tlp.Custom_ResumeLayout();
        custom_form.Custom_ResumeLayout();

        // Runs last, because X_Axis_Config writes x_axis_label, which is created above.
        ChartArea_StartupDefaults();
    }


    public ChartForm(string _name)
    {
        name = _name;
        status_log = new StatusLog(_name, 200);
        utils = new Utils();
        
        // The GUI is built first because the config callback and Config_Load write into its
        // controls.
        Gui_Create();
        // y_scale_auto must exist before Config_Load. Applying the config can select a Y-scale
        // item, and its SelectedIndexChanged runs the auto-scale check that reads this object.
        y_scale_auto = new YScale_Auto();

        chart_cfg_form = new ChartConfigForm(name); //no cfg in file anymore
        // Later saves in the config form also come back through CallBackFromChild.
        chart_cfg_form.callback_parent_event.add_EventHandler(CallBackFromChild);

        chart.MouseDown += new MouseEventHandler(this.On_MouseDown);
        chart.MouseUp += new MouseEventHandler(this.On_MouseUp);
        chart.MouseMove += new MouseEventHandler(this.On_MouseMove);
        chart.Paint += new PaintEventHandler(On_ChartPaint);
        chart.MouseWheel += new MouseEventHandler(On_MouseWheel);
        
        // Config_Load runs after every handler is wired, so the loaded settings reach the chart
        // through the normal change events.
        cfg_file = new ConfigFile(name);
        Config_Load(); //setup the chart gui...

        utils.Control_DoubleBuffering_Enable(form);
        utils.Control_DoubleBuffering_Enable(chart);
        utils.Control_DoubleBuffering_Enable(chart_area);
    }


    #region Dispose
    protected virtual void Dispose(bool disposing)
    {
        if(disposing)
        {
            // Settings are saved before cfg_file and the form are disposed, because the save reads
            // the form and writes through cfg_file.
            Config_Save(); //write out gui changes when done..

            cfg_file?.Dispose();
            utils?.Dispose();
            status_log?.Dispose();
            chart_cfg_form?.Dispose();
            cfg_show_button?.Dispose();
            chart?.Dispose();
            chart_area?.Dispose();
            debug_button?.Dispose();
            debug_textbox?.Dispose();
            footer_panel?.Dispose();
            form?.Dispose();
            header_panel?.Dispose();
            log_show_button?.Dispose();
            main_tlp?.Dispose();
            series_focus_combobox?.Dispose();
            series_focus_label?.Dispose();
            x_axis_label?.Dispose();
            y_axis_left_label?.Dispose();
            y_axis_right_label?.Dispose();
            y_scale_combobox?.Dispose();
            y_scale_label?.Dispose();
        }
    }
     
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    #endregion Dispose

    
    //===== Public Interface  ================================================
    public void Gui_Show()
    {
        // BringToFront raises a window that was hidden or behind others.
        form.Show();
        form.BringToFront();
    }


    public void Gui_Hide()
    {
        form.Hide();
    }

    
    //
    // --- X Axis ---
    //
    public void X_Axis_Config(string x_title, float min, float max, float major_interval, float minor_interval, CF_X_AXIS_DATA_TYPE x_data_type, DateTimeIntervalType interval_type, CF_CHART_DIRECTION direction)
    {
        // The X range also sets how many points a scrolling series keeps and how often the auto
        // Y-scale checks for shrinking, since both read AxisX.Maximum.
        x_axis_data_type = x_data_type;
        x_axis_label.Text = x_title;

        Axis axis = chart_area.AxisX;
        axis.Minimum = min;
        axis.Maximum = max;
        axis.IntervalType = interval_type;
        // Scrolling series insert their newest point at index 0, so RIGHT_TO_LEFT reverses the
        // axis: the newest point is on the right and older ones move left.
        axis.IsReversed = (direction == CF_CHART_DIRECTION.RIGHT_TO_LEFT);

        // --- major-grid, major-ticks and labels ---
        axis.Interval = major_interval;
        axis.MajorGrid.Enabled = true;
        axis.MajorGrid.Interval = major_interval;
        axis.MajorGrid.LineColor = Utils.Colour_FromRgb(220, 220, 220);
        axis.MajorTickMark.Enabled = true;
        axis.MajorTickMark.Interval = major_interval;

        // --- minor-grid and minor-ticks (the minor step is also the panning step) ---
        axis.MinorGrid.Enabled = true;
        axis.MinorGrid.Interval = minor_interval;
        axis.MinorGrid.LineColor = Utils.Colour_FromRgb(240, 240, 240);
        axis.MinorTickMark.Enabled = true;
        axis.MinorTickMark.Interval = minor_interval;

        chart.Invalidate();
    }


    //
    // --- Y Axis ---
    //    
    public void Y_Axis_Config_Clear()
    {
        // Hides both Y axes; Y_Axis_Config turns each one back on.
        chart_area.AxisY.Enabled = AxisEnabled.False;
        chart_area.AxisY2.Enabled = AxisEnabled.False;
    }



    public void Y_Axis_Config(string y_title, AxisType y_axis_type, string label_format, CCF_Config cfg_to_import)
    {
        // Passes the title, axis type and format to the three-argument overload.
        Y_Axis_Config(y_title, y_axis_type, label_format);
    }
    
    
    public void Y_Axis_Config(string y_title, AxisType y_axis_type, string label_format)
    {
        const bool TRUE = true;

        Axis axis;
        bool use_left_axis; //if this is false -> use the right axis...
        // The primary axis title goes left and the secondary title right, and the two are swapped
        // when the X axis is reversed.
        if(y_axis_type == AxisType.Primary)
        {
            use_left_axis = (chart_area.AxisX.IsReversed == TRUE) ? false : true; 
            axis = chart_area.AxisY;
        }
        else
        {
            use_left_axis = (chart_area.AxisX.IsReversed == TRUE) ? true : false;
            axis = chart_area.AxisY2;
        }


        if(use_left_axis == true)
        {
            y_axis_left_label.Text = y_title;
            y_axis_left_label.Visible = true;
            // Widening the column from 0 to 26 pixels reveals the title cell.
            main_tlp.ColumnStyles[0].Width = 26.0F;
        }
        else
        {
            y_axis_right_label.Text = y_title;
            y_axis_right_label.Visible = true;
            main_tlp.ColumnStyles[2].Width = 26.0F;
        }
        // The label format is applied to whichever axis was chosen above.
        axis.LabelStyle.Format = label_format;

            
        //
        // ---- SECONDARY MINOR (Tick + Grid) ----
        //        
        axis.IsStartedFromZero = false; //otherwise new dordaTo units min's are always >= 0
        // The axis is enabled here. Y_Axis_Scale sets limits and intervals for the primary axis
        // only.
        axis.Enabled = AxisEnabled.True;


        // --- minor-grid and minor-ticks ---
        axis.MinorGrid.Enabled = true;
        axis.MinorGrid.LineColor = Utils.Colour_FromRgb(240, 240, 240);
        axis.MinorTickMark.Size = 0.7F;
        axis.MinorTickMark.Enabled = true;



        // --- major-grid and major-ticks...
        axis.MajorGrid.Enabled = true;
        axis.MajorGrid.LineColor = Utils.Colour_FromRgb(220, 220, 220);
        axis.MajorTickMark.Enabled = true;                                                                              
    }
    
    //        
    // --- CHART SERIES ---
    //
    public void Series_Clear(string series_name)
    {
        // Only the points are cleared; the series, its styling and its tag stay.
        if( (chart.Series != null) && (chart.Series.Count > 0) && (chart.Series[series_name] != null) )
        {                        
            chart.Series[series_name].Points.Clear();            
        }
    }


    /// <summary>
    /// The newest value of a scrolling series goes in first (see Series_Scroller_Insert_YValue).
    /// Then its average follows when the average graph is on, the live label shows only for the
    /// focused series, and an Auto Y-scale choice is re-checked.
    /// </summary>
    public void Series_Scroller_Add_YValue(string series_name, float y_value)
    {
        // A missing series is logged and ignored rather than thrown.
        Series series = chart.Series.FindByName(series_name);
        if(series == null)
        {
            status_log.Add("ERROR - Series_Scroller_Add_YValue() - no series " + series_name);
            return;
        }

        Series_Scroller_Insert_YValue(series, y_value);

        // The average setting is reread from the config form on each call, so toggling it applies
        // from the next value.
        if(chart_cfg_form.Config_Get().ave_graph.enabled == true)
        {
            Series_Scroller_Update_Average(series);
        }

        ParentSeries_Tag parent_tag = (ParentSeries_Tag) series.Tag;
        // Only the focused series keeps its live label visible; every other series hides its label
        // on each update.
        if(series == series_focus_combobox.Tag) //annotation attached to focused series...
        {
            parent_tag.live_label.Annotation_Scroller_Update();
        }
        else
        {
            parent_tag.live_label.Annotation_Hide();
        }

        List<CCF_YScale_Item> yscale_list = (List<CCF_YScale_Item>) y_scale_combobox.Tag;
        int index_selected = y_scale_combobox.SelectedIndex;
        // The Auto check runs only when the Tag list exists and an Auto item is selected.
        if(yscale_list != null && index_selected != -1 && yscale_list[index_selected].type == CHART_SCALE_TYPE.AUTO)
        {
            Series_Scroller_Update_YScale_Auto(yscale_list[index_selected]);
        }

        chart.Invalidate();
    }


    /// <summary>
    /// A static series keeps its points at their own X values, in the order added.
    /// </summary>
    public void Series_Static_Add_XYValue(string series_name, double x_value, double y_value)
    {
        chart.Series[series_name].Points.AddXY(x_value, y_value);
    }


    public void Series_Remove(string series_name)
    {
        Series series = chart.Series.FindByName(series_name);
        if(series != null)
        {
            // A disposable tag is disposed before the series goes, and then the tag reference is
            // dropped.
            IDisposable idisp = series.Tag as System.IDisposable;
            if(idisp != null)
            {
                idisp.Dispose();
            }

            series.Tag = null;
            series.Points.Clear();
            this.chart.Series.Remove(series);
        }
        // The focus list is rebuilt even when no series matched.
        Series_FocusCombobox_Update();
    }
    
    
    public void Series_Remove_All()
    {
        if( (chart.Series != null) && (chart.Series.Count > 0) && (chart.Series.Count > 0) )
        {
            // Note is that StatusSeries - remove automatically resets status to defualt OK...
            do
            {               
                // Removes the first series over and over until none are left, DummySeries
                // included.
                Series_Remove(this.chart.Series[0].Name);
            }
            while(chart.Series.Count > 0);
        }

        Series_AddDummySeries(); //can't have any SeriesCollection empty or chart won't show...
    }


    public void WallpaperImage_Set(Image image)
    {
        status_log.Add("WallpaperImage_Set()");

        ChartArea chartArea = chart.ChartAreas["MainChartArea"];        
        // The back image is cleared first, so a null image removes any wallpaper.
        chartArea.BackImage = string.Empty; //important to initialize |speculative hack...

        if(image != null)
        {
            string temp_path = Path.GetTempPath();
            temp_path += "Priledor\\dordaTo\\";
            temp_path += "ChartForm\\";
            temp_path += name;
            temp_path += "\\BackgroundImage_Set\\";
            Utils_File.Directory_Create(temp_path);
            // Each call writes a new PNG with a GUID name into a folder under the user's temp
            // path, and the chart area loads its back image from that file.
            string filename = temp_path + Guid.NewGuid().ToString() + ".png";
            image.Save(filename, ImageFormat.Png);
            
            chartArea.BackImage = filename;
            chartArea.BackImageWrapMode = ChartImageWrapMode.Scaled;
            chartArea.BackColor = Color.Transparent;

            // The image passed in is disposed here, so the caller must not use it afterwards.
            image.Dispose();
        }
    }


    public void Series_DataPoint_Highlight_ClearAll(string series_name)
    {        
        // Resets every point to the marker size and colour that Series_Add stored in the parent
        // tag, and removes point labels.
        ParentSeries_Tag parent_tag = (ParentSeries_Tag) (chart.Series[series_name].Tag);

        foreach(DataPoint dp in chart.Series[series_name].Points)
        {
            dp.Label = "";
            dp.MarkerSize = parent_tag.marker_default_size;
            dp.MarkerColor = parent_tag.marker_default_colour;
            dp.IsValueShownAsLabel = false;
        }
    }
    
    
    public void StripLine_AddY(string line_name, float y_position, Color color)
    {
        StripLine y_stripline = null;


        //requested line name exists?
        foreach(StripLine line in chart.ChartAreas["MainChartArea"].AxisY.StripLines)        
        {
            // Lines are matched by the name kept in Tag, so a second call with the same name moves
            // and recolours that line instead of adding another.
            if(line.Tag != null && line.Tag.ToString() == line_name)
            {
                y_stripline = line;
                break;
            }
        }


        //CASE 2 - line name doesn't exist...
        if(y_stripline == null)
        {
            y_stripline = new StripLine();
            y_stripline.Tag = line_name;
            chart.ChartAreas["MainChartArea"].AxisY.StripLines.Add(y_stripline);
        }


        //update param's...
        y_stripline.BorderColor = color;
        y_stripline.IntervalOffset = y_position;
        // Interval 0 and StripWidth 0 make it a single dashed line at y_position.
        y_stripline.Interval = 0;
        y_stripline.StripWidth = 0;
        y_stripline.BorderDashStyle = ChartDashStyle.Dash;                
    }


    public void Debug_Spawn_All()
    {
        this.Gui_Show();
        // Opens the chart window and the config form together.
        chart_cfg_form.Gui_Show();
    }
}
