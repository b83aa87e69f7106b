/*
 * Describes an expanded module type by name, covered type numbers and parameter block count; the
 * constructor leaves idx at 0 and value_rules null.
 */
using System.Windows.Forms;

public class ImacExpandedModuleRules
{
    public int      idx;
    public string   mod_name;
    public int[]    type_nums;
    public int      parms_blks_qty;
    public Module_Value_Rules[] value_rules;


    public ImacExpandedModuleRules(string _mod_name, int[] _type_nums, int _parms_blks_qty)
    {
        mod_name        = _mod_name;
        type_nums       = _type_nums;
        parms_blks_qty  = _parms_blks_qty;
    }

} //End of ImacExpandedModuleRules
