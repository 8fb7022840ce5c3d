/*
 * Declares the BLModules list and the DocuSign child element of the tenants section; DocuSign
 * carries only IsEnabled.
 */
using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>Name parts of the module assemblies to load, comma separated.</summary>
        [ConfigurationProperty("BLModules")]
        public string BLModules => (string)this["BLModules"];

        [ConfigurationProperty("DocuSign")]
        public DocuSignElement DocuSign => (DocuSignElement)this["DocuSign"];
    }

    public class DocuSignElement : ConfigurationElement
    {
        /// <summary>
        /// Reads false when the element or the attribute is absent, so DocuSign stays off unless it
        /// is set explicitly.
        /// </summary>
        [ConfigurationProperty("IsEnabled", DefaultValue = false)]
        public bool IsEnabled => (bool)this["IsEnabled"];
    }
}
