/*
 * Extension that attaches a SkipListItemsAttribute holding the given item predicate to a
 * descriptor.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class SkipListItemsDescriptor
	{
		public static PropertyMetadataDescriptor SetListItemsToSkip(this PropertyMetadataDescriptor propDescriptor, Func<object, bool> condition)
		{
			if (propDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propDescriptor));
			}

			// condition is not checked for null here; a null one fails only when IsToSkip calls
			// it.
			propDescriptor
				.AddAttribute(new SkipListItemsAttribute(condition));
			return propDescriptor;
		}
	}
}
