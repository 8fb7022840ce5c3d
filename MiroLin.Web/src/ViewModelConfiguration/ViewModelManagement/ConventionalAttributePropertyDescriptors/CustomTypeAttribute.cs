/*
 * Attaches a CustomType value and a complex flag to a property by storing the attribute instance
 * itself in AdditionalValues under "CustomType", so readers get both settings from one entry.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class CustomTypeAttribute : Attribute, IMetadataAttribute
    {
        public const string CustomTypeName = "CustomType";

        private CustomTypeAttribute()
        {
        }

        public CustomTypeAttribute(CustomType customType, bool isComplex = false)
        {
            this.CustomType = customType;
            this.IsComplex = isComplex;
        }

        public CustomType CustomType { get; set; }

        public bool IsComplex { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // Because the instance is stored rather than a copy of its values, readers must cast
            // the entry back to CustomTypeAttribute, and later changes through the public setters
            // show through that entry.
            metadata.AdditionalValues.Add(CustomTypeName, this);
        }
    }
}
