/*
 * Runs the form's background work and its sensor calibration tools. A worker thread takes tasks
 * from job_mgr one at a time until it gets none or an abort is requested. It reads data registers,
 * writes parameter blocks over the Modbus RTU master and marks items for writing. Every item in
 * main_dgv_items carries a module value, a UI value and read, write and changed flags, which both
 * the worker and the UI thread use. When a grid refresh is needed, the worker hands it to the UI
 * thread through ReportProgress and waits until TasksThread_ProgressChanged releases it; on
 * completion job_mgr.status is set from the stored result. The rest sets up comms, GUI locks,
 * images, help and the warnings table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace dordaTo
{
    public partial class ImacGM4Form : Form
    {
        // Tasks
        private bool Task_DgvItems_ModuleDataregs_Read()
        {
            // The value that value_needs_reading is compared against: with true, only items still
            // flagged for reading are gathered here and updated afterwards.
            bool read_only_if_dgvitem_needs_reading = true;

            // Consolidate a list of all Regs that we'll need to read
            List<int> reg_addr_list = new List<int>();
            ISMM_READ_DATAREGS_TASK_ITEM ismm_data_reg_read_task;

            // The shared task list is emptied so that it holds only this read's task, both when
            // executed and when scanned for results below.
            job_mgr.ismm_tasks.Clear();

            // Consolidate a list of regs to read
            foreach (GM4_Data_Item data_item in main_dgv_items.Values)
            {
                if (data_item.value_needs_reading == read_only_if_dgvitem_needs_reading)
                {
                    if (data_item.value_type == MOD_VALUE_TYPE.REG)
                    {
                        // Several items can share one register, so each address is added once; two
                        // items at address 40 give one entry in the list.
                        if (!reg_addr_list.Contains(data_item.data_reg_addr))
                        {
                            // A PIM_REG1 item has no fixed address: it takes the module value of
                            // the PIM_XX_ADDR parm. That parm must already have been read, which
                            // TasksThread_DoWork ensures by running the parm read first.
                            if (data_item.data_reg_ref == GM4_DATAREG_REF.PIM_REG1)
                            {
                                // Find out what PIM_XX is
                                data_item.data_reg_addr = Main_Dgv_Item_FindParm(GM4_PARM_REF.PIM_XX_ADDR).value_in_module;
                            }
                            reg_addr_list.Add(data_item.data_reg_addr);
                        }
                    }
                }
            }

            // Nothing to read counts as success, without using the bus or changing the error
            // counter.
            if (reg_addr_list.Count == 0)
            {
                GC.KeepAlive(this);
                return true;
            }

            // Addresses go to the read task in ascending order, so [12, 3, 7] becomes [3, 7, 12].
            reg_addr_list.Sort();

            ismm_data_reg_read_task = new ISMM_READ_DATAREGS_TASK_ITEM(reg_addr_list);
            job_mgr.ismm_tasks.Add(ismm_data_reg_read_task);

            imac_slim_modbus_rtu_master.Tasks_Execute(job_mgr.ismm_tasks);

            STATUS status;

            // Polls the master until it is no longer BUSY. An abort request is passed on to the
            // master so that the wait can end, and Abort may be called again on each pass while
            // the master stays busy.
            do
            {
                if (tasks_thread.Custom_WasAbortRequested())
                {
                    imac_slim_modbus_rtu_master.Abort();
                }

                status = imac_slim_modbus_rtu_master.Status();
            } while (status == STATUS.BUSY);

            bool result = true;

            if (status == STATUS.PASS)
            {
                // The short-term error count drops by one per good read and stops at zero: three
                // failures then two passes leave 1. CommsErrorLabel_Update shows it in red while
                // it is above zero.
                if (job_mgr.ismm_read_error_cnt != 0)
                {
                    job_mgr.ismm_read_error_cnt--;
                }

                foreach (var task in job_mgr.ismm_tasks)
                {
                    // An exact type comparison, so only tasks of exactly this type are read back.
                    if (task.GetType() == typeof(ISMM_READ_DATAREGS_TASK_ITEM))
                    {
                        int value_int;
                        ISMM_READ_DATAREGS_TASK_ITEM item = task as ISMM_READ_DATAREGS_TASK_ITEM;

                        foreach (GM4_Data_Item dgv_item in main_dgv_items.Values)
                        {
                            value_int = 0;

                            // Every flagged REG item whose address came back gets the value, and
                            // items sharing an address all get the same one. An item whose address
                            // is missing from reg_data stays flagged and is tried on the next
                            // read.
                            if (dgv_item.value_type == MOD_VALUE_TYPE.REG && dgv_item.value_needs_reading == read_only_if_dgvitem_needs_reading)
                            {
                                if (item.reg_data.TryGetValue(dgv_item.data_reg_addr, out value_int))
                                {
                                    // Module and UI values are set together, so a fresh read never
                                    // looks like a user edit to
                                    // Task_DgvItems_ModuleParms_MarkModifiedForWriting.
                                    dgv_item.value_in_module = value_int;
                                    dgv_item.value_in_ui = value_int;
                                    dgv_item.value_needs_reading = false;
                                    // By definition, it becomes modified since UI item is initially different than the actual item
                                    dgv_item.value_in_ui_changed = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // On failure every item keeps its read flag, so the same registers are requested
                // again next time.
                job_mgr.ismm_read_error_cnt++;
                result = false;
            }

            return result;
        }

        // Tasks
        private bool Task_DgvItems_ModuleParms_MarkModifiedForWriting()
        {
            // Marks each PARM item the user changed (UI value differs from module value) and, if
            // any, the factory password item as well.
            status_log.Add("Task_RowItems_ModuleData_MarkModifiedForWriting()");

            bool found_one = false;

            foreach (GM4_Data_Item dgv_item in main_dgv_items.Values)
            {
                if (dgv_item.value_type == MOD_VALUE_TYPE.PARM)
                {
                    if (dgv_item.value_in_ui != dgv_item.value_in_module)
                    {
                        dgv_item.value_needs_writing = true;
                        // A new write attempt clears any verify failure left from an earlier write
                        // of this item.
                        dgv_item.value_write_verify_failed = false;
                        found_one = true;

                        // When user changes a value, automatically include the Factory Password for unlocking
                    }
                }
            }

            // The password item is flagged only when at least one parm differs, and
            // Task_DgvItems_ModuleParms_Write then moves it to the front.
            if(found_one == true)
            {
                foreach (GM4_Data_Item dgv_item in main_dgv_items.Values)
                {
                    if(dgv_item.parm_ref == GM4_PARM_REF.FAC_PASSWORD)
                    {
                        dgv_item.value_needs_writing = true;
                    }
                }
            }

            GC.KeepAlive(this);
            // False means nothing differed and there is nothing to write.
            return found_one;

        }

        // Tasks
        private bool Task_DgvItems_ModuleParms_Write()
        {
            bool found_one = true;

            status_log.Add("Task_RowItems_WriteModuleData()");

            // Keyed by parm block index, each holding a four-int verify pattern. Its keys are also
            // the set of blocks to write: one write task is built per key.
            Dictionary<int, int[]> verify_before_write = new Dictionary<int, int[]>();

            job_mgr.ismm_tasks.Clear();

            // Start by finding parms to write
            List<GM4_Data_Item> dgv_items_to_write = new List<GM4_Data_Item>();
            foreach (GM4_Data_Item dgv_item in main_dgv_items.Values)
            {
                if (dgv_item.value_needs_writing == true)
                {
                    if (dgv_item.value_type == MOD_VALUE_TYPE.PARM)
                    {
                        dgv_items_to_write.Add(dgv_item);
                    }
                }
            }

            // Check to see if Fac Password is in the bunch, and if so put it first
            int password_idx;
            // The password item goes to the front, so its block is the first added to
            // verify_before_write, from which the write tasks are built in turn.
            password_idx = dgv_items_to_write.FindIndex(GM4_Data_Item.IsFacPassword);
            if (password_idx != -1)
            {
                // With [A, B, P] and the password at index 2, the list becomes [P, A, B].
                GM4_Data_Item temp = dgv_items_to_write[password_idx];
                dgv_items_to_write.RemoveAt(password_idx);
                dgv_items_to_write.Insert(0, temp);
            }

            // Need to modify the Job_Manager.parm_repo with the value_in_ui now
            foreach (GM4_Data_Item dgv_item in dgv_items_to_write)
            {
                if (dgv_item.value_needs_writing == true)
                {
                    if (dgv_item.value_type == MOD_VALUE_TYPE.PARM)
                    {
                        if (!verify_before_write.ContainsKey(dgv_item.parm_blk_idx))
                        {
                            // Every block holding a flagged item gets an entry even when none of
                            // its items is verifiable, so the block is still written.
                            verify_before_write.Add(dgv_item.parm_blk_idx, new int[4]);
                        }

                        if (dgv_item.verifiable == true)
                        {
                            // This holds the values to verify before writing afterwards
                            int[] item_to_verify;
                            item_to_verify = verify_before_write[dgv_item.parm_blk_idx];
                            // Verifiable items are entered in their block's pattern by the same
                            // Parm_Pack call used for the write, with -1 as the value, at the
                            // item's parm_idx and msb..lsb bit range.
                            item_to_verify = ImacUtils.Parm_Pack(-1, item_to_verify, dgv_item.parm_idx, dgv_item.msb_idx, dgv_item.lsb_idx);
                            verify_before_write[dgv_item.parm_blk_idx] = item_to_verify;
                        }

                        // If the parm block doesn't exist in the repo, it gets initialized with 0's at the time of the task 
                        int[] write_item;
                        // The UI value is packed into the cached block held in job_mgr.parms_repo,
                        // so fields that are not being written keep their cached contents. Several
                        // items in one block build up in the same array before the block is sent.
                        write_item = ImacUtils.Parm_Pack(dgv_item.value_in_ui, job_mgr.parms_repo[dgv_item.parm_blk_idx], dgv_item.parm_idx, dgv_item.msb_idx, dgv_item.lsb_idx);
                        job_mgr.parms_repo[dgv_item.parm_blk_idx] = write_item;
                    }
                }
            }

            // The selected module's serial number and generation go into every write task.
            int sn = gm4_modules_found.Selected_Sn_Get();
            IMAC_GEN gen = gm4_modules_found.Selected_Gen_Get();

            // Put together the tasks now,
            foreach (var item in verify_before_write)
            {
                int[] parm_block = job_mgr.parms_repo[item.Key];

                ISMM_WRITE_PARMBLK_TASK_ITEM ismm_write_item;

                // Write up the task item from the Job_Manager.parms_repo, which is by definition modified and/or created, if needed
                ismm_write_item = new ISMM_WRITE_PARMBLK_TASK_ITEM(sn, gen, item.Key, parm_block, item.Value);
                job_mgr.ismm_tasks.Add(ismm_write_item);
            }

            // Execute the tasks to write all the items
            imac_slim_modbus_rtu_master.Tasks_Execute(job_mgr.ismm_tasks);

            STATUS status;

            // Unlike the read, this wait does not check for an abort request; it ends only when
            // the master leaves BUSY.
            do
            {
                status = imac_slim_modbus_rtu_master.Status();
            } while (status == STATUS.BUSY);

            if (status == STATUS.PASS)
            {
                foreach (var task in job_mgr.ismm_tasks)
                {
                    if (task.GetType() == typeof(ISMM_WRITE_PARMBLK_TASK_ITEM))
                    {
                        ISMM_WRITE_PARMBLK_TASK_ITEM item = task as ISMM_WRITE_PARMBLK_TASK_ITEM;

                        foreach (GM4_Data_Item dgv_item in main_dgv_items.Values)
                        {
                            // After a pass, every PARM item in a written block takes its UI value
                            // as the module value. Unchanged items in that block already had equal
                            // values, so nothing moves for them.
                            if (dgv_item.value_type == MOD_VALUE_TYPE.PARM && dgv_item.parm_blk_idx == item.parm_blk_idx)
                            {
                                dgv_item.value_in_module = dgv_item.value_in_ui;
                                dgv_item.value_needs_writing = false;

                                // verify_success is indexed by parm_idx. A false entry flags the
                                // item and logs, but the item still counts as written and is not
                                // retried.
                                if(item.verify_success[dgv_item.parm_idx] == false)
                                {
                                    dgv_item.value_write_verify_failed = true;
                                    status_log.Add("Verify Failed on Parm(s) - See Comms log" + "+s+f");
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // On failure the write flags stay set, so the next write job sends the same items
                // again.
                found_one = false;
            }

            GC.KeepAlive(this);
            return found_one;
        }

        /// <summary>
        /// Sets GUI state for a job. FIND_GM4S, READ_ALL_ITEMS, READ_FOCUSED_ITEMS_CONTINUOUS and
        /// WRITE_ALL_MODIFIED_ITEMS lock the comms controls, and IDLE unlocks them and restores the
        /// focused-read button text. The continuous focused read turns that button into Abort.
        /// </summary>
        private void Gui_Manager_Action(GM4_JOB current_job)
        {
            // Populate the Task Map with the correct sequence for this task
            switch (current_job)
            {
                case GM4_JOB.IDLE:
                    gui_mgr.ImacCommsStart_Lock(false);
                    read_focused_button.Text = "Continuous Read Focused";
                    break;
                // The later cases call gui_mgr, and Gui_Locks_Init registers controls with it, so
                // INIT must run before any other job.
                case GM4_JOB.INIT:
                    // DO THIS FIRST
                    gui_mgr = new Gui_Manager();

                    // DO THIS SECOND
                    GUI_DoubleBuffering_Init();
                    Gui_Locks_Init();
                    break;
                case GM4_JOB.FIND_GM4S:
                    gui_mgr.ImacCommsStart_Lock(true);
                    break;
                case GM4_JOB.READ_ALL_ITEMS:
                    gui_mgr.ImacCommsStart_Lock(true);
                    break;
                case GM4_JOB.READ_FOCUSED_ITEMS_CONTINUOUS:
                    gui_mgr.ImacCommsStart_Lock(true);
                    read_focused_button.Text = "Abort";
                    break;
                case GM4_JOB.WRITE_ALL_MODIFIED_ITEMS:
                    gui_mgr.ImacCommsStart_Lock(true);
                    break;
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Registers three control groups with gui_mgr; a control can be in more than one, as
        /// write_button and read_focused_button are.
        /// </summary>
        private void Gui_Locks_Init()
        {
            // These controls get locked out by gui_mgr when tasks_thread is working
            gui_mgr.ImacCommsLockable_ControlsAdd
                (new Control[] {gm4s_find_button, 
                                gm4s_found_comboBox, 
                                write_button, 
                                read_all_button, 
                                read_focused_button,
                                focus_groupBox,
                                main_dgv,
                                comport_cfg_button});

            // These controls get locked out by gui_mgr when a specific module is selected vs none
            gui_mgr.SelectedModuleChanged_ControlsAdd(new Control[] {write_button,
                                                                    read_focused_button });

            // These controls get locked out when sensor cal is being simulated, or if cal mode is Sim
            gui_mgr.SensorCalSimulate_ControlsAdd(new Control[] { gradient_calc_button,
                                                                zero_calc_button,
                                                                push_cal_factors_button });

            GC.KeepAlive(this);
        }

        private void GUI_DoubleBuffering_Init()
        {
            // Remove flicker but these items
            utils.Control_DoubleBuffering_Enable(this);
            // Each of these containers, as well as the form, gets double buffering.
            utils.Control_DoubleBuffering_Enable(main_tlp);
            utils.Control_DoubleBuffering_Enable(header_tlp);
            utils.Control_DoubleBuffering_Enable(footer_tlp);
            utils.Control_DoubleBuffering_Enable(main_tab_control);
            utils.Control_DoubleBuffering_Enable(main_dgv);

            GC.KeepAlive(this);
        }

        // Sensor Tools
        private void Sensor_Tools_Manager_Init()
        {
            // The manager must exist before the radio button state is set below, because that
            // change can run Sensor_CalRadioGroup_CheckedChanged.
            sensor_tools_mgr = new Sensor_Tools_Manager();

            // Force group modification - Not sure why this is required, could be issue with VS2015
            sensor_cal_module_radioButton.Name = "SensorCalRadioGroup";
            sensor_cal_sim_radioButton.Name = "SensorCalRadioGroup";

            // Force initial radio button state
            sensor_cal_module_radioButton.Checked = true;

            // Initialize Cal Tools Form
            sensor_zero_offset_numericUpDown.Text = "0";
            // These starting factors leave the reading unchanged: zero offset 0, gradient 1.0 and
            // intercept 0 make Sensor_Cal_Simulate return raw.
            sensor_gradient_numericUpDown.Text = "1.0";
            sensor_intercept_numericUpDown.Text = "0";

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Copies the three factors into the UI values of the sensor's parm items; a later marking
        /// pass sees them as changed and writes them. The gradient comes from the encoded text box,
        /// not the numeric control. Convert.ToInt32 throws on text that is not a whole number.
        /// </summary>
        private void Sensor_Push_Cal_Factors_To_Parms()
        {
            // Copy the calculated cal factors into the parm items for writing
            int zero_offset = Convert.ToInt32(sensor_zero_offset_numericUpDown.Text);
            sensor_tools_mgr.cal_zero_offset_gdi.value_in_ui = zero_offset;

            int gradient_encoded = Convert.ToInt32(sensor_gradient_encoded_textBox.Text);
            sensor_tools_mgr.cal_gradient_gdi.value_in_ui = gradient_encoded;

            int intercept = Convert.ToInt32(sensor_intercept_numericUpDown.Text);
            sensor_tools_mgr.cal_intercept_gdi.value_in_ui = intercept;

            GC.KeepAlive(this);
        }

        // Calibrated value of a raw reading, from the factors in the numeric (simulation) controls
        private int Sensor_Cal_Simulate(int raw)
        {
            // The same sum the module makes: (raw - zero offset) x gradient + intercept.
            double zero_offset = (double)sensor_zero_offset_numericUpDown.Value;
            double gradient = (double)sensor_gradient_numericUpDown.Value;
            double intercept = (double)sensor_intercept_numericUpDown.Value;

            // With raw 1000, zero 200, gradient 0.5 and intercept 10: (1000 - 200) x 0.5 + 10 =
            // 410. Math.Round rounds halves to even, so 410.5 gives 410.
            return (int)Math.Round((raw - zero_offset) * gradient + intercept);
        }

        // Runs after each good focused read while a sensor is selected
        private void Sensor_Tools_Update()
        {
            // Raw A is charted and printed as read. The calibrated value is chosen by mode and
            // stored in cal_result before Stats_Update is called.
            int raw_a = sensor_tools_mgr.raw_a_gdi.value_in_ui;
            int cal;

            // Module mode shows the module's own result, simulation mode the result the factors in
            // the numeric controls would give.
            if (sensor_cal_sim_radioButton.Checked == true)
            {
                cal = Sensor_Cal_Simulate(raw_a);
            }
            else
            {
                cal = sensor_tools_mgr.cal_result_gdi.value_in_ui;
            }
            sensor_tools_mgr.cal_result = cal;
            sensor_tools_mgr.Stats_Update();

            sensor_tools_mgr.Chart_Update(SENSOR_CHART_TYPE.RAW_A, raw_a);
            sensor_tools_mgr.Chart_Update(SENSOR_CHART_TYPE.RAW_B, sensor_tools_mgr.raw_b_gdi.value_in_ui);
            sensor_tools_mgr.Chart_Update(SENSOR_CHART_TYPE.RAW_C, sensor_tools_mgr.raw_c_gdi.value_in_ui);
            sensor_tools_mgr.Chart_Update(SENSOR_CHART_TYPE.CALIBRATED, cal);
            // The change-per-minute chart takes its value from the calibrated stats, not from raw
            // A.
            sensor_tools_mgr.Chart_Update(SENSOR_CHART_TYPE.CHANGE_PER_MIN, sensor_tools_mgr.cal_result_stats.rate_of_change.Get_AsRoundedInt_PerMinute());

            sensor_raw_a_value_textBox.Text = raw_a.ToString();
            sensor_cal_value_textBox.Text = cal.ToString();

            // The factors held by the module
            sensor_zero_offset_textBox.Text = sensor_tools_mgr.cal_zero_offset_gdi.value_in_ui.ToString();
            // The gradient is kept encoded as an int, so it is shown through String_FromInt with
            // the CalFactor_x800000 type rather than ToString.
            sensor_gradient_textBox.Text = imac_utils.String_FromInt(sensor_tools_mgr.cal_gradient_gdi.value_in_ui, ImacData_Type.CalFactor_x800000);
            sensor_intercept_textBox.Text = sensor_tools_mgr.cal_intercept_gdi.value_in_ui.ToString();

            // Stats of the last readings, raw A beside the calibrated value
            Sensor_Stats raw_stats = sensor_tools_mgr.raw_a_stats;
            Sensor_Stats cal_stats = sensor_tools_mgr.cal_result_stats;
            // Builds a fixed-width table: an 8-character label column, then raw A and calibrated
            // columns, each right-aligned in 11 characters, with lines ending in CRLF.
            sensor_stats_textBox.Text =
                  "".PadRight(8)   + "Raw A".PadLeft(11) + "Cal".PadLeft(11) + "\r\n"
                + "Ave".PadRight(8) + raw_stats.ave_window.Get_AsRoundedInt().ToString().PadLeft(11) + cal_stats.ave_window.Get_AsRoundedInt().ToString().PadLeft(11) + "\r\n"
                + "Min".PadRight(8) + raw_stats.minmax_window.Min_Get_AsRoundedInt().ToString().PadLeft(11) + cal_stats.minmax_window.Min_Get_AsRoundedInt().ToString().PadLeft(11) + "\r\n"
                + "Max".PadRight(8) + raw_stats.minmax_window.Max_Get_AsRoundedInt().ToString().PadLeft(11) + cal_stats.minmax_window.Max_Get_AsRoundedInt().ToString().PadLeft(11) + "\r\n"
                + "Dev".PadRight(8) + raw_stats.minmax_window.Dev_Get_AsRoundedInt().ToString().PadLeft(11) + cal_stats.minmax_window.Dev_Get_AsRoundedInt().ToString().PadLeft(11) + "\r\n"
                + "Chg/min".PadRight(8) + raw_stats.rate_of_change.Get_AsRoundedInt_PerMinute().ToString().PadLeft(11) + cal_stats.rate_of_change.Get_AsRoundedInt_PerMinute().ToString().PadLeft(11);

            GC.KeepAlive(this);
        }

        // The reference value, manual or from the gauge
        private bool Sensor_Reference_Get(ref float reference)
        {
            // On text that does not parse, the failure is logged and false is returned; both
            // calculations then stop without changing any control.
            if (Utils.StringTo_Float(sensor_ref_textBox.Text, ref reference) == false)
            {
                status_log.Add("Invalid reference value+s+f");
                return false;
            }
            return true;
        }

        // Zero offset: the raw reading (averaged) at which the calibrated value equals the reference
        private void Sensor_Zero_Calc()
        {
            float reference = 0;
            if (Sensor_Reference_Get(ref reference) == false)
            {
                return;
            }

            double raw_ave = sensor_tools_mgr.raw_a_stats.ave_window.Get_AsFloat();
            double gradient = (double)sensor_gradient_numericUpDown.Value;
            double intercept = (double)sensor_intercept_numericUpDown.Value;
            // From reference = (raw_ave - zero) x gradient + intercept
            decimal zero_offset = (decimal)Math.Round(raw_ave - (reference - intercept) / gradient);

            // A result outside the control's range is logged and the control is left as it was;
            // setting NumericUpDown.Value outside Minimum and Maximum throws.
            if (zero_offset < sensor_zero_offset_numericUpDown.Minimum || zero_offset > sensor_zero_offset_numericUpDown.Maximum)
            {
                status_log.Add("Zero offset " + zero_offset + " is out of range+s+f");
                return;
            }
            sensor_zero_offset_numericUpDown.Value = zero_offset;
            status_log.Add("Zero offset calculated = " + zero_offset + "+s+p");

            GC.KeepAlive(this);
        }

        // Gradient: the scale that takes the raw span above the zero offset to the reference
        private void Sensor_Gradient_Calc()
        {
            float reference = 0;
            if (Sensor_Reference_Get(ref reference) == false)
            {
                return;
            }

            double raw_ave = sensor_tools_mgr.raw_a_stats.ave_window.Get_AsFloat();
            double zero_offset = (double)sensor_zero_offset_numericUpDown.Value;
            double intercept = (double)sensor_intercept_numericUpDown.Value;
            // The raw span is the divisor below, so a zero span is refused before dividing.
            double raw_span = raw_ave - zero_offset;

            if (raw_span == 0)
            {
                status_log.Add("Gradient needs a raw reading away from the zero offset+s+f");
                return;
            }
            // From reference = (raw_ave - zero) x gradient + intercept
            decimal gradient = Math.Round((decimal)((reference - intercept) / raw_span), sensor_gradient_numericUpDown.DecimalPlaces);

            // With raw_ave 1000, zero 200, reference 410 and intercept 10, the gradient is 400 /
            // 800 = 0.5, rounded to the control's decimal places and range-checked as for the zero
            // offset.
            if (gradient < sensor_gradient_numericUpDown.Minimum || gradient > sensor_gradient_numericUpDown.Maximum)
            {
                status_log.Add("Gradient " + gradient + " is out of range+s+f");
                return;
            }
            // ValueChanged writes the encoded (x 0x800000) form that the push sends.
            sensor_gradient_numericUpDown.Value = gradient;
            status_log.Add("Gradient calculated = " + gradient + "+s+p");

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Both radio buttons share this handler, and CheckedChanged fires on the one being
        /// unchecked too, so only the newly checked button acts. Module mode enables the module
        /// factor boxes, disables the numeric factors and locks the simulation controls. Simulation
        /// mode reverses this and unlocks the simulation controls only while sensor_ref_textBox is
        /// visible.
        /// </summary>
        public void Sensor_CalRadioGroup_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio_button = sender as RadioButton;
            bool only_if_checked = true;

            if (radio_button != null && radio_button.Checked == only_if_checked)
            {
                if (radio_button == sensor_cal_module_radioButton)
                {
                    sensor_zero_offset_textBox.Enabled = true;
                    sensor_gradient_textBox.Enabled = true;
                    sensor_intercept_textBox.Enabled = true;

                    sensor_zero_offset_numericUpDown.Enabled = false;
                    sensor_gradient_numericUpDown.Enabled = false;
                    sensor_intercept_numericUpDown.Enabled = false;

                    gui_mgr.SensorCalSimulate_Lock(true);
                }
                else
                {
                    sensor_zero_offset_textBox.Enabled = false;
                    sensor_gradient_textBox.Enabled = false;
                    sensor_intercept_textBox.Enabled = false;

                    sensor_zero_offset_numericUpDown.Enabled = true;
                    sensor_gradient_numericUpDown.Enabled = true;
                    sensor_intercept_numericUpDown.Enabled = true;

                    // To preserve value display, only re-enable if we haven't begun to calculate values before
                    if(sensor_ref_textBox.Visible == true)
                    {
                        gui_mgr.SensorCalSimulate_Lock(false);
                    }
                }
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// Builds a rollcall item for one module, wraps it with the PIM type rules, adds it to
        /// gm4_modules_found and selects it, then runs the grid setup and post-find steps. The same
        /// key string is used to add and to select, so they must match.
        /// </summary>
        public void Debug_Fake_Rollcall()
        {
            Imac_Rollcall_Item rollcall_item;

            rollcall_item = new Imac_Rollcall_Item();
            rollcall_item.sn = 25068;
            rollcall_item.gen = IMAC_GEN.GEN2;
            rollcall_item.type_num = IMAC_MOD_TYPE.PIM;
            rollcall_item.sub_type_num = IMAC_SUB_TYPE.PIM_DP_100_KPA;

            ImacModuleTypeRules imac_module_type_rules = imac_utils.ModuleType_GetInfo(IMAC_MOD_TYPE.PIM);
            Imac_Module_Item tmp;

            tmp = new Imac_Module_Item(rollcall_item, imac_module_type_rules);

            gm4_modules_found.items.Add("25068-G2", tmp);
            gm4_modules_found.Module_Selected_Set("25068-G2");

            Main_Dgv_Items_Init();
            GM4s_Find_PostProcessing();
        }

        /// <summary>
        /// An empty hook that does nothing when called.
        /// </summary>
        public void Debug_Sensor_Tools_Tab()
        {
        }

        /// <summary>
        /// Runs the fake rollcall first, then asks every sensor chart to spawn its debug content.
        /// </summary>
        public void Debug_Spawn_All()
        {
            Debug_Fake_Rollcall();

            foreach (var item in sensor_tools_mgr.charts)
            {
                item.Debug_Spawn_All();
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// A form restored to Normal is activated first, so it comes to the front as it reappears.
        /// </summary>
        public void Form_WindowState_Set(FormWindowState new_state)
        {
            if(new_state == FormWindowState.Normal)
            {
                Activate();
            }

            WindowState = new_state;
        }

        /// <summary>
        /// Runs on the worker thread. It loops over the job's tasks until Tasks_Get_Next returns
        /// NONE or an unknown task, or an abort is requested, and leaves the last result in
        /// tasks_thread.custom_result.
        /// </summary>
        public void TasksThread_DoWork()
        {
            bool result = false;
            status_log.Add("TasksThread_DoWork()");

            try
            {
                // Run down the task list until finished, or until a failure occurred
                while (true)
                {
                    GM4_TASK task;

                    task = job_mgr.Tasks_Get_Next();

                    switch (task)
                    {
                        default:
                        case GM4_TASK.NONE:
                            GC.KeepAlive(this);
                            return;
                        case GM4_TASK.FIND_GM4S:
                            result = Task_Find_GM4s();
                            break;
                        case GM4_TASK.READ_ALL_ITEMS:
                        case GM4_TASK.READ_FOCUSED_ITEMS:
                            // The && stops the data register read when the parm read fails. The
                            // register read needs parm values read first, as PIM_REG1 addresses
                            // come from PIM_XX_ADDR. Which items are read depends on the read
                            // flags set before, such as by MARK_FOCUSED_READ_ITEMS.
                            if(Task_DgvItems_ModuleParms_Read() && Task_DgvItems_ModuleDataregs_Read())
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }

                            if (result == true)
                            {
                                // The flag is only ever set true here, and
                                // TasksThread_ProgressChanged checks it before updating the sensor
                                // tools.
                                job_mgr.last_focus_read_was_ok = true;
                            }
                            break;
                        case GM4_TASK.MARK_FOCUSED_READ_ITEMS:
                            result = Task_DgvItems_MarkFocusedForReading();
                            break;
                        case GM4_TASK.WRITE_ALL_MODIFIED_ITEMS:
                            result = Task_DgvItems_ModuleParms_Write();
                            break;
                        case GM4_TASK.REPEAT_TASKS:
                            // Sets job_mgr.task_idx back to 0, and the loop goes on with whatever
                            // Tasks_Get_Next returns next. Such a job repeats until an abort is
                            // requested.
                            job_mgr.task_idx = 0;
                            result = false;
                            break;
                        case GM4_TASK.MAIN_DGV_CHANGES_ONLY_REFRESH:
                        case GM4_TASK.MAIN_DGV_FULL_REFRESH:
                            // A handshake with the UI thread: ReportProgress passes the task as
                            // user state, and the worker blocks in Custom_DoWork_Wait until
                            // TasksThread_ProgressChanged calls Custom_DoWork_Release. The grid is
                            // therefore painted while the worker is not changing items.
                            tasks_thread.ReportProgress(1, task);
                            tasks_thread.Custom_DoWork_Wait();

                            // Give the thread a chance to repaint before starting the next command
                            System.Threading.Thread.Sleep(100);
                            break;
                    }

                    // The abort check runs after every task, so an abort takes effect between
                    // tasks and leaves false as the result.
                    if (tasks_thread.Custom_WasAbortRequested())
                    {
                        result = false;
                        GC.KeepAlive(this);
                        return;
                    }

                    // Only these four tasks log a status line; focused reads, repeats and
                    // refreshes log nothing here.
                    switch (task)
                    {
                        default:
                            break;
                        case GM4_TASK.FIND_GM4S:
                        case GM4_TASK.READ_ALL_ITEMS:
                        case GM4_TASK.MARK_FOCUSED_READ_ITEMS:
                        case GM4_TASK.WRITE_ALL_MODIFIED_ITEMS:
                            if (result == true)
                            {
                                status_log.Add("Busy...+s+c");
                            }
                            else
                            {
                                status_log.Add("ERROR - Process Failed+s+f");
                            }
                            break;
                    }
                }
            }
            finally
            {
                // The finally block stores the result even when the loop returns early or a task
                // throws.
                tasks_thread.custom_result = result;
            }
        }

        /// <summary>
        /// Runs on the UI thread for each refresh request the worker sends.
        /// </summary>
        public void TasksThread_ProgressChanged()
        {
            switch ((GM4_TASK)tasks_thread.custom_user_state)
            {
                case GM4_TASK.MAIN_DGV_CHANGES_ONLY_REFRESH:
                    // Changes-only refresh invalidates just the cells whose item changed since the
                    // last refresh.
                    foreach (GM4_Data_Item item in main_dgv_items.Values)
                    {
                        if (item.value_in_ui_changed == true)
                        {
                            main_dgv.InvalidateCell(item.col, item.row);
                        }
                    }
                    break;
                case GM4_TASK.MAIN_DGV_FULL_REFRESH:
                    main_dgv.Refresh();
                    break;
            }

            // Release the monitoring thread
            foreach (GM4_Data_Item item in main_dgv_items.Values)
            {
                // Flags are cleared for both kinds of refresh, so the next changes-only refresh
                // repaints only newer changes.
                item.value_in_ui_changed = false;
            }

            // The sensor tools update only while a sensor is selected and a focused read has
            // succeeded, so they work from values that were actually read.
            if (sensor_tools_mgr.sensor_selected != GM4_SENSOR_NUM.NONE && job_mgr.last_focus_read_was_ok == true)
            {
                Sensor_Tools_Update();
            }

            Warnings_Table_Update();
            CommsErrorLabel_Update();

            // The worker is released last, after every UI update that reads item values is done.
            tasks_thread.Custom_DoWork_Release();

            GC.KeepAlive(this);
        }

        /// <summary>
        /// A thread error counts as failure whatever the result; otherwise the stored result, cast
        /// to bool, decides PASS or FAIL before post-execution handling.
        /// </summary>
        public void TasksThread_RunWorkerCompleted()
        {
            if (tasks_thread.custom_error == true)
            {
                job_mgr.status = STATUS.FAIL;
            }
            else if ((bool)tasks_thread.custom_result == true)
            {
                job_mgr.status = STATUS.PASS;
            }
            else
            {
                job_mgr.status = STATUS.FAIL;
            }

            Job_PostExecutionManagement();
        }

        private void Warnings_Table_Init()
        {
            // The table has two rows, hard and soft fault flags, with a 200-wide label column and
            // a value column that fills the rest. Values show "Unknown" until
            // Warnings_Table_Update finds both flag items read.
            warnings_tf = new TableForm("GM4 Warnings Table");
            warnings_tf.Form_TopMost(true);

            warnings_tf.Columns_HeaderVisible(false);
            warnings_tf.Columns_Add_TextBox("", 200);
            warnings_tf.Cell_Set_MultipleRows(new object[] { "Hard Fault Flags",
                                                                "Soft Fault Flags"}, 0, 0);

            warnings_tf.Columns_Add_TextBox("", 100, DataGridViewAutoSizeColumnMode.Fill);
            warnings_tf.Cell_Set_MultipleRows(new object[] { "Unknown", "Unknown" }, 0, 1);

            warnings_tf.table.Dock = DockStyle.Fill;

            tab_warnings.Controls.Add(warnings_tf.table);

            GC.KeepAlive(this);
        }

        private void Warnings_Table_Update()
        {
            GM4_Data_Item hard_faults = Main_Dgv_Item_FindParm(GM4_PARM_REF.HARD_FAULT_FLAGS);
            GM4_Data_Item soft_faults = Main_Dgv_Item_FindParm(GM4_PARM_REF.SOFT_FAULT_FLAGS);

            // Both rows keep their text until the flags have been read from a selected module.
            if (hard_faults == null || soft_faults == null || hard_faults.value_needs_reading || soft_faults.value_needs_reading)
            {
                return;
            }

            // The fault-bit classes turn each flag word into a list of names; an empty list is
            // shown as "None", otherwise the names are joined with commas.
            List<string> hard_list = new ImacGm4HardFaultBits().Fault_Strings_Get(hard_faults.value_in_module);
            List<string> soft_list = new ImacGm4SoftFaultBits().Fault_Strings_Get(soft_faults.value_in_module);

            warnings_tf.Cell_Set_MultipleRows(new object[] { (hard_list.Count == 0) ? "None" : string.Join(", ", hard_list),
                                                             (soft_list.Count == 0) ? "None" : string.Join(", ", soft_list) }, 0, 1);

            // The warnings tab shows the red "Warn_Icon" while any fault bit is set.
            tab_warnings.ImageIndex = (hard_list.Count + soft_list.Count > 0) ? 0 : -1;

            GC.KeepAlive(this);
        }

        private void CommsErrorLabel_Update()
        {
            // The label is reset to black each time and goes red only while the short-term count
            // is above zero; the total count is shown beside it.
            comms_errors_label.ForeColor = Color.Black;

            if (job_mgr.ismm_read_error_cnt > 0)
            {
                comms_errors_label.ForeColor = Color.Red;
            }

            comms_errors_label.Text = "(Modbus Errors : Short term = " + job_mgr.ismm_read_error_cnt
                                                    + " ; Total = " + job_mgr.ismm_total_error_cnt
                                                    + ")";

            GC.KeepAlive(this);
        }

        private void ImacComms_Init()
        {
            // Establish some Modbus/Imac Communications
            SerialDrv_Config serial_driver_config = new SerialDrv_Config(9600,  // Baudrate
                                                                        "8N1",  // Parity Config
                                                                        1000,   // Timeout
                                                                        1);     // Port ID

            // The master keeps the serial port open between tasks, as set below, rather than
            // releasing it after each one.
            imac_slim_modbus_rtu_master = new ImacSlimModbusMaster("Imac GM4",
                                                                    null,
                                                                    serial_driver_config,
                                                                    SD_CFG_LOCKS.ID_AND_BAUDRATE);
            imac_slim_modbus_rtu_master.Port_ReleaseAfterEachTask(false);

            GC.KeepAlive(this);
        }

        private void FieldTools_Init()
        {
            // Selects the first field tool entry.
            field_tool_comboBox.SelectedIndex = 0;

            GC.KeepAlive(this);
        }

        private void References_Init()
        {
            // Populate Reference sources
            string[] refs = Enum.GetNames(typeof(Gm4RefSrc));
            // The drop-down shows as many rows as there are reference sources, listed by
            // Enum.GetNames in order of their underlying values.
            ref_src_comboBox.MaxDropDownItems = refs.Length;

            for (int i = 0; i < refs.Length; i++)
            {
                var item = refs[i];
                ref_src_comboBox.Items.Add(item);
            }

            GC.KeepAlive(this);
        }

        private void Help_Init()
        {
            // Loads the help form and a 28 by 28 question mark image for the help picture box.
            help_form = new HelpForm("GM4-Master-Help.mht");

            help_pictureBox.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library", "question_mark_blue_circle_100x100", new Size(28, 28));
            help_pictureBox.Visible = true;

            GC.KeepAlive(this);
        }

        private void Image_Management_Init()
        {
            Utils_Graphics.PictureBox_LoadFromResx("VELMERIX_MSVS_Library", "camera_black_24x24", camera_pictureBox, UG_RESIZE_TO_FIT_CONTAINER.YES);

            Image img;
            // The red dot gets a 5-pixel transparent border and is stored as "Warn_Icon" at index
            // 0, the index Warnings_Table_Update selects. The tab starts at -1, meaning no image.
            img = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library", "circle_red_solid_6x6");
            img = Utils_Graphics.Image_Border(img, 5, Color.Transparent);

            main_tab_control.ImageList = new ImageList();
            main_tab_control.ImageList.Images.Add("Warn_Icon", img);
            tab_warnings.ImageIndex = -1;

            GC.KeepAlive(this);
        }
    }
}
