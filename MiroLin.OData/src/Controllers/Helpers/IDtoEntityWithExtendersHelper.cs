/*
 * Contract for building entity-typed OData query options from a request addressed to a DTO, so
 * entity queries can serve DTO endpoints.
 */
using System;
using System.Net.Http;
using Microsoft.AspNet.OData.Query;
using MiroLin.BL;

namespace MiroLin.OData.Controllers.Helpers
{
    public interface IDtoEntityWithExtendersHelper<TEntity, TDto, TId>
        where TEntity : Entity<TId>
        where TDto : class
        where TId : IEquatable<TId>
    {
        ODataQueryOptions<TEntity> CreateQueryOptionsForDtoUnderlyingType(HttpRequestMessage request);
    }
}
