/// <summary>
/// Describes one item's data type, whether it is editable, its allowed integer range, whether it is
/// verifiable, and its description text. The shorter constructor sets scale_factor to 1. The longer
/// one takes scale_factor as an argument, and otherwise both assign the same fields.
/// </summary>
public class ImacModuleType_Item
{
	public ImacData_Type imacdata_type;

	public bool editable;

	public int min;

	public int max;

	public float scale_factor;

	public bool verifiable;

	public string desc;

	public ImacModuleType_Item(ImacData_Type _imacdata_type, bool _editable, int _min, int _max, bool _verifiable, string _desc)
	{
		imacdata_type = _imacdata_type;
		editable = _editable;
		min = _min;
		max = _max;
		scale_factor = 1f;
		verifiable = _verifiable;
		desc = _desc;
	}

	public ImacModuleType_Item(ImacData_Type _imacdata_type, bool _editable, int _min, int _max, float _scale_factor, bool _verifiable, string _desc)
	{
		imacdata_type = _imacdata_type;
		editable = _editable;
		min = _min;
		max = _max;
		scale_factor = _scale_factor;
		verifiable = _verifiable;
		desc = _desc;
	}
}
