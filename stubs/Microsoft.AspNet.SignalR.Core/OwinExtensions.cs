// Stand-in for SignalR's OWIN entry (RunSignalR): this stand-in has no browser transport, so the endpoint answers
// every request with 501 Not Implemented; hub messages stay on the in-process bus (GlobalHost.ConnectionManager).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR;

namespace Microsoft.AspNet.SignalR
{
    public class HubConfiguration
    {
        public bool EnableDetailedErrors { get; set; }
        public bool EnableJavaScriptProxies { get; set; } = true;
    }
}

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class OwinExtensions
    {
        public static void RunSignalR(this IAppBuilder builder, HubConfiguration configuration) =>
            builder.Use(new Func<AppFunc, AppFunc>(next => env =>
            {
                env["owin.ResponseStatusCode"] = 501;
                return Task.CompletedTask;
            }));
    }
}
