/*
 * Json.NET contract resolver that hides chosen JSON properties per declaring type. Callers
 * register type and property-name pairs in _ignores, and CreateProperty checks each property as
 * Json.NET builds a type's contract. DefaultContractResolver caches the contracts it builds, so
 * registrations should be done before the resolver first handles a type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroLin.Tools.JSON
{
    public class PropertyIgnoreSerializerContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Keys are declaring types and values are JSON property names, the names after attributes
        /// and naming rules, not necessarily the CLR member names.
        /// </summary>
        private readonly Dictionary<Type, HashSet<string>> _ignores;

        public PropertyIgnoreSerializerContractResolver() 
            => _ignores = new Dictionary<Type, HashSet<string>>();
       
        public void IgnoreProperty(Type type, string jsonPropertyName)
        {
            if (!_ignores.ContainsKey(type))
                _ignores[type] = new HashSet<string>();

            _ignores[type].Add(jsonPropertyName);
        }

        public void IgnoreProperty(Type type, params string[] jsonPropertyNames)
        {
            // Only this overload checks for null; the single-name overload adds whatever string it
            // gets.
            if (jsonPropertyNames == null)
                throw new ArgumentNullException(nameof(jsonPropertyNames));

            if (!_ignores.ContainsKey(type))
                _ignores[type] = new HashSet<string>();

            foreach (var prop in jsonPropertyNames)
                _ignores[type].Add(prop);
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            // The lookup uses the type that declares the member, so registering a derived type
            // does not hide a property inherited from its base.
            if (IsIgnored(property.DeclaringType, property.PropertyName))
            {
                // Setting both ShouldSerialize and Ignored keeps the property out of output and
                // stops it being filled when reading.
                property.ShouldSerialize = _ => false;
                property.Ignored = true;
            }

            return property;
        }

        private bool IsIgnored(Type type, string jsonPropertyName)
        {
            if (!_ignores.ContainsKey(type))
                return false;

            return _ignores[type].Contains(jsonPropertyName);
        }
    }
}
