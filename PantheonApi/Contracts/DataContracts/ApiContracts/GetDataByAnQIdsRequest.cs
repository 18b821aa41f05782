using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for the rows of a table with the given anQId values.
    /// </summary>
    public class GetDataByAnQIdsRequest
    {
        public string TableName { get; set; }
        public IEnumerable<string> SelectColumnNames { get; set; }
        public IEnumerable<int> AnQIds { get; set; }
    }
}
