/*
 * Graphs sensor samples that arrive either from a serial port or from a dropped CSV capture file,
 * which is played back in a loop. A BackgroundWorker reads each line and has Olcs_RawData parse
 * it. It then runs the filter and trip algorithms in that order, queues a snapshot in graph_data
 * and reports progress. The progress handler on the UI thread takes one snapshot off the queue per
 * report, scrolls the 500-point chart series and, for serial runs only, appends the CSV line to a
 * capture file. The mode field (0 idle, 1 running) decides what the Run/Stop button does and
 * blocks drag and drop and closing; the worker's completion handler ends serial runs by closing
 * the port and the capture. The side panel boxes feed their numbers into the algorithm objects
 * through TextChanged handlers and are saved to and reloaded from the config file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace dordaTo
{
    public partial class OlcsGraphForm : Form
    {
        // Objects
        bool debug_mode;
        string tool_name_full;
        ConfigFile cfg_file;
        StatusLog status_log;
        Utils utils;
        SerialDriver serial_driver;
        Olcs_RawData olcs_rawdata;
        Olcs_FilterAlgo olcs_filter_algo;
        Olcs_TripAlgo olcs_trip_algo;


        /// <summary>
        /// 0 means idle and 1 means a serial or playback session is running; RunStop_ButtonClick
        /// moves between them and GUI_UpdateBasedOnMode reflects the value on the controls.
        /// </summary>
        int mode; // Mode state machine


        private BackgroundWorker Thread1;
        /// <summary>
        /// Base path without extension, shared by Capture_Start for the CSV file and by
        /// Capture_Stop for the bitmap of the form, so both files of one session get the same name.
        /// </summary>
        string capture_path_and_filename;
        StreamWriter capture_data_stream;


        /// <summary>
        /// Lines of the Data section of the dropped file, header row excluded; the worker reads
        /// them in order, and playback_index is the next one to read.
        /// </summary>
        string[] playback_data;
        /// <summary>
        /// True while the worker feeds playback_data instead of serial data; it also stops capture
        /// writes in the progress handler and keeps Thread1_Start from opening the serial stream.
        /// </summary>
        bool playback_busy;
        int playback_index;

        /// <summary>
        /// 0 or 1 as chosen in the filter type box; passed to the filter algorithm for every sample
        /// and checked by Graph_Update before plotting the filtered series.
        /// </summary>
        int filter_type;
        /// <summary>
        /// 0 or 1 from the input channel box, handed to Olcs_RawData.Process to select which ratio
        /// it takes from each line.
        /// </summary>
        int input_channel;
        System.Collections.ArrayList graph_data;

        public System.Collections.ArrayList tmp_list;
        public int tmp_int9;


        public OlcsGraphForm(GlobalStruct global_struct)
        {
            // The designer controls must exist first, because Constructor writes to them and fires
            // their change handlers while loading the config.
            InitializeComponent();
            Constructor(global_struct);
        }

        private void DisposeManaged()
        {
            // Saves the config and releases the helper objects before the designer container is
            // disposed.
            Destructor();

            if(components != null)
            {
                components.Dispose();
            }

            GC.KeepAlive(this);
        }

        private void Constructor(GlobalStruct global_struct)
        {
            this.tool_name_full = global_struct.tool_name_full;
            this.debug_mode = global_struct.debug_mode;
            Text = tool_name_full + " (Under Development)";
            mode = 0;
            
            utils = new Utils();
            // Capture_Start writes here and the explorer button opens this folder, so it is
            // created at startup.
            Utils_File.Directory_Create("C:\\OLCS_Graph_Data\\Capture\\");

            status_log = new StatusLog(tool_name_full, 1000);
            status_log.Add("Idle");

            // Must come before Config_Load: the TextChanged handlers that Config_Load fires write
            // into olcs_filter_algo and olcs_trip_algo, which Graph_Init creates.
            Graph_Init();

            serial_driver = new SerialDriver(tool_name_full, true);
            // The rate and bit format are set here in code; the serial port button opens the
            // driver's own window for its other settings.
            serial_driver.Baudrate_Write(115200, SD_LOCK.ON);
            serial_driver.Bitprotocol_Write("8N1", SD_LOCK.ON);
            serial_driver.Txstartdelay_Write(0);
            serial_driver.Txchardelay_Write(0);

            cfg_file = new ConfigFile(tool_name_full);
            // Restores the last settings. Setting SelectedIndex and Text here runs the change
            // handlers, so the algorithm fields and labels pick up the stored values before any
            // session starts.
            this.Config_Load();

            Thread1 = new BackgroundWorker();
            Thread1.DoWork += new DoWorkEventHandler(Thread1_DoWork);
            Thread1.ProgressChanged += new ProgressChangedEventHandler(Thread1_ProgressChanged);
            Thread1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Thread1_RunWorkerCompleted);
            // Cancellation is how Stop ends the loop in Thread1_DoWork, and progress reports are
            // how samples reach the UI thread, so both flags are needed.
            Thread1.WorkerSupportsCancellation = true;
            Thread1.WorkerReportsProgress = true;

            GUI_UpdateBasedOnMode();

            tmp_list = new System.Collections.ArrayList();
            // The serial worker adds to the queue while the UI thread's progress handler takes from it
            graph_data = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList());



            utils.Control_DoubleBuffering_Enable(this);
            utils.AutoScale_Form(this);
        }

        private void Destructor()
        {
            // Config_Save uses cfg_file and status_log, so it has to run before either is disposed
            // below.
            this.Config_Save();

            if (cfg_file != null)
            {
                cfg_file.Dispose();
            }
            if(status_log != null)
            {
                status_log.Dispose();
            }
            if (utils != null)
            {
                utils.Dispose();
            }
            if (serial_driver != null)
            {
                serial_driver.Dispose();
            }


            GC.KeepAlive(this);
        }

        private void Config_Load()
        {
            status_log.Add("Config_Load()");

            // Loads form-level keys through cfg_file first; the control values follow one key at a
            // time, each with a default for a missing key.
            cfg_file.ReadKeysForm(this);

            data_source_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_data_source_comboBox", 0);

            comment_textBox.Text = cfg_file.ReadKeyStr("cfg_comment_textBox", "This text is included as part of the image and csv capture filename");

            input_channel_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_input_channel_comboBox", 0);

            filter_type_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_filter_type_comboBox", 0);

            filter_parameter1_textBox.Text = cfg_file.ReadKeyStr("cfg_filter_parameter1_textBox", "100");
            // TextChanged only fires when the text actually changes, so each handler is called
            // directly to make sure the algorithm gets the value even if the stored text matches
            // the current one.
            this.filter_parameter1_textBox_TextChanged(null, null);

            filter_parameter2_textBox.Text = cfg_file.ReadKeyStr("cfg_filter_parameter2_textBox", "100");
            this.filter_parameter2_textBox_TextChanged(null, null);

            trip_level_textBox.Text = cfg_file.ReadKeyStr("cfg_trip_level_textBox", "300");
            this.trip_level_textBox_TextChanged(null, null);

            trip_time_textBox.Text = cfg_file.ReadKeyStr("cfg_trip_time_textBox", "10");
            this.trip_time_textBox_TextChanged(null, null);

            // No handler call is needed here: this box's TextChanged does nothing, and
            // Graph_Update reads the text each time it plots.
            trip_graph_y_textBox.Text = cfg_file.ReadKeyStr("cfg_trip_graph_y_textBox", "1700");

            // Runs filter_enable_checkBox_CheckedChanged only if the stored value differs from the
            // designer's unchecked state.
            filter_enable_checkBox.Checked = cfg_file.ReadKeyBool("cfg_filter_enable_checkBox", true);


            GC.KeepAlive(this);
        }

        private void Config_Save()
        {
            status_log.Add("Config_Save()");

            // Writes the same keys that Config_Load reads, then SaveToFile commits them in one
            // step.
            cfg_file.WriteKeysForm(this);
            cfg_file.WriteKeyInt("cfg_data_source_comboBox", data_source_comboBox.SelectedIndex);
            cfg_file.WriteKeyStr("cfg_comment_textBox", comment_textBox.Text);
            cfg_file.WriteKeyInt("cfg_input_channel_comboBox", input_channel_comboBox.SelectedIndex);
            cfg_file.WriteKeyInt("cfg_filter_type_comboBox", filter_type_comboBox.SelectedIndex);

            cfg_file.WriteKeyStr("cfg_filter_parameter1_textBox", filter_parameter1_textBox.Text);
            cfg_file.WriteKeyStr("cfg_filter_parameter2_textBox", filter_parameter2_textBox.Text);

            cfg_file.WriteKeyStr("cfg_trip_level_textBox", trip_level_textBox.Text);

            cfg_file.WriteKeyStr("cfg_trip_time_textBox", trip_time_textBox.Text);

            cfg_file.WriteKeyStr("cfg_trip_graph_y_textBox", trip_graph_y_textBox.Text);

            cfg_file.WriteKeyBool("cfg_filter_enable_checkBox", filter_enable_checkBox.Checked);

            cfg_file.SaveToFile();

            GC.KeepAlive(this);
        }

        private void Graph_Init()
        {
            status_log.Add("Graph_Init()");

            // Fresh parser, filter and trip objects; everything that writes their fields has to
            // run after this point.
            olcs_rawdata = new Olcs_RawData();
            olcs_filter_algo = new Olcs_FilterAlgo();
            olcs_trip_algo = new Olcs_TripAlgo();

            // Fills the input, filtered and tripped series with 500 zeros to match the X axis
            // range of 0 to 500. From then on Graph_Update removes one point for each one it
            // inserts, so each series stays 500 points long and scrolls.
            UInt32 i = 500;
            int index;
            do
            {
                index = graph1.Series["input"].Points.AddY(0);
                index = graph1.Series["filtered"].Points.AddY(0);
                index = graph1.Series["tripped"].Points.AddY(0);
                i--;
            } while (i > 0);
            
            raw_data_textbox.Text = "";

            GC.KeepAlive(this);
        }
        
        private void GUI_UpdateBasedOnMode()
        {
            switch (mode)
            {
                // Idle: the button offers Run, and dropping a file, changing the source and
                // toggling the filter are allowed.
                case 0:
                    run_stop_button.Text = "Run";
                    this.AllowDrop = true;
                    data_source_comboBox.Enabled = true;
                    filter_enable_checkBox.Enabled = true;
                    break;

                // Running: these controls are locked so the source and filter state cannot change
                // under the worker, and AllowDrop is off so a drop cannot fire RunStop_ButtonClick
                // in the middle of a session.
                case 1:
                    run_stop_button.Text = "Stop";
                    this.AllowDrop = false;
                    data_source_comboBox.Enabled = false;
                    filter_enable_checkBox.Enabled = false;
                    break;

            }


            GC.KeepAlive(this);
        }

        // **********************
        // *  Thread1 - Comms and Algos
        // **********************
        private void Thread1_DoWork(object sender, DoWorkEventArgs e)
        {
            String data;
            Boolean done = true;
            Int32 j;

            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;

            status_log.Add("Thread1_DoWork() - Enter");

            // Runs until CancelAsync from Thread1_Stop sets CancellationPending, and checks it
            // once per pass.
            while (Thread1.CancellationPending != done)
            {
                // Playback is paced by four 5 ms sleeps, about 20 ms a sample, in line with the 20
                // ms sample axis title; serial mode is paced by the arrival of data.
                if(playback_busy == true)
                {
                    j = 4;
                    do
                    {
                        System.Threading.Thread.Sleep(5);
                        System.Threading.Thread.Yield();
                        Application.DoEvents();
                        j--;
                    } while (j != 0);

                    // Get next item from the playback list, looping at the end
                    if(playback_index < playback_data.Length)
                    {
                        data = playback_data[playback_index];
                        playback_index++;
                    }
                    else
                    {
                        playback_index = 0;
                        olcs_rawdata.file_points_processed = 0;

                        j = playback_index;
                        data = playback_data[j];
                        playback_index = (j + 1);
                    }
                }
                else
                {
                    // A null return means no complete line was ready, and the loop goes round
                    // again without processing anything.
                    data = serial_driver.Rx_GetDataAs_Terminated_RawChunks();
                }

                if (data != null)
                {
                    // Parses one line into fields such as ratio, millimeters, raw_data and
                    // csv_data, and sets valid when the line could be used.
                    olcs_rawdata.Process(data, input_channel);

                    if (olcs_rawdata.valid == true)
                    {
                        // The filter has to run before the trip algorithm, because with the filter
                        // enabled the trip check reads filtered_result from this same sample.
                        Graph_FilterAlgo_Run();
                        Graph_TripAlgo_Run();

                        //  Put data in Graph_Data
                        graph_data.Add(new Olcs_Graph_Data(olcs_rawdata.ratio, olcs_rawdata.millimeters, olcs_filter_algo.filtered_result, olcs_trip_algo.trip_status));

                        // The BackgroundWorker raises ProgressChanged on the UI thread, and
                        // Graph_Update there takes one item off graph_data for each report. The
                        // csv_data string passed here is what gets written to the capture file.
                        Thread1.ReportProgress(0, olcs_rawdata.csv_data);
                        // Cleared so the next pass only counts as a sample if Process marks it
                        // valid again.
                        olcs_rawdata.valid = false;
                    }
                    else
                    {
                        status_log.Add("olcs_rawdata->valid == false");
                    }
                }
            }

            status_log.Add("Thread1->CancellationPending == true");
            // Marks the run as cancelled so RunWorkerCompleted sees it as stopped rather than
            // finished.
            e.Cancel = true;

            GC.KeepAlive(this);
        }

        private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Graph_Update();
            raw_data_textbox.Text = olcs_rawdata.raw_data;

            // The bar steps once per sample and wraps to 0 at Maximum: every 100 samples in serial
            // mode, or once per pass through the file in playback.
            progressbar.PerformStep();
            if (progressbar.Value == progressbar.Maximum)
            {
                progressbar.Value = 0;
            }

            // Capture data
            if (playback_busy == false)
            {
                Capture_Add((string)e.UserState);
            }
        }

        void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            status_log.Add("Thread1_RunWorkerCompleted()");

            if (e.Error != null)
            {
                // e.Error is set when DoWork threw; the cleanup below still runs so the port and
                // the capture file are closed either way.
                MessageBox.Show("An exception occured in OlcsGraphForm::Thread1_DoWork", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            switch (data_source_comboBox.SelectedIndex)
            {
                case 0:
                    // Ends a serial session: the port is closed and the driver reset, then
                    // Capture_Stop closes the CSV file and saves a picture of the form under the
                    // same name.
                    serial_driver.Port_Close();
                    serial_driver.Reset();
                    Capture_Stop();
                    break;

                case 1:
                    // A playback session has no port or capture file; clearing the flag sends the
                    // next run back to serial reading unless a file sets it again.
                    playback_busy = false;
                    break;

            }

            progressbar.Value = 0;
            // Re-enables the button that the Stop branch disabled, so a new Run can only start
            // once the worker has fully ended.
            run_stop_button.Enabled = true;

            GC.KeepAlive(this);
        }

        void Thread1_Start()
        {
            status_log.Add("Thread1_Start()");

            if(playback_busy == false)
            {
                // The serial stream has to be started before the worker begins, since the worker
                // reads from it right away; the argument marks a CR LF line end.
                serial_driver.Rx_TerminatedStream_Start("\r\n", 40);
            }

            // Raises DoWork on a pool thread.
            Thread1.RunWorkerAsync();

            GC.KeepAlive(this);
        }

        void Thread1_Stop()
        {
            status_log.Add("Thread1_Stop()");

            Thread1.CancelAsync();

            GC.KeepAlive(this);
        }

        // **********************
        // *  User interaction
        // **********************
        private void RunStop_ButtonClick()
        {
            status_log.Add("RunStop_ButtonClick()");

            switch (mode)
            {
                case 0:
                    mode = 1;
                    status_log.Add("Run");

                    // Clears the parse state and the trip timer and status, so a new session does
                    // not carry a trip or partial data over from the last one.
                    olcs_rawdata.Reset();

                    olcs_trip_algo.trip_timer = 0;
                    olcs_trip_algo.trip_status = false;

                    switch (data_source_comboBox.SelectedIndex)
                    {
                        case 0:
                            // The capture file is opened before the worker starts, so the first
                            // reported sample already has a stream to go into.
                            Capture_Start();
                            olcs_filter_algo.Reset();
                            Thread1_Start();

                            // The worker is already running when the port status is checked; on
                            // failure it is cancelled, and its completion handler then closes the
                            // port and the capture file that was just opened.
                            if (serial_driver.Status() != SD_STATUS.FAIL)
                            {
                                progressbar.Maximum = 100;
                                raw_data_textbox.Text = "Waiting for serial data.....";
                            }
                            else
                            {
                                status_log.Add("this->serial_driver->Status()==STATUS_FAIL");
                                MessageBox.Show("Unable to OPEN Comport.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Thread1_Stop();
                                mode = 0;
                            }
                            break;

                        case 1:
                            // Playback needs a loaded file. PlayBack_FileDrop_Process leaves
                            // playback_data empty on a bad drop, so this check catches both the
                            // never-loaded and the bad-file case.
                            if ((playback_data != null) && (playback_data.Length != 0))
                            {
                                progressbar.Maximum = playback_data.Length;
                                playback_busy = true;
                                Thread1_Start();
                            }
                            else
                            {
                                MessageBox.Show("Drag and drop a file first", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                mode = 0;
                            }
                            break;

                    }
                    break;

                case 1:
                    // Disabled until Thread1_RunWorkerCompleted runs. Without this a fast second
                    // click could ask the still-busy BackgroundWorker to start again, which it
                    // refuses with an exception.
                    run_stop_button.Enabled = false;
                    mode = 0;
                    status_log.Add("Stop");
                    Thread1_Stop();
                    break;

                default:
                    // Any unknown mode falls back to idle.
                    mode = 0;
                    break;
            }
            GUI_UpdateBasedOnMode();
        }

        private void Form_Closing(FormClosingEventArgs e)
        {
            // Closing is refused while running, because the worker, the port and the capture
            // stream are only torn down after Stop.
            if (mode == 1)
            {
                e.Cancel = true;
                MessageBox.Show("This application cannot be closed while Comms/Playback is busy\r\nPlease Stop the session first", "Comms/Playback is Busy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                e.Cancel = false;
            }

            GC.KeepAlive(this);
        }
        #region FORM: 

        void Capture_FilesShowInWindowsExplorer()
        {
            Utils.Process_Run("C:\\Windows\\explorer.exe", "C:\\OLCS_Graph_Data\\Capture\\", ProcessWaitForExit.NO, ProcessCreateWindow.YES, ProcessUseShell.NO, ProcessElevateToAdmin.NO);

            GC.KeepAlive(this);
        }

        void Capture_Start()
        {
            string[] lines;
            // The time format uses hyphens instead of colons so the result is a valid Windows file
            // name, and the comment box text (at most 70 characters) is added to the end. The
            // extension is added by the writer below.
            capture_path_and_filename = "C:\\OLCS_Graph_Data\\Capture\\" + Utils.DateTime_GetCurrent("yyyy-MM-dd HH-mm-ss") + " OGFCap " + comment_textBox.Text;

            capture_data_stream = utils.File_Text_CreateStreamWriter(capture_path_and_filename, "csv", false);

            utils.File_Text_StreamWriter_AddSection(capture_data_stream, "Header");
            UserInfo user_info = new UserInfo();
            lines = new string[3];
            lines[0] = "OLCS Graphing v1";
            lines[1] = "dordaTo is licensed to : " + user_info.Get_Email();
            lines[2] = "";
            utils.File_Text_StreamWriter_AddLines(capture_data_stream, lines);

            utils.File_Text_StreamWriter_AddSection(capture_data_stream, "Data");
            lines = new string[1];
            // Column header of the Data section. Playback skips this first row when it loads a
            // capture back in.
            lines[0] = "LH Ratio,RH Ratio,LH RawCount A,LH RawCount B,RH RawCount A,RH RawCount B,Left Min #,Left Max #,Right Min #,Right Max #";
            utils.File_Text_StreamWriter_AddLines(capture_data_stream, lines);

            // Flushed here, and after each sample in Capture_Add, so the file on disk holds every
            // line written so far even if the program ends without Stop.
            capture_data_stream.Flush();

            GC.KeepAlive(this);
        }

        void Capture_Add(string csv_data)
        {
            string[] lines = new string[1];
            lines[0] = csv_data;
            utils.File_Text_StreamWriter_AddLines(capture_data_stream, lines);

            capture_data_stream.Flush();

            GC.KeepAlive(this);
        }

        void Capture_Stop()
        {
            capture_data_stream.Close();
            // Saves a picture of the form, with the graph as it stands at the end of the session,
            // next to the CSV file under the same base name.
            Utils_Graphics.Capture_Form_To_Bitmap(this, capture_path_and_filename);
        }

        void PlayBack_FileDrop_Process(string[] files)
        {
            string[] lines;
            CSV csv;

            status_log.Add("");
            status_log.Add("PlayBack_FileDrop_Process()");

            // Only the first dropped file is used, and its extension is compared without regard to
            // case.
            if (Path.GetExtension(files[0]).ToLower() == ".csv")
            {
                csv = new CSV();
                if (csv.Data_LoadFromFile(files[0]) == true)
                {
                    // Takes the lines of the Data section without its first row, which is the
                    // column header that Capture_Start writes.
                    lines = csv.Lines_Get("Data", EXCLUDE_FIRST_ROW.YES);
                    playback_data = lines;
                    if (lines != null)
                    {
                        playback_index = 0;
                        comment_textBox.Text = Path.GetFileName(files[0]);
                        // Total line count, used in the title as "processed of total" while the
                        // file loops.
                        olcs_rawdata.file_points_cnt = playback_data.Length;
                        data_source_comboBox.SelectedIndex = 1;

                        olcs_filter_algo.Reset();

                        // Starts playback at once. A drop can only land while idle, because
                        // AllowDrop is off in mode 1, so this call always takes the Run branch.
                        RunStop_ButtonClick();
                    }
                    else
                    {
                        utils.Message_Error("Playback File Error", "Only valid Graph CSV data files can be used");
                        // Array.Resize turns a null reference into a new empty array, so after any
                        // bad drop playback_data is empty but not null, and a later Run shows the
                        // warning.
                        Array.Resize(ref playback_data, 0);
                    }
                }
                else
                {
                    utils.Message_Error("Playback File Error", "Only valid Graph CSV data files can be used");
                    Array.Resize(ref playback_data, 0);
                }
            }
            else
            {
                utils.Message_Error("Playback File Error", "Only valid Graph CSV data files can be used");
                Array.Resize(ref playback_data, 0);
            }

            GC.KeepAlive(this);
        }

        void Graph_FilterAlgo_Run()
        {
            if (filter_enable_checkBox.Checked == true)
            {
                // With the filter off this is skipped, so filtered_result keeps its last value; it
                // is still queued, but Graph_Update does not plot it while the box is unchecked.
                olcs_filter_algo.Process_NextSample(olcs_rawdata.ratio, filter_type);
            }
            
            GC.KeepAlive(this);
        }

        void Graph_TripAlgo_Run()
        {
            if (filter_enable_checkBox.Checked == true)
            {
                // The trip check runs on the filtered signal when filtering is on, and on the raw
                // ratio otherwise.
                olcs_trip_algo.Process_NextSample(olcs_filter_algo.filtered_result);
            }
            else
            {
                olcs_trip_algo.Process_NextSample(olcs_rawdata.ratio);
            }

            GC.KeepAlive(this);
        }

        void Graph_Update()
        {
            Olcs_Graph_Data rr;
            float millimeters;
            int trip_graph_y;
            // Only this UI-thread method removes items, so the item checked here is still there
            // when it is read and removed. One snapshot is handled per progress report, oldest
            // first.
            if (graph_data.Count != 0)
            {
                rr = (Olcs_Graph_Data)graph_data[0]; // Get First item
                graph_data.RemoveAt(0); // Remove first item;
                
                // Drops the oldest point and inserts the newest at index 0, so the series stays
                // 500 points long; the X axis is reversed, so new data appears on the right.
                graph1.Series["input"].Points.RemoveAt(graph1.Series["input"].Points.Count - 1);
                graph1.Series["input"].Points.InsertY(0, rr.ratio_val); // Add to start (right)

                if (filter_enable_checkBox.Checked == true)
                {
                    // While the filter is disabled the filtered series is left alone, so it keeps
                    // its last 500 points while hidden.
                    if (graph1.Series["filtered"].Points.Count != 0)
                    {
                        graph1.Series["filtered"].Points.RemoveAt(graph1.Series["filtered"].Points.Count - 1);
                    }

                    switch (filter_type)
                    {
                        case 0: //EMA
                        case 1: //HP
                            graph1.Series["filtered"].Points.InsertY(0, rr.filtered_val); // Add to start (right)

                            if (debug_mode == true)
                            {
                                status_log.Add(Convert.ToString(rr.filtered_val));
                            }
                            break;
                    }

                }

                graph1.Series["tripped"].Points.RemoveAt(graph1.Series["tripped"].Points.Count - 1);
                // An empty base box, cleared while the session runs, draws the base at 0, as Leave sets it
                Int32.TryParse(trip_graph_y_textBox.Text, out trip_graph_y);
                if (rr.trip_status == true)
                {
                    // The trip trace steps 200 above its base while tripped. For example, with a
                    // base of 1700 it draws 1700 when clear and 1900 when tripped, which is inside
                    // the Y axis maximum of 2000; the base is capped at 1800 on Leave for this
                    // reason.
                    graph1.Series["tripped"].Points.InsertY(0, trip_graph_y + 200); // Add to start (right)
                }
                else
                {
                    graph1.Series["tripped"].Points.InsertY(0, trip_graph_y); // Add to start (right)
                }



                if (data_source_comboBox.SelectedIndex == 1)
                {
                    graph1.Titles["X Axis Title"].Text = "Data points in the dropped file = " + olcs_rawdata.file_points_processed + " of " + olcs_rawdata.file_points_cnt + " (File will loop until you click Stop)";
                }

                // The parser gives hundredths of a millimetre; for example 1234 becomes 12.34 mm.
                millimeters = rr.millimeter_val / 100f;
                spring_position_label.Text = "Spring position : " + string.Format("{0:F2} mm", millimeters);
                
            }
            GC.KeepAlive(this);
        }
        #endregion

        public void Form_WindowState_Set(FormWindowState new_state)
        {
            if (new_state == FormWindowState.Normal)
            {
                // Activate brings the form to the front before the window state is set back to
                // Normal.
                Activate();
            }
            this.WindowState = new_state;
        }

        #region EVENTS: buttons

        private void OlcsGraphForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Form_Closing(e);
        }

        private void win_explore_button_Click(object sender, EventArgs e)
        {
            Capture_FilesShowInWindowsExplorer();
        }

        private void run_stop_button_Click_1(object sender, EventArgs e)
        {
            RunStop_ButtonClick();
        }

        private void serial_port_button_Click(object sender, EventArgs e)
        {
            serial_driver.Gui_Show();

            GC.KeepAlive(this);
        }

        private void status_log_button_Click_1(object sender, EventArgs e)
        {
            status_log.Gui_Show();

            GC.KeepAlive(this);
        }

        private void filter_type_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (filter_type_comboBox.SelectedIndex)
            {
                case 0:
                    filter_type = 0;
                    // In EMA mode both values are coefficients entered times 100, so 5 stands for
                    // 0.05. Leave caps parameter 1 at 100 for this type.
                    filter_parameter1_label.Text = "Alpha Low (x100)";
                    filter_parameter2_label.Text = "Alpha High (x100)";
                    toolTip.SetToolTip(this.filter_parameter1_textBox, "Enter a value between 0 and 100 = 0.00 to 1.00\r\nThis is the low pass coefficient");
                    toolTip.SetToolTip(this.filter_parameter2_textBox, "Enter a value between 0 and 100 = 0.00 to 1.00\r\nThis is the high pass coefficient\r\n100 = No filtering");
                    toolTip.SetToolTip(this.filter_type_comboBox, "Bandpass = High pass - Low pass\r\nSuggested Parms = 5, 60");
                    break;

                case 1:
                    filter_type = 1;
                    // In windowed mode parameter 1 is a sample count, which Leave caps at 10.
                    filter_parameter1_label.Text = "Samples/Window";
                    filter_parameter2_label.Text = "Alpha High (x100)";
                    toolTip.SetToolTip(this.filter_parameter1_textBox, "Enter a value between 1 and 10 samples");
                    toolTip.SetToolTip(this.filter_parameter2_textBox, "Enter a value between 0 and 100 = 0.00 to 1.00\r\nThis is the high pass coefficient");
                    toolTip.SetToolTip(this.filter_type_comboBox, "High pass with windowed average\r\nSuggested Parms = 5, 95");
                    break;

            }
            
            // Clears the filter's history so samples filtered under the old type do not carry into
            // the new one.
            olcs_filter_algo.Reset();

            GC.KeepAlive(this);
        }

        private void filter_parameter1_textBox_TextChanged(object sender, EventArgs e)
        {
            int result;

            // Empty or non-numeric text gives 0. The box's MaxLength of 3 keeps typed values at
            // 999 or less until Leave applies the cap for the filter type.
            if (Int32.TryParse(filter_parameter1_textBox.Text, out result) == false)
            {
                result = 0;
            }

            olcs_filter_algo.parameter1 = result;
        }

        private void filter_parameter1_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Only digit keys get through, so the text normally holds digits only and the Convert
            // calls in Leave can parse it.
            if (Utils.KeyEventArgs_IsKey0to9(e) == false)
            {
                e.SuppressKeyPress = true;
            }
            GC.KeepAlive(this);
        }

        private void filter_parameter1_textBox_Leave(object sender, EventArgs e)
        {
            // An empty box is written back as 0, and writing the text runs TextChanged, so the
            // algorithm sees the same value the box shows.
            if (filter_parameter1_textBox.Text == "")
            {
                filter_parameter1_textBox.Text = "0";
            }

            switch (filter_type_comboBox.SelectedIndex)
            {
                case 0:
                    if (Convert.ToInt32(filter_parameter1_textBox.Text) > 100)
                    {
                        filter_parameter1_textBox.Text = "100";
                    }
                    break;

                case 1:
                    if (Convert.ToInt32(filter_parameter1_textBox.Text) > 10)
                    {
                        filter_parameter1_textBox.Text = "10";
                    }
                    break;
            }

            GC.KeepAlive(this);
        }

        private void filter_parameter2_textBox_TextChanged(object sender, EventArgs e)
        {
            int result;

            if (Int32.TryParse(filter_parameter2_textBox.Text, out result) == false)
            {
                result = 0;
            }

            olcs_filter_algo.parameter2 = result;
        }

        private void filter_parameter2_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Utils.KeyEventArgs_IsKey0to9(e) == false)
            {
                e.SuppressKeyPress = true;
            }
            GC.KeepAlive(this);
        }

        private void filter_parameter2_textBox_Leave(object sender, EventArgs e)
        {
            if (filter_parameter2_textBox.Text == "")
            {
                filter_parameter2_textBox.Text = "0";
            }

            // Parameter 2 is capped at 100 only for filter type 0; for type 1 only the MaxLength
            // of 3 limits it.
            if ((filter_type_comboBox.SelectedIndex == 0) && (Convert.ToInt32(filter_parameter2_textBox.Text) > 100))
            {
                filter_parameter2_textBox.Text = "100";
            }

            GC.KeepAlive(this);
        }

        private void graph1_SelectionRangeChanging(object sender, System.Windows.Forms.DataVisualization.Charting.CursorEventArgs e)
        {
            // Start and end can be in either order, so the absolute span is used. For example, a
            // selection from 10 to 35 gives 25 samples, shown as 500 ms at 20 ms per sample.
            int test = (int)e.NewSelectionEnd - (int)e.NewSelectionStart;
            if (test < 0)
            {
                test = -test;
            }
            graph1.Titles["X Axis Title"].Text = "Samples = " + Convert.ToString(test) + " (" + Convert.ToString(test * 20) + "ms)";
            GC.KeepAlive(this);
        }

        private void graph1_CursorPositionChanged(object sender, System.Windows.Forms.DataVisualization.Charting.CursorEventArgs e)
        {
        }

        private void trip_level_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Utils.KeyEventArgs_IsKey0to9(e) == false)
            {
                e.SuppressKeyPress = true;
            }
            GC.KeepAlive(this);
        }

        private void trip_level_textBox_TextChanged(object sender, EventArgs e)
        {
            int result;

            if (Int32.TryParse(trip_level_textBox.Text, out result) == false)
            {
                result = 0;
            }

            // Passes the threshold to the trip algorithm, then redraws the trip level series as a
            // flat line from X 0 to X 500 across the whole graph.
            olcs_trip_algo.trip_level = result;

            graph1.Series["trip_level"].Points.Clear();
            graph1.Series["trip_level"].Points.AddXY(0, result);
            graph1.Series["trip_level"].Points.AddXY(500, result);
            GC.KeepAlive(this);
        }

        private void trip_level_textBox_Leave(object sender, EventArgs e)
        {
            if (trip_level_textBox.Text == "")
            {
                trip_level_textBox.Text = "0";
            }

            // Typed values can reach 9999 because of the MaxLength of 4; leaving the box caps them
            // at 1000.
            if (Convert.ToInt32(trip_level_textBox.Text) > 1000)
            {
                trip_level_textBox.Text = "1000";
            }
            GC.KeepAlive(this);
        }

        private void trip_time_textBox_TextChanged(object sender, EventArgs e)
        {
            int result;

            if (Int32.TryParse(trip_time_textBox.Text, out result) == false)
            {
                result = 0;
            }

            // Trip time is a count of samples; empty text gives 0.
            olcs_trip_algo.trip_time = result;
        }

        private void trip_time_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Utils.KeyEventArgs_IsKey0to9(e) == false)
            {
                e.SuppressKeyPress = true;
            }
            GC.KeepAlive(this);
        }

        private void trip_time_textBox_Leave(object sender, EventArgs e)
        {
            if (trip_time_textBox.Text == "")
            {
                trip_time_textBox.Text = "0";
            }

            // The MaxLength of 2 already keeps typed values at 99 or less; this check covers the
            // same upper bound.
            if (Convert.ToInt32(trip_time_textBox.Text) > 99)
            {
                trip_time_textBox.Text = "99";
            }

            GC.KeepAlive(this);
        }

        private void OlcsGraphForm_DragDrop(object sender, DragEventArgs e)
        {
            Object file;
            file = e.Data.GetData(DataFormats.FileDrop);
            // Only file drops reach this point, since DragEnter refuses anything else.
            PlayBack_FileDrop_Process((string[])file);

            // Switches the source to file even when the drop was rejected, so the next Run reports
            // that a file is needed.
            data_source_comboBox.SelectedIndex = 1;

            GC.KeepAlive(this);
        }

        private void OlcsGraphForm_DragEnter(object sender, DragEventArgs e)
        {
            // Shows the copy cursor only for file lists, so other dragged data cannot be dropped.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) == false)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }

            GC.KeepAlive(this);
        }

        private void data_source_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch(data_source_comboBox.SelectedIndex)
            {
                case 0:
                    // Serial mode puts the fixed axis title back, since playback replaces it with
                    // a file progress count.
                    graph1.Titles["X Axis Title"].Text = "20ms samples";
                    serial_port_button.Enabled = true;
                    raw_data_textbox.Text = "";
                    break;

                case 1:
                    serial_port_button.Enabled = false;
                    raw_data_textbox.Text = "Drag and drop a file to load it. File will auto loop";
                    break;
            }


            GC.KeepAlive(this);
        }

        private void trip_graph_y_textBox_Leave(object sender, EventArgs e)
        {
            if (trip_graph_y_textBox.Text == "")
            {
                trip_graph_y_textBox.Text = "0";
            }

            // Capped at 1800 so the tripped level of base plus 200 stays within the Y axis maximum
            // of 2000.
            if (Convert.ToInt32(trip_graph_y_textBox.Text) > 1800)
            {
                trip_graph_y_textBox.Text = "1800";
            }

            GC.KeepAlive(this);
        }

        private void trip_graph_y_textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Utils.KeyEventArgs_IsKey0to9(e) == false)
            {
                e.SuppressKeyPress = true;
            }
            GC.KeepAlive(this);
        }

        private void trip_graph_y_textBox_TextChanged(object sender, EventArgs e)
        {
        }

        private void filter_enable_checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (filter_enable_checkBox.Checked == true)
            {
                filter_type_comboBox.Enabled = true;
                filter_parameter1_textBox.Enabled = true;
                filter_parameter2_textBox.Enabled = true;
                // The filtered series is hidden together with its settings; Graph_Update also
                // stops feeding it while the box is unchecked.
                graph1.Series["filtered"].Enabled = true;
            }
            else
            {
                filter_type_comboBox.Enabled = false;
                filter_parameter1_textBox.Enabled = false;
                filter_parameter2_textBox.Enabled = false;
                graph1.Series["filtered"].Enabled = false;
            }

            GC.KeepAlive(this);
        }

        private void input_channel_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 selects channel 1; anything else, including -1 for no selection, selects
            // channel 0.
            switch (input_channel_comboBox.SelectedIndex)
            {
                case 1:
                    input_channel = 1;
                    break;

                default:
                    input_channel = 0;
                    break;
            }
        }

        private void defaults_button_Click(object sender, EventArgs e)
        {
            //Force defaults - ie, set to factory settings
            input_channel_comboBox.SelectedIndex = 0;
            // Each assignment runs its control's change handler, so the filter and trip objects
            // take the new values at once; a control that already holds its default needs no
            // change.
            filter_enable_checkBox.Checked = true;
            filter_type_comboBox.SelectedIndex = 0;
            filter_parameter1_textBox.Text = "5";
            filter_parameter2_textBox.Text = "60";
            trip_level_textBox.Text = "200";
            trip_time_textBox.Text = "5";
            trip_graph_y_textBox.Text = "1600";

            GC.KeepAlive(this);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands the label text to Process.Start, which opens it with the shell's default
            // handler.
            System.Diagnostics.Process.Start(this.svn_linkLabel.Text);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
