/*
 * Stores a boolean required flag for a property's label in AdditionalValues under "LabelRequired"
 * when processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class SetLabelRequiredAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY = "LabelRequired";
        public SetLabelRequiredAttribute(bool isRequired)
        {
            this.IsRequired = isRequired;
        }

        public bool IsRequired { get; }
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The flag is stored as a boxed bool whether it is true or false, so finding the key
            // is not enough: a reader must check its value.
            metadata.AdditionalValues.Add(KEY, this.IsRequired);
        }
    }
}
