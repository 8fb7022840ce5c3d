/*
 * Builds this module's view engines. The factory lists YodaViewEngine as its dependency, merges
 * engines through base helpers, and wraps the merged arrays in the two engine classes declared
 * below.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.UI;

namespace ALRIMEX.Batigest.Web.Modularity
{
	public class ViewEngineFactory : ViewEngineFactoryAbstract
	{
		protected override Type[] DependencyTypes
		{
			get
			{
				return new[] { typeof(YodaViewEngine) };
			}
		}
		public override IViewEngine GetViewEngine()
		{
			return new BatigestViewEngine(UnionAndGetViewEngines().ToArray());
		}
		public override IViewEngine GetPrecompiledViewEngine()
		{
			return new BatigestPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
		}
	}
	public class BatigestViewEngine : BaseViewEngine
	{
		public BatigestViewEngine(BaseViewEngine[] engines)
			: base(engines)
		{
			
		}
		
	}
	public class BatigestPrecompiledViewEngine : BasePrecompiledViewEngine
	{
		/// <summary>
		/// Passes its own type to the base together with the engines. Called with no arguments, the
		/// params array is empty rather than null.
		/// </summary>
		public BatigestPrecompiledViewEngine(params BasePrecompiledViewEngine[] typess)
			: base(typeof (BatigestPrecompiledViewEngine), typess)
		{

		}
	}
}
