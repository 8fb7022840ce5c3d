namespace MiroLin.Web.ViewModelConfiguration.Metadata
{
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Globalization;
	using global::System.Linq;
	using global::System.Reflection;
	using BL;
	using BL.EntityConfiguration;
	using BL.EntityConfiguration.Attributes;
	using BL.NhibTune;
	using Tech.BL;
	using Tech.BL.Security;
	using Tech.BL.Settings;
	using Tools;
	using Web.ViewModels;
	using Web.ViewModelConfiguration;
	using ComponentBuilders;
	using ViewModelManagement.ComponentModelManagement;
	using Metadata.Extensions;
	using Web.Extenders;

	/// <summary>Extension type functionality.</summary>
	public static class TypeExtensions
	{
		/// <summary>Change type and nullable.</summary>
		/// <param name="type">Type for change.</param>
		/// <param name="value">Value for change.</param>
		/// <returns>Return type and nullable functionality.</returns>
		public static object ChangeTypeAndNullable(this Type type, object value)
		{
			// Unwraps Nullable<T> first, since Convert.ChangeType cannot convert to a Nullable<T>
			// target; a null value for a nullable target yields null, and for a reference target
			// follows Convert's own rules.
			var t = Nullable.GetUnderlyingType(type);
			if (t != null)
			{
				if (value == null)
					return null;
				type = t;
			}
			// Invariant culture keeps decimal separators and date formats independent of the
			// request thread's culture, so "1.5" converts the same on every server.
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		/// <summary>Check Given <see cref="Type"/> is nullable type.</summary>
		/// <param name="type">A <see cref="Type"/>.</param>
		/// <returns><see langword="true"/>, if it is so, else - <see langword="false"/>.</returns>
		public static bool IsNullableValueType(this Type type)
		{
			return Nullable.GetUnderlyingType(type) != null;
		}

		/// <summary>
		///     Check is it allowed for a given <see cref="Type" /> to receive <see langword="null" /> value
		///     (it is of "reference" type or is
		///     of a nullable value type).
		/// </summary>
		/// <param name="type">A <see cref="Type" />.</param>
		/// <returns>
		///     <see langword="true" />, if allowed to send <see langword="null" /> value. Otherwise, -
		///     <see langword="false" />.
		/// </returns>
		public static bool AllowsNullValue(this Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// Reference types always accept null; value types only when wrapped in Nullable<T>, so
			// int gives false and int? gives true.
			return !type.IsValueType || type.IsNullableValueType();
		}

		/// <summary>Check given <see cref="Type"/> is enumerable.</summary>
		/// <param name="type">Type for check.</param>
		/// <returns><see langword="True"/> is enumerable type is equal to <see langword="True"/>, otherwise is <see langword="false"/></returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="type"/> equale <see langword="Null"/>.</exception>
		public static bool IsEnumerable(this Type type)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// String is excluded on purpose even though it implements IEnumerable over its
			// characters, so text properties are never treated as collections.
			return type != typeof(string) && type.GetInterfaces().Any(i => i == typeof(IEnumerable));
		}

		/// <summary>Method for getting property by name.</summary>
		/// <param name="modelType">Model type.</param>
		/// <param name="propertyName">Property name.</param>
		/// <returns>Property.</returns>
		public static PropertyDescriptor GetPropertyByName(this Type modelType, string propertyName)
		{
			// Going through the TypeDescriptor provider picks up properties added by custom
			// providers, which plain reflection would miss; the lookup ignores case.
			return TypeDescriptor
				.GetProvider(modelType)
				.GetTypeDescriptor(modelType)?.GetProperties().Find(propertyName, true);
		}

		/// <summary>Get property attribute method.</summary>
		/// <typeparam name="TAttribute">Attribute type.</typeparam>
		/// <param name="modelType">Model type.</param>
		/// <param name="propertyName">Prperty name</param>
		/// <returns>Result attribute.</returns>
		public static TAttribute GetPropertyAttribute<TAttribute>(this Type modelType, string propertyName)
			where TAttribute : Attribute
		{
			var property = modelType.GetPropertyByName(propertyName);

			// A missing property yields null rather than throwing, so callers must handle null
			// both for an unknown name and for an absent attribute.
			return property == null
				? null
				: property
					.Attributes
					.OfType<TAttribute>()
					.Select(attribute => attribute)
					.FirstOrDefault();
		}

		/// <summary>Check generic instance.</summary>
		/// <param name="entityType">Enity type.</param>
		/// <param name="genericType">Generic type.</param>
		/// <returns>Result check generic types.</returns>
		public static bool IsInstanceOfGenericInterface(this Type entityType, Type genericType)
		{
			return entityType.ExtractGenericInterface(genericType) != null;
		}

		/// <summary>Get an indicator from the given <see cref="System.Type"/> whether it is a composite type.</summary>
		/// <param name="propertyType">The type <see cref="System.Type"/>.</param>
		/// <returns>
		///     <see langword="true"/> if type is composit is equal to <see langword="true"/>, otherwise is - <see langword="false"/>.
		/// </returns>
		internal static bool IsComponentEntityProperty(this Type propertyType)
		{
			// Value types are rejected first, because the remaining checks only make sense for
			// classes: subclasses of Cmp, generic forms of Cmp, or IEntity<> implementations.
			return !propertyType.IsValueType && (propertyType.IsSubclassOf(typeof(Cmp)) || propertyType.IsGenericTypeOf(typeof(Cmp)) || propertyType.IsInstanceOfGenericInterface(typeof(IEntity<>)));
		}

		/// <summary>Check given <see cref="Type"/> instance of <see cref="ITreeNode"/> interface.</summary>
		/// <param name="propertyType">Property type for check.</param>
		/// <returns><see langword="True"/> is given <see cref="Type"/> is instance of <see cref="ITreeNode"/> interface, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsTreeViewEntityProperty(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			// Only generic ISet<> types qualify, and element [0] must implement ITreeNode; a
			// non-generic set type returns false before the argument is indexed.
			if (propertyType.IsGenericType
					&& propertyType.IsGenericInterfaceImplementation(typeof(ISet<>))
					&& propertyType.GetGenericArguments()[0].IsImplementInterface(typeof(ITreeNode)))
			{
				return true;
			}

			return false;
		}

		/// <summary>Check given <see cref="Type"/> instance of <see cref="ITreeNode"/> descendant interface.</summary>
		/// <param name="propertyType">Property type for check.</param>
		/// <returns><see langword="True"/> is given <see cref="Type"/> is instance of <see cref="ITreeNode"/> interface, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsSettingsTreeViewEntityProperty(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			// The test is reversed compared to the tree check: the element type must be assignable
			// from AppSettingStore, so a set of a base type or interface of AppSettingStore also
			// matches.
			if (propertyType.IsGenericType
					&& propertyType.IsGenericInterfaceImplementation(typeof(ISet<>))
					&& propertyType.GetGenericArguments()[0]
						.IsAssignableFrom(typeof(AppSettingStore)))
			{
				return true;
			}

			return false;
		}

		/// <summary>Check <see cref="Type"/> is equal to <see cref="ISByDef"/> list.</summary>
		/// <param name="propertyType">Specifed type.</param>
		/// <returns><see langword="True"/> is equal, else - <see langword="false"/>.</returns>
		public static bool IsSByDefsSet(this Type propertyType)
		{
			return propertyType == typeof(ISet<ISByDef>);
		}

		/// <summary>Check given <see cref="Type"/> instance of <see cref="ICollection{T}"/> interface.</summary>
		/// <param name="propertyType">Property type for check.</param>
		/// <returns><see langword="True"/> is given <see cref="Type"/> is instance of <see cref="ICollection{T}"/> interface, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsTableEntityProperty(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			// Only the first generic argument is examined; a set whose element is a child entity
			// or marked with TableItemAttribute is shown as a table.
			if (!propertyType.IsGenericType || !propertyType.IsGenericInterfaceImplementation(typeof(ISet<>)))
			{
				return false;
			}

			var genericArgumentsCollection = propertyType.GetGenericArguments();
			return genericArgumentsCollection[0].IsChildEntity() || genericArgumentsCollection[0].GetCustomAttribute<TableItemAttribute>() != null;
		}

		/// <summary>Check given <see cref="Type"/> instance of <see cref="ISet{T}"/> interface.</summary>
		/// <param name="propertyType">Property type for check.</param>
		/// <returns><see langword="True"/> is given <see cref="Type"/> is instance of <see cref="ISet{T}"/> interface, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsMultiSelectEntityProperty(this Type propertyType)
		{
			return propertyType.IsGenericInterfaceImplementation(typeof(ISet<>));
		}

		/// <summary>
		/// With isMultiSelectItemCheck set, lookups marked IsComplexEntity are excluded, so a
		/// complex lookup can be chosen singly but not as a multi-select item.
		/// </summary>
		private static bool IsLookupEntity(Type propertyType, bool isMultiSelectItemCheck = false)
		{
			if (!propertyType.IsImplementInterface(typeof(IEntity)))
			{
				return false;
			}

			// An attribute on the class takes priority; the entity configuration is consulted only
			// when the class itself carries no LookupEntityAttribute.
			var attribute = propertyType.GetCustomAttribute<LookupEntityAttribute>()
			                ?? propertyType
				                .GetConfiguration()?
				                .GetEntityAttribute<LookupEntityAttribute>();
			return attribute != null && (!isMultiSelectItemCheck || (!attribute.IsComplexEntity));
		}

		/// <summary>Check is given <see cref="Type"/> instance of lookup entity.</summary>
		/// <param name="propertyType">Specified type for check.</param>
		/// <returns><see langword="True"/> is specified type is instance of lookup entity, else - <see langword="false"/>.</returns>
		public static bool IsSingleSelectLookup(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			// Excludes CmpPsevdo<> subclasses; IsSubclassOf against the open generic generally
			// matches only when a base is exactly the open definition, so closed bases may pass
			// through.
			return
				!propertyType.IsValueType &&
				!propertyType.IsSubclassOf(typeof(CmpPsevdo<>)) &&
				IsLookupEntity(propertyType);
		}

		/// <summary>Check is given <see cref="Type"/> instance of lookup entity of multiselect.</summary>
		/// <param name="propertyType">Specified type for check.</param>
		/// <returns><see langword="True"/> is specified type is instance of lookup entity of multiselect, else - <see langword="false"/>.</returns>
		public static bool IsMultiSelectLookup(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			if (!IsMultiSelectEntityProperty(propertyType))
			{
				return false;
			}

			// Take(1) guards against a set type that exposes no generic arguments, so the length
			// check returns false instead of indexing out of range.
			var fields = propertyType.GetGenericArguments()
				.Take(1)
				.ToArray();
			return fields.Length == 1 && IsLookupEntity(fields[0], true);
		}

		/// <summary>Check given <see cref="Type"/> is <see langword="string"/> type.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <returns><see langword="True"/> if given type is <see langword="string"/> type, else - <see langword="false"/>.</returns>
		public static bool IsTextBox(this Type propertyType)
		{
			return propertyType == typeof(string);
		}

		/// <summary>Check given <see cref="Type"/> is <see langword="enum"/> collection type.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <returns><see langword="True"/> if given type is generic <see langword="enum"/> collection type, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsEnumSet(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			if (!propertyType.IsGenericType || !typeof(System.Collections.IEnumerable).IsAssignableFrom(propertyType))
			{
				return false;
			}

			var genericArgumentsCollection = propertyType.GetGenericArguments();
			return genericArgumentsCollection[0].IsEnum || genericArgumentsCollection[0].IsImplementInterface(typeof(IListEntityEnum));
		}

		/// <summary>Check given <see cref="Type"/> is <see langword="enum"/> type.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <returns><see langword="True"/> if given type is <see langword="enum"/> type, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsEnumChoice(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			return propertyType.IsEnum;
		}

		/// <summary>Check given <see cref="Enum"/> type was marked <see cref="FlagsAttribute"/> or not.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <returns><see langword="True"/> if the given type is <see langword="enum"/> type and was marked <see cref="FlagsAttribute"/> attribute, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsFlagsEnum(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			return propertyType.IsEnum && propertyType.GetCustomAttribute<FlagsAttribute>() != null;
		}

		/// <summary>Check given <see cref="Type"/> is instance of <see cref="IListEntity"/>.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <returns><see langword="True"/> if type is instance of <see cref="IListEntity"/>, else - <see langword="false"/>.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static bool IsListEntityProperty(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			// Enums count as list entities before the value-type rejection below, so they reach
			// the combo editor while other structs do not.
			if (propertyType.IsEnum)
			{
				return true;
			}

			if (propertyType.IsValueType || propertyType.IsSubclassOf(typeof(CmpPsevdo<>)))
			{
				return false;
			}

			return propertyType.IsImplementInterface(typeof(IEntity<string>)) ||
			       propertyType.IsImplementInterface(typeof(IListEntity));
		}

		/// <summary>Get ID proporty name.</summary>
		/// <param name="propertyType">Specified type.</param>
		/// <returns>Result ID property name.</returns>
		public static string GetListIdPropertyName(this Type propertyType)
		{
			// IEntity<> is checked before IListEntity, so a type implementing both reports "Id";
			// null means neither applies.
			if (propertyType.IsInstanceOfGenericInterface(typeof(IEntity<>)))
			{
				return "Id";
			}

			if (propertyType.IsImplementInterface(typeof(IListEntity)))
			{
				return "Code";
			}

			return null;
		}

		/// <summary>Get ID property type.</summary>
		/// <param name="propertyType">Specified property type.</param>
		/// <returns>Result property type.</returns>
		/// <exception cref="ArgumentNullException">Throw new argument null exception when <paramref name="propertyType"/> equale <see langword="Null"/>.</exception>
		public static Type GetListIdPropertyType(this Type propertyType)
		{
			if (propertyType == null)
			{
				throw new ArgumentNullException("propertyType");
			}

			var interfaces = propertyType.GetInterfaces();
			var mascedType = interfaces.FirstOrDefault(i => i.IsGenericTypeOf(typeof(IEntity<>)));
			// Returns the key type of the first IEntity<> interface found, e.g. long for
			// IEntity<long>; null when the type has none.
			return mascedType?.GetGenericArguments()[0];
		}

		/// <summary>Check property <see cref="Type"/> is complex type.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <returns><see langword="True"/> if property type is complex type, else - <see langword="false"/>.</returns>
		public static bool IsComplexType(this Type propertyType)
		{
			var converter = TypeDescriptor.GetConverter(propertyType);

			// A type is complex when its converter cannot parse from string; comparing with false
			// means a missing converter also counts as not complex.
			return converter?.CanConvertFrom(typeof(string)) == false;
		}

		/// <summary>Check given <see cref="Type"/> is combo lookup of list entity type.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <param name="propertyName">Given property name.</param>
		/// <returns><see langword="True"/> if given <see cref="Type"/> is combo lookup of list entity type, else - <see langword="false"/>.</returns>
		public static bool IsComboLookupType(this Type propertyType, string propertyName)
		{
			// The "_DDL_Id" suffix marks a combo lookup by naming convention alone, whatever the
			// property type.
			return !string.IsNullOrWhiteSpace(propertyName)
			       && (propertyType.IsListEntityProperty()
			           || propertyName.EndsWith("_DDL_Id", StringComparison.InvariantCulture));
		}

		/// <summary>Check given <see cref="Type"/> is custom complex type.</summary>
		/// <param name="propertyType">Given <see cref="Type"/> for check.</param>
		/// <param name="propertyName">Given property name.</param>
		/// <param name="customType">Custom type.</param>
		/// <returns><see langword="True"/> if given <see cref="Type"/> is combo lookup of list entity type, else - <see langword="false"/>.</returns>
		public static bool IsCustomComplexType(this Type propertyType, string propertyName,
			out CustomType customType)
		{
			// Order matters: each branch wins over later ones, e.g. an attachment collection
			// becomes ListView before being tested as a table or multi-select.
			customType = CustomType.None;
			if (string.IsNullOrWhiteSpace(propertyName) || propertyName.IsChildOwnerPropertyName())
			{
				return false;
			}

			var typeOfCollection = propertyType.GetImplementedGenericInterface(typeof(ICollection<>));
			var entityType = typeOfCollection?.GetGenericArguments()[0];
			if (typeOfCollection != null && entityType.IsGenericInterfaceImplementation(typeof(IEntityWithAttachment<>)))
			{
				customType = CustomType.ListView;
				return true;
			}

			// Single-select and combo lookups set customType but return false, so they are edited
			// in place and never traversed as complex types.
			if (propertyType.IsSingleSelectLookup() ||
			    propertyName.EndsWith("_SSL_Id", StringComparison.InvariantCulture))
			{
				customType = CustomType.SingleSelectLookup;
				return false;
			}

			if (propertyType.IsListEntityProperty() ||
			    propertyName.EndsWith("_DDL_Id", StringComparison.InvariantCulture))
			{
				customType = CustomType.ComboLookup;
				return false;
			}

			if (propertyType.IsMultiSelectLookup())
			{
				customType = CustomType.MultiSelectLookup;
				return true;
			}

			// Exact type match only; a subclass of AttachedFileStore falls through to the later
			// checks.
			if (propertyType == typeof(AttachedFileStore))
			{
				customType = CustomType.FileAttachment;
				return true;
			}

			if (propertyType.IsComponentEntityProperty())
			{
				customType = CustomType.Component;
				return true;
			}

			if (propertyType.IsTreeViewEntityProperty())
			{
				customType = CustomType.TreeView;
				return true;
			}

			if (propertyType.IsSettingsTreeViewEntityProperty())
			{
				customType = CustomType.SettingsTreeView;
				return true;
			}

			if (propertyType.IsTableEntityProperty())
			{
				customType = CustomType.Table;
				return true;
			}

			// Last fallback for any remaining ISet<>, after the more specific tree and table
			// checks have had their chance.
			if (propertyType.IsMultiSelectEntityProperty())
			{
				customType = CustomType.MultiSelect;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Evaluates the predicate on this type and returns its base, so a caller can loop up the
		/// hierarchy until a match or null.
		/// </summary>
		private static Type IsTrueForBaseType(this Type type, Func<Type, bool> isTrueAction, out bool result)
		{
			result = isTrueAction != null && isTrueAction(type);
			return type.BaseType;
		}

		private static bool IsCmpPsevdo(this Type entityType)
		{
			return !entityType.IsValueType &&
			       (entityType.IsSubclassOf(typeof(CmpPsevdo<>)) || entityType.IsGenericTypeOf(typeof(CmpPsevdo<>)));
		}

		/// <summary>
		/// Определяет IntermediaryEntity по обобщенному CmpPsevdo
		/// </summary>
		public static bool IsIntermediaryEntity(this Type entityType)
		{
			var result = false;
			var type = entityType;
			// Walks from the type itself through each base until a CmpPsevdo match or the top of
			// the hierarchy.
			while (type != null && !result)
			{
				type = type.IsTrueForBaseType(IsCmpPsevdo, out result);
			}
			return result;
		}

		/// <summary>
		/// Определяет является ли EntityWithExtenders - новым объектом по неустановленному Id связанной сущности.
		/// </summary>
		public static bool IsNewEntityWithExtenders(this Type type, object ewe)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			// Only EntityWithExtenders whose first generic argument is an IEntity can be judged;
			// anything else is reported as not new.
			if (!type.IsEntityWithExtenders() || !type.GetGenericArguments()[0].IsImplementInterface(typeof(IEntity)))
				return false;

			var entityProperty = type.GetProperty(BasePropertyHelper.GetEntityNameOfEntityWithExtenders());
			if (entityProperty == null)
				return false;
			if (!(entityProperty.GetValue(ewe, null) is IEntity entity))
				return false;
			var idType = entity.GetType().GetIdType();
			// An entity is new when its Id still equals the default for its key type, e.g. 0 for
			// long or null for string.
			return (idType.IsValueType && idType.GetDefault().Equals(entity.Id)) ||
			       (!idType.IsValueType && object.Equals(idType.GetDefault(), entity.Id));
		}

		/// <summary>
		/// Определяет является ли тип типом EntityWithExtenders, или производной от него
		/// </summary>
		public static bool IsEntityWithExtendersOrBase(this Type type)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));

			if (type.IsGenericTypeOf(typeof(EntityWithExtenders<,>)))
				return true;

			// Stops before object, since object can never be a generic EntityWithExtenders.
			for (var currentType = type.BaseType; currentType != null && currentType != typeof(object);
				currentType = currentType.BaseType)
			{
				if (currentType.IsGenericTypeOf(typeof(EntityWithExtenders<,>)))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Определяет является ли тип словарем типов с ключем - типом расширителя
		/// </summary>
		public static bool IsExtendersDictionary(this Type type)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			// Both the concrete Dictionary<,> and the IDictionary<,> interface are accepted; the
			// key must be exactly Type.
			if (!type.IsGenericTypeOf(typeof(Dictionary<,>)) && !type.IsGenericTypeOf(typeof(IDictionary<,>)))
				return false;

			var genericArguments = type.GetGenericArguments();
			return genericArguments[0] == typeof(Type) &&
			       EntityExtenderHelperEx.IsEntityExtender(genericArguments[1]);
		}

		/// <summary>
		/// Получает типы расширителей из типа наследника от EntityWithExtenders
		/// </summary>
		public static IReadOnlyList<Type> GetExtenderTypes(this Type type)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			if (!type.IsEntityWithExtenders() || !type.IsGenericType)
				return Array.Empty<Type>();
			var entityType = type.GetGenericArguments()[0];
			// View models are mapped to their business model first, because extenders are declared
			// on the business type.
			if (entityType.IsViewModel())
				entityType = entityType.GetBusinessModelType();
			return entityType.GetExtendesTypes().ToArray();
		}

		/// <summary>
		/// Returns the first generic argument of the EntityExtender&lt;,&gt; base; false when the
		/// type is null or has no such base.
		/// </summary>
		public static bool TryGetEntityFromExtender(this Type entityExtenderType, out Type entityType)
		{
			entityType = null;
			var entityExtendertypeType = entityExtenderType?.GetGenericSubclassLike(typeof(EntityExtender<,>));
			if (entityExtendertypeType == null)
				return false;
			entityType = entityExtendertypeType.GetGenericArguments()[0];
			return entityType != null;
		}

		public static PropertyInfo GetOwnerPropertyInfo(this System.Type ownerType)
		{
			if (ownerType == null)
			{
				throw new ArgumentNullException("ownerType");
			}

			// Only child entities have an owner property; for others null is returned without
			// reflection lookup.
			if (!ownerType.IsChildEntity())
			{
				return null;
			}

			return ownerType.GetProperty(ChildEntityHelper.GetChildOwnerPropertyName());
		}

		/// <summary>
		///     Get attribute method of dynamic types.
		/// </summary>
		/// <typeparam name="TAttribute">Attribute type.</typeparam>
		/// <param name="type">Model type.</param>
		/// <param name="predicate">Predicate for attribute.</param>
		/// <returns>Result attribute.</returns>
		public static TAttribute GetAttribute<TAttribute>(this Type type, Func<TAttribute, bool> predicate = null)
			where TAttribute : Attribute
		{
			var typeDescriptor = TypeDescriptor
				.GetProvider(type)
				.GetTypeDescriptor(type);

			if (typeDescriptor == null)
			{
				return null;
			}

			if (predicate != null)
			{
				return typeDescriptor
					.GetAttributes()
					.OfType<TAttribute>()
					.FirstOrDefault(predicate);
			}

			return typeDescriptor
				.GetAttributes()
				.OfType<TAttribute>()
				.FirstOrDefault();
		}

		/// <summary>
		/// Определяет является ли свойство типа доступным для записи
		/// </summary>
		public static bool IsPropertyEditable(this Type type, string propertyName)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));

			// Suffixes are stripped before lookup, and non-public properties count too; an unknown
			// name yields false.
			var result = type.GetProperty(propertyName.GetPropertyWoSuffixes(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.CanWrite ?? false;
			
			return result;
		}
		/// <summary>
		/// Метод получения дескриптора типов
		/// </summary>
		public static ICustomTypeDescriptor GetTypeDescriptor(this Type type)
		{
			return TypeDescriptor.GetProvider(type).GetTypeDescriptor(type);
		}

		/// <summary>
		/// Метод, проверки типов <see cref="Type" /> если для типов добавлены кастомные свойства
		/// </summary>
		/// <param name="type">Исходный тип для проверки на наличие кастомных свойств</param>
		/// <returns>Результат проверки</returns>
		public static bool IsCustomProviderAdded(this Type type)
		{
			// True when the type's provider exposes at least one DynamicPropertyDescriptor, i.e.
			// properties added at runtime.
			return TypeDescriptor
				       .GetProvider(type)
				       .GetTypeDescriptor(type)
				       .GetProperties()
				       .OfType<DynamicPropertyDescriptor>()
				       .Any();
		}
	}
}
