using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>Name parts of the module assemblies the OData service loads, comma separated.</summary>
        [ConfigurationProperty("APIModules", DefaultValue = "*")]
        public string APIModules => (string)this["APIModules"];

        /// <summary>The PWA's https address; the OData service allows cross-origin calls from it.</summary>
        [ConfigurationProperty("PWAHttpsUrlPath")]
        public string PWAHttpsUrlPath => (string)this["PWAHttpsUrlPath"];

        /// <summary>The OData service's address.</summary>
        [ConfigurationProperty("ODataUrlPath")]
        public string ODataUrlPath => (string)this["ODataUrlPath"];
    }
}
