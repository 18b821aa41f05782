/*
 * Three string properties for a key column; PrimaryKeyHelper reads only type.
 */
namespace PantheonSync.Common.Helpers
{
    public class PrimaryKeyDefinitionJsonData
    {
        public string column { get; set; }
        public string type { get; set; }
        public string length { get; set; }
    }
}
