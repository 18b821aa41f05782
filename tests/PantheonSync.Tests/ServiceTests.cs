/*
 * End-to-end tests of the PA synchronization service over the reset local and central databases.
 * Pass calls the service's private StartSynchronization through reflection, so passes run only
 * when a test asks for one; Field reads private fields the same way. The tests check rows moving
 * in both directions, later changes moving on a later pass, registration and version checks, and
 * that a failing table is logged while the other tables still sync. Dispose stops the timer and
 * disposes the service after every test.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using PantheonApi.Common;
using PantheonApi.Managers.Helpers;
using PantheonApi.Managers.Pantheon;
using PantheonSync.Common.Enumerations;
using PantheonApi.Data.Repositories.PantheonRepositories;
using Xunit;
using Service = PantheonSync.PaSynchronizationService.PaSynchronizationService;

namespace PantheonSync.Tests
{
    public class ServiceTests : IDisposable
    {
        private readonly Service _service;

        public ServiceTests()
        {
            // The databases are reset before the service is constructed.
            TestDatabases.Reset();
            _service = new Service();
        }

        [Fact]
        public async Task Passes_MoveTheAllowedCentralRowsDownAndTheTillsRowsUpThenOnlyLaterChanges()
        {
            // A local item and a move row for doc type 3000 exist before any pass; the assertions
            // below expect them to reach central.
            Local("INSERT INTO tHE_SetItem (acIdent, acClassif) VALUES ('L1', 'FOOD'); INSERT INTO tHE_Move (acKey, acDocType, anValue) VALUES ('L-1', '3000', 4)");
            await Pass();
            await Pass();

            // Of central's subjects, only W1 reaches the till.
            Assert.Equal("W1", Local("SELECT string_agg(acSubject, ',') FROM tHE_SetSubj"));
            // The ORDER BY inside string_agg fixes the order. The till holds central's I1 and I2
            // plus its own L1.
            Assert.Equal("I1,I2,L1", Local("SELECT string_agg(acIdent, ',' ORDER BY acIdent) FROM tHE_SetItem"));
            Assert.Equal("W1/I1", Local("SELECT string_agg(acWarehouse || '/' || acIdent, ',') FROM tHE_Stock"));
            Assert.Equal(1L, Central("SELECT COUNT(*) FROM tHE_SetItem WHERE acIdent = 'L1'"));
            Assert.Equal(1L, Central("SELECT COUNT(*) FROM tHE_Move WHERE acKey = 'L-1'"));

            // The local stock change and a central item stamped with LOCALTIMESTAMP are both made
            // after the earlier passes.
            Local("UPDATE tHE_Stock SET anStock = 99");
            Central("INSERT INTO tHE_SetItem (acIdent, acClassif, adTimeChg) VALUES ('I4', 'FOOD', LOCALTIMESTAMP)");
            await Pass();

            // The new central item arrives on the next pass.
            Assert.Equal(1L, Local("SELECT COUNT(*) FROM tHE_SetItem WHERE acIdent = 'I4'"));
            // Central's stock row has not changed since the earlier passes, so the new pass does
            // not bring it down again and the local 99 stays.
            Assert.Equal(99m, Local("SELECT anStock FROM tHE_Stock"));
        }

        [Fact]
        public async Task RegistrationAndVersionChecks_UseTheCentralTables()
        {
            // The service's manager is read from its private field.
            var manager = (SynchronizationManager)Field("_synchronizationManager");
            // Registering twice returns an empty string both times and leaves one device row.
            Assert.Equal("", await manager.RegisterCashier("1.0.0"));
            Assert.Equal("", await manager.RegisterCashier("1.0.0"));
            Assert.Equal(1L, Central("SELECT COUNT(*) FROM tPA_SyncDevice WHERE anDeviceId = 1"));

            // Versions are checked against the central version table: 1.0.0 passes and 0.9.0 does
            // not.
            Assert.True(await manager.CheckVersion("1.0.0"));
            Assert.False(await manager.CheckVersion("0.9.0"));

            Assert.True(await _service.CheckVersion());
            // With the central version table emptied, the service's check fails, while the same
            // check with SkipVersionCheck true still passes.
            Central("DELETE FROM tPA_SyncVersion");
            Assert.False(await _service.CheckVersion());
            Assert.True(VersionCheckWithSkipVersionCheckTrue());
        }

        [Fact]
        public async Task AFailingTable_IsLoggedAndTheOthersGoOn()
        {
            // Dropping a local table that the service syncs makes that table's synchronization
            // fail.
            Local("DROP TABLE tPA_SetDocType");
            await Pass();
            await Pass();

            // The log file sits under FileStorageRootFolder and names the failed table. Stock
            // still synced and got a last sync time, but the failed table has none.
            var log = File.ReadAllText(Path.Combine(new AppConfig().FileStorageRootFolder, SyncHelper.LOG_FILE));
            Assert.Contains("Table synchronization failed | table tPA_SetDocType", log);
            Assert.Equal(1L, Local("SELECT COUNT(*) FROM tHE_Stock"));
            var lastTimes = new PantheonSyncConfigurationRepository(new AppConfig());
            Assert.Null(await lastTimes.GetLastSynchronizationTime("tPA_SetDocType", SyncDirection.CENTRAL_TO_LOCAL));
            Assert.NotNull(await lastTimes.GetLastSynchronizationTime("tHE_Stock", SyncDirection.CENTRAL_TO_LOCAL));
        }

        /// <summary>
        /// One timer pass of the service; the timer it re-arms is stopped again.
        /// </summary>
        private async Task Pass()
        {
            // Invoke returns the method's Task as an object, so it is cast before awaiting.
            await (Task)typeof(Service).GetMethod("StartSynchronization", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_service, null);
            ((Timer)Field("_timer")).Stop();
        }

        private object Field(string name)
        {
            return typeof(Service).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_service);
        }

        /// <summary>
        /// The service's own CheckVersion in an application domain whose config says
        /// SkipVersionCheck="true", as the config is read once per domain.
        /// </summary>
        private static bool VersionCheckWithSkipVersionCheckTrue()
        {
            // Copies the test config to a temp file with the SkipVersionCheck value switched. The
            // Replace changes something only if the file contains exactly that attribute text.
            var setup = AppDomain.CurrentDomain.SetupInformation;
            var config = Path.Combine(Path.GetTempPath(), "PantheonSync.Tests.SkipVersionCheck.config");
            File.WriteAllText(config, File.ReadAllText(setup.ConfigurationFile)
                .Replace("key=\"SkipVersionCheck\" value=\"false\"", "key=\"SkipVersionCheck\" value=\"true\""));
            // The new domain uses the same application base, so it loads the same assemblies, but
            // reads the temp config.
            var domain = AppDomain.CreateDomain("SkipVersionCheck", null, new AppDomainSetup { ApplicationBase = setup.ApplicationBase, ConfigurationFile = config });
            try
            {
                // CreateInstanceAndUnwrap gives a proxy, so the probe's CheckVersion runs inside
                // the new domain and only the bool crosses back.
                var probe = (VersionCheckProbe)domain.CreateInstanceAndUnwrap(typeof(VersionCheckProbe).Assembly.FullName, typeof(VersionCheckProbe).FullName);
                return probe.CheckVersion();
            }
            finally
            {
                // Unloading in finally removes the domain even when the check throws.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Runs the service's CheckVersion inside another application domain.
        /// </summary>
        public class VersionCheckProbe : MarshalByRefObject
        {
            public bool CheckVersion()
            {
                // Result waits for the task because the bool has to be returned synchronously
                // across the domain boundary.
                return new Service().CheckVersion().Result;
            }
        }

        private static object Local(string sql)
        {
            // SQL starting with SELECT returns a scalar; anything else is executed and returns
            // what Execute returns.
            return sql.StartsWith("SELECT") ? TestDatabases.Scalar(TestDatabases.LocalConnectionString, sql) : TestDatabases.Execute(TestDatabases.LocalConnectionString, sql);
        }

        private static object Central(string sql)
        {
            return sql.StartsWith("SELECT") ? TestDatabases.Scalar(TestDatabases.CentralConnectionString, sql) : TestDatabases.Execute(TestDatabases.CentralConnectionString, sql);
        }

        /// <summary>
        /// The timer is stopped before the service is disposed, so no pass starts during cleanup.
        /// </summary>
        public void Dispose()
        {
            ((Timer)Field("_timer")).Stop();
            _service.Dispose();
        }
    }
}
