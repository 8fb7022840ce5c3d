/*
 * Extension that records a Type as the root type by attaching a RootTypeAttribute that holds the
 * type's assembly-qualified name.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public static class RootTypePropertyDescriptor
    {
        public static PropertyMetadataDescriptor SetRootType(this PropertyMetadataDescriptor propertyDescriptor, Type rootType)
        {
            if (propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }

            // A null type is rejected up front because its name is read in the next step.
            if (rootType == null)
            {
                throw new ArgumentNullException(nameof(rootType));
            }

            // AssemblyQualifiedName is null for generic type parameters, and in that case a null
            // string is stored.
            propertyDescriptor
                .AddAttribute(new RootTypeAttribute(rootType.AssemblyQualifiedName));
            return propertyDescriptor;
        }
    }
}
