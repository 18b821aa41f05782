/*
 * Talks to the central database about the till's registration and version, and drives the
 * synchronization passes. RegisterCashier, CheckVersion and UpdateVersionInfo work on the central
 * device and version tables, keyed by the configured device id, with DeviceKey and DeviceRow
 * building the key and the row they send. Synchronize reads the database version and schema hash
 * and builds the dependency graph from them. It then walks the tables in the order the graph
 * gives, calling TransferAsync once for each direction a table allows. TransferAsync takes its
 * time window from the configuration repository and hands the work to the regular-table service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using PantheonApi.Common;
using PantheonApi.Contracts.DataContracts;
using PantheonApi.Contracts.DataContracts.Pantheon;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using PantheonApi.Managers.Helpers;
using PantheonApi.Managers.Pantheon.Interfaces;
using PantheonSync.Common.Configuration;
using PantheonSync.Common.Enumerations;
using PantheonSync.DependencyGraphGenerator;

namespace PantheonApi.Managers.Pantheon
{
    /// <summary>
    /// Registers the till and its version in the central tables, through the central data calls,
    /// and runs the synchronization passes over the dependency graph.
    /// </summary>
    public class SynchronizationManager : ISynchronizationManager
    {
        private const string DEVICE_TABLE = "tPA_SyncDevice";
        private const string VERSION_TABLE = "tPA_SyncVersion";

        private readonly AppConfig _config;
        private readonly IPantheonRemoteDataRepository _centralRepository;
        private readonly IPantheonSyncConfigurationRepository _syncConfigurationRepository;
        private readonly IDependencyGraphGenerator _dependencyGraphGenerator;
        private readonly IRegularTableChangesService _regularTableChangesService;

        /// <summary>
        /// Whether "Start new synchronization" was logged since the last failed pass.
        /// </summary>
        public bool newSyncInfoLogged;

        public SynchronizationManager(AppConfig config, IPantheonRemoteDataRepository centralRepository,
            IPantheonSyncConfigurationRepository syncConfigurationRepository, IDependencyGraphGenerator dependencyGraphGenerator,
            IRegularTableChangesService regularTableChangesService)
        {
            _config = config;
            _centralRepository = centralRepository;
            _syncConfigurationRepository = syncConfigurationRepository;
            _dependencyGraphGenerator = dependencyGraphGenerator;
            _regularTableChangesService = regularTableChangesService;
        }

        public async Task<string> RegisterCashier(string appVersion)
        {
            try
            {
                // The till is looked up by anDeviceId. An existing row is left as it is, so its
                // version changes only through UpdateVersionInfo.
                var device = await _centralRepository.GetByPrimaryKeyAsync(DEVICE_TABLE, new[] { DeviceKey() }, new[] { "anDeviceId" });
                if (device.Rows.Count == 0)
                    await _centralRepository.InsertAsync(_config.LocalDeviceId, DEVICE_TABLE, DeviceRow(appVersion), false);
                SyncHelper.Log("Info", $"Cashier {_config.LocalDeviceId} registered", "API");
                // A blank result means registered, whether the row was just inserted or was
                // already there.
                return "";
            }
            catch (Exception e)
            {
                // Any failure becomes the returned reason, with the inner exception's message
                // appended directly after the outer one.
                return $"Cashier {_config.LocalDeviceId} registration failed: {e.Message}{e.InnerException?.Message}";
            }
        }

        public async Task<bool> CheckVersion(string version)
        {
            var versionKey = new PrimaryKeyData { ["acVersion"] = version };
            var approved = await _centralRepository.GetByPrimaryKeyAsync(VERSION_TABLE, new[] { versionKey }, new[] { "acVersion" });
            // Any matching row approves the version; unlike RegisterCashier, a failing call throws
            // to the caller.
            return approved.Rows.Count > 0;
        }

        public async Task UpdateVersionInfo(string version)
        {
            // Built here so that UpdateAsync matches the device row on the single int column
            // anDeviceId.
            var deviceKey = new PrimaryKeyDefinitionData
            {
                Definition = new Dictionary<string, PrimaryKeyColumnDefinitionData>
                {
                    ["anDeviceId"] = new PrimaryKeyColumnDefinitionData { ColumnName = "anDeviceId", SqlDbType = SqlDbType.Int, Type = typeof(int) }
                },
                PrimaryKeyType = PrimaryKeyType.INT
            };
            // Rewrites the device row with the new version and the current time.
            await _centralRepository.UpdateAsync(_config.LocalDeviceId, DEVICE_TABLE, deviceKey, DeviceRow(version), false);
        }

        public async Task Synchronize()
        {
            // The version selects the schema hash, and both select the graph, so these three calls
            // must run in this order.
            var databaseVersion = await _syncConfigurationRepository.GetDatabaseVersion();
            var schemaHash = await _syncConfigurationRepository.GetDatabaseSchemaHash(databaseVersion);
            var graph = await _dependencyGraphGenerator.Generate(databaseVersion, schemaHash);

            // Tables are visited in the order GetAllNodeKeys returns them, and each finishes
            // before the next starts.
            foreach (var tableName in graph.GetAllNodeKeys())
            {
                var table = graph.GetNodeData(tableName).TableConfiguration;
                var selectQueryData = graph.SelectQueriesData[tableName];
                // Central-to-local runs first. LOCAL_TO_CENTRAL runs only the second transfer,
                // CENTRAL_TO_LOCAL only the first, and any other direction runs both.
                if (table.SyncDirection != SyncDirection.LOCAL_TO_CENTRAL)
                    await TransferAsync(table, SyncDirection.CENTRAL_TO_LOCAL, selectQueryData);
                if (table.SyncDirection != SyncDirection.CENTRAL_TO_LOCAL)
                    await TransferAsync(table, SyncDirection.LOCAL_TO_CENTRAL, selectQueryData);
            }
        }

        /// <summary>
        /// Moves the table's changes since its last synchronization in the direction up to now, and
        /// saves now as its last synchronization time when that succeeds. A failure is logged with
        /// the table's name and does not stop the pass.
        /// </summary>
        private async Task TransferAsync(TableSyncConfiguration table, SyncDirection direction, SelectQueryData selectQueryData)
        {
            try
            {
                // A table never synchronized in this direction starts from the default start time.
                var from = await _syncConfigurationRepository.GetLastSynchronizationTime(table.TableName, direction)
                           ?? DefaultSynchronizationValues.SYNCHRONIZATION_START_TIME;
                // Whole milliseconds, which every database keeps exactly, so the next window starts
                // where this one ends.
                var now = DateTime.Now;
                // For example, ticks of 637,000,000,012,345 lose 2,345, which ends the window on a
                // whole millisecond.
                var to = now.AddTicks(-(now.Ticks % TimeSpan.TicksPerMillisecond));
                var moved = await _regularTableChangesService.TransferChangesAsync(table, direction, selectQueryData, from, to);
                // The time is saved only after the transfer returns. A failed transfer leaves the
                // old time in place, so the next pass covers the same window again.
                await _syncConfigurationRepository.SaveLastSynchronizationTime(table.TableName, direction, to);
                // A transfer that moves nothing logs nothing.
                if (moved > 0)
                    SyncHelper.Log("Info", $"{moved} rows synchronized", "Sync", table.TableName, direction.ToString(), null);
            }
            catch (Exception e)
            {
                // The exception is swallowed so that the remaining tables and directions still
                // run.
                SyncHelper.Log("Error", "Table synchronization failed", "Sync", table.TableName, direction + ": " + e.Message + e.InnerException?.Message, null);
            }
        }

        private PrimaryKeyData DeviceKey()
        {
            // Holds only anDeviceId, the key column that RegisterCashier names in its lookup.
            return new PrimaryKeyData { ["anDeviceId"] = _config.LocalDeviceId };
        }

        private DataTable DeviceRow(string version)
        {
            // One row with the device id, the version and the local current time, used both to
            // insert and to update the device row.
            var device = new DataTable(DEVICE_TABLE);
            device.Columns.Add("anDeviceId", typeof(int));
            device.Columns.Add("acVersion", typeof(string));
            device.Columns.Add("adTimeChg", typeof(DateTime));
            device.Rows.Add(_config.LocalDeviceId, version, DateTime.Now);
            return device;
        }
    }
}
