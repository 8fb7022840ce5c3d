/*
 * Gives a property the "EnumFlat" custom data type and records whether its label is shown.
 * SetEnumFlat sets the data type and adds an EnumFlatAttribute in one chain. Process stores the
 * attribute, not the bare flag, under the key "IsToShowLabel".
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class EnumFlatAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY = "IsToShowLabel";

        public bool IsToShowLabel { get; set; }

        /// <summary>
        /// With this constructor IsToShowLabel stays at its default, false.
        /// </summary>
        public EnumFlatAttribute()
        {
        }

        public EnumFlatAttribute(bool isToShowLabel)
        {
            IsToShowLabel = isToShowLabel;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add(KEY, this);
        }
    }

    public static class EnumFlatEntityPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetEnumFlat(this PropertyMetadataDescriptor propertyDescriptor, bool isToShowLabel = false)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            // The method returns what AddAttribute returns, and AddAttribute runs on the
            // descriptor that SetCustomDataType returns.
            return
                
            DataTypePropertyDescriptor.SetCustomDataType(
                propertyDescriptor,
                "EnumFlat",
                CustomType.None)
                .AddAttribute(new EnumFlatAttribute(isToShowLabel));
        }
    }
}
