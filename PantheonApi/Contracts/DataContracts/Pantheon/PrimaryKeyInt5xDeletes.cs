namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with an Int5x primary key.
    /// </summary>
    public class PrimaryKeyInt5xDeletes
    {
        public int Key1 { get; set; }
        public int Key2 { get; set; }
        public int Key3 { get; set; }
        public int Key4 { get; set; }
        public int Key5 { get; set; }
    }
}
