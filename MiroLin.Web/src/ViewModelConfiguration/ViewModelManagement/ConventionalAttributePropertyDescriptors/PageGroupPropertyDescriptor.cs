/*
 * Fluent extensions that place a property on pages of a page group, keeping at most one
 * PageGroupAttribute per group when added through these methods. SetPageToGroup looks for an
 * existing attribute whose PageGroup compares equal with == and appends the page to it; otherwise
 * it creates a new attribute. The name overload wraps a name, order and selection flag in a new
 * Page, and SetPagesToGroup repeats SetPageToGroup for each page in order.
 */
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class PageGroupPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetPageToGroup(this PropertyMetadataDescriptor propertyDescriptor, PageGroup pageGroup, Page page)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            var attributes = propertyDescriptor.GetAttributesOfType<Attribute>().Where(a =>
            {
                var pa = a as PageGroupAttribute;
                // Attributes of other types, and page-group attributes for other groups, are
                // ignored.
                return pa != null && pa.PageGroup == pageGroup;
            }).ToList();
            PageGroupAttribute pageGroupAttribute;
            if (attributes.Count > 0)
            {
                // Only the first matching attribute is used. Appending here does not check for a
                // page that is already listed.
                pageGroupAttribute = (PageGroupAttribute)attributes[0];
                pageGroupAttribute.Pages.Add(page);
            }
            else
                pageGroupAttribute = new PageGroupAttribute(pageGroup, page);

            // AddAttribute is called even when an existing attribute was reused.
            propertyDescriptor.AddAttribute(pageGroupAttribute);
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetPageToGroup(this PropertyMetadataDescriptor propertyDescriptor, PageGroup pageGroup, string name, int order, bool selected = false)
        {
            // The name is captured by the lambda, so the page always reports this fixed name. The
            // last constructor argument is null.
            var page = new Page(() => name, order, selected, null);
            return SetPageToGroup(propertyDescriptor, pageGroup, page);
        }

        public static PropertyMetadataDescriptor SetPagesToGroup(this PropertyMetadataDescriptor propertyDescriptor, PageGroup pageGroup, IEnumerable<Page> pages)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            if (pages == null) throw new ArgumentNullException("pages");
            foreach (var p in pages)
            {
                // Each page goes through the same lookup, so every page after the first is
                // appended to the attribute created for the first.
                SetPageToGroup(propertyDescriptor, pageGroup, p);
            }
            return propertyDescriptor;
        }
    }
}
