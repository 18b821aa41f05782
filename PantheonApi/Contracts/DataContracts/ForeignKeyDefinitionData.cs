namespace PantheonApi.Contracts.DataContracts
{
    /// <summary>
    /// A foreign key of a table, as the graph node keeps it.
    /// </summary>
    public class ForeignKeyDefinitionData
    {
    }
}
