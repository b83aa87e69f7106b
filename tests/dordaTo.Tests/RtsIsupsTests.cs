// Memory transfer over Modbus RTU: RTS config write (10102) and ISUPS read all data (5101), each run
// from MemTransferForm, whose child (ImacRtsConfig, ISUPS_V1) drives ModbusMasterPort over SerialDriver
// to the Modbus device stand-in (stubs/ModbusDevice) on the pty pair /dev/ttyUSB17 <-> /tmp/ttyUSB17_dev.
// The stand-in's NVM is read back over its Modbus TCP side (127.0.0.1:15170).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

public class RtsIsupsTests : IDisposable
{
    const string APP_PORT = "/dev/ttyUSB17";
    const string DEV_PORT = "/tmp/ttyUSB17_dev";
    const int TCP_PORT = 15170;
    readonly string dir = Path.Combine(Path.GetTempPath(), "RtsIsupsTests-" + Guid.NewGuid().ToString("N"));
    readonly Process socat, device;
    readonly List<string> dialogs = new List<string>();

    public RtsIsupsTests()
    {
        Directory.CreateDirectory(dir);
        File.Delete(APP_PORT);
        File.Delete(DEV_PORT);
        socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + APP_PORT + " pty,raw,echo=0,link=" + DEV_PORT) { UseShellExecute = false });
        for (int i = 0; i < 50 && !(File.Exists(APP_PORT) && File.Exists(DEV_PORT)); i++) Thread.Sleep(100);
        string script = Path.Combine(Repo_Dir(), "stubs/ModbusDevice/modbus_device.py");
        device = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --tcp " + TCP_PORT + " --rtu " + DEV_PORT)
                               { UseShellExecute = false, RedirectStandardOutput = true });
        Assert.Equal("ready", device.StandardOutput.ReadLine());
    }

    public void Dispose()
    {
        // SIGTERM, so socat removes its links
        Process.Start("kill", device.Id + " " + socat.Id).WaitForExit();
        device.WaitForExit(2000);
        socat.WaitForExit(2000);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void RtsConfigWrite_10102_WritesTheFileIntoTheNvm()
    {
        // The stand-in is RTS 3 (rotary switch 2) on iMAC system 3
        Rts_File("north.rts", 3, 3, "00FF, 8001,0080,1234,ABCD");

        OnUiThread(() =>
        {
            MemTransferForm form = Open(10102);
            Choose(form, "north.rts");
            Assert.Equal("COMPLETE", Go(form));
            Assert.Equal(1000, Ctrl<ProgressBar>(form, "progressBar").Value);
            Close(form);
        });
        Assert.Empty(dialogs);
        Assert.Equal(new[] { 0x00FF, 0x8001, 0x0080, 0x1234, 0xABCD }, Nvm(5));
    }

    [Fact]
    public void RtsConfigWrite_RefusesAFileForAnotherRtsOrAnotherMaster()
    {
        Rts_File("rts4.rts", 4, 3, "0001,0000,0000");
        Rts_File("master5.rts", 3, 5, "0001,0000,0000");
        File.WriteAllText(Path.Combine(dir, "no_nvm.rts"), "authorVersion=1\npayloadType=1\nimacSysName=X\nimacMasterNumber=3\nrtsNumber=3\n");

        OnUiThread(() =>
        {
            MemTransferForm form = Open(10102);
            Choose(form, "rts4.rts");
            Assert.Equal("!!ERROR!!", Go(form));
            Choose(form, "master5.rts");
            Assert.Equal("!!ERROR!!", Go(form));
            // A file that does not load is dropped from the form, so Go finds no file
            Choose(form, "no_nvm.rts");
            Assert.Equal("", Ctrl<TextBox>(form, "filename_textBox").Text);
            Close(form);
        });
        Assert.Equal(new[] { "Warning ! Incorrect RTS !", "Warning ! Incorrect iMAC System !" }, dialogs);
        Assert.Equal(new[] { 0, 0, 0 }, Nvm(3));
    }

    [Fact]
    public void IsupsReadAll_5101_SavesThePeriodicAndEventLogsAsCsv()
    {
        OnUiThread(() =>
        {
            MemTransferForm form = Open(5101);
            Ctrl<MaskedTextBox>(form, "sn_maskedTextBox").Text = "1234-567890";
            Ctrl<TextBox>(form, "desc_textBox").Text = "site 1";
            Choose(form, "");
            Assert.Equal("COMPLETE", Go(form));
            Close(form);
        });

        // The date goes into the names without its "/", so both files land in the folder itself
        string date = DateTime.Now.ToString("dd'_'MM'_'yyyy");
        string periodic = Path.Combine(dir, "ISUPSV1-SN(1234-567890)-(PeriodicLog)-(" + date + ")-(site_1).csv");
        string events = Path.Combine(dir, "ISUPSV1-SN(1234-567890)-(EventLog)-(" + date + ")-(site_1).csv");
        Assert.Equal(new[] { events, periodic }, Directory.GetFileSystemEntries(dir).OrderBy(f => f));

        string[] lines = File.ReadAllLines(periodic);
        Assert.StartsWith("ISUPS V1 Periodic Log,", lines[0]);
        Assert.Equal(new[] { "Record,Date Time,Battery Voltage (V),Load Current (A),Temperature (C)",
                             "1,2024-03-01 10:00,27.40,1.25,23.5", "2,2024-03-01 11:00,27.35,1.30,24.1",
                             "3,2024-03-01 12:00,24.10,4.10,-1.5" }, lines.Skip(1));
        lines = File.ReadAllLines(events);
        Assert.StartsWith("ISUPS V1 Event Log,", lines[0]);
        Assert.Equal(new[] { "Record,Date Time,Event Code", "1,2024-03-01 11:42,1", "2,2024-03-01 11:57,2" }, lines.Skip(1));
    }

    //---------------------------------------------------------------------------------------------
    void Rts_File(string name, int rts, int master, string nvm_data)
    {
        File.WriteAllText(Path.Combine(dir, name), "authorVersion=1\r\npayloadType=1\r\nimacSysName=North Shaft\r\n" +
                          "imacMasterNumber=" + master + "\r\nrtsNumber=" + rts + "\r\nnvm_data=" + nvm_data + "\r\n");
    }

    // The stand-in's NVM at 0x520, over its TCP side
    static int[] Nvm(int words)
    {
        var client = new EasyModbus.ModbusClient { IPAddress = "127.0.0.1", Port = TCP_PORT };
        client.Connect();
        int[] nvm = client.ReadHoldingRegisters(0x520, words);
        client.Disconnect();
        return nvm.Select(v => (int)(ushort)v).ToArray();     // EasyModbus gives the words signed
    }

    // Forms, timers and the children's workers need one thread with a message loop. Mono posts every
    // WinForms context's callbacks (the workers' completions) to one control, made on the first thread
    // that used it (ModuleTxtSetup's pump, unless a test has replaced it with one on a thread now gone):
    // it is remade on this thread for the test and put back after.
    static void OnUiThread(Action body)
    {
        ExceptionDispatchInfo error = null;
        FieldInfo invoke_control = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
        object before = invoke_control?.GetValue(null);
        var thread = new Thread(() =>
        {
            try
            {
                var invoke = new Control();
                invoke.CreateControl();
                invoke_control?.SetValue(null, invoke);
                body();
            }
            catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        bool ended = thread.Join(TimeSpan.FromMinutes(3));
        invoke_control?.SetValue(null, before);
        Assert.True(ended, "UI thread did not finish");
        error?.Throw();
    }

    // The tool as the tree opens it, with the stand-in's port picked in the serial driver's window;
    // message boxes are answered OK and their captions kept.
    MemTransferForm Open(int tool)
    {
        var answer = new System.Windows.Forms.Timer { Interval = 100 };
        answer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
            {
                Button ok = All(box).OfType<Button>().FirstOrDefault(b => b.Visible && b.Text == "OK");
                if (ok == null) continue;
                dialogs.Add(box.Text);
                ok.PerformClick();
            }
        };
        answer.Start();
        var gs = new GlobalStruct { tool_type = tool, tool_name_full = "RtsIsupsTests " + tool, dordato_version = "test" };
        var form = new MemTransferForm(gs);
        form.Tag = new object[] { gs, answer };
        form.Show();
        Pump(300);

        Ctrl<Button>(form, "comport_cfg_button").PerformClick();
        Form port_form = Application.OpenForms.Cast<Form>().Last(f => f.Name == "SerialDriver" && f.Visible);
        ComboBox com_select = Ctrl<ComboBox>(port_form, "com_select");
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
    static string Go(MemTransferForm form)
    {
        Button go = Ctrl<Button>(form, "go_button");
        Assert.True(go.Enabled);
        go.PerformClick();
        Label result = Ctrl<Label>(form, "result_label");
        var until = DateTime.Now.AddMinutes(1);
        while (result.Text == "" && DateTime.Now < until) Pump(1);
        Pump(500);
        return result.Text;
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

    static string Repo_Dir([System.Runtime.CompilerServices.CallerFilePath] string this_file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this_file), "../../"));
    }
}
