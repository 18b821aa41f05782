namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a StringIntInt primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringIntIntChanges
    {
        public string OldKey1 { get; set; }
        public int OldKey2 { get; set; }
        public int OldKey3 { get; set; }
        public string NewKey1 { get; set; }
        public int NewKey2 { get; set; }
        public int NewKey3 { get; set; }
    }
}
