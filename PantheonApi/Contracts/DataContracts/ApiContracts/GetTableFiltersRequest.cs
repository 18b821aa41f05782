namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for the row filters of a till.
    /// </summary>
    public class GetTableFiltersRequest
    {
        public int DeviceId { get; set; }
    }
}
