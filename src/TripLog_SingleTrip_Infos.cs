/*
 * Holds one trip log's data: a record per register change (address, block, old and new value, time
 * offset) and a container with item lists, a count and timing figures, whose constructor sets
 * defaults and leaves the previous time null.
 */
using System;
using System.Collections;


/// <summary>
/// Single register change recorded in a trip log file
/// </summary>
public class Imac2_Trip_Log_Register
{

    #region Fields

    public int addr;
    public int block_number;
    public ushort value_prev;
    public ushort value_new;
    public int time_offset;




    #endregion
}

public class Imac2_Trip_Log
{
    #region Fields

    public ArrayList items;
    public int item_cnt;
    /// <summary>
    /// These time fields are typed ValueType, so they hold boxed DateTime or TimeSpan values that
    /// must be cast back before use.
    /// </summary>
    public ValueType time_first_block;
    public ValueType time_last_block;
    public ValueType time_previous;
    public ValueType timespan_total;
    public int time_min_block_diff;
    public int time_max_block_diff;
    public ArrayList registers_which_changed;


    #endregion

    public Imac2_Trip_Log()
    {

        items = new ArrayList();
        item_cnt = 0;
        time_first_block = new DateTime();
        time_last_block = new DateTime();
        timespan_total = new TimeSpan();
        time_previous = null;
        time_min_block_diff = -1;
        time_max_block_diff = 0;
        registers_which_changed = new ArrayList();
    }
}
