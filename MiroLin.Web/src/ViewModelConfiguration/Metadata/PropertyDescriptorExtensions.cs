/*
 * Decides whether a property descriptor stands for a custom complex type. A named property counts
 * if it carries ComplexPropertyAttribute or if its property type passes the type-level check. Only
 * that type-level check can set customType, so a match through the attribute leaves it None.
 */
using System;
using System.ComponentModel;
using System.Linq;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
    public static class PropertyDescriptorExtensions
    {
        public static bool IsCustomComplexType(this PropertyDescriptor propertyDescriptor, out CustomType customType)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            customType = CustomType.None;
            return !string.IsNullOrWhiteSpace(propertyDescriptor.Name)
                && (propertyDescriptor.Attributes.OfType<ComplexPropertyAttribute>().Any()
                    || propertyDescriptor.PropertyType.IsCustomComplexType(propertyDescriptor.Name, out customType));
        }
    }
}
