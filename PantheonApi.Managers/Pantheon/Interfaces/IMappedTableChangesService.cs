namespace PantheonApi.Managers.Pantheon.Interfaces
{
    /// <summary>
    /// Moves the changes of mapped tables. Registered with the container; no member is called yet.
    /// </summary>
    public interface IMappedTableChangesService
    {
    }
}
