namespace PantheonApi.Managers
{
    /// <summary>
    /// Manages the queue of reference updates. Registered with the container; no member is called yet.
    /// </summary>
    public class SynchronizationReferenceUpdateQueueManager : ISynchronizationReferenceUpdateQueueManager
    {
    }
}
