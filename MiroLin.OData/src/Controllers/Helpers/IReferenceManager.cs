/*
 * Contract for editing navigation links on an entity by property name. It can add a referenced
 * entity to a collection or set it as a single value. It can also remove a link from a collection
 * or clear a single-valued property.
 */
using System;
using MiroLin.BL;

namespace MiroLin.OData.Controllers.Helpers
{
    public interface IReferenceManager
    {
        void CreateRef<TEntity, TId>(TEntity entity, string navigationProperty, object key)
            where TEntity : IEntity<TId>;
        void DeleteCollectionRef<TEntity, TId>(TEntity entity, string navigationProperty, object key)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>;
        void DeletePropertyRef<TEntity, TId>(TEntity entity, string navigationProperty)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>;
    }
}
