/*
 * Serves read-only OData queries over DTOs backed by an entity repository. It picks one of two
 * paths by whether TDto derives from DtoEntityWithExtenders. Plain DTOs are projected inside the
 * query itself. DTOs with extenders are built differently: the request is rewritten into entity
 * query options, the matching entities are loaded, their extenders are loaded by id, and both are
 * mapped in memory. MapToDto follows the same split for single entities and is shared with the
 * writable subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using AutoMapper.QueryableExtensions;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;
using MiroLin.BL;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.OData.DTO;

namespace MiroLin.OData.Controllers.Dto
{
    public abstract class NextODataReadonlyDtoController<TEntity, TDto, TId>
        : BaseNextODataReadonlyController<TEntity, TDto, TId>
        where TEntity : Entity<TId>
        where TDto : class
        where TId : IEquatable<TId>
    {
        protected IMapperHelper MapperHelper { get; }

        /// <summary>
        /// Depends only on the type parameters, so it is the same for every instance of a given
        /// closed controller type.
        /// </summary>
        protected bool IsDtoWithExtenders => typeof(DtoEntityWithExtenders<TEntity, TId>).IsAssignableFrom(typeof(TDto));

        private readonly IDtoEntityWithExtendersHelper<TEntity, TDto, TId> _dtoWithExtendersHelper;

        protected NextODataReadonlyDtoController(IRepository<TEntity, TId> helper, IMapperHelper mapperHelper, IDtoEntityWithExtendersHelper<TEntity, TDto, TId> dtoWithExtendersHelper)
            : base(helper)
        {
            MapperHelper = mapperHelper ?? throw new ArgumentNullException(nameof(mapperHelper));
            _dtoWithExtendersHelper = dtoWithExtendersHelper ?? throw new ArgumentNullException(nameof(dtoWithExtendersHelper));
        }

        public override IQueryable<TDto> Get(ODataQueryOptions<TDto> options)
        {
            if (!IsDtoWithExtenders)
            {
                // The null-conditional chain passes null when the request has no $select or
                // $expand clause. The processed items are handed to ProjectTo as the members to
                // expand.
                var expandItems = ODataHelper.ProcessExpands(options?.SelectExpand?.SelectExpandClause?.SelectedItems, "");
                return Repository.Queryable.ProjectTo<TDto>(MapperHelper.GlobalMapper.ConfigurationProvider, null, expandItems);
            }
            var entityOptions = _dtoWithExtendersHelper.CreateQueryOptionsForDtoUnderlyingType(Request);
            // Entity-level options are applied here and the result is materialised with ToList, so
            // the returned queryable wraps an in-memory list rather than a database query.
            var queryable =  ((IQueryable<TEntity>)entityOptions.ApplyTo(Repository.Queryable));
            var entities = queryable.ToList();
            // The ids let the extenders of all loaded entities be fetched through a single
            // ExtendersLoader.Load call.
            var ids = entities.ConvertAll(x => x.Id);
            return MapperHelper.GlobalMapper.Map<IEnumerable<TDto>>(entities, ExtendersLoader.Load<TEntity, TId>(ids, Repository)).AsQueryable();
        }

        public override SingleResult<TDto> Get([FromODataUri] TId key)
        {
            // A missing key yields an empty result, which is returned as 404.
            var entity = Repository.Get(key);
            if (entity == null)
                return SingleResult.Create(Enumerable.Empty<TDto>().AsQueryable());
            return SingleResult.Create((new List<TDto>(){MapToDto(entity)}).AsQueryable());
        }

        protected TDto MapToDto(TEntity entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            if (!IsDtoWithExtenders)
            {
                return MapperHelper.GlobalMapper.Map<TDto>(entity);
            }

            return MapperHelper.GlobalMapper.Map<TDto>(entity, ExtendersLoader.Load<TEntity, TId>(entity.Id, Repository));
        }
    }
}
