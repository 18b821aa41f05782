using System;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringStringStringDateTime primary key.
    /// </summary>
    public class PrimaryKeyStringStringStringDateTimeDeletes
    {
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public string Key3 { get; set; }
        public DateTime Key4 { get; set; }
    }
}
