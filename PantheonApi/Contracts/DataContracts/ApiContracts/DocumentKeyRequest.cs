using System.Data;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// A document's rows, one DataSet table for each of the comma-separated table names.
    /// </summary>
    public class DocumentKeyRequest
    {
        public int DeviceId { get; set; }
        public string TableNames { get; set; }
        public DataSet DataSet { get; set; }
    }
}
