using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;

namespace MiroLin.BL.WindsorTools
{
	public static class HttpContextExtensions
	{
		/// <summary>True when the request runs outside the session middleware (or there is no request), so it has no user session.</summary>
		public static bool UnhandledRequest(this HttpContext ctx) => ctx?.Features.Get<ISessionFeature>()?.Session == null;
	}
}
