// Memory transfer through the iMAC monitor port: SLP code read (1101), SLP code write (1102) and OS
// code write (1202), each run from MemTransferForm, whose child ImacMonitorPort talks to the monitor
// stand-in (stubs/ImacMonitor) on a socat pty; then the Intel-HEX rules the jobs rest on.
// The SLP jobs move 32 KiB row by row as the code paces it, so each takes a few minutes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[CollectionDefinition("MonitorPort", DisableParallelization = true)]
public class MonitorPortCollection { }

// Not run beside other classes: see OnUiThread.
[Collection("MonitorPort")]
public class MonitorPortTests : IDisposable
{
    const string APP_PORT = "/dev/ttyUSB11";
    const string DEV_PORT = "/tmp/ttyUSB11_dev";
    readonly string dir = Path.Combine(Path.GetTempPath(), "MonitorPortTests-" + Guid.NewGuid().ToString("N"));
    readonly List<Process> standin = new List<Process>();
    int dialogs_agreed;

    public MonitorPortTests() { Directory.CreateDirectory(dir); }

    public void Dispose()
    {
        foreach (Process p in standin)
        {
            try { Process.Start("kill", "-TERM " + p.Id).WaitForExit(); if (!p.WaitForExit(3000)) p.Kill(); } catch (Exception) { }
            p.Dispose();
        }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SlpCodeRead_1101_SavesTheControllersMemoryAsHexFile()
    {
        byte[] xram = Slp_Image("V2.31 PUMP/STATION");
        StandIn_Start(xram, null);

        OnUiThread(() =>
        {
            MemTransferForm form = Open(1101, false);
            Ctrl<MaskedTextBox>(form, "sn_maskedTextBox").Text = "1234-567890";
            Ctrl<TextBox>(form, "desc_textBox").Text = "pump 2";
            Choose(form, "");

            Assert.Equal("COMPLETE", Go(form, 6));
            string file = Path.Combine(dir, "SN(1234-567890)-SLP(V2.31_PUMP_STATION)-(pump_2).hex");
            Assert.Equal(Slp_HexLines(xram), File.ReadAllLines(file));
            Close(form);
        });
    }

    [Fact]
    public void SlpCodeWrite_1102_RefusesAFileWithoutVersion_WritesAndVerifies()
    {
        StandIn_Start(null, null);
        byte[] image = Slp_Image("SLP V3.00 NEW");
        File.WriteAllLines(Path.Combine(dir, "new.hex"), Slp_HexLines(image));
        File.WriteAllLines(Path.Combine(dir, "noversion.hex"), Slp_HexLines(Slp_Image("")));

        OnUiThread(() =>
        {
            MemTransferForm form = Open(1102, true);
            Assert.Equal(1, dialogs_agreed);                            // the "BEFORE writing" pages

            Choose(form, "noversion.hex");
            Assert.Equal("!! Version/File Error !!", Ctrl<Label>(form, "version_string_label").Text);
            Assert.False(Ctrl<Button>(form, "go_button").Enabled);

            Choose(form, "new.hex");
            Assert.Equal("SLP : SLP V3.00 NEW", Ctrl<Label>(form, "version_string_label").Text);
            Ctrl<CheckBox>(form, "general_checkBox1").Checked = true;   // restart (G) once complete
            Ctrl<CheckBox>(form, "general_checkBox2").Checked = true;   // verify by reading back
            Assert.Equal("COMPLETE", Go(form, 5));
            Assert.Equal(2, dialogs_agreed);                            // and the "AFTER writing" pages
            Assert.True(form.Enabled);                                  // which end leaving the tool usable
            Close(form);
        });
        Assert.Equal(image, File.ReadAllBytes(Path.Combine(dir, "state", "xram.bin")));
    }

    [Fact]
    public void OsCodeWrite_1202_RefusesBelowV42ForNonAdmin_WritesAndVerifies()
    {
        StandIn_Start(null, null);
        File.WriteAllLines(Path.Combine(dir, "OS v4_1.hex"), Os_HexLines("S/W O.S. V4.1 ABC 11"));
        string[] os = Os_HexLines("S/W O.S. V4.6 XYZ 07");
        File.WriteAllLines(Path.Combine(dir, "OS v4_6.hex"), os);

        OnUiThread(() =>
        {
            MemTransferForm form = Open(1202, false);
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");    // "4.1" is still 4.1
            Choose(form, "OS v4_1.hex");
            Assert.Equal("O.S. : S/W O.S. V4.1 ABC 11", Ctrl<Label>(form, "version_string_label").Text);
            int refusals = Log_Count(form, "O.S. File version incorrect. Should be v4.2 or greater");
            Assert.Equal("!!ERROR!!", Go(form, 1));
            Assert.Equal(refusals + 1, Log_Count(form, "O.S. File version incorrect. Should be v4.2 or greater"));

            Choose(form, "OS v4_6.hex");
            Assert.Equal("COMPLETE", Go(form, 1));
            Assert.Equal(1000, Ctrl<ProgressBar>(form, "progressBar").Value);
            Assert.Equal("COMPLETE", Go(form, 1));                      // the port (8E2) opens again
            Close(form);
        });
        byte[] rom = File.ReadAllBytes(Path.Combine(dir, "state", "rom.bin"));
        Assert.Equal(Encoding.ASCII.GetBytes("S/W O.S. V4.6 XYZ 07"), rom.Skip(0xFB40).Take(20).ToArray());
        Assert.Equal(Enumerable.Range(0, 256).Select(i => (byte)(i ^ 0x5A)), rom.Take(256));
    }

    [Fact]
    public void VersionReaders_TakeTheSlpVersionAcrossRecords_AndTheOsVersionAsOneLine()
    {
        File.WriteAllLines(Path.Combine(dir, "slp.hex"), Slp_HexLines(Slp_Image("SLP V9.87 SITE 4")));
        File.WriteAllLines(Path.Combine(dir, "os.hex"), Os_HexLines("S/W O.S. V4.2 DEF 33"));
        Utils utils = new Utils();

        // 0xB030 + 20 crosses from the record at 0xB020 into the one at 0xB040.
        Assert.Equal("SLP V9.87 SITE 4", utils.IntelHexFile_GetAsciiBlock(Path.Combine(dir, "slp.hex"), 0xB030, 20, false).Trim());
        // Bytes that are not text (the 0xFF around it, the 0x01 after it) break the block into lines.
        string[] lines = utils.IntelHexFile_GetAsciiBlock(Path.Combine(dir, "os.hex"), 0xFB00, 768, true).Split('\n');
        Assert.Single(lines, l => l.Contains("O.S."));
        Assert.Contains("S/W O.S. V4.2 DEF 33", lines);
    }

    [Fact]
    public void IntelHexFile_Verify_RefusesABrokenRecordOrAShortFile()
    {
        string[] lines = Slp_HexLines(Slp_Image("SLP V1.00"));
        Utils utils = new Utils();
        Assert.True(utils.IntelHexFile_Verify(lines, 0, 1024, 32));

        lines[500] = lines[500].Substring(0, 20) + (lines[500][20] == '0' ? '1' : '0') + lines[500].Substring(21);
        Assert.False(utils.IntelHexFile_Verify(lines, 0, 1024, 32));
        Assert.False(utils.IntelHexFile_Verify(lines.Take(1000).Concat(lines.Skip(1024)).ToArray(), 0, 1024, 32));
    }

    //---------------------------------------------------------------------------------------------
    // SLP memory 0x8000-0xFFFF: a pattern with the 20-character version at 0xB030.
    static byte[] Slp_Image(string version)
    {
        byte[] xram = Enumerable.Range(0, 0x8000).Select(i => (byte)(i * 7 + (i >> 8))).ToArray();
        byte[] text = Encoding.ASCII.GetBytes(version.PadRight(20));
        for (int i = 0; i < 20; i++) xram[0x3030 + i] = version == "" ? (byte)0xFF : text[i];
        return xram;
    }

    // As a read writes it: 1024 records of 32 bytes from 0x8000, then the end record.
    static string[] Slp_HexLines(byte[] xram)
    {
        return Enumerable.Range(0, 1024).Select(r => Record(0x8000 + r * 32, xram.Skip(r * 32).Take(32).ToArray()))
            .Concat(new[] { ":00000001FF" }).ToArray();
    }

    // 256 bytes of code from 0, and the version text at 0xFB40 followed by a control byte.
    static string[] Os_HexLines(string version)
    {
        byte[] code = Enumerable.Range(0, 256).Select(i => (byte)(i ^ 0x5A)).ToArray();
        return Enumerable.Range(0, 16).Select(r => Record(r * 16, code.Skip(r * 16).Take(16).ToArray()))
            .Concat(new[] { Record(0xFB40, Encoding.ASCII.GetBytes(version).Concat(new byte[] { 1 }).ToArray()), ":00000001FF" }).ToArray();
    }

    static string Record(int address, byte[] data)
    {
        byte[] head = { (byte)data.Length, (byte)(address >> 8), (byte)address, 0 };
        int sum = head.Concat(data).Sum(b => b);
        return ":" + string.Concat(head.Concat(data).Select(b => b.ToString("X2"))) + ((byte)-sum).ToString("X2");
    }

    //---------------------------------------------------------------------------------------------
    // socat pty pair and the stand-in, with its memories (null keeps the stand-in's own).
    void StandIn_Start(byte[] xram, byte[] rom)
    {
        string state = Path.Combine(dir, "state");
        Directory.CreateDirectory(state);
        if (xram != null) File.WriteAllBytes(Path.Combine(state, "xram.bin"), xram);
        if (rom != null) File.WriteAllBytes(Path.Combine(state, "rom.bin"), rom);
        File.Delete(APP_PORT);
        File.Delete(DEV_PORT);

        standin.Add(Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + APP_PORT + " pty,raw,echo=0,link=" + DEV_PORT) { UseShellExecute = false }));
        var until = DateTime.Now.AddSeconds(5);
        while (!(File.Exists(APP_PORT) && File.Exists(DEV_PORT)) && DateTime.Now < until) Thread.Sleep(20);

        string script = Path.Combine(Repo_Root(), "stubs", "ImacMonitor", "imac_monitor.py");
        var py = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + DEV_PORT + " --state \"" + state + "\"")
        { UseShellExecute = false, RedirectStandardError = true });
        standin.Add(py);
        string line;
        do line = py.StandardError.ReadLine(); while (line != null && !line.Contains("listening"));
        Assert.NotNull(line);
        new Thread(() => py.StandardError.ReadToEnd()) { IsBackground = true }.Start();
    }

    static string Repo_Root([System.Runtime.CompilerServices.CallerFilePath] string source = "")
    {
        foreach (string start in new[] { Path.GetDirectoryName(source), Directory.GetCurrentDirectory(), AppDomain.CurrentDomain.BaseDirectory })
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "stubs", "ImacMonitor", "imac_monitor.py"))) return d.FullName;
        throw new DirectoryNotFoundException("stubs/ImacMonitor");
    }

    // Forms, timers and the children's workers need one thread with a message loop. Mono posts
    // every WinForms context's callbacks to one control, made on the process's first UI thread; it
    // is remade on this thread so the workers report back here.
    static void OnUiThread(Action body)
    {
        ExceptionDispatchInfo error = null;
        var thread = new Thread(() =>
        {
            try
            {
                var invoke = new Control();
                invoke.CreateControl();
                typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static)?.SetValue(null, invoke);
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                body();
            }
            catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Assert.True(thread.Join(TimeSpan.FromMinutes(12)), "UI thread did not finish");
        error?.Throw();
    }

    // The tool as the tree opens it; the help wizard's dialogs are agreed to, and the stand-in's
    // port is picked in the serial driver's window ("Comport Cfg").
    MemTransferForm Open(int tool, bool admin)
    {
        var agree = new System.Windows.Forms.Timer { Interval = 100 };
        agree.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                foreach (Button b in All(f).OfType<Button>().Where(b => b.Text == "I Agree" && b.Visible))
                {
                    // counted where a user can read it: the button shows its text, each row all of its text
                    bool readable = b.Width >= TextRenderer.MeasureText(b.Text, b.Font).Width && All(f).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                        .All(r => r.Height >= TextRenderer.MeasureText("" + r.Cells[1].Value, r.Cells[1].InheritedStyle.Font, new System.Drawing.Size(r.Cells[1].OwningColumn.Width, 0), TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl).Height);
                    b.PerformClick();
                    if (readable) dialogs_agreed++;
                }
        };
        agree.Start();
        var gs = new GlobalStruct { tool_type = tool, tool_name_full = "MonitorPortTests " + tool, admin_mode = admin, dordato_version = "test" };
        var form = new MemTransferForm(gs);
        form.Tag = new object[] { gs, agree };
        form.Show();
        Pump(300);

        Ctrl<Button>(form, "comport_cfg_button").PerformClick();
        Form port_form = Application.OpenForms.Cast<Form>().Last(f => f.Name == "SerialDriver" && f.Visible);
        ComboBox com_select = Ctrl<ComboBox>(port_form, "com_select");
        // where a user can pick: each control inside the window, as wide as its text or its list's items
        foreach (Control c in All(port_form).Where(c => c.Visible && !(c is TableLayoutPanel)))
        {
            ComboBox box = c as ComboBox;
            int text_width = box == null ? TextRenderer.MeasureText(c.Text, c.Font).Width : box.Items.Cast<object>().Max(i => TextRenderer.MeasureText("" + i, c.Font).Width);
            Assert.True(port_form.ClientRectangle.Contains(port_form.RectangleToClient(c.RectangleToScreen(c.ClientRectangle)))
                && (box == null ? c.Width : box.DropDownWidth) >= text_width, c.Name);
        }
        com_select.SelectedItem = APP_PORT;
        Assert.Equal(APP_PORT, com_select.Text);
        Ctrl<Button>(port_form, "ok_button").PerformClick();
        Pump(100);
        return form;
    }

    // As Browse does once the user has picked the folder (and the file).
    void Choose(MemTransferForm form, string file)
    {
        Ctrl<TextBox>(form, "dir_textBox").Text = dir;
        if (file != "") Ctrl<TextBox>(form, "filename_textBox").Text = file;
        foreach (string step in new[] { "Dir_UpdateField", "Filename_UpdateField", "File_DateTime_UpdateField", "FileContent_PreProcess" })
            typeof(MemTransferForm).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
        Pump(50);
    }

    // Clicks Go and waits for the result label.
    static string Go(MemTransferForm form, int minutes)
    {
        Button go = Ctrl<Button>(form, "go_button");
        Assert.True(go.Enabled);
        go.PerformClick();
        Label result = Ctrl<Label>(form, "result_label");
        var until = DateTime.Now.AddMinutes(minutes);
        while (result.Text == "" && DateTime.Now < until) Pump(1);
        Pump(500);
        return result.Text;
    }

    // Lines of the form's status log file (one file a day) holding the text.
    static int Log_Count(MemTransferForm form, string text)
    {
        var log = (StatusLog)typeof(MemTransferForm).GetField("status_log", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        string file = Path.Combine(log.Logs_Path_Get().Replace('\\', '/'), DateTime.Now.ToString("yyyy_MM_dd - ") + form.Text + " - Status Log.log");
        if (!File.Exists(file)) return 0;
        using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            return reader.ReadToEnd().Split('\n').Count(l => l.Contains(text));
    }

    static void Close(MemTransferForm form)
    {
        var parts = (object[])form.Tag;
        form.Close();
        form.Dispose();
        ((System.Windows.Forms.Timer)parts[1]).Dispose();
        ((GlobalStruct)parts[0]).Dispose();
        Pump(100);
    }

    static void Pump(int ms)
    {
        var until = DateTime.Now.AddMilliseconds(ms);
        do { Application.DoEvents(); Thread.Sleep(1); } while (DateTime.Now < until);
    }

    static T Ctrl<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

    static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
}
