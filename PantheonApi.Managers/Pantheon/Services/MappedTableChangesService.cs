using PantheonApi.Managers.Pantheon.Interfaces;

namespace PantheonApi.Managers.Pantheon.Services
{
    /// <summary>
    /// Moves the changes of mapped tables. Registered with the container; no member is called yet.
    /// </summary>
    public class MappedTableChangesService : IMappedTableChangesService
    {
    }
}
