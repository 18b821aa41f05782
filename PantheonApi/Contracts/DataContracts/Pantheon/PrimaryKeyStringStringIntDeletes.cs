namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringStringInt primary key.
    /// </summary>
    public class PrimaryKeyStringStringIntDeletes
    {
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public int Key3 { get; set; }
    }
}
