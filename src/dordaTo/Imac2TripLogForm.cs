/*
 * Windows form that imports a binary trip log of controller register snapshots, lists every
 * register address whose value changed between consecutive snapshots, and shows bit, byte and
 * description details for the selected change. A dropped file goes through FileDrop_Process. A
 * .bin file is copied to a temp folder, parsed by FileDrop_Process_Binary into imac2_trip_log,
 * diffed by Register_Changes_BuildList and written to register_changes_dgv. A slp_pdct.txt file
 * instead loads a label dictionary that Slp_PDCT_ApplyDataToLogView appends to the Register
 * column. The grid's hidden decimal columns (address in 2, values in 6 and 7) are what every
 * detail view reads, while columns 8 and 9 are redrawn in hex or decimal. Settings are read in the
 * constructor and saved on dispose through cfg_file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;

//---------------------------------------
namespace dordaTo
{
    public partial class Imac2TripLogForm : Form
    {
        //--------------------------------
        // System Variables
        //--------------------------------
        private StatusLog           status_log;
        
        /// <summary>
        /// Full tool name; it becomes the window title and is also the name handed to both the
        /// config file and the status log.
        /// </summary>
        string                      tool_name_full;
        private ConfigFile          cfg_file;
        private Utils               utils;
        private ImacUtils           imac_utils;
        private DGV                 dgv;
        /// <summary>
        /// Current trip log. It is replaced only after a binary file parses completely, so a failed
        /// import leaves the previous log and its grid rows in place.
        /// </summary>
        private Imac2_Trip_Log      imac2_trip_log;
        
        private System.Windows.Forms.Label      label3;
        private System.Windows.Forms.Label      label4;
        private System.Windows.Forms.CheckedListBox registers_to_show_checkedListBox;
        private DataGridView        register_bits_dgv;
        private System.Windows.Forms.ToolTip              toolTip;
        private System.Windows.Forms.TextBox              prev_lsb_textBox;
        private System.Windows.Forms.TextBox              prev_msb_textBox;
        private System.Windows.Forms.Label                label6;
        private System.Windows.Forms.Label                label5;
        private System.Windows.Forms.TextBox              new_lsb_textBox;
        private System.Windows.Forms.TextBox              new_msb_textBox;
        private DataGridViewTextBoxColumn       bit;
        private DataGridViewTextBoxColumn       slp;
        private DataGridViewTextBoxColumn       previous;
        private DataGridViewTextBoxColumn       new_bit;
        private System.Windows.Forms.TextBox              reg_info_textBox;
        private MaskedTextBox                   max_addr_textBox;
        private MaskedTextBox                   min_addr_textBox;
        private System.Windows.Forms.Button               apply_registers_to_show_button;
        private System.Windows.Forms.Label                import_summary_label;
        private System.Windows.Forms.Button               file_view_button;
        private System.Windows.Forms.Button               file_save_button;
        private System.Windows.Forms.Label                label7;
        private System.Windows.Forms.TextBox              pdct_filename_textBox;
        private System.Windows.Forms.ComboBox             sys_type_comboBox;
        private System.Windows.Forms.Label                sys_type_label;
        private System.Windows.Forms.Label                min_max_addr_label2;
        private System.Windows.Forms.Label                min_max_addr_label1;

        /// <summary>
        /// Register-changes grid columns in display order. Code addresses them by index: 2 is the
        /// decimal address, 3 the hex address, 4 the time offset, 5 the register name, 6 and 7 the
        /// hidden decimal values, and 8 and 9 the shown values. Reordering them breaks every
        /// reader.
        /// </summary>
        private DataGridViewTextBoxColumn       Index;
        private DataGridViewTextBoxColumn       block;
        private DataGridViewTextBoxColumn       addr_dec;
        private DataGridViewTextBoxColumn       addr;
        private DataGridViewTextBoxColumn       time_offset;
        private DataGridViewTextBoxColumn       reg_name;
        private DataGridViewTextBoxColumn       prev_value_dec;
        private DataGridViewTextBoxColumn       new_value_dec;
        private DataGridViewTextBoxColumn       value_prev;
        private DataGridViewTextBoxColumn       value_new;
        private DataGridViewTextBoxColumn       comment;
        
        /// <summary>
        /// Register map used for the grid's register names and for the per-system-type bit
        /// descriptions and info text in the detail views.
        /// </summary>
        private ModbusMapInfo                modbus_map_info;
        /// <summary>
        /// Number of rows left visible by the last show-rules pass. Zero makes the summary label
        /// show only the total.
        /// </summary>
        private int                          filtered_count;
        
        private System.Windows.Forms.Button   status_log_button;
        
        private System.Windows.Forms.Label    label2;
        private System.Windows.Forms.Label    label1;
        private System.Windows.Forms.Label    label17;
        private System.Windows.Forms.TextBox  bin_filename_textBox;
        private System.Windows.Forms.TextBox  date_textBox;
        private System.Windows.Forms.CheckBox hex_mode_checkBox;
        private System.Windows.Forms.TextBox  time_textBox;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage pdf_data_analyser_tabPage;
        private System.Windows.Forms.TableLayoutPanel data_log_analyser_tableLayoutPanel;
        private DataGridView  register_changes_dgv;
        
        private System.ComponentModel.IContainer components;
        
        
        //--------------------------------
        /// <summary>
        /// Form constructor
        /// </summary>
        //--------------------------------
        public Imac2TripLogForm(GlobalStruct global_struct)
        {
            // The designer controls must exist before Constructor fills and configures them.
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
            // Cleanup, including the settings save in Destructor, runs only on an explicit dispose
            // and not on the finalizer path.
            if (disposing)
            {
                // The finally block ensures the base form is still disposed even if saving
                // settings or disposing a helper throws.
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
            // The map is loaded before anything that looks up register names or bit descriptions.
            modbus_map_info       = utils.ModbusMapInfo_Get_All("modbus map for imac v1");
            imac_utils            = new ImacUtils();
            // The combo must be filled before Config_Load, which checks the saved index against
            // its item count.
            imac_utils.SystemType_PopulateCombobox(sys_type_comboBox);
            imac2_trip_log        = new Imac2_Trip_Log();
            
            cfg_file              = new ConfigFile(tool_name_full);

            // This runs before status_log exists. Setting the saved system type raises the combo's
            // change handler, and with no current row that handler just blanks the detail views.
            Config_Load();

            status_log            = new StatusLog(tool_name_full, 1000);
            status_log.Add("iMAC2 Tools Startup");
            

            // Sized for the 16 bits of one register; the selection handlers later fill its name
            // and value columns for the chosen row.
            dgv.RegisterBits_DGV_Init(register_bits_dgv, 16);
            // Fills the filter list, with ALL checked, before any import can apply it.
            RegistersToShow_Init();
            
            // Stays blank until the first show-rules pass writes the record counts.
            import_summary_label.Text = "";
            
            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(register_changes_dgv);
            utils.Control_DoubleBuffering_Enable(register_bits_dgv);
            
            utils.AutoScale_Form(this);
            
        }
        
        //--------------------------------
        /// <summary>
        /// System Destructor - Cleanup function for controls
        /// </summary>
        //--------------------------------
        void Destructor()
        {
            // Settings are written first, while cfg_file is still alive, because it is disposed
            // right after.
            Config_Save();
            
            if (cfg_file != null)
                cfg_file.Dispose();

            if (status_log != null)
                status_log.Dispose();
                
            if (utils != null)
                utils.Dispose();
                
            if (imac_utils != null)
                imac_utils.Dispose();
                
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
            // Restores the form-level keys first; the specific control values follow.
            cfg_file.ReadKeysForm(this);

            // Assigning these texts raises their TextChanged handlers, which upper-case and pad
            // the value to three characters.
            min_addr_textBox.Text             = cfg_file.ReadKeyStr("min_addr_textBox", "");
            max_addr_textBox.Text             = cfg_file.ReadKeyStr("max_addr_textBox", "");

            int sys_type_max                  = cfg_file.ReadKeyInt("cfg_sys_type_comboBox", 0);
            // A stored index beyond the current list, for example 5 when only 3 system types
            // exist, falls back to the first entry.
            if (sys_type_max < sys_type_comboBox.Items.Count)
                sys_type_comboBox.SelectedIndex = sys_type_max;
            else
                sys_type_comboBox.SelectedIndex = 0;
        }
                
        //--------------------------------
        /// <summary>
        /// save config variables
        /// </summary>
        //--------------------------------
        private void Config_Save()
        {        
            cfg_file.WriteKeysForm(this);
            
            cfg_file.WriteKeyStr("min_addr_textBox",     min_addr_textBox.Text);
            cfg_file.WriteKeyStr("max_addr_textBox",     max_addr_textBox.Text);

            cfg_file.WriteKeyInt("cfg_sys_type_comboBox", sys_type_comboBox.SelectedIndex);

            // Saving comes last so that every key written above is persisted.
            cfg_file.SaveToFile();
        }
        
        
        //------------------------------------
        /// <summary>
        /// Allow drag drop of binary file onto this form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------
        private void FileDrop_DragEnter(object sender, DragEventArgs e)
        {
            // Only file lists get the Copy effect. Anything else is refused, so FileDrop_DragDrop
            // is not raised for it.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                 e.Effect = DragDropEffects.None;
            else e.Effect = DragDropEffects.Copy;          
        }

        public void Form_WindowState_Set(FormWindowState new_state)
        {
            // The window is activated when it is restored to normal size, then the state is
            // applied.
            if (new_state == FormWindowState.Normal)
                this.Activate();
                
            this.WindowState = new_state;
        }
        
        //--------------------------------
        /// <summary>
        /// Drop binary file, process it and update grid
        /// </summary>
        //--------------------------------       
        private void FileDrop_DragDrop(object sender, DragEventArgs e)
        {
            // The file-drop data is an array of full paths; only its first entry is used later.
            String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
            FileDrop_Process(files);
        }
        
        //-------------------------------------
        /// <summary>
        /// Import a dropped binary log or SLP_PDCT file
        /// and show the import result
        /// </summary>
        //-------------------------------------
        private void FileDrop_Process(String[] files)
        {
            // ok is the success value returned by the import helpers. result below works the other
            // way round: it starts true and becomes false only when an import succeeds, and that
            // is what the message box test reads.
            const bool                    ok      = true;
            status_log.Add("");
            status_log.Add("FileDrop_Process()");

            // A disabled, top-most wait window sits over this form during the import. It is hidden
            // before the result message and disposed afterwards.
            TableForm                    table          = new TableForm("Importing and Processing file");
            
            table.Textbox_Header_Set("....Please Wait....\r\nThis may take a few minutes");
            table.Form_TopMost(true);
            table.Gui_CentreOnOwnerForm(this);
            table.Gui_Enabled(false);
            table.Gui_Show();

            //-------------------------------
            // Copy to, and open from %temp%/....
            //-------------------------------
            string temp_file_path = System.IO.Path.GetTempPath();
            string dir_app_root   = "Priledor\\dordaTo\\";
            string dir_imac2      = "Imac2_Data_Log\\";
            string dir_temp       = temp_file_path + dir_app_root + dir_imac2;

            // Only the first dropped file is imported; any others in the same drop are ignored.
            string temp_file      = dir_temp + System.IO.Path.GetFileName(files[0]);
            
            // Remove old, empty and re-create %temp%/....
            utils.Directory_RemoveRecursive(dir_temp);
            // The folder was removed just before, so afterwards it holds only this copy and no
            // stale copies from earlier drops.
            Utils_File.Directory_Create(dir_temp);
            // Copy export to %temp% directory
            Utils_File.File_Copy(files[0], dir_temp);
            // Process BINARY file, OR, UPDATE SLP MODBUS_PDCT_DICT
            bool result                 = true;
            
            string ext                  = ".bin";
            string name_pdct            = "slp_pdct.txt";
            // Extensions are compared in lower case, so .BIN also qualifies. A file that is
            // neither .bin nor named slp_pdct.txt in any case leaves result true and reports an
            // import error.
            if (string.Compare(System.IO.Path.GetExtension(files[0]).ToLower(), ext) == 0)
            {
                // The parse works on the temp copy, but the original path is what is shown and
                // later used for the CSV save and the Explorer view. New rows also pick up SLP
                // labels from an earlier PDCT drop.
                if (FileDrop_Process_Binary(temp_file) == ok)
                {
                    bin_filename_textBox.Text = files[0];
                    result                    = false;
                    
                    Slp_PDCT_ApplyDataToLogView();
                }
            }
            else if (string.Compare(System.IO.Path.GetFileName(files[0]).ToLower(), name_pdct) == 0)
            {
                // A PDCT file only relabels the existing rows; it does not touch the trip log.
                if (FileDrop_Process_Slp_PDCT(temp_file) == ok)
                {
                    pdct_filename_textBox.Text = files[0];
                    result                     = false;
                }
            }

            table.Gui_Hide();
            
            if (result == false)
            {
                MessageBox.Show("Import was successful\r\n\r\n(Note, file does not include a checksum, so integrity cannot be 100% verified)",
                                "Import Complete",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show("Import errors encountered",
                                "Import Failed",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            
            // The wait window is released once the user has dismissed the result message.
            if (table != null) table.Dispose();

            //-------------------------
            // Final tweaks after import
            //-------------------------
            Register_Changes_DGV_ApplyShowRules();
            // ApplyShowRules has already set CurrentCell to null, so this call blanks the bit
            // grid, byte boxes and info text. These final steps also run after a failed import,
            // re-filtering whatever rows the grid still holds.
            register_changes_dgv.ClearSelection();
            Register_Changes_DGV_SelectionChanged();

        }

        //--------------------------------
        bool FileDrop_Process_Slp_PDCT(string pdct_file)
        {
            const bool        ok = true;
            
            // Loads the dictionary into imac_utils, where the grid and bit views read it; on
            // success the existing rows are relabelled at once.
            if (imac_utils.SLP_PDCT_File_Load(pdct_file) == ok)
            {
                Slp_PDCT_ApplyDataToLogView();
                return true;
            }
                           
            return false;
        }
        
        //--------------------------------
        /// <summary>
        /// Import a binary trip log: a run of snap-shots (blocks) of 1544 big-endian (Modbus
        /// order) 16-bit words each. Words 0-6 are the block's date-time (year, month, day, hour,
        /// minute, second, millisecond), word 7 the data error flag (not 0 = the controller marked
        /// the snap-shot bad) and words 8-1543 the registers $000-$5FF. The time offset of a block
        /// is its time from the first block, in ms. Needs at least two whole blocks.
        /// </summary>
        //--------------------------------
        bool FileDrop_Process_Binary(string bin_file)
        {
            const int         header_words = 8;
            // 3088 bytes per block: (8 + 1536) words of 2 bytes each. For example, a 1700-block
            // file is 5,249,600 bytes.
            const int         block_bytes  = (header_words + 1536) * 2;
            byte[]            data;
            
            status_log.Add("FileDrop_Process_Binary()");
            
            try
            {
                // The whole file is read into memory; a read error is logged and the import fails
                // without touching the current log.
                data = System.IO.File.ReadAllBytes(bin_file);
            }
            catch (Exception ex)
            {
                status_log.Add(ex.Message);
                return false;
            }
            
            // A partial block or fewer than two blocks (6176 bytes) rejects the file. For example,
            // 6200 bytes fails the modulo test.
            if ((data.Length % block_bytes != 0) || (data.Length < (2 * block_bytes)))
            {
                status_log.Add("File size " + data.Length + " is not 2 or more blocks of " + block_bytes + " bytes");
                return false;
            }
            
            // Built locally and stored in the field only after every block has parsed.
            Imac2_Trip_Log    trip_log = new Imac2_Trip_Log();
            DateTime          first    = new DateTime();
            
            for (int block=0; block<(data.Length / block_bytes); block++)
            {
                // Each block is converted on its own, starting at byte block * 3088; the byte
                // order comes from Convert_ucArray_To_usArray.
                ushort[]            words = utils.Convert_ucArray_To_usArray(data, block * block_bytes, block_bytes);
                Imac2_Trip_Log_Item item  = new Imac2_Trip_Log_Item();
                DateTime            datetime;
                
                try
                {
                    // The ushort words widen to int. Any out-of-range part, such as month 13 or an
                    // all-zero header, throws and aborts the whole import.
                    datetime = new DateTime(words[0], words[1], words[2], words[3], words[4], words[5], words[6]);
                }
                catch (ArgumentOutOfRangeException)
                {
                    status_log.Add("Block " + block + ": invalid date-time");
                    return false;
                }
                
                item.datetime       = datetime;
                // The flag is only recorded and logged; the block is still kept and diffed like
                // any other.
                item.data_error     = (words[7] != 0);
                item.modbus_map_raw = new ushort[1536];
                // Copies the 1536 register words, skipping the 8 header words.
                Array.Copy(words, header_words, item.modbus_map_raw, 0, 1536);
                
                if (block == 0)
                {
                    // The first block's stamp is the zero point for every time offset.
                    first                      = datetime;
                    trip_log.time_first_block  = datetime;
                }
                else
                {
                    // Shortest and longest time between two snap-shots, in ms.
                    int diff = (int) (datetime - (DateTime) trip_log.time_previous).TotalMilliseconds;
                    // A minimum of -1 counts as "no interval yet", so the first gap always sets
                    // the minimum.
                    if ((trip_log.time_min_block_diff == -1) || (diff < trip_log.time_min_block_diff))
                        trip_log.time_min_block_diff = diff;
                    if (diff > trip_log.time_max_block_diff)
                        trip_log.time_max_block_diff = diff;
                }
                // Example: blocks stamped 12:00:00.000, .010 and .020 get offsets 0, 10 and 20,
                // and both the minimum and maximum interval end at 10.
                item.time_offset          = (int) (datetime - first).TotalMilliseconds;
                trip_log.time_previous    = datetime;
                
                if (item.data_error == true)
                {
                    status_log.Add("Block " + block + ": data error flag set");
                }
                
                trip_log.items.Add(item);
                trip_log.item_cnt++;
            }
            
            // time_previous now holds the last block's stamp, so the total span is last minus
            // first.
            trip_log.time_last_block  = trip_log.time_previous;
            trip_log.timespan_total   = (DateTime) trip_log.time_last_block - first;
            imac2_trip_log            = trip_log;
            
            status_log.Add("Blocks = " + trip_log.item_cnt 
                           + ", Timespan = " + ((TimeSpan) trip_log.timespan_total).TotalMilliseconds + "ms"
                           + ", Block interval = " + trip_log.time_min_block_diff + "-" + trip_log.time_max_block_diff + "ms");
            
            // Date and time shown are those of block 0, to the millisecond.
            date_textBox.Text         = first.ToString("yyyy-MM-dd");
            time_textBox.Text         = first.ToString("HH:mm:ss.fff");
            
            // BuildList must run first, because the grid update reads the list it creates.
            Register_Changes_BuildList();
            Register_Changes_DGV_Update();
            
            // Save and View rely on bin_filename_textBox, which FileDrop_Process sets right after
            // this returns true.
            file_save_button.Enabled  = true;
            file_view_button.Enabled  = true;
            
            return true;
        }
        

        //--------------------------------
        void Slp_PDCT_ApplyDataToLogView()
        {
            //--------------------------
            // Check dictionary exists
            //--------------------------
            if (imac_utils.SLP_PDCT_Dictionary_Exists() == false)
            {
                // Without a dictionary nothing is relabelled and the column header keeps its text.
                return;
            }
                
            string      old_label;
            string      label;
            
            //--------------------------
            // Iterate reg changes and update labels
            //--------------------------
            if ((imac2_trip_log != null) && (imac2_trip_log.registers_which_changed.Count != 0))
            {
                foreach (DataGridViewRow row in register_changes_dgv.Rows)
                {
                    // Strips a label appended earlier. The pattern removes everything from the
                    // first space-bracket to the last closing bracket, so "Flags [run]" becomes
                    // "Flags".
                    old_label                   = row.Cells[5].Value.ToString();
                    old_label                   = Regex.Replace(old_label, " \\[.+\\]", "");
                    
                    // The hidden column 2 holds the plain decimal address used for dictionary
                    // lookups.
                    int    addr                 = Convert.ToInt32(row.Cells[2].Value);
                    label                       = imac_utils.SLP_PDCT_Dictionary_Get_RegisterName(addr);
                    
                    // Empty labels and "SystemStatus" are not shown; those rows get the stripped
                    // name back, which drops any stale label.
                    if ((label != "") && (label != "SystemStatus"))
                    {
                    
                        // The label is not appended when the name already contains its text.
                        if (old_label.Contains(label) == false)
                        {
                            old_label        = old_label + " [" + label + "]";
                            row.Cells[5].Value = old_label;
                        }
                    
                    }
                    else
                    {
                        // The stripped name is written back so a label from an older dictionary
                        // disappears.
                        row.Cells[5].Value = old_label;
                    }
                }
            }
            
            // Append [SLP Label] to header title
            register_changes_dgv.Columns[5].HeaderText = "Register [SLP Label]";

        }
        

        
        //--------------------------------
        private void ImportSummary_Update()
        {
            // Zero covers both the case where no filter has run yet and the case where a filter
            // hid every row; both show only the total.
            if (filtered_count == 0)
            {
                import_summary_label.Text =   "(Total records = "
                                            + register_changes_dgv.RowCount + ")";
            }
            else
            {
                import_summary_label.Text =   "(Total records = "
                                            + register_changes_dgv.RowCount 
                                            + " | Shown = "
                                            + filtered_count + ")";
            }
        }

        //--------------------------------
        /// <summary>
        /// Init registers to show checkbox
        /// </summary>
        //--------------------------------        
        void RegistersToShow_Init()
        {
            // ApplyShowRules reads each range from the bracket text, so labels must keep the hex
            // [$first-$last] or [$addr] form. CUSTOM at index 15 is handled by its index instead,
            // and both that rule and the min/max box toggle hard-code 15.
            registers_to_show_checkedListBox.Items.AddRange(new Object[] {
                "ALL"        + "        [$000-$5FF]",       //00
                "DATA"       + "       [$000-$0FF]",        //01
                "SYS STATUS" + " [$100]",                     //02
                "STATUS"     + "     [$101-$1FF]",            //03
                "MEOL R"     + "     [$160]",                //04
                "EOL R"      + "      [$200]",                //05
                "RESISTANCE" + " [$201-$2FF]",               //06
                "SHUNT R"    + "    [$300]",                 //07
                "ERROR"      + "      [$301-$3FF]",          //08
                "SYSTEM"     + "     [$400-$416]",           //09
                "SLP WORDS"  + "  [$417-$47E]",              //10
                "GENBUF"     + "     [$480-$4FF]",           //11

                "NVM SYS"    + "    [$500-$51F]",            //12
                "NVM SLP"    + "    [$520-$57F]",            //13
                "GENBUF2"    + "    [$580-$5FF]",            //14
                "CUSTOM"     + "     [$XXX-$XXX]"            //15
                
            });
            // ALL starts checked so that the first import shows every change.
            registers_to_show_checkedListBox.SetItemCheckState(0, CheckState.Checked);
        }
        



        
        //--------------------------------
        /// <summary>
        /// Build the register changes list
        /// </summary>
        //--------------------------------
        void Register_Changes_BuildList()
        {
            status_log.Add("Register_Changes_BuildList()");
            
            int                 addr;
            Imac2_Trip_Log_Register    reg_change;
            
            // The list is rebuilt from scratch on each import.
            imac2_trip_log.registers_which_changed = new ArrayList();
            
            // Starts at 1 because each block is compared with the one before it; block 0 serves
            // only as the first baseline. Entries come out ordered by block, then by address.
            for (int block=1; block<imac2_trip_log.items.Count; block++)
            {
                Imac2_Trip_Log_Item block_current  = imac2_trip_log.items[block]   as Imac2_Trip_Log_Item;
                Imac2_Trip_Log_Item block_prev     = imac2_trip_log.items[block-1] as Imac2_Trip_Log_Item;


                for (addr=0; addr<1536; addr++)
                {
                    // Example: register 257 ($101) going from 5 to 7 between blocks 3 and 4 gives
                    // one entry: block 4, prev 5, new 7, with block 4's time offset.
                    if (block_current.modbus_map_raw[addr] != block_prev.modbus_map_raw[addr])
                    {
                        reg_change             = new Imac2_Trip_Log_Register();
                        
                        reg_change.addr        = addr;
                        reg_change.block_number= block;
                        reg_change.value_prev  = block_prev.modbus_map_raw[addr];
                        reg_change.value_new   = block_current.modbus_map_raw[addr];
                        reg_change.time_offset = block_current.time_offset;
                        
                        imac2_trip_log.registers_which_changed.Add(reg_change);
                    }
                }


            }
            
        }

        //--------------------------------
        void Register_Changes_DGV_Update()
        {
            // Layout is suspended while possibly thousands of rows are written.
            this.SuspendLayout();
            register_changes_dgv.SuspendLayout();
            
            status_log.Add("Register_Changes_Update_DGV()");
        
            // Setting RowCount creates all rows up front; each one is then filled by index.
            register_changes_dgv.RowCount  = imac2_trip_log.registers_which_changed.Count;
            
            object[]                row_data;
            Imac2_Trip_Log_Register def;
            
            // Counter that yields to the message loop every 100 rows so the window stays
            // responsive on large logs.
            int                    i = 100;
            for (int row=0;row<imac2_trip_log.registers_which_changed.Count; row++)
            {
                def                = imac2_trip_log.registers_which_changed[row] as Imac2_Trip_Log_Register;
                
                // Fills columns 0 to 7. The decimal values in 6 and 7 stay hidden and feed the
                // detail views, while columns 8 and 9 are set afterwards.
                row_data           = new object[]
                {
                        (row+1),                         //Index
                        def.block_number,                //Block
                        def.addr,                        //Address
                        "$"       + String.Format("{0,3:X3}",  def.addr), //Address Hex
                        def.time_offset,                 //Time Offset
                        modbus_map_info.reg_name_list[def.addr][0],        //Reg Name
                        def.value_prev,                  //Value Prev
                        def.value_new                    //Value New
                };
                
                // Writes the values into consecutive columns from 0.
                dgv.Cell_Set_MultipleCols(register_changes_dgv, row_data, row, 0);
                
                i--;
                if (i == 0)
                {
                    Application.DoEvents(); // changes cursor to hourglass, and allows exit events
                    i = 100;
                }
                
            }
            
            // Fills the shown value columns according to the Hex Mode box.
            Register_Changes_DGV_ValueHexDec();
            
            register_changes_dgv.ResumeLayout();
            this.ResumeLayout();
        }
      
        //--------------------------------
        void Register_Changes_DGV_ValueHexDec()
        {
            const bool            hex     = true;

            for (int row=0; row<register_changes_dgv.RowCount; row++)
            {
                   // Row N is read against list entry N, the order in which
                   // Register_Changes_DGV_Update wrote them.
                   Imac2_Trip_Log_Register def = imac2_trip_log.registers_which_changed[row] as Imac2_Trip_Log_Register;
                   
                   object[] col_data;
                   // Hex example: 4660 shows as $1234 and 10 as $000A.
                   if (hex_mode_checkBox.Checked == hex)
                   {
                        col_data = new object[]
                        {
                                "$" + String.Format("{0,4:X4}", def.value_prev), //Prev Value
                                "$" + String.Format("{0,4:X4}", def.value_new)   //New Value
                        };
                   }
                   else
                   {
                        col_data = new object[]
                        {
                                def.value_prev,         //Prev Value 
                                def.value_new           //New Value
                        };
                   }
                   // These two values go into columns 8 and 9.
                   dgv.Cell_Set_MultipleCols(register_changes_dgv, col_data, row, 8);
                    
            }
        }

        //--------------------------------
        /// <summary>
        /// Show only the rows whose address is in a checked "Registers to Show" item. Each item's
        /// range is its "[$first-$last]" or "[$addr]" text; CUSTOM takes the min and max address
        /// boxes.
        /// </summary>
        //--------------------------------
        void Register_Changes_DGV_ApplyShowRules()
        {
            // One flag per register address from $000 to $5FF, set for the union of all checked
            // ranges. With nothing checked, every row is hidden.
            bool[]      show     = new bool[1536];
            int         first    = 0;
            int         last     = 0;
            
            foreach (int idx in registers_to_show_checkedListBox.CheckedIndices)
            {
                if (idx == 15)
                {
                    // An empty or part filled box gives no range.
                    if ((Utils.StringTo_Int32(min_addr_textBox.Text, 16, ref first) == false) ||
                        (Utils.StringTo_Int32(max_addr_textBox.Text, 16, ref last) == false))
                    {
                        // Skips only this item; other checked ranges still apply.
                        continue;
                    }
                }
                else
                {
                    // Example: "[$000-$5FF]" gives 0 and 1535, while "[$100]" has no second group,
                    // so first and last are both 256.
                    Match range = Regex.Match(registers_to_show_checkedListBox.Items[idx].ToString(), "\\[\\$([0-9A-F]+)(-\\$([0-9A-F]+))?\\]");
                    first       = Convert.ToInt32(range.Groups[1].Value, 16);
                    last        = range.Groups[3].Success ? Convert.ToInt32(range.Groups[3].Value, 16) : first;
                }
                
                // The bound on show.Length clips custom ranges past $5FF, and a minimum above the
                // maximum marks nothing.
                for (int addr=first; (addr<=last) && (addr<show.Length); addr++)
                {
                    show[addr] = true;
                }
            }
            
            // The current cell's row cannot be hidden, so the selection is dropped first.
            register_changes_dgv.CurrentCell = null;
            
            filtered_count = 0;
            foreach (DataGridViewRow row in register_changes_dgv.Rows)
            {
                // Rows are keyed by the hidden decimal address in column 2.
                row.Visible = show[Convert.ToInt32(row.Cells[2].Value)];
                if (row.Visible == true)
                {
                    filtered_count++;
                }
            }
            
            // Refreshes the label with the new visible count.
            ImportSummary_Update();
        }

        //--------------------------------
        /// <summary>
        /// View details of register change
        /// </summary>
        //--------------------------------      
        void Register_Changes_DGV_CellMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            
            int row_count  = register_changes_dgv.RowCount;
            
            if (e.RowIndex < row_count)
            {
                int col    = e.ColumnIndex;
            }
            
        }
        
        
        
        //--------------------------------        
        /// <summary>
        /// Show cell tool tips for all cells
        /// </summary>
        //--------------------------------      
        void Register_Changes_DGV_CellMouseEnter(DataGridViewCellEventArgs e)
        {
            // An index of -1 means the header row or header column; those cells get no tool tip.
            if ((e.RowIndex == -1) || (e.ColumnIndex == -1))
            {
                return;
            }
            
            string                 def;
            DataGridViewCell       cell;
                
            cell                   = register_changes_dgv.Rows[e.RowIndex].Cells[e.ColumnIndex];
            
            //------------------
            // Add Tool Tip
            //------------------
            if (e.ColumnIndex == 3)
            {
                def                         = (String) cell.Value;
                def                         = imac_utils.String_To_String(def, 
                                                                          ImacData_Type.uInt_16, 
                                                                          ImacData_Type.uInt_5);
                cell.ToolTipText            = " " + def; 
            }
        }
        

        
        //--------------------------------
        void Register_Changes_DGV_SelectionChanged()
        {
            // All three views read the current row's hidden columns; with no current cell, each
            // one blanks itself.
            RegisterBits_Dgv_Update();
            MsbLsb_Update();
            Register_Info_Update();
        }
        
        //--------------------------------
        void RegisterBits_Dgv_Update()
        {
            if ((register_changes_dgv.CurrentCell != null) && (register_changes_dgv.CurrentCell.RowIndex >= 0))
            {

                int         row    = register_changes_dgv.CurrentCell.RowIndex;
                int         addr    = Convert.ToInt32(register_changes_dgv.Rows[row].Cells[2].Value);

                // The combo index is cast straight to ImacSystemType, so the combo's item order
                // must match the enum.
                string sys_type  = imac_utils.SystemType_GetString((ImacSystemType) sys_type_comboBox.SelectedIndex);
                ModbusMapInfo_Item reg_info = utils.ModbusMapInfo_Get_ItemSet(modbus_map_info, addr, sys_type);

                // SLP bit names, when the dictionary has them for this address, take priority over
                // the map's bit descriptions.
                string[] slp_label_list  =  imac_utils.SLP_PDCT_Dictionary_Get_BitNameList(addr);
                if (slp_label_list != null)
                {
                    dgv.RegisterBits_DGV_UpdateName_Col(register_bits_dgv, slp_label_list);
                }
                else
                {
                    dgv.RegisterBits_DGV_UpdateName_Col(register_bits_dgv, reg_info.bit_desc_list);
                }   
                            
                // Decimal values come from hidden columns 6 and 7, so Hex Mode has no effect here;
                // previous goes to column 2 and new to column 3.
                int val_prev    = Convert.ToInt32(register_changes_dgv.Rows[row].Cells[6].Value);
                dgv.RegisterBits_DGV_UpdateValue_Col(register_bits_dgv, val_prev, 2);

                int val_new     = Convert.ToInt32(register_changes_dgv.Rows[row].Cells[7].Value);
                dgv.RegisterBits_DGV_UpdateValue_Col(register_bits_dgv, val_new, 3);
                
                
                //--------------------------------                
                // Which row has changed
                //--------------------------------                
                DataGridViewCellStyle reg_item_error_style  = new DataGridViewCellStyle();
                reg_item_error_style.ForeColor              = System.Drawing.Color.Orange;
                reg_item_error_style.SelectionForeColor     = System.Drawing.Color.Orange;
                
                // Rows whose Previous and New text differ are painted orange in columns 1 to 3.
                // The others are reset to the grid default so colours from the last selection do
                // not stay.
                for (int i = 0; i < register_bits_dgv.RowCount; i++)
                {
                    string   curr   = register_bits_dgv.Rows[i].Cells[3].Value.ToString();
                    string   prev   = register_bits_dgv.Rows[i].Cells[2].Value.ToString();
                    
                    if (prev != curr)
                    {
                        register_bits_dgv.Rows[i].Cells[1].Style = reg_item_error_style;
                        register_bits_dgv.Rows[i].Cells[2].Style = reg_item_error_style;
                        register_bits_dgv.Rows[i].Cells[3].Style = reg_item_error_style;
                    }
                    else
                    {
                        register_bits_dgv.Rows[i].Cells[1].Style = register_bits_dgv.DefaultCellStyle;
                        register_bits_dgv.Rows[i].Cells[2].Style = register_bits_dgv.DefaultCellStyle;
                        register_bits_dgv.Rows[i].Cells[3].Style = register_bits_dgv.DefaultCellStyle;
                    }
                }
                
                
            }
            else
            {
                
                // With no selection, every column except 0 (the bit number) is emptied.
                foreach (DataGridViewRow row in register_bits_dgv.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        if (cell.ColumnIndex != 0)
                        {
                            cell.Value = string.Empty;
                        }
                    }
                }
                
            }
        }

        //--------------------------------
        /// <summary>
        /// Show the high and low bytes of the selected row's previous and new values, in hex or
        /// decimal as the Hex Mode box says
        /// </summary>
        //--------------------------------
        void MsbLsb_Update()
        {
            const bool            hex     = true;
            
            if ((register_changes_dgv.CurrentCell != null) && (register_changes_dgv.CurrentCell.RowIndex >= 0))
            {
                int         row         = register_changes_dgv.CurrentCell.RowIndex;
                // Columns 6 and 7 hold the plain integer values, as in RegisterBits_Dgv_Update.
                int         val_prev    = Convert.ToInt32(register_changes_dgv.Rows[row].Cells[6].Value);
                int         val_new     = Convert.ToInt32(register_changes_dgv.Rows[row].Cells[7].Value);
                // The same format string serves both modes: "$" plus two hex digits, or the plain
                // number.
                string      format      = (hex_mode_checkBox.Checked == hex) ? "${0,2:X2}" : "{0}";
                
                // Example: 4660 (0x1234) gives MSB $12 and LSB $34 in hex, or 18 and 52 in
                // decimal.
                prev_msb_textBox.Text   = String.Format(format, (val_prev >> 8) & 0xFF);
                prev_lsb_textBox.Text   = String.Format(format, val_prev & 0xFF);
                new_msb_textBox.Text    = String.Format(format, (val_new >> 8) & 0xFF);
                new_lsb_textBox.Text    = String.Format(format, val_new & 0xFF);
            }
            else
            {
                prev_msb_textBox.Text   = "";
                prev_lsb_textBox.Text   = "";
                new_msb_textBox.Text    = "";
                new_lsb_textBox.Text    = "";
            }
        }
        
        //--------------------------------
        /// <summary>
        /// Show what is known of the selected row's register: its address, map name, SLP label
        /// and the map's info line for the chosen system type
        /// </summary>
        //--------------------------------
        void Register_Info_Update()
        {
            if ((register_changes_dgv.CurrentCell != null) && (register_changes_dgv.CurrentCell.RowIndex >= 0))
            {
                int         row         = register_changes_dgv.CurrentCell.RowIndex;
                // The hidden decimal address again keys the map and dictionary lookups.
                int         addr        = Convert.ToInt32(register_changes_dgv.Rows[row].Cells[2].Value);
                string      sys_type    = imac_utils.SystemType_GetString((ImacSystemType) sys_type_comboBox.SelectedIndex);
                ModbusMapInfo_Item reg_info = utils.ModbusMapInfo_Get_ItemSet(modbus_map_info, addr, sys_type);
                string      label       = imac_utils.SLP_PDCT_Dictionary_Get_RegisterName(addr);
                
                // Example: address 257 named Status gives "$101 (257)  Status", then "  [label]"
                // if the dictionary has one, then the map's info line on the next line.
                string      text        = "$" + String.Format("{0,3:X3}", addr) + " (" + addr + ")  " + reg_info.reg_name;
                if (label != "")
                {
                    text                = text + "  [" + label + "]";
                }
                if (reg_info.reg_info != "")
                {
                    text                = text + "\r\n" + reg_info.reg_info;
                }
                reg_info_textBox.Text   = text;
            }
            else
            {
                reg_info_textBox.Text   = "";
            }
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.pdf_data_analyser_tabPage = new System.Windows.Forms.TabPage();
            this.data_log_analyser_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.min_max_addr_label2 = new System.Windows.Forms.Label();
            this.min_max_addr_label1 = new System.Windows.Forms.Label();
            this.sys_type_label = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pdct_filename_textBox = new System.Windows.Forms.TextBox();
            this.file_save_button = new System.Windows.Forms.Button();
            this.file_view_button = new System.Windows.Forms.Button();
            this.import_summary_label = new System.Windows.Forms.Label();
            this.apply_registers_to_show_button = new System.Windows.Forms.Button();
            this.min_addr_textBox = new System.Windows.Forms.MaskedTextBox();
            this.max_addr_textBox = new System.Windows.Forms.MaskedTextBox();
            this.new_lsb_textBox = new System.Windows.Forms.TextBox();
            this.new_msb_textBox = new System.Windows.Forms.TextBox();
            this.prev_lsb_textBox = new System.Windows.Forms.TextBox();
            this.prev_msb_textBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.registers_to_show_checkedListBox = new System.Windows.Forms.CheckedListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.register_changes_dgv = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.block = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addr_dec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.addr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.time_offset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reg_name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prev_value_dec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.new_value_dec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value_prev = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.value_new = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.comment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.status_log_button = new System.Windows.Forms.Button();
            this.bin_filename_textBox = new System.Windows.Forms.TextBox();
            this.date_textBox = new System.Windows.Forms.TextBox();
            this.time_textBox = new System.Windows.Forms.TextBox();
            this.hex_mode_checkBox = new System.Windows.Forms.CheckBox();
            this.register_bits_dgv = new System.Windows.Forms.DataGridView();
            this.bit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.slp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.previous = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.new_bit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reg_info_textBox = new System.Windows.Forms.TextBox();
            this.sys_type_comboBox = new System.Windows.Forms.ComboBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.pdf_data_analyser_tabPage.SuspendLayout();
            this.data_log_analyser_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.register_changes_dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.register_bits_dgv)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.pdf_data_analyser_tabPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1259, 661);
            this.tabControl.TabIndex = 0;
            // 
            // pdf_data_analyser_tabPage
            // 
            this.pdf_data_analyser_tabPage.Controls.Add(this.data_log_analyser_tableLayoutPanel);
            this.pdf_data_analyser_tabPage.Location = new System.Drawing.Point(4, 23);
            this.pdf_data_analyser_tabPage.Name = "pdf_data_analyser_tabPage";
            this.pdf_data_analyser_tabPage.Padding = new System.Windows.Forms.Padding(3);
            this.pdf_data_analyser_tabPage.Size = new System.Drawing.Size(1251, 634);
            this.pdf_data_analyser_tabPage.TabIndex = 0;
            this.pdf_data_analyser_tabPage.Text = "Trip Log Analyser";
            this.pdf_data_analyser_tabPage.UseVisualStyleBackColor = true;
            // 
            // data_log_analyser_tableLayoutPanel
            // 
            this.data_log_analyser_tableLayoutPanel.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.data_log_analyser_tableLayoutPanel.ColumnCount = 63;
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.min_max_addr_label2, 46, 7);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.min_max_addr_label1, 42, 7);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.sys_type_label, 25, 5);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label7, 0, 3);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.pdct_filename_textBox, 4, 3);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.file_save_button, 28, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.file_view_button, 35, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.import_summary_label, 9, 5);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.apply_registers_to_show_button, 49, 1);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.min_addr_textBox, 44, 6);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.max_addr_textBox, 48, 6);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.new_lsb_textBox, 60, 6);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.new_msb_textBox, 60, 4);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.prev_lsb_textBox, 57, 6);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.prev_msb_textBox, 57, 4);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label6, 55, 6);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label5, 55, 4);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label4, 42, 1);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.registers_to_show_checkedListBox, 42, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label3, 0, 5);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label2, 12, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label1, 0, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.label17, 0, 0);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.register_changes_dgv, 0, 7);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.status_log_button, 58, 1);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.bin_filename_textBox, 4, 0);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.date_textBox, 4, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.time_textBox, 15, 2);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.hex_mode_checkBox, 20, 5);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.register_bits_dgv, 42, 8);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.reg_info_textBox, 42, 24);
            this.data_log_analyser_tableLayoutPanel.Controls.Add(this.sys_type_comboBox, 30, 5);
            this.data_log_analyser_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.data_log_analyser_tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.data_log_analyser_tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.data_log_analyser_tableLayoutPanel.Name = "data_log_analyser_tableLayoutPanel";
            this.data_log_analyser_tableLayoutPanel.RowCount = 26;
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.data_log_analyser_tableLayoutPanel.Size = new System.Drawing.Size(1245, 628);
            this.data_log_analyser_tableLayoutPanel.TabIndex = 1;
            // 
            // min_max_addr_label2
            // 
            this.min_max_addr_label2.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.min_max_addr_label2, 2);
            this.min_max_addr_label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.min_max_addr_label2.Location = new System.Drawing.Point(923, 148);
            this.min_max_addr_label2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.min_max_addr_label2.Name = "min_max_addr_label2";
            this.min_max_addr_label2.Size = new System.Drawing.Size(37, 14);
            this.min_max_addr_label2.TabIndex = 121;
            this.min_max_addr_label2.Text = "to";
            this.min_max_addr_label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.min_max_addr_label2.Visible = false;
            // 
            // min_max_addr_label1
            // 
            this.min_max_addr_label1.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.min_max_addr_label1, 2);
            this.min_max_addr_label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.min_max_addr_label1.Location = new System.Drawing.Point(843, 148);
            this.min_max_addr_label1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.min_max_addr_label1.Name = "min_max_addr_label1";
            this.min_max_addr_label1.Size = new System.Drawing.Size(37, 14);
            this.min_max_addr_label1.TabIndex = 120;
            this.min_max_addr_label1.Text = "Addr";
            this.min_max_addr_label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.min_max_addr_label1.Visible = false;
            // 
            // sys_type_label
            // 
            this.sys_type_label.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.sys_type_label, 5);
            this.sys_type_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sys_type_label.Location = new System.Drawing.Point(503, 123);
            this.sys_type_label.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.sys_type_label.Name = "sys_type_label";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.sys_type_label, 2);
            this.sys_type_label.Size = new System.Drawing.Size(97, 19);
            this.sys_type_label.TabIndex = 119;
            this.sys_type_label.Text = "System Type";
            this.sys_type_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.sys_type_label.Visible = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label7, 4);
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(3, 73);
            this.label7.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 39);
            this.label7.TabIndex = 117;
            this.label7.Text = "PDCT File";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pdct_filename_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.pdct_filename_textBox, 37);
            this.pdct_filename_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdct_filename_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.pdct_filename_textBox.Location = new System.Drawing.Point(83, 73);
            this.pdct_filename_textBox.Multiline = true;
            this.pdct_filename_textBox.Name = "pdct_filename_textBox";
            this.pdct_filename_textBox.ReadOnly = true;
            this.pdct_filename_textBox.Size = new System.Drawing.Size(734, 39);
            this.pdct_filename_textBox.TabIndex = 116;
            this.pdct_filename_textBox.Text = "Drag and Drop an iMAC SLP Code SLP_PDCT.txt file, ANYWHERE on this form to import" +
    "";
            this.toolTip.SetToolTip(this.pdct_filename_textBox, "The SLP_PDCT.txt file is generated by the SLP compiler, and contains variable labe" +
        "ls unique to the code being compiled. These will be auto added to the Register c" +
        "olumn");
            // 
            // file_save_button
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.file_save_button, 6);
            this.file_save_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.file_save_button.Enabled = false;
            this.file_save_button.Location = new System.Drawing.Point(560, 45);
            this.file_save_button.Margin = new System.Windows.Forms.Padding(0);
            this.file_save_button.Name = "file_save_button";
            this.file_save_button.Size = new System.Drawing.Size(120, 25);
            this.file_save_button.TabIndex = 115;
            this.file_save_button.Text = "Save to CSV File";
            this.file_save_button.UseVisualStyleBackColor = true;
            this.file_save_button.Click += new System.EventHandler(this.file_save_button_Click);
            // 
            // file_view_button
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.file_view_button, 5);
            this.file_view_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.file_view_button.Enabled = false;
            this.file_view_button.Location = new System.Drawing.Point(700, 45);
            this.file_view_button.Margin = new System.Windows.Forms.Padding(0);
            this.file_view_button.Name = "file_view_button";
            this.file_view_button.Size = new System.Drawing.Size(100, 25);
            this.file_view_button.TabIndex = 114;
            this.file_view_button.Text = "View Saved File";
            this.file_view_button.UseVisualStyleBackColor = true;
            this.file_view_button.Click += new System.EventHandler(this.file_view_button_Click);
            // 
            // import_summary_label
            // 
            this.import_summary_label.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.import_summary_label, 11);
            this.import_summary_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.import_summary_label.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.import_summary_label.Location = new System.Drawing.Point(183, 123);
            this.import_summary_label.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.import_summary_label.Name = "import_summary_label";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.import_summary_label, 2);
            this.import_summary_label.Size = new System.Drawing.Size(217, 19);
            this.import_summary_label.TabIndex = 113;
            this.import_summary_label.Text = "(import_summary)";
            this.import_summary_label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // apply_registers_to_show_button
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.apply_registers_to_show_button, 3);
            this.apply_registers_to_show_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.apply_registers_to_show_button.Location = new System.Drawing.Point(980, 20);
            this.apply_registers_to_show_button.Margin = new System.Windows.Forms.Padding(0);
            this.apply_registers_to_show_button.Name = "apply_registers_to_show_button";
            this.apply_registers_to_show_button.Size = new System.Drawing.Size(60, 25);
            this.apply_registers_to_show_button.TabIndex = 112;
            this.apply_registers_to_show_button.Text = "Apply";
            this.apply_registers_to_show_button.UseVisualStyleBackColor = true;
            this.apply_registers_to_show_button.Click += new System.EventHandler(this.apply_registers_to_show_button_Click);
            // 
            // min_addr_textBox
            // 
            this.min_addr_textBox.AsciiOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.min_addr_textBox, 2);
            this.min_addr_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.min_addr_textBox.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.min_addr_textBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.min_addr_textBox.Location = new System.Drawing.Point(883, 143);
            this.min_addr_textBox.Mask = "$>AAA";
            this.min_addr_textBox.Name = "min_addr_textBox";
            this.min_addr_textBox.PromptChar = '0';
            this.min_addr_textBox.ResetOnPrompt = false;
            this.min_addr_textBox.ResetOnSpace = false;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.min_addr_textBox, 2);
            this.min_addr_textBox.ShortcutsEnabled = false;
            this.min_addr_textBox.Size = new System.Drawing.Size(34, 22);
            this.min_addr_textBox.TabIndex = 1;
            this.min_addr_textBox.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.min_addr_textBox.Visible = false;
            this.min_addr_textBox.TextChanged += new System.EventHandler(this.min_textBox_TextChanged);
            this.min_addr_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.min_textBox_KeyDown);
            // 
            // max_addr_textBox
            // 
            this.max_addr_textBox.AsciiOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.max_addr_textBox, 2);
            this.max_addr_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.max_addr_textBox.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.max_addr_textBox.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
            this.max_addr_textBox.Location = new System.Drawing.Point(960, 143);
            this.max_addr_textBox.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.max_addr_textBox.Mask = "$>AAA";
            this.max_addr_textBox.Name = "max_addr_textBox";
            this.max_addr_textBox.PromptChar = '0';
            this.max_addr_textBox.ResetOnPrompt = false;
            this.max_addr_textBox.ResetOnSpace = false;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.max_addr_textBox, 2);
            this.max_addr_textBox.ShortcutsEnabled = false;
            this.max_addr_textBox.Size = new System.Drawing.Size(37, 22);
            this.max_addr_textBox.TabIndex = 2;
            this.max_addr_textBox.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
            this.max_addr_textBox.Visible = false;
            this.max_addr_textBox.TextChanged += new System.EventHandler(this.max_textBox_TextChanged);
            this.max_addr_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.max_textBox_KeyDown);
            // 
            // new_lsb_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.new_lsb_textBox, 2);
            this.new_lsb_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.new_lsb_textBox.Location = new System.Drawing.Point(1203, 143);
            this.new_lsb_textBox.Name = "new_lsb_textBox";
            this.new_lsb_textBox.ReadOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.new_lsb_textBox, 2);
            this.new_lsb_textBox.Size = new System.Drawing.Size(34, 22);
            this.new_lsb_textBox.TabIndex = 110;
            // 
            // new_msb_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.new_msb_textBox, 2);
            this.new_msb_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.new_msb_textBox.Location = new System.Drawing.Point(1203, 118);
            this.new_msb_textBox.Name = "new_msb_textBox";
            this.new_msb_textBox.ReadOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.new_msb_textBox, 2);
            this.new_msb_textBox.Size = new System.Drawing.Size(34, 22);
            this.new_msb_textBox.TabIndex = 109;
            // 
            // prev_lsb_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.prev_lsb_textBox, 2);
            this.prev_lsb_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prev_lsb_textBox.Location = new System.Drawing.Point(1143, 143);
            this.prev_lsb_textBox.Name = "prev_lsb_textBox";
            this.prev_lsb_textBox.ReadOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.prev_lsb_textBox, 2);
            this.prev_lsb_textBox.Size = new System.Drawing.Size(34, 22);
            this.prev_lsb_textBox.TabIndex = 108;
            // 
            // prev_msb_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.prev_msb_textBox, 2);
            this.prev_msb_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prev_msb_textBox.Location = new System.Drawing.Point(1143, 118);
            this.prev_msb_textBox.Name = "prev_msb_textBox";
            this.prev_msb_textBox.ReadOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.prev_msb_textBox, 2);
            this.prev_msb_textBox.Size = new System.Drawing.Size(34, 22);
            this.prev_msb_textBox.TabIndex = 107;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label6, 2);
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Location = new System.Drawing.Point(1103, 143);
            this.label6.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label6.Name = "label6";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.label6, 2);
            this.label6.Size = new System.Drawing.Size(37, 19);
            this.label6.TabIndex = 106;
            this.label6.Text = "LSB";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label5, 2);
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(1103, 118);
            this.label5.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label5.Name = "label5";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.label5, 2);
            this.label5.Size = new System.Drawing.Size(37, 19);
            this.label5.TabIndex = 105;
            this.label5.Text = "MSB";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label4, 7);
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(843, 23);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(137, 22);
            this.label4.TabIndex = 103;
            this.label4.Text = "Registers to Show";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.label4, "Filter the changed registers table");
            // 
            // registers_to_show_checkedListBox
            // 
            this.registers_to_show_checkedListBox.CheckOnClick = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.registers_to_show_checkedListBox, 10);
            this.registers_to_show_checkedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.registers_to_show_checkedListBox.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.registers_to_show_checkedListBox.FormattingEnabled = true;
            this.registers_to_show_checkedListBox.IntegralHeight = false;
            this.registers_to_show_checkedListBox.Location = new System.Drawing.Point(840, 45);
            this.registers_to_show_checkedListBox.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.registers_to_show_checkedListBox.Name = "registers_to_show_checkedListBox";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.registers_to_show_checkedListBox, 4);
            this.registers_to_show_checkedListBox.ScrollAlwaysVisible = true;
            this.registers_to_show_checkedListBox.Size = new System.Drawing.Size(199, 95);
            this.registers_to_show_checkedListBox.TabIndex = 102;
            this.registers_to_show_checkedListBox.SelectedIndexChanged += new System.EventHandler(this.registers_to_show_checkedListBox_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label3, 9);
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(3, 123);
            this.label3.Margin = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.label3.Name = "label3";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.label3, 2);
            this.label3.Size = new System.Drawing.Size(177, 22);
            this.label3.TabIndex = 101;
            this.label3.Text = "Table of register changes";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip.SetToolTip(this.label3, "Summary of the modbus registers which have changed from one snap-shot (1-1700) to" +
        " the next");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label2, 3);
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(243, 48);
            this.label2.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 19);
            this.label2.TabIndex = 96;
            this.label2.Text = "Time";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label1, 4);
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 19);
            this.label1.TabIndex = 95;
            this.label1.Text = "Date";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.label17, 4);
            this.label17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label17.Location = new System.Drawing.Point(3, 3);
            this.label17.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.label17.Name = "label17";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.label17, 2);
            this.label17.Size = new System.Drawing.Size(77, 39);
            this.label17.TabIndex = 94;
            this.label17.Text = "Bin File";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // register_changes_dgv
            // 
            this.register_changes_dgv.AllowUserToAddRows = false;
            this.register_changes_dgv.AllowUserToDeleteRows = false;
            this.register_changes_dgv.AllowUserToResizeRows = false;
            this.register_changes_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.register_changes_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.block,
            this.addr_dec,
            this.addr,
            this.time_offset,
            this.reg_name,
            this.prev_value_dec,
            this.new_value_dec,
            this.value_prev,
            this.value_new,
            this.comment});
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.register_changes_dgv, 41);
            this.register_changes_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.register_changes_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.register_changes_dgv.Location = new System.Drawing.Point(3, 150);
            this.register_changes_dgv.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.register_changes_dgv.MultiSelect = false;
            this.register_changes_dgv.Name = "register_changes_dgv";
            this.register_changes_dgv.RowHeadersVisible = false;
            this.register_changes_dgv.RowHeadersWidth = 51;
            this.register_changes_dgv.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.register_changes_dgv, 19);
            this.register_changes_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.register_changes_dgv.ShowCellErrors = false;
            this.register_changes_dgv.ShowEditingIcon = false;
            this.register_changes_dgv.ShowRowErrors = false;
            this.register_changes_dgv.Size = new System.Drawing.Size(814, 475);
            this.register_changes_dgv.TabIndex = 0;
            this.register_changes_dgv.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.register_changes_dgv_CellMouseDoubleClick);
            this.register_changes_dgv.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.register_changes_dgv_CellMouseEnter);
            this.register_changes_dgv.SelectionChanged += new System.EventHandler(this.register_changes_dgv_SelectionChanged);
            // 
            // Index
            // 
            this.Index.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Index.HeaderText = "Index";
            this.Index.MinimumWidth = 50;
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Width = 63;
            // 
            // block
            // 
            this.block.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.block.HeaderText = "Block";
            this.block.MinimumWidth = 50;
            this.block.Name = "block";
            this.block.ReadOnly = true;
            this.block.Width = 60;
            // 
            // addr_dec
            // 
            this.addr_dec.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.addr_dec.HeaderText = "Addr_Dec";
            this.addr_dec.MinimumWidth = 6;
            this.addr_dec.Name = "addr_dec";
            this.addr_dec.ReadOnly = true;
            this.addr_dec.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.addr_dec.Visible = false;
            this.addr_dec.Width = 67;
            // 
            // addr
            // 
            this.addr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.addr.HeaderText = "Addr";
            this.addr.MinimumWidth = 50;
            this.addr.Name = "addr";
            this.addr.ReadOnly = true;
            this.addr.Width = 58;
            // 
            // time_offset
            // 
            this.time_offset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.time_offset.HeaderText = "Time Offset (ms)";
            this.time_offset.MinimumWidth = 60;
            this.time_offset.Name = "time_offset";
            this.time_offset.ReadOnly = true;
            this.time_offset.Width = 60;
            // 
            // reg_name
            // 
            this.reg_name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.reg_name.HeaderText = "Register";
            this.reg_name.MinimumWidth = 6;
            this.reg_name.Name = "reg_name";
            this.reg_name.ReadOnly = true;
            this.reg_name.Width = 170;
            // 
            // prev_value_dec
            // 
            this.prev_value_dec.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.prev_value_dec.HeaderText = "Prev_Value_Dec";
            this.prev_value_dec.MinimumWidth = 6;
            this.prev_value_dec.Name = "prev_value_dec";
            this.prev_value_dec.ReadOnly = true;
            this.prev_value_dec.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.prev_value_dec.Visible = false;
            this.prev_value_dec.Width = 102;
            // 
            // new_value_dec
            // 
            this.new_value_dec.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.new_value_dec.HeaderText = "New_Value_Dec";
            this.new_value_dec.MinimumWidth = 6;
            this.new_value_dec.Name = "new_value_dec";
            this.new_value_dec.ReadOnly = true;
            this.new_value_dec.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.new_value_dec.Visible = false;
            this.new_value_dec.Width = 103;
            // 
            // value_prev
            // 
            this.value_prev.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.value_prev.HeaderText = "Prev Value";
            this.value_prev.MinimumWidth = 50;
            this.value_prev.Name = "value_prev";
            this.value_prev.ReadOnly = true;
            this.value_prev.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.value_prev.Width = 64;
            // 
            // value_new
            // 
            this.value_new.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.value_new.HeaderText = "New Value";
            this.value_new.MinimumWidth = 50;
            this.value_new.Name = "value_new";
            this.value_new.ReadOnly = true;
            this.value_new.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.value_new.Width = 65;
            // 
            // comment
            // 
            this.comment.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.comment.HeaderText = "Comment";
            this.comment.MaxInputLength = 50;
            this.comment.MinimumWidth = 6;
            this.comment.Name = "comment";
            // 
            // status_log_button
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.status_log_button, 4);
            this.status_log_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_log_button.Location = new System.Drawing.Point(1160, 20);
            this.status_log_button.Margin = new System.Windows.Forms.Padding(0);
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Size = new System.Drawing.Size(80, 25);
            this.status_log_button.TabIndex = 3;
            this.status_log_button.Text = "Status Log";
            this.toolTip.SetToolTip(this.status_log_button, "Contains debug info, if there is a file loading error");
            this.status_log_button.UseVisualStyleBackColor = true;
            this.status_log_button.Click += new System.EventHandler(this.status_log_button_Click);
            // 
            // bin_filename_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.bin_filename_textBox, 37);
            this.bin_filename_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bin_filename_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.bin_filename_textBox.Location = new System.Drawing.Point(83, 3);
            this.bin_filename_textBox.Multiline = true;
            this.bin_filename_textBox.Name = "bin_filename_textBox";
            this.bin_filename_textBox.ReadOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.bin_filename_textBox, 2);
            this.bin_filename_textBox.Size = new System.Drawing.Size(734, 39);
            this.bin_filename_textBox.TabIndex = 97;
            this.bin_filename_textBox.Text = "Drag and Drop an iMAC 2 BINARY log File OR an SLP code SLP_PDCT.txt file, ANYWHERE" +
    " on this form to import";
            this.toolTip.SetToolTip(this.bin_filename_textBox, "The binary files, are 5MB in size, and contain 17 seconds of data, at an interval" +
        " of 10ms per snap-shot");
            // 
            // date_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.date_textBox, 8);
            this.date_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.date_textBox.Location = new System.Drawing.Point(83, 48);
            this.date_textBox.Name = "date_textBox";
            this.date_textBox.ReadOnly = true;
            this.date_textBox.Size = new System.Drawing.Size(154, 22);
            this.date_textBox.TabIndex = 98;
            // 
            // time_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.time_textBox, 8);
            this.time_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.time_textBox.Location = new System.Drawing.Point(303, 48);
            this.time_textBox.Name = "time_textBox";
            this.time_textBox.ReadOnly = true;
            this.time_textBox.Size = new System.Drawing.Size(154, 22);
            this.time_textBox.TabIndex = 99;
            this.toolTip.SetToolTip(this.time_textBox, "This is the timestamp of the first (of 1700) register snap-shots (blocks)");
            // 
            // hex_mode_checkBox
            // 
            this.hex_mode_checkBox.AutoSize = true;
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.hex_mode_checkBox, 5);
            this.hex_mode_checkBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hex_mode_checkBox.Location = new System.Drawing.Point(403, 123);
            this.hex_mode_checkBox.Name = "hex_mode_checkBox";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.hex_mode_checkBox, 2);
            this.hex_mode_checkBox.Size = new System.Drawing.Size(94, 19);
            this.hex_mode_checkBox.TabIndex = 100;
            this.hex_mode_checkBox.Text = "Hex Mode";
            this.toolTip.SetToolTip(this.hex_mode_checkBox, "Switch between Decimal and Hex for Previous and New value columns");
            this.hex_mode_checkBox.UseVisualStyleBackColor = true;
            this.hex_mode_checkBox.CheckedChanged += new System.EventHandler(this.hex_mode_checkBox_CheckedChanged);
            // 
            // register_bits_dgv
            // 
            this.register_bits_dgv.AllowUserToAddRows = false;
            this.register_bits_dgv.AllowUserToDeleteRows = false;
            this.register_bits_dgv.AllowUserToResizeColumns = false;
            this.register_bits_dgv.AllowUserToResizeRows = false;
            this.register_bits_dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.register_bits_dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.register_bits_dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.register_bits_dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.bit,
            this.slp,
            this.previous,
            this.new_bit});
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.register_bits_dgv, 20);
            this.register_bits_dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.register_bits_dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.register_bits_dgv.Location = new System.Drawing.Point(840, 168);
            this.register_bits_dgv.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.register_bits_dgv.MultiSelect = false;
            this.register_bits_dgv.Name = "register_bits_dgv";
            this.register_bits_dgv.ReadOnly = true;
            this.register_bits_dgv.RowHeadersVisible = false;
            this.register_bits_dgv.RowHeadersWidth = 51;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.register_bits_dgv, 16);
            this.register_bits_dgv.RowTemplate.Height = 18;
            this.register_bits_dgv.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.register_bits_dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.register_bits_dgv.ShowCellErrors = false;
            this.register_bits_dgv.ShowCellToolTips = false;
            this.register_bits_dgv.ShowEditingIcon = false;
            this.register_bits_dgv.ShowRowErrors = false;
            this.register_bits_dgv.Size = new System.Drawing.Size(400, 364);
            this.register_bits_dgv.TabIndex = 104;
            // 
            // bit
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.bit.DefaultCellStyle = dataGridViewCellStyle1;
            this.bit.HeaderText = "Bit";
            this.bit.MinimumWidth = 6;
            this.bit.Name = "bit";
            this.bit.ReadOnly = true;
            this.bit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.bit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.bit.Width = 27;
            // 
            // slp
            // 
            this.slp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.slp.HeaderText = "Name / SLP Label";
            this.slp.MinimumWidth = 6;
            this.slp.Name = "slp";
            this.slp.ReadOnly = true;
            this.slp.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.slp.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // previous
            // 
            this.previous.HeaderText = "Previous";
            this.previous.MinimumWidth = 6;
            this.previous.Name = "previous";
            this.previous.ReadOnly = true;
            this.previous.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.previous.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.previous.Width = 58;
            // 
            // new_bit
            // 
            this.new_bit.HeaderText = "New";
            this.new_bit.MinimumWidth = 6;
            this.new_bit.Name = "new_bit";
            this.new_bit.ReadOnly = true;
            this.new_bit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.new_bit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.new_bit.Width = 38;
            // 
            // reg_info_textBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.reg_info_textBox, 20);
            this.reg_info_textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reg_info_textBox.Location = new System.Drawing.Point(840, 538);
            this.reg_info_textBox.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.reg_info_textBox.Multiline = true;
            this.reg_info_textBox.Name = "reg_info_textBox";
            this.reg_info_textBox.ReadOnly = true;
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.reg_info_textBox, 2);
            this.reg_info_textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.reg_info_textBox.Size = new System.Drawing.Size(400, 87);
            this.reg_info_textBox.TabIndex = 111;
            this.reg_info_textBox.Text = "Additional register info, where available";
            // 
            // sys_type_comboBox
            // 
            this.data_log_analyser_tableLayoutPanel.SetColumnSpan(this.sys_type_comboBox, 10);
            this.sys_type_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sys_type_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sys_type_comboBox.FormattingEnabled = true;
            this.sys_type_comboBox.Location = new System.Drawing.Point(603, 123);
            this.sys_type_comboBox.Name = "sys_type_comboBox";
            this.data_log_analyser_tableLayoutPanel.SetRowSpan(this.sys_type_comboBox, 2);
            this.sys_type_comboBox.Size = new System.Drawing.Size(194, 22);
            this.sys_type_comboBox.TabIndex = 118;
            this.sys_type_comboBox.Visible = false;
            this.sys_type_comboBox.SelectedIndexChanged += new System.EventHandler(this.sys_type_comboBox_SelectedIndexChanged);
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 100;
            this.toolTip.AutoPopDelay = 8000;
            this.toolTip.InitialDelay = 100;
            this.toolTip.ReshowDelay = 20;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // Imac2TripLogForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(1259, 661);
            this.Controls.Add(this.tabControl);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(1275, 700);
            this.MinimumSize = new System.Drawing.Size(1275, 700);
            this.Name = "Imac2TripLogForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "iMAC 2 - Trip Log Analyser";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.file_drop_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.file_drop_DragEnter);
            this.tabControl.ResumeLayout(false);
            this.pdf_data_analyser_tabPage.ResumeLayout(false);
            this.pdf_data_analyser_tabPage.PerformLayout();
            this.data_log_analyser_tableLayoutPanel.ResumeLayout(false);
            this.data_log_analyser_tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.register_changes_dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.register_bits_dgv)).EndInit();
            this.ResumeLayout(false);
        }
        private void file_drop_DragDrop(object sender, DragEventArgs e)
        {
            // Forwards the form's drop event to the import path.
            FileDrop_DragDrop(sender, e);
        }
        private void file_drop_DragEnter(object sender, DragEventArgs e)
        {
            // Forwards to the check that decides whether a drop is accepted.
            FileDrop_DragEnter(sender, e);
        }
        private void data_log_dgv_CurrentCellChanged(object sender, EventArgs e)
        {
            RegisterBits_Dgv_Update();
        }
        private void status_log_button_Click(object sender, EventArgs e)
        {
            // Shows the log filled during startup and imports, including the reason for any file
            // rejection.
            status_log.Gui_Show();
        }
        private void register_changes_dgv_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            Register_Changes_DGV_CellMouseDoubleClick(e);
        }
        private void register_changes_dgv_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
           // Sets the hex address tool tip for the cell under the mouse.
           Register_Changes_DGV_CellMouseEnter(e);
        }
        
        private void hex_mode_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws the value columns and byte boxes; the bit grid reads the decimal columns and
            // needs no refresh.
            Register_Changes_DGV_ValueHexDec();
            MsbLsb_Update();
        }

        private void registers_to_show_checkedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 15 is CUSTOM; its address boxes and labels are shown only while it is checked.
            // Nothing is filtered until Apply is clicked.
            if (registers_to_show_checkedListBox.GetItemCheckState(15) == CheckState.Checked)
            {
                min_addr_textBox.Visible          = true;
                max_addr_textBox.Visible          = true;
                min_max_addr_label1.Visible       = true;
                min_max_addr_label2.Visible       = true;
            }
            else
            {
                min_addr_textBox.Visible          = false;
                max_addr_textBox.Visible          = false;
                min_max_addr_label1.Visible       = false;
                min_max_addr_label2.Visible       = false;
            }
        }
        private void register_changes_dgv_SelectionChanged(object sender, EventArgs e)
        {
            // Each new selection rebuilds the bit grid, byte boxes and info text.
            Register_Changes_DGV_SelectionChanged();
        }
        private void min_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys that the helper rejects are dropped before they reach the masked box.
            if (Utils.KeyEventArgs_IsKey0to9_AtoF(e) == false)
            {
                e.SuppressKeyPress = true;
            }
        }
        private void max_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Same key rule as the minimum box.
            if (Utils.KeyEventArgs_IsKey0to9_AtoF(e) == false)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void min_textBox_TextChanged(object sender, EventArgs e)
        {
            // Upper-cases the text and right-pads it to three characters with "0", so "1A" becomes
            // "1A0".
            min_addr_textBox.Text =  min_addr_textBox.Text.ToUpper();
            min_addr_textBox.Text =  min_addr_textBox.Text.PadRight(3,'0');
        }
        private void max_textBox_TextChanged(object sender, EventArgs e)
        {
            // Same normalising as the minimum box.
            max_addr_textBox.Text =  max_addr_textBox.Text.ToUpper();
            max_addr_textBox.Text =  max_addr_textBox.Text.PadRight(3,'0');
        }
        private void apply_registers_to_show_button_Click(object sender, EventArgs e)
        {
            // Filtering runs only on this click and after each import, not when items are checked.
            Register_Changes_DGV_ApplyShowRules();
        }
        
        private void file_save_button_Click(object sender, EventArgs e)
        {
            const bool    ok   = true;
            // The CSV goes next to the binary source path; no message is shown here on failure.
            if (dgv.DGV_To_CSV(register_changes_dgv, bin_filename_textBox.Text) == ok)
            {
                MessageBox.Show("A CSV file of the processed data was successfully saved to the same location as your binary source file",
                                "Save Complete",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
            }
        }
        private void file_view_button_Click(object sender, EventArgs e)
        {
            // Opens Explorer on the folder of the loaded binary; the button is enabled only after
            // a binary import.
            string dir = System.IO.Path.GetDirectoryName(bin_filename_textBox.Text);
            Utils.Process_Run("C:\\Windows\\explorer.exe", 
                              dir,
                              ProcessWaitForExit.NO,
                              ProcessCreateWindow.YES,
                              ProcessUseShell.NO,
                              ProcessElevateToAdmin.NO);
        }
        private void sys_type_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Map bit names and info text depend on the system type, so the detail views are
            // rebuilt.
            Register_Changes_DGV_SelectionChanged();
        }
    }
}
