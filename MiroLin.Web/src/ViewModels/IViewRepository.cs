/*
 * Repository adding template creation for T from an EntityWithExtenders sharing the same TId.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Web.ViewModels
{
    public interface IViewRepository<T, TId> : IRepository<T, TId> where T : class, IEntity<TId>
        where TId : IEquatable<TId>
    {
        EntityWithExtenders<T, TId> CreateNewTemplateWithExtenders<TEntity>(EntityWithExtenders<TEntity, TId> eweToInit)
            where TEntity : class, IEntity<TId>;
    }
}
