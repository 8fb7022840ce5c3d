/*
 * Collects an assembly and every assembly reachable through its references into one set, walking
 * the reference graph depth-first. References that fail to load are left out instead of stopping
 * the walk.
 */
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace MiroLin.Tools.ExtensionClasses
{
	public static class AssemblyExtentions
	{
		public static IEnumerable<Assembly> GetReferencesAssemblies(this Assembly a)
		{
			var list = new HashSet<Assembly>();
			a.FillReferencesAssemblies(list);
			return list;
		}

		public static void FillReferencesAssemblies(this Assembly asmbl, HashSet<Assembly> referencedAssemblies)
		{
			if (asmbl == null)
			{
				throw new ArgumentNullException(nameof(asmbl));
			}

			if (referencedAssemblies == null)
			{
				throw new ArgumentNullException(nameof(referencedAssemblies));
			}

			// The assembly is added before its references are visited, so a reference cycle ends
			// here rather than recursing forever.
			referencedAssemblies.Add(asmbl);

			AssemblyName[] assemblies = asmbl.GetReferencedAssemblies();

			// The filter and ToArray run before any recursion, so this list reflects the set as it
			// stood when this assembly's references were read.
			foreach (Assembly asm in assemblies.Select(Load).Where(asm => asm != null && !referencedAssemblies.Contains(asm)).ToArray())
			{
				FillReferencesAssemblies(asm, referencedAssemblies);
			}
		}

		[DebuggerStepThrough]
		private static Assembly Load(AssemblyName name)
		{
			try
			{
				return Assembly.Load(name);
			}
			catch
			{
				// Any load failure becomes null, which the caller's Where clause drops.
				return null;
			}
		}
	}
}
