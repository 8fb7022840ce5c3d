/*
 * Extension methods that let a fluent PropertyMetadataDescriptor chain attach a
 * PropertyDependanciesAttribute to a property and return the same descriptor. Each
 * SetPropertyFilteredBy overload turns its input into a list of filtered-property and
 * PropertyFilter pairs and passes it to the attribute constructor, with DefaultOperator filling in
 * missing operators. SetInitialisedProperties builds the initialisation-only form. The attribute
 * is added with AddAttribute, and its own Process method later writes it into the metadata.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
	public static class PropertyDependanciesPropertyDescriptor
	{
		/// <summary>
		/// Note the parameter order: the target path comes before the sub path here, while the
		/// attribute constructor takes the sub path first.
		/// </summary>
		public static PropertyMetadataDescriptor SetPropertyFilteredBy(
			this PropertyMetadataDescriptor propertyDescriptor,
			PropertyPathInfo targetPropertyPath,
			PropertyPathInfo subPropertyPath,
			PropertyPathInfo sourceTextPropertyPath = null,
			string @operator = PropertyDependanciesAttribute.DefaultOperator,
			bool inOrGroup = false,
			bool isNot = false)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (Equals(subPropertyPath, null)) { throw new ArgumentNullException(nameof(subPropertyPath)); }
			if (Equals(targetPropertyPath, null)) { throw new ArgumentNullException(nameof(targetPropertyPath)); }

			var depenAttr = new PropertyDependanciesAttribute(subPropertyPath, targetPropertyPath, @operator, sourceTextPropertyPath, inOrGroup, isNot);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}

		/// <summary>
		/// The first tuple element is the property serialized as subproperty. Its tuple name
		/// differs from the attribute's FilteredProperty, but the tuple conversion is positional
		/// and ignores names.
		/// </summary>
		public static PropertyMetadataDescriptor SetPropertyFilteredBy(
			this PropertyMetadataDescriptor propertyDescriptor,
			IList<(PropertyPathInfo TargetProperty, PropertyFilter PropertyFilter)> filters,
			IList<InitializePropertyInfo> initialisedProperties = null)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (filters == null) { throw new ArgumentNullException(nameof(filters)); }

			filters.ForEach(f =>
			{
				// A null or empty operator becomes DefaultOperator; an operator made only of
				// spaces is kept, unlike in the six-item tuple overload.
				if (string.IsNullOrEmpty(f.PropertyFilter.Operator)) { f.PropertyFilter.Operator = PropertyDependanciesAttribute.DefaultOperator; }
                });

			var depenAttr = new PropertyDependanciesAttribute(filters, initialisedProperties);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}

		/// <summary>
		/// Each tuple is (target path, filtered property, display text path). templateJson is
		/// stored unchanged as the display text template, which is written unquoted into the JSON,
		/// so it must already be a JSON value or null.
		/// </summary>
		public static PropertyMetadataDescriptor SetPropertyFilteredBy(
			this PropertyMetadataDescriptor propertyDescriptor,
			IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> filterData,
			IList<InitializePropertyInfo> initialisedProperties = null,
			string templateJson = null)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (filterData == null) { throw new ArgumentNullException(nameof(filterData)); }

			var filters = new List<(PropertyPathInfo TargetProperty, PropertyFilter PropertyFilter)>();
			
			filterData.ForEach(t => filters.Add((t.Item2, new PropertyFilter()
			{
				TargetPropertyPath = t.Item1,
				Operator = PropertyDependanciesAttribute.DefaultOperator,
				DisplayTextPropertyPath = t.Item3,
				DisplayTextTemplate = templateJson
			})));

			var depenAttr = new PropertyDependanciesAttribute(filters, initialisedProperties);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}

		/// <summary>
		/// Same tuple layout, but the template text and its property names are serialized to a JSON
		/// object with members t and p. A call with only three arguments binds to the previous
		/// overload, because C# prefers a normal-form match over an expanded params match, so the
		/// string is then taken as raw JSON.
		/// </summary>
		public static PropertyMetadataDescriptor SetPropertyFilteredBy(
			this PropertyMetadataDescriptor propertyDescriptor,
			IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> filterData,
			IList<InitializePropertyInfo> initialisedProperties,
			string displayTextTemplate, 
			params string[] displayTextTemplateProperties)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (filterData == null) { throw new ArgumentNullException(nameof(filterData)); }

			var filters = new List<(PropertyPathInfo TargetProperty, PropertyFilter PropertyFilter)>();

			filterData.ForEach(t => filters.Add((t.Item2, new PropertyFilter()
			{
				TargetPropertyPath = t.Item1,
				Operator = PropertyDependanciesAttribute.DefaultOperator,
				DisplayTextPropertyPath = t.Item3,
				DisplayTextTemplate = JSON.ToJson(new { t = displayTextTemplate, p = displayTextTemplateProperties },
					true, true, 10, false, false, true, false, true)
			})));

			var depenAttr = new PropertyDependanciesAttribute(filters, initialisedProperties);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}

		/// <summary>
		/// Tuple layout: target path, filtered property, operator, display text path, isNot,
		/// inOrGroup.
		/// </summary>
		public static PropertyMetadataDescriptor SetPropertyFilteredBy(
			this PropertyMetadataDescriptor propertyDescriptor,
			IList<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>> filterData,
			IList<InitializePropertyInfo> initialisedProperties = null)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (filterData == null) { throw new ArgumentNullException(nameof(filterData)); }

			var filters = new List<(PropertyPathInfo TargetProperty, PropertyFilter PropertyFilter)>();

			filterData.ForEach(t =>
			{
				var op = t.Item3;
				filters.Add((t.Item2, new PropertyFilter()
				{
					TargetPropertyPath = t.Item1,
					Operator = string.IsNullOrWhiteSpace(op) ? PropertyDependanciesAttribute.DefaultOperator : op,
					DisplayTextPropertyPath = t.Item4,
					IsNot = t.Item5,
					InOrGroup = t.Item6
				}));
			});

			var depenAttr = new PropertyDependanciesAttribute(filters, initialisedProperties);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}



		/// <summary>
		/// Adds an attribute that has initialised properties only and no filters.
		/// </summary>
		public static PropertyMetadataDescriptor SetInitialisedProperties(
			this PropertyMetadataDescriptor propertyDescriptor,
			IList<InitializePropertyInfo> initialisedProperties)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (initialisedProperties == null) { throw new ArgumentNullException(nameof(initialisedProperties)); }

			var depenAttr = new PropertyDependanciesAttribute(initialisedProperties);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}

		/// <summary>
		/// targetProperty must still be non-null, since rendering passes it to GetPropertyTargetId,
		/// which rejects null.
		/// </summary>
		public static PropertyMetadataDescriptor SetInitialisedProperties(
			this PropertyMetadataDescriptor propertyDescriptor,
			PropertyPathInfo targetProperty,
			PropertyPathInfo sourceIdProperty,
			PropertyPathInfo sourceTextProperty)
		{
			if (propertyDescriptor == null) { throw new ArgumentNullException(nameof(propertyDescriptor)); }
			if (Equals(sourceIdProperty, null)) { throw new ArgumentNullException(nameof(sourceIdProperty)); }
			if (Equals(sourceTextProperty, null)) { throw new ArgumentNullException(nameof(sourceTextProperty)); }

			var initProp = new List<InitializePropertyInfo>()
			{
				new InitializePropertyInfo()
				{
					TargetProperty = targetProperty,
					SourceIdProperty = sourceIdProperty,
					SourceTextProperty = sourceTextProperty
				}
			};

			var depenAttr = new PropertyDependanciesAttribute(initProp);

			propertyDescriptor.AddAttribute(depenAttr);

			return propertyDescriptor;
		}
	}
}
