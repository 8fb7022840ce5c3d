using MiroLin.Web.Modularity;

namespace BRADEREX.Reconciliation.Web.Modularity
{
	/// <summary>
	/// Engine for precompiled views from module Reconciliation.
	/// </summary>
	public class ReconPrecompiledViewEngine : BasePrecompiledViewEngine
	{
		/// <inheritdoc />
		public ReconPrecompiledViewEngine(params BasePrecompiledViewEngine[] types) 
			: base(typeof(ReconPrecompiledViewEngine), types)
		{
		}
	}
}
