using System.Data;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Rows to update in a table, matched on the key columns of the definition.
    /// </summary>
    public class UpdateRequestContract
    {
        public string TableName { get; set; }
        public DataSet Data { get; set; }
        public int DeviceId { get; set; }
        public PrimaryKeyDefinitionDataContract PrimaryKeyDefinition { get; set; }
        public bool DisableTriggerChecks { get; set; }
    }
}
