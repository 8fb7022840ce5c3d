/*
 * Defines the shared base entity for export endpoints (a versioned, long-keyed entity with Code,
 * Description and Notes), plus its validator and its NHibernate class map.
 */
#nullable enable
using NHibernate.Criterion;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>
    /// Common base for export endpoints such as folders and outgoing mails.
    /// </summary>
    [LookupEntity(false)]
    public class BaseEndpoint : EntityVersioned<long>, IEntityWithCode
    {
        /// <summary>
        /// Nullable in the type, but the validator below rejects null or empty values, so a valid
        /// endpoint always has a Code.
        /// </summary>
        public virtual string? Code { get; set; }
        public virtual string? Description { get; set; }
        public virtual string? Notes { get; set; }
    }

    public class BaseEndpointValidator : ValidationDefEx<BaseEndpoint>
    {
        public BaseEndpointValidator()
        {
            // Every endpoint needs a non-empty Code.
            Define(x => x.Code).NotNullableAndNotEmpty();
        }
    }

    public class BaseEndpointNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<BaseEndpoint>
    {
        public BaseEndpointNhibMap()
        {
            // The table name is set through MappingConvention with this map instance rather than
            // directly on the mapping.
            MappingConvention.TableName(this, "BASENDP");

            // Read-write second-level cache.
            Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });
        }
    }
}
