/*
 * Runs before every action of a controller marked with this attribute. Actions marked with
 * SkipAuthCheckAttribute pass untouched, and an authenticated request whose user session has no
 * current user is redirected to UserAccount/LogOff.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using System;
using System.Linq;
using System.Web.Mvc;

namespace MiroLin.Web.ActionFilters
{
	/// <summary>
	/// Filter to use for performing authentication check and redirect to login page if not.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AuthCheckFilterAttribute: ActionFilterAttribute
	{
		public override void OnActionExecuting(ActionExecutingContext filterContext)
		{
			if(filterContext == null) throw new ArgumentNullException(nameof(filterContext));

			base.OnActionExecuting(filterContext);

			if(filterContext.ActionDescriptor.GetCustomAttributes(typeof(SkipAuthCheckAttribute), false).Any()) return;

			if(filterContext.HttpContext?.User?.Identity != null && filterContext.HttpContext.User.Identity.IsAuthenticated)
			{
				// Anonymous requests are left alone here; only an identity that is authenticated
				// yet has no session user gets redirected.
				if(IocContainer.Get<IUserSession>().CurrentUser == null)
				{
					filterContext.Result = new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary
						{ { "controller", "UserAccount" }, { "action", "LogOff" } });
				}
			}
		}
	}
}
