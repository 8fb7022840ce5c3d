/*
 * Presents a System.Web HttpContext as an ASP.NET Core HttpContext, so code written against the
 * ASP.NET Core abstractions can run inside a System.Web request. The constructor copies what it
 * needs from the source context up front. The request goes into a NextHttpRequest, the session is
 * reduced to its id, and the Items entries are copied into a new dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Authentication;
using Microsoft.AspNetCore.Http.Features;

namespace MiroLin.Web.HttpContextStandart
{
	public class NextHttpContext : HttpContext
	{
		public NextHttpContext(System.Web.HttpContext httpContext)
		{
			if (httpContext == null)
			{
				throw new ArgumentNullException("httpContext");
			}

			// The request receives this context so that its HttpContext property points back at
			// the wrapper rather than at the System.Web object.
			Request = new NextHttpRequest(httpContext.Request, this);
			// When the source request has no session, Session stays null, and callers must allow
			// for that.
			Session = httpContext.Session != null ? new NextFakeSession(httpContext.Session.SessionID) : null;
			// This is a shallow copy: keys and values are the same objects, but adding or removing
			// entries on either side does not affect the other.
			var dict = new Dictionary<object, object>();
			foreach (var key in httpContext.Items.Keys)
				dict.Add(key, httpContext.Items[key]);
			Items = dict;
		}

		public override HttpRequest Request { get; }
		public override IDictionary<object, object> Items { get; set; }
		public override ISession Session { get; set; }
		public override HttpResponse Response => throw new NotImplementedException();
		public override IFeatureCollection Features => throw new NotImplementedException();
		public override ConnectionInfo Connection => throw new NotImplementedException();
		public override WebSocketManager WebSockets => throw new NotImplementedException();
		public override AuthenticationManager Authentication => throw new NotImplementedException();
		public override ClaimsPrincipal User { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public override IServiceProvider RequestServices { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public override CancellationToken RequestAborted { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
		public override string TraceIdentifier { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

		public override void Abort()
		{
			throw new NotImplementedException();
		}
	}
}
