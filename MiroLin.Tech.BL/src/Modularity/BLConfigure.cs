/*
 * Registers this module with the mapping conventions when the business layer is configured: the
 * table prefix for its entities and the Envers revision entity with its listener.
 */
using MiroLin.BL;
using MiroLin.BL.Modularity;

namespace MiroLin.Tech.BL.Modularity
{
    public class BLConfigure : IBLModuleConfigure
    {
        /// <summary>Table prefix of the MiroLin.Tech.BL entities (TH_UDFDEF, ...).</summary>
        public const string MODULE_CODE = "TH";

        public void Configure()
        {
            MappingConvention.ModuleRegisterTablePrefixByNamespace(typeof(BLConfigure), MODULE_CODE);
            // The revision setup is passed as a lambda, so the Envers configuration is fetched
            // from the container only when that lambda runs, not during Configure.
            MappingConvention.ModuleRegisterRevisionListener(() => IocContainer.Get<NHibernate.Envers.Configuration.Fluent.FluentConfiguration>()
                .SetRevisionEntity<Envers.RevisionDataEx>(e => e.Id, e => e.RevisionDateTime, new Envers.RevisionListenerEx()));
        }
    }
}
