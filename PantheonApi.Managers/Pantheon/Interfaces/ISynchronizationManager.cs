using System.Threading.Tasks;

namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// The till's side of the synchronization: its registration and version with the central
    /// database, and the synchronization passes.
    /// </summary>
    public interface ISynchronizationManager
    {
        /// <summary>
        /// Blank once the till is registered centrally; otherwise the reason it is not.
        /// </summary>
        Task<string> RegisterCashier(string appVersion);

        /// <summary>
        /// True when the central database approves the version.
        /// </summary>
        Task<bool> CheckVersion(string version);

        /// <summary>
        /// Records the running version and the time with the till's central registration.
        /// </summary>
        Task UpdateVersionInfo(string version);

        /// <summary>
        /// Moves every table's changes since its last synchronization, in dependency order.
        /// </summary>
        Task Synchronize();
    }
}
