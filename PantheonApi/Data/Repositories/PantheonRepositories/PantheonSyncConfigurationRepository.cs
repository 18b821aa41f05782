/*
 * Reads foreign key column pairs from the database catalog, and stores and reads the
 * synchronization's own bookkeeping rows: schema hashes per database version and the last
 * synchronization time per table and direction. All SQL goes through two private helpers,
 * ExecuteAsync and ScalarAsync, or through GetForeignKeysForDependencyLinks' own loop. Every
 * public call opens its own connection through the factory, so no connection or transaction is
 * kept between calls. The SQL refers to the passed values as @p0, @p1 and so on, in the order they
 * are passed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Data.DbModels.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using PantheonSync.Common.Enumerations;

namespace PantheonApi.Data.Repositories.PantheonRepositories
{
    /// <summary>
    /// Reads the local database's foreign keys from INFORMATION_SCHEMA and keeps the synchronization's
    /// own rows (schema hashes, last synchronization times) in the tables of sql/SyncTables.sql.
    /// </summary>
    public class PantheonSyncConfigurationRepository : IPantheonSyncConfigurationRepository
    {
        /// <summary>
        /// The join on ORDINAL_POSITION = POSITION_IN_UNIQUE_CONSTRAINT pairs the columns of a
        /// composite key in order. For a key (a, b) referencing (x, y) it gives a–x and b–y.
        /// Without it every referencing column would pair with every referenced column, giving four
        /// rows instead of two. Table names are compared through UPPER, so case does not matter.
        /// </summary>
        private const string FOREIGN_KEYS_QUERY =
            "SELECT rc.CONSTRAINT_NAME, fk.COLUMN_NAME, pk.COLUMN_NAME" +
            " FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS rc" +
            " JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE fk ON fk.CONSTRAINT_SCHEMA = rc.CONSTRAINT_SCHEMA AND fk.CONSTRAINT_NAME = rc.CONSTRAINT_NAME" +
            " JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE pk ON pk.CONSTRAINT_SCHEMA = rc.UNIQUE_CONSTRAINT_SCHEMA AND pk.CONSTRAINT_NAME = rc.UNIQUE_CONSTRAINT_NAME" +
            " AND pk.ORDINAL_POSITION = fk.POSITION_IN_UNIQUE_CONSTRAINT" +
            " WHERE UPPER(fk.TABLE_NAME) = UPPER(@p0) AND UPPER(pk.TABLE_NAME) = UPPER(@p1)" +
            " ORDER BY rc.CONSTRAINT_NAME, fk.ORDINAL_POSITION";

        private readonly DbConnectionFactory _connectionFactory;

        public PantheonSyncConfigurationRepository(AppConfig config)
        {
            _connectionFactory = new DbConnectionFactory(config);
        }

        /// <summary>
        /// Runs the query once per link on one shared connection. A link with no matching
        /// constraint adds nothing, and an empty link list gives an empty result. The table names
        /// in each result are copied from the link, not read from the catalog.
        /// </summary>
        public async Task<IEnumerable<ForeignKeyData>> GetForeignKeysForDependencyLinks(IEnumerable<DependencyLinkData> dependencyLinks)
        {
            var foreignKeys = new List<ForeignKeyData>();
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            {
                foreach (var link in dependencyLinks)
                {
                    using (var command = DbConnectionFactory.CreateCommand(connection, FOREIGN_KEYS_QUERY, link.SourceTableName, link.DestinationTableName))
                    using (var reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            foreignKeys.Add(new ForeignKeyData
                            {
                                ForeignKeyConstraintName = reader.GetString(0),
                                ForeignKeyTableName = link.SourceTableName,
                                ForeignKeyColumnName = reader.GetString(1),
                                PrimaryKeyTableName = link.DestinationTableName,
                                PrimaryKeyColumnName = reader.GetString(2)
                            });
                        }
                    }
                }
            }
            return foreignKeys;
        }

        public async Task<int> InsertDatabaseSchemaHash(tPA_SyncDatabaseSchemaHash schemaHash)
        {
            // The insert time is the local clock of this process, not of the database server.
            // GetDatabaseSchemaHash picks the newest row by this value.
            return await ExecuteAsync("INSERT INTO tPA_SyncDatabaseSchemaHash (acDatabaseSchemaHash, acDatabaseVersion, adTimeIns) VALUES (@p0, @p1, @p2)",
                schemaHash.acDatabaseSchemaHash, schemaHash.acDatabaseVersion, DateTime.Now);
        }

        public async Task<string> GetDatabaseVersion()
        {
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            {
                // The connection is opened only so the provider can report the server's version
                // string.
                return connection.ServerVersion;
            }
        }

        public async Task<string> GetDatabaseSchemaHash(string databaseVersion)
        {
            // Gives the most recently inserted hash for the version, or null when no row exists
            // for it.
            return (string)await ScalarAsync("SELECT acDatabaseSchemaHash FROM tPA_SyncDatabaseSchemaHash WHERE acDatabaseVersion = @p0" +
                                             " ORDER BY adTimeIns DESC OFFSET 0 ROWS FETCH NEXT 1 ROWS ONLY", databaseVersion);
        }

        public async Task<DateTime?> GetLastSynchronizationTime(string tableName, SyncDirection direction)
        {
            // The direction is stored by its enum name. Gives null both when no row exists and
            // when the stored time is NULL.
            return (DateTime?)await ScalarAsync("SELECT adLastSyncTime FROM tPA_SyncLastSyncTime WHERE acTableName = @p0 AND acSyncDirection = @p1",
                tableName, direction.ToString());
        }

        public async Task SaveLastSynchronizationTime(string tableName, SyncDirection direction, DateTime synchronizationTime)
        {
            // Upsert in two steps: when the update touches zero rows, the pair (table, direction)
            // has never been saved, so it is inserted instead.
            if (await ExecuteAsync("UPDATE tPA_SyncLastSyncTime SET adLastSyncTime = @p2 WHERE acTableName = @p0 AND acSyncDirection = @p1",
                    tableName, direction.ToString(), synchronizationTime) == 0)
            {
                await ExecuteAsync("INSERT INTO tPA_SyncLastSyncTime (acTableName, acSyncDirection, adLastSyncTime) VALUES (@p0, @p1, @p2)",
                    tableName, direction.ToString(), synchronizationTime);
            }
        }

        /// <summary>
        /// Returns the affected row count. SaveLastSynchronizationTime relies on this count to
        /// choose insert over update.
        /// </summary>
        private async Task<int> ExecuteAsync(string sql, params object[] values)
        {
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            using (var command = DbConnectionFactory.CreateCommand(connection, sql, values))
            {
                return await command.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// The first column of the first row, or null when there is none.
        /// </summary>
        private async Task<object> ScalarAsync(string sql, params object[] values)
        {
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            using (var command = DbConnectionFactory.CreateCommand(connection, sql, values))
            {
                // ExecuteScalar gives null when there is no row and DBNull for a NULL column. Both
                // are turned into null because casting DBNull to string or DateTime? in the
                // callers would throw.
                var value = await command.ExecuteScalarAsync();
                return value == DBNull.Value ? null : value;
            }
        }
    }
}
