/*
 * Runs synchronization as a Windows service that repeats its work on a one-shot timer. The
 * constructor registers repository, manager and service types in a Unity container and resolves a
 * single SynchronizationManager that serves the whole life of the service. OnStart checks the
 * version and runs a first pass. Each pass ends by restarting the timer, so the next pass begins
 * ten seconds after the previous one finishes. The first passes register the cashier; later passes
 * check the version and then synchronize.
 */
using PantheonApi.Common;
using PantheonApi.Contracts;
using PantheonApi.Data;
using PantheonApi.Data.Repositories.PantheonRepositories;
using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;
using PantheonApi.Managers;
using PantheonApi.Managers.Helpers;
using PantheonApi.Managers.Pantheon;
using PantheonApi.Managers.Pantheon.Interfaces;
using PantheonApi.Managers.Pantheon.Services;
using PantheonSync.ApiHttpClient;
using PantheonSync.DependencyGraphGenerator;
using System;
using System.Configuration;
using System.Configuration.Install;
using System.Diagnostics;
using System.Reflection;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Timers;
using Unity;

namespace PantheonSync.PaSynchronizationService
{
    public class PaSynchronizationService : ServiceBase
    {
        /// <summary>
        /// One-shot timer (AutoReset is false). StartSynchronization restarts it after each pass,
        /// so a slow pass delays the next one instead of running alongside it.
        /// </summary>
        Timer _timer;
        readonly IUnityContainer _container = new UnityContainer();
        /// <summary>
        /// Gap between the end of one pass and the start of the next: 10 s becomes an Interval of
        /// 10 * 1000 = 10000 ms.
        /// </summary>
        const int TIMER_INTERVAL_SECONDS = 10;
        SyncHelper _syncHelper;
        SynchronizationManager _synchronizationManager;

        /// <summary>
        /// Stays false until RegisterCashier returns an empty or whitespace result. While it is
        /// false, each pass only retries registration.
        /// </summary>
        bool isCashierRegistered = false;

        private System.ComponentModel.IContainer components;

        public PaSynchronizationService()
        {
            InitializeComponent();

            _container.RegisterType<AppConfig>();
            _container.RegisterType<ISyncConfigurationManager, SyncConfigurationManager>();
            _container.RegisterType<IPantheonDataRepository, PantheonDataRepository>();
            _container.RegisterType<IIdentityMapRepository, IdentityMapRepository>();
            _container.RegisterType<ISynchronizationReferenceUpdateQueueManager, SynchronizationReferenceUpdateQueueManager>();
            _container.RegisterType<IPantheonReferenceUpdateQueueRepository, PantheonReferenceUpdateQueueRepository>();
            _container.RegisterType<IPantheonChangeTrackingRepository, PantheonChangeTrackingRepository>();
            _container.RegisterType<ISynchronizationReferenceUpdateQueueManager, SynchronizationReferenceUpdateQueueManager>();
            _container.RegisterType<IDependencyGraphGenerator, DependencyGraphGenerator.DependencyGraphGenerator>();
            _container.RegisterType<IPantheonSyncConfigurationRepository, PantheonSyncConfigurationRepository>();
            _container.RegisterType<IPantheonRemoteDataRepository, PaApiClient>();
            _container.RegisterType<ISyncAPIService, SyncAPIService>();
            _container.RegisterType<IDataMapService, DataMapService>();
            _container.RegisterType<IHelperService, HelperService>();
            _container.RegisterType<IRegularTableChangesService, RegularTableChangesService>();
            _container.RegisterType<IMappedTableChangesService, MappedTableChangesService>();
            _container.RegisterType<IReferenceUpdatesService, ReferenceUpdatesService>();
            _container.RegisterType<ISynchronizationManager, SynchronizationManager>();

            // Resolved once, so the same manager instance, including its newSyncInfoLogged flag,
            // serves every pass. Unity builds its constructor dependencies from the registrations
            // above.
            _synchronizationManager = _container.Resolve<SynchronizationManager>();

            _timer = new Timer();
            _timer.Elapsed += Timer_Elapsed;
            _timer.AutoReset = false;
            _timer.Interval = TIMER_INTERVAL_SECONDS * 1000;
            _syncHelper = new SyncHelper(_container.Resolve<AppConfig>());
        }

       

        /// <summary>
        /// Handles every pass after the first. Because nothing awaits an async void handler, an
        /// exception not caught here would reach no caller.
        /// </summary>
        private async void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {

                await StartSynchronization();

            }
            catch (Exception err)
            {
                SyncHelper.Log("Error", "Error while synchronizing (Timer_Elapsed)", "All", null, err.Message + err.InnerException?.Message, null);
            }
        }

        /// <summary>
        /// The timer is not started here. If the version check fails, the method returns before the
        /// first pass, and no pass follows.
        /// </summary>
        protected async override void OnStart(string[] args)
        {
            SyncHelper.Log("Info", "Service start", "All");

            if (!await CheckVersion())
            {
                SyncHelper.Log("Error", "Please install correct version.", "All");
                return;
            }

            try
            {
                await StartSynchronization();
            }
            catch (Exception e)
            {
                SyncHelper.Log("Error", "Error while synchronizing (OnStart)", "All", null, e.Message + e.InnerException?.Message, null);
            }

        }

        /// <summary>
        /// Runs one pass. It either registers the cashier or, once registered, checks the version,
        /// reports it and synchronizes.
        /// </summary>
        async Task StartSynchronization()
        {
            try
            {
                if (!isCashierRegistered)
                {
                    SyncHelper.Log("Info", "Start cashier registration", "All");
                    var appVersion = GetAssemblyVersion();
                    var syncRegistrationResult = await _synchronizationManager.RegisterCashier(appVersion);
                    // A non-empty message means registration failed. It is logged and the flag
                    // stays false, so the next pass retries. After a success this pass ends, and
                    // synchronizing begins on the next tick, 10 s later.
                    if (!string.IsNullOrWhiteSpace(syncRegistrationResult))
                    {
                        SyncHelper.Log("Error", syncRegistrationResult, "API");
                    }
                    else
                    {
                        isCashierRegistered = true;
                    }

                }
                else
                {
                    // Unlike in OnStart, a failed check here only skips this pass. The timer keeps
                    // running, so the check repeats every 10 s.
                    if (!await CheckVersion())
                    {
                        SyncHelper.Log("Error", "Please install correct version.", "All");
                    }
                    else
                    {
                        var appVersion = GetAssemblyVersion();
                        await _synchronizationManager.UpdateVersionInfo(appVersion);

                        // The start message is logged once per run of successful passes. The catch
                        // below clears the flag, so the first pass after a failure logs it again.
                        if (!_synchronizationManager.newSyncInfoLogged)
                        {
                            SyncHelper.Log("Info", "Start new synchronization", "All");
                            _synchronizationManager.newSyncInfoLogged = true;
                        }

                        await _synchronizationManager.Synchronize();
                    }
                }
            }
            catch (Exception e)
            {
                SyncHelper.Log("Fatal", "Error while synchronizing", "All", null, e.Message + e.InnerException?.Message, null);
                _synchronizationManager.newSyncInfoLogged = false;
            }
            // This sits outside the try, so a pass that throws still schedules the next one.
            _timer.Start();
        }

        protected override void OnStop()
        {
            SyncHelper.Log("Fatal", "Service stopped", "All", null, "", null);
        }

        private string GetAssemblyVersion()
        {
            // Reads the ProductVersion from the file version resource of the running assembly.
            // That string is used for registration, version checks and version updates.
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        }

        public async Task<bool> CheckVersion()
        {
            // The comparison is exact and case-sensitive. Only "true" skips the check; "True" or a
            // missing key falls through to the manager's check.
            if (ConfigurationManager.AppSettings["SkipVersionCheck"] == "true")
            {
                return true;
            }
            var clientSyncVersion = GetAssemblyVersion();
            return await _synchronizationManager.CheckVersion(clientSyncVersion);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "PaSynchronizationService";
        }
    }
}
