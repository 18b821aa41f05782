using System.Data.Common;
using System.Threading.Tasks;
using PantheonApi.Common;

namespace PantheonApi.Data
{
    /// <summary>
    /// Opens connections to the configured database through the ADO.NET provider that the config
    /// names, so the repositories work with any registered provider.
    /// </summary>
    public class DbConnectionFactory
    {
        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;

        public DbConnectionFactory(AppConfig config)
        {
            _factory = DbProviderFactories.GetFactory(config.DatabaseProviderName);
            _connectionString = config.DatabaseConnectionString;
        }

        /// <summary>
        /// A new, open connection; the caller disposes it.
        /// </summary>
        public async Task<DbConnection> OpenConnectionAsync()
        {
            var connection = _factory.CreateConnection();
            connection.ConnectionString = _connectionString;
            await connection.OpenAsync();
            return connection;
        }

        /// <summary>
        /// A command on the connection, with each value bound to the parameter @p0, @p1, ... in turn.
        /// </summary>
        public static DbCommand CreateCommand(DbConnection connection, string sql, params object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (var i = 0; i < values.Length; i++)
                AddParameter(command, "@p" + i, values[i]);
            return command;
        }

        /// <summary>
        /// Binds a value to a named parameter of the command; null is sent as NULL.
        /// </summary>
        public static void AddParameter(DbCommand command, string name, object value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? System.DBNull.Value;
            command.Parameters.Add(parameter);
        }
    }
}
