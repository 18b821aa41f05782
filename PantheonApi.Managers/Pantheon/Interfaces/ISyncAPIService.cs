namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// Calls of the synchronization API. Registered with the container; no member is called yet.
    /// </summary>
    public interface ISyncAPIService
    {
    }
}
