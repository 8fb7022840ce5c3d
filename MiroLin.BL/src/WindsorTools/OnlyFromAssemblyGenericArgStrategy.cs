/*
 * A Windsor generic-service strategy that limits open-generic components to closed services
 * belonging to a chosen set of assemblies. GetModuleAssemblyNames builds that set from an assembly
 * and those of its references that share its leading name part. The array is then passed to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Castle.Core;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Handlers;
using Castle.MicroKernel.Resolvers;

namespace MiroLin.BL.WindsorTools
{
	public class OnlyFromAssemblyGenericArgStrategy : IGenericServiceStrategy
	{
		private readonly string[] _currentModuleAssemblyNames;
		protected OnlyFromAssemblyGenericArgStrategy() { }

		public OnlyFromAssemblyGenericArgStrategy(string[] assemblyNames)
		{
			_currentModuleAssemblyNames = assemblyNames;
		}

		public bool Supports(Type service, ComponentModel component)
		{
			if (service == null) throw new ArgumentNullException("service");
			var serviceAssebmlyName = service.Assembly.FullName;
			// Only the first generic argument is looked at; a service with no generic arguments
			// makes the indexer throw.
			var argumentAssemblyName = service.GetGenericArguments()[0].Assembly.FullName;
			for (int i = 0; i < _currentModuleAssemblyNames.Length; i++)
			{
				string asmName = _currentModuleAssemblyNames[i];
				// Names are compared in full with ordinal comparison, including version, culture
				// and public key token. A match on either the service's assembly or the argument's
				// assembly accepts the service.
				if (string.CompareOrdinal(serviceAssebmlyName, asmName) != 0 && string.CompareOrdinal(argumentAssemblyName, asmName) != 0) continue;
				return true;
			}
			return false;
		}



		public static string[] GetModuleAssemblyNames(Assembly assembly)
		{
			if (assembly == null) throw new ArgumentNullException("assembly");
			var assemblyName = assembly.GetName().Name;
			// The prefix is the name up to its first dot: "MiroLin.BL" gives "MiroLin". A name
			// without a dot makes IndexOf return -1, and Substring then throws.
			string assemblySimpleName = assemblyName.Substring(0, assemblyName.IndexOf(".", StringComparison.InvariantCulture));
			string assemblySelfName = assembly.FullName;
			// The assembly itself always comes first in the list, even though its references are
			// filtered.
			var assembliesList = new List<string> { assemblySelfName };
			var refAssemblies = assembly.GetReferencedAssemblies();
			foreach (var refAsm in refAssemblies)
                if (refAsm.Name.IndexOf(assemblySimpleName, StringComparison.InvariantCulture) == 0) assembliesList.Add(refAsm.FullName);

			return assembliesList.ToArray();
		}
	}
}
