/*
 * Binds one selected sensor's data items, keeps running statistics on its three raw readings and
 * its calibration result, and owns five scrolling chart windows. Sensor_Select stores references
 * to the matching items from a supplied list. Stats_Update then reads those stored items, so a
 * sensor has to be selected first. Charts_Allocate builds the charts, and Chart_Update and
 * Chart_Gui_Show index into that list by chart type, so allocation has to come before either. Two
 * lookup tables give a sensor count and a calibration span per module type, with fallback
 * defaults, and disposing closes the chart forms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;

public class Sensor_Tools_Manager : IDisposable
{
	/// <summary>
	/// Sensor count per module type; any module type not listed here gets 1 from Sensor_Qty_Get.
	/// </summary>
	Dictionary<IMAC_MOD_TYPE, int> sensors_qty_by_module_type;
	/// <summary>
	/// Keyed by a (module type, sub type) pair. Tuple compares by value, so the new tuple built in
	/// Cal_Span_Get finds the matching entry.
	/// </summary>
	Dictionary<Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>, int> cal_span_by_module_type;

	public List<ChartForm> charts;
	public GM4_SENSOR_NUM sensor_selected;
	public GM4_Data_Item raw_a_gdi;
	public GM4_Data_Item raw_b_gdi;
	public GM4_Data_Item raw_c_gdi;
	public GM4_Data_Item cal_result_gdi;
	public GM4_Data_Item cal_zero_offset_gdi;
	public GM4_Data_Item cal_gradient_gdi;
	public GM4_Data_Item cal_intercept_gdi;
	public Sensor_Stats raw_a_stats;
	public Sensor_Stats raw_b_stats;
	public Sensor_Stats raw_c_stats;
	public Sensor_Stats cal_result_stats;
	/// <summary>
	/// Nothing in this class assigns this field; Stats_Update records whatever value it holds when
	/// called.
	/// </summary>
	public int cal_result;
	/// <summary>
	/// Starts empty, and every built prefix begins with "IGS", so the first Charts_Allocate call
	/// always finds a change and builds the charts.
	/// </summary>
	public string chart_name_prefix;

	public Sensor_Tools_Manager()
	{
		charts = new List<ChartForm>();
		chart_name_prefix = "";
		sensors_qty_by_module_type = new Dictionary<IMAC_MOD_TYPE, int> {
			{ IMAC_MOD_TYPE.PIM, 1 },
			{ IMAC_MOD_TYPE.TELLTALE, 5 },
		};
		cal_span_by_module_type = new Dictionary<Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>, int>
		{
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.ZERO), 3600 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_SP_40_BAR), 400 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_SP_10_BAR), 100 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_SP_FUTURE_3), 0 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_DP_250_PA), 2500 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_DP_1200_PA), 12000 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_DP_30_KPA), 30000 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_DP_100_KPA), 10000 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.PIM, IMAC_SUB_TYPE.PIM_DP_6_KPA), 6000 },
			{ new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(IMAC_MOD_TYPE.TELLTALE, IMAC_SUB_TYPE.ZERO), 1000 },
		};
		raw_a_stats = new Sensor_Stats();
		raw_b_stats = new Sensor_Stats();
		raw_c_stats = new Sensor_Stats();
		cal_result_stats = new Sensor_Stats();
	}
	/// <summary>
	/// Scans the whole list and keeps the last item whose parm_ref matches each role for the chosen
	/// sensor; NONE is handled like sensor ONE. A role with no match in the list keeps its earlier
	/// reference, which may belong to a previously selected sensor. A sensor value outside these
	/// cases changes nothing.
	/// </summary>
	public void Sensor_Select(GM4_SENSOR_NUM _sensor_selected, List<GM4_Data_Item> gm4_data_items)
	{
		sensor_selected = _sensor_selected;
		foreach (GM4_Data_Item gdi in gm4_data_items)
		{
			switch (sensor_selected)
			{
				case GM4_SENSOR_NUM.NONE:
				case GM4_SENSOR_NUM.ONE:
					switch (gdi.parm_ref)
					{
						case GM4_PARM_REF.S1_ZERO_OFFSET:
							cal_zero_offset_gdi = gdi;
							break;
						case GM4_PARM_REF.S1_GRADIENT:
							cal_gradient_gdi = gdi;
							break;
						case GM4_PARM_REF.S1_INTERCEPT:
							cal_intercept_gdi = gdi;
							break;
						case GM4_PARM_REF.S1_ADC_VAL_A:
							raw_a_gdi = gdi;
							break;
						case GM4_PARM_REF.S1_ADC_VAL_B:
							raw_b_gdi = gdi;
							break;
						case GM4_PARM_REF.S1_ADC_VAL_C:
							raw_c_gdi = gdi;
							break;
						case GM4_PARM_REF.S1_CAL_RESULT:
							cal_result_gdi = gdi;
							break;
					}
					break;
				case GM4_SENSOR_NUM.TWO:
					switch (gdi.parm_ref)
					{
						case GM4_PARM_REF.S2_ZERO_OFFSET:
							cal_zero_offset_gdi = gdi;
							break;
						case GM4_PARM_REF.S2_GRADIENT:
							cal_gradient_gdi = gdi;
							break;
						case GM4_PARM_REF.S2_INTERCEPT:
							cal_intercept_gdi = gdi;
							break;
						case GM4_PARM_REF.S2_ADC_VAL_A:
							raw_a_gdi = gdi;
							break;
						case GM4_PARM_REF.S2_ADC_VAL_B:
							raw_b_gdi = gdi;
							break;
						case GM4_PARM_REF.S2_ADC_VAL_C:
							raw_c_gdi = gdi;
							break;
						case GM4_PARM_REF.S2_CAL_RESULT:
							cal_result_gdi = gdi;
							break;
					}
					break;
				case GM4_SENSOR_NUM.THREE:
					switch (gdi.parm_ref)
					{
						case GM4_PARM_REF.S3_ZERO_OFFSET:
							cal_zero_offset_gdi = gdi;
							break;
						case GM4_PARM_REF.S3_GRADIENT:
							cal_gradient_gdi = gdi;
							break;
						case GM4_PARM_REF.S3_INTERCEPT:
							cal_intercept_gdi = gdi;
							break;
						case GM4_PARM_REF.S3_ADC_VAL_A:
							raw_a_gdi = gdi;
							break;
						case GM4_PARM_REF.S3_ADC_VAL_B:
							raw_b_gdi = gdi;
							break;
						case GM4_PARM_REF.S3_ADC_VAL_C:
							raw_c_gdi = gdi;
							break;
						case GM4_PARM_REF.S3_CAL_RESULT:
							cal_result_gdi = gdi;
							break;
					}
					break;
				case GM4_SENSOR_NUM.FOUR:
					switch (gdi.parm_ref)
					{
						case GM4_PARM_REF.S4_ZERO_OFFSET:
							cal_zero_offset_gdi = gdi;
							break;
						case GM4_PARM_REF.S4_GRADIENT:
							cal_gradient_gdi = gdi;
							break;
						case GM4_PARM_REF.S4_INTERCEPT:
							cal_intercept_gdi = gdi;
							break;
						case GM4_PARM_REF.S4_ADC_VAL_A:
							raw_a_gdi = gdi;
							break;
						case GM4_PARM_REF.S4_ADC_VAL_B:
							raw_b_gdi = gdi;
							break;
						case GM4_PARM_REF.S4_ADC_VAL_C:
							raw_c_gdi = gdi;
							break;
						case GM4_PARM_REF.S4_CAL_RESULT:
							cal_result_gdi = gdi;
							break;
					}
					break;
				case GM4_SENSOR_NUM.FIVE:
					switch (gdi.parm_ref)
					{
						case GM4_PARM_REF.S5_ZERO_OFFSET:
							cal_zero_offset_gdi = gdi;
							break;
						case GM4_PARM_REF.S5_GRADIENT:
							cal_gradient_gdi = gdi;
							break;
						case GM4_PARM_REF.S5_INTERCEPT:
							cal_intercept_gdi = gdi;
							break;
						case GM4_PARM_REF.S5_ADC_VAL_A:
							raw_a_gdi = gdi;
							break;
						case GM4_PARM_REF.S5_ADC_VAL_B:
							raw_b_gdi = gdi;
							break;
						case GM4_PARM_REF.S5_ADC_VAL_C:
							raw_c_gdi = gdi;
							break;
						case GM4_PARM_REF.S5_CAL_RESULT:
							cal_result_gdi = gdi;
							break;
					}
					break;
			}
		}
	}
	public void Charts_Allocate(Imac_Module_Item current_module)
	{
		// Example: a sub_type_name of "X" gives "IGS X"; an empty sub_type_name falls back to the
		// module name, giving "IGS " plus mod_name.
		string new_prefix = "IGS";
		if (current_module.sub_type_name != "")
		{
			new_prefix += (" " + current_module.sub_type_name);
		}
		else
		{
			new_prefix += (" " + current_module.mod_name);
		}
		// Charts are rebuilt only when the prefix changes, so repeated calls for the same module
		// keep the existing forms and their plotted samples.
		if (new_prefix != chart_name_prefix)
		{
			chart_name_prefix = new_prefix;
			// The old forms are disposed before the list is cleared, so their windows are closed
			// rather than dropped while still open.
			foreach (ChartForm cf in charts)
			{
				cf?.Dispose();
			}
			charts.Clear();
			// Builds one chart per index 0 to 4. Each index is cast to SENSOR_CHART_TYPE, and that
			// name titles the chart and names its series, which Chart_Update later looks up by the
			// same name.
			for (int i = 0; i < 5; i++)
			{
				string axis = ((SENSOR_CHART_TYPE)i).ToString();
				ChartForm cf = new ChartForm(chart_name_prefix + " " + axis);
				cf.X_Axis_Config("Sample Count", (float)0, (float)30, 15, 5, CF_X_AXIS_DATA_TYPE.NUMBER, DateTimeIntervalType.Number, CF_CHART_DIRECTION.RIGHT_TO_LEFT);
				cf.Y_Axis_Config(axis, AxisType.Primary, "{0}");
				string y_label_format = "{0:F0}";
				Color chartLineColour = Color.Red;
				cf.Series_Add(axis, CF_SERIES_MODE.SCROLL, SeriesChartType.FastLine, chartLineColour, ChartDashStyle.Solid, MarkerStyle.Circle, AxisType.Primary, CF_Y_ALLOW_AUTOSCALE.YES, y_label_format);
				charts.Add(cf);
			}
		}
	}
	public int Sensor_Qty_Get(IMAC_MOD_TYPE mod_type)
	{
		// Returns 1 for any module type missing from the table.
		if (sensors_qty_by_module_type.TryGetValue(mod_type, out int value) == true) { return value; }
		else { return 1; }
	}
	public int Cal_Span_Get(IMAC_MOD_TYPE mod_type, IMAC_SUB_TYPE sub_type)
	{
		// Example: (PIM, PIM_DP_100_KPA) returns 10000, while (TELLTALE, anything other than ZERO)
		// is not in the table and returns 0.
		if (cal_span_by_module_type.TryGetValue(new Tuple<IMAC_MOD_TYPE, IMAC_SUB_TYPE>(mod_type, sub_type), out int value) == true) { return value; }
		else { return 0; }
	}
	public void Chart_Update(SENSOR_CHART_TYPE sensor_chart_type, float value)
	{
		// Picks the chart by the enum's numeric value and the series by its name, matching how
		// Charts_Allocate built them. Before allocation the list is empty, and the List indexer
		// throws ArgumentOutOfRangeException.
		charts[(int)sensor_chart_type].Series_Scroller_Add_YValue(((SENSOR_CHART_TYPE)sensor_chart_type).ToString(), value);
	}
	public void Chart_Gui_Show(SENSOR_CHART_TYPE sensor_chart_type)
	{
		charts[(int)sensor_chart_type].Gui_Show();
	}
	public void Stats_Update()
	{
		// Adds one sample to each statistic per call, using the items bound by the latest
		// Sensor_Select together with the current cal_result.
		raw_a_stats.Add(raw_a_gdi.value_in_ui);
		raw_b_stats.Add(raw_b_gdi.value_in_ui);
		raw_c_stats.Add(raw_c_gdi.value_in_ui);
		cal_result_stats.Add(cal_result);
	}
	public void Stats_Reset()
	{
		raw_a_stats.Reset();
		raw_b_stats.Reset();
		raw_c_stats.Reset();
		cal_result_stats.Reset();
	}
	/// <summary>
	/// Only managed chart forms are released. The list itself is left populated, so calling Dispose
	/// again would dispose the same forms again.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			foreach (ChartForm cf in charts)
			{
				cf?.Dispose();
			}
		}
	}
	public void Dispose()
	{
		Dispose(true);
		// Because Dispose(true) has already released the forms, finalization is suppressed.
		GC.SuppressFinalize(this);
	}
}
