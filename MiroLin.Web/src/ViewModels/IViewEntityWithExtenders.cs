/*
 * Entity with extenders exposing its wrapped Source; an internal generic form adds Inititalize.
 */
using System;
using MiroLin.BL;

namespace MiroLin.Web.ViewModels
{
    public interface IViewEntityWithExtenders : IEntityWithExtenders
    {
        IEntityWithExtenders Source { get; }
    }

    /// <summary>
    /// Internal, so only this assembly can implement it or call Inititalize.
    /// </summary>
    internal interface IViewEntityWithExtenders<TId> : IViewEntityWithExtenders where TId : IEquatable<TId>
    {
        void Inititalize<TEntity>(IEntityWithExtenders dbEwe, EntityWithExtenders<TEntity, TId> source)
            where TEntity : class, IEntity<TId>;
    }
}
