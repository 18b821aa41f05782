namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Statuses for synchronization cycle
    /// </summary>
    public enum SyncCycleStatusEnum
    {
        /// <summary>
        /// The in progress
        /// </summary>
        IN_PROGRESS,
        /// <summary>
        /// The success
        /// </summary>
        SUCCESS,
        /// <summary>
        /// The partial success
        /// </summary>
        PARTIAL_SUCCESS,
        /// <summary>
        /// The failure
        /// </summary>
        FAILURE
    }
}
