/*
 * Bridges the System.Web request context to the ASP.NET Core HttpContext type. GetCurrentContext
 * wraps the current System.Web context in a NextHttpContext the first time it is asked for during
 * a request. Later calls in the same request get that same wrapper back from a thread-safe cache.
 * RemoveCurrentContextFromCache drops the entry for the current request.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Web;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Web.HttpContextStandart
{
	public class HttpContextHelper : IHttpContextHelper
	{
		#region Cached HttpContext

		/// <summary>
		///   Словарик контекста закешированного в ASP.Net Core
		/// </summary>
		internal static SimpleCache<string, Microsoft.AspNetCore.Http.HttpContext> HttpContextCache { get; } = new SimpleCache<string, Microsoft.AspNetCore.Http.HttpContext>("HttpContextHelper#" + nameof(HttpContextCache), isThreadSafe: true);

		/// <summary>
		///   Ключ для кеширования контекста. Есть подозрение, что для асинхронных запросов контекст системой не определялся. Тогда
		///   сохраняем контекст сами с каким-то кючом.
		/// </summary>
		private static string ContextKey => HttpContext.Current.Request.RawUrl + "#" + HttpContext.Current.Timestamp.Ticks.ToStringInvariant();

		/// <summary>
		/// Returns null outside a System.Web request. The wrapper is a snapshot: Items are copied
		/// when it is built, so entries added to the System.Web Items afterwards do not appear in
		/// the cached object.
		/// </summary>
		internal static Microsoft.AspNetCore.Http.HttpContext GetCurrentContext()
		{
			if (HttpContext.Current == null)
			{
				return null;
			}
			Microsoft.AspNetCore.Http.HttpContext result;
			// The key joins the raw URL and the request timestamp ticks, for example "/a?b=1#42".
			// Both calls below rebuild the same key from the same request.
			if (HttpContextCache.TryGetValue(ContextKey, out result))
			{
				return result;
			}
			result = new NextHttpContext(HttpContext.Current);
			HttpContextCache.TryAdd(ContextKey, result);
			return result;
		}

		/// <summary>
		/// Without this call, the entry for a finished request stays in the cache under its
		/// URL-and-timestamp key.
		/// </summary>
		public static void RemoveCurrentContextFromCache()
		{
			if (HttpContext.Current == null)
			{
				return;
			}
			Microsoft.AspNetCore.Http.HttpContext value;
			HttpContextCache.TryRemove(ContextKey, out value);
		}
		#endregion Cached HttpContext

		public void AddCookieToResponse(string key, string value)
		{
			HttpContext.Current.Response.Cookies.Add(new HttpCookie(key, value));
		}

		public string GetServerMapPath()
		{
			return HttpContext.Current.Server.MapPath("~/bin");
		}

		public void RemoveHttptContextFromCache()
		{
			RemoveCurrentContextFromCache();
		}
	}

}
