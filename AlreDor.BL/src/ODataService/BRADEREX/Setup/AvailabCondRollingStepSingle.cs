namespace AlreDor.BL.ODataService.BRADEREX.Setup
{
	/// <summary>
	/// There are no comments for Setup.AvailabCondRollingStep in the schema.
	/// </summary>
	[global::Microsoft.OData.Client.OriginalNameAttribute("AvailabCondRollingStepSingle")]
	public class AvailabCondRollingStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AvailabCondRollingStep>
	{
		/// <summary>
		/// Initializes a new AvailabCondRollingStepSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		public AvailabCondRollingStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
			: base(context, path) {}
		
		/// <summary>
		/// Initializes a new AvailabCondRollingStepSingle wrapper instance based on the supplied resource path.
		/// </summary>
		/// <param name="context">The context to use to execute the query.</param>
		/// <param name="path">Resource path for the query.</param>
		/// <param name="isComposable">Whether the query can support composed requests via this instance (for example, via <see cref="GetValueAsync()"/>).</param>
		public AvailabCondRollingStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
			: base(context, path, isComposable) {}
		
		/// <summary>
		/// Initializes a new AvailabCondRollingStepSingle wrapper instance based on the supplied query.
		/// </summary>
		/// <param name="query">The query descriptor to use in the new instance.</param>
		public AvailabCondRollingStepSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AvailabCondRollingStep> query)
			: base(query) {}
		/// <summary>
		/// This field caches the Owner wrapper so that repeated reads return the same
		/// AvailabilityConditionSingle.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		private global::AlreDor.BL.ODataService.BRADEREX.Setup.AvailabilityConditionSingle _Owner;
		
		/// <summary>
		/// There are no comments for NavigationOwner in the schema.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
		[global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
		public global::AlreDor.BL.ODataService.BRADEREX.Setup.AvailabilityConditionSingle Owner
		{
			get
			{
				// Navigation cannot be composed on a non-composable query. The check runs on every
				// read, before the cache is consulted.
				if (!this.IsComposable)
				{
					throw new global::System.NotSupportedException("The previous function is not composable.");
				}
				// The wrapper is built lazily from GetPath("Owner") and issues no request until it
				// is executed.
				if ((this._Owner == null))
				{
					this._Owner = new global::AlreDor.BL.ODataService.BRADEREX.Setup.AvailabilityConditionSingle(this.Context, this.GetPath("Owner"));
				}
				return this._Owner;
			}
		}
	}
}
