/*
 * Runs one serial port for callers that set it up, queue bytes and then poll for a result. A
 * caller opens the port with Tx_Mode, fills a 4096-byte transmit buffer with Tx_Load and starts
 * Tx_Trigger. A BackgroundWorker then loops about every 10 ms: it first paces out the transmit
 * bytes, then collects the reply until a terminator, a timeout or a size limit decides the
 * outcome. The worker, the UI thread and the caller share the status field, the receive buffer and
 * the chunk list, and Status() reports BUSY for as long as the worker runs. Other entry points
 * start open-ended chunked or terminated reception, or a maintenance capture that builds
 * timestamped text records.
 */
using System;
using System.Collections;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using dordaTo;
using Ionic.Zip;
using System.IO;

namespace dordaTo
{
	/// <summary>
	/// Serial Driver for communication with serial ports in an asynchronous manner using a background thread.
	/// Requires a gui-thread for display of a gui.
	/// </summary>
	internal partial class SerialDriver : IDisposable
	{//==============================================================================================================//
		// Members
		//==============================================================================================================//
    private SerialPort serial_port;
    /// <summary>
    /// Transmit state used by Tx_Manager. Tx_Load accepts data only in INIT, and the worker
    /// switches from transmitting to receiving once this becomes INACTIVE.
    /// </summary>
    private byte tx_mode;
    private byte[] tx_buf;
    /// <summary>
    /// Number of bytes loaded into tx_buf, which is also the next free index; Tx_Load keeps it at
    /// 4096 or less.
    /// </summary>
    private ushort tx_head;
    /// <summary>
    /// Length of the last triggered message, kept so Tx_Retry can resend the same buffer after
    /// Reset has zeroed tx_head.
    /// </summary>
    private ushort tx_head_copy;
    /// <summary>
    /// Index of the next byte that paced (per-character) transmission will send.
    /// </summary>
    private ushort tx_tail;
    /// <summary>
    /// Start delay counted in 10 ms worker passes, never below 1 after Tx_Trigger.
    /// </summary>
    private ushort tx_startdelay;
    /// <summary>
    /// Remaining 10 ms passes before the next paced byte is sent.
    /// </summary>
    private ushort tx_chardelay;
    /// <summary>
    /// Count of ErrorReceived events since the last reset; the maintenance capture also writes it
    /// into each record and then clears it.
    /// </summary>
    private int rx_errors;
    private bool status_log_in_ascii;
    private int diags_cnt;
    private string name;
    private SD_GUI_ONLY gui_only;
    private BackgroundWorker Thread1;
    private bool debug_thread1_dowork_one_shot;
    private System.Windows.Forms.Timer ui_update_timer;
    /// <summary>
    /// Flags that tell the one-shot UI timer which combo boxes to refresh on the UI thread.
    /// </summary>
    private UI_Update_Triggers ui_update_triggers;
    private IContainer components;
    private Form form;
    private TableLayoutPanel tableLayoutPanel;
    private Label label_com_select;
    private ComboBox com_select;
    private Button refresh_button;
    private Button open_close_button;
    private Label label_baud_select;
    private ComboBox baud_select;
    private Button show_log_button;
    private Label label_bitprotocol_select;
    private ComboBox bitprotocol_select;
    private Button ok_button;
    private Utils utils;
    private ConfigFile cfg_file;
    private string cfg_comport;
    private int cfg_baudrate;
    private bool cfg_baudrate_locked;
    private string cfg_bitprotocol;
    private bool cfg_bitprotocol_locked;
    private int cfg_tx_startdelay;
    private int cfg_tx_chardelay;
    private Point cfg_form_location;
    /// <summary>
    /// Bytes that must end the received data. An empty array means there is no terminator, so
    /// completion depends on the timeout or on chunking.
    /// </summary>
    private byte[] rx_term;
    /// <summary>
    /// The terminator is checked only once rx_buf holds at least this many bytes; in chunked modes
    /// it is also the minimum size of a chunk.
    /// </summary>
    private int rx_min_len;
    private int rx_str_timeout;
    private int rx_char_timeout;
    /// <summary>
    /// Countdown in milliseconds, reduced by 10 on each worker pass that finds no bytes and
    /// reloaded with rx_char_timeout whenever bytes arrive.
    /// </summary>
    private int rx_timeout_cnt;
    /// <summary>
    /// Upper limit on rx_buf for single-reply reception; exceeding it ends the receive with
    /// FAILURE.
    /// </summary>
    private int rx_max_chars;
    private byte[] rx_buf;
    private bool rx_got_first_char;
    /// <summary>
    /// SD_STATUS value shared between the caller, the worker loop and the error handler; the worker
    /// keeps looping only while it is BUSY.
    /// </summary>
    private int status;
    private bool port_open_error;
    private bool imac_l1_maintenance_mode;
    private string imac_l1_rx_buf;
    /// <summary>
    /// Completed maintenance records as strings, filled by the worker and taken in order by
    /// ImacL1Maintenance_GetNextPayloadData.
    /// </summary>
    private ArrayList imac_l1_maintenance_data;
    private int imac_l1_maintenance_sync_cnt;
    private bool imac_l1_maintenance_first_packet;
    /// <summary>
    /// Queue of received byte arrays, locked whenever it is touched because the worker adds to it
    /// while the caller removes from it.
    /// </summary>
    private ArrayList rx_chunks;
    /// <summary>
    /// When true, a match or a timeout stores the data as a chunk and reception continues instead
    /// of ending.
    /// </summary>
    private bool rx_multiple_chunks;
    private int[] code_seq_track;
    private int code_seq_track_idx;
    public StatusLog status_log;
    public CallBackEvent1 callback_to_parent;

		//==============================================================================================================//
		// Serial Driver Functions
		//==============================================================================================================//

		//---------------------------------------------------------//
		public SerialDriver(string _name, bool _status_log_in_ascii, SD_GUI_ONLY _gui_only)
		{
			// All constructors route through Init, which loads the saved configuration, builds the
			// settings window and sets up the worker.
			this.Init(_name, _status_log_in_ascii, _gui_only);
		} // end of func

    public SerialDriver(string _name, bool _status_log_in_ascii)
    {
      this.Init(_name, _status_log_in_ascii, SD_GUI_ONLY.NO);
    }//end of func

    //---------------------------------------------------------//
    public SerialDriver(string _name)
    {
      this.Init(_name, true, SD_GUI_ONLY.NO);
    }//end of func

    //---------------------------------------------------------//
    public bool Com_Write(int com_number)
    {
      // Selects the port whose list entry equals "COM" followed by the number, e.g. 5 matches
      // "COM5"; setting SelectedIndex fires the change handler that stores it in cfg_comport.
      // Returns false when no entry matches.
      int i;
      string comstr = null;
      bool r = false;

      for (i = 0; i < this.com_select.Items.Count; ++i)
      {
        comstr = this.com_select.Items[i].ToString();
        comstr = comstr.Replace("COM", "");
        // The compare is on text, so 5 does not match an entry such as "COM05".
        if (string.Compare(comstr, Convert.ToString(com_number)) == 0)
        {
          this.com_select.SelectedIndex = i;
          r = true;
          break;
        }
      }//end of for

      return r;
    }//end of func

    //---------------------------------------------------------//
    public void Baudrate_Write(int baudrate)
    {
      this.Baudrate_Write(baudrate, SD_LOCK.SKIP);
    }//end of func

    //---------------------------------------------------------//
    public void Baudrate_Write(int baudrate, SD_LOCK @lock)
    {
      //valid choices...
      switch (baudrate)
      {
        case 9600: break;
        case 19200: break;
        case 38400: break;
        case 57600: break;

        case 115200: break;
        case 230400: break;
        case 460800: break;
        // Any rate outside the list falls back to 9600, e.g. 14400 becomes 9600, so the port, the
        // saved value and the combo box always hold a listed rate.
        default: baudrate = 9600; break;
      }//end of switch

      // Setting BaudRate is allowed while the port is open, so this also takes effect on an open
      // port.
      this.serial_port.BaudRate = baudrate;
      this.cfg_baudrate = baudrate;

      // SKIP leaves the current lock state unchanged; ON disables the baud combo box on the next
      // UI refresh.
      switch (@lock)
      {
        case SD_LOCK.ON:
          this.cfg_baudrate_locked = true;
          break;
        case SD_LOCK.OFF:
          this.cfg_baudrate_locked = false;
          break;
        default: break;
      }//end of switch

      // The control is not touched here because this method may run off the UI thread; the Forms
      // timer tick runs on the UI thread and applies the change there.
      this.ui_update_triggers.baudrate = true;
      this.ui_update_timer.Start();
    }//end of func

    //---------------------------------------------------------//
    public void Bitprotocol_Write(string bitprotocol)
    {
      this.Bitprotocol_Write(bitprotocol, SD_LOCK.SKIP);
    }//end of func

    //---------------------------------------------------------//
    public void Bitprotocol_Write(string bitprotocol, SD_LOCK @lock)
    {
      bool error = false;

      // Reads three characters in the form data bits, parity, stop bits, e.g. "8E2" gives 8 data
      // bits, even parity and two stop bits. The string must be at least three characters long.
      switch (bitprotocol[0])
      {
        case '8': this.serial_port.DataBits = 8; break;
        case '7': this.serial_port.DataBits = 7; break;
        default: error = true; this.serial_port.DataBits = 7; break;
      }//end of swtich

      switch (bitprotocol[1])
      {
        case 'N': this.serial_port.Parity = Parity.None; break;
        case 'E': this.serial_port.Parity = Parity.Even; break;
        case 'O': this.serial_port.Parity = Parity.Odd; break;
        default: error = true; this.serial_port.Parity = Parity.Even; break;
      }//end of switch

      switch (bitprotocol[2])
      {
        case '1': this.serial_port.StopBits = StopBits.One; break;
        case '2': this.serial_port.StopBits = StopBits.Two; break;
        default: error = true; this.serial_port.StopBits = StopBits.One; break;
      }//end of switch

      // Any unrecognised character makes the stored setting "7E1", while the port keeps whatever
      // each switch above applied.
      if (error == true)
      {
        this.cfg_bitprotocol = "7E1";
      }
      else
      {
        this.cfg_bitprotocol = bitprotocol;
      }

      switch (@lock)
      {
        case SD_LOCK.ON:
          this.cfg_bitprotocol_locked = true;
          break;
        case SD_LOCK.OFF:
          this.cfg_bitprotocol_locked = false;
          break;
        default: break;
      }//end of switch

      this.ui_update_triggers.bitprotocol = true;
      this.ui_update_timer.Start();
    }//end of func

    //---------------------------------------------------------//
    public SD_Config_Read Config_Get()
    {
      SD_Config_Read config = new SD_Config_Read();

      config.comport = this.cfg_comport;
      config.baudrate = this.cfg_baudrate;
      config.bitprotocol = this.cfg_bitprotocol;

      // Rebuilds the settings from the stored string rather than from the port; any first
      // character other than '7' is reported as 8 data bits.
      switch (this.cfg_bitprotocol[0])
      {
        case '7': config.databits = 7; break;
        default: config.databits = 8; break;
      }//end of switch

      switch (this.cfg_bitprotocol[1])
      {
        case 'N': config.parity = Parity.None; break;
        case 'E': config.parity = Parity.Even; break;
        case 'O': config.parity = Parity.Odd; break;
        default: config.parity = Parity.None; break;
      }//end of switch

      switch (this.cfg_bitprotocol[2])
      {
        case '1': config.stopbits = StopBits.One; break;
        case '2': config.stopbits = StopBits.Two; break;
        default: config.stopbits = StopBits.One; break;
      }//end of switch

      return config;
    }//end of func

    //---------------------------------------------------------//
    public void Txstartdelay_Write(int txstartdelay)
    {
      // Value in milliseconds; Tx_Trigger turns it into 10 ms worker passes, e.g. 100 becomes 10.
      this.cfg_tx_startdelay = txstartdelay;
    }//end of func

    //---------------------------------------------------------//
    public void Txchardelay_Write(int txchardelay)
    {
      this.cfg_tx_chardelay = txchardelay;
    }//end of func

    //---------------------------------------------------------//
    public void Settings_Unlock_All()
    {
      // Rewrites the current values with OFF so that only the lock flags change and both combo
      // boxes are enabled again.
      this.Baudrate_Write(cfg_baudrate, SD_LOCK.OFF);
      this.Bitprotocol_Write(cfg_bitprotocol, SD_LOCK.OFF);
    }//end of func

    //---------------------------------------------------------//
    public bool Tx_Mode()
    {
      bool r = false;

      // Opens the port if needed and then clears every buffer, so any data loaded earlier is lost
      // and loading starts at offset 0.
      this.Port_Open();
      this.Reset();

      // INIT is the only state in which Tx_Load accepts data.
      this.tx_mode = SD_TX_MODE.INIT;

      if (this.port_open_error == false)
      {
        r = true;
      }

      return r;
    }//end of func

    //---------------------------------------------------------//
    public bool Tx_Load(byte[] data)
    {
			bool r = false;

      //prevent overflow...
      if ((this.tx_head + data.Length) <= 4096 &&
        (this.tx_mode == SD_TX_MODE.INIT))
      {
				// Loading also requires an open port; if it is closed the data is dropped and
				// false is returned without the fatal-error log line.
				if (this.IsAvailable())
				{
					// copy data to the tx_buffer...
					Array.Copy(data, 0, this.tx_buf, this.tx_head, data.Length);
					// For example, with tx_head at 4000, 96 bytes are accepted and tx_head becomes
					// 4096, while 97 bytes are rejected.
					this.tx_head += (ushort)data.Length;
					r = true;
				}
      }
      else
      {
        this.status_log.Add("Tx_Load(uc array) - Fatal Error");
      }

      return r;
    }//end of func

    //---------------------------------------------------------//
    public bool Tx_Load(string @string)
    {
			bool r = false;

			int string_len = @string.Length;

      this.status_log.Add("Tx_Load");

      //prevent overflow...
      if ((this.tx_head + string_len) <= 4096 &&
        (this.tx_mode == SD_TX_MODE.INIT))
      {
        // The check above uses the string length; the converted byte array is checked again by the
        // byte overload.
        byte[] data2 = Utils.Convert_SysStr_ucArray(@string);
				r = this.Tx_Load(data2);
      }
      else
      {
        this.status_log.Add("Tx_Load(str) - Fatal Error");
      }

      return r;
    }//end of func

    //---------------------------------------------------------//
    public bool Tx_Load(int data, int bytes)
    {
      // Loads the lowest 'bytes' bytes of data, most significant first: (0x1234, 2) loads 0x12
      // then 0x34. ModbusMasterPort passes its byte-swapped CRC this way, so the CRC goes out low
      // byte first.
      byte[] data2 = new byte[bytes];

      for (int i = 0; i < bytes; ++i)
      {
        data2[i] = (byte)(data >> (8 * (bytes - 1 - i)));
      }

      return this.Tx_Load(data2);
    }//end of func

    //---------------------------------------------------------//
    public void Tx_Trigger()
    {
      ushort temp = this.tx_head;

      // Triggering with an empty buffer fails at once and no worker is started.
      if (temp == 0)
      {
        this.status = SD_STATUS.FAILURE;
      }
      else
      {
        this.tx_mode = SD_TX_MODE.START;

        // Converts milliseconds into 10 ms passes with integer division: 100 ms gives 10 passes,
        // and 5 ms gives 0, which is raised to 1.
        this.tx_startdelay = (ushort)(this.cfg_tx_startdelay / 10);

        if (this.tx_startdelay == 0)
        {
          this.tx_startdelay = 1;
        }

        // store...
        this.tx_tail = (ushort)0;
        // tx_head itself is left unchanged because Tx_Manager uses it as the end of the data.
        this.tx_head_copy = temp;

        this.status_log.Add("Tx_Trigger : Bytes=" + temp
        + " : SD_TX_TIMER=" + 10
         + "ms : Start delay=" + this.tx_startdelay
        + "ticks : Char delay=" + this.cfg_tx_chardelay
        + "ms");

        // Sets status to BUSY and starts the string timeout before the worker runs; without BUSY
        // the worker loop would exit on its first pass.
        this.Rx_Prepare();

        // A worker already running here means a previous transfer has not finished; it is left
        // alone and this request is marked as failed.
        if (this.Thread1.IsBusy == false)
        {
          this.Thread_Start();
        }
        else
        {
          this.status_log.Add("Tx_Trigger() - Unexpected Thread already busy error");
          this.status = SD_STATUS.FAILURE;
        }

        // The error handler is attached on every trigger and removed once in Port_Close.
        this.serial_port_Enable_ErrorReceived();
      }
    }//end of func

    //---------------------------------------------------------//
    public void Tx_Retry()
    {
      this.Tx_Mode();
      // Tx_Mode has just reset tx_head to 0, so the saved length restores the previously loaded
      // bytes, which are still in tx_buf.
      this.tx_head = this.tx_head_copy;
      if (this.tx_startdelay == 1)
      {
        this.tx_startdelay = 10;
      }
      this.Tx_Trigger();
    }//end of func

    //---------------------------------------------------------//
    public void Rx_Terminator(string _rx_term, int _rx_min_len)
    {
      this.rx_term = Utils.Convert_SysStr_ucArray(_rx_term);
      this.rx_min_len = _rx_min_len;
    }//end of func

    //---------------------------------------------------------//
    public void Rx_Terminator(byte[] _rx_term, int _rx_min_len)
    {
      this.rx_term = _rx_term;
      this.rx_min_len = _rx_min_len;
    }//end of func

    //---------------------------------------------------------//
    public void Rx_Timeouts(int _rx_str_timeout, int _rx_char_timeout)
    {
      this.rx_str_timeout = _rx_str_timeout;
      this.rx_char_timeout = _rx_char_timeout;
    }//end of func

    //---------------------------------------------------------//
    public void Rx_Max_Chars(int _rx_max_chars)
    {
      this.rx_max_chars = _rx_max_chars;
    }//end of func

    //---------------------------------------------------------//
    public void Rx_MultipleChunks_Start(int _rx_str_timeout, int _rx_char_timeout, int min_chunk_length)
    {
      this.status_log.Add("Rx_MultipleChunks_Start");

      this.Reset();

      string terminator = "";
      // An empty terminator makes Rx_Manager store every batch of at least min_chunk_length bytes
      // as its own chunk, and add what is left when the timeout runs out.
      this.rx_term = Utils.Convert_SysStr_ucArray(terminator);
      this.rx_min_len = min_chunk_length;

      this.rx_str_timeout = _rx_str_timeout;
      this.rx_char_timeout = _rx_char_timeout;
      // The first timeout is the string timeout; after that each incoming batch reloads the
      // counter with the character timeout.
      this.rx_timeout_cnt = _rx_str_timeout;
      this.tx_mode = SD_TX_MODE.INACTIVE;
      this.status = SD_STATUS.BUSY;
      // The port is opened after Reset, so any bytes already waiting are not drained before
      // capture starts.
      this.rx_multiple_chunks = true;

      this.Port_Open();

      if (this.Thread1.IsBusy == false)
      {
        this.Thread_Start();
      }
      else
      {
        this.status = SD_STATUS.FAILURE;
      }
    }//end of func

    //---------------------------------------------------------//
    public void Rx_TerminatedStream_Start(string terminator, int min_chunk_length)
    {
      this.status_log.Add("Rx_TerminatedStream_Start");

      this.Reset();

      this.rx_term = Utils.Convert_SysStr_ucArray(terminator);
      this.rx_min_len = min_chunk_length;

      // Fixed 1000 ms timeouts. With a non-empty terminator and chunking on, a timeout returns
      // BUSY, so the stream keeps running until it is cancelled or the port closes.
      this.rx_str_timeout = 1000;
      this.rx_char_timeout =  1000;
      this.rx_timeout_cnt =  1000;
      this.tx_mode = SD_TX_MODE.INACTIVE;
      this.status = SD_STATUS.BUSY;
      this.rx_multiple_chunks = true;

      if (this.Port_Open() == true)
      {
        // Line errors are not counted or turned into a failure while the stream runs.
        serial_port_Disable_ErrorReceived();

        if (this.Thread1.IsBusy == false)
        {
          this.Thread_Start();
        }
        else
        {
          this.status = SD_STATUS.FAILURE;
        }
      }
      else
      {
        this.status = SD_STATUS.FAILURE;
      }
    }//end of func

    //---------------------------------------------------------//
    public void ImacL1Maintenance_RxStart()
    {
      this.status_log.Add("ImacL1Maintenance_RxStart");

      this.Port_Open();

      this.Reset();

			// Sets the control lines before the capture starts; CtsHolding is later sampled for
			// each record.
			this.serial_port.DtrEnable = true;
			this.serial_port.RtsEnable = false;

      this.imac_l1_maintenance_data.Clear();
      // Record numbers start at 1 and go up by one for each packet boundary after the first one.
      this.imac_l1_maintenance_sync_cnt = 1;
      DateTime dt = DateTime.Now;

      // First record header: number, then the capture start time in ticks. Symbols before the
      // first "_" are dropped, so this header is completed by the symbols that follow that first
      // "_".
      this.imac_l1_rx_buf = "1," + dt.Ticks + ",";

			// Mono has no threshold (its setter throws) and raises no DataReceived; the worker
			// polls the port, so the capture runs without it there.
			try
			{
				this.serial_port.ReceivedBytesThreshold = 3;
			}
			catch (NotImplementedException)
			{
			}
      this.rx_errors = 0;

      this.imac_l1_maintenance_mode = true;
      this.status = SD_STATUS.BUSY;
      this.imac_l1_maintenance_first_packet = true;

      if (this.Thread1.IsBusy == false)
      {
        this.Thread_Start();
      }
      else
      {
        this.imac_l1_maintenance_mode = false;
        this.status = SD_STATUS.FAILURE;
      }
    }//end of func

    //---------------------------------------------------------//
    public bool Port_Open()
    {
			bool user_request = false;
      string str;

      if (this.serial_port.IsOpen == false)
      {
				user_request = true;
				// Settings are applied only while the port is closed; changes made in the combo
				// boxes take effect on the next open.
				this.serial_port.PortName = this.cfg_comport;
				this.Baudrate_Write(this.cfg_baudrate, SD_LOCK.SKIP);
				this.Bitprotocol_Write(this.cfg_bitprotocol, SD_LOCK.SKIP);

				// "None" is the placeholder shown when no ports were found. In this case the
				// method returns early and no change notification is raised.
				if (this.cfg_comport == "None")
				{
					this.status_log.Add("Failed to open");
					return false;
				}

				try
				{
					this.port_open_error = false;
					Thread.Sleep(50);
					Thread.Yield();
					this.serial_port.Open();
					this.serial_port.DiscardInBuffer();
				}
				catch (Exception ex)
				{
					this.status_log.Add(this.cfg_comport + " - Exception on Open");
					this.status_log.Add(ex.Message);
					this.status_log.Add("Comport list may be invalid, auto refresh");
					this.port_open_error = true;
					// Requests a rebuild of the port list on the next UI refresh, since a failed
					// open often means the saved port no longer exists.
					this.ui_update_triggers.comport = true;
				}

				// The parent is notified after every open attempt, whether it worked or not.
				this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
			}//end of if

      // Also reached when the port was already open, in which case true is returned without
      // logging.
      if (this.serial_port.IsOpen == true)
      {
        this.port_open_error = false;
				if (user_request == true)
				{
					str = this.cfg_comport + " is OPEN";
					this.status_log.Add(str);
				}
				this.ui_update_timer.Start();
        return true;
      }
      else
      {
        // A failed open goes through Sleep, which turns a BUSY status into FAILURE and runs
        // Port_Close.
        this.Sleep();
        return false;
      }
    }//end of func

    //---------------------------------------------------------//
    public bool Port_Open_Error()
    {
      return this.port_open_error;
    }//end of func

    //---------------------------------------------------------//
    public void Port_Close()
    {
      this.com_select.Enabled = true;

      // Cancellation is only a request; the worker loop checks it after each pass.
      if (this.Thread1.IsBusy == true)
      {
        this.Thread1.CancelAsync();
      }

      // IsBusy clears only after the completion callback posted to this thread has run, so events
      // are pumped here rather than blocking on the worker.
      while (this.Thread1.IsBusy == true)
      {
        Application.DoEvents();
      }//end of while

      try
      {
        Thread.Sleep(50);
        Thread.Yield();
        this.serial_port.Close();
      }
      catch (System.IO.IOException ex)
      {
        this.status_log.Add(this.serial_port.PortName + " - Exception on Close" + "\r\n" + ex.Message);
        this.ui_update_triggers.comport = true;
      }

      // Removes one subscription of the error handler added by Tx_Trigger.
      serial_port_Disable_ErrorReceived();

      this.ui_update_timer.Start();
    }//end of func

    //---------------------------------------------------------//
    public int Status()
    {
      // While the worker runs, BUSY is reported whatever the status field holds, so callers never
      // read an intermediate result.
      if (this.Thread1.IsBusy == true)
      {
        return SD_STATUS.BUSY;
      }
      else
      {
        return this.status;
      }
    }//end of func

    //---------------------------------------------------------//
    public byte[] Rx_GetDataAs_ucArray()
    {
      return this.rx_buf;
    }//end of func

    //---------------------------------------------------------//
    public string Rx_GetDataAs_SysStr()
    {
      string r = null;

      r = Utils.Convert_ucArray_SysStr(this.rx_buf);

      return r;
    }//end of func

    //---------------------------------------------------------//
    public byte[] Rx_GetDataAs_RawChunks()
    {
      byte[] r = null;

      // The same lock is held by Rx_Manager when it adds chunks, so chunks are returned in arrival
      // order and never removed while being added. Returns null when the queue is empty.
      lock (this.rx_chunks)
      {
				if (this.rx_chunks.Count != 0)
				{
					r = (byte[])this.rx_chunks[0];

					this.rx_chunks.RemoveAt(0);
				}
      }//end of lock

      return r;
    }//end of func

    //---------------------------------------------------------//
    public string Rx_GetDataAs_Terminated_RawChunks()
    {
      string r = null;

      lock (this.rx_chunks)
      {
				if (this.rx_chunks.Count != 0)
				{
					r = Utils.Convert_ucArray_SysStr((byte[])this.rx_chunks[0]);

					this.rx_chunks.RemoveAt(0);
				}
      }//end of lock

      return r;
    }//end of func

    //---------------------------------------------------------//
    public void Gui_Show()
    {
      // A warning is shown but opening the window is not blocked while a transfer is running.
      if (this.form.Visible == false)
      {
        if (this.Thread1.IsBusy == true)
        {
          MessageBox.Show("Warning\r\nYou should NOT modify port settings while the port is busy",
            "Comport is BUSY",
            MessageBoxButtons.OK,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button1);
        }
        this.form.Show();
      }
      else
      {
        // An already visible window is moved to the screen origin so it can be found again.
        this.form.Location = new Point(0, 0);
      }

      this.form.WindowState = FormWindowState.Normal;
      this.form.BringToFront();
    }//end of func

    //---------------------------------------------------------//
    public bool Gui_IsVisible()
    {
      return this.form.Visible;
    }//end of func

    //---------------------------------------------------------//
    public void Gui_Show_Log()
    {
      this.status_log.Gui_Show();
    }//end of func

    //---------------------------------------------------------//
    public void Reset()
    {
      this.tx_head = 0;
      this.tx_tail = 0;
      this.rx_errors = 0;
      // Resizing to zero gives rx_buf a new empty array, so arrays already returned to callers or
      // queued as chunks keep their contents.
      System.Array.Resize(ref this.rx_buf, 0);
      this.status_log.Add("Resetting");

      this.imac_l1_maintenance_mode = false;
      this.rx_multiple_chunks = false;
      this.rx_chunks.Clear();

      this.status = SD_STATUS.INIT;

      if (this.serial_port.IsOpen == true)
      {
        // Drains the input until nothing is waiting, so stale bytes cannot be taken as part of the
        // next reply.
        while (this.serial_port.IsOpen == true)
        {
          SerialPort port = this.serial_port;
          if ((port == null) || (port.BytesToRead == 0)) // save when a serial port is prematurely closed
            break;

          this.serial_port.ReadExisting();
        } //end of while
      } 
    }//end of func

    //---------------------------------------------------------//
    public void Sleep()
    {
      this.status_log.Add("Sleep()");

      // With the worker running, only cancellation is requested; the completion handler then sees
      // Cancelled and closes the port.
      if (this.Thread1.IsBusy == true)
      {
        this.Thread1.CancelAsync();
      }
      else
      {
        // A transfer stopped while still BUSY is recorded as a failure before the port is closed.
        if (this.status == SD_STATUS.BUSY)
        {
          this.status = SD_STATUS.FAILURE;
        }

        this.Port_Close();
      }
    }//end of func

    //---------------------------------------------------------//
    public string Basic_Port_Info()
    {
      string r = cfg_comport;

      // For example "COM3" with 9600 and "8N1" gives "Comport 3, 9600, 8N1", with markers added
      // after the port for an open error and after the protocol when line errors were counted.
      r = r.Replace("COM", "Comport ");

      if (this.port_open_error == true)
      {
        r += " (Open Error)+f";
      }

      r += ", " + Convert.ToString(cfg_baudrate);
      r += ", " + cfg_bitprotocol;

      if (this.rx_errors != 0)
      {
        r += " (Parity Error)+f";
      }

      return r;
    }//end of func

    //---------------------------------------------------------//
    public string ImacL1Maintenance_GetNextPayloadData()
    {
      string r;

      if (this.imac_l1_maintenance_data.Count > 0)
      {
        r = this.imac_l1_maintenance_data[0].ToString();
        this.imac_l1_maintenance_data.RemoveAt(0);
      }
      else
      {
        r = "";
      }

      return r;
    }//end of func

    //---------------------------------------------------------//
    public void CloseLogFile()
    {
      this.status_log.CloseLogFile();
    }//end of func

    //==============================================================================================================//
    // Background Tasks
    //==============================================================================================================//
    private void Thread_Start()
    {
      string name = "Thread_Start()";
      this.status_log.Add(name);
      this.Thread1.RunWorkerAsync();
    }//end of func

    //---------------------------------------------------------//
    private void serial_port_ErrorReceived(object sender, System.IO.Ports.SerialErrorReceivedEventArgs e)
    {
      this.rx_errors += 1;

      this.status_log.Add("serial_port_ErrorReceived()-Parity or Overrun");

      // Limits notifications to the first error and then to every count whose low eight bits are
      // all set: 1, 255, 511, 767 and so on.
      if ((this.rx_errors == 1) || ((this.rx_errors & 0xFF) == 0xFF))
      {
        this.callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
      }

      // Any line error ends a pending transfer as failed, because the worker loop stops once the
      // status is no longer BUSY.
      this.status = SD_STATUS.FAILURE;
    }//end of func

    //---------------------------------------------------------//
    private void serial_port_Enable_ErrorReceived()
    {
      this.serial_port.ErrorReceived += new System.IO.Ports.SerialErrorReceivedEventHandler(this.serial_port_ErrorReceived);
    }//end of func

    //---------------------------------------------------------//
    private void serial_port_Disable_ErrorReceived()
    {
      this.serial_port.ErrorReceived -= new System.IO.Ports.SerialErrorReceivedEventHandler(this.serial_port_ErrorReceived);
    }//end of func

    //---------------------------------------------------------//
    private void Thread1_DoWork(object sender, DoWorkEventArgs e)
    {
      this.diags_cnt += 1;

      // Raises the priority of the worker's thread so that the 10 ms passes run closer to
      // schedule.
      Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;

      if (this.debug_thread1_dowork_one_shot == true)
      {
        this.status_log.Add("thread1_dowork_one_shot");
        this.debug_thread1_dowork_one_shot = false;
      }

      // A closed port ends the worker at once with FAILURE, so a transfer never starts on a port
      // that is not open.
      if (this.serial_port.IsOpen == true)
      {
        while (true)
        {
          // Maintenance capture takes priority and keeps running whatever the status, until
          // cancellation or the port closes.
          if (this.imac_l1_maintenance_mode == true)
          {
            this.ImacL1Maintenance_PacketsProcess();
            Thread.Sleep(10 /*ms*/);
          }
          else if (this.status == SD_STATUS.BUSY)
          {
            // Transmission finishes before reception starts; the pause is skipped on the pass that
            // reaches INACTIVE, so reception begins at once.
            if (this.tx_mode != SD_TX_MODE.INACTIVE)
            {
              this.Tx_Manager();

              if (this.tx_mode != SD_TX_MODE.INACTIVE)
              {
                Thread.Sleep(10 /*ms*/);
              }
            }
            else
            {
              // Rx_Manager's result becomes the status; anything other than BUSY ends the loop on
              // the next pass.
              this.status = this.Rx_Manager();
              if (this.status == SD_STATUS.BUSY)
              {
                Thread.Sleep(10 /*ms*/);
              }
            }
          }
          else
          {
            // Leaves the loop when no mode is active and the status is no longer BUSY, e.g. after
            // SUCCESS or after the error handler set FAILURE.
            break;
          }

          // Checked after each pass, so a cancel takes effect within about one 10 ms pause.
          if (this.Thread1.CancellationPending == true)
          {
            e.Cancel = true;
            this.status_log.Add("this->Thread1->CancellationPending == true");
            break;
          }

          // Detects a port that was closed or removed while the loop was running.
          if (this.serial_port.IsOpen == false)
          {
            this.status = SD_STATUS.FAILURE;
            break;
          }
        }//end of while
      } //end of closed

      else //if this serial port is not open...
      {
        this.status = SD_STATUS.FAILURE;
      }
    }//end of func

    //---------------------------------------------------------//
    private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
    }//end of func

    //---------------------------------------------------------//
    private void Thread1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.diags_cnt += 1;

      // An exception inside the worker or a cancellation both close the port here, on the thread
      // that started the worker.
      if (e.Error != null)
      {
        this.Port_Close();
      }
      else if (e.Cancelled)
      {
        this.Port_Close();
      }

      // A worker that ended while still BUSY, e.g. through cancellation, is reported as FAILURE so
      // callers never see BUSY after it has stopped.
      if (this.status == SD_STATUS.BUSY)
      {
        this.status = SD_STATUS.FAILURE;
      }

      if (this.status == SD_STATUS.FAILURE)
      {
        this.status_log.Add("Failure");
        this.status_log.Add("Total Rx Characters : " + this.rx_buf.Length);
      }

      if (this.rx_errors != 0)
      {
        this.status_log.Add("ERROR - Rx was corrupt - Check your Bit protocol and Baudrate");
      }
    }//end of func

  }//end of class
}//end of namespace
