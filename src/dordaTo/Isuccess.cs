namespace dordaTo
{
    /// <summary>
    /// Interface to simplify checking the response of an action that completes with pass/fail status
    /// </summary>
    public interface Isuccess
    {
        /// <summary>
        /// Will provide a true or false response. True if the passed in action was successful, and false for all else.
        /// </summary>
        bool success
        {
            // Both accessors are required, so every implementer must let the outcome be assigned
            // as well as read.
            get;
            set;
        }
    }
}
