// Stand-in for Microsoft.OData.Client: attributes, enums and small helpers the generated proxies use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.OData.Client
{
    public enum ODataProtocolVersion { V4 }

    public enum MergeOption { AppendOnly, OverwriteChanges, PreserveChanges, NoTracking }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class OriginalNameAttribute : Attribute
    {
        public OriginalNameAttribute(string originalName) { OriginalName = originalName; }
        public string OriginalName { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class KeyAttribute : Attribute
    {
        public KeyAttribute(params string[] keyNames) { KeyNames = keyNames; }
        public IReadOnlyList<string> KeyNames { get; }
    }

    public abstract class BaseEntityType
    {
        protected internal DataServiceContext Context { get; set; }
    }

    public class UriOperationParameter
    {
        public UriOperationParameter(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }

    public static class Utility
    {
        public static object[] GetCustomAttributes(Type type, Type attributeType, bool inherit) => type.GetCustomAttributes(attributeType, inherit);
    }

    public static class Serializer
    {
        /// <summary>"(42)"-style key text: a lone value as is, several as Name=value pairs.</summary>
        public static string GetKeyString(DataServiceContext context, Dictionary<string, object> keys) =>
            keys.Count == 1 ? ODataLiteral.Format(keys.Values.First()) : string.Join(",", keys.Select(k => k.Key + "=" + ODataLiteral.Format(k.Value)));
    }

    public sealed class DataServiceClientFormat
    {
        public Func<Edm.IEdmModel> LoadServiceModel { get; set; }
        /// <summary>
        /// Empty in this stub, which always sends JSON; the library's UseJson sets the context to
        /// JSON using the model from LoadServiceModel.
        /// </summary>
        public void UseJson() { }
    }
}
