/*
 * Stores a column span for a table cell in model metadata under the "colspan" key as an
 * invariant-culture string. The extension adds the attribute only for spans above 1.
 */
using System;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class TableColspanAttribute : Attribute, IMetadataAttribute
    {
        public int Colspan { get; }

        public TableColspanAttribute(int colspan)
        {
            Colspan = colspan;
        }

        #region Implementation of IMetadataAttribute

        /// <summary>
        /// Uses Add, so the metadata must not already hold a "colspan" entry. A span of 3 is stored
        /// as the string "3".
        /// </summary>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            metadata.AdditionalValues.Add("colspan", Colspan.ToStringInvariant());
        }

        #endregion
    }

    public static class TableColspanPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetTableColspan(this PropertyMetadataDescriptor propertyDescriptor
            , int colspan)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            // Spans of 1, 0 or negative values add nothing, so the metadata then has no "colspan"
            // entry.
            if (colspan > 1)
                propertyDescriptor.AddAttribute(new TableColspanAttribute(colspan));

            return propertyDescriptor;
        }
    }
}
