/*
 * Declares SkipDBCheck and the ExternalLinks list of the tenants section. Each add element becomes
 * an ExternalLinkElement, and the collection keys it by Key, so a link is found by its key rather
 * than by its position.
 */
using System;
using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>Turns off the check that the database version matches the application's.</summary>
        [ConfigurationProperty("SkipDBCheck", DefaultValue = false)]
        public bool SkipDBCheck => (bool)this["SkipDBCheck"];

        /// <summary>Links by key: &lt;ExternalLinks&gt;&lt;add Key="OnlineHelpDefault" Url="https://..." /&gt;&lt;/ExternalLinks&gt;.</summary>
        [ConfigurationProperty("ExternalLinks")]
        public ExternalLinkElementCollection ExternalLinks => (ExternalLinkElementCollection)this["ExternalLinks"];
    }

    public class ExternalLinkElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() => new ExternalLinkElement();
        /// <summary>
        /// Key is the collection key, so entries are told apart and looked up by it.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element) => ((ExternalLinkElement)element).Key;
    }

    public class ExternalLinkElement : ConfigurationElement
    {
        [ConfigurationProperty("Key", IsRequired = true, IsKey = true)]
        public string Key => (string)this["Key"];

        /// <summary>
        /// Converted to System.Uri, so a value that is not a valid URI fails conversion instead of
        /// reaching callers as text.
        /// </summary>
        [ConfigurationProperty("Url", IsRequired = true)]
        public Uri Url => (Uri)this["Url"];
    }
}
