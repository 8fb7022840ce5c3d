namespace AlreDor.BL.ODataService.BRADEREX.Setup
{
	/// <summary>
	/// There are no comments for Setup.RateStep in the schema.
	/// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("RateStepSingle")]
	public class RateStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<RateStep>
	{
		/// <summary>
		/// Initializes a new RateStepSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		public RateStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
			: base(context, path) {}
		
		/// <summary>
		/// Initializes a new RateStepSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		/// <param name="isComposable">Whether the query can support composed requests via this instance (for example, via <see cref="GetValueAsync()"/>).</param>
		public RateStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
			: base(context, path, isComposable) {}
		
		/// <summary>
		/// Initializes a new RateStepSingle wrapper instance based on the supplied query.
		/// </summary>
		/// <param name="query">The query descriptor to use in the new instance.</param>
		public RateStepSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<RateStep> query)
			: base(query) {}
		/// <summary>
		/// This field caches the Owner wrapper so repeated reads return the same CommissionSingle
		/// instance.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Setup.CommissionSingle _Owner;
		
		/// <summary>
		/// There are no comments for NavigationOwner in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.Setup.CommissionSingle Owner
		{
			get
			{
				// A non-composable query throws on every read, even after a wrapper was cached,
				// because this check runs first.
				if (!this.IsComposable)
				{
					throw new global::System.NotSupportedException("The previous function is not composable.");
				}
				// The wrapper is created on first access from this query's path plus Owner,
				// without sending a request.
				if ((this._Owner == null))
				{
					this._Owner = new global::AlreDor.BL.ODataService.BRADEREX.Setup.CommissionSingle(this.Context, this.GetPath("Owner"));
				}
				return this._Owner;
			}
		}
	}
}
