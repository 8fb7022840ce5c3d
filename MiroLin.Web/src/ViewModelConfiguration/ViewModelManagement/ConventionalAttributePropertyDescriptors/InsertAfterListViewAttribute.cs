/*
 * Stores an InsertAfterListViewAttribute in a property's metadata under "InsertAfter". The
 * attribute holds a class name and a RemoveAfterInsert flag that defaults to true. The InsertAfter
 * extension creates the attribute and adds it to a descriptor.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class InsertAfterListViewAttribute : Attribute, IMetadataAttribute
    {
        public const string INSERT_AFTER_NAME = "InsertAfter";

        /// <summary>
        /// Private, so outside code must supply a class name when it creates the attribute.
        /// </summary>
        private InsertAfterListViewAttribute() { }

        public InsertAfterListViewAttribute(string insertAfterClassName, bool removeAfterInsert = true) {
            InsertAfterClassName = insertAfterClassName;
            RemoveAfterInsert = removeAfterInsert;
        }

        public string InsertAfterClassName
        {
            get;
            set;
        }
        public bool RemoveAfterInsert { get; set; }
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // The whole attribute is stored, so a reader gets both the class name and the flag.
            metadata.AdditionalValues.Add(INSERT_AFTER_NAME, this);
        }
    }

    public static class InsertAfterListViewPropertyDescriptor
    {
        public static PropertyMetadataDescriptor InsertAfter(this PropertyMetadataDescriptor propertyDescriptor, string insertAfterClassName, bool removeAfterInsert = true)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new InsertAfterListViewAttribute(insertAfterClassName, removeAfterInsert));
            return propertyDescriptor;
        }
    }
}
