/*
 * Client-side OData types for debit-interest setup records and the cash flow categories they point
 * to, in two kinds: entity classes that hold property values read from or sent to the service, and
 * Single classes that stand for a query for one entity that has not yet been run. Navigation
 * properties on an entity hold related objects that are already in memory. The matching navigation
 * getter on a Single class instead builds a child query on first access, using its own path plus
 * the navigation segment. The chain runs from DebitInt to FlowCode to FlowSubcategory to
 * FlowCategory, so a caller can compose a query down that hierarchy before anything is sent. Each
 * Single navigation getter first requires the query to be composable, and it caches the child it
 * builds in a private field.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup {
    /// <summary>
    /// There are no comments for DebitInt in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("DebitInt")]
    public class DebitInt : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new DebitInt object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param><param name="ver">Initial value of Ver.</param><param name="calculationBasis">Initial value of CalculationBasis.</param><param name="calculationType">Initial value of CalculationType.</param><param name="calcInterestForNegativeRates">Initial value of CalcInterestForNegativeRates.</param><param name="markupOnlyForNegativeRates">Initial value of MarkupOnlyForNegativeRates.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static DebitInt CreateDebitInt(bool markupOnlyForNegativeRates, bool calcInterestForNegativeRates, CalculationTypeEnum calculationType, CalculationBasisEnum calculationBasis, int ver, long ID) {
            // Sets only the non-nullable value-type properties. StartDate and DateEnd stay null,
            // every navigation reference stays null, and Steps keeps the empty collection from its
            // initializer. The arguments arrive in the reverse of the order listed in the param
            // tags, with the key last. So CreateDebitInt(false, true, t, b, 1, 42L) yields
            // MarkupOnlyForNegativeRates false, CalcInterestForNegativeRates true, Ver 1 and Id
            // 42. Positional callers must follow the signature rather than that list.
            return new DebitInt() {
                MarkupOnlyForNegativeRates = markupOnlyForNegativeRates,
                CalcInterestForNegativeRates = calcInterestForNegativeRates,
                CalculationType = calculationType,
                CalculationBasis = calculationBasis,
                Ver = ver,
                Id = ID
            };
        }
        /// <summary>
        /// Nullable, so null means the record carries no start date. It is left out of the factory
        /// and must be assigned separately when a value is wanted.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _StartDate;

        /// <summary>
        /// Also nullable and set only through the property. Nothing in this type compares it with
        /// StartDate.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _DateEnd;

        /// <summary>
        /// Plain bools default to false. An instance made with new instead of the factory therefore
        /// carries false for both negative-rate flags until they are set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _MarkupOnlyForNegativeRates;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _CalcInterestForNegativeRates;

        /// <summary>
        /// Enum fields default to the enum's zero value when an instance is not built through the
        /// factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CalculationTypeEnum _CalculationType;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private CalculationBasisEnum _CalculationBasis;

        /// <summary>
        /// Held as a plain int and passed through unchanged. Nothing in these types reads, compares
        /// or increments it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// The key field named by the KeyAttribute on the class. It is a long here, while
        /// FlowSubcategory and FlowCategory below use int keys.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;

        /// <summary>
        /// Navigation references stay null unless the related entity was loaded along with this
        /// record or assigned by the caller. DebitIntSingle offers a query for each one that has
        /// not been loaded.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowCode _FlowCode;

        /// <summary>
        /// The property type is Account2Cash, while the query side uses Account2CashSingle. The
        /// property name Account is what links the two.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2Cash _Account;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch _BankBranch;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank _Bank;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company _Company;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _Currency;

        /// <summary>
        /// Initialised to an empty collection so a newly created entity can take Add calls on Steps
        /// without a null check. The public setter can still replace it, including with null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<InterestRateStepD> _Steps = new global::System.Collections.ObjectModel.Collection<InterestRateStepD>();

        /// <summary>
        /// There are no comments for Property StartDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StartDate")]
        public global::System.Nullable<global::System.DateTimeOffset> StartDate {
            // The accessors only read and write the backing field and do no tracking of their own.
            // The OriginalName attribute ties the property to the service's StartDate property, so
            // renaming the C# member would not change the name used on the wire.
            get {
                return this._StartDate;
            }
            set {
                this._StartDate = value;
            }
        }

        /// <summary>
        /// There are no comments for Property DateEnd in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DateEnd")]
        public global::System.Nullable<global::System.DateTimeOffset> DateEnd {
            // Null is accepted and stored as is. No check here keeps DateEnd after StartDate, so
            // any pair of values is held.
            get {
                return this._DateEnd;
            }
            set {
                this._DateEnd = value;
            }
        }

        /// <summary>
        /// There are no comments for Property MarkupOnlyForNegativeRates in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("MarkupOnlyForNegativeRates")]
        public bool MarkupOnlyForNegativeRates {
            // The two negative-rate flags are independent bools. Setting one does not change the
            // other, and no combination is rejected here.
            get {
                return this._MarkupOnlyForNegativeRates;
            }
            set {
                this._MarkupOnlyForNegativeRates = value;
            }
        }

        /// <summary>
        /// There are no comments for Property CalcInterestForNegativeRates in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CalcInterestForNegativeRates")]
        public bool CalcInterestForNegativeRates {
            get {
                return this._CalcInterestForNegativeRates;
            }
            set {
                this._CalcInterestForNegativeRates = value;
            }
        }

        /// <summary>
        /// There are no comments for Property CalculationType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CalculationType")]
        public CalculationTypeEnum CalculationType {
            get {
                return this._CalculationType;
            }
            set {
                this._CalculationType = value;
            }
        }

        /// <summary>
        /// There are no comments for Property CalculationBasis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CalculationBasis")]
        public CalculationBasisEnum CalculationBasis {
            get {
                return this._CalculationBasis;
            }
            set {
                this._CalculationBasis = value;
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
            // Changing Id on an entity already known to a context changes only this in-memory
            // value. The key the context tracks is not updated by this setter.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }

        /// <summary>
        /// There are no comments for FlowCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCode")]
        public FlowCode FlowCode {
            // Assigning a navigation property only swaps the in-memory reference. The related
            // entity's own fields are not touched.
            get {
                return this._FlowCode;
            }
            set {
                this._FlowCode = value;
            }
        }

        /// <summary>
        /// There are no comments for Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public Account2Cash Account {
            get {
                return this._Account;
            }
            set {
                this._Account = value;
            }
        }

        /// <summary>
        /// There are no comments for BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankBranch")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch BankBranch {
            get {
                return this._BankBranch;
            }
            set {
                this._BankBranch = value;
            }
        }

        /// <summary>
        /// There are no comments for Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank Bank {
            get {
                return this._Bank;
            }
            set {
                this._Bank = value;
            }
        }

        /// <summary>
        /// There are no comments for Company in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company Company {
            get {
                return this._Company;
            }
            set {
                this._Company = value;
            }
        }

        /// <summary>
        /// There are no comments for Currency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency Currency {
            get {
                return this._Currency;
            }
            set {
                this._Currency = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Steps in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Steps")]
        public global::System.Collections.ObjectModel.Collection<InterestRateStepD> Steps {
            // Returns the same collection object each time until the setter replaces it, so items
            // added through one read are visible through the next.
            get {
                return this._Steps;
            }
            set {
                this._Steps = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for DebitIntSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DebitIntSingle")]
    public class DebitIntSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<DebitInt> {
        /// <summary>
        /// Cached child queries, one per navigation property. Each is created the first time its
        /// getter runs and is reused afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowCodeSingle _FlowCode;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private Account2CashSingle _Account;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle _BankBranch;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle _Bank;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle _Company;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle _Currency;

        /// <summary>
        /// Steps is a collection navigation, so it is held as a query over many records rather than
        /// in a Single wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<InterestRateStepD> _Steps;

        /// <summary>
        /// Query for the entity at the given resource path within the given context. That path is
        /// the base each navigation getter extends.
        /// </summary>
        public DebitIntSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        /// <summary>
        /// Takes composability as an explicit argument. When it is false, every navigation getter
        /// below throws NotSupportedException instead of returning a child.
        /// </summary>
        public DebitIntSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        /// <summary>
        /// Wraps an existing single-entity query with the same element type, so a plain
        /// DataServiceQuerySingle&lt;DebitInt&gt; gains the typed navigation getters below.
        /// </summary>
        public DebitIntSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<DebitInt> query) : 
                base(query) {
        }

        /// <summary>
        /// There are no comments for FlowCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCode")]
        public FlowCodeSingle FlowCode {
            // Returns a query for the related FlowCode without contacting the service. A request
            // is made only when the returned query is executed.
            get {
                // Checked on every read, before the cache is consulted, so a query that is not
                // composable never hands out a child.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The first read builds the child and later reads return that same object. Two
                // reads of FlowCode therefore give one instance.
                if ((this._FlowCode == null)) {
                    // GetPath appends the navigation segment to this query's path, so a query at
                    // path P gives a child at P/FlowCode. The child shares this query's context,
                    // so entities it loads are tracked in the same place.
                    this._FlowCode = new FlowCodeSingle(this.Context, this.GetPath("FlowCode"));
                }
                return this._FlowCode;
            }
        }

        /// <summary>
        /// There are no comments for Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public Account2CashSingle Account {
            // Same lazy, composability-checked pattern as FlowCode, here for the Account segment.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Built once and reused, so any further composition on the returned
                // Account2CashSingle applies to that same cached object.
                if ((this._Account == null)) {
                    this._Account = new Account2CashSingle(this.Context, this.GetPath("Account"));
                }
                return this._Account;
            }
        }

        /// <summary>
        /// There are no comments for BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankBranch")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle BankBranch {
            // Builds a BankBranchSingle from the general setup namespace at P/BankBranch. Only the
            // segment name and the child type differ from the getters above.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BankBranch == null)) {
                    this._BankBranch = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranchSingle(this.Context, this.GetPath("BankBranch"));
                }
                return this._BankBranch;
            }
        }

        /// <summary>
        /// There are no comments for Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle Bank {
            // Gives a query at P/Bank, composed and cached in the same way as the other
            // single-valued navigations.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bank == null)) {
                    this._Bank = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankSingle(this.Context, this.GetPath("Bank"));
                }
                return this._Bank;
            }
        }

        /// <summary>
        /// There are no comments for Company in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle Company {
            // Gives a query at P/Company. The child is created on the first read and reused after
            // that.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Company == null)) {
                    this._Company = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CompanySingle(this.Context, this.GetPath("Company"));
                }
                return this._Company;
            }
        }

        /// <summary>
        /// There are no comments for Currency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Currency")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle Currency {
            // Gives a query at P/Currency. Like the others, it throws before building anything
            // when this query is not composable.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Currency == null)) {
                    this._Currency = new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.CurrencySingle(this.Context, this.GetPath("Currency"));
                }
                return this._Currency;
            }
        }

        /// <summary>
        /// There are no comments for Property Steps in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Steps")]
        public global::Microsoft.OData.Client.DataServiceQuery<InterestRateStepD> Steps {
            // Unlike the single-valued navigations, this yields a query over many
            // InterestRateStepD records. That query can be filtered or ordered further before it
            // runs.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Steps == null)) {
                    // CreateQuery builds the collection query straight on the shared context from
                    // the extended path, for example P/Steps, rather than wrapping it in a Single
                    // type.
                    this._Steps = base.Context.CreateQuery<InterestRateStepD>(base.GetPath("Steps"));
                }
                return this._Steps;
            }
        }
    }
    /// <summary>
    /// There are no comments for FlowSubcategory in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategory")]
    public class FlowSubcategory : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new FlowSubcategory object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param><param name="ver">Initial value of Ver.</param><param name="isPredefined">Initial value of IsPredefined.</param><param name="direction">Initial value of Direction.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static FlowSubcategory CreateFlowSubcategory(AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TrxDirection direction, bool isPredefined, int ver, int ID) {
            // Sets Direction, IsPredefined, Ver and Id only. Code and Description stay null and
            // FlowCategory stays unset. The key again comes last, so CreateFlowSubcategory(d,
            // true, 3, 7) gives Id 7, Ver 3 and IsPredefined true.
            return new FlowSubcategory() {
                Direction = direction,
                IsPredefined = isPredefined,
                Ver = ver,
                Id = ID
            };
        }
        /// <summary>
        /// String fields default to null, and no factory in this file fills them. They must be set
        /// through the properties when values are needed.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        /// <summary>
        /// The type comes from the general setup namespace, so the values of that namespace's
        /// TrxDirection are what get stored and exchanged here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TrxDirection _Direction;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsPredefined;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        /// <summary>
        /// An int key, named by the KeyAttribute on the class, unlike the long key of DebitInt.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

        /// <summary>
        /// Parent category reference. It stays null unless loaded or assigned, and
        /// FlowSubcategorySingle.FlowCategory is the query-side way to reach it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowCategory _FlowCategory;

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
        /// There are no comments for Property Direction in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Direction")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.TrxDirection Direction {
            get {
                return this._Direction;
            }
            set {
                this._Direction = value;
            }
        }

        /// <summary>
        /// There are no comments for Property IsPredefined in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsPredefined")]
        public bool IsPredefined {
            get {
                return this._IsPredefined;
            }
            set {
                this._IsPredefined = value;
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
        public int Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }

        /// <summary>
        /// There are no comments for FlowCategory in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCategory")]
        public FlowCategory FlowCategory {
            get {
                return this._FlowCategory;
            }
            set {
                this._FlowCategory = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for FlowCategory in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCategory")]
    public class FlowCategory : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new FlowCategory object.
        /// </summary>
        /// <param name="id">Initial value of Id.</param><param name="ver">Initial value of Ver.</param><param name="isPredefined">Initial value of IsPredefined.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static FlowCategory CreateFlowCategory(bool isPredefined, int ver, int ID) {
            // FlowCategory has the same shape as FlowSubcategory without Direction and the parent
            // link, so its factory takes only IsPredefined, Ver and the key.
            // CreateFlowCategory(false, 2, 9) gives Id 9 and Ver 2.
            return new FlowCategory() {
                IsPredefined = isPredefined,
                Ver = ver,
                Id = ID
            };
        }
        /// <summary>
        /// FlowCategory has no navigation properties, which is why FlowCategorySingle below has
        /// only constructors.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsPredefined;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;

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
        /// There are no comments for Property IsPredefined in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsPredefined")]
        public bool IsPredefined {
            get {
                return this._IsPredefined;
            }
            set {
                this._IsPredefined = value;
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
        public int Id {
            // Int key used for identity by the context. Within this file, this is the top of the
            // flow hierarchy.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for FlowCodeSingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCodeSingle")]
    public class FlowCodeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<FlowCode> {
        /// <summary>
        /// Cached query for the subcategory one step up the flow hierarchy from a flow code.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowSubcategorySingle _FlowSubcategory;

        /// <summary>
        /// Same three constructor forms as DebitIntSingle. The path given here is the base for the
        /// FlowSubcategory segment.
        /// </summary>
        public FlowCodeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        public FlowCodeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        public FlowCodeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<FlowCode> query) : 
                base(query) {
        }

        /// <summary>
        /// There are no comments for FlowSubcategory in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategory")]
        public FlowSubcategorySingle FlowSubcategory {
            // Extends this query's path with FlowSubcategory. Reached through
            // DebitIntSingle.FlowCode, it gives P/FlowCode/FlowSubcategory for a DebitInt query at
            // P.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FlowSubcategory == null)) {
                    // The child shares this query's context and is stored so later reads return
                    // the same instance.
                    this._FlowSubcategory = new FlowSubcategorySingle(this.Context, this.GetPath("FlowSubcategory"));
                }
                return this._FlowSubcategory;
            }
        }
    }
    /// <summary>
    /// There are no comments for FlowSubcategorySingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FlowSubcategorySingle")]
    public class FlowSubcategorySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<FlowSubcategory> {
        /// <summary>
        /// Cached query for the parent category of a subcategory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FlowCategorySingle _FlowCategory;

        public FlowSubcategorySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        public FlowSubcategorySingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        public FlowSubcategorySingle(global::Microsoft.OData.Client.DataServiceQuerySingle<FlowSubcategory> query) : 
                base(query) {
        }

        /// <summary>
        /// There are no comments for FlowCategory in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCategory")]
        public FlowCategorySingle FlowCategory {
            // Last step of the chain. From a DebitInt query at P,
            // .FlowCode.FlowSubcategory.FlowCategory reaches
            // P/FlowCode/FlowSubcategory/FlowCategory, and each step checks composability before
            // building its child.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FlowCategory == null)) {
                    // Built from this query's context and its path extended with FlowCategory,
                    // then cached for later reads.
                    this._FlowCategory = new FlowCategorySingle(this.Context, this.GetPath("FlowCategory"));
                }
                return this._FlowCategory;
            }
        }
    }
    /// <summary>
    /// There are no comments for FlowCategorySingle in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FlowCategorySingle")]
    public class FlowCategorySingle : global::Microsoft.OData.Client.DataServiceQuerySingle<FlowCategory> {
        /// <summary>
        /// Offers constructors only. With no navigation getters, composition down the flow
        /// hierarchy ends at this type.
        /// </summary>
        public FlowCategorySingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        public FlowCategorySingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        /// <summary>
        /// Wraps an existing single-entity query over FlowCategory so it can be used where this
        /// type is expected.
        /// </summary>
        public FlowCategorySingle(global::Microsoft.OData.Client.DataServiceQuerySingle<FlowCategory> query) : 
                base(query) {
        }
    }
}
