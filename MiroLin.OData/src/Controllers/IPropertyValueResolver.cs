/*
 * Contract for answering a request for one named property of the entity with the given key.
 */
using System;
using System.Web.Http;

namespace MiroLin.OData.Controllers
{
    public interface IPropertyValueResolver<TId>
        where TId : IEquatable<TId>
    {
        IHttpActionResult GetProperty(TId key, string propertyName);
    }
}
