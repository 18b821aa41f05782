using System;
using System.Data;

namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// One column of a primary key.
    /// </summary>
    public class PrimaryKeyColumnDefinitionData
    {
        public string ColumnName { get; set; }
        public int Length { get; set; }
        public SqlDbType SqlDbType { get; set; }
        /// <summary>
        /// The .NET type of the column's values.
        /// </summary>
        public Type Type { get; set; }
    }
}
