namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL {
    
    /// <summary>
    /// There are no comments for PhoneType in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("PhoneType")]
    public class PhoneType : global::Microsoft.OData.Client.BaseEntityType, AlreDor.BL.BraderexEntitiesProxies.IBRMEntity<short> {
        /// <summary>
        /// Create a new PhoneType object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param><param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static PhoneType CreatePhoneType(int ver, short ID) {
            // The factory takes only Ver and Id because they are the non-nullable members. Code
            // and Description remain null until they are assigned.
            PhoneType phoneType = new PhoneType();
            phoneType.Ver = ver;
            // The Id is a short here, so values outside -32768 to 32767 cannot be represented.
            // AccountBase and AccountGroup use long instead.
            phoneType.Id = ID;
            return phoneType;
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private short _Id;
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            get {
                // The service maps properties by OriginalNameAttribute, so renaming this C#
                // property is only safe while the attribute still says "Code".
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
        public short Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for CountryRegion in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CountryRegion")]
    public class CountryRegion : global::Microsoft.OData.Client.BaseEntityType, AlreDor.BL.BraderexEntitiesProxies.IBRMEntity<short> {
        /// <summary>
        /// Create a new CountryRegion object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param><param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static CountryRegion CreateCountryRegion(int ver, short ID) {
            // As with PhoneType, only Ver and Id are set. RefCurrency, Code, Description and Notes
            // start as null.
            CountryRegion countryRegion = new CountryRegion();
            countryRegion.Ver = ver;
            // Id is the key that KeyAttribute names, so it must match the record on the service
            // when this object is attached or updated.
            countryRegion.Id = ID;
            return countryRegion;
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private short _Id;
        /// <summary>
        /// This holds a loaded Currency object only. It is null unless the currency was expanded or
        /// assigned, and null does not mean that the country has no currency.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Currency _RefCurrency;
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            get {
                // The wire name comes from OriginalNameAttribute and not from the property name.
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
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public string Notes {
            get {
                return this._Notes;
            }
            set {
                this._Notes = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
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
        public short Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property RefCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("RefCurrency")]
        public Currency RefCurrency {
            get {
                // Getting this value does not start a request; it only returns whatever was
                // materialized or assigned.
                return this._RefCurrency;
            }
            set {
                this._RefCurrency = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccountBaseSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBaseSingle")]
    public class AccountBaseSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBase> {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CurrencySingle _Currency;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle _ApprovalRule;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _CreatedBy;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _ModifiedBy;
        /// <summary>
        /// Initialize a new AccountBaseSingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountBaseSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new AccountBaseSingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountBaseSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new AccountBaseSingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountBaseSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBase> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Property Currency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public CurrencySingle Currency {
            get {
                // Navigating from a non-composable query is rejected with NotSupportedException.
                // The check runs before the cache is read, so a cached CurrencySingle is never
                // returned from such an instance either.
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The CurrencySingle is made once per AccountBaseSingle and reused. Its path is
                // this query's path plus the "Currency" segment, so it always points at the
                // currency of the same account.
                if ((this._Currency == null)) {
                    this._Currency = new CurrencySingle(this.Context, this.GetPath("Currency"));
                }
                return this._Currency;
            }
        }
        /// <summary>
        /// There are no comments for Property ApprovalRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalRule")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle ApprovalRule {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The approval rule navigation is created lazily from the "ApprovalRule" segment
                // and then cached. Repeated reads give the same object, not a fresh query each
                // time.
                if ((this._ApprovalRule == null)) {
                    this._ApprovalRule = new AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle(this.Context, this.GetPath("ApprovalRule"));
                }
                return this._ApprovalRule;
            }
        }
        /// <summary>
        /// There are no comments for Property CreatedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreatedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle CreatedBy {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The same lazy caching applies here. The user single for "CreatedBy" shares this
                // instance's context, so requests made through it go through the same
                // DataServiceContext.
                if ((this._CreatedBy == null)) {
                    this._CreatedBy = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("CreatedBy"));
                }
                return this._CreatedBy;
            }
        }
        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ModifiedBy {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // This is lazily created and cached like CreatedBy, but it uses the "ModifiedBy"
                // segment. The two user navigations are separate objects even when both point at
                // one user.
                if ((this._ModifiedBy == null)) {
                    this._ModifiedBy = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("ModifiedBy"));
                }
                return this._ModifiedBy;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccountBase in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBase")]
    public class AccountBase : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new AccountBase object.
        /// </summary>
        /// <param name="isWithWarnings">Initial value of IsWithWarnings.</param><param name="creationDateTime">Initial value of CreationDateTime.</param><param name="modificationDateTime">Initial value of ModificationDateTime.</param><param name="ver">Initial value of Ver.</param><param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static AccountBase CreateAccountBase(bool isWithWarnings, global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID) {
            // Only the non-nullable properties are set here. Code, Description, Notes and the
            // navigations stay null, and ApprovalStatus and LifecycleStatus stay without a value.
            AccountBase accountBase = new AccountBase();
            accountBase.IsWithWarnings = isWithWarnings;
            // Both timestamps are DateTimeOffset, so they keep their UTC offset. The factory does
            // no check that creation comes before modification.
            accountBase.CreationDateTime = creationDateTime;
            accountBase.ModificationDateTime = modificationDateTime;
            accountBase.Ver = ver;
            accountBase.Id = ID;
            return accountBase;
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Notes;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<int> _ApprovalStatus;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<int> _LifecycleStatus;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsWithWarnings;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// The currency navigation of an account stays null unless it was loaded or set, just like
        /// the other entity-valued members of this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Currency _Currency;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRule _ApprovalRule;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User _CreatedBy;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User _ModifiedBy;
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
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
            get {
                return this._Description;
            }
            set {
                this._Description = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Notes in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Notes")]
        public string Notes {
            get {
                return this._Notes;
            }
            set {
                this._Notes = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ApprovalStatus in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalStatus")]
        public global::System.Nullable<int> ApprovalStatus {
            get {
                return this._ApprovalStatus;
            }
            set {
                this._ApprovalStatus = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LifecycleStatus in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("LifecycleStatus")]
        public global::System.Nullable<int> LifecycleStatus {
            get {
                return this._LifecycleStatus;
            }
            set {
                this._LifecycleStatus = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IsWithWarnings in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsWithWarnings")]
        public bool IsWithWarnings {
            get {
                // This is a plain bool, so a missing value is read as false and is not told apart
                // from an explicit false.
                return this._IsWithWarnings;
            }
            set {
                this._IsWithWarnings = value;
            }
        }
        /// <summary>
        /// There are no comments for Property CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime {
            get {
                // DateTimeOffset is a value type, so an unset value reads as
                // DateTimeOffset.MinValue and not as null.
                return this._CreationDateTime;
            }
            set {
                this._CreationDateTime = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime {
            get {
                return this._ModificationDateTime;
            }
            set {
                this._ModificationDateTime = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            get {
                // Ver is an int and defaults to 0 when it is never set.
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
        public long Id {
            get {
                // The key property is held as a long, and 0 is its default when it is not set.
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Currency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public Currency Currency {
            get {
                // This returns the loaded Currency entity or null. Use AccountBaseSingle.Currency
                // to build a query that fetches it.
                return this._Currency;
            }
            set {
                this._Currency = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ApprovalRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalRule")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRule ApprovalRule {
            get {
                // This returns the loaded rule or null. No request is made from here.
                return this._ApprovalRule;
            }
            set {
                this._ApprovalRule = value;
            }
        }
        /// <summary>
        /// There are no comments for Property CreatedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreatedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User CreatedBy {
            get {
                // This gives the loaded creating user or null, never a query.
                return this._CreatedBy;
            }
            set {
                this._CreatedBy = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User ModifiedBy {
            get {
                // This gives the loaded modifying user or null, never a query.
                return this._ModifiedBy;
            }
            set {
                this._ModifiedBy = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccountBaseCompanySingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBaseCompanySingle")]
    public class AccountBaseCompanySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBaseCompany> {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CompanySingle _AccOwner;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CurrencySingle _Currency;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle _ApprovalRule;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _CreatedBy;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _ModifiedBy;
        /// <summary>
        /// Initialize a new AccountBaseCompanySingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountBaseCompanySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new AccountBaseCompanySingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountBaseCompanySingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new AccountBaseCompanySingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountBaseCompanySingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AccountBaseCompany> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Property AccOwner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccOwner")]
        public CompanySingle AccOwner {
            get {
                // The composability guard comes first, so a non-composable company account query
                // throws on AccOwner even if the owner single was already built.
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The owner navigation is built once from the "AccOwner" segment and cached. It
                // exists only on the company query type, not on AccountBaseSingle.
                if ((this._AccOwner == null)) {
                    this._AccOwner = new CompanySingle(this.Context, this.GetPath("AccOwner"));
                }
                return this._AccOwner;
            }
        }
        /// <summary>
        /// There are no comments for Property Currency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public CurrencySingle Currency {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // This repeats the Currency navigation of AccountBaseSingle.
                // AccountBaseCompanySingle derives from DataServiceQuerySingle<AccountBaseCompany>
                // and not from AccountBaseSingle, so each navigation is declared again here.
                if ((this._Currency == null)) {
                    this._Currency = new CurrencySingle(this.Context, this.GetPath("Currency"));
                }
                return this._Currency;
            }
        }
        /// <summary>
        /// There are no comments for Property ApprovalRule in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalRule")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle ApprovalRule {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The approval rule query is created lazily and cached per instance, under the
                // same rule as the other navigations.
                if ((this._ApprovalRule == null)) {
                    this._ApprovalRule = new AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityApprovalProcess.EntityApprovalRuleSingle(this.Context, this.GetPath("ApprovalRule"));
                }
                return this._ApprovalRule;
            }
        }
        /// <summary>
        /// There are no comments for Property CreatedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreatedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle CreatedBy {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The CreatedBy user single is built on first access and reused afterwards.
                if ((this._CreatedBy == null)) {
                    this._CreatedBy = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("CreatedBy"));
                }
                return this._CreatedBy;
            }
        }
        /// <summary>
        /// There are no comments for Property ModifiedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModifiedBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ModifiedBy {
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The ModifiedBy user single is built on first access and reused afterwards.
                if ((this._ModifiedBy == null)) {
                    this._ModifiedBy = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(this.Context, this.GetPath("ModifiedBy"));
                }
                return this._ModifiedBy;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccountBaseCompany in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountBaseCompany")]
    public class AccountBaseCompany : AccountBase {
        /// <summary>
        /// Create a new AccountBaseCompany object.
        /// </summary>
        /// <param name="isWithWarnings">Initial value of IsWithWarnings.</param><param name="creationDateTime">Initial value of CreationDateTime.</param><param name="modificationDateTime">Initial value of ModificationDateTime.</param><param name="ver">Initial value of Ver.</param><param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static AccountBaseCompany CreateAccountBaseCompany(bool isWithWarnings, global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID) {
            // This mirrors CreateAccountBase with the same five values. AccOwner is left null, and
            // it must be set separately if the company owner matters.
            AccountBaseCompany accountBaseCompany = new AccountBaseCompany();
            accountBaseCompany.IsWithWarnings = isWithWarnings;
            accountBaseCompany.CreationDateTime = creationDateTime;
            accountBaseCompany.ModificationDateTime = modificationDateTime;
            accountBaseCompany.Ver = ver;
            accountBaseCompany.Id = ID;
            return accountBaseCompany;
        }
        /// <summary>
        /// This holds the owning Company once it has been loaded or set, and it is null otherwise.
        /// It adds to, and does not replace, the members inherited from AccountBase.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Company _AccOwner;
        /// <summary>
        /// There are no comments for Property AccOwner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccOwner")]
        public Company AccOwner {
            get {
                // This returns the loaded owner or null. AccountBaseCompanySingle.AccOwner is the
                // form that can be queried.
                return this._AccOwner;
            }
            set {
                this._AccOwner = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccountGroupSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountGroupSingle")]
    public class AccountGroupSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<AccountGroup> {
        /// <summary>
        /// The field is filled lazily by the Entities getter. It stays null until the first
        /// composable access.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<Account> _Entities;
        /// <summary>
        /// Initialize a new AccountGroupSingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountGroupSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new AccountGroupSingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountGroupSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new AccountGroupSingle object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public AccountGroupSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<AccountGroup> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Property Entities in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Entities")]
        public global::Microsoft.OData.Client.DataServiceQuery<Account> Entities {
            get {
                // Reading a navigation from a result that cannot be composed further throws
                // NotSupportedException, before anything is cached. A single built with
                // isComposable set to false therefore exposes none of its navigations.
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Entities == null)) {
                    // The query is built once from the context and the path that ends in the
                    // "Entities" segment, then cached. Later reads return the same
                    // DataServiceQuery object, so any query options composed onto it stay tied to
                    // that one instance.
                    this._Entities = this.Context.CreateQuery<Account>(GetPath("Entities"));
                }
                return this._Entities;
            }
        }
    }
    /// <summary>
    /// There are no comments for AccountGroup in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("AccountGroup")]
    public class AccountGroup : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new AccountGroup object.
        /// </summary>
        /// <param name="ver">Initial value of Ver.</param><param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static AccountGroup CreateAccountGroup(int ver, long ID) {
            // Ver and the long Id are set here. The Entities collection is already an empty
            // collection because of its field initializer.
            AccountGroup accountGroup = new AccountGroup();
            accountGroup.Ver = ver;
            accountGroup.Id = ID;
            return accountGroup;
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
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
        public long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Entities in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Entities")]
        public global::System.Collections.ObjectModel.Collection<Account> Entities {
            get {
                // This returns the live collection, so callers that add or remove items change
                // this group's member list directly. Setting it to null is possible, and later
                // reads then return null.
                return this._Entities;
            }
            set {
                this._Entities = value;
            }
        }
        /// <summary>
        /// The collection starts empty rather than null. Code can add accounts to Entities without
        /// a null check, and a group that is built locally has zero members until some are added.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<Account> _Entities = new global::System.Collections.ObjectModel.Collection<Account>();
    }
}
#pragma warning restore 1591
