/*
 * Metadata attribute that holds entity filter parameters for a property. It stores itself under
 * the ExportableProperty key so that readers can get the parameters back from the metadata.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ExportablePropertyAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY_NAME = "ExportableProperty";

        public EntityFilterParameters FilterParameters { get; set; }

        public ExportablePropertyAttribute(EntityFilterParameters filterParameters)
        {
            FilterParameters = filterParameters;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            // Dictionary.Add throws if the property already has an entry under this key.
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }
}
