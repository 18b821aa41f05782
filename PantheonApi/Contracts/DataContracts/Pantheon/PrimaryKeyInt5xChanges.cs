namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with an Int5x primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyInt5xChanges
    {
        public int OldKey1 { get; set; }
        public int OldKey2 { get; set; }
        public int OldKey3 { get; set; }
        public int OldKey4 { get; set; }
        public int OldKey5 { get; set; }
        public int NewKey1 { get; set; }
        public int NewKey2 { get; set; }
        public int NewKey3 { get; set; }
        public int NewKey4 { get; set; }
        public int NewKey5 { get; set; }
    }
}
