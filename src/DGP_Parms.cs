/*
 * Holds the values sent with a job, with one constructor per kind of request. Fields that the
 * chosen constructor does not set keep their default of zero. The DateTime constructor packs the
 * clock into four ints, each converted by Utils.Convert_Int_To_BCD, with the first value in the
 * upper byte and the second in the lower.
 */
using System;
using System.Runtime.InteropServices;

public class DGP_Parms
{
    public int basic;

    public DG_SHDN_ENABLE shdn_enable;
    public int sp_lo;
    public int sp_hi;

    public int year;
    public int day_month;
    public int hour_dow;
    public int sec_min;

    public DGP_Parms(DateTime date_time)
    {
        // The clock is advanced four seconds before any field is encoded, so all fields come from
        // the shifted time.
        date_time = date_time.AddSeconds(4);
        // Only years since 2000 are encoded, for example 2024 gives 24 shifted left by 8, and the
        // lower byte stays zero.
        year = Utils.Convert_Int_To_BCD(date_time.Year - 2000) << 8;

        day_month = Utils.Convert_Int_To_BCD(date_time.Day) << 8;
        int _tmp1;

        _tmp1 = Utils.Convert_Int_To_BCD(date_time.Month);
        day_month = day_month + _tmp1;
        hour_dow = Utils.Convert_Int_To_BCD(date_time.Hour) << 8;
        int _tmp2;

        // DayOfWeek counts Sunday as 0, so (d + 6) % 7 + 1 maps Monday to 1 and Sunday to 7; for
        // Sunday, (0 + 6) % 7 = 6, plus 1 gives 7.
        _tmp2 = Utils.Convert_Int_To_BCD((((int)date_time.DayOfWeek + 6) % 7)) + 1;

        hour_dow = hour_dow + _tmp2;
        sec_min = Utils.Convert_Int_To_BCD(date_time.Second) << 8;
        int _tmp3;

        _tmp3 = Utils.Convert_Int_To_BCD(date_time.Minute);
        sec_min = sec_min + _tmp3;
    }

    public DGP_Parms([MarshalAs(UnmanagedType.U1)] bool _shdn_enable, int _sp_lo, int _sp_hi)
    {
        shdn_enable = Utils.Convert_Bool_To_Enum<DG_SHDN_ENABLE>(_shdn_enable, DG_SHDN_ENABLE.TRUE, DG_SHDN_ENABLE.FALSE);
        sp_lo = _sp_lo;
        sp_hi = _sp_hi;
    }

    public DGP_Parms(int _sp_lo, int _sp_hi)
    {
        sp_lo = _sp_lo;
        sp_hi = _sp_hi;
    }

    public DGP_Parms(int _basic)
    {
        basic = _basic;
    }

    public DGP_Parms()
    {

    }

}
