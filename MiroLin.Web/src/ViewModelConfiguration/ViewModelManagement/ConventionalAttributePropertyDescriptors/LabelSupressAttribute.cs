/*
 * Carries two flags, label suppression and custom label, and stores the attribute instance itself
 * in AdditionalValues under "Supress", so one entry holds both flags.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class LabelSupressAttribute : Attribute, IMetadataAttribute
    {
        public const string SUPRESS = "Supress";

        public LabelSupressAttribute(bool supressStatus, bool isCustomLabel = false)
        {
            this.SupressStatus = supressStatus;
            this.IsCustomLabel = isCustomLabel;
        }

        public bool SupressStatus { get; }
        public bool IsCustomLabel { get; }
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // A reader must cast the stored value back to LabelSupressAttribute to read
            // SupressStatus and IsCustomLabel.
            metadata.AdditionalValues.Add(SUPRESS, this);
        }
    }
}
