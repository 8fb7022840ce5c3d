/*
 * Declares the Browsers list of the tenants section. Each add element becomes a BrowserElement,
 * and the collection keys it by Name.
 */
using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>The browsers the web application accepts, each with its lowest version: &lt;Browsers&gt;&lt;add Name="Chrome" Version="80" /&gt;&lt;/Browsers&gt;.</summary>
        [ConfigurationProperty("Browsers")]
        public BrowserElementCollection Browsers => (BrowserElementCollection)this["Browsers"];
    }

    public class BrowserElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() => new BrowserElement();
        protected override object GetElementKey(ConfigurationElement element) => ((BrowserElement)element).Name;
    }

    public class BrowserElement : ConfigurationElement
    {
        /// <summary>
        /// Required and the key, so an add element without a Name is rejected when the section
        /// loads.
        /// </summary>
        [ConfigurationProperty("Name", IsRequired = true, IsKey = true)]
        public string Name => (string)this["Name"];

        /// <summary>
        /// Read as decimal, so both 80 and 80.5 are accepted, while text that is not a number fails
        /// conversion.
        /// </summary>
        [ConfigurationProperty("Version", IsRequired = true)]
        public decimal Version => (decimal)this["Version"];
    }
}
