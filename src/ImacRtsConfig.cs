/*
 * Loads a Remote Tripping Station config file and writes its NVM image into the RTS over Modbus
 * RTU. Before writing, it checks that the file matches this RTS and iMAC system, and afterwards
 * that the words read back unchanged. File_Load parses the file into rts_config. File_WriteToRTS
 * starts a four-step job that alternates between Task_Manager, which starts one port operation per
 * step, and a BackgroundWorker that waits for that operation and hands its status back. The shared
 * status field uses 3 idle, 6 working, 7 done and 8 fail.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public class ImacRtsConfig : IDisposable
{
    string name;
    bool debug_mode;

    // Task Control
    int task;
    /// <summary>
    /// Next step of the current job; Task_Manager post-increments it, so the 1 set by Thread_Start
    /// makes the first call run step 1.
    /// </summary>
    int task_step;

    // Task and Thread Progress Control
    int progress;
    /// <summary>
    /// Progress counts one per completed step, measured between progress_min and progress_max for
    /// the bar.
    /// </summary>
    int progress_min;
    int progress_max;

    // Class Utilities and Resources
    Utils utils;
    ImacUtils imac_utils;
    ModbusMasterPort modbus_master_port;
    StatusLog status_log = null;
    System.ComponentModel.BackgroundWorker Thread1;

    // Task specific
    Rts_Config rts_config = null;
    TableForm rts_config_view = null;

    /// <summary>
    /// Job state reported by Status(): 3 idle, 6 working, 7 done, 8 fail.
    /// </summary>
    int status;

    public CallBackEvent1 callback_to_parent = new CallBackEvent1();


    /// <summary>
    /// Waits for the port operation that Task_Manager started, polling every 10 ms while the port
    /// reports 6. When the port leaves 6, or a cancel is requested (result 8), the port is forced
    /// idle and the last status becomes the result. If the port is not at 6 on entry, its status is
    /// returned at once.
    /// </summary>
    private void Thread1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
        // This event handler is where the actual work is done.
        // This method will run on a thread other than the UI thread.
        // Be sure not to manipulate any Windows Forms controls created
        // on the UI thread from this method.

        int comms_status;

        // just start it
        comms_status = modbus_master_port.Status();
        if (comms_status == 6)
        {
            // running
            while (true)
            {
                if (Thread1.CancellationPending)
                {
                    e.Cancel = true;
                    comms_status = 8;
                    break;
                }
                System.Threading.Thread.Sleep(10);

                comms_status = modbus_master_port.Status();
                if (comms_status != 6)
                    break;
            }
        }
        modbus_master_port.Status_Force_Idle();

        e.Result = comms_status;

    }



    private void Thread1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
    {
    }



    // This event handler deals with the results of the background operation.
    private void Thread1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
        // An exception in the worker or a cancel ends the job as failed without calling
        // Task_Manager; only a normal finish advances to the next step.
        if (e.Error != null)
        {
            MessageBox.Show("An exception occured in ISUPS_V1::Thread1_DoWork",
                        "Exception",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);

            status = 8; //FAIL
        }
        else if (e.Cancelled)
        {
            status = 8; //FAIL
            status_log.Add("Thread ended by user cancellation");
        }
        else
        {
            // Everything completed normally.
            Task_Manager((int)e.Result);
        }

    }


    /// <summary>
    /// The job is marked working and set to step 1 before the worker starts, so its completion
    /// makes Task_Manager run step 1.
    /// </summary>
    private void Thread_Start()
    {
        status_log.Add("Start Thread");
        status = 6; //WORKING
        task_step = 1;
        Thread1.RunWorkerAsync();
    }



    // Config View
    void ConfigView_Init()
    {
        // table display set up stuff
        rts_config_view = new TableForm("Remote Tripping Station Config");
        // Kept hidden until ConfigView_UpdateAndShow fills and shows it.
        rts_config_view.Gui_Hide();
        rts_config_view.Columns_HeaderVisible(true);
        rts_config_view.Rows_MaxVisible_Set(20);
        rts_config_view.SelectionMode(DataGridViewSelectionMode.FullRowSelect);

        rts_config_view.Columns_Add_TextBox("Parameter", 120);
        rts_config_view.Columns_Add_TextBox("Value", 300);

        rts_config_view.Form_TopMost(true);
    }



    /// <summary>
    /// Compares the file's RTS and system numbers with the Modbus map copied into imac_utils during
    /// step 2; a mismatch shows a warning and returns false, which stops the job before anything is
    /// written.
    /// </summary>
    private bool ModbusData_VerifyCorrectRts()
    {
        status_log.Add("ModbusData_VerifyCorrectRts()");
        string msg, msg2;

        // The switch value is zero-based: switch 0h means RTS 1 and Bh means RTS 12.
        int actual_rts = imac_utils.ModbusMap_Get_RotarySwitch() + 1;
        if (rts_config.rtsNumber != actual_rts)
        {
            msg = "This config file is NOT intended for this RTS\r\n\r\n";
            msg += "RTS Number (actual) = " + actual_rts + "\r\n";
            msg += "RTS Number (your file) = " + rts_config.rtsNumber + "\r\n\r\n";
            msg += "The RTS Number (1 to 12) is set by the Hex rotary switch (0h to Bh) on the side of the RTS iMAC Controller.\r\n\r\n";
            msg += "This number is UNIQUE for each RTS iMAC Controller on a given System.\r\n\r\n";
            msg += "(NOTE : The rotary switch should ONLY be changed by persons knowledgeable in the procedure)";
            MessageBox.Show(msg, "Warning ! Incorrect RTS !", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        int actual_masterNum = imac_utils.ModbusMap_Get_Rtgms_MasterBusNumber();
        if (rts_config.imacMasterNumber != actual_masterNum)
        {
            msg2 = "This config file is NOT intended for this iMAC System\r\n\r\n";
            msg2 += "iMAC System/Master Number (actual) = " + actual_masterNum + "\r\n";
            msg2 += "iMAC System/Master Number (your file) = " + rts_config.imacMasterNumber + "\r\n\r\n";
            msg2 += "This number is UNIQUE for each iMAC System.\r\n\r\n";
            msg2 += "The iMAC System/Master Number is set via the IPC/PLC at the Master iMAC Controller.";
            MessageBox.Show(msg2, "Warning ! Incorrect iMAC System !", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        return true;
    }



    // Class Constructor
    public ImacRtsConfig(string _parent_name, bool _debug_mode)
    {
        name = _parent_name + " - Imac Rts Config";
        utils = new Utils();
        imac_utils = new ImacUtils();

        status_log = new StatusLog(name, 200);
        status_log.Add("Create Protocol Interface");

        // Modbus RTU, 9600 8N1
        modbus_master_port = new ModbusMasterPort(name);
        modbus_master_port.Baudrate_Write(9600, SD_LOCK.ON);
        modbus_master_port.Bitprotocol_Write("8N1", SD_LOCK.OFF);
        modbus_master_port.Txstartdelay_Write(0);
        modbus_master_port.Txchardelay_Write(0);
        // Port change notifications come back through CallBacks_From_Children and are passed on to
        // this object's parent.
        modbus_master_port.callback_to_parent.add_EventHandler(new CallBackEvent1.delegate1(CallBacks_From_Children));

        status_log.Add("Create Thread");
        Thread1 = new System.ComponentModel.BackgroundWorker();
        Thread1.DoWork += new System.ComponentModel.DoWorkEventHandler(Thread1_DoWork);
        Thread1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Thread1_RunWorkerCompleted);
        Thread1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(Thread1_ProgressChanged);
        // Needed for Abort's CancelAsync to be accepted; DoWork sees the request through
        // CancellationPending.
        Thread1.WorkerSupportsCancellation = true;

        // Reset clears progress and Sleep sets status to idle (3) with no task, so Status()
        // reports idle until a job starts.
        Reset();
        Sleep();
        ConfigView_Init();
        utils.Control_DoubleBuffering_Enable(this);
    }



    // cleanup of owned resources
    private void Dispose_Local()
    {
        // This object created every resource released here in its constructor or in
        // ConfigView_Init.
        if (status_log != null)
            status_log.Dispose();

        if (utils != null)
            utils.Dispose();

        if (rts_config_view != null)
            rts_config_view.Dispose();

        if (imac_utils != null)
            imac_utils.Dispose();

        try
        {
            modbus_master_port.Close();
            if (modbus_master_port != null)
                modbus_master_port.Dispose();
        }
        catch (UnauthorizedAccessException ex)
        {
            MessageBox.Show(ex.Message, "Unexpected error closing port", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        if (Thread1 != null)
            Thread1.Dispose();
    }



    /// <summary>
    /// Every value comes from rts_config, so a successful File_Load must come first. Writes 46
    /// rows: six fixed parameters and one row per boundary slot, with names in column 0 and values
    /// in column 1.
    /// </summary>
    public void ConfigView_UpdateAndShow(Form parent_form)
    {
        // parameter names
        object[] names = new object[6];
        names[0] = "iMAC System Name";
        names[1] = "iMAC System Number";
        names[2] = "RTS Target number";
        names[3] = "BndyEn 16-1(raw)";
        names[4] = "BndyEn 32-17(raw)";
        names[5] = "BndyEn 40-33(raw)";

        // Resizing keeps the six entries and appends 40 empty ones; names.Length - 40 + i is 6 +
        // i, so slot 1 lands on row 6.
        Array.Resize(ref names, names.Length + 40);
        for (int i = 0; i < 40; i++)
            names[names.Length - 40 + i] = "Boundary / Tripping slot " + (i + 1);

        rts_config_view.Cell_Set_MultipleRows(names, 0, 0);

        status_log.Add("authorVersion=" + rts_config.authorVersion);
        status_log.Add("payloadType=" + rts_config.payloadType);

        // parameter values
        object[] values = new object[6];
        values[0] = rts_config.imacSysName;
        values[1] = rts_config.imacMasterNumber;
        values[2] = rts_config.rtsNumber;
        // Shown as four hex digits followed by h, e.g. 255 becomes 00FFh.
        values[3] = string.Format("{0:X4}h", rts_config.nvm_data[0]);
        values[4] = string.Format("{0:X4}h", rts_config.nvm_data[1]);
        values[5] = string.Format("{0:X4}h", rts_config.nvm_data[2]);

        Array.Resize(ref values, values.Length + 40);
        for (int i = 0; i < 40; i++)
        {
            if (rts_config.boundarysEnable[i] == 1)
                values[values.Length - 40 + i] = "Enabled";
            else
                values[values.Length - 40 + i] = "-";
        }

        rts_config_view.Cell_Set_MultipleRows(values, 0, 1);
        rts_config_view.Gui_CentreOnOwnerForm(parent_form);
        rts_config_view.Gui_Show();
        rts_config_view.Form_Size_Auto();
        rts_config_view.ClearSelection();
    }



    /// <summary>
    /// Runs on each normal worker completion with the port's final status. A port failure (8) fails
    /// the job. Otherwise the step chosen by task_step runs, and if the job is still working, the
    /// worker is started again to wait for the operation that step began.
    /// </summary>
    public void Task_Manager(int comms_status)
    {
        // Important bits: Take actions if comms status is failed
        if (comms_status == 8)
        {
            status = 8;
        }
        else
        {
            status = 6; //WORKING
        }




        // ******* JOB STATUS ********
        if (status == 6)
        {
            // ********* DO TASK ***********

            // TASK SWITCHBOARD
            switch (task)
            {
                // JOB : Write config file into RTS
                case 5:
                    // Post-increment selects the case by the current step and moves on to the
                    // next, so each completion runs exactly one step.
                    switch (task_step++)
                    {
                        case 1:
                            progress++;
                            // get rts & master nums from modbus map
                            status_log.Add("Read Modbus Map");
                            // Reads 1536 registers from address 0 on slave 1; step 2 takes them as
                            // the Modbus map.
                            modbus_master_port.Read_HoldingRegisters(1, 0x000, (ushort)(1536));
                            break;

                        case 2:
                            progress++;
                            ImacUtils res1 = imac_utils;
                            // The map must be copied before the check, because the RTS and system
                            // numbers are read from it.
                            res1.ModbusMap_RawPushCopy(modbus_master_port.Register_Data_Read());

                            if (ModbusData_VerifyCorrectRts() == true)
                            {
                                status_log.Add("Write Config into RTS");
                                // write the config file into the RTS
                                modbus_master_port.Write_MultipleRegisters(1, 0x520, rts_config.nvm_data);
                            }
                            else
                                status = 8;
                            break;

                        case 3:
                            progress++;
                            status_log.Add("Read back Config from RTS");
                            // read all the data back to check
                            modbus_master_port.Read_HoldingRegisters(1, 0x520, (ushort)(rts_config.nvm_data.Length));
                            break;

                        case 4:
                            progress++;
                            status_log.Add("Verify");
                            ushort[] rts_Readback = modbus_master_port.Register_Data_Read();

                            //compare against what we wrote
                            Utils check = utils;
                            ushort[] u2 = rts_config.nvm_data;
                            // Compares all u2.Length words from index 0 of both arrays; any
                            // difference fails the job.
                            if (check.Compare_usArrays(rts_Readback, 0, u2, 0, u2.Length))
                                status = 7; //DONE with success
                            else
                                status = 8; //FAIL with error
                            break;

                        // Any step past 4 fails the job.
                        default:
                            status = 8;
                            break;

                    } // end switch task_step++
                    break;

                // Any task other than 5 fails.
                default:
                    status_log.Add("FAIL");
                    status = 8;
                    break;

            } // end switch task
        } // end if status working   


        modbus_master_port.Register_Data_Read();


        // Only a working status restarts the worker; done or failed ends the job and clears task,
        // while status keeps the outcome for Status() to report.
        if (status == 6)
        {
            // use async to continue
            Thread1.RunWorkerAsync();
        }
        else
        {
            // finished
            task = 0;
        }

        // A failed job resets the progress bar; a successful one leaves it full.
        if (status == 8)
            progress = 0;

    } // end void manager



    /// <summary>
    /// Loads an RTS config file (*.rts): plain text, one "name=value" line per Rts_Config field,
    /// in any order, blank lines ignored, e.g.
    ///   authorVersion=1
    ///   payloadType=1
    ///   imacSysName=North Shaft
    ///   imacMasterNumber=3
    ///   rtsNumber=3
    ///   nvm_data=00FF,0000,0000,0012
    /// nvm_data is the NVM image written at 0x520, as hex words split by ",". Its first three
    /// words are the boundary enable bits (bit 0 of the first word is slot 1, bit 7 of the third
    /// is slot 40), from which boundarysEnable is filled. A missing or bad field returns false and
    /// leaves no config loaded.
    /// </summary>
    public bool File_Load(string path_and_filename)
    {
        status_log.Add("");
        status_log.Add("File_Load() " + path_and_filename);
        rts_config = null;

        Section_Generic_Name_Value fields = new Section_Generic_Name_Value(Utils_File.File_Text_ReadAll(path_and_filename));
        if (fields.name == null)
        {
            status_log.Add("File missing or unreadable");
            return false;
        }

        Rts_Config config = new Rts_Config();
        try
        {
            // A missing name gives index -1, which the ArrayList refuses with an exception.
            config.authorVersion = Convert.ToInt32(fields.value[fields.name.IndexOf("authorVersion")]);
            config.payloadType = Convert.ToInt32(fields.value[fields.name.IndexOf("payloadType")]);
            config.imacSysName = (string)fields.value[fields.name.IndexOf("imacSysName")];
            config.imacMasterNumber = Convert.ToInt32(fields.value[fields.name.IndexOf("imacMasterNumber")]);
            config.rtsNumber = Convert.ToInt32(fields.value[fields.name.IndexOf("rtsNumber")]);

            // Each word is parsed as hex, so "00FF" gives 255; a word that is not hex throws, and
            // the catch returns false.
            string[] words = ((string)fields.value[fields.name.IndexOf("nvm_data")]).Split(',');
            config.nvm_data = new ushort[words.Length];
            for (int i = 0; i < words.Length; i++)
                config.nvm_data[i] = Convert.ToUInt16(words[i].Trim(), 16);
        }
        catch (Exception ex)
        {
            status_log.Add("File error - " + ex.Message);
            return false;
        }

        if (config.nvm_data.Length < 3)
        {
            status_log.Add("File error - nvm_data holds fewer than the 3 boundary enable words");
            return false;
        }

        // Slots 1-16 in the first word, 17-32 in the second, 33-40 in the third.
        config.boundarysEnable = new int[40];
        // e.g. slot 21 (i = 20) is bit 4 of the second word, since 20 / 16 = 1 and 20 % 16 = 4.
        for (int i = 0; i < 40; i++)
            config.boundarysEnable[i] = (config.nvm_data[i / 16] >> (i % 16)) & 1;

        rts_config = config;
        status_log.Add("RTS Number = " + config.rtsNumber + ", iMAC System/Master Number = " + config.imacMasterNumber + ", NVM words = " + config.nvm_data.Length);
        return true;
    }



    public string File_GetImacSysName()
    {
        // Falls back to "Unknown" when no file is loaded.
        if (rts_config != null)
            return rts_config.imacSysName;

        return "Unknown";
    }



    public int File_WriteToRTS()
    {
        status_log.Add("");
        status_log.Add("File_WriteToRTS()");

        // Progress runs from 0 to 4, one count per step of the write job. The method returns 6
        // because the job only starts here; Status() gives the outcome later.
        task = 5;
        progress_min = 0;
        progress_max = 4;

        Thread_Start();
        return 6; // WORKING
    }




    // GUI
    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }


    public void Gui_Show_ProtocolPort()
    {
        modbus_master_port.Gui_Show_Log();
    }


    public void Gui_Show_SerialPort()
    {
        modbus_master_port.Gui_Show_SerialPort();
    }





    /// <summary>
    /// Any value other than 3, 7 or 8 is reported as working (6).
    /// </summary>
    public int Status()
    {
        switch (status)
        {
            case 3:
                return 3; //IDLE

            case 7:
                return 7; //DONE

            case 8:
                return 8; //FAIL

            default:
                return 6; //WORKING
        }
    }


    /// <summary>
    /// Clears progress only; Sleep clears status, task and step.
    /// </summary>
    public void Reset()
    {
        modbus_master_port.Reset();
        progress = 0;
        progress_min = 0;
        progress_max = 0;
    }



    public void Sleep()
    {
        modbus_master_port.Sleep();
        modbus_master_port.Reset();

        status = 3; //IDLE
        task = 0;
        task_step = 0;
    }




    /// <summary>
    /// Cancels the worker, aborts the port operation, then calls Sleep, which sets status to idle
    /// (3) after the 8 set just before.
    /// </summary>
    public void Abort()
    {
        Thread1.CancelAsync();
        status = 8; //ERROR

        modbus_master_port.Abort();
        Sleep();
    }




    // PROGRESS BAR
    public int Progress()
    {

        // Returns tenths of a percent, from 0 to 1000. With min 0 and max 4, progress 2 gives 2 *
        // 1000 / 4 = 500. Progress 0 gives 0, which is raised to 2 so the bar shows a sliver.
        int percent, range;

        range = progress_max - progress_min;
        if (range != 0)
        {
            percent = ((progress - progress_min) * 1000) / range;
        }
        else
            percent = 0;

        // make sure theres a tiny bit of progress at the start
        if (progress <= 1 && percent <= 0)
            percent = 2;
        else
        {
            // max out at 100 % e.g do not exceed bar value of 1000
            if (percent > 1000)
            {
                percent = 1000;
            }
        }

        return percent;

    }



    // DIAGNOSTICS
    public string Basic_Port_Info()
    {
        // Slave address 1 matches the address that every request in Task_Manager uses.
        string text = ", Modbus RTU (slave address 1)";
        return modbus_master_port.Basic_Port_Info() + text;
    }




    /// <summary>
    /// Only SD_CALLBACK_CMD values are handled, and of those only CONFIG_OR_STATUS_CHANGED is
    /// forwarded; other objects are ignored.
    /// </summary>
    public void CallBacks_From_Children(object obj)
    {
        Type type = typeof(SD_CALLBACK_CMD);
        if (obj.GetType() == type)
        {
            switch ((SD_CALLBACK_CMD)obj)
            {
                case SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED:
                    {
                        callback_to_parent.raise_EventHandler(SD_CALLBACK_CMD.CONFIG_OR_STATUS_CHANGED);
                        break;
                    }
            }
        }
    }




    // Class Destructor stuffs
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            // cleanup local
            Dispose_Local();
        }
    }



    // Interface IDisposable
    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
