using System;
using System.Collections.Generic;

public class Floats
{
    //Cortex M3 used a little endian 32-bit single express format of:
    // 1-bit Signed(MSB), 8-bit base-2 Exponent, 23-bit Mantissa(LSB)
    //There are 32-bits total, 3 components as above with NO sepparation bits in between
    //IMPORTANT: must make sure that reference float and evualue float are both exactly same type for comparison
    const float DefaultEpsilon = 0.000001f;

    public static bool NearlyEqual(float a, float b)
    {
        // The tolerance is an absolute 1e-6 at any magnitude; near 3000 adjacent floats are about
        // 0.000244 apart, so there only exact matches count as equal.
        return Math.Abs(a - b) < DefaultEpsilon ? true : false;
    }
}

/// <summary>
/// 
/// Write average of last "n" readings added
/// Add a new data item and moving average is recaculated
/// 
/// </summary>
public class Ave_Window
{
    public float ave;

    List<float> buf;
    int window_size;

    bool reset_pending;

    /// <summary>
    /// Window size must be at least 1: with 0 the first Add calls RemoveAt on an empty list and
    /// throws.
    /// </summary>
    public Ave_Window(int _window_size)
    {
        ave = 0;
        buf = new List<float>();
        window_size = _window_size;
        reset_pending = false;
    }

    public void Add(float new_value)
    {
        // A reset takes effect here, not in Reset(), so ave keeps its old value until the next
        // reading arrives.
        if (reset_pending == true)
        {
            buf.Clear();
            reset_pending = false;
        }

        if (buf.Count >= window_size)
            buf.RemoveAt(index: 0);     //Need to remove oldest item close to start of buf

        // The first value after start or reset fills every slot, so ave equals that reading at
        // once instead of ramping up from zero.
        if (buf.Count < window_size)    //If buffer not yet filled,
        {
            do                          //then fill to size window_size
                buf.Add(new_value);
            while (buf.Count < window_size);
        }

        {
            float sum = 0;              //Sum all items in buffer
            foreach (var item in buf)
                sum += item;
            // Dividing by window_size rather than buf.Count holds because the buffer is always
            // full at this point.
            ave = sum / window_size;    //Divide by window size
        }
    }

    public int Get_AsRoundedInt()
    {
        int i;
        // Math.Round rounds half to even, so 25.5 becomes 26 and 24.5 becomes 24.
        i = (int)Math.Round(ave);
        GC.KeepAlive(this);
        return i;
    }

    public float Get_AsFloat() { return ave; }

    public void Reset()
    {
        reset_pending = true;
    }

    public bool Debug_Unit_Tests()
    {
        // Overwrites window_size on this instance. Of 1..30, values 21..30 remain: average 25.5,
        // rounded to 26.
        window_size = 10;

        for (int i = 1; i <= 30; i++)
            Add(i);

        if((Get_AsRoundedInt() == 26) && (ave == 25.5f))
            return true;
        else
            return false;
    }
}

public class MinMax_Window
{
    public float min, max, dev;
    List<float> buf;
    int window_size;
    bool reset_pending;

    public MinMax_Window(int _window_size)
    {
        window_size = _window_size;
        min = 0; max = 0; dev = 0;
        buf = new List<float>();
        reset_pending = false;
    }

    public void Add(float new_value)
    {
        if (reset_pending == true)
        {
            buf.Clear();
            reset_pending = false;
        }

        if (buf.Count >= window_size)
            buf.RemoveAt(index: 0);     //Need to remove oldest item close to start of buf

        if (buf.Count < window_size)    //If buffer not yet filled,
        {
            do                          //then fill to size window_size
                buf.Add(new_value);
            while (buf.Count < window_size);
        }

        {
            // Starting from the extreme floats lets any buffered value replace them.
            float min = float.MaxValue;
            float max = float.MinValue;
            foreach (var item in buf)   //Find min and max in buffer
            {
                min = Math.Min(min, item);
                max = Math.Max(max, item);
            }
            this.min = min;
            this.max = max;
            this.dev = max - min;
        }
    }

    public int Min_Get_AsRoundedInt()
    {
        int i;
        i = (int)Math.Round(min);
        GC.KeepAlive(this);
        return i;
    }

    public int Max_Get_AsRoundedInt()
    {
        int i;
        i = (int)Math.Round(max);
        GC.KeepAlive(this);
        return i;
    }

    public int Dev_Get_AsRoundedInt()
    {
        int i;
        i = (int)Math.Round(dev);
        GC.KeepAlive(this);
        return i;
    }

    public void Reset()
    {
        reset_pending = true;
    }

    public bool Debug_Unit_Tests()
    {
        // Adding 1..30 keeps 21..30: min 21, max 30, spread 9.
        window_size = 10;

        for (int i = 1; i <= 30; i++)
            Add(i);

        if ((Min_Get_AsRoundedInt() == 21) &&
           (Max_Get_AsRoundedInt() == 30) &&
           (Dev_Get_AsRoundedInt() == 9))
            return true;
        else
            return false;
    }
}


public class Rate_of_Change_DiffValue
{
    public float diff_value;
    public DateTime dt_when_added;
    public Rate_of_Change_DiffValue(float _diff_value)
    {
        diff_value = _diff_value;
        DateTime dt_now = DateTime.Now;
        dt_when_added = dt_now;
    }
}

public class Rate_Of_Change
{
    /// Class desc
    /// 
    /// Returns the "rate of change" information.
    /// 
    /// External call interface:
    /// Init() - Used to initalized a time data/time contant for a specific number of samples and sample count 
    /// Add() - sends data to filters, rate of change calculations are immediately updates
    /// Get_AsRoundedInt_PerMinute() - returns a integer value of "rate of change" adjusted to Counts (or runits)
    ///    per minute
    /// Reset() - used to clear the rate of change functions

    Ave_Window in_ave;      //Smooths input filter
    Ave_Window out_ave;     //Smooths rate of change data

    //The circular/moving buffer size
    int buf_size;
    List<Rate_of_Change_DiffValue> buf;

    int buf_items_hit;
    bool reset_pending;
    int time_frame_ms;

    float rate_of_change_inst;
    float last_diff;
    float rate_of_change;
    float prev_value;

    public Rate_Of_Change(int _ave_window_size, int _buf_size, int _time_frame_ms)
    {
        Init(_ave_window_size, _buf_size, _time_frame_ms);
    }

    public void Init(int _ave_window_size, int _buf_size, int _time_frame_ms)
    {
        //Smooth the variable inputs - if there was not a source 
        //of extreme stability, this should a tiny bit quicker than 
        //"window averaging for the rate of change computation        
        in_ave = new Ave_Window(_ave_window_size);
        out_ave = new Ave_Window(_ave_window_size);

        // The diff buffer holds twice the requested count, so Init(10, 10, 100) keeps 20 entries.
        // Only entries younger than time_frame_ms are summed.
        buf_size = (int)_buf_size << 1;
        buf = new List<Rate_of_Change_DiffValue>();
        // Forces the first Add to seed prev_value, so the first diff is 0 rather than the whole
        // first reading.
        reset_pending = true;

        time_frame_ms = _time_frame_ms;

        rate_of_change = 0;
        prev_value = 0;
    }

    public void Add(float new_value)
    {
        in_ave.Add(new_value);
        // From here on all diffs are taken on the smoothed input.
        new_value = in_ave.ave;

        //Just starting out, or reset, therefore
        //clear/reset the circular buffer data
        if (reset_pending == true)
        {
            buf.Clear();
            reset_pending = false;          //Clear the resdet request
            prev_value = new_value;         //Change in data will be 0 for a while if new values are different than old ones
        }


        if (buf.Count >= buf_size)
            buf.RemoveAt(index: 0);     //Need to remove oldest item close to start of buf

        // Diffs are consecutive, so their sum over the frame equals the net change of the smoothed
        // value within it.
        last_diff = new_value - prev_value;

        if (buf.Count < buf_size)    //If buffer not yet filled,
        {
            // On a cleared buffer every slot gets the first diff (0) with a fresh timestamp, so
            // startup adds no change.
            do                          //then fill to size buf_size
                buf.Add(new Rate_of_Change_DiffValue(_diff_value: last_diff));
            while (buf.Count < buf_size);
        }
        prev_value = new_value;

        //Compute average value with each new sample
        DateTime dt_now = DateTime.Now;
        TimeSpan ts;
        rate_of_change_inst = 0;
        buf_items_hit = 0;

        //for each item
        foreach (var item in buf)
        {
            // DateTime.Now is local wall-clock time; a clock change can make spans negative or too
            // large, and those entries drop out of the sum.
            ts = dt_now.Subtract(item.dt_when_added);

            // Zero spans are skipped: an entry stamped in the same clock tick as dt_now, such as
            // the one just added, may not count until a later Add.
            if (ts.TotalMilliseconds > 0)
            {
                double d_time_frame_ms = time_frame_ms;
                              
                if (ts.TotalMilliseconds <= d_time_frame_ms)
                {
                    rate_of_change_inst += item.diff_value;     //hold data as float32 is must faster than int32
                    buf_items_hit++;                            //Note - need float to be rounded to convert to int for best precision
                }
            }
        }

        //-ROC-101 - out_ave produces mean rate of change, AND it 
        //smooths out continuous 0,1,0,1 noise
        out_ave.Add(rate_of_change_inst);
        // This is the mean of the last window of sums, so it lags steps in the input.
        float f = out_ave.ave;
        rate_of_change = f;

        GC.KeepAlive(this);
    }

    public int Get_AsRoundedInt_PerMinute()
    {
        int i;

        // Scales change per frame to change per minute: a 100 ms frame gives 60000 / 100 = 600, so
        // 10 counts per frame reads as 6000 per minute.
        float rate_per_min = 60 * 1000;
        rate_per_min /= (float)time_frame_ms;

        int rate_per_min_int = (int)Math.Round(rate_of_change * rate_per_min);
        i = rate_per_min_int;

        GC.KeepAlive(this);
        return i;
    }

    public void Reset()
    {
        // All three clears wait for the next Add; until then the getters return old values.
        reset_pending = true;
        in_ave.Reset();
        out_ave.Reset();

        GC.KeepAlive(this);
    }

    public bool Debug_Unit_Tests()
    {
        //-ROC-101 - Adjusted to use ave_window and added a out_ave as well that smooths out to 0,1,0,1 noise
        Init(10, 10, 100);

        DebugLogFile dlf = new DebugLogFile("Rate_Of_Change_Unit_Test", true);
        float t = 0;
        System.Diagnostics.Stopwatch stopWatch = System.Diagnostics.Stopwatch.StartNew();          //Start stopwatch timer
        dlf.Add("    Time, Value,  Val_ave,  Last_Diff,  Roc_Inst,  Roc_ave,  Buf_Hits, Change_per_min");
        int value = 0;
        do
        {
            // Busy-polls the stopwatch and feeds one step per 10 ms, so the input rises about 10
            // counts per 100 ms frame.
            if (stopWatch.Elapsed.TotalMilliseconds >= t)
            {
                Add(value);
                string line = stopWatch.Elapsed.TotalMilliseconds.ToString("F3").PadLeft(8);        //Time measured
                line += ", " + value.ToString().PadLeft(5);                                         //Input data
                line += ", " + in_ave.ave.ToString("F3").PadLeft(8);                                    //Input smooth data
                line += ", " + last_diff.ToString("F3").PadLeft(10);                                   //Last difference
                line += ", " + rate_of_change_inst.ToString("F3").PadLeft(9);                           //Rate of change - instant
                line += ", " + out_ave.ave.ToString("F3").PadLeft(8);                                   //Rate of change - smoothed value
                line += ", " + buf_items_hit.ToString().PadLeft(8);                                 //How many values inside time frame
                line += ", " + Get_AsRoundedInt_PerMinute().ToString().PadLeft(6);                //Expect 6000 (100% roll) counts for 100 ms circulat buffer
                dlf.Add(line);

                t += 10;
                value += 1;
                if (value > 30)
                    break;
            }
        } while (true);

        // Expects about 10 per frame and 5400..6600 per minute, which is 6000 within 10 percent.
        if (    (rate_of_change_inst >= 9) && (rate_of_change_inst <= 11))
        {
            if (rate_of_change >= 9 && rate_of_change <= 11)
            {
                if ((Get_AsRoundedInt_PerMinute() >= (5400)) && (Get_AsRoundedInt_PerMinute() <= (6600)))
                    return true;
                else
                    dlf.Add("Error - chg_per_min");
            }
            else
                dlf.Add("Error - rate_of_change");
        }
        else
            dlf.Add("Error - rate_of_change_inst");

        GC.KeepAlive(this);
        return false;
    }
}

public class TF_NAME_WIDTH
{
    public string name;
    public int width;

    public TF_NAME_WIDTH(string _name, int _width)
    {
        name = _name;
        width = _width;
    }
}
