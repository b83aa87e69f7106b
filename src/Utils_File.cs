using System;
using System.IO;
using System.Windows.Forms;



public partial class Utils_File : IDisposable
{
    public Utils_File()
    { }



    public static string[] Filename_GetList(
        string path)
        {
        return Filename_GetList(
               path, 
               "*", 
               FileKeepPath.NO, 
               FileKeepExt.NO);
        }



    public static string[] Filename_GetList(
        string path, string extension)
        {
        return Filename_GetList(
               path, 
               extension, 
               FileKeepPath.NO, 
               FileKeepExt.NO);
        }



    public static string[] Filename_GetList(
        string path, 
        FileKeepPath file_keep_path, 
        FileKeepExt file_keep_ext)
        {
        return Filename_GetList(path, "*", file_keep_path, file_keep_ext);
        }



    /// <summary>
    /// The filename part is compared as given against names with their extensions removed.
    /// </summary>
    public static string Filename_GetExtension(string path_and_filename)
    {
    string extract_filename     = System.IO.Path.GetFileName(path_and_filename);
    string extract_path         = System.IO.Path.GetDirectoryName(path_and_filename);

    return Filename_GetExtension(extract_path, extract_filename);
    }




    /// <summary>
    /// Returns the extension, dot included, of the first file in path whose name without extension
    /// equals filename. For example, "log" finds "log.txt" and returns ".txt". The comparison is
    /// case-sensitive. Returns null if either argument is null or nothing matches.
    /// </summary>
    public static string Filename_GetExtension(
        string path, 
        string filename)
        {
        if (path != null && filename != null) 
        {
        var filename_list       = Filename_GetList(
                                  path, 
                                  "*", 
                                  FileKeepPath.NO, 
                                  FileKeepExt.YES);

        string rv = null;

        if (filename_list != null) 
        {
        int i; for (i = 0; i < filename_list.Length; i++) 

        {
        string this_filename    = System.IO.Path.GetFileNameWithoutExtension(filename_list[i]);

        if (0 == String.Compare(filename, this_filename)) 
        {  
        rv                      = System.IO.Path.GetExtension(filename_list[i]);
        break;  }}}

        return rv; }

        return null;
        }

	
	
    /// <summary>
    /// The bool is marshalled as a single byte for interop callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool File_Copy(
        string src_path, 
        string src_filename, 
        string dest_path)
        {
        return File_Copy(
               src_path, 
               src_filename, 
               dest_path, 
               null);
        }



    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool File_Copy(
        string src_path_and_filename,
        string dest_path)
        {
        string src_path         = System.IO.Path.GetDirectoryName(src_path_and_filename);
        string src_filename     = System.IO.Path.GetFileName(src_path_and_filename);

        return File_Copy(
               src_path, 
               src_filename, 
               dest_path, 
               null);
        }




    public static Ionic.Zip.ZipFile Zip_Create() { return new Ionic.Zip.ZipFile(); }



    /// <summary>
    /// A null path adds nothing. zip_file itself must not be null.
    /// </summary>
    public static void Zip_AddItem(
        Ionic.Zip.ZipFile zip_file, 
        string path)
        {
        if (path != null) { zip_file.AddItem(path); }
        }



    /// <summary>
    /// With a null path nothing is written and the archive stays in memory.
    /// </summary>
    public static void Zip_Save(
        Ionic.Zip.ZipFile zip_file, 
        string path_and_filename)
        {
        if (path_and_filename != null) { zip_file.Save(path_and_filename); }
        }




    #region Dispose Pattern

    


    protected virtual void Dispose(
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool disposing)
    {if (disposing) { Dispose_NATIVE(); }}



    #pragma warning disable 1591

    void Dispose_NATIVE() { }

    /// <summary>
    /// SuppressFinalize runs only after Dispose(true) has completed.
    /// </summary>
    public void Dispose() { Dispose(true);
    //Finializer do not need invoke again
    System.GC.SuppressFinalize(this); }

    #pragma warning restore 1591

    #endregion
}
