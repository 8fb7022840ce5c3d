/*
 * Picks the connection string of the current session and registers that lookup with the Windsor
 * container. The installer maps IConectionContext to TenantsConnectionContext with
 * PerUsageSesionLifestyle; a caller sets ConnectionCode, and the parameterless GetConnectionString
 * then resolves it.
 */
using System.Configuration;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.BL.NhibTune;

namespace MiroLin.Tech.BL.Config
{
    public partial class TenantsConfigSection
    {
        /// <summary>
        /// Used whenever the connection code is null or empty.
        /// </summary>
        [ConfigurationProperty("MainConectionString")]
        public string MainConectionString => (string)this["MainConectionString"];
    }

    /// <summary>The connection of the session: the main one for an empty code, else the connection string of that name in the configuration.</summary>
    public class TenantsConnectionContext : IConectionContext
    {
        public string ConnectionCode { get; set; }

        /// <summary>
        /// Goes through the overload with the stored code, so both overloads choose a connection in
        /// the same way.
        /// </summary>
        public string GetConnectionString() => GetConnectionString(ConnectionCode);

        /// <summary>
        /// Example: an empty code gives MainConectionString, and code T1 gives the
        /// connectionStrings entry named T1.
        /// </summary>
        public string GetConnectionString(string connectionCode) => string.IsNullOrEmpty(connectionCode)
            ? ConfigProvider.TenantsConfig.MainConectionString
            : ConfigurationManager.ConnectionStrings[connectionCode].ConnectionString;
    }

    public class TenantsConnectionIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store) =>
            container.Register(Component.For<IConectionContext>().ImplementedBy<TenantsConnectionContext>().PerUsageSesionLifestyle());
    }
}
