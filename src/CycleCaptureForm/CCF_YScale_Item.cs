/*
 * Holds one chart Y-axis scale setting: a scale type plus min, max and sample count kept as text.
 * Values_LoadFromStrings fills it, IsValid checks it, and the getters convert the text to numbers.
 * The getters call Convert with no guard, so a non-numeric string throws. Check IsValid first.
 */
using System;

namespace CycleCaptureForm
{
	public class CCF_YScale_Item
	{
		public CHART_SCALE_TYPE type;

		public string min;

		public string max;

		public string samples;

		public CCF_YScale_Item()
		{
			this.type = CHART_SCALE_TYPE.MANUAL;
			this.min = "0";
			this.max = "0";
			this.samples = "0";
		}

		public void Values_LoadFromStrings(string _type, string _min, string _max, string _samples)
		{
			// Matching ignores case. Any type other than manual or auto falls back to MANUAL.
			_type = _type.ToLower();
			this.type = CHART_SCALE_TYPE.MANUAL;
			if (_type == "manual")
			{
				this.type = CHART_SCALE_TYPE.MANUAL;
			}

			if (_type == "auto")
			{
				this.type = CHART_SCALE_TYPE.AUTO;
			}

			this.min = _min;
			this.max = _max;
			this.samples = _samples;
		}

		public bool IsValid()
		{
			switch (this.type)
			{
				case CHART_SCALE_TYPE.MANUAL:
				{
					// MANUAL needs both bounds present and min strictly below max. For example,
					// min 0 with max 10 passes, but 10 with 10 fails. A non-numeric bound throws
					// here instead of returning false.
					if (this.min != "" && this.max != "")
					{
						float float_min = System.Convert.ToSingle(this.min);
						if (float_min < System.Convert.ToSingle(this.max))
						{
							return true;
						}
					}

					break;
				}

				case CHART_SCALE_TYPE.AUTO:
				{
					// AUTO ignores max. Min must be zero or more and samples above zero, so min 0
					// with samples 50 passes.
					if (this.min != "" && System.Convert.ToSingle(this.min) >= 0f && this.samples != "" && System.Convert.ToSingle(this.samples) > 0f)
					{
						return true;
					}

					break;
				}

			}

			return false;
		}

		public float Min_GetFloat()
		{
			float fmin = System.Convert.ToSingle(this.min);
			return fmin;
		}

		public float Band_GetFloat()
		{
			float fmin = System.Convert.ToSingle(this.min);
			return fmin;
		}

		public float Max_GetFloat()
		{
			float fmax = System.Convert.ToSingle(this.max);
			return fmax;
		}

		public int Samples_GetInt()
		{
			int fsamples = System.Convert.ToInt32(this.samples);
			return fsamples;
		}
	}
}
