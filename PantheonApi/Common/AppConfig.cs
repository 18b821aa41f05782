using System;
using System.Configuration;
using System.IO;

namespace PantheonApi.Common
{
    /// <summary>
    /// The application's settings, read from its config file: appSettings keys named as the
    /// properties, and the "PantheonDatabase" connection string for this side's database.
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// Name of the connectionStrings entry of the database this process works on.
        /// </summary>
        public const string DATABASE_CONNECTION_NAME = "PantheonDatabase";

        public AppConfig()
        {
            var settings = ConfigurationManager.AppSettings;
            int.TryParse(settings["LocalDeviceId"], out var localDeviceId);
            LocalDeviceId = localDeviceId;
            LocalDocType = settings["LocalDocType"];
            ApiBaseAddress = settings["ApiBaseAddress"];
            ApiUsername = settings["ApiUsername"];
            ApiPassword = settings["ApiPassword"];
            // A relative folder is taken from the program's own folder, not the working directory.
            FileStorageRootFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["FileStorageRootFolder"] ?? "");
            DatabaseCacheStorageFolder = settings["DatabaseCacheStorageFolder"] ?? "";

            var connection = ConfigurationManager.ConnectionStrings[DATABASE_CONNECTION_NAME];
            DatabaseConnectionString = connection?.ConnectionString;
            DatabaseProviderName = connection?.ProviderName;
        }

        public int LocalDeviceId { get; set; }
        public string LocalDocType { get; set; }
        public string ApiBaseAddress { get; set; }
        public string ApiUsername { get; set; }
        public string ApiPassword { get; set; }
        public string FileStorageRootFolder { get; set; }
        public string DatabaseCacheStorageFolder { get; set; }
        public string DatabaseConnectionString { get; set; }
        /// <summary>
        /// The ADO.NET provider invariant name, looked up in DbProviderFactories.
        /// </summary>
        public string DatabaseProviderName { get; set; }
    }
}
