// Stand-in for Microsoft.Owin.Cors: a request with an Origin header gets it back in Access-Control-Allow-Origin
// when the options allow every origin; a preflight (OPTIONS with Access-Control-Request-Method) is answered here.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Owin.Cors;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        /// <summary>
        /// This stub's policy is one AllowAnyOrigin flag, and when the flag is false no CORS
        /// headers are added. The public CorsOptions carries a PolicyProvider instead.
        /// </summary>
        public static CorsOptions AllowAll => new CorsOptions { AllowAnyOrigin = true };
        public bool AllowAnyOrigin { get; set; }
    }
}

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options) =>
            app.Use(new Func<AppFunc, AppFunc>(next => env =>
            {
                var request = (IDictionary<string, string[]>)env["owin.RequestHeaders"];
                if (!options.AllowAnyOrigin || !request.TryGetValue("Origin", out var origin))
                    return next(env);
                var response = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
                response["Access-Control-Allow-Origin"] = origin;
                response["Access-Control-Allow-Credentials"] = new[] { "true" };
                if ((string)env["owin.RequestMethod"] != "OPTIONS" || !request.TryGetValue("Access-Control-Request-Method", out var method))
                    return next(env);
                response["Access-Control-Allow-Methods"] = method;
                if (request.TryGetValue("Access-Control-Request-Headers", out var headers))
                    response["Access-Control-Allow-Headers"] = headers;
                env["owin.ResponseStatusCode"] = 200;
                return Task.CompletedTask;
            }));
    }
}
