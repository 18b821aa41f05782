namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// Asks for the rows of one document type.
    /// </summary>
    public class AdHocRequest
    {
        public string acDocType { get; set; }
    }
}
