/*
 * Internal attribute that writes a prefix string into AdditionalValues under "FieldsPrefix" when
 * processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    internal sealed class FieldsPrefixAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY = "FieldsPrefix";

        public string Prefix { get; }

        public FieldsPrefixAttribute(string prefix)
        {
            this.Prefix = prefix;
        }

        public void Process(ModelMetadata metadata)
        {
            // metadata must not be null: it is not checked, and a null argument throws
            // NullReferenceException.
            metadata.AdditionalValues.Add(KEY, this.Prefix);
        }
    }
}
