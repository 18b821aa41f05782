using PantheonApi.Managers.Pantheon.Interfaces;

namespace PantheonApi.Managers.Pantheon.Services
{
    /// <summary>
    /// Calls of the synchronization API. Registered with the container; no member is called yet.
    /// </summary>
    public class SyncAPIService : ISyncAPIService
    {
    }
}
