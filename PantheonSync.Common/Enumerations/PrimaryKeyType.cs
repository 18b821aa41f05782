namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Types of primary keys
    /// </summary>
    public enum PrimaryKeyType
    {
        /// <summary>
        /// The integer
        /// </summary>
        INT = 1000,
        /// <summary>
        /// The character
        /// </summary>
        CHAR = 1001,
        /// <summary>
        /// The character character
        /// </summary>
        CHAR_CHAR = 2000,
        /// <summary>
        /// The character integer
        /// </summary>
        CHAR_INT = 2001,
        /// <summary>
        /// The character character character
        /// </summary>
        CHAR_CHAR_CHAR = 3000,
        /// <summary>
        /// The character character date time
        /// </summary>
        CHAR_CHAR_DATETIME = 3001,
        /// <summary>
        /// The character character integer
        /// </summary>
        CHAR_CHAR_INT = 3002,
        /// <summary>
        /// The character integer integer
        /// </summary>
        CHAR_INT_INT = 3003,
        /// <summary>
        /// The character integer date time
        /// </summary>
        CHAR_INT_DATETIME = 3004,
        /// <summary>
        /// The character character character character
        /// </summary>
        CHAR_CHAR_CHAR_CHAR = 4000,
        /// <summary>
        /// The character character character date time
        /// </summary>
        CHAR_CHAR_CHAR_DATETIME = 4001,
        /// <summary>
        /// The character integer integer integer
        /// </summary>
        CHAR_INT_INT_INT = 4002,
        /// <summary>
        /// The character character character integer integer
        /// </summary>
        CHAR_CHAR_CHAR_INT_INT = 5000,
        /// <summary>
        /// The character character character integer date time
        /// </summary>
        CHAR_CHAR_CHAR_INT_DATETIME = 5001,
        /// <summary>
        /// The integer integer integer integer integer
        /// </summary>
        INT_INT_INT_INT_INT = 5002
    }
}
