namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Synchronization directions
    /// </summary>
    public enum SyncDirection
    {
        /// <summary>
        /// The two way
        /// </summary>
        TWO_WAY,
        /// <summary>
        /// The local to central
        /// </summary>
        LOCAL_TO_CENTRAL,
        /// <summary>
        /// The central to local
        /// </summary>
        CENTRAL_TO_LOCAL
    }

    /// <summary>
    /// Direction of data transfer
    /// </summary>
    public enum TransferDirection
    {
        /// <summary>
        /// The source to destination
        /// </summary>
        SOURCE_TO_DESTINATION,
        /// <summary>
        /// The destination to source
        /// </summary>
        DESTINATION_TO_SOURCE
    }
}
