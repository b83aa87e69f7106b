//  ***************************************************
//  Class Sort_ModuleData_Ctrl
//  ===============================
//
// -   Holds the control elements for setting up a module data sort.


public class Sort_ModuleData_Ctrl
{
    public  IMM_SORTBY_OPTION    sort_option;
    public  IMM_MODULEDATA_VALUEID[]  value_id;
    public  IMM_SORT_ALGO[]     sort_algo;
    public  string              sort_name;


    // Constructor
    public Sort_ModuleData_Ctrl(IMM_SORTBY_OPTION _sort_option, IMM_MODULEDATA_VALUEID[] _value_id, IMM_SORT_ALGO[] _sort_algo, string _sort_name)
    {
        sort_option = _sort_option;
        // The arrays are stored by reference, so later changes by the caller show through here.
        value_id    = _value_id;
        sort_algo   = _sort_algo;
        sort_name   = _sort_name;
    }
}
