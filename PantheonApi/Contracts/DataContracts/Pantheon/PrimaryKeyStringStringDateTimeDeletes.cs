using System;

namespace PantheonApi.Contracts.DataContracts.Pantheon
{
    /// <summary>
    /// The key of one deleted row of a table with a StringStringDateTime primary key.
    /// </summary>
    public class PrimaryKeyStringStringDateTimeDeletes
    {
        public string Key1 { get; set; }
        public string Key2 { get; set; }
        public DateTime Key3 { get; set; }
    }
}
