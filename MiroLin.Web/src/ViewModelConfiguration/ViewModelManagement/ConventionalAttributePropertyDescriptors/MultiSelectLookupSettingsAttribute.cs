/*
 * Metadata attribute that carries two multi-select lookup flags: whether layouts are shown and
 * whether the view command is shown. Process stores it in ModelMetadata.AdditionalValues under the
 * literal key "MultiSelectLookupSettingsAttribute". A second Process call on the same metadata
 * throws, because Dictionary.Add rejects duplicate keys.
 */
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class MultiSelectLookupSettingsAttribute : Attribute, IMetadataAttribute
    {
        public bool DisplayLayouts { get; set; }
        public bool DisplayViewCommand { get; set; }

        public MultiSelectLookupSettingsAttribute(bool displayLayouts, bool displayViewCommand)
        {
            this.DisplayLayouts = displayLayouts;
            this.DisplayViewCommand = displayViewCommand;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null) throw new ArgumentNullException("metadata");
            metadata.AdditionalValues.Add("MultiSelectLookupSettingsAttribute", this);
        }
    }
}
