/// <summary>
/// Inclusive limits of one value, as raw register numbers (not the scaled text on screen).
/// </summary>
public class MinMax
{
	public int min;
	public int max;

	public MinMax(int _min, int _max)
	{
		min = _min;
		max = _max;
	}
}
