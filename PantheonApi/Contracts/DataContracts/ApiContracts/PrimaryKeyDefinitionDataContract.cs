using System.Collections.Generic;
using PantheonSync.Common.Enumerations;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// A primary key definition in a form the XML serializer can write.
    /// </summary>
    public class PrimaryKeyDefinitionDataContract
    {
        public Dictionary<string, PrimaryKeyColumnDefinitionContract> Definition { get; set; }
        public PrimaryKeyType PrimaryKeyType { get; set; }
    }
}
