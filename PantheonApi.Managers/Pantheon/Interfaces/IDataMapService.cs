namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// Maps data between the two databases. Registered with the container; no member is called yet.
    /// </summary>
    public interface IDataMapService
    {
    }
}
