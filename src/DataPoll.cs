using System;
using System.Runtime.InteropServices; // for the CPP-CLI Runtime code 

// data structures and methods for handling Level 1 protocol data

public class DataPoll
{
    public SByte l1_priority;
    public SByte l1_block;
    public Int32 [] l1_data;
    public SByte [] l1_online;
    public SByte [] l1_clash;
    public bool [] l1_online_changed;

    // helper methods to get summary information

    [return: MarshalAs(UnmanagedType.U1)]
    public bool Online_Changed()
    {
        // True on the first set flag and false for an empty array; a null l1_online_changed makes
        // the foreach throw NullReferenceException. The U1 attribute returns the bool as one byte
        // to unmanaged callers.
        bool b = true;

        foreach (bool Changed in l1_online_changed)
            if (Changed == b)
                return true;

        return false;
    }

}  // END DataPoll

public class RollCall
{
    public bool reset;   // No data sent
    public Int16 addr;
    public Int32 sn;
    public SByte hwver;
    public SByte swver;
    public Int16 modtype;
    public Int16 parm_blks;

    public SByte generation;
    public string gen_str;
}  // END RollCall

public class ReadWriteSn
{
    public Int32 sn;
    public Int16 parm_blk;
    public Int32 [] parm;

    public SByte generation;
    public string gen_str;

}  // END ReadWriteSn
