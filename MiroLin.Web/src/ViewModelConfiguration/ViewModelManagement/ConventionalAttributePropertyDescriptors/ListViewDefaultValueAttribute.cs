/*
 * Attaches a default value of any type to a property's metadata under "ListViewDefaultValue".
 * SetDefaultValue wraps the value in the attribute and adds it to the descriptor.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class ListViewDefaultValueAttribute : Attribute, IMetadataAttribute
    {
        public const string LIST_VIEW_DEFAULT_VALUE_NAME = "ListViewDefaultValue";

        /// <summary>
        /// Private, so outside code must supply a value when it creates the attribute.
        /// </summary>
        private ListViewDefaultValueAttribute() { }

        /// <summary>
        /// Any value, including null, is stored as is with no type check.
        /// </summary>
        public ListViewDefaultValueAttribute(object value)
        {
            DefaultValue = value;
        }

        public object DefaultValue
        {
            get;
            set;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add(LIST_VIEW_DEFAULT_VALUE_NAME, this);
        }
    }

    public static class ListViewDefaultValuePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetDefaultValue(this PropertyMetadataDescriptor propertyDescriptor, object value)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new ListViewDefaultValueAttribute(value));
            return propertyDescriptor;
        }
    }
}
