using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using System.Text.RegularExpressions;


//-----------------------------------------------------------------------------------------------------------
// This is a class file for system operations. 
//-----------------------------------------------------------------------------------------------------------
// WIRING:
// GM4----->PC
//    3 --->TX
//    2 --->RX
//    1 --->GND
//-----------------------------------------------------------------------------------------------------------
public partial class ImacGm4Bootloader : IDisposable
{
    #region ### CLASS VARIABLES ###

    // Interal Class Resources
    private string                      name;                           // The name of this instance of the class
    private Utils                       utils;

    private Utils_Progress              utils_progress;

    private ArrayList                   tasks_list;                     // contains a list of objects (each itema different class)
    private StatusLog                   status_log;                     // This class logs program status
    private SerialDriverMk2             ser_drv_mk2;
    private STATUS                      status;
    private Custom_BackgroundWorker     main_thread;

    // Callbacks
    public CallBackEvent1               callback_to_parent;



    #endregion



    #region ### CLASS INSTANATIATION / DESTRUCTOR ###

    //***********************************************************************************************
	// ### CALLED WHEN THE CLASS IS INSTANTIATED ###
	//***********************************************************************************************
    public ImacGm4Bootloader(GlobalStruct global_struct)
    {
        name = global_struct.tool_name_full + " - Imac GM4 Bootloader";


        // The port driver uses these settings for every exchange in this class, including the
        // single-byte XModem replies, so the rx timeout bounds each wait for a device reply.
        SerialDrv_Config ser_cfg = new SerialDrv_Config (9600, "8N1", 1000, 1); // baud, parity, rx timeout, tx timeout



        ser_drv_mk2 = new SerialDriverMk2(name, ser_cfg, SD_CFG_LOCKS.ALL_LOCKS);
        // Port status changes are passed up to the parent as CONFIG_OR_STATUS_CHANGED; see
        // CallBacks_From_Children.
        ser_drv_mk2.callback_to_parent.add_EventHandler(new CallBackEvent1.delegate1(CallBacks_From_Children));

        status_log = new StatusLog(name, 200);
        utils = new Utils();
        utils_progress = new Utils_Progress();

        // Instantiate shared class resources
        callback_to_parent = new CallBackEvent1();

        // Create Main Thread
        status_log.Add("Create Thread");
        // DoWork runs on the worker thread. ProgressChanged runs off it and shows the dialogs.
        // RunWorkerCompleted turns custom_result into PASS or FAIL.
        main_thread = new Custom_BackgroundWorker(this,
                                                  new Custom_BackgroundWorker.func_ptr(MainThread_DoWork),
                                                  new Custom_BackgroundWorker.func_ptr(MainThread_ProgressChanged),
                                                  new Custom_BackgroundWorker.func_ptr(MainThread_RunWorkerCompleted));

        //--------------------------------
        // Reset Places
        //--------------------------------
        Reset();
    }

    //-----------------------------------------------------------------------------------------------
	// Destructor - Do not call from outside class
	//-----------------------------------------------------------------------------------------------
    private void Cleanup()
	{
        // Dispose of other class instances
        if (status_log != null) { status_log.Dispose(); }
        if (utils != null) { utils.Dispose(); }
        if (ser_drv_mk2 != null) { ser_drv_mk2.Dispose(); }
        if (main_thread != null) { main_thread.Dispose(); }
        if (utils_progress != null) { utils_progress.Dispose(); }
    }

    #endregion


    #region ### PUBLIC MEMBERS ###

    //---------------------------------------------------------------------------------------------
    // Shows the Log for this tool
    //---------------------------------------------------------------------------------------------
    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }

    //---------------------------------------------------------------------------------------------
    // Shows the Serial Port Configuration dialog box for the port used in this tool
    //---------------------------------------------------------------------------------------------
    public void Gui_Show_Port_Cfg()
    {
        ser_drv_mk2.Gui_Show_Cfg();
    }

    //---------------------------------------------------------------------------------------------
    // Shows the Log for the port used in this tool
    //---------------------------------------------------------------------------------------------
    public void Gui_Show_Port_Log()
    {
        ser_drv_mk2.Gui_Show_Log();
    }

    //-----------------------------------------------------------------------------------------------
	// Tasks to be performed
	//-----------------------------------------------------------------------------------------------
    public void Tasks_Execute(Object single_task)
    {
        status_log.Add("Tasks_Execute(single_task)");
        // Every run starts with progress at 0 and a freshly reset port driver, whatever the
        // previous run left behind.
        Reset();

        // A single task is wrapped in a new list so DoWork handles both overloads the same way.
        // The local shadows the field until it is assigned below.
        ArrayList tasks_list = new ArrayList();
        this.tasks_list = tasks_list;
        tasks_list.Add(single_task);
        // Set before the worker starts, so once this run has begun Status() cannot report the
        // previous run's PASS or FAIL.
        status = STATUS.BUSY;
        main_thread.RunWorkerAsync();
    }
    public void Tasks_Execute(ArrayList _tasks_list)
    {
        status_log.Add("Tasks_Execute(_tasks_list)");
        Reset();

        // The caller's list is kept, not copied. Changing it while the worker enumerates it makes
        // the ArrayList enumerator throw.
        tasks_list = _tasks_list;
        status = STATUS.BUSY;
        main_thread.RunWorkerAsync();
    }

    //-----------------------------------------------------------------------------------------------
	// Returns the status of the class
	//-----------------------------------------------------------------------------------------------
    public STATUS Status()
    {
        // IDLE, PASS and FAIL pass through; every other value is reported as BUSY.
        switch(status)
        {
            case STATUS.IDLE:
                return STATUS.IDLE;
            case STATUS.PASS:
                return STATUS.PASS;
            case STATUS.FAIL:
                return STATUS.FAIL;
            default:
                return STATUS.BUSY;
        }
    }

    //-----------------------------------------------------------------------------------------------
	// Resets the class
	//-----------------------------------------------------------------------------------------------
    public void Reset()
    {
        // Does not touch status; only Tasks_Execute and RunWorkerCompleted set it.
        utils_progress.Reset(0);
        ser_drv_mk2.Reset();
    }

    //-----------------------------------------------------------------------------------------------
	// Past this point - Abort if requested
	//-----------------------------------------------------------------------------------------------
    public void Abort()
    {
        // This only raises a request. DoWork checks it after each task finishes.
        main_thread.Custom_AbortRequest();
    }

    //-----------------------------------------------------------------------------------------------
	// Returns Progress %
	//-----------------------------------------------------------------------------------------------
    public int Progress()
    {
        int progress = utils_progress.Progress_Get();
        return progress;
    }

    //-----------------------------------------------------------------------------------------------
    // Checks a firmware binary file and breaks out its versions and CRC
    // - The file is the image the module receives. It starts with an 8 byte header, each item
    //   16 bits, high byte first:
    //   [0] Core version, [2] Custom version, [4] Engineering version,
    //   [6] App CRC = XModem CRC16 of every byte after the header
    // - parse_ok is only true when the stored CRC matches the calculated CRC
    //-----------------------------------------------------------------------------------------------
    public IGB_Gm4_Firmware_Binary_Parsed BinaryFile_CheckAndParse(string path_and_filename)
    {
        const int HEADER_NUM_BYTES = 8;
        IGB_Gm4_Firmware_Binary_Parsed binary_parsed = new IGB_Gm4_Firmware_Binary_Parsed();
        IGB_Gm4_Info gm4_info_file = binary_parsed.gm4_info_file;

        status_log.Add("BinaryFile_CheckAndParse()");
        try
        {
            binary_parsed.raw_data = File.ReadAllBytes(path_and_filename);
        }
        catch (Exception ex)
        {
            status_log.Add("ERROR - " + ex.Message);
            return binary_parsed;
        }

        // A header with no application after it is not a firmware file
        byte[] raw_data = binary_parsed.raw_data;
        if (raw_data.Length <= HEADER_NUM_BYTES)
        {
            status_log.Add("ERROR - File too short");
            return binary_parsed;
        }

        // Versions as decimal text and CRCs as "0x" hex text, the way App_Info_Get/Extra_Info_Get
        // store the device's, so the two compare directly
        gm4_info_file.app_core_ver = Utils.Convert_ucArray_To_Int16BE(raw_data, 0).ToString();
        gm4_info_file.app_custom_ver = Utils.Convert_ucArray_To_Int16BE(raw_data, 2).ToString();
        gm4_info_file.app_eng_ver = Utils.Convert_ucArray_To_Int16BE(raw_data, 4).ToString();
        gm4_info_file.app_crc = "0x" + Utils.Convert_ucArray_To_Int16BE(raw_data, 6).ToString("X4");
        gm4_info_file.app_crc_calc = "0x" + XModemMaster.Crc16_Calculate(raw_data, HEADER_NUM_BYTES, raw_data.Length - HEADER_NUM_BYTES).ToString("X4");
        gm4_info_file.AppCrcStatus_Update();

        binary_parsed.parse_ok = gm4_info_file.app_crc_ok;
        status_log.Add("CRC=" + gm4_info_file.app_crc + ", CRC calc=" + gm4_info_file.app_crc_calc);
        return binary_parsed;
    }

    //---------------------------------------------------------------------------------------------
    // Returns text with basic information about the port
    //---------------------------------------------------------------------------------------------
    public string Basic_Port_Info()
    {
        string type_str =", GM4 Bootloader";
        string port_info = ser_drv_mk2.Basic_Port_Info() + type_str;
        return port_info;
    }

    //-----------------------------------------------------------------------------------------------
	// Callback from children
	//-----------------------------------------------------------------------------------------------
    public void CallBacks_From_Children(Object obj)
    {
        // A null obj throws here. Other object types, and commands other than STATUS_CHANGED, are
        // ignored.
        if(obj.GetType() == typeof(SD_MK2_CALLBACK_CMD))
        {
            SD_MK2_CALLBACK_CMD command = (SD_MK2_CALLBACK_CMD)obj;

            switch(command)
            {
                case SD_MK2_CALLBACK_CMD.STATUS_CHANGED:
                    callback_to_parent.raise_EventHandler(IGB_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
                    break;
            }
        }

    }

    #endregion


    #region ### PRIVATE MEMBERS ###

    //-----------------------------------------------------------------------------------------------
    // Called if the Thread requires a dialog not in DoWork thread
    //-----------------------------------------------------------------------------------------------
    private void Connect_AskUserToCycleGm4_Dialog(IGB_Dialog_User_GM4Cycle dialog_item)
    {
        string dialog_msg;

        // Runs on the ProgressChanged side. The worker is released only after this method returns,
        // in MainThread_ProgressChanged.
        status_log.Add("Connect_AskUserToCycleGm4_Dialog()");

        // Any DoWork Thread Dialogs - Needs to be outside the thread
        // - Inform parent class (if needed)
        callback_to_parent.raise_EventHandler(GENERAL_CALLBACK_CMD.PROGRESS_INDICATION_PAUSE);
        // The modal box returns only on OK, and the worker is released after that, so the ~4 s
        // window in the text begins once OK is clicked.
        dialog_msg  = "STEPS to put the GM4 into Bootloader Mode:\r\n\r\n";
        dialog_msg += "1. Power OFF the GM4\r\n\r\n";
        dialog_msg += "2. Click OK\r\n\r\n";
        dialog_msg += "3. Power ON the GM4 (You have ~4s)\r\n\r\n";
        dialog_msg += "(Note, this tool auto retries in the 4s) \r\n";
        MessageBox.Show(dialog_msg,
                        "Cycle GM4 Power",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
        // Pairs with the PAUSE raised above; every path through this method reaches it.
        callback_to_parent.raise_EventHandler(GENERAL_CALLBACK_CMD.PROGRESS_INDICATION_CONTINUE);
    }

    //-----------------------------------------------------------------------------------------------
    // Called if the Thread requires a dialog not in DoWork thread
    //-----------------------------------------------------------------------------------------------
    private void Update_AskUserToConfirm_Dialog(IGB_Dialog_User_QueryUpdate dialog_item)
    {
        status_log.Add("Update_AskUserToConfirm_Dialog()");

        string update_vers_str;
        // The switch below always overwrites this initial Red.
        var update_vers_color = Color.Red;

        object[] data1;
        object[] data2;
        // Any DoWork Thread Dialogs - Needs to be outside the thread
        // - Inform parent class (if needed)
        callback_to_parent.raise_EventHandler(GENERAL_CALLBACK_CMD.PROGRESS_INDICATION_PAUSE);

        // Create Object
        TableForm tableform = new TableForm("Gm4-Update-Query-Form");
        tableform.Form_DisplayName_Update("Are you sure you wish to continue?");
        tableform.Buttons_Set(new string[] { "Yes (Update)", "NO (Abort)" });

        //--------------

        switch(dialog_item.Compare_From_To_Version())
        {
            case SW_UPDATE_VERSION_OUTCOMES.DOWNGRADE:
                update_vers_str = "DOWNGRADE the iMAC Module Firmware......";
                update_vers_color = Color.Red;
                break;

            case SW_UPDATE_VERSION_OUTCOMES.NO_CHANGE:
                update_vers_str = "The iMAC Module ALREADY contains this version...";
                update_vers_color = Color.Orange;
                break;

            case SW_UPDATE_VERSION_OUTCOMES.UPGRADE:
                update_vers_str = "UPDATE the iMAC Module Firmware......";
                update_vers_color = Color.Green;
                break;

            default:
            // Any outcome not listed falls through to the "no application" text.
            case SW_UPDATE_VERSION_OUTCOMES.NO_EXISTING_APP:
                update_vers_str = "Valid Application not found on device";
                update_vers_color = Color.DarkRed;
                break;
        }

        // Old Bootloader - Can't read some info so override my comments
        if (dialog_item.gm4_info_device.bootl_ver == "6")
        {
            // The check is against the exact string "6". The note is appended to whichever outcome
            // text was chosen.
            update_vers_str += "\r\n\r\n(Bootloader v6 will not show S/N & Engineering version)";
        }

        tableform.Textbox_Header_Set(update_vers_str);
        tableform.Textbox_Header_ForeColour_Set(update_vers_color);

        //--------------
        tableform.Columns_HeaderVisible(false);
        tableform.Columns_RemoveAll();
        tableform.Columns_Add_TextBox("", 140);
        tableform.Columns_Add_TextBox("", 100);
        tableform.Columns_Add_TextBox("", 100);

        // These are the labels for column 0. data2 must keep the same row order, with the third
        // row blank as a spacer.
        data1 = new object[] { "S/N",
                               "Generation",
                               "",
                               "Bootloader Version",
                               "Bootloader CRC Status",
                               "App CRC Status",
                               "Binary File CRC"};
        tableform.Cell_Set_MultipleRows(data1, 0, 0);

        // Convert boolean to string
        string pass_fail_bootl_ret = Utils.Convert_Bool_To_Label(dialog_item.gm4_info_device.bootl_crc_ok, "!! FAIL !!", "OK");
        string pass_fail_app_ret = Utils.Convert_Bool_To_Label(dialog_item.gm4_info_device.app_crc_ok, "!! FAIL !!", "OK");

        data2 = new object[] { dialog_item.gm4_info_device.sn,
                               dialog_item.gm4_info_device.gen,
                               "",
                               dialog_item.gm4_info_device.bootl_ver,
                               pass_fail_bootl_ret,
                               pass_fail_app_ret,
                               dialog_item.gm4_info_file.app_crc,
                               "" };
        tableform.Cell_Set_MultipleRows(data2, 0, 1);

        // Written across the three columns on the next free row, as the heading for the file and
        // device version rows.
        string[] data3_Row4_Vers = { "Version",
                                        "From (File) --->",
                                        "To (Device)" };
        tableform.Cell_Set_MultipleColumns(data3_Row4_Vers, tableform.Rows_Get_Qty(), 0);

        // Read after the heading row is added, so the three version rows start directly beneath
        // it.
        int row_idx_version = tableform.Rows_Get_Qty(); // 5th line
        string[] data3_Rows5_7 = { "Core",
                                      "Custom",
                                      "Engineering" };
        tableform.Cell_Set_MultipleRows(data3_Rows5_7, row_idx_version, 0);

        string[] data4_from_file_Rows5_7 = { dialog_item.gm4_info_file.app_core_ver,
                                                dialog_item.gm4_info_file.app_custom_ver,
                                                dialog_item.gm4_info_file.app_eng_ver };
        // Column 1 holds the file's versions and column 2 the device's, matching the heading row.
        tableform.Cell_Set_MultipleRows(data4_from_file_Rows5_7, row_idx_version, 1);

        string[] data4_from_device_Rows5_7 = { dialog_item.gm4_info_device.app_core_ver,
                                                   dialog_item.gm4_info_device.app_custom_ver,
                                                   dialog_item.gm4_info_device.app_eng_ver };
        tableform.Cell_Set_MultipleRows(data4_from_device_Rows5_7, row_idx_version, 2);


        // Only "Yes (Update)" sets the flag. "NO (Abort)" or closing the form leaves
        // user_chose_yes as it was.
        if (tableform.Dialog() == TF_BUTTON_PRESSED.BUTTON_1)
        {
            dialog_item.user_chose_yes = true;
        }

        callback_to_parent.raise_EventHandler(GENERAL_CALLBACK_CMD.PROGRESS_INDICATION_CONTINUE);
    }

    //-----------------------------------------------------------------------------------------------
    // Tx data, wait for returned data
    //-----------------------------------------------------------------------------------------------
    private string Command_Tx_WaitForRx(string cmd)
    {
        // Each command adds 5 to the progress value before anything is sent.
        utils_progress.Increment(5);

        cmd = cmd + "\r"; // Add trailing <CR>

        // Wait for return,terminator
        string return_term = "\r\n\r\n>";
        // The reply to "AL" is expected to end with a blank line and no ">" prompt, so the
        // terminator is shortened for that command alone.
        if (cmd == "AL\r") { return_term = "\r\n\r\n"; }
        ser_drv_mk2.rules.Rx_Terminator(return_term);
        ser_drv_mk2.rules.tx_status_log_format = SD_MK2_LOG_FORMAT.ASCII_COMMS;
        ser_drv_mk2.rules.rx_status_log_format = SD_MK2_LOG_FORMAT.ASCII_COMMS;

        // Tx Data
        ser_drv_mk2.Tx_Data(cmd);

        // Wait for response
        ser_drv_mk2.Rx_Data();
        string ret_str = ser_drv_mk2.Rx_GetData_AsString();
        // When this auto-launch failure text appears, the received data is read once more and the
        // second result is used, whatever it holds.
        if(ret_str.Contains("FAIL - Cannot Auto Launch - Returning to Command Mode") == true)
        {
            ret_str = ser_drv_mk2.Rx_GetData_AsString(); // Avoids the dialog error and try a 2nd time
        }
        // Callers parse only the payload; e.g. "Update will start\r\n\r\n>" becomes "Update will
        // start". Every occurrence is removed, not just the trailing one.
        ret_str = ret_str.Replace(return_term, "");
        return ret_str;
    }

    //-----------------------------------------------------------------------------------------------
    // Get information about the App on the unit
    //-----------------------------------------------------------------------------------------------
    private bool App_Info_Get(IGB_Gm4_Firmware_Update_Task_Item task_item)
    {
        // Get Application (Core/Custom) Versions
        string blank_fw_ret_str = Command_Tx_WaitForRx("AI"); // Don't set these versions for a blank IHP

        // Each field needs a "0x" prefix. Convert.ToInt32 with base 16 accepts that prefix, so
        // CORE_v=0x0102 is stored as "258".
        string app_pattern = @"CORE_v=(0x[^\s,]+), CUSTOM_v=(0x[^\s,]+), APP_crc=(0x[^\s,]+), APP_crc_calc=(0x[^\s,]+)";
        Match app_m = Regex.Match(blank_fw_ret_str, app_pattern);

        if (app_m.Groups.Count == 5)
        {
            task_item.gm4_info_device.app_core_ver = Convert.ToInt32(app_m.Groups[1].Value, 16).ToString();
            task_item.gm4_info_device.app_custom_ver = Convert.ToInt32(app_m.Groups[2].Value, 16).ToString();
            // The two CRC values stay as the received hex text, prefix included; only the versions
            // are converted to decimal strings.
            task_item.gm4_info_device.app_crc = app_m.Groups[3].Value;
            task_item.gm4_info_device.app_crc_calc = app_m.Groups[4].Value;
            task_item.gm4_info_device.AppCrcStatus_Update();
            return true;
        }
        return false;
    }

    //-----------------------------------------------------------------------------------------------
    // Get information about the App on the unit
    //-----------------------------------------------------------------------------------------------
    private bool Extra_Info_Get(IGB_Gm4_Firmware_Update_Task_Item task_item)
    {
        // Get Extra Info
        string blank_fw_ret_str = Command_Tx_WaitForRx("EI");  // Don't set these versions for a blank IHP

        // These fields need no "0x" prefix but are still read as hex; e.g. SN=00FF is stored as
        // "255". Eight hex digits with the top bit set come out negative.
        string extra_pattern = @"SN=([^\s,]+), GEN=([^\s,]+), ENG_v=([^\s,]+)";
        Match extra_m = Regex.Match(blank_fw_ret_str, extra_pattern);
        if (extra_m.Groups.Count == 4)
        {
            task_item.gm4_info_device.sn = Convert.ToInt32(extra_m.Groups[1].Value, 16).ToString();
            task_item.gm4_info_device.gen = Convert.ToInt32(extra_m.Groups[2].Value, 16).ToString();
            task_item.gm4_info_device.app_eng_ver = Convert.ToInt32(extra_m.Groups[3].Value, 16).ToString();
            return true;
        }
        return false;
    }

    //-----------------------------------------------------------------------------------------------
    // Send new firmware to unit
    //-----------------------------------------------------------------------------------------------
    private bool Transfer_BinaryFileData(IGB_Gm4_Firmware_Update_Task_Item task_item)
    {
        status_log.Add("Transfer_BinaryFileData()");

        // Build packets
        List<byte[]> packets = XModemMaster.Packets_BuildFromRawData(task_item.binary_parsed.raw_data);
        // Nothing is sent to the device when the file holds no data.
        if ((packets == null) || (packets .Count == 0)) { return false; }

        // Start TX of new firmware
        string ret_str = Command_Tx_WaitForRx("AU");
        // Any other reply aborts before a single packet is sent. The prefix match is
        // case-sensitive.
        if (ret_str.StartsWith("Update will start") == false)
        {
            status_log.Add("FAILED");
            return false;
        }

        // Transfer data
        status_log.Add("Tranfer Packets");
        // A fixed 2 s wait between the device accepting "AU" and Packets_Transfer reading its
        // first byte.
        Thread.Sleep(2000);
        if (XModemMaster.Packets_Transfer(packets, ser_drv_mk2, utils_progress) == false)
        {
            status_log.Add("FAILED");
            return false;
        }

        return true;
    }

    //-----------------------------------------------------------------------------------------------
    // Get information about the App on the unit - retries for ~4s (eg while the GM4 powers up)
    //-----------------------------------------------------------------------------------------------
    private bool App_Info_Get_WithRetries(IGB_Gm4_Firmware_Update_Task_Item task_item)
    {
        const int RETRY_TIME_MS = 4000;
        System.Diagnostics.Stopwatch stop_watch = System.Diagnostics.Stopwatch.StartNew();
        do
        {
            if (App_Info_Get(task_item) == true) { return true; }
        } while (stop_watch.ElapsedMilliseconds < RETRY_TIME_MS);

        return false;
    }

    //-----------------------------------------------------------------------------------------------
    // Firmware update task
    // - Cycle GM4 dialog, App/Extra info, Update query dialog, XModem transfer, then verify
    //-----------------------------------------------------------------------------------------------
    private bool Task_Firmware_Update(IGB_Gm4_Firmware_Update_Task_Item task_item)
    {
        const int NUM_COMMANDS = 5;                 // AI, EI, AU, then AI, EI to verify
        IGB_Gm4_Info gm4_info_file = task_item.binary_parsed.gm4_info_file;
        IGB_Gm4_Info gm4_info_device = task_item.gm4_info_device;

        status_log.Add("Task_Firmware_Update()");

        // A file that failed its check is refused before anything is sent
        if (task_item.binary_parsed.parse_ok == false)
        {
            status_log.Add("Binary file check - FAILED");
            return false;
        }

        // Progress - 5 per command and 1 per XModem packet (128 data bytes)
        utils_progress.Reset((NUM_COMMANDS * 5) + ((task_item.binary_parsed.raw_data.Length + 127) / 128));

        if (ser_drv_mk2.Port_Open() == false)
        {
            status_log.Add("Port_Open() - FAILED");
            return false;
        }

        try
        {
            // Dialog the user to cycle GM4 (into Bootloader mode) - the dialog runs outside this thread
            main_thread.ReportProgress(0, new IGB_Dialog_User_GM4Cycle());
            main_thread.Custom_DoWork_Wait();

            if (App_Info_Get_WithRetries(task_item) == false)
            {
                status_log.Add("No App info from GM4 Bootloader - FAILED");
                return false;
            }
            // Bootloader v6 has no Extra info (S/N & Engineering version), so carry on without it
            if (Extra_Info_Get(task_item) == false)
            {
                status_log.Add("No Extra info from GM4 Bootloader");
            }
            // An App that fails its CRC has no valid versions, the Engineering one (from EI) included
            gm4_info_device.AppCrcStatus_Update();

            // Ask the user to Update or not
            IGB_Dialog_User_QueryUpdate dialog_item = new IGB_Dialog_User_QueryUpdate(gm4_info_device, gm4_info_file);
            main_thread.ReportProgress(0, dialog_item);
            main_thread.Custom_DoWork_Wait();

            if (dialog_item.user_chose_yes == false)
            {
                status_log.Add("User chose NOT to update");
                return false;
            }

            // Send new firmware
            if (Transfer_BinaryFileData(task_item) == false)
            {
                return false;
            }

            // Verify - the unit must now hold a valid App with the file's versions and CRC
            gm4_info_device.Reset();
            if ((App_Info_Get_WithRetries(task_item) == false) ||
                (gm4_info_device.app_crc_ok == false) ||
                (gm4_info_device.app_crc != gm4_info_file.app_crc) ||
                (gm4_info_device.app_core_ver != gm4_info_file.app_core_ver) ||
                (gm4_info_device.app_custom_ver != gm4_info_file.app_custom_ver))
            {
                status_log.Add("Verify - FAILED");
                return false;
            }
            Extra_Info_Get(task_item);

            status_log.Add("Verify - PASSED");
            return true;
        }
        finally
        {
            ser_drv_mk2.Port_Close();
        }
    }

    //-----------------------------------------------------------------------------------------------
    // Main DoWork
	//
	// (- Runs in own thread)
	// - ALL STRINGS, REPORT/LOG messages, etc. should NOT contain carriage returns, \r\n or \n
	//-----------------------------------------------------------------------------------------------
    private void MainThread_DoWork()
    {
        const bool USER_ABORTED = true;
        bool no_problems_found = true;

        status_log.Add("Thread1_DoWork()");

        try
        {
            // Tasks run in list order. Items of any other type are skipped without failing, but
            // the abort check still runs after them.
            foreach (Object item in tasks_list)
            {
                status_log.Add("");

                // Example how to determine the type
                if (item.GetType() == typeof(IGB_Gm4_Firmware_Update_Task_Item))
                {
                    // The type test is exact, so a subclass of the task item is skipped rather
                    // than run.
                    if (Task_Firmware_Update(item as IGB_Gm4_Firmware_Update_Task_Item) == false)
                    {
                        status_log.Add("Task_Firmware_Update() - FAILED");
                        no_problems_found = false;
                        // The first failed task stops the rest of the list.
                        break;
                    }

                }

                // Check for User Abort
                if (main_thread.Custom_WasAbortRequested() == USER_ABORTED)
                {
                    // An abort marks the run as failed even when every task so far passed.
                    no_problems_found = false;
                    break;
                }

            } // look for next task
        } // End of try
        finally
        {
            status_log.Add("");
            // This is in finally so custom_result always holds a bool when the loop ends. The cast
            // in MainThread_RunWorkerCompleted relies on that.
            main_thread.custom_result = no_problems_found;
        }
    }

    //-----------------------------------------------------------------------------------------------
    // This is not in the main thread
    // - Handle GUI stuff here
    //-----------------------------------------------------------------------------------------------
    private void MainThread_ProgressChanged()
    {
        // A null user state throws at the first type test below. The two tests are separate; a
        // state that matches neither shows no dialog.
        Object o = main_thread.custom_user_state;

        // Dialog the user to cycle GM4
        if (main_thread.custom_user_state.GetType() == typeof(IGB_Dialog_User_GM4Cycle))
        {
            Connect_AskUserToCycleGm4_Dialog(o as IGB_Dialog_User_GM4Cycle);
        }
        // Ask the user to Update or not
        if (main_thread.custom_user_state.GetType() == typeof(IGB_Dialog_User_QueryUpdate))
        {
            Update_AskUserToConfirm_Dialog(o as IGB_Dialog_User_QueryUpdate);
        }

        // Reached for every user state, recognised or not, so the worker is always released after
        // any dialog.
        main_thread.Custom_DoWork_Release(); // Release CustomDoWork_Release() to let this thread return
    }

    //-----------------------------------------------------------------------------------------------
    // This is not in the main thread
    // ie, the main_thread.RunWorkerAsync(); is completed
    //-----------------------------------------------------------------------------------------------
    private void MainThread_RunWorkerCompleted()
    {
        const bool THREAD_RETURNED_NORMALLY = true;
        status_log.Add("Thread1_RunWorkerCompleted()");

        // custom_result must be a bool here; anything else makes the cast throw.
        if (((bool)main_thread.custom_result) == THREAD_RETURNED_NORMALLY) { status = STATUS.PASS; }
        else { status = STATUS.FAIL; }
    }

    #endregion


    #region ### ### ### DISPOSE METHOD ### ### ###

    /// Implement IDisposable, do NOT make this method virtual.
    /// A derived class should not be able to override this method.
    /// - Makes sure objects are cleaned up
    /// A derived class should not be able to override this method.
    public void Dispose()
    {
        // Do not change this code, put cleanup code in 'void Cleanup()'
        Dispose(true);

        // Use SupressFinalize in case a Destructor was defined -Prevents later Finalization
        GC.SuppressFinalize(this);
    } // End of 'void Dispose()'

    // This is from the 'interface System.IDisposable{} - Dispose Method if we need it in the future
    protected virtual void Dispose(Boolean disposing)
    {
        if (disposing)
            Cleanup(); // Free managed objects
    }

    #endregion
} // End of 'public class ImacGm4Bootloader : IDisposable'
