/*
 * Metadata attribute that stores itself under the HiddenPlaceholder key together with a
 * placeholder count, which defaults to one.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class HiddenPlaceholderAttribute : Attribute, IMetadataAttribute
    {
        public const string IdString = "HiddenPlaceholder";
        /// <summary>
        /// The count is not validated, so zero or negative values are kept as given.
        /// </summary>
        public int Count { get; }

        public HiddenPlaceholderAttribute() : this(1)
        {
        }

        public HiddenPlaceholderAttribute(int count)
        {
            Count = count;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            metadata.AdditionalValues.Add(IdString, this);
        }
    }
}
