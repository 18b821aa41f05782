namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// Limits a table's rows to those referenced by rows of another table of the document type.
    /// </summary>
    public class ReferencedTableFilterData
    {
        public string SourceTableName { get; set; }
        public string SourceColumnName { get; set; }
        public string ReferencedTableName { get; set; }
        public string ReferencedTableColumnName { get; set; }
        public string DocTypeColumnName { get; set; }
    }
}
