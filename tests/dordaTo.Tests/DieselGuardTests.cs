// Diesel Guard (tool 9100, DieselGuardForm): each job run from the form's buttons as a user would,
// against the Diesel Guard stand-in (stubs/DieselGuard, PIN 1234) on a socat pty; the decode of the
// GCS register block; the setpoint pre-checks.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Every test except GcsDecode goes through Session, so each one gets a fresh socat pair, device
/// process and form. Tests with admin_mode true expect the factory settings panel. The device log
/// that Session returns is checked after the lambda, once both processes have been killed.
/// </summary>
public class DieselGuardTests
{
    /// <summary>
    /// APP_PORT is the pty end the form opens, saved into its config in Session. DEV_PORT is the
    /// end the Python device is started on. socat creates both as symlinks.
    /// </summary>
    const string APP_PORT = "/dev/ttyUSB14";
    const string DEV_PORT = "/tmp/ttyUSB14_dev";
    /// <summary>
    /// Passed to the form as GlobalStruct.tool_name_full.
    /// </summary>
    const string TOOL_NAME = "DieselGuardTests";

    [Fact]
    public void Find_ReportsTheWirelessLink_AndOffersUnlock()
    {
        // The device log is asserted only after Session returns, so it holds every line the device
        // wrote during the test.
        var device = Session(false, (dg, dialogs) =>
        {
            // Job returns the events grid's text for the job's row. A "Completed at" prefix is
            // what these tests treat as success, and "Failed" as refusal.
            Assert.StartsWith("Completed at", dg.Job("find_btn", "Wireless Status"));
            Assert.True(dg.Ctl("lock_unlock_pnl").Enabled);
            Assert.Equal("Unlock", dg.Ctl("unlock_lock_btn").Text);
            // Finding the unit enables only the lock panel. Status reads stay disabled until an
            // unlock.
            Assert.False(dg.Ctl("status_get_pnl").Enabled);
        });
        Assert.Contains("TWL 0x7878 -> Wireless Link DG-RF V1.21 Ready", device);
    }

    [Fact]
    public void Unlock_WrongPinFails_FourInARowBringTheHint_RightPinUnlocks()
    {
        Session(false, (dg, dialogs) =>
        {
            dg.Job("find_btn", "Wireless Status");
            // A PIN that differs from the one the working unlock uses later in this test.
            dg.Ctl("lock_unlock_textBox").Text = "01111";
            // After each failed attempt the test counts the hint dialogs that Dialog_Ok has
            // already answered. Attempts 1 to 3 must give 0, and attempt 4 gives exactly 1.
            for (int i = 1; i <= 4; i++)
            {
                Assert.Equal("Failed", dg.Job("unlock_lock_btn", "Lock Status"));
                Assert.Equal(i == 4 ? 1 : 0, dialogs.Count(d => d == "Difficulty Unlocking?"));
            }
            // Four failures leave the unit locked, so status reads stay disabled.
            Assert.False(dg.Ctl("status_get_pnl").Enabled);

            dg.Ctl("lock_unlock_textBox").Text = "01234";
            // The same button now locks, and the status panel opens.
            Assert.StartsWith("Completed at", dg.Job("unlock_lock_btn", "Lock Status"));
            Assert.Equal("Lock", dg.Ctl("unlock_lock_btn").Text);
            Assert.True(dg.Ctl("status_get_pnl").Enabled);
        });
    }

    [Fact]
    public void ReadStatus_FillsTheStatusGridAndTheSettings()
    {
        // Admin mode, so the factory panel assertion at the end holds.
        Session(true, (dg, dialogs) =>
        {
            dg.Find_Unlock_Read();
            // Labels such as "Status" repeat under several headings, for example GAS and CLOCK, so
            // Status needs the heading to pick the right row.
            Assert.Equal("0.25 %v/v", dg.Status("GAS", "Value (%v/v)"));
            // Setpoints are shown as the value followed by the device's raw count in parentheses.
            Assert.Equal("0.75 %v/v (6400)", dg.Status("GAS", "Setpoint Low"));
            Assert.Equal("OK", dg.Status("GAS", "Status"));
            Assert.Equal("800 mA", dg.Status("BATTERY", "Charge Current"));
            Assert.Equal("CHG_ABSORPTION", dg.Status("BATTERY", "Charging"));
            Assert.Equal("45 °C", dg.Status("RTD", "RTD 1"));
            Assert.Equal("82 °C (DISABLED)", dg.Status("RTD", "RTD 2"));
            Assert.Equal("67 °C (ALARM_HI)", dg.Status("RTD", "RTD 3"));
            Assert.Equal("1480 Hz", dg.Status("RPM", "RPM"));
            Assert.Equal("0.800 V", dg.Status("AUX", "AUX"));
            Assert.Equal("RTC_ERROR_GR_60S", dg.Status("CLOCK", "Status"));
            Assert.Equal("V1.21", dg.Status("VERSIONS", "Wireless Interface"));
            Assert.Equal("V6.01W Build:24.03.18", dg.Status("VERSIONS", "Main unit"));

            // The same read also fills the editable setting controls, not only the grid.
            Assert.Equal("1.00", dg.Ctl("gas_alarm_hi_sp_txb").Text);
            Assert.Equal("140", dg.Ctl("rtd1_alarm_hi_sp_txb").Text);
            Assert.False(((CheckBox)dg.Ctl("rtd2_enable_chb")).Checked);
            Assert.Equal("2", dg.Ctl("shdn_time_cmb").Text);
            Assert.Equal("00042", dg.Ctl("id_cfg_mkb").Text);
            Assert.True(dg.Ctl("user_settings_pnl").Enabled);
            // admin mode: the factory panel comes with the settings
            Assert.True(dg.Ctl("factory_settings_pnl").Visible && dg.Ctl("factory_settings_pnl").Enabled);
        });
    }

    [Fact]
    public void UserSettings_AreWritten_AndTheNextReadShowsThem()
    {
        var device = Session(false, (dg, dialogs) =>
        {
            dg.Find_Unlock_Read();
            ((CheckBox)dg.Ctl("user_settings_unlock_cb")).Checked = true;
            Assert.Contains("User Settings Access", dialogs);

            // Type sets the text and raises Enter, so the form's key handling runs before the set
            // button is clicked.
            dg.Type("gas_alarm_lo_sp_txb", "0.60");
            dg.Type("gas_alarm_hi_sp_txb", "1.20");
            Assert.StartsWith("Completed at", dg.Job("gas_cfg_set_btn", "Gas"));
            dg.Type("rtd1_alarm_lo_sp_txb", "20");
            dg.Type("rtd1_alarm_hi_sp_txb", "120");
            ((CheckBox)dg.Ctl("rtd1_shdn_chb")).Checked = true;
            Assert.StartsWith("Completed at", dg.Job("rtd1_cfg_set_btn", "RTD1"));
            ((ComboBox)dg.Ctl("shdn_time_cmb")).SelectedItem = "5";
            Assert.StartsWith("Completed at", dg.Job("shdn_time_cfg_set_btn", "Shutdown Time"));
            // After the writes, the form shows get_status_label.
            Assert.True(dg.Ctl("get_status_label").Visible);

            // The form shows the unit's values again after the next read
            dg.Type("gas_alarm_lo_sp_txb", "0.10");
            ((ComboBox)dg.Ctl("shdn_time_cmb")).SelectedItem = "1";
            Assert.StartsWith("Completed at", dg.Job("status_get_btn", "Status Data"));
            // The low setpoint written as 0.60 comes back as count 5920, where it was 0.75 (6400)
            // before.
            Assert.Equal("0.60 %v/v (5920)", dg.Status("GAS", "Setpoint Low"));
            Assert.Equal("0.60", dg.Ctl("gas_alarm_lo_sp_txb").Text);
            Assert.Equal("120", dg.Ctl("rtd1_alarm_hi_sp_txb").Text);
            Assert.True(((CheckBox)dg.Ctl("rtd1_shdn_chb")).Checked);
            Assert.Equal("5", dg.Ctl("shdn_time_cmb").Text);
        });
        // Each device log line holds a command code, its hex argument and the reply. These lines
        // show that the three writes reached the device and were answered OK.
        Assert.Contains("SA1 0x1720 -> OK", device);
        Assert.Contains("T1E 0xAA55 -> OK", device);
        Assert.Contains("SST 0x012C -> OK", device);
    }

    [Fact]
    public void SyncClock_SetsTheUnitClock_AndTheUnitPowersOff()
    {
        Session(false, (dg, dialogs) =>
        {
            dg.Find_Unlock_Read();
            Assert.Equal("RTC_ERROR_GR_60S", dg.Status("CLOCK", "Status"));
            ((CheckBox)dg.Ctl("user_settings_unlock_cb")).Checked = true;
            // Setting the clock powers the unit off, so the form disables the lock panel and the
            // unit has to be found and unlocked again.
            Assert.StartsWith("Completed at", dg.Job("rtc_cfg_set_btn", "Clock"));
            // Powered off: the unit must be found and unlocked again
            Assert.False(dg.Ctl("lock_unlock_pnl").Enabled);

            dg.Find_Unlock_Read();
            Assert.Equal("OK", dg.Status("CLOCK", "Status"));
            // The clock cell must begin with today's date in dd/MM/yyyy form.
            Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy"), dg.Status("CLOCK", "Clock"));
        });
    }

    [Fact]
    public void Lock_LocksTheUnit()
    {
        var device = Session(false, (dg, dialogs) =>
        {
            dg.Find_Unlock_Read();
            // Once the unit is unlocked, the same button sends the lock instead.
            Assert.StartsWith("Completed at", dg.Job("unlock_lock_btn", "Lock Status"));
            Assert.Equal("Unlock", dg.Ctl("unlock_lock_btn").Text);
            Assert.False(dg.Ctl("status_get_pnl").Enabled);
            Assert.False(dg.Ctl("user_settings_pnl").Enabled);
        });
        Assert.Contains("LUA 0x04D2 -> OK", device);
    }

    [Fact]
    public void FactoryPanel_WithItsPassword_SetsTheId_AndACalibrationLocksItsButton()
    {
        // Admin mode is needed for the factory password box to work.
        var device = Session(true, (dg, dialogs) =>
        {
            dg.Find_Unlock_Read();
            Assert.False(dg.Ctl("fac_general_gpb").Visible);
            // The password is the program's setting: changed in dordaTo.exe.config, the shipped one unlocks nothing
            string config = typeof(DieselGuardForm).Assembly.Location + ".config", shipped = File.ReadAllText(config);
            // The finally block restores the shipped text even when an assertion fails, so the
            // rest of this test and any later test read the original file.
            File.WriteAllText(config, shipped.Replace("\"csmwshop\"", "\"shopflor\""));
            try
            {
                dg.Ctl("factory_pw_mkb").Text = "csmwshop";
                // Ui_Pump returns early only if the group appears. Otherwise it pumps for the full
                // second, so the assertion below runs after the form has had time to react.
                Ui_Pump(() => dg.Ctl("fac_general_gpb").Visible, 1000);
                Assert.False(dg.Ctl("fac_general_gpb").Visible);
            }
            finally { File.WriteAllText(config, shipped); }
            // Mono's MaskedTextBox hands TextChanged its mask characters while the text goes in:
            // the form compares once the text has landed
            dg.Ctl("factory_pw_mkb").Text = "";
            // The empty assignment first makes this one a real change, so TextChanged fires with
            // the full password.
            dg.Ctl("factory_pw_mkb").Text = "csmwshop";
            Ui_Pump(() => dg.Ctl("fac_general_gpb").Visible, 2000);
            Assert.True(dg.Ctl("fac_general_gpb").Visible && dg.Ctl("fac_cal_gpb").Visible);

            dg.Ctl("id_cfg_mkb").Text = "00077";
            Assert.StartsWith("Completed at", dg.Job("id_cfg_set_btn", "ID"));
            Assert.StartsWith("Completed at", dg.Job("gas_zero_cal_btn", "Gas Zero"));
            Assert.True(((CheckBox)dg.Ctl("gas_zero_cal_chb")).Checked);
            // A stored gas zero ticks its checkbox and disables its button.
            Assert.False(dg.Ctl("gas_zero_cal_btn").Enabled);

            // The box is filled with a different ID and not sent. The next read must replace it
            // with the 00077 stored on the unit.
            dg.Ctl("id_cfg_mkb").Text = "00000";
            Assert.StartsWith("Completed at", dg.Job("status_get_btn", "Status Data"));
            Assert.Equal("00077", dg.Ctl("id_cfg_mkb").Text);
        });
        Assert.Contains("IGZ 0x7878 -> Zero Stored", device);
    }

    [Fact]
    public void SetpointPreChecks_RefuseLowAboveHigh_AndSendNothing()
    {
        var device = Session(false, (dg, dialogs) =>
        {
            dg.Find_Unlock_Read();
            ((CheckBox)dg.Ctl("user_settings_unlock_cb")).Checked = true;
            dg.Type("gas_alarm_lo_sp_txb", "1.50");
            // 1.50 is above the 1.00 high setpoint read from the unit, so the pre-check refuses
            // it.
            Assert.Equal("Failed", dg.Job("gas_cfg_set_btn", "Gas"));
            dg.Type("rtd1_alarm_lo_sp_txb", "150");
            Assert.Equal("Failed", dg.Job("rtd1_cfg_set_btn", "RTD1"));
            // Each refused pre-check raised its own "Setpoint Error" box.
            Assert.Equal(2, dialogs.Count(d => d == "Setpoint Error"));
            dg.Type("rtd1_alarm_hi_sp_txb", "99999999999");         // too long: set to the top limit
            // The over-long entry is refused as well: the box is clamped to 200 and a third error
            // box appears.
            Assert.Equal("200", dg.Ctl("rtd1_alarm_hi_sp_txb").Text);
            Assert.Equal(3, dialogs.Count(d => d == "Setpoint Error"));
        });
        // No SA1 or T1L command reached the device, so the pre-checks stopped each write before
        // sending.
        Assert.DoesNotContain(device, l => l.StartsWith("SA1") || l.StartsWith("T1L"));
    }

    [Fact]
    public void GcsDecode_OfTheDebugRegisterBlock()
    {
        // No Session or device is used here. The port object is created on a UI thread, its debug
        // method fills regs, and the values are compared.
        DG_Status_Registers r = null;
        Ui_Thread_Run(() =>
        {
            using (var port = new DieselGuardPort())
            {
                port.Debug_Status_Data_Registers();
                r = port.regs;
            }
        });
        Assert.True(r.data_ok);
        // Grouping the fields in tuples compares them element by element, and a failure prints the
        // whole group.
        Assert.Equal((8640, 29, 5280, 8800, DG_STATUS_FLAG.ALARM_LO), (r.gas_value_cnt, r.gas_value_lel, r.gas_sp_lo, r.gas_sp_hi, r.gas_status));
        Assert.Equal((13, 14.3f, DG_STATUS_FLAG.CHG_TRICKLE, DG_STATUS_FLAG.OFF, 17), (r.bat_i, r.bat_v, r.bat_charging, r.bat_in_status, r.bat_level));
        Assert.Equal((53, 86, 73), (r.rtd1_degc, r.rtd2_degc, r.rtd3_degc));
        Assert.Equal((0xFFFF, 22, 140, false, true, true), (r.rtd1_sp_hi, r.rtd2_sp_lo, r.rtd2_sp_hi, r.rtd1_shdn_enable, r.rtd2_shdn_enable, r.rtd3_shdn_enable));
        Assert.Equal((DG_STATUS_FLAG.DISABLED, DG_STATUS_FLAG.OK_INVIS), (r.rtd1_status, r.rtd2_status));
        Assert.Equal((793, 600, 800, DG_STATUS_FLAG.OK_INVIS), (r.rpm_hz, r.rpm_sp_lo, r.rpm_sp_hi, r.rpm_status));
        Assert.Equal((1.37f, 5000, 11000, false, DG_STATUS_FLAG.ALARM_HI), (r.aux_v, r.aux_sp_lo, r.aux_sp_hi, r.aux_shdn_enable, r.aux_status));
        Assert.Equal((63.8f, DG_DISP_TYPE.ISA, 575, 3), (r.engine_hours, r.disp_type, r.id, r.shdn_alt_lost_time));
        Assert.Equal(new DateTime(2025, 11, 17, 13, 14, 15), r.rtc_date_time);
    }

    // The form and what the user sees and does on it
    class Dg
    {
        /// <summary>
        /// Set by Session to the shown form.
        /// </summary>
        public Form form;

        /// <summary>
        /// Searches the whole control tree and takes the first match. A name with no match throws
        /// IndexOutOfRangeException.
        /// </summary>
        public Control Ctl(string name) { return form.Controls.Find(name, true)[0]; }

        // Clicks a job's button; returns its row's message once the form takes clicks again
        public string Job(string button, string event_label)
        {
            // the main thread's completion is posted to the context current when it starts
            SynchronizationContext.SetSynchronizationContext(Ui_Context.ui_thread);
            // a user reaches only a button that lies inside the window
            Control b = Ctl(button);
            // Maps the button's area to screen coordinates, then back into the form's client area.
            // A layout that pushes the button out of view fails the test.
            Assert.True(form.ClientRectangle.Contains(form.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))), button + " lies outside the window");
            ((Button)b).PerformClick();
            // find_pnl being enabled again is taken as the end of the job. After 30 s the row is
            // read whatever the state.
            Ui_Pump(() => Ctl("find_pnl").Enabled, 30000);
            // Searching from row 0 returns the topmost row that carries the label.
            return Row_Value("events_dgv", event_label, 0);
        }

        // Types into a setpoint box and presses Enter
        public void Type(string textbox, string text)
        {
            Control tb = Ctl(textbox);
            tb.Text = text;
            // OnKeyDown is protected, so reflection is used to run the box's KeyDown handlers as a
            // real Enter press would.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tb, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        // The status grid's value beside a label, under a heading
        public string Status(string heading, string label)
        {
            var rows = ((DataGridView)Ctl("status_regs_dgv")).Rows.Cast<DataGridViewRow>().ToList();
            // FindIndex gives -1 for a missing heading, so the search starts at row 0. If the
            // heading is at row 5, the search starts at row 6.
            return Row_Value("status_regs_dgv", label, rows.FindIndex(r => (string)r.Cells[0].Value == heading) + 1);
        }

        string Row_Value(string dgv, string label, int from_row)
        {
            var rows = ((DataGridView)Ctl(dgv)).Rows.Cast<DataGridViewRow>().Skip(from_row);
            // First throws when no row below from_row matches. Convert.ToString turns an empty
            // cell's null into "".
            return Convert.ToString(rows.First(r => (string)r.Cells[0].Value == label).Cells[1].Value);
        }

        /// <summary>
        /// The shared setup: each of the three jobs must complete before the next starts.
        /// </summary>
        public void Find_Unlock_Read()
        {
            Assert.StartsWith("Completed at", Job("find_btn", "Wireless Status"));
            Ctl("lock_unlock_textBox").Text = "01234";
            Assert.StartsWith("Completed at", Job("unlock_lock_btn", "Lock Status"));
            Assert.StartsWith("Completed at", Job("status_get_btn", "Status Data"));
        }
    }

    // Starts the stand-in, opens the form (the port picked last time is the stand-in's) and runs the
    // body on the UI thread, OK on any message box (its caption kept); returns the stand-in's log
    static List<string> Session(bool admin_mode, Action<Dg, List<string>> body)
    {
        var device = new List<string>();
        // Set when the device prints a line starting with "listening". Every other output line
        // goes into the log.
        var listening = new ManualResetEvent(false);
        Process socat = null, stand_in = null;
        try
        {
            // links a killed socat left behind would be taken for the new ones
            File.Delete(APP_PORT);
            // Deleting a link that does not exist is not an error, so this also runs on a clean
            // start.
            File.Delete(DEV_PORT);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + APP_PORT + " pty,raw,echo=0,link=" + DEV_PORT) { UseShellExecute = false });
            // Waits at most 5 s (50 x 100 ms) for socat's device link, then starts the device
            // anyway.
            for (int i = 0; i < 50 && !File.Exists(DEV_PORT); i++) Thread.Sleep(100);
            stand_in = Process.Start(new ProcessStartInfo("python3", Repo_Dir() + "stubs/DieselGuard/dieselguard.py --port " + DEV_PORT)
                                     { UseShellExecute = false, RedirectStandardOutput = true });
            // Output arrives on a thread-pool thread, hence the lock on device. A null line marks
            // the end of the stream.
            stand_in.OutputDataReceived += (s, e) => { if (e.Data == null) return; if (e.Data.StartsWith("listening")) listening.Set(); else lock (device) device.Add(e.Data); };
            stand_in.BeginOutputReadLine();
            // If the device never reports that it is listening, the test fails within 10 s.
            Assert.True(listening.WaitOne(10000), "stand-in did not start");

            Ui_Thread_Run(() =>
            {
                // The config is saved and disposed before the form is created, so the form reads
                // APP_PORT as its port.
                using (var cfg = new ConfigFile("DieselGuardPort-Serial Config"))
                {
                    cfg.WriteKeyStr("cfg_comport", APP_PORT);
                    cfg.SaveToFile();
                }
                var dialogs = new List<string>();
                // A WinForms timer ticks only while this thread pumps messages, during Ui_Pump or
                // inside a message box's own loop. Each tick answers at most one box.
                var answer_timer = new System.Windows.Forms.Timer { Interval = 100 };
                answer_timer.Tick += (s, e) => Dialog_Ok(dialogs);
                answer_timer.Start();
                try
                {
                    // tool_type 9100 is Diesel Guard's number, as named for this tool.
                    using (var global_struct = new GlobalStruct { tool_type = 9100, tool_name_full = TOOL_NAME, admin_mode = admin_mode })
                    using (var form = new DieselGuardForm(global_struct))
                    {
                        form.Show();
                        body(new Dg { form = form }, dialogs);
                    }
                }
                finally { answer_timer.Dispose(); }
            });
        }
        finally
        {
            // Runs even when the body fails. Each kill waits at most 5 s for the process to exit.
            if (stand_in != null && !stand_in.HasExited) { stand_in.Kill(); stand_in.WaitForExit(5000); }
            if (socat != null && !socat.HasExited) { socat.Kill(); socat.WaitForExit(5000); }
            // Removes the links so the next Session starts without them.
            File.Delete(APP_PORT);
            File.Delete(DEV_PORT);
        }
        // Returns a copy taken under the lock, because the output handler may still be adding
        // lines.
        lock (device) return device.ToList();
    }

    // Clicks OK on whichever message box is up, keeping its caption
    static void Dialog_Ok(List<string> dialogs)
    {
        // Only visible modal forms are matched, so the main form is never clicked. ToList copies
        // the list, because clicking OK closes a form and changes OpenForms.
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
        {
            var controls = new List<Control> { form };
            // Breadth-first walk: the list grows while it is read by index, so nested controls are
            // reached too.
            for (int i = 0; i < controls.Count; i++) controls.AddRange(controls[i].Controls.Cast<Control>());
            Button ok = controls.OfType<Button>().FirstOrDefault(b => b.Visible && b.Text == "OK");
            if (ok == null) continue;
            dialogs.Add(form.Text);
            // Returns after one box, so a box that opens another is handled on a later tick.
            ok.PerformClick();
            return;
        }
    }

    // Lets the form's timers, message boxes and the main thread's completion run until done (bounded)
    static void Ui_Pump(Func<bool> done, int timeout_ms)
    {
        var stop_watch = Stopwatch.StartNew();
        // Checks done before each pass. A timeout ends the wait without failing, and the caller's
        // next assertion decides the result.
        while (!done() && stop_watch.ElapsedMilliseconds < timeout_ms)
        {
            Application.DoEvents();
            // Runs the completions that the context received, on this thread, after DoEvents.
            Ui_Context.Run_Posted();
            Thread.Sleep(10);
        }
    }

    // The UI thread's context: what the BackgroundWorker posts (its completion) runs in Ui_Pump on
    // this thread. Mono's WindowsFormsSynchronizationContext (which its controls install) posts to
    // the first UI thread the process had, gone once another test has ended.
    class Ui_Context : SynchronizationContext
    {
        /// <summary>
        /// Each thread has its own field. Ui_Thread_Run fills it, and on any other thread it stays
        /// null, so Run_Posted does nothing there.
        /// </summary>
        [ThreadStatic] public static Ui_Context ui_thread;
        readonly System.Collections.Concurrent.ConcurrentQueue<Action> posted = new System.Collections.Concurrent.ConcurrentQueue<Action>();

        /// <summary>
        /// Post only queues the work; nothing runs until Run_Posted drains the queue.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) { posted.Enqueue(() => d(state)); }
        /// <summary>
        /// Returning the same instance means every copy taken by a worker posts into this one
        /// queue.
        /// </summary>
        public override SynchronizationContext CreateCopy() { return this; }

        public static void Run_Posted()
        {
            Action action;
            while (ui_thread != null && ui_thread.posted.TryDequeue(out action)) action();
        }
    }

    static string Repo_Dir([System.Runtime.CompilerServices.CallerFilePath] string this_file = "")
    {
        // CallerFilePath is this source file's path, fixed at compile time. Two levels up is the
        // repository root, and the result keeps its trailing separator, which is why "stubs/..."
        // is appended without one.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this_file), "../../"));
    }

    // Runs on an STA thread of its own, as the program's UI thread
    static void Ui_Thread_Run(Action action)
    {
        Exception error = null;
        // Any exception is kept and rethrown on the test thread, so the test fails with the UI
        // thread's error as its cause.
        var thread = new Thread(() =>
        {
            try
            {
                Ui_Context.ui_thread = new Ui_Context();
                action();
            }
            catch (Exception ex) { error = ex; }
        });
        // WinForms needs an STA thread.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // The join is capped at two minutes.
        Assert.True(thread.Join(120000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }
}
