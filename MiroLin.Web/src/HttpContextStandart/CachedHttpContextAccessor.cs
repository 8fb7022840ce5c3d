/*
 * Serves, through IHttpContextAccessor, the per-request ASP.NET Core wrapper that
 * HttpContextHelper caches.
 */
using System;
using Microsoft.AspNetCore.Http;

namespace MiroLin.Web.HttpContextStandart
{
	public class CachedHttpContextAccessor : IHttpContextAccessor
	{
		public HttpContext HttpContext
		{
			get => HttpContextHelper.GetCurrentContext();
			set => throw new NotImplementedException();
		}
	}
}
