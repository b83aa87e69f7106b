/*
 * Event handlers for the GM4 form. The main grid runs in virtual mode: every cell value, format,
 * tooltip and edit is looked up in main_dgv_items by its (row, column) tuple, and cells without an
 * entry stay blank and cannot be edited. Button handlers put a job code into job_mgr, reset its
 * read-error count and call Job_PreExecutionManagement. The 250 ms timer mirrors the status log,
 * flashes the busy indicator, watches for runs of Modbus read errors and refreshes the clock. The
 * reference-source combo box stores its choice as a Gm4RefSrc in its Tag, and the reference
 * start/stop button, the polling timer and the config buttons all read that Tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;

namespace dordaTo;

public partial class ImacGM4Form : Form
{
    /// <summary>
    /// Static tick counters and a toggle shared by all instances of the form; at the 250 ms tick, 4
    /// ticks is about one second.
    /// </summary>
    private static int status_flash_timeout;
    private static int read_focused_timeout = 4;
    private static int paint_sequence;
    /// <summary>
    /// True while a reference reading session is running; ref_start_button_Click flips it on each
    /// click.
    /// </summary>
    private static bool execute_state_flag;

    private void main_dgv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        // Cells are keyed by (row, column); a cell with no item gets no value, so it shows empty.
        Tuple<int, int> key = Tuple.Create(e.RowIndex, e.ColumnIndex);
        GM4_Data_Item? GM4_Data_Item;
        if (main_dgv_items.ContainsKey(key))
        {
            GM4_Data_Item = main_dgv_items[key];
            switch (GM4_Data_Item!.value_type)
            {
                default:
                    e.Value = null;
                    break;
                case MOD_VALUE_TYPE.LABEL:
                    e.Value = GM4_Data_Item!.label;
                    break;
                // Register values are formatted with the item's scale factor; parameters are
                // formatted without one.
                case MOD_VALUE_TYPE.REG:
                    e.Value = imac_utils.String_FromInt(GM4_Data_Item.value_in_ui, GM4_Data_Item.imacdata_type, GM4_Data_Item.scale_factor, null);
                    break;
                case MOD_VALUE_TYPE.PARM:
                    e.Value = imac_utils.String_FromInt(GM4_Data_Item.value_in_ui, GM4_Data_Item.imacdata_type);
                    break;
            }
        }

        GC.KeepAlive(this);
    }  // main_dgv_CellValueNeeded
    
    private void main_dgv_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        bool success = true;

        // The style starts out plain black on white, and only cells that have an item change it.
        e.CellStyle.ForeColor = Color.Black;
        e.CellStyle.SelectionBackColor = Color.White;
        e.CellStyle.BackColor = Color.White;

        Tuple<int, int> key = Tuple.Create(e.RowIndex, e.ColumnIndex);
        if (main_dgv_items.ContainsKey(key))
        {
            GM4_Data_Item GM4_Data_Item = main_dgv_items[key];
            Font fontBold = new Font(e.CellStyle.Font, FontStyle.Bold);

            switch (GM4_Data_Item.value_type)
            {
                case MOD_VALUE_TYPE.LABEL:
                    if (GM4_Data_Item.bold == FontBold.YES)
                        e.CellStyle.Font = fontBold;
                    e.CellStyle.Alignment = (DataGridViewContentAlignment)GM4_Data_Item.align;
                    break;

                // Later rules override earlier ones, so the text colour follows this order of
                // priority: red when the write-verify failed, then orange when the UI value
                // differs from the module, then gray when the item is read-only.
                case MOD_VALUE_TYPE.REG:
                case MOD_VALUE_TYPE.PARM:
                    if (GM4_Data_Item.editable == false)
                        e.CellStyle.ForeColor = Color.Gray;

                    if (GM4_Data_Item.value_in_ui != GM4_Data_Item.value_in_module)
                        e.CellStyle.ForeColor = Color.DarkOrange;
                    if (GM4_Data_Item.value_write_verify_failed == true)
                        e.CellStyle.ForeColor = Color.Red;

                    // success is always true here, so focused items get a beige background.
                    if (GM4_Data_Item.has_focus == success)
                        e.CellStyle.BackColor = Color.Beige;
                    e.CellStyle.SelectionBackColor = Color.LightSkyBlue;

                    e.CellStyle.Alignment = (DataGridViewContentAlignment)GM4_Data_Item.align;
                    break;
            }

            // Selected cells keep the status colour instead of the default selection text colour.
            e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
        }

        GC.KeepAlive(this);
    }  // main_dgv_CellFormatting
    
    
    private void main_dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
    {
        bool success = true;
        // Editing is refused by default and allowed only for a cell whose item is marked editable.
        e.Cancel = true;

        Tuple<int, int> key = Tuple.Create(e.RowIndex, e.ColumnIndex);
        if (main_dgv_items.ContainsKey(key))
        {
            if (main_dgv_items[key].editable == success)
            {
                e.Cancel = false;
            }
        }

        GC.KeepAlive(this);
    }  // main_dgv_CellBeginEdit
    
    
    private void main_dgv_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
    {
        // An edit reaches here only for items CellBeginEdit let through, which are the editable
        // parameters. The text is read back as the item's type and must lie within its minmax;
        // a refused edit leaves value_in_ui as it was and says why in the status line.
        Tuple<int, int> key = Tuple.Create(e.RowIndex, e.ColumnIndex);
        if (main_dgv_items.ContainsKey(key))
        {
            GM4_Data_Item GM4_Data_Item = main_dgv_items[key];
            // Binary values are shown in groups; the spaces between the groups are not digits.
            string str = (e.Value == null) ? "" : e.Value.ToString()!.Replace(" ", "");
            int min = GM4_Data_Item.minmax!.min;
            int max = GM4_Data_Item.minmax!.max;
            int result = 0;
            bool success;
            unsafe
            {
                // Int32_FromString writes the parsed value through the pointer and returns false
                // when the text does not parse or falls outside min to max.
                success = imac_utils.Int32_FromString(str, GM4_Data_Item.imacdata_type, GM4_Data_Item.scale_factor, null, &result, min, max);
            }

            if (success == true)
            {
                GM4_Data_Item.value_in_ui = result;
            }
            else
            {
                status_log.Add("Invalid value " + str + " - Range is "
                               + imac_utils.String_FromInt(min, GM4_Data_Item.imacdata_type, GM4_Data_Item.scale_factor, null) + " to "
                               + imac_utils.String_FromInt(max, GM4_Data_Item.imacdata_type, GM4_Data_Item.scale_factor, null) + "+s+f");
            }
        }

        GC.KeepAlive(this);
    }  // main_dgv_CellValuePushed
    
    
    private void timer_250ms_Tick(object sender, EventArgs e)
    {
        Label label = new Label();
        label = status_log.SpecialStatusLabel_GetLatest();
        // The status label is written only when the latest special status text has changed.
        if (status_label.Text != label.Text)
        {
            status_label.Text = label.Text;
            status_label.ForeColor = label.ForeColor;
        }

        if (job_mgr.job != GM4_JOB.NONE)
        {
            if (job_mgr.status == STATUS.BUSY)
            {
                // The counter is post-incremented, so the indicator is green on one tick in five
                // (about every 1.25 s) while a job is busy.
                if (status_flash_timeout++ >= 4)
                {
                    status_indicator.BackColor = Color.LightGreen;
                    status_flash_timeout = 0;
                }
                else
                {
                    status_indicator.BackColor = Color.Transparent;
                }
            }
            else
            {
                // When no job is busy, the indicator takes the colour of the latest status
                // message.
                status_indicator.BackColor = label.ForeColor;
            }
        }


        if (job_mgr.job == GM4_JOB.READ_FOCUSED_ITEMS_CONTINUOUS)
        {
            // While continuous focused reading runs, a disabled Read Focused button is enabled
            // again after 4 ticks (about one second), so that the next click can stop the job.
            if (read_focused_button.Enabled == false)
            {
                read_focused_timeout--;
                if (read_focused_timeout <= 0)
                {
                    read_focused_button.Enabled = true;
                }
            }
            else
            {
                read_focused_timeout = 4;
            }


            Job_Manager job_manager = job_mgr;
            // More than 10 counted read errors stop the job; the count is reset first so the
            // message appears only once.
            if (job_manager.ismm_read_error_cnt > 10)
            {
                job_manager.ismm_read_error_cnt = 0;
                tasks_thread.Custom_AbortRequest();

                MessageBox.Show("A large number of consecutive Modbus Read Errors have occured. Check your hardware and Comm settings",
                    "Modbus Read Errors",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }


        // The clock is refreshed on every fifth tick.
        if (paint_sequence++ >= 4)
        {
            date_time_label.Text = Utils.DateTime_GetCurrent("dd/MM/yyyy HH:mm:ss");
            paint_sequence = 0;
        }
        
        GC.KeepAlive(this);
    }  // timer_250ms_Tick
    
    
    private void main_dgv_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
    {
        Tuple<int, int> key = Tuple.Create(e.RowIndex, e.ColumnIndex);
        if (main_dgv_items.ContainsKey(key))
        {
            GM4_Data_Item GM4_Data_Item = main_dgv_items[key];
            // The tooltip depends on the type of the currently selected module, which gives the
            // sub-type names.
            IMAC_MOD_TYPE num_type = this.gm4_modules_found.selected_module.type_num;
            ImacModuleTypeRules rule = imac_utils.ModuleType_GetInfo(num_type);
            switch (GM4_Data_Item.parm_ref)
            {
                default:
                    e.ToolTipText = "";
                    break;

                case GM4_PARM_REF.MOD_SUB_TYPE:
                    e.ToolTipText = ImacModuleTypeRules.SubTypeName_Get(rule, (IMAC_SUB_TYPE)GM4_Data_Item.value_in_ui);
                    break;
                case GM4_PARM_REF.RG_SETPOINT:
                    e.ToolTipText = "Value should be in the range";
                    e.ToolTipText += " 2048 " + "±" + "150 (" + GM4_Data_Item.minmax!.min + " to " + GM4_Data_Item.minmax!.max + ")";
                    break;
                case GM4_PARM_REF.S1_GRADIENT:
                case GM4_PARM_REF.S2_GRADIENT:
                case GM4_PARM_REF.S3_GRADIENT:
                case GM4_PARM_REF.S4_GRADIENT:
                case GM4_PARM_REF.S5_GRADIENT:
                    // The gradient is shown decoded through the same x800000 encoding that
                    // sensor_gradient_numericUpDown uses.
                    string s32Val = imac_utils.String_FromInt(GM4_Data_Item.value_in_ui, ImacData_Type.CalFactor_x800000);
                    e.ToolTipText = "~" + s32Val;
                    break;
                
                case GM4_PARM_REF.HARD_FAULT_FLAGS:
                    ImacGm4HardFaultBits fault_bits = new ImacGm4HardFaultBits();
                    {
                        string tooltip_str = "";
                        // The name of each fault flag is put on its own line, and the trailing
                        // line break is trimmed.
                        List<string> errors_str_list = fault_bits.Fault_Strings_Get(GM4_Data_Item.value_in_ui);
                        foreach (string err in errors_str_list)
                            tooltip_str += err + "\r\n";
                        e.ToolTipText = tooltip_str.TrimEnd('\r', '\n');
                    }
                    break;
                case GM4_PARM_REF.SOFT_FAULT_FLAGS:
                    ImacGm4SoftFaultBits fault_bits2 = new ImacGm4SoftFaultBits();
                    {
                        string tooltip_str2 = "";
                        List<string> errors_str_list2 = fault_bits2.Fault_Strings_Get(GM4_Data_Item.value_in_ui);
                        foreach (string err2 in errors_str_list2)
                            tooltip_str2 += err2 + "\r\n";
                        e.ToolTipText = tooltip_str2.TrimEnd('\r', '\n');
                    }
                    break;
                case GM4_PARM_REF.MOD_SUB_TYPE_COPY:
                    e.ToolTipText = "";
                    e.ToolTipText += "RAM Copy of value in Factory Specials Parameter Block by the same name. (GGL Compatibility)\r\n";
                    break;
            }
        }

        GC.KeepAlive(this);
    }  // main_dgv_CellToolTipTextNeeded
    
    
    private void main_dgv_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {
    }  // main_dgv_ColumnWidthChanged
    
    
    private void help_pictureBox_Click(object sender, EventArgs e)
    {
        if (help_form.WindowState == FormWindowState.Minimized)
            help_form.WindowState = FormWindowState.Normal;
        help_form.Show();
        help_form.BringToFront();
        GC.KeepAlive(this);
    }  // help_pictureBox_Click
    
    
    private void sensor_gradient_numericUpDown_ValueChanged(object sender, EventArgs e)
    {
        // The gradient is encoded as value × 0x800000 and rounded; for example, 1.0 gives 8388608
        // and 0.5 gives 4194304.
        float proposed32 = decimal.ToSingle(sensor_gradient_numericUpDown.Value) * ((float)0x800000);

        sensor_gradient_encoded_textBox.Text = string.Format("{0:D}", (int)Math.Round(proposed32));
        GC.KeepAlive(this);
    }  // sensor_gradient_numericUpDown_ValueChanged
    
    
    private void Form_Closing(object sender, FormClosingEventArgs e)
    {
        // The form cannot close while a job is busy; otherwise closing goes ahead.
        if (job_mgr.status == STATUS.BUSY)
        {
            e.Cancel = true;
            MessageBox.Show(
                "This application cannot be closed while the comms is busy\r\nPlease STOP the comms session first",
                "Comms is Busy",
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }
        else
        {
            e.Cancel = false;
        }

        GC.KeepAlive(this);
    }  // Form_Closing
    
    
    private void ReferenceTimer_Tick(object sender, EventArgs e)
    {
        bool success = true;

        // The Tag must already hold a Gm4RefSrc, as set by ref_src_comboBox_SelectedIndexChanged;
        // any source other than the GS4200 does nothing here.
        switch ((Gm4RefSrc)ref_src_comboBox.Tag)
        {
            case Gm4RefSrc.ESI_GS4200_USB:
            {
                Esi_Data data = esi_usb_port!.Data_Get();
                // No reading is shown until the port reports that its init is complete. The first
                // such tick also enables the button, which was disabled as "Init...", and labels
                // it Stop.
                if (data.init_is_complete == success)
                {
                    sensor_ref_textBox.Text = string.Format("{0:F3}", data.pressure);
                    if (ref_start_button.Enabled == false)
                    {
                        ref_start_button.Enabled = true;
                        ref_start_button.Text = "Stop";
                    }
                }
            }
                break;
        }

        GC.KeepAlive(this);
    }  // ReferenceTimer_Tick
    
    
    private void ref_start_button_Click(object sender, EventArgs e)
    {
        bool success = true;
        Gm4RefSrc  enum_ref_src = (Gm4RefSrc)ref_src_comboBox.Tag;
        // The flag decides between start and stop. On start the button stays disabled until
        // ReferenceTimer_Tick sees the device ready.
        if (execute_state_flag == false)
        {
            execute_state_flag = true;
            ref_start_button.Enabled = false;
            ref_start_button.Text = "Init...";
        }
        else
        {
            execute_state_flag = false;
            ref_start_button.Enabled = true;
            ref_start_button.Text = "Start";
            sensor_ref_textBox.Text = "";
        }

        switch (enum_ref_src)
        {
            case Gm4RefSrc.ESI_GS4200_USB:
                if (execute_state_flag == success)
                {
                    // The USB port is created on the first start with bar units, an absolute gauge
                    // and the gauge type locked, and it is reused for later starts.
                    EsiUsbPort esi = esi_usb_port;
                    if (esi == null)
                    {
                        Esi_Config esi_config = new Esi_Config(ESI_PRESSURE_UNIT.bar, ESI_GAUGE_TYPE.Absolute);
                        esi = new EsiUsbPort(tool_name_full, esi_config, ESI_CFG_LOCKS.GAUGE_TYPE);
                        esi_usb_port = esi;
                        esi.Read_Start();
                    }
                    else
                    {
                        esi.Read_Start();
                    }
                }
                else
                {
                    esi_usb_port!.Read_Stop();
                }
                break;
        }

        // The polling timer runs exactly while the flag is set.
        if (execute_state_flag == success)
        {
            reference_timer.Start();
        }
        else
        {
            reference_timer.Stop();
        }

        GC.KeepAlive(this);
    }  // ref_start_button_Click
    
    
    private void ref_src_comboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        string proposed = ref_src_comboBox.SelectedItem.ToString()!;

        // If the item text is not a Gm4RefSrc name, the source falls back to Manual.
        Gm4RefSrc gm4RefSrc = Gm4RefSrc.Manual;
        if (!Enum.TryParse(proposed, out gm4RefSrc))
            gm4RefSrc = Gm4RefSrc.Manual;

        ref_src_comboBox.Tag = gm4RefSrc;

        // Every reference control is hidden first, and then only the ones for the chosen source
        // are shown again.
        ref_start_button.Visible = false;
        ref_cfg_button.Visible = false;
        ref_zero_button.Visible = false;
        ref_scale_button.Visible = false;
        ref_error_label.Visible = false;

        sensor_ref_textBox.ReadOnly = true;
        sensor_ref_textBox.Visible = true;
        sensor_ref_textBox.Text = "";

        ref_label.Visible = false;
        switch (gm4RefSrc)
        {
            default:
                ref_label.Text = "Reference\r\n(Manual)";
                // With a manual source, the user types the reference value directly.
                sensor_ref_textBox.ReadOnly = false;
                ref_label.Visible = true;
                break;

            case Gm4RefSrc.ESI_GS4200_USB:
                ref_label.Text = "Reference\r\n(GS4200)";
                ref_start_button.Visible = true;
                ref_cfg_button.Visible = true;
                ref_zero_button.Visible = true;
                ref_scale_button.Visible = true;
                ref_label.Visible = true;
                ref_error_label.Visible = true;
                break;
        }

        GC.KeepAlive(this);
    }  // ref_src_comboBox_SelectedIndexChanged
    
    
    private void ref_cfg_button_Click(object sender, EventArgs e)
    {
        switch ((Gm4RefSrc)ref_src_comboBox.Tag)
        {
            case Gm4RefSrc.ESI_GS4200_USB:
                esi_usb_port!.Gui_Show();
                break;
        }

        GC.KeepAlive(this);
    }  // ref_cfg_button_Click
    
    
    private void ref_zero_button_Click(object sender, EventArgs e)
    {
        // Zero and scale open the same device configuration window as the config button.
        ref_cfg_button_Click(sender, e);
    }  // ref_zero_button_Click
    
    
    private void ref_scale_button_Click(object sender, EventArgs e)
    {
        ref_cfg_button_Click(sender, e);
    }  // ref_scale_button_Click
    
    
    private void Sensor_Tools_Any_Button_Click(object sender, EventArgs e)
    {
        // One shared handler serves all the sensor tool buttons and picks the action by comparing
        // sender.
        if (sender == raw_a_chart_show_button)
            sensor_tools_mgr.Chart_Gui_Show(SENSOR_CHART_TYPE.RAW_A);

        if (sender == cal_chart_show_button)
            sensor_tools_mgr.Chart_Gui_Show(SENSOR_CHART_TYPE.CALIBRATED);

        if (sender == cal_change_per_min_show_button)
            sensor_tools_mgr.Chart_Gui_Show(SENSOR_CHART_TYPE.CHANGE_PER_MIN);

        if (sender == zero_calc_button)
            Sensor_Zero_Calc();
        if (sender == gradient_calc_button)
            Sensor_Gradient_Calc();

        if (sender == push_cal_factors_button)
            Sensor_Push_Cal_Factors_To_Parms();
        if (sender == sensor_stats_reset_button)
            sensor_tools_mgr.Stats_Reset();

        GC.KeepAlive(this);
    }  // Sensor_Tools_Any_Button_Click
    
    
    private void sensor_ref_textBox_MouseHover(object sender, EventArgs e)
    {
        switch ((Gm4RefSrc)ref_src_comboBox.Tag)
        {
            case Gm4RefSrc.ESI_GS4200_USB:
                toolTip.SetToolTip(sensor_ref_textBox, "The reference value will come from the ESI GS4200 Reference");
                break;
            default:
                toolTip.SetToolTip(sensor_ref_textBox, "Manually enter your reference value");
                break;
        }

        GC.KeepAlive(this);
    }  // sensor_ref_textBox_MouseHover
    
    
    private void Any_Button_Click(object sender, EventArgs e)
    {
        // Each job button resets the read-error count before Job_PreExecutionManagement, so errors
        // from earlier jobs do not count toward the abort limit.
        if (sender == gm4s_find_button)
        {
            Job_Manager job_manager3 = job_mgr;
            job_manager3.job = GM4_JOB.FIND_GM4S;
            job_manager3.ismm_read_error_cnt = 0;
            Job_PreExecutionManagement();
        }
        else if (sender == read_all_button)
        {
            Job_Manager job_manager2 = job_mgr;
            job_manager2.job = GM4_JOB.READ_ALL_ITEMS;
            job_manager2.ismm_read_error_cnt = 0;
            Job_PreExecutionManagement();
        }
        else if (sender == read_focused_button)
        {
            Job_Manager job_manager = job_mgr;
            // The same button starts continuous focused reading when idle and asks for an abort
            // while busy.
            if (job_manager.status != STATUS.BUSY)
            {
                Job_Manager job_manager4 = job_manager;
                job_manager4.job = GM4_JOB.READ_FOCUSED_ITEMS_CONTINUOUS;
                job_manager4.ismm_read_error_cnt = 0;
                Job_PreExecutionManagement();
            }
            else
            {
                tasks_thread.Custom_AbortRequest();
            }
        }
        else if (sender == write_button)
        {
            Job_Manager job_manager5 = job_mgr;
            job_manager5.job = GM4_JOB.WRITE_ALL_MODIFIED_ITEMS;
            job_manager5.ismm_read_error_cnt = 0;
            Job_PreExecutionManagement();
        }
        else if (sender == camera_pictureBox)
        {
            MouseEventArgs? mouseEventArgs = e as MouseEventArgs;
            if (mouseEventArgs is not null)
            {
                // The confirmation tooltip appears 50 px left of and 20 px above the click point,
                // for one second.
                int y = (mouseEventArgs?.Y ?? 0) - 20;
                int x = (mouseEventArgs?.X ?? 0) - 50;
                ToolTip toolTip = new ToolTip();
                toolTip.Show("Image saved to Clipboard", camera_pictureBox, x, y, 1000);
            }

            using Image imageToClipboard =
                Utils_Graphics.Capture_Form_To_Bitmap(this, null);
            Clipboard.SetImage(imageToClipboard);
        }
        else if (sender == comport_cfg_button)
        {
            imac_slim_modbus_rtu_master.Gui_Show_ModbusPort();
        }
        else if (sender == comms_detail_button)
        {
            imac_slim_modbus_rtu_master.Gui_Show_Log();
        }
        else if (sender == status_detail_button)
        {
            status_log.Gui_Show();
        }

        GC.KeepAlive(this);
    }  // Any_Button_Click
    
    
    private void Any_Combobox_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (sender == gm4s_found_comboBox)
        {
            // The first space-separated word of the combo text identifies the module to select.
            string[] selected_module = gm4s_found_comboBox.Text.Split(' ');
            if (selected_module.Length != 0)
            {
                gm4_modules_found.Module_Selected_Set(selected_module[0]);
            }

            // The grid, the charts and the sensor focus items are rebuilt for the new module
            // before the span hint is computed for its type and sub-type.
            Main_Dgv_Items_Init();

            sensor_tools_mgr.Charts_Allocate(gm4_modules_found.selected_module);
            IMAC_MOD_TYPE type_num = gm4_modules_found.selected_module.type_num;
            job_mgr.focus_items.Disable_Unsupported_Sensors(sensor_tools_mgr.Sensor_Qty_Get(type_num));
            CallBack_From_Focus_Items(null);

            IMAC_SUB_TYPE sub_type_num = gm4_modules_found.selected_module.sub_type_num;
            int cal_span = sensor_tools_mgr.Cal_Span_Get(type_num, sub_type_num);
            sensor_tools_hdr_label.Text =
                "(Hints : Typical Span value is " + cal_span.ToString() + ")";


            gui_mgr.SelectedModuleChanged_Lock(true);
        }

        GC.KeepAlive(this);
    }  // Any_Combobox_SelectedIndexChanged
    
    
    private void sensor_gradient_numericUpDown_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Every key is let through to the control.
        e.Handled = false;
        GC.KeepAlive(this);
    }  // sensor_gradient_numericUpDown_KeyPress
    
    
    private void field_tool_load_button_Click(object sender, EventArgs e)
    {
        int s32Val = 0;
        GM4_Data_Item ftPassword = Main_Dgv_Item_FindParm(GM4_PARM_REF.FT_PASSWORD);
        // Each field-tool item gets value_in_module 0 and a new value_in_ui. The two values
        // differ, so CellFormatting marks the item as changed.
        ftPassword.value_in_module = 0;
        ftPassword.value_in_ui = 0xDEAF;
        
        // Selections 0, 1 and 2 give commands 0x38, 0x1C and 0x25; any other index, such as -1
        // with nothing selected, leaves the command at 0.
        switch (field_tool_comboBox.SelectedIndex)
        {
            case 0:
                s32Val = 0x38;
                break;

            case 1:
                s32Val = 0x1c;
                break;

            case 2:
                s32Val = 0x25;
                break;
        }

        GM4_Data_Item ftCommand = Main_Dgv_Item_FindParm(GM4_PARM_REF.FT_COMMAND);
        ftCommand.value_in_module = 0;
        ftCommand.value_in_ui = s32Val;
        
        
        int s32Val_2 = 0;
        // Parameter A is 1 only for the third tool selection and 0 otherwise.
        switch (field_tool_comboBox.SelectedIndex)
        {
            case 0:
            case 1:
                s32Val_2 = 0;
                break;

            case 2:
                s32Val_2 = 1;
                break;
        }

        GM4_Data_Item ftParmA = Main_Dgv_Item_FindParm(GM4_PARM_REF.FT_PARM_A);
        ftParmA.value_in_module = 0;
        ftParmA.value_in_ui = s32Val_2;
    }  // field_tool_load_button_Click


    protected override void Dispose(bool disposing)
    {
        // Form_Destructor runs only on an explicit dispose, and the finally block makes
        // base.Dispose run even if it throws.
        if (disposing)
        {
            try
            {
                Form_Destructor();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }  // Dispose
}
