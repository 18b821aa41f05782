namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringStringStringString primary key.
    /// </summary>
    public class PrimaryKeyStringStringStringStringDeletes
    {
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public string Key3 { get; set; }
        public string Key4 { get; set; }
    }
}
