/*
 * Metadata attribute that carries file-attachment options. On processing it asks
 * MetadataAttributeHelper for a key derived from the metadata and IdString, keeps that key in
 * Prefix, and stores itself under it.
 */
using System;
using System.Web.Mvc;

using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class FileAttachmentAttribute : Attribute, IMetadataAttribute
    {
        public const string IdString = "FileAttachment";

        public FileAttachmentAttribute(string fileTypeRegExp, string attachmentSectionTitle,
            bool? isShowToggleBar, bool? isEncrypted)
        {
            FileTypeRegExp = fileTypeRegExp;
            AttachmentSectionTitle = attachmentSectionTitle;
            IsShowToggleBar = isShowToggleBar;
            IsEncrypted = isEncrypted;
        }

        /// <summary>
        /// Set only by Process, so it stays null until the attribute has been applied to metadata.
        /// </summary>
        private string Prefix { get; set; }
        public string FileTypeRegExp { get; set; }
        public string AttachmentSectionTitle { get; set; }
        public bool? IsShowToggleBar { get; set; }
        public bool? IsEncrypted { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            Prefix = MetadataAttributeHelper.GetPrefix(metadata, IdString);
            // Add throws if the computed key is already present in this metadata.
            metadata.AdditionalValues.Add(Prefix, this);
        }
    }
}
