/*
 * Read-write OData controller for entities that serve as their own DTOs, adding delete, patch,
 * post, put and $ref link handling on top of the read-only queries. Every write goes through the
 * repository's Update, which is also used for creation. Reference changes load the entity with
 * first-level relations, let the reference manager change the navigation property, and then save
 * the whole entity. Validation exceptions are handled by the class-level filter, and model state
 * is checked by the action filter before Patch, Post and Put run.
 */
using Microsoft.AspNet.OData;
using MiroLin.BL;
using MiroLin.OData.ActionFilters;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.OData.ExceptionFilters;
using MiroLin.OData.Extensions;
using System;
using System.Collections.Generic;
using System.Net;
using System.Web.Http;

namespace MiroLin.OData.Controllers
{
    [ValidationExceptionFilter]
    public class NextODataController<TEntity, TId> : NextODataReadonlyController<TEntity, TId>
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Carries out the navigation-link changes; it is not null-checked in the constructor, so a
        /// null value fails only when a reference action runs.
        /// </summary>
        private readonly IReferenceManager _referenceManager;

        public NextODataController(IRepository<TEntity, TId> helper, IReferenceManager referenceManager) : base(helper)
        {
            _referenceManager = referenceManager;
        }

        [AcceptVerbs("POST", "PUT")]
        public IHttpActionResult CreateRef([FromODataUri] TId key, string navigationProperty, [FromBody] Uri link)
        {
            // POST and PUT both map here, so adding to a collection and setting a reference share
            // one path.
            return ReferenceAction(key, navigationProperty, link, ReferenceActionType.Create);
        }

        [HttpDelete]
        public IHttpActionResult Delete([FromODataUri] TId key)
        {
            // The entity's existence is not checked here; 204 is returned unless the repository
            // throws.
            Repository.Delete(key);
            return NoContentResponse();
        }

        [HttpDelete]
        public IHttpActionResult DeleteRef([FromODataUri] TId key, string navigationProperty, [FromODataUri] Uri link)
        {
            return ReferenceAction(key, navigationProperty, link, ReferenceActionType.Delete);
        }

        /// <summary>
        /// This overload takes no link and clears the navigation property through
        /// DeletePropertyRef, whereas the overload with a link removes one linked item through
        /// DeleteCollectionRef.
        /// </summary>
        [HttpDelete]
        public IHttpActionResult DeleteRef([FromODataUri] TId key, string navigationProperty)
        {
            // First-level relations are loaded so that the navigation property is populated before
            // the manager changes it.
            var entity = Repository.Get(key, EagerLoadingMode.FirstLevelRelations);
            if (entity == null)
            {
                return NotFound();
            }

            _referenceManager.DeletePropertyRef<TEntity, TId>(entity, navigationProperty);
            Repository.Update(entity);

            return NoContentResponse();
        }

        [ModelStateActionFilter]
        [HttpPatch]
        public IHttpActionResult Patch([FromODataUri] TId key, Delta<TEntity> delta)
        {
            if (delta == null) { throw new ArgumentNullException(nameof(delta)); }

            var entity = Repository.Get(key, EagerLoadingMode.FirstLevelRelations);
            if (entity == null) { return NotFound(); }

            // Only the properties set in the delta are copied onto the loaded entity; the others
            // keep their stored values.
            delta.Patch(entity);
            return Updated(Repository.Update(entity));
        }

        [ModelStateActionFilter]
        [HttpPost]
        public virtual IHttpActionResult Post(TEntity entity)
        {
            // Created wraps the entity that Update returns, so the response reflects what the
            // repository saved.
            return Created(Repository.Update(entity));
        }

        [ModelStateActionFilter]
        [HttpPut]
        public IHttpActionResult Put([FromODataUri] TId key, TEntity entity)
        {
            if (entity == null) { throw new ArgumentNullException(nameof(entity)); }

            // The key in the URI must equal the body's Id; for example, a PUT on key 5 with a body
            // Id of 6 returns 400 without saving.
            return EqualityComparer<TId>.Default.Equals(key, entity.Id) ? Updated(Repository.Update(entity)) : BadRequest();
        }

        private IHttpActionResult ReferenceAction(TId key, string navigationProperty, Uri link, ReferenceActionType actionType)
        {
            var entity = Repository.Get(key, EagerLoadingMode.FirstLevelRelations);
            if (entity == null)
            {
                return NotFound();
            }

            switch (actionType)
            {
                case ReferenceActionType.Create:
                    // The linked entity's key is read from the link URI by the request extension
                    // before the manager attaches it.
                    _referenceManager.CreateRef<TEntity, TId>(entity, navigationProperty, Request.GetKeyFromUri(link));
                    break;
                case ReferenceActionType.Delete:
                    _referenceManager.DeleteCollectionRef<TEntity, TId>(entity, navigationProperty, Request.GetKeyFromUri(link));
                    break;
                default:
                    // Only reachable if another enum member is added without a matching case.
                    throw new InvalidOperationException("No more actions supported");
            }

            // Saving happens only after a successful reference change, so a NotFound leaves stored
            // data untouched.
            Repository.Update(entity);

            return NoContentResponse();
        }

        private IHttpActionResult NoContentResponse()
        {
            return StatusCode(HttpStatusCode.NoContent);
        }

        private enum ReferenceActionType { Create, Delete }
    }
}
