/*
 * Loads a text file of comma-separated lines, split into named sections by lines holding
 * "[SECTION-name]", and returns its cells by section and column. Data_LoadFromFile must run first,
 * either from the path constructor or directly. It builds a Section for each name found, or one
 * anonymous section for the whole file, drops empty lines, strips quotes and splits each line into
 * cells. Each section keeps its lines, its unpadded rows and its equal-length columns, where short
 * rows are padded with "". The getters find a section through SectionName_IsMatch, and CSV_Column
 * wraps one column with an optional header.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;



public class CSV_Column
{
    public string[] data;
    /// <summary>
    /// Stays "" when the column was built without a header.
    /// </summary>
    public string   header = "";



    public CSV_Column(string[] raw_data, CSV_DATA_HAS_HEADERS data_has_headers)
    {
    int start_index         = 0;
    int count               = raw_data.Length;

    if (data_has_headers == CSV_DATA_HAS_HEADERS.YES) 
    {
    header                  = raw_data[0];
    start_index             = 1;
    count                   = count - 1; }

    // Array.Resize on the null data allocates a fresh array of count items for Copy to fill. For
    // example, ["Name","a","b"] with YES gives header "Name" and data ["a","b"].
    Array.Resize(ref data, count);
    Array.Copy(raw_data, start_index, data, 0, count);
    }



    public CSV_Column()
    {
    header                  = "Empty";
    data                    = new string[0];
    }
}



public class Section
{
    public string           name;
    /// <summary>
    /// One ArrayList per column. Every list holds exactly one entry per row, because the loader
    /// back-fills new columns and pads short rows with "".
    /// </summary>
    public ArrayList[]      columns;
    /// <summary>
    /// A string[] snapshot of each ArrayList in columns, taken at the end of the load. Every getter
    /// reads from this.
    /// </summary>
    public string[][]       columns_strings;
    /// <summary>
    /// The section's lines after empty lines are removed, with quotes and end control characters
    /// stripped.
    /// </summary>
    public ArrayList        lines;
    /// <summary>
    /// The trimmed cells of each line, not padded, so rows can differ in length.
    /// </summary>
    public List<string[]>   rows;
}



public partial class CSV : IDisposable
{
    Utils           utils;
    string          path;
    /// <summary>
    /// Null until the first load, which is why every getter needs Data_LoadFromFile to have run
    /// first.
    /// </summary>
    ArrayList       sections;
    public string   filename;



    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool SectionName_IsMatch(string name_1, string name_2)
    {
    // ToUpper runs before the prefix is removed, so "[section-Data]" and "DATA" both reduce to
    // "DATA" and match. Callers may pass a name in either form.
    string name_1_clean     = name_1.Trim().ToUpper().Replace("[SECTION-", "").Replace("]", "");
    string name_2_clean     = name_2.Trim().ToUpper().Replace("[SECTION-", "").Replace("]", "");

    return (string.Compare(name_1_clean, name_2_clean) == 0);
    }



    public CSV(string _path_and_filename)
    {
    utils = new Utils();
    Data_LoadFromFile(_path_and_filename);
    }



    /// <summary>
    /// Nothing is loaded here, so Data_LoadFromFile must be called before any getter.
    /// </summary>
    public CSV()
    {
    utils = new Utils();
    }



    void Dispose_NATIVE()
    {
    if (utils != null) { ((IDisposable)utils).Dispose(); }
    }



    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Data_LoadFromFile(string _path, string _filename)
    {
    path                    = _path;
    filename                = _filename;

    IDisposable old_sections = sections as IDisposable;
    if (old_sections != null) { old_sections.Dispose(); }

    StreamReader reader     = utils.File_Text_CreateStreamReader(path, filename);
    if (reader == null) { return false; }

    ArrayList all_lines     = Utils_File.File_Text_ReadAll(Path.Combine(path, filename));
    sections                = new ArrayList();


    // find section names
    foreach (string line in all_lines)
    {
    string section_name     = null;

    // Group 1 drops the prefix and the closing bracket, so names are stored bare, such as "DATA".
    // When a line has several matches, the last one wins.
    foreach (Match match in Regex.Matches(line, "\\[SECTION-(.+)\\]"))
    { section_name          = match.Groups[1].Value; }

    if (section_name != null)
    {
    sections.Add(new Section());
    ((Section)sections[sections.Count - 1]).name = section_name; }}


    // no sections found, whole file is one section
    if (sections == null || sections.Count == 0)
    {
    // The stored name keeps its brackets, and SectionName_IsMatch strips them, so callers ask for
    // this section as "ANONYMOUS".
    sections.Add(new Section());
    ((Section)sections[sections.Count - 1]).name = "[SECTION-ANONYMOUS]"; }


    foreach (Section section in sections)
    {
    Array.Resize(ref section.columns, 0);
    section.rows            = new List<string[]>();

    // Only the fallback name has brackets, because names found by the regex are stored bare.
    if (string.Compare(section.name, "[SECTION-ANONYMOUS]") == 0)
    { section.lines         = Utils_File.File_Text_ReadAll(Path.Combine(path, filename)); }
    else
    { section.lines         = utils.File_Text_SectionRead(reader, section.name); }


    // remove empty lines
    if (section.lines != null && section.lines.Count > 0)
    {
    while (true)
    {
    // Only lines that are exactly "" are dropped. A line holding only "\t" or spaces stays, and it
    // later becomes a row with a single "" cell.
    int index               = section.lines.IndexOf("");
    if (index == -1) { break; }
    section.lines.RemoveAt(index); }}


    // split lines into cells
    if (section.lines != null && section.lines.Count > 0)
    {
    int i; for (i = 0; i < section.lines.Count; i++)
    {
    string line             = section.lines[i].ToString();
    line                    = line.Trim(new char[] { '\r', '\n', '\t', '\f' });
    // All quotes are removed, so a quoted comma still splits. For example, "a,b",c gives three
    // cells: a, b, c.
    line                    = line.Replace("\"", "");
    section.lines[i]        = line;

    string[] cells          = line.Split(new char[] { ',' });

    int j; for (j = 0; j < cells.Length; j++) { cells[j] = cells[j].Trim(); }

    while (cells.Length > section.columns.Length)
    {
    Array.Resize(ref section.columns, section.columns.Length + 1);
    // A new column is back-filled with one "" for each earlier row. For example, if row 0 has 2
    // cells and row 1 has 3, column 2 starts as [""] and then receives row 1's third cell.
    section.columns[section.columns.Length - 1] = new ArrayList(ArrayList.Repeat("", section.rows.Count)); }

    if (cells != null)
    {
    int c; for (c = 0; c < section.columns.Length; c++)
    {
    if (c < cells.Length)   { section.columns[c].Add(cells[c].Trim()); }
    else                    { section.columns[c].Add(""); }}

    section.rows.Add(cells); }}}


    // columns as string arrays
    Array.Resize(ref section.columns_strings, 0);
    // The array is rebuilt on every load, so the snapshot matches the current columns.
    Array.Resize(ref section.columns_strings, section.columns.Length);

    int k; for (k = 0; k < section.columns.Length; k++)
    {
    Array.Resize(ref section.columns_strings[k], section.columns[k].Count);
    section.columns_strings[k] = (string[])section.columns[k].ToArray(typeof(string)); }}


    // The reader is closed only after every section has been read, because all of them share it.
    reader.Close();
    return true;
    }



    /// <summary>
    /// The same as Data_LoadFromFile(path, filename), with both taken from one full name.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Data_LoadFromFile(string _path_and_filename)
    {
    return Data_LoadFromFile(Path.GetDirectoryName(_path_and_filename), Path.GetFileName(_path_and_filename));
    }



    /// <summary>
    /// A copy of one column of the section, with "" where a row was shorter. Returns null when the
    /// section or the column is absent.
    /// </summary>
    public string[] Column_Get(string section_name, int col, EXCLUDE_FIRST_ROW exclude_first_row)
    {
    // The first section whose name matches wins, so any later section with the same name cannot be
    // reached.
    foreach (Section section in sections)
    {
    if (SectionName_IsMatch(section.name, section_name) == true)
    {
    if (col < 0 || col >= section.columns_strings.Length) { return null; }

    ArrayList column        = new ArrayList(section.columns_strings[col]);
    // Drops row 0, which is taken to be a header row.
    if (exclude_first_row == EXCLUDE_FIRST_ROW.YES) { column.RemoveAt(0); }

    return (string[])column.ToArray(typeof(string)); }}

    return null;
    }



    /// <summary>
    /// Maps each row's key_col cell to its value_col cell; a repeated key keeps the later row. An
    /// absent section or column gives an empty dictionary.
    /// </summary>
    public Dictionary<string, string> Columns_Get_AsDictionary(string section_name, int key_col, int value_col, EXCLUDE_FIRST_ROW exclude_first_row)
    {
    Dictionary<string, string> rv = new Dictionary<string, string>();

    string[] keys           = Column_Get(section_name, key_col, exclude_first_row);
    string[] values         = Column_Get(section_name, value_col, exclude_first_row);
    if (keys == null || values == null) { return rv; }

    // Both arrays come from the same section's columns, which all have one entry per row, so
    // values has the same length as keys.
    int i; for (i = 0; i < keys.Length; i++)
    { rv[keys[i]]           = values[i]; }

    return rv;
    }



    public ArrayList LinesWhichStartWith(string starts_with)
    {
    return new ArrayList();
    }



    /// <summary>
    /// The result has one entry per index in cols, in order. An absent column gives a null entry,
    /// so with 3 columns, {0,5} gives [column 0, null].
    /// </summary>
    public string[][] Columns_Get(string section_name, int[] cols, EXCLUDE_FIRST_ROW exclude_first_row)
    {
    string[][] rv           = new string[cols.Length][];

    int i; for (i = 0; i < cols.Length; i++)
    { rv[i]                 = Column_Get(section_name, cols[i], exclude_first_row); }

    return rv;
    }



    public List<CSV_Column> Columns_Get_All(string section_name, CSV_DATA_HAS_HEADERS data_has_headers)
    {
    List<CSV_Column> rv     = null;

    // Indexes are walked from 0 until Column_Get returns null, so 3 columns stop at i=3. The
    // result is null, not an empty list, when the section is absent or has no columns.
    int i; for (i = 0; ; i++)
    {
    string[] column         = Column_Get(section_name, i, EXCLUDE_FIRST_ROW.NO);
    if (column == null) { break; }

    if (rv == null) { rv = new List<CSV_Column>(); }
    rv.Add(new CSV_Column(column, data_has_headers)); }

    return rv;
    }



    public string[] Lines_Get(string section_name, EXCLUDE_FIRST_ROW exclude_first_row)
    {
    // The lines returned are the cleaned lines written back during loading: quotes are removed and
    // control characters at the ends are trimmed.
    foreach (Section section in sections)
    {
    if (SectionName_IsMatch(section.name, section_name) == true)
    {
    ArrayList lines         = new ArrayList(section.lines);
    if (exclude_first_row == EXCLUDE_FIRST_ROW.YES) { lines.RemoveAt(0); }

    return (string[])lines.ToArray(typeof(string)); }}

    return null;
    }



    public List<string[]> Rows_Get_All(string section_name, EXCLUDE_FIRST_ROW exclude_first_row)
    {
    foreach (Section section in sections)
    {
    if (SectionName_IsMatch(section.name, section_name) == true)
    {
    // The list is new, but its string arrays are the section's own, so changing a cell changes
    // what later calls return.
    List<string[]> rows     = new List<string[]>(section.rows);
    if (exclude_first_row == EXCLUDE_FIRST_ROW.YES) { rows.RemoveAt(0); }

    return rows; }}

    return null;
    }



    public string HeaderValueKeySet_GetValue(string section_name, EXCLUDE_FIRST_ROW exclude_first_row)
    {
    string value            = null;

    // The argument is used as a key in column 0 of the "HEADER" section, and the value comes from
    // column 1. For example, a row "Version,3" gives "3" for "Version". Key matching is exact and
    // case-sensitive.
    if (Columns_Get_AsDictionary("HEADER", 0, 1, exclude_first_row).TryGetValue(section_name, out value))
    { return value; }

    return null;
    }



    public void Debug()
    { }




    #region Dispose Pattern

    protected virtual void Dispose(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool disposing)
    {if (disposing) { Dispose_NATIVE(); }}



    /// <summary>
    /// Dispose(true) releases the Utils helper through Dispose_NATIVE.
    /// </summary>
    public void Dispose() { Dispose(true);
    System.GC.SuppressFinalize(this); }

    #endregion
}
