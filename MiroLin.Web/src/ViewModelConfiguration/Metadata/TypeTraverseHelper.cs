/*
 * Walks the properties of a type depth first and hands each property, and each visited type after
 * its properties, to the callbacks given to the constructor. Traverse records each visited type in
 * the retained list and reads its properties through EntityCustomTypeDescriptor. For each property
 * it decides whether the property is complex; complex ones are reported and then walked under a
 * dotted path such as Order.Customer, and table and list-view properties also have their item type
 * walked. A cyclic check against the root type and the processed list stops endless recursion, and
 * the public Traverse returns the retained types as a new list.
 */
namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using BL;
	using BL.EntityConfiguration.Attributes;
	using BL.NhibTune;
	using ViewModelConfiguration.ViewModelManagement.ComponentModelManagement;
	using ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

	/// <summary>
	/// Class helper for work with type model
	/// </summary>
	public class TypeTraverseHelper
	{
		/// <summary>
		/// Called once per reported property with its descriptor, the dotted path of its owner
		/// (null at the root) and the owner type; when null, properties are only walked, not
		/// reported.
		/// </summary>
		private readonly Action<PropertyDescriptor, string, Type> _doActionForProperty;
		/// <summary>
		/// Called for each visited type only after all its properties, so nested types are handed
		/// over before the type that holds them.
		/// </summary>
		private readonly Action<ICustomTypeDescriptor, string, Type> _doActionRootType;

		private TypeTraverseHelper()
		{
		}

		/// <summary>
		/// Create instance helper with specified parameters
		/// </summary>
		/// <exception cref="ArgumentNullException">Тип <c>typeToTraverse</c> - не может быть равен <c>NULL</c></exception>
		public TypeTraverseHelper(Type typeToTraverse, IList<PropertyMetadataDescriptor> propertyiesDescriptors,
			IList<PropertyTypeInfo> processedTypes, IList<Type> complexTypesToRetain,
			Action<PropertyDescriptor, string, Type> doActionForProperty = null, Action<ICustomTypeDescriptor, string, Type> doActionRootType = null) : this()
		{
			this.TypeToTraverse = typeToTraverse ?? throw new ArgumentNullException("typeToTraverse");
			this.PropertyiesDescriptors = propertyiesDescriptors;
			this.ProcessedTypes = processedTypes;
			this.ComplexTypes = complexTypesToRetain;
			this._doActionForProperty = doActionForProperty;
			this._doActionRootType = doActionRootType;
		}

		/// <summary>
		/// Получает тип для обхода
		/// </summary>
		protected Type TypeToTraverse { get; }

		private IList<Type> ComplexTypes { get; }

		private IList<PropertyTypeInfo> ProcessedTypes { get; }

		private IList<PropertyMetadataDescriptor> PropertyiesDescriptors { get; }
		
		/// <summary>
		/// Метод организующий обход типа
		/// </summary>
		public IList<Type> Traverse()
		{
			this.Traverse(this.TypeToTraverse);
			// Returned as a new list, so changes the caller makes to the result do not reach the
			// list passed to the constructor.
			return new List<Type>(this.ComplexTypes);
		}

		internal void Traverse(Type currentType, string propertyName = null, bool isChildFromEnumeration = false)
		{
			// When no list was given, recording is skipped; the Contains check keeps each type
			// once even when it is reached through several paths.
			if (this.ComplexTypes?.Contains(currentType) == false)
			{
				this.ComplexTypes.Add(currentType);
			}

			var typeDescriptor = currentType.GetTypeDescriptor();
			if (typeDescriptor != null)
			{
				this.TraverseByTypeDescriptor(typeDescriptor, propertyName, currentType, isChildFromEnumeration);
			}
		}

		private void TraverseByTypeDescriptor(ICustomTypeDescriptor typeDescriptor, string propertyName, Type ownerType, bool isChildFromEnumeration = false)
		{
			// For item types of a table or list view, a child entity's owner property (as
			// recognised by IsChildOwnerPropertyName) is dropped, so a row is not walked back into
			// its container.
			var descriptors =
				EntityCustomTypeDescriptor
					.GetProperties(ownerType)
					.Cast<PropertyDescriptor>()
					.Where(p => (!isChildFromEnumeration || !p.ComponentType.IsChildEntity() || !p.Name.IsChildOwnerPropertyName()));

			var ownerPropertyName = propertyName;
			foreach (var propDesc in descriptors)
			{

				var currentType = propDesc.PropertyType;
				var isComplexType = IsComplexType(propDesc, currentType, ownerPropertyName, ownerType, out var customType);
				// Runs before the cyclic check, so a table's item type is walked even when the
				// table property itself counts as cyclic.
				this.ProcessTable(propDesc, ownerPropertyName, customType);

				if (IsCyclicTypeDefinition(new PropertyTypeInfo(ownerPropertyName, currentType), isComplexType))
				{
					// A cyclic Master property is still reported but never walked into.
					if (String.CompareOrdinal(propDesc.Name, "Master") == 0)
					{
						this.ProcessProperty(propDesc, ownerPropertyName, ownerType);
					}
					continue;
				}

				this.ProcessProperty(propDesc, ownerPropertyName, ownerType);
				// Simple properties stop here; list views are not descended into because their
				// item type was already walked in ProcessTable.
				if (!isComplexType || customType == CustomType.ListView)
					continue;
				var skipTraverseAttribute = 
					propDesc.Attributes.OfType<SkipTraverseAttribute>().FirstOrDefault();
				if (skipTraverseAttribute?.SkipTraverse == true)
					continue;

				var newOwnerType = currentType;
				// At the root the path is the property name alone, e.g. Customer; below Order it
				// becomes Order.Customer.
				var newOwnerName = string.IsNullOrWhiteSpace(ownerPropertyName)
					? propDesc.Name
					: ownerPropertyName + "." + propDesc.Name;
				// Nested types are walked with isChildFromEnumeration false, so their owner
				// properties stay visible.
				this.Traverse(newOwnerType, newOwnerName);
			}

			this.ProcessRootType(typeDescriptor, ownerPropertyName, ownerType);
		}

		private void ProcessTable(PropertyDescriptor propDesc, string propertyName, CustomType customType)
		{
			// Only generic table or list-view properties are handled, and their first generic
			// argument is taken as the item type.
			if ((customType != CustomType.Table && customType != CustomType.ListView) || !propDesc.PropertyType.IsGenericType)
				return;

			var tableItemType = propDesc.PropertyType.GetGenericArguments()[0];
			var newOwnerName = string.IsNullOrWhiteSpace(propertyName) ? propDesc.Name : propertyName + "." + propDesc.Name;
			this.Traverse(tableItemType, newOwnerName, true);

		}

		private void ProcessRootType(ICustomTypeDescriptor typeDescriptor, string propertyName, Type ownerType)
		{
			this._doActionRootType?.Invoke(typeDescriptor, propertyName, ownerType);
		}

		private void ProcessProperty(PropertyDescriptor propDescriptor, string ownerPropertyName,
			Type ownerPropertyType)
		{
			this._doActionForProperty?.Invoke(propDescriptor, ownerPropertyName, ownerPropertyType);
		}

		private PropertyMetadataDescriptor GetPropertyMetadataDescriptorBy(PropertyMetadata propertyMetadata)
		{
			return
				this.PropertyiesDescriptors.FirstOrDefault(pd => pd.IsCorrespondTo(propertyMetadata));
		}

		private bool IsComplexType(PropertyDescriptor propDesc, Type propertyType, string propertyName, Type ownerType, out CustomType customType)
		{
			customType = CustomType.None;
			// A type whose TypeConverter can convert from string counts as simple, whatever its
			// other traits.
			if (propertyType.IsComplexType())
			{
				// Only this first check sets customType; the later checks can return true with
				// customType left as None.
				if (propDesc != null && propDesc.IsCustomComplexType(out customType))
				{
					return true;
				}
				if (propDesc != null && IsCustomComplexType(propDesc.Name, propertyType, propertyName, ownerType))
				{
					return true;
				}
				return propertyType.IsEntityWithExtenders();
			}

			return false;
		}

		private bool IsCustomComplexType(string propertyName, Type propertyType, string ownerName, Type ownerType)
		{
			// The entity property of an entity wrapped with extenders is complex regardless of
			// metadata; otherwise a ComplexPropertyAttribute on the matching metadata descriptor
			// decides.
			if (ownerType.IsEntityWithExtenders()
					&& string.Equals(propertyName, BasePropertyHelper.GetEntityNameOfEntityWithExtenders(), StringComparison.OrdinalIgnoreCase))
				return true;
			var pad = GetPropertyMetadataDescriptorBy(
				new PropertyMetadata { PropertyName = propertyName, PropertyType = propertyType, OwnerPropertyName = ownerName, OwnerPropertyType = ownerType });
			return pad?.GetAttributesOfType<ComplexPropertyAttribute>().FirstOrDefault() != null;
		}

		private bool IsCyclicTypeDefinition(PropertyTypeInfo propertyTypeInfo, bool isComplexType)
		{
			// Reference to the root type is always cyclic; other types only when complex and
			// already processed for the same path, and a set (a multi-select lookup's or a tree view's
			// ids, a table's rows: a second set of the same rows, as an employee's managers and
			// subordinates) never. Below an entity wrapped with its extenders, a
			// complex reference to that entity's own type (e.g. a parent transaction) is a reference to the root.
			var type = propertyTypeInfo.Type;
			return this.TypeToTraverse == type || (isComplexType && !type.IsMultiSelectEntityProperty() && this.ProcessedTypes.Contains(propertyTypeInfo))
				|| (isComplexType && propertyTypeInfo.Level > 0 && this.TypeToTraverse.IsEntityWithExtenders() && this.TypeToTraverse.IsGenericType
					&& (type == this.TypeToTraverse.GetGenericArguments()[0] || type == Extenders.TypeExtension.GetEntityTypeFromVM(this.TypeToTraverse.GetGenericArguments()[0])));
		}
	}
}
