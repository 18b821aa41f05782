namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Types of logs
    /// </summary>
    public enum LogTypeEnum
    {
        /// <summary>
        /// The general error
        /// </summary>
        GENERAL_ERROR,
        /// <summary>
        /// The SQL error
        /// </summary>
        SQL_ERROR,
        /// <summary>
        /// The incomplete data error
        /// </summary>
        INCOMPLETE_DATA_ERROR
    }
}
