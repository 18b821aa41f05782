/*
 * Integration tests of PaApiClient against the central sample data, with both databases restored
 * by TestDatabases.Reset before each test. They read table configuration, filters and filtered
 * data through the client. They write central rows by insert, update, key change and delete, then
 * read the key changes and deletes back. They also check that a wrong password yields null, and
 * drive the dependency graph generator with this client as its central source and the real sync
 * configuration repository over the local database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Data.Repositories.PantheonRepositories;
using PantheonSync.ApiHttpClient;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;
using Xunit;

namespace PantheonSync.Tests
{
    public class PaApiClientTests
    {
        private readonly AppConfig _config = new AppConfig();
        private readonly PaApiClient _client;

        public PaApiClientTests()
        {
            // xUnit builds a new instance for each test, so every test starts from freshly reset
            // databases and does not see another test's writes.
            TestDatabases.Reset();
            _client = new PaApiClient(_config);
        }

        [Fact]
        public async Task ConfigurationAndFilters_ComeBackForTheTillWithTheKeyDefinitionBuilt()
        {
            var tables = (await _client.GetTablesConfigurationAsync()).TablesConfiguration;
            // The client returns the tables in this fixed order; the segment check below depends
            // on it.
            Assert.Equal(new[] { "tHE_SetSubj", "tPA_SetDocType", "tHE_SetItem", "tHE_Stock", "tHE_Move" }, tables.Select(t => t.TableName));
            var stock = tables.Single(t => t.TableName == "tHE_Stock");
            // Two varchar key columns give CHAR_CHAR. The client fills in the CLR type and
            // SqlDbType of each key column.
            Assert.Equal(PrimaryKeyType.CHAR_CHAR, stock.PrimaryKeyDefinition.PrimaryKeyType);
            Assert.Equal(typeof(string), stock.PrimaryKeyDefinition.Definition["acWarehouse"].Type);
            Assert.Equal(SqlDbType.VarChar, stock.PrimaryKeyDefinition.Definition["acWarehouse"].SqlDbType);
            Assert.Equal(SyncDirection.CENTRAL_TO_LOCAL, stock.SyncDirection);

            // With arguments 1 and 2, the segment holds the last two tables of the full list.
            var segment = await _client.GetSegmentTablesConfiguration(1, 2);
            Assert.Equal(new[] { "tHE_Stock", "tHE_Move" }, segment.TablesConfiguration.Select(t => t.TableName));

            var filters = await _client.GetTableFiltersAsync();
            // Only one column-value filter comes back for this till.
            Assert.Equal("FOOD", filters.ColumnValueFilters.Single().Value);
            Assert.Equal("tPA_SetDocType", filters.ReferencedTableFilters.Single().ReferencedTableName);
        }

        [Fact]
        public async Task GetDataWithSelectQuery_ReturnsOnlyTheRowsTheGeneratedQueryAllows()
        {
            // A null hash makes the generator read foreign keys, giving the stock select its joins
            // and filters.
            var graph = await NewGenerator().Generate("15.1", null);

            // Reads stock through the generated select, ordered by both key columns, over the
            // whole window from the sync start time to now, taking at most 10 rows.
            var stock = await _client.GetDataAsync_WithSelectQuery("tHE_Stock", new[] { "acWarehouse", "acIdent", "anStock" }, "acWarehouse, acIdent",
                DefaultSynchronizationValues.ROW_VERSION_COLUMN_NAME, DefaultSynchronizationValues.SYNCHRONIZATION_START_TIME, DateTime.Now, 0, 10,
                graph.SelectQueriesData["tHE_Stock"]);
            // Only the W1/I1 row passes the filters; its first three values are warehouse, item
            // and a decimal stock of 10.
            var row = Assert.Single(stock.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "W1", "I1", 10m }, row.ItemArray.Take(3));

            var subjects = await _client.GetDataAsync_WithSelectQuery("tHE_SetSubj", new[] { "acSubject" }, "acSubject",
                DefaultSynchronizationValues.ROW_VERSION_COLUMN_NAME, DefaultSynchronizationValues.SYNCHRONIZATION_START_TIME, DateTime.Now, 0, 10,
                graph.SelectQueriesData["tHE_SetSubj"]);
            // Of the subjects W1 and W2, only W1 passes the subject select.
            Assert.Equal("W1", Assert.Single(subjects.Rows.Cast<DataRow>())["acSubject"]);
        }

        [Fact]
        public async Task GetTable_ReturnsEveryRowWithJustTheAskedColumns()
        {
            var subjects = await _client.GetTableAsync("tHE_SetSubj", new[] { "acSubject", "acName" });
            // Column names are compared ignoring case, and the rows are sorted before comparing,
            // so neither name case nor row order affects the result.
            Assert.Equal(new[] { "acSubject", "acName" }, subjects.Columns.Cast<DataColumn>().Select(c => c.ColumnName), StringComparer.OrdinalIgnoreCase);
            Assert.Equal(new[] { "W1", "W2" }, subjects.Rows.Cast<DataRow>().Select(r => (string)r["acSubject"]).OrderBy(s => s));
        }

        [Fact]
        public async Task Writes_ChangeTheCentralRowsAndKeyChangesAndDeletesCanBeReadBack()
        {
            // The start one minute back puts this test's key change and delete inside the window
            // that is read at the end.
            var from = DateTime.Now.AddMinutes(-1);
            var item = new DataTable();
            item.Columns.Add("acIdent", typeof(string));
            item.Columns.Add("acName", typeof(string));
            item.Rows.Add("I9", "Salt");
            Assert.Equal(1, await _client.InsertAsync(1, "tHE_SetItem", item, false));
            var adHocItem = item.Clone();
            adHocItem.Rows.Add("I8", "Pepper");
            // The ad hoc insert adds a second row, I8, through its own call and also reports one
            // row.
            Assert.Equal(1, await _client.InsertAsyncAdHoc(1, "tHE_SetItem", adHocItem, false));

            // One varchar key column of length 16 identifies tHE_SetItem rows for the update and
            // key-change calls.
            var key = new PrimaryKeyDefinitionData
            {
                Definition = new Dictionary<string, PrimaryKeyColumnDefinitionData>
                {
                    ["acIdent"] = new PrimaryKeyColumnDefinitionData { ColumnName = "acIdent", Length = 16, SqlDbType = SqlDbType.VarChar, Type = typeof(string) }
                },
                PrimaryKeyType = PrimaryKeyType.CHAR
            };
            item = item.Copy();
            // Only acName changes; the row is found by its acIdent key.
            item.Rows[0]["acName"] = "Sea salt";
            Assert.Equal(1, await _client.UpdateAsync(1, "tHE_SetItem", key, item, false));
            Assert.Equal("Sea salt", Central("SELECT acName FROM tHE_SetItem WHERE acIdent = 'I9'"));

            // This update finds the row by its anQId, read from central for I9, and sets only
            // acClassif.
            var byAnQId = new DataTable();
            byAnQId.Columns.Add("anQId", typeof(int));
            byAnQId.Columns.Add("acClassif", typeof(string));
            byAnQId.Rows.Add(Central("SELECT anQId FROM tHE_SetItem WHERE acIdent = 'I9'"), "FOOD");
            Assert.Equal(1, await _client.UpdateByAnqidAsync(1, "tHE_SetItem", key, byAnQId, false));
            Assert.Equal("FOOD", Central("SELECT acClassif FROM tHE_SetItem WHERE acIdent = 'I9'"));
            // The writes leave no copy of their data behind on a fixed drive.
            Assert.False(File.Exists(@"R:\JSONresult2.json"));

            // The new key goes in acIdent and the old key in the column with the old-key prefix,
            // so I9 becomes I10 and keeps the name set earlier.
            var keyChange = new DataTable();
            keyChange.Columns.Add("acIdent", typeof(string));
            keyChange.Columns.Add(DefaultSynchronizationValues.OLD_PRIMARY_KEY_COLUMN_PREFIX + "acIdent", typeof(string));
            keyChange.Rows.Add("I10", "I9");
            Assert.Equal(1, await _client.UpdatePrimaryKeysAsync(1, "tHE_SetItem", key, keyChange, from));
            Assert.Equal("Sea salt", Central("SELECT acName FROM tHE_SetItem WHERE acIdent = 'I10'"));

            // Deleting I10 and counting both I9 and I10 confirms that neither key remains.
            Assert.Equal(1, await _client.DeleteAsync("tHE_SetItem", new[] { new PrimaryKeyData { ["acIdent"] = "I10" } }));
            Assert.Equal(0L, Central("SELECT COUNT(*) FROM tHE_SetItem WHERE acIdent IN ('I9', 'I10')"));

            // The change log holds one change, I9 to I10, between the start time and now.
            var changes = (await _client.GetPrimaryKeyStringChangesAsync("tHE_SetItem", from, DateTime.Now)).Single();
            Assert.Equal(("I9", "I10"), (changes.OldKey1, changes.NewKey1));
            Assert.Equal("I10", (await _client.GetPrimaryKeyStringDeletesAsync("tHE_SetItem", from, DateTime.Now)).Single().Key1);
            // A window that ends at the start time holds none of this test's deletes.
            Assert.Empty(await _client.GetPrimaryKeyStringDeletesAsync("tHE_SetItem", from.AddYears(-1), from));
        }

        [Fact]
        public async Task WrongPassword_GivesNoData()
        {
            var client = new PaApiClient(new AppConfig { ApiPassword = "wrong" });
            // A rejected password gives a null result, not an exception.
            Assert.Null(await client.GetTablesConfigurationAsync());
        }

        [Fact]
        public async Task Generate_ReadsForeignKeysFromTheDatabaseOnceThenFromTheCacheFile()
        {
            var syncConfiguration = new PantheonSyncConfigurationRepository(_config);
            var version = await syncConfiguration.GetDatabaseVersion();

            // The schema hash stored for this version, if any, is passed in. After the run a hash
            // is stored and the cache folder holds exactly one file.
            await NewGenerator().Generate(version, await syncConfiguration.GetDatabaseSchemaHash(version));
            var hash = await syncConfiguration.GetDatabaseSchemaHash(version);
            Assert.NotNull(hash);
            Assert.Single(Directory.GetFiles(Path.Combine(_config.FileStorageRootFolder, _config.DatabaseCacheStorageFolder)));

            // With the local constraint dropped, a fresh database read would no longer find the
            // item link. The join still appears because the matching hash makes the generator use
            // the cache file, and the stored hash stays the same.
            TestDatabases.Execute(TestDatabases.LocalConnectionString, "ALTER TABLE tHE_Stock DROP CONSTRAINT FK_tHE_Stock_tHE_SetItem");
            var graph = await NewGenerator().Generate(version, hash);
            Assert.Contains("JOIN tHE_SetItem", graph.SelectQueriesData["tHE_Stock"].FromClause);
            Assert.Equal(hash, await syncConfiguration.GetDatabaseSchemaHash(version));
        }

        private DependencyGraphGenerator.DependencyGraphGenerator NewGenerator()
        {
            return new DependencyGraphGenerator.DependencyGraphGenerator(_config, new PantheonSyncConfigurationRepository(_config), _client);
        }

        /// <summary>
        /// Returns the first value of a query against the central database.
        /// </summary>
        private static object Central(string sql)
        {
            return TestDatabases.Scalar(TestDatabases.CentralConnectionString, sql);
        }
    }
}
