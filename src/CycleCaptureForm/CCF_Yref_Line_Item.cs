/*
 * Holds one reference line setting: an enabled flag plus a name, a position and a colour kept as
 * text. Values_LoadFromStrings parses the flag. IsValid accepts a line only when it is enabled and
 * has both a name and a colour.
 */
using CycleCaptureForm;

namespace CycleCaptureForm
{
    public class CCF_Yref_Line_Item
    {
        public bool enabled;

        public string name;

        public string position;

        public string colour;

        public CCF_Yref_Line_Item()
        {
            this.enabled = false;
            this.name = "";
            this.position = "0.0";
            this.colour = "";
        }

        public void Values_LoadFromStrings(string _enabled, string _name, string _position, string _colour_str)
        {
            // TryParse accepts true or false in any case. Anything else, including null, leaves
            // the line disabled.
            if (!bool.TryParse(_enabled, out this.enabled))
            {
                this.enabled = false;
            }
            this.name = _name;
            this.position = _position;
            this.colour = _colour_str;
        }

        public bool IsValid()
        {
            if (this.enabled)
            {
                string empty = this.name;
                // Position is not checked, so any text passes here.
                if (empty != null && empty != "" && this.colour != "")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
