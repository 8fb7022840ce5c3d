/*
 * Registers the persistence services in a Windsor container and then scans the deployment folder
 * for validation mapping sources and repository factories. The configuration factory, the
 * NHibernate session factory and the NHibernate configuration factory are registered as
 * singletons, and the Glimpse log helper gets the lifestyle that Model.PerUsageOperationLifestyle
 * applies. The folder scan runs after those registrations and registers every non-generic match as
 * transient, through its interfaces.
 */
using System;
using System.IO;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace MiroLin.BL
{
	public class NhibWindsorIocInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// A null container is rejected before anything is registered; the store argument is
			// not read.
			if(container == null) throw new ArgumentNullException("container");
			container.Register(
				Component.For<IConfigurationFactory>()
					.ImplementedBy<ConfigurationFactory>()
					.LifestyleSingleton(),
				Component.For<INhibSessionFactory>()
					.ImplementedBy<SessionFactory>()
					.LifestyleSingleton(),
				Component.For<INhibConfigurationFactory>()
					.ImplementedBy<NhibConfigurationFactory>()
					.LifestyleSingleton(),
				Model.PerUsageOperationLifestyle(
					Component.For<Logging.GlimpseLogHelper>()
						.ImplementedBy<Logging.GlimpseLogHelper>()
				)
			);

			// CodeBase is a file URI, so LocalPath turns it into a file path and the folder of
			// that assembly is taken from it. The folder is then wrapped as a URI again, so its
			// AbsolutePath is escaped: "C:\My App\bin" becomes "C:/My%20App/bin".
			var codeBaseUrl = new Uri(Path.GetDirectoryName(new Uri(typeof (WindsorIocInstaller).Assembly.CodeBase).LocalPath));
			// Unescaping restores the plain folder, "C:/My App/bin", so that AssemblyFilter gets a
			// folder name it can open.
			var codeBasePath = Uri.UnescapeDataString(codeBaseUrl.AbsolutePath);
		    var assemblyFilter = new AssemblyFilter(codeBasePath, "*.*").FilterByName(Model.AssembliesToInspect);
            
            // Each component is named after the simple name of its class, so two classes with the
            // same name in different namespaces get the same component name.
            container.Register(
				Classes.FromAssemblyInDirectory(assemblyFilter)
					.BasedOn(typeof (NHibernate.Validator.Cfg.IMappingSource))
					.WithService.FromInterface()
					.Unless(type => type.IsGenericType)
					.Configure(comp => comp.Named(comp.Implementation.Name).LifestyleTransient()),
                Classes.FromAssemblyInDirectory(assemblyFilter)
					.BasedOn(typeof (IRepositoryFactory))
					.WithService.FromInterface()
					.Unless(type => type.IsGenericType)
					.Configure(comp => comp.Named(comp.Implementation.Name).LifestyleTransient())
			);
		}
	}
}
