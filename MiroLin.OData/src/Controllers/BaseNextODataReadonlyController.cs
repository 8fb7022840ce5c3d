/*
 * Abstract OData read-only controller base that routes collection and single-key GET requests to
 * derived implementations and serves a single property of an entity by reflection. Entities are
 * loaded through the repository passed to the constructor, which must not be null. The collection
 * query runs under the extended query filter with null propagation turned off, while single-key
 * lookups allow expansion up to five levels deep.
 */
using System;
using System.Linq;
using System.Net;
using System.Web.Http;
using System.Web.Http.Results;

using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;

using MiroLin.BL;
using MiroLin.OData.ActionFilters;
using MiroLin.Tools;

namespace MiroLin.OData.Controllers
{
    public abstract class BaseNextODataReadonlyController<TEntity, TDto, TId> : ODataController, IPropertyValueResolver<TId> where TEntity : Entity<TId>
        where TId : IEquatable<TId>
    {
        [ExtendedEnableQuery(HandleNullPropagation = HandleNullPropagationOption.False)]
        public abstract IQueryable<TDto> Get(ODataQueryOptions<TDto> options);

        [EnableQuery(MaxExpansionDepth = 5)]
        public abstract SingleResult<TDto> Get([FromODataUri] TId key);

        protected BaseNextODataReadonlyController(IRepository<TEntity, TId> helper)
        {
            Repository = helper ?? throw new ArgumentNullException(nameof(helper));
        }

        protected IRepository<TEntity, TId> Repository { get; }

        [HttpGet]
        public virtual IHttpActionResult GetProperty([FromODataUri] TId key, string propertyName)
        {
            var item = Repository.Get(key, EagerLoadingMode.FirstLevelRelations);
            if (item == null)
            {
                return NotFound();
            }

            // The property is looked up on TEntity, not TDto, so the property name refers to the
            // entity's own members.
            var propertyInfo = TypeReflection.GetPropertyOrRaise(typeof(TEntity), propertyName);
            var value = propertyInfo.GetValue(item);
            // A null property value yields 204 No Content instead of an OK body.
            if (value == null)
            {
                return StatusCode(HttpStatusCode.NoContent);
            }
            return Ok(value, propertyInfo.PropertyType);
        }

        private IHttpActionResult Ok(object content, Type type)
        {
            // OkNegotiatedContentResult<T> is closed over the property's declared type at runtime,
            // so content negotiation serializes the value as that type rather than as object.
            return Activator.CreateInstance(typeof(OkNegotiatedContentResult<>).MakeGenericType(type), content, this) as IHttpActionResult;
        }
    }
}
