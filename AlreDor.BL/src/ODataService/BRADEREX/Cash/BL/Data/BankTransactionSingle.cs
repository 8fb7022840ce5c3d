/*
 * Builds OData query objects that reach entities and collections related to one bank transaction,
 * without sending any request. Each navigation property first checks that the current query is
 * composable and throws NotSupportedException if it is not. On the first read it then creates a
 * query whose path is this query's path extended by one segment, and stores it in a private field.
 * Later reads return that same stored query object. All eight properties share this pattern. The
 * only difference is that Results yields a collection query from the context, while the other
 * seven yield single-entity wrappers.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Represents the address of exactly one BankTransaction rather than its data; values come back
    /// only when the query is executed through the base class, for example with GetValue.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BankTransactionSingle")]
    public class BankTransactionSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransaction>
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _Account;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCodeSingle _FlowCode;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle _BTC;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _CntrvCurrency;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _TrnCurrency;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk> _Results;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _ModifiedBy;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementEntryDetailsSingle _BnkFileEntryDetails;
        /// <summary>
        /// The path is relative to the context's service root; composability is left to the base
        /// constructor's default.
        /// </summary>
        public BankTransactionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        /// <summary>
        /// Passing false for isComposable makes every navigation property below throw, so such an
        /// instance can only be executed, never extended.
        /// </summary>
        public BankTransactionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        /// <summary>
        /// Wraps an existing single-entity query so the typed navigation properties become
        /// available on it.
        /// </summary>
        public BankTransactionSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.BankTransaction> query) : 
                base(query)
        {
        }
        #pragma warning disable 1591

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle Account
        {
            get
            {
                // The check runs before the cache lookup, so a non-composable instance never fills
                // any cache field and throws on every read.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Account == null))
                {
                    // GetPath appends the Account segment to this query's path, and the new
                    // wrapper shares this query's context, so both track results in the same
                    // context.
                    this._Account = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(this.Context, this.GetPath("Account"));
                }
                return this._Account;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCode")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCodeSingle FlowCode
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FlowCode == null))
                {
                    // Same lazy pattern as Account; once built, the FlowCode query is reused and
                    // is not rebuilt if the context changes.
                    this._FlowCode = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.FlowCodeSingle(this.Context, this.GetPath("FlowCode"));
                }
                return this._FlowCode;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BTC")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle BTC
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BTC == null))
                {
                    // The segment passed to GetPath must match the service's navigation name,
                    // which the attribute above gives as BTC.
                    this._BTC = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementTypeSingle(this.Context, this.GetPath("BTC"));
                }
                return this._BTC;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CntrvCurrency")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle CntrvCurrency
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._CntrvCurrency == null))
                {
                    // Building the wrapper sends no request; the counter-value currency is fetched
                    // only when the returned query is executed.
                    this._CntrvCurrency = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, this.GetPath("CntrvCurrency"));
                }
                return this._CntrvCurrency;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnCurrency")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle TrnCurrency
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TrnCurrency == null))
                {
                    // Built from the TrnCurrency segment, so it addresses a different related
                    // entity from the CntrvCurrency query even though the type is the same.
                    this._TrnCurrency = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, this.GetPath("TrnCurrency"));
                }
                return this._TrnCurrency;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Results")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk> Results
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Results == null))
                {
                    // CreateQuery gives a collection query rooted at this transaction's Results
                    // path. LINQ operators and AddQueryOption return new query objects, so
                    // filtering one caller's copy leaves this cached query unchanged for later
                    // callers.
                    this._Results = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.RcnBnkFlow2Bnk>(this.GetPath("Results"));
                }
                return this._Results;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ModifiedBy
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ModifiedBy == null))
                {
                    // The related user wrapper comes from another namespace but is built on the
                    // same context and the extended path, like the other navigations.
                    this._ModifiedBy = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("ModifiedBy"));
                }
                return this._ModifiedBy;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BnkFileEntryDetails")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementEntryDetailsSingle BnkFileEntryDetails
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BnkFileEntryDetails == null))
                {
                    // Last of the navigations; like the others, it is created at most once per
                    // BankTransactionSingle instance and only while the query is composable.
                    this._BnkFileEntryDetails = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BnkFileStatementEntryDetailsSingle(this.Context, this.GetPath("BnkFileEntryDetails"));
                }
                return this._BnkFileEntryDetails;
            }
        }
    }
}
