using MiroLin.Tech.BL.Dashboards;
using MiroLin.Web.Controllers.Tools;

namespace BRADEREX.Administration.Web.Controllers
{
    public class DashboardURLHelper : IDashboardURLHelper
    {
        public string GetDefaultDashboardToggleURL()
        {
            //we could not use action as link in labels because it process as post request
            //formula [asp.net application name]/[module area]/[controller]/[action]?[search params]
            //ControllerTools used directly, because all links depend on route settings(apps structure may be changed in the future)
            return ControllerTools.GetActionLink<DashboardController>(c => c.ToggleDefaultDashboard(0));
        }
    }
}
