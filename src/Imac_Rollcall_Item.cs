/// <summary>
/// One module answering a roll call: its serial number, generation, type and sub-type.
/// </summary>
public class Imac_Rollcall_Item
{
	public int           sn;
	public IMAC_GEN      gen;
	public IMAC_MOD_TYPE type_num;
	public IMAC_SUB_TYPE sub_type_num;
}
