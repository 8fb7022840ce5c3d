/*
 * Redirects every action to the DBVerIsObsolete route while the database is obsolete, unless the
 * tenant configuration or the action turns the check off.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Web.DB;
using System;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;

namespace ALRIMEX.Web.Main.Core
{

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class SkipDBCheckAttribute : Attribute
	{
	}

	public sealed class DBCheckFilterAttribute : ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if (filterContext == null)
				throw new ArgumentNullException(nameof(filterContext));
			// The tenant-wide flag is tested first, so when it is set the action attribute is
			// never read.
			if (ConfigProvider.TenantsConfig.SkipDBCheck || filterContext.ActionDescriptor.GetCustomAttributes(typeof(SkipDBCheckAttribute), false).Length > 0)
				return;

			// The target action, LogOnToAdminPanel, must carry SkipDBCheckAttribute, or the
			// redirect repeats for as long as the database stays obsolete.
			if (DBManagementHelper.CheckIfDBIsObsolete())
				filterContext.Result = new RedirectToRouteResult("DBVerIsObsolete", new RouteValueDictionary());
		}
	}
}
