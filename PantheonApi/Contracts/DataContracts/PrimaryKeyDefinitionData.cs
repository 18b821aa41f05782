using System.Collections.Generic;
using PantheonSync.Common.Enumerations;

namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// The primary key of a table: its columns by name, and the shape of the key.
    /// </summary>
    public class PrimaryKeyDefinitionData
    {
        public Dictionary<string, PrimaryKeyColumnDefinitionData> Definition { get; set; }
        public PrimaryKeyType PrimaryKeyType { get; set; }
    }
}
