using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    /// <summary>The TenantsConfig section of the application configuration.</summary>
    public partial class TenantsConfigSection : ConfigurationSection
    {
        [ConfigurationProperty("CrystalWorkerFolderPath")]
        public string CrystalWorkerFolderPath => (string)this["CrystalWorkerFolderPath"];
    }

    public static class ConfigProvider
    {
        /// <summary>Null when the configuration has no TenantsConfig section.</summary>
        public static TenantsConfigSection TenantsConfig => ConfigurationManager.GetSection("TenantsConfig") as TenantsConfigSection;
    }
}
