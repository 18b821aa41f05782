using PantheonApi.Managers.Pantheon.Interfaces;

namespace PantheonApi.Managers.Pantheon.Services
{
    /// <summary>
    /// Helpers of the synchronization services. Registered with the container; no member is called yet.
    /// </summary>
    public class HelperService : IHelperService
    {
    }
}
