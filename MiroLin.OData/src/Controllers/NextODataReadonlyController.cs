/*
 * Read-only OData controller for entities exposed directly as their own DTOs. It returns the
 * repository's queryable for collection requests and wraps one repository lookup for key requests.
 */
using System;
using System.Linq;
using System.Web.Http;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;

using MiroLin.BL;
using MiroLin.OData.Extensions;
using MiroLin.OData.ActionFilters;

namespace MiroLin.OData.Controllers
{
    public abstract class NextODataReadonlyController<TEntity, TId> : BaseNextODataReadonlyController<TEntity, TEntity, TId>
        where TEntity : Entity<TId>
        where TId : IEquatable<TId>
    {
        protected NextODataReadonlyController(IRepository<TEntity, TId> helper) : base(helper)
        {
        }

        public override IQueryable<TEntity> Get(ODataQueryOptions<TEntity> options)
        {
            // Filtering, paging and expansion come from the query attribute on the base
            // declaration, which applies them to this queryable.
            return Repository.Queryable;
        }

        public override SingleResult<TEntity> Get([FromODataUri] TId key)
        {
            return SingleResult.Create(new[] { Repository.Get(key, EagerLoadingMode.FirstLevelRelations) }.AsQueryable());
        }
    }
}
