#pragma warning disable 1591

namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment {

    /// <summary>
    /// There are no comments for PaymentTransferProperties in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("PaymentTransferProperties")]
    public partial class PaymentTransferProperties {
        
        /// <summary>
        /// Create a new PaymentTransferProperties object.
        /// </summary>
        /// <param name="purpose">Initial value of Purpose.</param>
        /// <param name="dbFlValDate">Initial value of DbFlValDate.</param>
        /// <param name="dbFlStatus">Initial value of DbFlStatus.</param>
        /// <param name="dbFlCntrvAmount">Initial value of DbFlCntrvAmount.</param>
        /// <param name="dbFlFees">Initial value of DbFlFees.</param>
        /// <param name="cfOrigin">Initial value of CfOrigin.</param>
        /// <param name="instructionPriority">Initial value of InstructionPriority.</param>
        /// <param name="trnAmount">Initial value of TrnAmount.</param>
        /// <param name="cntrvAmount">Initial value of CntrvAmount.</param>
        /// <param name="trnDate">Initial value of TrnDate.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static PaymentTransferProperties CreatePaymentTransferProperties(global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.PaymenttTransferPurposeType purpose, global::System.DateTimeOffset dbFlValDate, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus dbFlStatus, decimal dbFlCntrvAmount, decimal dbFlFees, global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.StatementOriginCash cfOrigin, bool instructionPriority, decimal trnAmount, decimal cntrvAmount, global::System.DateTimeOffset trnDate) {
            // Builds the instance through the public setters, which in this class only store the
            // value; the ten parameters cover the members that are neither strings nor Currency or
            // BudgetCode typed, so Reference, Reasons, DbFlDescr, DbFlRef, CntrvCcy, DbFlCntrvCcy,
            // DbFlBdCd, DbFlFeesCcy and TrnCcy keep their default until set afterwards.
            PaymentTransferProperties paymentTransferProperties = new PaymentTransferProperties();
            paymentTransferProperties.Purpose = purpose;
            paymentTransferProperties.DbFlValDate = dbFlValDate;
            paymentTransferProperties.DbFlStatus = dbFlStatus;
            // No range check is made on any amount: a negative, zero or very large decimal is
            // stored as given, and nothing relates DbFlCntrvAmount to TrnAmount or CntrvAmount.
            paymentTransferProperties.DbFlCntrvAmount = dbFlCntrvAmount;
            paymentTransferProperties.DbFlFees = dbFlFees;
            paymentTransferProperties.CfOrigin = cfOrigin;
            paymentTransferProperties.InstructionPriority = instructionPriority;
            // TrnAmount and CntrvAmount are independent inputs; neither is derived from the other,
            // so passing trnAmount 100 and cntrvAmount 0 gives back exactly those two values.
            paymentTransferProperties.TrnAmount = trnAmount;
            paymentTransferProperties.CntrvAmount = cntrvAmount;
            paymentTransferProperties.TrnDate = trnDate;
            // Each call returns a fresh object that is not attached to any DataServiceContext; the
            // class has no key attribute, so instances have no identity of their own.
            return paymentTransferProperties;
        }
        /// <summary>
        /// There are no comments for Purpose in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Purpose")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.PaymenttTransferPurposeType Purpose {
            get {
                return this._Purpose;
            }
            set {
                this._Purpose = value;
            }
        }
        /// <summary>
        /// Backing store for Purpose; the getter and setter read and write it directly, with none
        /// of the partial hooks used by the entity type below.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Payment.PaymenttTransferPurposeType _Purpose;
        
        /// <summary>
        /// There are no comments for Reference in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reference")]
        public string Reference {
            // Plain string: null, empty and any length are accepted and returned unchanged, and
            // null is also what a new instance holds, because the factory does not take this
            // value.
            get {
                return this._Reference;
            }
            set {
                this._Reference = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Reference;
        
        /// <summary>
        /// There are no comments for Reasons in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Reasons")]
        public string Reasons {
            // Same rules as Reference: nothing here trims the text or limits its length, and it
            // stays null until assigned.
            get {
                return this._Reasons;
            }
            set {
                this._Reasons = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Reasons;
        
        /// <summary>
        /// There are no comments for DbFlValDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlValDate")]
        public global::System.DateTimeOffset DbFlValDate {
            get {
                return this._DbFlValDate;
            }
            set {
                this._DbFlValDate = value;
            }
        }
        /// <summary>
        /// If neither the factory nor the setter assigns it, this holds default(DateTimeOffset),
        /// the minimum value with zero offset, and that is what DbFlValDate returns.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _DbFlValDate;
        
        /// <summary>
        /// There are no comments for DbFlStatus in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlStatus")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus DbFlStatus {
            get {
                return this._DbFlStatus;
            }
            set {
                this._DbFlStatus = value;
            }
        }
        /// <summary>
        /// Holds the CashFlowStatus given to the factory; an instance built without the factory
        /// holds that type's default.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.CashFlowStatus _DbFlStatus;
        
        /// <summary>
        /// There are no comments for DbFlCntrvAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlCntrvAmount")]
        public decimal DbFlCntrvAmount {
            // decimal keeps the scale it was given, so 12.50 is returned as 12.50, not 12.5; no
            // rounding to any currency precision happens in this class.
            get {
                return this._DbFlCntrvAmount;
            }
            set {
                this._DbFlCntrvAmount = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _DbFlCntrvAmount;
        
        /// <summary>
        /// There are no comments for DbFlDescr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlDescr")]
        public string DbFlDescr {
            get {
                return this._DbFlDescr;
            }
            set {
                this._DbFlDescr = value;
            }
        }
        /// <summary>
        /// Like the other string members, DbFlDescr is outside the factory and stays null until
        /// set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _DbFlDescr;
        
        /// <summary>
        /// There are no comments for DbFlRef in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlRef")]
        public string DbFlRef {
            get {
                return this._DbFlRef;
            }
            set {
                this._DbFlRef = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _DbFlRef;
        
        /// <summary>
        /// There are no comments for DbFlFees in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlFees")]
        public decimal DbFlFees {
            get {
                return this._DbFlFees;
            }
            set {
                this._DbFlFees = value;
            }
        }
        /// <summary>
        /// A separate amount from DbFlCntrvAmount; nothing here adds or subtracts the two, and its
        /// currency is held in DbFlFeesCcy, which the factory does not set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _DbFlFees;
        
        /// <summary>
        /// There are no comments for CfOrigin in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CfOrigin")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.StatementOriginCash CfOrigin {
            get {
                return this._CfOrigin;
            }
            set {
                this._CfOrigin = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.StatementOriginCash _CfOrigin;
        
        /// <summary>
        /// There are no comments for InstructionPriority in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("InstructionPriority")]
        public bool InstructionPriority {
            // A bool with no nullable form: an instance created without the factory reads false
            // here, so false cannot be told apart from never set.
            get {
                return this._InstructionPriority;
            }
            set {
                this._InstructionPriority = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _InstructionPriority;
        
        /// <summary>
        /// There are no comments for TrnAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnAmount")]
        public decimal TrnAmount {
            get {
                return this._TrnAmount;
            }
            set {
                this._TrnAmount = value;
            }
        }
        /// <summary>
        /// Related to TrnCcy by name only; the two are set independently, so an amount can be
        /// present while TrnCcy is still unset.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _TrnAmount;
        
        /// <summary>
        /// There are no comments for CntrvAmount in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CntrvAmount")]
        public decimal CntrvAmount {
            get {
                return this._CntrvAmount;
            }
            set {
                this._CntrvAmount = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private decimal _CntrvAmount;
        
        /// <summary>
        /// There are no comments for TrnDate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        public global::System.DateTimeOffset TrnDate {
            get {
                return this._TrnDate;
            }
            set {
                this._TrnDate = value;
            }
        }
        /// <summary>
        /// _TrnDate and _DbFlValDate are separate fields; no ordering between the two dates is
        /// checked.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _TrnDate;
        
        /// <summary>
        /// There are no comments for CntrvCcy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CntrvCcy")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency CntrvCcy {
            // Four members share the Currency type: CntrvCcy, DbFlCntrvCcy, DbFlFeesCcy and
            // TrnCcy; each setter touches only its own field, so assigning one currency never
            // fills the others.
            get {
                return this._CntrvCcy;
            }
            set {
                this._CntrvCcy = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _CntrvCcy;
        
        /// <summary>
        /// There are no comments for DbFlCntrvCcy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlCntrvCcy")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency DbFlCntrvCcy {
            get {
                return this._DbFlCntrvCcy;
            }
            set {
                this._DbFlCntrvCcy = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _DbFlCntrvCcy;
        
        /// <summary>
        /// There are no comments for DbFlBdCd in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlBdCd")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCode DbFlBdCd {
            get {
                return this._DbFlBdCd;
            }
            set {
                this._DbFlBdCd = value;
            }
        }
        /// <summary>
        /// The only BudgetCode member; like the currency members it starts unset and is not a
        /// factory parameter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BudgetCode _DbFlBdCd;
        
        /// <summary>
        /// There are no comments for DbFlFeesCcy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DbFlFeesCcy")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency DbFlFeesCcy {
            get {
                return this._DbFlFeesCcy;
            }
            set {
                this._DbFlFeesCcy = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _DbFlFeesCcy;
        
        /// <summary>
        /// There are no comments for TrnCcy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnCcy")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency TrnCcy {
            get {
                return this._TrnCcy;
            }
            set {
                this._TrnCcy = value;
            }
        }
        /// <summary>
        /// Last member of this class; the class neither has a key attribute nor derives from
        /// BaseEntityType, so the context does not track its instances by identity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency _TrnCcy;
    }
}

namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment {

    /// <summary>
    /// There are no comments for BalancingTransferApprovalStepSingle in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int64)
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("BalancingTransferApprovalStepSingle")]
    public partial class BalancingTransferApprovalStepSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransferApprovalStep> {
        /// <summary>
        /// Initialize a new BalancingTransferApprovalStepSingle object.
        /// </summary>
        public BalancingTransferApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new BalancingTransferApprovalStepSingle object.
        /// </summary>
        public BalancingTransferApprovalStepSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new BalancingTransferApprovalStepSingle object.
        /// </summary>
        public BalancingTransferApprovalStepSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransferApprovalStep> query) : 
                base(query) {
        }
        /// <summary>
        /// There are no comments for Property ApprovedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovedBy")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle ApprovedBy {
            // IsComposable comes from the base query; when it is false the path ends in a function
            // that cannot take further segments, so rather than build an unusable request the
            // getter throws NotSupportedException on every read.
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Created on the first read and cached in _ApprovedBy, so repeated reads return
                // the same UserSingle; because this check comes after the composability test, a
                // non-composable query never creates or returns one.
                if ((this._ApprovedBy == null)) {
                    // The child shares this query's DataServiceContext and gets this query's path
                    // with the ApprovedBy segment appended by GetPath, so a query addressing
                    // approval step 5 yields one addressing that step's ApprovedBy; no request is
                    // sent until the child is executed.
                    this._ApprovedBy = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle(base.Context, base.GetPath("ApprovedBy"));
                }
                return this._ApprovedBy;
            }
        }
        /// <summary>
        /// Null until ApprovedBy is first read; there is no setter, so only the getter ever fills
        /// it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserSingle _ApprovedBy;
        
        /// <summary>
        /// There are no comments for Property Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransferSingle Owner {
            // Same guard as ApprovedBy: a query marked non-composable cannot navigate to Owner.
            get {
                if ((base.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Built once with the Owner segment appended to this query's path, then reused; it
                // is a BalancingTransferSingle, so further navigation from it follows that type's
                // members.
                if ((this._Owner == null)) {
                    this._Owner = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransferSingle(base.Context, base.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
        /// <summary>
        /// Cache for Owner; nothing here resets it, so it lives as long as this query object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransferSingle _Owner;
    }

    /// <summary>
    /// There are no comments for BalancingTransferApprovalStep in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id (Edm.Int64)
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    [Microsoft.OData.Client.OriginalNameAttribute("BalancingTransferApprovalStep")]
    public partial class BalancingTransferApprovalStep : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new BalancingTransferApprovalStep object.
        /// </summary>
        /// <param name="approvalDateTime">Initial value of ApprovalDateTime.</param>
        /// <param name="id">Server generated ID key property.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static BalancingTransferApprovalStep CreateBalancingTransferApprovalStep(global::System.DateTimeOffset approvalDateTime, long ID) {
            // Sets the two value-typed members through their setters, so the partial change hooks
            // run for both, first for ApprovalDateTime and then for Id; ApprovedBy and Owner stay
            // null.
            BalancingTransferApprovalStep balancingTransferApprovalStep = new BalancingTransferApprovalStep();
            balancingTransferApprovalStep.ApprovalDateTime = approvalDateTime;
            // The parameter is named ID but feeds Id, the member named by the KeyAttribute, so
            // this value is what the context uses to identify the entity once attached; a value of
            // 0 is not rejected here.
            balancingTransferApprovalStep.Id = ID;
            // The returned object is new and untracked; it has to be attached to or added through
            // a context before any change to it can be saved.
            return balancingTransferApprovalStep;
        }
        /// <summary>
        /// There are no comments for Property ApprovalDateTime in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovalDateTime")]
        public global::System.DateTimeOffset ApprovalDateTime {
            // Without the factory this reads default(DateTimeOffset), since the field has no other
            // initial value.
            get {
                return this._ApprovalDateTime;
            }
            set {
                // Order matters: both Changing hooks run while _ApprovalDateTime still holds the
                // old value, so an implementation can compare old and new or throw to refuse the
                // change, which then leaves the field untouched; both Changed hooks run after the
                // store and see the new value.
                this.OnApprovalDateTimeChanging(value);
                this.ApprovalDateTimeChanging(value);
                this._ApprovalDateTime = value;
                this.ApprovalDateTimeChanged();
                this.OnApprovalDateTimeChanged();
            }
        }
        /// <summary>
        /// Written only by the setter above, so every change passes through the four hooks.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.DateTimeOffset _ApprovalDateTime;
        
        /// <summary>
        /// Partial methods with no body and a void return: by C# rules, if no part of this partial
        /// class implements one, each call to it is dropped together with the evaluation of its
        /// argument, and the setter reduces to a plain store.
        /// </summary>
        partial void OnApprovalDateTimeChanging(global::System.DateTimeOffset value);
        partial void ApprovalDateTimeChanging(global::System.DateTimeOffset value);
        partial void ApprovalDateTimeChanged();
        partial void OnApprovalDateTimeChanged();
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Same hook sequence as ApprovalDateTime; since Id is the key, a throwing OnIdChanging
            // or IdChanging is where a change of key can be refused before _Id is overwritten.
            get {
                return this._Id;
            }
            set {
                this.OnIdChanging(value);
                this.IdChanging(value);
                this._Id = value;
                this.IdChanged();
                this.OnIdChanged();
            }
        }
        /// <summary>
        /// A long, so the key can never be null and an unassigned key reads 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// Declared like the ApprovalDateTime hooks and called in the same order by the Id setter.
        /// </summary>
        partial void OnIdChanging(long value);
        partial void IdChanging(long value);
        partial void IdChanged();
        partial void OnIdChanged();
        /// <summary>
        /// There are no comments for Property ApprovedBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ApprovedBy")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User ApprovedBy {
            // A plain reference with no hooks; after a query it is null unless the request
            // expanded ApprovedBy or the context loaded it.
            get {
                return this._ApprovedBy;
            }
            set {
                this._ApprovedBy = value;
            }
        }
        /// <summary>
        /// Separate from the _ApprovedBy cache in BalancingTransferApprovalStepSingle: that one
        /// holds a query path, this one an object already read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.User _ApprovedBy;
        
        /// <summary>
        /// There are no comments for Property Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransfer Owner {
            // Assigning Owner only replaces this field; the context tracks links between entities
            // separately, so a changed owner is saved only if the link is also reported to it, for
            // example with SetLink.
            get {
                return this._Owner;
            }
            set {
                this._Owner = value;
            }
        }
        /// <summary>
        /// Reference to the parent BalancingTransfer; null on a step built by the factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Payment.BalancingTransfer _Owner;
    }

    /// <summary>
    /// There are no comments for BalancingTransferParticipants in the schema.
    /// </summary>
    /// <KeyProperties>
    /// </KeyProperties>
    [Microsoft.OData.Client.OriginalNameAttribute("BalancingTransferParticipants")]
    public partial class BalancingTransferParticipants {
        /// <summary>
        /// There are no comments for AccToCr in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccToCr")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash AccToCr {
            // The class has only these four members and no factory, so a new instance starts with
            // all four unset; AccToCr and AccToDb share the type Account2Cash, and CreID and DebID
            // share BankAccountIdentifierC.
            get {
                return this._AccToCr;
            }
            set {
                this._AccToCr = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _AccToCr;
        
        /// <summary>
        /// There are no comments for CreID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CreID")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankAccountIdentifierC CreID {
            // No setter here compares CreID with DebID, so the same identifier can be stored in
            // both.
            get {
                return this._CreID;
            }
            set {
                this._CreID = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankAccountIdentifierC _CreID;
        
        /// <summary>
        /// There are no comments for AccToDb in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AccToDb")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash AccToDb {
            // AccToDb and AccToCr are set separately; nothing checks that they differ or that
            // either is present.
            get {
                return this._AccToDb;
            }
            set {
                this._AccToDb = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup.Account2Cash _AccToDb;
        
        /// <summary>
        /// There are no comments for DebID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DebID")]
        public global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankAccountIdentifierC DebID {
            get {
                return this._DebID;
            }
            set {
                this._DebID = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.BankAccountIdentifierC _DebID;
    }
}
#pragma warning restore 1591
