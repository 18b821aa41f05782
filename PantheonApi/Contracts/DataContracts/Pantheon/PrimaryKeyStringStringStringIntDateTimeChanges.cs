using System;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a StringStringStringIntDateTime primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringStringStringIntDateTimeChanges
    {
        public string OldKey1 { get; set; }
        public string OldKey2 { get; set; }
        public string OldKey3 { get; set; }
        public int OldKey4 { get; set; }
        public DateTime OldKey5 { get; set; }
        public string NewKey1 { get; set; }
        public string NewKey2 { get; set; }
        public string NewKey3 { get; set; }
        public int NewKey4 { get; set; }
        public DateTime NewKey5 { get; set; }
    }
}
