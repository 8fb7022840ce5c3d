/*
 * Builds a per-user copy of the main menu. The constructor resolves services from the IoC
 * container, finds the user in the session or by code, and loads the saved filter and layout
 * settings for that user's personal and group profiles. GetMenuCopyForUser copies the modules the
 * user's profile allows and drops nodes whose security check fails. It expands qualifying grid
 * nodes into filter submenus grouped by profile, may add dashboards under the "homem" module, and
 * then prunes branches that reach no action. Action nodes met while copying are collected per
 * module and passed to CacheOfMenuItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using AutoMapper;
using FluentSecurity;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
	/// <summary>
	/// An instance is bound to one user name. Filters and layouts are loaded once at construction
	/// and reused by every later GetMenuCopyForUser call, while each call builds a new menu tree.
	/// </summary>
	public class UserMenuBuilder
	{
		public UserMenuBuilder(string userName)
		{
			_userName = userName;
			// The setting's value is inverted, so predefined filters are added in FillFilters only
			// when the hide setting is false.
			_showPredefinedFilters = !IocContainer.Get<HideAllPredefinedFiltersSettings>().Value;
			// The direct cast throws InvalidCastException if the registered ISessionHelper is not
			// a SessionHelper; the result is passed to every settings repository in
			// LoadFiltersAndLayouts.
			_ses = (SessionHelper)IocContainer.Get<ISessionHelper>();
			_userSession = IocContainer.Get<IUserSession>();
			_sessionStorage = IocContainer.Get<IMvcSessionStorage>();
			_mapper = IocContainer.Get<IMapperHelper>();
			// Init runs last because it needs all the services assigned above.
			Init();
		}

		private readonly SessionHelper _ses;
		private readonly IUserSession _userSession;
		private readonly IMvcSessionStorage _sessionStorage;
		private readonly IMapperHelper _mapper;

		private readonly string _userName;
		private readonly bool _showPredefinedFilters;
		/// <summary>
		/// The requested user entity; GetBaseMenuCopy reads the allowed module lists of its
		/// private, group and public profiles.
		/// </summary>
		private User _user;
		private EntityWithExtenders<User, int> _userExt;
		/// <summary>
		/// Filters and layouts visible to the user's personal and group profiles, filled once by
		/// LoadFiltersAndLayouts and searched by FillFilters for each grid node.
		/// </summary>
		private IReadOnlyCollection<FilterModel> _allFilters;
		private IReadOnlyCollection<LayoutModel> _allLayouts;

		private void Init()
		{
			EntityWithExtenders<User, int> userExtended;
			User user;

			// The current session user is read under the storage lock; the stored user is reused
			// only when its code matches the requested name, otherwise the user and his extenders are
			// loaded by code.
			lock (_sessionStorage.SyncRoot)
			{
				userExtended = _userSession.CurrentUser;

				// The session user is reused only when its Code equals the requested name by
				// ordinal, case-sensitive string comparison. A missing session user or a different
				// code falls through to the lookup below.
				if (userExtended != null && userExtended.Entity.Code == _userName)
					user = userExtended.Entity;
				else
				{
					user = NNMembershipProvider.GetUserByCode(_userName);
					// The object returned by TemporaryDisableFunctionalRightCheck is disposed when
					// this statement ends. If no user has the code, userExtended becomes null and
					// no repository call is made.
					using (IocContainer.Get<MiroLin.Tech.BL.Security.IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
						userExtended = user == null ? null : IocContainer.Get<IUserRepository>().GetWithExtenders(user.Id);
				}
			}
			_user = user;
			// _userExt is the requested user with his extenders, and it may be null;
			// LoadFiltersAndLayouts reads profile ids from it.
			_userExt = userExtended;
			LoadFiltersAndLayouts();
		}

		/// <summary>
		/// The order matters. The base copy fills dictActions, dashboards are then inserted, and
		/// pruning runs over the whole tree. The cache receives only actions found during the base
		/// copy, because InitDashboardMenu does not add to dictActions.
		/// </summary>
		public UserMenuRoot GetMenuCopyForUser(ISecurityContext securityContext)
		{
			var dictActions = new Dictionary<string, Dictionary<string, ModuleAction>>();

			var result = GetBaseMenuCopy(securityContext, dictActions);

			if (FileMenu.IsLoadedSuccesfully && !FileMenu.MenuConfig.IsAutoFillPrevented(XmlTypes.AutoFillFlags.DashboardCategory))
			{
				// Called just before InitDashboardMenu builds the dashboard list.
				DashboardModel.ClearDashboardHelper();
				InitDashboardMenu(result);
			}

			// Pruning runs after dashboard insertion, so the dashboard nodes are pruned by the
			// same rule.
			CleanDeadEnds(result);
			CacheOfMenuItems.SetUserMenuActionsByModule(dictActions);
			return result;
		}

		private UserMenuRoot GetBaseMenuCopy(ISecurityContext securityContext, Dictionary<string, Dictionary<string, ModuleAction>> menuActionsByModule)
		{
			var baseMenuBuilder = IocContainer.Get<IBaseMenuBuilder>();
			var result = new UserMenuRoot();
			IDictionary<string, VirtualModuleMenu> baseMenusModules = baseMenuBuilder.MenuRoot.ModuleMenus;
			// The first profile, in private, group, public order, with a non-null
			// AllowedModulesString decides, and its value is split on ';'. Example: no private
			// list and a group list "homem;sales" keep only the modules keyed "homem" and "sales".
			// When all three are null, every module is kept.
			var allowedModules = _user.PrivateProfile?.AllowedModulesString?.Split(';') ??
				_user.GroupProfile?.AllowedModulesString?.Split(';') ??
				_user.PublicProfile?.AllowedModulesString?.Split(';');

			if (allowedModules != null)
				baseMenusModules = baseMenusModules
					.Where(m => allowedModules.Contains(m.Key))
					.ToDictionary(x => x.Key, x => x.Value);

			foreach (var originalModuleMenu in baseMenusModules)
			{
				// Map creates a new VirtualModuleMenu from the base module, and SetParent attaches
				// it to this user's root.
				var moduleMenuCopy = _mapper.GlobalMapper.Map<VirtualModuleMenu>(originalModuleMenu.Value);
				moduleMenuCopy.SetParent(result);
				// Dictionary.Add throws ArgumentException on a duplicate ClientModuleCode, both
				// here and in menuActionsByModule.
				result.ModuleMenus.Add(moduleMenuCopy.ClientModuleCode, moduleMenuCopy);
				var moduleActionsDict = new Dictionary<string, ModuleAction>();
				menuActionsByModule.Add(moduleMenuCopy.ClientModuleCode, moduleActionsDict);

				foreach (var originalCategoryMenu in originalModuleMenu.Value.CategoryMenus)
				{
					var actionMenuCopy = _mapper.GlobalMapper.Map<SubMenu>(originalCategoryMenu.Value);
					actionMenuCopy.SetParent(moduleMenuCopy);
					moduleMenuCopy.CategoryMenus.Add(actionMenuCopy.Code, actionMenuCopy);

					// Category nodes that are actions are recorded as well. A code repeated
					// anywhere within one module makes Add throw, because this dictionary is
					// shared by the whole module subtree.
					if (actionMenuCopy.IsActionMenu())
						moduleActionsDict.Add(actionMenuCopy.Code, new ModuleAction(actionMenuCopy));

					// The recursion walks the original category's children and adds their copies
					// under actionMenuCopy.
					FillRecursive(actionMenuCopy, originalCategoryMenu.Value.SubMenus, securityContext, moduleActionsDict);
				}
			}

			return result;
		}


		/// <summary>
		/// Depth-first copy. A node whose ActionMd fails CheckSecurity is skipped together with its
		/// whole subtree. A null ActionMd makes the comparison null == false, which is false, so
		/// such nodes are kept.
		/// </summary>
		private void FillRecursive(SubMenu menuCopy, IEnumerable<SubMenu> originalSubMenus, ISecurityContext securityContext, Dictionary<string, ModuleAction> moduleActionsDict)
		{
			if (originalSubMenus == null)
				return;

			foreach (var subMenu in originalSubMenus)
			{
				if (subMenu.ActionMd?.CheckSecurity(securityContext, null) == false)
					continue;

				var subMenuCopy = _mapper.GlobalMapper.Map<SubMenu>(subMenu);
				subMenuCopy.SetParent(menuCopy);
				var isDefault = subMenuCopy.IsDefault;
				// A null AdditionalValues yields false.
				bool isFilter = subMenuCopy.AdditionalValues?.ContainsKey("filters") ?? false;

				if (isDefault || isFilter)
				{
					// those can be added to menus that are not EntityControllerActionMd,
					// typically in case of files for adding link to page with a grid
					// (e.g. user's tasks page or searcher's page)
					if (AnyCurrentOrParentActionMdIsOfType(subMenuCopy, out EntityControllerActionMd md))
					{
						// Filter submenus are built only when the metadata has filters and its
						// controller derives from one of the three generic grid or filter
						// controller bases. Otherwise the node is copied without them.
						if (md.HasFilters && (
							md.ControllerType.IsAssignableToGenericType(typeof(BaseGridController<,,,>)) ||
							md.ControllerType.IsAssignableToGenericType(typeof(BasePortletFilterController<,,,,>)) ||
							md.ControllerType.IsAssignableToGenericType(typeof(BaseConfiguredFilterController<,,,,>))
							))
						{
							// Filter groups are added before the recursive call below copies the
							// node's original children, so they come first in SubMenus.
							FillFilters(subMenuCopy, md);
						}
					}
				}

				menuCopy.SubMenus.Add(subMenuCopy);

				if (subMenuCopy.IsActionMenu())
					moduleActionsDict.Add(subMenuCopy.Code, new ModuleAction(subMenuCopy));

				FillRecursive(subMenuCopy, subMenu.SubMenus, securityContext, moduleActionsDict);
			}
		}

		/// <summary>
		/// Builds filter submenus for one grid node. It resolves the entity keys, picks the default
		/// layout per profile with fallbacks, and lists saved filters, a synthetic "DEFFLTR" entry
		/// and optional predefined filters. These are grouped by profile name, and the node's own
		/// URL is pointed at the default entry.
		/// </summary>
		private void FillFilters(SubMenu currentMenuNode, EntityControllerActionMd parentMd)
		{
			string taskEntityPath;
			string taskEntityPath1;

			// Settings are matched against either of two keys. Without an entity type, the
			// controller's full name is used for both.
			if (parentMd.EntityType != null)
				EntityProjectionSettingsHelper.GetEntityKeysForSaving(parentMd.EntityType, out taskEntityPath, out taskEntityPath1);
			else
				taskEntityPath = taskEntityPath1 = parentMd.ControllerType.FullName;

			// A layout matches when its EntityPath equals either key, ignoring case, and its
			// suffix equals SavedConfigSuffix exactly. It must also be a Public default. When none
			// matches, the id is 0.
			var defaultPublicLayout = _allLayouts.FirstOrDefault(config => (String.Equals(config.EntityPath,
						taskEntityPath, StringComparison.OrdinalIgnoreCase) || String.Equals(config.EntityPath,
						taskEntityPath1, StringComparison.OrdinalIgnoreCase)) &&
				String.Equals(config.EntityPathSuffix, parentMd.TaskControl.SavedConfigSuffix, StringComparison.InvariantCulture) &&
				config.ProfileType == UserProfileType.Public &&
				config.IsDefault);

			var defaultPublicLayoutId = defaultPublicLayout?.ConfigId ?? 0;
			var defaultGroupLayout = _allLayouts.FirstOrDefault(config => (String.Equals(config.EntityPath,
						taskEntityPath, StringComparison.OrdinalIgnoreCase) || String.Equals(config.EntityPath,
						taskEntityPath1, StringComparison.OrdinalIgnoreCase)) &&
				String.Equals(config.EntityPathSuffix, parentMd.TaskControl.SavedConfigSuffix, StringComparison.InvariantCulture) &&
				config.ProfileType == UserProfileType.Group &&
				config.IsDefault);

			// Defaults cascade: group falls back to public, and private falls back to group.
			// Example: public default 5, no group default, private default 9 gives group 5 and
			// private 9. Without a private default, private becomes 5.
			var defaultGroupLayoutId = defaultGroupLayout?.ConfigId ?? defaultPublicLayoutId;

			var defaultPrivateLayout = _allLayouts.FirstOrDefault(config => (String.Equals(config.EntityPath,
						taskEntityPath, StringComparison.OrdinalIgnoreCase) || String.Equals(config.EntityPath,
						taskEntityPath1, StringComparison.OrdinalIgnoreCase)) &&
				String.Equals(config.EntityPathSuffix, parentMd.TaskControl.SavedConfigSuffix, StringComparison.InvariantCulture) &&
				config.ProfileType == UserProfileType.Personal &&
				config.IsDefault);

			var defaultPrivateLayoutId = defaultPrivateLayout?.ConfigId ?? defaultGroupLayoutId;

			// Saved filters matching the keys are sorted by profile type, then name. viewId is
			// LayoutId for Specified, the private default for Private and Public, the group
			// default for Group, and the public default otherwise. It is used both in GridUrl and
			// as RefTaskId.
			var configs = _allFilters
								.Where(filter =>
									(String.Equals(filter.EntityPath, taskEntityPath, StringComparison.OrdinalIgnoreCase) || String.Equals(filter.EntityPath, taskEntityPath1, StringComparison.OrdinalIgnoreCase)) &&
									String.Equals(filter.EntityPathSuffix, parentMd.TaskControl.SavedConfigSuffix, StringComparison.InvariantCulture))
								.OrderBy(filter => filter.ProfileType)
								.ThenBy(filter => filter.ConfigName)
								.Select(filter =>
										new
										{
											filter = filter,
											// This parameter is used for all filters that has flag DefaultView in Settings == Parent,
											// for FilterSettings, as they can't have "Parent" in Settings in config file.
											viewId = filter.DefaultView == DefaultViewType.Specified ? filter.LayoutId :
												(filter.DefaultView == DefaultViewType.Private ? defaultPrivateLayoutId :
												(filter.DefaultView == DefaultViewType.Group ? defaultGroupLayoutId :
												(filter.DefaultView == DefaultViewType.Public ? defaultPrivateLayoutId : // default layout for Public filter is Private
												defaultPublicLayoutId))),
										}
								)
								.Select(a => new TaskConfigurationItem
								{
									TaskId = a.filter.ConfigId,
									ConfigurationName = a.filter.ConfigName,
									ProfileName = a.filter.ProfileName,
									ProfileType = a.filter.ProfileType,
									TaskControlDescription = parentMd.TaskControl.Description,
									GridUrl = new System.Web.Routing.RouteValueDictionary
									{
										{ "Area", parentMd.AreaName },
										{ "Module", "" },
										{ "Controller", parentMd.ControllerName },
										{ "Action", "Index" },
										{ "filterId", a.filter.ConfigId },
										{ "viewId", a.viewId }
									},
									FilterConfigurationUrl = new System.Web.Routing.RouteValueDictionary
									{
										{ "Area", parentMd.AreaName },
										{ "Controller", parentMd.ControllerName },
										{ "Action", "FilterConfiguration" },
										{ "filterId", a.filter.ConfigId }
									},
									IsDefaultConfig = a.filter.IsDefault,
									RefTaskId = a.viewId
								})
								.ToList();

			// A "DEFFLTR" entry is added for every grid node, even with no saved filters. Its
			// TaskId stays 0, and it falls into the "Public" group. It is marked default only when
			// no public saved filter is default, and it opens with the private default layout.
			var defaultForPublicItem = new TaskConfigurationItem
			{
				ConfigurationName = "DEFFLTR",
				ProfileName = "Public",
				ProfileType = UserProfileType.Public,
				IsPredefined = true,
				IsDefaultConfig = !configs.Exists(config => config.ProfileType == UserProfileType.Public && config.IsDefaultConfig),
				TaskControlDescription = parentMd.TaskControl.Description,
				GridUrl = new System.Web.Routing.RouteValueDictionary
									{
										{ "Area", parentMd.AreaName },
										{ "Module", "" },
										{ "Controller", parentMd.ControllerName },
										{ "Action", "Index" },
										{ "filterId", 0L },
										{ "viewId", defaultPrivateLayoutId }
									},
				FilterConfigurationUrl = new System.Web.Routing.RouteValueDictionary
									{
										{ "Area", parentMd.AreaName },
										{ "Controller", parentMd.ControllerName },
										{ "Action", "FilterConfiguration" },
										{ "filterId", 0L /*it means that request is for create new filter*/  }
									}
			};
			configs.Add(defaultForPublicItem);

			if (_showPredefinedFilters)
			{
				var indexModelType = parentMd.ControllerType.GetControllerIndexModelType();
				// Predefined filters are looked up by entity type, filter type, suffix and the
				// name of the controller's index model type, or null when there is none. They are
				// all Public and none is marked default, and their viewId follows the same
				// DefaultView mapping as saved filters.
				var preDefFilters = EntityProjectionSettingsHelper.GetPredefinedFilters(parentMd.EntityType, parentMd.ControllerFilterType, parentMd.TaskControl.SavedConfigSuffix, indexModelType?.Name).ToList();
				foreach (var predefFilter in preDefFilters)
				{
					configs.Add(new TaskConfigurationItem
					{
						TaskId = predefFilter.Id,
						ConfigurationName = predefFilter.Code,
						ProfileName = "Public",
						ProfileType = UserProfileType.Public,
						TaskControlDescription = parentMd.TaskControl.Description,
						IsPredefined = true,
						GridUrl = new System.Web.Routing.RouteValueDictionary
										{
											{ "Area", parentMd.AreaName },
											{ "Module", "" },
											{ "Controller", parentMd.ControllerName },
											{ "Action", "Index" },
											{ "filterId", predefFilter.Id },
											{
												"viewId", predefFilter.DefaultView == DefaultViewType.Specified ? predefFilter.LayoutId :
												(predefFilter.DefaultView == DefaultViewType.Private ? defaultPrivateLayoutId :
												(predefFilter.DefaultView == DefaultViewType.Group ? defaultGroupLayoutId :
												(predefFilter.DefaultView == DefaultViewType.Public ? defaultPrivateLayoutId : // default layout for Public filter is Private
												defaultPublicLayoutId)))
											}
										},
						FilterConfigurationUrl = new System.Web.Routing.RouteValueDictionary
										{
											{ "Area", parentMd.AreaName },
											{ "Controller", parentMd.ControllerName },
											{ "Action", "FilterConfiguration" },
											{ "filterId", predefFilter.Id }
										}
					});
				}
			}

			// After ordering by profile type, GroupBy keeps groups in order of first appearance,
			// so groups follow profile type order and items keep their order. Public saved,
			// DEFFLTR and predefined entries share the "Public" group, whose name is also its
			// code.
			foreach (var profileGroup in configs.OrderBy(conf => conf.ProfileType).GroupBy(t => t.ProfileName))
			{
				var group = new SubMenuGroup(currentMenuNode, profileGroup.Key, profileGroup.Key);
				currentMenuNode.SubMenus.Add(group);

				foreach (var config in profileGroup.ToList())
				{
					// The default entry is marked in its label. Example: a default filter "Open"
					// is shown as "* Open".
					var node = new MenuEntryLocalization((config.IsDefaultConfig ? "* " : "") + config.ConfigurationName);
					// Each entry's code is its TaskId as an invariant string. Its URL carries
					// filterId, viewId and the grid metadata code as menuId, and its button opens
					// the filter configuration.
					group.SubMenus.Add(new SubMenu(group, config.TaskId.ToStringInvariant(), node, parentMd)
					{
						UrlParameters = new UrlConfig(new System.Web.Routing.RouteValueDictionary
						{
							{ "filterId", config.TaskId },
							{ "viewId", config.RefTaskId },
							{ "menuId", parentMd.Code }
						}),

						Btn = new SubMenuBtn(config.FilterConfigurationUrl)
					});
				}
			}

			// First cannot throw here. Either a public saved filter is default, or DEFFLTR was
			// marked default. Among defaults, the lowest ProfileType value wins.
			var defaultConfig = configs
					.Where(conf => conf.IsDefaultConfig)
					.OrderBy(conf => conf.ProfileType)
					.First();

			// The grid node's own link opens its default filter with its view; both values are
			// stored as strings.
			currentMenuNode.UrlParameters.AddRoute("filterId", defaultConfig.GridUrl["filterId"].ToString());
			currentMenuNode.UrlParameters.AddRoute("viewId", defaultConfig.GridUrl["viewId"].ToString());
		}

		/// <summary>
		/// Ids stay 0 when the user or its UserTechInfo extender is missing, and the group id stays
		/// 0 without a group profile. Every registered settings repository is queried, and its
		/// projection type sends the results to filters or to layouts. Any other type throws.
		/// </summary>
		private void LoadFiltersAndLayouts()
		{
			long userId = 0;
			long groupId = 0;

			if (_userExt != null && _userExt.Extenders.TryGetValue(typeof(UserTechInfo), out IEntityExtender userExtender))
			{
				var techInfo = (UserTechInfo)userExtender;
				userId = techInfo.PersPrfl.Id;
				if (techInfo.GrpPrfl != null)
					groupId = techInfo.GrpPrfl.Id;
			}
			IEnumerable<EntityProjectionSettingParameters> filters = Enumerable.Empty<EntityProjectionSettingParameters>();
			IEnumerable<EntityProjectionSettingParameters> layouts = Enumerable.Empty<EntityProjectionSettingParameters>();
			foreach (var rep in IocContainer.GetAll<IEntityProjectionSettingsRepository>())
			{
				var reptType = rep.GetProjectionSettingsType();
				if (typeof(BaseEntityFilterParameters).IsAssignableFrom(reptType))
					filters = filters.Union(rep.GetTasksForMenu(_ses, userId, groupId));
				else if (typeof(BaseEntityViewParameters).IsAssignableFrom(reptType))
					layouts = layouts.Union(rep.GetTasksForMenu(_ses, userId, groupId));
				else throw new InvalidOperationException(); // should never happen
			}

			// A setting without a profile is treated as Public, with the name "Public".
			// DefaultView and LayoutId come from the filter parameters type.
			var filterModels = filters.Select(t => new FilterModel
			{
				ConfigId = t.Id,
				ConfigName = t.Code,
				EntityPath = t.EntityPath,
				EntityPathSuffix = t.EntityPathSuffix,
				ProfileName = t.Profile != null ? t.Profile.Code : "Public",
				ProfileType = t.Profile?.Type ?? UserProfileType.Public,
				IsDefault = t.IsDefault,
				DefaultView = ((BaseEntityFilterParameters)t).DefaultView,
				LayoutId = ((BaseEntityFilterParameters)t).LayoutId
			}).ToList();

			var layoutModels = layouts.Select(t => new LayoutModel
			{
				ConfigId = t.Id,
				ConfigName = t.Code,
				EntityPath = t.EntityPath,
				EntityPathSuffix = t.EntityPathSuffix,
				ProfileName = t.Profile != null ? t.Profile.Code : "Public",
				ProfileType = t.Profile?.Type ?? UserProfileType.Public,
				IsDefault = t.IsDefault,
			}).ToList();

			// Both lists are fully materialized before being stored, so FillFilters never queries
			// the repositories again.
			_allFilters = filterModels;
			_allLayouts = layoutModels;
		}

		/// <summary>
		/// Predefined dashboards get only the predefined icon and no toggle. Others get a filled or
		/// empty star with a matching title. Both classes, both titles, the id and the toggle URL
		/// are stored as attributes for the toggleDefaultDashboard click handler.
		/// </summary>
		private static void SetDefaultDashboardLook(DashboardModel dashboard, TagBuilder prefixTag)
		{
			if (dashboard.IsPredefined)
			{
				prefixTag.AddCssClass("glyphicon glyphicon-predefined");
				return;
			}

			// The titles are joined from localized resources, the profile type text and the quoted
			// dashboard name; non-predefined dashboards need a Profile.
			var dashboardDefaultTitle = SR.DashboardDefault + " " + dashboard.Profile.Type.ToStringEnum() + " " + SR.DashboardForModule + " '" + dashboard.Name + "'";
			var dashboardNonDefaultTitle = SR.SetDashboardDefault + " " + dashboard.Profile.Type.ToStringEnum() + " " + SR.DashboardForModule + " '" + dashboard.Name + "'";

			if (dashboard.IsDefault)
			{
				prefixTag.AddCssClass("glyphicon glyphicon-star");
				prefixTag.MergeAttribute("title", dashboardDefaultTitle);
			}
			else
			{
				prefixTag.AddCssClass("glyphicon glyphicon-star-empty");
				prefixTag.MergeAttribute("title", dashboardNonDefaultTitle);
			}
			prefixTag.MergeAttribute("dashboard-default-class", "glyphicon glyphicon-star");
			prefixTag.MergeAttribute("dashboard-nondefault-class", "glyphicon glyphicon-star-empty");
			prefixTag.MergeAttribute("dashboard-default-title", dashboardDefaultTitle);
			prefixTag.MergeAttribute("dashboard-nondefault-title", dashboardNonDefaultTitle);
			prefixTag.MergeAttribute("dashboard-id", dashboard.Id.ToStringInvariant() ?? "");
			prefixTag.MergeAttribute("dashboard-toggledefault-url", IocContainer.Get<IDashboardURLHelper>().GetDefaultDashboardToggleURL() ?? "");
			prefixTag.MergeAttribute("onclick", "toggleDefaultDashboard(event, '" + dashboard.Id.ToStringInvariant() + "');");
		}

		/// <summary>
		/// Dashboards from IndexModel are grouped by profile type, and each type becomes a category
		/// of the "homem" module keyed by its enum text. Each dashboard is a hidden entry to home
		/// Index. Its actions group holds copy/edit, which is copy-only when the dashboard is not
		/// editable, and delete when it is deletable.
		/// </summary>
		private static void InitDashboardMenu(UserMenuRoot menuCopy)
		{
			var dashboardIndexController = new IndexModel(null, true, true, null);
			var dashboardsGroupedByProfileType = dashboardIndexController.Dashboards.GroupBy(t => t.ProfileType);
			IDictionary<string, string> editDashboard = UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "EditDashboard", c));
			IDictionary<string, string> deleteDashboard = UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "DeleteDashboard", c));
			IDictionary<string, string> actions = UserCultureLocalizationHelper.GetResInAllLangs(c => LocalizationHelper.GetResourceValue(typeof(SR), "Actions", c));

			// The menu may have no "homem" module, for example when the user's
			// profile does not allow it.
			// No licence allows "homem" here (SXALicense stand-in): the dashboards then have no menu to go in.
			var homeModule = menuCopy.ModuleMenus.FirstOrDefault(m => m.Key == "homem");
			// FirstOrDefault on a dictionary returns a default KeyValuePair when the key is
			// missing, so its Value is null and nothing is added.
			if (homeModule.Value == null)
				return;
			// An existing "actions" category is only relabelled with the localized texts.
			// Otherwise one is created and marked as an action.
			if (!homeModule.Value.CategoryMenus.TryGetValue("actions", out SubMenu homeActions))
			{
				homeActions = new SubMenu(homeModule.Value, "actions", new MenuEntryLocalization(actions), null);
				homeActions.SetIsAction();
				homeModule.Value.CategoryMenus.Add("actions", homeActions);
			}
			else
			{
				homeActions.Localization = new MenuEntryLocalization(actions);
			}

			foreach (var dashboardsByProfileType in dashboardsGroupedByProfileType)
			{
				// The profile type's enum text serves as both code and name.
				var profileTypeSubMenu = new SubMenu(homeModule.Value, dashboardsByProfileType.Key.ToStringEnum(), dashboardsByProfileType.Key.ToStringEnum(), null);
				var homeIndexController = CacheOfTaskItems.GetNotSecureTask("", "home", "Index");

				foreach (var dashboard in dashboardsByProfileType)
				{
					var dashboardPrefixTag = new TagBuilder("span");

					SetDefaultDashboardLook(dashboard, dashboardPrefixTag);
					var dashboardSubMenu = new SubMenu(profileTypeSubMenu, dashboard.Id.ToStringInvariant() ?? "", dashboard.Name, homeIndexController) {
						AutoShow = false,
						NamePrefixTag = dashboardPrefixTag,
						UrlParameters = new UrlConfig(new { id = dashboard.Id, module = dashboard.ModuleName })
					};

					var actionMenu = new SubMenuGroup(dashboardSubMenu, "actions", new MenuEntryLocalization(actions));
					var dashEditController = CacheOfTaskItems.GetNotSecureTask("", "home", "DashboardEditor");
					var copyEditSubMenu = new SubMenu(actionMenu, "copyedit", new MenuEntryLocalization(editDashboard), dashEditController)
					{
						UrlParameters = new UrlConfig(new { id = dashboard.Id, module = dashboard.ModuleName, copyOnly = !dashboard.IsEditable })
					};

					actionMenu.SubMenus.Add(copyEditSubMenu);

					if (dashboard.IsDeletable)
					{
						SubMenu dashDeleteSubMenu = new SubMenu(actionMenu, "delete", new MenuEntryLocalization(deleteDashboard), null)
						{
							JsHandler = "window.dashboardDelete('" + dashboard.Id.ToStringInvariant() + "', '" + dashboard.ModuleName + "')"
						};

						actionMenu.SubMenus.Add(dashDeleteSubMenu);
					}
					dashboardSubMenu.SubMenus.Add(actionMenu);
					profileTypeSubMenu.SubMenus.Add(dashboardSubMenu);
				}

				// CategoryMenus.Add throws if the module already has a category with this profile
				// type's text.
				homeModule.Value.CategoryMenus.Add(dashboardsByProfileType.Key.ToStringEnum(), profileTypeSubMenu);
			}
		}

		/// <summary>
		/// Categories whose subtree reaches no action are collected first and removed after the
		/// loop, because removing entries while enumerating a dictionary throws. Removed nodes are
		/// detached with SetParent(null).
		/// </summary>
		private void CleanDeadEnds(UserMenuRoot menuCopy)
		{
			foreach (var moduleMenuKvp in menuCopy.ModuleMenus)
			{
				var keysToRemove = new List<string>();
				foreach (var catMenuKvp in moduleMenuKvp.Value.CategoryMenus)
				{
					if (catMenuKvp.Value.ParentMenu == null)
						throw new InvalidOperationException("Parent should always have value.");

					if (CleanDeadEndsRecursive(catMenuKvp.Value))
					{
						keysToRemove.Add(catMenuKvp.Key);
						catMenuKvp.Value.SetParent(null);
					}
				}

				foreach (var key in keysToRemove)
					moduleMenuKvp.Value.CategoryMenus.Remove(key);
			}
		}

		/// <summary>
		/// Post-order. A node is removable only if it is not an action and no child survives.
		/// Example: a non-action category holding a non-action group whose child is an action keeps
		/// both. A non-action leaf is removed.
		/// </summary>
		private bool CleanDeadEndsRecursive(SubMenu menu)
		{
			bool removeMe = !menu.IsActionMenu();
			var keysToRemove = new List<SubMenu>();
			foreach (var child in menu.SubMenus)
			{
				if (child.ParentMenu == null)
					throw new InvalidOperationException("Parent should always have value.");

				if (CleanDeadEndsRecursive(child))
				{
					keysToRemove.Add(child);
					child.SetParent(null);
				}
				else
				{
					removeMe = false;
				}
			}

			foreach (var key in keysToRemove)
				menu.SubMenus.Remove(key);

			return removeMe;
		}

		/// <summary>
		/// Starts at the node itself and climbs ParentMenu while the parent is a SubMenu, returning
		/// the nearest match. The climb stops at a module menu, where the as cast yields null.
		/// </summary>
		private static bool AnyCurrentOrParentActionMdIsOfType<T>(SubMenu subMenu, out T actionMd) where T : BasicActionMetaData
		{
			for(SubMenu currentNode = subMenu; currentNode != null; currentNode = currentNode.ParentMenu as SubMenu)
			{
				if(currentNode.ActionMd is T candidate)
				{
					actionMd = candidate;
					return true;
				}
			}

			actionMd = null;
			return false;
		}

		/// <summary>
		/// Flattened layout setting, searched by FillFilters to find each profile's default layout
		/// id.
		/// </summary>
		protected class LayoutModel
		{
			public long ConfigId { get; set; }
			public string ConfigName { get; set; }
			public string EntityPath { get; set; }
			public string EntityPathSuffix { get; set; }
			public string ProfileName { get; set; }
			public UserProfileType ProfileType { get; set; }
			public bool IsDefault { get; set; }
		}

		/// <summary>
		/// Flattened filter setting. DefaultView and LayoutId decide which layout the filter opens
		/// with.
		/// </summary>
		protected class FilterModel
		{
			public long ConfigId { get; set; }
			public string ConfigName { get; set; }
			public string EntityPath { get; set; }
			public string EntityPathSuffix { get; set; }
			public string ProfileName { get; set; }
			public UserProfileType ProfileType { get; set; }
			public bool IsDefault { get; set; }
			public DefaultViewType DefaultView { get; set; }
			public long LayoutId { get; set; }
		}
	}
}
