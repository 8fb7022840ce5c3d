/*
 * Abstract base for a DTO that carries an entity's Id, the TEntity instance itself and a
 * string-keyed dictionary of extender and UDF values, where TEntity's Id type must match TId.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.OData.DTO
{
    public abstract class DtoEntityWithExtenders<TEntity, TId> : IDtoEntity<TId>
       where TEntity : class, IEntity<TId>
       where TId : IEquatable<TId>
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public TId Id { get; set; }

        /// <summary>
        /// Entity
        /// </summary>
        public TEntity Entity { get; set; }

        /// <summary>
        /// UDF
        /// </summary>
        public IDictionary<string, object> ExtendersAndUdfs { get; set; }
    }
}
