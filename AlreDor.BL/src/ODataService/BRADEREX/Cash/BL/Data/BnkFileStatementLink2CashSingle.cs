/*
 * Extends a query for one bank file statement link with typed navigation properties, so callers
 * can address its Run, its ImportErrors collection or its Master statement without writing paths
 * by hand. Each getter rejects a non-composable query, then builds its target query once from this
 * query's path plus one segment, caches it in a field and returns the cached object afterwards.
 * Nothing is fetched until a returned query is executed.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data
{
    [global::Microsoft.OData.Client.OriginalNameAttribute("BnkFileStatementLink2CashSingle")]
    public class BnkFileStatementLink2CashSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash>
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OperationRegistrySingle _Run;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError> _ImportErrors;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementSingle _Master;
        /// <summary>
        /// Creates a composable query by default, so the navigation properties below can extend it.
        /// </summary>
        public BnkFileStatementLink2CashSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// With isComposable set to false, only the query itself can be executed; every navigation
        /// getter throws.
        /// </summary>
        public BnkFileStatementLink2CashSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        public BnkFileStatementLink2CashSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2Cash> query) : 
                base(query)
        {
        }
        #pragma warning disable 1591

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Run")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OperationRegistrySingle Run
        {
            get
            {
                // Checked first on every read, so a non-composable instance never caches any
                // navigation.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Run == null))
                {
                    // Shares this query's context, so an entity fetched through Run is tracked
                    // together with anything fetched through this query.
                    this._Run = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OperationRegistrySingle(this.Context, this.GetPath("Run"));
                }
                return this._Run;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ImportErrors")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError> ImportErrors
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ImportErrors == null))
                {
                    // Returns a collection query for the link's import errors, which callers can
                    // filter or expand further; those operators return new queries and leave the
                    // cached one unchanged.
                    this._ImportErrors = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BnkFileStatementLink2CashImportError>(this.GetPath("ImportErrors"));
                }
                return this._ImportErrors;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Master")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementSingle Master
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Master == null))
                {
                    // Navigates from the link back to its Master statement as a single-entity
                    // query built on the same context.
                    this._Master = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementSingle(this.Context, this.GetPath("Master"));
                }
                return this._Master;
            }
        }
    }
}
