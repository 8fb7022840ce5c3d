/*
 * Stores a warning text for any entity, identified by its class id and its id as a string.
 * EntityType converts between a Type and the stored ClassId through ClassesByIdRegistry. Entity
 * loads the referenced record on demand from the repository for that type and caches it. The
 * NHibernate map stores Warning as an unbounded nvarchar.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Warnings
{
    [ClassId("7349D765-AADA-4B4A-8F36-04B19C0DDAB1")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityName_EntityWarnings", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityWarning : EntityVersioned<long>, IEntityIndirectReference
    {
        public virtual Guid ClassId { get; set; }

        public virtual Type EntityType
        {
            get => ClassesByIdRegistry.GetTypeById(ClassId);
            set
            {
                // A null type, or a type missing from the registry, is stored as Guid.Empty.
                ClassId = value == null || !ClassesByIdRegistry.IdByType.TryGetValue(value, out var info) ? Guid.Empty : info.Item1;
            }
        }

        public virtual string EntityId { get; set; }
        
        public virtual string Warning { get; set; }
        
        [SkipPropertyInMapping] public virtual IEntity Entity
        {
            get
            {
                if (_entitySeted != null)
                {
                    return _entitySeted;
                }

                // An empty id or "0" counts as no reference, and null is returned without a
                // repository lookup.
                if (string.IsNullOrEmpty(EntityId) || EntityId == "0")
                {
                    return null;
                }

                var rep = RepositoryHelper.GetRepositoryByType(EntityType);
                if (rep != null)
                {
                    // The string id is converted to the id type that GetIdType reports; for
                    // example "42" becomes 42 when that type is long.
                    _entitySeted = (IEntity)rep.Get(Convert.ChangeType(EntityId, EntityType.GetIdType()), EagerLoadingMode.None);
                }

                // When no repository is found or the lookup yields null, nothing is cached, so the
                // next read tries again.
                return _entitySeted;
            }
            set
            {
                _entitySeted = value;
            }
        }

        private IEntity _entitySeted;
    }

    /// <summary>The warnings of a record are a text of any length.</summary>
    public class EntityWarningNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<EntityWarning>
    {
        public EntityWarningNhibMap() => Property(x => x.Warning, m => m.SetNVarcharMax());
    }
}
