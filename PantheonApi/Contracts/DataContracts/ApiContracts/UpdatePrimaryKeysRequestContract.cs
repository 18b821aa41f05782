using System;
using System.Data;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Rows whose key values change: the old values in the prefixed columns, the new ones in the key columns.
    /// </summary>
    public class UpdatePrimaryKeysRequestContract
    {
        public string TableName { get; set; }
        public int DeviceId { get; set; }
        public DataSet Data { get; set; }
        public PrimaryKeyDefinitionDataContract PrimaryKeyDefinition { get; set; }
        public DateTime From { get; set; }
    }
}
