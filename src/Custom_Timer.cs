/*
 * Runs a set of named callbacks on a Windows Forms timer, calling only the ones switched on by
 * name. Enable starts the timer when the first name is added, Disable stops it once none remain,
 * and each tick calls every dictionary entry whose key is enabled.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

public class Custom_Timer : Timer
{
    private string sender_class_name;
    public delegate void func_ptr();

    private Dictionary<string, func_ptr> functions;
    private HashSet<string> enabled_functions;
    public Custom_Timer(object sender, int _interval, Dictionary<string,func_ptr> _functions)
    {
        // If any step throws, such as GetType on a null sender, the finally block disposes the
        // half-built timer before the exception leaves.
        bool constructed = false;
        try
        {
            Type t = sender.GetType();
            sender_class_name = t.FullName;
            Interval = _interval;
            functions = _functions;
            enabled_functions= new HashSet<string>();
            Tick += Custom_Tick;
            constructed = true;
        }finally
        {
            if (!constructed)
                this.Dispose(true);
        }
    }
    public void Enable(string func_name)
    {
        bool last_is_no_enabled = false;
        // Start is called only when the set goes from empty to non-empty, and the set ignores
        // duplicate names.
        if (enabled_functions.Count == 0) last_is_no_enabled = true;

        enabled_functions.Add(func_name);
        if (last_is_no_enabled) { Start(); }
    }

    public void Disable(string func_name)
    {
        enabled_functions.Remove(func_name);
        if (enabled_functions.Count == 0) { Stop(); }
    }
    private void Custom_Tick(object sender, EventArgs e)
    {
        foreach (var item in functions)
        {
            // A name that is enabled but has no entry in the dictionary is never called.
            if(enabled_functions.Contains(item.Key))
                item.Value();
        }
        GC.KeepAlive(this);
    }
}
