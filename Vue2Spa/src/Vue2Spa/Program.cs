/*
 * Builds the default web host around Startup and runs it until shutdown.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace Vue2Spa {
	public class Program {
		public static void Main(string[] args) =>
			Host.CreateDefaultBuilder(args).ConfigureWebHostDefaults(web => web.UseStartup<Startup>()).Build().Run();
	}
}
