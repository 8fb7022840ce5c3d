/*
 * Declares the contract for user-defined fields of entities. A value carries the Code of its
 * definition, a Value and its Owner entity, and a definition exposes its type's Code and Caption.
 * The manager works per entity type: it answers whether fields are configured, lists their
 * definitions and the entity type a field refers to, and loads, defaults, saves, deletes and
 * calculates an entity's whole set of values.
 */
using System;
using System.Collections.Generic;

namespace MiroLin.BL.UDF
{
    /// <summary>
    /// A user-defined field value of an entity (Owner), found by its definition's Code.
    /// </summary>
    public interface IEntityUDFBase : IEntityVersioned
    {
        string Code { get; }
        object Value { get; set; }
        IEntity Owner { get; set; }
    }

    /// <summary>
    /// Adds no members; it only binds a value to an entity type and id type, so each set passed to
    /// the manager holds values of a single entity type.
    /// </summary>
    public interface IEntityUDFBase<TEntity, TId> : IEntityUDFBase
    {
    }

    public interface IUDFTpBase
    {
        string Code { get; }
        string Caption { get; }
    }

    public interface IUDFDefBase
    {
        IUDFTpBase UDFTpBase { get; }
    }

    /// <summary>
    /// Definitions, defaults, loading and saving of the user-defined fields of entities.
    /// </summary>
    public interface IUDFManager
    {
        bool IsUDFsConfiguredForEntity(Type entityType);
        IEnumerable<IUDFDefBase> GetDefsBase(Type entityType);
        Type GetEntityTypeReferencedByUdf(Type entityType, string udfCode);
        void ClearUdfDefStore();
        /// <summary>
        /// Each generic method carries the same constraints: a class entity whose id type is
        /// IEquatable, so ids can be compared without boxing.
        /// </summary>
        ISet<IEntityUDFBase<TEntity, TId>> GetCompleteUDFsSet<TEntity, TId>(TEntity entity, ISet<IEntityUDFBase<TEntity, TId>> stored)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>;
        void SetUDFDefaults<TEntity, TId>(EntityWithExtenders<TEntity, TId> entity)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>;
        /// <summary>
        /// Takes both the edited set (udfs) and the stored set, plus the session helper used for
        /// persistence; the bool result is the implementation's to define.
        /// </summary>
        bool SaveCompleteUDFsSet<TEntity, TId>(TEntity entity, ISet<IEntityUDFBase<TEntity, TId>> udfs, ISet<IEntityUDFBase<TEntity, TId>> stored, ISessionHelper ses)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>;
        void DeleteCompleteUDFsSet<TEntity, TId>(TEntity entity, ISet<IEntityUDFBase<TEntity, TId>> stored, ISessionHelper ses)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>;
        void CalcUDFValues<TEntity, TId>(IEnumerable<EntityWithExtenders<TEntity, TId>> entities)
            where TEntity : class, IEntity<TId> where TId : IEquatable<TId>;
    }
}
