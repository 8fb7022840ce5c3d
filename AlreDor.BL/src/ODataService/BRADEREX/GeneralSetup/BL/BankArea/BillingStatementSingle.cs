/*
 * Holds the client-side OData types for a billing statement and its related compensation and
 * currency-exchange records. Query wrappers address one entity on the service, and entity classes
 * hold that entity's values on the client. A BillingStatementSingle builds deeper queries by
 * appending a navigation name to its own path through GetPath. It caches each query it builds in a
 * private field, so later reads on the same wrapper return that same object. BillingStatement
 * carries scalar values, three collections and a parent reference matching those navigation names,
 * and is keyed by Id. The compensation and currency-exchange wrappers only pass their arguments to
 * the library base class.
 */
namespace AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea
{
    #pragma warning disable CS1591

    /// <summary>
    /// There are no comments for BillingStatement in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementSingle")]
    public class BillingStatementSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatement>
    {
        #region Constructors

        /// <summary>There are no comments for BillingStatementSingle in the schema.</summary>
        public BillingStatementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }

        /// <summary>There are no comments for BillingStatementSingle in the schema.</summary>
        public BillingStatementSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }

        /// <summary>There are no comments for BillingStatementSingle in the schema.</summary>
        public BillingStatementSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatement> query)
            : 
                base(query)
        {
        }

        #endregion

        #region Related Query Properties
        /// <summary>
        /// There are no comments for StatementCurrencyExchange in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCurrencyExchange")]
        public Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange> StatementCurrencyExchange
        {
            // Turns this single-statement query into a query over that statement's
            // StatementCurrencyExchange collection. Nothing is sent to the service here. The
            // request is made only when the returned query is enumerated or executed.
            get
            {
                // A query that is not composable cannot take further path segments. The check
                // therefore runs before any path is built and before the cache field is read.
                if (!this.IsComposable)
                {
                    // Raised locally on every read while IsComposable is false, before any request
                    // is made. The cache field is never filled in that case, so no query is ever
                    // handed out for such a wrapper.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The first read builds the query and stores it. Each later read on the same
                // wrapper returns that stored object, so the path is not rebuilt.
                if ((this._StatementCurrencyExchange == null))
                {
                    // GetPath appends the segment to this wrapper's own path. If the wrapper
                    // addresses the statement with key 5, the new query addresses that statement's
                    // StatementCurrencyExchange set. CreateQuery binds the new query to the same
                    // context, so it shares that context's settings and tracking.
                    this._StatementCurrencyExchange = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange>(GetPath("StatementCurrencyExchange"));
                }
                // The returned query keeps the path as it stood at the first read, since nothing
                // rebuilds or clears the field afterward.
                return this._StatementCurrencyExchange;
            }
        }
        
        /// <summary>
        /// There are no comments for StatementCompensation in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCompensation")]
        public Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation> StatementCompensation
        {
            // Works like the currency-exchange navigation above, but yields the
            // StatementCompensation collection, whose elements are the
            // BillingStatementCompensation entities defined further down.
            get
            {
                // The guard comes first, so a non-composable wrapper never reaches GetPath or
                // CreateQuery for this navigation.
                if (!this.IsComposable)
                {
                    // This signals a misuse of the query chain rather than a service failure. No
                    // network error handling applies to it.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The null test is the only marker of whether the query was built. Nothing resets
                // the field, so one wrapper yields one compensation query for its lifetime.
                if ((this._StatementCompensation == null))
                {
                    // The segment text must match the service's navigation property name, which
                    // the OriginalName attribute above also records. Renaming one without the
                    // other produces a path the service does not recognise.
                    this._StatementCompensation = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation>(GetPath("StatementCompensation"));
                }
                // Later reads skip both the build and the CreateQuery call and return this same
                // instance.
                return this._StatementCompensation;
            }
        }
        
        /// <summary>
        /// There are no comments for StatementService in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementService")]
        public Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService> StatementService
        {
            // Builds the StatementService navigation query with the same lazy, cached pattern as
            // the two collections above.
            get
            {
                // Checked on every read, so a non-composable wrapper refuses this navigation even
                // though the other checks share the same outcome.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // First access creates the query. Concurrent first reads are not coordinated here
                // by any lock.
                if ((this._StatementService == null))
                {
                    // The segment name matches the OriginalName attribute on this property. The
                    // element type is BillingStatementService, so results materialise as that
                    // type.
                    this._StatementService = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService>(GetPath("StatementService"));
                }
                // The cached query is shared by every caller that reads this property on this
                // wrapper.
                return this._StatementService;
            }
        }
        
        /// <summary>
        /// There are no comments for ParentStatementGroup in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ParentStatementGroup")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementGroupSingle ParentStatementGroup
        {
            // Unlike the three collection navigations, this one points to a single parent entity.
            // It therefore returns a single-entity wrapper rather than a DataServiceQuery, built
            // on the same context.
            get
            {
                // Same composability rule as the collection navigations. The check precedes the
                // cache, so a cached parent wrapper can only exist for a composable query.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // A null field means the parent wrapper has not been requested yet on this
                // instance.
                if ((this._ParentStatementGroup == null))
                {
                    // Uses the two-argument constructor, which passes no composability flag. The
                    // new wrapper's IsComposable therefore comes from the library default rather
                    // than from this query. The path is this wrapper's path plus the
                    // ParentStatementGroup segment.
                    this._ParentStatementGroup = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementGroupSingle(this.Context, GetPath("ParentStatementGroup"));
                }
                // Repeated reads hand back this one wrapper, not a fresh one.
                return this._ParentStatementGroup;
            }
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// Cache for the currency-exchange navigation query. It stays null until the property is
        /// first read on a composable wrapper, then is kept for the wrapper's lifetime.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange> _StatementCurrencyExchange;
        /// <summary>
        /// Cache for the compensation query, filled on first read of StatementCompensation and
        /// never cleared.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation> _StatementCompensation;
        /// <summary>
        /// Cache for the StatementService query. It follows the same null-until-first-read rule as
        /// the two fields above.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService> _StatementService;
        /// <summary>
        /// Cache for the parent wrapper. It holds a BillingStatementGroupSingle rather than a
        /// DataServiceQuery, because the navigation leads to one entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementGroupSingle _ParentStatementGroup;
        #endregion
    }
    #region Entities
    
    /// <summary>
    /// There are no comments for BillingStatement in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatement")]
    public class BillingStatement : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BillingStatement object.
        /// </summary>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatement CreateBillingStatement(global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID)
        {
            // Only the four values that cannot be null are taken as parameters. Every string and
            // nullable property of the new object starts as null, and the three navigation
            // collections start empty from their field initialisers.
            global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatement billingStatement = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatement();
            billingStatement.CreationDateTime = creationDateTime;
            billingStatement.ModificationDateTime = modificationDateTime;
            // Ver and both dates are stored as given with no checks, so any int or DateTimeOffset
            // is accepted.
            billingStatement.Ver = ver;
            // Id is the key named by the KeyAttribute on this class, which the context uses to
            // tell entities apart. Give each new object a distinct value before attaching it.
            billingStatement.Id = ID;
            // The object is returned detached and is not added to any context here. Saving it
            // needs a separate add call on a DataServiceContext.
            return billingStatement;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// There are no comments for Property StatementIdentification in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementIdentification")]
        public string StatementIdentification
        {
            // A plain field read with no lazy load from the service. The value is whatever was set
            // locally or filled in when the entity was materialised from a response.
            get
            {
                return this._StatementIdentification;
            }
            // Assigns without validation or change notification. A tracked entity changed here is
            // sent on save only after the context is told of the update, for example through its
            // UpdateObject call.
            set
            {
                this._StatementIdentification = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementStartDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementStartDate")]
        public global::System.Nullable<global::System.DateTimeOffset> StatementStartDate
        {
            // Null means no start date was set or returned. DateTimeOffset comparisons use the
            // instant, so 10:00+02:00 equals 08:00+00:00 even though the stored offsets differ.
            get
            {
                return this._StatementStartDate;
            }
            // There is no ordering check against StatementEndDate, so a start later than the end
            // is stored as given.
            set
            {
                this._StatementStartDate = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementEndDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementEndDate")]
        public global::System.Nullable<global::System.DateTimeOffset> StatementEndDate
        {
            // Null when absent. Reading .Value on a null Nullable throws
            // InvalidOperationException, so test HasValue first.
            get
            {
                return this._StatementEndDate;
            }
            set
            {
                this._StatementEndDate = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementCreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCreationDateTime")]
        public global::System.Nullable<global::System.DateTimeOffset> StatementCreationDateTime
        {
            // Stored independently of the non-nullable CreationDateTime below. Neither setter
            // updates the other.
            get
            {
                return this._StatementCreationDateTime;
            }
            set
            {
                this._StatementCreationDateTime = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementStatus in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementStatus")]
        public global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingStatementStatusEnum> StatementStatus
        {
            // Null is distinct from every enum member, including one whose numeric value is zero.
            // Test HasValue before reading Value.
            get
            {
                return this._StatementStatus;
            }
            // Any value of the enum's underlying type can be stored, because C# enums accept
            // undefined numbers through a cast. The setter does not call Enum.IsDefined.
            set
            {
                this._StatementStatus = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementAccountLevel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementAccountLevel")]
        public global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingStatementAccountLevelEnum> StatementAccountLevel
        {
            // Another nullable enum. Null here means no account level was set or returned.
            get
            {
                return this._StatementAccountLevel;
            }
            set
            {
                this._StatementAccountLevel = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementCashAccountId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCashAccountId")]
        public string StatementCashAccountId
        {
            // Kept as a string, so the client enforces no format or length rule. An empty string
            // and null are stored as different values.
            get
            {
                return this._StatementCashAccountId;
            }
            set
            {
                this._StatementCashAccountId = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementCashAccountName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCashAccountName")]
        public string StatementCashAccountName
        {
            // Free text with no trimming or length limit applied on the client.
            get
            {
                return this._StatementCashAccountName;
            }
            set
            {
                this._StatementCashAccountName = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementCashAccountCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCashAccountCurrency")]
        public string StatementCashAccountCurrency
        {
            // No currency-code check is made. Whatever text is set is what the property holds when
            // the entity is serialised.
            get
            {
                return this._StatementCashAccountCurrency;
            }
            set
            {
                this._StatementCashAccountCurrency = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementAccountServicerIdent in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementAccountServicerIdent")]
        public string StatementAccountServicerIdent
        {
            // Stored verbatim. Nothing links this value to StatementAccntServicerCntctNm or checks
            // that both are present.
            get
            {
                return this._StatementAccountServicerIdent;
            }
            set
            {
                this._StatementAccountServicerIdent = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementCompensationMethod in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCompensationMethod")]
        public global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingStatementCompensationMethodEnum> StatementCompensationMethod
        {
            // Nullable enum with the same rules as StatementStatus: null is distinct from every
            // member, and undefined numeric values are accepted.
            get
            {
                return this._StatementCompensationMethod;
            }
            set
            {
                this._StatementCompensationMethod = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementDebitAccountId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementDebitAccountId")]
        public string StatementDebitAccountId
        {
            // Plain string with no relation enforced to StatementCashAccountId.
            get
            {
                return this._StatementDebitAccountId;
            }
            set
            {
                this._StatementDebitAccountId = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementAccntBalanceCurrCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementAccntBalanceCurrCode")]
        public string StatementAccntBalanceCurrCode
        {
            // Held separately from StatementCashAccountCurrency and StatementSettlementCurrCode.
            // None of the setters keeps these three consistent with each other.
            get
            {
                return this._StatementAccntBalanceCurrCode;
            }
            set
            {
                this._StatementAccntBalanceCurrCode = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementSettlementCurrCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementSettlementCurrCode")]
        public string StatementSettlementCurrCode
        {
            // Independent of the balance currency above. Equal or differing codes are both
            // accepted.
            get
            {
                return this._StatementSettlementCurrCode;
            }
            set
            {
                this._StatementSettlementCurrCode = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementTaxCalculationMethod in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementTaxCalculationMethod")]
        public global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingTaxCalculationMethodEnum> StatementTaxCalculationMethod
        {
            // Nullable enum. Leaving it null is a distinct state from choosing any tax calculation
            // method.
            get
            {
                return this._StatementTaxCalculationMethod;
            }
            set
            {
                this._StatementTaxCalculationMethod = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementTaxRegion in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementTaxRegion")]
        public string StatementTaxRegion
        {
            // Free text. The tax setters do not cross-check each other.
            get
            {
                return this._StatementTaxRegion;
            }
            set
            {
                this._StatementTaxRegion = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementTaxNonResidenceCntr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementTaxNonResidenceCntr")]
        public string StatementTaxNonResidenceCntr
        {
            // Stored as given. An empty string is kept as empty, not turned into null.
            get
            {
                return this._StatementTaxNonResidenceCntr;
            }
            set
            {
                this._StatementTaxNonResidenceCntr = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property StatementAccntServicerCntctNm in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementAccntServicerCntctNm")]
        public string StatementAccntServicerCntctNm
        {
            // Stored verbatim with no length limit applied on the client.
            get
            {
                return this._StatementAccntServicerCntctNm;
            }
            set
            {
                this._StatementAccntServicerCntctNm = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // Non-nullable, so an object created with new and never set holds
            // default(DateTimeOffset), year 1 with a zero offset, rather than null.
            // CreateBillingStatement sets it from its first parameter.
            get
            {
                return this._CreationDateTime;
            }
            set
            {
                this._CreationDateTime = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            // Not updated automatically when other setters run. Client code must set it if it
            // needs to change.
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                this._ModificationDateTime = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Starts at 0 on an object built with new. Nothing here increments it when properties
            // change.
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
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // Starts at 0 when the object is built with new rather than through the factory.
            // Several unsaved objects left at 0 share the same key value.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        #endregion
        #region Navigation Properties
        
        /// <summary>
        /// There are no comments for StatementCurrencyExchange in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCurrencyExchange")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange> StatementCurrencyExchange
        {
            // Holds related objects only if they were loaded, for example through an expand or a
            // LoadProperty call on the context. An empty collection does not prove the statement
            // has none on the service.
            get
            {
                return this._StatementCurrencyExchange;
            }
            // Replaces the whole collection object. After null is assigned, the getter returns
            // null instead of an empty collection, and iterating it throws NullReferenceException.
            set
            {
                this._StatementCurrencyExchange = value;
            }
        }
        
        /// <summary>
        /// There are no comments for StatementCompensation in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementCompensation")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation> StatementCompensation
        {
            // Collection<T> raises no events the context can observe. Adding items here does not
            // link them on the service until the context is told through its own link methods.
            get
            {
                return this._StatementCompensation;
            }
            // The replacement collection is used as is. Its items are not copied or checked
            // against this statement.
            set
            {
                this._StatementCompensation = value;
            }
        }
        
        /// <summary>
        /// There are no comments for StatementService in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StatementService")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService> StatementService
        {
            // Same loading rule as the other collections: its contents reflect only what was
            // expanded or loaded into this object.
            get
            {
                return this._StatementService;
            }
            set
            {
                this._StatementService = value;
            }
        }
        
        /// <summary>
        /// There are no comments for ParentStatementGroup in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ParentStatementGroup")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementGroup ParentStatementGroup
        {
            // Null until set or loaded, so a null parent here does not mean the statement has no
            // parent on the service.
            get
            {
                return this._ParentStatementGroup;
            }
            // Setting the reference changes only this object in memory. The relationship on the
            // service changes only through the context.
            set
            {
                this._ParentStatementGroup = value;
            }
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// These backing fields live only in memory. The OData client reads and writes the public
        /// properties by their original names, not these fields.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementIdentification;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _StatementStartDate;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _StatementEndDate;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _StatementCreationDateTime;
        /// <summary>
        /// Nullable storage for the status. It stays null until set or filled from a response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingStatementStatusEnum> _StatementStatus;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingStatementAccountLevelEnum> _StatementAccountLevel;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementCashAccountId;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementCashAccountName;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementCashAccountCurrency;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementAccountServicerIdent;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingStatementCompensationMethodEnum> _StatementCompensationMethod;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementDebitAccountId;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementAccntBalanceCurrCode;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementSettlementCurrCode;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingTaxCalculationMethodEnum> _StatementTaxCalculationMethod;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementTaxRegion;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementTaxNonResidenceCntr;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _StatementAccntServicerCntctNm;
        /// <summary>
        /// Holds default(DateTimeOffset) until assigned, because it has no initialiser.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;
        /// <summary>
        /// Defaults to 0, matching the Ver getter's value on a fresh object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        /// <summary>
        /// Backing store for the key. It is 0 until the factory or a setter assigns it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// Starts as an empty collection, so a new object from either the factory or new can be
        /// added to at once without a null check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange> _StatementCurrencyExchange = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCurrencyExchange>();
        /// <summary>
        /// Also starts empty. Materialisation from a response fills this same collection when the
        /// navigation is included.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation> _StatementCompensation = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation>();
        /// <summary>
        /// Starts empty for the same reason as the two collections above.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService> _StatementService = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementService>();
        /// <summary>
        /// Has no initialiser, unlike the collections above. A single reference has no empty form,
        /// so it stays null until assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementGroup _ParentStatementGroup;
        #endregion
    }

    #endregion
    
    /// <summary>
    /// There are no comments for BillingStatementCompensation in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementCompensationSingle")]
    public class BillingStatementCompensationSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementCompensation>
    {
        #region Constructors

        /// <summary>There are no comments for BillingStatementCompensationSingle in the schema.</summary>
        public BillingStatementCompensationSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }

        /// <summary>There are no comments for BillingStatementCompensationSingle in the schema.</summary>
        public BillingStatementCompensationSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }

        /// <summary>There are no comments for BillingStatementCompensationSingle in the schema.</summary>
        public BillingStatementCompensationSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementCompensation> query)
            : 
                base(query)
        {
        }

        #endregion
    }
    #region Entities
    
    /// <summary>
    /// There are no comments for BillingStatementCompensation in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementCompensation")]
    public class BillingStatementCompensation : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new BillingStatementCompensation object.
        /// </summary>
        /// <param name="creationDateTime">Initial value of CreationDateTime.</param>
        /// <param name="modificationDateTime">Initial value of ModificationDateTime.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="iD">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation CreateBillingStatementCompensation(global::System.DateTimeOffset creationDateTime, global::System.DateTimeOffset modificationDateTime, int ver, long ID)
        {
            // Same shape as CreateBillingStatement: the four non-nullable values are required, and
            // the five other properties start as null.
            global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation billingStatementCompensation = new global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankArea.BillingStatementCompensation();
            billingStatementCompensation.CreationDateTime = creationDateTime;
            billingStatementCompensation.ModificationDateTime = modificationDateTime;
            billingStatementCompensation.Ver = ver;
            // Id is again the declared key, so it must be distinct among compensation objects
            // attached to one context.
            billingStatementCompensation.Id = ID;
            // Returned detached. Attaching it, or adding it to a statement's StatementCompensation
            // collection, are separate steps.
            return billingStatementCompensation;
        }
        #endregion
        #region Primitive Properties
        
        /// <summary>
        /// There are no comments for Property TypeCode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TypeCode")]
        public string TypeCode
        {
            // Free-form code string. The client checks no list of allowed codes.
            get
            {
                return this._TypeCode;
            }
            set
            {
                this._TypeCode = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ValueAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueAmount")]
        public global::System.Nullable<decimal> ValueAmount
        {
            // Decimal keeps exact base-10 digits, so 0.1 + 0.2 equals 0.3 here, unlike double.
            // Null means no amount.
            get
            {
                return this._ValueAmount;
            }
            // No sign, scale or range check is made: negative amounts and zero are stored as
            // given, and ValueSign is not consulted.
            set
            {
                this._ValueAmount = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ValueCurrency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueCurrency")]
        public string ValueCurrency
        {
            // Stored independently of CurrencyType. The two are not checked against each other.
            get
            {
                return this._ValueCurrency;
            }
            set
            {
                this._ValueCurrency = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ValueSign in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueSign")]
        public global::System.Nullable<bool> ValueSign
        {
            // Three states, true, false and null. Code that treats null as false must do so
            // explicitly, for example with GetValueOrDefault().
            get
            {
                return this._ValueSign;
            }
            // The setter does not touch ValueAmount, so the flag and the amount's own sign can
            // disagree.
            set
            {
                this._ValueSign = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property CurrencyType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CurrencyType")]
        public global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingCurrencyTypeEnum> CurrencyType
        {
            // Nullable enum. Undefined numeric values pass through the setter unchecked.
            get
            {
                return this._CurrencyType;
            }
            set
            {
                this._CurrencyType = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property CreationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreationDateTime")]
        public global::System.DateTimeOffset CreationDateTime
        {
            // Non-nullable and default(DateTimeOffset) until set. The factory takes it as its
            // first argument.
            get
            {
                return this._CreationDateTime;
            }
            set
            {
                this._CreationDateTime = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ModificationDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        public global::System.DateTimeOffset ModificationDateTime
        {
            // Changes to other properties do not refresh this value.
            get
            {
                return this._ModificationDateTime;
            }
            set
            {
                this._ModificationDateTime = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            // Zero on a new object. Nothing here increments it.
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
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            // Key property of this entity. It is zero unless the factory or a setter supplies a
            // value.
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        #endregion
        #region Private Fields
        /// <summary>
        /// In-memory backing fields. Their names mirror the public properties but are not what the
        /// service sees.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _TypeCode;
        /// <summary>
        /// Nullable decimal storage, null until an amount is set or materialised.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _ValueAmount;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ValueCurrency;
        /// <summary>
        /// Nullable bool storage keeping the three-state flag.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _ValueSign;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::AlreDor.BL.ODataService.MiroLin.Tech.BL.ExportImport.BillingCurrencyTypeEnum> _CurrencyType;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _CreationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ModificationDateTime;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        /// <summary>
        /// Backing store for the key, zero by default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        #endregion
    }

    #endregion
    
    /// <summary>
    /// There are no comments for BillingStatementCurrencyExchange in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("BillingStatementCurrencyExchangeSingle")]
    public class BillingStatementCurrencyExchangeSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementCurrencyExchange>
    {
        #region Constructors

        /// <summary>There are no comments for BillingStatementCurrencyExchangeSingle in the schema.</summary>
        public BillingStatementCurrencyExchangeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }

        /// <summary>There are no comments for BillingStatementCurrencyExchangeSingle in the schema.</summary>
        public BillingStatementCurrencyExchangeSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }

        /// <summary>There are no comments for BillingStatementCurrencyExchangeSingle in the schema.</summary>
        public BillingStatementCurrencyExchangeSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<BillingStatementCurrencyExchange> query)
            : 
                base(query)
        {
        }

        #endregion
    }
}
