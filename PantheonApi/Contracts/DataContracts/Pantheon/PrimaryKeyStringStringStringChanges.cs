namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a StringStringString primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringStringStringChanges
    {
        public string OldKey1 { get; set; }
        public string OldKey2 { get; set; }
        public string OldKey3 { get; set; }
        public string NewKey1 { get; set; }
        public string NewKey2 { get; set; }
        public string NewKey3 { get; set; }
    }
}
