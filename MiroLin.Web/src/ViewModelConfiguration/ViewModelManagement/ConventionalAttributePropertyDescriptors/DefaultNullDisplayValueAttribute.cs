/*
 * Stores a property's text for null values in AdditionalValues under the key "NullDisplayValue"
 * when its metadata is processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class DefaultNullDisplayValueAttribute : Attribute, IMetadataAttribute
    {
        public const string Key = nameof(NullDisplayValue);

        public DefaultNullDisplayValueAttribute(string nullDisplayValue)
        {
            this.NullDisplayValue = nullDisplayValue;
        }

        public string NullDisplayValue { get; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The value is stored as given, even when null or empty. Add throws if the key already
            // exists, so only one such attribute can be processed per metadata.
            metadata.AdditionalValues.Add(Key, this.NullDisplayValue);
        }
    }
}
