namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// One column pair of a foreign key constraint: the referencing table and column, and the
    /// referenced table and column.
    /// </summary>
    public class ForeignKeyData
    {
        public string ForeignKeyConstraintName { get; set; }
        public string ForeignKeyTableName { get; set; }
        public string ForeignKeyColumnName { get; set; }
        public string PrimaryKeyTableName { get; set; }
        public string PrimaryKeyColumnName { get; set; }
    }
}
