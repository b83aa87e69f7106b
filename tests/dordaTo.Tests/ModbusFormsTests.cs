// iMAC Modbus Master (tool 1806, ImacModbusMasterForm) and Modbus Spotlight (tool 7100, ModbusSpotlightForm)
// against the Modbus device stand-in (stubs/ModbusDevice): RTU on the pty pair /dev/ttyUSB18 <-> /tmp/ttyUSB18_dev,
// TCP on 127.0.0.1:15180. Then IMM_ModuleData's change and status rules, and the module sort.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

public class ModbusFormsTests : IClassFixture<ModbusFormsTests.Device>
{
    const string APP = "/dev/ttyUSB18";
    const string DEV = "/tmp/ttyUSB18_dev";
    /// <summary>
    /// Job_Spotlight_ReadFromAClosedPort_Fails uses TCP_PORT + 1, where it expects nothing to
    /// listen.
    /// </summary>
    const int TCP_PORT = 15180;

    public class Device : IDisposable
    {
        /// <summary>
        /// Both processes are kept so Dispose can signal them.
        /// </summary>
        readonly Process socat, device;

        /// <summary>
        /// CallerFilePath gives this source file's path at compile time, so the script is found
        /// from the source tree whatever the working directory is.
        /// </summary>
        static string This_File([CallerFilePath] string path = "") => path;
        static readonly string script = Path.Combine(Path.GetDirectoryName(This_File()), "../../stubs/ModbusDevice/modbus_device.py");

        public Device()
        {
            // Stale links are deleted first, so the wait below sees only the links made by this
            // socat.
            File.Delete(APP);
            File.Delete(DEV);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + APP + " pty,raw,echo=0,link=" + DEV) { UseShellExecute = false });
            for (int i = 0; i < 50 && !(File.Exists(APP) && File.Exists(DEV)); i++) Thread.Sleep(100);
            device = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --tcp " + TCP_PORT + " --rtu " + DEV)
                                   { UseShellExecute = false, RedirectStandardOutput = true });
            Assert.Equal("ready", device.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            // SIGTERM, so socat removes its links
            Process.Start("kill", device.Id + " " + socat.Id).WaitForExit();
            // Each wait is capped at 2 s, so disposal cannot hang on a process that ignores the
            // signal.
            device.WaitForExit(2000);
            socat.WaitForExit(2000);
        }
    }

    // The stand-in's registers over its TCP side, as the controller's bus would set them
    static void Registers_Write(int addr, params int[] values)
    {
        // Uses the EasyModbus library's client directly, with a fresh connection for each call,
        // rather than the program's own client.
        var client = new EasyModbus.ModbusClient { IPAddress = "127.0.0.1", Port = TCP_PORT };
        client.Connect();
        // The values go to consecutive registers from addr; Registers_Write(256 + 5, 0x0009)
        // writes register 261.
        client.WriteMultipleRegisters(addr, values);
        client.Disconnect();
    }

    // The port the user picked last time, kept in the config file of its settings
    static void Config_Set(string config_name, string key, string value)
    {
        // The forms read these files as they are built, so this must run before Form_Run.
        using (var cfg = new ConfigFile(config_name))
        {
            cfg.WriteKeyStr(key, value);
            cfg.SaveToFile();
        }
    }

    /// <summary>
    /// Static is included so static fields are found too, and GetValue ignores obj for them; an
    /// unknown name makes GetField return null and the call throw.
    /// </summary>
    static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(obj);

    static void Ui_Wait(Func<bool> done, int timeout_ms)
    {
        var watch = Stopwatch.StartNew();
        // done is tested before each pump, so the assert fails only when the condition is still
        // false after timeout_ms.
        while (!done())
        {
            Assert.True(watch.ElapsedMilliseconds < timeout_ms, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // Clicks the button and waits for the result label to show the outcome
    static string Click_And_Wait(Form form, string button, int timeout_ms)
    {
        Label result = Field<Label>(form, "result_label");
        // Clearing first stops an earlier result with the same text from ending the wait at once;
        // "Busy..." also counts as not finished.
        result.Text = "";
        Field<Button>(form, button).PerformClick();
        Ui_Wait(() => result.Text != "" && result.Text != "Busy...", timeout_ms);
        return result.Text;
    }

    // The form made, shown and tested on the thread that runs every WinForms post (ModuleTxtSetup's pump, as
    // Mono posts each context's callbacks to one control), so the workers' completions come back to it as to
    // the program's UI thread
    static void Form_Run<T>(string tool, Func<GlobalStruct, T> create, Action<T> test) where T : Form
    {
        Exception error = null;
        var done = new ManualResetEvent(false);
        new WindowsFormsSynchronizationContext().Post(_ =>
        {
            try
            {
                // Every form in these tests is built in admin mode.
                using (var global_struct = new GlobalStruct { tool_name_full = tool, admin_mode = true })
                using (var form = create(global_struct))
                {
                    form.Show();
                    test(form);
                }
            }
            catch (Exception ex) { error = ex; }
            finally { done.Set(); }
        }, null);
        // The test thread waits at most 90 s; an exception caught on the UI thread is thrown again
        // here, wrapped, so the test fails with it.
        Assert.True(done.WaitOne(90000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }

    static DataGridViewRow[] Rows(DataGridView grid) => grid.Rows.Cast<DataGridViewRow>().ToArray();
    /// <summary>
    /// Convert.ToString turns an empty cell into "", which the empty parm1 column check relies on.
    /// </summary>
    static string[] Column(DataGridView grid, string name) => Rows(grid).Select(r => Convert.ToString(r.Cells[name].Value)).ToArray();

    // ---- Modbus Master ---------------------------------------------------------------------------------

    static void Master_Run(string tool, Action<ImacModbusMasterForm> test)
    {
        // The name has no space before its first dash and must match the one the form reads its
        // port from.
        Config_Set(tool + "- Modbus Master Port - SerDrv", "cfg_comport", APP);
        Form_Run(tool, gs => new ImacModbusMasterForm(gs), form =>
        {
            // The sort is set before the roll call, so rows come in address order, which every
            // Column assertion in the Master tests assumes.
            Field<ComboBox>(form, "sort_comboBox").SelectedIndex = (int)IMM_SORTBY_OPTION.ADDR_UP;
            Assert.Equal("Port open", Click_And_Wait(form, "open_port_button", 5000));
            Assert.Equal("Roll Call found 4 module(s)", Click_And_Wait(form, "rollcall_button", 30000));
            test(form);
        });
    }

    [Fact]
    public void Job_RollCall_ListsTheModules_ThenTheirStatusDots_TheSummaryAndTheControllerVersion()
    {
        // Module 5 online, 10 in clash, 11 on scan but not roll called on L1, 20 system owned; address 7 on
        // scan with no module; 4 modules in the system's total
        Registers_Write(256 + 5, 0x0009);
        // Each address's status is written at 256 plus the address; register 927 holds the
        // system's module total.
        Registers_Write(256 + 7, 0x0001);
        Registers_Write(256 + 10, 0x0043);
        Registers_Write(256 + 20, 0x0029);
        Registers_Write(927, 4);

        Master_Run("ModbusFormsTests Master", form =>
        {
            var modules = Field<DataGridView>(form, "module_dgv");
            var summary = Field<DataGridView>(form, "summary_dgv");

            // Only the four roll-called modules are listed; address 7 appears only after the
            // status read below.
            Assert.Equal(new[] { "5", "10", "11", "20" }, Column(modules, "addr"));
            Assert.Equal(new[] { "1200-G2", "25068-G2", "25071-G2", "31002-G2" }, Column(modules, "sn"));
            Assert.Equal(new[] { "0-Switch Input 1", "PIM-DP (100 kPa)", "PIM-SP (360 bar)", "0" }, Column(modules, "sub_type"));
            Assert.Equal(new[] { "1", "7", "0", "0" }, Column(modules, "hw"));
            Assert.Equal(new[] { "3", "12", "12", "4" }, Column(modules, "fw"));
            Assert.Equal(new[] { "", "", "", "" }, Column(modules, "parm1"));        // not read yet

            Assert.Equal("Status read, 5 module(s) listed", Click_And_Wait(form, "read_status_button", 20000));
            Assert.Equal(new[] { "5", "7", "10", "11", "20" }, Column(modules, "addr"));
            // Sorted by address, row 1 is address 7, the address with no module.
            Assert.Equal("-", Column(modules, "type")[1]);                             // the offline module
            // The colours follow the row order 5, 7, 10, 11, 20.
            Assert.Equal(new[] { Color.Green, Color.Red, Color.Orange, Color.Red, Color.Blue },
                         Rows(modules).Select(r => r.Cells["status"].Style.ForeColor));
            // The data column is binary text in spaced groups; spaces are stripped and base 2
            // parsed, e.g. "0000 0000 0110 1001" gives 105.
            Assert.Equal(new[] { "105", "0" }, Column(modules, "data").Take(2).Select(d => Convert.ToInt32(d.Replace(" ", ""), 2).ToString()));
            // The Modules row shows the 4 written to register 927.
            Assert.Equal("4", Rows(summary).Single(r => (string)r.Cells[0].Value == "Modules").Cells[1].Value.ToString());

            Assert.Equal("Controller Version read", Click_And_Wait(form, "ctrl_version_button", 10000));
            Assert.Equal(new[] { "iMAC2 Controller", "FW 5.02  SW 5.02.7", "SLP 3.4  HW 2.1", "BOOT 1.02  A12345" },
                         Rows(summary).Where(r => (string)r.Cells[0].Value == "Controller").Select(r => (string)r.Cells[1].Value));
        });
    }

    [Fact]
    public void Job_ParmWritten_ReadsBack()
    {
        Master_Run("ModbusFormsTests Parms", form =>
        {
            var modules = Field<DataGridView>(form, "module_dgv");
            var boxes = Field<TextBox[]>(form, "parm_textBoxes");

            // The DI4 at address 5: its block 0 is address, input invert bits, factory use, L1 volts
            modules.CurrentCell = modules.Rows[0].Cells[0];
            // Writing stays disabled until a read has filled the boxes.
            Assert.False(Field<Button>(form, "write_parms_button").Enabled);           // read first
            Assert.Equal("Read Parm Blk 0 of S/N 1200-G2", Click_And_Wait(form, "read_parms_button", 20000));
            Assert.Equal("5", boxes[0].Text);

            boxes[1].Text = "0101";
            // Yellow marks an edited box; after a verified write it is no longer yellow.
            Assert.Equal(Color.Yellow, boxes[1].BackColor);
            Assert.Equal("Wrote and verified Parm Blk 0 of S/N 1200-G2", Click_And_Wait(form, "write_parms_button", 20000));
            // The written "0101" reads back as 5, shown as 16 bits in groups of four.
            Assert.Equal("0000 0000 0000 0101", Column(modules, "parm2")[0]);
            Assert.NotEqual(Color.Yellow, boxes[1].BackColor);
            Assert.NotEqual(Color.LightPink, modules.Rows[0].DefaultCellStyle.BackColor);
        });
    }

    // ---- Modbus Spotlight ------------------------------------------------------------------------------

    static void Spotlight_Run(string tool, int tcp_port, Action<ModbusSpotlightForm> test)
    {
        // Both the TCP and RTU settings are stored before the form is built, under the names the
        // form reads.
        Config_Set(tool + "-ISMM-TCP - EMC_TCP - Ethernet Config", "cfg_ip_addr", "127.0.0.1");
        Config_Set(tool + "-ISMM-TCP - EMC_TCP - Ethernet Config", "cfg_port_num", tcp_port.ToString());
        Config_Set(tool + "-ISMM-RTU - EMC_RTU-Serial Config", "cfg_comport", APP);
        Form_Run(tool, gs => new ModbusSpotlightForm(gs), form =>
        {
            // Start 0 with count 12 gives registers 0 to 11, twelve rows.
            Field<TextBox>(form, "start_reg_textBox").Text = "0";
            Field<TextBox>(form, "count_textBox").Text = "12";
            test(form);
        });
    }

    [Fact]
    public void Job_Spotlight_ReadsAndPollsARange_OnTcpAndOnRtu()
    {
        Spotlight_Run("ModbusFormsTests Spotlight", TCP_PORT, form =>
        {
            var values = Field<DataGridView>(form, "values_dgv");
            var poll = Field<Button>(form, "poll_button");
            var result = Field<Label>(form, "result_label");
            // reg3 is incremented before each write, 1001 then 1002, so the value left by the TCP
            // pass cannot satisfy the RTU pass's wait.
            int reg3 = 1000;

            foreach (int protocol in new[] { 0, 1 })      // TCP, RTU
            {
                Field<ComboBox>(form, "protocol_comboBox").SelectedIndex = protocol;
                // The same text is expected on the RTU pass, so the counts there start again from
                // one read.
                Assert.Equal("OK   Reads : 1   Fails : 0", Click_And_Wait(form, "read_button", 20000));
                Assert.Equal(Enumerable.Range(0, 12).Select(r => r.ToString()), Column(values, "Register"));
                Assert.Equal(new[] { "0", "105", "0069h", "110", "111" },
                             new[] { Column(values, "Value")[4], Column(values, "Value")[5], Column(values, "Hex")[5], Column(values, "Value")[10], Column(values, "Value")[11] });

                // A poll reads again and again, so a register changed at the slave shows
                poll.PerformClick();
                Assert.Equal("Stop", poll.Text);
                // Waiting for a second read shows the poll is running before the register is
                // changed.
                Ui_Wait(() => result.Text.StartsWith("OK   Reads : 2"), 20000);
                Registers_Write(3, ++reg3);
                // The length check keeps the wait from indexing a grid that is still being filled.
                Ui_Wait(() => Column(values, "Value").Length == 12 && Column(values, "Value")[3] == reg3.ToString(), 20000);
                poll.PerformClick();
                Ui_Wait(() => poll.Text == "Poll", 20000);
                // Three or more reads pass: a single digit from 3 to 9, or any number of two
                // digits or more.
                Assert.Matches(@"^OK   Reads : ([3-9]|\d\d+)   Fails : 0$", result.Text);
            }
        });
    }

    [Fact]
    public void EthernetConfig_ClosedWithAnEmptyPort_KeepsThePortInUse()
    {
        // With no locks the port box is editable; the form is never shown, and its close handler
        // is called directly through reflection with a null sender.
        using (var eth = new EthernetConfigForm("ModbusFormsTests Eth", new Ethernet_Config("127.0.0.1", 1502, 1, 1000), ETHERNET_CFG_LOCKS.NONE))
        {
            Field<TextBox>(eth, "port_num_textBox").Text = "";
            eth.GetType().GetMethod("Close_Button_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(eth, new object[] { null, EventArgs.Empty });
            Assert.Equal(1502, Field<Ethernet_Config>(eth, "cfg").port_num);
        }
    }

    [Fact]
    public void Job_Spotlight_ReadFromAClosedPort_Fails()
    {
        // Nothing listens on the port: the Modbus port cannot connect, so the read fails with no values
        Spotlight_Run("ModbusFormsTests Closed", TCP_PORT + 1, form =>
        {
            Field<ComboBox>(form, "protocol_comboBox").SelectedIndex = 0;
            // TCP_PORT + 1 is 15181.
            Assert.Equal("FAIL - see the Port Log   Reads : 0   Fails : 1", Click_And_Wait(form, "read_button", 20000));
            Assert.Equal(0, Field<DataGridView>(form, "values_dgv").RowCount);
        });
    }

    // ---- IMM_ModuleData and the module sort ----------------------------------------------------------

    [Fact]
    public void ModuleNames_WithoutModuleTxt_AreUnknown()
    {
        // module.txt is moved away for the test and moved back in finally, so later tests find it
        // again.
        string txt = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SLP Tool Chain", "module.txt");
        File.Move(txt, txt + ".away");
        try { using (var imac_utils = new ImacUtils()) Assert.Equal("Unknown", imac_utils.ModuleTxt_GetRollCallName(1)); }
        finally { File.Move(txt + ".away", txt); }
    }

    static IMM_ModuleData Module(int addr, int sn, int type_num)
    {
        // Builds module data as a roll call answer with this address, S/N and type would.
        var ctrl = new IMM_Rc_Rdsn_Wrsn_Ctrl { addr = addr, sn = sn, type_num = type_num };
        return new IMM_ModuleData(new IMM_RollCall(ctrl));
    }

    [Fact]
    public void ModuleData_ChangedParms_CountOnlyWhereTheRuleVerifies_StatusGivesTheDot()
    {
        ImacModuleTypeRules di4;
        using (var imac_utils = new ImacUtils()) di4 = imac_utils.ModuleType_GetInfo(IMAC_MOD_TYPE.DI4);

        IMM_ModuleData md = Module(5, 1200, 15);
        // The four parms are stored as last read, then copied to parms, so nothing differs yet.
        md.Parms_Last_RdSn_Set(new[] { 5, 3, 0, 120 });
        md.Copy_ParmsLastRdsn_To_Parms();
        // No error before any edit.
        Assert.False(md.Rollcall_or_WriteSN_or_ReadSN_Error(di4));

        md.parms[3] = 200;                                  // L1 volts: not verifiable
        Assert.False(md.Parm4_HasChanged(di4) || md.Parms_AnyHaveChanged(di4));
        md.parms[1] = 5;                                    // input invert bits: verifiable
        Assert.True(md.Parm2_HasChanged(di4) && md.Rollcall_or_WriteSN_or_ReadSN_Error(di4));

        md.Copy_ParmsLastRdsn_To_Parms();
        // A failed read of the S/N alone is an error, with no parm changed.
        md.rdsn_failed_bit = true;
        Assert.True(md.Rollcall_or_WriteSN_or_ReadSN_Error(di4));

        // An address with no module (S/N 0) never counts a change, and is offline while only on scan
        var offline = new IMM_ModuleData(7);
        offline.parms[1] = 5;
        Assert.False(offline.Parms_AnyHaveChanged(di4));
        offline.status = 0x0043;
        Assert.True(offline.IsOffline());
        offline.status = 0x0009;
        Assert.False(offline.IsOffline());

        // Maps each status word to the dot SimpleStatus_Update gives; 0x0000 and 0x0004 both give
        // none.
        var dots = new Dictionary<int, SimpleStatus>
        {
            { 0x0000, SimpleStatus.NONE }, { 0x0009, SimpleStatus.ONLINE_GREEN }, { 0x0001, SimpleStatus.OFFLINE_RED },
            { 0x0049, SimpleStatus.CLASH_ORANGE }, { 0x002B, SimpleStatus.CLASH_ORANGE }, { 0x0029, SimpleStatus.SYS_OWNED_BLUE },
            { 0x000D, SimpleStatus.L1_OWNED_BLACK }, { 0x0015, SimpleStatus.L2_OWNED_GREY }, { 0x0004, SimpleStatus.NONE }
        };
        foreach (var dot in dots)
        {
            md.status = dot.Key;
            md.SimpleStatus_Update();
            Assert.Equal(dot.Value, md.simple_status);
        }
        // Address 0 gives no dot even with the status that is green at address 5.
        offline = new IMM_ModuleData(0) { status = 0x0009 };
        offline.SimpleStatus_Update();
        Assert.Equal(SimpleStatus.NONE, offline.simple_status);
    }

    [Fact]
    public void ModuleSort_ByEachChoice_TiesSortedByTheNextValue()
    {
        // Modules_Sort sorts the list in place, as the test reads the same list back after each
        // call; SORT_CTRLS is indexed by IMM_SORTBY_OPTION.
        var sort = typeof(ImacModbusMasterForm).GetMethod("Modules_Sort", BindingFlags.NonPublic | BindingFlags.Static);
        var choices = (Sort_ModuleData_Ctrl[])typeof(ImacModbusMasterForm).GetField("SORT_CTRLS", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Each call sorts this same list, so each sort starts from the order the previous one
        // left.
        var modules = new List<IMM_ModuleData> { Module(11, 25071, 25), Module(5, 1200, 15), Module(20, 31002, 34), Module(10, 25068, 25), Module(3, 900, 25) };

        Func<Sort_ModuleData_Ctrl, int[]> sorted = choice =>
        {
            sort.Invoke(null, new object[] { modules, choice });
            return modules.Select(m => m.addr).ToArray();
        };
        // S/N descending: 31002, 25071, 25068, 1200, 900 give addresses 20, 11, 10, 5, 3.
        Assert.Equal(new[] { 20, 11, 10, 5, 3 }, sorted(choices[(int)IMM_SORTBY_OPTION.SN_DOWN]));
        // The PIMs (type 25) come after the telltale (34), by address among themselves
        Assert.Equal(new[] { 20, 3, 10, 11, 5 }, sorted(choices[(int)IMM_SORTBY_OPTION.TYPE_DOWN__ADDR_UP]));
        // Ascending address: 3, 5, 10, 11, 20.
        Assert.Equal(new[] { 3, 5, 10, 11, 20 }, sorted(choices[(int)IMM_SORTBY_OPTION.ADDR_UP]));
    }
}
