namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// The answer of the central API to a write.
    /// </summary>
    public class PantheonProcessingResponse
    {
        public int NumberOfRowsAffected { get; set; }
    }
}
