/*
 * Keeps a list of CSV source files, shows them in a virtual-mode grid and draws one chart per file
 * on request. The constructor builds the helpers and an empty list, then Config_Load passes the
 * saved paths to SrcFiles_Process. Dropping files and the Reload button use the same path: each
 * file is copied to a temp folder, split into its CONFIG, YSERIESMETA and SERIESDATA sections, and
 * stored in a new or existing EGD_Source_File. Row i of src_files_dgv shows entry i of src_files,
 * so the grid's RowCount is changed whenever that list grows or shrinks. Update Graphs runs
 * Graph_Update for every entry, and Dispose saves the file list to the config before the helpers
 * are released.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace dordaTo {
    public partial class EngGraphForm : Form {

        private string[] cfg_loaded_src_files;
        private HelpForm help_form;
        private string tool_name_full;

        private ConfigFile cfg_file;
        private Utils utils;
        private CSV csv;
        private DGV dgv;
        private StatusLog status_log;
        /// <summary>
        /// Loaded source files in grid order; SrcFiles_Process adds entries and the Remove button
        /// deletes them, so an index here is also a row index in src_files_dgv.
        /// </summary>
        private List<EGD_Source_File> src_files;

        /// <summary>
        /// One details window shared by all files; SrcFile_Details_Popup_Update creates it on first
        /// use and refills it for whichever file is asked for.
        /// </summary>
        private TableForm srcfile_details_popup_tf;
        

        //--------------------------------------------------------------------------
        // Interface methods
        //--------------------------------------------------------------------------
        public EngGraphForm(GlobalStruct global_struct)
        {
            // Must run before Constructor, which uses designer controls such as status_label,
            // tab1_tlp and src_files_dgv.
            InitializeComponent();

            Constructor(global_struct);
        }
        
        /// <summary>
        /// Runs from Dispose(true): Destructor saves the config and releases the helpers, then the
        /// designer components are disposed. GC.KeepAlive(this), used here and in most handlers,
        /// keeps the form reachable until that point.
        /// </summary>
        private void lc()
        {
            Destructor();

            components?.Dispose();

            GC.KeepAlive(this);
        }

        //--------------------------------------------------------------------------
        // Non-Interface methods
        //--------------------------------------------------------------------------

        private void Constructor(GlobalStruct global_struct) {
            tool_name_full = global_struct.tool_name_full;
            this.Text = tool_name_full;

            utils = new Utils();
            csv = new CSV();
            dgv = new DGV();

            // The list must exist before Config_Load adds to it and before Destructor loops over
            // it.
            SrcFiles_Init();
            // Builds the details window with empty columns at startup, so it already exists when a
            // Details button is pressed.
            SrcFile_Details_Popup_Update(null);

            // Must be created before Config_Load, because SrcFiles_Process writes to the log;
            // status lines also appear in status_label.
            status_log = new StatusLog(tool_name_full, 1000, null, null, status_label);
            status_log.Add("Startup");

            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(tab1_tlp);
            utils.Control_DoubleBuffering_Enable(src_files_dgv);
            
            // The help icon is loaded from resources and scaled to fit the picture box.
            Utils_Graphics.PictureBox_LoadFromResx("CSM_MSVS_Library", "question_mark_blue_circle_100x100", help_picturebox, UG_RESIZE_TO_FIT_CONTAINER.YES);
            help_form = new HelpForm("Eng-Graph-Help.mht");

            // The config file is keyed by the tool name. Config_Load needs utils, csv and
            // status_log to exist already, since it reprocesses the saved files.
            cfg_file = new ConfigFile(tool_name_full);
            Config_Load();
            utils.AutoScale_Form(this);

        }//------------------------------------------------------------------------------

        private void Destructor() {
            // The config is saved first, while the src_files entries still hold their paths; the
            // entries are disposed afterwards.
            Config_Save();
            
            cfg_file?.Dispose();
            status_log?.Dispose();
            utils?.Dispose();
            srcfile_details_popup_tf?.Dispose();
            csv?.Dispose();
            dgv?.Dispose();
            help_form?.Dispose();

            foreach(EGD_Source_File esf in src_files) {
                esf?.Dispose();
            }
        
            GC.KeepAlive(this);
        }
        

        //--------------------------------------------------------------------------
        // config file subroutines
        //--------------------------------------------------------------------------
        private void Config_Load() {
            string read_config_value;
            string[] src_files = null;
            
            // Restores the form's stored settings before the saved source files are loaded.
            cfg_file.ReadKeysForm(this);

            // load cfg src files
            src_files = new string[] { };
            // Reads cfg_src_file_1 to cfg_src_file_9 and stops at the first empty value. Example:
            // keys 1 and 2 set and key 3 empty gives an array of two paths; at most nine are read.
            for(int i = 1; i < 10; i++) {
                read_config_value = cfg_file.ReadKeyStr("cfg_src_file_" + i, "");
                if( read_config_value != "" ) {
                    // Because i rises by one each pass, the array grows by exactly one slot per
                    // path that is found.
                    Array.Resize(ref src_files, i);
                    src_files[i-1] = read_config_value;
                }
                else {
                    break;
                }
            }
            // Runs even for an empty array, in which case only the temp folder reset and the log
            // lines take place.
            SrcFiles_Process(src_files);
        }//------------------------------------------------------------------------------
        
        private void Config_Save() {
            string path_and_file; 

            cfg_file.WriteKeysForm(this);

            // Keys are numbered from 1 in list order, matching the order Config_Load reads them
            // back.
            int i = 1;
            foreach(EGD_Source_File esf in src_files) {
                // The path is rebuilt from the entry's path and filename joined with a backslash.
                path_and_file = esf.path + "\\" + esf.filename;
                cfg_file.WriteKeyStr("cfg_src_file_" + i, path_and_file);
                i++;
            }
            // An empty key after the last file ends the list that Config_Load reads back.
            cfg_file.WriteKeyStr("cfg_src_file_" + i, "");

            cfg_file.SaveToFile();

            GC.KeepAlive(this);
        }//------------------------------------------------------------------------------




        //--------------------------------------------------------------------------
        // src_files subroutines
        //--------------------------------------------------------------------------
        private void SrcFiles_Init() {
            src_files = new List<EGD_Source_File>();
        }//------------------------------------------------------------------------------
        /// <summary>
        /// Wraps one path in a one-element array; the Reload button uses this.
        /// </summary>
        private void SrcFiles_Process(string src_file) {
            string[] src_files = new string[1];
            src_files[0] = src_file;
            SrcFiles_Process(src_files);
        }

        /// <summary>
        /// The parameter src_files hides the field of the same name, so the loaded-file list is
        /// reached as this.src_files in this method.
        /// </summary>
        private void SrcFiles_Process(string[] src_files) {
            string file_name; //Filename-Without-Path-Will-always-exist.
            bool error;
            int row_count;
            EGD_Source_File esf;
            List<CSV_Column> csv_data = null;
            string[] chart_sec_lines = null;
            string[] config_sec_lines = null;

            string temp_src_files_dic_tmp_path;
            string subdir;

            status_log.Add("+s+c");
            status_log.Add("SrcFiles_Process()");


            //------------------------------------------------------------------
            // Copy src to working folders
            //
            subdir = @"Priledor\dordaTo\";
            // The working folder under the system temp path is deleted and recreated on each call,
            // so it holds only the copies made by this call; every file is loaded from its copy.
            temp_src_files_dic_tmp_path = System.IO.Path.GetTempPath() + subdir + "EngGraph_SrcFiles\\";            
            utils.Directory_RemoveRecursive(temp_src_files_dic_tmp_path);
            Utils_File.Directory_Create(temp_src_files_dic_tmp_path);


            //-------------------------------------------------------------------------------------
            // catch exception block is for the case where:
            // The string format of the .csv file is invalid, e.g.:
            // Could not convert string to double: 10,6
            //-------------------------------------------------------------------------------------
            error = false;
            try {
                foreach(string path_file_name_original in src_files) {

                    Utils_File.File_Copy(path_file_name_original, temp_src_files_dic_tmp_path);

                    file_name = System.IO.Path.GetFileName(path_file_name_original);

                    status_log.Add("  Loading File Data " + path_file_name_original);
                    // is this a new CSV file-path?
                    esf = null;
                    // Matches on the full original path: a path already in the list updates that
                    // entry in place, so Reload and dropping the same file again add no new row.
                    foreach( EGD_Source_File esf_parse in this.src_files ) {
                        if ( esf_parse.path_and_filename == path_file_name_original ) {
                            esf = esf_parse;
                            break;
                        }
                    }

                    // Reset for each file so a failed load cannot carry over the sections of the
                    // file before it.
                    csv_data = null;
                    chart_sec_lines = null;
                    config_sec_lines = null;

                    if (csv.Data_LoadFromFile(temp_src_files_dic_tmp_path, file_name) == true) {

                        // test for chart and config section
                        config_sec_lines = csv.Lines_Get("CONFIG", EXCLUDE_FIRST_ROW.NO);
                        chart_sec_lines = csv.Lines_Get("YSERIESMETA", EXCLUDE_FIRST_ROW.NO);

                        // load series data extent
                        csv_data = csv.Columns_Get_All("SERIESDATA", CSV_DATA_HAS_HEADERS.YES);
                    }

                    // Only CONFIG and SERIESDATA are required here; the YSERIESMETA lines are
                    // passed on as returned.
                    if (config_sec_lines != null && csv_data != null) {
                        if (esf == null) {
                            // The new entry gets Count+1 as its id, and the grid gets one more row
                            // so CellValueNeeded fills it. Example: with two files loaded, the
                            // third is given 3 and RowCount goes from 2 to 3.
                            this.src_files.Add(new EGD_Source_File(this.src_files.Count+1));
                            esf =  this.src_files[this.src_files.Count - 1];

                            row_count = src_files_dgv.RowCount;
                            row_count = row_count + 1;
                            src_files_dgv.RowCount = row_count;
                        }

                        // These setters run for both new and existing entries, so a reload
                        // replaces the file info, config, meta data and series data.
                        esf.File_Info_Set(path_file_name_original);
                        esf.Config_Set(config_sec_lines);
                        esf.YSeries_MetaData_Set(chart_sec_lines);
                        esf.Series_Data_Set(csv_data);

                    }
                    else {
                        status_log.Add("  ERROR - this->csv->Data_LoadFromFile()");
                        status_log.Add("  ERROR - CONFIG and/or CHART sections missing from csv file");
                        // A failed file is logged and the loop moves on to the next path.
                        error = true;
                    }

                }
            }
            catch (Exception e) {
                // The try wraps the whole loop, so an exception skips the remaining paths; entries
                // already processed stay in the list.
                status_log.Add("  ERROR - " + e.Message);
                error = true;
            }
            finally {
                // One summary line is logged after all paths if any of them failed.
                if (error == true) {
                    status_log.Add("Error, refer to Status Log+s+f");
                }
            }
            GC.KeepAlive(this);
        }//------------------------------------------------------------------------------


        //--------------------------------------------------------------------------
        // graph subroutines
        //--------------------------------------------------------------------------
        // Rebuilds the file's chart from its config, Y series meta and series data, then shows it.
        // Y series i takes meta line i. An empty X-axis setting comes from the X data: min and max
        // from its values, the major interval a tenth of the range and the minor one half of that.
        // The wallpaper file sits beside the source file; its zoom is a factor and its offset in
        // pixels of the picture.
        private void Graph_Update(EGD_Source_File esf) {
            ChartForm cf = esf.chart_form;
            EGD_Source_File_Config cfg = esf.cfg;

            status_log.Add("Graph_Update() " + esf.filename);

            // A value that is not a number stops this graph only; the error is logged.
            try {
                // Clears the previous series and Y axis setup so that repeated updates do not add
                // to the old chart.
                cf.Series_Remove_All();
                cf.Y_Axis_Config_Clear();

                //--- X axis ---
                CF_X_AXIS_DATA_TYPE x_data_type;
                // Parsing ignores case; an empty or unknown name falls back to NUMBER, and an
                // unknown interval type falls back to Number.
                if (Enum.TryParse(cfg.x_axis_data_type, true, out x_data_type) == false) {
                    x_data_type = CF_X_AXIS_DATA_TYPE.NUMBER;
                }
                DateTimeIntervalType x_interval_type;
                if (Enum.TryParse(cfg.x_axis_interval_type, true, out x_interval_type) == false) {
                    x_interval_type = DateTimeIntervalType.Number;
                }

                // NUMBER puts a row at its X value, the other types at its row number. A row with
                // no X value is left out.
                string[] x_data = esf.x_series.data;
                double[] x_values = new double[x_data.Length];
                double x_data_min = double.MaxValue;
                double x_data_max = double.MinValue;
                for (int row = 0; row < x_data.Length; row++) {
                    // Example: X cells "0", "5", "", "10" with type NUMBER give 0, 5, NaN, 10; the
                    // min and max skip the NaN and come out as 0 and 10.
                    if (x_data_type != CF_X_AXIS_DATA_TYPE.NUMBER) x_values[row] = row;
                    else if (x_data[row] == "") x_values[row] = double.NaN;
                    else x_values[row] = Convert.ToDouble(x_data[row]);

                    if (double.IsNaN(x_values[row]) == false) {
                        x_data_min = Math.Min(x_data_min, x_values[row]);
                        x_data_max = Math.Max(x_data_max, x_values[row]);
                    }
                }
                float x_min = (cfg.x_axis_min != "") ? Convert.ToSingle(cfg.x_axis_min) : (float)x_data_min;
                float x_max = (cfg.x_axis_max != "") ? Convert.ToSingle(cfg.x_axis_max) : (float)x_data_max;
                // The default intervals use x_min and x_max after any config values are applied.
                // Example: data from 0 to 50 gives a major interval of 5 and a minor of 2.5; a
                // configured min of 10 makes the major (50-10)/10 = 4.
                float x_major = (cfg.x_axis_major_interval != "") ? Convert.ToSingle(cfg.x_axis_major_interval) : (x_max - x_min) / 10;
                float x_minor = (cfg.x_axis_minor_interval != "") ? Convert.ToSingle(cfg.x_axis_minor_interval) : x_major / 2;
                cf.X_Axis_Config(cfg.x_axis_series_name, x_min, x_max, x_major, x_minor, x_data_type, x_interval_type, CF_CHART_DIRECTION.LEFT_TO_RIGHT);

                //--- Y series, each on the axis and in the colour of its meta line ---
                bool primary_used = false;
                bool secondary_used = false;
                // A Y series with no meta line at its index is drawn in black on the primary axis.
                for (int i = 0; i < esf.y_series.Count; i++) {
                    CSV_Column col = esf.y_series[i];
                    Color colour = Color.Black;
                    AxisType y_axis_type = AxisType.Primary;
                    if (i < esf.y_series_hdr_meta.Count) {
                        colour = esf.y_series_hdr_meta[i].line_colour;
                        y_axis_type = esf.y_series_hdr_meta[i].y_axis_type;
                    }

                    cf.Series_Add(col.header, CF_SERIES_MODE.STATIC, SeriesChartType.Line, colour, ChartDashStyle.Solid, MarkerStyle.None, y_axis_type, CF_Y_ALLOW_AUTOSCALE.NO, "{0}");
                    // Stops at the shorter of the Y column and the X values, and skips rows with
                    // an empty Y cell or a NaN X value.
                    for (int row = 0; row < col.data.Length && row < x_values.Length; row++) {
                        if (col.data[row] != "" && double.IsNaN(x_values[row]) == false) {
                            cf.Series_Static_Add_XYValue(col.header, x_values[row], Convert.ToDouble(col.data[row]));
                        }
                    }

                    // Records which axes carry a series, so only those axes are configured below.
                    if (y_axis_type == AxisType.Primary) primary_used = true;
                    else secondary_used = true;
                }
                if (primary_used == true) cf.Y_Axis_Config(cfg.y_axis_pri_name, AxisType.Primary, "{0}");
                if (secondary_used == true) cf.Y_Axis_Config(cfg.y_axis_sec_name, AxisType.Secondary, "{0}");

                //--- wallpaper ---
                if (cfg.wallpaper_filename != "") {
                    float x_zoom = (cfg.wallpaper_x_zoom != "") ? Convert.ToSingle(cfg.wallpaper_x_zoom) : 1;
                    float y_zoom = (cfg.wallpaper_y_zoom != "") ? Convert.ToSingle(cfg.wallpaper_y_zoom) : 1;
                    float x_offset = (cfg.wallpaper_x_offset != "") ? Convert.ToSingle(cfg.wallpaper_x_offset) : 0;
                    float y_offset = (cfg.wallpaper_y_offset != "") ? Convert.ToSingle(cfg.wallpaper_y_offset) : 0;

                    // The file name is appended directly to the source file's path. The wallpaper
                    // keeps the picture's own size, so anything that zoom and offset push past the
                    // edges is cut off. Example: zoom 2 on a 100x80 picture draws it at 200x160,
                    // and only a 100x80 part is kept.
                    using (Image picture = Image.FromFile(esf.path + cfg.wallpaper_filename)) {
                        Bitmap wallpaper = new Bitmap(picture.Width, picture.Height);
                        using (Graphics g = Graphics.FromImage(wallpaper)) {
                            g.DrawImage(picture, x_offset, y_offset, picture.Width * x_zoom, picture.Height * y_zoom);
                        }
                        cf.WallpaperImage_Set(wallpaper);
                    }
                }
                else {
                    // A null clears any wallpaper from an earlier update.
                    cf.WallpaperImage_Set(null);
                }

                // The chart window title is changed only when a chart name is set.
                if (cfg.chart_name != "") {
                    cf.form.Text = cfg.chart_name;
                }
                cf.Gui_Show();
            }
            catch (Exception e) {
                status_log.Add("  ERROR - " + e.Message);
                status_log.Add("Error, refer to Status Log+s+f");
            }
            GC.KeepAlive(this);
        }//------------------------------------------------------------------------------


        //--------------------------------------------------------------------------
        // main_form subroutines
        //--------------------------------------------------------------------------
        private void Form_WindowState_Set(FormWindowState new_state) {
            // The form is activated before the window state is set to Normal.
            if (new_state == FormWindowState.Normal) {
                this.Activate();
            }
            this.WindowState = new_state;
        }


        //--------------------------------------------------------------------------
        // scrfile_details_popup_tf
        //--------------------------------------------------------------------------
        private void SrcFile_Details_Popup_Update(EGD_Source_File esf) {
            // Created once, then reused and refilled on later calls.
            if (srcfile_details_popup_tf == null) {
                srcfile_details_popup_tf = new TableForm(this.tool_name_full + " - Details Popup");
            }

            int row_offset;

            TF_NAME_WIDTH[] table_format = new TF_NAME_WIDTH[] {
                new TF_NAME_WIDTH("Item", 200),
                new TF_NAME_WIDTH("Value", 200)
            };

            // The columns are rebuilt on every call; with a null esf only the two empty columns
            // remain.
            srcfile_details_popup_tf.Columns_RemoveAll();
            srcfile_details_popup_tf.Columns_Add_TextBox(table_format);

            if( esf != null ) { 
                row_offset = 0;
                foreach (string[] row in esf.EGD_Info_AsStringRowCol_List_Get()) {
                    // Each string array fills one row from column 0; the rows follow the order
                    // returned by EGD_Info_AsStringRowCol_List_Get.
                    srcfile_details_popup_tf.Cell_Set_MultipleColumns(row, row_offset, 0);
                    row_offset++;
                }
            }
            GC.KeepAlive(this);
        }

        // allows the user to load the status log window
        private void status_log_button_Click(object sender, EventArgs e) {
            status_log.Gui_Show();
            GC.KeepAlive(this);
        }

        private void src_files_dgv_DragEnter(object sender, DragEventArgs e) {
            // check if data is permitted format
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) {
                e.Effect = DragDropEffects.None;
            }
            else {
                e.Effect = DragDropEffects.Copy;
            }
            GC.KeepAlive(this);
        }

        private void src_files_dgv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            EGD_Source_File esf;

            // Row -1 is the header row, and rows past the end of the list are skipped. Only column
            // 0 gets a value here; the button columns show their column text.
            if (e.RowIndex != -1 && src_files.Count > e.RowIndex) {
                esf = src_files[e.RowIndex];

                // col 0
                if (e.ColumnIndex == 0) {
                    e.Value = esf.filename;
                }
                GC.KeepAlive(this);
            }
            else {
                GC.KeepAlive(this);
            }
        }

        private void src_files_dgv_DragDrop(object sender, DragEventArgs e) {
            object o;
            string[] data;

            // A file drop gives an array of full paths, and all of them go to SrcFiles_Process in
            // one call, so the temp folder is reset once per drop.
            o = e.Data.GetData(DataFormats.FileDrop);
            data = (string[])o;
            SrcFiles_Process(data);

        }//------------------------------------------------------------------------------

        private void src_files_dgv_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e) {
            EGD_Source_File esf;

            if (e.RowIndex != -1 && src_files.Count > e.RowIndex) {
                esf = src_files[e.RowIndex];

                // col 0 
                if (e.ColumnIndex == 0) {
                    
                }
                GC.KeepAlive(this);
            }
            else {
                GC.KeepAlive(this);
            }

        }

        /// <summary>
        /// Graphs are drawn in list order.
        /// </summary>
        private void graph_update_button_Click(object sender, EventArgs e) {
            foreach(EGD_Source_File esf in src_files) {
                Graph_Update(esf);
            }
        }

        private void help_picturebox_MouseClick(object sender, MouseEventArgs e) {
            // A minimized help window is restored first, so Show and BringToFront leave it
            // visible.
            if (help_form.WindowState == FormWindowState.Minimized) {
                help_form.WindowState = FormWindowState.Normal;
            }
            help_form.Show();
            help_form.BringToFront();

            GC.KeepAlive(this);
        }

        private void src_files_dgv_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            EGD_Source_File esf;

            if (e.RowIndex != -1 && src_files.Count > e.RowIndex) {
                esf = src_files[e.RowIndex];

                // Column indexes follow the grid's column order: 0 file name, 1 Details, 2 Reload,
                // 3 Remove.
                switch (e.ColumnIndex) {
                    case 1: //Details
                        SrcFile_Details_Popup_Update(esf);
                        srcfile_details_popup_tf.Gui_Show();
                        break;
                    case 2: //Reload
                        // Reloads from the original path, so the path match in SrcFiles_Process
                        // updates this entry. The refresh redraws the name, and the details window
                        // is refilled with the new data.
                        SrcFiles_Process(esf.path_and_filename);
                        src_files_dgv.Refresh();
                        SrcFile_Details_Popup_Update(esf);
                        break;
                    case 3: //Remove
                        // The entry is disposed and removed before RowCount shrinks. Later entries
                        // move up one index, and their rows move up with them, so rows and list
                        // stay in step.
                        esf?.Dispose();
                        src_files.RemoveAt(e.RowIndex);
                        int row_count = src_files_dgv.RowCount - 1;
                        src_files_dgv.RowCount = row_count;
                        src_files_dgv.Refresh();
                        break;
                }
                GC.KeepAlive(this);
            }
            else {
                GC.KeepAlive(this);
            }
        }

        private void src_files_dgv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            EGD_Source_File esf;

            if (e.RowIndex != -1 && src_files.Count > e.RowIndex) {
                esf = src_files[e.RowIndex];

                // col 0      
                if (e.ColumnIndex == 0) {

                }
                GC.KeepAlive(this);
            }
            else {
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// The attribute lets corrupted-state exceptions reach this method's handlers on .NET
        /// Framework. With disposing true, lc runs first, and the finally makes sure
        /// base.Dispose(true) runs even if lc throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing) {
            if (disposing)
                try {
                    lc();
                } finally {
                    base.Dispose(true);
                }
            else
                base.Dispose(false);
        }
                
    }//------------------------------------------------------------------------------

}//End-Of-NameSpace
