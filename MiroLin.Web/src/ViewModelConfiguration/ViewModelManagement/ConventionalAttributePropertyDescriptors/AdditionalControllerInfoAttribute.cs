/*
 * Carries one arbitrary object for a property and, when Process runs with that property's
 * ModelMetadata, stores the object in AdditionalValues under the key "AdditionalControllerInfo",
 * which is the value of Key.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class AdditionalControllerInfoAttribute : Attribute, IMetadataAttribute
    {
        private AdditionalControllerInfoAttribute()
        {

        }
        public AdditionalControllerInfoAttribute(object additionalControllerInfo)
        {
            this.AdditionalControllerInfo = additionalControllerInfo;
        }

        public const string Key = nameof(AdditionalControllerInfo);
        public object AdditionalControllerInfo { get; set; }
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // AdditionalValues is a dictionary, so Add throws if this key is already stored on the
            // same metadata, for example when two of these attributes are processed for one
            // property.
            metadata.AdditionalValues.Add(Key, this.AdditionalControllerInfo);
        }
    }
}
