/*
 * Extension methods on System.Type that turn controller, view model and entity types into names
 * and short type tags for the web layer. Controller component names are built as lowercase
 * "area/controller#entity" strings. The entity part is taken from a business entity found among
 * the generic arguments in the type hierarchy when one exists. Property types are mapped to tags
 * such as "enum", "bool", "date" and "lookup" for filter editors, property-tree labels and
 * function arguments. Each mapping runs its checks in a fixed order, so the first matching check
 * decides. The remaining helpers resolve a view model to its business entity type and ask the IoC
 * container whether a view model handler is registered.
 */
using Castle.MicroKernel;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiroLin.Tech.BL.ProductLogo;
using MiroLin.Tech.BL;

namespace MiroLin.Web.Extenders
{
	public static class TypeExtension
	{
		/// <summary>
		/// The full type name is used as the entity part. For example, OrdersController in
		/// namespace A with area "Sales" yields "sales/orders#a.orderscontroller".
		/// </summary>
		public static string GetControllerComponentName(this Type type, string areaName = null)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			return ControllerNameFromType(type, type.FullName, areaName);
		}

		public static string UnsuffixControllerName(string suffixedName)
		{
			// Replace removes every occurrence of "Controller", so "ControllerSettingsController"
			// becomes "Settings". A null name fails the "== true" test and is returned as null.
			return suffixedName?.EndsWith("Controller", StringComparison.InvariantCulture) == true
				? suffixedName.Replace("Controller", "")
				: suffixedName;
		}

		/// <summary>
		/// An empty entity name falls back to the unsuffixed controller name, so InvoiceController
		/// with no entity and no area gives "invoice#invoice". The whole result is lowercased with
		/// the invariant culture.
		/// </summary>
		public static string ControllerNameFromType(this Type controllerType, string entityName, string areaName = null)
		{
			if (controllerType == null)
				throw new ArgumentNullException(nameof(controllerType));
			var controllerName = UnsuffixControllerName(controllerType.Name);
			if (string.IsNullOrEmpty(entityName))
				entityName = controllerName;
			return !string.IsNullOrEmpty(areaName)
				? $"{areaName}/{controllerName}#{entityName}".ToLowerInvariant()
				: $"{controllerName}#{entityName}".ToLowerInvariant();
		}

		public static string GetModuleControllerComponentName(this Type type, string areaName)
		{
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			// The business entity name is preferred when one can be found. Otherwise the result is
			// the same as GetControllerComponentName.
			return type.TryGetBusinessEntityName(out string entityName)
				? ControllerNameFromType(type, entityName, areaName)
				: ControllerNameFromType(type, type.FullName, areaName);
            
		}

		/// <summary>
		/// Walks from the type up through its base types, stopping before object. At the first
		/// generic level that matches, the result is either the business model of a view-model
		/// first argument or the first argument implementing IEntity. Returns false with a null
		/// name when no level matches.
		/// </summary>
		public static bool TryGetBusinessEntityName(this Type type, out string entityName)
		{
			entityName = null;
			while (type != null && type != typeof(object))
			{
				if (type.IsGenericType)
				{
					var genericArguments = type.GetGenericArguments();
					// Only the first generic argument is tested as a view model. Any argument,
					// including the first, may still match as an IEntity below.
					Type gaType = genericArguments[0];
					if (gaType.IsViewModel())
					{
						entityName = gaType.GetBusinessModelType().FullName;
						return true;
					}

					var ga = Array.Find(genericArguments, a => a.IsImplementInterface(typeof(IEntity)));
					if (ga != null)
					{
						entityName = ga.FullName;
						return true;
					}
				}

				type = type.BaseType;
			}

			return false;
		}
        
		public static bool IsEntityWithFileAttachment(this Type type)
        {
            // Product logo attachments qualify directly. Other types must derive from a
            // constructed EntityWithExtenders<,>, and only its first generic argument is checked
            // against the attachment interfaces.
            if (type.IsImplementInterface(typeof(IProductLogoAttachment)))
                return true;

            var vt = type.GetGenericSubclassLike(typeof(EntityWithExtenders<,>));
            if (vt == null)
                return false;

            var et = vt.GetGenericArguments()[0];
            return et.IsImplementInterface(typeof(IEntityWithAttachment<>)) ||
                et.IsGenericInterfaceImplementation(typeof(IEntityWithAttachments<>)) ||
                et.IsGenericInterfaceImplementation(typeof(IEntityWithAttachment<>));
        }

        public static bool IsFileAttachmentSet(this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            // For interface types, only ISet<T> itself qualifies, where T implements
            // IEntityWithAttachment<>.
            if (type.IsInterface)
                return type.IsGenericType && 
                    type.GetGenericTypeDefinition() == typeof(ISet<>) &&
                    type.GetGenericArguments()[0].IsImplementInterface(typeof(IEntityWithAttachment<>));
            // The name lookup uses "ISet`1", which finds the set interface a class implements. A
            // class without one gets null here and therefore false.
            var interfaceType = type.GetInterface(typeof(ISet<>).Name);
            return interfaceType?.GetGenericArguments()[0].IsImplementInterface(typeof(IEntityWithAttachment<>)) == true;
        }

        /// <summary>
        /// Appends the lookup postfix in parentheses when there is one. For example, a string
        /// property named Code gives "string (lookup)", unless its owning type is a type-as-enum.
        /// </summary>
        public static string GetLocalizedTypeForPropertyTree(this Type type, string propertyPath, Type entityType)
        {
            var baseResult = GetBaseLocalizedTypeForPropertyTree(type, propertyPath, entityType);
            var postfixResult = GetPostfixForTypeForPropertyTree(type, propertyPath, entityType);
            return baseResult + (string.IsNullOrEmpty(postfixResult) ? string.Empty : $" ({postfixResult})");
        }

        /// <summary>
        /// A null type yields an empty label. Entity and Cmp types get their localized caption
        /// instead of a type tag, and any type no check matches falls through to "string".
        /// </summary>
        private static string GetBaseLocalizedTypeForPropertyTree(Type type, string propertyPath, Type entityType)
        {
            if (type == null)
                return string.Empty;

            if (IsEntityOrCmp(type))
                return LocalizationHelper.GetEntityCaption(type);

            if(type.IsNumber())
                return "number";

            var pi = new PropertyPathInfo(propertyPath);

            if (pi.PropertyEntityType.IsImplementInterface(typeof(ITypeAsEnum)) || type.IsEnumExt() || type.IsImplementInterface(typeof(IListEntityEnum)))
                return "enum";

            if (IsBoolProperty(type, entityType, (string)pi, out var _))
                return "bool";

            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                // Whether a DateTime carries a time part is decided by the mapping convention for
                // the entity type and the last property name.
                if (!MappingConventionChecks.IsDateWithTime(entityType, pi.PropertyName))
                    return "date";
                return "datetime";
            }

            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
                return "timeinterval";

            return "string";
        }

        private static bool IsEntityOrCmp(Type type) => typeof(IEntity).IsAssignableFrom(type) || typeof(Cmp).IsAssignableFrom(type);

        private static string GetPostfixForTypeForPropertyTree(Type type, string propertyPath, Type entityType)
        {
            // Entities and Cmp types never get a postfix, because they are already shown by
            // caption.
            if (type == null || IsEntityOrCmp(type))
                return string.Empty;

            if (IsLookupProperty(type, entityType, (PropertyPathInfo)propertyPath) || IsLookupByIdProperty(type, entityType, (PropertyPathInfo)propertyPath))
                return "lookup";

            return string.Empty;
        }

        /// <summary>
        /// Every bool or bool? is reported as "bool". enumValues is filled only when the entity
        /// implements IDirectionConverter&lt;&gt; and the path ends with IsDebit. In that case
        /// "false" maps to the income symbol and "true" to the expense symbol.
        /// </summary>
        private static bool IsBoolProperty(Type type, Type entityType, string propertyPath, out IReadOnlyDictionary<string, string> enumValues)
        {
            enumValues = null;
            if (type == typeof(bool) || type == typeof(bool?))
            {
                if (entityType != null && entityType.IsGenericInterfaceImplementation(typeof(IDirectionConverter<>))
                    && propertyPath.EndsWith(nameof(MiroLin.BL.Direction.IDirection.IsDebit), StringComparison.InvariantCulture))
                {
                    var itemType = entityType.GetImplementedGenericInterface(typeof(IDirectionConverter<>)).GetGenericArguments()[0];
                    // A fresh instance of the converter's generic argument supplies the symbols.
                    // Activator needs a public parameterless constructor, and the cast needs that
                    // type to implement IDirectionConverter.
                    var val = (IDirectionConverter)Activator.CreateInstance(itemType);
                    enumValues = new Dictionary<string, string> { { "false", val.GetDirectionIncomeSymbol() }, { "true", val.GetDirectionExpenseSymbol() } };
                }

                return true;
            }

            return false;
        }

        private static bool IsLookupProperty(Type type, Type entityType, PropertyPathInfo propertyPath)
        {
            var propertyName = propertyPath.PropertyName;

            // Only string-typed properties named Id or Code count as lookups.
            if (type == typeof(string))
            {
                if (propertyName == nameof(ICmpPsevdo.Id) || propertyName == nameof(IEntityWithCode.Code))
                    return true;
            }

            return false;
        }

        private static bool IsLookupByIdProperty(Type type, Type entityType, PropertyPathInfo propertyPath)
        {
            // A non-string Id is a lookup by id only when the entity has registered metadata. The
            // NHibernate identifier type must also equal the property type exactly, so an int Id
            // matches an int identifier but int? does not.
            if (propertyPath.PropertyName == nameof(ICmpPsevdo.Id) && type != typeof(string) &&
                entityType != null && EntityMetaDataManager.ContainsEntityMetaData(entityType))
            {
                var idProp = EntityMetaDataManager.EntityMetaData(entityType).NhibMap.IdentifierProperty;
                if (type == idProp.Type.ReturnedClass)
                    return true;
            }

            return false;
        }

        public static string GetFilterValueType(this Type type, string propertyPath, out IReadOnlyDictionary<string, string> enumValues, Type entityType = null, Type subentityType = null, string customType = null)
        {
            // Overload that lets the path info be parsed from propertyPath when needed.
            return GetFilterValueType(type, propertyPath, null, out enumValues, entityType, subentityType, customType);
        }

        /// <summary>
        /// Order of checks: a rolling-date custom type, then type-as-enum and forced-string paths,
        /// then bool, dates, TimeSpan, decimal and enums. Drop-down trees, lookups, integers and
        /// collections follow, with "string" as the default. enumValues is set only by the
        /// type-as-enum, direction-bool and enum branches.
        /// </summary>
        public static string GetFilterValueType(this Type type, string propertyPath, PropertyPathInfo pInfo, out IReadOnlyDictionary<string, string> enumValues, Type entityType, Type subentityType, string customType = null)
        {
            enumValues = null;
            // The custom type is consulted only when no CLR type is given.
            if (type == null && !String.IsNullOrWhiteSpace(customType))
            {
				CustomType ct;
                if (FastEnum.TryParse(customType, out ct) && ct == CustomType.RollingDate)
                    return "rollingdate";                
            }            
            var isPathEmpty = String.IsNullOrEmpty(propertyPath);            
            if (!isPathEmpty)
            {
                // Path info is built only for a non-empty path. Later uses of pInfo are guarded by
                // isPathEmpty or a null check.
                if (pInfo is null)
                    pInfo = new PropertyPathInfo(propertyPath);
                
                if (pInfo.PropertyEntityType.IsImplementInterface(typeof(ITypeAsEnum)))
                {
                    var propertyType = pInfo.PropertyEntityType;
                    enumValues = TypeAsEnumHelper.GetKeyValuePairs(propertyType);
                    return "enum";
                }

                if (MappingConventionChecks.IsFilteredAsString(subentityType, pInfo.PropertyName))
                    return "string";
            }
            // IsBoolProperty overwrites enumValues, leaving it null except in the direction case.
            if (IsBoolProperty(type, entityType, propertyPath, out enumValues))
            {
                return "bool";
            }
            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
				// Dates are plain "date" unless the subentity mapping says the property stores
				// time.
				if (subentityType != null && !isPathEmpty && MappingConventionChecks.IsDateWithTime(subentityType, pInfo.PropertyName))
					return "datetime";

                return "date";
            }
            if (type == typeof(TimeSpan) || type == typeof(TimeSpan?))
            {
                // TimeSpan maps to "datetime" for filters, whereas the property-tree label uses
                // "timeinterval".
                return "datetime";
            }
            if (type == typeof(decimal) || type == typeof(decimal?))
                return "decimal";
            if (type.IsEnumExt())
            {
                // Nullable enums are unwrapped so that captions come from the underlying enum
                // type.
                enumValues = LocalizationHelper.GetEnumCaptions(Nullable.GetUnderlyingType(type) ?? type);
                return "enum";
            }
            if (type.IsImplementInterface(typeof(IListEntityEnum)))
            {
                return "enum";
            }

            if (pInfo is not null)
            {
                // Paths are compared with bare property names, so only root-level ClassId or
                // EntityPath properties become "dropDownTree". ClassId needs an indirect-reference
                // property owner, and EntityPath needs an IEntityTypeReference root.
                bool isTreeEntityType = MappingConvention.IsIndirectReference(pInfo.PropertyEntityType, false);
                bool isClassId = pInfo.PropertyPathFromRoot == nameof(IEntityIndirectReference.ClassId);
                bool isClassPath = pInfo.PropertyPathFromRoot == nameof(IEntityTypeReference.EntityPath) && typeof(IEntityTypeReference).IsAssignableFrom(pInfo.RootEntityType);
                if ((isTreeEntityType && isClassId) || isClassPath)
                    return "dropDownTree";
            }

            if (isPathEmpty == false)
            {
                // Lookups are offered only without a subentity, or when the subentity is mapped.
                // The subentity, if given, supplies the identifier metadata; otherwise the entity
                // does.
                if (subentityType == null || MappingConvention.IsNotMapped(subentityType) == false)
                {
                    if (IsLookupProperty(type, subentityType ?? entityType, pInfo))
                        return "lookup";
                    if (IsLookupByIdProperty(type, subentityType ?? entityType, pInfo))
                        return "lookupById";
                }
            }

			// This runs after the lookup checks, so an integer Id matching the mapped identifier
			// becomes "lookupById" rather than "number".
			if (MappingConventionChecks.IsIntegral(type))
            {
                return "number";
            }

            if (subentityType != null && !isPathEmpty)
            {
                var subProperty = subentityType.GetProperty(pInfo.PropertyName);
                if (subProperty != null)
                {
                    // A subentity property counts as a collection when its type is a collection,
                    // or when its root path equals the path info's additional value.
                    if (MappingConvention.IsCollection(subProperty.PropertyType) || (pInfo.PropertyPathFromRoot == pInfo.AdditionalValue))
                    {
                        return "collection";
                    }
                }
            }

            return "string";
        }

        /// <summary>
        /// Coarser mapping used for function arguments. Enums and the listed integral and decimal
        /// types are "numeric", while types such as bool or double get an empty string.
        /// </summary>
        public static string GetFunctionValueType(this Type type)
        {
            if (type == null)
                throw new ArgumentNullException(nameof(type));
            if (type == typeof(DateTime) || type == typeof(DateTime?))
                return "datetime";
            if ((Nullable.GetUnderlyingType(type) ?? type).IsEnum ||
                type == typeof(decimal) || type == typeof(decimal?) ||
                type == typeof(short) || type == typeof(short?) ||
                type == typeof(int) || type == typeof(int?) ||
                type == typeof(long) || type == typeof(long?) ||
                type == typeof(byte) || type == typeof(byte?))
                return "numeric";
            if (type == typeof(string))
                return "string";
            return string.Empty;
        }

        public static Type GetEntityTypeFromVM(Type vmEntityType)
        {
            // A view model is replaced by its business entity only when it derives from that
            // entity. Otherwise the input comes back unchanged, and null stays null.
            var entityType = vmEntityType.GetBusinessEntityTypeFromViewModel();
            if (entityType != null && vmEntityType.IsSubclassOf(entityType))
                vmEntityType = entityType;
            return vmEntityType;
        }

        /// <summary>
        /// Признак того, что на модель представления определен обработчик (зарегистрирован ViewModelConfig)
        /// </summary>
        /// <param name="type">Модель представления (Enitity или ViewModel)</param>
        public static bool IsViewModelRegistered(this Type type)
        {
            // IViewModel<> is closed over the given type and the container is asked for assignable
            // handlers. Any handler at all means the type is registered.
            var vmViewModelHandlers = IocContainer.GetAssignableHandlers(typeof(IViewModel<>).MakeGenericType(type));

            return vmViewModelHandlers.Any();
        }

        public static Type GetBusinessEntityTypeFromViewModel(this Type vmType)
        {
            // A type implementing IViewModel<T> yields T, a type without that interface yields
            // itself, and null yields null.
            var interfaceArgumentType = vmType?.GetImplementedGenericInterface(typeof(IViewModel<>))?.GetGenericArguments()[0];
            return interfaceArgumentType ?? vmType;
        }


        public static string GetLocalizedAreaName(this Type type)
        {
            // The module attribute's area name is lowercased before it is localized through the
            // string overload.
            var areaName = ModuleDataAttribute.GetCurrentModuleAreaName(type).ToLowerInvariant();
            return areaName.GetLocalizedAreaName();
        }
	}
}
