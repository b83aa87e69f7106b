using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

// The OLCS graph (tool 8100): the spring position from the sensor's two counts, the filters and the trip
// detector, and the jobs: playback of a graph CSV, and a live sensor stream (stand-in stubs/OlcsSensor on the
// pty pair /dev/ttyUSB15 <-> /tmp/ttyUSB15_dev) graphed with the filter on and captured to CSV. The capture
// folder "C:\OLCS_Graph_Data\Capture\" lands under Mono in C:/OLCS_Graph_Data/Capture/ below the working folder.
public class OlcsTests
{
    [Fact]
    public void Millimeters_FromCounts_FollowTheCubicAndClamp()
    {
        var raw = new Olcs_RawData();

        Assert.Equal(-1, raw.Calculate_Millimeters(500, 500));        // ratio -4 -> -1.49 mm, truncated
        Assert.Equal(294, raw.Calculate_Millimeters(1000, 0));        // clamped at ratio 668
        Assert.Equal(-294, raw.Calculate_Millimeters(0, 1000));
        Assert.Equal(-1, raw.Calculate_Millimeters(0, 0));            // no signal reads as equal counts
    }

    // 3 samples at 0, then a step to 1000
    static int[] Step_Response(int filter_type, int parameter1, int parameter2, int count)
    {
        var filter = new Olcs_FilterAlgo { parameter1 = parameter1, parameter2 = parameter2 };
        return Enumerable.Range(0, count).Select(i =>
        {
            filter.Process_NextSample(i < 3 ? 0 : 1000, filter_type);
            return filter.filtered_result;
        }).ToArray();
    }

    [Fact]
    public void Filter_EmaBandPass_StepRisesThenSettles()
    {
        int[] y = Step_Response(0, 5, 60, 200);                       // high pass EMA(0.60) - low pass EMA(0.05)
        Assert.Equal(new[] { 0, 0, 0, 550, 743, 794 }, y.Take(6));
        Assert.InRange(y[199], 0, 20);                                // whole-number EMAs settle a little off 0

        Assert.Equal(1000, Step_Response(0, 0, 100, 4)[3]);           // alpha high 100 = no filtering, alpha low 0 = no low pass
    }

    [Fact]
    public void Filter_HighPassOfWindowAverage_StepRampsThenDecays()
    {
        int[] y = Step_Response(1, 5, 95, 200);                       // window of 5, then y = 0.95 * (y + ave - previous ave)
        Assert.Equal(new[] { 0, 0, 0, 190, 370, 541, 703, 857, 814 }, y.Take(9));
        Assert.Equal(0, y[199]);
    }

    [Fact]
    public void TripDetector_TripsAfterTimePlusOneSamplesAtLevel_ClearsAfterCountDown()
    {
        var trip = new Olcs_TripAlgo { trip_level = 300, trip_time = 2 };
        string states = string.Concat(new[] { 299, 300, 400, 300, 301, 299, 0, 0, 500 }.Select(sample =>
        {
            trip.Process_NextSample(sample);
            return trip.trip_status ? "T" : "-";
        }));
        Assert.Equal("---TTTT--", states);      // trips on the 3rd sample >= level, clears on the 3rd below (timer 2 -> 0 first)
    }

    // ---- the jobs, on the form ----------------------------------------------------------------------

    const string TOOL = "OlcsTests";
    static string This_File([CallerFilePath] string path = "") => path;
    static readonly string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(This_File()), "../.."));

    static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);

    static void Ui_Wait(Func<bool> done, int timeout_ms)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.ElapsedMilliseconds < timeout_ms, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // The form shown on an STA thread with a WinForms context, as the program's UI thread
    static void Form_Run(Action<OlcsGraphForm> test)
    {
        Exception error = null;
        var thread = new Thread(() =>
        {
            try
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                using (var global_struct = new GlobalStruct { tool_name_full = TOOL })
                using (var form = new OlcsGraphForm(global_struct))
                {
                    form.Show();
                    test(form);
                }
            }
            catch (Exception ex) { error = ex; }
        });
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(60000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }

    static void Stop(OlcsGraphForm form)
    {
        var run_stop = Field<Button>(form, "run_stop_button");
        run_stop.PerformClick();
        Ui_Wait(() => run_stop.Enabled && run_stop.Text == "Run", 5000);
    }

    // The form's serial worker adds points while this reads: a read that meets a removal is taken again
    static double[] Newest(OlcsGraphForm form, string series, int count)
    {
        for (int attempt = 0; ; attempt++)
        {
            try { return Field<Chart>(form, "graph1").Series[series].Points.Take(count).Select(p => p.YValues[0]).ToArray(); }
            catch (ArgumentOutOfRangeException) when (attempt < 10) { Thread.Sleep(5); }
        }
    }

    [Fact]
    public void Job_PlaybackCsv_GraphsTheFileInALoop()
    {
        string csv = Path.Combine(Path.GetTempPath(), "OlcsTests_" + Guid.NewGuid().ToString("N") + ".csv");
        File.WriteAllLines(csv, new[] { "[SECTION-Header]", "OLCS Graphing v1", "[SECTION-Data]",
                                        "LH Ratio,RH Ratio,LH RawCount A,LH RawCount B,RH RawCount A,RH RawCount B,Left Min #,Left Max #,Right Min #,Right Max #",
                                        "100,0,10500,9500,0,0,0,0,0,0", "300,0,11500,8500,0,0,0,0,0,0", "500,0,12500,7500,0,0,0,0,0,0" });
        try
        {
            Form_Run(form =>
            {
                Field<ComboBox>(form, "input_channel_comboBox").SelectedIndex = 0;
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { csv }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
                typeof(OlcsGraphForm).GetMethod("OlcsGraphForm_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, drop });

                var chart = Field<Chart>(form, "graph1");
                Ui_Wait(() => chart.Titles["X Axis Title"].Text.EndsWith("of 3 (File will loop until you click Stop)") && Newest(form, "input", 7).All(y => y != 0), 10000);
                // The trip graph base box cleared while the file plays: the base is drawn at 0 (200 when tripped)
                Field<RichTextBox>(form, "trip_graph_y_textBox").Text = "";
                Ui_Wait(() => Newest(form, "tripped", 1)[0] <= 200, 5000);
                Stop(form);

                double[] input = Newest(form, "input", 6);
                Assert.Equal(new[] { 100.0, 300, 500 }, input.Take(3).OrderBy(y => y));
                Assert.Equal(input.Take(3), input.Skip(3));             // the file again, in order
                int[] mm = new[] { 10500, 11500, 12500 }.Select(a => new Olcs_RawData().Calculate_Millimeters(a, 20000 - a)).ToArray();
                Assert.Contains(Field<Label>(form, "spring_position_label").Text, mm.Select(m => string.Format("Spring position : {0:F2} mm", m / 100f)));
            });
        }
        finally { File.Delete(csv); }
    }

    [Fact]
    public void Job_LiveSerial_FilterOn_GraphsTripsAndCapturesCsv()
    {
        string capture_dir = Path.Combine(Environment.CurrentDirectory, "C:", "OLCS_Graph_Data", "Capture");
        bool c_drive_made = !Directory.Exists(Path.Combine(Environment.CurrentDirectory, "C:"));
        string comment = "OlcsTests " + Guid.NewGuid().ToString("N");
        File.Delete("/dev/ttyUSB15");
        var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=/dev/ttyUSB15 pty,raw,echo=0,link=/tmp/ttyUSB15_dev") { UseShellExecute = false });
        Process sensor = null;
        try
        {
            for (int i = 0; i < 50 && !File.Exists("/tmp/ttyUSB15_dev"); i++) Thread.Sleep(100);
            // The port the user picked last time (Serial Port button), kept in the serial driver's config
            using (var cfg = new ConfigFile(TOOL + " - SerDrv"))
            {
                cfg.WriteKeyStr("cfg_comport", "/dev/ttyUSB15");
                cfg.SaveToFile();
            }

            Form_Run(form =>
            {
                Field<ComboBox>(form, "data_source_comboBox").SelectedIndex = 0;
                Field<Button>(form, "defaults_button").PerformClick();  // EMA band pass 5, 60; trip level 200, 5 samples; trip graph base 1600
                Field<TextBox>(form, "comment_textBox").Text = comment;
                Field<Button>(form, "run_stop_button").PerformClick();
                // The sensor starts streaming once the port is open, so its jumps come 1 s later
                sensor = Process.Start(new ProcessStartInfo("python3", "\"" + repo + "/stubs/OlcsSensor/olcs_sensor.py\" --port /tmp/ttyUSB15_dev --kick-every 2")
                                       { UseShellExecute = false, RedirectStandardOutput = true });
                Assert.Equal("ready", sensor.StandardOutput.ReadLine());

                // The left spring jumps by 500 after 1 s (400 + sway -100..0 + 500): the band pass passes
                // the jump (and the start from 0) and the detector trips
                Ui_Wait(() => Newest(form, "input", 500).Max() >= 700 && Newest(form, "tripped", 500).Contains(1800), 15000);
                Stop(form);

                Assert.Matches("^\\d+(,\\d+){9}$", Field<TextBox>(form, "raw_data_textbox").Text);
                Assert.InRange(Newest(form, "filtered", 500).Max(), 200, Newest(form, "input", 500).Max());
            });

            string[] files = Directory.GetFiles(capture_dir, "* OGFCap " + comment + ".*");
            string csv = files.Single(f => f.EndsWith(".csv"));
            Assert.Single(files, f => f.EndsWith(".png"));
            string[] lines = File.ReadAllLines(csv);
            Assert.Equal(new[] { "[SECTION-Header]", "OLCS Graphing v1" }, lines.Take(2));
            int data = Array.IndexOf(lines, "[SECTION-Data]");
            Assert.StartsWith("LH Ratio,RH Ratio,", lines[data + 1]);
            Assert.True(lines.Length - data - 2 > 40, "captured " + (lines.Length - data - 2));
            Assert.All(lines.Skip(data + 2), line => Assert.Matches("^\\d+(,\\d+){9}$", line));
            // Each sample is written once, as it came: the sensor's slow sway repeats a line at most
            // 3 times in a row
            for (int i = data + 3, run = 1; i < lines.Length; i++)
            {
                run = (lines[i] == lines[i - 1]) ? run + 1 : 1;
                Assert.True(run <= 3, "line " + i + " written " + run + " times");
            }
            foreach (string file in files) File.Delete(file);
        }
        finally
        {
            if (sensor != null) { sensor.Kill(); sensor.WaitForExit(2000); }
            Process.Start("kill", socat.Id.ToString()).WaitForExit();   // SIGTERM, so socat removes its links
            socat.WaitForExit(2000);
            if (c_drive_made) Directory.Delete(Path.Combine(Environment.CurrentDirectory, "C:"), true);
        }
    }
}
