using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>Send HSTS and count only secure connections as authenticated.</summary>
        [ConfigurationProperty("ForceHttpsSecurity", DefaultValue = false)]
        public bool ForceHttpsSecurity => (bool)this["ForceHttpsSecurity"];
    }
}
