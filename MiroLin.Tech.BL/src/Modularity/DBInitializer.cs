/*
 * Finds every concrete IDBInitializer class in the given assemblies, or in the inspected ones when
 * none are given, and runs one seeding step on each under a chosen culture. The DependsOn types of
 * an initializer that are within that set run before it. Each type runs at most once per call. The
 * session is ended after each initializer. InitFinalData ends the session and resets the
 * second-level cache once seeding is over.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using MiroLin.BL;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.Modularity
{
    /// <summary>Seeds the data of every module's IDBInitializer (of the inspected assemblies, or of the given ones), each after those it DependsOn.</summary>
    public static partial class DBInitializer
    {
        public static void InitData(List<Assembly> assembliesForUseOnly, string localeForDataInit = "en-US")
        {
            // The previous metadata stamp is read before any initializer runs, as a round-trip "o"
            // string, or as null when no stamp is stored.
            var prevMetaDataVersion = DBVersionInfo.Load().MetadataStamp?.ToString("o", CultureInfo.InvariantCulture);
            RunAll(assembliesForUseOnly, localeForDataInit, i => i.InitData(prevMetaDataVersion));
        }

        public static void InitDataExample(List<Assembly> assembliesForUseOnly, string localeForDataInit = "en-US") =>
            RunAll(assembliesForUseOnly, localeForDataInit, i => i.InitDataExample());

        public static void InitDataUITests(List<Assembly> assembliesForUseOnly, string localeForDataInit = "en-US") =>
            RunAll(assembliesForUseOnly, localeForDataInit, i => i.InitDataUITest());

        /// <summary>Once all data is in: cached entities are dropped so that they are read again.</summary>
        public static void InitFinalData()
        {
            IocContainer.Get<ISessionHelper>().EndSession();
            IocContainer.Get<INhibSessionFactory>().Reset2dCache();
        }

        private static void RunAll(List<Assembly> assemblies, string locale, Action<IDBInitializer> run)
        {
            // A null list falls back to Model.GetAssembliesToInspect. Abstract classes and
            // interfaces are filtered out because Activator must build each one.
            var types = (assemblies ?? Model.GetAssembliesToInspect()).SelectMany(Model.AssemblyTypesToInspect)
                .Where(t => typeof(IDBInitializer).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract).ToList();
            // A type is added to done before its dependencies recurse, so a DependsOn cycle ends
            // instead of looping. If A depends on B and B depends on A, Run(A) reaches B, B finds
            // A already done, and so B runs before A.
            var done = new HashSet<Type>();
            // Both cultures are saved here and restored in the finally block, even when an
            // initializer throws.
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            // A null or empty locale keeps the thread's current cultures.
            if (!string.IsNullOrEmpty(locale))
                Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(locale);
            try
            {
                void Run(Type t)
                {
                    if (!done.Add(t))
                        return;
                    var initializer = (IDBInitializer)Activator.CreateInstance(t);
                    // Initializers outside the given assemblies are not run.
                    foreach (var dep in initializer.DependsOn ?? Enumerable.Empty<Type>())
                        if (types.Contains(dep))
                            Run(dep);
                    run(initializer);
                    // The session is ended after every initializer, so each one starts from a
                    // fresh session.
                    IocContainer.Get<ISessionHelper>().EndSession();
                }
                foreach (var t in types)
                    Run(t);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }
}
