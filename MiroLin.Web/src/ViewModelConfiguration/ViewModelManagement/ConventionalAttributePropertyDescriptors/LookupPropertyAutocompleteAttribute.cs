/*
 * Metadata attribute that records which property paths an autocomplete lookup filters on, and with
 * which FilterOperator. Process publishes the attribute in ModelMetadata.AdditionalValues under
 * KEY_NAME. SerializeJson renders the operator and the paths as a small JSON object.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class LookupPropertyAutocompleteAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY_NAME = "LookupPropertyAutocomplete";

        public IReadOnlyCollection<PropertyPathInfo> PropertyPaths { get; set; }
        public FilterOperator Operator { get; set; }

        public LookupPropertyAutocompleteAttribute(FilterOperator @operator, PropertyPathInfo propertyPath)
        {
            this.PropertyPaths = new PropertyPathInfo[] { propertyPath };
            this.Operator = @operator;
        }

        public LookupPropertyAutocompleteAttribute(FilterOperator @operator, PropertyPathInfo[] propertyPaths)
        {
            // The caller's array is stored as given, so later changes to that array show through
            // PropertyPaths.
            this.PropertyPaths = propertyPaths;
            this.Operator = @operator;
        }

        public string SerializeJson()
        {
            // Each path is written using its ToString text. For example, two paths whose text is
            // Name and Code give ["Name","Code"].
            var jsonPaths = $"[\"{string.Join("\",\"", PropertyPaths)}\"]";

            return $"{{\"Operator\":\"{Operator.ToStringEnum()}\", \"PropertyPaths\":{jsonPaths}}}";
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null) throw new ArgumentNullException("metadata");
            // AdditionalValues is a dictionary, so processing the same metadata twice throws
            // because the key already exists.
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }
}
