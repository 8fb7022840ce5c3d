/*
 * Fluent extensions that set a property's custom type to one of the file-attachment kinds. Only
 * SetFileAttachment also attaches an options attribute and checks for a null descriptor.
 */
using System;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class FileAttachmentPropertyDescriptor
    {
        /// <summary>
        /// Every option may be left null; each is passed unchanged to the attribute.
        /// </summary>
        public static PropertyMetadataDescriptor SetFileAttachment(
            this PropertyMetadataDescriptor propertyDescriptor, string fileTypeRegExp = null, 
            string attachmentSectionTitle = null, bool? isShowToggleBar = null, bool? isEncrypted = null)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            propertyDescriptor.SetCustomType(CustomType.FileAttachment);
            propertyDescriptor.AddAttribute(
                new FileAttachmentAttribute(fileTypeRegExp, attachmentSectionTitle, isShowToggleBar, isEncrypted));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetSingleFileAttachment(
            this PropertyMetadataDescriptor propertyDescriptor)
        {
            propertyDescriptor.SetCustomType(CustomType.SingleFileAttachment);
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetFileAttachmentSet(
            this PropertyMetadataDescriptor propertyDescriptor, bool isFileAttachmentSet = true)
        {
           // False leaves the custom type as it was rather than clearing it.
           if (isFileAttachmentSet)
               propertyDescriptor.SetCustomType( CustomType.FileAttachmentSet);

            return propertyDescriptor;
        }

    }
}
