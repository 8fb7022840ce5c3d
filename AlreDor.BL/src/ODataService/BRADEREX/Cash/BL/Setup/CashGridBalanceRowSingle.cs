namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// There are no comments for Setup.CashGridBalanceRow in the schema.
	/// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("CashGridBalanceRowSingle")]
	public class CashGridBalanceRowSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridBalanceRow>
	{
		/// <summary>
		/// Initializes a new CashGridBalanceRowSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		public CashGridBalanceRowSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
			: base(context, path) {}
		
		/// <summary>
		/// Initializes a new CashGridBalanceRowSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		/// <param name="isComposable">Whether the query can support composed requests via this instance (for example, via <see cref="GetValueAsync()"/>).</param>
		public CashGridBalanceRowSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
			: base(context, path, isComposable) {}
		
		/// <summary>
		/// Initializes a new CashGridBalanceRowSingle wrapper instance based on the supplied query.
		/// </summary>
		/// <param name="query">The query descriptor to use in the new instance.</param>
		public CashGridBalanceRowSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridBalanceRow> query)
			: base(query) {}
		/// <summary>
		/// This field caches the Owner wrapper so repeated reads share one CashGridStructureSingle
		/// instance.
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
				// The composability check precedes the cache lookup, so a non-composable query
				// throws even after Owner was built before.
				if (!this.IsComposable)
				{
					throw new global::System.NotSupportedException("The previous function is not composable.");
				}
				// The wrapper is created on first read from this query's path plus Owner, and no
				// request is sent until it is executed.
				if ((this._Owner == null))
				{
					this._Owner = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CashGridStructureSingle(this.Context, this.GetPath("Owner"));
				}
				return this._Owner;
			}
		}
	}
}
