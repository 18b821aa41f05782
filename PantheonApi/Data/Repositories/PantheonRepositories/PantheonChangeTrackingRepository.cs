using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;

namespace PantheonApi.Data.Repositories.PantheonRepositories
{
    /// <summary>
    /// Change tracking of the local database. Registered with the container; no member is called yet.
    /// </summary>
    public class PantheonChangeTrackingRepository : IPantheonChangeTrackingRepository
    {
    }
}
