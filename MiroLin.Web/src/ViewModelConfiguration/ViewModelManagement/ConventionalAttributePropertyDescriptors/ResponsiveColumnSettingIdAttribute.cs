/*
 * Stores an integer index in AdditionalValues under the key "frCollumnSetting" as text when
 * processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class ResponsiveColumnSettingIdAttribute : Attribute, IMetadataAttribute
    {
        public const string SETTING_ID = "frCollumnSetting";

        public ResponsiveColumnSettingIdAttribute(int i)
        {
            this.Index = i;
        }
        public int Index { get; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The index is stored as the string from ToStringInvariant, not as an int, so readers
            // of this key get text and must parse it to compare numbers.
            metadata.AdditionalValues.Add(SETTING_ID, this.Index.ToStringInvariant());
        }
    }
}
