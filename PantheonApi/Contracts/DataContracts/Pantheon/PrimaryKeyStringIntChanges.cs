namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a StringInt primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringIntChanges
    {
        public string OldKey1 { get; set; }
        public int OldKey2 { get; set; }
        public string NewKey1 { get; set; }
        public int NewKey2 { get; set; }
    }
}
