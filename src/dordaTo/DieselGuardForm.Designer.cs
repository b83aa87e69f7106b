using System;
using System.Web.Script.Serialization;
using EasyModbus;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Windows.Forms;
using System.Drawing;
using Font = System.Drawing.Font;
using ComboBox = System.Windows.Forms.ComboBox;
using System.Net.Http;
using System.Runtime.Serialization.Json;

namespace dordaTo
{
    public partial class DieselGuardForm : Form
    {
        /// <summary>
        /// Settings, unlock and status panels start disabled; every button here routes through
        /// Any_button_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.main_splitcont = new System.Windows.Forms.SplitContainer();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.manager_tabPage = new System.Windows.Forms.TabPage();
            this.factory_settings_pnl = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.factory_pw_mkb = new System.Windows.Forms.MaskedTextBox();
            this.fac_general_gpb = new System.Windows.Forms.GroupBox();
            this.id_cfg_mkb = new System.Windows.Forms.MaskedTextBox();
            this.disptype_cfg_set_btn = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.disptype_cfg_cmb = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.id_cfg_set_btn = new System.Windows.Forms.Button();
            this.fac_cal_gpb = new System.Windows.Forms.GroupBox();
            this.bat_span_cal_chb = new System.Windows.Forms.CheckBox();
            this.gas_span_cal_chb = new System.Windows.Forms.CheckBox();
            this.rtd_zero_cal_chb = new System.Windows.Forms.CheckBox();
            this.ida_span_cal_chb = new System.Windows.Forms.CheckBox();
            this.ida_zero_cal_chb = new System.Windows.Forms.CheckBox();
            this.gas_zero_cal_chb = new System.Windows.Forms.CheckBox();
            this.label18 = new System.Windows.Forms.Label();
            this.ida_aout_span_txb = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.ida_aout_zero_txb = new System.Windows.Forms.TextBox();
            this.ida_span_cal_btn = new System.Windows.Forms.Button();
            this.ida_zero_cal_btn = new System.Windows.Forms.Button();
            this.rtd_zero_cal_btn = new System.Windows.Forms.Button();
            this.bat_span_cal_btn = new System.Windows.Forms.Button();
            this.gas_span_cal_btn = new System.Windows.Forms.Button();
            this.gas_zero_cal_btn = new System.Windows.Forms.Button();
            this.fac_defaults_gpb = new System.Windows.Forms.GroupBox();
            this.cfg_def_ship_btn = new System.Windows.Forms.Button();
            this.cfg_def_test_btn = new System.Windows.Forms.Button();
            this.user_settings_pnl = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.time_gpb = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.engine_hrs_rst_btn = new System.Windows.Forms.Button();
            this.shdn_time_cfg_set_btn = new System.Windows.Forms.Button();
            this.pc_time_lbl = new System.Windows.Forms.Label();
            this.shdn_time_cmb = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.rtc_cfg_set_btn = new System.Windows.Forms.Button();
            this.gas_gpb = new System.Windows.Forms.GroupBox();
            this.gas_alarm_hi_sp_txb = new System.Windows.Forms.TextBox();
            this.gas_alarm_lo_sp_txb = new System.Windows.Forms.TextBox();
            this.gas_cfg_set_btn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.user_settings_unlock_cb = new System.Windows.Forms.CheckBox();
            this.inputs_gpb = new System.Windows.Forms.GroupBox();
            this.rtd3_alarm_unit_lbl = new System.Windows.Forms.Label();
            this.rtd2_alarm_unit_lbl = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rtd1_alarm_unit_lbl = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.aux_alarm_unit_lbl = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.rpm_alarm_unit_lbl = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.aux_alarm_hi_sp_txb = new System.Windows.Forms.TextBox();
            this.rtd1_cfg_set_btn = new System.Windows.Forms.Button();
            this.rpm_alarm_hi_sp_txb = new System.Windows.Forms.TextBox();
            this.rtd2_cfg_set_btn = new System.Windows.Forms.Button();
            this.aux_alarm_lo_sp_txb = new System.Windows.Forms.TextBox();
            this.rtd3_cfg_set_btn = new System.Windows.Forms.Button();
            this.rpm_alarm_lo_sp_txb = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.rtd3_alarm_hi_sp_txb = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.rtd3_alarm_lo_sp_txb = new System.Windows.Forms.TextBox();
            this.rpm_cfg_set_btn = new System.Windows.Forms.Button();
            this.rtd1_shdn_chb = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.rtd3_shdn_chb = new System.Windows.Forms.CheckBox();
            this.aux_cfg_set_btn = new System.Windows.Forms.Button();
            this.rtd2_alarm_hi_sp_txb = new System.Windows.Forms.TextBox();
            this.rtd3_enable_chb = new System.Windows.Forms.CheckBox();
            this.rtd2_shdn_chb = new System.Windows.Forms.CheckBox();
            this.rtd2_enable_chb = new System.Windows.Forms.CheckBox();
            this.rtd2_alarm_lo_sp_txb = new System.Windows.Forms.TextBox();
            this.rtd1_enable_chb = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.rpm_enable_chb = new System.Windows.Forms.CheckBox();
            this.rtd1_alarm_hi_sp_txb = new System.Windows.Forms.TextBox();
            this.aux_enable_chb = new System.Windows.Forms.CheckBox();
            this.rpm_shdn_chb = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.rtd1_alarm_lo_sp_txb = new System.Windows.Forms.TextBox();
            this.aux_shdn_chb = new System.Windows.Forms.CheckBox();
            this.rst_pwr_gpb = new System.Windows.Forms.GroupBox();
            this.pwr_off_btn = new System.Windows.Forms.Button();
            this.find_pnl = new System.Windows.Forms.Panel();
            this.help_pictureBox = new System.Windows.Forms.PictureBox();
            this.find_btn = new System.Windows.Forms.Button();
            this.lock_unlock_pnl = new System.Windows.Forms.Panel();
            this.lock_unlock_textBox = new System.Windows.Forms.MaskedTextBox();
            this.unlock_lock_btn = new System.Windows.Forms.Button();
            this.status_get_pnl = new System.Windows.Forms.Panel();
            this.status_get_last_lbl = new System.Windows.Forms.Label();
            this.get_status_label = new System.Windows.Forms.Label();
            this.status_get_btn = new System.Windows.Forms.Button();
            this.status_regs_dgv = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.events_dgv = new System.Windows.Forms.DataGridView();
            this.parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.status_detail_btn = new System.Windows.Forms.Button();
            this.protocol_log_btn = new System.Windows.Forms.Button();
            this.comport_cfg_btn = new System.Windows.Forms.Button();
            this.tooltip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.main_splitcont)).BeginInit();
            this.main_splitcont.Panel1.SuspendLayout();
            this.main_splitcont.Panel2.SuspendLayout();
            this.main_splitcont.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.manager_tabPage.SuspendLayout();
            this.factory_settings_pnl.SuspendLayout();
            this.fac_general_gpb.SuspendLayout();
            this.fac_cal_gpb.SuspendLayout();
            this.fac_defaults_gpb.SuspendLayout();
            this.user_settings_pnl.SuspendLayout();
            this.time_gpb.SuspendLayout();
            this.gas_gpb.SuspendLayout();
            this.inputs_gpb.SuspendLayout();
            this.rst_pwr_gpb.SuspendLayout();
            this.find_pnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).BeginInit();
            this.lock_unlock_pnl.SuspendLayout();
            this.status_get_pnl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.status_regs_dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.events_dgv)).BeginInit();
            this.status_tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // main_splitcont
            // 
            this.main_splitcont.Dock = System.Windows.Forms.DockStyle.Fill;
            this.main_splitcont.Location = new System.Drawing.Point(0, 0);
            this.main_splitcont.Name = "main_splitcont";
            this.main_splitcont.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // main_splitcont.Panel1
            // 
            this.main_splitcont.Panel1.Controls.Add(this.tabControl);
            // 
            // main_splitcont.Panel2
            // 
            this.main_splitcont.Panel2.Controls.Add(this.status_tableLayoutPanel);
            this.main_splitcont.Size = new System.Drawing.Size(1234, 681);
            this.main_splitcont.SplitterDistance = 647;
            this.main_splitcont.SplitterWidth = 5;
            this.main_splitcont.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.manager_tabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1234, 647);
            this.tabControl.TabIndex = 1;
            // 
            // manager_tabPage
            // 
            this.manager_tabPage.Controls.Add(this.factory_settings_pnl);
            this.manager_tabPage.Controls.Add(this.user_settings_pnl);
            this.manager_tabPage.Controls.Add(this.find_pnl);
            this.manager_tabPage.Controls.Add(this.lock_unlock_pnl);
            this.manager_tabPage.Controls.Add(this.status_get_pnl);
            this.manager_tabPage.Controls.Add(this.status_regs_dgv);
            this.manager_tabPage.Controls.Add(this.events_dgv);
            this.manager_tabPage.Location = new System.Drawing.Point(4, 23);
            this.manager_tabPage.Name = "manager_tabPage";
            this.manager_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.manager_tabPage.Size = new System.Drawing.Size(1226, 620);
            this.manager_tabPage.TabIndex = 0;
            this.manager_tabPage.Text = "Manager";
            this.manager_tabPage.UseVisualStyleBackColor = true;
            // 
            // factory_settings_pnl
            // 
            this.factory_settings_pnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this.factory_settings_pnl.Controls.Add(this.label26);
            this.factory_settings_pnl.Controls.Add(this.label25);
            this.factory_settings_pnl.Controls.Add(this.factory_pw_mkb);
            this.factory_settings_pnl.Controls.Add(this.fac_general_gpb);
            this.factory_settings_pnl.Controls.Add(this.fac_cal_gpb);
            this.factory_settings_pnl.Controls.Add(this.fac_defaults_gpb);
            this.factory_settings_pnl.Enabled = false;
            this.factory_settings_pnl.Location = new System.Drawing.Point(575, 389);
            this.factory_settings_pnl.Name = "factory_settings_pnl";
            this.factory_settings_pnl.Size = new System.Drawing.Size(640, 219);
            this.factory_settings_pnl.TabIndex = 131;
            this.factory_settings_pnl.Visible = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(203, 6);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(266, 14);
            this.label26.TabIndex = 141;
            this.label26.Text = "------------- FACTORY SETTINGS ------------- ";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(18, 9);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(58, 14);
            this.label25.TabIndex = 139;
            this.label25.Text = "Password\r\n";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // factory_pw_mkb
            // 
            this.factory_pw_mkb.AsciiOnly = true;
            this.factory_pw_mkb.Font = new System.Drawing.Font("Consolas", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.factory_pw_mkb.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.factory_pw_mkb.Location = new System.Drawing.Point(79, 4);
            this.factory_pw_mkb.Mask = "LLLLLLLL";
            this.factory_pw_mkb.Name = "factory_pw_mkb";
            this.factory_pw_mkb.PasswordChar = '*';
            this.factory_pw_mkb.ResetOnPrompt = false;
            this.factory_pw_mkb.ResetOnSpace = false;
            this.factory_pw_mkb.ShortcutsEnabled = false;
            this.factory_pw_mkb.Size = new System.Drawing.Size(89, 25);
            this.factory_pw_mkb.TabIndex = 128;
            this.factory_pw_mkb.TabStop = false;
            this.factory_pw_mkb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.factory_pw_mkb.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
            this.factory_pw_mkb.TextChanged += new System.EventHandler(this.factory_pw_mkb_TextChanged);
            // 
            // fac_general_gpb
            // 
            this.fac_general_gpb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fac_general_gpb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this.fac_general_gpb.Controls.Add(this.id_cfg_mkb);
            this.fac_general_gpb.Controls.Add(this.disptype_cfg_set_btn);
            this.fac_general_gpb.Controls.Add(this.label16);
            this.fac_general_gpb.Controls.Add(this.disptype_cfg_cmb);
            this.fac_general_gpb.Controls.Add(this.label15);
            this.fac_general_gpb.Controls.Add(this.id_cfg_set_btn);
            this.fac_general_gpb.Location = new System.Drawing.Point(122, 59);
            this.fac_general_gpb.Margin = new System.Windows.Forms.Padding(0, 3, 10, 3);
            this.fac_general_gpb.Name = "fac_general_gpb";
            this.fac_general_gpb.Size = new System.Drawing.Size(175, 90);
            this.fac_general_gpb.TabIndex = 131;
            this.fac_general_gpb.TabStop = false;
            this.fac_general_gpb.Text = "GENERAL";
            this.fac_general_gpb.Visible = false;
            // 
            // id_cfg_mkb
            // 
            this.id_cfg_mkb.AsciiOnly = true;
            this.id_cfg_mkb.Font = new System.Drawing.Font("Consolas", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.id_cfg_mkb.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.id_cfg_mkb.Location = new System.Drawing.Point(61, 20);
            this.id_cfg_mkb.Mask = "00000";
            this.id_cfg_mkb.Name = "id_cfg_mkb";
            this.id_cfg_mkb.PromptChar = '0';
            this.id_cfg_mkb.ResetOnPrompt = false;
            this.id_cfg_mkb.ResetOnSpace = false;
            this.id_cfg_mkb.ShortcutsEnabled = false;
            this.id_cfg_mkb.Size = new System.Drawing.Size(58, 25);
            this.id_cfg_mkb.TabIndex = 30;
            this.id_cfg_mkb.TabStop = false;
            this.id_cfg_mkb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.id_cfg_mkb.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
            // 
            // disptype_cfg_set_btn
            // 
            this.disptype_cfg_set_btn.AutoSize = true;
            this.disptype_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.disptype_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.disptype_cfg_set_btn.Location = new System.Drawing.Point(128, 51);
            this.disptype_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.disptype_cfg_set_btn.Name = "disptype_cfg_set_btn";
            this.disptype_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.disptype_cfg_set_btn.TabIndex = 33;
            this.disptype_cfg_set_btn.Text = "Set";
            this.disptype_cfg_set_btn.UseVisualStyleBackColor = true;
            this.disptype_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(11, 56);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(43, 14);
            this.label16.TabIndex = 127;
            this.label16.Text = "Display";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // disptype_cfg_cmb
            // 
            this.disptype_cfg_cmb.BackColor = System.Drawing.SystemColors.Window;
            this.disptype_cfg_cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.disptype_cfg_cmb.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.disptype_cfg_cmb.FormattingEnabled = true;
            this.disptype_cfg_cmb.ItemHeight = 14;
            this.disptype_cfg_cmb.Location = new System.Drawing.Point(61, 53);
            this.disptype_cfg_cmb.Margin = new System.Windows.Forms.Padding(0);
            this.disptype_cfg_cmb.Name = "disptype_cfg_cmb";
            this.disptype_cfg_cmb.Size = new System.Drawing.Size(58, 22);
            this.disptype_cfg_cmb.TabIndex = 32;
            this.disptype_cfg_cmb.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(35, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(19, 14);
            this.label15.TabIndex = 126;
            this.label15.Text = "ID";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // id_cfg_set_btn
            // 
            this.id_cfg_set_btn.AutoSize = true;
            this.id_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.id_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.id_cfg_set_btn.Location = new System.Drawing.Point(127, 21);
            this.id_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.id_cfg_set_btn.Name = "id_cfg_set_btn";
            this.id_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.id_cfg_set_btn.TabIndex = 31;
            this.id_cfg_set_btn.Text = "Set";
            this.id_cfg_set_btn.UseVisualStyleBackColor = true;
            this.id_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // fac_cal_gpb
            // 
            this.fac_cal_gpb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fac_cal_gpb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this.fac_cal_gpb.Controls.Add(this.bat_span_cal_chb);
            this.fac_cal_gpb.Controls.Add(this.gas_span_cal_chb);
            this.fac_cal_gpb.Controls.Add(this.rtd_zero_cal_chb);
            this.fac_cal_gpb.Controls.Add(this.ida_span_cal_chb);
            this.fac_cal_gpb.Controls.Add(this.ida_zero_cal_chb);
            this.fac_cal_gpb.Controls.Add(this.gas_zero_cal_chb);
            this.fac_cal_gpb.Controls.Add(this.label18);
            this.fac_cal_gpb.Controls.Add(this.ida_aout_span_txb);
            this.fac_cal_gpb.Controls.Add(this.label24);
            this.fac_cal_gpb.Controls.Add(this.ida_aout_zero_txb);
            this.fac_cal_gpb.Controls.Add(this.ida_span_cal_btn);
            this.fac_cal_gpb.Controls.Add(this.ida_zero_cal_btn);
            this.fac_cal_gpb.Controls.Add(this.rtd_zero_cal_btn);
            this.fac_cal_gpb.Controls.Add(this.bat_span_cal_btn);
            this.fac_cal_gpb.Controls.Add(this.gas_span_cal_btn);
            this.fac_cal_gpb.Controls.Add(this.gas_zero_cal_btn);
            this.fac_cal_gpb.Location = new System.Drawing.Point(308, 36);
            this.fac_cal_gpb.Margin = new System.Windows.Forms.Padding(0, 3, 10, 3);
            this.fac_cal_gpb.Name = "fac_cal_gpb";
            this.fac_cal_gpb.Size = new System.Drawing.Size(320, 179);
            this.fac_cal_gpb.TabIndex = 131;
            this.fac_cal_gpb.TabStop = false;
            this.fac_cal_gpb.Text = "CALIBRATE";
            this.fac_cal_gpb.Visible = false;
            // 
            // bat_span_cal_chb
            // 
            this.bat_span_cal_chb.AutoSize = true;
            this.bat_span_cal_chb.Location = new System.Drawing.Point(168, 148);
            this.bat_span_cal_chb.Name = "bat_span_cal_chb";
            this.bat_span_cal_chb.Size = new System.Drawing.Size(15, 14);
            this.bat_span_cal_chb.TabIndex = 144;
            this.bat_span_cal_chb.UseVisualStyleBackColor = true;
            this.bat_span_cal_chb.Visible = false;
            // 
            // gas_span_cal_chb
            // 
            this.gas_span_cal_chb.AutoSize = true;
            this.gas_span_cal_chb.Location = new System.Drawing.Point(122, 28);
            this.gas_span_cal_chb.Name = "gas_span_cal_chb";
            this.gas_span_cal_chb.Size = new System.Drawing.Size(15, 14);
            this.gas_span_cal_chb.TabIndex = 143;
            this.gas_span_cal_chb.UseVisualStyleBackColor = true;
            this.gas_span_cal_chb.Visible = false;
            // 
            // rtd_zero_cal_chb
            // 
            this.rtd_zero_cal_chb.AutoSize = true;
            this.rtd_zero_cal_chb.Location = new System.Drawing.Point(12, 148);
            this.rtd_zero_cal_chb.Name = "rtd_zero_cal_chb";
            this.rtd_zero_cal_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd_zero_cal_chb.TabIndex = 142;
            this.rtd_zero_cal_chb.UseVisualStyleBackColor = true;
            this.rtd_zero_cal_chb.Visible = false;
            // 
            // ida_span_cal_chb
            // 
            this.ida_span_cal_chb.AutoSize = true;
            this.ida_span_cal_chb.Location = new System.Drawing.Point(12, 106);
            this.ida_span_cal_chb.Name = "ida_span_cal_chb";
            this.ida_span_cal_chb.Size = new System.Drawing.Size(15, 14);
            this.ida_span_cal_chb.TabIndex = 141;
            this.ida_span_cal_chb.UseVisualStyleBackColor = true;
            this.ida_span_cal_chb.Visible = false;
            // 
            // ida_zero_cal_chb
            // 
            this.ida_zero_cal_chb.AutoSize = true;
            this.ida_zero_cal_chb.Location = new System.Drawing.Point(12, 69);
            this.ida_zero_cal_chb.Name = "ida_zero_cal_chb";
            this.ida_zero_cal_chb.Size = new System.Drawing.Size(15, 14);
            this.ida_zero_cal_chb.TabIndex = 140;
            this.ida_zero_cal_chb.UseVisualStyleBackColor = true;
            this.ida_zero_cal_chb.Visible = false;
            // 
            // gas_zero_cal_chb
            // 
            this.gas_zero_cal_chb.AutoSize = true;
            this.gas_zero_cal_chb.Location = new System.Drawing.Point(12, 28);
            this.gas_zero_cal_chb.Name = "gas_zero_cal_chb";
            this.gas_zero_cal_chb.Size = new System.Drawing.Size(15, 14);
            this.gas_zero_cal_chb.TabIndex = 139;
            this.gas_zero_cal_chb.UseVisualStyleBackColor = true;
            this.gas_zero_cal_chb.Visible = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(171, 110);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(25, 14);
            this.label18.TabIndex = 137;
            this.label18.Text = "mA";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ida_aout_span_txb
            // 
            this.ida_aout_span_txb.Location = new System.Drawing.Point(107, 101);
            this.ida_aout_span_txb.MaxLength = 7;
            this.ida_aout_span_txb.Name = "ida_aout_span_txb";
            this.ida_aout_span_txb.Size = new System.Drawing.Size(61, 22);
            this.ida_aout_span_txb.TabIndex = 138;
            this.ida_aout_span_txb.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(171, 75);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(25, 14);
            this.label24.TabIndex = 128;
            this.label24.Text = "mA";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ida_aout_zero_txb
            // 
            this.ida_aout_zero_txb.Location = new System.Drawing.Point(107, 66);
            this.ida_aout_zero_txb.MaxLength = 7;
            this.ida_aout_zero_txb.Name = "ida_aout_zero_txb";
            this.ida_aout_zero_txb.Size = new System.Drawing.Size(61, 22);
            this.ida_aout_zero_txb.TabIndex = 136;
            this.ida_aout_zero_txb.TabStop = false;
            // 
            // ida_span_cal_btn
            // 
            this.ida_span_cal_btn.AutoSize = true;
            this.ida_span_cal_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ida_span_cal_btn.BackColor = System.Drawing.SystemColors.Control;
            this.ida_span_cal_btn.Location = new System.Drawing.Point(30, 101);
            this.ida_span_cal_btn.Margin = new System.Windows.Forms.Padding(0);
            this.ida_span_cal_btn.Name = "ida_span_cal_btn";
            this.ida_span_cal_btn.Size = new System.Drawing.Size(68, 24);
            this.ida_span_cal_btn.TabIndex = 135;
            this.ida_span_cal_btn.Text = "IDA Span";
            this.ida_span_cal_btn.UseVisualStyleBackColor = true;
            this.ida_span_cal_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // ida_zero_cal_btn
            // 
            this.ida_zero_cal_btn.AutoSize = true;
            this.ida_zero_cal_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ida_zero_cal_btn.BackColor = System.Drawing.SystemColors.Control;
            this.ida_zero_cal_btn.Location = new System.Drawing.Point(30, 64);
            this.ida_zero_cal_btn.Margin = new System.Windows.Forms.Padding(0);
            this.ida_zero_cal_btn.Name = "ida_zero_cal_btn";
            this.ida_zero_cal_btn.Size = new System.Drawing.Size(66, 24);
            this.ida_zero_cal_btn.TabIndex = 134;
            this.ida_zero_cal_btn.Text = "IDA Zero";
            this.ida_zero_cal_btn.UseVisualStyleBackColor = true;
            this.ida_zero_cal_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // rtd_zero_cal_btn
            // 
            this.rtd_zero_cal_btn.AutoSize = true;
            this.rtd_zero_cal_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rtd_zero_cal_btn.BackColor = System.Drawing.SystemColors.Control;
            this.rtd_zero_cal_btn.Location = new System.Drawing.Point(30, 143);
            this.rtd_zero_cal_btn.Margin = new System.Windows.Forms.Padding(0);
            this.rtd_zero_cal_btn.Name = "rtd_zero_cal_btn";
            this.rtd_zero_cal_btn.Size = new System.Drawing.Size(93, 24);
            this.rtd_zero_cal_btn.TabIndex = 131;
            this.rtd_zero_cal_btn.Text = "RTD (all) Zero";
            this.rtd_zero_cal_btn.UseVisualStyleBackColor = true;
            this.rtd_zero_cal_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // bat_span_cal_btn
            // 
            this.bat_span_cal_btn.AutoSize = true;
            this.bat_span_cal_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.bat_span_cal_btn.BackColor = System.Drawing.SystemColors.Control;
            this.bat_span_cal_btn.Location = new System.Drawing.Point(186, 143);
            this.bat_span_cal_btn.Margin = new System.Windows.Forms.Padding(0);
            this.bat_span_cal_btn.Name = "bat_span_cal_btn";
            this.bat_span_cal_btn.Size = new System.Drawing.Size(88, 24);
            this.bat_span_cal_btn.TabIndex = 130;
            this.bat_span_cal_btn.Text = "Battery Span";
            this.bat_span_cal_btn.UseVisualStyleBackColor = true;
            this.bat_span_cal_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // gas_span_cal_btn
            // 
            this.gas_span_cal_btn.AutoSize = true;
            this.gas_span_cal_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gas_span_cal_btn.BackColor = System.Drawing.SystemColors.Control;
            this.gas_span_cal_btn.Location = new System.Drawing.Point(140, 23);
            this.gas_span_cal_btn.Margin = new System.Windows.Forms.Padding(0);
            this.gas_span_cal_btn.Name = "gas_span_cal_btn";
            this.gas_span_cal_btn.Size = new System.Drawing.Size(67, 24);
            this.gas_span_cal_btn.TabIndex = 129;
            this.gas_span_cal_btn.Text = "Gas Span";
            this.gas_span_cal_btn.UseVisualStyleBackColor = true;
            this.gas_span_cal_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // gas_zero_cal_btn
            // 
            this.gas_zero_cal_btn.AutoSize = true;
            this.gas_zero_cal_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gas_zero_cal_btn.BackColor = System.Drawing.SystemColors.Control;
            this.gas_zero_cal_btn.Location = new System.Drawing.Point(30, 23);
            this.gas_zero_cal_btn.Margin = new System.Windows.Forms.Padding(0);
            this.gas_zero_cal_btn.Name = "gas_zero_cal_btn";
            this.gas_zero_cal_btn.Size = new System.Drawing.Size(65, 24);
            this.gas_zero_cal_btn.TabIndex = 128;
            this.gas_zero_cal_btn.Text = "Gas Zero";
            this.gas_zero_cal_btn.UseVisualStyleBackColor = true;
            this.gas_zero_cal_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // fac_defaults_gpb
            // 
            this.fac_defaults_gpb.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fac_defaults_gpb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this.fac_defaults_gpb.Controls.Add(this.cfg_def_ship_btn);
            this.fac_defaults_gpb.Controls.Add(this.cfg_def_test_btn);
            this.fac_defaults_gpb.Location = new System.Drawing.Point(12, 59);
            this.fac_defaults_gpb.Margin = new System.Windows.Forms.Padding(0, 3, 10, 3);
            this.fac_defaults_gpb.Name = "fac_defaults_gpb";
            this.fac_defaults_gpb.Size = new System.Drawing.Size(99, 127);
            this.fac_defaults_gpb.TabIndex = 130;
            this.fac_defaults_gpb.TabStop = false;
            this.fac_defaults_gpb.Text = "LOAD DEFAULT CONFIGS";
            this.fac_defaults_gpb.Visible = false;
            // 
            // cfg_def_ship_btn
            // 
            this.cfg_def_ship_btn.AutoSize = true;
            this.cfg_def_ship_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cfg_def_ship_btn.BackColor = System.Drawing.SystemColors.Control;
            this.cfg_def_ship_btn.Location = new System.Drawing.Point(17, 90);
            this.cfg_def_ship_btn.Margin = new System.Windows.Forms.Padding(0);
            this.cfg_def_ship_btn.Name = "cfg_def_ship_btn";
            this.cfg_def_ship_btn.Size = new System.Drawing.Size(63, 24);
            this.cfg_def_ship_btn.TabIndex = 129;
            this.cfg_def_ship_btn.Text = "Shipping";
            this.cfg_def_ship_btn.UseVisualStyleBackColor = true;
            this.cfg_def_ship_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // cfg_def_test_btn
            // 
            this.cfg_def_test_btn.AutoSize = true;
            this.cfg_def_test_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cfg_def_test_btn.BackColor = System.Drawing.SystemColors.Control;
            this.cfg_def_test_btn.Location = new System.Drawing.Point(19, 55);
            this.cfg_def_test_btn.Margin = new System.Windows.Forms.Padding(0);
            this.cfg_def_test_btn.Name = "cfg_def_test_btn";
            this.cfg_def_test_btn.Size = new System.Drawing.Size(58, 24);
            this.cfg_def_test_btn.TabIndex = 128;
            this.cfg_def_test_btn.Text = "Testing";
            this.cfg_def_test_btn.UseVisualStyleBackColor = true;
            this.cfg_def_test_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // user_settings_pnl
            // 
            this.user_settings_pnl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(247)))), ((int)(((byte)(246)))));
            this.user_settings_pnl.Controls.Add(this.label4);
            this.user_settings_pnl.Controls.Add(this.time_gpb);
            this.user_settings_pnl.Controls.Add(this.gas_gpb);
            this.user_settings_pnl.Controls.Add(this.user_settings_unlock_cb);
            this.user_settings_pnl.Controls.Add(this.inputs_gpb);
            this.user_settings_pnl.Controls.Add(this.rst_pwr_gpb);
            this.user_settings_pnl.Enabled = false;
            this.user_settings_pnl.Location = new System.Drawing.Point(575, 16);
            this.user_settings_pnl.Name = "user_settings_pnl";
            this.user_settings_pnl.Size = new System.Drawing.Size(640, 367);
            this.user_settings_pnl.TabIndex = 130;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(216, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(243, 14);
            this.label4.TabIndex = 143;
            this.label4.Text = "------------- USER SETTINGS ------------- ";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // time_gpb
            // 
            this.time_gpb.Controls.Add(this.label17);
            this.time_gpb.Controls.Add(this.label14);
            this.time_gpb.Controls.Add(this.engine_hrs_rst_btn);
            this.time_gpb.Controls.Add(this.shdn_time_cfg_set_btn);
            this.time_gpb.Controls.Add(this.pc_time_lbl);
            this.time_gpb.Controls.Add(this.shdn_time_cmb);
            this.time_gpb.Controls.Add(this.label13);
            this.time_gpb.Controls.Add(this.rtc_cfg_set_btn);
            this.time_gpb.Enabled = false;
            this.time_gpb.Location = new System.Drawing.Point(404, 145);
            this.time_gpb.Name = "time_gpb";
            this.time_gpb.Size = new System.Drawing.Size(223, 209);
            this.time_gpb.TabIndex = 131;
            this.time_gpb.TabStop = false;
            this.time_gpb.Text = "TIME";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(10, 76);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(196, 13);
            this.label17.TabIndex = 129;
            this.label17.Text = "(unit will auto power off after clock set)";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(10, 135);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(151, 13);
            this.label14.TabIndex = 128;
            this.label14.Text = "(minutes after alternator loss)";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // engine_hrs_rst_btn
            // 
            this.engine_hrs_rst_btn.AutoSize = true;
            this.engine_hrs_rst_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.engine_hrs_rst_btn.BackColor = System.Drawing.SystemColors.Control;
            this.engine_hrs_rst_btn.Location = new System.Drawing.Point(10, 170);
            this.engine_hrs_rst_btn.Margin = new System.Windows.Forms.Padding(0);
            this.engine_hrs_rst_btn.Name = "engine_hrs_rst_btn";
            this.engine_hrs_rst_btn.Size = new System.Drawing.Size(124, 24);
            this.engine_hrs_rst_btn.TabIndex = 127;
            this.engine_hrs_rst_btn.Text = "Engine Hours Reset";
            this.engine_hrs_rst_btn.UseVisualStyleBackColor = true;
            this.engine_hrs_rst_btn.Visible = false;
            this.engine_hrs_rst_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // shdn_time_cfg_set_btn
            // 
            this.shdn_time_cfg_set_btn.AutoSize = true;
            this.shdn_time_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.shdn_time_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.shdn_time_cfg_set_btn.Location = new System.Drawing.Point(178, 107);
            this.shdn_time_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.shdn_time_cfg_set_btn.Name = "shdn_time_cfg_set_btn";
            this.shdn_time_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.shdn_time_cfg_set_btn.TabIndex = 35;
            this.shdn_time_cfg_set_btn.Text = "Set";
            this.shdn_time_cfg_set_btn.UseVisualStyleBackColor = true;
            this.shdn_time_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // pc_time_lbl
            // 
            this.pc_time_lbl.AutoSize = true;
            this.pc_time_lbl.Location = new System.Drawing.Point(10, 26);
            this.pc_time_lbl.Name = "pc_time_lbl";
            this.pc_time_lbl.Size = new System.Drawing.Size(147, 14);
            this.pc_time_lbl.TabIndex = 126;
            this.pc_time_lbl.Text = "01/02/2003 12:13:15 PM";
            this.pc_time_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // shdn_time_cmb
            // 
            this.shdn_time_cmb.BackColor = System.Drawing.SystemColors.Window;
            this.shdn_time_cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shdn_time_cmb.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.shdn_time_cmb.FormattingEnabled = true;
            this.shdn_time_cmb.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"});
            this.shdn_time_cmb.Location = new System.Drawing.Point(111, 108);
            this.shdn_time_cmb.Margin = new System.Windows.Forms.Padding(0);
            this.shdn_time_cmb.Name = "shdn_time_cmb";
            this.shdn_time_cmb.Size = new System.Drawing.Size(58, 22);
            this.shdn_time_cmb.TabIndex = 34;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(10, 112);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(95, 14);
            this.label13.TabIndex = 13;
            this.label13.Text = "Shutdown Time\r\n";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rtc_cfg_set_btn
            // 
            this.rtc_cfg_set_btn.AutoSize = true;
            this.rtc_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rtc_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.rtc_cfg_set_btn.Location = new System.Drawing.Point(10, 46);
            this.rtc_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.rtc_cfg_set_btn.Name = "rtc_cfg_set_btn";
            this.rtc_cfg_set_btn.Size = new System.Drawing.Size(141, 24);
            this.rtc_cfg_set_btn.TabIndex = 124;
            this.rtc_cfg_set_btn.Text = "Sync Dieselguard Clock";
            this.tooltip.SetToolTip(this.rtc_cfg_set_btn, "Sync DG Clock to Current Time\r\n(Note: DG will be auto Powered OFF after clock set)" +
        "\r\n");
            this.rtc_cfg_set_btn.UseVisualStyleBackColor = true;
            this.rtc_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // gas_gpb
            // 
            this.gas_gpb.Controls.Add(this.gas_alarm_hi_sp_txb);
            this.gas_gpb.Controls.Add(this.gas_alarm_lo_sp_txb);
            this.gas_gpb.Controls.Add(this.gas_cfg_set_btn);
            this.gas_gpb.Controls.Add(this.label1);
            this.gas_gpb.Controls.Add(this.label2);
            this.gas_gpb.Enabled = false;
            this.gas_gpb.Location = new System.Drawing.Point(12, 39);
            this.gas_gpb.Name = "gas_gpb";
            this.gas_gpb.Size = new System.Drawing.Size(219, 94);
            this.gas_gpb.TabIndex = 129;
            this.gas_gpb.TabStop = false;
            this.gas_gpb.Text = "GAS";
            // 
            // gas_alarm_hi_sp_txb
            // 
            this.gas_alarm_hi_sp_txb.Location = new System.Drawing.Point(95, 52);
            this.gas_alarm_hi_sp_txb.MaxLength = 5;
            this.gas_alarm_hi_sp_txb.Name = "gas_alarm_hi_sp_txb";
            this.gas_alarm_hi_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.gas_alarm_hi_sp_txb.TabIndex = 130;
            this.gas_alarm_hi_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gas_alarm_hi_sp_txb.WordWrap = false;
            // 
            // gas_alarm_lo_sp_txb
            // 
            this.gas_alarm_lo_sp_txb.Location = new System.Drawing.Point(16, 52);
            this.gas_alarm_lo_sp_txb.MaxLength = 5;
            this.gas_alarm_lo_sp_txb.Name = "gas_alarm_lo_sp_txb";
            this.gas_alarm_lo_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.gas_alarm_lo_sp_txb.TabIndex = 129;
            this.gas_alarm_lo_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gas_alarm_lo_sp_txb.WordWrap = false;
            // 
            // gas_cfg_set_btn
            // 
            this.gas_cfg_set_btn.AutoSize = true;
            this.gas_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gas_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.gas_cfg_set_btn.Location = new System.Drawing.Point(168, 51);
            this.gas_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.gas_cfg_set_btn.Name = "gas_cfg_set_btn";
            this.gas_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.gas_cfg_set_btn.TabIndex = 12;
            this.gas_cfg_set_btn.Text = "Set";
            this.gas_cfg_set_btn.UseVisualStyleBackColor = true;
            this.gas_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Alarm Low";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(87, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "Alarm High";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // user_settings_unlock_cb
            // 
            this.user_settings_unlock_cb.AutoSize = true;
            this.user_settings_unlock_cb.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.user_settings_unlock_cb.ForeColor = System.Drawing.SystemColors.ControlText;
            this.user_settings_unlock_cb.Location = new System.Drawing.Point(8, 6);
            this.user_settings_unlock_cb.Name = "user_settings_unlock_cb";
            this.user_settings_unlock_cb.Size = new System.Drawing.Size(146, 19);
            this.user_settings_unlock_cb.TabIndex = 129;
            this.user_settings_unlock_cb.Text = "Access User Settings";
            this.user_settings_unlock_cb.UseVisualStyleBackColor = true;
            this.user_settings_unlock_cb.CheckedChanged += new System.EventHandler(this.user_settings_unlock_cb_CheckedChanged);
            // 
            // inputs_gpb
            // 
            this.inputs_gpb.Controls.Add(this.rtd3_alarm_unit_lbl);
            this.inputs_gpb.Controls.Add(this.rtd2_alarm_unit_lbl);
            this.inputs_gpb.Controls.Add(this.label3);
            this.inputs_gpb.Controls.Add(this.rtd1_alarm_unit_lbl);
            this.inputs_gpb.Controls.Add(this.label7);
            this.inputs_gpb.Controls.Add(this.aux_alarm_unit_lbl);
            this.inputs_gpb.Controls.Add(this.label9);
            this.inputs_gpb.Controls.Add(this.rpm_alarm_unit_lbl);
            this.inputs_gpb.Controls.Add(this.label8);
            this.inputs_gpb.Controls.Add(this.aux_alarm_hi_sp_txb);
            this.inputs_gpb.Controls.Add(this.rtd1_cfg_set_btn);
            this.inputs_gpb.Controls.Add(this.rpm_alarm_hi_sp_txb);
            this.inputs_gpb.Controls.Add(this.rtd2_cfg_set_btn);
            this.inputs_gpb.Controls.Add(this.aux_alarm_lo_sp_txb);
            this.inputs_gpb.Controls.Add(this.rtd3_cfg_set_btn);
            this.inputs_gpb.Controls.Add(this.rpm_alarm_lo_sp_txb);
            this.inputs_gpb.Controls.Add(this.label6);
            this.inputs_gpb.Controls.Add(this.rtd3_alarm_hi_sp_txb);
            this.inputs_gpb.Controls.Add(this.label10);
            this.inputs_gpb.Controls.Add(this.rtd3_alarm_lo_sp_txb);
            this.inputs_gpb.Controls.Add(this.rpm_cfg_set_btn);
            this.inputs_gpb.Controls.Add(this.rtd1_shdn_chb);
            this.inputs_gpb.Controls.Add(this.label11);
            this.inputs_gpb.Controls.Add(this.rtd3_shdn_chb);
            this.inputs_gpb.Controls.Add(this.aux_cfg_set_btn);
            this.inputs_gpb.Controls.Add(this.rtd2_alarm_hi_sp_txb);
            this.inputs_gpb.Controls.Add(this.rtd3_enable_chb);
            this.inputs_gpb.Controls.Add(this.rtd2_shdn_chb);
            this.inputs_gpb.Controls.Add(this.rtd2_enable_chb);
            this.inputs_gpb.Controls.Add(this.rtd2_alarm_lo_sp_txb);
            this.inputs_gpb.Controls.Add(this.rtd1_enable_chb);
            this.inputs_gpb.Controls.Add(this.label5);
            this.inputs_gpb.Controls.Add(this.rpm_enable_chb);
            this.inputs_gpb.Controls.Add(this.rtd1_alarm_hi_sp_txb);
            this.inputs_gpb.Controls.Add(this.aux_enable_chb);
            this.inputs_gpb.Controls.Add(this.rpm_shdn_chb);
            this.inputs_gpb.Controls.Add(this.label12);
            this.inputs_gpb.Controls.Add(this.rtd1_alarm_lo_sp_txb);
            this.inputs_gpb.Controls.Add(this.aux_shdn_chb);
            this.inputs_gpb.Enabled = false;
            this.inputs_gpb.Location = new System.Drawing.Point(12, 145);
            this.inputs_gpb.Name = "inputs_gpb";
            this.inputs_gpb.Size = new System.Drawing.Size(381, 209);
            this.inputs_gpb.TabIndex = 131;
            this.inputs_gpb.TabStop = false;
            this.inputs_gpb.Text = "INPUTS";
            // 
            // rtd3_alarm_unit_lbl
            // 
            this.rtd3_alarm_unit_lbl.AutoSize = true;
            this.rtd3_alarm_unit_lbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rtd3_alarm_unit_lbl.Location = new System.Drawing.Point(230, 110);
            this.rtd3_alarm_unit_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.rtd3_alarm_unit_lbl.Name = "rtd3_alarm_unit_lbl";
            this.rtd3_alarm_unit_lbl.Size = new System.Drawing.Size(20, 14);
            this.rtd3_alarm_unit_lbl.TabIndex = 128;
            this.rtd3_alarm_unit_lbl.Text = "°C";
            this.rtd3_alarm_unit_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtd2_alarm_unit_lbl
            // 
            this.rtd2_alarm_unit_lbl.AutoSize = true;
            this.rtd2_alarm_unit_lbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rtd2_alarm_unit_lbl.Location = new System.Drawing.Point(230, 83);
            this.rtd2_alarm_unit_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.rtd2_alarm_unit_lbl.Name = "rtd2_alarm_unit_lbl";
            this.rtd2_alarm_unit_lbl.Size = new System.Drawing.Size(20, 14);
            this.rtd2_alarm_unit_lbl.TabIndex = 127;
            this.rtd2_alarm_unit_lbl.Text = "°C";
            this.rtd2_alarm_unit_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "RTD 1";
            // 
            // rtd1_alarm_unit_lbl
            // 
            this.rtd1_alarm_unit_lbl.AutoSize = true;
            this.rtd1_alarm_unit_lbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rtd1_alarm_unit_lbl.Location = new System.Drawing.Point(230, 57);
            this.rtd1_alarm_unit_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.rtd1_alarm_unit_lbl.Name = "rtd1_alarm_unit_lbl";
            this.rtd1_alarm_unit_lbl.Size = new System.Drawing.Size(20, 14);
            this.rtd1_alarm_unit_lbl.TabIndex = 126;
            this.rtd1_alarm_unit_lbl.Text = "°C";
            this.rtd1_alarm_unit_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(183, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 28);
            this.label7.TabIndex = 94;
            this.label7.Text = "Alarm\r\nHigh";
            this.label7.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // aux_alarm_unit_lbl
            // 
            this.aux_alarm_unit_lbl.AutoSize = true;
            this.aux_alarm_unit_lbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.aux_alarm_unit_lbl.Location = new System.Drawing.Point(230, 177);
            this.aux_alarm_unit_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.aux_alarm_unit_lbl.Name = "aux_alarm_unit_lbl";
            this.aux_alarm_unit_lbl.Size = new System.Drawing.Size(15, 14);
            this.aux_alarm_unit_lbl.TabIndex = 125;
            this.aux_alarm_unit_lbl.Text = "V";
            this.aux_alarm_unit_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 83);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 14);
            this.label9.TabIndex = 5;
            this.label9.Text = "RTD 2";
            // 
            // rpm_alarm_unit_lbl
            // 
            this.rpm_alarm_unit_lbl.AutoSize = true;
            this.rpm_alarm_unit_lbl.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rpm_alarm_unit_lbl.Location = new System.Drawing.Point(230, 148);
            this.rpm_alarm_unit_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.rpm_alarm_unit_lbl.Name = "rpm_alarm_unit_lbl";
            this.rpm_alarm_unit_lbl.Size = new System.Drawing.Size(20, 14);
            this.rpm_alarm_unit_lbl.TabIndex = 124;
            this.rpm_alarm_unit_lbl.Text = "Hz";
            this.rpm_alarm_unit_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 110);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 14);
            this.label8.TabIndex = 10;
            this.label8.Text = "RTD 3";
            // 
            // aux_alarm_hi_sp_txb
            // 
            this.aux_alarm_hi_sp_txb.Location = new System.Drawing.Point(177, 173);
            this.aux_alarm_hi_sp_txb.MaxLength = 6;
            this.aux_alarm_hi_sp_txb.Name = "aux_alarm_hi_sp_txb";
            this.aux_alarm_hi_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.aux_alarm_hi_sp_txb.TabIndex = 73;
            this.aux_alarm_hi_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.aux_alarm_hi_sp_txb.WordWrap = false;
            // 
            // rtd1_cfg_set_btn
            // 
            this.rtd1_cfg_set_btn.AutoSize = true;
            this.rtd1_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rtd1_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.rtd1_cfg_set_btn.Location = new System.Drawing.Point(337, 52);
            this.rtd1_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.rtd1_cfg_set_btn.Name = "rtd1_cfg_set_btn";
            this.rtd1_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.rtd1_cfg_set_btn.TabIndex = 54;
            this.rtd1_cfg_set_btn.Text = "Set";
            this.rtd1_cfg_set_btn.UseVisualStyleBackColor = true;
            this.rtd1_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // rpm_alarm_hi_sp_txb
            // 
            this.rpm_alarm_hi_sp_txb.Location = new System.Drawing.Point(177, 144);
            this.rpm_alarm_hi_sp_txb.MaxLength = 5;
            this.rpm_alarm_hi_sp_txb.Name = "rpm_alarm_hi_sp_txb";
            this.rpm_alarm_hi_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rpm_alarm_hi_sp_txb.TabIndex = 68;
            this.rpm_alarm_hi_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rpm_alarm_hi_sp_txb.WordWrap = false;
            // 
            // rtd2_cfg_set_btn
            // 
            this.rtd2_cfg_set_btn.AutoSize = true;
            this.rtd2_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rtd2_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.rtd2_cfg_set_btn.Location = new System.Drawing.Point(337, 79);
            this.rtd2_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.rtd2_cfg_set_btn.Name = "rtd2_cfg_set_btn";
            this.rtd2_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.rtd2_cfg_set_btn.TabIndex = 59;
            this.rtd2_cfg_set_btn.Text = "Set";
            this.rtd2_cfg_set_btn.UseVisualStyleBackColor = true;
            this.rtd2_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // aux_alarm_lo_sp_txb
            // 
            this.aux_alarm_lo_sp_txb.Location = new System.Drawing.Point(113, 173);
            this.aux_alarm_lo_sp_txb.MaxLength = 6;
            this.aux_alarm_lo_sp_txb.Name = "aux_alarm_lo_sp_txb";
            this.aux_alarm_lo_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.aux_alarm_lo_sp_txb.TabIndex = 72;
            this.aux_alarm_lo_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.aux_alarm_lo_sp_txb.WordWrap = false;
            // 
            // rtd3_cfg_set_btn
            // 
            this.rtd3_cfg_set_btn.AutoSize = true;
            this.rtd3_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rtd3_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.rtd3_cfg_set_btn.Location = new System.Drawing.Point(337, 105);
            this.rtd3_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.rtd3_cfg_set_btn.Name = "rtd3_cfg_set_btn";
            this.rtd3_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.rtd3_cfg_set_btn.TabIndex = 64;
            this.rtd3_cfg_set_btn.Text = "Set";
            this.rtd3_cfg_set_btn.UseVisualStyleBackColor = true;
            this.rtd3_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // rpm_alarm_lo_sp_txb
            // 
            this.rpm_alarm_lo_sp_txb.Location = new System.Drawing.Point(113, 144);
            this.rpm_alarm_lo_sp_txb.MaxLength = 5;
            this.rpm_alarm_lo_sp_txb.Name = "rpm_alarm_lo_sp_txb";
            this.rpm_alarm_lo_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rpm_alarm_lo_sp_txb.TabIndex = 67;
            this.rpm_alarm_lo_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rpm_alarm_lo_sp_txb.WordWrap = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(119, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 28);
            this.label6.TabIndex = 84;
            this.label6.Text = "Alarm\r\nLow";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // rtd3_alarm_hi_sp_txb
            // 
            this.rtd3_alarm_hi_sp_txb.Location = new System.Drawing.Point(177, 106);
            this.rtd3_alarm_hi_sp_txb.MaxLength = 4;
            this.rtd3_alarm_hi_sp_txb.Name = "rtd3_alarm_hi_sp_txb";
            this.rtd3_alarm_hi_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rtd3_alarm_hi_sp_txb.TabIndex = 63;
            this.rtd3_alarm_hi_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rtd3_alarm_hi_sp_txb.WordWrap = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(11, 148);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 14);
            this.label10.TabIndex = 15;
            this.label10.Text = "RPM";
            // 
            // rtd3_alarm_lo_sp_txb
            // 
            this.rtd3_alarm_lo_sp_txb.Location = new System.Drawing.Point(113, 106);
            this.rtd3_alarm_lo_sp_txb.MaxLength = 4;
            this.rtd3_alarm_lo_sp_txb.Name = "rtd3_alarm_lo_sp_txb";
            this.rtd3_alarm_lo_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rtd3_alarm_lo_sp_txb.TabIndex = 62;
            this.rtd3_alarm_lo_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rtd3_alarm_lo_sp_txb.WordWrap = false;
            // 
            // rpm_cfg_set_btn
            // 
            this.rpm_cfg_set_btn.AutoSize = true;
            this.rpm_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rpm_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.rpm_cfg_set_btn.Location = new System.Drawing.Point(337, 143);
            this.rpm_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.rpm_cfg_set_btn.Name = "rpm_cfg_set_btn";
            this.rpm_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.rpm_cfg_set_btn.TabIndex = 69;
            this.rpm_cfg_set_btn.Text = "Set";
            this.rpm_cfg_set_btn.UseVisualStyleBackColor = true;
            this.rpm_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // rtd1_shdn_chb
            // 
            this.rtd1_shdn_chb.AutoSize = true;
            this.rtd1_shdn_chb.Location = new System.Drawing.Point(286, 57);
            this.rtd1_shdn_chb.Name = "rtd1_shdn_chb";
            this.rtd1_shdn_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd1_shdn_chb.TabIndex = 51;
            this.rtd1_shdn_chb.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(11, 177);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(30, 14);
            this.label11.TabIndex = 20;
            this.label11.Text = "AUX";
            // 
            // rtd3_shdn_chb
            // 
            this.rtd3_shdn_chb.AutoSize = true;
            this.rtd3_shdn_chb.Location = new System.Drawing.Point(286, 110);
            this.rtd3_shdn_chb.Name = "rtd3_shdn_chb";
            this.rtd3_shdn_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd3_shdn_chb.TabIndex = 61;
            this.rtd3_shdn_chb.UseVisualStyleBackColor = true;
            // 
            // aux_cfg_set_btn
            // 
            this.aux_cfg_set_btn.AutoSize = true;
            this.aux_cfg_set_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.aux_cfg_set_btn.BackColor = System.Drawing.SystemColors.Control;
            this.aux_cfg_set_btn.Location = new System.Drawing.Point(337, 172);
            this.aux_cfg_set_btn.Margin = new System.Windows.Forms.Padding(0);
            this.aux_cfg_set_btn.Name = "aux_cfg_set_btn";
            this.aux_cfg_set_btn.Size = new System.Drawing.Size(36, 24);
            this.aux_cfg_set_btn.TabIndex = 74;
            this.aux_cfg_set_btn.Text = "Set";
            this.aux_cfg_set_btn.UseVisualStyleBackColor = true;
            this.aux_cfg_set_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // rtd2_alarm_hi_sp_txb
            // 
            this.rtd2_alarm_hi_sp_txb.Location = new System.Drawing.Point(177, 79);
            this.rtd2_alarm_hi_sp_txb.MaxLength = 4;
            this.rtd2_alarm_hi_sp_txb.Name = "rtd2_alarm_hi_sp_txb";
            this.rtd2_alarm_hi_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rtd2_alarm_hi_sp_txb.TabIndex = 58;
            this.rtd2_alarm_hi_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rtd2_alarm_hi_sp_txb.WordWrap = false;
            // 
            // rtd3_enable_chb
            // 
            this.rtd3_enable_chb.AutoSize = true;
            this.rtd3_enable_chb.Location = new System.Drawing.Point(74, 110);
            this.rtd3_enable_chb.Name = "rtd3_enable_chb";
            this.rtd3_enable_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd3_enable_chb.TabIndex = 60;
            this.tooltip.SetToolTip(this.rtd3_enable_chb, "Feature not availble");
            this.rtd3_enable_chb.UseVisualStyleBackColor = true;
            // 
            // rtd2_shdn_chb
            // 
            this.rtd2_shdn_chb.AutoSize = true;
            this.rtd2_shdn_chb.Location = new System.Drawing.Point(286, 83);
            this.rtd2_shdn_chb.Name = "rtd2_shdn_chb";
            this.rtd2_shdn_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd2_shdn_chb.TabIndex = 56;
            this.rtd2_shdn_chb.UseVisualStyleBackColor = true;
            // 
            // rtd2_enable_chb
            // 
            this.rtd2_enable_chb.AutoSize = true;
            this.rtd2_enable_chb.Location = new System.Drawing.Point(74, 83);
            this.rtd2_enable_chb.Name = "rtd2_enable_chb";
            this.rtd2_enable_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd2_enable_chb.TabIndex = 55;
            this.rtd2_enable_chb.UseVisualStyleBackColor = true;
            // 
            // rtd2_alarm_lo_sp_txb
            // 
            this.rtd2_alarm_lo_sp_txb.Location = new System.Drawing.Point(113, 79);
            this.rtd2_alarm_lo_sp_txb.MaxLength = 4;
            this.rtd2_alarm_lo_sp_txb.Name = "rtd2_alarm_lo_sp_txb";
            this.rtd2_alarm_lo_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rtd2_alarm_lo_sp_txb.TabIndex = 57;
            this.rtd2_alarm_lo_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rtd2_alarm_lo_sp_txb.WordWrap = false;
            // 
            // rtd1_enable_chb
            // 
            this.rtd1_enable_chb.AutoSize = true;
            this.rtd1_enable_chb.Location = new System.Drawing.Point(74, 57);
            this.rtd1_enable_chb.Name = "rtd1_enable_chb";
            this.rtd1_enable_chb.Size = new System.Drawing.Size(15, 14);
            this.rtd1_enable_chb.TabIndex = 50;
            this.rtd1_enable_chb.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(252, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 28);
            this.label5.TabIndex = 83;
            this.label5.Text = "Shutdown on\r\nAlarm High";
            this.label5.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // rpm_enable_chb
            // 
            this.rpm_enable_chb.AutoSize = true;
            this.rpm_enable_chb.Location = new System.Drawing.Point(74, 148);
            this.rpm_enable_chb.Name = "rpm_enable_chb";
            this.rpm_enable_chb.Size = new System.Drawing.Size(15, 14);
            this.rpm_enable_chb.TabIndex = 65;
            this.tooltip.SetToolTip(this.rpm_enable_chb, "Feature not availble");
            this.rpm_enable_chb.UseVisualStyleBackColor = true;
            // 
            // rtd1_alarm_hi_sp_txb
            // 
            this.rtd1_alarm_hi_sp_txb.Location = new System.Drawing.Point(177, 53);
            this.rtd1_alarm_hi_sp_txb.MaxLength = 4;
            this.rtd1_alarm_hi_sp_txb.Name = "rtd1_alarm_hi_sp_txb";
            this.rtd1_alarm_hi_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rtd1_alarm_hi_sp_txb.TabIndex = 53;
            this.rtd1_alarm_hi_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rtd1_alarm_hi_sp_txb.WordWrap = false;
            // 
            // aux_enable_chb
            // 
            this.aux_enable_chb.AutoSize = true;
            this.aux_enable_chb.Location = new System.Drawing.Point(74, 177);
            this.aux_enable_chb.Name = "aux_enable_chb";
            this.aux_enable_chb.Size = new System.Drawing.Size(15, 14);
            this.aux_enable_chb.TabIndex = 70;
            this.tooltip.SetToolTip(this.aux_enable_chb, "Feature not availble");
            this.aux_enable_chb.UseVisualStyleBackColor = true;
            // 
            // rpm_shdn_chb
            // 
            this.rpm_shdn_chb.AutoSize = true;
            this.rpm_shdn_chb.Location = new System.Drawing.Point(286, 148);
            this.rpm_shdn_chb.Name = "rpm_shdn_chb";
            this.rpm_shdn_chb.Size = new System.Drawing.Size(15, 14);
            this.rpm_shdn_chb.TabIndex = 66;
            this.rpm_shdn_chb.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(60, 35);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 14);
            this.label12.TabIndex = 123;
            this.label12.Text = "Enable";
            this.label12.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // rtd1_alarm_lo_sp_txb
            // 
            this.rtd1_alarm_lo_sp_txb.Location = new System.Drawing.Point(113, 53);
            this.rtd1_alarm_lo_sp_txb.MaxLength = 4;
            this.rtd1_alarm_lo_sp_txb.Name = "rtd1_alarm_lo_sp_txb";
            this.rtd1_alarm_lo_sp_txb.Size = new System.Drawing.Size(48, 22);
            this.rtd1_alarm_lo_sp_txb.TabIndex = 52;
            this.rtd1_alarm_lo_sp_txb.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.rtd1_alarm_lo_sp_txb.WordWrap = false;
            // 
            // aux_shdn_chb
            // 
            this.aux_shdn_chb.AutoSize = true;
            this.aux_shdn_chb.Location = new System.Drawing.Point(286, 177);
            this.aux_shdn_chb.Name = "aux_shdn_chb";
            this.aux_shdn_chb.Size = new System.Drawing.Size(15, 14);
            this.aux_shdn_chb.TabIndex = 71;
            this.aux_shdn_chb.UseVisualStyleBackColor = true;
            // 
            // rst_pwr_gpb
            // 
            this.rst_pwr_gpb.Controls.Add(this.pwr_off_btn);
            this.rst_pwr_gpb.Enabled = false;
            this.rst_pwr_gpb.Location = new System.Drawing.Point(243, 39);
            this.rst_pwr_gpb.Name = "rst_pwr_gpb";
            this.rst_pwr_gpb.Size = new System.Drawing.Size(150, 94);
            this.rst_pwr_gpb.TabIndex = 130;
            this.rst_pwr_gpb.TabStop = false;
            this.rst_pwr_gpb.Text = "POWER";
            // 
            // pwr_off_btn
            // 
            this.pwr_off_btn.AutoSize = true;
            this.pwr_off_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pwr_off_btn.BackColor = System.Drawing.SystemColors.Control;
            this.pwr_off_btn.Location = new System.Drawing.Point(37, 50);
            this.pwr_off_btn.Margin = new System.Windows.Forms.Padding(0);
            this.pwr_off_btn.Name = "pwr_off_btn";
            this.pwr_off_btn.Size = new System.Drawing.Size(77, 24);
            this.pwr_off_btn.TabIndex = 125;
            this.pwr_off_btn.Text = "Power OFF";
            this.tooltip.SetToolTip(this.pwr_off_btn, "Immediately powers the DG down");
            this.pwr_off_btn.UseVisualStyleBackColor = true;
            this.pwr_off_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // find_pnl
            // 
            this.find_pnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.find_pnl.BackColor = System.Drawing.SystemColors.Control;
            this.find_pnl.Controls.Add(this.help_pictureBox);
            this.find_pnl.Controls.Add(this.find_btn);
            this.find_pnl.Location = new System.Drawing.Point(9, 16);
            this.find_pnl.Margin = new System.Windows.Forms.Padding(0);
            this.find_pnl.Name = "find_pnl";
            this.find_pnl.Size = new System.Drawing.Size(129, 50);
            this.find_pnl.TabIndex = 2;
            // 
            // help_pictureBox
            // 
            this.help_pictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.help_pictureBox.Location = new System.Drawing.Point(81, 5);
            this.help_pictureBox.Margin = new System.Windows.Forms.Padding(0, 7, 0, 7);
            this.help_pictureBox.Name = "help_pictureBox";
            this.help_pictureBox.Size = new System.Drawing.Size(40, 40);
            this.help_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.help_pictureBox.TabIndex = 70;
            this.help_pictureBox.TabStop = false;
            this.help_pictureBox.Click += new System.EventHandler(this.help_pictureBox_Click);
            // 
            // find_btn
            // 
            this.find_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.find_btn.BackColor = System.Drawing.SystemColors.Control;
            this.find_btn.Location = new System.Drawing.Point(10, 14);
            this.find_btn.Name = "find_btn";
            this.find_btn.Size = new System.Drawing.Size(59, 24);
            this.find_btn.TabIndex = 0;
            this.find_btn.Text = "Find";
            this.find_btn.UseVisualStyleBackColor = true;
            this.find_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // lock_unlock_pnl
            // 
            this.lock_unlock_pnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lock_unlock_pnl.BackColor = System.Drawing.SystemColors.Control;
            this.lock_unlock_pnl.Controls.Add(this.lock_unlock_textBox);
            this.lock_unlock_pnl.Controls.Add(this.unlock_lock_btn);
            this.lock_unlock_pnl.Enabled = false;
            this.lock_unlock_pnl.Location = new System.Drawing.Point(145, 16);
            this.lock_unlock_pnl.Margin = new System.Windows.Forms.Padding(0);
            this.lock_unlock_pnl.Name = "lock_unlock_pnl";
            this.lock_unlock_pnl.Size = new System.Drawing.Size(132, 50);
            this.lock_unlock_pnl.TabIndex = 3;
            // 
            // lock_unlock_textBox
            // 
            this.lock_unlock_textBox.AsciiOnly = true;
            this.lock_unlock_textBox.Font = new System.Drawing.Font("Consolas", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lock_unlock_textBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.lock_unlock_textBox.Location = new System.Drawing.Point(10, 13);
            this.lock_unlock_textBox.Mask = "00000";
            this.lock_unlock_textBox.Name = "lock_unlock_textBox";
            this.lock_unlock_textBox.PromptChar = '0';
            this.lock_unlock_textBox.ResetOnPrompt = false;
            this.lock_unlock_textBox.ResetOnSpace = false;
            this.lock_unlock_textBox.ShortcutsEnabled = false;
            this.lock_unlock_textBox.Size = new System.Drawing.Size(50, 24);
            this.lock_unlock_textBox.TabIndex = 0;
            this.lock_unlock_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.lock_unlock_textBox.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
            this.lock_unlock_textBox.Leave += new System.EventHandler(this.lock_unlock_textBox_Leave);
            // 
            // unlock_lock_btn
            // 
            this.unlock_lock_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.unlock_lock_btn.BackColor = System.Drawing.SystemColors.Control;
            this.unlock_lock_btn.Location = new System.Drawing.Point(66, 13);
            this.unlock_lock_btn.Name = "unlock_lock_btn";
            this.unlock_lock_btn.Size = new System.Drawing.Size(55, 24);
            this.unlock_lock_btn.TabIndex = 1;
            this.unlock_lock_btn.Text = "Unlock";
            this.unlock_lock_btn.UseVisualStyleBackColor = true;
            this.unlock_lock_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // status_get_pnl
            // 
            this.status_get_pnl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.status_get_pnl.BackColor = System.Drawing.SystemColors.Control;
            this.status_get_pnl.Controls.Add(this.status_get_last_lbl);
            this.status_get_pnl.Controls.Add(this.get_status_label);
            this.status_get_pnl.Controls.Add(this.status_get_btn);
            this.status_get_pnl.Enabled = false;
            this.status_get_pnl.Location = new System.Drawing.Point(287, 16);
            this.status_get_pnl.Margin = new System.Windows.Forms.Padding(0);
            this.status_get_pnl.Name = "status_get_pnl";
            this.status_get_pnl.Size = new System.Drawing.Size(276, 50);
            this.status_get_pnl.TabIndex = 6;
            // 
            // status_get_last_lbl
            // 
            this.status_get_last_lbl.AutoSize = true;
            this.status_get_last_lbl.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.status_get_last_lbl.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.status_get_last_lbl.Location = new System.Drawing.Point(13, 33);
            this.status_get_last_lbl.Name = "status_get_last_lbl";
            this.status_get_last_lbl.Size = new System.Drawing.Size(91, 13);
            this.status_get_last_lbl.TabIndex = 144;
            this.status_get_last_lbl.Tag = "";
            this.status_get_last_lbl.Text = "last read : 0s ago";
            this.status_get_last_lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // get_status_label
            // 
            this.get_status_label.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.get_status_label.ForeColor = System.Drawing.Color.OrangeRed;
            this.get_status_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.get_status_label.Location = new System.Drawing.Point(142, 5);
            this.get_status_label.Margin = new System.Windows.Forms.Padding(0);
            this.get_status_label.Name = "get_status_label";
            this.get_status_label.Size = new System.Drawing.Size(125, 26);
            this.get_status_label.TabIndex = 1;
            this.get_status_label.Text = "<- Read status again...";
            this.get_status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.get_status_label.Visible = false;
            // 
            // status_get_btn
            // 
            this.status_get_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.status_get_btn.BackColor = System.Drawing.SystemColors.Control;
            this.status_get_btn.Location = new System.Drawing.Point(13, 6);
            this.status_get_btn.Name = "status_get_btn";
            this.status_get_btn.Size = new System.Drawing.Size(124, 24);
            this.status_get_btn.TabIndex = 2;
            this.status_get_btn.Text = "Read Status";
            this.status_get_btn.UseVisualStyleBackColor = true;
            this.status_get_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // status_regs_dgv
            // 
            this.status_regs_dgv.AllowUserToAddRows = false;
            this.status_regs_dgv.AllowUserToDeleteRows = false;
            this.status_regs_dgv.AllowUserToResizeColumns = false;
            this.status_regs_dgv.AllowUserToResizeRows = false;
            this.status_regs_dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.status_regs_dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.status_regs_dgv.ColumnHeadersHeight = 29;
            this.status_regs_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.status_regs_dgv.ColumnHeadersVisible = false;
            this.status_regs_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
            this.status_regs_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.status_regs_dgv.Location = new System.Drawing.Point(287, 80);
            this.status_regs_dgv.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.status_regs_dgv.Name = "status_regs_dgv";
            this.status_regs_dgv.ReadOnly = true;
            this.status_regs_dgv.RowHeadersVisible = false;
            this.status_regs_dgv.RowHeadersWidth = 51;
            this.status_regs_dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.status_regs_dgv.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.status_regs_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.status_regs_dgv.ShowCellErrors = false;
            this.status_regs_dgv.ShowCellToolTips = false;
            this.status_regs_dgv.ShowEditingIcon = false;
            this.status_regs_dgv.ShowRowErrors = false;
            this.status_regs_dgv.Size = new System.Drawing.Size(276, 528);
            this.status_regs_dgv.TabIndex = 71;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.HeaderText = "Description";
            this.dataGridViewTextBoxColumn1.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 6;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.HeaderText = "Data";
            this.dataGridViewTextBoxColumn2.MinimumWidth = 6;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // events_dgv
            // 
            this.events_dgv.AllowUserToAddRows = false;
            this.events_dgv.AllowUserToDeleteRows = false;
            this.events_dgv.AllowUserToResizeColumns = false;
            this.events_dgv.AllowUserToResizeRows = false;
            this.events_dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.events_dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.events_dgv.ColumnHeadersHeight = 29;
            this.events_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.events_dgv.ColumnHeadersVisible = false;
            this.events_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.parameter,
            this.data});
            this.events_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.events_dgv.Location = new System.Drawing.Point(9, 80);
            this.events_dgv.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.events_dgv.Name = "events_dgv";
            this.events_dgv.ReadOnly = true;
            this.events_dgv.RowHeadersVisible = false;
            this.events_dgv.RowHeadersWidth = 51;
            this.events_dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.events_dgv.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.events_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.events_dgv.ShowCellErrors = false;
            this.events_dgv.ShowCellToolTips = false;
            this.events_dgv.ShowEditingIcon = false;
            this.events_dgv.ShowRowErrors = false;
            this.events_dgv.Size = new System.Drawing.Size(268, 528);
            this.events_dgv.TabIndex = 5;
            // 
            // parameter
            // 
            this.parameter.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.parameter.HeaderText = "Description";
            this.parameter.MinimumWidth = 6;
            this.parameter.Name = "parameter";
            this.parameter.ReadOnly = true;
            this.parameter.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.parameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.parameter.Width = 6;
            // 
            // data
            // 
            this.data.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.data.HeaderText = "Data";
            this.data.MinimumWidth = 6;
            this.data.Name = "data";
            this.data.ReadOnly = true;
            this.data.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.data.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // status_tableLayoutPanel
            // 
            this.status_tableLayoutPanel.ColumnCount = 45;
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 222F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.status_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.status_tableLayoutPanel.Controls.Add(this.status_detail_btn, 13, 0);
            this.status_tableLayoutPanel.Controls.Add(this.protocol_log_btn, 7, 0);
            this.status_tableLayoutPanel.Controls.Add(this.comport_cfg_btn, 1, 0);
            this.status_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.status_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.status_tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.status_tableLayoutPanel.Name = "status_tableLayoutPanel";
            this.status_tableLayoutPanel.RowCount = 2;
            this.status_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.status_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.status_tableLayoutPanel.Size = new System.Drawing.Size(1234, 29);
            this.status_tableLayoutPanel.TabIndex = 2;
            // 
            // status_detail_btn
            // 
            this.status_tableLayoutPanel.SetColumnSpan(this.status_detail_btn, 4);
            this.status_detail_btn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_detail_btn.Location = new System.Drawing.Point(299, 1);
            this.status_detail_btn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.status_detail_btn.Name = "status_detail_btn";
            this.status_detail_btn.Size = new System.Drawing.Size(92, 24);
            this.status_detail_btn.TabIndex = 71;
            this.status_detail_btn.TabStop = false;
            this.status_detail_btn.Text = "Status log";
            this.status_detail_btn.UseVisualStyleBackColor = true;
            this.status_detail_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // protocol_log_btn
            // 
            this.status_tableLayoutPanel.SetColumnSpan(this.protocol_log_btn, 4);
            this.protocol_log_btn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.protocol_log_btn.Location = new System.Drawing.Point(161, 1);
            this.protocol_log_btn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.protocol_log_btn.Name = "protocol_log_btn";
            this.protocol_log_btn.Size = new System.Drawing.Size(92, 24);
            this.protocol_log_btn.TabIndex = 70;
            this.protocol_log_btn.TabStop = false;
            this.protocol_log_btn.Text = "Protocol log";
            this.protocol_log_btn.UseVisualStyleBackColor = true;
            this.protocol_log_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // comport_cfg_btn
            // 
            this.comport_cfg_btn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.status_tableLayoutPanel.SetColumnSpan(this.comport_cfg_btn, 4);
            this.comport_cfg_btn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comport_cfg_btn.Location = new System.Drawing.Point(23, 1);
            this.comport_cfg_btn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.comport_cfg_btn.Name = "comport_cfg_btn";
            this.comport_cfg_btn.Size = new System.Drawing.Size(92, 24);
            this.comport_cfg_btn.TabIndex = 69;
            this.comport_cfg_btn.TabStop = false;
            this.comport_cfg_btn.Text = "Comport";
            this.comport_cfg_btn.UseVisualStyleBackColor = true;
            this.comport_cfg_btn.Click += new System.EventHandler(this.Any_button_Click);
            // 
            // tooltip
            // 
            this.tooltip.AutomaticDelay = 250;
            this.tooltip.AutoPopDelay = 5000;
            this.tooltip.InitialDelay = 250;
            this.tooltip.ReshowDelay = 50;
            this.tooltip.ShowAlways = true;
            // 
            // DieselGuardForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(1234, 681);
            this.Controls.Add(this.main_splitcont);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(1250, 720);
            this.MinimumSize = new System.Drawing.Size(1250, 720);
            this.Name = "DieselGuardForm";
            this.ShowIcon = false;
            this.Text = "DieselguardForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.main_splitcont.Panel1.ResumeLayout(false);
            this.main_splitcont.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.main_splitcont)).EndInit();
            this.main_splitcont.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.manager_tabPage.ResumeLayout(false);
            this.factory_settings_pnl.ResumeLayout(false);
            this.factory_settings_pnl.PerformLayout();
            this.fac_general_gpb.ResumeLayout(false);
            this.fac_general_gpb.PerformLayout();
            this.fac_cal_gpb.ResumeLayout(false);
            this.fac_cal_gpb.PerformLayout();
            this.fac_defaults_gpb.ResumeLayout(false);
            this.fac_defaults_gpb.PerformLayout();
            this.user_settings_pnl.ResumeLayout(false);
            this.user_settings_pnl.PerformLayout();
            this.time_gpb.ResumeLayout(false);
            this.time_gpb.PerformLayout();
            this.gas_gpb.ResumeLayout(false);
            this.gas_gpb.PerformLayout();
            this.inputs_gpb.ResumeLayout(false);
            this.inputs_gpb.PerformLayout();
            this.rst_pwr_gpb.ResumeLayout(false);
            this.rst_pwr_gpb.PerformLayout();
            this.find_pnl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.help_pictureBox)).EndInit();
            this.lock_unlock_pnl.ResumeLayout(false);
            this.lock_unlock_pnl.PerformLayout();
            this.status_get_pnl.ResumeLayout(false);
            this.status_get_pnl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.status_regs_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.events_dgv)).EndInit();
            this.status_tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
