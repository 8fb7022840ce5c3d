/*
 * Builds composite view engines for this module. The factory declares YodaViewEngine as a
 * dependency, and each Get method takes the engines gathered by the base class's Union methods,
 * copies them into an array and wraps them in a matching Common engine type.
 */
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.UI;
using System;
using System.Linq;
using System.Web.Mvc;

namespace BRADEREX.GeneralSetup.Web.Modularity {
	public class ViewEngineFactory : ViewEngineFactoryAbstract {
		protected override Type[] DependencyTypes => new[] { typeof(YodaViewEngine) };
		public override IViewEngine GetViewEngine() => new CommonViewEngine(UnionAndGetViewEngines().ToArray());

		public override IViewEngine GetPrecompiledViewEngine() => new CommonPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
	}

	public class CommonViewEngine : BaseViewEngine {
		public CommonViewEngine(BaseViewEngine[] engines) : base(engines) { }
	}
	public class CommonPrecompiledViewEngine : BasePrecompiledViewEngine {
		/// <summary>
		/// Passes its own type to the base alongside the wrapped precompiled engines.
		/// </summary>
		public CommonPrecompiledViewEngine(params BasePrecompiledViewEngine[] typess) : base(typeof(CommonPrecompiledViewEngine), typess) { }
	}
}
