namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// There are no comments for Setup.CashGridAccountsGrouping in the schema.
	/// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("CashGridAccountsGroupingSingle")]
	public class CashGridAccountsGroupingSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridAccountsGrouping>
	{
		/// <summary>
		/// Initializes a new CashGridAccountsGroupingSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		public CashGridAccountsGroupingSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
			: base(context, path) {}
		
		/// <summary>
		/// Initializes a new CashGridAccountsGroupingSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		/// <param name="isComposable">Whether the query can support composed requests via this instance (for example, via <see cref="GetValueAsync()"/>).</param>
		public CashGridAccountsGroupingSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
			: base(context, path, isComposable) {}
		
		/// <summary>
		/// Initializes a new CashGridAccountsGroupingSingle wrapper instance based on the supplied query.
		/// </summary>
		/// <param name="query">The query descriptor to use in the new instance.</param>
		public CashGridAccountsGroupingSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridAccountsGrouping> query)
			: base(query) {}
		/// <summary>
		/// This field caches the Owner wrapper so that every read after the first returns the same
		/// CashGridStructureSingle.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructureSingle _Owner;
		
		/// <summary>
		/// There are no comments for NavigationOwner in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructureSingle Owner
		{
			get
			{
				// A non-composable query cannot have a navigation segment appended. The check runs
				// before the cache lookup, so it always throws in that case.
				if (!this.IsComposable)
				{
					throw new global::System.NotSupportedException("The previous function is not composable.");
				}
				// The wrapper is built lazily from GetPath("Owner"), which extends the current
				// path. Nothing is fetched until the wrapper is executed.
				if ((this._Owner == null))
				{
					this._Owner = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructureSingle(this.Context, this.GetPath("Owner"));
				}
				return this._Owner;
			}
		}
	}
}
