using PantheonSync.Common.Enumerations;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// Synchronization settings of one table, as the central API hands them to the till.
    /// </summary>
    public class TableSyncConfiguration
    {
        public string TableName { get; set; }
        /// <summary>
        /// Position of the table in the synchronization order.
        /// </summary>
        public int OrdinalCode { get; set; }
        /// <summary>
        /// Comma-separated names of the tables that must be synchronized first.
        /// </summary>
        public string Prerequisites { get; set; }
        /// <summary>
        /// Comma-separated names of the columns that are moved.
        /// </summary>
        public string TransferColumns { get; set; }
        public PrimaryKeyDefinitionData PrimaryKeyDefinition { get; set; }
        public SyncDirection SyncDirection { get; set; }
    }
}
