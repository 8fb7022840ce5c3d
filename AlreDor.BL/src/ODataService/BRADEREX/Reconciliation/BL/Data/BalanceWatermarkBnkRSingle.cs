namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// There are no comments for BalanceWatermarkBnkRSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BalanceWatermarkBnkRSingle")]
    public class BalanceWatermarkBnkRSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BalanceWatermarkBnkR>
    {
        /// <summary>
        /// Initialize a new BalanceWatermarkBnkRSingle object.
        /// </summary>
        public BalanceWatermarkBnkRSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) { }
        
        /// <summary>
        /// Initialize a new BalanceWatermarkBnkRSingle object.
        /// </summary>
        public BalanceWatermarkBnkRSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) { }
        
        /// <summary>
        /// Initialize a new BalanceWatermarkBnkRSingle object.
        /// </summary>
        public BalanceWatermarkBnkRSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BalanceWatermarkBnkR> query)
            : base(query) { }

        /// <summary>
        /// There are no comments for Acc in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Acc")]
        public AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle Acc
        {
            // The navigation is created lazily, and the same instance is returned on every later
            // read.
            get
            {
                // Navigating from a non-composable query would produce a path the service rejects,
                // so this throws first.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Acc == null))
                {
                    // The path is extended with the Acc segment and shares this query's context,
                    // so requests made through it go through the same client.
                    this._Acc = new AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle(this.Context, this.GetPath("Acc"));
                }
                return this._Acc;
            }
        }
        
        /// <summary>
        /// This field caches the Acc navigation query. It is null until Acc is first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2RecSingle _Acc;
    }
}
