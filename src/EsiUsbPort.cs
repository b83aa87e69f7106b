/*
 * Runs one ESI-USB pressure gauge through a worker thread and a small settings window. The
 * constructor builds the window and loads the saved unit and gauge type into cfg, then starts
 * main_thread with active_task already at INIT. MainThread_DoWork walks active_task through
 * search, an optional run of the ESI software, and reading, calling Module1 for each step. It
 * reports each state through main_thread.ReportProgress, and MainThread_ProgressChanged updates
 * the window to match. Callers drive reading through Read_Start and Read_Stop, which only change
 * active_task, and collect readings with Data_Get. Dispose stops the worker, saves the settings,
 * releases the sensor and calls Module1.CleanUp.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;


/// <summary>
/// USB ESI class
/// </summary>
public partial class EsiUsbPort : IDisposable
{
  #region Obj refs

  /// <summary>
  /// The settings window is built once in Gui_Create. It is hidden, not closed, when the user shuts
  /// it, and it is disposed only in Dispose.
  /// </summary>
  Form form;
  TableLayoutPanel tableLayoutPanel;
  Label label1;
  Label label2;
  Label label3;
  Label label4;
  TextBox api_info_textBox;
  ComboBox sensor_comboBox;
  ComboBox unit_comboBox;
  ComboBox gauge_type_comboBox;
  PictureBox unit_lock_image;
  PictureBox gauge_type_lock_image;
  Button find_sensors_button;
  Button future_button2;
  Button future_button3;
  CustomButton log_show_button;
  CustomButton close_button;
  /// <summary>
  /// Runs MainThread_DoWork. Each ReportProgress call carries an ESI_TASK as its user state, which
  /// MainThread_ProgressChanged reads back from custom_user_state.
  /// </summary>
  Custom_BackgroundWorker main_thread;
  /// <summary>
  /// Shown while the ESI software runs; its title is rewritten with the seconds left.
  /// </summary>
  TableForm mainthread_message_box;

  private void LogShowButton_Click(Object sender, EventArgs e)
  {
    status_log.Gui_Show();
    GC.KeepAlive(this);
  }
  /// <summary>
  /// The button sits inside tableLayoutPanel. MainThread_ProgressChanged disables that panel from
  /// INIT or READ_START until PRE_IDLE, so a click only lands while the worker is idle. The worker
  /// picks up the new task on its next pass.
  /// </summary>
  private void FindSensorsButton_Click(Object sender, EventArgs e)
  {
    active_task = ESI_TASK.INIT;
  }
  /// <summary>
  /// Copies the combo choices into cfg. READ_CONTINUE reads cfg.unit and cfg.gauge_type on every
  /// pass, so a change applies from the next reading.
  /// </summary>
  private void CloseButton_Click(Object sender, EventArgs e)
  {
    form.Hide();
    Config_UpdateLocalVariables(); //copy gui unit and gauge type to config
  }

  /// <summary>
  /// For any other CloseReason the close goes ahead. In both cases the settings are copied into cfg
  /// first.
  /// </summary>
  private void Form_Closing(Object sender, FormClosingEventArgs e)
  {
    // A close by the user is cancelled and the window only hidden. The same form object is reused by
    // Gui_Show, and it is destroyed only in Dispose.
    e.Cancel = e.CloseReason == CloseReason.UserClosing;
    form.Hide();
    Config_UpdateLocalVariables(); //copy gui unit and gauge type to config
  }

  #endregion

  /// <summary>
  /// Set true by the constructor and cleared in KICK_ESI_START, so the ESI software runs at most
  /// once for each port object.
  /// </summary>
  Boolean is_kick_esi_needed;
  /// <summary>
  /// Written both by the worker and by callers (the Search button, Read_Start, Read_Stop). The
  /// worker reads it once at the top of each pass.
  /// </summary>
  ESI_TASK active_task;

  /// <summary>
  /// Holds the gauges found by the last search and used_sensor_idx. Task_Read_Start sets
  /// used_sensor_idx to -1 when it fails, and Task_Read_Stop and Dispose treat -1 as "nothing to
  /// release".
  /// </summary>
  Esi esi;
  /// <summary>
  /// Collects readings and the count of read errors; Data_Get hands it out.
  /// </summary>
  Esi_Data esi_data;
  Utils utils;
  ConfigFile cfg_file;
  StatusLog status_log;
  /// <summary>
  /// Holds the unit and gauge type passed to GetPressure. Config_UpdateLocalVariables fills it from
  /// the combo boxes.
  /// </summary>
  Esi_Config cfg;
  String name;
  #region "MainThread Functions"

  // Pause between two pressure readings, and between two looks at an idle task.
  const Int32 READ_PERIOD_MS = 250;
  const Int32 IDLE_PERIOD_MS = 100;
  // Longest wait for the window to list the gauges found before the first read starts.
  const Int32 GUI_LIST_WAIT_MS = 3000;

  /// <summary>
  /// Runs for the life of the port, until Dispose asks it to stop. Each pass acts on active_task,
  /// which the constructor, the Search button and Read_Start / Read_Stop set, moves it on, and
  /// reports every state the window shows to MainThread_ProgressChanged.
  /// INIT searches for gauges. On the first failure the ESI software is run once (KICK_ESI_*) and
  /// the search repeated. A search that finds a gauge goes on to read it once the window lists it,
  /// so the first start of the reference gets readings when the search is done. READ_CONTINUE reads the sensor
  /// chosen in the window every READ_PERIOD_MS into esi_data, in the configured unit and gauge type.
  /// </summary>
  private void MainThread_DoWork()
  {
    status_log.Add("MainThread_DoWork()");

    // The abort flag is checked only between passes. A pass can last READ_PERIOD_MS, the whole
    // search, or the 35 s countdown in Task_KickEsi, so Dispose's request can take that long to
    // take effect.
    while ( main_thread.Custom_WasAbortRequested() == false )
    {
      switch ( active_task )
      {
      case ESI_TASK.PRE_IDLE:
        {
          // PRE_IDLE reports once, so the window re-enables its controls. IDLE then loops quietly,
          // and Read_Start accepts only IDLE.
          main_thread.ReportProgress(0, ESI_TASK.PRE_IDLE);
          active_task = ESI_TASK.IDLE;
          break;
        }
      case ESI_TASK.INIT:
        {
          main_thread.ReportProgress(0, ESI_TASK.INIT);
          // Example of a failed first search: INIT, then KICK_ESI_START, then KICK_ESI_COMPLETE,
          // then INIT again. If that search also fails it goes to INIT_FAILED, then PRE_IDLE, then
          // IDLE.
          if ( Task_Init() == true )
          {
            active_task = ESI_TASK.INIT_COMPLETE;
          }
          else if ( is_kick_esi_needed == true )
          {
            active_task = ESI_TASK.KICK_ESI_START;
          }
          else
          {
            active_task = ESI_TASK.INIT_FAILED;
          }
          break;
        }
      case ESI_TASK.INIT_FAILED:
        {
          main_thread.ReportProgress(0, ESI_TASK.INIT_FAILED);
          active_task = ESI_TASK.PRE_IDLE;
          break;
        }
      case ESI_TASK.INIT_COMPLETE:
        {
          main_thread.ReportProgress(0, ESI_TASK.INIT_COMPLETE);
          // With no gauges the task goes straight to idle and no read is attempted.
          if ( esi.devices.Count > 0 )
          {
            // READ_START reads the gauge chosen in the window, so the window is first given time
            // to list the gauges found (MainThread_ProgressChanged does it on the GUI thread).
            String first_item = "SN " + esi.devices[0].sn + ",";
            Boolean listed = false;
            Int32 wait_ms;
            // Checks every 100 ms, at most 30 times (3000 / 100). If the list never matches,
            // READ_START still follows after about 3 s and uses whatever index is selected then.
            for ( wait_ms = 0; listed == false && wait_ms < GUI_LIST_WAIT_MS; wait_ms += IDLE_PERIOD_MS )
            {
              Thread.Sleep(IDLE_PERIOD_MS);
              try
              {
                // All three checks must pass: item 0 is selected, there is one item per device,
                // and the first item belongs to the first device.
                listed = this.sensor_comboBox.SelectedIndex == 0
                      && this.sensor_comboBox.Items.Count == esi.devices.Count
                      && this.sensor_comboBox.Items[0].ToString().StartsWith(first_item);
              }
              catch ( ArgumentOutOfRangeException )
              {
                // the list is being refilled
              }
            }
            active_task = ESI_TASK.READ_START;
          }
          else
          {
            active_task = ESI_TASK.PRE_IDLE;
          }
          break;
        }
      case ESI_TASK.KICK_ESI_START:
        {
          // Only once per port: a second failed search is reported as such.
          is_kick_esi_needed = false;
          main_thread.ReportProgress(0, ESI_TASK.KICK_ESI_START);
          // Task_KickEsi blocks this thread for about 35 s, sending a KICK_ESI_BUSY report each
          // second.
          active_task = ( Task_KickEsi() == true ) ? ESI_TASK.KICK_ESI_COMPLETE : ESI_TASK.KICK_ESI_FAILED;
          break;
        }
      case ESI_TASK.KICK_ESI_FAILED:
        {
          main_thread.ReportProgress(0, ESI_TASK.KICK_ESI_FAILED);
          // Goes on to INIT_FAILED, so the user sees the software message and then the device
          // message.
          active_task = ESI_TASK.INIT_FAILED;
          break;
        }
      case ESI_TASK.KICK_ESI_COMPLETE:
        {
          main_thread.ReportProgress(0, ESI_TASK.KICK_ESI_COMPLETE);
          // Searches again. is_kick_esi_needed is now false, so a second failure ends at
          // INIT_FAILED.
          active_task = ESI_TASK.INIT;
          break;
        }
      case ESI_TASK.READ_START:
        {
          main_thread.ReportProgress(0, ESI_TASK.READ_START);
          if ( Task_Read_Start() == true )
          {
            // Reached only after UseSensor has succeeded on the chosen index.
            esi_data.Start();
            active_task = ESI_TASK.READ_CONTINUE;
          }
          else
          {
            active_task = ESI_TASK.READ_FAILED;
          }
          break;
        }
      case ESI_TASK.READ_FAILED:
        {
          main_thread.ReportProgress(0, ESI_TASK.READ_FAILED);
          active_task = ESI_TASK.PRE_IDLE;
          break;
        }
      case ESI_TASK.READ_CONTINUE:
        {
          float pressure = 0;
          ESI_STATUS read_status;
          // The enum values go to the library as plain integers. The sensor index is the one
          // UseSensor accepted in Task_Read_Start.
          read_status = (ESI_STATUS)Module1.GetPressure(esi.used_sensor_idx, (Int32)cfg.unit, (Int32)cfg.gauge_type, ref pressure);
          if ( read_status == ESI_STATUS.SUCCESS )
          {
            esi_data.Add_Pressure(pressure);
          }
          else
          {
            // A failed read is counted and not retried; reading goes on at the next pass.
            esi_data.read_error_cnt++;
          }
          // Gives roughly four reads a second, plus the time GetPressure itself takes.
          Thread.Sleep(READ_PERIOD_MS);
          break;
        }
      case ESI_TASK.READ_STOP:
        {
          // Releases the sensor. Task_Read_Stop writes READ_STOP itself, which the next line
          // replaces with PRE_IDLE.
          Task_Read_Stop();
          active_task = ESI_TASK.PRE_IDLE;
          break;
        }
      default:
        {
          // IDLE, and KICK_ESI_BUSY which is only ever reported
          Thread.Sleep(IDLE_PERIOD_MS);
          break;
        }
      }
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Searches for gauges and reads each one's details into esi, logging every step with its status.
  /// False when the library or no gauge can be reached.
  /// </summary>
  private Boolean Task_Init()
  {
    ESI_STATUS esi_status;

    // Emptied before every search, so a repeat from the Search button or after the software run
    // starts with no devices.
    esi.Clear();

    String api_version = "";
    esi_status = (ESI_STATUS)Module1.GetApiVersion(ref api_version);
    esi.api_version = api_version;
    status_log.Add(esi.ApiVersion_PlusStatus(esi_status));
    // If the version call fails, the search stops before the count is asked for.
    if ( esi_status != ESI_STATUS.SUCCESS )
    {
      return false;
    }

    Int32 sensor_cnt = 0;
    esi_status = (ESI_STATUS)Module1.GetSensorCount(ref sensor_cnt);
    esi.device_qty = sensor_cnt;
    status_log.Add(esi.SensorCount_PlusStatus(esi_status));
    // Zero gauges counts as a failure, which on the first search leads MainThread_DoWork to run
    // the ESI software.
    if ( esi_status != ESI_STATUS.SUCCESS || sensor_cnt <= 0 )
    {
      return false;
    }

    esi.Devices_Allocate(sensor_cnt);
    Int32 loopcnt;
    // Each device gets all five calls even if an earlier one failed. A failure only marks that
    // device FAIL, and the method still returns true.
    for ( loopcnt = 0; loopcnt < esi.devices.Count; loopcnt++ )
    {
      Esi_Device d = esi.devices[loopcnt];
      Boolean all_ok = true;

      esi_status = (ESI_STATUS)Module1.GetSensorInfo(loopcnt, ref d.sn, ref d.port_num);
      status_log.Add(esi.SensorInfo_PlusStatus(loopcnt, esi_status));
      all_ok &= ( esi_status == ESI_STATUS.SUCCESS );

      esi_status = (ESI_STATUS)Module1.GetPressureRange(loopcnt, ref d.range);
      status_log.Add(esi.PressureRange_PlusStatus(loopcnt, esi_status));
      all_ok &= ( esi_status == ESI_STATUS.SUCCESS );

      esi_status = (ESI_STATUS)Module1.GetCalDate(loopcnt, ref d.cal_date);
      status_log.Add(esi.CalDate_PlusStatus(loopcnt, esi_status));
      all_ok &= ( esi_status == ESI_STATUS.SUCCESS );

      esi_status = (ESI_STATUS)Module1.SetGaugeDiff(loopcnt);
      status_log.Add(esi.SetGaugeDiff_PlusStatus(loopcnt, esi_status));
      all_ok &= ( esi_status == ESI_STATUS.SUCCESS );

      esi_status = (ESI_STATUS)Module1.IsSensorAvailable(loopcnt, ref d.is_available);
      status_log.Add(esi.IsSensorAvailable_PlusStatus(loopcnt, esi_status));
      all_ok &= ( esi_status == ESI_STATUS.SUCCESS );

      // PASS needs all five calls to return SUCCESS and the sensor to report itself available.
      d.init_status = ( all_ok == true && d.is_available == true ) ? STATUS.PASS : STATUS.FAIL;
    }

    // Set only on the success path; Data_Get copies it into esi_data.
    esi.init_is_complete = true;
    GC.KeepAlive(this);
    return true;
  }

  /// <summary>
  /// Updates the window for each state the worker reports. IDLE changes nothing, and any state
  /// without a case is ignored.
  /// </summary>
  private void MainThread_ProgressChanged()
  {
    Custom_BackgroundWorker t = main_thread;

    switch ( (ESI_TASK)t.custom_user_state )
    {
    case ESI_TASK.PRE_IDLE:
      {
        this.tableLayoutPanel.Enabled = true;
        this.find_sensors_button.Text = "Search";
        break;
      }
    case ESI_TASK.IDLE:
      {
        break;
      }
    // A single placeholder item is kept selected, so the list is never empty during the search.
    case ESI_TASK.INIT:
      {
        this.tableLayoutPanel.Enabled = false;
        this.api_info_textBox.Text = "";
        this.find_sensors_button.Text = "Searching...";
        this.sensor_comboBox.Items.Clear();
        this.sensor_comboBox.Items.Add("Please wait about 10s...");
        this.sensor_comboBox.SelectedIndex = 0;

        break;
      }
    case ESI_TASK.INIT_FAILED:
      {
        MessageBox.Show("Please ensure the ESI-USB device is connected to your PC"
                       , "Initialisation FAILED"
                       , MessageBoxButtons.OK
                       , MessageBoxIcon.Error
                       );
        break;
      }
    case ESI_TASK.INIT_COMPLETE:
      {
        this.api_info_textBox.Text = esi.api_version;
        this.sensor_comboBox.Items.Clear();
        foreach ( Esi_Device d in esi.devices )
        {
          String info_str;
          // Builds one item per device in esi.devices order. For sn 1234, range 10 and port 3 this
          // gives "SN 1234, Range 10.0 bar, COM3", with the range at one decimal place.
          info_str = "SN " + d.sn + ", ";
          info_str += "Range " + String.Format("{0:F1}", d.range) + " bar, ";
          info_str += "COM" + d.port_num.ToString();
          this.sensor_comboBox.Items.Add(info_str);
        }
        if ( esi.devices.Count > 0 )
        {
          sensor_comboBox.Enabled = true;
        }
        else
        {
          // With no gauges a single placeholder item keeps index 0 valid for the next line.
          this.sensor_comboBox.Items.Add("No Devices Found");
        }
        this.sensor_comboBox.SelectedIndex = 0;
        break;
      }
    case ESI_TASK.KICK_ESI_START:
      {
        mainthread_message_box.Form_DisplayName_Update("Please wait...");
        String msg_str;
        msg_str =  "The ESI-USB software needs to be run.\r\n"
                 + "This will be done automatically.\r\n"
                 + "Please wait about 30s."
                 ;
        mainthread_message_box.Textbox_Header_Set(msg_str);
        mainthread_message_box.Gui_Show();
        break;
      }
    case ESI_TASK.KICK_ESI_BUSY:
      {
        String gui_fname;
        // custom_progress_percent carries seconds left, counting down from 35 to 1 in
        // Task_KickEsi, not a percentage.
        gui_fname = "Please wait... " + t.custom_progress_percent + " seconds" ;
        mainthread_message_box.Form_DisplayName_Update(gui_fname);
        break;
      }
    case ESI_TASK.KICK_ESI_FAILED:
      {
        mainthread_message_box.Gui_Hide();
        MessageBox.Show("Please ensure the ESI-USB software is installed on your PC"
                       , "FAILED"
                       , MessageBoxButtons.OK
                       , MessageBoxIcon.Error
                       );
        break;
      }
    case ESI_TASK.KICK_ESI_COMPLETE:
      {
        mainthread_message_box.Gui_Hide();
        MessageBox.Show("The ESI-USB software run process is complete"
                       , "COMPLETE"
                       , MessageBoxButtons.OK
                       , MessageBoxIcon.Information
                       );
        break;
      }
    case ESI_TASK.READ_START:
      {
        // Stays disabled while reading; only the PRE_IDLE report after READ_STOP or READ_FAILED
        // enables it again.
        this.tableLayoutPanel.Enabled = false;
        break;
      }
    case ESI_TASK.READ_FAILED:
      {
        MessageBox.Show("The sensor could NOT be accessed for purposes of reading"
                       , "Sensor Read FAILED"
                       , MessageBoxButtons.OK
                       , MessageBoxIcon.Error
                       );
        break;
      }
    }
    GC.KeepAlive(this);
  }

  private void MainThread_RunWorkerCompleted()
  {
    status_log.Add("Thread1_RunWorkerCompleted()");
    GC.KeepAlive(this);
  }

  private void MainThread_MessageBox_Init()
  {
    mainthread_message_box = new TableForm("EsiUsbPortMessageBox");

    mainthread_message_box.Form_TopMost(true);
    mainthread_message_box.Gui_CentreOnScreen();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Starts ESI-USB.exe from a fixed path without waiting for it. After a 35 s countdown it ends
  /// the process if it is still running. True means the start succeeded, since Process_Run's result
  /// is compared with success, which is true.
  /// </summary>
  private Boolean Task_KickEsi()
  {
    Boolean success;
    success = true;

    Process p = null;
    if ( Utils.Process_Run(@"C:\Program Files\ESI Technology\ESI-USB\ESI-USB.exe"
                          ,""
                          , ProcessWaitForExit.NO
                          , ProcessCreateWindow.NO
                          , ProcessUseShell.NO
                          , ProcessElevateToAdmin.NO
                          ,ref p) == success )
    {
      //wait and then kill the process - the process is actually ESI-USB Updater.exe
      Int32 loopcnt;
      // 35 steps of 1000 ms. An abort request is not checked during this loop.
      for (loopcnt = 35 /*seconds*/; loopcnt > 0; loopcnt--)
      {
        main_thread.ReportProgress(loopcnt, ESI_TASK.KICK_ESI_BUSY);
        Thread.Sleep(1000);
      }

      //kill and close it before exiting (even if it has already exited)
      if ( !p.HasExited ) //if the p process handle still exists...
      {
        p.Kill();
        utils.Process_Kill("ESI-USB Updater.exe");
      }

      GC.KeepAlive(this);
      return true;
    }
    else
    {
      return false;
    }
  }

  /// <summary>
  /// Uses the window's selected index as the library's sensor index. The two line up because
  /// MainThread_ProgressChanged adds items in esi.devices order.
  /// </summary>
  private Boolean Task_Read_Start()
  {
    esi.used_sensor_idx = this.sensor_comboBox.SelectedIndex;

    ESI_STATUS read_status;
    read_status = (ESI_STATUS)Module1.UseSensor(esi.used_sensor_idx);
    status_log.Add( esi.UseSensor_PlusStatus(esi.used_sensor_idx, read_status) );

    if ( read_status != ESI_STATUS.SUCCESS )
    {
      esi_data.read_error_cnt++;
      // -1 marks that no sensor is held, so Task_Read_Stop and Dispose skip ReleaseSensor.
      esi.used_sensor_idx = -1;
      return false;
    }
    else
    {
      return true;
    }
  }

  /// <summary>
  /// Runs on the worker from the READ_STOP case. The sensor is released only when used_sensor_idx
  /// is not -1.
  /// </summary>
  private void Task_Read_Stop()
  {
    //before stopping the read, we should stop the sensor first
    Int32 sensor_to_release;
    sensor_to_release = esi.used_sensor_idx;
    if ( sensor_to_release != -1 )
    {
      ESI_STATUS read_status;
      read_status = (ESI_STATUS)Module1.ReleaseSensor(sensor_to_release);
      status_log.Add(esi.ReleaseSensor_PlusStatus(esi.used_sensor_idx, read_status));
    }

    active_task = ESI_TASK.READ_STOP;
  }

  #endregion

  #region "Constructor/Destructor Functions"

  /// <summary>
  /// Builds the window as a 14-column by 6-row grid of 30 px cells, places the controls, and fixes
  /// the window size to fit the grid exactly.
  /// </summary>
  private void Gui_Create()
  {
    form = new Form();
    tableLayoutPanel = new TableLayoutPanel();
    label1 = new Label();
    label2 = new Label();
    label3 = new Label();
    label4 = new Label();
    api_info_textBox = new TextBox();
    sensor_comboBox = new ComboBox();
    unit_comboBox = new ComboBox();
    gauge_type_comboBox = new ComboBox();
    find_sensors_button = new Button();
    future_button2 = new Button();
    future_button3 = new Button();
    unit_lock_image = new PictureBox();
    gauge_type_lock_image = new PictureBox();
    close_button = new CustomButton("Close");
    log_show_button = new CustomButton("Status Log");

    tableLayoutPanel.SuspendLayout();
    this.form.SuspendLayout();
    //
    // table_layout_panel
    //
    this.tableLayoutPanel.ColumnCount = 14;
    Size panel_border;
    panel_border = new Size(0, 0);
    Int32 loopcnt;
    for ( loopcnt = 0; loopcnt < tableLayoutPanel.ColumnCount; loopcnt++ )
    {
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, /*px*/ 30));
      // Adds 31 px for each cell: 14 columns give a width of 434 and 6 rows give a height of 186.
      panel_border.Width += (30 + 1);
    }
    this.tableLayoutPanel.RowCount = 6;
    for ( loopcnt = 0; loopcnt < tableLayoutPanel.RowCount; loopcnt++ )
    {
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, /*px*/ 30));
      panel_border.Height += (30 + 1);
    }
    //add controls in order
    this.tableLayoutPanel.Controls.Add(this.label1, /*c*/ 0, /*r*/ 0);
    this.tableLayoutPanel.Controls.Add(this.label2, /*c*/ 0, /*r*/ 1);
    this.tableLayoutPanel.Controls.Add(this.label3, /*c*/ 0, /*r*/ 2);
    this.tableLayoutPanel.Controls.Add(this.label4, /*c*/ 0, /*r*/ 3);
    this.tableLayoutPanel.SetColumnSpan(this.label1, 3);
    this.tableLayoutPanel.SetColumnSpan(this.label2, 3);
    this.tableLayoutPanel.SetColumnSpan(this.label3, 3);
    this.tableLayoutPanel.SetColumnSpan(this.label4, 3);
    this.tableLayoutPanel.Controls.Add(this.api_info_textBox, /*c*/ 3, /*r*/ 0);
    this.tableLayoutPanel.Controls.Add(this.sensor_comboBox, /*c*/ 3, /*r*/ 1);
    this.tableLayoutPanel.Controls.Add(this.unit_comboBox, /*c*/ 3, /*r*/ 2);
    this.tableLayoutPanel.Controls.Add(this.gauge_type_comboBox, /*c*/ 3, /*r*/ 3);
    this.tableLayoutPanel.SetColumnSpan(this.api_info_textBox, 8);
    this.tableLayoutPanel.SetColumnSpan(this.sensor_comboBox, 8);
    this.tableLayoutPanel.SetColumnSpan(this.unit_comboBox, 3);
    this.tableLayoutPanel.SetColumnSpan(this.gauge_type_comboBox, 3);
    this.tableLayoutPanel.Controls.Add(this.unit_lock_image, /*c*/ 6, /*r*/ 2);
    this.tableLayoutPanel.Controls.Add(this.gauge_type_lock_image, /*c*/ 6, /*r*/ 3);
    this.tableLayoutPanel.Controls.Add(this.find_sensors_button, /*c*/ 11, /*r*/ 1);
    this.tableLayoutPanel.Controls.Add(this.close_button, /*c*/ 5, /*r*/ 5);
    this.tableLayoutPanel.Controls.Add(this.log_show_button, /*c*/ 9, /*r*/ 5);
    this.tableLayoutPanel.SetColumnSpan(this.find_sensors_button, 3);
    this.tableLayoutPanel.SetColumnSpan(this.close_button, 2);
    this.tableLayoutPanel.SetColumnSpan(this.log_show_button, 3);
    this.tableLayoutPanel.Dock = DockStyle.Fill;
    this.tableLayoutPanel.Name = "tableLayoutPanel";
    //
    // label1
    //
    this.label1.Dock = DockStyle.Right;
    this.label1.Margin = new Padding(4, 4, 4, 4);
    this.label1.Name = "label1";
    this.label1.TabIndex = 0;
    this.label1.Text = "API Info";
    this.label1.TextAlign = ContentAlignment.MiddleRight;
    //
    // label2
    //
    this.label2.Dock = DockStyle.Right;
    this.label2.Margin = new Padding(4, 4, 4, 4);
    this.label2.Name = "label2";
    this.label2.TabIndex = 1; 
    this.label2.Text = "Sensor";
    this.label2.TextAlign = ContentAlignment.MiddleRight;
    //
    // label3
    //
    this.label3.Dock = DockStyle.Right;
    this.label3.Margin = new Padding(4, 4, 4, 4);
    this.label3.Name = "label3";
    this.label3.TabIndex = 4;
    this.label3.Text = "Unit";
    this.label3.TextAlign = ContentAlignment.MiddleRight;
    //
    // label4
    //
    this.label4.Dock = DockStyle.Right;
    this.label4.Margin = new Padding(4, 4, 4, 4);
    this.label4.Name = "label4";
    this.label4.Text = "Gauge type";
    this.label4.TextAlign = ContentAlignment.MiddleRight;

    //
    // api_info_textBox
    //
    this.api_info_textBox.Dock = DockStyle.Fill;
    this.api_info_textBox.Margin = new Padding(4, 4, 4, 4);
    this.api_info_textBox.Name = "api_info_textBox";
    this.api_info_textBox.TextAlign = HorizontalAlignment.Left;
    this.api_info_textBox.WordWrap = false;
    this.api_info_textBox.Enabled = false;
    //
    // sensor_comboBox
    //
    this.sensor_comboBox.Dock = DockStyle.Fill;
    this.sensor_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.sensor_comboBox.FormattingEnabled = true;
    this.sensor_comboBox.Margin = new Padding(4, 4, 4, 4);
    this.sensor_comboBox.MaxDropDownItems = 5;
    this.sensor_comboBox.Name = "sensor_comboBox";
    // The placeholder item keeps SelectedIndex 0 valid before any search.
    this.sensor_comboBox.Items.Add("SN(xxxxxxxx), Range(xxxx.x bar)");
    this.sensor_comboBox.SelectedIndex = 0;
    //
    // unit_comboBox
    //
    this.unit_comboBox.Dock = DockStyle.Fill;
    this.unit_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.unit_comboBox.FormattingEnabled = true;
    this.unit_comboBox.Margin = new Padding(4, 4, 4, 4);
    this.unit_comboBox.Name = "unit_comboBox";
    this.unit_comboBox.Enabled = true;
    // Items are the enum names in declaration order. Config_UpdateLocalVariables parses the
    // selected text back with Enum.TryParse, and Config_Save stores the position, so both the text
    // and the order matter.
    var pressure_names = Enum.GetNames(typeof(ESI_PRESSURE_UNIT));
    this.unit_comboBox.MaxDropDownItems = pressure_names.Length;
    for ( loopcnt = 0; loopcnt < pressure_names.Length; loopcnt++ )
    {
      String item_id_str;
      item_id_str = pressure_names[loopcnt];
      this.unit_comboBox.Items.Add(item_id_str);
    }
    //
    // gauge_type_comboBox
    //
    this.gauge_type_comboBox.Dock = DockStyle.Fill;
    this.gauge_type_comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    this.gauge_type_comboBox.FormattingEnabled = true;
    this.gauge_type_comboBox.Margin = new Padding(4, 4, 4, 4);
    this.gauge_type_comboBox.Name = "gauge_type_comboBox";
    // Filled the same way as the unit list, with the same need for names and order to match the
    // enum.
    var gauge_names = Enum.GetNames(typeof(ESI_GAUGE_TYPE));
    this.gauge_type_comboBox.MaxDropDownItems = gauge_names.Length;
    for ( loopcnt = 0; loopcnt < gauge_names.Length; loopcnt++ )
    {
      String item_id_str;
      item_id_str = gauge_names[loopcnt];
      this.gauge_type_comboBox.Items.Add(item_id_str);
    }
    //
    // unit_lock_image
    //
    unit_lock_image.Dock = DockStyle.Fill;
    unit_lock_image.Margin = new Padding(4, 4, 4, 4);
    unit_lock_image.SizeMode = PictureBoxSizeMode.CenterImage;
    unit_lock_image.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library"
                                                             ,"lock_locked_256x256_1"
                                                             , new Size(18, 18)
                                                             );
    // Made visible only when Config_Load applies the matching lock.
    unit_lock_image.Visible = false;
    //
    // gauge_type_lock_image
    //
    gauge_type_lock_image.Dock = DockStyle.Fill;
    gauge_type_lock_image.Margin = new Padding(4, 4, 4, 4);
    gauge_type_lock_image.SizeMode = PictureBoxSizeMode.CenterImage;
    gauge_type_lock_image.Image = Utils_Graphics.Image_LoadFromResx("VELMERIX_MSVS_Library"
                                                                   ,"lock_locked_256x256_1"
                                                                   ,new Size(18, 18)
                                                                   );
    gauge_type_lock_image.Visible = false;
    //
    // find_sensors_button
    //
    this.find_sensors_button.AutoSize = true;
    this.find_sensors_button.Dock = DockStyle.Fill;
    this.find_sensors_button.Margin = new Padding(4, 4, 4, 4);
    this.find_sensors_button.Name = "find_sensors_button";
    this.find_sensors_button.Text = "Find...";
    this.find_sensors_button.UseVisualStyleBackColor = true;
    this.find_sensors_button.Click += new EventHandler(this.FindSensorsButton_Click);
    //
    // future_button2
    //
    this.future_button2.Dock = DockStyle.Fill;
    this.future_button2.Margin = new Padding(4, 4, 4, 4);
    this.future_button2.Name = "future_button2";
    this.future_button2.Text = "button";
    this.future_button2.UseVisualStyleBackColor = true;
    this.future_button2.Visible = false;
    //
    // future_button3
    //
    this.future_button3.Dock = DockStyle.Fill;
    this.future_button3.Margin = new Padding(4, 4, 4, 4);
    this.future_button3.Name = "future_button3";
    this.future_button3.Text = "button";
    this.future_button3.UseVisualStyleBackColor = true;
    this.future_button3.Visible = false;
    //
    // close_button
    //
    this.close_button.Click += new EventHandler(this.CloseButton_Click);
    //
    // log_show_button
    //
    this.log_show_button.Click += new EventHandler(this.LogShowButton_Click);
    //
    // form_properties
    //
    form.Visible = false; //initial default
    this.form.AutoScaleDimensions = new SizeF(96F, 96F);
    this.form.AutoScaleMode = AutoScaleMode.Font;
    this.form.Font = new System.Drawing.Font(
        "Tahoma",
        12F,
        System.Drawing.FontStyle.Regular,
        System.Drawing.GraphicsUnit.Pixel,
        ((byte)(0)));
    this.form.Name = "ESI Config";
    this.form.Text = "ESI Config";
    this.form.ShowIcon = false;
    this.form.ControlBox = true;
    this.form.FormClosing += new FormClosingEventHandler(this.Form_Closing);
    this.form.Controls.Add(this.tableLayoutPanel);
    this.tableLayoutPanel.ResumeLayout(false);
    this.tableLayoutPanel.PerformLayout();
    this.form.ResumeLayout(false);
    this.form.PerformLayout();

    Size wo;
    Size wi;
    Int32 form_width_border;
    Int32 form_height_border;
    //find borders and increase widths
    wo = this.form.Size;
    wi = this.form.ClientSize;
    // border = client size minus outer size, then target = grid size plus border. For an outer
    // width of 300 and a client width of 284: 434 - 284 = 150, and 150 + 300 = 450. That matches
    // 434 plus the 16 px frame.
    form_width_border = panel_border.Width - wi.Width;
    panel_border.Width = form_width_border + wo.Width;
    form_height_border = panel_border.Height - wi.Height;
    panel_border.Height = form_height_border + wo.Height;
    //set new values
    this.form.MinimumSize = panel_border;
    this.form.MaximumSize = panel_border;
    GC.KeepAlive(this);
  }

  private void Config_Load(Esi_Config cfg_defaults, ESI_CFG_LOCKS cfg_locks)
  {
    //read keys to gui variables
    cfg_file.ReadKeysForm(this.form);

    Int32 item_idx;
    String item_str;
    // The default index is the position of cfg_defaults.unit_str in the list, or 0 when the name
    // is not found.
    item_str = cfg_defaults.unit_str;
    item_idx = unit_comboBox.Items.IndexOf(item_str);
    if ( item_idx == -1 )
    {
      item_idx = 0; //use default
    }
    //restore saved option or use default
    unit_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_unit_idx", item_idx);
    // A lock overrides the saved choice and disables the box, so a locked unit always comes from
    // cfg_defaults.
    if ( (cfg_locks & ESI_CFG_LOCKS.UNIT) > 0 )
    {
      unit_comboBox.SelectedIndex = item_idx;
      unit_comboBox.Enabled = false;
      unit_lock_image.Visible = true;
    }

    item_str = cfg_defaults.gauge_type_str;
    item_idx = gauge_type_comboBox.Items.IndexOf(item_str);
    if ( item_idx == -1 )
    {
      item_idx = 0; //use default
    }
    gauge_type_comboBox.SelectedIndex = cfg_file.ReadKeyInt("cfg_gauge_type_idx", item_idx);
    if ( (cfg_locks & ESI_CFG_LOCKS.GAUGE_TYPE) > 0 )
    {
      gauge_type_comboBox.SelectedIndex = item_idx;
      gauge_type_comboBox.Enabled = false;
      gauge_type_lock_image.Visible = true;
    }

    // Copies the choices into cfg so the first reading already uses them.
    this.Config_UpdateLocalVariables();
  }

  private void Config_Save()
  {
    //copy values from config_gui of Form to Config class and save to file
    cfg_file.WriteKeysForm(this.form);
    //add unit and gauge type selections
    cfg_file.WriteKeyInt("cfg_unit_idx", this.unit_comboBox.SelectedIndex);
    cfg_file.WriteKeyInt("cfg_gauge_type_idx", this.gauge_type_comboBox.SelectedIndex);
    cfg_file.SaveToFile();
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Parses the selected text of each combo back into its enum inside cfg. Text that does not parse
  /// falls back to bar or Absolute.
  /// </summary>
  private void Config_UpdateLocalVariables()
  {
    ComboBox input_byte_cb;
    Esi_Config extra;

    extra = cfg;
    input_byte_cb = this.unit_comboBox;
    Boolean success;
    success = Enum.TryParse<ESI_PRESSURE_UNIT>(input_byte_cb.GetItemText(input_byte_cb.SelectedItem)
                                              ,out extra.unit
                                              );
    if ( success == false )
    {
      extra.unit = ESI_PRESSURE_UNIT.bar;
    }
    // Copies cfg's unit_str into esi_data, so data handed out by Data_Get carries the unit name.
    this.esi_data.unit_str = this.cfg.unit_str;
    extra = cfg;
    input_byte_cb = this.gauge_type_comboBox;
    success = Enum.TryParse<ESI_GAUGE_TYPE>(input_byte_cb.GetItemText(input_byte_cb.SelectedItem)
                                           ,out extra.gauge_type
                                           );
    if ( success == false )
    {
      extra.gauge_type = ESI_GAUGE_TYPE.Absolute;
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Order matters here. esi_data and cfg are created before Config_Load, which writes both, and
  /// cfg_file is created before it too. The worker starts last, once the form and message box
  /// exist, with active_task already INIT so the search begins at once.
  /// </summary>
  public EsiUsbPort(String _name, Esi_Config cfg_defaults, ESI_CFG_LOCKS cfg_locks)
  {
    this.name = _name + "-EsiUsbPort";

    this.is_kick_esi_needed = true;
    active_task = ESI_TASK.INIT;
    esi = new Esi();
    esi_data = new Esi_Data();
    utils = new Utils();
    cfg  = new Esi_Config();

    status_log = new StatusLog(name, 100);
    status_log.Add("Log Started");

    this.Gui_Create(); //creates form etc...
    cfg_file = new ConfigFile(name);
    // A null set of defaults is replaced with a new Esi_Config.
    if ( cfg_defaults == null ) //if no valid one given
    {
      //use internal default...
      Esi_Config cfg_default = new Esi_Config();
      cfg_defaults = cfg_default;
    }
    this.Config_Load(cfg_defaults, cfg_locks);
    utils.AutoScale_Form(this.form);

    main_thread = new Custom_BackgroundWorker(this
                                             , this.MainThread_DoWork
                                             , this.MainThread_ProgressChanged
                                             , this.MainThread_RunWorkerCompleted
                                             );
    this.MainThread_MessageBox_Init();

    // start the main thread asynchronously so the constructor returns immediately
    main_thread.RunWorkerAsync();

    GC.KeepAlive(this);
  }

  #endregion

  #region "Deconstructor"

  /// <summary>
  /// Order matters. The worker is asked to stop first. Config_Save runs while the combo boxes still
  /// exist, since it reads their SelectedIndex. The held sensor is released before Module1.CleanUp,
  /// and the controls are disposed after that.
  /// </summary>
  protected virtual void Dispose(Boolean dispose)
  {
    if ( dispose == true )
    {
      // Only requests the stop; the worker may still be partway through its current pass.
      main_thread.Custom_AbortRequest();

      if ( main_thread != null ) //if not destroyed...
      {
        main_thread.Dispose();
      }
      Config_Save();
      if ( this.form != null ) //if not destroyed...
      {
        this.form.Dispose();
      }

      if ( status_log != null ) //if not destroyed...
      {
        status_log.Dispose();
      }
      if ( cfg_file != null ) //if not destroyed...
      {
        cfg_file.Dispose();
      }
      if ( utils != null ) //if not destroyed...
      {
        utils.Dispose();
      }

      Int32 sensor_to_release;
      sensor_to_release = esi.used_sensor_idx;
      if ( sensor_to_release != -1 )
      {
        Module1.ReleaseSensor(sensor_to_release);
      }
      Module1.CleanUp();

      if ( api_info_textBox != null )
      {
        api_info_textBox.Dispose();
      }
      if ( close_button != null )
      {
        close_button.Dispose();
      }
      if ( find_sensors_button != null )
      {
        find_sensors_button.Dispose();
      }
      if ( future_button2 != null )
      {
        future_button2.Dispose();
      }
      if ( future_button3 != null )
      {
        future_button3.Dispose();
      }
      if ( gauge_type_comboBox != null )
      {
        gauge_type_comboBox.Dispose();
      }
      if ( gauge_type_lock_image != null )
      {
        gauge_type_lock_image.Dispose();
      }
      if ( label1 != null )
      {
        label1.Dispose();
      }
      if ( label2 != null )
      {
        label2.Dispose();
      }
      if ( label3 != null )
      {
        label3.Dispose();
      }
      if ( label4 != null )
      {
        label4.Dispose();
      }
      if ( log_show_button != null )
      {
        log_show_button.Dispose();
      }
      if ( mainthread_message_box != null )
      {
        mainthread_message_box.Dispose();
      }
      if ( sensor_comboBox != null )
      {
        sensor_comboBox.Dispose();
      }
      if ( tableLayoutPanel != null )
      {
        tableLayoutPanel.Dispose();
      }
      if ( unit_comboBox != null )
      {
        unit_comboBox.Dispose();
      }
      if ( unit_lock_image != null )
      {
        unit_lock_image.Dispose();
      }
      GC.KeepAlive(this);
    }
  }

  #endregion

  /// <summary>
  /// Shows the window if it is hidden; if it is already visible, moves it to the top-left of the
  /// screen. In both cases it is restored from minimised and brought to the front.
  /// </summary>
  public void Gui_Show()
  {
    if ( form.Visible == false )
    {
      this.form.Show();
    }
    else
    {
      this.form.Location = new Point(0, 0);
    }
    this.form.WindowState = FormWindowState.Normal;
    this.form.BringToFront();
    GC.KeepAlive(this);
  }

  #region "Public Functions"

  /// <summary>
  /// Accepted only when the worker is in IDLE. During a search, PRE_IDLE or reading, the call is
  /// ignored without any report.
  /// </summary>
  public void Read_Start()
  {
    if ( active_task == ESI_TASK.IDLE )
    {
      active_task = ESI_TASK.READ_START;
    }
    return;
  }

  /// <summary>
  /// Acts only while reading. The data is cleared at once, and the worker releases the sensor on
  /// its next pass.
  /// </summary>
  public void Read_Stop()
  {
    if ( active_task == ESI_TASK.READ_CONTINUE )
    {
      active_task = ESI_TASK.READ_STOP;
      esi_data.Clear();
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Stamps whether a search has completed onto esi_data before returning it.
  /// </summary>
  public Esi_Data Data_Get()
  {
    esi_data.init_is_complete = esi.init_is_complete;
    return esi_data;
  }

  #endregion //public functions

  #region dispose functions (go here...)

  public void Dispose()
  {
    // Passes true, so the managed cleanup in Dispose(Boolean) runs.
    this.Dispose(true);
    System.GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }

  #endregion //dispose functions (go here...)

}
