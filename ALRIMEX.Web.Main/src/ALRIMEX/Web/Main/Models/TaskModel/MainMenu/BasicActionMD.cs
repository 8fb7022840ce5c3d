/*
 * Describes menu actions as MVC controller actions: each entry keeps lowercased area, controller
 * and action names, builds route values for links and asks FluentSecurity whether the current
 * context may run the action. GetUrl always puts area, controller and action first and lets extra
 * routes fill only other keys. CheckSecurity looks up the policy container for the controller type
 * and action. Entity actions add entity, identifier and filter types on top of the same data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu {
	[Serializable]
	public abstract class BasicActionMetaData {
		public abstract string Code {
			get;
		}


		public abstract System.Web.Routing.RouteValueDictionary GetUrl(UrlConfig additionalConfig);
		public abstract bool CheckSecurity(ISecurityContext cont, object additionalData);


		public MenuEntryLocalization Localization {
			get;
			protected set;
		}
	}


	[Serializable]
	public class ControllerActionMd : BasicActionMetaData {
		/// <summary>
		/// Built from the lowercased names, so entries that differ only in letter case get the same
		/// Code.
		/// </summary>
		public override string Code => MenuMD.GenerateMenuId(AreaName, ControllerName, ActionName);


		public string AreaName {
			get;
		}


		public string ControllerName {
			get;
		}


		public string ActionName {
			get;
		}

		public bool IsVisibleInMenu {
			get;
		}


		public bool HasFilters {
			get;
		}


		public System.Type ControllerType {
			get;
		}


		public TaskControl TaskControl {
			get;
		}


		public IReadOnlyCollection<MethodParameter> Parameters {
			get;
			private set;
		}


		private ControllerActionMd(Type controllerType, TaskControl taskControl, MenuEntryLocalization localization) {
			// These null checks run before the public constructor body, so a null type, task
			// control or localization fails before the names are checked.
			ControllerType = controllerType ?? throw new ArgumentNullException(nameof(controllerType));
			TaskControl = taskControl ?? throw new ArgumentNullException(nameof(taskControl));
			Localization = localization ?? throw new ArgumentNullException(nameof(localization));
		}


		public ControllerActionMd(string area, string controller, string action, bool isVisibleInMenu, bool hasFilters, Type controllerType, TaskControl taskControl, MenuEntryLocalization localization) : this(controllerType, taskControl, localization) {
			if (area == null) {
				throw new ArgumentNullException(nameof(area));
			}


			if (controller == null) {
				throw new ArgumentNullException(nameof(controller));
			}


			if (action == null) {
				throw new ArgumentNullException(nameof(action));
			}

			// Names are lowercased once here, so Code, route values and the policy lookup all use
			// the lowercase forms.
			AreaName = area.ToLowerInvariant();
			ControllerName = controller.ToLowerInvariant();
			ActionName = action.ToLowerInvariant();
			IsVisibleInMenu = isVisibleInMenu;
			HasFilters = hasFilters;
		}


		public override System.Web.Routing.RouteValueDictionary GetUrl(UrlConfig additionalConfig) {
			var routes = new System.Web.Routing.RouteValueDictionary {
				{ "area", AreaName },
				{ "controller", ControllerName },
				{ "action", ActionName }
			};

			if (additionalConfig == null) {
				return routes;
			}

			// Extra routes are added only for keys not already present; RouteValueDictionary
			// compares keys without case, so an extra "Action" or "action" is dropped while an
			// extra "id" is added.
			foreach (var t in additionalConfig.Routes) {
				if (!routes.ContainsKey(t.Key)) {
					routes.Add(t.Key, t.Value);
				}
			}

			return routes;
		}


		public override bool CheckSecurity(ISecurityContext cont, object additionalData) {
			if (cont == null) {
				throw new ArgumentNullException(nameof(cont));
			}


			if (ControllerType == null) {
				throw new InvalidOperationException();
			}

			// The constructor accepts an empty action name; such an entry throws here instead of
			// being looked up.
			if (string.IsNullOrEmpty(ActionName)) {
				throw new InvalidOperationException();
			}

			// Looks up policies by the controller's full type name and the lowercased action name.
			var container = SecurityConfiguration.Current.PolicyContainers.GetContainerFor(ControllerType.FullName, ActionName);

			//по умолчанию пользователь имеет доступ, если нет привязанных политик
			using (IocContainer.Get<IOprnContext>().AddContext(PolicyCondCheckMode.IgnoreEmbededSectRules)) {
				// Access is granted when no policy result reports a violation; the added context
				// lasts only for this evaluation because the using block disposes it.
				return container == null || !container.EnforcePolicies(cont).Any(x => x.ViolationOccured);
			}
		}


		/// <summary>
		/// Replaces Parameters, which stays null until this is called, with name and type pairs
		/// from the given reflection parameters, and returns this for chaining.
		/// </summary>
		public ControllerActionMd SetParameters(IEnumerable<System.Reflection.ParameterInfo> paramss) {
			Parameters = new List<MethodParameter>(from p in paramss select new MethodParameter(p.Name, p.ParameterType));
			return this;
		}
	}


	[Serializable]
	public class EntityControllerActionMd : ControllerActionMd {
		/// <summary>
		/// Reads FullName from EntityType, so EntityType must be set before this is read.
		/// </summary>
		public string EntityTypeName => EntityType.FullName;

		public Type EntityType {
			get;
			set;
		}


		public Type EntityIdType {
			get;
			set;
		}


		public Type ControllerFilterType {
			get;
			set;
		}


		public EntityControllerActionMd(string area, string controller, string action, bool isVisibleInMenu, bool hasFilters, Type controllerType, TaskControl taskControl, Type entityType, Type entityIdType, Type controllerFilterType, MenuEntryLocalization localization) : base(area, controller, action, isVisibleInMenu, hasFilters, controllerType, taskControl, localization) {
			EntityType = entityType;
			EntityIdType = entityIdType;
			ControllerFilterType = controllerFilterType;
		}


		/// <summary>
		/// Same merge as the base: area, controller and action win over any extra route with the
		/// same key.
		/// </summary>
		public override System.Web.Routing.RouteValueDictionary GetUrl(UrlConfig additionalConfig) {
			var routes = new System.Web.Routing.RouteValueDictionary {
				{ "area", AreaName },
				{ "controller", ControllerName },
				{ "action", ActionName }
			};

			if (additionalConfig != null) {
				foreach (var t in additionalConfig.Routes) {
					if (!routes.ContainsKey(t.Key)) {
						routes.Add(t.Key, t.Value);
					}
				}
			}

			return routes;
		}
	}


	public class MethodParameter {
		public string Name {
			get;
		}


		public Type Type {
			get;
		}


		public MethodParameter(string name, Type type) {
			Name = name;
			Type = type;
		}
	}
}
