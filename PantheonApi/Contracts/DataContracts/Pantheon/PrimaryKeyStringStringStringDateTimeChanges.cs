using System;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// One key change of a table with a StringStringStringDateTime primary key: the old key values and the new ones.
    /// </summary>
    public class PrimaryKeyStringStringStringDateTimeChanges
    {
        public string OldKey1 { get; set; }
        public string OldKey2 { get; set; }
        public string OldKey3 { get; set; }
        public DateTime OldKey4 { get; set; }
        public string NewKey1 { get; set; }
        public string NewKey2 { get; set; }
        public string NewKey3 { get; set; }
        public DateTime NewKey4 { get; set; }
    }
}
