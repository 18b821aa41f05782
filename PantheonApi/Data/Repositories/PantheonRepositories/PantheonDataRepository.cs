/*
 * Builds SQL text from the configured table and column names and runs it through a
 * DbConnectionFactory, opening a new connection for each call. Reads come either as a window of
 * rows by version column, paged with OFFSET and FETCH, or by key in batches; writes run one
 * statement per DataTable row inside a single transaction. Command values are bound as @p0, @p1
 * and on in the order CreateCommand receives them, so each statement's placeholders must match the
 * order of its value array.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;

namespace PantheonApi.Data.Repositories.PantheonRepositories
{
    /// <summary>
    /// Reads and writes the rows of the configured database in standard SQL. Table and column names
    /// come from the synchronization configuration; every value is a parameter.
    /// </summary>
    public class PantheonDataRepository : IPantheonDataRepository
    {
        /// <summary>
        /// Keys looked up in one statement, so the parameter count stays within every provider's limit.
        /// </summary>
        private const int KEYS_PER_STATEMENT = 400;

        private readonly DbConnectionFactory _connectionFactory;

        public PantheonDataRepository(AppConfig config)
        {
            _connectionFactory = new DbConnectionFactory(config);
        }

        public async Task<DataTable> GetDataAsync(string tableName, IEnumerable<string> selectColumnNames, string orderByColumnName,
            string versionColumnName, DateTimeOffset from, DateTimeOffset to, int skip, int take)
        {
            // The window is open at from and closed at to, so consecutive windows sharing a
            // boundary never return the same row twice; with skip 200 and take 100 the query
            // yields rows 201 to 300 of the ordering.
            var sql = $"SELECT {string.Join(", ", selectColumnNames)} FROM {tableName}" +
                      $" WHERE {versionColumnName} > @from AND {versionColumnName} <= @to" +
                      $" ORDER BY {orderByColumnName} OFFSET @skip ROWS FETCH NEXT @take ROWS ONLY";
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            using (var command = DbConnectionFactory.CreateCommand(connection, sql))
            {
                // Both bounds are bound as this process's local clock time with the offset
                // dropped, so the version column is compared in local time.
                DbConnectionFactory.AddParameter(command, "@from", from.LocalDateTime);
                DbConnectionFactory.AddParameter(command, "@to", to.LocalDateTime);
                DbConnectionFactory.AddParameter(command, "@skip", skip);
                DbConnectionFactory.AddParameter(command, "@take", take);
                return await LoadTableAsync(command, tableName);
            }
        }

        public async Task<DataTable> GetByPrimaryKeyAsync(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues, IEnumerable<string> selectColumnNames)
        {
            var keys = primaryKeyValues.ToList();
            var result = new DataTable(tableName);
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            {
                var offset = 0;
                do
                {
                    var values = new List<object>();
                    var conditions = new List<string>();
                    // Each key becomes a parenthesised AND of its columns, numbered on across
                    // keys: two keys on A and B give (A = @p0 AND B = @p1) OR (A = @p2 AND B =
                    // @p3).
                    foreach (var key in keys.Skip(offset).Take(KEYS_PER_STATEMENT))
                    {
                        conditions.Add("(" + string.Join(" AND ", key.Select(column =>
                        {
                            values.Add(column.Value);
                            return $"{column.Key} = @p{values.Count - 1}";
                        })) + ")");
                    }
                    var sql = $"SELECT {string.Join(", ", selectColumnNames)} FROM {tableName} WHERE " +
                              (conditions.Any() ? string.Join(" OR ", conditions) : "1 = 0");
                    using (var command = DbConnectionFactory.CreateCommand(connection, sql, values.ToArray()))
                    {
                        result.Merge(await LoadTableAsync(command, tableName));
                    }
                    // 900 keys run as three statements, at offsets 0, 400 and 800.
                    offset += KEYS_PER_STATEMENT;
                } while (offset < keys.Count);
            }
            return result;
        }

        public async Task<int> InsertAsync(int deviceId, string tableName, DataTable data, bool disableTriggerChecks)
        {
            var columns = data.Columns.Cast<DataColumn>().ToList();
            // Placeholders follow the DataTable's column order, the same order the row values are
            // taken in.
            var sql = $"INSERT INTO {tableName} ({string.Join(", ", columns.Select(c => c.ColumnName))})" +
                      $" VALUES ({string.Join(", ", columns.Select((c, i) => "@p" + i))})";
            return await ExecuteForEachRowAsync(data, sql, row => columns.Select(c => row[c]).ToArray());
        }

        public async Task<int> UpdateAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks)
        {
            var keyColumns = primaryKeyDefinition.Definition.Keys.ToList();
            var valueColumns = data.Columns.Cast<DataColumn>()
                .Where(c => !keyColumns.Contains(c.ColumnName, StringComparer.OrdinalIgnoreCase))
                .Select(c => c.ColumnName).ToList();
            // Value columns take the first placeholders and key columns the rest: columns Id,
            // Name, Price with key Id give SET Name = @p0, Price = @p1 WHERE Id = @p2.
            var sql = $"UPDATE {tableName} SET {string.Join(", ", valueColumns.Select((c, i) => $"{c} = @p{i}"))}" +
                      $" WHERE {string.Join(" AND ", keyColumns.Select((c, i) => $"{c} = @p{valueColumns.Count + i}"))}";
            // Every key column of the definition must exist in data, or the row lookup throws.
            return await ExecuteForEachRowAsync(data, sql, row => valueColumns.Concat(keyColumns).Select(c => row[c]).ToArray());
        }

        /// <summary>
        /// Runs the statement once for each row, all in one transaction; returns the rows affected.
        /// </summary>
        private async Task<int> ExecuteForEachRowAsync(DataTable data, string sql, Func<DataRow, object[]> rowValues)
        {
            var affected = 0;
            using (var connection = await _connectionFactory.OpenConnectionAsync())
            using (var transaction = connection.BeginTransaction())
            {
                foreach (DataRow row in data.Rows)
                {
                    using (var command = DbConnectionFactory.CreateCommand(connection, sql, rowValues(row)))
                    {
                        // The command must join the open transaction; if any row fails, Commit is
                        // skipped and disposing the transaction rolls every row back.
                        command.Transaction = transaction;
                        affected += await command.ExecuteNonQueryAsync();
                    }
                }
                transaction.Commit();
            }
            return affected;
        }

        private static async Task<DataTable> LoadTableAsync(DbCommand command, string tableName)
        {
            var table = new DataTable(tableName);
            using (var reader = await command.ExecuteReaderAsync())
            {
                // Load builds the columns from the reader's schema and reads all rows.
                table.Load(reader);
            }
            return table;
        }
    }
}
