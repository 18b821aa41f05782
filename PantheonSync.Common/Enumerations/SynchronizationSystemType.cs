namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// The different synchronization types
    /// </summary>
    public enum SynchronizationSystemType
    {
        /// <summary>
        /// The ra
        /// </summary>
        RA,
        /// <summary>
        /// The pa
        /// </summary>
        PA
    }
}
