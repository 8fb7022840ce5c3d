/*
 * Makes a property use the "KendoEditor" template. Process sets the template hint and stores the
 * attribute under that same key. SetKendoEditor adds the attribute to a descriptor.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class KendoEditorAttribute : Attribute, IMetadataAttribute
    {
        public const string KENDO_EDITOR = "KendoEditor";

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // This replaces any template hint the metadata already had.
            metadata.TemplateHint = KENDO_EDITOR;

            metadata.AdditionalValues.Add(KENDO_EDITOR, this);
        }
    }

    public static class KendoEditorDescriptor
    {
        public static PropertyMetadataDescriptor SetKendoEditor(this PropertyMetadataDescriptor propertyDescriptor)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new KendoEditorAttribute());
            return propertyDescriptor;
        }
    }
}
