/*
 * Stores a colspan for an empty column in AdditionalValues under "EmptyColspan" when processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class TableEmptyColAttribute : Attribute, IMetadataAttribute
    {
        public TableEmptyColAttribute(int colspan)
        {
            this.Colspan = colspan;
        }
        public const string KEY = "EmptyColspan";
        public int Colspan { get; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The colspan is stored as a boxed int, while the rowspan and column-setting
            // attributes store strings, so readers must cast to int.
            metadata.AdditionalValues.Add(KEY, this.Colspan);
        }
    }
}
