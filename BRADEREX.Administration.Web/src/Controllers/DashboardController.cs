/*
 * Serves the dashboard editor: portlet editor and config partials, saving an edited dashboard,
 * marking a dashboard as default, and building the data needed to add an entity list link to a
 * dashboard. SaveDashboard first passes the posted model through ProcessModel. ProcessModel
 * URL-decodes the text fields of portlets, links, groups and params, drops portlets of type
 * NotDefined, and reloads a profile that arrived without a code. It then saves through
 * model.SaveEditedDashboard inside CustomTaskController.DoActionWithJsonStatus.
 * ToggleDefaultDashboard uses the lazily resolved repository and returns ids of the profile's
 * non-predefined dashboards in the same module. GetEntityLink prefers a matching menu entry's
 * area, controller and action over the entity's default controller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.DashboardModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using MiroLin.Tech.BL.Licenses;
using System.Linq.Expressions;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Models;

namespace BRADEREX.Administration.Web.Controllers
{
    [ControllerTaskCategory(typeof(HiddenCategory), MiroLin.BL.EntityUsage.EntityUsage.None)]
    public class DashboardController :
        BaseReadOnlyWithExtentionsController<Dashboard, long, DashboardIndexModel,
            ConfiguredCardModel<ViewModelConfigurator<Dashboard, long>>, MiroLin.Tech.BL.Security.Rights.AllRights>
    {
        /// <summary>
        /// Lazy, so the repository is resolved only when ToggleDefaultDashboard reads Value; the
        /// reference is cleared in Dispose.
        /// </summary>
        private Lazy<IRepository<Dashboard, long>> _dashboardRepo;

        public DashboardController(Lazy<IBaseGridControllerHelper<Dashboard, long>> gridControllerHelper,
            Lazy<IRepository<Dashboard, long>> dashboardRepo)
            : base(gridControllerHelper)
        {
            _dashboardRepo = dashboardRepo;
        }

        protected override void  Dispose(bool disposing)
        {
            // Clears the repository reference before base disposal, so the controller keeps no
            // link to it afterwards.
            _dashboardRepo = null;
            base.Dispose(disposing);
        }
        #region Action

        [HttpPost]
        public ActionResult GridPortletConstructor()
        {
            var model = new ListTasksByModules(false, true);
            return PartialView("GridPortletEditor", model);
        }

        [HttpPost]
        public override ActionResult GridPortletConfig(string id)
        {
            var model = new GridPortletConfigModel(id);
            return PartialView(model);
        }

        /// <summary>
        /// Mutates the model in place; a null model returns with nothing changed. Decoding runs
        /// before NotDefined portlets are removed, so those portlets only have their Params
        /// decoded.
        /// </summary>
        private static void ProcessModel(DashboardModel model)
        {
            if (model == null)
            {
                return;
            }

            // Each entry of Portlets is a list of portlets; null lists are skipped here and in the
            // removal pass below.
            foreach (var portletList in model.Portlets)
            {
                if (portletList != null)
                {
                    foreach (var portlet in portletList)
                    {
                        // Name, Url, TaskId, links and groups are decoded only for portlets with a
                        // defined type.
                        if (portlet.Type != PortletType.NotDefined)
                        {
                            portlet.Name = HttpUtility.UrlDecode(portlet.Name);
                            portlet.Url = HttpUtility.UrlDecode(portlet.Url);
                            portlet.TaskId = HttpUtility.UrlDecode(portlet.TaskId);

                            if (portlet.Links != null)
                            {
                                foreach (var link in portlet.Links)
                                {
                                    link.Name = HttpUtility.UrlDecode(link.Name);
                                    link.TaskId = HttpUtility.UrlDecode(link.TaskId);

                                    if (link.Params != null)
                                    {
                                        foreach (var param in link.Params)
                                        {
                                            param.Value = HttpUtility.UrlDecode(param.Value);
                                        }
                                    }
                                }
                            }

                            // Group links are decoded the same way as direct links; a group's Name
                            // is decoded only when its Links list is non-null.
                            if (portlet.Groups != null)
                            {
                                foreach (var group in portlet.Groups)
                                {
                                    if (group.Links != null)
                                    {
                                        foreach (var link in group.Links)
                                        {
                                            link.Name = HttpUtility.UrlDecode(link.Name);
                                            link.TaskId = HttpUtility.UrlDecode(link.TaskId);

                                            if (link.Params != null)
                                            {
                                                foreach (var param in link.Params)
                                                {
                                                    param.Value = HttpUtility.UrlDecode(param.Value);
                                                }
                                            }
                                        }

                                        group.Name = HttpUtility.UrlDecode(group.Name);
                                    }
                                }
                            }
                        }

                        // Runs for every portlet, including NotDefined ones that the next pass
                        // removes.
                        if (portlet.Params != null)
                        {
                            foreach (var param in portlet.Params)
                            {
                                param.Value = HttpUtility.UrlDecode(param.Value);
                            }
                        }
                    }
                }
            }

            model.Name = HttpUtility.UrlDecode(model.Name);

            // Walks each list backward, so RemoveAt never shifts an index still to be visited. For
            // [A, N, B] with N NotDefined: i=2 keeps B, i=1 removes N, i=0 keeps A. A null list
            // gives a start of -1, so its loop is skipped.
            foreach (var portletList in model.Portlets)
            {
                for (int i = (portletList?.Count ?? 0) - 1; i >= 0; i--)
                {
                    if (portletList[i].Type == PortletType.NotDefined)
                    {
                        portletList.RemoveAt(i);
                    }
                }
            }

            // A profile posted with an Id but no Code is replaced by the stored UserProfile,
            // loaded without eager loading.
            if (model.Profile != null && model.Profile.Code == null)
            {
                model.Profile = IocContainer.Get<IRepository<MiroLin.Tech.BL.Users.UserProfile, long>>().Get(model.Profile.Id, EagerLoadingMode.None);
            }
        }

        [HttpPost]
        [ActionTypeActivityLog(MiroLin.Tech.BL.Logging.UserActivity.ActionType.Save)]
        public ContentResult SaveDashboard(DashboardModel model)
        {
            // A null model throws ArgumentNullException before any decoding, logging or saving.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // proccessing portlets data
            ProcessModel(model);

            // logging user activity
            Logger.LogMessage("Save dashboard " + GetAHrefForReferer(model.Name));

            // body of action 
            var jsonResult=CustomTaskController.DoActionWithJsonStatus(() =>
            {
                // commit changes
                var dashboard = model.SaveEditedDashboard();

                // The JSON carries status "succeed" and the saved dashboard's id;
                // StringEnumConverter writes any enum values as names.
                var serialized = MiroLin.BL.Serialization.JSON.SerializeObject(new
                {
                    status = "succeed",
                    id = dashboard.Id
                }, new JsonConverter[] { new StringEnumConverter() });

                return serialized;
            });

            // The text is already serialized, so it goes out as raw content typed application/json
            // rather than through Json(), which would encode it again.
            return Content(jsonResult, "application/json");
        }

        [HttpPost]
        [ActionTypeActivityLog(MiroLin.Tech.BL.Logging.UserActivity.ActionType.Save)]
        public JsonResult ToggleDefaultDashboard(long id=0)
        {
            // Any exception in the block becomes a success=false response carrying the exception
            // message instead of propagating.
            try
            {
                //implemented here, because it need route params of Dashboard controller
                var dashboard = _dashboardRepo.Value.Get(id, EagerLoadingMode.None);
                // A null module name is treated as empty and lower-cased, so the query below
                // matches module names regardless of case.
                var dbrNm = (dashboard.ModuleName ?? "").ToLowerInvariant();
                // Only this dashboard is set IsDefault here. The query then collects ids of the
                // profile's non-predefined dashboards in the same module. Example: dashboards 5
                // ("Sales") and 7 ("sales") of one profile, both non-predefined; toggling 5
                // returns [5, 7].
                dashboard.IsDefault = true;
                _dashboardRepo.Value.Update(dashboard);
                var updatedIds = _dashboardRepo.Value.Queryable
                    .Where(ddb => ddb.ModuleName.ToLowerInvariant() == dbrNm
                        && !ddb.IsPredefined
                        && ddb.Profile.Id == dashboard.Profile.Id
                        ).Select(d => d.Id).ToList();

                CacheOfTaskItems.ClearUserTasks();

                return Json(new
                {
                    success = true,
                    ids = updatedIds
                });
            }
            catch (Exception e)
            {
                return Json(new
                {
                    success = false,
                    message = e.Message
                });
            }
        }

        /// <summary>
        /// The entity type is resolved from a class id. The name is compared with the localized
        /// captions of menu actions in the entity's module.
        /// </summary>
        [HttpPost]
        public JsonResult GetEntityLink(Guid id, string name)
        {
            Type entityType = ClassesByIdRegistry.GetTypeById(id);

            string areaName = ControllerTools.GetEntityAreaName(entityType);

            var moduleName = GetModuleByArea(areaName);

            // action stays null unless a menu entry supplies one; the portlet name then uses
            // "index".
            string action = null;
            string controller = null;

            //if some tasks (menu option) in menu list already uses this type it can possible store in some settings, we will use this task to create list of links
            var menuOption = CacheOfMenuItems.GetUserMenuEntriesByModule()
                .Where(x => x.Key == moduleName)
                .SelectMany(x => x.Value.Values)
                .FirstOrDefault(x => x.SubMenu.ActionMd.Localization.LocalizedValues.Values.Contains(name));

            //if menuOption exists - it is not entity grid
            if (menuOption?.SubMenu.ActionMd is EntityControllerActionMd menuEntityMd)
            {
                // A menu entry in the same module with a caption equal to name and an
                // EntityControllerActionMd action supplies the area, controller and action,
                // replacing the entity defaults.
                areaName = menuEntityMd.AreaName;
                controller = menuEntityMd.ControllerName;
                action = menuEntityMd.ActionName;
            }
            else
            {
                // With no such entry, the controller comes from the entity type, the area stays
                // the entity's area and action stays null.
                controller = ControllerTools.GetEntityControllerName(entityType);
            }

            var shortName = MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(entityType);

            // Example: area "Sales", controller "Orders", no action gives "Sales_Orders_index",
            // formatted with the invariant culture.
            var portletName = string.Format(Cult.Inv(), "{0}_{1}_{2}", areaName, controller, action ?? "index");

            // Example: area "Sales", controller "Orders", type Ns.Order gives
            // "Sales/Orders#Ns.Order".
            var referenceTaskId = string.Format(Cult.Inv(), "{0}/{1}#{2}", areaName, controller, entityType.FullName);

            string addEntityURL = string.Format(Cult.Inv(), "{0}/{1}/{2}", areaName, controller, "Create");

            // If no config model is found, portletConfigModel is null, so Filters and
            // AvailableLayouts are sent as null.
            DashboardHelper.TryGetPortletConfigModel(
                ControllerTools.GetCachedControllerHandlerInfo(referenceTaskId),
                referenceTaskId, out GridPortletConfigModel portletConfigModel);

            var filters = portletConfigModel?.Filters;

            var layouts = portletConfigModel?.Layouts;

            // Keeps only the first two '#'-separated segments of the task id;
            // "Sales/Orders#Ns.Order" is unchanged.
            LinkOfListP link = new LinkOfListP
            {
                ReferenceTaskId = string.Join("#", referenceTaskId.Split('#').Take(2)),
                Name = shortName
            };

            // The response Id below is the last 16 of the 32 hex characters of a new Guid in "N"
            // format, lower-cased.
            var webName = ListOfLinksModel.GetRealWebName(link);

            // Data using to add link in dashboard
            return Json(new
            {
                Module = moduleName,
                Portlet = portletName,
                ShortName = shortName,
                Filters = filters,
                AvailableLayouts= layouts,
                ReferenceTaskId = referenceTaskId,
                AddEntityURL = addEntityURL,
                Id = Guid.NewGuid().ToString("N").ToLowerInvariant().Substring(16),
                Link = webName
            });
        }

        public override string GetCaptionId(object entity)
        {
            // Every dashboard gets an empty caption id.
            return string.Empty;
        }

        private static string GetModuleByArea(string areaName)
        {
            // A null or empty area maps to the module "homem"; any other area is looked up in
            // Area2ModuleMap.
            return areaName.IsNullOrEmpty() ? "homem" : SXALicense.Area2ModuleMap[areaName];
        }
        #endregion
    }
}
