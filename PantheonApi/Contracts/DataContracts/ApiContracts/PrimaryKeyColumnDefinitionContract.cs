using System.Data;

namespace PantheonApi.Contracts.DataContracts.ApiContracts
{
    /// <summary>
    /// One key column in a form the XML serializer can write; the .NET type goes by its full name.
    /// </summary>
    public class PrimaryKeyColumnDefinitionContract
    {
        public string ColumnName { get; set; }
        public int Length { get; set; }
        public SqlDbType SqlDbType { get; set; }
        public string TypeName { get; set; }
    }
}
