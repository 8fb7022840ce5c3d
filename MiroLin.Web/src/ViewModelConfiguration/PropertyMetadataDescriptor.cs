/*
 * Holds the configured metadata of one view-model property, together with the attribute list and
 * extra values that configurators build up for it. Attributes can be appended, replaced by exact
 * runtime type, or united with a complex attribute of the same type already in the list. MergeFrom
 * folds in another descriptor of the same property. IsCorrespondTo decides whether a descriptor
 * and a PropertyMetadata describe the same property. CloneFor copies a descriptor under another
 * owner path and shares the same attribute objects with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ServiceAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration
{
	/// <summary>
	/// Configured metadata of one view-model property: the property (name, type, owner path and type) and the
	/// attributes added to it by the configurators.
	/// </summary>
	public class PropertyMetadataDescriptor
	{
		/// <summary>
		/// Keeps the order in which attributes were added. AddAttribute does not reject null, so
		/// every type comparison below skips null entries.
		/// </summary>
		private readonly List<Attribute> _attributes = new List<Attribute>();

		public PropertyMetadataDescriptor(PropertyMetadata propertyMetadata, ViewModelInheritanceType inheritanceType)
			: this(propertyMetadata.PropertyName, propertyMetadata.PropertyType, propertyMetadata.OwnerPropertyName, propertyMetadata.OwnerPropertyType, inheritanceType) { }

		public PropertyMetadataDescriptor(string propertyName, Type propertyType, string ownerPropertyName, Type ownerPropertyType, ViewModelInheritanceType inheritanceType)
		{
			PropertyName = propertyName;
			PropertyType = propertyType;
			OwnerPropertyName = ownerPropertyName;
			OwnerPropertyType = ownerPropertyType;
			InheritanceType = inheritanceType;
		}

		public string PropertyName { get; }
		public Type PropertyType { get; }
		public string OwnerPropertyName { get; internal set; }
		public Type OwnerPropertyType { get; }
		public ViewModelInheritanceType InheritanceType { get; }
		public IDictionary<string, object> AdditionalValues { get; } = new Dictionary<string, object>();
		public IReadOnlyList<Attribute> Attributes => _attributes;

		/// <summary>
		/// The name is compared case-insensitively and the owner path ordinally, with null treated
		/// as empty. For example, "Name" with a null owner matches "name" with an empty owner when
		/// both types are equal.
		/// </summary>
		public bool IsCorrespondTo(PropertyMetadata propertyMetadata) =>
			string.Equals(PropertyName, propertyMetadata.PropertyName, StringComparison.OrdinalIgnoreCase) &&
			PropertyType == propertyMetadata.PropertyType &&
			OwnerPropertyType == propertyMetadata.OwnerPropertyType &&
			string.Equals(OwnerPropertyName ?? string.Empty, propertyMetadata.OwnerPropertyName ?? string.Empty, StringComparison.Ordinal);

		public PropertyMetadataDescriptor AddAttribute(Attribute attribute, bool doReplace = false)
		{
			// Only attributes of the same exact runtime type are removed, not subclasses. A null
			// attribute is appended without replacing anything.
			if (doReplace && attribute != null)
				_attributes.RemoveAll(a => a != null && a.GetType() == attribute.GetType());
			_attributes.Add(attribute);
			return this;
		}

		/// <summary>Adds the attribute, or unites it with the one of the same type already there.</summary>
		public PropertyMetadataDescriptor AddComplexAttribute(ComplexAttribute attribute)
		{
			// A null attribute has no type, so it finds no match and is appended as null.
			var existing = _attributes.FirstOrDefault(a => a != null && a.GetType() == attribute?.GetType()) as ComplexAttribute;
			if (existing == null) return AddAttribute(attribute);
			// The incoming attribute is not added; it goes into the existing one through Union.
			existing.Union(attribute);
			return this;
		}

		public PropertyMetadataDescriptor AddOrReplaceAttribute(Attribute attribute) => AddAttribute(attribute, true);

		public PropertyMetadataDescriptor RemoveExistingAttribute<TAttribute>()
		{
			// Uses "is", so subclasses and implementers of TAttribute are removed too, unlike the
			// exact-type replace in AddAttribute.
			_attributes.RemoveAll(a => a is TAttribute);
			return this;
		}

		public IEnumerable<TAttribute> GetAttributesOfType<TAttribute>() => _attributes.OfType<TAttribute>();

		/// <summary>Takes over the attributes of another descriptor of the same property, by the inheritance rule.</summary>
		internal void MergeFrom(PropertyMetadataDescriptor other)
		{
			foreach (var attribute in other._attributes.Where(a => a != null))
			{
				var exists = _attributes.Any(a => a != null && a.GetType() == attribute.GetType());
				// An attribute of a type not yet present is always taken. A clashing one replaces
				// ours only when the other descriptor is LastWinUnion, because exists is passed as
				// doReplace. Otherwise the existing attribute wins.
				if (!exists || other.InheritanceType == ViewModelInheritanceType.LastWinUnion)
					AddAttribute(attribute, exists);
			}
			// The extra values follow the same rule per key.
			foreach (var kv in other.AdditionalValues)
				if (!AdditionalValues.ContainsKey(kv.Key) || other.InheritanceType == ViewModelInheritanceType.LastWinUnion)
					AdditionalValues[kv.Key] = kv.Value;
		}

		internal PropertyMetadataDescriptor CloneFor(string ownerPropertyName)
		{
			// Only the owner path changes; the name, types and inheritance type are kept.
			var copy = new PropertyMetadataDescriptor(PropertyName, PropertyType, ownerPropertyName, OwnerPropertyType, InheritanceType);
			copy._attributes.AddRange(_attributes);
			foreach (var kv in AdditionalValues) copy.AdditionalValues[kv.Key] = kv.Value;
			return copy;
		}
	}
}
