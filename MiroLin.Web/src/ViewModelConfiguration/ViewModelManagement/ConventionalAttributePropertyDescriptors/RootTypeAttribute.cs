/*
 * Stores a root type name string in AdditionalValues under "RootType" when processed.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class RootTypeAttribute : Attribute, IMetadataAttribute
    {
        public const string RootTypeName = "RootType";

        private RootTypeAttribute()
        {
        }

        public RootTypeAttribute(string rootType)
        {
            this.RootType = rootType;
        }

        public string RootType { get; set; }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // The string is stored as held. RootTypePropertyDescriptor fills it with an
            // assembly-qualified type name, which Type.GetType can resolve.
            metadata.AdditionalValues.Add(RootTypeName, this.RootType);
        }
    }
}
