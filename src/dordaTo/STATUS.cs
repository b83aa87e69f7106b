using dordaTo;

namespace dordaTo
{
    /// <summary>
    /// PENDING is used for scripts when another script is currently busy and this script is next in line to take the reins
    /// PRE_IDLE is used as info to avoid duplicate idle requests because we need a slight pause to ensure all the scripts have been NONE/PENDING/IDLE
    /// IDLE is used to say this script does not need any attention at the moment
    /// </summary>
    public enum STATUS
    {
        /// <summary>
        /// NONE is 0 and the default. Values are implicit, so inserting a member renumbers every
        /// member after it.
        /// </summary>
        NONE,
        PENDING,
        /// <summary>
        /// PRE_IDLE sits between PENDING and IDLE, so numeric comparisons on order depend on this
        /// placement.
        /// </summary>
        PRE_IDLE,
        IDLE,
        INIT,
        START,
        BUSY,
        PASS,
        FAIL,
        RETRY,
        ABORT,
        // names StatusLog reads for the same states
        PASSED  = PASS,
        FAILED  = FAIL,
        RUNNING = BUSY
    }
}
