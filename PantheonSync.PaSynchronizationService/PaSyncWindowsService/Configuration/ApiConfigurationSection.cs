/*
 * Defines a configuration section that requires an apiConfiguration child element, typed as
 * ApiConfigurationElement, so the apiUrl value can be read from the application's config file.
 */
using System.Configuration;

namespace PantheonSync.PaSyncWindowsService.Configuration
{
    public class ApiConfigurationSection : ConfigurationSection
    {
        const string _API_CONFIGURATION = "apiConfiguration";

        [ConfigurationProperty(_API_CONFIGURATION, IsRequired = true)]
        public ApiConfigurationElement ApiConfiguration
        {
            get { return (ApiConfigurationElement)base[_API_CONFIGURATION]; }
            set { this[_API_CONFIGURATION] = value; }
        }
    }
}
