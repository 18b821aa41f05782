using System;
using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for a page of a table's rows whose version lies within a time window, optionally filtered by a select query.
    /// </summary>
    public class GetDataRequest
    {
        public string TableName { get; set; }
        public string OrderByColumnName { get; set; }
        public IEnumerable<string> SelectColumnNames { get; set; }
        public string VersionColumnName { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public int Skip { get; set; }
        public int Take { get; set; }
        public SelectQueryData SelectQueryData { get; set; }
    }
}
