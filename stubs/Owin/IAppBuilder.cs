// Stand-in for Owin: the application builder an OWIN host hands to Startup.Configuration.
using System;
using System.Collections.Generic;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
        /// <summary>Adds a middleware: a Func&lt;AppFunc, AppFunc&gt; that wraps the rest of the pipeline.</summary>
        IAppBuilder Use(object middleware, params object[] args);
        /// <summary>A new builder for a branch of the pipeline, sharing these properties.</summary>
        IAppBuilder New();
        object Build(Type returnType);
    }
}
