/*
 * Gives a statement an account, held as an entity extender wrapping an account entity with an
 * equatable identifier type.
 */
using MiroLin.BL;
using System;

namespace MiroLin.Tech.BL.RecEngine
{
    public interface IAccountStatement<TAccountExtender, TAccount, TId> 
        where TAccount : class, IEntity<TId> 
        where TAccountExtender : EntityExtender<TAccount, TId>
        where TId : IEquatable<TId>
    {
        TAccountExtender Account { get; set; }
    }
}
