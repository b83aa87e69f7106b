/*
 * Holds an on/off flag and a sample count kept as text, both replaced together by Values_Load with
 * no checking.
 */
using System.Windows.Forms;

namespace CycleCaptureForm
{
	public class CCF_AveGraph
	{
		public bool enabled;

		public string samples;

		public CCF_AveGraph()
		{
			this.enabled = false;
			this.samples = "0";
		}

		public void Values_Load(bool _enabled, string _samples)
		{
			this.enabled = _enabled;
			this.samples = _samples;
		}
	}
}
