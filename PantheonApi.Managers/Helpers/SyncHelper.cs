using System;
using System.IO;
using Newtonsoft.Json;
using PantheonApi.Common;

namespace PantheonApi.Managers.Helpers
{
    /// <summary>
    /// The synchronization log: one timestamped line a call, appended to the log file under the
    /// file storage root folder and written to the console.
    /// </summary>
    public class SyncHelper
    {
        /// <summary>
        /// The log file's path below the file storage root folder.
        /// </summary>
        public const string LOG_FILE = "Logs/PaSynchronizationService.log";

        private static readonly object _lock = new object();
        private static string _logFilePath;

        /// <summary>
        /// Places the log file under the configured file storage root folder.
        /// </summary>
        public SyncHelper(AppConfig config)
        {
            _logFilePath = Path.Combine(config.FileStorageRootFolder, LOG_FILE);
        }

        public static void Log(string level, string message, string area)
        {
            Log(level, message, area, null, null, null);
        }

        /// <summary>
        /// Logs the message with the table it concerns, details such as an error text, and data
        /// written as JSON; each of these may be null.
        /// </summary>
        public static void Log(string level, string message, string area, string tableName, string details, object data)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] [{area}] {message}";
            if (!string.IsNullOrEmpty(tableName))
                line += $" | table {tableName}";
            if (!string.IsNullOrEmpty(details))
                line += $" | {details}";
            if (data != null)
                line += $" | {JsonConvert.SerializeObject(data)}";

            lock (_lock)
            {
                Console.WriteLine(line);
                if (_logFilePath == null)
                    return;
                Directory.CreateDirectory(Path.GetDirectoryName(_logFilePath));
                File.AppendAllText(_logFilePath, line + Environment.NewLine);
            }
        }
    }
}
