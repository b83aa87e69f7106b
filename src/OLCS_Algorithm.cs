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
    /// <summary>
    /// One line of the sensor (serial) or of a capture/playback csv: 10 numbers split by commas
    /// (spaces and tabs also split), "LH Ratio, RH Ratio, LH RawCount A, LH RawCount B, RH RawCount A,
    /// RH RawCount B, Left Min #, Left Max #, Right Min #, Right Max #", ending "\r\n" or not. A serial
    /// chunk holding more than one line gives its last line. Channel 0 takes the left hand ratio and
    /// counts, channel 1 the right hand ones. valid is set only when all 10 numbers parse.
    /// </summary>
    public void Process(String data, int input_channel)
    {
        string[] lines = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        if (lines.Length == 0)
        { return; }

        raw_data = lines[lines.Length - 1].Trim();
        string[] fields = raw_data.Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (fields.Length != 10)
        { return; }

        int[] values = new int[10];
        for (int i = 0; i < 10; i++)
        {
            if (Int32.TryParse(fields[i], out values[i]) == false)
            { return; }
        }

        if (input_channel == 1)
        {
            ratio = values[1];
            millimeters = Calculate_Millimeters(values[4], values[5]);
        }
        else
        {
            ratio = values[0];
            millimeters = Calculate_Millimeters(values[2], values[3]);
        }
        csv_data = String.Join(",", values);
        file_points_processed++;
        valid = true;
    }
    public int Calculate_Millimeters(int raw_cnt_a, int raw_cnt_b)
    {
        // Scales the normalised difference of the counts to ±5000, then offsets by 4. Example:
        // a=600, b=400 gives 1000, then 996.
        float ratio = ((float) (raw_cnt_a-raw_cnt_b) / (float) (raw_cnt_a+raw_cnt_b)) * (float) 5000;
        if (float.IsNaN(ratio))
        { ratio = 0; }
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
    /// <summary>
    /// Filters the next sample into filtered_result; parameters are whole numbers, coefficients
    /// times 100. Every filter starts from 0 after Reset.
    /// Type 0, "EMA - Band Pass": two exponential moving averages, y = a*x + (1-a)*y, the low pass
    /// with a = alpha_low (parameter1) and the high pass with a = alpha_high (parameter2; 100 = no
    /// filtering); band pass = high pass - low pass.
    /// Type 1, "HP + Window Ave": the average of the last parameter1 samples (1-10), then a high
    /// pass with a = alpha_high (parameter2): y = a*(y + ave - previous ave).
    /// </summary>
    public void Process_NextSample(int sample, int filter_type)
    {
        switch (filter_type)
        {
            case 0:
                alpha_low = parameter1;
                alpha_high = parameter2;

                filtered_low_pass = ((alpha_low * sample) + ((100 - alpha_low) * filtered_low_pass)) / 100;
                filtered_high_pass = ((alpha_high * sample) + ((100 - alpha_high) * filtered_high_pass)) / 100;
                filtered_band_pass = filtered_high_pass - filtered_low_pass;
                filtered_result = filtered_band_pass;
                break;

            case 1:
                alpha_high = parameter2;

                // A new window size (or a Reset) starts an empty window.
                if (samples.Length != Math.Max(parameter1, 1))
                {
                    samples = new int[Math.Max(parameter1, 1)];
                    sample_idx = 0;
                    sample_previous = 0;
                }
                samples[sample_idx] = sample;
                sample_idx = (sample_idx + 1) % samples.Length;

                int sum = 0;
                foreach (int s in samples)
                { sum += s; }
                sample_low_pass = sum / samples.Length;

                filtered_high_pass = (alpha_high * (filtered_high_pass + sample_low_pass - sample_previous)) / 100;
                sample_previous = sample_low_pass;
                filtered_result = filtered_high_pass;
                break;
        }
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
