/*
 * Moves one table's changed rows between the till's and the central database for a single time
 * window. TransferChangesAsync reads the source page by page, central rows through the select
 * query when moving to the till and plain local rows otherwise, and hands each non-empty page to
 * WriteAsync. WriteAsync asks the destination which keys it already holds and splits the page into
 * inserts and updates on that answer. KeyText gives the comparable key text that both sides of
 * that test use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using PantheonApi.Managers.Pantheon.Interfaces;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;

namespace PantheonApi.Managers.Pantheon.Services
{
    /// <summary>
    /// Moves a table's changed rows in batches, ordered by the key: rows whose key the destination
    /// holds are updated, the rest inserted.
    /// </summary>
    public class RegularTableChangesService : IRegularTableChangesService
    {
        private readonly int _deviceId;
        private readonly IPantheonDataRepository _localRepository;
        private readonly IPantheonRemoteDataRepository _centralRepository;

        public RegularTableChangesService(AppConfig config, IPantheonDataRepository localRepository, IPantheonRemoteDataRepository centralRepository)
        {
            _deviceId = config.LocalDeviceId;
            _localRepository = localRepository;
            _centralRepository = centralRepository;
        }

        public async Task<int> TransferChangesAsync(TableSyncConfiguration table, SyncDirection direction, SelectQueryData selectQueryData, DateTime from, DateTime to)
        {
            // Blank entries are dropped, so "a, b," gives [a, b]; the same list selects the
            // columns on either side.
            var columns = table.TransferColumns.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
            var keyColumns = table.PrimaryKeyDefinition.Definition.Keys.ToList();
            // Paging by skip needs a fixed order, so pages are ordered by every key column, e.g.
            // "anId, acCode".
            var orderBy = string.Join(", ", keyColumns);
            // Every direction other than CENTRAL_TO_LOCAL reads local rows and writes central
            // ones.
            var toLocal = direction == SyncDirection.CENTRAL_TO_LOCAL;
            var batchSize = DefaultSynchronizationValues.TRANSFER_BATCH_SIZE;
            var moved = 0;
            // The loop ends only when a page comes back short. If the batch size were 500, 1200
            // changed rows would be read at skip 0, 500 and 1000 as 500, 500 and 200 rows, and the
            // 200 would end the loop; exactly 1000 rows would cost one more, empty read.
            for (var skip = 0; ; skip += batchSize)
            {
                var rows = toLocal
                    ? await _centralRepository.GetDataAsync_WithSelectQuery(table.TableName, columns, orderBy,
                        DefaultSynchronizationValues.ROW_VERSION_COLUMN_NAME, from, to, skip, batchSize, selectQueryData)
                    : await _localRepository.GetDataAsync(table.TableName, columns, orderBy,
                        DefaultSynchronizationValues.ROW_VERSION_COLUMN_NAME, from, to, skip, batchSize);
                if (rows.Rows.Count > 0)
                    moved += await WriteAsync(toLocal ? _localRepository : _centralRepository, table, keyColumns, rows);
                if (rows.Rows.Count < batchSize)
                    return moved;
            }
        }

        /// <summary>
        /// Updates the rows whose key the destination holds and inserts the others. The rows go in
        /// new tables, as the client adds each to a DataSet of its own.
        /// </summary>
        private async Task<int> WriteAsync(IPantheonDataRepository destination, TableSyncConfiguration table, List<string> keyColumns, DataTable rows)
        {
            // One key object for each row, holding that row's value for each key column.
            var keys = rows.Rows.Cast<DataRow>().Select(row =>
            {
                var key = new PrimaryKeyData();
                keyColumns.ForEach(c => key[c] = row[c]);
                return key;
            }).ToList();
            var existing = await destination.GetByPrimaryKeyAsync(table.TableName, keys, keyColumns);
            // Keys become text so that rows of the two tables, whose boxed values are separate
            // objects, compare by value.
            var existingKeys = new HashSet<string>(existing.Rows.Cast<DataRow>().Select(row => KeyText(row, keyColumns)));

            var updates = rows.Clone();
            var inserts = rows.Clone();
            foreach (DataRow row in rows.Rows)
                (existingKeys.Contains(KeyText(row, keyColumns)) ? updates : inserts).ImportRow(row);

            var written = 0;
            // Inserts go before updates, and the result is the sum the two calls report, not the
            // page size.
            if (inserts.Rows.Count > 0)
                written += await destination.InsertAsync(_deviceId, table.TableName, inserts, false);
            if (updates.Rows.Count > 0)
                written += await destination.UpdateAsync(_deviceId, table.TableName, table.PrimaryKeyDefinition, updates, false);
            return written;
        }

        private static string KeyText(DataRow row, IEnumerable<string> keyColumns)
        {
            return string.Join("\u001f", keyColumns.Select(c => Convert.ToString(row[c], CultureInfo.InvariantCulture)));
        }
    }
}
