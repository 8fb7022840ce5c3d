/*
 * Attaches a SettingsTreeViewAttribute to a descriptor, either always or only when a flag from the
 * caller is true. Both public paths end in the internal helper, whose attribute constructor checks
 * the source type.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class SettingsTreeViewEntityPropertyDescriptor
    {
        /// <summary>
        /// There is no null check on the descriptor here; the public overload below checks it
        /// before calling.
        /// </summary>
        internal static PropertyMetadataDescriptor SetSettingsTreeViewAttr(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType)
        {
            propertyDescriptor
                .AddAttribute(new SettingsTreeViewAttribute(sourceEntityType));
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetSettingsTreeView(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, bool isPropertyTypeSeetingsTreeView)
        {
            // When the flag is false, the descriptor is returned untouched and sourceEntityType is
            // never checked, so it may then be null.
            return !isPropertyTypeSeetingsTreeView ? propertyDescriptor : propertyDescriptor.SetSettingsTreeView(sourceEntityType);
        }

        public static PropertyMetadataDescriptor SetSettingsTreeView(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            return propertyDescriptor.SetSettingsTreeViewAttr(sourceEntityType);
        }
    }
}
