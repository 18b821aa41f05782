/*
 * Contract for building a table DependencyGraph from a database version and schema hash.
 */
using PantheonSync.DependencyGraphGenerator;
using System.Threading.Tasks;

namespace PantheonSync.DependencyGraphGenerator
{
    public interface IDependencyGraphGenerator
    {
        Task<DependencyGraph> Generate(string databaseVersion, string schemaHash);
    }
}
