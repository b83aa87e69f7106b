/// <summary>
/// Running statistics of one sensor value, built from the windows of Ave_and_Rate_of_Change.cs:
/// the moving average and the min / max / spread of the last WINDOW_SIZE readings, and the rate of
/// change per minute.
/// </summary>
public class Sensor_Stats
{
	const int WINDOW_SIZE = 30;
	// Rate of change: input smoothed over 5 readings, summed over the last 10 s.
	const int ROC_AVE_WINDOW_SIZE = 5;
	const int ROC_TIME_FRAME_MS = 10000;

	public Ave_Window     ave_window;
	public MinMax_Window  minmax_window;
	public Rate_Of_Change rate_of_change;

	public Sensor_Stats()
	{
		ave_window     = new Ave_Window(WINDOW_SIZE);
		minmax_window  = new MinMax_Window(WINDOW_SIZE);
		rate_of_change = new Rate_Of_Change(ROC_AVE_WINDOW_SIZE, WINDOW_SIZE, ROC_TIME_FRAME_MS);
	}

	public void Add(int value)
	{
		ave_window.Add(value);
		minmax_window.Add(value);
		rate_of_change.Add(value);
	}

	/// <summary>
	/// Each window clears on the next Add, so the figures hold until then.
	/// </summary>
	public void Reset()
	{
		ave_window.Reset();
		minmax_window.Reset();
		rate_of_change.Reset();
	}
}
