/*
 * Builds MVC controllers from the IoC container. It finds the handler whose component name starts
 * with the lowercased "area/controller#" prefix. It special-cases Elmah and returns a 404 for
 * anything else. If the resolved controller lacks the routed action, the first extension that has
 * it is served instead. It can then swap in a custom TempData provider and apply menu-based
 * filters once per request. Every controller is handed back through IocContainer.Release.
 */
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using Castle.MicroKernel;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.TaskModel;
using System;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Castle.Windsor;
using Controller = System.Web.Mvc.Controller;

namespace ALRIMEX.Web.Main.Core.ControllerFactory
{
    public class NextControllerFactory : DefaultControllerFactory
	{
	    public override IController CreateController(RequestContext requestContext, string controllerName)
        {
            if (requestContext == null)
                throw new ArgumentNullException(nameof(requestContext));

            object area = requestContext.RouteData.DataTokens["area"];
            string controller = requestContext.RouteData.Values["controller"].ToString();
            // Area "Admin" with controller "Users" gives "Admin/Users", then the prefix
            // "admin/users#". The match is ordinal and case-sensitive, so component names must be
            // registered in lowercase. The first matching handler in the list wins.
            string controllerPath = area != null ? area + "/" + controller : controller;
		    string namePrefix = controllerPath.ToLowerInvariant() + "#";
			
			//Находим имя компонента с обработчиком запроса
		    IHandler handler = IocContainerExt.GetControllerHandlers().Find(sel => sel.ComponentModel.Name.StartsWith(namePrefix, StringComparison.InvariantCulture));

            Controller ctrl;
			//Если найден, то создаем экземпляр
	        if (handler != null)
	        {
	            ctrl = IocContainer.Get<IIxnedorBaseController>(handler.ComponentModel.Name) as Controller;
            }
            else if (string.Equals(controller, "elmah", StringComparison.OrdinalIgnoreCase)) // наследовать Elmah контроллер получается только руками
            {
                ctrl = Activator.CreateInstance(typeof (Elmah.Mvc.ElmahController)) as Controller;
            }
            else
                throw new HttpException(404, controllerPath + " " + SR.PageNotFound);   
            
            if (ctrl != null)
		    {
                var action = requestContext.RouteData.Values["action"].ToString();
                // Matches the action name case-insensitively against every public instance method,
                // inherited ones included, without looking at parameters or attributes.
                bool HasAction(object o) => o.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Any(m => string.Equals(action, m.Name, StringComparison.InvariantCultureIgnoreCase));

                if (!HasAction(ctrl))
                {
                    // Extensions are checked in the order GetExtentions returns them, and the loop
                    // stops at the first one exposing the action.
                    if (ctrl is IControllerWithExtentions controllerWithExtentions)
                    {
                        foreach (var extention in controllerWithExtentions.GetExtentions())
                            if (HasAction(extention))
                            {
                                ctrl = extention as Controller;
                                break;
                            }
                    }
                }
		    }

		    // Applied after any extension swap, so the controller actually returned gets the
		    // provider.
		    if (MiroLin.BL.WindsorTools.MvcSessionManager.UseCustomSessionBehavior && ctrl != null)
		    {
		        ctrl.TempDataProvider = new MiroLin.Web.MvcCustomizations.TempDataProviders.CustomSessionTempDataProvider();
		    }

            SetContextDependentFilters(requestContext, ctrl);

            return ctrl;
		}

        private static void SetContextDependentFilters(RequestContext requestContext, System.Web.Mvc.Controller controller)
	    {
            var currentModule = ControllerExtentions.GetCurrentModule(requestContext.HttpContext.Request.RequestContext.RouteData);
	        // The menu id is taken from the request, then the form, then the context menu, and the
	        // first non-null value wins.
	        string menuId = MiroLin.Web.Controllers.MenuMD.GetMenuId(requestContext.HttpContext.Request) ??
	                        MiroLin.Web.Controllers.MenuMD.GetMenuIdFromForm(requestContext.HttpContext.Request) ??
	                        MiroLin.Web.Controllers.MenuMD.GetContextMenuId(requestContext.HttpContext.Request);

	        // The "menuId" item marks that filters were already handled in this request, so later
	        // controller creations in the same request skip it. Requests without a menu id never
	        // set it.
	        if (string.IsNullOrEmpty(menuId) || HttpContext.Current.Items.Contains("menuId"))
	            return;

	        var contextDependentController = controller as IContextDependentController;
	        if (contextDependentController == null)
	            return;
            // The marker is stored before the lookup, so a missing menu entry still blocks further
            // attempts in this request.
            HttpContext.Current.Items.Add("menuId", menuId);
	        // A module-specific entry takes precedence, with a module-independent lookup by menu
	        // id as the fallback. Filters are only pushed when the entry has at least one.
	        var menuEntity = CacheOfMenuItems.GetActionNotSecure(currentModule, menuId) ?? CacheOfMenuItems.GetActionNotSecure(menuId);
            if (menuEntity != null && !menuEntity.Filters.IsNullOrEmpty())
                contextDependentController.SetContextDependentFilters(menuEntity.Filters);
        }

        /// <summary>
        /// Also receives the Elmah controller, which was created with Activator rather than
        /// resolved from the container.
        /// </summary>
        public override void ReleaseController(IController controller)
		{
			IocContainer.Release(controller);
        }
    }
}
