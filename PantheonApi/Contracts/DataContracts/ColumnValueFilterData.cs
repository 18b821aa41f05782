namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// Limits a table's rows to those whose column holds the value, for one document type. The
    /// value "accriteria" puts Criteria inside IN (...) instead.
    /// </summary>
    public class ColumnValueFilterData
    {
        public string SourceTableName { get; set; }
        public string SourceColumnName { get; set; }
        public string Value { get; set; }
        public string DocType { get; set; }
        public string Criteria { get; set; }
    }
}
