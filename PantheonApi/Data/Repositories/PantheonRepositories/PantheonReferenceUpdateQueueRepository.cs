using PantheonApi.Data.Repositories.PantheonRepositories.Interfaces;

namespace PantheonApi.Data.Repositories.PantheonRepositories
{
    /// <summary>
    /// Queue of reference updates. Registered with the container; no member is called yet.
    /// </summary>
    public class PantheonReferenceUpdateQueueRepository : IPantheonReferenceUpdateQueueRepository
    {
    }
}
