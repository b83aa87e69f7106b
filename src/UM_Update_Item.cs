/*
 * Holds version data for one updatable item and derives from it whether a download is offered and
 * which archive name to fetch. Latest_Version_Cleanup normalizes latest_version before
 * Check_IsDownloadAvailable compares it with current_version.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UM_Update_Item
{
	public UM_ITEM_TYPE item_type;

	public string current_version;

	public string latest_version;

	public UM_DOWNLOAD_STATE download_state;

	public List<string> install_options;

	public int install_option_idx;

	public bool download_available;

	public UM_Update_Item(UM_ITEM_TYPE _item_type)
	{
		current_version = "";
		latest_version = "";
		install_options = new List<string>();
		download_available = false;
		item_type = _item_type;
	}

	public void Latest_Version_Cleanup()
	{
		switch (item_type)
		{
		case UM_ITEM_TYPE.DORDATO:
			// A version with a single digit after the dot is padded, so "2.5" becomes "2.50";
			// "2.50" and "2" are left unchanged.
			if (new Regex("^\\d+\\.\\d$").IsMatch(latest_version))
			{
				latest_version += "0";
			}
			break;
		case UM_ITEM_TYPE.PROD_DOCS:
		{
			bool flag = true;
			// An empty or null version becomes "0", so the later comparison and file name always
			// have a value.
			if (latest_version == null || string.IsNullOrEmpty(latest_version) == flag)
			{
				latest_version = "0";
			}
			break;
		}
		}
	}

	public void Check_IsDownloadAvailable()
	{
		// Only a current version that compares lower than the latest one enables the download; an
		// equal or higher one clears it.
		if (Utils.StringCompare_As_Float(current_version, latest_version) == STR_COMPARE_AS_FLOAT.A_LESS_THAN_B)
		{
			download_available = true;
		}
		else
		{
			download_available = false;
		}
	}

	public string Download_Filename_Get()
	{
		switch (item_type)
		{
		case UM_ITEM_TYPE.DORDATO:
		{
			string str2 = ".zip";
			// For example, latest "2.50" gives "dordato_v2.50.zip".
			return "dordato_v" + latest_version + str2;
		}
		case UM_ITEM_TYPE.PROD_DOCS:
		{
			string str = ".zip";
			// For example, latest "3" gives "product_docs_pack_v3.zip".
			return "product_docs_pack_v" + latest_version + str;
		}
		default:
			return "Undefined";
		}
	}
}
