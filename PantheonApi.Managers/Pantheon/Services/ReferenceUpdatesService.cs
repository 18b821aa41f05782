using PantheonApi.Managers.Pantheon.Interfaces;

namespace PantheonApi.Managers.Pantheon.Services
{
    /// <summary>
    /// Moves reference updates. Registered with the container; no member is called yet.
    /// </summary>
    public class ReferenceUpdatesService : IReferenceUpdatesService
    {
    }
}
