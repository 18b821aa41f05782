using System;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for a table's key changes or deletes within a time window.
    /// </summary>
    public class GetPrimaryKeyModificationsRequest
    {
        public string TableName { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
