namespace Microsoft.AspNet.OData.Formatter.Deserialization
{
    /// <summary>
    /// Turns an entity reference link of a request body (a navigation property given as "Prop@odata.bind")
    /// into the value set on the deserialized resource. Read from the route's service container by
    /// <see cref="MiroLin.OData.Formatter.ReferenceLinkResourceDeserializer"/>.
    /// </summary>
    public interface IODataEntityReferenceLinkMaterializer
    {
        object GetEntityValue(ODataEntityReferenceLinkBase referenceLink, string propertyName, ODataDeserializerContext readContext);
    }
}
