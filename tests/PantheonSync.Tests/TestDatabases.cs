using System;
using System.Configuration;
using System.IO;
using Npgsql;
using PantheonApi.Common;
using PaApiStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PantheonSync.Tests
{
    /// <summary>
    /// The two sample databases that test.sh creates, loaded anew for each test, and the PA web
    /// API stand-in serving the central one at the tests' ApiBaseAddress.
    /// </summary>
    public static class TestDatabases
    {
        private static PaApiStubServer _stub;

        public static string CentralConnectionString => ConfigurationManager.ConnectionStrings["CentralTestDatabase"].ConnectionString;
        public static string LocalConnectionString => new AppConfig().DatabaseConnectionString;

        /// <summary>
        /// Loads both databases anew, empties the schema cache and starts the stand-in once.
        /// </summary>
        public static void Reset()
        {
            Run(LocalConnectionString, "local.sql", "SyncTables.sql");
            Run(CentralConnectionString, "local.sql", "central.sql");
            var cache = new AppConfig().FileStorageRootFolder;
            if (Directory.Exists(cache))
                Directory.Delete(cache, true);
            if (_stub == null)
            {
                var central = new AppConfig { DatabaseConnectionString = CentralConnectionString };
                _stub = new PaApiStubServer(central, central.ApiBaseAddress);
                _stub.Start();
            }
        }

        /// <summary>
        /// The first column of the first row of a query, or null.
        /// </summary>
        public static object Scalar(string connectionString, string sql)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                    return command.ExecuteScalar();
            }
        }

        public static int Execute(string connectionString, string sql)
        {
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                    return command.ExecuteNonQuery();
            }
        }

        private static void Run(string connectionString, params string[] files)
        {
            foreach (var file in files)
                Execute(connectionString, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sql", file)));
        }
    }
}
