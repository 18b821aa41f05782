namespace PantheonApi.Data.Repositories.PantheonRepositories.Interfaces
{
    /// <summary>
    /// Queue of reference updates. Registered with the container; no member is called yet.
    /// </summary>
    public interface IPantheonReferenceUpdateQueueRepository
    {
    }
}
