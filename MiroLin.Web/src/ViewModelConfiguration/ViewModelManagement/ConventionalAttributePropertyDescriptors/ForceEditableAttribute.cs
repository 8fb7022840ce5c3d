/*
 * Stores a boolean "ForceEditable" flag in a property's metadata and reads it back. Unlike the
 * other attributes here, Process stores the bare bool rather than the attribute. IsSet casts the
 * stored value back to bool and returns false when the key is missing.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class ForceEditableAttribute : Attribute, IMetadataAttribute
    {
        public const string FORCE_EDITABLE = "ForceEditable";

        public ForceEditableAttribute(bool forceEditable) { ForceEditable = forceEditable; }

        public ForceEditableAttribute() : this(true) { }

        public bool ForceEditable { get; }
        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // A bool is stored here because IsSet casts the value directly to bool.
            metadata.AdditionalValues.Add(FORCE_EDITABLE, this.ForceEditable);
        }

        public static bool IsSet(ModelMetadata property)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            object val;
            // A missing key gives false. When the key is present, the value is unboxed, so a value
            // other than a bool would throw an InvalidCastException.
            return property.AdditionalValues.TryGetValue(FORCE_EDITABLE, out val) ? (bool) val : false;
        }
    }

    public static class ForceEditablePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetForceEditable(this PropertyMetadataDescriptor propertyDescriptor, bool isForceEditable = true)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException("propertyDescriptor");
            }
            // With false nothing is added, so IsSet reports false. This method therefore never
            // attaches an attribute that holds false.
            if (isForceEditable)
            {
                propertyDescriptor.AddAttribute(new ForceEditableAttribute());
            }
            return propertyDescriptor;
        }
    }
}
