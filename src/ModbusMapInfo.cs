/// <summary>
/// One register of a Modbus map, as one system type sees it: its name, its 16 bit names (bit 15
/// first, the order of the register bits grid) and a line of further info. sys_type is the string
/// of ImacUtils.SystemType_GetString, "" for every system. A null bit_desc_list means no bit names.
/// </summary>
public class ModbusMapInfo_Item
{
	public int      addr;
	public string   sys_type;
	public string   reg_name;
	public string[] bit_desc_list;
	public string   reg_info;

	public ModbusMapInfo_Item(int _addr, string _sys_type, string _reg_name, string[] _bit_desc_list, string _reg_info)
	{
		addr          = _addr;
		sys_type      = _sys_type;
		reg_name      = _reg_name;
		bit_desc_list = _bit_desc_list;
		reg_info      = _reg_info;
	}
}

/// <summary>
/// A named Modbus map, made by Utils.ModbusMapInfo_Get_All. item_sets[addr] holds the items of one
/// register address, the one for every system (sys_type "") first, and reg_name_list[addr] their
/// register names in the same order, so reg_name_list[addr][0] is the general name.
/// </summary>
public class ModbusMapInfo
{
	public string                 name;
	public ModbusMapInfo_Item[][] item_sets;
	public string[][]             reg_name_list;

	public ModbusMapInfo(string _name, ModbusMapInfo_Item[][] _item_sets)
	{
		name          = _name;
		item_sets     = _item_sets;
		reg_name_list = new string[item_sets.Length][];

		for (int addr = 0; addr < item_sets.Length; addr++)
		{
			reg_name_list[addr] = new string[item_sets[addr].Length];
			for (int i = 0; i < item_sets[addr].Length; i++)
			{
				reg_name_list[addr][i] = item_sets[addr][i].reg_name;
			}
		}
	}
}
