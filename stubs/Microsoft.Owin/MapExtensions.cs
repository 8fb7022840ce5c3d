// Stand-in for Microsoft.Owin's Map: requests under pathMatch go to the branch configured by configuration,
// with the matched part moved from owin.RequestPath to owin.RequestPathBase; others go on down the pipeline.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public static class MapExtensions
    {
        public static IAppBuilder Map(this IAppBuilder app, string pathMatch, Action<IAppBuilder> configuration)
        {
            var branchBuilder = app.New();
            configuration(branchBuilder);
            var branch = (AppFunc)branchBuilder.Build(typeof(AppFunc));
            return app.Use(new Func<AppFunc, AppFunc>(next => env =>
            {
                var path = (string)env["owin.RequestPath"];
                if (!path.StartsWith(pathMatch, StringComparison.OrdinalIgnoreCase) || path.Length > pathMatch.Length && path[pathMatch.Length] != '/')
                    return next(env);
                env["owin.RequestPathBase"] = (string)env["owin.RequestPathBase"] + pathMatch;
                env["owin.RequestPath"] = path.Substring(pathMatch.Length);
                return branch(env);
            }));
        }
    }
}
