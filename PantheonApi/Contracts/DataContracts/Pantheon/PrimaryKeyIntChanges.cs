namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with an Int primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyIntChanges
    {
        public int OldKey1 { get; set; }
        public int NewKey1 { get; set; }
    }
}
