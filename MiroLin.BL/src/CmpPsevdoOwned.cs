using System;

namespace MiroLin.BL
{
    /// <summary>Base of the components: value parts stored in the columns of their owner's table.</summary>
    public class Cmp
    {
    }

    /// <summary>
    /// Pseudo-component: a part of its owner entity kept in a table of its own, with its own id.
    /// </summary>
    public class CmpPsevdo<TId> : Entity<TId>, ICmpPsevdo where TId : IEquatable<TId>
    {
        object ICmpPsevdo.Id { get => ((IEntity)this).Id; set => ((IEntity)this).Id = value; }
    }

    /// <summary>
    /// Pseudo-component belonging to one owner entity (a detail row of a master-detail relation).
    /// </summary>
    public class CmpPsevdoOwned<TId, TOwner> : CmpPsevdo<TId>, IChildEntity<TOwner, TId> where TId : IEquatable<TId>
    {
        [Newtonsoft.Json.JsonIgnore]
        public virtual TOwner Owner { get; set; }
    }
}
