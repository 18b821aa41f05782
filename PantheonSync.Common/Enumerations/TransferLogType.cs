namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Types of logs for transfer process
    /// </summary>
    public enum TransferLogType
    {
        /// <summary>
        /// General transfer error
        /// </summary>
        TRANSFER_ERROR,
        /// <summary>
        /// The row data loss
        /// </summary>
        ROW_DATA_LOSS,
        /// <summary>
        /// The primary key change overwrite
        /// </summary>
        PRIMARY_KEY_CHANGE_OVERWRITE,
        /// <summary>
        /// The information
        /// </summary>
        INFORMATION,
        /// <summary>
        /// The exception
        /// </summary>
        EXCEPTION,
        /// <summary>
        /// The warning
        /// </summary>
        WARNING,
        /// <summary>
        /// The delete and switch
        /// </summary>
        DELETE_AND_SWITCH,
        /// <summary>
        /// The double switch
        /// </summary>
        DOUBLE_SWITCH
    }
}
