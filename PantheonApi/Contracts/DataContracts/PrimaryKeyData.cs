using System;
using System.Collections.Generic;

namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// The key of one row: each key column's name with its value.
    /// </summary>
    public class PrimaryKeyData : Dictionary<string, object>
    {
        public PrimaryKeyData() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
