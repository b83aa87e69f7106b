// iMAC2 website (MemTransferForm tool 2302) and logger (2402) code write over HTTP, run from the form
// against the iMAC2 web server stand-in (stubs/Imac2Http, 127.0.0.1 port 80); the version readers
// and the version compare they rest on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

public class Imac2HttpTests
{
    const string TOOL_NAME = "Imac2HttpTests";
    static readonly string dir = Path.Combine(Path.GetTempPath(), TOOL_NAME) + "/";

    [Fact]
    public void WebsiteWrite_ControllerServesNewVersion_Passes()
    {
        string zip = Web_Zip("iMAC2_Website_1.10.zip", "1.10", false);
        var dialogs = new List<string>();
        var device_log = new List<string>();
        string result = null, web_page = null;
        Process stand_in = StandIn_Start(device_log, false);
        try
        {
            result = Ui_Thread_Run(() => Job_Run(2302, zip, dialogs));
            web_page = new System.Net.WebClient().DownloadString("http://127.0.0.1/");
        }
        finally { StandIn_Stop(stand_in); }

        Assert.Equal("COMPLETE", result);
        Assert.Contains("Web Interface Version</td><td>1.10<", web_page);
        // The user was asked with the controller's details, from the old version to the zip's
        string dialog = Assert.Single(dialogs);
        Assert.StartsWith("UPDATE the Controller below", dialog);
        Assert.Contains("|Unit Name|iMAC2 Stand-in|", dialog);
        Assert.Contains("|S/N|0000-000001|", dialog);
        Assert.Contains("|FROM version|Website v1.00|TO version|Website v1.10|", dialog);
    }

    [Fact]
    public void LoggerWrite_ControllerReportsNewVersion_Passes()
    {
        string zip = Log_Zip("iMAC_Logger_2.10.zip", "2.10");
        var dialogs = new List<string>();
        var device_log = new List<string>();
        string result = null, device_info = null;
        Process stand_in = StandIn_Start(device_log, false);
        try
        {
            result = Ui_Thread_Run(() => Job_Run(2402, zip, dialogs));
            device_info = new System.Net.WebClient().DownloadString("http://127.0.0.1/cgi-bin/deviceinfo.cgi");
        }
        finally { StandIn_Stop(stand_in); }

        Assert.Equal("COMPLETE", result);
        Assert.Contains("P_FirmW_Ver=2.10", device_info);
        Assert.Contains("|FROM version|Logger v2.00|TO version|Logger v2.10|", Assert.Single(dialogs));
    }

    [Fact]
    public void WebsiteWrite_ControllerKeepsOldVersion_Fails()
    {
        string zip = Web_Zip("iMAC2_Website_1.20.zip", "1.20", false);
        var device_log = new List<string>();
        string result = null;
        Process stand_in = StandIn_Start(device_log, true);
        try { result = Ui_Thread_Run(() => Job_Run(2302, zip, new List<string>())); }
        finally { StandIn_Stop(stand_in); }

        // The upload was taken, but the controller still shows 1.00
        Assert.Contains(device_log, line => line.Contains("POST /update_firmware/website_upload.cgi") && line.Contains(" 200 "));
        Assert.Equal("!!ERROR!!", result);
    }

    [Fact]
    public void WebsiteWrite_BrokenZip_RefusedBeforeUpload()
    {
        string zip = Web_Zip("iMAC2_Website_broken.zip", "1.30", true);
        var dialogs = new List<string>();
        var device_log = new List<string>();
        string result = null;
        Process stand_in = StandIn_Start(device_log, false);
        try { result = Ui_Thread_Run(() => Job_Run(2302, zip, dialogs)); }
        finally { StandIn_Stop(stand_in); }

        Assert.Equal("!!ERROR!!", result);
        Assert.Empty(dialogs);
        Assert.Empty(device_log);
    }

    [Fact]
    public void VersionReaders_ZipsAndHomePage()
    {
        string web_zip = Web_Zip("iMAC2_Website_readers.zip", "1.05", false);
        string log_zip = Log_Zip("iMAC_Logger_readers.zip", "2.3.1");
        Ui_Thread_Run(() =>
        {
            using (var global_struct = new GlobalStruct { tool_name_full = TOOL_NAME })
            using (var port = new ImacHttpPort(global_struct))
            {
                Assert.Equal("1.05", port.Imac2_Fw_ZipFile_WebsiteVersion_Extract(web_zip));
                Assert.Equal("2.3.1", port.Imac2_Fw_ZipFile_LoggerVersion_Extract(log_zip));
                // Each zip kind carries its own version: none found in the other kind or a missing file
                Assert.Equal("", port.Imac2_Fw_ZipFile_LoggerVersion_Extract(web_zip));
                Assert.Equal("", port.Imac2_Fw_ZipFile_WebsiteVersion_Extract(log_zip));
                Assert.Equal("", port.Imac2_Fw_ZipFile_WebsiteVersion_Extract(dir + "missing_Web.zip"));
                Assert.Equal("3.02", port.Imac2_WebPageData_WebInterfaceVersion_Extract("<tr><td>Web Interface Version:</td>\r\n<td>v3.02</td></tr>"));
                Assert.Equal("", port.Imac2_WebPageData_WebInterfaceVersion_Extract("<html>iMAC2 Version 3.02</html>"));
            }
            return null;
        });
    }

    [Fact]
    public void VersionCompare_PartByPartAsNumbers()
    {
        Ui_Thread_Run(() =>
        {
            using (var global_struct = new GlobalStruct { tool_name_full = TOOL_NAME })
            using (var port = new ImacHttpPort(global_struct))
            {
                Assert.Equal(1, port.WebLogVersion_Compare("Website v1.9", "Website v1.10"));
                Assert.Equal(-1, port.WebLogVersion_Compare("Logger v2.10", "Logger v2.9.5"));
                Assert.Equal(0, port.WebLogVersion_Compare("Logger v2.10", "Logger v2.10.0"));
                // A controller that reported no version cannot be compared
                Assert.Equal(2, port.WebLogVersion_Compare("Website v", "Website v1.00"));
            }
            return null;
        });
    }

    // As a user would: the zip picked last time (the form's saved Directory and Filename), Go,
    // "Yes (Continue)" on the confirmation, OK on the messages; the result label at the end
    static string Job_Run(int tool_type, string zip_path, List<string> dialogs)
    {
        string name = TOOL_NAME + " " + tool_type;
        using (var cfg = new ConfigFile(name))
        {
            cfg.WriteKeyStr("Directory", Path.GetDirectoryName(zip_path));
            cfg.WriteKeyStr("Filename", Path.GetFileName(zip_path));
            cfg.SaveToFile();
        }
        // The form's HTTP port locks its address to the controller's (10.1.1.10), which no test may
        // reach: its saved locked address points it at the stand-in.
        using (var cfg = new ConfigFile(name + " - Imac Http Port - Ethernet Config"))
        {
            cfg.WriteKeyStr("cfg_locked_ip_addr", "127.0.0.1");
            cfg.SaveToFile();
        }
        var answer_timer = new System.Windows.Forms.Timer { Interval = 100 };
        answer_timer.Tick += (s, e) => Dialog_Answer(dialogs);
        answer_timer.Start();
        try
        {
            using (var global_struct = new GlobalStruct { tool_type = tool_type, tool_name_full = name })
            using (var form = new MemTransferForm(global_struct))
            {
                form.Show();
                var go_button = (Button)form.Controls.Find("go_button", true)[0];
                var result_label = form.Controls.Find("result_label", true)[0];
                Ui_Pump(() => go_button.Enabled, 5000);
                go_button.PerformClick();
                Ui_Pump(() => result_label.Text != "", 60000);
                return result_label.Text;
            }
        }
        finally
        {
            answer_timer.Dispose();
        }
    }

    // Clicks "Yes (Continue)" on the update confirmation (keeping its header and rows as
    // "header|name|value|...") or "OK" on a message box, whichever modal dialog is up
    static void Dialog_Answer(List<string> dialogs)
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
        {
            var controls = new List<Control> { form };
            for (int i = 0; i < controls.Count; i++) controls.AddRange(controls[i].Controls.Cast<Control>());
            Button yes = controls.OfType<Button>().FirstOrDefault(b => b.Visible && b.Text == "Yes (Continue)");
            Button ok = controls.OfType<Button>().FirstOrDefault(b => b.Visible && b.Text == "OK");
            if (yes != null)
            {
                DataGridView table = controls.OfType<DataGridView>().First();
                var cells = table.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
                dialogs.Add(controls.OfType<TextBox>().First().Text + "|" + string.Join("|", cells) + "|");
                yes.PerformClick();
                return;
            }
            if (ok != null)
            {
                ok.PerformClick();
                return;
            }
        }
    }

    // A website zip: its home page (in a folder) showing the version, beside other site files.
    // Broken: one of those other files corrupted after saving, so its CRC no longer matches.
    static string Web_Zip(string filename, string version, bool broken)
    {
        Directory.CreateDirectory(dir);
        using (var zip = new Ionic.Zip.ZipFile())
        {
            zip.AddEntry("www/index.html", "<html><body><table><tr><td>Web Interface Version</td><td>" + version + "</td></tr></table></body></html>");
            zip.AddEntry("www/logo.bin", new byte[300].Select(b => (byte)'L').ToArray()).CompressionLevel = Ionic.Zlib.CompressionLevel.None;
            zip.Save(dir + filename);
        }
        if (broken)
        {
            byte[] data = File.ReadAllBytes(dir + filename);
            data[System.Text.Encoding.ASCII.GetString(data).IndexOf(new string('L', 300)) + 150] = (byte)'X';
            File.WriteAllBytes(dir + filename, data);
        }
        return dir + filename;
    }

    // A logger zip: the code image and version.txt holding its version
    static string Log_Zip(string filename, string version)
    {
        Directory.CreateDirectory(dir);
        using (var zip = new Ionic.Zip.ZipFile())
        {
            zip.AddEntry("iMAC_Logger.bin", Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray());
            zip.AddEntry("version.txt", version + "\r\n");
            zip.Save(dir + filename);
        }
        return dir + filename;
    }

    // Starts the stand-in (nothing else may listen on port 80); its request log goes to device_log
    static Process StandIn_Start(List<string> device_log, bool no_apply)
    {
        var listening = new ManualResetEvent(false);
        var stand_in = Process.Start(new ProcessStartInfo("bash", Repo_Dir() + "stubs/Imac2Http/start.sh" + (no_apply ? " --no-apply" : ""))
                                     { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        stand_in.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
        stand_in.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (device_log) device_log.Add(e.Data); };
        stand_in.BeginOutputReadLine();
        stand_in.BeginErrorReadLine();
        if (!listening.WaitOne(10000))
        {
            if (!stand_in.HasExited) stand_in.Kill();
            throw new Exception("Stand-in did not start: " + string.Join("\n", device_log));
        }
        return stand_in;
    }

    static void StandIn_Stop(Process stand_in)
    {
        if (!stand_in.HasExited) stand_in.Kill();
        stand_in.WaitForExit(5000);
    }

    // Lets the form's timer, the worker's posts (its dialog, its completion) and the message boxes
    // run until done (bounded)
    static void Ui_Pump(Func<bool> done, int timeout_ms)
    {
        var stop_watch = Stopwatch.StartNew();
        while (!done() && stop_watch.ElapsedMilliseconds < timeout_ms)
        {
            Application.DoEvents();
            ui_context.Run_Posted();
            Thread.Sleep(10);
        }
    }

    // The UI thread's synchronization context, as the program's message loop gives it: what a
    // BackgroundWorker posts runs on this thread. (Mono's WinForms context posts to the first
    // thread of the process that made one, which is gone once another test's UI thread ends.)
    [ThreadStatic] static UiThreadContext ui_context;
    class UiThreadContext : SynchronizationContext
    {
        readonly Queue<Action> posted = new Queue<Action>();
        public override void Post(SendOrPostCallback d, object state) { lock (posted) posted.Enqueue(() => d(state)); }
        public void Run_Posted()
        {
            while (true)
            {
                Action action;
                lock (posted) { if (posted.Count == 0) return; action = posted.Dequeue(); }
                action();
            }
        }
    }

    // The repository, from where this file was compiled
    static string Repo_Dir([System.Runtime.CompilerServices.CallerFilePath] string this_file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this_file), "../../"));
    }

    // Runs on an STA thread with its own synchronization context, as the program's UI thread
    static string Ui_Thread_Run(Func<string> action)
    {
        Exception error = null;
        string result = null;
        var thread = new Thread(() =>
        {
            try
            {
                WindowsFormsSynchronizationContext.AutoInstall = false;
                ui_context = new UiThreadContext();
                SynchronizationContext.SetSynchronizationContext(ui_context);
                result = action();
            }
            catch (Exception ex) { error = ex; }
            finally { WindowsFormsSynchronizationContext.AutoInstall = true; }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(120000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
        return result;
    }
}
