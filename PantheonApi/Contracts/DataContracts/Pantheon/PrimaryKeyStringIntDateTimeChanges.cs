using System;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a StringIntDateTime primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringIntDateTimeChanges
    {
        public string OldKey1 { get; set; }
        public int OldKey2 { get; set; }
        public DateTime OldKey3 { get; set; }
        public string NewKey1 { get; set; }
        public int NewKey2 { get; set; }
        public DateTime NewKey3 { get; set; }
    }
}
