/// <summary>
/// One word record of an SLP PDCT file: the register name and its 16 bit names, bit 15 first.
/// </summary>
public class SLP_PDCT_Item
{
	public string   reg_name;
	public string[] bit_name_list;
	public bool     bit_names_were_assigned;

	public SLP_PDCT_Item(string _reg_name, string[] _bit_name_list, bool _bit_names_were_assigned)
	{
		reg_name                = _reg_name;
		bit_name_list           = _bit_name_list;
		bit_names_were_assigned = _bit_names_were_assigned;
	}
}
