/*
 * Extension that attaches a ComplexPropertyAttribute with an optional prefix to a descriptor and
 * returns the same descriptor for chaining.
 */
using System;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class ComplexPropertyDescriptor
	{
		public static PropertyMetadataDescriptor SetPropertyComplex(this PropertyMetadataDescriptor propertyDescriptor, string prefix = null)
		{
			if (propertyDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			// A null prefix leaves the key choice to TemplateHint when the attribute is processed.
			propertyDescriptor
				.AddAttribute(new ComplexPropertyAttribute(prefix));
			return propertyDescriptor;
		}
	}
}
