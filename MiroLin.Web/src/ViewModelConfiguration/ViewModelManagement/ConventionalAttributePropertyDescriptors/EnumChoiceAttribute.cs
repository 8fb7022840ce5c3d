/*
 * Metadata attribute that carries enum-choice display options (inline layout, label visibility,
 * excluded values) and stores itself as a whole in the property's metadata.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Mvc;

using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class EnumChoiceAttribute : Attribute, IMetadataAttribute
    {
        /// <summary>
        /// Metadata key under which the whole attribute is stored, not just the IsInline value.
        /// </summary>
        public const string IS_INLINE_PROPERTY = "IsInline";

        public bool IsInline { get; set; }
        public bool IsToShowLabel { get; set; }
        public IEnumerable<object> Exclude { get; set; }

        public EnumChoiceAttribute() { }

        public EnumChoiceAttribute(bool isInline, bool isToShowLabel = false, bool isReadonly = false, IEnumerable<object> exclude = null)
        {
            IsInline = isInline;
            IsToShowLabel = isToShowLabel;
            Exclude = exclude;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            // Dictionary.Add throws if this metadata already has an entry under the key.
            metadata.AdditionalValues.Add(IS_INLINE_PROPERTY, this);
        }
    }
}
