using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The synchronization settings of every table of a till.
    /// </summary>
    public class TablesSyncConfiguration
    {
        public List<TableSyncConfiguration> TablesConfiguration { get; set; }
    }
}
