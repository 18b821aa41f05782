namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Action types.
    /// </summary>
    public enum SynchronizationActionType
    {
        /// <summary>
        /// The get all action.
        /// </summary>
        GET,
        /// <summary>
        /// The get data by provided primary key codes (codes only selection).
        /// </summary>
        GET_BY_CODES,
        /// <summary>
        /// The transfer
        /// </summary>
        TRANSFER
    }
}
