using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>The workgroup the sign-in service (FCS) signs the tenant's users into.</summary>
        [ConfigurationProperty("FCSWorkgroup", DefaultValue = "")]
        public string FCSWorkgroup => (string)this["FCSWorkgroup"];
    }
}
