namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// Helpers of the synchronization services. Registered with the container; no member is called yet.
    /// </summary>
    public interface IHelperService
    {
    }
}
