namespace dordaTo
{
    /// <summary>
    /// Used to indicate if the control should be resized to fit the container it resides on or not.
    /// </summary>
    public enum UG_RESIZE_TO_FIT_CONTAINER
    {
        /// <summary>
        /// YES is 0, so an unset field of this type means resize to fit.
        /// </summary>
        YES,
        NO
    }
}
