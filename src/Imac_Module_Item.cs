/// <summary>
/// A module found by roll call, with the names and group of its type. sn_and_gen_str is the key
/// the GM4 form lists it by, e.g. "25068-G2" for serial 25068 of generation 2.
/// </summary>
public class Imac_Module_Item
{
	public int            sn;
	public IMAC_GEN       gen;
	public IMAC_MOD_TYPE  type_num;
	public IMAC_SUB_TYPE  sub_type_num;
	public MOD_TYPE_GROUP type_group;
	public string         mod_name;
	public string         sub_type_name;
	public string         sn_and_gen_str;

	public Imac_Module_Item(Imac_Rollcall_Item rc_item, ImacModuleTypeRules imtr)
	{
		sn             = rc_item.sn;
		gen            = rc_item.gen;
		type_num       = rc_item.type_num;
		sub_type_num   = rc_item.sub_type_num;
		type_group     = imtr.type_group;
		mod_name       = imtr.mod_name;
		sub_type_name  = ImacModuleTypeRules.SubTypeName_Get(imtr, rc_item.sub_type_num);
		// IMAC_GEN is one less than the generation number, so GEN2 (1) gives "-G2".
		sn_and_gen_str = sn.ToString() + "-G" + ((int)gen + 1).ToString();
	}
}
