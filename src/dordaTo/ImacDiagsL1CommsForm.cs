/*
 * Captures the iMAC L1 bus from a serial driver's maintenance mode, decodes every 160-symbol
 * packet into its fields, and shows the packets in a grid beside a running summary. Records travel
 * from the driver's worker thread to CallBacks_From_Children, which decodes each with L1_Decode
 * and puts it on the locked l1_rx_queue, then queues a single L1_Data_Show on the UI thread.
 * L1_Data_Show moves the queued packets into l1_packets, updates module_data and the summary
 * counts, and adds grid rows for the current view. One table of L1_Item_Ctrl columns drives both
 * the decoding and the grid columns. Capture_Start clears all captured state before the driver
 * starts, and Destructor saves the config before anything is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

//---------------------------------------
namespace dordaTo
{
    /// <summary>
    /// iMAC L1 Communications (tool 1805): captures the iMAC L1 bus from the controller's maintenance
    /// port with SerialDriver's L1 maintenance mode. Each record the driver completes becomes an
    /// ImacL1CommsData, decoded here and listed in a grid whose columns are the symbol slices of the
    /// chosen RawView, while a summary counts the packets, the errors and the modules seen.
    /// </summary>
    public partial class ImacDiagsL1CommsForm : Form
    {
        //--------------------------------
        // System Variables
        //--------------------------------
        private StatusLog           status_log;

        /// <summary>
        /// Used as the form title and handed to the status log, the serial driver and the config
        /// file when they are created.
        /// </summary>
        string                      tool_name_full;
        /// <summary>
        /// Created in Constructor just before Config_Load; Destructor saves through it and then
        /// disposes it.
        /// </summary>
        private ConfigFile          cfg_file;
        private Utils               utils;
        /// <summary>
        /// Helper for the cell, row and column operations on both l1_dgv and summary_dgv.
        /// </summary>
        private DGV                 dgv;
        /// <summary>
        /// Owns the port and the capture worker; its callbacks all arrive at
        /// CallBacks_From_Children.
        /// </summary>
        private SerialDriver        serial_driver;

        /// <summary>
        /// Every shown packet in arrival order, touched only on the UI thread. Run_Raw replays it
        /// when the view changes, and L1_Reset clears it.
        /// </summary>
        private List<ImacL1CommsData>       l1_packets;
        /// <summary>
        /// Packets decoded on the driver's worker thread and not yet shown; locked whenever touched.
        /// </summary>
        private List<ImacL1CommsData>       l1_rx_queue;
        /// <summary>
        /// Set while a L1_Data_Show is queued on the UI thread. The worker raises L1_DATA_READY on
        /// every 10 ms pass while records wait, and only one show is queued at a time.
        /// </summary>
        private volatile bool               l1_data_pending;
        /// <summary>
        /// Keyed by module address: a data poll gives block * 4 + i, and a roll call gives its addr
        /// field.
        /// </summary>
        private Dictionary<int, Module_Data> module_data;
        /// <summary>
        /// Indexed by each Summary_Table_Ctrl's row number; Summary_Reset replaces the array.
        /// </summary>
        private int[]                       summary_values;
        /// <summary>
        /// Set from the combo box index, so the enum's order must match the names added from
        /// Enum.GetNames.
        /// </summary>
        private RawView                     raw_view;
        /// <summary>
        /// True only when the port opened on Start; it sets the run/stop text and whether Port
        /// Settings can be used.
        /// </summary>
        private bool                        capture_running;

        /// <summary>
        /// Laid out by InitializeComponent: row 0 holds the buttons and view selector, row 1 the
        /// port info, and row 2 the packet grid beside the summary.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Button   port_button;
        private System.Windows.Forms.Button   run_stop_button;
        private System.Windows.Forms.Button   port_log_button;
        private System.Windows.Forms.Button   status_log_button;
        private System.Windows.Forms.Label    raw_view_label;
        private System.Windows.Forms.ComboBox raw_view_comboBox;
        private System.Windows.Forms.Label    port_info_label;
        private DataGridView                  l1_dgv;
        private DataGridView                  summary_dgv;

        /// <summary>
        /// Disposed in Dispose after Destructor has run.
        /// </summary>
        private System.ComponentModel.IContainer components;

        //--------------------------------
        // L1 packet layout
        //--------------------------------
        // The maintenance port passes each packet on as a "_" boundary followed by one symbol per bit,
        // "0" or "1", most significant bit first. A packet is a frame of 160 symbols: sync AA, CR
        // (calendar revision), command, sequence, SCCT, channel error and channel OK counts, 96
        // symbols of payload (zero filled) and the end 55. The columns below name each field once, by
        // its symbol position in the frame, and L1_Decode reads the fields through the same columns.
        private const int L1_PACKET_SYMBOLS         = 160;
        /// <summary>
        /// Compared against the first 8 symbols. As an SByte it is negative, so L1_Decode compares
        /// it through an unchecked cast.
        /// </summary>
        private const int L1_SYNC                   = 0xAA;
        /// <summary>
        /// 0x55 fits a positive SByte, so the decoded end byte is compared with it directly.
        /// </summary>
        private const int L1_EOL                    = 0x55;

        // Commands, numbered as the master's command block numbers them (IMM_Rc_Rdsn_Wrsn_Ctrl: 1 roll
        // call reset, 2 roll call next, 8 read S/N, 16 write S/N); the data poll, which has no number
        // there, is 4.
        private const int L1_CMD_ROLLCALL_RESET     = 1;
        private const int L1_CMD_ROLLCALL           = 2;
        private const int L1_CMD_DATAPOLL           = 4;
        private const int L1_CMD_READ_SN            = 8;
        /// <summary>
        /// L1_Decode's switch and L1_Packet_Name use these numbers. Any other command still gets
        /// its header decoded and is named Unknown.
        /// </summary>
        private const int L1_CMD_WRITE_SN           = 16;

        // A data poll answers for one block of 4 module addresses, e.g. block 1 holds addresses 4 to 7.
        private const int L1_BLOCK_MODULES          = 4;

        /// <summary>
        /// Each column gives its view, its grid heading, its first symbol, its symbol count and its
        /// display style. For example, Cmd reads symbols 16 to 23 of the frame.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_SYNC         = new L1_Item_Ctrl(RawView.Header,   "Sync",      0,   8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_CR           = new L1_Item_Ctrl(RawView.Header,   "CR",        8,   8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_CMD          = new L1_Item_Ctrl(RawView.Header,   "Cmd",       16,  8,  Disp.NibbleSpace);
        /// <summary>
        /// RSeq and Seq split the one byte at 24 into two 4-symbol halves, each 0 to 15, shown
        /// without spacing.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_RSEQ         = new L1_Item_Ctrl(RawView.Header,   "RSeq",      24,  4,  Disp.None);
        private static readonly L1_Item_Ctrl L1_ITEM_SEQ          = new L1_Item_Ctrl(RawView.Header,   "Seq",       28,  4,  Disp.None);
        private static readonly L1_Item_Ctrl L1_ITEM_SCCT         = new L1_Item_Ctrl(RawView.Header,   "SCCT",      32,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_CHXERR       = new L1_Item_Ctrl(RawView.Header,   "Chx Err",   40,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_CHXOK        = new L1_Item_Ctrl(RawView.Header,   "Chx OK",    48,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_EOL          = new L1_Item_Ctrl(RawView.Header,   "End",       152, 8,  Disp.NibbleSpace);

        /// <summary>
        /// The data poll payload starts at 56: priority, block, four 16-symbol data words covering
        /// 72 to 135, then the online and clash flags.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_DP_PRIORITY  = new L1_Item_Ctrl(RawView.DataPoll, "Priority",  56,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_DP_BLOCK     = new L1_Item_Ctrl(RawView.DataPoll, "Block",     64,  8,  Disp.NibbleSpace);
        /// <summary>
        /// Word i belongs to module i of the block, as does symbol i of Online and Clash.
        /// </summary>
        private static readonly L1_Item_Ctrl[] L1_ITEM_DP_DATA    =
        {
            new L1_Item_Ctrl(RawView.DataPoll, "Data 1",    72,  16, Disp.NibbleSpace),
            new L1_Item_Ctrl(RawView.DataPoll, "Data 2",    88,  16, Disp.NibbleSpace),
            new L1_Item_Ctrl(RawView.DataPoll, "Data 3",    104, 16, Disp.NibbleSpace),
            new L1_Item_Ctrl(RawView.DataPoll, "Data 4",    120, 16, Disp.NibbleSpace)
        };
        // One symbol per module of the block, the block's first address first
        private static readonly L1_Item_Ctrl L1_ITEM_DP_ONLINE    = new L1_Item_Ctrl(RawView.DataPoll, "Online",    136, 4,  Disp.None);
        /// <summary>
        /// Covers symbols 140 to 143; no data poll column reads 144 to 151.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_DP_CLASH     = new L1_Item_Ctrl(RawView.DataPoll, "Clash",     140, 4,  Disp.None);

        /// <summary>
        /// The roll call fields run from 56 to 119, and its S/N is a 16-symbol value.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_RC_ADDR      = new L1_Item_Ctrl(RawView.RollCall, "Addr",      56,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_RC_SN        = new L1_Item_Ctrl(RawView.RollCall, "S/N",       64,  16, Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_RC_HWVER     = new L1_Item_Ctrl(RawView.RollCall, "HW Ver",    80,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_RC_SWVER     = new L1_Item_Ctrl(RawView.RollCall, "SW Ver",    88,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_RC_MODTYPE   = new L1_Item_Ctrl(RawView.RollCall, "Type",      96,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_RC_PARM_BLKS = new L1_Item_Ctrl(RawView.RollCall, "Parm Blks", 104, 8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl L1_ITEM_RC_GEN       = new L1_Item_Ctrl(RawView.RollCall, "Gen",       112, 8,  Disp.NibbleSpace);

        // A write S/N carries the same fields as a read, so the WriteSn view shows these columns too
        private static readonly L1_Item_Ctrl L1_ITEM_RWSN_SN      = new L1_Item_Ctrl(RawView.ReadSn,   "S/N",       56,  16, Disp.NibbleSpace);
        /// <summary>
        /// Read and write S/N columns are tagged ReadSn only; L1_Items_Get maps WriteSn onto them.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_RWSN_PARM_BLK = new L1_Item_Ctrl(RawView.ReadSn,  "Parm Blk",  72,  8,  Disp.NibbleSpace);
        private static readonly L1_Item_Ctrl[] L1_ITEM_RWSN_PARM  =
        {
            new L1_Item_Ctrl(RawView.ReadSn, "Parm 1",      80,  16, Disp.NibbleSpace),
            new L1_Item_Ctrl(RawView.ReadSn, "Parm 2",      96,  16, Disp.NibbleSpace),
            new L1_Item_Ctrl(RawView.ReadSn, "Parm 3",      112, 16, Disp.NibbleSpace),
            new L1_Item_Ctrl(RawView.ReadSn, "Parm 4",      128, 16, Disp.NibbleSpace)
        };
        /// <summary>
        /// Symbols 144 to 151, the last byte before the end at 152.
        /// </summary>
        private static readonly L1_Item_Ctrl L1_ITEM_RWSN_GEN     = new L1_Item_Ctrl(RawView.ReadSn,   "Gen",       144, 8,  Disp.NibbleSpace);

        /// <summary>
        /// Column order in the grid follows this array, because L1_Items_Get filters it in order. A
        /// column that is not listed here is neither shown nor found by view.
        /// </summary>
        private static readonly L1_Item_Ctrl[] L1_ITEMS =
        {
            L1_ITEM_SYNC, L1_ITEM_CR, L1_ITEM_CMD, L1_ITEM_RSEQ, L1_ITEM_SEQ, L1_ITEM_SCCT, L1_ITEM_CHXERR, L1_ITEM_CHXOK, L1_ITEM_EOL,
            L1_ITEM_DP_PRIORITY, L1_ITEM_DP_BLOCK, L1_ITEM_DP_DATA[0], L1_ITEM_DP_DATA[1], L1_ITEM_DP_DATA[2], L1_ITEM_DP_DATA[3],
            L1_ITEM_DP_ONLINE, L1_ITEM_DP_CLASH,
            L1_ITEM_RC_ADDR, L1_ITEM_RC_SN, L1_ITEM_RC_HWVER, L1_ITEM_RC_SWVER, L1_ITEM_RC_MODTYPE, L1_ITEM_RC_PARM_BLKS, L1_ITEM_RC_GEN,
            L1_ITEM_RWSN_SN, L1_ITEM_RWSN_PARM_BLK, L1_ITEM_RWSN_PARM[0], L1_ITEM_RWSN_PARM[1], L1_ITEM_RWSN_PARM[2], L1_ITEM_RWSN_PARM[3],
            L1_ITEM_RWSN_GEN
        };

        // Grid columns before the L1 slices: Ref, ms since the previous packet, packet name
        private static readonly string[] L1_DGV_FIXED_HEADINGS = { "Ref", "ms", "Packet" };

        //--------------------------------
        // Summary rows; summary_values holds each row's count by its row number
        //--------------------------------
        private static readonly Summary_Table_Ctrl SUMMARY_PACKETS     = new Summary_Table_Ctrl("Packets",     0,  0, true);
        /// <summary>
        /// The arguments are the label, the row number, the reset value and whether the row is a
        /// heading. The row number is both the grid row and the index into summary_values, so the
        /// rows must run 0 to 10 without gaps.
        /// </summary>
        private static readonly Summary_Table_Ctrl SUMMARY_TOTAL       = new Summary_Table_Ctrl("Total",       1,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_DATAPOLL    = new Summary_Table_Ctrl("Data Poll",   2,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_ROLLCALL    = new Summary_Table_Ctrl("Roll Call",   3,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_READ_SN     = new Summary_Table_Ctrl("Read S/N",    4,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_WRITE_SN    = new Summary_Table_Ctrl("Write S/N",   5,  0, false);
        /// <summary>
        /// Packets flagged data_invalid; such a packet is counted here instead of under its
        /// command.
        /// </summary>
        private static readonly Summary_Table_Ctrl SUMMARY_ERRORS      = new Summary_Table_Ctrl("Errors",      6,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_MODULES     = new Summary_Table_Ctrl("Modules",     7,  0, true);
        /// <summary>
        /// This row and the two below are recomputed from module_data in Summary_Update, not
        /// counted per packet.
        /// </summary>
        private static readonly Summary_Table_Ctrl SUMMARY_ROLLCALLED  = new Summary_Table_Ctrl("Roll Called", 8,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_ONLINE      = new Summary_Table_Ctrl("Online",      9,  0, false);
        private static readonly Summary_Table_Ctrl SUMMARY_CLASH       = new Summary_Table_Ctrl("Clash",       10, 0, false);

        /// <summary>
        /// Summary_Reset and Summary_Update iterate over this list, so a row missing here is never
        /// built or written.
        /// </summary>
        private static readonly Summary_Table_Ctrl[] SUMMARY_ROWS =
        {
            SUMMARY_PACKETS, SUMMARY_TOTAL, SUMMARY_DATAPOLL, SUMMARY_ROLLCALL, SUMMARY_READ_SN, SUMMARY_WRITE_SN, SUMMARY_ERRORS,
            SUMMARY_MODULES, SUMMARY_ROLLCALLED, SUMMARY_ONLINE, SUMMARY_CLASH
        };


        //--------------------------------
        /// <summary>
        /// Form constructor
        /// </summary>
        //--------------------------------
        public ImacDiagsL1CommsForm(GlobalStruct global_struct)
        {
            InitializeComponent();
            // Needs the controls made by InitializeComponent.
            Constructor(global_struct);
        }

        //--------------------------------
        /// <summary>
        /// GUI Element destructor
        /// </summary>
        //--------------------------------
        protected override void Dispose(bool disposing)
        {
            // Destructor runs inside try so base.Dispose still runs if saving the config throws.
            if (disposing)
            {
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
                // The finalizer path skips Destructor and leaves managed members alone.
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
            // Set first because the status log, the driver and the config file below all take the
            // name.
            tool_name_full        = global_struct.tool_name_full;
            this.Text             = tool_name_full;

            // The collections exist before Summary_Reset and Config_Load run, because the view
            // handler that Config_Load triggers calls Run_Raw over l1_packets.
            utils                 = new Utils();
            dgv                   = new DGV();
            l1_packets            = new List<ImacL1CommsData>();
            l1_rx_queue           = new List<ImacL1CommsData>();
            module_data           = new Dictionary<int, Module_Data>();

            status_log            = new StatusLog(tool_name_full, 1000);
            status_log.Add("L1 Communications Startup");

            // The port settings are the user's: the maintenance port's rate is picked in the
            // driver's own window
            serial_driver         = new SerialDriver(tool_name_full, true);
            // Callbacks may arrive on the driver's worker thread; CallBacks_From_Children sorts
            // out which thread does what.
            serial_driver.callback_to_parent.add_EventHandler(CallBacks_From_Children);

            // The names go in declaration order, so SelectedIndex casts straight to RawView.
            raw_view_comboBox.Items.AddRange(Enum.GetNames(typeof(RawView)));
            // Builds the 11 summary rows before any packet arrives.
            Summary_Reset();

            cfg_file              = new ConfigFile(tool_name_full);
            // Selects the saved view, whose handler builds the grid columns
            Config_Load();

            // Shows the port state before any capture, then sets the button text for the stopped
            // state.
            PortInfoLabel_Update();
            GUI_UpdateBasedOnMode();

            // Both grids get rows added often while a capture runs.
            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(l1_dgv);
            utils.Control_DoubleBuffering_Enable(summary_dgv);

            // Scaling comes last, once every control and column exists.
            utils.AutoScale_Form(this);
        }

        //--------------------------------
        /// <summary>
        /// System Destructor - Cleanup function for controls
        /// </summary>
        //--------------------------------
        void Destructor()
        {
            // Must run before cfg_file is disposed below.
            Config_Save();

            if (cfg_file != null)
                cfg_file.Dispose();

            // Closes the port and waits for the capture worker to end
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
        /// Load config variables
        /// </summary>
        //--------------------------------
        private void Config_Load()
        {
            // The form's own keys are read first, then the saved view index.
            cfg_file.ReadKeysForm(this);

            // A saved index past the end of the list falls back to 0, the Header view.
            int raw_view_index    = cfg_file.ReadKeyInt("cfg_raw_view_comboBox", 0);
            // With 5 views, for example, a saved 7 or -1 falls back to 0. The assignment fires
            // SelectedIndexChanged, which builds the grid.
            if ((raw_view_index >= 0) && (raw_view_index < raw_view_comboBox.Items.Count))
                raw_view_comboBox.SelectedIndex = raw_view_index;
            else
                raw_view_comboBox.SelectedIndex = 0;
        }

        //--------------------------------
        /// <summary>
        /// save config variables
        /// </summary>
        //--------------------------------
        private void Config_Save()
        {
            cfg_file.WriteKeysForm(this);

            cfg_file.WriteKeyInt("cfg_raw_view_comboBox", raw_view_comboBox.SelectedIndex);

            // Both writes above only take effect once this call has run.
            cfg_file.SaveToFile();
        }

        //--------------------------------
        /// <summary>
        /// Start and Stop of the capture: the driver's L1 maintenance mode reads the port on its worker
        /// until Port_Close cancels it.
        /// </summary>
        //--------------------------------
        private void Capture_Start()
        {
            // Logged in the status log, which the Log button shows.
            status_log.Add("Capture_Start()");

            // Clears the queue before the driver starts. Clearing it after the start could wipe
            // records from the new capture.
            L1_Reset();
            serial_driver.ImacL1Maintenance_RxStart();

            // A port that did not open is told by the port info label, as the driver words it
            capture_running = (serial_driver.Port_Open_Error() == false);
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        private void Capture_Stop()
        {
            status_log.Add("Capture_Stop()");

            // Cancels the driver's worker; records already queued can still be shown by a pending
            // L1_Data_Show.
            serial_driver.Port_Close();
            capture_running = false;
            GUI_UpdateBasedOnMode();
        }

        //--------------------------------
        private void GUI_UpdateBasedOnMode()
        {
            // Port Settings is disabled during a capture so the port cannot be changed under the
            // worker.
            if (capture_running == true)
            {
                run_stop_button.Text  = "Stop";
                port_button.Enabled   = false;
            }
            else
            {
                run_stop_button.Text  = "Start";
                port_button.Enabled   = true;
            }
        }

        //--------------------------------
        /// <summary>
        /// Clears the captured packets, the modules and the summary for a new capture
        /// </summary>
        //--------------------------------
        private void L1_Reset()
        {
            // Locked because the worker thread adds to this queue.
            lock (l1_rx_queue)
            {
                l1_rx_queue.Clear();
            }
            // These are used only on the UI thread, so they need no lock.
            l1_packets.Clear();
            module_data.Clear();
            Summary_Reset();
            // With l1_packets empty, this rebuilds the view's columns and leaves no rows.
            Run_Raw();
        }

        //--------------------------------
        /// <summary>
        /// Callbacks from the serial driver. L1_DATA_READY comes on the driver's worker thread,
        /// between its passes, so the records are taken from the driver there; the rest of the work
        /// is queued on the UI thread.
        /// </summary>
        //--------------------------------
        public void CallBacks_From_Children(object obj)
        {
            // The type is checked before the cast because obj may be some other object. Everything
            // other than L1_DATA_READY only refreshes the port label.
            if ((obj.GetType() == typeof(SD_CALLBACK_CMD)) && ((SD_CALLBACK_CMD)obj == SD_CALLBACK_CMD.L1_DATA_READY))
            {
                // An empty string means no record is left, so one callback drains every waiting
                // record.
                string record = serial_driver.ImacL1Maintenance_GetNextPayloadData();
                while (record != "")
                {
                    ImacL1CommsData l1 = new ImacL1CommsData(record);
                    // Decoding runs on the worker thread; L1_Decode is static and touches only
                    // this record.
                    L1_Decode(l1);
                    lock (l1_rx_queue)
                    {
                        // L1_Data_Show takes its copy under the same lock.
                        l1_rx_queue.Add(l1);
                    }
                    record = serial_driver.ImacL1Maintenance_GetNextPayloadData();
                }

                // Only one show is queued while the flag is set. Because the flag is volatile, the
                // worker sees the UI thread's reset without a lock.
                if (l1_data_pending == false)
                {
                    l1_data_pending = true;
                    // BeginInvoke returns at once, so the worker is not held up by the grid work.
                    BeginInvoke(new MethodInvoker(L1_Data_Show));
                }
            }
            else if (InvokeRequired == true)
            {
                // Off the UI thread, the label update is marshalled to it.
                BeginInvoke(new MethodInvoker(PortInfoLabel_Update));
            }
            else
            {
                PortInfoLabel_Update();
            }
        }

        //--------------------------------
        /// <summary>
        /// Shows the packets decoded since the last call: the modules, the summary and the grid rows
        /// </summary>
        //--------------------------------
        private void L1_Data_Show()
        {
            List<ImacL1CommsData> new_packets;

            // Cleared before draining, so a record queued after the copy raises a new show instead
            // of waiting in the queue.
            l1_data_pending = false;
            lock (l1_rx_queue)
            {
                // The queue is copied and cleared under the lock, then processed outside it, so
                // the worker blocks only for the copy.
                new_packets = new List<ImacL1CommsData>(l1_rx_queue);
                l1_rx_queue.Clear();
            }

            foreach (ImacL1CommsData l1 in new_packets)
            {
                // Time since the previous packet started; the first record starts with the capture
                if (l1_packets.Count != 0)
                    l1.duration = (Int32)((l1.ticks - l1_packets[l1_packets.Count - 1].ticks) / TimeSpan.TicksPerMillisecond);

                l1_packets.Add(l1);
                // Modules_Update runs before the row is added because it fills l1_online_changed.
                // Summary_Update runs once per batch, after the loop.
                Modules_Update(l1);
                Summary_Count(l1);
                // Only adds the row if the current view shows this packet.
                Run_Raw_AddRow(l1);
            }

            Summary_Update();
        }

        //--------------------------------
        /// <summary>
        /// Decodes one record of SerialDriver's L1 capture, "number,ticks,_symbols,CTS flag,errors",
        /// into the packet's fields. Only a whole frame of "0"/"1" symbols is decoded; line errors, a
        /// frame that is not whole, or a wrong sync, CR or end make the packet data_invalid.
        /// </summary>
        //--------------------------------
        private static void L1_Decode(ImacL1CommsData l1)
        {
            // Fields are the number, the ticks, the "_" and symbols, the CTS flag and the errors;
            // the flag is not used here.
            string[] fields = l1.payload_raw_str.Split(',');
            int i;

            // Marked invalid up front, so every early return leaves the packet invalid.
            l1.payload_processing_complete = true;
            l1.data_invalid = true;

            if (fields.Length != 5)
                return;

            l1.@ref           = Convert.ToInt32(fields[0]);
            l1.ticks          = Convert.ToInt64(fields[1]);
            l1.comport_errors = Convert.ToInt64(fields[4]);
            // The symbols start after the record's "_"
            l1.l1_offset      = (Int16)(fields[0].Length + fields[1].Length + 3);
            // Leaves out the "_", so a 161-character field gives the 160 that the check below
            // needs.
            l1.l1_length      = (Int16)(fields[2].Length - 1);

            // Trim strips 0 and 1 from both ends. Any other character stops the trim and leaves a
            // non-empty remainder, so this rejects any symbol that is not 0 or 1.
            if ((l1.l1_length != L1_PACKET_SYMBOLS) || (fields[2].Substring(1).Trim('0', '1').Length != 0))
                return;

            // For 8-symbol values, 128 to 255 become negative as SByte; 0xAA, which is 170,
            // becomes -86.
            l1.l1_sync        = (SByte)L1_Value(l1, L1_ITEM_SYNC);
            l1.cr             = (SByte)L1_Value(l1, L1_ITEM_CR);
            l1.l1_cmd         = (SByte)L1_Value(l1, L1_ITEM_CMD);
            l1.l1_rseq        = (SByte)L1_Value(l1, L1_ITEM_RSEQ);
            l1.l1_seq         = (SByte)L1_Value(l1, L1_ITEM_SEQ);
            l1.l1_scct        = (SByte)L1_Value(l1, L1_ITEM_SCCT);
            l1.l1_chxerr      = (SByte)L1_Value(l1, L1_ITEM_CHXERR);
            l1.l1_chxok       = (SByte)L1_Value(l1, L1_ITEM_CHXOK);
            l1.l1_eol         = (SByte)L1_Value(l1, L1_ITEM_EOL);

            // Every case constant fits a positive SByte, so the switch matches the decoded byte
            // directly.
            switch (l1.l1_cmd)
            {
                case L1_CMD_DATAPOLL:
                    l1.datapoll                   = new DataPoll();
                    l1.datapoll.l1_priority       = (SByte)L1_Value(l1, L1_ITEM_DP_PRIORITY);
                    l1.datapoll.l1_block          = (SByte)L1_Value(l1, L1_ITEM_DP_BLOCK);
                    // All four arrays are sized by the block's module count.
                    l1.datapoll.l1_data           = new Int32[L1_BLOCK_MODULES];
                    l1.datapoll.l1_online         = new SByte[L1_BLOCK_MODULES];
                    l1.datapoll.l1_clash          = new SByte[L1_BLOCK_MODULES];
                    // Filled by Modules_Update, which knows the modules' previous state
                    l1.datapoll.l1_online_changed = new bool[L1_BLOCK_MODULES];
                    for (i = 0; i < L1_BLOCK_MODULES; i++)
                    {
                        l1.datapoll.l1_data[i]    = L1_Value(l1, L1_ITEM_DP_DATA[i]);
                        // The column gives a 4-character string; subtracting '0' turns each "0" or
                        // "1" into 0 or 1.
                        l1.datapoll.l1_online[i]  = (SByte)(L1_Symbols(l1, L1_ITEM_DP_ONLINE)[i] - '0');
                        l1.datapoll.l1_clash[i]   = (SByte)(L1_Symbols(l1, L1_ITEM_DP_CLASH)[i] - '0');
                    }
                    break;

                case L1_CMD_ROLLCALL_RESET:
                case L1_CMD_ROLLCALL:
                    l1.rollcall                   = new RollCall();
                    // A reset carries no data
                    l1.rollcall.reset             = (l1.l1_cmd == L1_CMD_ROLLCALL_RESET);
                    if (l1.rollcall.reset == false)
                    {
                        l1.rollcall.addr          = (Int16)L1_Value(l1, L1_ITEM_RC_ADDR);
                        l1.rollcall.sn            = L1_Value(l1, L1_ITEM_RC_SN);
                        l1.rollcall.hwver         = (SByte)L1_Value(l1, L1_ITEM_RC_HWVER);
                        l1.rollcall.swver         = (SByte)L1_Value(l1, L1_ITEM_RC_SWVER);
                        // Cast to Int16, not SByte, so type codes 128 to 255 stay positive.
                        l1.rollcall.modtype       = (Int16)L1_Value(l1, L1_ITEM_RC_MODTYPE);
                        l1.rollcall.parm_blks     = (Int16)L1_Value(l1, L1_ITEM_RC_PARM_BLKS);
                        l1.rollcall.generation    = (SByte)L1_Value(l1, L1_ITEM_RC_GEN);
                        // The enum's name for a known value; for any other value Enum.ToString
                        // gives the number as text.
                        l1.rollcall.gen_str       = ((IMAC_GEN)l1.rollcall.generation).ToString();
                    }
                    break;

                case L1_CMD_READ_SN:
                case L1_CMD_WRITE_SN:
                    l1.rwsn                       = new ReadWriteSn();
                    l1.rwsn.sn                    = L1_Value(l1, L1_ITEM_RWSN_SN);
                    l1.rwsn.parm_blk              = (Int16)L1_Value(l1, L1_ITEM_RWSN_PARM_BLK);
                    // Sized from the column table, so adding a Parm column also grows this array.
                    l1.rwsn.parm                  = new Int32[L1_ITEM_RWSN_PARM.Length];
                    for (i = 0; i < L1_ITEM_RWSN_PARM.Length; i++)
                    {
                        l1.rwsn.parm[i]           = L1_Value(l1, L1_ITEM_RWSN_PARM[i]);
                    }
                    l1.rwsn.generation            = (SByte)L1_Value(l1, L1_ITEM_RWSN_GEN);
                    l1.rwsn.gen_str               = ((IMAC_GEN)l1.rwsn.generation).ToString();
                    break;
            }

            // As SByte the sync AA reads -86, so it is compared as an SByte too
            l1.data_invalid   = (l1.comport_errors != 0)
                             || (l1.l1_sync != unchecked((SByte)L1_SYNC))
                             || ((l1.cr & 0xF0) != 0)
                             || (l1.l1_eol != L1_EOL);
        }

        //--------------------------------
        /// <summary>
        /// The symbols of one column in the packet, or "" where the frame is too short for it
        /// </summary>
        //--------------------------------
        private static string L1_Symbols(ImacL1CommsData l1, L1_Item_Ctrl item)
        {
            // In a 160-symbol frame every column fits; End reaches exactly 152 + 8 = 160.
            if ((item.symbols_position + item.symbols_qty) > l1.l1_length)
                return "";

            // The offset moves past the record's number, ticks and "_" to the first symbol.
            return l1.payload_raw_str.Substring(l1.l1_offset + item.symbols_position, item.symbols_qty);
        }

        //--------------------------------
        private static int L1_Value(ImacL1CommsData l1, L1_Item_Ctrl item)
        {
            // Parses the symbols as base 2, so 16 symbols give 0 to 65535.
            return Convert.ToInt32(L1_Symbols(l1, item), 2);
        }

        //--------------------------------
        /// <summary>
        /// A column's symbols as shown: NibbleSpace puts a space after every 4, e.g. "1010 1010"
        /// </summary>
        //--------------------------------
        private static string L1_Symbols_Show(ImacL1CommsData l1, L1_Item_Ctrl item)
        {
            string symbols = L1_Symbols(l1, item);

            if (item.disp == Disp.NibbleSpace)
            {
                // Spaces are inserted from the right so the earlier positions stay valid. 16
                // symbols get spaces at 12, 8 and 4; 4 symbols get none.
                for (int i = symbols.Length - 4; i > 0; i -= 4)
                {
                    symbols = symbols.Insert(i, " ");
                }
            }
            return symbols;
        }

        //--------------------------------
        private static string L1_Packet_Name(ImacL1CommsData l1)
        {
            switch (l1.l1_cmd)
            {
                case L1_CMD_ROLLCALL_RESET:   return "Roll Call Reset";
                case L1_CMD_ROLLCALL:         return "Roll Call";
                case L1_CMD_DATAPOLL:         return "Data Poll";
                case L1_CMD_READ_SN:          return "Read S/N";
                case L1_CMD_WRITE_SN:         return "Write S/N";
                default:                      return "Unknown";
            }
        }

        //--------------------------------
        /// <summary>
        /// The modules as the valid packets tell them: a data poll gives online and clash of its
        /// block's modules, a roll call the type of the module at its address.
        /// </summary>
        //--------------------------------
        private void Modules_Update(ImacL1CommsData l1)
        {
            Module_Data md;

            if (l1.data_invalid == true)
                return;

            if (l1.datapoll != null)
            {
                for (int i = 0; i < L1_BLOCK_MODULES; i++)
                {
                    // Block 2, for example, updates addresses 8 to 11.
                    md                = Module_Get(l1.datapoll.l1_block * L1_BLOCK_MODULES + i);
                    // The previous state is saved before being overwritten; the change flags and
                    // the log line come from it.
                    md.prev_online    = md.online;
                    md.prev_clash     = md.clash;
                    md.online         = (l1.datapoll.l1_online[i] != 0);
                    md.clash          = (l1.datapoll.l1_clash[i] != 0);
                    l1.datapoll.l1_online_changed[i] = (md.online != md.prev_online);
                }

                // Logs once per data poll that reports any module of its block changing online
                // state.
                if (l1.datapoll.Online_Changed() == true)
                    status_log.Add("Ref " + l1.@ref + " : Block " + l1.datapoll.l1_block + " online changed");
            }

            if ((l1.rollcall != null) && (l1.rollcall.reset == false))
            {
                // Creates the module if no data poll has seen it. Setting type_str marks it as
                // roll called for Summary_Update.
                md                    = Module_Get(l1.rollcall.addr);
                md.type_code          = l1.rollcall.modtype;
                md.type_str           = ((IMAC_MOD_TYPE)md.type_code).ToString();
            }
        }

        //--------------------------------
        private Module_Data Module_Get(int addr)
        {
            Module_Data md;

            // The entry is created the first time its address is seen.
            if (module_data.TryGetValue(addr, out md) == false)
            {
                md = new Module_Data();
                module_data.Add(addr, md);
            }
            return md;
        }

        //--------------------------------
        /// <summary>
        /// Builds the summary rows with their reset values
        /// </summary>
        //--------------------------------
        private void Summary_Reset()
        {
            // A new array is created and every row is set to its reset value below.
            summary_values = new int[SUMMARY_ROWS.Length];
            summary_dgv.RowCount = 0;

            foreach (Summary_Table_Ctrl stc in SUMMARY_ROWS)
            {
                summary_values[stc.row] = stc.reset_value;
                dgv.Cell_Set_Single(summary_dgv, stc.row_label, stc.row, 0);
                // Heading rows get a bold label and no count cell.
                if (stc.heading == true)
                    summary_dgv.Rows[stc.row].DefaultCellStyle.Font = new Font(summary_dgv.Font, FontStyle.Bold);
                else
                    dgv.Cell_Set_Single(summary_dgv, stc.reset_value, stc.row, 1);
            }
        }

        //--------------------------------
        private void Summary_Count(ImacL1CommsData l1)
        {
            // Total counts every packet, including errors. A valid packet with an unknown command
            // is counted only here.
            summary_values[SUMMARY_TOTAL.row]++;

            if (l1.data_invalid == true)
                summary_values[SUMMARY_ERRORS.row]++;
            else if (l1.datapoll != null)
                summary_values[SUMMARY_DATAPOLL.row]++;
            else if (l1.rollcall != null)
                summary_values[SUMMARY_ROLLCALL.row]++;
            else if ((l1.rwsn != null) && (l1.l1_cmd == L1_CMD_READ_SN))
                summary_values[SUMMARY_READ_SN.row]++;
            else if (l1.rwsn != null)
                summary_values[SUMMARY_WRITE_SN.row]++;
        }

        //--------------------------------
        /// <summary>
        /// Counts the modules and writes every count row of the summary
        /// </summary>
        //--------------------------------
        private void Summary_Update()
        {
            // These rows describe module_data as it now stands, so they are zeroed and recounted
            // on every call.
            summary_values[SUMMARY_ROLLCALLED.row] = 0;
            summary_values[SUMMARY_ONLINE.row]     = 0;
            summary_values[SUMMARY_CLASH.row]      = 0;

            foreach (Module_Data md in module_data.Values)
            {
                // type_str is non-null only once a roll call has named this address.
                if (md.type_str != null)
                    summary_values[SUMMARY_ROLLCALLED.row]++;
                if (md.online == true)
                    summary_values[SUMMARY_ONLINE.row]++;
                if (md.clash == true)
                    summary_values[SUMMARY_CLASH.row]++;
            }

            // Writes every count row, including those Summary_Count changed per packet.
            foreach (Summary_Table_Ctrl stc in SUMMARY_ROWS)
            {
                if (stc.heading == false)
                    dgv.Cell_Set_Single(summary_dgv, summary_values[stc.row], stc.row, 1);
            }
        }

        //--------------------------------
        /// <summary>
        /// The columns of a view; a write S/N has the columns of a read
        /// </summary>
        //--------------------------------
        private static L1_Item_Ctrl[] L1_Items_Get(RawView view)
        {
            // A write S/N is shown with the read columns.
            if (view == RawView.WriteSn)
                view = RawView.ReadSn;

            // FindAll keeps the L1_ITEMS order, so Run_Raw and Run_Raw_AddRow agree on which
            // column is which.
            return Array.FindAll(L1_ITEMS, item => item.rawview == view);
        }

        //--------------------------------
        /// <summary>
        /// Rebuilds the grid for the chosen view: its columns, and a row for every captured packet the
        /// view shows
        /// </summary>
        //--------------------------------
        private void Run_Raw()
        {
            // The fixed headings come first, so view column i lands in grid column 3 + i.
            List<string> headings = new List<string>(L1_DGV_FIXED_HEADINGS);

            foreach (L1_Item_Ctrl item in L1_Items_Get(raw_view))
                headings.Add(item.table_heading);

            // Layout is held off while the columns and every row are rebuilt.
            l1_dgv.SuspendLayout();
            dgv.Columns_All_Delete(l1_dgv);
            dgv.Columns_Text_Create(l1_dgv, headings.ToArray());

            // Replays every stored packet; Run_Raw_AddRow skips the ones the view does not show.
            foreach (ImacL1CommsData l1 in l1_packets)
                Run_Raw_AddRow(l1);

            l1_dgv.ResumeLayout();
        }

        //--------------------------------
        /// <summary>
        /// Adds the packet's row when the view shows it: Header shows every packet, the other views
        /// their own command. An invalid packet's row is red.
        /// </summary>
        //--------------------------------
        private void Run_Raw_AddRow(ImacL1CommsData l1)
        {
            // The same list Run_Raw used for the columns, since raw_view is unchanged between the
            // two.
            L1_Item_Ctrl[] items = L1_Items_Get(raw_view);
            bool shown;

            // The Header view, the default case, shows every packet, including invalid ones and
            // unknown commands.
            switch (raw_view)
            {
                case RawView.DataPoll:    shown = (l1.datapoll != null); break;
                case RawView.RollCall:    shown = (l1.rollcall != null); break;
                case RawView.ReadSn:      shown = (l1.rwsn != null) && (l1.l1_cmd == L1_CMD_READ_SN); break;
                case RawView.WriteSn:     shown = (l1.rwsn != null) && (l1.l1_cmd == L1_CMD_WRITE_SN); break;
                default:                  shown = true; break;
            }

            if (shown == false)
                return;

            // Holds the 3 fixed values plus one per view column, matching the columns Run_Raw
            // made.
            object[] values = new object[L1_DGV_FIXED_HEADINGS.Length + items.Length];
            values[0] = l1.@ref;
            values[1] = l1.duration;
            values[2] = L1_Packet_Name(l1);
            for (int i = 0; i < items.Length; i++)
            {
                values[L1_DGV_FIXED_HEADINGS.Length + i] = L1_Symbols_Show(l1, items[i]);
            }

            dgv.Row_AddorInsert(l1_dgv, -1, values);
            // The colouring below addresses the grid's last row, RowCount - 1, as the row just
            // added.
            if (l1.data_invalid == true)
                dgv.Row_Set_Backcolor(l1_dgv, l1_dgv.RowCount - 1, Color.LightPink);
        }

        //--------------------------------
        /// <summary>
        /// The driver's port info; its "+f" marker turns the label red
        /// </summary>
        //--------------------------------
        private void PortInfoLabel_Update()
        {
            // The "+f" marker is removed before the text is shown.
            string port_info = serial_driver.Basic_Port_Info();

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

        //------------------------------------
        // User interaction
        //------------------------------------
        private void run_stop_button_Click(object sender, EventArgs e)
        {
            // A failed start leaves capture_running false, so the next click tries Start again.
            if (capture_running == false)
                Capture_Start();
            else
                Capture_Stop();
        }

        //--------------------------------
        private void port_button_Click(object sender, EventArgs e)
        {
            // Only reachable while stopped, because GUI_UpdateBasedOnMode disables the button
            // during a capture.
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
        private void raw_view_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also runs when Config_Load sets the saved index, which is how the grid first gets
            // its columns. During a capture, the rebuild replays l1_packets under the new view.
            raw_view = (RawView)raw_view_comboBox.SelectedIndex;
            Run_Raw();
        }

        //--------------------------------
        private void ImacDiagsL1CommsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The worker is stopped while the form can still take its last callbacks
            if (capture_running == true)
                Capture_Stop();
        }

        //--------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.port_button = new System.Windows.Forms.Button();
            this.run_stop_button = new System.Windows.Forms.Button();
            this.port_log_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.raw_view_label = new System.Windows.Forms.Label();
            this.raw_view_comboBox = new System.Windows.Forms.ComboBox();
            this.port_info_label = new System.Windows.Forms.Label();
            this.l1_dgv = new System.Windows.Forms.DataGridView();
            this.summary_dgv = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.l1_dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.summary_dgv)).BeginInit();
            this.SuspendLayout();
            //
            // tableLayoutPanel
            //
            this.tableLayoutPanel.ColumnCount = 7;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel.Controls.Add(this.port_button, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.run_stop_button, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.port_log_button, 2, 0);
            this.tableLayoutPanel.Controls.Add(this.status_log_button, 3, 0);
            this.tableLayoutPanel.Controls.Add(this.raw_view_label, 4, 0);
            this.tableLayoutPanel.Controls.Add(this.raw_view_comboBox, 5, 0);
            this.tableLayoutPanel.Controls.Add(this.port_info_label, 0, 1);
            this.tableLayoutPanel.SetColumnSpan(this.port_info_label, 7);
            this.tableLayoutPanel.Controls.Add(this.l1_dgv, 0, 2);
            this.tableLayoutPanel.SetColumnSpan(this.l1_dgv, 6);
            this.tableLayoutPanel.Controls.Add(this.summary_dgv, 6, 2);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            //
            // port_button
            //
            this.port_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_button.Name = "port_button";
            this.port_button.Text = "Port Settings";
            this.port_button.Click += new System.EventHandler(this.port_button_Click);
            //
            // run_stop_button
            //
            this.run_stop_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.run_stop_button.Name = "run_stop_button";
            this.run_stop_button.Text = "Start";
            this.run_stop_button.Click += new System.EventHandler(this.run_stop_button_Click);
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
            // raw_view_label
            //
            this.raw_view_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.raw_view_label.Name = "raw_view_label";
            this.raw_view_label.Text = "View";
            this.raw_view_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // raw_view_comboBox
            //
            this.raw_view_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.raw_view_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.raw_view_comboBox.Name = "raw_view_comboBox";
            this.raw_view_comboBox.SelectedIndexChanged += new System.EventHandler(this.raw_view_comboBox_SelectedIndexChanged);
            //
            // port_info_label
            //
            this.port_info_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.port_info_label.Name = "port_info_label";
            this.port_info_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // l1_dgv
            //
            this.l1_dgv.AllowUserToAddRows = false;
            this.l1_dgv.AllowUserToDeleteRows = false;
            this.l1_dgv.ReadOnly = true;
            this.l1_dgv.RowHeadersVisible = false;
            this.l1_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.l1_dgv.Name = "l1_dgv";
            //
            // summary_dgv
            //
            this.summary_dgv.AllowUserToAddRows = false;
            this.summary_dgv.AllowUserToDeleteRows = false;
            this.summary_dgv.ReadOnly = true;
            this.summary_dgv.RowHeadersVisible = false;
            this.summary_dgv.ColumnCount = 2;
            this.summary_dgv.Columns[0].Name = "Summary";
            this.summary_dgv.Columns[1].Name = "Count";
            this.summary_dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.summary_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summary_dgv.Name = "summary_dgv";
            //
            // ImacDiagsL1CommsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ImacDiagsL1CommsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImacDiagsL1CommsForm_FormClosing);
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.l1_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.summary_dgv)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
