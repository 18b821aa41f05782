namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringInt primary key.
    /// </summary>
    public class PrimaryKeyStringIntDeletes
    {
        public string Key1 { get; set; }
        public int Key2 { get; set; }
    }
}
