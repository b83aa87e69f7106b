/// <summary>
/// One product document entry with its groups, number, version, description, file name, access and
/// web link, plus grid index and filter flags; every string defaults to empty and both flags to
/// false.
/// </summary>
public class ProdDoc_Rule
{
	public string pri_group;

	public string sec_group;

	public string doc_num;

	public string doc_ver;

	public string doc_desc;

	public string doc_filename;

	public bool doc_exists;

	public bool doc_ac_eyes_only;

	public string doc_web_link;

	public int dgv_idx;

	public bool dgv_isfiltered_by_pri_grp;

	public bool dgv_isfiltered_by_text;

	public ProdDoc_Rule()
	{
		pri_group = "";
		sec_group = "";
		doc_num = "";
		doc_ver = "";
		doc_desc = "";
		doc_filename = "";
		doc_exists = false;
		doc_ac_eyes_only = false;
		doc_web_link = "";
		dgv_idx = 0;
		// Both filter flags start true, so a new entry counts as passing the primary group filter
		// and the text filter until something clears them.
		dgv_isfiltered_by_pri_grp = true;
		dgv_isfiltered_by_text = true;
	}
}
