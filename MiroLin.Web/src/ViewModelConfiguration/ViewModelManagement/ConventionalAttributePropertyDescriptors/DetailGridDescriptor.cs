/*
 * Extensions that attach a DetailGridAttribute to a descriptor. Each takes the sub-property path
 * either as a ready PropertyPathInfo or as a lambda over an item type T, which is wrapped in a new
 * PropertyPathInfo. Every overload passes the descriptor's PropertyType and returns the descriptor
 * for chaining, and only the last one sets a display name.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class DetailGridDescriptor
    {
        /// <summary>
        /// Use this overload when the path already exists as a PropertyPathInfo; the attribute then
        /// gets a null display name.
        /// </summary>
        public static PropertyMetadataDescriptor SetDetailGrid(this PropertyMetadataDescriptor propertyDescriptor, PropertyPathInfo subPropertyPath)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor.AddAttribute(new DetailGridAttribute(propertyDescriptor.PropertyType, subPropertyPath));
            return propertyDescriptor;
        }

        /// <summary>
        /// T is the type the lambda starts from, and the PropertyPathInfo constructor turns the
        /// expression into a path; the display name stays null.
        /// </summary>
        public static PropertyMetadataDescriptor SetDetailGrid<T>(this PropertyMetadataDescriptor propertyDescriptor, Expression<Func<T, object>> subPropertyExpression)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor.AddAttribute(new DetailGridAttribute(propertyDescriptor.PropertyType, new PropertyPathInfo(subPropertyExpression)));
            return propertyDescriptor;
        }

        /// <summary>
        /// Same as the previous overload, but displayName is also passed to the attribute.
        /// </summary>
        public static PropertyMetadataDescriptor SetDetailGrid<T>(this PropertyMetadataDescriptor propertyDescriptor, Expression<Func<T, object>> subPropertyExpression, string displayName)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            propertyDescriptor.AddAttribute(new DetailGridAttribute(propertyDescriptor.PropertyType, new PropertyPathInfo(subPropertyExpression), displayName));
            return propertyDescriptor;
        }
    }
}
