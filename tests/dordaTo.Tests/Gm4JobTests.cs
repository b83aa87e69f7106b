/*
 * Runs ImacGM4Form's jobs end to end against a Python Modbus device on a socat pseudo-terminal
 * pair, with the ESI gauge module supplying the pressure reference. The Device fixture is built
 * once for the whole class. It starts socat and the device, and it keeps one STA thread that runs
 * queued actions. Form_Run posts each test body to that thread, creates the form, points its
 * Modbus client at /dev/ttyUSB16 and shows it. Jobs are started by clicking buttons and awaited
 * with Pump_Until, which pumps WinForms messages and the thread's own context queue. Private form
 * members are reached by name through Field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

// The GM4 Manager's jobs, run through ImacGM4Form's own buttons and grid on the Modbus device stand-in
// (stubs/ModbusDevice) over RTU on the pty pair /dev/ttyUSB16 <-> /tmp/ttyUSB16_dev, with the ESI gauge
// stand-in (stubs/Esi) as the sensor reference.
public class Gm4JobTests : IClassFixture<Gm4JobTests.Device>
{
    // The stand-ins, and one UI thread for every test of the class with its own synchronization context,
    // as the program's message loop gives it: what the form's workers post runs on this thread while
    // a test waits (Mono's WinForms context would post to the process's first UI thread instead).
    public class Device : IDisposable
    {
        /// <summary>
        /// Both processes live for the whole class and are killed in Dispose.
        /// </summary>
        readonly Process socat, device;
        readonly Thread ui_thread;
        /// <summary>
        /// The UI thread consumes this queue. CompleteAdding ends its loop.
        /// </summary>
        readonly System.Collections.Concurrent.BlockingCollection<Action> ui_actions = new System.Collections.Concurrent.BlockingCollection<Action>();

        public Device()
        {
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=/dev/ttyUSB16 pty,raw,echo=0,link=/tmp/ttyUSB16_dev") { UseShellExecute = false });
            // Waits at most 5 s for socat to create the device link.
            for (int i = 0; i < 50 && !File.Exists("/tmp/ttyUSB16_dev"); i++) Thread.Sleep(100);
            device = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Repo_Dir(), "stubs/ModbusDevice/modbus_device.py") + "\" --rtu /tmp/ttyUSB16_dev")
                                   { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine blocks until the device prints its first line, which must be "ready" before
            // any test runs.
            Assert.Equal("ready", device.StandardOutput.ReadLine());
            ui_thread = new Thread(() =>
            {
                // Assigned on the new thread, so the ThreadStatic field is filled only for this
                // thread.
                ui_context = new Ui_Context();
                // Runs one test body at a time, in the order added.
                foreach (Action action in ui_actions.GetConsumingEnumerable()) action();
            });
            ui_thread.SetApartmentState(ApartmentState.STA);
            ui_thread.Start();
        }

        public void Ui_Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            ui_actions.Add(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
                finally { done.Set(); }
            });
            // Blocks the test thread for up to three minutes. An exception from the action is
            // rethrown here, wrapped.
            Assert.True(done.Wait(180000), "UI thread timed out");
            if (error != null) throw new Exception("UI thread failed", error);
        }

        public void Dispose()
        {
            // The UI thread is stopped first, and only then are the processes killed.
            ui_actions.CompleteAdding();
            ui_thread.Join(10000);
            device.Kill();
            socat.Kill();
        }
    }

    /// <summary>
    /// Only the fixture's UI thread has a value, so Pump_Until must run on that thread.
    /// </summary>
    [ThreadStatic] static Ui_Context ui_context;
    class Ui_Context : SynchronizationContext
    {
        readonly Queue<Action> posted = new Queue<Action>();
        /// <summary>
        /// Locked, because workers may post from other threads.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) { lock (posted) posted.Enqueue(() => d(state)); }
        public override SynchronizationContext CreateCopy() { return this; }
        public void Run_Posted()
        {
            while (true)
            {
                Action action;
                // Dequeues under the lock but runs the action outside it, so an action that posts
                // again does not block. The loop also drains newly posted work.
                lock (posted) { if (posted.Count == 0) return; action = posted.Dequeue(); }
                action();
            }
        }
    }

    // Controls made on the thread may install Mono's own context: the thread's is put back
    static void Ui_Context_Set()
    {
        if (SynchronizationContext.Current != ui_context) SynchronizationContext.SetSynchronizationContext(ui_context);
    }

    readonly Device stand_ins;
    public Gm4JobTests(Device device) { stand_ins = device; }

    static string Repo_Dir([CallerFilePath] string this_file = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this_file), "..", ".."));

    /// <summary>
    /// Looks up an instance field on the object's runtime type, public or private. An unknown name
    /// gives a null FieldInfo and throws.
    /// </summary>
    static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);

    // Runs the test on the UI thread with the form shown and its port set to the pty; message boxes are
    // answered OK and their titles kept.
    void Form_Run(Action<ImacGM4Form, List<string>> test)
    {
        stand_ins.Ui_Run(() =>
        {
            var boxes = new List<string>();
            using (var ok_timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // Creating the timer can install another context on this thread, so ours is put
                // back.
                Ui_Context_Set();
                ok_timer.Tick += (s, e) => Ok_Click(boxes);
                ok_timer.Start();
                using (var global_struct = new GlobalStruct { tool_name_full = "Gm4JobTests" })
                using (var form = new ImacGM4Form(global_struct))
                {
                    // Set again after the form's constructor, which creates many controls.
                    Ui_Context_Set();
                    var master = Field<ImacSlimModbusMaster>(form, "imac_slim_modbus_rtu_master");
                    // Sets the comport on the master's client configuration before Show, so every
                    // job opens the pty.
                    Field<SerialDriverConfigForm>(Field<EasyModbusClient>(master, "easy_modbus_client"), "sd_cfg_form").Config_Get().comport = "/dev/ttyUSB16";
                    form.Show();
                    test(form, boxes);
                }
            }
        });
    }

    static void Ok_Click(List<string> boxes)
    {
        // Matches every visible form except the main one, modal or not.
        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is ImacGM4Form)).ToList())
        {
            var controls = new List<Control> { form };
            for (int i = 0; i < controls.Count; i++) controls.AddRange(controls[i].Controls.Cast<Control>());
            Button ok = controls.OfType<Button>().FirstOrDefault(b => b.Visible && b.Text == "OK");
            if (ok != null)
            {
                boxes.Add(form.Text);
                ok.PerformClick();
                return;
            }
        }
    }

    /// <summary>
    /// Unlike a plain pump, a timeout here fails the test. The default limit is 20 s.
    /// </summary>
    static void Pump_Until(Func<bool> done, int timeout_ms = 20000)
    {
        var stop_watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(stop_watch.ElapsedMilliseconds < timeout_ms, "timed out");
            Ui_Context_Set();
            Application.DoEvents();
            ui_context.Run_Posted();
            Thread.Sleep(10);
        }
    }

    static void Click(ImacGM4Form form, string button)
    {
        Ui_Context_Set();
        Field<Button>(form, button).PerformClick();
    }

    // Clicks a job button and waits for the job to end; the status line's text is returned
    static string Job_Run(ImacGM4Form form, string button)
    {
        Click(form, button);
        // Waits until the job manager leaves BUSY, then up to 2 s for the posted completion to
        // replace "Busy..." on the status label.
        Pump_Until(() => Field<Job_Manager>(form, "job_mgr").status != STATUS.BUSY);
        Pump_Until(() => Field<Label>(form, "status_label").Text != "Busy...", 2000);
        return Field<Label>(form, "status_label").Text;
    }

    /// <summary>
    /// Finds the grid item that carries the parameter. If none does, First throws.
    /// </summary>
    static GM4_Data_Item Item(ImacGM4Form form, GM4_PARM_REF parm_ref) =>
        Field<Dictionary<Tuple<int, int>, GM4_Data_Item>>(form, "main_dgv_items").Values.First(i => i.parm_ref == parm_ref);

    // What the grid shows for a parameter
    static string Cell(ImacGM4Form form, GM4_PARM_REF parm_ref)
    {
        GM4_Data_Item item = Item(form, parm_ref);
        // The grid indexer takes the column first, then the row.
        return Convert.ToString(Field<DataGridView>(form, "main_dgv")[item.col, item.row].Value);
    }

    // Types text into a parameter's cell as a user would: the grid's edit start (refused for values that
    // are not editable) and the push of the typed text
    static void Cell_Edit(ImacGM4Form form, GM4_PARM_REF parm_ref, string text)
    {
        GM4_Data_Item item = Item(form, parm_ref);
        DataGridView grid = Field<DataGridView>(form, "main_dgv");
        var begin_edit = new DataGridViewCellCancelEventArgs(item.col, item.row);
        // Raises the protected CellBeginEdit so the form's handler can set Cancel for a value that
        // is not editable.
        typeof(DataGridView).GetMethod("OnCellBeginEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { begin_edit });
        Assert.False(begin_edit.Cancel);
        // Raises CellValuePushed with the typed text as Value, which hands the form the edit.
        typeof(DataGridView).GetMethod("OnCellValuePushed", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(grid, new object[] { new DataGridViewCellValueEventArgs(item.col, item.row) { Value = text } });
    }

    static void Find_And_Read_All(ImacGM4Form form)
    {
        Assert.Contains("Pass", Job_Run(form, "gm4s_find_button"));
        Assert.Contains("Pass", Job_Run(form, "read_all_button"));
    }

    [Fact]
    public void FindGm4s_ListsThePimsAndTheTelltale()
    {
        Form_Run((form, boxes) =>
        {
            // Read ALL with no module found yet fails; the next job's result is its own
            Click(form, "read_all_button");
            // Waits for the failure text, so the find job below starts only after the failed read
            // has ended.
            Pump_Until(() => Field<Label>(form, "status_label").Text == "ERROR - Process Failed");
            Assert.Contains("Pass", Job_Run(form, "gm4s_find_button"));
            var found = Field<ComboBox>(form, "gm4s_found_comboBox");
            // Found modules are listed in this order, and the first is selected.
            Assert.Equal(new[] { "25068-G2 PIM-DP (100 kPa)", "25071-G2 PIM-SP (360 bar)", "31002-G2 TELLTALE" }, found.Items.Cast<string>());
            Assert.Equal(0, found.SelectedIndex);
            Assert.True(Field<Button>(form, "write_button").Enabled);      // a module is selected
        });
    }

    [Fact]
    public void ReadAll_FillsTheGrid()
    {
        Form_Run((form, boxes) =>
        {
            Find_And_Read_All(form);
            Assert.Equal("7", Cell(form, GM4_PARM_REF.MOD_SUB_TYPE));
            Assert.Equal("2048", Cell(form, GM4_PARM_REF.RG_SETPOINT));
            Assert.Equal("1021", Cell(form, GM4_PARM_REF.S1_ADC_VAL_A));
            Assert.Equal("2021", Cell(form, GM4_PARM_REF.S1_ADC_VAL_B));
            Assert.Equal("23", Cell(form, GM4_PARM_REF.MSP430_TEMPERATURE));
            Assert.Equal("24", Cell(form, GM4_PARM_REF.LINE_VOLTAGE));
            Assert.Equal("0000", Cell(form, GM4_PARM_REF.FAC_PASSWORD));
            Assert.Equal("0000 0000 0000 0000", Cell(form, GM4_PARM_REF.HARD_FAULT_FLAGS));
            // The PIM's data register, at the address the module reports (10): 110 x 10 Pa
            GM4_Data_Item reg = Field<Dictionary<Tuple<int, int>, GM4_Data_Item>>(form, "main_dgv_items").Values.First(i => i.data_reg_ref == GM4_DATAREG_REF.PIM_REG1);
            Assert.Equal("1100", Convert.ToString(Field<DataGridView>(form, "main_dgv")[reg.col, reg.row].Value));
            // Warnings: the flags were read and none is set
            Assert.Equal("None", Field<TableForm>(form, "warnings_tf").Cell_Get(0, 1));
        });
    }

    [Fact]
    public void WriteModified_NeedsTheFactoryPassword_ThenReadsBack()
    {
        Form_Run((form, boxes) =>
        {
            // The second PIM, so the other tests keep reading the first one as the stand-in started it
            Assert.Contains("Pass", Job_Run(form, "gm4s_find_button"));
            // Every following job in this test works on the second module.
            Field<ComboBox>(form, "gm4s_found_comboBox").SelectedIndex = 1;
            Assert.Contains("Pass", Job_Run(form, "read_all_button"));
            Cell_Edit(form, GM4_PARM_REF.RG_SETPOINT, "2300");                 // above 2198: refused
            Assert.Equal("2048", Cell(form, GM4_PARM_REF.RG_SETPOINT));
            Cell_Edit(form, GM4_PARM_REF.RG_SETPOINT, "2100");
            // The accepted edit is held in value_in_ui until it is written.
            Assert.Equal(2100, Item(form, GM4_PARM_REF.RG_SETPOINT).value_in_ui);

            Click(form, "write_button");                // no password: refused
            // The refusal happens before any job starts, so the manager stays IDLE.
            Pump_Until(() => boxes.Contains("Missing Factory Password"));
            Assert.Equal(STATUS.IDLE, Field<Job_Manager>(form, "job_mgr").status);

            Cell_Edit(form, GM4_PARM_REF.FAC_PASSWORD, "CAFE");
            Assert.Contains("Pass", Job_Run(form, "write_button"));
            // The written setpoint does not get value_write_verify_failed set.
            Assert.False(Item(form, GM4_PARM_REF.RG_SETPOINT).value_write_verify_failed);

            Assert.Contains("Pass", Job_Run(form, "read_all_button"));        // read back from the module
            Assert.Equal("2100", Cell(form, GM4_PARM_REF.RG_SETPOINT));
        });
    }

    [Fact]
    public void ContinuousReadFocused_UpdatesTheSensor_StopsOnAbort()
    {
        Form_Run((form, boxes) =>
        {
            Find_And_Read_All(form);
            Field<CheckBox>(form, "sensor_1_checkBox").Checked = true;
            Button read_focused = Field<Button>(form, "read_focused_button");
            Click(form, "read_focused_button");
            // While the continuous read runs, the same button reads "Abort"; clicking it again
            // stops the read.
            Assert.Equal("Abort", read_focused.Text);
            Pump_Until(() => Field<TextBox>(form, "sensor_raw_a_value_textBox").Text == "1021");
            Pump_Until(() => read_focused.Enabled);                             // re-enabled after ~1 s
            Click(form, "read_focused_button");
            Pump_Until(() => Field<Job_Manager>(form, "job_mgr").status != STATUS.BUSY);
            // The abort shows on the status label as text starting with "ABORTED".
            Pump_Until(() => Field<Label>(form, "status_label").Text.StartsWith("ABORTED"), 2000);
            Assert.Equal("Continuous Read Focused", read_focused.Text);
        });
    }

    [Fact]
    public void SensorTools_ZeroAndGradient_FromTheGaugeReference()
    {
        // GetPressure reads this variable on every call, so the gauge reports 2.5 bar absolute.
        // The variable stays set for the rest of the test process.
        Environment.SetEnvironmentVariable(Module1.PRESSURE_SETTING, "2.5");
        Form_Run((form, boxes) =>
        {
            Find_And_Read_All(form);
            Field<CheckBox>(form, "sensor_1_checkBox").Checked = true;
            Field<TabControl>(form, "main_tab_control").SelectedTab = Field<TabPage>(form, "tab_sensor_tools");
            Field<RadioButton>(form, "sensor_cal_sim_radioButton").Checked = true;
            Field<ComboBox>(form, "ref_src_comboBox").SelectedItem = "ESI_GS4200_USB";
            Click(form, "ref_start_button");
            // The reference box shows the gauge reading with three decimals, formatted in the same
            // culture as this expectation.
            Pump_Until(() => Field<TextBox>(form, "sensor_ref_textBox").Text == (2.5).ToString("F3"));

            Click(form, "read_focused_button");
            Pump_Until(() => Field<TextBox>(form, "sensor_raw_a_value_textBox").Text == "1021");

            // reference 2.5 = (1021 - zero) x 1.0 + 0
            Field<NumericUpDown>(form, "sensor_gradient_numericUpDown").Value = 1.0m;
            Field<NumericUpDown>(form, "sensor_intercept_numericUpDown").Value = 0m;
            Click(form, "zero_calc_button");
            Assert.Equal(1018m, Field<NumericUpDown>(form, "sensor_zero_offset_numericUpDown").Value);
            // then 2.5 = (1021 - 1018) x gradient: 0.8333333, sent as x 0x800000
            Click(form, "gradient_calc_button");
            Assert.Equal(0.8333333m, Field<NumericUpDown>(form, "sensor_gradient_numericUpDown").Value);
            // 0.8333333 x 8388608 is about 6990506.3, shown as 6990506.
            Assert.Equal("6990506", Field<TextBox>(form, "sensor_gradient_encoded_textBox").Text);

            // The charts plot the readings
            var charts = Field<Sensor_Tools_Manager>(form, "sensor_tools_mgr").charts;
            var raw_a = Field<Chart>(charts[(int)SENSOR_CHART_TYPE.RAW_A], "chart").Series["RAW_A"].Points;
            // The newest point on the RAW_A series is the last raw reading, 1021.
            Assert.Equal(1021, raw_a.Last().YValues[0]);

            // Waits until the button can be clicked, then stops the continuous read and clicks
            // ref_start_button once more before the form is disposed.
            Pump_Until(() => Field<Button>(form, "read_focused_button").Enabled);
            Click(form, "read_focused_button");
            Pump_Until(() => Field<Job_Manager>(form, "job_mgr").status != STATUS.BUSY);
            Click(form, "ref_start_button");
        });
    }
}
