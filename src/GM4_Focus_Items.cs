using System;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The GM4 form's focus check boxes (sensors 1 to 5, all sensors, RG measure, diagnostics) and the
/// parameters and data registers they put in focus. A continuous focused read reads only these.
/// Every change of a box rebuilds the lists and calls back the parent.
/// </summary>
public class GM4_Focus_Items
{
	public CallBackEvent1         callback_to_parent;
	public List<GM4_PARM_REF>     parms_in_focus;
	public List<GM4_DATAREG_REF>  dataregs_in_focus;

	CheckBox[] sensor_check_boxes;
	CheckBox   sensors_all_check_box;
	CheckBox   rg_measure_check_box;
	CheckBox   diags_check_box;
	bool       lists_update_suspended;

	// The measured values of sensors 1 to 5 (index 0 is sensor 1).
	static readonly GM4_PARM_REF[][] sensor_parms = new GM4_PARM_REF[][]
	{
		new GM4_PARM_REF[] { GM4_PARM_REF.S1_ADC_VAL_A, GM4_PARM_REF.S1_ADC_VAL_B, GM4_PARM_REF.S1_ADC_VAL_C, GM4_PARM_REF.S1_CAL_RESULT },
		new GM4_PARM_REF[] { GM4_PARM_REF.S2_ADC_VAL_A, GM4_PARM_REF.S2_ADC_VAL_B, GM4_PARM_REF.S2_ADC_VAL_C, GM4_PARM_REF.S2_CAL_RESULT },
		new GM4_PARM_REF[] { GM4_PARM_REF.S3_ADC_VAL_A, GM4_PARM_REF.S3_ADC_VAL_B, GM4_PARM_REF.S3_ADC_VAL_C, GM4_PARM_REF.S3_CAL_RESULT },
		new GM4_PARM_REF[] { GM4_PARM_REF.S4_ADC_VAL_A, GM4_PARM_REF.S4_ADC_VAL_B, GM4_PARM_REF.S4_ADC_VAL_C, GM4_PARM_REF.S4_CAL_RESULT },
		new GM4_PARM_REF[] { GM4_PARM_REF.S5_ADC_VAL_A, GM4_PARM_REF.S5_ADC_VAL_B, GM4_PARM_REF.S5_ADC_VAL_C, GM4_PARM_REF.S5_CAL_RESULT },
	};

	public GM4_Focus_Items()
	{
		callback_to_parent = new CallBackEvent1();
		parms_in_focus = new List<GM4_PARM_REF>();
		dataregs_in_focus = new List<GM4_DATAREG_REF>();
		sensor_check_boxes = new CheckBox[0];
		lists_update_suspended = false;
	}

	public void Sensors_1_to_5_Handles_Get(CheckBox[] handles)
	{
		sensor_check_boxes = handles;
		foreach (CheckBox cb in sensor_check_boxes)
		{
			cb.CheckedChanged += new EventHandler(Any_CheckBox_CheckedChanged);
		}
	}

	public void Sensors_all_Handle_Get(CheckBox handle)
	{
		sensors_all_check_box = handle;
		sensors_all_check_box.CheckedChanged += new EventHandler(SensorsAll_CheckBox_CheckedChanged);
	}

	public void Other_Live_Handles_Get(CheckBox rg_measure_handle, CheckBox diags_handle)
	{
		rg_measure_check_box = rg_measure_handle;
		diags_check_box = diags_handle;
		rg_measure_check_box.CheckedChanged += new EventHandler(Any_CheckBox_CheckedChanged);
		diags_check_box.CheckedChanged += new EventHandler(Any_CheckBox_CheckedChanged);
	}

	/// <summary>
	/// The lowest numbered sensor in focus, or NONE.
	/// </summary>
	public GM4_SENSOR_NUM First_Sensor_In_Focus()
	{
		for (int i = 0; i < sensor_check_boxes.Length; i++)
		{
			if (Sensor_Is_In_Focus((GM4_SENSOR_NUM)(i + 1)))
			{
				return (GM4_SENSOR_NUM)(i + 1);
			}
		}
		return GM4_SENSOR_NUM.NONE;
	}

	public bool Sensor_Is_In_Focus(GM4_SENSOR_NUM sensor_num)
	{
		int i = (int)sensor_num - 1;
		return (i >= 0) && (i < sensor_check_boxes.Length) && sensor_check_boxes[i].Checked;
	}

	/// <summary>
	/// A module with fewer sensors than five gets the boxes of the missing ones cleared and
	/// disabled; the others are enabled again.
	/// </summary>
	public void Disable_Unsupported_Sensors(int sensors_qty)
	{
		lists_update_suspended = true;
		for (int i = 0; i < sensor_check_boxes.Length; i++)
		{
			if (i < sensors_qty)
			{
				sensor_check_boxes[i].Enabled = true;
			}
			else
			{
				sensor_check_boxes[i].Checked = false;
				sensor_check_boxes[i].Enabled = false;
			}
		}
		lists_update_suspended = false;
		Focus_Lists_Update();
	}

	private void Any_CheckBox_CheckedChanged(object sender, EventArgs e)
	{
		if (lists_update_suspended == false)
		{
			Focus_Lists_Update();
		}
	}

	private void SensorsAll_CheckBox_CheckedChanged(object sender, EventArgs e)
	{
		// Every enabled sensor box follows the "all" box; the lists are rebuilt once at the end.
		lists_update_suspended = true;
		foreach (CheckBox cb in sensor_check_boxes)
		{
			if (cb.Enabled)
			{
				cb.Checked = sensors_all_check_box.Checked;
			}
		}
		lists_update_suspended = false;
		Focus_Lists_Update();
	}

	private void Focus_Lists_Update()
	{
		parms_in_focus.Clear();
		dataregs_in_focus.Clear();

		for (int i = 0; i < sensor_check_boxes.Length && i < sensor_parms.Length; i++)
		{
			if (Sensor_Is_In_Focus((GM4_SENSOR_NUM)(i + 1)))
			{
				parms_in_focus.AddRange(sensor_parms[i]);
				// A PIM's data register carries the pressure of its one sensor.
				if (i == 0)
				{
					dataregs_in_focus.Add(GM4_DATAREG_REF.PIM_REG1);
				}
			}
		}
		if (rg_measure_check_box != null && rg_measure_check_box.Checked)
		{
			parms_in_focus.Add(GM4_PARM_REF.RG_MEASURE);
		}
		if (diags_check_box != null && diags_check_box.Checked)
		{
			parms_in_focus.AddRange(new GM4_PARM_REF[] { GM4_PARM_REF.HARD_FAULT_FLAGS, GM4_PARM_REF.SOFT_FAULT_FLAGS,
														 GM4_PARM_REF.MSP430_TEMPERATURE, GM4_PARM_REF.LINE_VOLTAGE });
		}

		callback_to_parent.raise_EventHandler(null);
	}
}
