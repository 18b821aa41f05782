using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// The keys of the rows to delete from a table.
    /// </summary>
    public class DeleteRequest
    {
        public string TableName { get; set; }
        public IEnumerable<PrimaryKeyData> PrimaryKeyValues { get; set; }
    }
}
