/*
 * Adds a fluent SetPropertyOrder extension that attaches a PropertyOrderAttribute with the given
 * number to a property descriptor and returns the descriptor for chaining.
 */
using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class PropertyOrderPropertyDescriptor
	{
		public static PropertyMetadataDescriptor SetPropertyOrder(
			this PropertyMetadataDescriptor propertyDescriptor,
			int orderNum)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }

			propertyDescriptor.AddAttribute(new PropertyOrderAttribute(orderNum));

			return propertyDescriptor;
		}
	}
}
