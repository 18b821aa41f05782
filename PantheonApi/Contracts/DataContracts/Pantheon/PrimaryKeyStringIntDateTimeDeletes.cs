using System;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringIntDateTime primary key.
    /// </summary>
    public class PrimaryKeyStringIntDateTimeDeletes
    {
        public string Key1 { get; set; }
        public int Key2 { get; set; }
        public DateTime Key3 { get; set; }
    }
}
