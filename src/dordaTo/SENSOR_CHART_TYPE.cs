/*
 * Five chart kinds numbered 0 to 4, with ENUM_ITEMS_QTY equal to 5, their count.
 */
namespace dordaTo
{
    public enum SENSOR_CHART_TYPE
    {
        RAW_A,
        RAW_B,
        RAW_C,
        CALIBRATED,
        CHANGE_PER_MIN,
        ENUM_ITEMS_QTY
    }
}
