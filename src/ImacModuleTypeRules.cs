/// <summary>
/// Everything known about one iMAC module type code (0..63): its names, where its sub-type number
/// comes from, its version actions, and the rules of its parameter blocks and data register.
/// parm_rules is indexed [parameter block][sub-type][item]; reg_rules and sub_type_name by sub-type.
/// </summary>
public class ImacModuleTypeRules
{
	public int                       type_num;
	public MOD_TYPE_GROUP            type_group;
	public string                    mod_name;
	public string                    reg_desc;
	public string                    rcall_name;
	public ImacSubType_ValueSource   sub_type_value_source;
	public int                       resistance;
	public string[]                  sub_type_name;
	public ImacModuleType_Version[]  versions;
	public ImacModuleType_Item[][][] parm_rules;
	public ImacModuleType_Item[]     reg_rules;

	/// <summary>
	/// versions, parm_rules and reg_rules are filled in afterwards by the caller. A type with no
	/// sub-types passes { "" }, one unnamed sub-type.
	/// </summary>
	public ImacModuleTypeRules(int _type_num, MOD_TYPE_GROUP _type_group, string _mod_name, string _reg_desc, string _rcall_name,
							   ImacSubType_ValueSource _sub_type_value_source, int _resistance, string[] _sub_type_name)
	{
		type_num              = _type_num;
		type_group            = _type_group;
		mod_name              = _mod_name;
		reg_desc              = _reg_desc;
		rcall_name            = _rcall_name;
		sub_type_value_source = _sub_type_value_source;
		resistance            = _resistance;
		sub_type_name         = _sub_type_name;
	}

	/// <summary>
	/// The name of sub-type sub_type_num, or "" when the type names no such sub-type.
	/// </summary>
	public static string SubTypeName_Get(ImacModuleTypeRules imtr, IMAC_SUB_TYPE sub_type_num)
	{
		string[] names = imtr.sub_type_name;
		if (names != null && (int)sub_type_num >= 0 && (int)sub_type_num < names.Length && names[(int)sub_type_num] != null)
		{
			return names[(int)sub_type_num];
		}
		return "";
	}
}
