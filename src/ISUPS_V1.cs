using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Reads the periodic and event logs of an ISUPS V1 over Modbus RTU and saves them as two CSV
/// files. The read runs as a step machine like ImacRtsConfig: each step issues one Modbus request,
/// the worker waits for the port to leave status 6, and its completion calls Task_Manager for the
/// next step. Status codes: 3 idle, 6 working, 7 done, 8 fail.
/// </summary>
public class ISUPS_V1 : IDisposable
{
    // ISUPS V1 Modbus map (slave address 1). Each log is a block of records, oldest first.
    const int SLAVE_ADDR = 1;
    // 2 words: periodic log record count, event log record count
    const int REG_LOG_COUNTS = 0x1800;
    // Periodic record: year, month << 8 | day, hour << 8 | minute, battery volts x100,
    // load amps x100, temperature degC x10 (signed)
    const int REG_PERIODIC_LOG = 0x2000;
    const int PERIODIC_RECORD_SIZE = 6;
    // Event record: year, month << 8 | day, hour << 8 | minute, event code
    const int REG_EVENT_LOG = 0x4000;
    const int EVENT_RECORD_SIZE = 4;

    string name;
    string dordato_version;

    // Task Control
    int task;
    int task_step;

    // Class Utilities and Resources
    Utils utils;
    ModbusMasterPort modbus_master_port;
    StatusLog status_log = null;
    System.ComponentModel.BackgroundWorker Thread1;

    // Task specific
    int periodic_log_count;
    int event_log_count;
    ushort[] periodic_log = new ushort[0];
    ushort[] event_log = new ushort[0];

    int status;

    public CallBackEvent1 callback_to_parent = new CallBackEvent1();


    private void Thread1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
        // This event handler is where the actual work is done.
        // This method will run on a thread other than the UI thread.
        // Be sure not to manipulate any Windows Forms controls created
        // on the UI thread from this method.

        int comms_status;

        // just start it
        comms_status = modbus_master_port.Status();
        // A step that sent no request (an empty log) finds the port idle and goes straight on.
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


    private void Thread_Start()
    {
        status_log.Add("Start Thread");
        status = 6; //WORKING
        task_step = 1;
        Thread1.RunWorkerAsync();
    }



    // Class Constructor
    public ISUPS_V1(string _dordato_version)
    {
        name = "ISUPS V1";
        // Written into the title line of each CSV file.
        dordato_version = _dordato_version;
        utils = new Utils();

        status_log = new StatusLog(name, 200);
        status_log.Add("Create Protocol Interface");

        // Modbus RTU, 9600 8N1
        modbus_master_port = new ModbusMasterPort(name);
        modbus_master_port.Baudrate_Write(9600, SD_LOCK.ON);
        modbus_master_port.Bitprotocol_Write("8N1", SD_LOCK.OFF);
        modbus_master_port.Txstartdelay_Write(0);
        modbus_master_port.Txchardelay_Write(0);
        modbus_master_port.callback_to_parent.add_EventHandler(new CallBackEvent1.delegate1(CallBacks_From_Children));

        status_log.Add("Create Thread");
        Thread1 = new System.ComponentModel.BackgroundWorker();
        Thread1.DoWork += new System.ComponentModel.DoWorkEventHandler(Thread1_DoWork);
        Thread1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(Thread1_RunWorkerCompleted);
        Thread1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(Thread1_ProgressChanged);
        Thread1.WorkerSupportsCancellation = true;

        Reset();
        Sleep();
    }



    // cleanup of owned resources
    private void Dispose_Local()
    {
        if (status_log != null)
            status_log.Dispose();

        if (utils != null)
            utils.Dispose();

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
    /// Called from the worker's completion, one step per call. Status 8 from the port fails the
    /// job. Any other value resets status to 6 before the step runs.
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
                // JOB : Read all the log data
                case 1:
                    switch (task_step++)
                    {
                        case 1:
                            status_log.Add("Read Log Counts");
                            modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, REG_LOG_COUNTS, 2);
                            break;

                        case 2:
                            ushort[] counts = modbus_master_port.Register_Data_Read();
                            periodic_log_count = counts[0];
                            event_log_count = counts[1];
                            status_log.Add("Periodic Log records = " + periodic_log_count + ", Event Log records = " + event_log_count);

                            // An empty log is not read: the next worker run finds the port idle.
                            periodic_log = new ushort[0];
                            if (periodic_log_count != 0)
                            {
                                status_log.Add("Read Periodic Log");
                                modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, REG_PERIODIC_LOG, periodic_log_count * PERIODIC_RECORD_SIZE);
                            }
                            break;

                        case 3:
                            if (periodic_log_count != 0)
                                periodic_log = modbus_master_port.Register_Data_Read();

                            event_log = new ushort[0];
                            if (event_log_count != 0)
                            {
                                status_log.Add("Read Event Log");
                                modbus_master_port.Read_HoldingRegisters(SLAVE_ADDR, REG_EVENT_LOG, event_log_count * EVENT_RECORD_SIZE);
                            }
                            break;

                        case 4:
                            if (event_log_count != 0)
                                event_log = modbus_master_port.Register_Data_Read();

                            status = 7; //DONE with success
                            break;

                        default:
                            status = 8;
                            break;

                    } // end switch task_step++
                    break;

                default:
                    status_log.Add("FAIL");
                    status = 8;
                    break;

            } // end switch task
        } // end if status working   


        modbus_master_port.Register_Data_Read();


        // Only a job still working schedules another worker run. Done or failed clears the task.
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

    } // end void manager



    public void Read_All_Data()
    {
        status_log.Add("");
        status_log.Add("Read_All_Data()");

        task = 1;
        Thread_Start();
    }



    /// <summary>
    /// Writes the logs of the last Read_All_Data to path + each name + ".csv". The names come with
    /// the date as dd/MM/yyyy and the user's description, so "/", "\" and spaces are made "_" and
    /// each stays one file inside path. Each file has a title line, a header line and one line
    /// per record, oldest first.
    /// </summary>
    public bool Save_Logs_To_File(string path, string periodic_log_filename, string event_log_filename)
    {
        status_log.Add("Save_Logs_To_File()");
        string read_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture);

        string[] periodic_lines = new string[2 + periodic_log.Length / PERIODIC_RECORD_SIZE];
        periodic_lines[0] = "ISUPS V1 Periodic Log,Read " + read_time + ",dordaTo " + dordato_version;
        periodic_lines[1] = "Record,Date Time,Battery Voltage (V),Load Current (A),Temperature (C)";
        for (int r = 0; r < periodic_lines.Length - 2; r++)
        {
            int i = r * PERIODIC_RECORD_SIZE;
            periodic_lines[2 + r] = (r + 1) + "," + string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}", periodic_log[i], periodic_log[i + 1] >> 8, periodic_log[i + 1] & 0xFF, periodic_log[i + 2] >> 8, periodic_log[i + 2] & 0xFF)
                                    + "," + (periodic_log[i + 3] / 100.0).ToString("0.00", CultureInfo.InvariantCulture)
                                    + "," + (periodic_log[i + 4] / 100.0).ToString("0.00", CultureInfo.InvariantCulture)
                                    + "," + ((short)periodic_log[i + 5] / 10.0).ToString("0.0", CultureInfo.InvariantCulture);
        }

        string[] event_lines = new string[2 + event_log.Length / EVENT_RECORD_SIZE];
        event_lines[0] = "ISUPS V1 Event Log,Read " + read_time + ",dordaTo " + dordato_version;
        event_lines[1] = "Record,Date Time,Event Code";
        for (int r = 0; r < event_lines.Length - 2; r++)
        {
            int i = r * EVENT_RECORD_SIZE;
            event_lines[2 + r] = (r + 1) + "," + string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}", event_log[i], event_log[i + 1] >> 8, event_log[i + 1] & 0xFF, event_log[i + 2] >> 8, event_log[i + 2] & 0xFF)
                                 + "," + event_log[i + 3];
        }

        string[] filenames = { periodic_log_filename, event_log_filename };
        string[][] contents = { periodic_lines, event_lines };
        for (int f = 0; f < filenames.Length; f++)
        {
            string filename = filenames[f].Replace(' ', '_').Replace('/', '_').Replace('\\', '_');
            StreamWriter writer = utils.File_Text_CreateStreamWriter(path, filename, "csv", false);
            if (writer == null)
            {
                status_log.Add("Unable to create file " + path + filename + ".csv");
                return false;
            }
            utils.File_Text_StreamWriter_AddLines(writer, contents[f]);
            writer.Close();
            status_log.Add("Saved " + path + filename + ".csv");
        }
        return true;
    }




    // GUI
    public void Gui_Show_Log()
    {
        status_log.Gui_Show();
    }


    public void Gui_Show_ModbusPort()
    {
        modbus_master_port.Gui_Show_Log();
    }


    public void Gui_Show_SerialPort()
    {
        modbus_master_port.Gui_Show_SerialPort();
    }





    /// <summary>
    /// Reports only 3, 7 or 8. Every other internal value reads as working.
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


    public void Reset()
    {
        modbus_master_port.Reset();
    }



    public void Sleep()
    {
        modbus_master_port.Sleep();
        modbus_master_port.Reset();

        status = 3; //IDLE
        task = 0;
        task_step = 0;
    }




    public void Abort()
    {
        Thread1.CancelAsync();
        status = 8; //ERROR

        modbus_master_port.Abort();
        Sleep();
    }




    // DIAGNOSTICS
    public string Basic_Port_Info()
    {
        string text = ", Modbus RTU (slave address 1)";
        return modbus_master_port.Basic_Port_Info() + text;
    }




    /// <summary>
    /// Only CONFIG_OR_STATUS_CHANGED is forwarded. Other objects and other commands are ignored.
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
