using System.Data;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Rows to insert into a table; the DataSet holds one table named as the target.
    /// </summary>
    public class InsertRequest
    {
        public string TableName { get; set; }
        public DataSet Data { get; set; }
        public int DeviceId { get; set; }
        public bool DisableTriggerChecks { get; set; }
    }
}
