/*
 * Parses a sectioned text script into four section objects and answers lookups against them. The
 * constructor gets a stream reader from Utils and passes the GENERAL, MESSAGE_POOL, RECIPE_POOL
 * and RECIPE_LIST sections, read in that order from the same reader, to their section classes. The
 * getters then scan the lists those objects hold. With duplicate names, Message_Get,
 * General_Get_String and RecipeSteps_Get return the last match, while General_Get_Bool returns the
 * first.
 */
using System;
using System.Collections;
using System.IO;

public class ScriptFile : IDisposable
{
	private Utils utils;

	private Section_Generic_Name_Value section_general;

	private Section_Msg_Pool section_msg_pool;

	private Section_Recipe_Pool section_recipe_pool;

	private Section_Recipe_List section_recipe_list;

	private int load_line_count;

	/// <summary>
	/// Sum of the section Count values, or 0 when no reader is obtained. Section_Recipe_List never
	/// sets its Count, so recipe list lines add nothing here.
	/// </summary>
	public int Count;

	public ScriptFile(string path, string filename, SCRIPT_TYPE script_type)
	{
		utils = new Utils();
		Count = 0;
		StreamReader stream_reader = utils.File_Text_CreateStreamReader(path, filename);
		// Every getter below reads these section objects directly, so they are usable only after
		// this branch has run.
		if (stream_reader != null)
		{
			section_general = new Section_Generic_Name_Value(utils.File_Text_SectionRead(stream_reader, "GENERAL"));
			Count += section_general.Count;
			section_msg_pool = new Section_Msg_Pool(utils.File_Text_SectionRead(stream_reader, "MESSAGE_POOL"));
			Count += section_msg_pool.Count;
			section_recipe_pool = new Section_Recipe_Pool(utils.File_Text_SectionRead(stream_reader, "RECIPE_POOL"));
			Count += section_recipe_pool.Count;
			section_recipe_list = new Section_Recipe_List(utils.File_Text_SectionRead(stream_reader, "RECIPE_LIST"));
			Count += section_recipe_list.Count;
		}
		else
		{
			Count = 0;
		}
	}

	private void dispose()
	{
		utils?.Dispose();
		(section_general as IDisposable)?.Dispose();
		(section_msg_pool as IDisposable)?.Dispose();
		(section_recipe_pool as IDisposable)?.Dispose();
		(section_recipe_list as IDisposable)?.Dispose();
	}

	public string Message_Get(string message_item_name)
	{
		string result = "unknown message";
		// The msg- prefix is stripped from both the query and each pool name, so "msg-intro" and
		// "intro" find the same entry; with no match the result is "unknown message".
		message_item_name = message_item_name.Replace("msg-", "");
		int num = 0;
		if (0 < section_msg_pool.name.Count)
		{
			do
			{
				if (string.Compare(section_msg_pool.name[num].ToString().Replace("msg-", ""), message_item_name) == 0)
				{
					result = section_msg_pool.message[num].ToString();
				}
				num++;
			}
			while (num < section_msg_pool.name.Count);
		}
		return result;
	}

	public int General_Get_Int(string general_item_name, int default_value)
	{
		string text = General_Get_String(general_item_name);
		int result = default_value;
		if (text != null && text.Length > 0)
		{
			// Convert.ToInt32 throws on non-numeric text; only an empty value falls back to
			// default_value.
			result = Convert.ToInt32(text);
		}
		return result;
	}

	public string General_Get_String(string general_item_name)
	{
		// The result stays empty when no name matches.
		string empty = string.Empty;
		int num = 0;
		if (0 < section_general.name.Count)
		{
			do
			{
				if (string.Compare(section_general.name[num].ToString(), general_item_name) == 0)
				{
					empty = section_general.value[num].ToString();
				}
				num++;
			}
			while (num < section_general.name.Count);
		}
		return empty;
	}

	public bool General_Get_Bool(string general_item_name)
	{
		bool result = false;
		int num = 0;
		if (0 < section_general.name.Count)
		{
			// Stops at the first matching name; reaching the end without a match returns false.
			while (string.Compare(section_general.name[num].ToString(), general_item_name) != 0)
			{
				num++;
				if (num >= section_general.name.Count)
				{
					return result;
				}
			}
			// The comparison ignores case, so "True" and "TRUE" give true and any other value
			// gives false.
			result = string.Compare(section_general.value[num].ToString().ToUpper(), "TRUE") == 0;
		}
		return result;
	}

	public string[] RecipeSteps_Get(string recipe_item_name)
	{
		string[] result = null;
		recipe_item_name = recipe_item_name.Replace("recipe-", "");
		int num = 0;
		if (0 < section_recipe_pool.recipe.Count)
		{
			do
			{
				// Each pool entry is a list whose element 0 is its recipe- header line, followed
				// by its steps, so the returned array starts with the header.
				ArrayList arrayList = (ArrayList)section_recipe_pool.recipe[num];
				if (string.Compare(arrayList[0].ToString().Replace("recipe-", ""), recipe_item_name) == 0)
				{
					result = (string[])arrayList.ToArray(typeof(string));
				}
				num++;
			}
			while (num < section_recipe_pool.recipe.Count);
		}
		if (result == null)
		{
			// Fallback with the same shape as a pool entry, a header then three lines, so the
			// first four elements can still be read when no recipe matches.
			result = new string[4] { "recipe-unknown", "user", "unknown recipe", "unknown message" };
		}
		return result;
	}

	public string[] RecipeList_Get()
	{
		string[] result = null;
		// Returns null, not an empty array, when the list is empty.
		if (section_recipe_list.list.Count != 0)
		{
			result = (string[])section_recipe_list.list.ToArray(typeof(string));
		}
		return result;
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Releases Utils and any section object that implements IDisposable.
			dispose();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
