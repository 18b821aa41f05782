namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with an Int primary key.
    /// </summary>
    public class PrimaryKeyIntDeletes
    {
        public int Key1 { get; set; }
    }
}
