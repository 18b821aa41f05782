namespace PantheonApi.Data.DbModels.Pantheon
{
    /// <summary>
    /// The hash of the cached database schema file of one database version.
    /// </summary>
    public class tPA_SyncDatabaseSchemaHash
    {
        public string acDatabaseSchemaHash { get; set; }
        public string acDatabaseVersion { get; set; }
    }
}
