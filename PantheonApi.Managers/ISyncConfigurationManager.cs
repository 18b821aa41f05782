namespace PantheonApi.Managers
{
    /// <summary>
    /// Manages the synchronization configuration. Registered with the container; no member is called yet.
    /// </summary>
    public interface ISyncConfigurationManager
    {
    }
}
