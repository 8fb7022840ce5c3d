/*
 * Builds queries that start at one BillingStatementService and lead to its related
 * TaxIdentification collection or to its BillingStatement, without contacting the service until a
 * built query runs. Both getters refuse to build when IsComposable is false. Otherwise each
 * creates its target on first use from GetPath and caches it in a field for later reads.
 * TaxIdentification yields a DataServiceQuery that can cover many entities, while BillingStatement
 * yields a BillingStatementSingle that can be navigated further in the same way. The constructors
 * hand the context, path, composability flag or an existing query to the base unchanged.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// There are no comments for BillingStatementServiceSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementServiceSingle")]
    public partial class BillingStatementServiceSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementService>
    {
        #region Navigation Properties
        /// <summary>
        /// There are no comments for TaxIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TaxIdentification")]
        public global::Microsoft.OData.Client.DataServiceQuery<BillingStatementServiceTaxIdentification> TaxIdentification
        {
            // A non-composable query throws here before any query object is built or cached.
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TaxIdentification == null))
                {
                    // CreateQuery turns this query's path P into a collection query over
                    // P/TaxIdentification. It can be filtered further, and enumerating it is what
                    // sends the request.
                    this._TaxIdentification = this.Context.CreateQuery<BillingStatementServiceTaxIdentification>(this.GetPath("TaxIdentification"));
                }
                return this._TaxIdentification;
            }
        }
        
        /// <summary>
        /// Cache for the collection query; null until TaxIdentification is first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<BillingStatementServiceTaxIdentification> _TaxIdentification;
        
        /// <summary>
        /// There are no comments for BillingStatement in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatement")]
        public BillingStatementSingle BillingStatement
        {
            // Same guard as TaxIdentification: no path is extended from a query that is not
            // composable.
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BillingStatement == null))
                {
                    // Wraps P/BillingStatement in a BillingStatementSingle so callers can keep
                    // navigating. The two-argument constructor is used, so this query's
                    // composability flag is not passed on.
                    this._BillingStatement = new BillingStatementSingle(this.Context, this.GetPath("BillingStatement"));
                }
                return this._BillingStatement;
            }
        }
        
        /// <summary>
        /// Cache for BillingStatement; later reads return this same object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BillingStatementSingle _BillingStatement;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new 'BillingStatementServiceSingle' object.
        /// </summary>
        public BillingStatementServiceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new 'BillingStatementServiceSingle' object.
        /// </summary>
        public BillingStatementServiceSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new 'BillingStatementServiceSingle' object.
        /// </summary>
        public BillingStatementServiceSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementService> query) : 
                base(query)
        {
        }
        #endregion
    }
}
