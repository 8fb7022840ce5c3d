// Stand-in for Microsoft.Owin.StaticFiles: a GET under requestPath is answered with the file of the same
// relative path under the application's folder (the host's owin.AppRoot, else the current directory), or goes on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class StaticFileExtensions
    {
        public static IAppBuilder UseStaticFiles(this IAppBuilder app, string requestPath) =>
            app.Use(new Func<AppFunc, AppFunc>(next => async env =>
            {
                var path = (string)env["owin.RequestPath"];
                if ((string)env["owin.RequestMethod"] != "GET" || !path.StartsWith(requestPath + "/", StringComparison.OrdinalIgnoreCase))
                {
                    await next(env);
                    return;
                }
                var root = app.Properties.TryGetValue("owin.AppRoot", out var r) ? (string)r : Directory.GetCurrentDirectory();
                var file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
                if (!file.StartsWith(Path.GetFullPath(root), StringComparison.Ordinal) || !File.Exists(file))
                {
                    await next(env);
                    return;
                }
                ((IDictionary<string, string[]>)env["owin.ResponseHeaders"])["Content-Type"] = new[] { System.Web.MimeMapping.GetMimeMapping(file) };
                using (var stream = File.OpenRead(file))
                    await stream.CopyToAsync((Stream)env["owin.ResponseBody"]);
            }));
    }
}
