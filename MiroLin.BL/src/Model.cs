using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Castle.Core.Internal;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MiroLin.Tools;

namespace MiroLin.BL
{
	/// <summary>
	/// Builds the application container: the installers and types of the inspected assemblies (those that
	/// AssembliesToInspect accepts in the folder of this assembly), then the registrations collected from the
	/// installers by AddAllTypesRegistrator and, last, the generalized (open generic fallback) ones.
	/// </summary>
	public static class Model
	{
		private static readonly List<Action<FromDescriptor>> _allTypesRegistrators = new List<Action<FromDescriptor>>();
		private static readonly List<IRegistration> _generalizedRegistrations = new List<IRegistration>();

		public static Predicate<AssemblyName> AssembliesToInspect { get; set; } = _ => true;

		/// <summary>Types of an inspected assembly; types marked NotInspectType are left out.</summary>
		public static Func<Assembly, IEnumerable<Type>> AssemblyTypesToInspect { get; set; } =
			a => a.GetTypes().Except(NotInspectAssemblyTypesAttribute.GetNotInspectedTypes(a));

		public static string AppDomainForLoggs { get; set; }
		public static string AppIdentfierForLoggs { get; set; }

		public static bool IsInitialized { get; private set; }

		public static IWindsorContainer Components { get; private set; }

		public static Predicate<AssemblyName> CreateFilterBasedOnNameParts(string nameParts) =>
			Utils.CreateFilterBasedOnPredicate(nameParts, _ => true);

		public static IEnumerable<Assembly> GetAssembliesToInspect()
		{
			var dir = Uri.UnescapeDataString(new Uri(Path.GetDirectoryName(new Uri(typeof(Model).Assembly.CodeBase).LocalPath)).AbsolutePath);
			return ((IAssemblyProvider)new AssemblyFilter(dir, "*.*").FilterByName(AssembliesToInspect)).GetAssemblies();
		}

		public static IEnumerable<Type> GetAssemblyTypesToInspectDef(Func<Type, bool> filter) =>
			GetAssembliesToInspect().SelectMany(AssemblyTypesToInspect).Where(filter);

		public static void ProcessFilteredInspectedAssemblyTypes(Func<Type, bool> filter, Action<Type> process)
		{
			foreach (var t in GetAssemblyTypesToInspectDef(filter).ToList())
				process(t);
		}

		public static void AddAllTypesRegistrator(Action<FromDescriptor> registrator) => _allTypesRegistrators.Add(registrator);

		public static void AddGeneralizedTypeRegistration(IRegistration registration) => _generalizedRegistrations.Add(registration);

		public static ComponentRegistration<TService> PerUsageOperationLifestyle<TService>(this ComponentRegistration<TService> reg) where TService : class
		{
			LifeStyleConfigurer.Instance.PerUsageOperationLifestyle(reg);
			return reg;
		}

		public static ComponentRegistration<TService> PerUsageSesionLifestyle<TService>(this ComponentRegistration<TService> reg) where TService : class
		{
			LifeStyleConfigurer.Instance.PerUsageSesionLifestyle(reg);
			return reg;
		}

		/// <summary>
		/// Creates the container; the installers of MiroLin.BL run first, the others in the order of their
		/// assemblies' dependencies.
		/// </summary>
		public static void InitializeContainer()
		{
			_allTypesRegistrators.Clear();
			_generalizedRegistrations.Clear();
			var assemblies = GetAssembliesToInspect().ToList();
			var types = assemblies.SelectMany(AssemblyTypesToInspect).ToList();
			var container = new WindsorContainer();
			Components = container;
			container.Install(new WindsorIocInstaller(), new NhibWindsorIocInstaller());
			var names = assemblies.Select(a => a.GetName().Name).ToList();
			var installers = types
				.Where(t => typeof(IWindsorInstaller).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition
					&& t.GetConstructor(Type.EmptyTypes) != null && t != typeof(WindsorIocInstaller) && t != typeof(NhibWindsorIocInstaller))
				.OrderBy(t => t.Assembly.GetReferencedAssemblies().Count(r => names.Contains(r.Name)))
				.Select(t => (IWindsorInstaller)Activator.CreateInstance(t))
				.ToArray();
			container.Install(installers);
			foreach (var registrator in _allTypesRegistrators)
			{
				var from = Classes.From(types);
				registrator(from);
				container.Register(from);
			}
			container.Register(_generalizedRegistrations.ToArray());
			IsInitialized = true;
		}
	}

	/// <summary>
	/// Lifestyles for per-operation and per-session components; each program sets its own before
	/// Model.InitializeContainer.
	/// </summary>
	public static class LifeStyleConfigurer
	{
		public static ILifeStyleConfigurer Instance { get; set; }
	}

	/// <summary>One operation and one session per thread (tests, tools).</summary>
	public class ThreadLifeStyleConfigurer : ILifeStyleConfigurer
	{
		public void PerUsageOperationLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class => reg.LifestylePerThread();
		public void PerUsageSesionLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class => reg.LifestylePerThread();
	}

	/// <summary>One operation per container scope, one session per thread (services without web sessions).</summary>
	public class ScopedLifeStyleConfigurer : ILifeStyleConfigurer
	{
		public void PerUsageOperationLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class => reg.LifestyleScoped();
		public void PerUsageSesionLifestyle<TService>(ComponentRegistration<TService> reg) where TService : class => reg.LifestylePerThread();
	}
}
