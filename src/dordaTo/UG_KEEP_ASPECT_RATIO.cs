namespace dordaTo
{
    /// <summary>
    /// Used to indicate if the control should maintain aspect ratio or not 
    /// </summary> 
    public enum UG_KEEP_ASPECT_RATIO
    {
        /// <summary>
        /// YES is 0, so an unset field of this type means keep the aspect ratio.
        /// </summary>
        YES,
        NO
    }
}
