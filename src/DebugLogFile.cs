/*
 * Appends timestamped lines to a per-day text log under the local application data folder, and
 * writes nothing while disabled. Add opens the stream on its first entry and opens a new
 * date-prefixed file when the day of year changes. CloseLogFile releases the stream, and Dispose
 * calls it. DeleteAllFiles removes the whole log folder.
 */
using System.IO;
using System;
using System.Windows.Forms;

public class DebugLogFile : IDisposable
{
    Utils utils = new Utils();
    string filename_basic;
    string filename_with_date_prefix;
    bool enabled;
    StreamWriter file_stream;
    /// <summary>
    /// Holds the time the current file was opened; Add compares only its DayOfYear with the current
    /// time to decide whether to open a new file.
    /// </summary>
    DateTime date_prev;

    public DebugLogFile(string filename, bool enabled)
    {
        this.enabled = enabled;
        this.filename_basic = filename;
        this.file_stream = null;
        DateTime d_now = DateTime.Now;
        this.date_prev = d_now;

        // The banner goes through Add, so an enabled log opens today's file during construction,
        // and a disabled one never opens a file.
        Add("---------------------------------------------");
        Add("LOG INSTANCE STARTED");
        Add("---------------------------------------------");
    }


    private void DisposeManaged()
    {
        CloseLogFile(); if (utils != null) { utils.Dispose(); }
        GC.KeepAlive(this);
    }



    public void Add(string entry)
    {
        if (enabled == true)
        {
            //protect multi-thread FILE access
            lock (this)
            {
                DateTime d_now = DateTime.Now;

                //IF any change in date we want a new file, so create one on first entry to this to be used to the next call to this
                if (d_now.DayOfYear != date_prev.DayOfYear || file_stream == null)
                {
                    string path = Logs_Path_Get();
                    filename_with_date_prefix = d_now.ToString("yyyy_MM_dd - ") + filename_basic;
                    if (file_stream != null) file_stream.Close();
                    file_stream = utils.File_Text_CreateStreamWriter(path, filename_with_date_prefix, "log", true);
                    // AutoFlush and the Flush below send each line to the file as soon as it is
                    // written.
                    file_stream.AutoFlush = true;
                    date_prev = d_now;
                }

                //have to protect access to the file
                lock (file_stream)
                {
                    if (file_stream != null)
                    {
                        file_stream.WriteLine(d_now.ToString("HH:mm:ss - ") + entry);
                        file_stream.Flush();
                    }
                }
            }
        }

        GC.KeepAlive(this);
    }

    public void CloseLogFile()
    {
        if (file_stream != null)
        {
            file_stream.Flush();
            file_stream.Close();
            if (file_stream != null) ((IDisposable)file_stream).Dispose();
            // Setting the field to null lets the next Add open a new file instead of writing to a
            // closed stream.
            file_stream = null;
        }
    }

    public void DeleteAllFiles()
    {
        if (Directory.Exists(Logs_Path_Get()) == true)
        {
            // The recursive delete removes the folder and everything in it; a failure shows a
            // message box instead of throwing.
            try { Directory.Delete(Logs_Path_Get(), true); }
            catch (Exception Er)
            {
                var er_msg = "Unable to delete all log files. Access denied to one or more files";
                System.Windows.Forms.MessageBox.Show(Er.Message, er_msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        GC.KeepAlive(this); return;
    }


    public string Logs_Path_Get()
    {
        // This is the same base folder that ConfigFile uses, with DebugLogs in place of Config.
        string path = Path.Combine((Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\Priledor\dordaTo\"), @"DebugLogs\");
        GC.KeepAlive(this);
        return path;
    }

    public string Logs_Filename_Get()
    {
        return filename_with_date_prefix;
    }

    protected virtual void Dispose(bool disposing) { if (disposing) { DisposeManaged(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); GC.KeepAlive(this); }
}
