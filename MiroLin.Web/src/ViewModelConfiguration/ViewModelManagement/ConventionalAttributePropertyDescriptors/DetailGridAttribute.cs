/*
 * Holds a sub-property path and an optional display name for a property. When processed, it stores
 * the path's string form in AdditionalValues under "DetailPropertyPath".
 */
using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class DetailGridAttribute : Attribute, IMetadataAttribute
    {
        public const string SubProp = "DetailPropertyPath";

        public PropertyPathInfo SubPropertyPath { get; set; }

        public DetailGridAttribute(Type propertyType, PropertyPathInfo subPropertyPath, string displayName = null)
        {
            this.SubPropertyPath = subPropertyPath;
            this.DisplayName = displayName;
        }

        public string DisplayName { get; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // Only the result of SubPropertyPath.ToString is stored, and DisplayName is not put
            // into metadata here; a null SubPropertyPath throws NullReferenceException.
            metadata.AdditionalValues.Add(SubProp, this.SubPropertyPath.ToString());
        }
    }
}
