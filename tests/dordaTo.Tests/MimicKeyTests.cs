using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

// The iMAC2 mimic key shuttle (tool 2200): key presses (register 1030) from the webserver over Modbus TCP
// to the iMAC over Modbus RTU. Both ends are the Modbus device stand-in (stubs/ModbusDevice): the
// webserver on TCP 127.0.0.1:15025, the iMAC on RTU over the pty pair /dev/ttyUSB17 <-> /tmp/ttyUSB17_dev
// (and on TCP 15026, where the test reads what it received).
public class MimicKeyTests
{
    const string TOOL = "MimicKeyTests";
    static string This_File([CallerFilePath] string path = "") => path;
    static readonly string script = Path.Combine(Path.GetDirectoryName(This_File()), "../../stubs/ModbusDevice/modbus_device.py");

    static Process Device(string args)
    {
        var device = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true });
        Assert.Equal("ready", device.StandardOutput.ReadLine());
        return device;
    }

    static void Stop(Process process)
    {
        Process.Start("kill", process.Id.ToString()).WaitForExit();        // SIGTERM, so socat removes its links
        process.WaitForExit(2000);
    }

    // Register 1030 of a stand-in, read or written over TCP with the program's own Modbus client
    static int Key(int port, int write = -1)
    {
        using (var client = new EasyModbusClient(TOOL + " " + port, (EthernetConfigForm)null, new Ethernet_Config("127.0.0.1", port, 1, 1000),
                                                 ETHERNET_CFG_LOCKS.IP_ADDR | ETHERNET_CFG_LOCKS.PORT_NUM | ETHERNET_CFG_LOCKS.SLAVE_ADDR | ETHERNET_CFG_LOCKS.TIMEOUT, null))
        {
            int[] key = new int[1];
            Assert.True(client.Connect(1030));
            Assert.True(write < 0 ? client.ReadHoldingRegisters(1030, 1, ref key) : client.WriteSingleRegister(1030, write));
            return key[0];
        }
    }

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

    [Fact]
    public void Job_KeysFromWebserverReachTheImacAndAreCounted()
    {
        File.Delete("/dev/ttyUSB17");
        var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=/dev/ttyUSB17 pty,raw,echo=0,link=/tmp/ttyUSB17_dev") { UseShellExecute = false });
        Process webserver = null, imac = null;
        try
        {
            for (int i = 0; i < 50 && !File.Exists("/tmp/ttyUSB17_dev"); i++) Thread.Sleep(100);
            webserver = Device("--tcp 15025");
            imac = Device("--rtu /tmp/ttyUSB17_dev --tcp 15026");

            // The settings saved last time: the webserver's address (Ethernet Cfg) and the serial port (Comport Cfg)
            using (var cfg = new ConfigFile(TOOL + " - EMC_TCP - Ethernet Config")) { cfg.WriteKeyStr("cfg_ip_addr", "127.0.0.1"); cfg.SaveToFile(); }
            using (var cfg = new ConfigFile(TOOL + " - EMC_RTU-Serial Config")) { cfg.WriteKeyStr("cfg_comport", "/dev/ttyUSB17"); cfg.SaveToFile(); }

            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    using (var global_struct = new GlobalStruct { tool_name_full = TOOL })
                    using (var form = new Imac2MimicKeyForm(global_struct))
                    {
                        // The form locks the TCP port to the webserver's 502; the stand-in listens on 15025
                        var eth_cfg = Field<EthernetConfigForm>(Field<EasyModbusClient>(form, "easy_modbus_client_tcp"), "eth_cfg_form").Config_Get();
                        Assert.Equal("127.0.0.1", eth_cfg.ip_addr);
                        eth_cfg.port_num = 15025;

                        form.Show();
                        var run_stop = Field<Button>(form, "run_stop_button");
                        var keys = Field<Label>(form, "keypress_cnt_label");
                        run_stop.PerformClick();
                        Assert.Equal("STOP", run_stop.Text);

                        Key(15025, 5);
                        Ui_Wait(() => keys.Text == "Keypresses : 1", 5000);
                        Assert.Equal(5, Key(15026));                    // passed to the iMAC
                        Assert.Equal(0, Key(15025));                    // cleared at the webserver
                        Key(15025, 12);
                        Ui_Wait(() => keys.Text == "Keypresses : 2", 5000);
                        Assert.Equal(12, Key(15026));

                        // The iMAC stops answering: the key stays at the webserver and the RTU errors count
                        Stop(imac);
                        Key(15025, 7);
                        Ui_Wait(() => Field<Label>(form, "rtu_error_count_label").Text == "RTU Errors : 2", 10000);
                        Assert.Equal(7, Key(15025));
                        Assert.Equal("Keypresses : 2", keys.Text);
                        Assert.Equal("TCP Errors : 0", Field<Label>(form, "tcp_error_count_label").Text);

                        run_stop.PerformClick();
                        Ui_Wait(() => run_stop.Text == "RUN" && run_stop.Enabled, 5000);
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
        finally
        {
            if (imac != null && !imac.HasExited) Stop(imac);
            if (webserver != null) Stop(webserver);
            Stop(socat);
        }
    }
}
