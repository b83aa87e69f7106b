/*
 * Skips the first three bytes of a raw ID response, converts the rest to text and cuts it into
 * four 20-character controller version pages.
 */
using System;

public class IMM_Specials
{
    
    public string[] ctrl_ver_pages;
    Utils utils;
    string tmp_str;

    byte[] id17_raw;
    byte[] tmp_uc_array;


    public IMM_Specials(byte[] _id17_raw)
    {
        id17_raw = _id17_raw;

        // Initialise the utils object.
        utils = new Utils();

        // Get the controller Version.
        tmp_uc_array = new byte[id17_raw.Length-3];
        Array.Copy(id17_raw,3,tmp_uc_array,0,id17_raw.Length-3);
        tmp_str = Utils.Convert_ucArray_SysStr(tmp_uc_array);

        // Split into pages.
        ctrl_ver_pages = new string[4];
        // Page i starts at character 20*i, so the text needs at least 80 characters.
        for(int i=0,j=0; i<ctrl_ver_pages.Length; i++,j+=20)
        {
            ctrl_ver_pages[i] = tmp_str.Substring(j,20);
        }
        GC.KeepAlive(this);
    }

} // End of IMM_Specials.
