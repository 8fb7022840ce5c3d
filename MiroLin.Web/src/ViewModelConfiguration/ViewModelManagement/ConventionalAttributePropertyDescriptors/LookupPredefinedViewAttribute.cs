/*
 * Records a predefined view id for a lookup property. SetPredefinedView wraps the integer in a
 * LookupPredefinedViewAttribute, and Process stores the attribute under "LookupPredefinedView".
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class LookupPredefinedViewAttribute : Attribute, IMetadataAttribute
    {
        public const string KEY_NAME = "LookupPredefinedView";

        public int ViewId { get; set; }

        /// <summary>
        /// Any int is accepted, including zero and negative values; there is no range check.
        /// </summary>
        public LookupPredefinedViewAttribute(int viewId)
        {
            ViewId = viewId;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // The attribute is stored rather than the bare id, so readers get the id through
            // ViewId.
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }

    public static class LookupPredefinedViewDescriptor
    {
        public static PropertyMetadataDescriptor SetPredefinedView(this PropertyMetadataDescriptor propertyDescriptor,
            int viewId)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException("propertyDescriptor");
            }
            propertyDescriptor.AddAttribute(new LookupPredefinedViewAttribute(viewId));
            return propertyDescriptor;
        }
    }
}
