/*
 * Holds a pressure unit and a gauge type, each as an enum value paired with its name string. The
 * constructors and the string setters keep each pair in step. Text that does not parse falls back
 * to bar or Absolute. The stored name is then rebuilt from the enum value rather than copied from
 * the input text.
 */
using System;

public class Esi_Config
{
    public ESI_PRESSURE_UNIT unit;
    public string unit_str;
    public ESI_GAUGE_TYPE gauge_type;
    public string gauge_type_str;

    public Esi_Config(ESI_PRESSURE_UNIT _unit, ESI_GAUGE_TYPE _gauge_type)
    {
        unit = _unit;
        unit_str = Unit_EnumToString(_unit);

        gauge_type = _gauge_type;
        gauge_type_str = GaugeType_EnumToString(_gauge_type);
    }

    public Esi_Config()
    {
        unit = ESI_PRESSURE_UNIT.bar;
        unit_str = Unit_EnumToString(ESI_PRESSURE_UNIT.bar);

        gauge_type = ESI_GAUGE_TYPE.Absolute;
        gauge_type_str = GaugeType_EnumToString(ESI_GAUGE_TYPE.Absolute);
    }

    public void Unit_SetFromString(string _unit_str)
    {
        // This TryParse overload is case-sensitive, so a name in the wrong case fails here and
        // falls back to bar.
        if(!Enum.TryParse( _unit_str, out unit))
        {
            unit = ESI_PRESSURE_UNIT.bar;
        }
        // Rebuilding the name from the parsed value makes unit_str match the enum's own spelling,
        // not the caller's text.
        unit_str = Unit_EnumToString(unit);
    }

    public void GaugeType_SetFromString(string _gauge_type_str)
    {
        if (!Enum.TryParse(_gauge_type_str, out gauge_type))
        {
            gauge_type = ESI_GAUGE_TYPE.Absolute;
        }
        gauge_type_str = GaugeType_EnumToString(gauge_type);
    }

    public string Unit_EnumToString(ESI_PRESSURE_UNIT _unit)
    {
        string unit_str = Enum.GetName(typeof(ESI_PRESSURE_UNIT), _unit);
        GC.KeepAlive(this);
        return unit_str;
    }

    public string GaugeType_EnumToString(ESI_GAUGE_TYPE _gauge_type)
    {
        string gauge_type_str = Enum.GetName(typeof(ESI_GAUGE_TYPE), _gauge_type);
        GC.KeepAlive(this);
        return gauge_type_str;
    }
}
