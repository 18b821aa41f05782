namespace PantheonApi.Data.Repositories.PantheonRepositories.Interfaces
{
    /// <summary>
    /// Change tracking of the local database. Registered with the container; no member is called yet.
    /// </summary>
    public interface IPantheonChangeTrackingRepository
    {
    }
}
