namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringString primary key.
    /// </summary>
    public class PrimaryKeyStringStringDeletes
    {
        public string Key1 { get; set; }
        public string Key2 { get; set; }
    }
}
