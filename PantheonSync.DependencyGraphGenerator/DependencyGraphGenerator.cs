/*
 * Builds a DependencyGraph of tables from the remote table configuration and filters, then
 * attaches foreign-key data for the graph's filtered dependency pairs and generates its select
 * queries. Foreign keys come from one of two places. The first is a JSON cache file named after
 * the database version, reused only when its MD5 hash equals the caller's schemaHash. Otherwise
 * they come from the sync configuration repository, after which the cache file is rewritten and
 * its new hash is stored with the version. The storage directory path is fixed at construction,
 * and Generate creates the directory if it is absent.
 */
using PantheonApi.Contracts;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Common;
using PantheonApi.Data.DbModels.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using MoreLinq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace PantheonSync.DependencyGraphGenerator
{
    public class DependencyGraphGenerator : IDependencyGraphGenerator
    {
        private readonly AppConfig _config;
        /// <summary>
        /// Root folder combined with the cache folder; both the cache file path and
        /// InitializeFileStorage rely on it.
        /// </summary>
        private string _fileStorageDirectoryFullPath;
        private readonly IPantheonSyncConfigurationRepository _syncConfigurationRepository;
        private readonly IPantheonRemoteDataRepository _remoteDataRepository;

        public DependencyGraphGenerator(AppConfig config, IPantheonSyncConfigurationRepository syncConfigurationRepository, IPantheonRemoteDataRepository pantheonDataRepository)
        {
            _config = config;
            _syncConfigurationRepository = syncConfigurationRepository;
            _remoteDataRepository = pantheonDataRepository;

            _fileStorageDirectoryFullPath = Path.Combine(config.FileStorageRootFolder, config.DatabaseCacheStorageFolder);
        }

        /// <summary>
        /// A null, empty or whitespace schemaHash skips the cache check, so foreign keys are always
        /// fetched from the repository and the cache is rewritten.
        /// </summary>
        public async Task<DependencyGraph> Generate(string databaseVersion, string schemaHash)
        {
            InitializeFileStorage();

            TablesSyncConfiguration tablesConfiguration = await _remoteDataRepository.GetTablesConfigurationAsync();
            TableFilters tableFilters = await _remoteDataRepository.GetTableFiltersAsync();

            DependencyGraph dependencyGraph = new DependencyGraph();
            // Nodes are added in ascending OrdinalCode order, before filters are set up and
            // dependencies loaded.
            foreach (TableSyncConfiguration tableConfiguration in tablesConfiguration.TablesConfiguration.OrderBy(c => c.OrdinalCode).ToList())
            {
                dependencyGraph.AddNodeData(tableConfiguration.TableName, tableConfiguration);
            }
            //Initialize filters
            dependencyGraph.InitializeFilters(tableFilters.ColumnValueFilters, tableFilters.ReferencedTableFilters);

            //Set HasFilteredAncestor property for all the tables
            dependencyGraph.SetHasFilteredAncestorStatuses();
            dependencyGraph.LoadDependencies();

            List<DependencyLinkData> dependencyLinks = new List<DependencyLinkData>();
            foreach (string dependencyPair in dependencyGraph.FilteredDependencyPairs)
            {
                // A pair such as "Orders -> Customers" yields source Orders and destination
                // Customers; a pair without " -> " leaves one element and pair[1] throws.
                string[] pair = dependencyPair.Split(new string[] { " -> " }, StringSplitOptions.RemoveEmptyEntries);

                dependencyLinks.Add(new DependencyLinkData()
                {
                    DestinationTableName = pair[1],
                    SourceTableName = pair[0]
                });
            }

            // For version "1.2.3" this gives "DbSchema_[1_2_3].txt" inside the cache directory.
            string dbSchemaFileName = GenerateFileName(databaseVersion);
            string dbSchemaFullFileName = Path.Combine(_fileStorageDirectoryFullPath, dbSchemaFileName);

            List<ForeignKeyData> foreignKeys = new List<ForeignKeyData>();
            List<ForeignKeyData> allForeignKeys = new List<ForeignKeyData>();

            bool isSchemaLoadedFromFile = false;
            if (File.Exists(dbSchemaFullFileName) && !string.IsNullOrWhiteSpace(schemaHash))
            {
                // Hashes are compared as exact strings, so schemaHash must use the same
                // dash-separated uppercase hex form GenerateFileHash produces.
                string storedFileHash = GenerateFileHash(dbSchemaFullFileName);
                if (storedFileHash == schemaHash)
                {
                    isSchemaLoadedFromFile = true;
                    allForeignKeys.AddRange(LoadDbSchemaFromFile(dbSchemaFullFileName));
                }
                else
                {
                    // A stale file is removed here and rewritten by the repository branch below,
                    // because isSchemaLoadedFromFile is still false.
                    File.Delete(dbSchemaFullFileName);
                }
            }
            if (!isSchemaLoadedFromFile)
            {
                // Batch(1) makes every batch hold a single link, so the repository is called once
                // per dependency link.
                List<IEnumerable<DependencyLinkData>> batches = dependencyLinks.Batch(1).ToList();

                //Get all foreign keys information
                foreach (var batch in batches)
                {
                    var batchForeignKeys = await _syncConfigurationRepository.GetForeignKeysForDependencyLinks(batch);
                    allForeignKeys.AddRange(batchForeignKeys);
                }
                SaveDbSchemaToFile(dbSchemaFullFileName, allForeignKeys);

                //Save hash to database
                var fileHash = GenerateFileHash(dbSchemaFullFileName);

                var dbModel = new tPA_SyncDatabaseSchemaHash()
                {
                    acDatabaseSchemaHash = fileHash,
                    acDatabaseVersion = databaseVersion
                };
                await _syncConfigurationRepository.InsertDatabaseSchemaHash(dbModel);
            }

            // Keeps only keys whose foreign-key and primary-key tables match a current link's
            // source and destination; a key matching duplicate links is added once per match.
            foreach (DependencyLinkData dependencyLinkData in dependencyLinks)
            {
                foreach (ForeignKeyData fkData in allForeignKeys)
                {
                    //Foreign key data table names should match with dependency link data table names if both tables
                    //are not filtered.
                    if ((fkData.ForeignKeyTableName == dependencyLinkData.SourceTableName) && (fkData.PrimaryKeyTableName == dependencyLinkData.DestinationTableName))
                    {
                        foreignKeys.Add(fkData);
                    }
                }
            }

            dependencyGraph.SetForeignKeys(foreignKeys);
            //Get filtered records
            dependencyGraph.GenerateSelectQueries(_config.LocalDeviceId, _config.LocalDocType);

            return dependencyGraph;
        }

        private void SaveDbSchemaToFile(string filePath, IEnumerable<ForeignKeyData> foreignKeys)
        {
            string jsonString = JsonConvert.SerializeObject(foreignKeys);
            File.WriteAllText(filePath, jsonString);
        }
        private void InitializeFileStorage()
        {
            if (!Directory.Exists(_fileStorageDirectoryFullPath))
            {
                Directory.CreateDirectory(_fileStorageDirectoryFullPath);
            }
        }

        private string GenerateFileName(string databaseVersion)
        {
            return $"DbSchema_[{databaseVersion.Replace(".", "_")}].txt";
        }

        private IEnumerable<ForeignKeyData> LoadDbSchemaFromFile(string filePath)
        {
            string jsonString = string.Empty;
            using (StreamReader reader = new StreamReader(filePath))
            {
                jsonString = reader.ReadToEnd();
            }
            return JsonConvert.DeserializeObject<IEnumerable<ForeignKeyData>>(jsonString);
        }

        private string GenerateFileHash(string filePath)
        {
            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(filePath))
                {
                    // BitConverter.ToString formats the 16 digest bytes as uppercase hex pairs
                    // joined by dashes, for example "0A-1B-...".
                    return BitConverter.ToString(md5.ComputeHash(stream));
                }
            }
        }
    }
}
