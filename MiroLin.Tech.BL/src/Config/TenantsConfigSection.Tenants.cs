using System.Configuration;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>Each tenant has a database of its own (Tenants); else the main connection serves all.</summary>
        [ConfigurationProperty("UseMultiTenancy", DefaultValue = false)]
        public bool UseMultiTenancy => (bool)this["UseMultiTenancy"];

        /// <summary>Full name of the queue reader type the programs use.</summary>
        [ConfigurationProperty("QueueReader")]
        public string QueueReader => (string)this["QueueReader"];

        [ConfigurationProperty("Tenants")]
        [ConfigurationCollection(typeof(TenantElement), AddItemName = "Tenant")]
        public TenantsCollection Tenants => (TenantsCollection)this["Tenants"];
    }

    public class TenantsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement() => new TenantElement();
        protected override object GetElementKey(ConfigurationElement element) => ((TenantElement)element).Code;
    }

    /// <summary>A tenant: its code (the connection code of its sessions) and its database.</summary>
    public class TenantElement : ConfigurationElement
    {
        [ConfigurationProperty("Code", IsRequired = true, IsKey = true)]
        public string Code => (string)this["Code"];

        [ConfigurationProperty("ConectionString", IsRequired = true)]
        public string ConectionString => (string)this["ConectionString"];
    }
}
