using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.UI;
using BRADEREX.GeneralSetup.Web.Modularity;
using MiroLin.Web.Modularity;

namespace BRADEREX.Reconciliation.Web.Modularity
{
	/// <summary>
	/// Repository for view engines (runtime-compilator and precompiler). 
	/// </summary>
	public class ViewEngineFactory : ViewEngineFactoryAbstract
	{
		/// <summary>
		/// Gets an array of types that are dependencies
		/// </summary>
		protected override Type[] DependencyTypes => new[]
		{
			typeof(YodaViewEngine),
			typeof(CommonPrecompiledViewEngine)
		};

		/// <summary>
		/// Returns a mobile or runtime compilation engine.
		/// </summary>
		/// <returns>Mobile or runtime compilation engine.</returns>
		public override IViewEngine GetViewEngine()
		{
			// Wraps the runtime engines of the modules in DependencyTypes so their views can be
			// found from this area.
			return new ReconViewEngine(UnionAndGetViewEngines().ToArray());
		}

		/// <summary>
		/// Returns a mobile or precompilation engine.
		/// </summary>
		/// <returns>Mobile or precompilation engine.</returns>
		public override IViewEngine GetPrecompiledViewEngine()
		{
			// Same union as above for precompiled views; keep both lists in step so both modes
			// resolve the same views.
			return new ReconPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
		}
	}
}
