/*
 * Opens a named widget inside the page for the signed-in user. The user must exist and have an
 * SXCS alias. The page title comes from the localized menu caption, or the widget name if there is
 * none. A fresh user token from the tenant's FCS workgroup goes into the model that the "_Embed"
 * view renders.
 */
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using MiroLin.BL;
using MiroLin.BL.Localization;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models;
using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.FCS;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Request;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Controllers
{
    [Authorize]
    [DisplayEntityName(nameof(SR.Widgets), typeof(SR))]
    public class DTSWidgetsController : MiroLin.Web.Controllers.BaseController.CustomTaskController
    {
        [MenuEntryAttribute]
        [ContentSecurityPolicyFrameSrcFilter]
        public ActionResult Embed(string name)
        {
            Logger.LogMessage($"Open {ControllerTools.GetAHref(Request.Url, name)} embedded widget");

            // Fails the request outright when no user is in the session, rather than rendering a
            // widget without identity.
            var sxaUser = IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser?.Entity ?? 
                throw new Exception("Current user is not defined!");

            // The SXCS alias drives both the token and the UserName, so an unmapped user cannot
            // proceed.
            var sxcsUserAlias = sxaUser.FcsCode;
            if (string.IsNullOrEmpty(sxcsUserAlias))
                throw new Exception($"There is no SXCS user mapped to SXA user {sxaUser.Code}");

            string menuId = MenuMD.GetMenuId(this.Request);
            // The null-conditional chain yields null when there is no menuId, no cached entry, or
            // no submenu, and each of those falls back to the raw widget name as title.
            string caption = string.IsNullOrEmpty(menuId) ? null : CacheOfMenuItems.GetUserMenuEntry(menuId)?.SubMenu?.GetLocalizedName();
            if (!string.IsNullOrEmpty(caption))
            {
                WebLocalizationHelper.SetCustomControllerCaption(caption);
                this.ViewData["Title"] = caption;
            }
            else
            {
                this.ViewData["Title"] = name;
            }

            var curWorkgroup = ConfigProvider.TenantsConfig.FCSWorkgroup;
            // A new token is generated on every call for the alias within the configured
            // workgroup.
            var token = FCS5Client.GetNewClient(curWorkgroup).GenerateUserToken(sxcsUserAlias);

            var dtsBaseUrl = RequestHelper.GetSCDTSBaseUrl();
            var serviceHost = RequestHelper.GetSCASBaseUrl();

            var dtsWidgetModel = new EmbeddedWidgetModel
            {
                InitFrameUrl = $"{dtsBaseUrl}/XRTSolutionServices/xrtmessage.htm",
                ServiceHost = serviceHost,
                Workgroup = curWorkgroup,
                AuthToken = token,
                UserName = sxcsUserAlias.Replace("\\", "\\\\"),
                RedirectUrl = $"/WIDGETS/{name}/"
            };

            return View("_Embed", dtsWidgetModel);
        }
    }
}
