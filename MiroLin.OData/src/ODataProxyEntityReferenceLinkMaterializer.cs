/*
 * Turns an OData entity reference link into an entity while a request body is deserialized. It
 * finds the named property's type on the resource being read and resolves that type's repository
 * from the typed factory. It then parses the key from the link URL and returns what the
 * repository's GetProxy method gives for that key.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

using Microsoft.AspNet.OData.Formatter.Deserialization;

namespace MiroLin.OData
{
    public class ODataProxyEntityReferenceLinkMaterializer: IODataEntityReferenceLinkMaterializer
    {
        private readonly ITypedFactory _typedFactory;

        public ODataProxyEntityReferenceLinkMaterializer(ITypedFactory factory)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");
            _typedFactory = factory;
        }

        public object GetEntityValue(ODataEntityReferenceLinkBase referenceLink, string propertyName, ODataDeserializerContext readContext)
        {
            if (referenceLink == null)
                throw new ArgumentNullException("referenceLink");
            if (readContext == null)
                throw new ArgumentNullException("readContext");

            // When the resource type is a collection, the property is looked up on its first
            // generic argument instead of on the collection type itself.
            var t = (typeof(System.Collections.IEnumerable).IsAssignableFrom(readContext.ResourceType) ? readContext.ResourceType.GenericTypeArguments[0] : readContext.ResourceType);
            var propertyType = t.GetPropertyOrRaise(propertyName).PropertyType;
            var pkType = propertyType.GetEntityKeyType();
            var repoType = TypeExtentions.GetRepositoryType(propertyType);

            var repo = _typedFactory.Create(repoType);
            if (repo == null)
            {
                throw new InvalidOperationException("Typed factory could not resolve repository of type " + "IRepository<" + propertyType.Name + ", " + pkType.Name + ">");
            }

            object key = Extensions.HttpRequestMessageExtensions.GetKeyFromUri(readContext.Request, referenceLink.EntityReferenceLink.Url);

            var getProxyMethod = repoType.GetMethodOrRaise("GetProxy");
            
            // The key parsed from the URI can be an int while GetProxy takes a short.
            // Convert.ToInt16 narrows it and throws OverflowException for values outside
            // -32768..32767.
            if (key is int && getProxyMethod.GetParameters()[0].ParameterType == typeof(short))
            {
                key = System.Convert.ToInt16(key);
            }

            // A null key returns null without calling GetProxy.
            if (key != null)
            {
                return getProxyMethod.Invoke(repo, new [] { key });
            }

            return null;
        }
    }
}
