/*
 * Splits raw recipe pool lines into one list per recipe. A line starting with recipe- opens a new
 * list that holds that header as element 0, and later lines are added to it as steps. For example,
 * "recipe-a", "s1", "s2" give one list: recipe-a, s1, s2.
 */
using System;
using System.Collections;

public class Section_Recipe_Pool
{
	public ArrayList recipe;

	public ArrayList steps;

	public string tmp_str1;

	public int line_error;

	public int Count;

	public Section_Recipe_Pool(ArrayList array_list)
	{
		Count = 0;
		if (array_list != null)
		{
			line_error = 0;
			recipe = new ArrayList();
			Count = array_list.Count;
			int num = 0;
			if (num < array_list.Count)
			{
				do
				{
					tmp_str1 = array_list[num].ToString().Trim();
					// steps always points at the newest recipe list, so following lines are added
					// to it.
					if (tmp_str1.StartsWith("recipe-"))
					{
						recipe.Add(new ArrayList());
						ArrayList arrayList = recipe;
						ArrayList arrayList2 = (ArrayList)arrayList[arrayList.Count - 1];
						steps = arrayList2;
						arrayList2.Add(tmp_str1);
					}
					else if (steps != null)
					{
						steps.Add(tmp_str1);
					}
					num++;
				}
				while (num < array_list.Count);
			}
		}
	}
}
