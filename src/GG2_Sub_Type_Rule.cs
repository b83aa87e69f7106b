/// <summary>
/// One Gasguard2 gas sub-type: its name, the full scale of the 4-20 mA range (percent or ppm) and
/// the composite format used to show a value, e.g. "{0,0:F2}%".
/// </summary>
public class GG2_Sub_Type_Rule
{
	public int    sub_type_num;
	public string name;
	public int    percent_or_ppm_max;
	public string format;

	public GG2_Sub_Type_Rule(int _sub_type_num, string _name, int _percent_or_ppm_max, string _format)
	{
		sub_type_num       = _sub_type_num;
		name               = _name;
		percent_or_ppm_max = _percent_or_ppm_max;
		format             = _format;
	}
}
