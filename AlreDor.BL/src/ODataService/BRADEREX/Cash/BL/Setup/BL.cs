/*
 * Declares OData client types for Commission, ZBASetting, CashRcnRuleElement and CashGridRow
 * records. There are two kinds. The entity classes hold one record's values. The *Single query
 * classes address one record on the service by path and navigate from it to related records. A
 * query class is built from a DataServiceContext and a path. Each of its navigation properties
 * extends that path by one segment and caches the resulting query in a private field, so later
 * reads return the same instance. Entity classes are keyed on Id through KeyAttribute, and each
 * has a Create factory that sets its non-nullable members. OriginalNameAttribute ties each type
 * and member to its schema name, so renaming a C# member alone does not change what is serialized.
 */
using AlreDor.BL.ODataService.BRADEREX.Setup;
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// There are no comments for CommissionSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int32)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CommissionSingle")]
    public class CommissionSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<Commission>
    {
        /// <summary>
        /// Cache for the Currency navigation query. It stays null until the Currency getter first
        /// runs on a composable query, and from then on it holds the one instance that the getter
        /// hands back.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _Currency;

        /// <summary>
        /// Cache for the AmountSteps collection query over RateStep. It is filled lazily by its
        /// getter and is never reset, so the same DataServiceQuery instance is shared by every
        /// caller of AmountSteps on this object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<RateStep> _AmountSteps;

        /// <summary>
        /// Lazily filled cache for the FixedSteps collection query. It follows the same create-once
        /// pattern as the other navigation fields of this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<FixedStep> _FixedSteps;

        /// <summary>
        /// Lazily filled cache for the UnitSteps collection query. It is bound to this object's
        /// context and path at the moment it is created.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<UnitStep> _UnitSteps;

        /// <summary>
        /// Cache for the FlowSubcategory single-record query. FlowSubcategorySingle is not
        /// qualified here, so it resolves through this namespace or the imported Setup namespace.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowSubcategorySingle _FlowSubcategory;

        /// <summary>
        /// Builds a query for the record at the given path on the given context. Composability is
        /// left to the base class, and the navigation getters below check it.
        /// </summary>
        public CommissionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Lets the caller state whether the path can be extended. If isComposable is false, every
        /// navigation getter on this instance throws NotSupportedException instead of building a
        /// child query.
        /// </summary>
        public CommissionSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing single-record query for Commission, so that a query obtained elsewhere
        /// gains this class's typed navigation properties.
        /// </summary>
        public CommissionSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<Commission> query) : 
                base(query)
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle Currency
        {
            get
            {
                // The check runs on every read and before the cache lookup, so a non-composable
                // query throws even where the cache could otherwise have answered. Appending a
                // segment to a path that cannot be extended would yield a request the service
                // cannot resolve.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The child query is created once and reused. Repeated reads of Currency on the
                // same object compare equal by reference, and any options added to the returned
                // query persist for later callers.
                if ((this._Currency == null))
                {
                    // The segment is added to this query's own path. For example, a query
                    // addressing Commissions(5) yields a child query on Commissions(5)/Currency,
                    // which shares the same context.
                    this._Currency = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, this.GetPath("Currency"));
                }
                return this._Currency;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AmountSteps")]
        public global::Microsoft.OData.Client.DataServiceQuery<RateStep> AmountSteps
        {
            get
            {
                // Same composability guard as the other navigation getters. A query that cannot be
                // extended must not hand out a child collection query.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The collection query is built on first access only. Nothing is sent to the
                // service at this point, because a DataServiceQuery runs only when it is
                // enumerated or executed.
                if ((this._AmountSteps == null))
                {
                    // CreateQuery binds the RateStep element type to the extended path. Filters or
                    // expands composed on the returned query build on AmountSteps beneath this
                    // record.
                    this._AmountSteps = this.Context.CreateQuery<RateStep>(this.GetPath("AmountSteps"));
                }
                return this._AmountSteps;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FixedSteps")]
        public global::Microsoft.OData.Client.DataServiceQuery<FixedStep> FixedSteps
        {
            get
            {
                // Rejects navigation from a non-composable query before any FixedSteps query is
                // created or returned from the cache.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FixedSteps == null))
                {
                    // Creates the FixedSteps collection query beneath this record's path and
                    // stores it, so later reads skip CreateQuery.
                    this._FixedSteps = this.Context.CreateQuery<FixedStep>(this.GetPath("FixedSteps"));
                }
                return this._FixedSteps;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("UnitSteps")]
        public global::Microsoft.OData.Client.DataServiceQuery<UnitStep> UnitSteps
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    // Throws for non-composable queries, matching the other navigation getters of
                    // this class.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UnitSteps == null))
                {
                    // Creates the UnitSteps collection query beneath this record's path on first
                    // access and stores it in the cache.
                    this._UnitSteps = this.Context.CreateQuery<UnitStep>(this.GetPath("UnitSteps"));
                }
                return this._UnitSteps;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategory")]
        public FlowSubcategorySingle FlowSubcategory
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Lazily builds the FlowSubcategory query once. A null field means it has not been
                // requested yet, not that the record has no subcategory.
                if ((this._FlowSubcategory == null))
                {
                    // The navigation target is one record, so a FlowSubcategorySingle is
                    // constructed directly rather than going through CreateQuery.
                    this._FlowSubcategory = new FlowSubcategorySingle(this.Context, this.GetPath("FlowSubcategory"));
                }
                return this._FlowSubcategory;
            }
        }
    }

    /// <summary>
    /// There are no comments for Commission in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int32)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("Commission")]
    public class Commission : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Backing field for Code. It is a string, so it stays null until set, and CreateCommission
        /// does not set it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        /// <summary>
        /// Holds the AccountFeeAnalysis value. CreateCommission takes it as a required argument,
        /// together with the other value-type members.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AccountFeeAnalysis _AccFee;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CommissionFeeType _Fees;

        /// <summary>
        /// Holds the CalculationTypeEnum value for amounts. As an enum field it defaults to the
        /// member numbered zero when a Commission is built with new rather than through the
        /// factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CalculationTypeEnum _AmountCalcType;

        /// <summary>
        /// Integer Ver value. It is required by CreateCommission and defaults to 0 when the factory
        /// is bypassed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// Key of the entity, declared through KeyAttribute("Id") on the class and mapped to
        /// Edm.Int32. The context uses it to identify this record.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        /// <summary>
        /// Reference to the related Currency entity. It is null unless it is set explicitly or
        /// filled in when the query that produced this object expanded it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _Currency;

        /// <summary>
        /// Starts as an empty collection rather than null, so callers can add RateStep items or
        /// enumerate without a null check on a freshly built Commission.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<RateStep> _AmountSteps = new global::System.Collections.ObjectModel.Collection<RateStep>();

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<FixedStep> _FixedSteps = new global::System.Collections.ObjectModel.Collection<FixedStep>();

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<UnitStep> _UnitSteps = new global::System.Collections.ObjectModel.Collection<UnitStep>();

        /// <summary>
        /// Reference to the related FlowSubcategory entity. It stays null unless it is assigned or
        /// expanded.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowSubcategory _FlowSubcategory;

        /// <summary>
        /// Factory that fills every member whose type cannot be null, plus the key. Strings,
        /// Currency and FlowSubcategory are left null, and the step collections keep their empty
        /// initial values.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static Commission CreateCommission(AccountFeeAnalysis accFee, CommissionFeeType fees, CalculationTypeEnum amountCalcType, int ver, int ID)
        {
            // Uses the parameterless constructor, so the step collections already exist before any
            // property is assigned.
            Commission commission = new Commission();
            commission.AccFee = accFee;
            commission.Fees = fees;
            commission.AmountCalcType = amountCalcType;
            commission.Ver = ver;
            // The uppercase ID parameter is written to the Id key property. For example,
            // CreateCommission(a, f, c, 1, 42) yields a Commission whose Id is 42 and whose Ver is
            // 1.
            commission.Id = ID;
            return commission;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                // The setter only stores the value. It does no validation and raises no change
                // notification, so tracking changes for the service is left to the context.
                this._Code = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccFee")]
        public AccountFeeAnalysis AccFee
        {
            get
            {
                return this._AccFee;
            }
            set
            {
                // Assigns AccFee without checks. Any AccountFeeAnalysis value, including one
                // outside the enum's named members, is stored as given.
                this._AccFee = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Fees")]
        public CommissionFeeType Fees
        {
            get
            {
                return this._Fees;
            }
            set
            {
                this._Fees = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AmountCalcType")]
        public CalculationTypeEnum AmountCalcType
        {
            get
            {
                return this._AmountCalcType;
            }
            set
            {
                this._AmountCalcType = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                // Stores the version number as given. No comparison or increment happens here.
                this._Ver = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Changing Id changes the key that identifies this entity. Doing so after the
                // context has started tracking the object leaves the object and the stored key out
                // of step.
                this._Id = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency Currency
        {
            get
            {
                return this._Currency;
            }
            set
            {
                this._Currency = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AmountSteps")]
        public global::System.Collections.ObjectModel.Collection<RateStep> AmountSteps
        {
            get
            {
                // Returns the live collection, not a copy. Items added or removed through this
                // reference change this Commission's AmountSteps directly.
                return this._AmountSteps;
            }
            set
            {
                // The setter replaces the whole collection and accepts null. After it is set to
                // null, callers that enumerate AmountSteps without a null check would throw.
                this._AmountSteps = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FixedSteps")]
        public global::System.Collections.ObjectModel.Collection<FixedStep> FixedSteps
        {
            get
            {
                return this._FixedSteps;
            }
            set
            {
                this._FixedSteps = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("UnitSteps")]
        public global::System.Collections.ObjectModel.Collection<UnitStep> UnitSteps
        {
            get
            {
                return this._UnitSteps;
            }
            set
            {
                // Replaces the UnitSteps collection as a whole. The previous collection object is
                // no longer referenced by this entity.
                this._UnitSteps = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategory")]
        public FlowSubcategory FlowSubcategory
        {
            get
            {
                return this._FlowSubcategory;
            }
            set
            {
                // Sets the FlowSubcategory reference. Assigning null clears the reference only on
                // this object.
                this._FlowSubcategory = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for ZBASettingSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int32)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ZBASettingSingle")]
    public class ZBASettingSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<ZBASetting>
    {
        /// <summary>
        /// Cache for the CptAccount navigation query. It is created on first composable access and
        /// reused after that.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2CashSingle _CptAccount;

        /// <summary>
        /// Cache for the IntercoPairs collection query. Its element type, IntercoChartLinkPair,
        /// lives in the Intercompany namespace, so it is written fully qualified.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLinkPair> _IntercoPairs;

        /// <summary>
        /// Cache for the Owner single-record query, which targets a BankAccountsPool.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankAccountsPoolSingle _Owner;

        /// <summary>
        /// Builds a query on the ZBASetting record at the given path. The navigation getters then
        /// append segments to that path.
        /// </summary>
        public ZBASettingSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Passing false for isComposable makes CptAccount, IntercoPairs and Owner throw
        /// NotSupportedException when read.
        /// </summary>
        public ZBASettingSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing ZBASetting single-record query in this typed class.
        /// </summary>
        public ZBASettingSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<ZBASetting> query) : 
                base(query)
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CptAccount")]
        public Account2CashSingle CptAccount
        {
            get
            {
                // Guard against extending a path that does not support further segments. It runs
                // before the cache is consulted.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._CptAccount == null))
                {
                    // Creates the CptAccount query on first use. For a query on a path P, the
                    // child path is P/CptAccount.
                    this._CptAccount = new Account2CashSingle(this.Context, this.GetPath("CptAccount"));
                }
                return this._CptAccount;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IntercoPairs")]
        public global::Microsoft.OData.Client.DataServiceQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLinkPair> IntercoPairs
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._IntercoPairs == null))
                {
                    // Creates the IntercoPairs collection query once. No request goes out until
                    // the query is enumerated or executed.
                    this._IntercoPairs = this.Context.CreateQuery<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLinkPair>(this.GetPath("IntercoPairs"));
                }
                return this._IntercoPairs;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BankAccountsPoolSingle Owner
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Builds the Owner query beneath this record's path and caches it for later
                    // reads.
                    this._Owner = new BankAccountsPoolSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }

    /// <summary>
    /// There are no comments for ZBASetting in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int32)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("ZBASetting")]
    public class ZBASetting : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Free-form string member StringToSearch. It is null unless set, and the factory leaves it
        /// unset.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StringToSearch;

        /// <summary>
        /// Boolean CptProcessing flag. It is the only non-key argument that CreateZBASetting
        /// requires.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _CptProcessing;

        /// <summary>
        /// Key of ZBASetting, named in KeyAttribute("Id") and mapped to Edm.Int32.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2Cash _CptAccount;

        /// <summary>
        /// Starts empty, so IntercoPairs can be enumerated or added to on a new ZBASetting without
        /// a null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLinkPair> _IntercoPairs = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLinkPair>();

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private BankAccountsPool _Owner;

        /// <summary>
        /// Sets only the flag and the key. CptAccount, Owner and StringToSearch stay null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static ZBASetting CreateZBASetting(bool cptProcessing, int ID)
        {
            ZBASetting zBASetting = new ZBASetting();
            // Copies the cptProcessing argument. For example, CreateZBASetting(true, 7) yields
            // CptProcessing true and Id 7.
            zBASetting.CptProcessing = cptProcessing;
            zBASetting.Id = ID;
            return zBASetting;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StringToSearch")]
        public string StringToSearch
        {
            get
            {
                return this._StringToSearch;
            }
            set
            {
                this._StringToSearch = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CptProcessing")]
        public bool CptProcessing
        {
            get
            {
                return this._CptProcessing;
            }
            set
            {
                this._CptProcessing = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CptAccount")]
        public Account2Cash CptAccount
        {
            get
            {
                return this._CptAccount;
            }
            set
            {
                this._CptAccount = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IntercoPairs")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.BRADEREX.Cash.BL.Intercompany.IntercoChartLinkPair> IntercoPairs
        {
            get
            {
                return this._IntercoPairs;
            }
            set
            {
                // Accepts any collection, including null, and replaces the earlier one outright.
                this._IntercoPairs = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public BankAccountsPool Owner
        {
            get
            {
                return this._Owner;
            }
            set
            {
                // Stores the BankAccountsPool reference as given. No link back from the pool is
                // set up here.
                this._Owner = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for CashRcnRuleElementSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int64)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnRuleElementSingle")]
    public class CashRcnRuleElementSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnRuleElement>
    {
        /// <summary>
        /// Cache for the Owner navigation query, which targets the owning CashRcnRule. It is filled
        /// on first composable access.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CashRcnRuleSingle _Owner;

        /// <summary>
        /// Builds a query on a CashRcnRuleElement at the given path. This type's key is Edm.Int64,
        /// so key segments in the path carry 64-bit values.
        /// </summary>
        public CashRcnRuleElementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// Passing false for isComposable disables the Owner navigation on this instance.
        /// </summary>
        public CashRcnRuleElementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing CashRcnRuleElement single-record query in this typed class.
        /// </summary>
        public CashRcnRuleElementSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<CashRcnRuleElement> query) : 
                base(query)
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public CashRcnRuleSingle Owner
        {
            get
            {
                // Throws NotSupportedException before creating or returning the cached Owner query
                // when the path cannot be extended.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Appends the Owner segment and caches the result, so every caller of Owner on
                    // this object shares one query.
                    this._Owner = new CashRcnRuleSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }

    /// <summary>
    /// There are no comments for CashRcnRuleElement in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int64)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashRcnRuleElement")]
    public class CashRcnRuleElement : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Script text, held as a plain string. Nothing in this class parses or checks it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Script;

        /// <summary>
        /// Element type taken from the RecEngine namespace. As an enum it is required by the
        /// factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleElementType _ElementTp;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsEnt1;

        /// <summary>
        /// Optional name. It is a string, so the factory leaves it null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Name;

        /// <summary>
        /// Num is a byte, so its values range from 0 to 255.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private byte _Num;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsAdvanced;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsOptional;

        /// <summary>
        /// Prio is also a byte, limited to the range 0 to 255.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private byte _Prio;

        /// <summary>
        /// Ordering choice from the RecEngine OrderBy enum. It is required by the factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OrderBy _OrderBy;

        /// <summary>
        /// Key of the element. It is a long, matching Edm.Int64, unlike the Int32 keys of
        /// Commission and ZBASetting.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CashRcnRule _Owner;

        /// <summary>
        /// Requires every value-type member and the key. Only Script, Name and Owner are left unset
        /// by this factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static CashRcnRuleElement CreateCashRcnRuleElement(AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleElementType elementTp, bool isEnt1, byte num, bool isAdvanced, bool isOptional, byte prio, AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OrderBy orderBy, long ID)
        {
            // Starts from default field values. The assignments below then overwrite each required
            // member.
            CashRcnRuleElement cashRcnRuleElement = new CashRcnRuleElement();
            cashRcnRuleElement.ElementTp = elementTp;
            cashRcnRuleElement.IsEnt1 = isEnt1;
            cashRcnRuleElement.Num = num;
            cashRcnRuleElement.IsAdvanced = isAdvanced;
            cashRcnRuleElement.IsOptional = isOptional;
            cashRcnRuleElement.Prio = prio;
            // Copies the ordering argument. After this line only the key remains to be assigned.
            cashRcnRuleElement.OrderBy = orderBy;
            // Stores the 64-bit key. For example, passing 5000000000L keeps that full value
            // because Id is a long.
            cashRcnRuleElement.Id = ID;
            return cashRcnRuleElement;
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Script")]
        public string Script
        {
            get
            {
                return this._Script;
            }
            set
            {
                this._Script = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ElementTp")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.RuleElementType ElementTp
        {
            get
            {
                return this._ElementTp;
            }
            set
            {
                this._ElementTp = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsEnt1")]
        public bool IsEnt1
        {
            get
            {
                return this._IsEnt1;
            }
            set
            {
                this._IsEnt1 = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Name")]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Num")]
        public byte Num
        {
            get
            {
                return this._Num;
            }
            set
            {
                // Values arrive already typed as byte. An int converted with an unchecked cast
                // wraps around, so (byte)300 stores 44.
                this._Num = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsAdvanced")]
        public bool IsAdvanced
        {
            get
            {
                return this._IsAdvanced;
            }
            set
            {
                this._IsAdvanced = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsOptional")]
        public bool IsOptional
        {
            get
            {
                return this._IsOptional;
            }
            set
            {
                this._IsOptional = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Prio")]
        public byte Prio
        {
            get
            {
                return this._Prio;
            }
            set
            {
                // Stores the priority as given. As with Num, values above 255 cannot reach this
                // setter without a cast that would wrap them.
                this._Prio = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("OrderBy")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.RecEngine.OrderBy OrderBy
        {
            get
            {
                return this._OrderBy;
            }
            set
            {
                this._OrderBy = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Changing the key of a tracked element alters which record it identifies, so it
                // should be set before the object is attached or added.
                this._Id = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public CashRcnRule Owner
        {
            get
            {
                return this._Owner;
            }
            set
            {
                // Links the element to its CashRcnRule. Nothing here adds the element to the
                // rule's own data.
                this._Owner = value;
            }
        }
    }

    /// <summary>
    /// There are no comments for CashGridRowSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int64)
    /// </KeyProperties>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashGridRowSingle")]
    public class CashGridRowSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridRow>
    {
        /// <summary>
        /// Cache for the SystemCode navigation query, which targets a CashGridCode. It is created
        /// on first composable access.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CashGridCodeSingle _SystemCode;

        /// <summary>
        /// Cache for the Owner navigation query, which targets the CashGridStructure above this
        /// row.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CashGridStructureSingle _Owner;

        /// <summary>
        /// Builds a query on a CashGridRow at the given path. The key is Edm.Int64.
        /// </summary>
        public CashGridRowSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }

        /// <summary>
        /// When isComposable is false, SystemCode and Owner both throw on access.
        /// </summary>
        public CashGridRowSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing CashGridRow single-record query in this typed class.
        /// </summary>
        public CashGridRowSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<CashGridRow> query) : 
                base(query)
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SystemCode")]
        public CashGridCodeSingle SystemCode
        {
            get
            {
                // Same composability guard used by every navigation getter in this namespace
                // block. It runs before the cache is checked.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SystemCode == null))
                {
                    // Builds the SystemCode query beneath this row's path. For a query on a path
                    // R, the child path is R/SystemCode.
                    this._SystemCode = new CashGridCodeSingle(this.Context, this.GetPath("SystemCode"));
                }
                return this._SystemCode;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public CashGridStructureSingle Owner
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Owner == null))
                {
                    // Creates the Owner query once and stores it, so repeated reads return the
                    // same CashGridStructureSingle.
                    this._Owner = new CashGridStructureSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
    }
}
