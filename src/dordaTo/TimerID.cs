/*
 * Ten timer identifiers whose names, _0 to _9, match their values 0 to 9.
 */
namespace dordaTo
{
    public enum TimerID
    {
        _0,
        _1,
        _2,
        _3,
        _4,
        _5,
        _6,
        _7,
        _8,
        _9
    }
}
