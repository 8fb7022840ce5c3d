using MiroLin.Web.Modularity;

namespace BRADEREX.Reconciliation.Web.Modularity
{
	/// <summary>
	/// Engine for run-time compiled views from module Reconciliation.
	/// </summary>
	public class ReconViewEngine : BaseViewEngine
	{
		/// <summary>
		/// Initializes a new instance of a type 
		/// <see cref="ReconViewEngine"/>.
		/// </summary>
		/// <param name="engines">Host engines.</param>
		public ReconViewEngine (BaseViewEngine[] engines) : base(engines)
		{
		}
	}
}
