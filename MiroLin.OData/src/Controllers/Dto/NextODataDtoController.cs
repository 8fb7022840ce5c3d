/*
 * Adds delete, patch, create and replace actions to the read-only DTO controller, each working on
 * DTOs and persisting through the repository. Patch and Put refuse a body whose Id differs from
 * the key in the URL. All three writing actions go through CreateOrUpdate, which maps the DTO back
 * to an entity and calls Update. When the DTO type carries extenders, it maps to an entity with
 * its extenders instead.
 */
using System;
using System.Net;
using System.Web.Http;
using Microsoft.AspNet.OData;
using MiroLin.BL;
using MiroLin.OData.ActionFilters;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.OData.DTO;
using MiroLin.OData.ExceptionFilters;

namespace MiroLin.OData.Controllers.Dto
{
    [ValidationExceptionFilter]
    public class NextODataDtoController<TEntity, TDto, TId>
        : NextODataReadonlyDtoController<TEntity, TDto, TId>
        where TEntity : Entity<TId>
        where TDto : class, IDtoEntity<TId>
        where TId : IEquatable<TId>
    {
        public NextODataDtoController(IRepository<TEntity, TId> helper, IMapperHelper mapperHelper, IDtoEntityWithExtendersHelper<TEntity, TDto, TId> dtoWithExtendersHelper)
            : base(helper, mapperHelper, dtoWithExtendersHelper)
        {
        }

        [HttpDelete]
        public IHttpActionResult Delete([FromODataUri] TId key)
        {
            Repository.Delete(key);
            return StatusCode(HttpStatusCode.NoContent);
        }

        [ModelStateActionFilter]
        [HttpPatch]
        public IHttpActionResult Patch([FromODataUri] TId key, Delta<TDto> delta)
        {
            if (delta == null)
                return BadRequest();
            var entity = Repository.Get(key);
            if (entity == null)
                return NotFound();
            // The stored entity is mapped to a DTO first, so the delta overwrites only the
            // properties the client sent and the rest keep their stored values.
            var dto = MapToDto(entity);
            delta.Patch(dto);
            // Checked after patching because the delta may carry an Id; a patch that changes the
            // Id is refused.
            if (!key.Equals(dto.Id))
                return BadRequest();
            return Updated(CreateOrUpdate(dto));
        }

        [ModelStateActionFilter]
        [HttpPost]
        public IHttpActionResult Post(TDto entity)
        {
            // Post and Put share the same Update call; only the response they build differs.
            return Created(CreateOrUpdate(entity));
        }

        [ModelStateActionFilter]
        [HttpPut]
        public IHttpActionResult Put([FromODataUri] TId key, TDto entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));
            return key.Equals(entity.Id)
                ? Updated(CreateOrUpdate(entity))
                : BadRequest();
        }

        private TEntity CreateOrUpdate(TDto entity)
        {
            if (!IsDtoWithExtenders)
            {
                return Repository.Update(MapperHelper.GlobalMapper.Map<TEntity>(entity));
            }
            // With extenders, the mapped wrapper is saved as a whole, and only its Entity part is
            // returned for the response.
            var dtoEntityWithExtenders = MapperHelper.GlobalMapper.Map<EntityWithExtenders<TEntity, TId>>(entity);
            Repository.Update(dtoEntityWithExtenders);
            return dtoEntityWithExtenders.Entity;
        }

    }
}
