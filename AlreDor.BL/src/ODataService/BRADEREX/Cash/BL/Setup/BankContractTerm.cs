namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup {

    #region Entities
    /// <summary>
    /// There are no comments for BankContractTerm in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("BankContractTerm")]
    public class BankContractTerm : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new BankContractTerm object.
        /// </summary>
        /// <param name="authorizationLimit">Initial value of AuthorizationLimit.</param>
        /// <param name="contractStartDate">Initial value of ContractStartDate.</param>
        /// <param name="frequency">Initial value of Frequency.</param>
        /// <param name="calculateBalances">Initial value of CalculateBalances.</param>
        /// <param name="availableBalances">Initial value of AvailableBalances.</param>
        /// <param name="notUsed">Initial value of NotUsed.</param>
        /// <param name="notUsedBalType">Initial value of NotUsedBalType.</param>
        /// <param name="highestOverdraft">Initial value of HighestOverdraft.</param>
        /// <param name="subjToLim">Initial value of SubjToLim.</param>
        /// <param name="maximum">Initial value of Maximum.</param>
        /// <param name="alwAmount">Initial value of AlwAmount.</param>
        /// <param name="calculationBasis">Initial value of CalculationBasis.</param>
        /// <param name="feeAmount">Initial value of FeeAmount.</param>
        /// <param name="periodicity">Initial value of Periodicity.</param>
        /// <param name="paymentEndOf">Initial value of PaymentEndOf.</param>
        /// <param name="capitalizedInterests">Initial value of CapitalizedInterests.</param>
        /// <param name="excludeClosedDays">Initial value of ExcludeClosedDays.</param>
        /// <param name="activateReworking">Initial value of ActivateReworking.</param>
        /// <param name="activateAnticipation">Initial value of ActivateAnticipation.</param>
        /// <param name="includeCommissionsToReworking">Initial value of IncludeCommissionsToReworking.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        /// <returns></returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")] 
        public static BankContractTerm CreateBankContractTerm(decimal authorizationLimit, global::System.DateTimeOffset contractStartDate, Frequency frequency, CalculateBalances calculateBalances, AvailableBalances availableBalances, decimal notUsed, NotUsedFeeBalancesType notUsedBalType, decimal highestOverdraft, bool subjToLim, bool maximum, decimal alwAmount, CalculationBasisEnum calculationBasis, decimal feeAmount, Periodicity periodicity, Periodicity paymentEndOf, bool capitalizedInterests, bool excludeClosedDays, bool activateReworking, bool activateAnticipation, bool includeCommissionsToReworking, int ver, long ID) {
            // The factory sets only the non-nullable properties; string formulas, Part, StartDate,
            // DateEnd and every navigation link stay null until assigned or materialized. Ver and
            // Id are required here because they are value types with no null state, so leaving
            // them out would silently send zero.
            return new BankContractTerm {
                AuthorizationLimit = authorizationLimit, 
                ContractStartDate = contractStartDate, 
                Frequency = frequency, 
                CalculateBalances = calculateBalances, 
                AvailableBalances = availableBalances, 
                NotUsed = notUsed, 
                NotUsedBalType = notUsedBalType, 
                HighestOverdraft = highestOverdraft, 
                SubjToLim = subjToLim, 
                Maximum = maximum, 
                AlwAmount = alwAmount, 
                CalculationBasis = calculationBasis, 
                FeeAmount = feeAmount, 
                Periodicity = periodicity, 
                PaymentEndOf = paymentEndOf, 
                CapitalizedInterests = capitalizedInterests, 
                ExcludeClosedDays = excludeClosedDays, 
                ActivateReworking = activateReworking, 
                ActivateAnticipation = activateAnticipation, 
                IncludeCommissionsToReworking = includeCommissionsToReworking, 
                Ver = ver, 
                Id = ID
            };
        }
        /// <summary>
        /// There are no comments for Property AuthorizationLimit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AuthorizationLimit")]
        public decimal AuthorizationLimit {
            // Plain backing-field accessors with no change notification, so the client context
            // does not learn of edits by itself; callers must mark the entity as updated before
            // saving.
            get {
                return this._AuthorizationLimit;
            }
            // No range check on the limit: negative or zero values pass through unchanged to the
            // service.
            set {
                this._AuthorizationLimit = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ContractStartDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ContractStartDate")]
        public global::System.DateTimeOffset ContractStartDate {
            // DateTimeOffset keeps the offset it was given, so two values for the same instant
            // with different offsets compare equal but serialize differently.
            get {
                return this._ContractStartDate;
            }
            set {
                this._ContractStartDate = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Frequency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Frequency")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Frequency Frequency {
            // Frequency is an enum; a numeric value outside its defined members can still be
            // assigned and will be sent as-is.
            get {
                return this._Frequency;
            }
            set {
                this._Frequency = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ProximityFormula in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ProximityFormula")]
        public string ProximityFormula {
            // Null means the formula was absent in the payload or never set; an empty string is a
            // distinct value and is kept as given.
            get {
                return this._ProximityFormula;
            }
            set {
                this._ProximityFormula = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AdditionalReworkingDaysFormula in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AdditionalReworkingDaysFormula")]
        public string AdditionalReworkingDaysFormula {
            // Same null handling as ProximityFormula: absence and empty text are not merged.
            get {
                return this._AdditionalReworkingDaysFormula;
            }
            set {
                this._AdditionalReworkingDaysFormula = value;
            }
        }
        /// <summary>
        /// There are no comments for Property CalculateBalances in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CalculateBalances")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CalculateBalances CalculateBalances {
            // Enum-typed, so deserialization depends on the member names of CalculateBalances
            // matching the service schema.
            get {
                return this._CalculateBalances;
            }
            set {
                this._CalculateBalances = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AvailableBalances in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AvailableBalances")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailableBalances AvailableBalances {
            // Enum-typed like CalculateBalances; a renamed member on either side breaks reading
            // this property.
            get {
                return this._AvailableBalances;
            }
            set {
                this._AvailableBalances = value;
            }
        }
        /// <summary>
        /// There are no comments for Property NotUsed in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("NotUsed")]
        public decimal NotUsed {
            // Non-nullable decimal, so a missing value reads as 0 rather than null.
            get {
                return this._NotUsed;
            }
            set {
                this._NotUsed = value;
            }
        }
        /// <summary>
        /// There are no comments for Property NotUsedBalType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("NotUsedBalType")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.NotUsedFeeBalancesType NotUsedBalType {
            // The enum type is NotUsedFeeBalancesType although the property is named
            // NotUsedBalType; the OriginalName attribute ties it to the service name.
            get {
                return this._NotUsedBalType;
            }
            set {
                this._NotUsedBalType = value;
            }
        }
        /// <summary>
        /// There are no comments for Property HighestOverdraft in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("HighestOverdraft")]
        public decimal HighestOverdraft {
            // Non-nullable, so zero and absent cannot be told apart on the client.
            get {
                return this._HighestOverdraft;
            }
            set {
                this._HighestOverdraft = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SubjToLim in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SubjToLim")]
        public bool SubjToLim {
            // Defaults to false when never set.
            get {
                return this._SubjToLim;
            }
            set {
                this._SubjToLim = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Part in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Part")]
        public global::System.Nullable<decimal> Part {
            // Nullable, unlike the other amounts: null means no value, which is different from 0.
            get {
                return this._Part;
            }
            set {
                this._Part = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Maximum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Maximum")]
        public bool Maximum {
            // Defaults to false when never set.
            get {
                return this._Maximum;
            }
            set {
                this._Maximum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AlwAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AlwAmount")]
        public decimal AlwAmount {
            // Paired in meaning with AlwCurr only by name; nothing here checks that a currency is
            // set when an amount is.
            get {
                return this._AlwAmount;
            }
            set {
                this._AlwAmount = value;
            }
        }
        /// <summary>
        /// There are no comments for Property CalculationBasis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CalculationBasis")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CalculationBasisEnum CalculationBasis {
            // The CLR type is CalculationBasisEnum while the wire name stays CalculationBasis.
            get {
                return this._CalculationBasis;
            }
            set {
                this._CalculationBasis = value;
            }
        }
        /// <summary>
        /// There are no comments for Property StartDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("StartDate")]
        public global::System.Nullable<global::System.DateTimeOffset> StartDate {
            // Nullable and separate from the required ContractStartDate; nothing here orders
            // StartDate before DateEnd.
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
            // Null leaves the end open; no check against StartDate is made on assignment.
            get {
                return this._DateEnd;
            }
            set {
                this._DateEnd = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FeeAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FeeAmount")]
        public decimal FeeAmount {
            // Paired by name with FeeCurr; no check links the two.
            get {
                return this._FeeAmount;
            }
            set {
                this._FeeAmount = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Periodicity in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Periodicity")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Periodicity Periodicity {
            // Uses the same Periodicity enum as PaymentEndOf, so a change to that enum affects
            // both properties.
            get {
                return this._Periodicity;
            }
            set {
                this._Periodicity = value;
            }
        }
        /// <summary>
        /// There are no comments for Property PaymentEndOf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("PaymentEndOf")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Periodicity PaymentEndOf {
            // Typed as Periodicity, sharing its members with the Periodicity property.
            get {
                return this._PaymentEndOf;
            }
            set {
                this._PaymentEndOf = value;
            }
        }
        /// <summary>
        /// There are no comments for Property CapitalizedInterests in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CapitalizedInterests")]
        public bool CapitalizedInterests {
            // Defaults to false when never set.
            get {
                return this._CapitalizedInterests;
            }
            set {
                this._CapitalizedInterests = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ExcludeClosedDays in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ExcludeClosedDays")]
        public bool ExcludeClosedDays {
            // Defaults to false when never set.
            get {
                return this._ExcludeClosedDays;
            }
            set {
                this._ExcludeClosedDays = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ActivateReworking in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ActivateReworking")]
        public bool ActivateReworking {
            // Defaults to false when never set.
            get {
                return this._ActivateReworking;
            }
            set {
                this._ActivateReworking = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ActivateAnticipation in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ActivateAnticipation")]
        public bool ActivateAnticipation {
            // Defaults to false when never set.
            get {
                return this._ActivateAnticipation;
            }
            set {
                this._ActivateAnticipation = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IncludeCommissionsToReworking in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IncludeCommissionsToReworking")]
        public bool IncludeCommissionsToReworking {
            // Defaults to false when never set.
            get {
                return this._IncludeCommissionsToReworking;
            }
            set {
                this._IncludeCommissionsToReworking = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            // Int with default 0; the factory requires it so it is always set explicitly.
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
            // Long key named in KeyAttribute; changing it after the entity is tracked changes its
            // identity in the context.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        public AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash Account {
            // Navigation reference; null unless loaded, for example by an expand, or assigned.
            get {
                return this._Account;
            }
            set {
                this._Account = value;
            }
        }
        /// <summary>
        /// There are no comments for Property BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("BankBranch")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch BankBranch {
            // Navigation reference; stays null when not expanded.
            get {
                return this._BankBranch;
            }
            set {
                this._BankBranch = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank Bank {
            // Navigation reference; stays null when not expanded.
            get {
                return this._Bank;
            }
            set {
                this._Bank = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Company in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company Company {
            // Navigation reference; stays null when not expanded.
            get {
                return this._Company;
            }
            set {
                this._Company = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AuthCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AuthCurr")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency AuthCurr {
            // One of three separate Currency links (AuthCurr, AlwCurr, FeeCurr); each must be
            // loaded on its own.
            get {
                return this._AuthCurr;
            }
            set {
                this._AuthCurr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AlwCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AlwCurr")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency AlwCurr {
            // Separate link from AuthCurr even if both point to the same currency.
            get {
                return this._AlwCurr;
            }
            set {
                this._AlwCurr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property FeeCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FeeCurr")]
        public AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency FeeCurr {
            // Separate link from the other two currency properties.
            get {
                return this._FeeCurr;
            }
            set {
                this._FeeCurr = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AuthorizationLimit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AuthorizationLimit;
        /// <summary>
        /// There are no comments for Property ContractStartDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ContractStartDate;
        /// <summary>
        /// There are no comments for Property Frequency in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Frequency _Frequency;
        /// <summary>
        /// There are no comments for Property ProximityFormula in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ProximityFormula;
        /// <summary>
        /// There are no comments for Property AdditionalReworkingDaysFormula in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _AdditionalReworkingDaysFormula;
        /// <summary>
        /// There are no comments for Property CalculateBalances in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CalculateBalances _CalculateBalances;
        /// <summary>
        /// There are no comments for Property AvailableBalances in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.AvailableBalances _AvailableBalances;
        /// <summary>
        /// There are no comments for Property NotUsed in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _NotUsed;
        /// <summary>
        /// There are no comments for Property NotUsedBalType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.NotUsedFeeBalancesType _NotUsedBalType;
        /// <summary>
        /// There are no comments for Property HighestOverdraft in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _HighestOverdraft;
        /// <summary>
        /// There are no comments for Property SubjToLim in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _SubjToLim;
        /// <summary>
        /// There are no comments for Property Part in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<decimal> _Part;
        /// <summary>
        /// There are no comments for Property Maximum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _Maximum;
        /// <summary>
        /// There are no comments for Property AlwAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _AlwAmount;
        /// <summary>
        /// There are no comments for Property CalculationBasis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.CalculationBasisEnum _CalculationBasis;
        /// <summary>
        /// There are no comments for Property StartDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _StartDate;
        /// <summary>
        /// There are no comments for Property DateEnd in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<global::System.DateTimeOffset> _DateEnd;
        /// <summary>
        /// There are no comments for Property FeeAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _FeeAmount;
        /// <summary>
        /// There are no comments for Property Periodicity in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Periodicity _Periodicity;
        /// <summary>
        /// There are no comments for Property PaymentEndOf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Periodicity _PaymentEndOf;
        /// <summary>
        /// There are no comments for Property CapitalizedInterests in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _CapitalizedInterests;
        /// <summary>
        /// There are no comments for Property ExcludeClosedDays in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ExcludeClosedDays;
        /// <summary>
        /// There are no comments for Property ActivateReworking in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ActivateReworking;
        /// <summary>
        /// There are no comments for Property ActivateAnticipation in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ActivateAnticipation;
        /// <summary>
        /// There are no comments for Property IncludeCommissionsToReworking in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IncludeCommissionsToReworking;
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Property Account in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _Account;
        /// <summary>
        /// There are no comments for Property BankBranch in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankBranch _BankBranch;
        /// <summary>
        /// There are no comments for Property Bank in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Bank _Bank;
        /// <summary>
        /// There are no comments for Property Company in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Company _Company;
        /// <summary>
        /// There are no comments for Property AuthCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _AuthCurr;
        /// <summary>
        /// There are no comments for Property AlwCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _AlwCurr;
        /// <summary>
        /// There are no comments for Property FeeCurr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _FeeCurr;
    }
    

    #endregion

}
