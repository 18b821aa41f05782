namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a String primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringChanges
    {
        public string OldKey1 { get; set; }
        public string NewKey1 { get; set; }
    }
}
