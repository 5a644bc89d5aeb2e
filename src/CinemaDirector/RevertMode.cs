namespace CinemaDirector
{
    /// <summary>
    /// Determines how an object should be reverted after execution.
    /// </summary>
    public enum RevertMode
    {
        /// <summary>
        /// Revert to the initial object values.
        /// </summary>
        Revert,
        /// <summary>
        /// Do not revert, keep the current values.
        /// </summary>
        Finalize
    }

}
