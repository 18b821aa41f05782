namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a String primary key.
    /// </summary>
    public class PrimaryKeyStringDeletes
    {
        public string Key1 { get; set; }
    }
}
