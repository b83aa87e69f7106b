/*
 * Holds plain data for history analysis: a numbered, named option, and an item keeping a file path
 * and the file's name without directory or extension.
 */
using System.Windows.Forms;
using System;
using System.IO;

public class Analyse_History_Option_Ctrl
{
    public int option;
    public string name;

    public Analyse_History_Option_Ctrl(int _option, string _name)
    {
        option  = _option;
        name    = _name;
    }

} // End of Analyse_History_Option_Ctrl


public class Analyse_History_Item
{
    public string path_and_filename;
    public string filename;
    /// <summary>
    /// Left null by the constructor.
    /// </summary>
    public string[][] module_data_modules_only;

    public Analyse_History_Item(string _path_and_filename)
    {
        path_and_filename   = _path_and_filename;
        filename            = Path.GetFileNameWithoutExtension(_path_and_filename);
        GC.KeepAlive(this);
    }
}
