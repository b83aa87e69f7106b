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
    /// extension is a search pattern, e.g. "*", "*.cfg" or "2024_01_31*.log". Names are sorted. A
    /// missing folder gives an empty list, not null.
    /// </summary>
    public static string[] Filename_GetList(
        string path, 
        string extension, 
        FileKeepPath file_keep_path, 
        FileKeepExt file_keep_ext)
        {
        if (path == null || System.IO.Directory.Exists(path) == false) { return new string[0]; }

        string[] filename_list  = System.IO.Directory.GetFiles(path, extension);
        Array.Sort(filename_list, StringComparer.OrdinalIgnoreCase);

        int i; for (i = 0; i < filename_list.Length; i++) 
        {
        if (file_keep_path == FileKeepPath.NO) 
        { filename_list[i]      = System.IO.Path.GetFileName(filename_list[i]); }

        if (file_keep_ext == FileKeepExt.NO) 
        { 
        filename_list[i]        = System.IO.Path.Combine(
                                  System.IO.Path.GetDirectoryName(filename_list[i]), 
                                  System.IO.Path.GetFileNameWithoutExtension(filename_list[i])); }}

        return filename_list;
        }



    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Filename_Exists(string path_and_filename) { return System.IO.File.Exists(path_and_filename); }



    public static void Directory_Create(string path)
    {
    // Mono (MONO_IOMAP=all) maps "\" in file opens but not in a relative folder's creation, where
    // "C:\A\B\" would become one folder of that name: "\" is made this system's separator here.
    path                        = path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
    if (System.IO.Directory.Exists(path) == false) { System.IO.Directory.CreateDirectory(path); }
    }



    /// <summary>
    /// All the lines of a text file, or null when it is missing or cannot be read. The file is
    /// opened shared, so a file that is still open elsewhere (a log, a reader) can be read.
    /// </summary>
    public static System.Collections.ArrayList File_Text_ReadAll(string path_and_filename)
    {
    if (path_and_filename == null || System.IO.File.Exists(path_and_filename) == false) { return null; }

    var lines                   = new System.Collections.ArrayList();
    try
    {
    using (var stream = new FileStream(path_and_filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
    using (var reader = new StreamReader(stream))
    {
    string line;
    while ((line = reader.ReadLine()) != null) { lines.Add(line); }}}

    catch (IOException)                  { return null; }
    catch (UnauthorizedAccessException)  { return null; }

    return lines;
    }



    /// <summary>
    /// filespec may hold wildcards, so "PK12*.pdf" deletes every match in path. A missing folder
    /// deletes nothing.
    /// </summary>
    public static void File_Delete(
        string path, 
        string filespec)
        {
        if (System.IO.Directory.Exists(path) == false) { return; }

        foreach (string path_and_filename in System.IO.Directory.GetFiles(path, filespec)) 
        { System.IO.File.Delete(path_and_filename); }
        }



    /// <summary>
    /// Renames within the same folder. A file already holding new_filename is replaced.
    /// </summary>
    public static void File_Rename(
        string path, 
        string src_filename, 
        string new_filename)
        {
        string src_path_and_filename    = System.IO.Path.Combine(path, src_filename);
        string dest_path_and_filename   = System.IO.Path.Combine(path, new_filename);

        if (string.Compare(src_path_and_filename, dest_path_and_filename) == 0) { return; }

        if (System.IO.File.Exists(dest_path_and_filename)) { System.IO.File.Delete(dest_path_and_filename); }
        System.IO.File.Move(src_path_and_filename, dest_path_and_filename);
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



    /// <summary>
    /// A null dest_filename keeps the source name. The destination folder is created when missing
    /// and an existing file is overwritten. Returns false when the copy fails.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool File_Copy(
        string src_path, 
        string src_filename, 
        string dest_path, 
        string dest_filename)
        {
        if (dest_filename == null) { dest_filename = src_filename; }

        try
        {
        Directory_Create(dest_path);
        System.IO.File.Copy(
                   System.IO.Path.Combine(src_path, src_filename), 
                   System.IO.Path.Combine(dest_path, dest_filename), 
                   true); }

        catch (IOException)                  { return false; }
        catch (UnauthorizedAccessException)  { return false; }

        return true;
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



    /// <summary>
    /// True only when the file is a zip whose every entry reads back with a matching CRC. A
    /// missing, truncated or corrupted file gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public static bool Zip_CheckIntegrity(string path_and_filename)
    {
    if (System.IO.File.Exists(path_and_filename) == false) { return false; }

    try
    {
    if (Ionic.Zip.ZipFile.IsZipFile(path_and_filename) == false) { return false; }

    using (var zip_file = Ionic.Zip.ZipFile.Read(path_and_filename))
    {
    foreach (Ionic.Zip.ZipEntry entry in zip_file) 
    { if (entry.IsDirectory == false) { entry.Extract(System.IO.Stream.Null); }}}}

    catch (Exception) { return false; }    // ZipException, BadCrcException, IOException...

    return true;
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
