/*
 * Holds loaded product document metadata: a version and date, the document entries, primary and
 * secondary group lookups, and the chosen primary group.
 */
using System.Collections.Generic;

public class ProductDocsData
{
	public string meta_ver = "";

	public string meta_date = "";

	public List<ProdDoc_Rule> pd_rules;

	public Dictionary<string, string> pri_groups_dic;

	public Dictionary<string, string> sec_groups_dic;

	public string pri_group_selected = "";
}
