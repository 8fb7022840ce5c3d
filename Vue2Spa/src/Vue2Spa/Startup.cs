/*
 * Registers gzip compression, a service worker without a web manifest, HTTPS redirection to the
 * port read from PWAHttpsUrlPath, and MVC. It then routes odata/ to the proxy controller and sends
 * everything else that is unmatched to the home page.
 */
using WebEssentials.AspNetCore.ServiceWorker;
using System.IO.Compression;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.ResponseCompression;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Hosting;

namespace Vue2Spa {
	public class Startup {
		private readonly int _httpsPort;
		public Startup(IConfiguration configuration) {
			Configuration = configuration;
			var path = Configuration.GetSection("PWAHttpsUrlPath").Value;
			_httpsPort = int.Parse(path.Split(':').Last());
		}
		public IConfiguration Configuration { get; }

		// This method gets called by the runtime. Use this method to add services to the container
		public void ConfigureServices(IServiceCollection services) {
			services.AddResponseCompression(options => {
				options.EnableForHttps = true;
				options.Providers.Add<GzipCompressionProvider>();
			});
			services.Configure<GzipCompressionProviderOptions>(options =>
				options.Level = CompressionLevel.Optimal);
			services.TryAddSingleton<Microsoft.AspNetCore.Http.IHttpContextAccessor, Microsoft.AspNetCore.Http.HttpContextAccessor>();
			services.AddProgressiveWebApp(new PwaOptions {
				RegisterServiceWorker = true,
				RegisterWebmanifest = false,
			});
			services.AddHttpsRedirection(options => options.HttpsPort = _httpsPort);
			services.AddMvc();
		}

		// This method gets called by the runtime. Use this method to configure the HTTP request pipeline
		public void Configure(IApplicationBuilder app, IWebHostEnvironment env) {
			// Added first so it wraps every later middleware and endpoint.
			app.UseMiddleware<PWA.Main.ExceptionHandler.ExceptionHandler>();
			app.UseRouting();
			// Development uses the webpack middleware; other environments get HSTS, redirection
			// and compression instead.
			if (env.IsDevelopment()) {
				app.UseWebpackDevMiddleware();
			}
			else {
				app.UseHsts();
				app.UseHttpsRedirection();
				app.UseResponseCompression();
			}
			app.UseDefaultFiles();
			app.UseStaticFiles();
			app.UseEndpoints(endpoints => {
				// The catch-all fills the path argument of OdataController.Index; the fallback
				// sends unmatched paths to Home Index so client-side routes still load the page.
				endpoints.MapControllerRoute("odata", "odata/{*path}", new { controller = "Odata", action = "Index" });
				endpoints.MapDefaultControllerRoute();
				endpoints.MapFallbackToController("Index", "Home");
			});
		}
	}
}
