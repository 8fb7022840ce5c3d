using Microsoft.AspNetCore.Http;

namespace MiroLin.BL.WindsorTools
{
	public static class HttpContextExtensions
	{
		/// <summary>True when the request has no session state (or there is no request), so it has no user session;
		/// the web programs' context (NextHttpContext) carries the classic request's session, and no features.</summary>
		public static bool UnhandledRequest(this HttpContext ctx) => ctx?.Session == null;
	}
}
