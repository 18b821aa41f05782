/*
 * Integration tests of the local-database repositories. PantheonDataRepository is tested for
 * windowed, paged reads, inserts, and updates and reads by key.
 * PantheonSyncConfigurationRepository is tested for looking up foreign keys of dependency links,
 * storing schema hashes and storing last synchronization times. Each test starts from databases
 * restored by TestDatabases.Reset and adds its own rows with plain SQL.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Data.DbModels.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;
using Xunit;

namespace PantheonSync.Tests
{
    public class RepositoryTests
    {
        private readonly PantheonDataRepository _data;
        private readonly PantheonSyncConfigurationRepository _syncConfiguration;

        public RepositoryTests()
        {
            TestDatabases.Reset();
            var config = new AppConfig();
            _data = new PantheonDataRepository(config);
            _syncConfiguration = new PantheonSyncConfigurationRepository(config);
        }

        [Fact]
        public async Task GetDataAsync_TakesTheWindowAfterFromUpToToAndPagesInKeyOrder()
        {
            // Four items are inserted out of key order, with change times 09:00, 10:00, 11:00 and
            // 11:00.
            TestDatabases.Execute(TestDatabases.LocalConnectionString,
                "INSERT INTO tHE_SetItem (acIdent, adTimeChg) VALUES ('I4', '2026-01-01 11:00'), ('I1', '2026-01-01 09:00'), ('I3', '2026-01-01 11:00'), ('I2', '2026-01-01 10:00')");
            var columns = new[] { "acIdent", "adTimeChg" };

            // From 09:00 to 11:00 returns I2, I3 and I4. The row at exactly the start time (I1) is
            // left out, both rows at exactly the end time are included, and the rows come back
            // sorted by acIdent.
            var window = await _data.GetDataAsync("tHE_SetItem", columns, "acIdent", "adTimeChg",
                new DateTime(2026, 1, 1, 9, 0, 0), new DateTime(2026, 1, 1, 11, 0, 0), 0, 10);
            Assert.Equal(new[] { "I2", "I3", "I4" }, window.Rows.Cast<DataRow>().Select(r => (string)r["acIdent"]));

            // Over the whole window the sorted keys are I1 to I4; skipping 2 and taking 2 leaves
            // I3 and I4.
            var secondPage = await _data.GetDataAsync("tHE_SetItem", columns, "acIdent", "adTimeChg",
                DefaultSynchronizationValues.SYNCHRONIZATION_START_TIME, DateTime.Now, 2, 2);
            Assert.Equal(new[] { "I3", "I4" }, secondPage.Rows.Cast<DataRow>().Select(r => (string)r["acIdent"]));
        }

        [Fact]
        public async Task InsertUpdateAndGetByPrimaryKey_WorkOnATwoColumnKey()
        {
            // Adds the subjects and item that the stock rows refer to.
            TestDatabases.Execute(TestDatabases.LocalConnectionString,
                "INSERT INTO tHE_SetSubj (acSubject) VALUES ('W1'), ('W2'); INSERT INTO tHE_SetItem (acIdent) VALUES ('I1')");
            var stock = new DataTable();
            stock.Columns.Add("acWarehouse", typeof(string));
            stock.Columns.Add("acIdent", typeof(string));
            stock.Columns.Add("anStock", typeof(decimal));
            stock.Rows.Add("W1", "I1", 5m);
            stock.Rows.Add("W2", "I1", 7m);
            // Two stock rows share item I1 and differ only by warehouse, so the key needs both
            // columns.
            Assert.Equal(2, await _data.InsertAsync(1, "tHE_Stock", stock, false));

            // After the W2 row is removed, the update sends only W1 with a new stock of 9. W2
            // keeping 7 shows that the update matched on both key columns.
            stock.Rows.RemoveAt(1);
            stock.Rows[0]["anStock"] = 9m;
            // The key definition gives only the CLR type of each column, not a SqlDbType.
            var key = new PrimaryKeyDefinitionData
            {
                Definition = new[] { "acWarehouse", "acIdent" }.ToDictionary(c => c, c => new PrimaryKeyColumnDefinitionData { ColumnName = c, Type = typeof(string) })
            };
            Assert.Equal(1, await _data.UpdateAsync(1, "tHE_Stock", key, stock, false));

            // Reads back by both key values and asks for just two columns.
            var found = await _data.GetByPrimaryKeyAsync("tHE_Stock",
                new[] { new PrimaryKeyData { ["acWarehouse"] = "W1", ["acIdent"] = "I1" } }, new[] { "acWarehouse", "anStock" });
            Assert.Equal(9m, (decimal)found.Rows.Cast<DataRow>().Single()["anStock"]);
            Assert.Equal(7m, TestDatabases.Scalar(TestDatabases.LocalConnectionString, "SELECT anStock FROM tHE_Stock WHERE acWarehouse = 'W2'"));
        }

        [Fact]
        public async Task GetForeignKeysForDependencyLinks_ReturnsTheConstraintsColumnsUnderTheLinksNames()
        {
            // Only stock-to-item has a constraint in the local schema, so the tHE_Move link yields
            // nothing.
            var foreignKeys = (await _syncConfiguration.GetForeignKeysForDependencyLinks(new[]
            {
                new DependencyLinkData { SourceTableName = "tHE_Stock", DestinationTableName = "tHE_SetItem" },
                new DependencyLinkData { SourceTableName = "tHE_Move", DestinationTableName = "tHE_SetItem" }
            })).ToList();

            var foreignKey = Assert.Single(foreignKeys);
            // Constraint and column names come back in lower case, while the table names keep the
            // spelling of the link they came from.
            Assert.Equal("fk_the_stock_the_setitem", foreignKey.ForeignKeyConstraintName);
            Assert.Equal("tHE_Stock", foreignKey.ForeignKeyTableName);
            Assert.Equal("tHE_SetItem", foreignKey.PrimaryKeyTableName);
            Assert.Equal("acident", foreignKey.ForeignKeyColumnName);
            Assert.Equal("acident", foreignKey.PrimaryKeyColumnName);
        }

        [Fact]
        public async Task SchemaHashAndLastSynchronizationTime_AreKeptPerVersionAndDirection()
        {
            // Two hashes for the same version: reading returns the later one. A version with no
            // hash returns null.
            await _syncConfiguration.InsertDatabaseSchemaHash(new tPA_SyncDatabaseSchemaHash { acDatabaseVersion = "15.1", acDatabaseSchemaHash = "OLD" });
            await _syncConfiguration.InsertDatabaseSchemaHash(new tPA_SyncDatabaseSchemaHash { acDatabaseVersion = "15.1", acDatabaseSchemaHash = "NEW" });
            Assert.Equal("NEW", await _syncConfiguration.GetDatabaseSchemaHash("15.1"));
            Assert.Null(await _syncConfiguration.GetDatabaseSchemaHash("9.9"));

            // A table and direction with no saved time return null.
            Assert.Null(await _syncConfiguration.GetLastSynchronizationTime("tHE_SetItem", SyncDirection.CENTRAL_TO_LOCAL));
            var first = new DateTime(2026, 3, 1, 8, 0, 0);
            // Saving again for the same table and direction replaces the time, while the other
            // direction keeps its own value.
            await _syncConfiguration.SaveLastSynchronizationTime("tHE_SetItem", SyncDirection.CENTRAL_TO_LOCAL, first);
            await _syncConfiguration.SaveLastSynchronizationTime("tHE_SetItem", SyncDirection.CENTRAL_TO_LOCAL, first.AddHours(1));
            await _syncConfiguration.SaveLastSynchronizationTime("tHE_SetItem", SyncDirection.LOCAL_TO_CENTRAL, first);
            Assert.Equal(first.AddHours(1), await _syncConfiguration.GetLastSynchronizationTime("tHE_SetItem", SyncDirection.CENTRAL_TO_LOCAL));
            Assert.Equal(first, await _syncConfiguration.GetLastSynchronizationTime("tHE_SetItem", SyncDirection.LOCAL_TO_CENTRAL));
        }
    }
}
