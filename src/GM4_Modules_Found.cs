using System.Collections.Generic;

/// <summary>
/// The GM4 modules found by the last roll call, keyed by their serial-and-generation text, and the
/// one the user selected.
/// </summary>
public class GM4_Modules_Found
{
	public Dictionary<string, Imac_Module_Item> items;
	public Imac_Module_Item selected_module;

	public GM4_Modules_Found()
	{
		items = new Dictionary<string, Imac_Module_Item>();
		selected_module = null;
	}

	/// <summary>
	/// Selects the module listed under key; a key not listed leaves no module selected.
	/// </summary>
	public void Module_Selected_Set(string key)
	{
		Imac_Module_Item item;
		selected_module = items.TryGetValue(key, out item) ? item : null;
	}

	public int Selected_Sn_Get()
	{
		return selected_module.sn;
	}

	public IMAC_GEN Selected_Gen_Get()
	{
		return selected_module.gen;
	}
}
