/*
 * Fluent extension methods that attach a LookupPropertyDisplayTextAttribute to a property
 * descriptor. Each attribute is built from the descriptor's PropertyType and one or more
 * sub-property paths, given either as PropertyPathInfo objects or as lambda expressions. Every
 * overload throws on a null descriptor, adds the attribute through AddAttribute and returns the
 * same descriptor, so calls can be chained. The overloads differ only in how the display template
 * and the hidden-field offsets are supplied.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class LookupDisplayPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetLookupDisplayProperty(this PropertyMetadataDescriptor propertyDescriptor, PropertyPathInfo subPropertyPath)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            // The two-argument constructor uses the template "{0}", so the display text is the
            // value of this single path.
            propertyDescriptor.AddAttribute(new LookupPropertyDisplayTextAttribute(propertyDescriptor.PropertyType, subPropertyPath));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetLookupDisplayProperty<T>(this PropertyMetadataDescriptor propertyDescriptor, params Expression<Func<T, object>>[] subPropertyPaths)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            // The template is generated with one placeholder per expression, joined by a comma and
            // a space. For example, three expressions give "{0}, {1}, {2}". A null array passed
            // explicitly makes Select throw ArgumentNullException.
            propertyDescriptor.AddAttribute(new LookupPropertyDisplayTextAttribute(propertyDescriptor.PropertyType, string.Join(", ", subPropertyPaths.Select((_, i) => "{" + i.ToStringInvariant() + "}")), subPropertyPaths.Select(p => new PropertyPathInfo(p)).ToArray()));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetLookupDisplayProperty(this PropertyMetadataDescriptor propertyDescriptor, string template, params PropertyPathInfo[] subPropertyPaths)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            propertyDescriptor.AddAttribute(new LookupPropertyDisplayTextAttribute(propertyDescriptor.PropertyType, template, subPropertyPaths));
            return propertyDescriptor;
        }

        /// <summary>
        /// Each offset in hiddenFieldsOffsets is an index into subPropertyPaths and must be in
        /// range, or the constructor throws. Because the template defaults to "{0}", callers may
        /// pass only the offsets and the paths.
        /// </summary>
        public static PropertyMetadataDescriptor SetLookupDisplayProperty(this PropertyMetadataDescriptor propertyDescriptor, System.Collections.Generic.IEnumerable<int> hiddenFieldsOffsets, string template = "{0}", params PropertyPathInfo[] subPropertyPaths)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            propertyDescriptor.AddAttribute(new LookupPropertyDisplayTextAttribute(propertyDescriptor.PropertyType, template, subPropertyPaths, hiddenFieldsOffsets));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetLookupDisplayProperty<T>(this PropertyMetadataDescriptor propertyDescriptor, string template, params Expression<Func<T, object>>[] expressions)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            // This overload checks the expression array explicitly, so a null array fails with an
            // ArgumentNullException naming "expressions".
            if (expressions == null) throw new ArgumentNullException("expressions");
            var subPropertyPaths = new PropertyPathInfo[expressions.Length];
            int i = 0;
            // The counter i is captured by the lambda, so each converted path lands at the next
            // index and the paths keep the order of the expressions.
            expressions.ForEach(expr => subPropertyPaths[i++] = new PropertyPathInfo(expr));

            propertyDescriptor.AddAttribute(new LookupPropertyDisplayTextAttribute(propertyDescriptor.PropertyType, template, subPropertyPaths));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetLookupDisplayProperty<T>(this PropertyMetadataDescriptor propertyDescriptor, Expression<Func<T, object>> prExpression)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            var expr = new PropertyPathInfo(prExpression);
            // A single expression is converted to a path and shown with the default "{0}"
            // template.
            propertyDescriptor.AddAttribute(new LookupPropertyDisplayTextAttribute(propertyDescriptor.PropertyType, expr));
            return propertyDescriptor;
        }
    }
}
