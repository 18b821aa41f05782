namespace PantheonApi.Contracts
{
    /// <summary>
    /// A dependency between two synchronized tables: the source table depends on the destination.
    /// </summary>
    public class DependencyLinkData
    {
        public string SourceTableName { get; set; }
        public string DestinationTableName { get; set; }
    }
}
