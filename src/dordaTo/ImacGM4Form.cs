/*
 * Builds the GM4 module page of the form and runs the reads behind it. Main_Dgv_Items_Init lays
 * out labels and value cells in main_dgv for the selected module. The Task_ methods talk to the
 * module through the Modbus RTU master and poll tasks_thread for abort requests. The shared
 * main_dgv_items collection ties the parts together: the marking methods set value_needs_reading
 * on items, and Task_DgvItems_ModuleParms_Read groups the marked PARM items by block, reads those
 * blocks and unpacks the values back into the items. Task_Find_GM4s fills gm4_modules_found,
 * GM4s_Find_PostProcessing turns it into combo box entries, and CallBack_From_Focus_Items turns
 * the job manager's focus lists into per-item has_focus flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Windows;
using System.Reflection;

namespace dordaTo
{
    public partial class ImacGM4Form : Form
    {
        // Initialize Main_Dgv_Items
        private void Main_Dgv_Items_Init()
        {
            // col and row are reused: col walks the sensor columns in both sensor loops, and row
            // later holds the highest item row for sizing the grid.
            int             col, row;
            
            // Make sure an GM4 module selected
            if (gm4_modules_found.selected_module != null)
            {
                // With no module selected nothing here runs, and the grid keeps its previous items
                // and row count. Otherwise the parameter rules are rebuilt and the item collection
                // is emptied first, so each call lays the page out from scratch instead of adding
                // to the previous module's cells.
                gm4_parm_rules = imac_utils.GM4_Parms_Rules_Create();
                main_dgv_items.Clear();
                // Module Type
                Main_Dgv_Add_Labels(0, 1, STEP_FOR.ROWS, new string[7] { "Module", "", "", "FW Versions", "", "", "Data Regs" }, ContentAlignment.MiddleLeft, FontBold.YES);
                // Each Add call reads as (row, column) for its first cell, and STEP_FOR.ROWS puts
                // each further entry one row down. This call fills rows 0 to 4 of column 2, and
                // its empty strings leave gaps that line up with the headings in column 1.
                Main_Dgv_Add_Labels(0, 2, STEP_FOR.ROWS, new string[5] { "Subtype", "", "", "Core", "Bootloader" }, ContentAlignment.MiddleLeft, FontBold.NO);
                // FW Version
                Main_Dgv_Add_Labels(0, 4, STEP_FOR.ROWS, new string[5] { "", "", "", "Custom", "Engineering" }, ContentAlignment.MiddleLeft, FontBold.NO);
                // Subtype
                Main_Dgv_Add_Parms(0, 3, STEP_FOR.ROWS, new Enum[] {
                GM4_PARM_REF.MOD_SUB_TYPE,
                GM4_PARM_REF.MOD_SUB_TYPE_STR },
                ContentAlignment.MiddleLeft);
                // FW Version
                Main_Dgv_Add_Parms(3, 3, STEP_FOR.ROWS, new Enum[] {
                GM4_PARM_REF.CORE_CODE_VER,
                GM4_PARM_REF.BL_CODE_VER
            }, ContentAlignment.MiddleLeft);
                // Custom and Engineering values sit in column 5 on rows 3 and 4, beside their
                // labels in column 4 and level with the Core and Bootloader values in column 3.
                Main_Dgv_Add_Parms(3, 5, STEP_FOR.ROWS, new Enum[] {
                GM4_PARM_REF.CUSTOM_CODE_VER,
                GM4_PARM_REF.ENG_CODE_VER
            }, ContentAlignment.MiddleLeft);
                // FACTORY
                Main_Dgv_Add_Labels(0, 6, STEP_FOR.NONE, new string[] { "Factory" }, ContentAlignment.MiddleCenter, FontBold.YES);
                // The Factory block is stacked down column 6 in rows 0 to 2: the heading, then the
                // Password label, then the FAC_PASSWORD value cell.
                Main_Dgv_Add_Labels(1, 6, STEP_FOR.NONE, new string[] { "Password" }, ContentAlignment.MiddleCenter, FontBold.NO);
                Main_Dgv_Add_Parms(2, 6, STEP_FOR.NONE,
                new Enum[] { GM4_PARM_REF.FAC_PASSWORD },
                ContentAlignment.MiddleCenter);
                // PIMs
                if (gm4_modules_found.selected_module.type_num == IMAC_MOD_TYPE.PIM)
                {
                    // Only a PIM gets a data register cell, at row 6 column 3 beside the Data Regs
                    // heading. Other module types leave that row with just its heading.
                    Main_Dgv_Add_Labels(6, 2, STEP_FOR.ROWS, new string[] { "PIM Module" }, ContentAlignment.MiddleLeft, FontBold.NO);
                    Main_Dgv_Add_DataRegs(6, 3, STEP_FOR.NONE,
                    new Enum[] { GM4_DATAREG_REF.PIM_REG1 },
                    ContentAlignment.MiddleLeft);
                }
                // Calibrate - Raw + Cal
                int num_sensors = 0;
                // num_sensors sets how many sensor columns the calibration and measured sections
                // get: 1 for a PIM, 5 for a TELLTALE and 0 for any other type. With 0, both sensor
                // loops run no times and only the row labels appear.
                switch (gm4_modules_found.selected_module.type_num)
                {
                    case IMAC_MOD_TYPE.PIM:
                        {
                            num_sensors = 1;
                            break;
                        }
                    case IMAC_MOD_TYPE.TELLTALE:
                        {
                            num_sensors = 5;
                            break;
                        }
                }
                // Calibration parms

                // Calibration Param Labels
                Main_Dgv_Add_Labels(9, 1, STEP_FOR.NONE, new string[] { "Calibration" }, ContentAlignment.MiddleLeft, FontBold.YES);
                // Calibration row labels go in column 1 at rows 10 to 12, so each sensor column's
                // three calibration parms line up with them.
                Main_Dgv_Add_Labels(10, 1, STEP_FOR.ROWS, new string[3] { "Zero offset", "Gradient (m)", "Intercept (c)" }, ContentAlignment.MiddleLeft, FontBold.NO);

                // The loop runs over columns 2 to 1 + num_sensors, and col - 2 picks the sensor. A
                // TELLTALE with 5 sensors gives columns 2 to 6 for S1 to S5, while a PIM with 1
                // sensor gives column 2 for S1 only.
                for (col = 2; col <= (2 + num_sensors - 1); col++)
                {
                    switch (col - 2)
                    {
                        case 0:
                            {
                                Main_Dgv_Add_Labels(9, col, STEP_FOR.NONE, new string[] { "S1" }, ContentAlignment.MiddleRight, FontBold.NO);
                                // The sensor heading goes in row 9, then zero offset, gradient and
                                // intercept in rows 10 to 12 of the same column.
                                Main_Dgv_Add_Parms(10, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S1_ZERO_OFFSET, GM4_PARM_REF.S1_GRADIENT, GM4_PARM_REF.S1_INTERCEPT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 1:
                            {
                                Main_Dgv_Add_Labels(9, col, STEP_FOR.NONE, new string[] { "S2" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(10, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S2_ZERO_OFFSET, GM4_PARM_REF.S2_GRADIENT, GM4_PARM_REF.S2_INTERCEPT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 2:
                            {
                                Main_Dgv_Add_Labels(9, col, STEP_FOR.NONE, new string[] { "S3" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(10, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S3_ZERO_OFFSET, GM4_PARM_REF.S3_GRADIENT, GM4_PARM_REF.S3_INTERCEPT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 3:
                            {
                                Main_Dgv_Add_Labels(9, col, STEP_FOR.NONE, new string[] { "S4" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(10, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S4_ZERO_OFFSET, GM4_PARM_REF.S4_GRADIENT, GM4_PARM_REF.S4_INTERCEPT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 4:
                            {
                                Main_Dgv_Add_Labels(9, col, STEP_FOR.NONE, new string[] { "S5" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(10, col, STEP_FOR.ROWS, 
                                    new Enum[] { GM4_PARM_REF.S5_ZERO_OFFSET, GM4_PARM_REF.S5_GRADIENT, GM4_PARM_REF.S5_INTERCEPT }, 
                                    ContentAlignment.MiddleRight);
                                break;
                            }
                    }
                }
                // MEASURED
                Main_Dgv_Add_Labels(14, 1, STEP_FOR.NONE, new string[] { "Measured" }, ContentAlignment.MiddleLeft, FontBold.YES);
                // The measured section repeats the same column layout from row 14: the heading in
                // row 14, then the three raw ADC values and the calibrated result in rows 15 to
                // 18.
                Main_Dgv_Add_Labels(15, 1, STEP_FOR.ROWS, new string[4] { "Raw (A)", "Raw (B)", "Raw (C)", "Calibrated" }, ContentAlignment.MiddleLeft, FontBold.NO);

                // This is the same column walk as the calibration loop, so sensor N sits in column
                // N + 1 in both sections.
                for (col = 2; col <= (2 + num_sensors - 1); col++)
                {
                    switch (col - 2)
                    {
                        case 0:
                            {
                                Main_Dgv_Add_Labels(14, col, STEP_FOR.NONE, new string[] { "S1" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(15, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S1_ADC_VAL_A, GM4_PARM_REF.S1_ADC_VAL_B, GM4_PARM_REF.S1_ADC_VAL_C, GM4_PARM_REF.S1_CAL_RESULT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 1:
                            {
                                Main_Dgv_Add_Labels(14, col, STEP_FOR.NONE, new string[] { "S2" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(15, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S2_ADC_VAL_A, GM4_PARM_REF.S2_ADC_VAL_B, GM4_PARM_REF.S2_ADC_VAL_C, GM4_PARM_REF.S2_CAL_RESULT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 2:
                            {
                                Main_Dgv_Add_Labels(14, col, STEP_FOR.NONE, new string[] { "S3" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(15, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S3_ADC_VAL_A, GM4_PARM_REF.S3_ADC_VAL_B, GM4_PARM_REF.S3_ADC_VAL_C, GM4_PARM_REF.S3_CAL_RESULT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 3:
                            {
                                Main_Dgv_Add_Labels(14, col, STEP_FOR.NONE, new string[] { "S4" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(15, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S4_ADC_VAL_A, GM4_PARM_REF.S4_ADC_VAL_B, GM4_PARM_REF.S4_ADC_VAL_C, GM4_PARM_REF.S4_CAL_RESULT }, ContentAlignment.MiddleRight);
                                break;
                            }
                        case 4:
                            {
                                Main_Dgv_Add_Labels(14, col, STEP_FOR.NONE, new string[] { "S5" }, ContentAlignment.MiddleRight, FontBold.NO);
                                Main_Dgv_Add_Parms(15, col, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.S5_ADC_VAL_A, GM4_PARM_REF.S5_ADC_VAL_B, GM4_PARM_REF.S5_ADC_VAL_C, GM4_PARM_REF.S5_CAL_RESULT }, ContentAlignment.MiddleRight);
                                break;
                            }
                    }
                }
                // RG
                Main_Dgv_Add_Labels(20, 1, STEP_FOR.NONE, new string[] { "RG" }, ContentAlignment.MiddleLeft, FontBold.YES);
                // RG labels and values sit side by side on rows 20 and 21: the labels in column 2,
                // and the measured and setpoint values in column 3.
                Main_Dgv_Add_Labels(20, 2, STEP_FOR.ROWS, new string[] { "Measured", "Setpoint" }, ContentAlignment.MiddleLeft, FontBold.NO);
                Main_Dgv_Add_Parms(20, 3, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.RG_MEASURE, GM4_PARM_REF.RG_SETPOINT }, ContentAlignment.MiddleLeft);
                // Diagnostic
                Main_Dgv_Add_Labels(23, 1, STEP_FOR.COLS, new string[] { "Diagnostic", "", "", "Field Tools" }, ContentAlignment.MiddleLeft, FontBold.YES);
                // STEP_FOR.COLS above spreads the headings across row 23, putting Diagnostic in
                // column 1 and Field Tools in column 4. The label and value pairs then fill rows
                // 23 to 26, in columns 2 and 3 for diagnostics and columns 5 and 6 for field
                // tools.
                Main_Dgv_Add_Labels(23, 2, STEP_FOR.ROWS, new string[] { "Hard faults", "Soft faults", "Temperature", "Line volts" }, ContentAlignment.MiddleLeft, FontBold.NO);
                Main_Dgv_Add_Labels(23, 5, STEP_FOR.ROWS, new string[] { "Password", "Command", "Status", "Parm A" }, ContentAlignment.MiddleLeft, FontBold.NO);
                Main_Dgv_Add_Parms(23, 3, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.HARD_FAULT_FLAGS, GM4_PARM_REF.SOFT_FAULT_FLAGS, GM4_PARM_REF.MSP430_TEMPERATURE, GM4_PARM_REF.LINE_VOLTAGE }, ContentAlignment.MiddleLeft);
                Main_Dgv_Add_Parms(23, 6, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.FT_PASSWORD, GM4_PARM_REF.FT_COMMAND, GM4_PARM_REF.FT_STATUS, GM4_PARM_REF.FT_PARM_A }, ContentAlignment.MiddleLeft);
      
                // SPECIFIC MODULE TYPE PARMS
                // Module Parms
                Main_Dgv_Add_Labels(28, 1, STEP_FOR.NONE, new string[] { "Mod Parms" }, ContentAlignment.MiddleLeft, FontBold.YES);
                Imac_Module_Item module_item;
                module_item = gm4_modules_found.selected_module;
                // Module-specific parms depend on both type and subtype. Only the PIM case adds
                // cells, so any other type gets just the Mod Parms heading.
                switch (module_item.type_num)
                {
                    case    IMAC_MOD_TYPE.PIM:
                        // Subtype ZERO and the three listed SP subtypes get the warn and trip
                        // setpoints in P2 and P3, while any other PIM subtype gets the
                        // PIM_DP_FUTURE parms. Both branches put PIM_XX_ADDR in P1.
                        switch (module_item.sub_type_num)
                        {
                            case IMAC_SUB_TYPE.ZERO:
                            case IMAC_SUB_TYPE.PIM_SP_40_BAR:
                            case IMAC_SUB_TYPE.PIM_SP_10_BAR:
                            case IMAC_SUB_TYPE.PIM_SP_FUTURE_3:
                            {
                                // The label list starts one row above the parms. Block 0 takes row
                                // 28, and P1 to P4 take rows 29 to 32, matching the four parms
                                // that start at row 29.
                                Main_Dgv_Add_Labels(28, 2, STEP_FOR.ROWS, new string[] { "Block 0", "P1 (Addr)", "P2 (Warn)", "P3 (Trip)", "P4 (-)" }, ContentAlignment.MiddleLeft, FontBold.NO);
                                Main_Dgv_Add_Parms(29, 3, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.PIM_XX_ADDR, GM4_PARM_REF.PIM_SP_WARN_SETPT, GM4_PARM_REF.PIM_SP_TRIP_SETPT, GM4_PARM_REF.PIM_SP_FUTURE_4 }, ContentAlignment.MiddleLeft);
                                break;
                            }
                            default:
                            {
                                Main_Dgv_Add_Labels(28, 2, STEP_FOR.ROWS, new string[] { "Block 0", "P1 (Addr)", "P2 (-)", "P3 (-)", "P4 (-)" }, ContentAlignment.MiddleLeft, FontBold.NO);
                                Main_Dgv_Add_Parms(29, 3, STEP_FOR.ROWS, new Enum[] { GM4_PARM_REF.PIM_XX_ADDR, GM4_PARM_REF.PIM_DP_FUTURE_2, GM4_PARM_REF.PIM_DP_FUTURE_3, GM4_PARM_REF.PIM_DP_FUTURE_4 }, ContentAlignment.MiddleLeft);
                                break;
                            }
                        }
                        break;
                }
                // RowCount is the highest row used by any item plus one, because rows are zero
                // based. For example, a highest item row of 32 gives the grid 33 rows.
                row = 0;
                // Set the rowcount
                foreach (GM4_Data_Item item in main_dgv_items.Values)
                {
                    row = Math.Max(item.row, row);
                }
                main_dgv.RowCount = row + 1;
            }
        }

        // Find the first data register slave
        private GM4_Data_Item Main_Dgv_Item_FindDataReg(GM4_DATAREG_REF _datareg_ref)
        {
            // Returns the first item met while enumerating main_dgv_items.Values whose
            // data_reg_ref matches, or null when none does. Later matches are never reached, so a
            // caller gets one item even if several cells share the register.
            GM4_Data_Item result;

            foreach (GM4_Data_Item item in main_dgv_items.Values)
            {
                if (item.data_reg_ref == _datareg_ref)
                {
                    // Success
                    result = item;
                    return result;
                }
            }
            // Failure
            return null;
        }

        // Find the first paramterer slave
        private GM4_Data_Item Main_Dgv_Item_FindParm(GM4_PARM_REF _parm_ref)
        {
            // Returns the first item met while enumerating main_dgv_items.Values whose parm_ref
            // matches, or null when none does. As with the data register search, any later item
            // with the same parm is not returned.
            GM4_Data_Item result;

            foreach(GM4_Data_Item item in main_dgv_items.Values)
            {
                if(item.parm_ref == _parm_ref)
                {
                    // Success
                    result = item;
                    return result;
                }
            }
            // Failure
            return null;
        }

        // TASKS FUNCTIONS
        // Find the GM4 Modules
        private bool Task_Find_GM4s()
        {
            // blocked only holds the constant true that the abort flag is compared against. While
            // an abort is requested, Abort is called on the master on each pass of the wait loop.
            bool blocked = true;
            STATUS status;
            // The shared task list is cleared so the master runs only this rollcall and no tasks
            // left over from an earlier job.
            job_mgr.ismm_tasks.Clear();
            // Rollcall to find module
            ISMM_ROLLCALL_TASK_ITEM ismm_task_rollcall = new ISMM_ROLLCALL_TASK_ITEM();
            job_mgr.ismm_tasks.Add(ismm_task_rollcall);
            // Tasks_Execute starts the work, and this method then polls Status until it leaves
            // BUSY. The calling thread stays here until the rollcall passes, fails or is aborted.
            imac_slim_modbus_rtu_master.Tasks_Execute(job_mgr.ismm_tasks);
            //
            do
            {
                // Abort,
                if (tasks_thread.Custom_WasAbortRequested() == blocked)
                {
                    imac_slim_modbus_rtu_master.Abort();
                }
                status = imac_slim_modbus_rtu_master.Status();
            } while (status == STATUS.BUSY);
            if (status == STATUS.PASS)
            {
                // The found list is replaced only on PASS. On any other status it keeps the
                // previous results and the method returns false.
                gm4_modules_found.items.Clear();
                Imac_Module_Item item;
                foreach (Imac_Rollcall_Item rc_item in ismm_task_rollcall.rc_items)
                {
                    item = new Imac_Module_Item(rc_item, imac_utils.ModuleType_GetInfo(rc_item.type_num));
                    // Only modules in the GM4 type group are kept, keyed by sn_and_gen_str. A
                    // later rollcall entry with the same key is skipped, so the first one seen
                    // wins.
                    if ((item.type_group == MOD_TYPE_GROUP.GM4) && !gm4_modules_found.items.ContainsKey(item.sn_and_gen_str))
                    {
                        gm4_modules_found.items.Add(item.sn_and_gen_str, item);
                    }
                }
                return true;
            }
            return false;
        }
        
        private void GM4s_Find_PostProcessing()
        {
            // Entries are rebuilt in the enumeration order of gm4_modules_found.items. Each shows
            // the serial and generation string followed by the subtype name, or by the module name
            // in upper case when the subtype name is null or empty.
            gm4s_found_comboBox.Items.Clear();
            string item;
            // populate the combo box
            foreach (Imac_Module_Item module in gm4_modules_found.items.Values)
            {
                item = module.sn_and_gen_str;
                if (!string.IsNullOrEmpty(module.sub_type_name))
                {
                    item += " " + module.sub_type_name;
                }
                else
                {
                    item += " " + module.mod_name.ToUpper();
                }
                gm4s_found_comboBox.Items.Add(item);
            }
            if (gm4s_found_comboBox.Items.Count > 0)
            {
                // The first entry is selected only when at least one module was found. With none
                // found, the box stays empty with nothing selected.
                gm4s_found_comboBox.SelectedIndex = 0;
            }
        }

        private void CallBack_From_Focus_Items(object obj)
        {
            bool yes = true;
            // First clear the flags
            foreach (GM4_Data_Item item in main_dgv_items.Values)
            {
                // Every item's flag is reset before testing, so items that have left focus lose
                // it. An item is in focus when its parm_ref is in parms_in_focus or its
                // data_reg_ref is in dataregs_in_focus; continue skips the register test once the
                // parm test has matched.
                item.has_focus = false;
                if (job_mgr.focus_items.parms_in_focus.Contains(item.parm_ref) == yes)
                {
                    item.has_focus = true;
                    continue;
                }
                if (job_mgr.focus_items.dataregs_in_focus.Contains(item.data_reg_ref) == yes)
                {
                    item.has_focus = true;
                    continue;
                }
            }
            // did we selected a sensor in focus
            sensor_tools_mgr.Sensor_Select(job_mgr.focus_items.First_Sensor_In_Focus(), new List<GM4_Data_Item>(main_dgv_items.Values));
            // Enable if we selected one in focus
            if (sensor_tools_mgr.sensor_selected != GM4_SENSOR_NUM.NONE)
            {
                // The sensor tools panel is enabled only while the sensor tools manager has a
                // sensor selected. Sensor_Select is given a new list built from the current item
                // values.
                sensor_tools_tlp.Enabled = yes;
            }
            else
            {
                sensor_tools_tlp.Enabled = false;
            }
            // The label shows the numeric value of the selected sensor enum, so it is set even
            // when no sensor is selected.
            sensor_tools_num_label.Text = "Sensor " + (int)sensor_tools_mgr.sensor_selected;
            // Invalidate makes main_dgv repaint now that the focus flags have changed.
            main_dgv.Invalidate();
        }

        // Mark all Dgv items for reading
        private bool Task_DgvItems_MarkAllForReading()
        {
            foreach (GM4_Data_Item item in main_dgv_items.Values)
            {
                // PARM items are marked for reading and lose any pending write and failed
                // write-verify state, so a full read drops unsaved edit flags. REG items only gain
                // the read flag, and other value types are left alone. The method always returns
                // true.
                switch (item.value_type)
                {
                    case MOD_VALUE_TYPE.PARM:
                        {
                            item.value_needs_reading = true;
                            item.value_needs_writing = false;
                            item.value_write_verify_failed = false;
                            break;
                        }
                    case MOD_VALUE_TYPE.REG:
                        {
                            item.value_needs_reading = true;
                            break;
                        }
                }
            }
            return true;
        }

        //Mark all Dgv items in focus for reading
        private bool Task_DgvItems_MarkFocusedForReading()
        {
            bool yes = true;
            bool cnt = false;
            // last_focus_read_was_ok is cleared before marking, so it stays false until a later
            // step sets it.
            job_mgr.last_focus_read_was_ok = false;
            foreach (GM4_Data_Item item in main_dgv_items.Values)
            {
                if (item.has_focus == yes)
                { 
                    item.value_needs_reading = true;
                    cnt = true;
                }
            }
            // Returns true when at least one focused item was marked, and false when nothing is in
            // focus. Read flags on unfocused items are not cleared here.
            return cnt;
        }

        // Mark the cal factors of the sensors in focus for reading, once
        private bool Task_DgvItems_ModuleParms_MarkFocusedSensorsCalFactors_ForOneShotReading()
        {
            bool cnt = false;
            // The sensor tools need the zero offset, gradient and intercept of a focused sensor,
            // but these are not in focus themselves: they are read with the first pass of the
            // focused read only, and later passes read just the focused items.
            foreach (GM4_Data_Item item in main_dgv_items.Values)
            {
                GM4_SENSOR_NUM sensor_num;
                // Each of the fifteen calibration parm refs maps to its sensor. Every other parm
                // ref maps to NONE, so it is never marked by this method.
                switch (item.parm_ref)
                {
                    case GM4_PARM_REF.S1_ZERO_OFFSET: case GM4_PARM_REF.S1_GRADIENT: case GM4_PARM_REF.S1_INTERCEPT: sensor_num = GM4_SENSOR_NUM.ONE; break;
                    case GM4_PARM_REF.S2_ZERO_OFFSET: case GM4_PARM_REF.S2_GRADIENT: case GM4_PARM_REF.S2_INTERCEPT: sensor_num = GM4_SENSOR_NUM.TWO; break;
                    case GM4_PARM_REF.S3_ZERO_OFFSET: case GM4_PARM_REF.S3_GRADIENT: case GM4_PARM_REF.S3_INTERCEPT: sensor_num = GM4_SENSOR_NUM.THREE; break;
                    case GM4_PARM_REF.S4_ZERO_OFFSET: case GM4_PARM_REF.S4_GRADIENT: case GM4_PARM_REF.S4_INTERCEPT: sensor_num = GM4_SENSOR_NUM.FOUR; break;
                    case GM4_PARM_REF.S5_ZERO_OFFSET: case GM4_PARM_REF.S5_GRADIENT: case GM4_PARM_REF.S5_INTERCEPT: sensor_num = GM4_SENSOR_NUM.FIVE; break;
                    default: sensor_num = GM4_SENSOR_NUM.NONE; break;
                }
                if (sensor_num != GM4_SENSOR_NUM.NONE && job_mgr.focus_items.Sensor_Is_In_Focus(sensor_num))
                {
                    item.value_needs_reading = true;
                    cnt = true;
                }
            }
            // Returns true when at least one cal factor was marked for reading.
            return cnt;
        }

        // Read a GM4 Parm Blk
        private bool Task_DgvItems_ModuleParms_Read()
        {
            bool            yes = true;
            List<int>       parm_blk_idx_s = new List<int>();
            int             parm_blk_idx;
            ISMM_READ_PARMBLK_TASK_ITEM  ismm_task_parms_read;
            Job_Manager     jobM;
            int             cnt;
            STATUS          status;

            // Only PARM items marked for reading count. Each block index is listed once, however
            // many items share it.
            job_mgr.ismm_tasks.Clear();
            // Build a list of parm blocks we need to read
            foreach (GM4_Data_Item item_ in main_dgv_items.Values)
            {
                if ((item_.value_needs_reading == yes) && (item_.value_type == MOD_VALUE_TYPE.PARM))
                {
                    // Not found in list, add it
                    if (!parm_blk_idx_s.Contains(item_.parm_blk_idx))
                    {
                        parm_blk_idx_s.Add(item_.parm_blk_idx);
                    }
                }
            }
            // Sort, ensure 5 is last
            parm_blk_idx_s.Sort();

            // 5 is usually the last block with the critical fault and ft status
            for (parm_blk_idx = 21; parm_blk_idx <= 25; parm_blk_idx++)
            {
                // Each block 21 to 25 is paired with the block five higher, and when both are
                // queued the higher one is moved to sit right after its partner. For a sorted list
                // [21, 22, 26, 27], pass 21 moves 26 to give [21, 26, 22, 27]; pass 22 then
                // removes 27 and reinserts it after 22, leaving the same order.
                int idx_21 = parm_blk_idx_s.IndexOf(parm_blk_idx);
                int idx_25 = parm_blk_idx_s.IndexOf(parm_blk_idx + 5);
                // If both found, move the 25 to just after the 21
                if ((idx_21 != -1) && (idx_25 != -1))
                {
                    parm_blk_idx_s.RemoveAt(idx_25);
                    parm_blk_idx_s.Insert((idx_21) + 1, parm_blk_idx + 5);
                }
            }
            // Create tasks, one per parm blk
            int module_sn = gm4_modules_found.Selected_Sn_Get();
            // One read task is built per queued block, in the reordered list order, and every task
            // is aimed at the selected module's serial number and generation.
            IMAC_GEN module_gen = gm4_modules_found.Selected_Gen_Get();
            foreach (int idx in parm_blk_idx_s)
            {
                ismm_task_parms_read = new ISMM_READ_PARMBLK_TASK_ITEM(module_sn, module_gen, idx);
                job_mgr.ismm_tasks.Add(ismm_task_parms_read);
            }
            // execute and wait for results
            imac_slim_modbus_rtu_master.Tasks_Execute(job_mgr.ismm_tasks);
            //
            do
            {
                // Abort,
                if (tasks_thread.Custom_WasAbortRequested() == yes)
                {
                    imac_slim_modbus_rtu_master.Abort();
                }
                // As in the rollcall, the method waits here until the master leaves BUSY, calling
                // Abort on each pass while an abort is requested.
                status = imac_slim_modbus_rtu_master.Status();
            } while (status == STATUS.BUSY);
            // If we passed, unpack the parms
            if (status == STATUS.PASS)
            {
                // Decrement the parms read error
                jobM = job_mgr;
                // On PASS the read error count drops by one but never below zero, so three failed
                // reads followed by one good read leave it at 2. The total error count is never
                // lowered.
                cnt = jobM.ismm_read_error_cnt;
                if (cnt != 0)
                { 
                    jobM.ismm_read_error_cnt = cnt - 1;
                }
                // Unpack results 
                foreach (object item_ in job_mgr.ismm_tasks)
                {
                    // Only tasks whose runtime type is exactly the read parm block task are
                    // unpacked. Any other object in the task list is passed over.
                    if (item_.GetType() == typeof(ISMM_READ_PARMBLK_TASK_ITEM))
                    {
                        ISMM_READ_PARMBLK_TASK_ITEM task_item = item_ as ISMM_READ_PARMBLK_TASK_ITEM;
                        // Copy back into the repo
                        Array.Copy(task_item.parms, job_mgr.parms_repo[task_item.parm_blk_idx], 4);
                        // Find items to update
                        foreach (GM4_Data_Item item_2 in main_dgv_items.Values)
                        {
                            // Pertaining to this parm blk and marked for reading 
                            if ((item_2.value_type == MOD_VALUE_TYPE.PARM) && 
                                (item_2.value_needs_reading == yes) &&
                                (item_2.parm_blk_idx == task_item.parm_blk_idx))
                            {
                                // Each matching item's value is unpacked from the block's raw
                                // parms using its parm_idx, msb_idx, lsb_idx and is_signed. Both
                                // the module and UI copies are set to that value, the read flag is
                                // cleared and value_in_ui_changed is set.
                                int val = ImacUtils.Parm_Unpack(task_item.parms, item_2.parm_idx, item_2.msb_idx, item_2.lsb_idx, item_2.is_signed);
                                item_2.value_in_module = val;
                                item_2.value_in_ui = val;
                                item_2.value_needs_reading = false;
                                item_2.value_in_ui_changed = yes;
                            }
                        }
                    }
                }
            }
            else
            {
                // Increment the error counts
                job_mgr.ismm_read_error_cnt++;
                // On any status other than PASS, both error counters rise and false is returned.
                // Items keep value_needs_reading set, so a later read includes them again.
                job_mgr.ismm_total_error_cnt++;
                return false;
            }
            // Success
            return yes;
        }
    }
}
