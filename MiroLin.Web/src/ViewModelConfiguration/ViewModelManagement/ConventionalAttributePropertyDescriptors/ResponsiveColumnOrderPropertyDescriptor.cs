/*
 * Extension that attaches a ResponsiveColumnSettingIdAttribute carrying the integer i to a
 * descriptor, then returns the descriptor.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class ResponsiveColumnOrderPropertyDescriptor
	{
		public static PropertyMetadataDescriptor SetResponsiveColumnSettingOrder(this PropertyMetadataDescriptor propertyDescriptor, int i)
		{
			if (propertyDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			// i is passed on with no range check.
			propertyDescriptor
				.AddAttribute(new ResponsiveColumnSettingIdAttribute(i));
			return propertyDescriptor;
		}
	}
}
