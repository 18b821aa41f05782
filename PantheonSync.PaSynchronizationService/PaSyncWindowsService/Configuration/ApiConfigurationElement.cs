/*
 * Maps a configuration element whose required apiUrl attribute is read and written as the ApiUrl
 * string through the ConfigurationElement indexer.
 */
using System.Configuration;

namespace PantheonSync.PaSyncWindowsService.Configuration
{
    public class ApiConfigurationElement : ConfigurationElement
    {
        const string _API_URL = "apiUrl";

        [ConfigurationProperty(_API_URL, IsRequired = true)]
        public string ApiUrl
        {
            get { return (string)base[_API_URL]; }
            set { this[_API_URL] = value; }
        }
    }
}
