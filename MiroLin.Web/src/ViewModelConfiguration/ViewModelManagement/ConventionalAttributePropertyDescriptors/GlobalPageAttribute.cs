/*
 * Ties a property to a global page by storing that page's Id string under "GlobalPageId" in the
 * metadata. A page is required: a null page throws when the attribute is built, before
 * AddAttribute runs.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class GlobalPageAttribute : Attribute, IMetadataAttribute
    {
        public const string GlobalPageIdKey = "GlobalPageId";

        internal String GlobalPageId { get; }

        public GlobalPageAttribute(Page globalPage)
        {
            if (globalPage == null)
            {
                throw new ArgumentNullException("globalPage");
            }
            // Only the Id is kept, and it is read once here. If the page's Id is assigned a new
            // value later, the attribute does not see the change.
            GlobalPageId = globalPage.Id;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }
            // The Id string is stored, not the attribute, so anything that reads the value gets
            // the string directly.
            metadata.AdditionalValues.Add(GlobalPageIdKey, GlobalPageId);
        }
    }

    public static class GlobalPagePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetGlobalPage(this PropertyMetadataDescriptor propertyDescriptor,
            Page page)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException("propertyDescriptor");
            }
            propertyDescriptor.AddAttribute(new GlobalPageAttribute(page));
            return propertyDescriptor;
        }
    }
}
