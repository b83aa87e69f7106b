using System;

public class Olcs_Graph_Data
{
    public int ratio_val;
    public int millimeter_val;
    public int filtered_val;
    public bool trip_status;
    public Olcs_Graph_Data(int _ratio_val, int _millimeter_val, int _filtered_val, bool _trip_status)
    {
        ratio_val = _ratio_val;
        millimeter_val = _millimeter_val;
        filtered_val = _filtered_val;
        trip_status = _trip_status;
    }
}
public class Olcs_RawData
{
    public String raw_data;
    public String csv_data;
    public bool valid;
    public int ratio;
    public int millimeters;
    public int file_points_cnt;
	public int file_points_processed;
    public Olcs_RawData()
    {
        Reset();
    }
    public void Reset(){
        ratio = 0;
        millimeters = 0;
		file_points_processed = 0;
        valid = false;
    }
    public int Calculate_Millimeters(int raw_cnt_a, int raw_cnt_b)
    {
        // Scales the normalised difference of the counts to ±5000, then offsets by 4. Example:
        // a=600, b=400 gives 1000, then 996.
        float ratio = ((float) (raw_cnt_a-raw_cnt_b) / (float) (raw_cnt_a+raw_cnt_b)) * (float) 5000;
        ratio = ratio - 4;
        // The clamp bounds the cubic below, so the result stays within about ±294 mm.
        if (ratio > 668)
        { ratio = 668; }
        else if (ratio < -668)
        { ratio = -668; }
        // The cast truncates toward zero. Example: 668 gives (121.1 + 668) / 2.68, about 294.4, so
        // 294.
        int millimeter_val = (int)(float)(((double)(float)Math.Pow(ratio / 135d, 3) + ratio) / 2.68f);
        return(millimeter_val);
    }
}
public class Olcs_FilterAlgo
{
    public int parameter1;
    public int parameter2;
	public int alpha_low;
	public int alpha_high;
    public int sample_low_pass;
    public int sample_high_pass;
    public int sample_previous;
    public int filtered_low_pass;
    public int filtered_high_pass;
	public int filtered_band_pass;
    public int filtered_result;
    public int[] samples;
    public int sample_idx;
    public Olcs_FilterAlgo()
    {
        Reset();
    }
    public void Reset()
    {
        sample_low_pass = 0;
        sample_high_pass = 0;
        filtered_low_pass = 0;
        filtered_high_pass = 0;
        filtered_band_pass = 0;
        filtered_result = 0;
        sample_idx = 0;
        samples = new int[0];
    }
}
public class Olcs_TripAlgo
{
    public int trip_level;
    public int trip_time;
    public int trip_timer;
    public bool trip_status;

    public Olcs_TripAlgo()
    {
        trip_timer = 0;
        trip_status = false;
    }
    public void Reset()
    {
        trip_timer = 0;
        trip_status = false;
    }
    public void Process_NextSample(int sample)
    {
        // Below the level the timer counts down first, so the trip clears only when a sample
        // arrives with the timer already at zero.
        if(sample < trip_level)
        {
            if(trip_timer != 0)
            { trip_timer--; }
            else
            { trip_status = false; }
        }
        else
        {
            // The trip sets only after trip_time + 1 samples at or above the level.
            if (trip_timer < trip_time)
            { trip_timer++; }
            else
            { trip_status = true; }
        }
    }
}
