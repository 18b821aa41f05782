namespace PantheonApi.Data.Repositories.PantheonRepositories.Interfaces
{
    /// <summary>
    /// Identity map of the synchronized rows. Registered with the container; no member is called yet.
    /// </summary>
    public interface IIdentityMapRepository
    {
    }
}
