namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Process action
    /// </summary>
    public enum SyncProcessAction
    {
        /// <summary>
        /// The regular transfer
        /// </summary>
        REGULAR_TRANSFER,
        /// <summary>
        /// The cyclic reference transfer
        /// </summary>
        CYCLIC_REF_TRANSFER,
        /// <summary>
        /// The recursive reference transfer
        /// </summary>
        RECURSIVE_REF_TRANSFER
    }
}
