/*
 * Builds the form's header, four-tab body and footer, and hooks control events to their handlers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime;
using System.IO.Ports;
using System.Threading;
using EasyModbus;
using Microsoft.Win32;
using System.Management;


namespace dordaTo
{
    public partial class ImacGM4Form : Form
    {
        /// <summary>
        /// Layout stays suspended until every property is set, then resumes at the end.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImacGM4Form));
            this.main_tab_control = new System.Windows.Forms.TabControl();
            this.tab_parm_mgr = new System.Windows.Forms.TabPage();
            this.main_dgv = new System.Windows.Forms.DataGridView();
            this.col_0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tab_sensor_tools = new System.Windows.Forms.TabPage();
            this.cal_change_per_min_show_button = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.sensor_stats_textBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.sensor_stats_reset_button = new System.Windows.Forms.Button();
            this.sensor_tools_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.sensor_tools_hdr_label = new System.Windows.Forms.Label();
            this.zero_calc_button = new System.Windows.Forms.Button();
            this.sensor_tools_num_label = new System.Windows.Forms.Label();
            this.gradient_calc_button = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.sensor_intercept_textBox = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.sensor_intercept_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.sensor_gradient_encoded_textBox = new System.Windows.Forms.TextBox();
            this.sensor_gradient_textBox = new System.Windows.Forms.TextBox();
            this.sensor_zero_offset_textBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.sensor_cal_sim_radioButton = new System.Windows.Forms.RadioButton();
            this.sensor_cal_module_radioButton = new System.Windows.Forms.RadioButton();
            this.sensor_cal_value_textBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.sensor_raw_a_value_textBox = new System.Windows.Forms.TextBox();
            this.ref_label = new System.Windows.Forms.Label();
            this.sensor_ref_textBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.sensor_zero_offset_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.sensor_gradient_numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.raw_a_chart_show_button = new System.Windows.Forms.Button();
            this.cal_chart_show_button = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.push_cal_factors_button = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.ref_start_button = new System.Windows.Forms.Button();
            this.ref_zero_button = new System.Windows.Forms.Button();
            this.ref_error_label = new System.Windows.Forms.Label();
            this.ref_src_comboBox = new System.Windows.Forms.ComboBox();
            this.ref_scale_button = new System.Windows.Forms.Button();
            this.ref_cfg_button = new System.Windows.Forms.Button();
            this.tab_field_tools = new System.Windows.Forms.TabPage();
            this.field_tool_comboBox = new System.Windows.Forms.ComboBox();
            this.field_tool_load_button = new System.Windows.Forms.Button();
            this.tab_warnings = new System.Windows.Forms.TabPage();
            this.help_pictureBox = new System.Windows.Forms.PictureBox();
            this.timer_250ms = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gm4s_find_button = new System.Windows.Forms.Button();
            this.write_button = new System.Windows.Forms.Button();
            this.read_all_button = new System.Windows.Forms.Button();
            this.read_focused_button = new System.Windows.Forms.Button();
            this.camera_pictureBox = new System.Windows.Forms.PictureBox();
            this.userlog_folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.reference_timer = new System.Windows.Forms.Timer(this.components);
            this.main_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.footer_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.comport_cfg_button = new System.Windows.Forms.Button();
            this.comms_detail_button = new System.Windows.Forms.Button();
            this.status_detail_button = new System.Windows.Forms.Button();
            this.date_time_label = new System.Windows.Forms.Label();
            this.header_tlp = new System.Windows.Forms.TableLayoutPanel();
            this.status_label = new System.Windows.Forms.Label();
            this.status_indicator = new System.Windows.Forms.Button();
            this.gm4s_found_comboBox = new System.Windows.Forms.ComboBox();
            this.focus_groupBox = new System.Windows.Forms.GroupBox();
            this.diags_checkBox = new System.Windows.Forms.CheckBox();
            this.rg_measure_checkBox = new System.Windows.Forms.CheckBox();
            this.sensor_5_checkBox = new System.Windows.Forms.CheckBox();
            this.sensor_4_checkBox = new System.Windows.Forms.CheckBox();
            this.sensor_3_checkBox = new System.Windows.Forms.CheckBox();
            this.sensor_2_checkBox = new System.Windows.Forms.CheckBox();
            this.sensor_1_checkBox = new System.Windows.Forms.CheckBox();
            this.sensors_all_checkBox = new System.Windows.Forms.CheckBox();
            this.comms_errors_label = new System.Windows.Forms.Label();
            this.main_tab_control.SuspendLayout();
            this.tab_parm_mgr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.main_dgv)).BeginInit();
            this.tab_sensor_tools.SuspendLayout();
            this.panel5.SuspendLayout();
            this.sensor_tools_tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensor_intercept_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensor_zero_offset_numericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensor_gradient_numericUpDown)).BeginInit();
            this.tab_field_tools.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.camera_pictureBox)).BeginInit();
            this.main_tlp.SuspendLayout();
            this.footer_tlp.SuspendLayout();
            this.header_tlp.SuspendLayout();
            this.focus_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // main_tab_control
            // 
            this.main_tab_control.AllowDrop = true;
            this.main_tab_control.Controls.Add(this.tab_parm_mgr);
            this.main_tab_control.Controls.Add(this.tab_sensor_tools);
            this.main_tab_control.Controls.Add(this.tab_field_tools);
            this.main_tab_control.Controls.Add(this.tab_warnings);
            this.main_tab_control.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_tab_control.Location = new System.Drawing.Point(3, 100);
            this.main_tab_control.Margin = new System.Windows.Forms.Padding(0);
            this.main_tab_control.Name = "main_tab_control";
            this.main_tab_control.Padding = new System.Drawing.Point(0, 0);
            this.main_tab_control.SelectedIndex = 0;
            this.main_tab_control.Size = new System.Drawing.Size(791, 555);
            this.main_tab_control.TabIndex = 2;
            this.main_tab_control.TabStop = false;
            // 
            // tab_parm_mgr
            // 
            this.tab_parm_mgr.Controls.Add(this.main_dgv);
            this.tab_parm_mgr.Location = new System.Drawing.Point(4, 23);
            this.tab_parm_mgr.Name = "tab_parm_mgr";
            this.tab_parm_mgr.Size = new System.Drawing.Size(783, 528);
            this.tab_parm_mgr.TabIndex = 1;
            this.tab_parm_mgr.Text = "GM4 Parameter Master";
            this.tab_parm_mgr.UseVisualStyleBackColor = true;
            // 
            // main_dgv
            // 
            this.main_dgv.AllowUserToAddRows = false;
            this.main_dgv.AllowUserToDeleteRows = false;
            this.main_dgv.AllowUserToResizeRows = false;
            this.main_dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.main_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.main_dgv.ColumnHeadersVisible = false;
            this.main_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.col_0,
            this.col_1,
            this.col_2,
            this.col_3,
            this.col_4,
            this.col_5,
            this.col_6,
            this.col_7});
            this.main_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.main_dgv.GridColor = System.Drawing.Color.Gainsboro;
            this.main_dgv.Location = new System.Drawing.Point(0, 0);
            this.main_dgv.Name = "main_dgv";
            this.main_dgv.RowHeadersVisible = false;
            this.main_dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.main_dgv.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.main_dgv.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.main_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.main_dgv.ShowCellErrors = false;
            this.main_dgv.ShowRowErrors = false;
            this.main_dgv.Size = new System.Drawing.Size(783, 528);
            this.main_dgv.TabIndex = 0;
            this.main_dgv.VirtualMode = true;
            this.main_dgv.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.main_dgv_CellBeginEdit);
            this.main_dgv.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.main_dgv_CellFormatting);
            this.main_dgv.CellToolTipTextNeeded += new System.Windows.Forms.DataGridViewCellToolTipTextNeededEventHandler(this.main_dgv_CellToolTipTextNeeded);
            this.main_dgv.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.main_dgv_CellValueNeeded);
            this.main_dgv.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.main_dgv_CellValuePushed);
            this.main_dgv.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.main_dgv_ColumnWidthChanged);
            // 
            // col_0
            // 
            this.col_0.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_0.HeaderText = "0";
            this.col_0.Name = "col_0";
            this.col_0.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.col_0.Width = 10;
            // 
            // col_1
            // 
            this.col_1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_1.HeaderText = "1";
            this.col_1.Name = "col_1";
            this.col_1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col_2
            // 
            this.col_2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_2.HeaderText = "2";
            this.col_2.Name = "col_2";
            this.col_2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col_3
            // 
            this.col_3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_3.HeaderText = "3";
            this.col_3.MinimumWidth = 150;
            this.col_3.Name = "col_3";
            this.col_3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.col_3.Width = 150;
            // 
            // col_4
            // 
            this.col_4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_4.HeaderText = "4";
            this.col_4.Name = "col_4";
            this.col_4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col_5
            // 
            this.col_5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.col_5.HeaderText = "5";
            this.col_5.Name = "col_5";
            this.col_5.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col_6
            // 
            this.col_6.HeaderText = "6";
            this.col_6.Name = "col_6";
            this.col_6.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col_7
            // 
            this.col_7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.col_7.HeaderText = "7";
            this.col_7.Name = "col_7";
            this.col_7.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col_7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tab_sensor_tools
            // 
            this.tab_sensor_tools.Controls.Add(this.cal_change_per_min_show_button);
            this.tab_sensor_tools.Controls.Add(this.panel5);
            this.tab_sensor_tools.Controls.Add(this.label1);
            this.tab_sensor_tools.Controls.Add(this.sensor_stats_reset_button);
            this.tab_sensor_tools.Controls.Add(this.sensor_tools_tlp);
            this.tab_sensor_tools.Controls.Add(this.label7);
            this.tab_sensor_tools.Controls.Add(this.ref_start_button);
            this.tab_sensor_tools.Controls.Add(this.ref_zero_button);
            this.tab_sensor_tools.Controls.Add(this.ref_error_label);
            this.tab_sensor_tools.Controls.Add(this.ref_src_comboBox);
            this.tab_sensor_tools.Controls.Add(this.ref_scale_button);
            this.tab_sensor_tools.Controls.Add(this.ref_cfg_button);
            this.tab_sensor_tools.Location = new System.Drawing.Point(4, 23);
            this.tab_sensor_tools.Name = "tab_sensor_tools";
            this.tab_sensor_tools.Padding = new System.Windows.Forms.Padding(3);
            this.tab_sensor_tools.Size = new System.Drawing.Size(783, 528);
            this.tab_sensor_tools.TabIndex = 2;
            this.tab_sensor_tools.Text = "Sensor Tools";
            this.tab_sensor_tools.UseVisualStyleBackColor = true;
            // 
            // cal_change_per_min_show_button
            // 
            this.cal_change_per_min_show_button.AllowDrop = true;
            this.cal_change_per_min_show_button.AutoSize = true;
            this.cal_change_per_min_show_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cal_change_per_min_show_button.Location = new System.Drawing.Point(442, 466);
            this.cal_change_per_min_show_button.Name = "cal_change_per_min_show_button";
            this.cal_change_per_min_show_button.Size = new System.Drawing.Size(153, 24);
            this.cal_change_per_min_show_button.TabIndex = 120;
            this.cal_change_per_min_show_button.TabStop = false;
            this.cal_change_per_min_show_button.Text = "Change / Minute Chart...";
            this.cal_change_per_min_show_button.UseVisualStyleBackColor = true;
            this.cal_change_per_min_show_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Controls.Add(this.sensor_stats_textBox);
            this.panel5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel5.Location = new System.Drawing.Point(442, 305);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(1);
            this.panel5.Size = new System.Drawing.Size(320, 155);
            this.panel5.TabIndex = 119;
            // 
            // sensor_stats_textBox
            // 
            this.sensor_stats_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sensor_stats_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_stats_textBox.Font = new System.Drawing.Font("Courier New", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_stats_textBox.Location = new System.Drawing.Point(1, 1);
            this.sensor_stats_textBox.MaximumSize = new System.Drawing.Size(0, 200);
            this.sensor_stats_textBox.Multiline = true;
            this.sensor_stats_textBox.Name = "sensor_stats_textBox";
            this.sensor_stats_textBox.Size = new System.Drawing.Size(318, 153);
            this.sensor_stats_textBox.TabIndex = 110;
            this.sensor_stats_textBox.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(455, 31);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(128, 14);
            this.label1.TabIndex = 118;
            this.label1.Text = "Reference Selection";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sensor_stats_reset_button
            // 
            this.sensor_stats_reset_button.AllowDrop = true;
            this.sensor_stats_reset_button.AutoSize = true;
            this.sensor_stats_reset_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.sensor_stats_reset_button.Location = new System.Drawing.Point(504, 275);
            this.sensor_stats_reset_button.Name = "sensor_stats_reset_button";
            this.sensor_stats_reset_button.Size = new System.Drawing.Size(54, 24);
            this.sensor_stats_reset_button.TabIndex = 109;
            this.sensor_stats_reset_button.TabStop = false;
            this.sensor_stats_reset_button.Text = "Reset";
            this.sensor_stats_reset_button.UseVisualStyleBackColor = true;
            this.sensor_stats_reset_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // sensor_tools_tlp
            // 
            this.sensor_tools_tlp.ColumnCount = 31;
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.sensor_tools_tlp.Controls.Add(this.panel4, 12, 14);
            this.sensor_tools_tlp.Controls.Add(this.panel3, 12, 9);
            this.sensor_tools_tlp.Controls.Add(this.sensor_tools_hdr_label, 0, 0);
            this.sensor_tools_tlp.Controls.Add(this.zero_calc_button, 11, 12);
            this.sensor_tools_tlp.Controls.Add(this.sensor_tools_num_label, 0, 5);
            this.sensor_tools_tlp.Controls.Add(this.gradient_calc_button, 11, 15);
            this.sensor_tools_tlp.Controls.Add(this.panel2, 6, 12);
            this.sensor_tools_tlp.Controls.Add(this.sensor_intercept_textBox, 3, 20);
            this.sensor_tools_tlp.Controls.Add(this.label12, 0, 20);
            this.sensor_tools_tlp.Controls.Add(this.sensor_intercept_numericUpDown, 7, 20);
            this.sensor_tools_tlp.Controls.Add(this.sensor_gradient_encoded_textBox, 7, 17);
            this.sensor_tools_tlp.Controls.Add(this.sensor_gradient_textBox, 3, 15);
            this.sensor_tools_tlp.Controls.Add(this.sensor_zero_offset_textBox, 3, 12);
            this.sensor_tools_tlp.Controls.Add(this.label5, 0, 9);
            this.sensor_tools_tlp.Controls.Add(this.sensor_cal_sim_radioButton, 7, 5);
            this.sensor_tools_tlp.Controls.Add(this.sensor_cal_module_radioButton, 3, 5);
            this.sensor_tools_tlp.Controls.Add(this.sensor_cal_value_textBox, 5, 23);
            this.sensor_tools_tlp.Controls.Add(this.label9, 0, 23);
            this.sensor_tools_tlp.Controls.Add(this.sensor_raw_a_value_textBox, 5, 9);
            this.sensor_tools_tlp.Controls.Add(this.ref_label, 0, 2);
            this.sensor_tools_tlp.Controls.Add(this.sensor_ref_textBox, 5, 2);
            this.sensor_tools_tlp.Controls.Add(this.label10, 0, 12);
            this.sensor_tools_tlp.Controls.Add(this.label11, 0, 15);
            this.sensor_tools_tlp.Controls.Add(this.sensor_zero_offset_numericUpDown, 7, 12);
            this.sensor_tools_tlp.Controls.Add(this.sensor_gradient_numericUpDown, 7, 15);
            this.sensor_tools_tlp.Controls.Add(this.raw_a_chart_show_button, 8, 9);
            this.sensor_tools_tlp.Controls.Add(this.cal_chart_show_button, 8, 23);
            this.sensor_tools_tlp.Controls.Add(this.panel1, 6, 5);
            this.sensor_tools_tlp.Controls.Add(this.push_cal_factors_button, 11, 5);
            this.sensor_tools_tlp.Controls.Add(this.textBox1, 0, 26);
            this.sensor_tools_tlp.Dock = System.Windows.Forms.DockStyle.Left;
            this.sensor_tools_tlp.Location = new System.Drawing.Point(3, 3);
            this.sensor_tools_tlp.Name = "sensor_tools_tlp";
            this.sensor_tools_tlp.RowCount = 40;
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.sensor_tools_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.sensor_tools_tlp.Size = new System.Drawing.Size(427, 522);
            this.sensor_tools_tlp.TabIndex = 69;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Black;
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.ForeColor = System.Drawing.SystemColors.Control;
            this.panel4.Location = new System.Drawing.Point(381, 225);
            this.panel4.Margin = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1, 15);
            this.panel4.TabIndex = 116;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Black;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.ForeColor = System.Drawing.SystemColors.Control;
            this.panel3.Location = new System.Drawing.Point(381, 150);
            this.panel3.Margin = new System.Windows.Forms.Padding(16, 0, 16, 0);
            this.panel3.Name = "panel3";
            this.sensor_tools_tlp.SetRowSpan(this.panel3, 3);
            this.panel3.Size = new System.Drawing.Size(1, 45);
            this.panel3.TabIndex = 115;
            // 
            // sensor_tools_hdr_label
            // 
            this.sensor_tools_hdr_label.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_tools_hdr_label, 15);
            this.sensor_tools_hdr_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_tools_hdr_label.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_tools_hdr_label.Location = new System.Drawing.Point(1, 1);
            this.sensor_tools_hdr_label.Margin = new System.Windows.Forms.Padding(1);
            this.sensor_tools_hdr_label.Name = "sensor_tools_hdr_label";
            this.sensor_tools_hdr_label.Size = new System.Drawing.Size(453, 28);
            this.sensor_tools_hdr_label.TabIndex = 113;
            this.sensor_tools_hdr_label.Text = "Sensor tools header Info";
            this.sensor_tools_hdr_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zero_calc_button
            // 
            this.zero_calc_button.AllowDrop = true;
            this.zero_calc_button.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.zero_calc_button, 3);
            this.zero_calc_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zero_calc_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.zero_calc_button.Location = new System.Drawing.Point(338, 198);
            this.zero_calc_button.Name = "zero_calc_button";
            this.sensor_tools_tlp.SetRowSpan(this.zero_calc_button, 2);
            this.zero_calc_button.Size = new System.Drawing.Size(84, 24);
            this.zero_calc_button.TabIndex = 112;
            this.zero_calc_button.Text = "Calc Zero";
            this.zero_calc_button.UseVisualStyleBackColor = true;
            this.zero_calc_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // sensor_tools_num_label
            // 
            this.sensor_tools_num_label.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_tools_num_label, 3);
            this.sensor_tools_num_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_tools_num_label.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_tools_num_label.Location = new System.Drawing.Point(3, 93);
            this.sensor_tools_num_label.Margin = new System.Windows.Forms.Padding(3);
            this.sensor_tools_num_label.Name = "sensor_tools_num_label";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_tools_num_label, 3);
            this.sensor_tools_num_label.Size = new System.Drawing.Size(84, 39);
            this.sensor_tools_num_label.TabIndex = 111;
            this.sensor_tools_num_label.Text = "Sensor X";
            this.sensor_tools_num_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gradient_calc_button
            // 
            this.gradient_calc_button.AllowDrop = true;
            this.gradient_calc_button.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.gradient_calc_button, 3);
            this.gradient_calc_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradient_calc_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.gradient_calc_button.Location = new System.Drawing.Point(338, 243);
            this.gradient_calc_button.Name = "gradient_calc_button";
            this.sensor_tools_tlp.SetRowSpan(this.gradient_calc_button, 2);
            this.gradient_calc_button.Size = new System.Drawing.Size(84, 24);
            this.gradient_calc_button.TabIndex = 107;
            this.gradient_calc_button.Text = "Calc Grad";
            this.gradient_calc_button.UseVisualStyleBackColor = true;
            this.gradient_calc_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.DarkGray;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.ForeColor = System.Drawing.SystemColors.Control;
            this.panel2.Location = new System.Drawing.Point(194, 195);
            this.panel2.Margin = new System.Windows.Forms.Padding(14, 0, 14, 0);
            this.panel2.Name = "panel2";
            this.sensor_tools_tlp.SetRowSpan(this.panel2, 10);
            this.panel2.Size = new System.Drawing.Size(2, 150);
            this.panel2.TabIndex = 106;
            // 
            // sensor_intercept_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_intercept_textBox, 3);
            this.sensor_intercept_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_intercept_textBox.Location = new System.Drawing.Point(93, 319);
            this.sensor_intercept_textBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.sensor_intercept_textBox.Name = "sensor_intercept_textBox";
            this.sensor_intercept_textBox.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.sensor_intercept_textBox, 2);
            this.sensor_intercept_textBox.Size = new System.Drawing.Size(84, 24);
            this.sensor_intercept_textBox.TabIndex = 104;
            this.sensor_intercept_textBox.Text = "000000";
            this.sensor_intercept_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_intercept_textBox, "Range is -32768 to +32768");
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.label12, 3);
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Location = new System.Drawing.Point(3, 318);
            this.label12.Margin = new System.Windows.Forms.Padding(3);
            this.label12.Name = "label12";
            this.sensor_tools_tlp.SetRowSpan(this.label12, 2);
            this.label12.Size = new System.Drawing.Size(84, 24);
            this.label12.TabIndex = 102;
            this.label12.Text = "Intercept (c)";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sensor_intercept_numericUpDown
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_intercept_numericUpDown, 3);
            this.sensor_intercept_numericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_intercept_numericUpDown.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_intercept_numericUpDown.Location = new System.Drawing.Point(213, 318);
            this.sensor_intercept_numericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.sensor_intercept_numericUpDown.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.sensor_intercept_numericUpDown.Name = "sensor_intercept_numericUpDown";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_intercept_numericUpDown, 2);
            this.sensor_intercept_numericUpDown.Size = new System.Drawing.Size(89, 24);
            this.sensor_intercept_numericUpDown.TabIndex = 103;
            this.sensor_intercept_numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_intercept_numericUpDown, "Range is -1E3 to +1E3");
            // 
            // sensor_gradient_encoded_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_gradient_encoded_textBox, 3);
            this.sensor_gradient_encoded_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_gradient_encoded_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_gradient_encoded_textBox.Location = new System.Drawing.Point(213, 274);
            this.sensor_gradient_encoded_textBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.sensor_gradient_encoded_textBox.Name = "sensor_gradient_encoded_textBox";
            this.sensor_gradient_encoded_textBox.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.sensor_gradient_encoded_textBox, 2);
            this.sensor_gradient_encoded_textBox.Size = new System.Drawing.Size(89, 24);
            this.sensor_gradient_encoded_textBox.TabIndex = 100;
            this.sensor_gradient_encoded_textBox.Text = "00000";
            this.sensor_gradient_encoded_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_gradient_encoded_textBox, "GM4 Float value format (float * 0x800000)");
            // 
            // sensor_gradient_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_gradient_textBox, 3);
            this.sensor_gradient_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_gradient_textBox.Location = new System.Drawing.Point(93, 244);
            this.sensor_gradient_textBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.sensor_gradient_textBox.Name = "sensor_gradient_textBox";
            this.sensor_gradient_textBox.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.sensor_gradient_textBox, 2);
            this.sensor_gradient_textBox.Size = new System.Drawing.Size(84, 24);
            this.sensor_gradient_textBox.TabIndex = 99;
            this.sensor_gradient_textBox.Text = "000000";
            this.sensor_gradient_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_gradient_textBox, "Range is 3 to 32768. This equates to a scale factor of 0.00009 (3 / 32768) thru 1" +
        ".0 (32768 / 32768)");
            // 
            // sensor_zero_offset_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_zero_offset_textBox, 3);
            this.sensor_zero_offset_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_zero_offset_textBox.Location = new System.Drawing.Point(93, 199);
            this.sensor_zero_offset_textBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.sensor_zero_offset_textBox.Name = "sensor_zero_offset_textBox";
            this.sensor_zero_offset_textBox.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.sensor_zero_offset_textBox, 2);
            this.sensor_zero_offset_textBox.Size = new System.Drawing.Size(84, 24);
            this.sensor_zero_offset_textBox.TabIndex = 98;
            this.sensor_zero_offset_textBox.Text = "000000";
            this.sensor_zero_offset_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_zero_offset_textBox, "Range is -32768 to +32768");
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.label5, 3);
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(3, 153);
            this.label5.Margin = new System.Windows.Forms.Padding(3);
            this.label5.Name = "label5";
            this.sensor_tools_tlp.SetRowSpan(this.label5, 2);
            this.label5.Size = new System.Drawing.Size(84, 24);
            this.label5.TabIndex = 96;
            this.label5.Text = "Raw (Inst.)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sensor_cal_sim_radioButton
            // 
            this.sensor_cal_sim_radioButton.AutoSize = true;
            this.sensor_cal_sim_radioButton.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_cal_sim_radioButton, 3);
            this.sensor_cal_sim_radioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_cal_sim_radioButton.Location = new System.Drawing.Point(213, 93);
            this.sensor_cal_sim_radioButton.Name = "sensor_cal_sim_radioButton";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_cal_sim_radioButton, 3);
            this.sensor_cal_sim_radioButton.Size = new System.Drawing.Size(89, 39);
            this.sensor_cal_sim_radioButton.TabIndex = 94;
            this.sensor_cal_sim_radioButton.Text = "Simulated";
            this.sensor_cal_sim_radioButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.sensor_cal_sim_radioButton.UseVisualStyleBackColor = true;
            this.sensor_cal_sim_radioButton.CheckedChanged += new System.EventHandler(this.Sensor_CalRadioGroup_CheckedChanged);
            // 
            // sensor_cal_module_radioButton
            // 
            this.sensor_cal_module_radioButton.AutoSize = true;
            this.sensor_cal_module_radioButton.CheckAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_cal_module_radioButton, 3);
            this.sensor_cal_module_radioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_cal_module_radioButton.Location = new System.Drawing.Point(93, 93);
            this.sensor_cal_module_radioButton.Name = "sensor_cal_module_radioButton";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_cal_module_radioButton, 3);
            this.sensor_cal_module_radioButton.Size = new System.Drawing.Size(84, 39);
            this.sensor_cal_module_radioButton.TabIndex = 93;
            this.sensor_cal_module_radioButton.Text = "Module";
            this.sensor_cal_module_radioButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.sensor_cal_module_radioButton.UseVisualStyleBackColor = true;
            this.sensor_cal_module_radioButton.CheckedChanged += new System.EventHandler(this.Sensor_CalRadioGroup_CheckedChanged);
            // 
            // sensor_cal_value_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_cal_value_textBox, 3);
            this.sensor_cal_value_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_cal_value_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_cal_value_textBox.Location = new System.Drawing.Point(153, 363);
            this.sensor_cal_value_textBox.Name = "sensor_cal_value_textBox";
            this.sensor_cal_value_textBox.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.sensor_cal_value_textBox, 2);
            this.sensor_cal_value_textBox.Size = new System.Drawing.Size(84, 24);
            this.sensor_cal_value_textBox.TabIndex = 84;
            this.sensor_cal_value_textBox.Text = "000000";
            this.sensor_cal_value_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_cal_value_textBox, "As seen in the iMAC data register (value)");
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.label9, 4);
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Location = new System.Drawing.Point(3, 363);
            this.label9.Margin = new System.Windows.Forms.Padding(3);
            this.label9.Name = "label9";
            this.sensor_tools_tlp.SetRowSpan(this.label9, 2);
            this.label9.Size = new System.Drawing.Size(114, 24);
            this.label9.TabIndex = 83;
            this.label9.Text = "Calibrated (Inst.)";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sensor_raw_a_value_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_raw_a_value_textBox, 3);
            this.sensor_raw_a_value_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_raw_a_value_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_raw_a_value_textBox.Location = new System.Drawing.Point(153, 153);
            this.sensor_raw_a_value_textBox.Name = "sensor_raw_a_value_textBox";
            this.sensor_raw_a_value_textBox.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.sensor_raw_a_value_textBox, 2);
            this.sensor_raw_a_value_textBox.Size = new System.Drawing.Size(84, 24);
            this.sensor_raw_a_value_textBox.TabIndex = 81;
            this.sensor_raw_a_value_textBox.Text = "000000";
            this.sensor_raw_a_value_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_raw_a_value_textBox, "Sliding average (8 samples)");
            // 
            // ref_label
            // 
            this.ref_label.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.ref_label, 3);
            this.ref_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ref_label.Location = new System.Drawing.Point(1, 46);
            this.ref_label.Margin = new System.Windows.Forms.Padding(1);
            this.ref_label.Name = "ref_label";
            this.sensor_tools_tlp.SetRowSpan(this.ref_label, 2);
            this.ref_label.Size = new System.Drawing.Size(88, 28);
            this.ref_label.TabIndex = 80;
            this.ref_label.Text = "Reference";
            this.ref_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sensor_ref_textBox
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_ref_textBox, 3);
            this.sensor_ref_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_ref_textBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_ref_textBox.Location = new System.Drawing.Point(153, 48);
            this.sensor_ref_textBox.Name = "sensor_ref_textBox";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_ref_textBox, 2);
            this.sensor_ref_textBox.Size = new System.Drawing.Size(84, 24);
            this.sensor_ref_textBox.TabIndex = 97;
            this.sensor_ref_textBox.Text = "000000";
            this.sensor_ref_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.sensor_ref_textBox.MouseHover += new System.EventHandler(this.sensor_ref_textBox_MouseHover);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.label10, 3);
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Location = new System.Drawing.Point(3, 198);
            this.label10.Margin = new System.Windows.Forms.Padding(3);
            this.label10.Name = "label10";
            this.sensor_tools_tlp.SetRowSpan(this.label10, 2);
            this.label10.Size = new System.Drawing.Size(84, 24);
            this.label10.TabIndex = 85;
            this.label10.Text = "Zero Offset";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.label11, 3);
            this.label11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label11.Location = new System.Drawing.Point(3, 243);
            this.label11.Margin = new System.Windows.Forms.Padding(3);
            this.label11.Name = "label11";
            this.sensor_tools_tlp.SetRowSpan(this.label11, 2);
            this.label11.Size = new System.Drawing.Size(84, 24);
            this.label11.TabIndex = 86;
            this.label11.Text = "Gradient (m)";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sensor_zero_offset_numericUpDown
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_zero_offset_numericUpDown, 3);
            this.sensor_zero_offset_numericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_zero_offset_numericUpDown.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_zero_offset_numericUpDown.Location = new System.Drawing.Point(213, 198);
            this.sensor_zero_offset_numericUpDown.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.sensor_zero_offset_numericUpDown.Minimum = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.sensor_zero_offset_numericUpDown.Name = "sensor_zero_offset_numericUpDown";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_zero_offset_numericUpDown, 2);
            this.sensor_zero_offset_numericUpDown.Size = new System.Drawing.Size(89, 24);
            this.sensor_zero_offset_numericUpDown.TabIndex = 89;
            this.sensor_zero_offset_numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_zero_offset_numericUpDown, "Range is -1E6 to +1E6");
            // 
            // sensor_gradient_numericUpDown
            // 
            this.sensor_tools_tlp.SetColumnSpan(this.sensor_gradient_numericUpDown, 3);
            this.sensor_gradient_numericUpDown.DecimalPlaces = 7;
            this.sensor_gradient_numericUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sensor_gradient_numericUpDown.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.sensor_gradient_numericUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            458752});
            this.sensor_gradient_numericUpDown.Location = new System.Drawing.Point(213, 243);
            this.sensor_gradient_numericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
            this.sensor_gradient_numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            458752});
            this.sensor_gradient_numericUpDown.Name = "sensor_gradient_numericUpDown";
            this.sensor_tools_tlp.SetRowSpan(this.sensor_gradient_numericUpDown, 2);
            this.sensor_gradient_numericUpDown.Size = new System.Drawing.Size(89, 24);
            this.sensor_gradient_numericUpDown.TabIndex = 90;
            this.sensor_gradient_numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.sensor_gradient_numericUpDown, "Range is 0.0000001 to 1.0");
            this.sensor_gradient_numericUpDown.Value = new decimal(new int[] {
            9,
            0,
            0,
            65536});
            this.sensor_gradient_numericUpDown.ValueChanged += new System.EventHandler(this.sensor_gradient_numericUpDown_ValueChanged);
            this.sensor_gradient_numericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sensor_gradient_numericUpDown_KeyPress);
            // 
            // raw_a_chart_show_button
            // 
            this.raw_a_chart_show_button.AllowDrop = true;
            this.raw_a_chart_show_button.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.raw_a_chart_show_button, 2);
            this.raw_a_chart_show_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.raw_a_chart_show_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.raw_a_chart_show_button.Location = new System.Drawing.Point(241, 153);
            this.raw_a_chart_show_button.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.raw_a_chart_show_button.Name = "raw_a_chart_show_button";
            this.sensor_tools_tlp.SetRowSpan(this.raw_a_chart_show_button, 2);
            this.raw_a_chart_show_button.Size = new System.Drawing.Size(63, 24);
            this.raw_a_chart_show_button.TabIndex = 91;
            this.raw_a_chart_show_button.Text = "Chart...";
            this.raw_a_chart_show_button.UseVisualStyleBackColor = true;
            this.raw_a_chart_show_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // cal_chart_show_button
            // 
            this.cal_chart_show_button.AllowDrop = true;
            this.cal_chart_show_button.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.cal_chart_show_button, 2);
            this.cal_chart_show_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cal_chart_show_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.cal_chart_show_button.Location = new System.Drawing.Point(241, 363);
            this.cal_chart_show_button.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.cal_chart_show_button.Name = "cal_chart_show_button";
            this.sensor_tools_tlp.SetRowSpan(this.cal_chart_show_button, 2);
            this.cal_chart_show_button.Size = new System.Drawing.Size(63, 24);
            this.cal_chart_show_button.TabIndex = 92;
            this.cal_chart_show_button.Text = "Chart...";
            this.cal_chart_show_button.UseVisualStyleBackColor = true;
            this.cal_chart_show_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.ForeColor = System.Drawing.SystemColors.Control;
            this.panel1.Location = new System.Drawing.Point(194, 100);
            this.panel1.Margin = new System.Windows.Forms.Padding(14, 10, 14, 0);
            this.panel1.Name = "panel1";
            this.sensor_tools_tlp.SetRowSpan(this.panel1, 3);
            this.panel1.Size = new System.Drawing.Size(2, 35);
            this.panel1.TabIndex = 105;
            // 
            // push_cal_factors_button
            // 
            this.push_cal_factors_button.AllowDrop = true;
            this.push_cal_factors_button.AutoSize = true;
            this.sensor_tools_tlp.SetColumnSpan(this.push_cal_factors_button, 3);
            this.push_cal_factors_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.push_cal_factors_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.push_cal_factors_button.Location = new System.Drawing.Point(338, 93);
            this.push_cal_factors_button.Name = "push_cal_factors_button";
            this.sensor_tools_tlp.SetRowSpan(this.push_cal_factors_button, 4);
            this.push_cal_factors_button.Size = new System.Drawing.Size(84, 54);
            this.push_cal_factors_button.TabIndex = 114;
            this.push_cal_factors_button.TabStop = false;
            this.push_cal_factors_button.Text = "Push Sim Factors to Module";
            this.push_cal_factors_button.UseVisualStyleBackColor = true;
            this.push_cal_factors_button.Click += new System.EventHandler(this.Sensor_Tools_Any_Button_Click);
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sensor_tools_tlp.SetColumnSpan(this.textBox1, 14);
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(3, 408);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.sensor_tools_tlp.SetRowSpan(this.textBox1, 6);
            this.textBox1.Size = new System.Drawing.Size(419, 84);
            this.textBox1.TabIndex = 117;
            this.textBox1.TabStop = false;
            this.textBox1.Text = resources.GetString("textBox1.Text");
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(458, 280);
            this.label7.Margin = new System.Windows.Forms.Padding(3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 14);
            this.label7.TabIndex = 108;
            this.label7.Text = "Stats";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ref_start_button
            // 
            this.ref_start_button.AllowDrop = true;
            this.ref_start_button.AutoSize = true;
            this.ref_start_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ref_start_button.Location = new System.Drawing.Point(456, 169);
            this.ref_start_button.Name = "ref_start_button";
            this.ref_start_button.Size = new System.Drawing.Size(44, 24);
            this.ref_start_button.TabIndex = 108;
            this.ref_start_button.Text = "Start";
            this.ref_start_button.UseVisualStyleBackColor = true;
            this.ref_start_button.Visible = false;
            this.ref_start_button.Click += new System.EventHandler(this.ref_start_button_Click);
            // 
            // ref_zero_button
            // 
            this.ref_zero_button.AllowDrop = true;
            this.ref_zero_button.AutoSize = true;
            this.ref_zero_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ref_zero_button.Location = new System.Drawing.Point(456, 109);
            this.ref_zero_button.Name = "ref_zero_button";
            this.ref_zero_button.Size = new System.Drawing.Size(84, 24);
            this.ref_zero_button.TabIndex = 116;
            this.ref_zero_button.Text = "Ref zero...";
            this.ref_zero_button.UseVisualStyleBackColor = true;
            this.ref_zero_button.Click += new System.EventHandler(this.ref_zero_button_Click);
            // 
            // ref_error_label
            // 
            this.ref_error_label.AutoSize = true;
            this.ref_error_label.Location = new System.Drawing.Point(506, 174);
            this.ref_error_label.Margin = new System.Windows.Forms.Padding(3);
            this.ref_error_label.Name = "ref_error_label";
            this.ref_error_label.Size = new System.Drawing.Size(103, 14);
            this.ref_error_label.TabIndex = 108;
            this.ref_error_label.Text = "(error count = 0)";
            this.ref_error_label.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // ref_src_comboBox
            // 
            this.ref_src_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ref_src_comboBox.FormattingEnabled = true;
            this.ref_src_comboBox.Location = new System.Drawing.Point(456, 52);
            this.ref_src_comboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 2);
            this.ref_src_comboBox.Name = "ref_src_comboBox";
            this.ref_src_comboBox.Size = new System.Drawing.Size(174, 22);
            this.ref_src_comboBox.TabIndex = 107;
            this.ref_src_comboBox.SelectedIndexChanged += new System.EventHandler(this.ref_src_comboBox_SelectedIndexChanged);
            // 
            // ref_scale_button
            // 
            this.ref_scale_button.AllowDrop = true;
            this.ref_scale_button.AutoSize = true;
            this.ref_scale_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ref_scale_button.Location = new System.Drawing.Point(456, 139);
            this.ref_scale_button.Name = "ref_scale_button";
            this.ref_scale_button.Size = new System.Drawing.Size(84, 24);
            this.ref_scale_button.TabIndex = 117;
            this.ref_scale_button.Text = "Ref scale...";
            this.ref_scale_button.UseVisualStyleBackColor = true;
            this.ref_scale_button.Click += new System.EventHandler(this.ref_scale_button_Click);
            // 
            // ref_cfg_button
            // 
            this.ref_cfg_button.AllowDrop = true;
            this.ref_cfg_button.AutoSize = true;
            this.ref_cfg_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ref_cfg_button.Location = new System.Drawing.Point(456, 79);
            this.ref_cfg_button.Name = "ref_cfg_button";
            this.ref_cfg_button.Size = new System.Drawing.Size(56, 24);
            this.ref_cfg_button.TabIndex = 115;
            this.ref_cfg_button.Text = "Ref cfg";
            this.ref_cfg_button.UseVisualStyleBackColor = true;
            this.ref_cfg_button.Click += new System.EventHandler(this.ref_cfg_button_Click);
            // 
            // tab_field_tools
            // 
            this.tab_field_tools.Controls.Add(this.field_tool_comboBox);
            this.tab_field_tools.Controls.Add(this.field_tool_load_button);
            this.tab_field_tools.Location = new System.Drawing.Point(4, 23);
            this.tab_field_tools.Name = "tab_field_tools";
            this.tab_field_tools.Padding = new System.Windows.Forms.Padding(3);
            this.tab_field_tools.Size = new System.Drawing.Size(783, 528);
            this.tab_field_tools.TabIndex = 3;
            this.tab_field_tools.Text = "Field Tools";
            this.tab_field_tools.UseVisualStyleBackColor = true;
            // 
            // field_tool_comboBox
            // 
            this.field_tool_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.field_tool_comboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.field_tool_comboBox.FormattingEnabled = true;
            this.field_tool_comboBox.Items.AddRange(new object[] {
            "Force Short Circuit ; For next 10 data packets (Asserts short circuit bit regard" +
                "ess of address)",
            "Force Exception Scan ; For 5 minutes (Improves data register update rate)",
            "Force Analog Measure Excite always On ; Indefinite (Allows measuring with DMM)"});
            this.field_tool_comboBox.Location = new System.Drawing.Point(20, 24);
            this.field_tool_comboBox.Name = "field_tool_comboBox";
            this.field_tool_comboBox.Size = new System.Drawing.Size(539, 22);
            this.field_tool_comboBox.TabIndex = 1;
            // 
            // field_tool_load_button
            // 
            this.field_tool_load_button.Location = new System.Drawing.Point(20, 57);
            this.field_tool_load_button.Name = "field_tool_load_button";
            this.field_tool_load_button.Size = new System.Drawing.Size(194, 23);
            this.field_tool_load_button.TabIndex = 0;
            this.field_tool_load_button.Text = "Load Selected Tool Parameters";
            this.field_tool_load_button.UseVisualStyleBackColor = true;
            this.field_tool_load_button.Click += new System.EventHandler(this.field_tool_load_button_Click);
            // 
            // tab_warnings
            // 
            this.tab_warnings.Location = new System.Drawing.Point(4, 23);
            this.tab_warnings.Name = "tab_warnings";
            this.tab_warnings.Padding = new System.Windows.Forms.Padding(6);
            this.tab_warnings.Size = new System.Drawing.Size(783, 528);
            this.tab_warnings.TabIndex = 4;
            this.tab_warnings.Text = "Warnings";
            this.tab_warnings.UseVisualStyleBackColor = true;
            // 
            // help_pictureBox
            // 
            this.help_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.help_pictureBox.Location = new System.Drawing.Point(751, 1);
            this.help_pictureBox.Margin = new System.Windows.Forms.Padding(1);
            this.help_pictureBox.Name = "help_pictureBox";
            this.help_pictureBox.Size = new System.Drawing.Size(28, 28);
            this.help_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.help_pictureBox.TabIndex = 78;
            this.help_pictureBox.TabStop = false;
            this.help_pictureBox.Click += new System.EventHandler(this.help_pictureBox_Click);
            // 
            // timer_250ms
            // 
            this.timer_250ms.Enabled = true;
            this.timer_250ms.Interval = 250;
            this.timer_250ms.Tick += new System.EventHandler(this.timer_250ms_Tick);
            // 
            // gm4s_find_button
            // 
            this.gm4s_find_button.AllowDrop = true;
            this.header_tlp.SetColumnSpan(this.gm4s_find_button, 2);
            this.gm4s_find_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gm4s_find_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gm4s_find_button.Location = new System.Drawing.Point(3, 3);
            this.gm4s_find_button.Name = "gm4s_find_button";
            this.gm4s_find_button.Size = new System.Drawing.Size(44, 24);
            this.gm4s_find_button.TabIndex = 91;
            this.gm4s_find_button.Text = "Find";
            this.toolTip.SetToolTip(this.gm4s_find_button, "Find GM4 modules supported by this tool");
            this.gm4s_find_button.UseVisualStyleBackColor = true;
            this.gm4s_find_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // write_button
            // 
            this.write_button.AllowDrop = true;
            this.header_tlp.SetColumnSpan(this.write_button, 4);
            this.write_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.write_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.write_button.Location = new System.Drawing.Point(3, 36);
            this.write_button.Name = "write_button";
            this.write_button.Size = new System.Drawing.Size(94, 24);
            this.write_button.TabIndex = 94;
            this.write_button.Text = "Write Modified";
            this.toolTip.SetToolTip(this.write_button, "Writes Parameters marked in Orange");
            this.write_button.UseVisualStyleBackColor = true;
            this.write_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // read_all_button
            // 
            this.read_all_button.AllowDrop = true;
            this.header_tlp.SetColumnSpan(this.read_all_button, 3);
            this.read_all_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.read_all_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.read_all_button.Location = new System.Drawing.Point(103, 36);
            this.read_all_button.Name = "read_all_button";
            this.read_all_button.Size = new System.Drawing.Size(69, 24);
            this.read_all_button.TabIndex = 95;
            this.read_all_button.Text = "Read ALL";
            this.toolTip.SetToolTip(this.read_all_button, "Reads all Data ONCE");
            this.read_all_button.UseVisualStyleBackColor = true;
            this.read_all_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // read_focused_button
            // 
            this.read_focused_button.AllowDrop = true;
            this.header_tlp.SetColumnSpan(this.read_focused_button, 7);
            this.read_focused_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.read_focused_button.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.read_focused_button.Location = new System.Drawing.Point(178, 36);
            this.read_focused_button.Name = "read_focused_button";
            this.read_focused_button.Size = new System.Drawing.Size(169, 24);
            this.read_focused_button.TabIndex = 96;
            this.read_focused_button.Text = "Continuous Read Focused";
            this.toolTip.SetToolTip(this.read_focused_button, "Reads all Data ONCE");
            this.read_focused_button.UseVisualStyleBackColor = true;
            this.read_focused_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // camera_pictureBox
            // 
            this.camera_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.camera_pictureBox.Location = new System.Drawing.Point(700, 3);
            this.camera_pictureBox.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.camera_pictureBox.Name = "camera_pictureBox";
            this.camera_pictureBox.Size = new System.Drawing.Size(25, 25);
            this.camera_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.camera_pictureBox.TabIndex = 97;
            this.camera_pictureBox.TabStop = false;
            this.camera_pictureBox.Tag = "";
            this.toolTip.SetToolTip(this.camera_pictureBox, "Capture image of this form and send to clipboard");
            this.camera_pictureBox.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // reference_timer
            // 
            this.reference_timer.Interval = 300;
            this.reference_timer.Tick += new System.EventHandler(this.ReferenceTimer_Tick);
            // 
            // main_tlp
            // 
            this.main_tlp.ColumnCount = 1;
            this.main_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.main_tlp.Controls.Add(this.footer_tlp, 0, 2);
            this.main_tlp.Controls.Add(this.header_tlp, 0, 0);
            this.main_tlp.Controls.Add(this.main_tab_control, 0, 1);
            this.main_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_tlp.Location = new System.Drawing.Point(4, 3);
            this.main_tlp.Margin = new System.Windows.Forms.Padding(0);
            this.main_tlp.Name = "main_tlp";
            this.main_tlp.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.main_tlp.RowCount = 3;
            this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.main_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.main_tlp.Size = new System.Drawing.Size(797, 688);
            this.main_tlp.TabIndex = 70;
            // 
            // footer_tlp
            // 
            this.footer_tlp.ColumnCount = 33;
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 205F));
            this.footer_tlp.Controls.Add(this.comport_cfg_button, 12, 0);
            this.footer_tlp.Controls.Add(this.comms_detail_button, 15, 0);
            this.footer_tlp.Controls.Add(this.status_detail_button, 18, 0);
            this.footer_tlp.Controls.Add(this.help_pictureBox, 25, 0);
            this.footer_tlp.Controls.Add(this.date_time_label, 21, 0);
            this.footer_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.footer_tlp.Location = new System.Drawing.Point(3, 655);
            this.footer_tlp.Margin = new System.Windows.Forms.Padding(0);
            this.footer_tlp.Name = "footer_tlp";
            this.footer_tlp.RowCount = 1;
            this.footer_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.footer_tlp.Size = new System.Drawing.Size(791, 30);
            this.footer_tlp.TabIndex = 69;
            // 
            // comport_cfg_button
            // 
            this.footer_tlp.SetColumnSpan(this.comport_cfg_button, 3);
            this.comport_cfg_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comport_cfg_button.Location = new System.Drawing.Point(363, 3);
            this.comport_cfg_button.Name = "comport_cfg_button";
            this.comport_cfg_button.Size = new System.Drawing.Size(84, 24);
            this.comport_cfg_button.TabIndex = 25;
            this.comport_cfg_button.TabStop = false;
            this.comport_cfg_button.Text = "Comport cfg";
            this.comport_cfg_button.UseVisualStyleBackColor = true;
            this.comport_cfg_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // comms_detail_button
            // 
            this.footer_tlp.SetColumnSpan(this.comms_detail_button, 3);
            this.comms_detail_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comms_detail_button.Location = new System.Drawing.Point(453, 3);
            this.comms_detail_button.Name = "comms_detail_button";
            this.comms_detail_button.Size = new System.Drawing.Size(84, 24);
            this.comms_detail_button.TabIndex = 24;
            this.comms_detail_button.TabStop = false;
            this.comms_detail_button.Text = "Comms log";
            this.comms_detail_button.UseVisualStyleBackColor = true;
            this.comms_detail_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // status_detail_button
            // 
            this.footer_tlp.SetColumnSpan(this.status_detail_button, 3);
            this.status_detail_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_detail_button.Location = new System.Drawing.Point(543, 3);
            this.status_detail_button.Name = "status_detail_button";
            this.status_detail_button.Size = new System.Drawing.Size(84, 24);
            this.status_detail_button.TabIndex = 23;
            this.status_detail_button.TabStop = false;
            this.status_detail_button.Text = "Status log";
            this.status_detail_button.UseVisualStyleBackColor = true;
            this.status_detail_button.Click += new System.EventHandler(this.Any_Button_Click);
            // 
            // date_time_label
            // 
            this.date_time_label.AutoSize = true;
            this.footer_tlp.SetColumnSpan(this.date_time_label, 4);
            this.date_time_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.date_time_label.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.date_time_label.Location = new System.Drawing.Point(633, 3);
            this.date_time_label.Margin = new System.Windows.Forms.Padding(3);
            this.date_time_label.Name = "date_time_label";
            this.date_time_label.Size = new System.Drawing.Size(114, 24);
            this.date_time_label.TabIndex = 87;
            this.date_time_label.Text = "04/11/2025 17:35:27";
            this.date_time_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // header_tlp
            // 
            this.header_tlp.ColumnCount = 33;
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.header_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 379F));
            this.header_tlp.Controls.Add(this.status_label, 1, 4);
            this.header_tlp.Controls.Add(this.status_indicator, 0, 4);
            this.header_tlp.Controls.Add(this.camera_pictureBox, 28, 0);
            this.header_tlp.Controls.Add(this.read_focused_button, 7, 2);
            this.header_tlp.Controls.Add(this.write_button, 0, 2);
            this.header_tlp.Controls.Add(this.gm4s_find_button, 0, 0);
            this.header_tlp.Controls.Add(this.gm4s_found_comboBox, 2, 0);
            this.header_tlp.Controls.Add(this.focus_groupBox, 14, 0);
            this.header_tlp.Controls.Add(this.read_all_button, 4, 2);
            this.header_tlp.Controls.Add(this.comms_errors_label, 12, 4);
            this.header_tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.header_tlp.Location = new System.Drawing.Point(3, 0);
            this.header_tlp.Margin = new System.Windows.Forms.Padding(0);
            this.header_tlp.Name = "header_tlp";
            this.header_tlp.RowCount = 6;
            this.header_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.header_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.header_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.header_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.header_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.header_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.header_tlp.Size = new System.Drawing.Size(791, 100);
            this.header_tlp.TabIndex = 70;
            // 
            // status_label
            // 
            this.status_label.AutoSize = true;
            this.status_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.header_tlp.SetColumnSpan(this.status_label, 11);
            this.status_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.status_label.Location = new System.Drawing.Point(28, 69);
            this.status_label.Margin = new System.Windows.Forms.Padding(3);
            this.status_label.MinimumSize = new System.Drawing.Size(100, 22);
            this.status_label.Name = "status_label";
            this.status_label.Size = new System.Drawing.Size(269, 24);
            this.status_label.TabIndex = 99;
            this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // status_indicator
            // 
            this.status_indicator.AutoSize = true;
            this.status_indicator.BackColor = System.Drawing.Color.Transparent;
            this.status_indicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_indicator.Enabled = false;
            this.status_indicator.Location = new System.Drawing.Point(3, 69);
            this.status_indicator.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.status_indicator.Name = "status_indicator";
            this.status_indicator.Size = new System.Drawing.Size(22, 24);
            this.status_indicator.TabIndex = 98;
            this.status_indicator.UseVisualStyleBackColor = false;
            // 
            // gm4s_found_comboBox
            // 
            this.header_tlp.SetColumnSpan(this.gm4s_found_comboBox, 12);
            this.gm4s_found_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gm4s_found_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.gm4s_found_comboBox.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.gm4s_found_comboBox.FormattingEnabled = true;
            this.gm4s_found_comboBox.Location = new System.Drawing.Point(53, 3);
            this.gm4s_found_comboBox.Name = "gm4s_found_comboBox";
            this.gm4s_found_comboBox.Size = new System.Drawing.Size(294, 25);
            this.gm4s_found_comboBox.TabIndex = 92;
            this.gm4s_found_comboBox.SelectedIndexChanged += new System.EventHandler(this.Any_Combobox_SelectedIndexChanged);
            // 
            // focus_groupBox
            // 
            this.header_tlp.SetColumnSpan(this.focus_groupBox, 13);
            this.focus_groupBox.Controls.Add(this.diags_checkBox);
            this.focus_groupBox.Controls.Add(this.rg_measure_checkBox);
            this.focus_groupBox.Controls.Add(this.sensor_5_checkBox);
            this.focus_groupBox.Controls.Add(this.sensor_4_checkBox);
            this.focus_groupBox.Controls.Add(this.sensor_3_checkBox);
            this.focus_groupBox.Controls.Add(this.sensor_2_checkBox);
            this.focus_groupBox.Controls.Add(this.sensor_1_checkBox);
            this.focus_groupBox.Controls.Add(this.sensors_all_checkBox);
            this.focus_groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focus_groupBox.Location = new System.Drawing.Point(353, 3);
            this.focus_groupBox.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.focus_groupBox.Name = "focus_groupBox";
            this.focus_groupBox.Padding = new System.Windows.Forms.Padding(3, 1, 3, 0);
            this.header_tlp.SetRowSpan(this.focus_groupBox, 4);
            this.focus_groupBox.Size = new System.Drawing.Size(319, 63);
            this.focus_groupBox.TabIndex = 93;
            this.focus_groupBox.TabStop = false;
            this.focus_groupBox.Text = "Focus";
            // 
            // diags_checkBox
            // 
            this.diags_checkBox.AutoSize = true;
            this.diags_checkBox.Location = new System.Drawing.Point(60, 43);
            this.diags_checkBox.Name = "diags_checkBox";
            this.diags_checkBox.Size = new System.Drawing.Size(54, 18);
            this.diags_checkBox.TabIndex = 97;
            this.diags_checkBox.Text = "Diags";
            this.diags_checkBox.UseVisualStyleBackColor = true;
            // 
            // rg_measure_checkBox
            // 
            this.rg_measure_checkBox.AutoSize = true;
            this.rg_measure_checkBox.Location = new System.Drawing.Point(7, 43);
            this.rg_measure_checkBox.Name = "rg_measure_checkBox";
            this.rg_measure_checkBox.Size = new System.Drawing.Size(41, 18);
            this.rg_measure_checkBox.TabIndex = 6;
            this.rg_measure_checkBox.Text = "RG";
            this.rg_measure_checkBox.UseVisualStyleBackColor = true;
            // 
            // sensor_5_checkBox
            // 
            this.sensor_5_checkBox.AutoSize = true;
            this.sensor_5_checkBox.Location = new System.Drawing.Point(272, 20);
            this.sensor_5_checkBox.Name = "sensor_5_checkBox";
            this.sensor_5_checkBox.Size = new System.Drawing.Size(33, 18);
            this.sensor_5_checkBox.TabIndex = 5;
            this.sensor_5_checkBox.Text = "5";
            this.sensor_5_checkBox.UseVisualStyleBackColor = true;
            // 
            // sensor_4_checkBox
            // 
            this.sensor_4_checkBox.AutoSize = true;
            this.sensor_4_checkBox.Location = new System.Drawing.Point(233, 20);
            this.sensor_4_checkBox.Name = "sensor_4_checkBox";
            this.sensor_4_checkBox.Size = new System.Drawing.Size(33, 18);
            this.sensor_4_checkBox.TabIndex = 4;
            this.sensor_4_checkBox.Text = "4";
            this.sensor_4_checkBox.UseVisualStyleBackColor = true;
            // 
            // sensor_3_checkBox
            // 
            this.sensor_3_checkBox.AutoSize = true;
            this.sensor_3_checkBox.Location = new System.Drawing.Point(194, 20);
            this.sensor_3_checkBox.Name = "sensor_3_checkBox";
            this.sensor_3_checkBox.Size = new System.Drawing.Size(33, 18);
            this.sensor_3_checkBox.TabIndex = 3;
            this.sensor_3_checkBox.Text = "3";
            this.sensor_3_checkBox.UseVisualStyleBackColor = true;
            // 
            // sensor_2_checkBox
            // 
            this.sensor_2_checkBox.AutoSize = true;
            this.sensor_2_checkBox.Location = new System.Drawing.Point(155, 20);
            this.sensor_2_checkBox.Name = "sensor_2_checkBox";
            this.sensor_2_checkBox.Size = new System.Drawing.Size(33, 18);
            this.sensor_2_checkBox.TabIndex = 2;
            this.sensor_2_checkBox.Text = "2";
            this.sensor_2_checkBox.UseVisualStyleBackColor = true;
            // 
            // sensor_1_checkBox
            // 
            this.sensor_1_checkBox.AutoSize = true;
            this.sensor_1_checkBox.Location = new System.Drawing.Point(116, 20);
            this.sensor_1_checkBox.Name = "sensor_1_checkBox";
            this.sensor_1_checkBox.Size = new System.Drawing.Size(33, 18);
            this.sensor_1_checkBox.TabIndex = 1;
            this.sensor_1_checkBox.Text = "1";
            this.sensor_1_checkBox.UseVisualStyleBackColor = true;
            // 
            // sensors_all_checkBox
            // 
            this.sensors_all_checkBox.AutoSize = true;
            this.sensors_all_checkBox.Location = new System.Drawing.Point(7, 20);
            this.sensors_all_checkBox.Name = "sensors_all_checkBox";
            this.sensors_all_checkBox.Size = new System.Drawing.Size(92, 18);
            this.sensors_all_checkBox.TabIndex = 0;
            this.sensors_all_checkBox.Text = "ALL Sensors";
            this.sensors_all_checkBox.UseVisualStyleBackColor = true;
            // 
            // comms_errors_label
            // 
            this.comms_errors_label.AutoSize = true;
            this.header_tlp.SetColumnSpan(this.comms_errors_label, 15);
            this.comms_errors_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comms_errors_label.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.comms_errors_label.Location = new System.Drawing.Point(304, 70);
            this.comms_errors_label.Margin = new System.Windows.Forms.Padding(4);
            this.comms_errors_label.Name = "comms_errors_label";
            this.comms_errors_label.Size = new System.Drawing.Size(367, 22);
            this.comms_errors_label.TabIndex = 100;
            this.comms_errors_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ImacGM4Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(804, 694);
            this.Controls.Add(this.main_tlp);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(1300, 1000);
            this.MinimumSize = new System.Drawing.Size(812, 670);
            this.Name = "ImacGM4Form";
            this.Padding = new System.Windows.Forms.Padding(4, 3, 3, 3);
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "ImacGM4Form";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.main_tab_control.ResumeLayout(false);
            this.tab_parm_mgr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.main_dgv)).EndInit();
            this.tab_sensor_tools.ResumeLayout(false);
            this.tab_sensor_tools.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.sensor_tools_tlp.ResumeLayout(false);
            this.sensor_tools_tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensor_intercept_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensor_zero_offset_numericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensor_gradient_numericUpDown)).EndInit();
            this.tab_field_tools.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.camera_pictureBox)).EndInit();
            this.main_tlp.ResumeLayout(false);
            this.footer_tlp.ResumeLayout(false);
            this.footer_tlp.PerformLayout();
            this.header_tlp.ResumeLayout(false);
            this.header_tlp.PerformLayout();
            this.focus_groupBox.ResumeLayout(false);
            this.focus_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

    }

}
