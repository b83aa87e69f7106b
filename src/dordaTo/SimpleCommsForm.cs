/*
 * Sends text command lines out of a serial port and shows each reply next to the line that asked
 * for it. Line_Get turns a grid row into a SimpleCommsData_Item; Line_Send sets the driver's
 * terminator and timeouts from the row's line end, loads and triggers the send, records the item
 * in tx_item and starts reply_timer. Each 50 ms tick checks the driver; once it is no longer BUSY,
 * the tick strips the line end from the received text, writes it into the row's Reply cell and
 * clears tx_item, which frees the next send. Config_Load and Config_Save keep the rows in the
 * config file, and driver callbacks refresh the port label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

//---------------------------------------
namespace dordaTo
{
    /// <summary>
    /// Simple Comms (tool 8200): a serial terminal over SerialDriver. Each row of the grid is a
    /// command line, a command and its parameter with the line end it goes out with; the user types a
    /// line or picks a kept one, clicks Send and sees the reply in the row. The lines are kept in the
    /// config text block "Command Lines", one "End,Cmd,Parm" line a row, e.g. "CR+LF,ECHO,hello".
    /// </summary>
    public partial class SimpleCommsForm : Form
    {
        //--------------------------------
        // System Variables
        //--------------------------------
        private StatusLog           status_log;

        /// <summary>
        /// Window title, and the name given to the status log, the driver and the config file.
        /// </summary>
        string                      tool_name_full;
        private ConfigFile          cfg_file;
        private Utils               utils;
        private DGV                 dgv;
        /// <summary>
        /// Its Status() is what reply_timer checks; its callbacks refresh the port label.
        /// </summary>
        private SerialDriver        serial_driver;

        /// <summary>
        /// The line whose reply is awaited, null when none. The driver runs one transfer at a time.
        /// </summary>
        private SimpleCommsData_Item tx_item;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button   port_button;
        private System.Windows.Forms.Button   port_log_button;
        private System.Windows.Forms.Button   status_log_button;
        private System.Windows.Forms.Label    port_info_label;
        private DataGridView                  lines_dgv;
        /// <summary>
        /// Runs only between a send and the handling of its reply, ticking every 50 ms.
        /// </summary>
        private System.Windows.Forms.Timer    reply_timer;

        private System.ComponentModel.IContainer components;

        // Line ends, by control_type: the line goes out with its end, and the reply is complete when it
        // ends the same way (with None, when no more characters come)
        private static readonly string[] LINE_END_NAMES = { "None", "CR", "LF", "CR+LF" };
        /// <summary>
        /// Same order as LINE_END_NAMES, and one control_type indexes both, e.g. 3 is "CR+LF" and
        /// "\r\n".
        /// </summary>
        private static readonly string[] LINE_END_CHARS = { "", "\r", "\n", "\r\n" };
        /// <summary>
        /// Index 3, CR+LF: given to new rows, to unknown names read from the config, and to unknown
        /// End cells in Line_Get.
        /// </summary>
        private const int LINE_END_DEFAULT      = 3;

        /// <summary>
        /// Passed to Rx_Timeouts on every send, in milliseconds.
        /// </summary>
        private const int REPLY_TIMEOUT_MS      = 1000;
        private const int REPLY_CHAR_TIMEOUT_MS = 200;

        /// <summary>
        /// Column indexes in the order InitializeComponent adds the columns; a change to one needs
        /// the same change to the other.
        /// </summary>
        private const int COL_CMD               = 0;
        private const int COL_PARM              = 1;
        private const int COL_END               = 2;
        private const int COL_SEND              = 3;
        private const int COL_REPLY             = 4;

        /// <summary>
        /// Name of the config text block that holds the command lines, one per row.
        /// </summary>
        private const string CFG_LINES          = "Command Lines";


        //--------------------------------
        /// <summary>
        /// Form constructor
        /// </summary>
        //--------------------------------
        public SimpleCommsForm(GlobalStruct global_struct)
        {
            // Controls first: Constructor fills the port label, and Config_Load adds rows to the
            // grid.
            InitializeComponent();
            Constructor(global_struct);
        }

        //--------------------------------
        /// <summary>
        /// GUI Element destructor
        /// </summary>
        //--------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // In try so base.Dispose still runs if Destructor throws.
                try
                {
                    Destructor();
                    if (components != null)
                    {
                        components.Dispose();
                    }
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
        }

        //--------------------------------
        /// <summary>
        /// System Constructor - Init function for controls
        /// </summary>
        //--------------------------------
        void Constructor(GlobalStruct global_struct)
        {
            tool_name_full        = global_struct.tool_name_full;
            this.Text             = tool_name_full;

            utils                 = new Utils();
            dgv                   = new DGV();

            status_log            = new StatusLog(tool_name_full, 1000);
            status_log.Add("Simple Comms Startup");

            // Lines go out whole, without the driver's start and character delays
            serial_driver         = new SerialDriver(tool_name_full, true);
            serial_driver.Txstartdelay_Write(0);
            serial_driver.Txchardelay_Write(0);
            // Port changes come back through CallBacks_From_Children.
            serial_driver.callback_to_parent.add_EventHandler(CallBacks_From_Children);

            cfg_file              = new ConfigFile(tool_name_full);
            // Rows are added here, after InitializeComponent has created the grid's columns.
            Config_Load();

            // Shows the port state at start, before any callback has arrived.
            PortInfoLabel_Update();

            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(lines_dgv);

            utils.AutoScale_Form(this);
        }

        //--------------------------------
        /// <summary>
        /// System Destructor - Cleanup function for controls
        /// </summary>
        //--------------------------------
        void Destructor()
        {
            // No reply is shown once the form goes
            reply_timer.Stop();

            // Reads the grid rows, so it runs before the controls are disposed and before cfg_file
            // is disposed below.
            Config_Save();

            if (cfg_file != null)
                cfg_file.Dispose();

            // Closes the port
            if (serial_driver != null)
                serial_driver.Dispose();

            if (status_log != null)
                status_log.Dispose();

            if (utils != null)
                utils.Dispose();

            if (dgv != null)
                dgv.Dispose();
        }

        //--------------------------------
        /// <summary>
        /// Load config variables: the form and the command lines
        /// </summary>
        //--------------------------------
        private void Config_Load()
        {
            cfg_file.ReadKeysForm(this);

            // A null result leaves the grid empty.
            string[] lines = cfg_file.ReadTextLines(CFG_LINES);
            if (lines == null)
                return;

            foreach (string line in lines)
            {
                // End, Cmd, Parm: the parm may hold commas itself
                string[] parts = line.Split(new char[] { ',' }, 3);
                // Lines with fewer than two commas are skipped.
                if (parts.Length == 3)
                {
                    // Array.IndexOf gives -1 for a name not in LINE_END_NAMES, e.g. "CRLF", which
                    // then becomes CR+LF.
                    int end = Array.IndexOf(LINE_END_NAMES, parts[0]);
                    // Cells go in grid column order, Cmd, Parm and End; Send and Reply stay empty.
                    dgv.Row_AddorInsert(lines_dgv, -1, new object[] { parts[1], parts[2], LINE_END_NAMES[(end < 0) ? LINE_END_DEFAULT : end] });
                }
            }
        }

        //--------------------------------
        /// <summary>
        /// save config variables: the form and the rows that hold a command
        /// </summary>
        //--------------------------------
        private void Config_Save()
        {
            List<string> lines = new List<string>();

            cfg_file.WriteKeysForm(this);
            cfg_file.SaveToFile();

            foreach (DataGridViewRow row in lines_dgv.Rows)
            {
                // The blank new row at the end of the grid is left out.
                if (row.IsNewRow == false)
                {
                    SimpleCommsData_Item item = Line_Get(row.Index);
                    // A row with a parm but no command is not kept. Example: cmd "ECHO", parm
                    // "a,b", end CR+LF saves as "CR+LF,ECHO,a,b", which Config_Load splits back
                    // into three parts.
                    if (item.cmd.Length != 0)
                        lines.Add(LINE_END_NAMES[item.control_type] + "," + item.cmd + "," + item.cmd_parm);
                }
            }
            cfg_file.WriteTextLines(CFG_LINES, lines.ToArray());
        }

        //--------------------------------
        /// <summary>
        /// The command line of a grid row; an unknown end is taken as CR+LF
        /// </summary>
        //--------------------------------
        private SimpleCommsData_Item Line_Get(int row)
        {
            SimpleCommsData_Item item = new SimpleCommsData_Item();
            DataGridViewRow dgv_row   = lines_dgv.Rows[row];

            item.row_index            = row;
            // Convert.ToString gives an empty string for a null cell value, so an empty cell
            // yields an empty cmd rather than null.
            item.cmd                  = Convert.ToString(dgv_row.Cells[COL_CMD].Value).Trim();
            item.cmd_parm             = Convert.ToString(dgv_row.Cells[COL_PARM].Value).Trim();
            // An empty End cell also gives -1 and falls back to CR+LF.
            item.control_type         = Array.IndexOf(LINE_END_NAMES, Convert.ToString(dgv_row.Cells[COL_END].Value));
            if (item.control_type < 0)
                item.control_type     = LINE_END_DEFAULT;
            // The line as it goes out, before its end: "ECHO hello", or "VER" with no parm
            item.line                 = (item.cmd_parm.Length == 0) ? item.cmd : item.cmd + " " + item.cmd_parm;

            return item;
        }

        //--------------------------------
        /// <summary>
        /// Sends a row's line and starts the wait for its reply. When the driver cannot open the port,
        /// the row shows the driver's port info, which says so.
        /// </summary>
        //--------------------------------
        private void Line_Send(int row)
        {
            // One line at a time
            if (tx_item != null)
                return;

            // Commits an edit in progress so the line sent is what the user has typed, not the
            // cell's previous value.
            lines_dgv.EndEdit();
            SimpleCommsData_Item item = Line_Get(row);
            // A row with neither command nor parameter, such as the blank new row, sends nothing.
            if (item.line.Length == 0)
                return;

            status_log.Add("Send : " + item.line + " (" + LINE_END_NAMES[item.control_type] + ")");

            // Tx_Mode opens the port if needed
            if (serial_driver.Tx_Mode() == false)
            {
                status_log.Add("Port NOT open");
                // The "+f" marker is removed for the cell, and the red colour shows the port did
                // not open.
                Reply_Set(item, serial_driver.Basic_Port_Info().Replace("+f", ""), Color.Red);
                return;
            }

            // Set before Tx_Trigger so the reply is matched against this row's line end.
            serial_driver.Rx_Terminator(LINE_END_CHARS[item.control_type], 1);
            serial_driver.Rx_Timeouts(REPLY_TIMEOUT_MS, REPLY_CHAR_TIMEOUT_MS);
            // E.g. "ECHO hello" with CR+LF goes out as "ECHO hello\r\n".
            serial_driver.Tx_Load(item.line + LINE_END_CHARS[item.control_type]);
            serial_driver.Tx_Trigger();

            // Set only once a send is triggered; from here Line_Send refuses new lines until the
            // tick clears it.
            tx_item = item;
            // "..." marks the row as waiting until the tick replaces it.
            Reply_Set(item, "...", Color.Black);
            reply_timer.Start();
        }

        //--------------------------------
        /// <summary>
        /// Shows the reply once the driver has finished: the text before the line end, red when the
        /// driver failed (no line end in time) or nothing came
        /// </summary>
        //--------------------------------
        private void reply_timer_Tick(object sender, EventArgs e)
        {
            // The driver is still busy; the next tick, 50 ms later, looks again.
            if (serial_driver.Status() == SD_STATUS.BUSY)
                return;

            // Stopped before the reply is handled, so no later tick handles the same reply.
            reply_timer.Stop();

            string reply  = serial_driver.Rx_GetDataAs_SysStr();
            string end    = LINE_END_CHARS[tx_item.control_type];
            // E.g. "OK\r\n" with CR+LF shows as "OK"; with None the end is empty and nothing is
            // stripped.
            if ((end.Length != 0) && reply.EndsWith(end))
                reply     = reply.Substring(0, reply.Length - end.Length);

            status_log.Add("Reply : " + reply);

            // Empty text shows as "No reply" in red whatever the status; other text is black only
            // when the driver reports SUCCESS.
            if (reply.Length == 0)
                Reply_Set(tx_item, "No reply", Color.Red);
            else if (serial_driver.Status() == SD_STATUS.SUCCESS)
                Reply_Set(tx_item, reply, Color.Black);
            else
                Reply_Set(tx_item, reply, Color.Red);

            // Frees Line_Send for the next line.
            tx_item = null;
        }

        //--------------------------------
        private void Reply_Set(SimpleCommsData_Item item, string reply, Color forecolor)
        {
            // The row may have been deleted while the reply was awaited
            if (item.row_index >= lines_dgv.RowCount)
                return;

            // Writes the text and then its colour into the row's Reply cell.
            dgv.Cell_Set_Single(lines_dgv, reply, item.row_index, COL_REPLY);
            dgv.Cell_Set_SingleForecolor(lines_dgv, item.row_index, COL_REPLY, forecolor);
        }

        //--------------------------------
        /// <summary>
        /// The driver's port info; its "+f" marker turns the label red
        /// </summary>
        //--------------------------------
        private void PortInfoLabel_Update()
        {
            string port_info = serial_driver.Basic_Port_Info();

            // The marker is taken out of the text before it is shown.
            if (port_info.Contains("+f"))
            {
                port_info = port_info.Replace("+f", "");
                port_info_label.ForeColor = Color.Red;
            }
            else
            {
                port_info_label.ForeColor = Color.Black;
            }
            port_info_label.Text = port_info;
        }

        //--------------------------------
        /// <summary>
        /// Callbacks from the serial driver: port changes, which may come from another thread
        /// </summary>
        //--------------------------------
        public void CallBacks_From_Children(object obj)
        {
            // Controls may be touched only on the UI thread, so from another thread the update is
            // posted with BeginInvoke, which does not wait for it.
            if (InvokeRequired == true)
                BeginInvoke(new MethodInvoker(PortInfoLabel_Update));
            else
                PortInfoLabel_Update();
        }

        //------------------------------------
        // User interaction
        //------------------------------------
        private void lines_dgv_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 is the header row; only clicks in the Send button column send.
            if ((e.ColumnIndex == COL_SEND) && (e.RowIndex >= 0))
                Line_Send(e.RowIndex);
        }

        //--------------------------------
        private void lines_dgv_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            // New rows start with the End combo set to CR+LF.
            e.Row.Cells[COL_END].Value = LINE_END_NAMES[LINE_END_DEFAULT];
        }

        //--------------------------------
        private void port_button_Click(object sender, EventArgs e)
        {
            serial_driver.Gui_Show();
        }

        //--------------------------------
        private void port_log_button_Click(object sender, EventArgs e)
        {
            serial_driver.Gui_Show_Log();
        }

        //--------------------------------
        private void status_log_button_Click(object sender, EventArgs e)
        {
            status_log.Gui_Show();
        }

        //--------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.port_button = new System.Windows.Forms.Button();
            this.port_log_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.port_info_label = new System.Windows.Forms.Label();
            this.lines_dgv = new System.Windows.Forms.DataGridView();
            this.reply_timer = new System.Windows.Forms.Timer(this.components);
            DataGridViewComboBoxColumn end_column = new DataGridViewComboBoxColumn();
            DataGridViewButtonColumn send_column = new DataGridViewButtonColumn();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lines_dgv)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.port_button, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.port_log_button, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.status_log_button, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.port_info_label, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.lines_dgv, 0, 1);
            this.tableLayoutPanel.SetColumnSpan(this.lines_dgv, 4);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            //
            // port_button
            //
            this.port_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_button.Name = "port_button";
            this.port_button.Text = "Port Settings";
            this.port_button.Click += new System.EventHandler(this.port_button_Click);
            //
            // port_log_button
            //
            this.port_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_log_button.Name = "port_log_button";
            this.port_log_button.Text = "Port Log";
            this.port_log_button.Click += new System.EventHandler(this.port_log_button_Click);
            //
            // status_log_button
            //
            this.status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Text = "Log";
            this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click);
            //
            // port_info_label
            //
            this.port_info_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_info_label.Name = "port_info_label";
            this.port_info_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lines_dgv
            //
            end_column.Name = "End";
            end_column.Items.AddRange(LINE_END_NAMES);
            end_column.Width = 70;
            send_column.Name = "Send";
            send_column.Text = "Send";
            send_column.UseColumnTextForButtonValue = true;
            send_column.Width = 60;
            this.lines_dgv.Columns.Add("Cmd", "Cmd");
            this.lines_dgv.Columns.Add("Parm", "Parm");
            this.lines_dgv.Columns.Add(end_column);
            this.lines_dgv.Columns.Add(send_column);
            this.lines_dgv.Columns.Add("Reply", "Reply");
            this.lines_dgv.Columns[COL_CMD].Width = 120;
            this.lines_dgv.Columns[COL_PARM].Width = 200;
            this.lines_dgv.Columns[COL_REPLY].ReadOnly = true;
            this.lines_dgv.Columns[COL_REPLY].AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.lines_dgv.AllowUserToAddRows = true;
            this.lines_dgv.AllowUserToDeleteRows = true;
            this.lines_dgv.RowHeadersWidth = 24;
            this.lines_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lines_dgv.Name = "lines_dgv";
            this.lines_dgv.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.lines_dgv_CellContentClick);
            this.lines_dgv.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.lines_dgv_DefaultValuesNeeded);
            //
            // reply_timer
            //
            this.reply_timer.Interval = 50;
            this.reply_timer.Tick += new System.EventHandler(this.reply_timer_Tick);
            //
            // SimpleCommsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(800, 400);
            this.MinimumSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "SimpleCommsForm";
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lines_dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
