/// <summary>
/// One action for one hardware/firmware version pair of a module type. A version that needs several
/// actions is listed once per action.
/// </summary>
public class ImacModuleType_Version
{
	public int hw_ver;
	public int fw_ver;
	public ImacModule_Version_Action action;

	public ImacModuleType_Version(int _hw_ver, int _fw_ver, ImacModule_Version_Action _action)
	{
		hw_ver = _hw_ver;
		fw_ver = _fw_ver;
		action = _action;
	}
}
