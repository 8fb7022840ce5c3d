/*
 * Enforces HTTPS and sends the Strict-Transport-Security header. OnAuthorization treats a
 * forwarded scheme of https as secure. Otherwise it returns when ForceHttpsSecurity is off or the
 * request is local, and it passes a non-secure connection to the base HandleNonHttpsRequest. For a
 * secure request it appends the header, unless a header of that name is already present.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.Config;
using MiroLin.Tools;
using MiroLin.Web.Request;

namespace MiroLin.Web.ActionFilters
{
	public sealed class ForceHstsAttribute : RequireHttpsAttribute
	{
		private const string HSTS_HEADER_NAME = "Strict-Transport-Security";
		private readonly string _hstsHeaderValue;

		public ForceHstsAttribute(uint maxAge = 31536000, bool includeSubDomains = false)
		{
			var includeSubdomainsDirective = includeSubDomains ? " includeSubDomains;" : string.Empty;
			// With the defaults the value is "max-age=31536000;", and with includeSubDomains it is
			// "max-age=31536000; includeSubDomains;".
			_hstsHeaderValue = $"max-age={maxAge.ToStringInvariant()};{includeSubdomainsDirective}";
		}

		/// <summary>
		/// Handles HSTS for the given request
		/// </summary>
		/// <param name="filterContext">
		/// Information about the current request and action.
		/// </param>
		/// <exception cref="ArgumentNullException">If <paramref name="filterContext"/> in null.</exception>
		public override void OnAuthorization( AuthorizationContext filterContext )
		{
			if( filterContext == null )
			{
				throw new ArgumentNullException( nameof(filterContext) );
			}

			// A forwarded https scheme adds the header even when ForceHttpsSecurity is off.
			bool isSet = "https".Equals( RequestHelper.GetForwardedScheme(), StringComparison.OrdinalIgnoreCase );
			if( !isSet )
			{
				if( !ConfigProvider.TenantsConfig.ForceHttpsSecurity )
				{
					return;
				}

				if( filterContext.HttpContext.Request.IsLocal )
				{
					return;
				}
				isSet = filterContext.HttpContext.Request.IsSecureConnection;
				if( !isSet )
				{
					HandleNonHttpsRequest( filterContext );
					return;
				}
			}

			// do not add HSTS header twice
			if( filterContext.HttpContext.Response.Headers[HSTS_HEADER_NAME] != null )
			{
				return;
			}

			filterContext.HttpContext.Response.AppendHeader( HSTS_HEADER_NAME, _hstsHeaderValue );
		}
	}
}
