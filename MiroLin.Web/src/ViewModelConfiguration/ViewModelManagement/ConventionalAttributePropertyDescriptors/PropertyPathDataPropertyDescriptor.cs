/*
 * Extensions that attach a PropertyPathDataAttribute to a descriptor. The entity types come
 * through a delegate returning either a list of Guid/name pairs or a single pair, together with a
 * TreeType that defaults to Properties.
 */
using System;
using System.Collections.Generic;
using MiroLin.Web.Extenders;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class PropertyPathDataPropertyDescriptor
	{
		public static PropertyMetadataDescriptor SetPropertyPathEntityTypes(this PropertyMetadataDescriptor propertyDescriptor, Func<IList<KeyValuePair<Guid, string>>> getEntitiesTypes, TreeType treeType = TreeType.Properties)
		{
			if (propertyDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			// The delegate is passed to the attribute without being run; PropertyPathDataAttribute
			// decides when it is invoked.
			propertyDescriptor
				.AddAttribute(new PropertyPathDataAttribute(getEntitiesTypes, treeType));
			return propertyDescriptor;
		}

		/// <summary>
		/// Single-entity variant: the delegate yields one Guid/name pair instead of a list.
		/// </summary>
		public static PropertyMetadataDescriptor SetPropertyPathEntityType(this PropertyMetadataDescriptor propertyDescriptor, Func<KeyValuePair<Guid, string>> getEntityType, TreeType treeType = TreeType.Properties)
		{
			if (propertyDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			propertyDescriptor
				.AddAttribute(new PropertyPathDataAttribute(getEntityType, treeType));
			return propertyDescriptor;
		}
	}
}
