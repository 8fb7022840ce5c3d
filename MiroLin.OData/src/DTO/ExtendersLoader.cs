/*
 * Builds AutoMapper per-call option callbacks that fetch extenders and UDFs for the given ids and
 * store them under the context items that the extenders profile reads. The repository is queried
 * when AutoMapper invokes the callback, not when the callback is built.
 */
using AutoMapper;
using MiroLin.BL;
using System;
using System.Collections.Generic;

namespace MiroLin.OData.DTO
{
    public static class ExtendersLoader
    {
        public static Action<IMappingOperationOptions> Load<TEntity, TId>(
            IReadOnlyCollection<TId> ids,
            IRepository<TEntity, TId> repository)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
        {
            return (IMappingOperationOptions opts) =>
            {
                opts.Items["extenders"] = repository.GetExtenders(ids);
                opts.Items["udfs"] = repository.GetUDFs(ids);
            };
        }
        /// <summary>
        /// Single-id shortcut that wraps the id in a one-element array.
        /// </summary>
        public static Action<IMappingOperationOptions> Load<TEntity, TId>(
            TId id,
            IRepository<TEntity, TId> repository)
            where TEntity : Entity<TId>
            where TId : IEquatable<TId>
            => Load(new TId[] { id }, repository);
    }
}
