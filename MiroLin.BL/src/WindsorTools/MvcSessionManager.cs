/*
 * Chooses the session storage for the current HTTP context and clears a store when its session
 * ends. Ordinary requests get per-request storage. Unhandled requests and SignalR traffic get
 * transient storage, so nothing is kept in the session for them. The instance members, which come
 * from IMvcSessionManager, pass the work to the static members.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.AspNetCore.Http;
using MiroLin.BL;

namespace MiroLin.BL.WindsorTools
{
	public class MvcSessionManager : IMvcSessionManager
	{
        public const string SESSION_ID_COOKIE = "ASP.NET_SessionId";

        public static bool UseCustomSessionBehavior => true;

        public static void OnSessionEnd(IGenericSessionStore sessionStorage)
        {
            if (sessionStorage == null) throw new ArgumentNullException("sessionStorage");
            // Clear runs under the store's SyncRoot, so it does not overlap other code that locks
            // the same root.
            lock (sessionStorage.SyncRoot) sessionStorage.Clear();
        }

		public static void WriteDbg(string text)
		{
		}

		public static IGenericSessionStore GetStorageForCurrentContext()
		{
			var ctx = IocContainer.Get<IHttpContextAccessor>().HttpContext;

			// Without a current HttpContext (a batch host) the storage is transient.
			if (!ctx.UnhandledRequest() && !ctx.Request.Path.Value.Contains("/signalr")) return IocContainer.Get<IPerReqGenericSessionStorage>();
			
			return IocContainer.Get<ITransientGenericSessionStorage>();
		}

		public IGenericSessionStore GetStorage()
		{
			return GetStorageForCurrentContext();
		}

		/// <summary>
		/// No objects are reported, so a caller that releases tracked objects releases nothing.
		/// </summary>
		public IEnumerable GetTrackedObjects()
		{
			return Enumerable.Empty<object>();
		}
	}
}
