/*
 * Represents a query that resolves to at most one BillingStatementGroup, and lets callers move
 * from it to related entities without sending a request. The ParentFile getter appends its segment
 * to this query's path and caches the resulting query object, so later reads return the same
 * instance. The three constructors pass the context, path, composability flag or an existing query
 * straight to the DataServiceQuerySingle base. The composability they set decides whether the
 * getter may build a path at all.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// There are no comments for BillingStatementGroupSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementGroupSingle")]
    public partial class BillingStatementGroupSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementGroup>
    {
        #region Navigation Properties
        /// <summary>
        /// There are no comments for ParentFile in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ParentFile")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFileSingle ParentFile
        {
            get
            {
                // A query that is not composable cannot take further segments, so navigation fails
                // at once with NotSupportedException instead of building a longer path.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Built on first access only. Later reads reuse the cached object, whose path is
                // fixed from this query's path at that moment.
                if ((this._ParentFile == null))
                {
                    // GetPath appends the ParentFile segment, so a query at path P yields one at
                    // P/ParentFile. Nothing is fetched until that new query runs.
                    this._ParentFile = new AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFileSingle(this.Context, this.GetPath("ParentFile"));
                }
                return this._ParentFile;
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Cache for ParentFile; null until the property is first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFileSingle _ParentFile;
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new 'BillingStatementGroupSingle' object.
        /// </summary>
        public BillingStatementGroupSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initializes a new 'BillingStatementGroupSingle' object.
        /// </summary>
        public BillingStatementGroupSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initializes a new 'BillingStatementGroupSingle' object.
        /// </summary>
        public BillingStatementGroupSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementGroup> query) : 
                base(query)
        {
        }
        #endregion
    }
}
