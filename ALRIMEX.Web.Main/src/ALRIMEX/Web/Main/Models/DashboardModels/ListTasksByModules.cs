/*
 * Collects the dashboard tasks open to the current user, grouped by menu module, and turns stored
 * portlet links and groups into read-only models. The constructor walks the cached menu entries of
 * each module and keeps tasks whose controller fits the requested mode. It builds a
 * DashboardTaskInfo for each kept task and, in portlet mode, attaches filter and layout choices,
 * falling back to GridPortletConfigModel defaults. Links are handed in through SetExistingLinks
 * and read back, optionally filtered by validity, through GetExistingLinks and GetExistingGroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;


namespace ALRIMEX.Web.Main.Models.DashboardModels
{
	public class ListTasksByModules
	{
		public long DefaultRefreshTime { get; set; }

		public IList<DashboardModuleInfo> Modules { get; } = new List<DashboardModuleInfo>();

		/// <summary>
		/// loadConfigs picks portlet mode (IDashboardModelController, Portelt flag, filter and
		/// layout lists filled) or widget mode (ILoadWidgetController, Widget flag, empty lists);
		/// predefinedConfigsOnly matters only in portlet mode.
		/// </summary>
		public ListTasksByModules(bool loadConfigs = false, bool predefinedConfigsOnly = true)
		{
			var defaultRefreshTime = IocContainer.Get<DefaultValueForDashboardPortletsRefreshSetting>().Value;
			// The setting is read as minutes: 5 becomes 5 × 60 × 10,000,000 = 3,000,000,000 ticks.
			DefaultRefreshTime = TimeSpan.FromMinutes(defaultRefreshTime).Ticks;

			var data = CacheOfMenuItems.GetUserMenuEntriesByModule();
			foreach (var module in data)
			{
				var modelInfo = new DashboardModuleInfo(module.Key);
				var moduleTasks = module.Value;
				Type typeofImplement = loadConfigs ? typeof(IDashboardModelController) : typeof(ILoadWidgetController);
				// A task is kept only if its action metadata is an EntityControllerActionMd whose
				// controller implements the chosen interface. If the controller has a task
				// category, that category must also carry the matching usage flag; controllers
				// with no category pass.
				var tasksForModule = moduleTasks.Where(x =>
				{
					var ca = x.Value.SubMenu.ActionMd as EntityControllerActionMd;
					if (ca == null) return false;
					bool tasksList = ca.ControllerType.IsImplementInterface(typeofImplement);
					if (tasksList == false) return false;
					IEntityCategory cat = ControllersMetadata.GetTaskCategory(ca.ControllerType);
					if (cat != null)
					{
						if (loadConfigs)
						{
							return cat.HasUsageFlag(EntityUsage.Portelt);
						}
						return cat.HasUsageFlag(EntityUsage.Widget);
					}

					return true;
				}).Select(moduleTask =>
				{
					// This cast cannot fail, because the filter above already rejected every other
					// metadata type.
					var action = (EntityControllerActionMd)moduleTask.Value.SubMenu.ActionMd;
					string menuId = moduleTask.Value.SubMenu.UrlParameters.Routes.ContainsKey("menuId")
						? moduleTask.Value.SubMenu.UrlParameters.Routes["menuId"].ToString()
						: null;
					// The name comes from the submenu localization when present, else from the
					// action's. For area "Sales", controller "Orders" and entity "Order", this
					// yields RefTaskId "Sales/Orders#Order" and GridUrl
					// "/Sales/Orders/LoadWidget". Later steps rely on both the '#' and the
					// "/LoadWidget" suffix.
					return new DashboardTaskInfo
					{
						Name = moduleTask.Value.SubMenu.Localization != null
							? moduleTask.Value.SubMenu.Localization.GetLocalizedName("lk:action")
							: moduleTask.Value.SubMenu.ActionMd.Localization.GetLocalizedName("lk:action"),
						RefTaskId = action.AreaName + "/" + action.ControllerName + "#" + action.EntityTypeName,
						GridUrl = "/" + action.AreaName + "/" + action.ControllerName + "/LoadWidget",
						MenuId = menuId
					};
				}).ToList();

				foreach (var dashboardTaskInfo in tasksForModule)
				{
					if (loadConfigs)
					{
						try
						{
							if (predefinedConfigsOnly)
							{

								// Stripping the leading slash and "/LoadWidget" turns the GridUrl
								// back into "Sales/Orders", the prefix used to find the cached
								// controller handler. When no predefined model is returned, the
								// defaults are used.
								if (DashboardHelper.TryGetPortletConfigModel(
									ControllerTools.GetCachedControllerHandlerInfoByPrefix(dashboardTaskInfo.GridUrl.Substring(1)
										.Replace("/LoadWidget", string.Empty)), dashboardTaskInfo.RefTaskId,
									out var model))
								{
									dashboardTaskInfo.Filters = model.Filters;
									dashboardTaskInfo.Layouts = model.Layouts;
								}
								else
								{
									FillDefaultTaskInfo(dashboardTaskInfo);
								}
							}
							else
							{
								FillDefaultTaskInfo(dashboardTaskInfo);
							}

						}
						catch (Exception)
						{
							// Any exception while resolving the controller or its predefined
							// config falls back to the defaults.
							FillDefaultTaskInfo(dashboardTaskInfo);
						}
					}
					else
					{
						// Widget mode attaches empty lists rather than leaving them null.
						dashboardTaskInfo.Filters = new List<GridPortletConfigInfo>();
						dashboardTaskInfo.Layouts = new List<GridPortletConfigInfo>();
					}

					modelInfo.Tasks.Add(dashboardTaskInfo);
				}

				// Modules with no matching task are left out.
				if (tasksForModule.Count > 0)
					Modules.Add(modelInfo);
			}
		}

		/// <summary>
		/// Builds the model from the task id alone, with a null entity type and path suffix, so
		/// each list starts with the built-in DEFFLTR or DEFVIEW entry followed by any matching
		/// saved settings.
		/// </summary>
		private static void FillDefaultTaskInfo(DashboardTaskInfo x)
		{
			GridPortletConfigModel model = new GridPortletConfigModel(x.RefTaskId);
			x.Filters = model.Filters;
			x.Layouts = model.Layouts;
		}

		/// <summary>
		/// Stays null until SetExistingLinks is called; until then both getters return empty lists.
		/// </summary>
		private ListOfLinksModel _existingLinks;

		public void SetExistingLinks(ListOfLinksModel existingLinks)
		{
			_existingLinks = existingLinks;
		}

		public List<PortletLinkReadOnlyModel> GetExistingLinks(bool validOnly = false, bool useSecondTaskLinkType = false)
		{
			List<PortletLinkReadOnlyModel> result = new List<PortletLinkReadOnlyModel>();
			if (_existingLinks == null)
				return result;
			foreach (LinkOfListP link in _existingLinks.Links)
			{
				// With validOnly false every link is kept; with true, only links that
				// IsEntityLinkValid accepts. IsModified and IsChecked become lowercase "true" or
				// "false" strings. ReferenceTaskId must hold '#' for GetCreateTaskLink.
				if (ListOfLinksModel.IsEntityLinkValid(link) || !validOnly)
					result.Add(new PortletLinkReadOnlyModel
					{
						Name = link.Name,
						PositionInList = link.PositionInList,
						ReferenceTaskId = link.ReferenceTaskId,
						Id = link.Id,
						TaskLink = GetCreateTaskLink(link.ReferenceTaskId),

						ModuleName = link.GetModule(),
						MenuId = link.GetMenuId(),
						FilterId = link.GetFilterId(),
						FilterName = link.GetFilterName(),
						LayoutId = link.GetLayoutId(),
						LayoutName = link.GetLayoutName(),
						LinkType = link.GetLinkType(useSecondTaskLinkType),
						CardId = link.GetCardId(),
						ReportUrl = link.GetReportUrl(),
						ActionName = link.GetActionName(),
						IsModified = link.IsModified.ToString().ToLowerInvariant(),
						IsChecked = link.IsChecked.ToString().ToLowerInvariant(),
					});		
			}
			return result;
		}

		/// <summary>
		/// Applies the same mapping per group. A group is still returned when validOnly removes all
		/// of its links, just with an empty Links list.
		/// </summary>
		public List<PortletGroupReadOnlyModel> GetExistingGroups(bool validOnly = false, bool useSecondTaskLinkType = false)
		{
			List<PortletGroupReadOnlyModel> result = new List<PortletGroupReadOnlyModel>();
			if (_existingLinks == null)
				return result;
			foreach (PortletGroup group in _existingLinks.Groups)
			{
				List<PortletLinkReadOnlyModel> links = new List<PortletLinkReadOnlyModel>();
				foreach (LinkOfListP link in group.Links)
				{
					if (ListOfLinksModel.IsEntityLinkValid(link) || !validOnly)
						links.Add(new PortletLinkReadOnlyModel()
						{
							Name = link.Name,
							PositionInList = link.PositionInList,
							ReferenceTaskId = link.ReferenceTaskId,
							Id = link.Id,
							TaskLink = GetCreateTaskLink(link.ReferenceTaskId),
							ModuleName = link.GetModule(),
							MenuId = link.GetMenuId(),
							FilterId = link.GetFilterId(),
							FilterName = link.GetFilterName(),
							LayoutId = link.GetLayoutId(),
							LayoutName = link.GetLayoutName(),
							LinkType = link.GetLinkType(useSecondTaskLinkType),
							CardId = link.GetCardId(),
							ReportUrl = link.GetReportUrl(),
							ActionName = link.GetActionName(),
							IsModified = link.IsModified.ToString().ToLowerInvariant(),
							IsChecked = link.IsChecked.ToString().ToLowerInvariant(),
						});
				}
				result.Add(new PortletGroupReadOnlyModel()
				{
					Name = group.Name,
					PositionInList = group.PositionInList,
					Links = links
				});
			}
			return result;
		}

		/// <summary>
		/// Passes on the part after the first '#': "Sales/Orders#Order" passes "Order". A null id
		/// throws ArgumentNullException, and an id without '#' throws IndexOutOfRangeException.
		/// </summary>
		public static string GetCreateTaskLink(string refTaskId)
		{
			if (refTaskId == null) throw new ArgumentNullException("refTaskId");
			return ControllerTools.GetCreateTaskLink(refTaskId.Split('#')[1], "");
		}
	}

	public class DashboardModuleInfo
	{
		public string Name { get; }
		public string NameLocalized { get; }
		
		public IList<DashboardTaskInfo> Tasks { get; } 

		public DashboardModuleInfo(string name)
		{
			this.Name = name;
			this.NameLocalized = SR.Keys_SR.GetString(name);
			Tasks = new List<DashboardTaskInfo>();
		}
	}

	public class DashboardTaskInfo
	{
		public string Name { get; set; }
		public string GridUrl { get; set; }
		public string RefTaskId { get; set; }
		public string MenuId { get; set; }
		public IList<GridPortletConfigInfo> Layouts { get; set; }
		public IList<GridPortletConfigInfo> Filters { get; set; }
		/// <summary>
		/// Works like the static GetCreateTaskLink but has no null check on RefTaskId.
		/// </summary>
		public string GetCreateTaskLink()
		{
			return ControllerTools.GetCreateTaskLink(RefTaskId.Split('#')[1], "");
		}
	}
}
