using System;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Tickets
{
    public enum ClassIdMode : byte { Any, Entity, Category, Module }

    /// <summary>The class id of a template: one entity class, an entity category, a module, or any class (Guid.Empty).</summary>
    public class EntityClassId
    {
        public static readonly EntityClassId Any = new EntityClassId(Guid.Empty);

        public EntityClassId(Guid id)
        {
            Id = id;
            Mode = id == Guid.Empty ? ClassIdMode.Any
                : ClassesByIdRegistry.GetTypeById(id) != null ? ClassIdMode.Entity
                : EntityCategoryHelper.GetEntityCategory(id) != null ? ClassIdMode.Category
                : ClassIdMode.Module;
        }

        /// <summary>The class id of a module: its module id in the first four bytes.</summary>
        public EntityClassId(int moduleId) : this(new Guid(moduleId, 0, 0, new byte[8])) { }

        public Guid Id { get; }
        public ClassIdMode Mode { get; }
        public string Code => Mode == ClassIdMode.Any ? SR.AnyType : Id.ToString();

        public override string ToString() => Id.ToString();
    }
}
