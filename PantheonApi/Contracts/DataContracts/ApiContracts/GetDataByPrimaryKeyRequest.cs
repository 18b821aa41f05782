using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for the rows of a table with the given keys.
    /// </summary>
    public class GetDataByPrimaryKeyRequest
    {
        public string TableName { get; set; }
        public IEnumerable<string> SelectColumnNames { get; set; }
        public IEnumerable<PrimaryKeyData> PrimaryKeyValues { get; set; }
    }
}
