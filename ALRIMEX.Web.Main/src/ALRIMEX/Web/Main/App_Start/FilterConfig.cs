/*
 * Registers the MVC filters that run on every action: error handling, the security check, browser
 * and database checks, frame and content-security headers, JSON replacement, anti-forgery
 * checking, header de-duplication and HSTS.
 */
using FluentSecurity;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Core;
using System;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.App_Start
{
	public static class FilterConfig
	{
		public static void RegisterGlobalFilters(GlobalFilterCollection filters)
		{
			if (filters == null) throw new ArgumentNullException(nameof(filters));

			filters.Add(new HandleErrorAttribute());
			// The second argument sets the filter's Order, so these five run in this relative
			// order in the executing phase, with lower numbers first.
			filters.Add(new HandleSecurityAttribute(), 0);
			filters.Add(new BrowserCheckFilterAttribute(), 1);
			filters.Add(new DenyFramesFilterAttribute(), 2);
			filters.Add(new ContentSecurityPolicyFilterAttribute(), 3);
			filters.Add(new DBCheckFilterAttribute(), 4);
			filters.Add(new JsonNetActionFilterAttribute());
			filters.Add(new ValidateAntiForgeryTokenOnPost());
			filters.Add(new RemoveDuplicateHeadersFilterAttribute());
			filters.Add(new ForceHstsAttribute(31536000u, false));
		}
	}
}
