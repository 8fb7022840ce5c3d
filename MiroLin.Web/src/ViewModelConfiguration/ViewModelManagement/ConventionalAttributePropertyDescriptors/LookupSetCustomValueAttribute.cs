/*
 * Attaches a property path built from a lambda expression to a lookup property's metadata under
 * "LookupSetCustomValueAttribute". The generic extension turns the expression into a
 * PropertyPathInfo before wrapping it in the attribute, so the PropertyPathInfo is created once,
 * when the descriptor is configured.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class LookupSetCustomValueAttribute : Attribute, IMetadataAttribute
    {
        public PropertyPathInfo PropertyPath { get; set; }

        public LookupSetCustomValueAttribute(PropertyPathInfo ppi)
        {
            PropertyPath = ppi;
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            metadata.AdditionalValues.Add("LookupSetCustomValueAttribute", this);
        }
    }

    public static class LookupSetCustomValueAttributeDescriptor
    {
        /// <summary>
        /// T and TPropertyType only give the expression its type. They are not stored, so
        /// afterwards only the PropertyPathInfo remains.
        /// </summary>
        public static PropertyMetadataDescriptor SetLookupCustomValue<T, TPropertyType>(
            this PropertyMetadataDescriptor valueProp,
            Expression<Func<T, TPropertyType>> getPropertyExpression)
        {
            if (valueProp == null)
            {
                throw new ArgumentNullException("valueProp");
            }
            var ppi = new PropertyPathInfo(getPropertyExpression);
            valueProp.AddAttribute(new LookupSetCustomValueAttribute(ppi));
            return valueProp;
        }

    }
}
