using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Enables and disables the GM4 form's controls by group. A control is enabled only while none of
/// the groups it belongs to is locked:
/// - ImacComms: locked while a job talks to the modules;
/// - SelectedModuleChanged: locked until a module has been selected;
/// - SensorCalSimulate: locked while the sensor tools show the module's own calibration.
/// </summary>
public class Gui_Manager
{
	List<Control> imac_comms_lockable;
	List<Control> selected_module_lockable;
	List<Control> sensor_cal_simulate_lockable;
	bool imac_comms_locked;
	bool selected_module_locked;
	bool sensor_cal_simulate_locked;

	public Gui_Manager()
	{
		imac_comms_lockable = new List<Control>();
		selected_module_lockable = new List<Control>();
		sensor_cal_simulate_lockable = new List<Control>();
		imac_comms_locked = false;
		// No module is selected when the form opens.
		selected_module_locked = true;
		sensor_cal_simulate_locked = false;
	}

	public void ImacCommsLockable_ControlsAdd(Control[] controls)
	{
		imac_comms_lockable.AddRange(controls);
		Controls_Update();
	}

	public void SelectedModuleChanged_ControlsAdd(Control[] controls)
	{
		selected_module_lockable.AddRange(controls);
		Controls_Update();
	}

	public void SensorCalSimulate_ControlsAdd(Control[] controls)
	{
		sensor_cal_simulate_lockable.AddRange(controls);
		Controls_Update();
	}

	/// <summary>
	/// true while a job runs, false when it has ended.
	/// </summary>
	public void ImacCommsStart_Lock(bool locked)
	{
		imac_comms_locked = locked;
		Controls_Update();
	}

	/// <summary>
	/// Called when the module selection changes; true means a module is now selected, which lifts
	/// the lock the group has held since the form opened.
	/// </summary>
	public void SelectedModuleChanged_Lock(bool module_selected)
	{
		selected_module_locked = !module_selected;
		Controls_Update();
	}

	public void SensorCalSimulate_Lock(bool locked)
	{
		sensor_cal_simulate_locked = locked;
		Controls_Update();
	}

	private void Controls_Update()
	{
		List<Control> all = new List<Control>(imac_comms_lockable);
		all.AddRange(selected_module_lockable);
		all.AddRange(sensor_cal_simulate_lockable);
		foreach (Control c in all)
		{
			bool locked = (imac_comms_locked && imac_comms_lockable.Contains(c))
					   || (selected_module_locked && selected_module_lockable.Contains(c))
					   || (sensor_cal_simulate_locked && sensor_cal_simulate_lockable.Contains(c));
			c.Enabled = !locked;
		}
	}
}
