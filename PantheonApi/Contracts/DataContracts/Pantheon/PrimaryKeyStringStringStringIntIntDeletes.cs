namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringStringStringIntInt primary key.
    /// </summary>
    public class PrimaryKeyStringStringStringIntIntDeletes
    {
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public string Key3 { get; set; }
        public int Key4 { get; set; }
        public int Key5 { get; set; }
    }
}
