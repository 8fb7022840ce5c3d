/*
 * Represents a BnkFileStatement query at a given path that has not yet been executed. It exposes
 * five related single entities as further queries, each built by combining this query's path with
 * a navigation segment through GetPath. Each related query is created on first access, cached in
 * its own field and returned again afterwards, and it uses this query's DataServiceContext. None
 * of these properties sends a request; a request is made only when a query is executed. Every
 * related-query getter first checks IsComposable and throws NotSupportedException when this query
 * cannot be extended.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Single value wrapper for Braderex.GeneralSetup.BL.BankArea.BnkFileStatement
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BnkFileStatementSingle")]
    public class BnkFileStatementSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileStatement>
    {
        /// <summary>
        /// Initialize a new BnkFileStatementSingle object.
        /// </summary>
        public BnkFileStatementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }
        /// <summary>
        /// Initialize a new BnkFileStatementSingle object.
        /// </summary>
        public BnkFileStatementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Initialize a new BnkFileStatementSingle object.
        /// </summary>
        public BnkFileStatementSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BnkFileStatement> query)
            : 
                base(query)
        {
        }
        /// <summary>
        /// Gets the query object that represents a reference to the related entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("_OpeningBalanceCurrency")]
        public CurrencySingle _OpeningBalanceCurrency
        {
            get
            {
                // The composability check runs on every access, even when a cached child query
                // already exists, so a non-composable query fails here each time.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this.__OpeningBalanceCurrency == null))
                {
                    // GetPath combines this query's path with the segment name. The string must
                    // match the service's navigation property name exactly, because it becomes
                    // part of the request path.
                    this.__OpeningBalanceCurrency = new CurrencySingle(this.Context, this.GetPath("_OpeningBalanceCurrency"));
                }
                // Later reads return this same object, so every caller shares one child query
                // instance built with the context of that first access.
                return this.__OpeningBalanceCurrency;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CurrencySingle __OpeningBalanceCurrency;
        /// <summary>
        /// Gets the query object that represents a reference to the related entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("_ClosingBalanceCurrency")]
        public CurrencySingle _ClosingBalanceCurrency
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this.__ClosingBalanceCurrency == null))
                {
                    // This is cached separately from the opening balance query, so each currency
                    // navigation gets its own query object even though both are CurrencySingle.
                    this.__ClosingBalanceCurrency = new CurrencySingle(this.Context, this.GetPath("_ClosingBalanceCurrency"));
                }
                return this.__ClosingBalanceCurrency;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CurrencySingle __ClosingBalanceCurrency;
        /// <summary>
        /// Gets the query object that represents a reference to the related entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ParentFile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFileSingle ParentFile
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ParentFile == null))
                {
                    // ParentFile uses IncomingFileSingle from the ExportImport namespace, so this
                    // navigation reaches into that model while still running through this query's
                    // context.
                    this._ParentFile = new AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFileSingle(this.Context, this.GetPath("ParentFile"));
                }
                return this._ParentFile;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.IncomingFileSingle _ParentFile;
        /// <summary>
        /// Gets the query object that represents a reference to the related entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public AccountSingle Account
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Account == null))
                {
                    // The query is created with this.Context, so executing it uses the same
                    // service root and context settings as the statement query.
                    this._Account = new AccountSingle(this.Context, this.GetPath("Account"));
                }
                return this._Account;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AccountSingle _Account;
        /// <summary>
        /// Gets the query object that represents a reference to the related entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        public CompanySingle Company
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Company == null))
                {
                    this._Company = new CompanySingle(this.Context, this.GetPath("Company"));
                }
                // Once cached, the Company query is reused for the lifetime of this object;
                // getting a separate child query takes a new BnkFileStatementSingle.
                return this._Company;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CompanySingle _Company;
    }
}
