using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections;

/// <summary>
/// Holds config entries in two parallel lists, keys and values, where the same index pairs a key
/// with its value. Every add and remove must touch both lists at the same index.
/// </summary>
public class ConfigFile : IDisposable
{
    //------------------------------------------------------------------------------------------------------------
    string name;        //fixed once in the constructor... molding this later is not a really good idea.

    /// <summary>
    /// The file lives in a per-user Config folder and is created empty when missing. If it cannot
    /// be opened, the lists stay empty and every read falls back to its default.
    /// </summary>
    public ConfigFile(string filename)
    {
        name = filename;

        //-----------FILE-----------------------------
        string[] line = null;

        //------------------CREATE CONFIG PATH AND FILE-------------------
        cfg_path = Path.Combine((Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Priledor\dordaTo\"), @"Config\");
        if (!Directory.Exists(cfg_path)) Directory.CreateDirectory(cfg_path);

        // Any extension on the given name is replaced, so "main" and "main.ini" both become
        // "main.cfg".
        cfg_file = cfg_path + filename;
        cfg_file = Path.ChangeExtension(cfg_file, "cfg");
        // Creating the empty file here means the open below fails only for reasons like locks or
        // permissions, not for a missing file.
        if (!File.Exists(cfg_file)) File.CreateText(cfg_file).Close();      //in order to use create we have to close this file

        //---------------------LOAD CONFIG FROM FILE------------------
        StreamReader sr = null;

        // The lists are made before the open attempt so the object stays usable even when the open
        // fails and the constructor returns early.
        cfg_keys = new ArrayList();
        cfg_values = new ArrayList();

        try         //trap errors. eg in use, missing path, acl issues, corrupt... more
        {
            sr = File.OpenText(cfg_file);
        }
        catch (System.Exception Er)
        {
            string er_txt = "\r\n";
            string msg = Er.Message;

            System.Windows.Forms.MessageBox.Show("Unable to OPEN config file - " + name + er_txt + msg, "Fatal Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            cfg_open_failed = true;
            return;
        }

        //confile file is open so now process the entries and load into internal lists
        if (sr.EndOfStream == false)
        {
            do
            {
                // Both '=' and char 2 act as separators. A line is kept only if it splits into
                // exactly two parts, so a value holding either separator is dropped.
                line = sr.ReadLine().Split(new[] { '=', (char)2 });

                if (line.Length == 2)
                {
                    line[0] = line[0].Trim();
                    line[1] = line[1].Trim();

                    // Blank keys or values are skipped, and any key containing "//" is treated as
                    // a comment line.
                    if (line[0] != "" && line[1] != "" && line[0].Contains("//") == false)
                    {
                        cfg_keys.Add(line[0]);
                        cfg_values.Add(line[1]);
                    }
                }
            }
            while (sr.EndOfStream != true);
        }

        if (sr != null) sr.Close();
        GC.KeepAlive(this);
    }

    private void DisposeManaged() { this.SaveToFile(); (this.cfg_keys as IDisposable)?.Dispose(); (this.cfg_values as IDisposable)?.Dispose(); GC.KeepAlive(this); }

    /// <summary>
    /// Key lookup is exact and case-sensitive. A missing key is added with the default, so the next
    /// save writes it out.
    /// </summary>
    public string ReadKeyStr(string key, string default_value)
    {
        string result = null;

        int index = cfg_keys.IndexOf(key);
        if (index != -1)
        {
            result = cfg_values[index].ToString();
        }

        else  //we don't have this key so add it
        {
            result = default_value;
            cfg_keys.Add(key);
            cfg_values.Add(result);
        }

        GC.KeepAlive(this);
        return result;
    }

    public int ReadKeyInt(string key, int default_value)
    {
        // Convert.ToInt32 throws FormatException when the stored text is not a whole number.
        int result = Convert.ToInt32(ReadKeyStr(key, Convert.ToString(default_value)));
        GC.KeepAlive(this);
        return result;
    }

    public float ReadKeyFloat(string key, float default_value)
    {
        // Parsed with the current culture, the same one WriteKeyFloat formats with.
        float result = Convert.ToSingle(ReadKeyStr(key, Convert.ToString(default_value)));
        GC.KeepAlive(this);
        return result;
    }

    public bool ReadKeyBool(string key, bool in_default)
    {
        // Stored as "True"/"False" by WriteKeyBool; Convert.ToBoolean throws FormatException on other text.
        bool result = Convert.ToBoolean(ReadKeyStr(key, Convert.ToString(in_default)));
        GC.KeepAlive(this);
        return result;
    }

    public string[] ReadTextLines(string text_block_name)
    {
        // Text blocks sit beside the config file as "<name> - <block>.txt", e.g. "tool -
        // notes.txt", and WriteTextLines must build the same name. Returns null when the read
        // helper gives null.
        string fname = cfg_path + @"\" + this.name + " - " + text_block_name + ".txt";
        ArrayList lines = Utils_File.File_Text_ReadAll(fname);
        if (lines != null)
        {
            var result = lines.ToArray(typeof(string));
            GC.KeepAlive(this);
            return (string[])result;
        }

        GC.KeepAlive(this);
        return null;
    }

    public void WriteKeyStr(string key, string value)
    {
        //sanity
        if (value == null) value = "";

        //see if the key already exists in the list
        int index = cfg_keys.IndexOf(key);

        // A changed value is moved to the end of both lists, so the saved file lists the most
        // recently changed keys last. An equal value leaves the entry where it is.
        if (index != -1)
        {
            if (cfg_values[index] == null)
            {
                cfg_keys.RemoveAt(index);
                cfg_values.RemoveAt(index);
                cfg_keys.Add(key);
                cfg_values.Add(value);
            }
            else if (cfg_values[index].ToString() != value)
            {
                cfg_keys.RemoveAt(index);
                cfg_values.RemoveAt(index);
                cfg_keys.Add(key);
                cfg_values.Add(value);
            }
        }
        else
        {
            cfg_keys.Add(key);
            cfg_values.Add(value);
        }

        GC.KeepAlive(this);
    }

    public void WriteKeyInt(string key, int value)
    {
        WriteKeyStr(key, Convert.ToString(value));
        GC.KeepAlive(this);
    }

    public void WriteKeyBool(string key, bool value)
    {
        WriteKeyStr(key, Convert.ToString(value));
        GC.KeepAlive(this);
    }

    public void WriteKeyFloat(string key, float value)
    {
        WriteKeyStr(key, Convert.ToString(value));
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The undo call runs before Location and Size are read, so the stored values are the ones
    /// after it.
    /// </summary>
    public void WriteKeysForm(Form form)
    {
        //-------------------------- DO SOMETHING WITH THE SIZE TO TAKE OUT THE DPI AUTOSCALING GARBAGE ------------
        utils.AutoScale_Form_Undo(form);

        //location
        cfg_form_location = form.Location;
        WriteKeyStr("Form_location.X", Convert.ToString(cfg_form_location.X));
        GC.KeepAlive(this);
        WriteKeyStr("Form_location.Y", Convert.ToString(cfg_form_location.Y));
        GC.KeepAlive(this);

        //sizes
        cfg_form_size = form.Size;

        if (form.MaximumSize.Width > 0 && cfg_form_size.Width > form.MaximumSize.Width) cfg_form_size.Width = form.MaximumSize.Width;
        if (form.MaximumSize.Height > 0 && cfg_form_size.Height > form.MaximumSize.Height) cfg_form_size.Height = form.MaximumSize.Height;

        WriteKeyStr("Form_size.Width", Convert.ToString(cfg_form_size.Width));
        GC.KeepAlive(this);
        WriteKeyStr("Form_size.Height", Convert.ToString(cfg_form_size.Height));
        GC.KeepAlive(this);

        GC.KeepAlive(this);
    }

    public void WriteTextLines(string text_block_name, string[] lines)
    {
        string fname = cfg_path + @"\" + this.name + " - " + text_block_name;
        StreamWriter sw = utils.File_Text_CreateStreamWriter(fname, "txt", false);
        utils.File_Text_StreamWriter_AddLines(sw, lines);
        sw.Close();

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Missing keys are added with min, and stored values below min are raised to it. For example,
    /// stored 200x500 with min 300x300 gives 300x500.
    /// </summary>
    public Size ReadKeysFormSize(Size min)
    {
        //we do not read in the normal_size ever... only the sizes at close after the form has been hidden...
        cfg_form_size.Width = Convert.ToInt32(ReadKeyStr("Form_size.Width", Convert.ToString(min.Width)));
        GC.KeepAlive(this);

        cfg_form_size.Height = Convert.ToInt32(ReadKeyStr("Form_size.Height", Convert.ToString(min.Height)));
        GC.KeepAlive(this);

        if (cfg_form_size.Width < min.Width) cfg_form_size.Width = min.Width;
        if (cfg_form_size.Height < min.Height) cfg_form_size.Height = min.Height;

        GC.KeepAlive(this);
        return cfg_form_size;
    }

    public Point ReadKeysFormLocation(Point defaults)
    {
        cfg_form_location.X = Convert.ToInt32(ReadKeyStr("Form_location.X", Convert.ToString(defaults.X)));
        GC.KeepAlive(this);

        cfg_form_location.Y = Convert.ToInt32(ReadKeyStr("Form_location.Y", Convert.ToString(defaults.Y)));
        GC.KeepAlive(this);

        GC.KeepAlive(this);
        return cfg_form_location;
    }

    /// <summary>
    /// With no stored keys, the form gets 300x300 at 0,0 and those keys are added for the next
    /// save.
    /// </summary>
    public void ReadKeysForm(Form form)
    {
        //size
        cfg_form_size = ReadKeysFormSize(new Size(300, 300));   //this will automatically add the keys to the list if they don't exist
        cfg_form_location = ReadKeysFormLocation(new Point(0, 0));

        // Mono scales a form's layout for the font it uses (AutoScaleMode Font) but, unlike .NET,
        // not its MinimumSize and MaximumSize, and AutoScaleDimensions already holds that font's
        // by now: a fixed-size form (minimum = maximum) had that size when it was scaled, so its
        // scaled size is its scaled minimum and maximum (unless AutoSize has since sized the form
        // to its contents).
        if (Type.GetType("Mono.Runtime") != null && form.MinimumSize == form.MaximumSize && form.MaximumSize.Width != 0 && form.Size != form.PreferredSize)
        {
            form.MinimumSize = form.MaximumSize = form.Size;
        }

        //no... freaking... clue... why this was the case but...when changing the scale of the UI in windows, it can get confused
        //if the minimum size is zero then the form goes back to its original sizing method... It should really adapt as the UI scale changes in Windows.
        //So I am doing this
        if (form.MinimumSize.Width != 0)
        {
            // Width and height are each raised to MinimumSize: Windows clamps the height itself,
            // Mono does not.
            if (cfg_form_size.Width < form.MinimumSize.Width)
            {
                cfg_form_size.Width = form.MinimumSize.Width;
            }
            if (cfg_form_size.Height < form.MinimumSize.Height)
            {
                cfg_form_size.Height = form.MinimumSize.Height;
            }
        }

        // MaximumSize lowers it the same way (a form whose minimum and maximum fix its size).
        if (form.MaximumSize.Width != 0) cfg_form_size.Width = Math.Min(cfg_form_size.Width, form.MaximumSize.Width);
        if (form.MaximumSize.Height != 0) cfg_form_size.Height = Math.Min(cfg_form_size.Height, form.MaximumSize.Height);

        // Under Mono an AutoSize form whose children are docked is sized to them and ignores
        // MinimumSize (it opens a few pixels wide); the stored/minimum size applies instead.
        if (Type.GetType("Mono.Runtime") != null) form.AutoSize = false;

        // StartPosition must be Manual before Location is set, or the form picks its own start
        // position when shown and ignores the stored one.
        form.StartPosition = FormStartPosition.Manual;
        form.Location = cfg_form_location;
        utils.Form_EnsureLocationIsOnScreen(form);

        Size s = cfg_form_size;
        form.Size = s;

        GC.KeepAlive(this);
    }

    public void RemoveAllKeysContaining(string key)
    {
        do
        {
            //the theory here is that we will remove all the keys we can and then see if we can remove any more.
            //then exit when none removed.
            bool retry = false;

            // RemoveAt shifts the next entry into slot i, which i++ then skips, so the outer loop
            // repeats the pass until one removes nothing. Matching is a substring test on the key.
            for (int i = 0; i < cfg_keys.Count; i++)
            {
                if (Convert.ToString(cfg_keys[i]).Contains(key) == true)
                {
                    cfg_keys.RemoveAt(i);
                    cfg_values.RemoveAt(i);
                    retry = true;
                }
            }

            if (retry == false) break;
        }
        while (true);   //keep trying until no more keys removed 

        GC.KeepAlive(this);
    }

    /// <summary>
    /// Rewrites the whole file as key=value lines in list order, including defaults added by reads.
    /// Dispose calls this, so disposing also saves. A file that could not be opened at construction
    /// is never written.
    /// </summary>
    public void SaveToFile()
    {
        if (cfg_open_failed) return;
        int i = 0;
        StreamWriter sw = null;

        if (!Directory.Exists(cfg_path)) Directory.CreateDirectory(cfg_path);
        if (File.Exists(cfg_file) == true) File.Delete(cfg_file);

        try
        {
            sw = File.CreateText(cfg_file);
        }
        catch (System.Exception Er)
        {
            string er_txt = "\r\n";
            string msg = Er.Message;
            System.Windows.Forms.MessageBox.Show("Unable to CREATE config file - " + name + er_txt + msg, "Fatal Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            GC.KeepAlive(this); return;
        }

        //OK, the pointer now has a file we can write things into
        if ((0) < cfg_keys.Count)
        {
            do
            {
                string value_combo = cfg_values[i].ToString();
                string line = cfg_keys[i].ToString() + "=" + value_combo;
                sw.WriteLine(line);
                i++;
            }
            while ((i) < cfg_keys.Count);
        }

        sw.Close();
        GC.KeepAlive(this);
    }

    private string cfg_path;
    private string cfg_file;
    private ArrayList cfg_keys;
    private ArrayList cfg_values;
    private bool cfg_open_failed = false;

    private Point cfg_form_location;
    private Size cfg_form_size;
    Utils utils = new Utils();

    protected virtual void Dispose(bool disposing) { if (disposing) { DisposeManaged(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); GC.KeepAlive(this); }
}
