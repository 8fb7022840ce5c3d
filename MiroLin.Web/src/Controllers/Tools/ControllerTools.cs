#nullable enable
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Castle.MicroKernel;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModels;
using static MiroLin.Tools.StringExtentions;
using static MiroLin.Tools.TypeReflection;
using IxnedorBaseController = MiroLin.Web.Controllers.BaseController.IxnedorBaseController;
using IIxnedorBaseController = MiroLin.Web.Controllers.BaseController.IIxnedorBaseController;
using IocContainer = MiroLin.BL.IocContainer;

namespace MiroLin.Web.Controllers.Tools {
	/// <summary>
	/// Контроллер, являющийся главным для данной сущности.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class, Inherited = false)]
	public sealed class PrincipalEntityControllerAttribute : System.Attribute {
	}
	/// <summary>
	/// Хелпер работы с контроллерами.
	/// </summary>
	public static class ControllerTools
	{
		/// <summary>
		/// Resolved controller info per cache key, shared by every overload of
		/// GetCachedControllerHandlerInfo. A failed lookup is stored as null, so a missing
		/// controller is not searched for again for that key.
		/// </summary>
		private static readonly SimpleCache<string, ControllerTypeComponentNamePair> _handlerCache = new("ControllerTools#_handlerCache", true);
		/// <summary>
		/// Memoized lookup from an entity type name to its controller handler. Every name is
		/// searched only once, and a null result is cached like any other result.
		/// </summary>
		static readonly System.Func<string, IHandler> _getControllerHandler = CacheHelper.MemoizeGlobal<string, IHandler>(
			(string entityTypeName) => {
				// Component names hold a '#' before the lowercased entity name. A plain name gets
				// that '#' added so it only matches after it. A name that already has a '#' is
				// passed through as it is, only lowercased.
				string searchString = (entityTypeName.Contains("#") ? "" : "#") + entityTypeName.ToLowerInvariant();
				System.Collections.Generic.List<IHandler> handlers = IocContainerExt.GetControllerHandlers(searchString);
				// When several controllers serve one entity, the one marked with
				// PrincipalEntityControllerAttribute wins.
				if (handlers.Count > 1) {
					IHandler principalEntityController = handlers.Find(h => h.ComponentModel.Implementation.GetCustomAttributes(typeof(PrincipalEntityControllerAttribute), false).Length != 0);
					// With no marked controller, OrderBy puts false before true, so a controller
					// that does not implement IExtentionController is chosen before an extension
					// controller. OrderBy is stable, so equal handlers keep the container's order.
					return principalEntityController ?? handlers.OrderBy(h => h.ComponentModel.Implementation.IsImplementInterface(typeof(IExtentionController))).FirstOrDefault();
				} else {
					return handlers.FirstOrDefault();
				}
			}, "ControllerTools#_getControllerHandler", true);
		/// <summary>
		/// Возвращает имена разделов, в которых содержится ограничение.
		/// </summary>
		/// <exception cref="ArgumentNullException">path equals null.</exception>
		/// <returns>Имена разделов, в которых содержится ограничение.</returns>
		
		public static IList<string> GetPathParts(string path) {
			// GetPathParts splits on '/' up to the first '#'. The part before the '#' is the last
			// one returned. For example, "Sales/Order#x.y" gives ["Sales", "Order"], and "Order#x"
			// gives ["Order"]. A path with neither '/' nor '#' gives an empty list, because the
			// trailing text is never added. A leading '/' gives an empty first part.
			if (path == null) {
				throw new System.ArgumentNullException("path");
			}
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            int start = 0;
			for (int i = 0; i < path.Length; i++) {
				char c = path[i];
				bool isValue = c == '#';
				if (c != '/' && !isValue) {
					continue;
				}

				list.Add(path.Substring(start, i - start));
				if (isValue) {
					break;
				}

				start = i + 1;
			}
			return list;
		}
		/// <summary>
		///     Возвращает имя зоны контроллера, являющегося главным для данной сущности.
		/// </summary>
		/// <param name="entityType">Тип сущности.</param>
		/// <exception cref="ArgumentNullException">entityType equals null.</exception>
		/// <returns>Имя зоны контроллера, являющегося главным для данной сущности.</returns>
		public static string? GetEntityAreaName(this System.Type entityType) {
			if (entityType == null) {
				throw new System.ArgumentNullException("entityType");
			}
			IHandler? controllerHandler = GetControllerHandler(entityType.FullName!);
			if (controllerHandler == null) {
				return null;
			}
			IList<string> pathParts = GetPathParts(controllerHandler.ComponentModel.Name);
			// An empty first part means the component has no area. That case returns null here
			// instead of an empty string.
			if (pathParts.Count <= 0 || pathParts[0].Length <= 0) {
				return null;
			}
			return pathParts[0];
		}
		/// <summary>
		///     Возвращает имя контроллера, являющегося главным для данной сущности.
		/// </summary>
		/// <param name="entityType">Тип сущности.</param>
		/// <exception cref="ArgumentNullException">entityType equals null.</exception>
		/// <returns>Имя контроллера, являющегося главным для данной сущности.</returns>
		public static string? GetEntityControllerName(this System.Type entityType) {
			if (entityType == null) {
				throw new System.ArgumentNullException("entityType");
			}
			IHandler? controllerHandler = GetControllerHandler(entityType.FullName!);
			if (controllerHandler == null) {
				return null;
			}
			IList<string> pathParts = GetPathParts(controllerHandler.ComponentModel.Name);
			// Only a name of the form "area/controller#..." counts. A name with no area or with
			// extra segments returns null.
			if (pathParts.Count != 2 || pathParts[0].Length <= 0 || pathParts[1].Length <= 0) {
				return null;
			}
            return pathParts[1];
		}
		/// <summary>
		/// Возвращает тип сущности для контроллера.
		/// </summary>
		/// <param name="type">Тип контроллера.</param>
		/// <returns>Тип сущности для контроллера и null если сущность указать не возможно.</returns>
		public static System.Type? GetControllerEntityType(this System.Type type) {
			System.Type? typeInterface = type.ExtractGenericInterface(typeof(IBaseEntityController<,>));
			// Index 0 is the first generic argument of IBaseEntityController<,>. That argument is
			// mapped back from the view model to its business entity type.
			return typeInterface?.GetGenericArguments()[0].GetBusinessEntityTypeFromViewModel();
		}
		/// <summary>
		/// Возвращает категорию, в которую относится сущность задачи.
		/// </summary>
		/// <param name="entityType">Тип сущности задачи.</param>
		/// <returns>Категории задачи для соотвествующей сущности.</returns>
		public static IEntityCategory? GetControllerCategoryForEntity(this System.Type entityType) {
			// The base type chain is walked, so an entity with no controller of its own uses the
			// controller of its nearest ancestor. If no type in the chain has one,
			// NotDefinedCategory is returned, never null.
			System.Type? curEnt = entityType;
			while (curEnt != null) {
				IHandler? controllerHandler = GetControllerHandler(curEnt.FullName!);
				if (controllerHandler == null) {
					curEnt = curEnt.BaseType;
				} else {
					return ControllersMetadata.GetTaskCategory(controllerHandler.ComponentModel.Implementation);
				}
			}
			return new NotDefinedCategory();
		}
		/// <summary>
		/// Возвращает имя зоны и контроллера для свойства заданного типа.
		/// </summary>
		/// <param name="propertyType">Тип свойства сущности.</param>
		/// <param name="areaName">Возвращаемое имя зоны.</param>
		/// <param name="controllerName">Возвращаемое имя контроллера.</param>
		/// <returns>Флаг успешного завершения.</returns>
		public static bool GetAreaAndControllerNameForProperty(System.Type? propertyType, out string? areaName, out string? controllerName) {
			areaName = null;
			controllerName = null;
			if (propertyType == null) {
				return false;
			}
			IHandler? controllerHandler = GetControllerHandler(propertyType.FullName!);
			if (controllerHandler == null) {
				return false;
			}
			UrlPathInfo key = new UrlPathInfo(controllerHandler.ComponentModel.Name, true);
			// A controller with no area makes this return false, even though a controller was
			// found.
			if (string.IsNullOrEmpty(key.Area)) {
				return false;
			}
			areaName = key.Area;
			controllerName = key.Controller;
			return true;
		}
		/// <summary>
		/// Returns area name and controller name for property.
		/// </summary>
		public static PropertyPathInfo GetLookupAreaAndControllerNameForProperty(string propertyPath, ControllerContext? context, out string? areaName,
            out string? controllerName, out PropertyPathInfo propDisplayPathInfo) {
			return GetLookupAreaAndControllerNameForProperty(new PropertyPathInfo(propertyPath), context,
				out areaName, out controllerName, out propDisplayPathInfo);
		}
		/// <summary>
		/// Returns area name and controller name for property.
		/// </summary>
		public static PropertyPathInfo GetLookupAreaAndControllerNameForProperty(PropertyPathInfo propInfo,
			ControllerContext? context, out string? areaName, out string? controllerName,
			out PropertyPathInfo propDisplayPathInfo) {
			areaName = null;
			controllerName = null;
			try {
				PropertyPathInfo tmpPropInfo = propInfo;
				// When the property belongs to a nested entity, the path is rebased onto that
				// entity. The real entity's path plus the '.' separator is cut from the front. For
				// example, "Order.Customer.Name" with the real entity path "Order.Customer" gives
				// "Name".
				if (propInfo.PropertyRealEntityType != propInfo.RootEntityType) {
					string modPath = propInfo.PropertyPathFromRoot.Substring(propInfo.PropertyRealEntityPathFromRoot.Length + 1);
					propInfo = new PropertyPathInfo(propInfo.PropertyRealEntityType, modPath);
				}
				GetAreaAndControllerNameForProperty(propInfo.RootEntityType, out areaName, out controllerName);
				// If the nested entity has no routable controller, the original root-based path
				// info is restored and its root entity is tried instead.
				if (string.IsNullOrWhiteSpace(areaName) || string.IsNullOrWhiteSpace(controllerName)) {
					propInfo = tmpPropInfo;
					GetAreaAndControllerNameForProperty(propInfo.RootEntityType, out areaName, out controllerName);
				}
			}
			catch (System.ArgumentException) {
				// ignored
			}
			// если нет зоны и контроллера то берем действующие из context
			if (string.IsNullOrWhiteSpace(areaName) || string.IsNullOrWhiteSpace(controllerName)) {
				// Both values are read with indexers. A missing "area" token or "controller" value
				// is not checked, and ToString runs on whatever the indexer returns. A null
				// context leaves both names null.
				areaName = context?.RouteData.DataTokens["area"].ToString();
				controllerName = context?.RouteData.Values["controller"].ToString();
			}

			string name = propInfo.PropertyName;
			System.Type type = propInfo.PropertyType;
			// в случае, если имя равно Id -- используем поле Code соответствующей сущности
			if (name == "Id" && (type == typeof(long) || type == typeof(short) || type == typeof(int) || type == typeof(System.Guid))) {
				System.Type realEntityType = propInfo.PropertyRealEntityType;
				PropertyPathInfo? childPropertyPathInfo = realEntityType.IsImplementInterface(typeof(IEntityExtender))
					? PropertyPathInfo.TryCreatePropertyPathInfo(realEntityType, "Master.Code")
					: null;
				// The lookup order is Master.Code for extenders, then Code, then the property
				// itself.
				childPropertyPathInfo ??= PropertyPathInfo.TryCreatePropertyPathInfo(realEntityType, "Code") ?? propInfo;

				propDisplayPathInfo = childPropertyPathInfo;
				return propInfo;
			}
			// в случае если свойство Path и тип сущности наследуется от IEntityTypeReference то заменим Path на Path хранимой сущности для того чтобы показывалось тип хранимой сущности Display а также получалась верная ссылка на контроллер сущности хранимой в Path
			PropertyPathInfo? propDisplayPathInfo1 = name == nameof(IEntityTypeReference.EntityPath) && typeof(IEntityTypeReference).IsAssignableFrom(propInfo.RootEntityType ) ? PropertyPathInfo.TryCreatePropertyPathInfo(propInfo.RootEntityType, $"{nameof(IEntityTypeReference.EntityPath)}Display={propInfo.PropertyPathFromRoot}") : null;
			propDisplayPathInfo = propDisplayPathInfo1 ?? propInfo;
			return propInfo;
		}
        /// <returns>detailLink</returns>
		public static string GetDetailTaskLink(string entityTypeName, string urlPrefix, ILinkResolveConstraint? constraint = null) {
			string actionLink = GetActionLink(entityTypeName, "Details", constraint);
            // ReSharper disable once InvertIf
            if (!string.IsNullOrEmpty(actionLink)) {
				// All the task-link builders return an empty string when the action is missing or
				// not allowed. The prefix is added only when a link was found. The result is
				// prefix + "area/controller" + "/Action/".
				return MiroLin.Tools.PooledStringBuilder.ConcatSrings(urlPrefix, actionLink, "/", "Details", "/");
            }
			return actionLink;
		}
        /// <summary>
		/// Возвращает ссылку на задачу редактирования карточки.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу редактирования карточки.</returns>
		public static string GetEditTaskLink(string entityTypeName, string urlPrefix, ILinkResolveConstraint? constraint = null) {
			string actionLink = GetActionLink(entityTypeName, "Edit", constraint);
			if (!string.IsNullOrEmpty(actionLink)) {
				return urlPrefix + actionLink + "/Edit/";
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на задачу/действие в формате для использования непосредственно в dropDownList и т.п.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="constraint">Ограничения для выборки контроллеров.</param>
		/// <returns>Ссылка на задачу/действие.</returns>
		public static RouteValueDictionary? GetContextDetailTask(string entityTypeName, ILinkResolveConstraint? constraint = null) {
			return GetContextTaskLink(entityTypeName, "Details", constraint);
		}
		/// <summary>
		/// Возвращает ссылку на задачу/действие в формате для использования непосредственно в dropDownList и т.п.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="constraint">Ограничения для выборки контроллеров.</param>
		/// <returns>Ссылка на задачу/действие.</returns>
		public static RouteValueDictionary? GetContextEditTask(string entityTypeName, ILinkResolveConstraint? constraint = null) {
			return GetContextTaskLink(entityTypeName, "Edit", constraint);
		}
		/// <summary>
		/// Возвращает ссылку на задачу/действие в формате для использования непосредственно в dropDownList и т.п.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="action">Имя действия контроллера (пример: Create, Edit, Index</param>
		static RouteValueDictionary? GetContextTaskLink(string? entityTypeName, string? action, ILinkResolveConstraint? constraint = null) {
			var targetLink = GetActionLink(entityTypeName!, action!, constraint);
			if (string.IsNullOrEmpty(targetLink)) {
				return null;
			}
			// targetLink is "area/controller" without the action. The action is added to the route
			// values separately.
			var taskLink = new UrlPathInfo(targetLink, false);

			var value = new RouteValueDictionary {
				{ "area", taskLink.Area },
				{ "controller", taskLink.Controller },
				{ "action", action },
			};
			// HttpContext.Current is used directly, so this method needs an active HTTP request.
			string? menuId = MenuMD.GetMenuId(HttpContext.Current.Request);
			if (!string.IsNullOrEmpty(menuId)) {
				value.Add("contextMenuId", menuId);
			}
			return value;
		}
		/// <summary>
		/// Возвращает ссылку на задачу удаления карточки.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу удаления карточки.</returns>
		public static string GetDeleteTaskLink(string entityTypeName, string urlPrefix, ILinkResolveConstraint? constraint = null) {
			string actionLink = GetActionLink(entityTypeName, "Delete", constraint);
			if (!string.IsNullOrEmpty(actionLink)) {
				return urlPrefix + actionLink + "/Delete/";
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на задачу удаления детали карточки.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу удаления детали карточки.</returns>
		public static string? GetDeleteDetailTaskLink(string entityTypeName, string urlPrefix, ILinkResolveConstraint? constraint = null) {
			string? actionLink = GetActionLink(entityTypeName, "DeleteDetail", constraint);
			if (!string.IsNullOrEmpty(actionLink)) {
				return urlPrefix + actionLink + "/DeleteDetail/";
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на задачу просмотра списка.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу просмотра списка.</returns>
		public static string GetListTaskLink(string entityTypeName, string urlPrefix = "/", ILinkResolveConstraint? constraint = null) {
			string actionLink = GetActionLink(entityTypeName, "Index", constraint);
			if (!string.IsNullOrEmpty(actionLink)) {
				return urlPrefix + actionLink + "/Index/";
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на задачу просмотра списка.
		/// </summary>
		/// <typeparam name="TEntity">Тип сущности.</typeparam>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу просмотра списка.</returns>
		public static string GetListTaskLink<TEntity>(string urlPrefix) where TEntity : IEntity {
			return GetListTaskLink(typeof(TEntity).FullName!, urlPrefix);
		}
		/// <summary>
		/// Возвращает ссылку на задачу просмотра списка.
		/// </summary>
		/// <param name="controllerType">Тип контроллера.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу просмотра списка.</returns>
		public static string GetListTaskLink(System.Type? controllerType, string urlPrefix = "/") {
			string actionLink = GetActionLink(controllerType!, "Index");
			if (!string.IsNullOrEmpty(actionLink)) {
				return urlPrefix + actionLink + "/Index/";
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на задачу создания карточки сущности.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <returns>Ссылка на задачу создания карточки сущности.</returns>
		public static string? GetCreateTaskLink(string entityTypeName, string urlPrefix, ILinkResolveConstraint? constraint = null) {
			var actionLink = GetActionLink(entityTypeName, "Create", constraint);
			return !string.IsNullOrEmpty(actionLink) ? urlPrefix + actionLink + "/Create/" : actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на действие по имени действия.
		/// </summary>
		/// <param name="entityTypeName">Имя типа сущности, для которой ищется задача.</param>
		/// <param name="urlPrefix">Префикс ссылки на задачу.</param>
		/// <param name="actionName">Имя действия.</param>
		/// <returns>Ссылка на действие.</returns>
		public static string? GetLink(string? entityTypeName, string urlPrefix, string actionName) {
			var actionLink = GetActionLink(entityTypeName, actionName);
			return !string.IsNullOrEmpty(actionLink)
				? urlPrefix + actionLink + "/" + actionName + "/"
				: actionLink;
		}

		public static string? GetLinkConstrained(string? entityTypeName, string urlPrefix, string actionName, ILinkResolveConstraint constraint) {
			var actionLink = GetActionLink(entityTypeName!, actionName, constraint);
			return !string.IsNullOrEmpty(actionLink) ? urlPrefix + actionLink + "/" + actionName + "/" : actionLink;
		}
		/// <summary>
		/// Получить тип контроллера и componentName из Container по имени типа сущности (без ограничений)
		/// </summary>
		public static ControllerTypeComponentNamePair? GetCachedControllerHandlerInfo(string entityTypeName) {
			if (entityTypeName == null) {
				throw new System.ArgumentNullException("entityTypeName");
			}
			// Each overload uses its own key prefix, so unconstrained, constrained, by-type and
			// by-URL results can never collide in the shared cache.
			return GetCachedControllerHandlerInfo("NotConstrained_" + entityTypeName, delegate {
				return GetControllerHandler(entityTypeName);
			});
		}
		/// <summary>
		/// Получить тип контроллера и componentName из Container по имени типа сущности (с учетом ограничений)
		/// </summary>
		public static ControllerTypeComponentNamePair? GetCachedControllerHandlerInfo(string entityTypeName, ILinkResolveConstraint constraint) {
			if (entityTypeName == null) {
				throw new System.ArgumentNullException("entityTypeName");
			}
			if (constraint == null) {
				throw new System.ArgumentNullException("constraint");
			}
			// The constraint is identified only by its hash code. Two constraints with equal
			// hashes share a single cached result, and GetHashCode must stay the same for the life
			// of the process.
			return GetCachedControllerHandlerInfo("Constrained_" + entityTypeName + "_" + constraint.GetHashCode().ToStringInvariant(), delegate {
				return GetControllerHandlerConstrainted(entityTypeName, constraint);
			});
		}
		/// <summary>
		/// Получить тип контроллера и componentName из Container по типу контроллера
		/// </summary>
		public static ControllerTypeComponentNamePair? GetCachedControllerHandlerInfo(System.Type controllerType) {
			if (controllerType == null) {
				throw new System.ArgumentNullException("controllerType");
			}
			return GetCachedControllerHandlerInfo("ByControllerType_" + controllerType.FullName, delegate {
				return GetControllerHandler(controllerType);
			});
		}
		/// <summary>
		/// Получить тип контроллера и componentName из Container по url
		/// </summary>
		public static ControllerTypeComponentNamePair? GetCachedControllerHandlerInfoByPrefix(string url) {
			return GetCachedControllerHandlerInfo("ByUrl_" + url, delegate {
				return GetControllerHandlerByPrefix(url);
			});
		}

		static ControllerTypeComponentNamePair? GetCachedControllerHandlerInfo(string key, System.Func<IHandler?> getForCache) {
			// The check and the add are separate steps, so concurrent callers may both resolve the
			// same key. TryAdd then keeps only one result. A cached null comes back through
			// TryGetValue as a hit.
			if (_handlerCache.TryGetValue(key, out ControllerTypeComponentNamePair value)) {
				return value;
			}
			var resolvedValue = getForCache.Invoke();
			value = resolvedValue == null ? null! : new ControllerTypeComponentNamePair(resolvedValue.ComponentModel.Implementation, resolvedValue.ComponentModel.Name);
			_handlerCache.TryAdd(key, value);
			return value;
		}
		static IHandler?GetControllerHandler(string entityTypeName) {
			return _getControllerHandler.Invoke(entityTypeName);
		}
		static IHandler? GetControllerHandler(System.Type controllerType) {
			// An interface type matches the first controller that implements it. A concrete type
			// matches only that exact implementation.
			return IocContainerExt.GetControllerHandlers().Find((sel) => sel.ComponentModel.Implementation == controllerType || controllerType.IsInterface && sel.ComponentModel.Implementation.GetInterfaces().Contains(controllerType));
		}
		static IHandler? GetControllerHandlerConstrainted(string entityTypeName, ILinkResolveConstraint constraint) {
			string searchString = (entityTypeName.Contains("#") ? "" : "#") + entityTypeName.ToLowerInvariant();
			// Unlike the memoized lookup, every matching handler is passed to the constraint. The
			// constraint alone picks the handler, and the principal-controller rule is not
			// applied.
			System.Collections.Generic.List<IHandler> handlers = IocContainerExt.GetControllerHandlers(searchString);
			return constraint.Resolve(handlers);
		}

		static IHandler? GetControllerHandlerByPrefix(string url) {
			// A '#' is added to a bare prefix so that "area/ctrl" cannot match
			// "area/ctrlOther#...".
			string searchStr = (url.Contains("#") ? url : url + "#");
			IHandler? byUrl = IocContainerExt.GetControllerHandlers().Find((sel) => sel.ComponentModel.Name.StartsWith(searchStr, System.StringComparison.OrdinalIgnoreCase));
			if (byUrl != null) {
				return byUrl;
			}
			// If the full prefix matches nothing, the search is retried without the text up to the
			// first '/', which is usually the area. When there is no '/', IndexOf returns -1 and
			// the whole string is used again.
			var searchStr2 = searchStr.Substring(searchStr.IndexOf('/') + 1);
			return IocContainerExt.GetControllerHandlers().Find((sel) => sel.ComponentModel.Name.StartsWith(searchStr2, System.StringComparison.OrdinalIgnoreCase));
		}
		/// <summary>
		/// Возвращает тип сущности для действия по url в формате 'name + "#" + controllerName + "/" + MethodAction'
		/// </summary>
		public static System.Type? GetEntityTypeByHandlerUrl(string url) {
			if (url == null) {
				throw new System.ArgumentNullException(nameof(url));
			}
			var handler = GetControllerHandlerByPrefix(url);
			if (handler == null) {
				return null;
			}
			// Up to two base levels are searched for the first generic argument. If none is found
			// there, the controller type itself is returned, not an entity type. BaseType! assumes
			// the chain is at least two levels deep.
			if (handler.ComponentModel.Implementation.GenericTypeArguments.Length == 0) {
				var baseType = handler.ComponentModel.Implementation.BaseType!;
				if (baseType.GenericTypeArguments.Length == 0) {
					if (baseType.BaseType!.GenericTypeArguments.Length == 0) {
						return handler.ComponentModel.Implementation;
					}
					return baseType.BaseType.GenericTypeArguments[0];
					
				}
				return baseType.GenericTypeArguments[0];
			}
			return handler.ComponentModel.Implementation.GenericTypeArguments[0];
		}
		/// <summary>
		/// Возвращает ссылку на действие по контроллеру и действию.
		/// </summary>
		public static string GetActionLink(string? entityTypeName, string? actionName) {
			return GetHandlerLink(GetCachedControllerHandlerInfo(entityTypeName!), actionName!);
		}
		static string GetActionLink(string entityTypeName, string actionName, ILinkResolveConstraint? constraint) {
			return GetHandlerLink(constraint == null ? GetCachedControllerHandlerInfo(entityTypeName) : GetCachedControllerHandlerInfo(entityTypeName, constraint), actionName);
		}
		
		/// <summary>
		/// Возвращает ссылку на действие по контроллеру и действию.
		/// </summary>
		/// <returns>Ссылка на действие.</returns>
		static string GetActionLink(System.Type controllerType, string actionName) {
			return GetHandlerLink(GetCachedControllerHandlerInfo(controllerType), actionName);
		}
		/// <summary>
		/// Возвращает ссылку на действие по виду с указанием действия.
		/// </summary>
		/// <typeparam name="T">Тип сущности.</typeparam>
		/// <param name="expression">Вид с указанием действия.</param>
		/// <returns>Ссылка на действие.</returns>
		public static string GetActionLink<T>(System.Linq.Expressions.Expression<System.Action<T>> expression) {
			// Walks the base types up to the first generic type and takes its first argument. A
			// type with no generic ancestor reaches object, whose BaseType is null, and the
			// recursion then fails.
			System.Type GetType(System.Type t) {
				if (!t.IsGenericType) {
					return GetType(t.BaseType!);
				}
				return t.GetGenericArguments()[0];
			}
			string methodName = GetMethodName(expression);
			// When the inner call returns an empty link, the result is still "/" + methodName.
			// Callers cannot tell a failed lookup by emptiness.
			return GetActionLink(GetType(typeof (T)).GetBusinessModelType()!.FullName!, methodName) + "/" + methodName;
		}
		/// <summary>
		/// Возвращает ссылку на действие по контроллеру и действию.
		/// </summary>
		/// <param name="controllerType">Тип контроллера.</param>
		/// <param name="actionName">Имя действия.</param>
		/// <returns>Ссылка на действие.</returns>
		public static string GetControllerActionLink(System.Type controllerType, string actionName) {
			string actionLink = GetActionLink(controllerType, actionName);
			// No empty check is made here. A missing or forbidden action gives "//Action".
			return "/" + actionLink + "/" + actionName;
		}
		/// <summary>
		/// Возвращает ссылку на действие по виду с указанием действия.
		/// </summary>
		/// <typeparam name="T">Тип контроллера.</typeparam>
		/// <param name="expression">Вид с указанием действия.</param>
		/// <param name="routeValues">Параметры вызова действия.</param>
		/// <returns>Ссылка на действие.</returns>
		public static string GetControllerActionLink<T>(System.Linq.Expressions.Expression<System.Action<T>> expression, System.Collections.Generic.Dictionary<string, string>? routeValues = null) {
			string methodName = GetMethodName(expression);
			string actionLink = GetActionLink(typeof (T), methodName);
			if (!string.IsNullOrEmpty(actionLink)) {
				if (routeValues != null)
					return "/" + actionLink + "/" + methodName + "?" + RouteValuesToQueryString(routeValues);
				return "/" + actionLink + "/" + methodName + "/";
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на действие по виду с указанием действия.
		/// </summary>
		/// <typeparam name="T">Тип сущности.</typeparam>
		/// <param name="controllerName">Название контроллера.</param>
		/// <param name="actionName">Вид с указанием действия.</param>
		/// <returns>Ссылка на действие.</returns>
		public static string GetControllerActionLink<T>(string controllerName, string actionName) {
			string? area = ModuleDataAttribute.GetCurrentModuleAreaName(typeof(T));
			return string.IsNullOrEmpty(area) ? $"/{controllerName}/{actionName}" : $"/{area}/{controllerName}/{actionName}";
		}

		/// <summary>
		/// Возвращает ссылку на действие по виду с указанием действия.
		/// </summary>
		/// <typeparam name="T">Тип типа сущности.</typeparam>
		/// <param name="actionNameGetter">Функция вычисляющая метод действия.</param>
		/// <param name="withLastSlash">Сделать слэш вконце</param>
		/// <returns>Ссылка на действие.</returns>
		public static string GetControllerActionLink<T>(System.Func<T, string> actionNameGetter, bool withLastSlash = true) where T : class {
			if (actionNameGetter == null) {
				throw new System.ArgumentNullException("actionNameGetter");
			}
			// The getter is called with a null instance. It must compute the name, for example
			// with nameof, and must not touch the instance.
			var actionName = actionNameGetter.Invoke(null!);
			string actionLink = GetActionLink(typeof (T), actionName);
            string lastSlash = withLastSlash ? "/" : string.Empty;
			if (!string.IsNullOrEmpty(actionLink)) {
				return "/" + actionLink + "/" + actionName + lastSlash;
			}
			return actionLink;
		}
		/// <summary>
		/// Возвращает ссылку на действие контроллера, являющегося расширением
		/// </summary>
		/// <typeparam name="TController">Тип контроллера, уточняющего выборку действий/</typeparam>
		/// <typeparam name="TExtensionController">Тип контроллера, являющегося расширением</typeparam>
		/// <param name="expression">Имя метода контроллера</param>
		/// <returns>Ссылка на действие.</returns>
		public static string GetControllerActionLinkOnExtensionAction<TController, TExtensionController>(System.Linq.Expressions.Expression<System.Action<TExtensionController>> expression) {
			string methodName = GetMethodName(expression);
			return GetControllerActionLink(typeof (TController), methodName);
		}
		public static string RouteValuesToQueryString(System.Collections.Generic.Dictionary<string, string>? routeValues) {
			if (routeValues == null) {
				return string.Empty;
			}
			System.Collections.Generic.IEnumerable<string> query = from kvp in routeValues
				let val = ((kvp.Value != null) && kvp.Value.Contains("#=")) ? kvp.Value : (HttpUtility.UrlEncode(kvp.Value))
				select HttpUtility.UrlEncode(kvp.Key) + "=" + val;
			return string.Join("&", query)!;
		}
        
		public static string RouteValuesToQueryString(object? routeValues) {
			if (routeValues == null) {
				return string.Empty;
			}
			// Null property values turn into null strings, and UrlEncode passes them on as empty
			// values.
			return RouteValuesToQueryString(new RouteValueDictionary(routeValues).ToDictionary(x => x.Key, x => x.Value?.ToString()!));
		}
        /// <summary>
		/// Возвращает ссылку по имени контроллера.
		/// </summary>
		private static string GetHandlerLink(ControllerTypeComponentNamePair? handlerInfo, string actionName) {
			var link = string.Empty;
			if (handlerInfo != null) {
				// A link is returned only when the action exists on the controller or one of its
				// extensions, and the current user is allowed to use it.
				if (ControllerMethodExist(handlerInfo, actionName)) {
					
						if (!ActionIsAllowed(handlerInfo.ControllerType, actionName).Item1) {
							return link;
						} 
					// The link is the component name cut off at the '#'. For example,
					// "Sales/Order#x.order" gives "Sales/Order". A name with no '#' (a controller registered
					// under a name of its own: ImportReject2SByAuditController) has no address: none.
					return handlerInfo.ComponentName.IndexOf('#') < 0 ? link : handlerInfo.ComponentName.Substring(0, handlerInfo.ComponentName.IndexOf('#'));
					
				}
			}
			return link;
		}
		/// <summary>
		/// Проверяет есть ли у типа действие.
		/// </summary>
		/// <param name="type">Тип контроллера</param>
		/// <param name="action">Действие в контролере</param>
		/// <returns>True, если у контроллера есть такое действие.</returns>
		static bool IsActionExsists(System.Type type, string action) {
			// Any public instance method with a matching name counts, compared without regard to
			// case. Inherited methods count as well, including those of the MVC base classes.
			return type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Any((m) => string.Equals(action, m.Name, System.StringComparison.InvariantCultureIgnoreCase));
		}
		/// <summary>
		/// Проверяет есть ли у типа действие.
		/// </summary>
		/// <param name="controllerType">Тип контроллера</param>
		/// <param name="methodName">Действие в контролере</param>
		/// <returns>True, если у контроллера есть такое действие.</returns>
		public static bool IsMethodExists(System.Type controllerType, string methodName) {
			if (controllerType == null) {
				throw new System.ArgumentNullException("controllerType");
			}
			bool isActionExsists = IsActionExsists(controllerType, methodName);
			if (isActionExsists || !controllerType.IsImplementInterface(typeof (IControllerWithExtentions))) {
				return isActionExsists;
			}
			// Extensions are reached through a controller instance built by the container. The
			// instance is needed only to list its extensions.
			IxnedorBaseController controllerMD = GetControllerInstance(controllerType);
			foreach (object extention in ((IControllerWithExtentions) controllerMD).GetExtentions()) {
				if (IsActionExsists(extention.GetType(), methodName)) {
					return true;
				}
			}
			return false;
		}

        static readonly SimpleCache<string, bool> _methodsCache = new("ControllerTools#_methodsCache", true);

		public static bool ControllerMethodExist(ControllerTypeComponentNamePair? handlerInfo, string methodName) {
			if (handlerInfo == null) {
				return false;
			}
			// The type name and the method name are joined with no separator. The results are
			// cached for the life of the process, whatever the user is, because permission is
			// checked afterwards in GetHandlerLink.
			string key = handlerInfo.ControllerType.FullName + methodName;
			if (_methodsCache.TryGetValue(key, out bool value)) {
				return value;
			}
			value = IsMethodExists(handlerInfo.ControllerType, methodName);
			// IsMethodExists has already searched the extensions of the instance from
			// GetControllerInstance. This second pass uses the container component resolved by
			// name.
			if (!value && handlerInfo.ControllerType.IsImplementInterface(typeof (IControllerWithExtentions))) {
				var ctrl = IocContainer.Get<IControllerWithExtentions>(handlerInfo.ComponentName);
				foreach (var extention in ctrl.GetExtentions()) {
					value = IsMethodExists(extention.GetType(), methodName);
					if (value) {
						break;
					}
				}
			}
			_methodsCache.TryAdd(key, value);
			return value;
		}
		/// <summary>
		/// Возвращает A-HREF.
		/// </summary>
		/// <param name="url">Адрес.</param>
		/// <param name="name">Отображаемое имя.</param>
		/// <returns>A-HREF.</returns>
		public static string GetAHref(System.Uri url, string name) {
			return GetAHref(url?.ToString(), name);
		}
		/// <summary>
		/// Возвращает A-HREF.
		/// </summary>
		/// <param name="url">Адрес.</param>
		/// <param name="name">Отображаемое имя.</param>
		/// <returns>A-HREF.</returns>
		public static string GetAHref(string? url, string name) {
			// Only double and single quotes are stripped from the URL. The name is inserted as it
			// is.
			if (string.IsNullOrEmpty(name)) {
				name = "page";
			}
			if (string.IsNullOrEmpty(url)) {
				url = "#";
			} else {
				url = url!.MakeSafeForAHref();
			}
			return "<a href=\"" + url + "\">" + name + "</a>";
		}

		static string? MakeSafeForAHref(this string? url) {
			return url?.Replace("\"", "").Replace("'", "");
		}
		/// <summary>
		/// Возвращает экземпляр контролллера на основе его типа.
		/// </summary>
		/// <param name="controllerType">Тип контроллера</param>
		public static MiroLin.Web.Controllers.BaseController.IxnedorBaseController GetControllerInstance(System.Type controllerType) {
			return GetControllerInstance(GetCachedControllerHandlerInfo(controllerType)!);
		}

		static IxnedorBaseController GetControllerInstance(ControllerTypeComponentNamePair handlerInfo) {
			var ctrl = (IxnedorBaseController) IocContainer.Get<IIxnedorBaseController>(handlerInfo.ComponentName)!;
			var pathParts = GetPathParts(handlerInfo.ComponentName);
			// Route data is attached only for names of the form "area/controller". Otherwise the
			// instance is returned without a ControllerContext.
			if (pathParts.Count != 2 || pathParts[0].Length == 0) {
				return ctrl;
			}
			var routeData = new RouteData();
			routeData.Values.Add("controller", pathParts[1]);
			routeData.DataTokens.Add("area", pathParts[0]);
			// The ControllerContext uses the current HTTP request, so this needs an active
			// request.
			HttpContextWrapper httpContext = new HttpContextWrapper(HttpContext.Current);
			ctrl.ControllerContext = new ControllerContext(httpContext, routeData, ctrl);
			return ctrl;
		}
		/// <summary>
		/// Возвращает true если разрешен доступ к действию в заданном контроллере, иначе false
		/// </summary>
		public static (bool resutIsAllow, bool isStrictDeny, string ? noAccessMessage) ActionIsAllowed(System.Type controllerType, string actionName)
		{
			FluentSecurity.IPolicyContainer? GetContainer(System.Type cType, ISecurityConfiguration config){
				string cName = cType.GetControllerName();
				return config.PolicyContainers.GetContainerFor(cName, actionName);
			}
			
			ISecurityConfiguration config;
			try{
				// Reading the configuration before FluentSecurity is set up throws. That case is
				// reported as a strict deny.
				config = SecurityConfiguration.Current;
			} catch{
				return (false,true,"Security not configured");
			}
			FluentSecurity.IPolicyContainer? container = GetContainer(controllerType, config);
			// With no policy on the controller, the policy container of its first extension that
			// has one is used.
			if (container == null)
            {
				if (controllerType.IsImplementInterface(typeof (IControllerWithExtentions)))
                {
				    IxnedorBaseController controllerMD =
				        GetControllerInstance(controllerType);
				    foreach (object extention in ((IControllerWithExtentions) controllerMD).GetExtentions()) {
				        container = GetContainer(extention.GetType(), config);
				        if(container != null){
							break;
				        }
				    }
                }
				//  если невозможно определить доступ ранее -- значит запрет не задан и, в силу глючности системы безопасности, допущен доступ
				if (container == null)
				    return (true, false, string.Empty);
			}
			var context = SecurityContext.Current;
            var ixnedor = IocContainer.Get<IFunctionalRightProcessor>();
            // Tracking starts before the policies run, so that IsStrictDeny reflects only the
            // checks made by this call.
            ixnedor.StartCheckTracking();
			System.Collections.Generic.IReadOnlyCollection<PolicyResult> results = EnumerableDebugger.AsReadOnlyCollection(container.EnforcePolicies(context));
			// Access is allowed only when no policy reports a violation. The violation messages
			// are joined, one per line.
			var b = results.All(x => !x.ViolationOccured);
			var noAccessMessage = b ? string.Empty : string.Join(System.Environment.NewLine, from x in results where x.ViolationOccured select x.Message);
			return (b, ixnedor.IsStrictDeny(), noAccessMessage);
		}
		/// <summary>
		/// Возвращает true если разрешен доступ к действию в контроллере, определенном указанным видом, иначе false.
		/// </summary>
		/// <typeparam name="T">Тип контроллера.</typeparam>
		/// <param name="expression">Вид с указанием действия.</param>
		/// <returns>True если разрешен доступ к действию.</returns>
		public static bool ActionIsAllowed<T>(System.Linq.Expressions.Expression<System.Action<T>> expression)
		{
			string methodName = GetMethodName(expression);
			return ActionIsAllowed(typeof (T), methodName).resutIsAllow;
		}
	}
}
