namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// Moves reference updates. Registered with the container; no member is called yet.
    /// </summary>
    public interface IReferenceUpdatesService
    {
    }
}
