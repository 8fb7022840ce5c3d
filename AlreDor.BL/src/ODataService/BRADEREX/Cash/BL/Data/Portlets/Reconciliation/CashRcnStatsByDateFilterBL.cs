/*
 * Client-side entity type CashRcnStatsByDateFilter for Microsoft.OData.Client, keyed on Id,
 * together with extension methods that turn an entity-set query into a single-entity wrapper by
 * key. The entity carries scalar settings (DateStep, DateFilterType, DefaultView, LayoutId,
 * IsDefault, Ver and several strings), selection collections of companies, banks, branches, BTCs,
 * users and accounts that each start empty, and a single Profile reference.
 * CreateCashRcnStatsByDateFilter takes seven values and assigns them in one step, leaving the rest
 * at their defaults. The ByKey overloads cover the CashRcnResultStatsFilter and
 * CashRcnStatsByDateFilter sets. The long overloads build a one-entry key dictionary named Id and
 * then follow the same key-path steps as the dictionary overloads.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    
    /// <summary>
    /// There are no comments for BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnStatsByDateFilter")]
    public class CashRcnStatsByDateFilter : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        /// <param name="dateStep">Initial value of DateStep.</param>
        /// <param name="dateFilterType">Initial value of DateFilterType.</param>
        /// <param name="defaultView">Initial value of DefaultView.</param>
        /// <param name="layoutId">Initial value of LayoutId.</param>
        /// <param name="isDefault">Initial value of IsDefault.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static CashRcnStatsByDateFilter CreateCashRcnStatsByDateFilter(global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.DateStep dateStep, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.RcnStatsDateFilterType dateFilterType, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType defaultView, long layoutId, bool isDefault, int ver, long ID) {
            // Builds the entity from exactly the seven values given; DateFrom, DateTo, Code,
            // EntityPath, EntityPathSuffix, EntityName and Profile remain null, and each
            // collection remains empty.
            CashRcnStatsByDateFilter cashRcnStatsByDateFilter = new CashRcnStatsByDateFilter();
            // These assignments go through the public setters, which only store values, so their
            // order has no effect.
            cashRcnStatsByDateFilter.DateStep = dateStep;
            cashRcnStatsByDateFilter.DateFilterType = dateFilterType;
            cashRcnStatsByDateFilter.DefaultView = defaultView;
            // LayoutId and Ver are taken as given, so a 0 passed here is stored as 0 with no
            // check.
            cashRcnStatsByDateFilter.LayoutId = layoutId;
            cashRcnStatsByDateFilter.IsDefault = isDefault;
            cashRcnStatsByDateFilter.Ver = ver;
            // Id is the KeyAttribute key, and the ByKey overloads below address this type by the
            // same Id name.
            cashRcnStatsByDateFilter.Id = ID;
            return cashRcnStatsByDateFilter;
        }
        /// <summary>
        /// There are no comments for DateStep in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateStep")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.DateStep DateStep {
            // DateStep is stored as given; this class does not relate it to DateFrom, DateTo or
            // DateFilterType.
            get {
                return this._DateStep;
            }
            set {
                this._DateStep = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.DateStep _DateStep;
        
        /// <summary>
        /// There are no comments for DateFrom in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateFrom")]
        public string DateFrom {
            // DateFrom is kept as a string, not a DateTime, so no parsing or format check happens
            // here; its initial value is null, and any text, including an empty string, is
            // accepted.
            get {
                return this._DateFrom;
            }
            set {
                this._DateFrom = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _DateFrom;
        
        /// <summary>
        /// There are no comments for DateTo in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateTo")]
        public string DateTo {
            // DateTo is also plain text, and nothing in this class compares it with DateFrom or
            // orders the two values.
            get {
                return this._DateTo;
            }
            set {
                this._DateTo = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _DateTo;
        
        /// <summary>
        /// There are no comments for DateFilterType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateFilterType")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.RcnStatsDateFilterType DateFilterType {
            // DateFilterType holds an RcnStatsDateFilterType value set through the factory or this
            // setter, with no further logic attached.
            get {
                return this._DateFilterType;
            }
            set {
                this._DateFilterType = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.RcnStatsDateFilterType _DateFilterType;
        
        /// <summary>
        /// There are no comments for DefaultView in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DefaultView")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType DefaultView {
            // DefaultView holds a DefaultViewType value and is one of the seven factory arguments.
            get {
                return this._DefaultView;
            }
            set {
                this._DefaultView = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType _DefaultView;
        
        /// <summary>
        /// There are no comments for LayoutId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("LayoutId")]
        public long LayoutId {
            // LayoutId is a plain long; this class holds only the number, not an object it refers
            // to.
            get {
                return this._LayoutId;
            }
            set {
                this._LayoutId = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _LayoutId;
        
        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            // Code is optional text that the factory leaves null.
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        
        /// <summary>
        /// There are no comments for IsDefault in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDefault")]
        public bool IsDefault {
            // IsDefault is a flag on this one entity; nothing in this class coordinates it across
            // filters, so several instances can hold true at once.
            get {
                return this._IsDefault;
            }
            set {
                this._IsDefault = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsDefault;
        
        /// <summary>
        /// There are no comments for EntityPath in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPath")]
        public string EntityPath {
            // EntityPath, EntityPathSuffix and EntityName are independent strings; none is derived
            // from another here, so each must be set on its own.
            get {
                return this._EntityPath;
            }
            set {
                this._EntityPath = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityPath;
        
        /// <summary>
        /// There are no comments for EntityPathSuffix in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPathSuffix")]
        public string EntityPathSuffix {
            // EntityPathSuffix starts null, and no code in this class appends it to EntityPath.
            get {
                return this._EntityPathSuffix;
            }
            set {
                this._EntityPathSuffix = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityPathSuffix;
        
        /// <summary>
        /// There are no comments for EntityName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityName")]
        public string EntityName {
            get {
                return this._EntityName;
            }
            set {
                this._EntityName = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityName;
        
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            // Ver is an int supplied to the factory; the setter stores it without incrementing or
            // comparing it.
            get {
                return this._Ver;
            }
            set {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Id is the declared key; its default of 0 applies when the entity is created with new
            // instead of through the factory.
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
        /// There are no comments for Companies in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Companies")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> Companies {
            // Companies is a Collection of Company items; the getter returns the live collection,
            // so callers add or remove items on it directly.
            get {
                return this._Companies;
            }
            set {
                this._Companies = value;
            }
        }
        /// <summary>
        /// Starts empty so a fresh filter can be filled without first assigning a collection;
        /// Banks, Branches, BTCs, Users and Accounts are initialized the same way.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> _Companies = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company>();
        
        /// <summary>
        /// There are no comments for Banks in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Banks")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> Banks {
            // Banks, Branches and BTCs are separate lists, and nothing here checks that a listed
            // branch belongs to a listed bank.
            get {
                return this._Banks;
            }
            set {
                this._Banks = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> _Banks = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank>();
        
        /// <summary>
        /// There are no comments for Branches in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Branches")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch> Branches {
            get {
                return this._Branches;
            }
            set {
                this._Branches = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch> _Branches = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch>();
        
        /// <summary>
        /// There are no comments for BTCs in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BTCs")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementType> BTCs {
            // BTCs holds BnkStatementType items under the service name BTCs, as mapped by
            // OriginalNameAttribute.
            get {
                return this._BTCs;
            }
            set {
                this._BTCs = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementType> _BTCs = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BnkStatementType>();
        
        /// <summary>
        /// There are no comments for Users in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Users")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> Users {
            // Users is a list of User objects; assigning null through the setter makes the getter
            // return null.
            get {
                return this._Users;
            }
            set {
                this._Users = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User> _Users = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User>();
        
        /// <summary>
        /// There are no comments for Accounts in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> Accounts {
            // Accounts is a list of Account2Cash items, the same type that the identification rule
            // references singly.
            get {
                return this._Accounts;
            }
            set {
                this._Accounts = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> _Accounts = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash>();
        
        /// <summary>
        /// There are no comments for Profile in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile Profile {
            // Profile is a single UserProfile reference rather than a collection, and is null
            // until assigned or materialized.
            get {
                return this._Profile;
            }
            set {
                this._Profile = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile _Profile;
    }
    
    /// <summary>
    /// Class containing all extension methods
    /// </summary>
    public static class ExtensionMethods {
        /// <summary>
        /// There are no comments for BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilter in the schema.
        /// </summary>
        /// <returns>Wrapper to query a single entity directly by its key.</returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilter> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            // Wraps the caller's key dictionary in three steps: Serializer.GetKeyString formats
            // the key values for the context, GetKeyPath appends them to the set's path, and the
            // result becomes a CashRcnResultStatsFilterSingle on the same context. The dictionary
            // entries must name the entity's key properties.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilter in the schema.
        /// </summary>
        /// <returns>Wrapper to query a single entity directly by its key.</returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilter> source, long id) {
            // Builds a one-entry key so callers can pass a bare long; for id 42 the dictionary is
            // {Id: 42}, and the resulting path ends in the set name followed by (42).
            global::System.Collections.Generic.Dictionary<string, object> key = new global::System.Collections.Generic.Dictionary<string, object>();
            // The entry name must be Id, the key name this overload assumes for
            // CashRcnResultStatsFilter; the dictionary is new, so Add cannot meet a duplicate.
            key.Add("Id", id);
            // Uses the same path construction as the dictionary overload above; no request is sent
            // until the returned wrapper is executed, for example through GetValue.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnResultStatsFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, key)));
        }
        
        /// <summary>
        /// There are no comments for BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter in the schema.
        /// </summary>
        /// <returns>Wrapper to query a single entity directly by its key.</returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            // Dictionary form for CashRcnStatsByDateFilter, whose entries should name its
            // KeyAttribute key, Id.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter in the schema.
        /// </summary>
        /// <returns>Wrapper to query a single entity directly by its key.</returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilter> source, long id) {
            // For id 7 this builds {Id: 7}, which gives a key segment (7) after the set's path,
            // addressed by a CashRcnStatsByDateFilterSingle.
            global::System.Collections.Generic.Dictionary<string, object> key = new global::System.Collections.Generic.Dictionary<string, object>();
            key.Add("Id", id);
            // The wrapper shares source.Context, so the entity it later loads belongs to the same
            // context as the source query.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation.CashRcnStatsByDateFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, key)));
        }
    }
}
