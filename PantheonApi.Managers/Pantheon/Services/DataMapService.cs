using PantheonApi.Managers.Pantheon.Interfaces;

namespace PantheonApi.Managers.Pantheon.Services
{
    /// <summary>
    /// Maps data between the two databases. Registered with the container; no member is called yet.
    /// </summary>
    public class DataMapService : IDataMapService
    {
    }
}
