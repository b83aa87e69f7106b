/*
 * Groups an ordered set of tasks with one outgoing parameter set. Each Parms_Setup overload first
 * calls Reset to clear the job's and every task's results, then builds tx_parms for its kind of
 * request. IsSuccess decides the job's outcome by requiring every task to report success.
 */
using System;
using System.Runtime.InteropServices;

public class DGP_Job
{
    public DG_JOB_REF @ref;
    public DGP_Parms tx_parms;
    public DGP_Task[] tasks;
    public bool success;


    public DGP_Job(DG_JOB_REF _ref, DGP_Task[] _tasks)
    {
        @ref = _ref;
        tasks = _tasks;
        // Reset walks the tasks array, so _tasks must not be null or the constructor throws.
        Reset();
    }

    public void Parms_Setup(byte[] _rx_data)
    {
        // Only clears results: _rx_data is not read, and tx_parms keeps whatever an earlier setup
        // put there.
        Reset();
    }

    public void Parms_Setup(DateTime _date_time)
    {
        Reset();
        tx_parms = new DGP_Parms(_date_time);
    }

    public void Parms_Setup([MarshalAs(UnmanagedType.U1)] bool shdn_enable, int sp_lo, int sp_hi)
    {
        Reset();
        tx_parms = new DGP_Parms(shdn_enable, sp_lo, sp_hi);
    }

    public void Parms_Setup(int sp_lo, int sp_hi)
    {
        Reset();
        tx_parms = new DGP_Parms(sp_lo, sp_hi);
    }

    public void Parms_Setup(DGP_PARM_TYPE dummy)
    {
        Reset();
        // The enum's numeric value is stored as the basic field.
        tx_parms = new DGP_Parms((int)dummy);
    }

    public void Parms_Setup(int basic)
    {
        Reset();
        tx_parms = new DGP_Parms(basic);
    }

    public void Reset()
    {
        success = false;
        foreach (DGP_Task task in tasks)
        {
            task.success = false;
            task.rx_data = null;
        }
        GC.KeepAlive(this);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsSuccess()
    {
        // An empty task array gives true; the job's own success field is not consulted here.
        foreach (DGP_Task task in this.tasks)
        {
            if (!task.success)
            {
                return false;
            }
        }
        return true;
    }
}
