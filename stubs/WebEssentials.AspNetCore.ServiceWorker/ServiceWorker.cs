// Stand-in for WebEssentials.AspNetCore.ServiceWorker (not served by NuGet): AddProgressiveWebApp with RegisterServiceWorker
// serves a pass-through service worker at /serviceworker and adds its registration script to each page's <body>.
// No web manifest is served (RegisterWebmanifest is kept only for the callers).
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.Extensions.DependencyInjection;

namespace WebEssentials.AspNetCore.ServiceWorker {
	public class PwaOptions {
		public bool RegisterServiceWorker { get; set; } = true;
		public bool RegisterWebmanifest { get; set; } = true;
	}

	public static class ServiceCollectionExtensions {
		public static IServiceCollection AddProgressiveWebApp(this IServiceCollection services, PwaOptions options) {
			services.AddSingleton(options);
			if (options.RegisterServiceWorker) {
				services.AddTransient<ITagHelperComponent, ServiceWorkerTagHelperComponent>();
				services.AddTransient<IStartupFilter, ServiceWorkerStartupFilter>();
			}
			return services;
		}
	}

	internal class ServiceWorkerTagHelperComponent : TagHelperComponent {
		public override void Process(TagHelperContext context, TagHelperOutput output) {
			if (string.Equals(context.TagName, "body", StringComparison.OrdinalIgnoreCase))
				output.PostContent.AppendHtml("<script>if ('serviceWorker' in navigator) navigator.serviceWorker.register('/serviceworker');</script>");
		}
	}

	internal class ServiceWorkerStartupFilter : IStartupFilter {
		public Action<IApplicationBuilder> Configure(Action<IApplicationBuilder> next) => app => {
			app.Map("/serviceworker", sw => sw.Run(context => {
				context.Response.ContentType = "application/javascript";
				return context.Response.WriteAsync("self.addEventListener('fetch', e => e.respondWith(fetch(e.request)));");
			}));
			next(app);
		};
	}
}
