using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;

namespace PantheonApi.Data.Repositories.PantheonRepositories
{
    /// <summary>
    /// Identity map of the synchronized rows. Registered with the container; no member is called yet.
    /// </summary>
    public class IdentityMapRepository : IIdentityMapRepository
    {
    }
}
