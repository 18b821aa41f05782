/*
 * Tests the dependency graph and its generator against in-memory fakes, with no database.
 * FakeCentral supplies three tables and one filter of each kind. FakeSyncConfiguration answers
 * foreign-key lookups for the stock table's two links, counts each lookup and records every schema
 * hash stored. The generator writes its schema cache under a temp folder named by a new GUID, so
 * every test instance starts with no cached file. The tests check node insertion rules, the SQL
 * text and parameter order of each table's select, and when the generator looks foreign keys up
 * again instead of reusing its cache.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Data.DbModels.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using PantheonSync.Common.Enumerations;
using PantheonSync.DependencyGraphGenerator;
using Xunit;

namespace PantheonSync.Tests
{
    public class DependencyGraphTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so the fakes' lookup counter
        /// and hash list start empty in every test.
        /// </summary>
        private readonly FakeCentral _central = new FakeCentral();
        private readonly FakeSyncConfiguration _syncConfiguration = new FakeSyncConfiguration();
        private readonly DependencyGraphGenerator.DependencyGraphGenerator _generator;

        public DependencyGraphTests()
        {
            // LocalDocType "3000" picks which filters apply. The filter for doc type "3100"
            // (TOOLS) never reaches the parameter lists checked below.
            var config = new AppConfig
            {
                LocalDeviceId = 1,
                LocalDocType = "3000",
                FileStorageRootFolder = Path.Combine(Path.GetTempPath(), "PantheonSyncTests", Guid.NewGuid().ToString("N")),
                DatabaseCacheStorageFolder = "Cache"
            };
            // The generator gets the two fakes as the local sync configuration and the central
            // source it reads tables and filters from.
            _generator = new DependencyGraphGenerator.DependencyGraphGenerator(config, _syncConfiguration, _central);
        }

        [Fact]
        public void AddNodeData_NeedsKnownPrerequisitesAndUniqueKeys()
        {
            // A node with no prerequisites can be added to an empty graph.
            var graph = new DependencyGraph();
            graph.AddNodeData("tHE_SetItem", Table("tHE_SetItem", null));

            // tHE_SetSubj is not yet a node, so a table that lists it as a prerequisite is
            // rejected.
            Assert.Throws<ArgumentException>(() => graph.AddNodeData("tHE_Stock", Table("tHE_Stock", "tHE_SetSubj")));
            // Adding a second node under an existing key also throws.
            Assert.Throws<ArgumentException>(() => graph.AddNodeData("tHE_SetItem", Table("tHE_SetItem", null)));
        }

        [Fact]
        public async Task Generate_BuildsTheFilteredSelectOfEachTable()
        {
            // A null stored hash leaves nothing to match, so this run looks up foreign keys.
            var graph = await _generator.Generate("15.1", null);

            // Filter values are bound as parameters: only the till's document type's, the criteria
            // list value by value.
            var items = graph.SelectQueries["tHE_SetItem"];
            // For the acIdent filter whose Value is "acCriteria", the Criteria list "'I1','I2'"
            // supplies the values. Each value gets its own parameter with the quotes removed,
            // giving @p2 and @p3 after the classification's @p1.
            Assert.Contains("((t1.acClassif = @p1) AND (t1.acIdent in (@p2,@p3)))", items);
            // The doc type comes first in the parameter list, then @p1 to @p3 in order: "3000",
            // "FOOD", "I1", "I2".
            Assert.Equal(new object[] { "3000", "FOOD", "I1", "I2" }, graph.SelectQueriesData["tHE_SetItem"].SqlParameters.Select(p => p.Value));

            // Both branches of the reference filter's IF EXISTS keep the column filter.
            var subjects = graph.SelectQueries["tHE_SetSubj"];
            // The referenced-table filter wraps the select in IF EXISTS. One branch joins the
            // subquery of issuers for the doc type as ref1, and the other branch selects without
            // it.
            Assert.StartsWith("IF EXISTS(", subjects);
            Assert.Contains("SELECT S.acSubject FROM tHE_SetSubj S JOIN tPA_SetDocType R ON S.acSubject = R.acIssuer WHERE acDocType = @docType", subjects);
            Assert.Contains(") ref1 ON t1.acSubject = ref1.acSubject", subjects);
            // Splitting on ELSE separates the two branches. The acName filter must appear in both,
            // and only the first branch may use ref1.
            var branches = subjects.Split(new[] { "ELSE" }, StringSplitOptions.None);
            Assert.All(branches, branch => Assert.Contains("WHERE ((t1.acName = @p1))", branch));
            Assert.DoesNotContain("ref1", branches[1]);
            // The apostrophe in the name value never appears in the SQL text; it exists only as a
            // parameter value, as the stock list below shows.
            Assert.DoesNotContain("O'Hara", subjects);

            // Ancestors' filters follow the same rules.
            var stock = graph.SelectQueriesData["tHE_Stock"];
            // Each prerequisite is joined with its own alias: t2 for tHE_SetItem and t3 for
            // tHE_SetSubj, following the order of the Prerequisites string. The join columns come
            // from the fake's foreign keys.
            Assert.Contains("JOIN tHE_SetItem t2 ON t1.acIdent = t2.acIdent", stock.FromClause);
            Assert.Contains("JOIN tHE_SetSubj t3 ON t1.acWarehouse = t3.acSubject", stock.FromClause);
            // The subject table's reference filter reaches stock through acWarehouse, the column
            // its foreign key points from.
            Assert.Contains("acWarehouse = (select acIssuer from tPA_SetDocType where acDocType = @docType)", stock.WhereClause);
            // The item's criteria keep the parameter names @p2 and @p3 but move onto the t2 alias.
            Assert.Contains("t2.acIdent in (@p2,@p3)", stock.WhereClause);
            // The ancestors' values come in prerequisite order: the item's three after the doc
            // type, then the subject's name fifth.
            Assert.Equal(new object[] { "3000", "FOOD", "I1", "I2", "O'Hara's" }, stock.SqlParameters.Select(p => p.Value));
        }

        [Fact]
        public async Task Generate_ReusesTheSchemaFileOnlyWhileItsHashMatches()
        {
            // The first run stores exactly one hash, tagged with the database version it was
            // given.
            await _generator.Generate("15.1", null);
            var storedHash = _syncConfiguration.InsertedHashes.Single();
            Assert.Equal("15.1", storedHash.acDatabaseVersion);
            var lookups = _syncConfiguration.ForeignKeyLookups;

            // Passing the stored hash back makes the generator reuse its cached schema: no new
            // lookup and no new hash row.
            await _generator.Generate("15.1", storedHash.acDatabaseSchemaHash);
            Assert.Equal(lookups, _syncConfiguration.ForeignKeyLookups);
            Assert.Single(_syncConfiguration.InsertedHashes);

            // A hash that differs from the stored one makes the generator look up foreign keys
            // again and store a second hash.
            await _generator.Generate("15.1", "00-11");
            Assert.True(_syncConfiguration.ForeignKeyLookups > lookups);
            Assert.Equal(2, _syncConfiguration.InsertedHashes.Count);
        }

        /// <summary>
        /// Builds a table config whose key columns are all string and VarChar. TransferColumns is
        /// the key columns plus adTimeChg, so ("tHE_Stock", …, "acWarehouse", "acIdent") gives
        /// "acWarehouse,acIdent,adTimeChg", and a table with no key columns gives just "adTimeChg".
        /// </summary>
        private static TableSyncConfiguration Table(string name, string prerequisites, params string[] key)
        {
            return new TableSyncConfiguration
            {
                TableName = name,
                Prerequisites = prerequisites,
                TransferColumns = string.Join(",", key.Concat(new[] { "adTimeChg" })),
                PrimaryKeyDefinition = new PrimaryKeyDefinitionData
                {
                    Definition = key.ToDictionary(k => k, k => new PrimaryKeyColumnDefinitionData { ColumnName = k, Type = typeof(string), SqlDbType = SqlDbType.VarChar })
                }
            };
        }

        /// <summary>
        /// The central side: a subject, item and stock table, with a filter of each kind.
        /// </summary>
        private class FakeCentral : IPantheonRemoteDataRepository
        {
            public Task<TablesSyncConfiguration> GetTablesConfigurationAsync()
            {
                var tables = new List<TableSyncConfiguration>
                {
                    Table("tHE_Stock", "tHE_SetItem,tHE_SetSubj", "acWarehouse", "acIdent"),
                    Table("tHE_SetSubj", null, "acSubject"),
                    Table("tHE_SetItem", null, "acIdent")
                };
                // OrdinalCode 3 - i gives tHE_Stock 3, tHE_SetSubj 2 and tHE_SetItem 1, so the
                // list order and the ordinal order run opposite ways.
                for (var i = 0; i < tables.Count; i++)
                    tables[i].OrdinalCode = 3 - i;
                return Task.FromResult(new TablesSyncConfiguration { TablesConfiguration = tables });
            }

            /// <summary>
            /// The filters cover two doc types and two kinds: column-value filters, including one
            /// with a criteria list, and a referenced-table filter on the subject table.
            /// </summary>
            public Task<TableFilters> GetTableFiltersAsync()
            {
                return Task.FromResult(new TableFilters
                {
                    ColumnValueFilters = new List<ColumnValueFilterData>
                    {
                        new ColumnValueFilterData { SourceTableName = "tHE_SetItem", SourceColumnName = "acClassif", Value = "FOOD", DocType = "3000" },
                        new ColumnValueFilterData { SourceTableName = "tHE_SetItem", SourceColumnName = "acClassif", Value = "TOOLS", DocType = "3100" },
                        new ColumnValueFilterData { SourceTableName = "tHE_SetItem", SourceColumnName = "acIdent", Value = "acCriteria", Criteria = "'I1','I2'", DocType = "3000" },
                        new ColumnValueFilterData { SourceTableName = "tHE_SetSubj", SourceColumnName = "acName", Value = "O'Hara's", DocType = "3000" }
                    },
                    ReferencedTableFilters = new List<ReferencedTableFilterData>
                    {
                        new ReferencedTableFilterData { SourceTableName = "tHE_SetSubj", SourceColumnName = "acSubject", ReferencedTableName = "tPA_SetDocType", ReferencedTableColumnName = "acIssuer", DocTypeColumnName = "acDocType" }
                    }
                });
            }

            /// <summary>
            /// Members these tests do not expect the generator to call throw NotSupportedException,
            /// so any call to them fails the test.
            /// </summary>
            public Task<DataTable> GetDataAsync_WithSelectQuery(string tableName, IEnumerable<string> columnNames, string orderByColumnName, string dateCompareColumnName,
                DateTimeOffset from, DateTimeOffset to, int skip, int take, SelectQueryData selectQueryData) => throw new NotSupportedException();
            public Task<DataTable> GetDataAsync(string tableName, IEnumerable<string> selectColumnNames, string orderByColumnName, string versionColumnName,
                DateTimeOffset from, DateTimeOffset to, int skip, int take) => throw new NotSupportedException();
            public Task<DataTable> GetByPrimaryKeyAsync(string tableName, IEnumerable<PrimaryKeyData> primaryKeyValues, IEnumerable<string> selectColumnNames) => throw new NotSupportedException();
            public Task<int> InsertAsync(int deviceId, string tableName, DataTable data, bool disableTriggerChecks) => throw new NotSupportedException();
            public Task<int> UpdateAsync(int deviceId, string tableName, PrimaryKeyDefinitionData primaryKeyDefinition, DataTable data, bool disableTriggerChecks) => throw new NotSupportedException();
        }

        /// <summary>
        /// The local schema: the stock table's two foreign keys; records the hashes stored.
        /// </summary>
        private class FakeSyncConfiguration : IPantheonSyncConfigurationRepository
        {
            /// <summary>
            /// Counts calls to GetForeignKeysForDependencyLinks; the schema-hash test compares it
            /// before and after a run.
            /// </summary>
            public int ForeignKeyLookups;
            public readonly List<tPA_SyncDatabaseSchemaHash> InsertedHashes = new List<tPA_SyncDatabaseSchemaHash>();

            /// <summary>
            /// Returns only those of the two known keys whose table pair matches a requested link,
            /// as source to destination.
            /// </summary>
            public Task<IEnumerable<ForeignKeyData>> GetForeignKeysForDependencyLinks(IEnumerable<DependencyLinkData> dependencyLinks)
            {
                ForeignKeyLookups++;
                var known = new[]
                {
                    new ForeignKeyData { ForeignKeyConstraintName = "FK_Item", ForeignKeyTableName = "tHE_Stock", ForeignKeyColumnName = "acIdent", PrimaryKeyTableName = "tHE_SetItem", PrimaryKeyColumnName = "acIdent" },
                    new ForeignKeyData { ForeignKeyConstraintName = "FK_Subj", ForeignKeyTableName = "tHE_Stock", ForeignKeyColumnName = "acWarehouse", PrimaryKeyTableName = "tHE_SetSubj", PrimaryKeyColumnName = "acSubject" }
                };
                return Task.FromResult(known.Where(fk => dependencyLinks.Any(l => l.SourceTableName == fk.ForeignKeyTableName && l.DestinationTableName == fk.PrimaryKeyTableName)));
            }

            /// <summary>
            /// Records the hash instead of storing it and reports one row written.
            /// </summary>
            public Task<int> InsertDatabaseSchemaHash(tPA_SyncDatabaseSchemaHash schemaHash)
            {
                InsertedHashes.Add(schemaHash);
                return Task.FromResult(1);
            }

            public Task<string> GetDatabaseVersion() => throw new NotSupportedException();
            public Task<string> GetDatabaseSchemaHash(string databaseVersion) => throw new NotSupportedException();
            public Task<DateTime?> GetLastSynchronizationTime(string tableName, SyncDirection direction) => throw new NotSupportedException();
            public Task SaveLastSynchronizationTime(string tableName, SyncDirection direction, DateTime synchronizationTime) => throw new NotSupportedException();
        }
    }
}
