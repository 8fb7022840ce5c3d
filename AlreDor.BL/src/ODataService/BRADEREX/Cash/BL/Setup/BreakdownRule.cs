using System;
using Microsoft.OData.Client;

namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup {
    #region Singletons
    /// <summary>
    /// There are no comments for BreakdownRuleSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BreakdownRuleSingle")]
    public class BreakdownRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BreakdownRule> {
        /// <summary>
        /// Initialize a new BreakdownRuleSingle object.
        /// </summary>
        public BreakdownRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new BreakdownRuleSingle object.
        /// </summary>
        public BreakdownRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new BreakdownRuleSingle object.
        /// </summary>
        public BreakdownRuleSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BreakdownRule> query)
            : base(query) {
        }
    }

    /// <summary>
    /// There are no comments for BudgetCodeSubstitutionRuleSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCodeSubstitutionRuleSingle")]
    public class BudgetCodeSubstitutionRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BudgetCodeSubstitutionRule> {
        /// <summary>
        /// Initialize a new BudgetCodeSubstitutionRuleSingle object.
        /// </summary>
        public BudgetCodeSubstitutionRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new BudgetCodeSubstitutionRuleSingle object.
        /// </summary>
        public BudgetCodeSubstitutionRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new BudgetCodeSubstitutionRuleSingle object.
        /// </summary>
        public BudgetCodeSubstitutionRuleSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BudgetCodeSubstitutionRule> query)
            : base(query) {
        }
        /// <summary>
        /// There are no comments for Property FlowSubcategory in the schema.
        /// </summary>

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategory")]
        public FlowSubcategorySingle FlowSubcategory {
            // Navigation from a non-composable query is refused before any path is built, so the
            // error comes up at once and not from the server.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query object is built once and cached; later reads return the same instance,
                // so changes to its options carry over.
                if ((this._FlowSubcategory == null)) {
                    this._FlowSubcategory = new FlowSubcategorySingle(this.Context, GetPath("FlowSubcategory"));
                }
                return this._FlowSubcategory;
            }
        }
        
        /// <summary>
        /// There are no comments for Property FlowCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCode")]
        public FlowCodeSingle FlowCode {
            // Same composability guard and caching as FlowSubcategory.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FlowCode == null)) {
                    this._FlowCode = new FlowCodeSingle(this.Context, GetPath("FlowCode"));
                }
                return this._FlowCode;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public Account2CashSingle Account {
            // Same composability guard and caching as FlowSubcategory.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Account == null)) {
                    this._Account = new Account2CashSingle(this.Context, GetPath("Account"));
                }
                return this._Account;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle Bank {
            // Same composability guard and caching as FlowSubcategory.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bank == null)) {
                    this._Bank = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle(this.Context, GetPath("Bank"));
                }
                return this._Bank;
            }
        }
        
        /// <summary>
        /// There are no comments for Property BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankBranch")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle BankBranch {
            // Same composability guard and caching as FlowSubcategory.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BankBranch == null)) {
                    this._BankBranch = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle(this.Context, GetPath("BankBranch"));
                }
                return this._BankBranch;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Company in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle Company {
            // Same composability guard and caching as FlowSubcategory.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Company == null)) {
                    this._Company = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle(this.Context, GetPath("Company"));
                }
                return this._Company;
            }
        }
        
        /// <summary>
        /// There are no comments for Property BudgetCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BudgetCode")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCodeSingle BudgetCode {
            // Same composability guard and caching as FlowSubcategory.
            get {
                if (!this.IsComposable) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BudgetCode == null)) {
                    this._BudgetCode = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCodeSingle(this.Context, GetPath("BudgetCode"));
                }
                return this._BudgetCode;
            }
        }
        /// <summary>
        /// There are no comments for Property FlowSubcategory in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowSubcategorySingle _FlowSubcategory;
        /// <summary>
        /// There are no comments for Property FlowCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowCodeSingle _FlowCode;
        /// <summary>
        /// There are no comments for Property Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2CashSingle _Account;
        /// <summary>
        /// There are no comments for Property Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle _Bank;
        /// <summary>
        /// There are no comments for Property BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle _BankBranch;
        /// <summary>
        /// There are no comments for Property Company in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle _Company;
        /// <summary>
        /// There are no comments for Property BudgetCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCodeSingle _BudgetCode;
    }
    #endregion
    
    #region Entities
    /// <summary>
    /// There are no comments for BreakdownRule in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BreakdownRule")]
    public class BreakdownRule : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new BreakdownRule object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        /// <returns></returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BreakdownRule CreateBreakdownRule(int ver, int ID) {
            // Only Ver and Id are required; Code and Description stay null. Unlike
            // BankContractTerm, the key here is an int, not a long.
            return new BreakdownRule {
                Ver = ver, 
                Id = ID
            };
        }
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            // Null means unset; an empty string is kept as a separate value.
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description {
            // Null means unset; an empty string is kept as a separate value.
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            // Defaults to 0 unless set through the factory or by deserialization.
            get {
                return this._Ver;
            }
            set {
                this._Ver = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id {
            // Int key named in KeyAttribute; changing it on a tracked entity changes its identity
            // in the context.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        /// <summary>
        /// There are no comments for Property Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;
    }

    #endregion

}
