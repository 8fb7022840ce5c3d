// Stand-in for Castle.Facilities.AspNet.SystemWeb: components scoped to the current HTTP request, released
// when the request ends (PerWebRequestLifestyleModule).
using System;
using System.Web;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Lifestyle.Scoped;
using Castle.MicroKernel.Registration;

namespace Castle.Facilities.AspNet.SystemWeb
{
    public class PerWebRequestLifestyleModule : IHttpModule
    {
        const string Key = "castle.per-web-request-lifestyle-cache";

        public void Init(HttpApplication context) =>
            context.EndRequest += (s, e) =>
            {
                var items = ((HttpApplication)s).Context.Items;
                (items[Key] as IDisposable)?.Dispose();
                items.Remove(Key);
            };

        public void Dispose() { }

        internal static ILifetimeScope GetScope()
        {
            var context = HttpContext.Current ?? throw new InvalidOperationException("Per-web-request lifestyle used outside a web request");
            if (!(context.Items[Key] is ILifetimeScope scope)) context.Items[Key] = scope = new DefaultLifetimeScope();
            return scope;
        }
    }

    public class WebRequestScopeAccessor : IScopeAccessor
    {
        public ILifetimeScope GetScope(CreationContext context) => PerWebRequestLifestyleModule.GetScope();
        public void Dispose() { }
    }

    public static class LifestyleRegistrationExtensions
    {
        public static ComponentRegistration<TService> LifestylePerWebRequest<TService>(this ComponentRegistration<TService> registration)
            where TService : class => registration.LifestyleScoped<WebRequestScopeAccessor>();
    }
}
