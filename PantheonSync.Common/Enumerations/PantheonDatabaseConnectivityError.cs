namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Connectivity errors
    /// </summary>
    public enum PantheonDatabaseConnectivityError
    {
        /// <summary>
        /// The database unavailable
        /// </summary>
        DB_UNAVAILABLE,
        /// <summary>
        /// The user invalid
        /// </summary>
        USER_INVALID,
        /// <summary>
        /// The ok
        /// </summary>
        OK
    }
}
