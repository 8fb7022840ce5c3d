/*
 * Marks a property in MVC metadata by setting AdditionalValues["HideBeforeReady"] to true.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes {
    public sealed class HideBeforeReadyAttribute : Attribute, IMetadataAttribute {
        public const string Key = "HideBeforeReady";

        public void Process(ModelMetadata metadata) {
            if (metadata == null) {
                throw new ArgumentNullException(nameof(metadata));
            }

            // Adding the key a second time to the same metadata throws.
            metadata.AdditionalValues.Add(Key, true);
        }
    }
}
