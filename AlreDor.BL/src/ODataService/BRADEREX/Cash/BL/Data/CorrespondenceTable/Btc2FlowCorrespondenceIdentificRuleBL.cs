/*
 * Client-side types for Btc2FlowCorrespondenceIdentificRule entities over Microsoft.OData.Client.
 * Btc2FlowCorrespondenceIdentificRuleSingle wraps the path of one rule and exposes five
 * single-valued navigations: Account, BankBranch, Bank, Country and Correspondence. Each
 * navigation getter appends its own segment to that path and returns a matching single-entity
 * wrapper on the same context, created on first read and cached per wrapper instance.
 * Btc2FlowCorrespondenceIdentificRule is the rule entity keyed on Id, holding the related entities
 * as plain references that are null until set or loaded. Because Correspondence returns a
 * Btc2FlowCorrespondenceSingle, a caller can chain from a rule to its correspondence and on to
 * that correspondence's Correspondences rows.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable {
    
    /// <summary>
    /// There are no comments for Btc2FlowCorrespondenceIdentificRuleSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("Btc2FlowCorrespondenceIdentificRuleSingle")]
    public class Btc2FlowCorrespondenceIdentificRuleSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule> {
        /// <summary>
        /// Initialize a new Btc2FlowCorrespondenceIdentificRuleSingle object.
        /// </summary>
        public Btc2FlowCorrespondenceIdentificRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new Btc2FlowCorrespondenceIdentificRuleSingle object.
        /// </summary>
        public Btc2FlowCorrespondenceIdentificRuleSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new Btc2FlowCorrespondenceIdentificRuleSingle object from an existing single-entity query.
        /// </summary>
        public Btc2FlowCorrespondenceIdentificRuleSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle Account {
            // Returns a wrapper addressing the rule's Account, so a rule path ending in (3)
            // becomes one ending in (3)/Account; the Account2CashSingle is built with the shared
            // context, and nothing in this getter issues a request.
            get {
                // Non-composable wrappers reject navigation with NotSupportedException; because
                // this check precedes the null check, no Account wrapper is ever cached on such an
                // instance.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The first access creates and stores the wrapper and later accesses return that
                // same instance, so its path is fixed from this wrapper's path at the time of the
                // first read.
                if ((this._Account == null)) {
                    this._Account = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle(base.Context, GetPath("Account"));
                }
                return this._Account;
            }
        }
        /// <summary>
        /// Per-instance cache for Account; separate rule wrappers each build and keep their own.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2CashSingle _Account;
        
        /// <summary>
        /// There are no comments for BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankBranch")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle BankBranch {
            // Follows the same lazy pattern as Account, but uses the segment BankBranch and
            // returns a BankBranchSingle from the GeneralSetup namespace.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BankBranch == null)) {
                    // GetPath joins this wrapper's path with the segment name. That name comes
                    // from the string literal rather than the property name, so it must match the
                    // service's navigation name exactly.
                    this._BankBranch = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle(base.Context, GetPath("BankBranch"));
                }
                return this._BankBranch;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle _BankBranch;
        
        /// <summary>
        /// There are no comments for Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle Bank {
            // Navigation to the rule's Bank: it throws NotSupportedException on a non-composable
            // wrapper and otherwise returns the cached BankSingle for the Bank segment.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bank == null)) {
                    this._Bank = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle(base.Context, GetPath("Bank"));
                }
                return this._Bank;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle _Bank;
        
        /// <summary>
        /// There are no comments for Country in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Country")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle Country {
            // Navigation to Country, built and cached the same way; each of the five navigation
            // getters keeps its own field, so reading one never creates the others.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Country == null)) {
                    this._Country = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle(base.Context, GetPath("Country"));
                }
                return this._Country;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CountrySingle _Country;
        
        /// <summary>
        /// There are no comments for Correspondence in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correspondence")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceSingle Correspondence {
            // Navigation to the rule's Correspondence, returning a Btc2FlowCorrespondenceSingle
            // whose own Correspondences getter can extend the path once more, ending in
            // Correspondence/Correspondences.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Correspondence == null)) {
                    // Passing base.Context keeps the navigated wrapper on the same
                    // DataServiceContext, so entities it later loads belong to the same context as
                    // this wrapper's.
                    this._Correspondence = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceSingle(base.Context, GetPath("Correspondence"));
                }
                return this._Correspondence;
            }
        }
        /// <summary>
        /// Cache for Correspondence; like the other four navigation fields, it is assigned only
        /// inside its getter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceSingle _Correspondence;
    }
    
    /// <summary>
    /// There are no comments for BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondenceIdentificRule in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Btc2FlowCorrespondenceIdentificRule")]
    public class Btc2FlowCorrespondenceIdentificRule : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static Btc2FlowCorrespondenceIdentificRule CreateBtc2FlowCorrespondenceIdentificRule(long ID) {
            // Factory that sets only the key; all five navigation references start null.
            Btc2FlowCorrespondenceIdentificRule btc2FlowCorrespondenceIdentificRule = new Btc2FlowCorrespondenceIdentificRule();
            btc2FlowCorrespondenceIdentificRule.Id = ID;
            return btc2FlowCorrespondenceIdentificRule;
        }
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Id is the only key property named in KeyAttribute; the getter and setter do no
            // validation, so zero or negative values are stored as given.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// There are no comments for Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash Account {
            // Related Account2Cash held as a plain reference; the setter only assigns the field
            // and raises no change notification.
            get {
                return this._Account;
            }
            set {
                this._Account = value;
            }
        }
        /// <summary>
        /// Null until assigned, or until the rule is materialized with this navigation expanded.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _Account;
        
        /// <summary>
        /// There are no comments for BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankBranch")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch BankBranch {
            // BankBranch reference, stored as given; null is allowed and is the initial value.
            get {
                return this._BankBranch;
            }
            set {
                this._BankBranch = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch _BankBranch;
        
        /// <summary>
        /// There are no comments for Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank Bank {
            // This Bank reference is independent of BankBranch here: nothing in this class checks
            // that a branch belongs to the bank it is paired with.
            get {
                return this._Bank;
            }
            set {
                this._Bank = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank _Bank;
        
        /// <summary>
        /// There are no comments for Country in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Country")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country Country {
            // Country reference with the same plain get/set behaviour and a null default.
            get {
                return this._Country;
            }
            set {
                this._Country = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country _Country;
        
        /// <summary>
        /// There are no comments for Correspondence in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Correspondence")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence Correspondence {
            // Reference to the Btc2FlowCorrespondence this rule points to; that entity's
            // Correspondences collection holds row objects, not rules, so setting this does not
            // add the rule anywhere on the other side.
            get {
                return this._Correspondence;
            }
            set {
                this._Correspondence = value;
            }
        }
        /// <summary>
        /// Null by default; it is assigned only through the setter or by materialization.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CorrespondenceTable.Btc2FlowCorrespondence _Correspondence;
    }
}
