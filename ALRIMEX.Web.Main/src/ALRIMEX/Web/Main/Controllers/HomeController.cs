/*
 * Serves an ASP.NET MVC home area: the dashboard start page, dashboard editing and deletion,
 * list-of-links portlets, the main menu, widgets, language switching and client clock reporting.
 * Several actions build their view inside SessionHelper.DoInTransactionLazy and copy the result
 * out of the callback into a local variable. The injected services are Lazy, so a repository or
 * session is only resolved on first use of Value. Actions that change dashboards or reset the menu
 * clear the MenuModel and CacheOfTaskItems caches, so the next request rebuilds menus and task
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using FluentSecurity;
using Microsoft.AspNet.SignalR;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.ProductLogo;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.TaskModel;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using ALRIMEX.Web.Main.Localization;

namespace ALRIMEX.Web.Main.Controllers
{
    [System.Web.Mvc.Authorize]
    [DisplayEntityName("HomePage", typeof (SR))]
    public class HomeController : CustomTaskController, ISelectDashboardDialogProvider
    {
        #region Overrided

        /// <inheritdoc />
        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazy wrappers defer resolving each dependency until an action first reads Value, so
        /// actions that do not use a service never create it.
        /// </summary>
        protected Lazy<ISessionHelper> SessionHelper { get; }

        protected Lazy<IRepository<Dashboard, long>> DashboardRepo { get; }
        protected Lazy<IUserSession> UserSession { get; }
        protected Lazy<IUserRepository> UserRepo { get; }
        protected Lazy<IMvcSessionStorage> Session { get; }
        /// <summary>
        /// Alias for Session; both properties return the same Lazy instance.
        /// </summary>
        protected Lazy<IMvcSessionStorage> MvcSession => Session;

        #endregion

        #region .ctor

        public HomeController(Lazy<ISessionHelper> sessionHelper,
            Lazy<IRepository<Dashboard, long>> dashboardRepo, Lazy<IUserSession> userSession,
            Lazy<IUserRepository> userRepo, Lazy<IMvcSessionStorage> sessionStorage)
        {
            SessionHelper = sessionHelper;
            DashboardRepo = dashboardRepo;
            UserSession = userSession;
            UserRepo = userRepo;
            this.Session = sessionStorage;
        }

        #endregion

        [System.Web.Mvc.NonAction]
        [ReadOnlyContext]
        public Models.IndexModel GetIndexModelForCurrentUser(string id = null, string moduleName = null)
        {
            // When the controller is used as a plain object outside the MVC pipeline,
            // ControllerContext is null and the last context recorded on IxnedorBaseController is
            // used instead.
            ControllerContext = ControllerContext ?? IxnedorBaseController.LastControllerContext;
            return new Models.IndexModel(id, true, true, moduleName);
        }

        #region Index

        /// <summary>
        /// Retruns default page
        /// </summary>
        [FRSecurity]
        [ActionTypeActivityLog(ActionType.Page)]
        [MenuEntry(false)]
        [ReadOnlyContext]
        public ActionResult Index(string id, string module)
        {
            // The result is assigned inside the callback, so the method relies on
            // DoInTransactionLazy running the callback before it returns; otherwise null would be
            // returned.
            ActionResult res = null;
            module = module ?? "homem";
            SessionHelper.Value.DoInTransactionLazy(() =>
            {
                IndexModel indexModel = GetIndexModelForCurrentUser(id, module);
                string dashBoardName = indexModel?.Dashboard?.Name;
                // When the model has no dashboard, DashboardId is stored as null rather than left
                // unset.
                ViewData["DashboardId"] = indexModel?.Dashboard?.Id.ToStringInvariant();
                // The page caption and title are only overridden when the dashboard has a
                // non-blank name, so the default caption stays in place otherwise.
                if (!string.IsNullOrWhiteSpace(dashBoardName))
                {
                    WebLocalizationHelper.SetCustomControllerCaption(dashBoardName);
                    ViewData["Title"] = dashBoardName;
                }
                Logger.LogMessage("Open Home page with Dashboard " +
                                  ControllerTools.GetAHref(Request.Url, dashBoardName));                
                res = View(indexModel);
            });
            return res;
        }

        #endregion

        [FRSecurity]
        [ReadOnlyContext]
        public ActionResult LiveDashboard()
        {
            // The cache entry is keyed by the identity name, so only the current user's cached
            // data is invalidated before redirecting to the target chosen by GetRedirect.
            var curUser = HttpContext.User.Identity.Name;
            CacheDependencyManager.Instance.InvalidateUserCache(curUser);
            return RedirectTo(GetRedirect(), null, null);
        }

        [System.Web.Mvc.HttpGet]
        [ReadOnlyContext]
        public FileResult LoadProductImage()
        {
            AttachedFileStore productLogo = ProductLogoHelper.GetProductLogo();
            byte[] content = productLogo.GetContentPrepared();
            // The MIME subtype is whatever follows the last dot, so "logo.png" gives "image/png";
            // a name with no dot yields the whole name as the subtype.
            string ext = productLogo.Name.Split('.').Last();
            return File(content, "image/" + ext);
        }

        #region ISelectDashboardDialogProvider

        /// <inheritdoc />
        [System.Web.Mvc.NonAction]
        [ReadOnlyContext]
        public string SelectDashboardDialog(System.Web.HttpContextBase httpContext, ControllerContext controllerContext,
            SelectDashboardDialogType dialogType)
        {
            // Falls back to the last recorded contexts when called without them; if either is
            // still null, nothing is rendered and an empty result is returned.
            httpContext = httpContext ?? IxnedorBaseController.LastHttpContext;
            controllerContext = controllerContext ?? IxnedorBaseController.LastControllerContext;
            if (httpContext == null || controllerContext == null) return "";
            // The dialog type becomes the partial view's model, so _SelectDashboardDialog reads it
            // as Model.
            base.ViewData.Model = dialogType;
            using (var output = new System.IO.StringWriter())
            {
                // Renders the partial view into a StringWriter so the dialog markup can be
                // returned as a string instead of an ActionResult.
                var view = ViewEngines.Engines.FindPartialView(controllerContext, "_SelectDashboardDialog");
                var viewContext = new ViewContext(controllerContext, view.View, base.ViewData, base.TempData, output);
                view.View.Render(viewContext, output);
                view.ViewEngine.ReleaseView(base.ControllerContext, view.View);
                return output.GetStringBuilder().ToString();
            }
        }

        #endregion
		
		[FRSecurity]
		[System.Web.Mvc.HttpPost]
		[ReadOnlyContext]
		public ActionResult GetAvailableDashboards()
		{
			// Loads the same model as the start page with no dashboard id or module, then keeps
			// only dashboards whose IsEditable flag is set.
			Models.IndexModel indexModel = GetIndexModelForCurrentUser(null, null);
			var editableDashboards = indexModel.Dashboards.Where(d => d.IsEditable).ToList();

			return Content(JSON.ToJson(editableDashboards, true, true, 10, false, true, true, false, true), "application/json");
		}

		#region Dashboard Editor

		#region Lists of link controllers

		[FRSecurity]
		[ReadOnlyContext]
        public ActionResult ListOfLinksPortlet(string id)
        {
            ActionResult res = null;
            SessionHelper.Value.DoInTransactionLazy(() =>
            {
                // Builds the links model from the portlet id inside the transaction and renders it
                // with the ListOfLinks partial view.
                var model = new ListOfLinksModel(id);
                res = PartialView("ListOfLinks", model);
            });
            return res;
        }
		
		[ReadOnlyContext]
		[CustomOutputCacheFilter(VaryByParam = "*", VaryByCustom = "user;controllername")]
        public JsonResult GetCacheLastUpdateTime()
        {
            // Output caching varies by every parameter, the user and the controller name, so this
            // time stays the same until that cache entry expires; clients can compare it to tell
            // when cached portlets were refreshed.
            return Json(new { updateTime = DateTimeHelper.CurrentUserNow });
        }
        [ReadOnlyContext]
        [System.Web.Mvc.OutputCache(NoStore = true, Duration = 0)]
        public JsonResult GetUpdateTime()
        {
            // NoStore with zero duration keeps this time from being cached, so each call returns
            // the current user-local time as "HH:mm:ss".
            return Json(new { updateTime = DateTimeHelper.CurrentUserNow.ToString("HH:mm:ss")});
        }

        [FRSecurity]
		[CustomOutputCacheFilter(VaryByParam = "*", VaryByCustom = "user;controllername")]
		[ReadOnlyContext]
		public ActionResult LinksPortletEditor(string id, bool editor = false, bool onlyView = true, List<LinkModel> links = null)
		{
			ActionResult res = null;
			// Replaces a missing posted list with an empty one so the editing branch never builds
			// ListOfLinksModel from null.
			links = links ?? new List<LinkModel>();
			// Only when editor is false and onlyView is true is the plain portlet shown; every
			// other combination opens an editor view.
			if (!editor&onlyView)
			{
				res = ListOfLinksPortlet(id);
			}
			else
			{
				SessionHelper.Value.DoInTransactionLazy(() =>
				{

					// Task configurations are loaded so the editor can list available tasks by
					// module beside the existing links.
					var model = new ListTasksByModules(loadConfigs: true);
					ListOfLinksModel linksModel;
					// With onlyView false the links come from the posted list and
					// LinksPortletEditor is rendered; with onlyView true (and editor true) they
					// are loaded by id and LinksPortletPreEditor is rendered.
					if (!onlyView)
					{
						linksModel = new ListOfLinksModel(links);
					}
					else
					{
						linksModel = new ListOfLinksModel(id);
					}
					model.SetExistingLinks(linksModel);
					string name = !onlyView ? "LinksPortletEditor" : "LinksPortletPreEditor";
					res = View(name, model);
				});
			}
			return res;
		}

		[FRSecurity]
		[ReadOnlyContext]
        public ActionResult LinksPortletPreEditor(List<LinkModel> links)
        {
            ActionResult res = null;
            SessionHelper.Value.DoInTransactionLazy(() =>
            {
                // Builds the pre-editor from posted links rather than an id, marking them as
                // existing in the task list; the view name comes from the action name.
                var linksModel = new ListOfLinksModel(links);
                var model = new ListTasksByModules(loadConfigs: true);
                model.SetExistingLinks(linksModel);
                res = View( model);
            });
            return res;
        }

        #endregion

        /// <summary>
        /// Dashboards the editor.
        /// </summary>
        /// <param name="id">The id of dashboard.</param>
        /// <param name="copy">If set to <c>true</c> [copy] - id parameter will be ignored.</param>
        /// <param name="module"></param>
        /// <returns>View for edit dashboard.</returns>
        [FRSecurity]
        [MenuEntry(false)]
        public ActionResult DashboardEditor(long? id, bool copy = false, string module = null)
        {
            DashboardModel model;
            // An id of null or 0 means a new dashboard, which starts with two columns, the
            // localized new-dashboard caption and the given module.
            if (id == null || id.Value == 0)
            {
                // Copying needs a source dashboard, so a copy request without an id returns an
                // empty result.
                if (copy)
                {
                    // Empty result if Id is not specified but the template should be copied
                    return IxnedorBaseController._emptyActResult;
                }

                model = new DashboardModel(true)
                {
                    Id = 0,
                    Columns = 2,
                    Name = SR.NewDashboardCaption,
                    CurrentUserProfiles = UserSession.Value.CurrentUser.Entity.GetCurrentUserProfiles().ToList(),
                    ModuleName = module
                };
            }
            else
            {
                // Details are eager-loaded so the model can be built from the dashboard's
                // contents.
                var dashboard = DashboardRepo.Value.Get(id.Value, EagerLoadingMode.CascadeDetails);

                model = new DashboardModel(UserSession.Value, dashboard, true, true)
                {
                    WithId = true,
                    CurrentUserProfiles = UserSession.Value.CurrentUser.Entity.GetCurrentUserProfiles().ToList()
                };

                // A copy keeps the loaded content but gets a prefixed name, for example "Sales"
                // becomes the prefix followed by " Sales".
                if (copy)
                {
                    model.Name = SR.DashBoardCopyPrefix + " " + model.Name;
                }
            }

            Logger.LogMessage("Open " + ControllerTools.GetAHref(Request.Url, model.Name) + " dashboard to edit");
            return View(model);
        }

        /// <summary>
        /// Dashboards the delete.
        /// </summary>
        /// <param name="id">The id of dashboard.</param>
        /// <param name="module"></param>
        /// <returns>Redirect to the home page.</returns>
        [FRSecurity]
        [System.Web.Mvc.HttpPost]
        [ActionTypeActivityLog(ActionType.Delete)]
        public ActionResult DashboardDelete(long id, string module)
        {
            // A dashboard that no longer exists is not an error; the user is sent back to the
            // start page.
            var dashboard = DashboardRepo.Value.Get(id, EagerLoadingMode.CascadeDetails);

            if (dashboard == null)
            {
                return RedirectToAction(nameof(Index));
            }
            Logger.LogMessage("Try to delete dashboard " +
                              ControllerTools.GetAHref(Request.UrlReferrer ?? Request.Url, dashboard.Name));
            var dashboardHelper = IocContainer.Get<IDashboardHelper>();
            // Modification rights are checked before Delete, so a user without rights does not get
            // the dashboard removed.
            dashboardHelper.CheckDashboardModificationRights(dashboard);
            DashboardRepo.Value.Delete(id);
            // The dashboard cache is cleared right after deletion so the removed dashboard is not
            // served from it.
            dashboardHelper.ClearCache();
            Logger.LogMessage("Deleted successfully");
            // Make dashboard and menus reloaded
            if (dashboard.Profile.Type == UserProfileType.Personal)
            {
                // A personal dashboard only affects its owner's menus, so only the current user's
                // menu cache is cleared; any other profile type clears menu caches for everyone.
                MenuModel.ClearUserMenusCache(UserSession.Value.CurrentUser.Entity.Code);
                CacheOfTaskItems.ClearUserTasks();
            }
            else
            {
                MenuModel.ClearUserMenusCache();
                CacheOfTaskItems.ClearUserTasks();
            }
            // Returns to the start page, keeping the module in the route values only when one was
            // given.
            return string.IsNullOrWhiteSpace(module) ? RedirectToAction(nameof(Index)) : RedirectToAction(nameof(Index), new {module = module});
        }

		#endregion

		[ReadOnlyContext]
        public JsonResult GuiTasks()
        {
            // Returns tasks that CacheOfTaskItems lists as not secured; GET requests are allowed
            // explicitly.
            return Json(CacheOfTaskItems.GetNotSecureTasks(), JsonRequestBehavior.AllowGet);
        }

        [ReadOnlyContext]
        public JsonResult UserGuiTasks()
        {
            // Returns only the tasks the current user session is allowed to run.
            return Json(CacheOfTaskItems.GetUserTasksAllowed<EntityControllerActionMd>(IocContainer.Get<IUserSession>()),
                JsonRequestBehavior.AllowGet);
        }

        [FRSecurity]
        [ActionTypeActivityLog(ActionType.Other)]
        public ActionResult SwitchUserLanguage(LocalCultureEnum langCode, string url, string ret)
        {
            if (url == null)
                throw new ArgumentNullException(nameof(url));
            // The culture is switched before the redirect is built, so the target page renders in
            // the new language.
            MiroLin.Web.LanguageHelper.TrySwitchCultureAndClearCache(HttpContext.ApplicationInstance.Context, langCode);

            // Any URL that is neither relative-local nor an absolute http/https URL on the current
            // host is replaced with the Index action URL.
            if (!IsLocalRedirectUrl(url))
                url = Url.Action(nameof(Index));

            string redirectUrl = url;
            if (ret == null)
                return Redirect(redirectUrl);
            // An existing ret parameter and everything after it is cut off before the new one is
            // added: "/Orders?x=1&ret=old" with ret "home" becomes "/Orders?x=1&ret=home", and
            // "/Orders" becomes "/Orders?ret=home".
            if (url.Contains("ret="))
            {
                redirectUrl = url.Substring(0, url.IndexOf("ret=", StringComparison.Ordinal));
            }
            if (!url.Contains("?"))
                redirectUrl += "?";
            redirectUrl += "ret=" + ret;
            return Redirect(redirectUrl);
        }

        /// <summary>
        /// Accepts relative local URLs, or absolute http/https URLs whose authority (host and port)
        /// matches the current request, compared case-insensitively.
        /// </summary>
        private bool IsLocalRedirectUrl(string url)
        {
            if (Url.IsLocalUrl(url))
                return true;
            Uri target;
            return Uri.TryCreate(url, UriKind.Absolute, out target)
                   && (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
                   && Request.Url != null
                   && string.Equals(target.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
        }
		
		#region MainMenu

        /// <summary>
        /// Mains the menu.
        /// </summary>
        [FRSecurity]
        [System.Web.Mvc.HttpGet]
        [ReadOnlyContext]
        public ActionResult MainMenu(bool reset = false, string moduleName = null)
        {
            if (reset)
            {
                // Resetting clears the cached menu for the current identity and the cached task
                // list, so the menu below is rebuilt.
                MenuModel.ClearUserMenusCache(HttpContext.User.Identity.Name);
				CacheOfTaskItems.ClearUserTasks();
            }
            // The module name defaults to "homem" and is lowercased so the view can compare it
            // case-insensitively.
            ViewData["moduleName"] = (moduleName??"homem").ToLowerInvariant();
            return View("NextMenu", new MenuModel(HttpContext.User).MenuRoot);
        }
        /// <summary>
        /// Gets request for report current time of client
        /// </summary>
        /// <param name="ClientDateTime"></param>
        /// <param name="ClientTimeZone"></param>
        /// <returns></returns>
        [IgnoreActivityLog]
        [ReadOnlyContext]
        public virtual ActionResult ReportUserTime(DateTime? ClientDateTime, int ClientTimeZone = 0)
        {
            // The client's clock and time zone offset are only recorded when a client time is
            // sent; the response still reports the current values.
            if(ClientDateTime != null)
                DateTimeHelper.SetUserDateTime(ClientDateTime.Value, ClientTimeZone);
            // JsonRequestBehavior is left at its default, so MVC refuses to serve this result to
            // GET requests.
            return new JsonResult
            {
                Data = new
                {
                    UserDiffWithUTCms = TimeSpan.FromMilliseconds(DateTimeHelper.UserDiffWithUTCms),
                    UtcNow = DateTimeHelper.UtcNow,
                    Now = DateTimeHelper.Now,
                    CurrentUserNow = DateTimeHelper.CurrentUserNow,
                    CurrentUserDateUTCms = DateTimeHelper.UserDiffWithUTCms
                }
            };
        }
        #endregion

        [System.Web.Mvc.OutputCache(NoStore = true, Duration = 0)]
        [ReadOnlyContext]
        public PartialViewResult GetWidget(string widgetName, string Type1=null,string Type2 =null, string Type3 = null, string Type4 = null)
        {
            Dictionary<string, string> parms = new Dictionary<string, string>();
            // Every named request parameter, including query string, form, cookie and server values, is
            // passed to the widget; Add throws if a key appears twice.
            foreach (var key in Request.Params.AllKeys)
            {
                if (key != null)
                {
                    parms.Add(key, Request.Params[key]);
                }
            }
            // Widget name and collected request parameters are passed to GetWidgetCompleteView,
            // which produces the partial view.
            return GetWidgetCompleteView(widgetName, parms);
        }

        [ReadOnlyContext]
        public PartialViewResult GetKPIWidgetChild(string widgetName)
        {
            // Delegates to GetWidget, so the child widget still receives every request parameter.
            return GetWidget(widgetName);
        }

    }
}
