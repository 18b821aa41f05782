using System;
using System.Collections.Generic;
using System.Data;
using PantheonSync.Common.Enumerations;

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
