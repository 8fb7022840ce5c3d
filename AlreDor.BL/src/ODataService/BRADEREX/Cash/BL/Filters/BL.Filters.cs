/*
 * Client-side OData model of one automatic balancing filter record, and a pair of helpers that
 * address a single such record on the service by its key. The class holds the filter's settings as
 * plain values and its related records as navigation properties. Every property is a bare wrapper
 * over a private field, with no validation or change tracking, and collection fields start as
 * empty lists. The static factory fills the non-nullable values in one call. ByKey takes a
 * DataServiceQuery over the entity set plus a key and returns an AutomaticBalancingFilterSingle
 * bound to the same context, so a caller first obtains the set query, then narrows it with ByKey.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters
{
    /// <summary>
    /// There are no comments for Microsoft.OData.Service.Generated.AutomaticBalancingFilter in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("AutomaticBalancingFilter")]
    public class AutomaticBalancingFilter : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new AutomaticBalancingFilter object.
        /// </summary>
        /// <param name="dateType">Initial value of the DateType property.</param>
        /// <param name="status">Initial value of the Status property.</param>
        /// <param name="createInterco">Initial value of the CreateInterco property.</param>
        /// <param name="defaultView">Initial value of the DefaultView property.</param>
        /// <param name="layoutId">Initial value of the LayoutId property.</param>
        /// <param name="isDefault">Initial value of the IsDefault property.</param>
        /// <param name="ver">Initial value of the Ver property.</param>
        /// <param name="ID">Initial value of the ID property.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static AutomaticBalancingFilter CreateAutomaticBalancingFilter(global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW.CashDateType dateType, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus status, bool createInterco, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType defaultView, long layoutId, bool isDefault, int ver, long ID)
        {
            // Starting from the parameterless constructor means anything not passed in keeps its
            // field default: strings and single related records are null, and the navigation
            // collections and Statuses are the empty lists their initializers create.
            AutomaticBalancingFilter automaticBalancingFilter = new AutomaticBalancingFilter();
            // The factory takes only the values that can't be null. FromDateFormula,
            // ToDateFormula, Code, EntityPath, EntityPathSuffix and EntityName stay null here and
            // must be assigned afterwards if the caller needs them.
            automaticBalancingFilter.DateType = dateType;
            automaticBalancingFilter.Status = status;
            automaticBalancingFilter.CreateInterco = createInterco;
            automaticBalancingFilter.DefaultView = defaultView;
            // LayoutId is a bare number. Nothing in this class ties it to a loaded layout record
            // or checks that one exists.
            automaticBalancingFilter.LayoutId = layoutId;
            automaticBalancingFilter.IsDefault = isDefault;
            automaticBalancingFilter.Ver = ver;
            // The parameter named ID is stored in Id, the property named by the Key attribute on
            // the class, so this is the value that ByKey later looks the record up by.
            automaticBalancingFilter.Id = ID;
            // The object is returned detached. The factory never touches a DataServiceContext, so
            // adding it to one for tracking or insert is up to the caller.
            return automaticBalancingFilter;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for FromDateFormula in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FromDateFormula")]
        public string FromDateFormula
        {
            // Returns the stored text unchanged; no parsing or checking of the formula happens on
            // the client side.
            get
            {
                return this._FromDateFormula;
            }
            // The setter only assigns the field and notifies nothing, so a caller that wants the
            // change sent to the service must report it to the context itself, for example through
            // UpdateObject.
            set
            {
                this._FromDateFormula = value;
            }
        }
        /// <summary>
        /// Backing field for FromDateFormula; null until set, since the factory doesn't fill it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _FromDateFormula;
    
        /// <summary>
        /// There are no comments for ToDateFormula in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ToDateFormula")]
        public string ToDateFormula
        {
            // Read independently of FromDateFormula; nothing here checks that the two formulas
            // describe an ordered range.
            get
            {
                return this._ToDateFormula;
            }
            set
            {
                this._ToDateFormula = value;
            }
        }
        /// <summary>
        /// Backing field for ToDateFormula; null until assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ToDateFormula;
    
        /// <summary>
        /// There are no comments for Statuses in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Statuses")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus> Statuses
        {
            // Returns the same list instance each time, so items added through this getter change
            // the entity's own list directly.
            get
            {
                return this._Statuses;
            }
            // The setter accepts any list, including null, after which the getter returns null and
            // callers that add items would fail.
            set
            {
                this._Statuses = value;
            }
        }
        /// <summary>
        /// Starts as an empty list, so a fresh entity has zero statuses rather than a null list. It
        /// is separate from the single Status property, and setting one never changes the other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus> _Statuses = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus>();
    
        /// <summary>
        /// There are no comments for DateType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateType")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW.CashDateType DateType
        {
            // Holds whatever CashDateType value was last assigned, with no range check on the
            // enum.
            get
            {
                return this._DateType;
            }
            set
            {
                this._DateType = value;
            }
        }
        /// <summary>
        /// Value-type field, so an entity built with new rather than the factory holds the enum's
        /// zero value until DateType is set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CPW.CashDateType _DateType;
    
        /// <summary>
        /// There are no comments for Status in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Status")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus Status
        {
            // One status value kept alongside the Statuses list; the two are stored in separate
            // fields.
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }
        /// <summary>
        /// Backing field for Status; a value type, so it is never null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus _Status;
    
        /// <summary>
        /// There are no comments for CreateInterco in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreateInterco")]
        public bool CreateInterco
        {
            // Plain flag; no other member of this class reads it.
            get
            {
                return this._CreateInterco;
            }
            set
            {
                this._CreateInterco = value;
            }
        }
        /// <summary>
        /// Defaults to false when the entity is created without the factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _CreateInterco;
    
        /// <summary>
        /// There are no comments for DefaultView in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DefaultView")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType DefaultView
        {
            // Enum value from another namespace's DefaultViewType, stored as given.
            get
            {
                return this._DefaultView;
            }
            set
            {
                this._DefaultView = value;
            }
        }
        /// <summary>
        /// Backing field for DefaultView; holds the enum's zero value until assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType _DefaultView;
    
        /// <summary>
        /// There are no comments for LayoutId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("LayoutId")]
        public long LayoutId
        {
            // Plain number as assigned; zero is a valid stored value here, and nothing in this
            // class treats it specially.
            get
            {
                return this._LayoutId;
            }
            set
            {
                this._LayoutId = value;
            }
        }
        /// <summary>
        /// Backing field for LayoutId; defaults to zero.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _LayoutId;
    
        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            // Optional text not covered by the factory, so it stays null unless set.
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        /// <summary>
        /// Backing field for Code.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
    
        /// <summary>
        /// There are no comments for IsDefault in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDefault")]
        public bool IsDefault
        {
            // Plain flag; nothing here stops several filter records from all having it set to
            // true.
            get
            {
                return this._IsDefault;
            }
            set
            {
                this._IsDefault = value;
            }
        }
        /// <summary>
        /// Backing field for IsDefault; false by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsDefault;
    
        /// <summary>
        /// There are no comments for EntityPath in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPath")]
        public string EntityPath
        {
            // Stored independently of EntityPathSuffix and EntityName; this class never joins or
            // checks them together.
            get
            {
                return this._EntityPath;
            }
            set
            {
                this._EntityPath = value;
            }
        }
        /// <summary>
        /// Backing field for EntityPath; null by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityPath;
    
        /// <summary>
        /// There are no comments for EntityPathSuffix in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPathSuffix")]
        public string EntityPathSuffix
        {
            // Read and written on its own, with no link to EntityPath in this code.
            get
            {
                return this._EntityPathSuffix;
            }
            set
            {
                this._EntityPathSuffix = value;
            }
        }
        /// <summary>
        /// Backing field for EntityPathSuffix.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityPathSuffix;
    
        /// <summary>
        /// There are no comments for EntityName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityName")]
        public string EntityName
        {
            // Plain text, null until assigned.
            get
            {
                return this._EntityName;
            }
            set
            {
                this._EntityName = value;
            }
        }
        /// <summary>
        /// Backing field for EntityName.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityName;
    
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Int value passed through unchanged; nothing in this class increments or compares it.
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        /// <summary>
        /// Backing field for Ver; zero by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
    
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // The key property named in the class's Key attribute; ByKey builds its key dictionary
            // under the same name, Id.
            get
            {
                return this._Id;
            }
            // Assigns the key without checks, so a zero or duplicate Id is accepted on the client.
            set
            {
                this._Id = value;
            }
        }
        /// <summary>
        /// Backing field for Id; zero when the entity is made with new.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
    
        #endregion
        #region Complex Properties
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Accounts in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> Accounts
        {
            // Related accounts collection. Because it starts empty, an empty list can't by itself
            // tell apart related records that were not loaded from a filter that truly has none.
            get
            {
                return this._Accounts;
            }
            // Replacing the list swaps the whole instance; nothing here copies or merges the old
            // items.
            set
            {
                this._Accounts = value;
            }
        }
        /// <summary>
        /// Initialised to an empty list so callers can add accounts without a null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash> _Accounts = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash>();
    
        /// <summary>
        /// There are no comments for Banks in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Banks")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> Banks
        {
            // Related banks, as a list returned by reference; adding here changes the entity's own
            // list.
            get
            {
                return this._Banks;
            }
            set
            {
                this._Banks = value;
            }
        }
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank> _Banks = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank>();
    
        /// <summary>
        /// There are no comments for Companies in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Companies")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> Companies
        {
            // Related companies, kept as a list the caller can add to in place.
            get
            {
                return this._Companies;
            }
            set
            {
                this._Companies = value;
            }
        }
        /// <summary>
        /// Empty list at creation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company> _Companies = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company>();
    
        /// <summary>
        /// There are no comments for BankAccPools in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankAccPools")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankAccountsPool> BankAccPools
        {
            // Related bank account pools; the getter returns the stored instance as-is.
            get
            {
                return this._BankAccPools;
            }
            set
            {
                this._BankAccPools = value;
            }
        }
        /// <summary>
        /// Initialised empty, like the other navigation collections in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankAccountsPool> _BankAccPools = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.BankAccountsPool>();
    
        /// <summary>
        /// There are no comments for Currency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency Currency
        {
            // Single related currency. Unlike the collections it has no initializer, so it is null
            // until assigned or loaded.
            get
            {
                return this._Currency;
            }
            set
            {
                this._Currency = value;
            }
        }
        /// <summary>
        /// Backing field for Currency; null by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _Currency;
    
        /// <summary>
        /// There are no comments for TransactionType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TransactionType")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType TransactionType
        {
            // Single related transaction type; null until set.
            get
            {
                return this._TransactionType;
            }
            set
            {
                this._TransactionType = value;
            }
        }
        /// <summary>
        /// Backing field for TransactionType.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Transaction.CashTransactionType _TransactionType;
    
        /// <summary>
        /// There are no comments for Profile in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile Profile
        {
            // Single related user profile, null until assigned; the class never reads it.
            get
            {
                return this._Profile;
            }
            set
            {
                this._Profile = value;
            }
        }
        /// <summary>
        /// Backing field for Profile; null by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile _Profile;
    
        #endregion
    }
    /// <summary>
    /// No summary is available for the Microsoft.OData.Service.Generated.AutomaticBalancingFilter type.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// There are no comments for property ByKey in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.AutomaticBalancingFilterSingle.
        /// </returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilter> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The dictionary's keys must match the entity's key property names, here just Id. The
            // key text built from them is joined onto the source query's path, and the result
            // reuses source.Context, so it runs against the same service and context as the set
            // query.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for property ByKey in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.AutomaticBalancingFilterSingle.
        /// </returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilterSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilter> source, long id)
        {
            // Wraps the single long key under the name Id. For example, id 42 becomes a one-entry
            // dictionary {"Id", 42}, which is then formatted the same way as in the dictionary
            // overload.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>() { {"Id", id}};
            // From here on it matches the dictionary overload: the key text is added to the
            // source's path, and the single-entity query is built on the same context.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Filters.AutomaticBalancingFilterSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
    }
}
