namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringIntInt primary key.
    /// </summary>
    public class PrimaryKeyStringIntIntDeletes
    {
        public string Key1 { get; set; }
        public int Key2 { get; set; }
        public int Key3 { get; set; }
    }
}
