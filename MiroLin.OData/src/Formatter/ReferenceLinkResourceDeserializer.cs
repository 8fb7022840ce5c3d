using System.Linq;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Extensions;
using Microsoft.AspNet.OData.Formatter.Deserialization;
using Microsoft.OData;
using Microsoft.OData.Edm;

namespace MiroLin.OData.Formatter
{
    /// <summary>
    /// Resource deserializer of the OData route: a navigation property given by reference in the body
    /// ("Prop@odata.bind": link, or a list of links) is set from the route's
    /// <see cref="IODataEntityReferenceLinkMaterializer"/> (a single value is assigned, collection
    /// values are added); a property its type does not declare is skipped; everything else is read as usual.
    /// </summary>
    public class ReferenceLinkResourceDeserializer : ODataResourceDeserializer
    {
        public ReferenceLinkResourceDeserializer(ODataDeserializerProvider deserializerProvider) : base(deserializerProvider)
        {
        }

        public override void ApplyStructuralProperty(object resource, ODataProperty structuralProperty, IEdmStructuredTypeReference structuredType, ODataDeserializerContext readContext)
        {
            if (structuredType.IsOpen() || structuredType.StructuralProperties().Any(p => string.Equals(p.Name, structuralProperty.Name, System.StringComparison.OrdinalIgnoreCase)))
                base.ApplyStructuralProperty(resource, structuralProperty, structuredType, readContext);
        }

        public override void ApplyNestedProperty(object resource, ODataNestedResourceInfoWrapper resourceInfoWrapper, IEdmStructuredTypeReference structuredType, ODataDeserializerContext readContext)
        {
            base.ApplyNestedProperty(resource, resourceInfoWrapper, structuredType, readContext);

            var links = resourceInfoWrapper.NestedItems.OfType<ODataEntityReferenceLinkBase>().ToList();
            var materializer = links.Count == 0 ? null : (IODataEntityReferenceLinkMaterializer)readContext.Request.GetRequestContainer().GetService(typeof(IODataEntityReferenceLinkMaterializer));
            if (materializer == null)
                return;

            var name = resourceInfoWrapper.NestedResourceInfo.Name;
            var delta = resource as IDelta;
            foreach (var link in links)
            {
                var value = materializer.GetEntityValue(link, name, readContext);
                if (resourceInfoWrapper.NestedResourceInfo.IsCollection != true)
                {
                    if (delta != null) delta.TrySetPropertyValue(name, value);
                    else resource.GetType().GetProperty(name).SetValue(resource, value);
                    continue;
                }
                object collection = null;
                if (delta != null) delta.TryGetPropertyValue(name, out collection);
                else collection = resource.GetType().GetProperty(name).GetValue(resource);
                ((dynamic)collection).Add((dynamic)value);
            }
        }
    }
}
