using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PantheonApi.Contracts;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Data.DbModels.Pantheon;
using PantheonSync.Common.Enumerations;

namespace PantheonApi.Data.Repositories.PantheonRepositories.Interfaces
{
    /// <summary>
    /// The local database's schema facts and the synchronization's own bookkeeping.
    /// </summary>
    public interface IPantheonSyncConfigurationRepository
    {
        /// <summary>
        /// Each foreign-key column pair from a link's source table to its destination table, under
        /// the link's own table names.
        /// </summary>
        Task<IEnumerable<ForeignKeyData>> GetForeignKeysForDependencyLinks(IEnumerable<DependencyLinkData> dependencyLinks);

        Task<int> InsertDatabaseSchemaHash(tPA_SyncDatabaseSchemaHash schemaHash);

        Task<string> GetDatabaseVersion();

        /// <summary>
        /// The newest hash stored for the version, or null.
        /// </summary>
        Task<string> GetDatabaseSchemaHash(string databaseVersion);

        /// <summary>
        /// The time up to which the table was last synchronized in the direction, or null.
        /// </summary>
        Task<DateTime?> GetLastSynchronizationTime(string tableName, SyncDirection direction);

        Task SaveLastSynchronizationTime(string tableName, SyncDirection direction, DateTime synchronizationTime);
    }
}
