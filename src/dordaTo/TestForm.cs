/*
 * A test window that builds two tabs of controls, loads saved settings for itself, starts a status
 * log and a background worker, and tears all of it down when the form is disposed. The worker
 * reports progress every 500 ms until a volatile flag tells it to stop. Teardown runs in this
 * order: Dispose(true), then ReleaseResources, then Destructor. Destructor raises that flag, saves
 * the config, and disposes the worker and any tracked objects. The second tab builds two picture
 * boxes on a button click, one in a table cell and one at a fixed point in a panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static dordaTo.Module1;

namespace dordaTo
    {
    public class TestForm : Form
        {
        #region --- variables ---

        private Custom_BackgroundWorker         main_thread;                // main thread
        /// <summary>
        /// Destructor writes this flag on the UI thread and the worker loop reads it on another
        /// thread. volatile keeps the loop from reusing a cached false, so setting it to true ends
        /// the loop at its next check.
        /// </summary>
        private volatile bool                   main_thread_exit;
        private GlobalStruct                    global_struct;              // global_struct is used to hold all status information about dordaTo, and can be passed to any function that requires it
        private ConfigFile                      cfg_file;
        private Utils                           utils;
        private StatusLog                       status_log;

        /// <summary>
        /// Destructor disposes every entry that implements IDisposable. Entries that don't are
        /// skipped, because the as cast gives null and ?. then does nothing.
        /// </summary>
        private List<object>                    objects_to_delete_on_exit;  // this is used to return resources (system memory) back to the OS when the program exits


        // any of the following variables may be quickly used for debugging purposes
        private ArrayList                       tmp_arraylist;
        private UpdatesManagerForm              updates_mgr_form;
        private ProductDocsForm                 prod_docs_form;
        private ChartForm                       chart_form;
        private SineWaveGenerator               sine_wave_gen;

        // temporary variables for picturebox testing

        private Custom_PictureBox               pb1;
        /// <summary>
        /// pb1 and pb2 are replaced each time pb_button is clicked.
        /// </summary>
        private Custom_PictureBox               pb2;

        /// <summary>
        /// Constructor turns on double buffering for this panel, so it must already exist when
        /// Constructor runs.
        /// </summary>
        private TableLayoutPanel                tab1_tlp;


        #endregion

        #region --- controls ---

        private TabControl                      tabControl1;
        private TabPage                         main_tabPage;
        private TabPage                         pb_tabPage;
        private TableLayoutPanel                pb_tlp;
        private Button                          pb_button;
        private TextBox                         pb_padding_textBox;
        private TextBox                         pb_margin_textBox;
        private Label                           label3;
        private Label                           label2;
        private Panel                           pb_panel;
        private ToolTip                         tooltip;
        private TextBox                         ctrl_ver_page_textbox;
        private Button                          button4;
        private Button                          button3;
        private Button                          button2;
        private Label                           label4;
        private DateTimePicker                  dateTimePicker1;
        private Label                           label1;
        private CheckBox                        keywords_checkBox;
        private CheckBox                        checkBox1;
        private TextBox                         keywords_textBox;
        private DateTimePicker                  from_dateTimePicker;
        private Button                          button1;
        private DataGridView                    image_list_dgv;
        private DataGridViewTextBoxColumn       file_date;
        private DataGridViewTextBoxColumn       file_meta;
        private DataGridViewCheckBoxColumn      checkbox_col;
        private PictureBox                      pictureBox1;
        private Panel                           panel1;
        private ComboBox                        comboBox1;
        private Button                          button7;
        private Button                          button6;
        private Button                          button5;
        private IContainer                      components;

        #endregion

        /// <summary>
        /// The order matters. InitializeComponent has to create the controls first, because
        /// Constructor reads form settings into them and passes tab1_tlp to the double-buffering
        /// helper, which would otherwise get null.
        /// </summary>
        public TestForm()
            {
            InitializeComponent();
            Constructor();
            }

        /// <summary>
        /// Only Dispose(true) calls this. Destructor runs before components is disposed, so the
        /// config is saved while the controls still hold their values.
        /// </summary>
        private void ReleaseResources()
            {
            Destructor();
            components?.Dispose();
            return;
            }

        #region --- constructor and destructor helpers ---
        /// <summary>
        /// Called once by constructor
        /// Setup everything required for the program within here.
        /// Within thos method, avoid referring to "this" if possible.
        /// Instead, work on a million alternative methods or variables that don't require "this" i.e. use "sender" instead or internal scope arguments.
        /// </summary>
        private void Constructor()
            {

            // Configuration file
            cfg_file = new ConfigFile("TestForm");
            cfg_file.ReadKeysForm(this);            // THIS retrieves all config file information this form has - DO NOT EVER CHANGE OR REMOVE THIS

            utils = new Utils();                    // Load utility class
            utils.System_Information();             // print system information for debug

            // Status log
            status_log = new StatusLog("TestForm", 1000);
            status_log.Add("Init");                 // add activity log to history

            objects_to_delete_on_exit = new List<object>();

            status_log.Add("Create Thread");
            // The worker gets the three callbacks and starts at once. Its loop runs from
            // construction until Destructor sets main_thread_exit.
            main_thread = new Custom_BackgroundWorker(this, MainThread_DoWork, MainThread_ProgressChanged, MainThread_RunWorkerCompleted);
            main_thread.RunWorkerAsync();


            utils.Control_DoubleBuffering_Enable(tab1_tlp);


            }

        /// <summary>
        /// Called once by destructor
        /// Perform all tidying up within here, 
        /// Within thos method, avoid referring to "this" if possible.
        /// Instead, work on a million alternative methods or variables that don't require "this" i.e. use "sender" instead or internal scope arguments.
        /// </summary>
        private void Destructor()
            {
            // The flag is raised before anything is disposed, so the worker loop can leave on its
            // next pass instead of reporting on a disposed form.
            main_thread_exit = true;
            // Settings are saved before any disposal, because WriteKeysForm reads the current
            // state of this form.
            Config_Save();

            main_thread?.Dispose();

            // dispose of all stored disposable objects, saving housekeeping

            foreach (object object_to_dispose in objects_to_delete_on_exit)
                {
                (object_to_dispose as IDisposable)?.Dispose();
                }

            prod_docs_form?.Dispose();

            
            global_struct?.Dispose();
            }


        /// <summary>
        /// This re-reads the same per-form keys that Constructor applies at startup.
        /// </summary>
        private void Config_Load()
            {
            cfg_file.ReadKeysForm(this);
            }

        /// <summary>
        /// Keys are written into cfg_file before SaveToFile. Saving first would write the values
        /// held before this call.
        /// </summary>
        private void Config_Save()
            {
            cfg_file.WriteKeysForm(this);
            cfg_file.SaveToFile();
            }
        #endregion

        #region --- thread functions ---
        /// <summary>
        /// Reports once every 500 ms, about twice a second, until the form is disposed.
        /// </summary>
        private void MainThread_DoWork()
            {
            // Each pass reports 0, then sleeps 500 ms. After the flag is set, the loop can still
            // take up to about half a second to notice and end.
            while (!main_thread_exit)
                {
                main_thread.ReportProgress(0);
                System.Threading.Thread.Sleep(500);
                }
            }

        private void MainThread_ProgressChanged()
            {

            }

        private void MainThread_RunWorkerCompleted()
            {

            }
        #endregion



        #region Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            tab1_tlp = new System.Windows.Forms.TableLayoutPanel();
            ctrl_ver_page_textbox = new System.Windows.Forms.TextBox();
            button4 = new System.Windows.Forms.Button();
            button3 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            label4 = new System.Windows.Forms.Label();
            dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            label1 = new System.Windows.Forms.Label();
            keywords_checkBox = new System.Windows.Forms.CheckBox();
            checkBox1 = new System.Windows.Forms.CheckBox();
            keywords_textBox = new System.Windows.Forms.TextBox();
            from_dateTimePicker = new System.Windows.Forms.DateTimePicker();
            button1 = new System.Windows.Forms.Button();
            image_list_dgv = new System.Windows.Forms.DataGridView();
            file_date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            file_meta = new System.Windows.Forms.DataGridViewTextBoxColumn();
            checkbox_col = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            panel1 = new System.Windows.Forms.Panel();
            comboBox1 = new System.Windows.Forms.ComboBox();
            button7 = new System.Windows.Forms.Button();
            button6 = new System.Windows.Forms.Button();
            button5 = new System.Windows.Forms.Button();
            tabControl1 = new System.Windows.Forms.TabControl();
            main_tabPage = new System.Windows.Forms.TabPage();
            pb_tabPage = new System.Windows.Forms.TabPage();
            pb_panel = new System.Windows.Forms.Panel();
            pb_margin_textBox = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            pb_padding_textBox = new System.Windows.Forms.TextBox();
            pb_tlp = new System.Windows.Forms.TableLayoutPanel();
            pb_button = new System.Windows.Forms.Button();
            tooltip = new System.Windows.Forms.ToolTip(components);
            tab1_tlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)image_list_dgv).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            panel1.SuspendLayout();
            tabControl1.SuspendLayout();
            main_tabPage.SuspendLayout();
            pb_tabPage.SuspendLayout();
            SuspendLayout();
            // 
            // tab1_tlp
            // 
            tab1_tlp.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            tab1_tlp.ColumnCount = 28;
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tab1_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 151F));
            tab1_tlp.Controls.Add(ctrl_ver_page_textbox, 13, 1);
            tab1_tlp.Controls.Add(button4, 0, 5);
            tab1_tlp.Controls.Add(button3, 9, 2);
            tab1_tlp.Controls.Add(button2, 6, 2);
            tab1_tlp.Controls.Add(label4, 7, 3);
            tab1_tlp.Controls.Add(dateTimePicker1, 8, 3);
            tab1_tlp.Controls.Add(label1, 0, 0);
            tab1_tlp.Controls.Add(keywords_checkBox, 0, 1);
            tab1_tlp.Controls.Add(checkBox1, 0, 2);
            tab1_tlp.Controls.Add(keywords_textBox, 3, 1);
            tab1_tlp.Controls.Add(from_dateTimePicker, 3, 3);
            tab1_tlp.Controls.Add(button1, 3, 2);
            tab1_tlp.Controls.Add(image_list_dgv, 0, 14);
            tab1_tlp.Controls.Add(pictureBox1, 9, 5);
            tab1_tlp.Controls.Add(panel1, 2, 4);
            tab1_tlp.Dock = System.Windows.Forms.DockStyle.Left;
            tab1_tlp.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            tab1_tlp.Location = new System.Drawing.Point(3, 3);
            tab1_tlp.Margin = new System.Windows.Forms.Padding(0);
            tab1_tlp.Name = "tab1_tlp";
            tab1_tlp.RowCount = 18;
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tab1_tlp.Size = new System.Drawing.Size(658, 492);
            tab1_tlp.TabIndex = 0;
            // 
            // ctrl_ver_page_textbox
            // 
            ctrl_ver_page_textbox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tab1_tlp.SetColumnSpan(ctrl_ver_page_textbox, 5);
            ctrl_ver_page_textbox.Dock = System.Windows.Forms.DockStyle.Fill;
            ctrl_ver_page_textbox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            ctrl_ver_page_textbox.Location = new System.Drawing.Point(407, 55);
            ctrl_ver_page_textbox.Multiline = true;
            ctrl_ver_page_textbox.Name = "ctrl_ver_page_textbox";
            ctrl_ver_page_textbox.ReadOnly = true;
            tab1_tlp.SetRowSpan(ctrl_ver_page_textbox, 3);
            ctrl_ver_page_textbox.Size = new System.Drawing.Size(148, 146);
            ctrl_ver_page_textbox.TabIndex = 78;
            ctrl_ver_page_textbox.Text = "Controller version info\r\nWaiting for update...";
            // 
            // button4
            // 
            tab1_tlp.SetColumnSpan(button4, 3);
            button4.Dock = System.Windows.Forms.DockStyle.Fill;
            button4.Location = new System.Drawing.Point(4, 261);
            button4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(86, 1);
            button4.TabIndex = 13;
            button4.Text = "Update List";
            button4.UseVisualStyleBackColor = true;
            button4.Click += button4_Click;
            // 
            // button3
            // 
            tab1_tlp.SetColumnSpan(button3, 3);
            button3.Dock = System.Windows.Forms.DockStyle.Fill;
            button3.Location = new System.Drawing.Point(283, 107);
            button3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(86, 42);
            button3.TabIndex = 11;
            button3.Text = "Last 10 days";
            button3.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            tab1_tlp.SetColumnSpan(button2, 3);
            button2.Dock = System.Windows.Forms.DockStyle.Fill;
            button2.Location = new System.Drawing.Point(190, 107);
            button2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(86, 42);
            button2.TabIndex = 10;
            button2.Text = "Last 5 days";
            button2.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = System.Windows.Forms.DockStyle.Fill;
            label4.Location = new System.Drawing.Point(221, 158);
            label4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(24, 42);
            label4.TabIndex = 8;
            label4.Text = "to";
            label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePicker1
            // 
            tab1_tlp.SetColumnSpan(dateTimePicker1, 4);
            dateTimePicker1.Dock = System.Windows.Forms.DockStyle.Fill;
            dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dateTimePicker1.Location = new System.Drawing.Point(252, 158);
            dateTimePicker1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            dateTimePicker1.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            dateTimePicker1.MinDate = new System.DateTime(2024, 1, 1, 0, 0, 0, 0);
            dateTimePicker1.Name = "dateTimePicker1";
            dateTimePicker1.Size = new System.Drawing.Size(117, 22);
            dateTimePicker1.TabIndex = 7;
            // 
            // label1
            // 
            label1.AutoSize = true;
            tab1_tlp.SetColumnSpan(label1, 2);
            label1.Dock = System.Windows.Forms.DockStyle.Fill;
            label1.Location = new System.Drawing.Point(2, 5);
            label1.Margin = new System.Windows.Forms.Padding(1, 4, 3, 4);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(57, 42);
            label1.TabIndex = 0;
            label1.Text = "Filters";
            label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // keywords_checkBox
            // 
            keywords_checkBox.AutoSize = true;
            tab1_tlp.SetColumnSpan(keywords_checkBox, 3);
            keywords_checkBox.Dock = System.Windows.Forms.DockStyle.Fill;
            keywords_checkBox.Location = new System.Drawing.Point(4, 56);
            keywords_checkBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            keywords_checkBox.Name = "keywords_checkBox";
            keywords_checkBox.Size = new System.Drawing.Size(86, 42);
            keywords_checkBox.TabIndex = 1;
            keywords_checkBox.Text = "Keywords";
            keywords_checkBox.UseVisualStyleBackColor = true;
            keywords_checkBox.CheckedChanged += keywords_checkBox_CheckedChanged;
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            tab1_tlp.SetColumnSpan(checkBox1, 3);
            checkBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            checkBox1.Location = new System.Drawing.Point(4, 107);
            checkBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            checkBox1.Name = "checkBox1";
            tab1_tlp.SetRowSpan(checkBox1, 2);
            checkBox1.Size = new System.Drawing.Size(86, 93);
            checkBox1.TabIndex = 2;
            checkBox1.Text = "Date";
            checkBox1.UseVisualStyleBackColor = true;
            // 
            // keywords_textBox
            // 
            keywords_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            tab1_tlp.SetColumnSpan(keywords_textBox, 9);
            keywords_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            keywords_textBox.Location = new System.Drawing.Point(97, 56);
            keywords_textBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            keywords_textBox.MaxLength = 40;
            keywords_textBox.Name = "keywords_textBox";
            keywords_textBox.Size = new System.Drawing.Size(272, 22);
            keywords_textBox.TabIndex = 5;
            keywords_textBox.Text = "The Quick Brown Fox 201234567890";
            // 
            // from_dateTimePicker
            // 
            tab1_tlp.SetColumnSpan(from_dateTimePicker, 4);
            from_dateTimePicker.CustomFormat = "dd/MM/yyyy";
            from_dateTimePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            from_dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            from_dateTimePicker.Location = new System.Drawing.Point(97, 158);
            from_dateTimePicker.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            from_dateTimePicker.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
            from_dateTimePicker.MinDate = new System.DateTime(2024, 1, 1, 0, 0, 0, 0);
            from_dateTimePicker.Name = "from_dateTimePicker";
            from_dateTimePicker.Size = new System.Drawing.Size(117, 22);
            from_dateTimePicker.TabIndex = 6;
            // 
            // button1
            // 
            tab1_tlp.SetColumnSpan(button1, 2);
            button1.Dock = System.Windows.Forms.DockStyle.Fill;
            button1.Location = new System.Drawing.Point(97, 107);
            button1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(55, 42);
            button1.TabIndex = 9;
            button1.Text = "Today";
            button1.UseVisualStyleBackColor = true;
            // 
            // image_list_dgv
            // 
            image_list_dgv.AllowUserToAddRows = false;
            image_list_dgv.AllowUserToDeleteRows = false;
            image_list_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            image_list_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { file_date, file_meta, checkbox_col });
            tab1_tlp.SetColumnSpan(image_list_dgv, 19);
            image_list_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            image_list_dgv.Location = new System.Drawing.Point(4, 458);
            image_list_dgv.Name = "image_list_dgv";
            image_list_dgv.ReadOnly = true;
            image_list_dgv.RowHeadersVisible = false;
            image_list_dgv.Size = new System.Drawing.Size(582, 14);
            image_list_dgv.TabIndex = 12;
            // 
            // file_date
            // 
            file_date.HeaderText = "Date";
            file_date.Name = "file_date";
            file_date.ReadOnly = true;
            file_date.Width = 150;
            // 
            // file_meta
            // 
            file_meta.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            file_meta.HeaderText = "Meta Data";
            file_meta.Name = "file_meta";
            file_meta.ReadOnly = true;
            // 
            // checkbox_col
            // 
            checkbox_col.HeaderText = "Checkbox_Col";
            checkbox_col.Name = "checkbox_col";
            checkbox_col.ReadOnly = true;
            // 
            // pictureBox1
            // 
            pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            pictureBox1.Location = new System.Drawing.Point(281, 258);
            pictureBox1.Margin = new System.Windows.Forms.Padding(1, 1, 0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(29, 8);
            pictureBox1.TabIndex = 14;
            pictureBox1.TabStop = false;
            pictureBox1.Click += pictureBox1_Click;
            // 
            // panel1
            // 
            tab1_tlp.SetColumnSpan(panel1, 15);
            panel1.Controls.Add(comboBox1);
            panel1.Controls.Add(button7);
            panel1.Controls.Add(button6);
            panel1.Controls.Add(button5);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(66, 208);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(458, 45);
            panel1.TabIndex = 79;
            // 
            // comboBox1
            // 
            comboBox1.FormattingEnabled = true;
            comboBox1.Location = new System.Drawing.Point(172, 11);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new System.Drawing.Size(251, 22);
            comboBox1.TabIndex = 6;
            // 
            // button7
            // 
            button7.Location = new System.Drawing.Point(191, 11);
            button7.Name = "button7";
            button7.Size = new System.Drawing.Size(75, 23);
            button7.TabIndex = 5;
            button7.Text = "button7";
            button7.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            button6.Location = new System.Drawing.Point(99, 11);
            button6.Name = "button6";
            button6.Size = new System.Drawing.Size(75, 23);
            button6.TabIndex = 4;
            button6.Text = "button6";
            button6.UseVisualStyleBackColor = true;
            // 
            // button5
            // 
            button5.Location = new System.Drawing.Point(9, 11);
            button5.Name = "button5";
            button5.Size = new System.Drawing.Size(75, 23);
            button5.TabIndex = 3;
            button5.Text = "button5";
            button5.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(main_tabPage);
            tabControl1.Controls.Add(pb_tabPage);
            tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(3, 4);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(941, 525);
            tabControl1.TabIndex = 1;
            // 
            // main_tabPage
            // 
            main_tabPage.Controls.Add(tab1_tlp);
            main_tabPage.Location = new System.Drawing.Point(4, 23);
            main_tabPage.Name = "main_tabPage";
            main_tabPage.Padding = new System.Windows.Forms.Padding(3);
            main_tabPage.Size = new System.Drawing.Size(933, 498);
            main_tabPage.TabIndex = 0;
            main_tabPage.Text = "tabPage1";
            main_tabPage.UseVisualStyleBackColor = true;
            // 
            // pb_tabPage
            // 
            pb_tabPage.Controls.Add(pb_panel);
            pb_tabPage.Controls.Add(pb_margin_textBox);
            pb_tabPage.Controls.Add(label3);
            pb_tabPage.Controls.Add(label2);
            pb_tabPage.Controls.Add(pb_padding_textBox);
            pb_tabPage.Controls.Add(pb_tlp);
            pb_tabPage.Controls.Add(pb_button);
            pb_tabPage.Location = new System.Drawing.Point(4, 23);
            pb_tabPage.Name = "pb_tabPage";
            pb_tabPage.Padding = new System.Windows.Forms.Padding(3);
            pb_tabPage.Size = new System.Drawing.Size(933, 650);
            pb_tabPage.TabIndex = 1;
            pb_tabPage.Text = "tabPage2";
            pb_tabPage.UseVisualStyleBackColor = true;
            // 
            // pb_panel
            // 
            pb_panel.Location = new System.Drawing.Point(23, 178);
            pb_panel.Name = "pb_panel";
            pb_panel.Size = new System.Drawing.Size(200, 100);
            pb_panel.TabIndex = 6;
            // 
            // pb_margin_textBox
            // 
            pb_margin_textBox.Location = new System.Drawing.Point(20, 89);
            pb_margin_textBox.Name = "pb_margin_textBox";
            pb_margin_textBox.Size = new System.Drawing.Size(194, 22);
            pb_margin_textBox.TabIndex = 5;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(20, 72);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(92, 14);
            label3.TabIndex = 4;
            label3.Text = "Margin (x,x,x,x)";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(20, 12);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(100, 14);
            label2.TabIndex = 3;
            label2.Text = "Padding (x,x,x,x)";
            // 
            // pb_padding_textBox
            // 
            pb_padding_textBox.Location = new System.Drawing.Point(20, 31);
            pb_padding_textBox.Name = "pb_padding_textBox";
            pb_padding_textBox.Size = new System.Drawing.Size(194, 22);
            pb_padding_textBox.TabIndex = 2;
            // 
            // pb_tlp
            // 
            pb_tlp.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            pb_tlp.ColumnCount = 6;
            pb_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 168F));
            pb_tlp.Location = new System.Drawing.Point(295, 200);
            pb_tlp.Name = "pb_tlp";
            pb_tlp.RowCount = 4;
            pb_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            pb_tlp.Size = new System.Drawing.Size(413, 296);
            pb_tlp.TabIndex = 1;
            // 
            // pb_button
            // 
            pb_button.Location = new System.Drawing.Point(23, 117);
            pb_button.Name = "pb_button";
            pb_button.Size = new System.Drawing.Size(140, 23);
            pb_button.TabIndex = 0;
            pb_button.Text = "Create Picturebox";
            pb_button.UseVisualStyleBackColor = true;
            pb_button.Click += Any_Button_Click;
            // 
            // TestForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            CausesValidation = false;
            ClientSize = new System.Drawing.Size(947, 533);
            Controls.Add(tabControl1);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            Location = new System.Drawing.Point(1500, 0);
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(2000, 2000);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(16, 39);
            Name = "TestForm";
            Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            ShowIcon = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            TopMost = true;
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(TestForm_FormClosing);
            SizeChanged += TestForm_SizeChanged;
            tab1_tlp.ResumeLayout(false);
            tab1_tlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)image_list_dgv).EndInit();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            panel1.ResumeLayout(false);
            tabControl1.ResumeLayout(false);
            main_tabPage.ResumeLayout(false);
            pb_tabPage.ResumeLayout(false);
            pb_tabPage.PerformLayout();
            ResumeLayout(false);
        }

        #endregion


        #region -- UI Events --

        private void back_button_Click(object sender, EventArgs e)
            {


            }

        private void next_button_Click(object sender, EventArgs e)
            {

            }

        private void TestForm_FormClosing(object sender, FormClosingEventArgs e)
            {

            }

        private void text_box_MouseMove(object sender, MouseEventArgs e)
            {

            }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
            {

            }

        private void text_box_dgv_SelectionChanged(object sender, EventArgs e)
            {

            }

        private void text_box_dgv_Validated(object sender, EventArgs e)
            {

            }

        private void text_box_dgv_RowHeightChanged(object sender, DataGridViewRowEventArgs e)
            {

            }

        /// <summary>
        /// The title shows the outer form size less fixed offsets. For example, a form of 963 wide
        /// by 572 high gives "H:563,W:948", from 572 - 9 and 963 - 15.
        /// </summary>
        private void TestForm_SizeChanged(object sender, EventArgs e)
            {
            this.Text = "H:" + (this.Size.Height - 9) + ",W:" + (this.Size.Width - 15);
            return;
            }

        private void main_tableLayoutPanel_Paint(object sender, PaintEventArgs e)
            {

            }

        private void label1_Click(object sender, EventArgs e)
            {

            }

        private void cfg_save_button_Click(object sender, EventArgs e)
            {

            }

        /// <summary>
        /// Because of the post-increment, the text holds the value before it goes up by one, so
        /// repeated clicks log consecutive numbers.
        /// </summary>
        private void status_log_button_Click(object sender, EventArgs e)
            {
            // test code
            status_log.Add("This is log entry number " + fh++);
            return;
            }

        private void keywords_checkBox_CheckedChanged(object sender, EventArgs e)
            {

            }



        private void button4_Click(object sender, EventArgs e)
            {

            }

        private void pictureBox1_Click(object sender, EventArgs e)
            {

            }


        // routines for picture box testing

        private void Any_Button_Click(object sender, EventArgs e)
            {
            // Comparing sender lets one handler serve several buttons. Any other sender falls
            // through and nothing happens.
            if (sender == pb_button)
                {
                // pb1 takes pb_tlp as its container, along with integer arguments, so it is laid
                // out by the table panel's grid rather than by coordinates.
                pb1 = new Custom_PictureBox("VELMERIX_MSVS_Library",
                                             "tick_green_circle_100x100",
                                             pb_tlp,
                                             0,
                                             0,
                                             1,
                                             1,
                                             1);


                // pb2 is built from the same two strings as pb1 but goes into pb_panel at (10,10)
                // with a size of 50x50, placed by explicit point and size.
                pb2 = new Custom_PictureBox("VELMERIX_MSVS_Library",
                                             "tick_green_circle_100x100",
                                             pb_panel,
                                             new Point(10,10),
                                             new Size(50,50));

                }
            }

        #endregion

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
            {
            // disposing is true for an explicit Dispose call. Only then is it valid to touch
            // managed objects, so the config save and the worker and object disposal run only on
            // this path.
            if (disposing)
                {
                try
                    {
                    ReleaseResources();
                    }
                finally
                    {
                    // finally makes sure the base form still releases its handle and its controls
                    // even if ReleaseResources throws, for example while saving the config file.
                    base.Dispose(true);
                    }
                }
            else
                {
                // On the finalizer path, managed fields may already have been finalized, so only
                // the base cleanup runs and nothing is saved.
                base.Dispose(false);
                }
            }

    }

    }
