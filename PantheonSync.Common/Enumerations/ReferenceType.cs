namespace PantheonSync.Common.Enumerations
{
    /// <summary>
    /// Type of reference
    /// </summary>
    public enum ReferenceType
    {
        /// <summary>
        /// The cyclic
        /// </summary>
        CYCLIC,
        /// <summary>
        /// The recursive
        /// </summary>
        RECURSIVE
    }
}
