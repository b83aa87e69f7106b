/// <summary>
/// How one value of an expanded module type is typed and shown. minmax and scale_factor hold one
/// entry per sub-type; a missing entry means limits 0..0 and a scale of 1.0. @object is passed on to
/// the conversions (a DataGridViewComboBoxColumn for Enum_str, a GG2_Sub_Type_Rule for Gasguard2).
/// </summary>
public class Module_Value_Rules
{
	public ImacData_Type imacdata_type;
	public MinMax[]      minmax;
	public float[]       scale_factor;
	public object        @object;
}
