/*
 * Fluent extensions that mark a property descriptor as a single-select or multi-select lookup over
 * a source entity type, and that attach multi-select display settings.
 */
using System;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System.Web.Mvc;
using MiroLin.BL;
using System.Linq.Expressions;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class LookupPropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetSingleSelectLookup(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, bool isPropertyTypeSingleSelectLookup)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            // The flag lets callers chain this call unconditionally. When it is false, no
            // attribute is added and the descriptor is returned unchanged.
            if (isPropertyTypeSingleSelectLookup)
                propertyDescriptor.AddAttribute(new SingleSelectLookupAttribute(sourceEntityType));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetMultiSelectLookup(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, bool isPropertyTypeMultiSelectLookup)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            // Same pattern as the single-select case: the attribute is added only when the flag is
            // true.
            if (isPropertyTypeMultiSelectLookup)
                propertyDescriptor.AddAttribute(new MultiSelectLookupAttribute(sourceEntityType));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetMultiSelectLookupSettings(this PropertyMetadataDescriptor propertyDescriptor, bool displayLayouts, bool displayViewCommand)
        {
            if (propertyDescriptor == null) throw new ArgumentNullException("propertyDescriptor");
            // The result of AddAttribute is returned directly. The settings attribute is added
            // whether or not a multi-select lookup attribute is present.
            return propertyDescriptor.AddAttribute(new MultiSelectLookupSettingsAttribute(displayLayouts, displayViewCommand));
        }
    }
}
