// Charts: the engineering graph from a dropped CSV file, the scrolling chart, and CSV's sections.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

public class ChartTests
{
    /// <summary>
    /// Searches the control tree depth first and returns the first Chart in Controls order,
    /// checking each child before its siblings that follow; returns null when the tree holds none.
    /// </summary>
    static Chart Chart_Find(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            Chart chart = (c as Chart) ?? Chart_Find(c);
            if (chart != null) return chart;
        }
        return null;
    }

    /// <summary>
    /// Files go into one shared temp folder, so writing the same name twice overwrites the earlier
    /// file; the full path is returned for loading.
    /// </summary>
    static string TempFile_Write(string name, params string[] lines)
    {
        string dir = Path.Combine(Path.GetTempPath(), "dordato-charttests");
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, name);
        File.WriteAllLines(path, lines);
        return path;
    }

    [Fact]
    public void EngGraph_CsvFile_GivesSeriesOnTheirAxes()
    {
        // Temp's last row ends in an empty cell, so it should get one point fewer than Pressure: 3
        // rows give 3 Pressure points but only 2 Temp points.
        string path = TempFile_Write("pump.csv",
            "[SECTION-CONFIG]", "chart_name=Pump test", "x_axis_series_name=Time", "x_axis_min=0", "x_axis_max=4",
            "[SECTION-YSERIESMETA]", "Pressure,Red,Primary", "Temp,Blue,Secondary",
            "[SECTION-SERIESDATA]", "Time,Pressure,Temp", "0,1.5,20", "1,1.7,21", "2,1.6,");

        using (var form = new EngGraphForm(new GlobalStruct { tool_name_full = "ChartTests EngGraph" }))
        {
            var flags = BindingFlags.NonPublic | BindingFlags.Instance;
            // The private handlers are invoked through reflection to drive the form as a dropped
            // file followed by a click on the update button, with no window shown.
            typeof(EngGraphForm).GetMethod("SrcFiles_Process", flags, null, new[] { typeof(string[]) }, null)
                .Invoke(form, new object[] { new[] { path } });
            var src_files = (List<EGD_Source_File>)typeof(EngGraphForm).GetField("src_files", flags).GetValue(form);
            EGD_Source_File esf = src_files.Find(f => f.path_and_filename == path);
            typeof(EngGraphForm).GetMethod("graph_update_button_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });

            // The chart is looked up inside the form built for this source file, since the test
            // holds no direct reference to it.
            Chart chart = Chart_Find(esf.chart_form.form);
            Series pressure = chart.Series["Pressure"];
            Series temp = chart.Series["Temp"];
            Assert.Equal(new[] { 0.0, 1, 2 }, pressure.Points.Select(p => p.XValue));
            Assert.Equal(new[] { 1.5, 1.7, 1.6 }, pressure.Points.Select(p => p.YValues[0]));
            Assert.Equal(AxisType.Primary, pressure.YAxisType);
            Assert.Equal(Color.Red.ToArgb(), pressure.Color.ToArgb());
            Assert.Equal(new[] { 20.0, 21 }, temp.Points.Select(p => p.YValues[0]));   // the empty cell is left out
            Assert.Equal(AxisType.Secondary, temp.YAxisType);
            Assert.Equal("Pump test", esf.chart_form.form.Text);
            esf.chart_form.Gui_Hide();
        }
    }

    [Fact]
    public void Scroller_DropsTheOldestPoint_AndTheAverageFollows()
    {
        string name = "ChartTests-Scroll";
        // The settings are saved under the chart name plus "-ChartConfig" before the ChartForm is
        // created, so the form reads them when it is built.
        using (var cfg = new ConfigFile(name + "-ChartConfig"))
        {
            cfg.WriteKeyBool("cfg_ave_enable_checkbox", true);
            cfg.WriteKeyStr("cfg_ave_samples_textbox", "1");    // averages the newest 2 points
            cfg.WriteKeyStr("cfg_y_scale_type0", "Auto");       // the Y axis follows the newest 4 points +/- 5
            cfg.WriteKeyStr("cfg_y_scale_min_0", "5");
            cfg.WriteKeyStr("cfg_y_scale_samples0", "4");
            cfg.SaveToFile();
        }

        using (var cf = new ChartForm(name))
        {
            cf.X_Axis_Config("n", 0, 4, 1, 1, CF_X_AXIS_DATA_TYPE.NUMBER, DateTimeIntervalType.Number, CF_CHART_DIRECTION.RIGHT_TO_LEFT);
            cf.Series_Add("raw", CF_SERIES_MODE.SCROLL, SeriesChartType.FastLine, Color.Red, ChartDashStyle.Solid, MarkerStyle.Circle, AxisType.Primary, CF_Y_ALLOW_AUTOSCALE.YES, "{0}");
            // Six values go into an axis four wide, so only the newest four are kept, newest first
            // because the chart runs right to left.
            for (int v = 1; v <= 6; v++) cf.Series_Scroller_Add_YValue("raw", v);

            Chart chart = Chart_Find(cf.form);
            Assert.Equal(new[] { 6.0, 5, 4, 3 }, chart.Series["raw"].Points.Select(p => p.YValues[0]));
            // The oldest average still uses a value dropped from the raw series: after 1 to 6, the
            // last shown point is (3 + 2) / 2 = 2.5, not 3.
            Assert.Equal(new[] { 5.5, 4.5, 3.5, 2.5 }, chart.Series["raw-AveSeries"].Points.Select(p => p.YValues[0]));

            // Zoomed in to 2 points wide: the next value trims the series to the new width
            chart.ChartAreas[0].AxisX.Maximum = 2;
            // After the axis maximum is set to 2, adding 7 leaves only 7 and 6.
            cf.Series_Scroller_Add_YValue("raw", 7);
            Assert.Equal(new[] { 7.0, 6 }, chart.Series["raw"].Points.Select(p => p.YValues[0]));

            // A value past ten million rescales the Y axis without hanging
            Assert.True(Task.Run(() => cf.Series_Scroller_Add_YValue("raw", 3e7f)).Wait(10000));
        }
    }

    [Fact]
    public void Csv_SectionsAndColumns()
    {
        // DATA has a short last row, and TITLES has a one-cell row before a two-cell row, to test
        // padding in both directions.
        string path = TempFile_Write("sections.csv",
            "[SECTION-HEADER]", "version,7", "owner,lab",
            "[SECTION-DATA]", "t,a,b", "0,1,2", "1,3",
            "[SECTION-TITLES]", "names", "a,b");

        using (var csv = new CSV())
        {
            Assert.True(csv.Data_LoadFromFile(path));
            // Section names are matched without regard to case: "data" and "DATA" find the same
            // section.
            Assert.Equal(new[] { "1", "3" }, csv.Column_Get("data", 1, EXCLUDE_FIRST_ROW.YES));
            Assert.Equal(new[] { "b", "2", "" }, csv.Column_Get("DATA", 2, EXCLUDE_FIRST_ROW.NO));     // short row padded
            // Column 3 is past every row's width, so the result is null rather than a list of
            // empty strings.
            Assert.Null(csv.Column_Get("DATA", 3, EXCLUDE_FIRST_ROW.NO));
            Assert.Equal(3, csv.Columns_Get_All("DATA", CSV_DATA_HAS_HEADERS.YES).Count);
            Assert.Equal("lab", csv.HeaderValueKeySet_GetValue("owner", EXCLUDE_FIRST_ROW.NO));
            Assert.Equal(new[] { "", "b" }, csv.Column_Get("TITLES", 1, EXCLUDE_FIRST_ROW.NO));    // a wider later row

            // A section not in the file gives null for single columns and lines but an empty
            // dictionary, so callers must check each form differently.
            Assert.Null(csv.Column_Get("MISSING", 0, EXCLUDE_FIRST_ROW.NO));
            Assert.Null(csv.Lines_Get("MISSING", EXCLUDE_FIRST_ROW.NO));
            Assert.Empty(csv.Columns_Get_AsDictionary("MISSING", 0, 1, EXCLUDE_FIRST_ROW.NO));
        }
    }
}
