/*
 * Extension that adds a TableRowspanAttribute only when the rowspan is greater than one.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class TableRowspanPropertyDescriptor
	{
		public static PropertyMetadataDescriptor SetTableRowspan(this PropertyMetadataDescriptor propertyDescriptor, int rowspan)
		{
			if (propertyDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			// A rowspan of 1 or less adds nothing. For example, 1 leaves no "rowspan" entry, while
			// 2 stores "2".
			if (rowspan > 1)
			{
				propertyDescriptor
					.AddAttribute(new TableRowspanAttribute(rowspan));
			}

			return propertyDescriptor;
		}
	}
}
