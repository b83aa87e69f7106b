using System;

//
// This class is a container for objects associated with each module. 
// Summary information is semt to help the RTManager state machines. 
//

public class Module_Data
{
    public Int32 type_code;
    public string type_str;

    public bool online;
    public bool prev_online;
    public bool clash;
    public bool prev_clash;
    public bool chx_err;

    // constructor
    public Module_Data()
    {
        // prev_online and prev_clash keep their default false; type_str stays null.
        online = false;
        clash = false;
        chx_err = false;
    }  // END Module_Data()
}
