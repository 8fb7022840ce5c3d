/*
 * Marks a property as complex by adding a true flag to its metadata's AdditionalValues, under a
 * key built from a prefix and the suffix "_IsComplex".
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ComplexPropertyAttribute : Attribute, IMetadataAttribute
    {
        public ComplexPropertyAttribute(string prefix)
        {
            this.Prefix = prefix;
        }
        public string Prefix { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // A null or whitespace Prefix falls back to TemplateHint. For example, Prefix null
            // with TemplateHint "ComponentCardForm" gives the key "ComponentCardForm_IsComplex",
            // and Prefix "Grid" gives "Grid_IsComplex".
            string prefix = string.IsNullOrWhiteSpace(this.Prefix) ? metadata.TemplateHint : this.Prefix;
            metadata.AdditionalValues.Add($"{prefix}{"_"}{"IsComplex"}", true);
        }
    }
}
