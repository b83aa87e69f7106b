namespace dordaTo
{
    /// <summary>
    /// Each value is a single bit, so groups combine with bitwise OR. For example, DIGITS | NEG =
    /// 5.
    /// </summary>
    public enum KEY_GROUPS
    {
        NONE = 0,   // to fill the out-of-range zero index
        DIGITS = 1, // 1
        PERIOD = 2, // 2     
        NEG = 4,    // 4
        NAV = 8,    // 8
        EDIT = 16,  // 16

        // combined groups: the entry keys plus navigation and editing keys
        INTEGERS      = DIGITS | NAV | EDIT,          // 0-9 only
        NUMBER_ONLY   = DIGITS | NAV | EDIT,          // 0-9 only, no period
        NUMERIC_FIXED = DIGITS | PERIOD | NAV | EDIT, // fixed point, e.g. 4.000
    };
}
