namespace BRADEREX.Cash.BL {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class SR {
        internal SR() {
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Abs.
        /// </summary>
        public static string Abs {
            get {
                return Keys_SR.GetString("Abs");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Acc..
        /// </summary>
        public static string Acc {
            get {
                return Keys_SR.GetString("Acc");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AccFee.
        /// </summary>
        public static string AccFee {
            get {
                return Keys_SR.GetString("AccFee");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AccForPremiums.
        /// </summary>
        public static string AccForPremiums {
            get {
                return Keys_SR.GetString("AccForPremiums");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AccForTerms.
        /// </summary>
        public static string AccForTerms {
            get {
                return Keys_SR.GetString("AccForTerms");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account.
        /// </summary>
        public static string Account {
            get {
                return Keys_SR.GetString("Account");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account to Cash Account.
        /// </summary>
        public static string Account2Cash {
            get {
                return Keys_SR.GetString("Account2Cash");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Balance.
        /// </summary>
        public static string AccountBalance {
            get {
                return Keys_SR.GetString("AccountBalance");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Account Bal.
        /// </summary>
        public static string AccountBalanceBnk {
            get {
                return Keys_SR.GetString("AccountBalanceBnk");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Account Bal.
        /// </summary>
        public static string AccountBalanceCf {
            get {
                return Keys_SR.GetString("AccountBalanceCf");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Base to Cash Account.
        /// </summary>
        public static string AccountBase2Cash {
            get {
                return Keys_SR.GetString("AccountBase2Cash");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account From.
        /// </summary>
        public static string AccountFrom {
            get {
                return Keys_SR.GetString("AccountFrom");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Group.
        /// </summary>
        public static string AccountGroups {
            get {
                return Keys_SR.GetString("AccountGroups");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account ID Type.
        /// </summary>
        public static string AccountIdType {
            get {
                return Keys_SR.GetString("AccountIdType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account ID Value.
        /// </summary>
        public static string AccountIdValue {
            get {
                return Keys_SR.GetString("AccountIdValue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Management Fee.
        /// </summary>
        public static string AccountManagamentFee {
            get {
                return Keys_SR.GetString("AccountManagamentFee");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beneficiary account no.
        /// </summary>
        public static string AccountNumber {
            get {
                return Keys_SR.GetString("AccountNumber");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Ref.
        /// </summary>
        public static string AccountRef {
            get {
                return Keys_SR.GetString("AccountRef");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accounts.
        /// </summary>
        public static string Accounts {
            get {
                return Keys_SR.GetString("Accounts");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Accounts Groupings.
        /// </summary>
        public static string AccountsGroupings {
            get {
                return Keys_SR.GetString("AccountsGroupings");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account To.
        /// </summary>
        public static string AccountTo {
            get {
                return Keys_SR.GetString("AccountTo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Type.
        /// </summary>
        public static string AccountTypeSelection {
            get {
                return Keys_SR.GetString("AccountTypeSelection");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AccToCr.
        /// </summary>
        public static string AccToCr {
            get {
                return Keys_SR.GetString("AccToCr");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AccToDb.
        /// </summary>
        public static string AccToDb {
            get {
                return Keys_SR.GetString("AccToDb");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate Anticipation History.
        /// </summary>
        public static string ActivateAnticipation {
            get {
                return Keys_SR.GetString("ActivateAnticipation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Activate Reworking.
        /// </summary>
        public static string ActivateReworking {
            get {
                return Keys_SR.GetString("ActivateReworking");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual Param Values (QACS only).
        /// </summary>
        public static string ActualParamValues {
            get {
                return Keys_SR.GetString("ActualParamValues");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom Actual Parameters Values (Must fill all fileds above the current selection).
        /// </summary>
        public static string ActualParamValuesMustBeFilled {
            get {
                return Keys_SR.GetString("ActualParamValuesMustBeFilled");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Info.
        /// </summary>
        public static string AdditionalInfo {
            get {
                return Keys_SR.GetString("AdditionalInfo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Reworking Days.
        /// </summary>
        public static string AdditionalReworkingDaysFormula {
            get {
                return Keys_SR.GetString("AdditionalReworkingDaysFormula");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Additional Transaction Info.
        /// </summary>
        public static string AdditionalTransactionInfo {
            get {
                return Keys_SR.GetString("AdditionalTransactionInfo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address Line 1.
        /// </summary>
        public static string AddressLine1 {
            get {
                return Keys_SR.GetString("AddressLine1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Address Line 2.
        /// </summary>
        public static string AddressLine2 {
            get {
                return Keys_SR.GetString("AddressLine2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual.
        /// </summary>
        public static string AFBalanceTypeActual {
            get {
                return Keys_SR.GetString("AFBalanceTypeActual");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delta (Actual &lt;- Forecast).
        /// </summary>
        public static string AFBalanceTypeDeltaAF {
            get {
                return Keys_SR.GetString("AFBalanceTypeDeltaAF");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delta % (Actual &lt;- Forecast).
        /// </summary>
        public static string AFBalanceTypeDeltaAFpct {
            get {
                return Keys_SR.GetString("AFBalanceTypeDeltaAFpct");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delta (Forecast -&gt; Actual).
        /// </summary>
        public static string AFBalanceTypeDeltaFA {
            get {
                return Keys_SR.GetString("AFBalanceTypeDeltaFA");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delta % (Forecast -&gt; Actual).
        /// </summary>
        public static string AFBalanceTypeDeltaFApct {
            get {
                return Keys_SR.GetString("AFBalanceTypeDeltaFApct");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forecast.
        /// </summary>
        public static string AFBalanceTypeForecast {
            get {
                return Keys_SR.GetString("AFBalanceTypeForecast");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All.
        /// </summary>
        public static string All {
            get {
                return Keys_SR.GetString("All");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All Accounts.
        /// </summary>
        public static string AllAccounts {
            get {
                return Keys_SR.GetString("AllAccounts");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transactions Level.
        /// </summary>
        public static string AllAuthorized {
            get {
                return Keys_SR.GetString("AllAuthorized");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Other flow code is not selected, but transactions have different flow codes.
        /// </summary>
        public static string AllCashFlowMustHaveSameFlowCodeIfOtherFlowCodeIsNotSelected {
            get {
                return Keys_SR.GetString("AllCashFlowMustHaveSameFlowCodeIfOtherFlowCodeIsNotSelected");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flow Code for Debit and Credit Legs are mandatory for generating Intercompany entry.
        /// </summary>
        public static string AllIntercoFlowCodesRequired {
            get {
                return Keys_SR.GetString("AllIntercoFlowCodesRequired");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allocation of Fees.
        /// </summary>
        public static string AllocationOfFees {
            get {
                return Keys_SR.GetString("AllocationOfFees");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Allow multiple values (separate using ; or any combination of whitespaces, end line or tab characters, while pasting X will copy all values e.g. value1;value2;value3;value4).
        /// </summary>
        public static string AllowMultipleValue {
            get {
                return Keys_SR.GetString("AllowMultipleValue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All selected transactions must have the same account.
        /// </summary>
        public static string AllSelectedBankTransactionsMustHaveSameAccount {
            get {
                return Keys_SR.GetString("AllSelectedBankTransactionsMustHaveSameAccount");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alwnc. Amount.
        /// </summary>
        public static string AlwAmount {
            get {
                return Keys_SR.GetString("AlwAmount");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alwnc. Cur.
        /// </summary>
        public static string AlwCurr {
            get {
                return Keys_SR.GetString("AlwCurr");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amortizations Code.
        /// </summary>
        public static string AmortizationsCode {
            get {
                return Keys_SR.GetString("AmortizationsCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amount.
        /// </summary>
        public static string Amount {
            get {
                return Keys_SR.GetString("Amount");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amounts Alignment Cre. %.
        /// </summary>
        public static string AmountAlignmentCredit {
            get {
                return Keys_SR.GetString("AmountAlignmentCredit");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amounts Alignment Deb. %.
        /// </summary>
        public static string AmountAlignmentDebit {
            get {
                return Keys_SR.GetString("AmountAlignmentDebit");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amount Calc. Type.
        /// </summary>
        public static string AmountCalcType {
            get {
                return Keys_SR.GetString("AmountCalcType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floor.
        /// </summary>
        public static string AmountFloor {
            get {
                return Keys_SR.GetString("AmountFloor");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amount Percentage can not be empty!.
        /// </summary>
        public static string AmountPercentageNull {
            get {
                return Keys_SR.GetString("AmountPercentageNull");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amounts Alignment %.
        /// </summary>
        public static string AmountsAlignment {
            get {
                return Keys_SR.GetString("AmountsAlignment");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amounts Steps.
        /// </summary>
        public static string AmountSteps {
            get {
                return Keys_SR.GetString("AmountSteps");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to App. In.
        /// </summary>
        public static string ApplicableIn {
            get {
                return Keys_SR.GetString("ApplicableIn");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Applicable in.
        /// </summary>
        public static string ApplicableInGen {
            get {
                return Keys_SR.GetString("ApplicableInGen");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to App. In.
        /// </summary>
        public static string ApplicableInRec {
            get {
                return Keys_SR.GetString("ApplicableInRec");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Applied Period.
        /// </summary>
        public static string AppliedPeriod {
            get {
                return Keys_SR.GetString("AppliedPeriod");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Applied Rate.
        /// </summary>
        public static string AppliedRate {
            get {
                return Keys_SR.GetString("AppliedRate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Approval Steps.
        /// </summary>
        public static string ApprovalSteps {
            get {
                return Keys_SR.GetString("ApprovalSteps");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Approved.
        /// </summary>
        public static string Approved {
            get {
                return Keys_SR.GetString("Approved");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ask Bid.
        /// </summary>
        public static string AskBid {
            get {
                return Keys_SR.GetString("AskBid");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to At least one Date must be initialized.
        /// </summary>
        public static string AtLeast1DateMustBeInitialized {
            get {
                return Keys_SR.GetString("AtLeast1DateMustBeInitialized");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transactions Currency.
        /// </summary>
        public static string AuthCurr {
            get {
                return Keys_SR.GetString("AuthCurr");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authorization Limit.
        /// </summary>
        public static string AuthorizationLimit {
            get {
                return Keys_SR.GetString("AuthorizationLimit");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authorization amount should be greater or equal to Validation amount.
        /// </summary>
        public static string AuthorizationShouldBeGreaterOrEqualToValidationLimit {
            get {
                return Keys_SR.GetString("AuthorizationShouldBeGreaterOrEqualToValidationLimit");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic.
        /// </summary>
        public static string Automatic {
            get {
                return Keys_SR.GetString("Automatic");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic Balancing.
        /// </summary>
        public static string AutomaticBalancing {
            get {
                return Keys_SR.GetString("AutomaticBalancing");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic Balancing Filter.
        /// </summary>
        public static string AutomaticBalancingFilter {
            get {
                return Keys_SR.GetString("AutomaticBalancingFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic Cash Pooling Term.
        /// </summary>
        public static string AutomaticCashPoolingTerm {
            get {
                return Keys_SR.GetString("AutomaticCashPoolingTerm");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic.
        /// </summary>
        public static string AutomaticGen {
            get {
                return Keys_SR.GetString("AutomaticGen");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic.
        /// </summary>
        public static string AutomaticRec {
            get {
                return Keys_SR.GetString("AutomaticRec");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Availability Condition.
        /// </summary>
        public static string AvailabilityCondition {
            get {
                return Keys_SR.GetString("AvailabilityCondition");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available.
        /// </summary>
        public static string Available {
            get {
                return Keys_SR.GetString("Available");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Available Balances.
        /// </summary>
        public static string AvailableBalances {
            get {
                return Keys_SR.GetString("AvailableBalances");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average.
        /// </summary>
        public static string Average {
            get {
                return Keys_SR.GetString("Average");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Average Of Number.
        /// </summary>
        public static string AvrgOfNmbr {
            get {
                return Keys_SR.GetString("AvrgOfNmbr");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Grouping Type.
        /// </summary>
        public static string BalanceGroupingType {
            get {
                return Keys_SR.GetString("BalanceGroupingType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Rows.
        /// </summary>
        public static string BalanceRows {
            get {
                return Keys_SR.GetString("BalanceRows");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Base Retained Balance.
        /// </summary>
        public static string BalanceToRetain {
            get {
                return Keys_SR.GetString("BalanceToRetain");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance.
        /// </summary>
        public static string BalanceWatermarkBnkC {
            get {
                return Keys_SR.GetString("BalanceWatermarkBnkC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance.
        /// </summary>
        public static string BalanceWatermarkCF {
            get {
                return Keys_SR.GetString("BalanceWatermarkCF");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to GL Type.
        /// </summary>
        public static string BalancingGlType {
            get {
                return Keys_SR.GetString("BalancingGlType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balancing Tolerance.
        /// </summary>
        public static string BalancingTolerance {
            get {
                return Keys_SR.GetString("BalancingTolerance");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balancing Transaction.
        /// </summary>
        public static string BalancingTransaction {
            get {
                return Keys_SR.GetString("BalancingTransaction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balancing Transfer Template.
        /// </summary>
        public static string BalancingTransferTemplate {
            get {
                return Keys_SR.GetString("BalancingTransferTemplate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Type.
        /// </summary>
        public static string BalancingType {
            get {
                return Keys_SR.GetString("BalancingType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Average.
        /// </summary>
        public static string BalAvrg {
            get {
                return Keys_SR.GetString("BalAvrg");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Transaction.
        /// </summary>
        public static string BalTransaction {
            get {
                return Keys_SR.GetString("BalTransaction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank.
        /// </summary>
        public static string Bank {
            get {
                return Keys_SR.GetString("Bank");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Acc. ID.
        /// </summary>
        public static string BankAccountID {
            get {
                return Keys_SR.GetString("BankAccountID");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Accounts.
        /// </summary>
        public static string BankAccounts {
            get {
                return Keys_SR.GetString("BankAccounts");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account.
        /// </summary>
        public static string BankAccountsPool {
            get {
                return Keys_SR.GetString("BankAccountsPool");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Type.
        /// </summary>
        public static string BankAccountType {
            get {
                return Keys_SR.GetString("BankAccountType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Pools.
        /// </summary>
        public static string BankAccPools {
            get {
                return Keys_SR.GetString("BankAccPools");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Balance Availability.
        /// </summary>
        public static string BankBalanceAvailability {
            get {
                return Keys_SR.GetString("BankBalanceAvailability");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Branch.
        /// </summary>
        public static string BankBranch {
            get {
                return Keys_SR.GetString("BankBranch");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Leg Condition.
        /// </summary>
        public static string BankBranches {
            get {
                return Keys_SR.GetString("BankBranches");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Cancellation.
        /// </summary>
        public static string BankCancellation {
            get {
                return Keys_SR.GetString("BankCancellation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Communication.
        /// </summary>
        public static string BankCommunication {
            get {
                return Keys_SR.GetString("BankCommunication");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Condition.
        /// </summary>
        public static string BankCondition {
            get {
                return Keys_SR.GetString("BankCondition");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Contracts Term.
        /// </summary>
        public static string BankContractTerm {
            get {
                return Keys_SR.GetString("BankContractTerm");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DTS Bank File Structure.
        /// </summary>
        public static string BankFileStructure {
            get {
                return Keys_SR.GetString("BankFileStructure");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Team.
        /// </summary>
        public static string BankFileStructureDTS {
            get {
                return Keys_SR.GetString("BankFileStructureDTS");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Groups.
        /// </summary>
        public static string BankGroups {
            get {
                return Keys_SR.GetString("BankGroups");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Banking Batch.
        /// </summary>
        public static string BankingBatch {
            get {
                return Keys_SR.GetString("BankingBatch");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank File.
        /// </summary>
        public static string BankingFile {
            get {
                return Keys_SR.GetString("BankingFile");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Banking Status.
        /// </summary>
        public static string BankingStatus {
            get {
                return Keys_SR.GetString("BankingStatus");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Banking Status Error.
        /// </summary>
        public static string BankingStatusError {
            get {
                return Keys_SR.GetString("BankingStatusError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Banks.
        /// </summary>
        public static string Banks {
            get {
                return Keys_SR.GetString("Banks");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Transaction.
        /// </summary>
        public static string BankTransaction {
            get {
                return Keys_SR.GetString("BankTransaction");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Set transaction to pending and remove associated cashflow.
        /// </summary>
        public static string BankTransactionOnHold {
            get {
                return Keys_SR.GetString("BankTransactionOnHold");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Transaction Origin.
        /// </summary>
        public static string BankTransactionOrigin {
            get {
                return Keys_SR.GetString("BankTransactionOrigin");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Transaction Field.
        /// </summary>
        public static string BankTrnField {
            get {
                return Keys_SR.GetString("BankTrnField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Selected batches are succesfully sent to bank for payment.
        /// </summary>
        public static string BatchSendToBankSuccessfully {
            get {
                return Keys_SR.GetString("BatchSendToBankSuccessfully");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BenCountryCode.
        /// </summary>
        public static string BenCountryCode {
            get {
                return Keys_SR.GetString("BenCountryCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beneficiary.
        /// </summary>
        public static string Beneficiary {
            get {
                return Keys_SR.GetString("Beneficiary");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beneficiary Code.
        /// </summary>
        public static string BeneficiaryCode {
            get {
                return Keys_SR.GetString("BeneficiaryCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bene. Country Code.
        /// </summary>
        public static string BeneficiaryCountryCode {
            get {
                return Keys_SR.GetString("BeneficiaryCountryCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bene. Name.
        /// </summary>
        public static string BeneficiaryName {
            get {
                return Keys_SR.GetString("BeneficiaryName");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bene. Nation. Id.
        /// </summary>
        public static string BeneficiaryNationalId {
            get {
                return Keys_SR.GetString("BeneficiaryNationalId");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bene. Post. Code.
        /// </summary>
        public static string BeneficiaryPostalCode {
            get {
                return Keys_SR.GetString("BeneficiaryPostalCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bene. Type ID.
        /// </summary>
        public static string BeneficiaryTypeId {
            get {
                return Keys_SR.GetString("BeneficiaryTypeId");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biannually.
        /// </summary>
        public static string Biannually {
            get {
                return Keys_SR.GetString("Biannually");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SWIFT code.
        /// </summary>
        public static string BIC {
            get {
                return Keys_SR.GetString("BIC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Account in Transactions Metadata Table (or SQL Query).
        /// </summary>
        public static string BMT_Account {
            get {
                return Keys_SR.GetString("BMT_Account");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Bank in Transactions Metadata Table (or SQL Query).
        /// </summary>
        public static string BMT_Bank {
            get {
                return Keys_SR.GetString("BMT_Bank");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to - Company in Transactions Metadata Table (or SQL Query).
        /// </summary>
        public static string BMT_Company {
            get {
                return Keys_SR.GetString("BMT_Company");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Balance Impact.
        /// </summary>
        public static string BnkBalanceImpact {
            get {
                return Keys_SR.GetString("BnkBalanceImpact");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank File Entry Details.
        /// </summary>
        public static string BnkFileEntryDetails {
            get {
                return Keys_SR.GetString("BnkFileEntryDetails");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank File Entry to Bank Account Transaction.
        /// </summary>
        public static string BnkFileEntryLink2Cash {
            get {
                return Keys_SR.GetString("BnkFileEntryLink2Cash");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank File Entry to Cash Account with errors.
        /// </summary>
        public static string BnkFileEntryLink2CashImportError {
            get {
                return Keys_SR.GetString("BnkFileEntryLink2CashImportError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank File Statement to Bank Account Transaction.
        /// </summary>
        public static string BnkFileStatementLink2Cash {
            get {
                return Keys_SR.GetString("BnkFileStatementLink2Cash");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank File Statement to Cash Account.
        /// </summary>
        public static string BnkFileStatementLink2CashImportError {
            get {
                return Keys_SR.GetString("BnkFileStatementLink2CashImportError");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank Statement Types.
        /// </summary>
        public static string BnkStatementTypes {
            get {
                return Keys_SR.GetString("BnkStatementTypes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Both.
        /// </summary>
        public static string Both {
            get {
                return Keys_SR.GetString("Both");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Branch Country.
        /// </summary>
        public static string BranchCountry {
            get {
                return Keys_SR.GetString("BranchCountry");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Account Unit.
        /// </summary>
        public static string Branches {
            get {
                return Keys_SR.GetString("Branches");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create breakdown between for more than 1 Cash Flow.
        /// </summary>
        public static string BreakdownForMoreThan1CF {
            get {
                return Keys_SR.GetString("BreakdownForMoreThan1CF");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Breakdown Rule.
        /// </summary>
        public static string BreakdownRule {
            get {
                return Keys_SR.GetString("BreakdownRule");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bsd. Rpt.
        /// </summary>
        public static string BsdReport {
            get {
                return Keys_SR.GetString("BsdReport");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bsd. Report File Store.
        /// </summary>
        public static string BsdReportFileStore {
            get {
                return Keys_SR.GetString("BsdReportFileStore");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTC.
        /// </summary>
        public static string BTC {
            get {
                return Keys_SR.GetString("BTC");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTC 2 Flow Code Correspondence.
        /// </summary>
        public static string Btc2FlowCorrespondence {
            get {
                return Keys_SR.GetString("Btc2FlowCorrespondence");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTC 2 Flow Code Correspondence Bmt.
        /// </summary>
        public static string Btc2FlowCorrespondenceBmt {
            get {
                return Keys_SR.GetString("Btc2FlowCorrespondenceBmt");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTC 2 Flow Code Single Correspondence.
        /// </summary>
        public static string Btc2FlowSingleCorrespondence {
            get {
                return Keys_SR.GetString("Btc2FlowSingleCorrespondence");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTC Code  ], [Value.
        /// </summary>
        public static string BTCCodeAndLocal {
            get {
                return Keys_SR.GetString("BTCCodeAndLocal");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTC   Value.
        /// </summary>
        public static string BTCLocal {
            get {
                return Keys_SR.GetString("BTCLocal");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BTCs.
        /// </summary>
        public static string BTCs {
            get {
                return Keys_SR.GetString("BTCs");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Budget.
        /// </summary>
        public static string Budget {
            get {
                return Keys_SR.GetString("Budget");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Budget Code.
        /// </summary>
        public static string BudgetCode {
            get {
                return Keys_SR.GetString("BudgetCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Budget Codes.
        /// </summary>
        public static string BudgetCodes {
            get {
                return Keys_SR.GetString("BudgetCodes");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Screen Interface.
        /// </summary>
        public static string BudgetCodeSelectionType {
            get {
                return Keys_SR.GetString("BudgetCodeSelectionType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Budget Code Substitution Rule.
        /// </summary>
        public static string BudgetCodeSubstitutionRule {
            get {
                return Keys_SR.GetString("BudgetCodeSubstitutionRule");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buy.
        /// </summary>
        public static string Buy {
            get {
                return Keys_SR.GetString("Buy");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate Interest Negative.
        /// </summary>
        public static string CalcInterestForNegativeRates {
            get {
                return Keys_SR.GetString("CalcInterestForNegativeRates");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate Balances.
        /// </summary>
        public static string CalculateBalances {
            get {
                return Keys_SR.GetString("CalculateBalances");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculate by System.
        /// </summary>
        public static string CalculateBySystem {
            get {
                return Keys_SR.GetString("CalculateBySystem");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculated Balance.
        /// </summary>
        public static string CalculatedBalance {
            get {
                return Keys_SR.GetString("CalculatedBalance");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Basis.
        /// </summary>
        public static string CalculationBasis {
            get {
                return Keys_SR.GetString("CalculationBasis");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Computation Rule 360.
        /// </summary>
        public static string CalculationBasisEnumBasis360 {
            get {
                return Keys_SR.GetString("CalculationBasisEnumBasis360");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Computation Rule 365.
        /// </summary>
        public static string CalculationBasisEnumBasis365 {
            get {
                return Keys_SR.GetString("CalculationBasisEnumBasis365");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Custom.
        /// </summary>
        public static string CalculationBasisEnumBasisCustom {
            get {
                return Keys_SR.GetString("CalculationBasisEnumBasisCustom");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Calculation Type.
        /// </summary>
        public static string CalculationType {
            get {
                return Keys_SR.GetString("CalculationType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancellation of Matching between Bank Transaction Entries and Cash Entries.
        /// </summary>
        public static string CancelateBankEntities {
            get {
                return Keys_SR.GetString("CancelateBankEntities");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancellation of Cash Flow Matching.
        /// </summary>
        public static string CancelateFlowEntities {
            get {
                return Keys_SR.GetString("CancelateFlowEntities");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancellation of Clearing of Batches in Back Office Systems.
        /// </summary>
        public static string CancelateSendTransferToBank {
            get {
                return Keys_SR.GetString("CancelateSendTransferToBank");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancellation.
        /// </summary>
        public static string Cancellation {
            get {
                return Keys_SR.GetString("Cancellation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancellation Proposition.
        /// </summary>
        public static string CancellProposition {
            get {
                return Keys_SR.GetString("CancellProposition");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot create a correction row without the initial row.
        /// </summary>
        public static string CannotCreateCorrectionWthoutInitial {
            get {
                return Keys_SR.GetString("CannotCreateCorrectionWthoutInitial");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Capitalized Interests.
        /// </summary>
        public static string CapitalizedInterests {
            get {
                return Keys_SR.GetString("CapitalizedInterests");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Chart Definition.
        /// </summary>
        public static string CashBalanceChartStructure {
            get {
                return Keys_SR.GetString("CashBalanceChartStructure");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Balance Portlet Rights.
        /// </summary>
        public static string CashBalancePortletRights {
            get {
                return Keys_SR.GetString("CashBalancePortletRights");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank &amp; Cash Account Balances Impact.
        /// </summary>
        public static string CashBnkBalanceImpact {
            get {
                return Keys_SR.GetString("CashBnkBalanceImpact");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank &amp; Cash Account Bal..
        /// </summary>
        public static string CashBnkBalanceImpact2 {
            get {
                return Keys_SR.GetString("CashBnkBalanceImpact2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank &amp; Cash Acc. Bal. Impact.
        /// </summary>
        public static string CashBnkBalanceImpact2I {
            get {
                return Keys_SR.GetString("CashBnkBalanceImpact2I");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bank &amp; Cash Account Bal. Imp. Typ..
        /// </summary>
        public static string CashBnkBalanceImpactI {
            get {
                return Keys_SR.GetString("CashBnkBalanceImpactI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CashFlow.
        /// </summary>
        public static string CashFlow {
            get {
                return Keys_SR.GetString("CashFlow");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External ID to be used as link between the cash flow and the XRT document..
        /// </summary>
        public static string CashFlow_ExternalRef_Hint {
            get {
                return Keys_SR.GetString("CashFlow_ExternalRef_Hint");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CashFlow Generator.
        /// </summary>
        public static string CashFlow_Generator {
            get {
                return Keys_SR.GetString("CashFlow_Generator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CashFlow Number as reference to users and used in report..
        /// </summary>
        public static string CashFlow_Number_Hint {
            get {
                return Keys_SR.GetString("CashFlow_Number_Hint");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CashFlow Route to understand the day of data creation..
        /// </summary>
        public static string CashFlow_Route_Hint {
            get {
                return Keys_SR.GetString("CashFlow_Route_Hint");
            }
        }
        
        public static string CashFlowBalanceImpact {
            get {
                return Keys_SR.GetString("CashFlowBalanceImpact");
            }
        }
        
        public static string CashFlowBalanceImpact2 {
            get {
                return Keys_SR.GetString("CashFlowBalanceImpact2");
            }
        }
        
        public static string CashFlowBalanceImpact2I {
            get {
                return Keys_SR.GetString("CashFlowBalanceImpact2I");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Bal. Imp. Type..
        /// </summary>
        public static string CashFlowBalanceImpactI {
            get {
                return Keys_SR.GetString("CashFlowBalanceImpactI");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Cancellation Amount.
        /// </summary>
        public static string CashFlowCancellationAmountImportCalculator {
            get {
                return Keys_SR.GetString("CashFlowCancellationAmountImportCalculator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Direction.
        /// </summary>
        public static string CashFlowDirectionImportCalculator {
            get {
                return Keys_SR.GetString("CashFlowDirectionImportCalculator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Entry.
        /// </summary>
        public static string CashFlowEntry {
            get {
                return Keys_SR.GetString("CashFlowEntry");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to External Reference.
        /// </summary>
        public static string CashFlowExternalRef {
            get {
                return Keys_SR.GetString("CashFlowExternalRef");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Field.
        /// </summary>
        public static string CashFlowField {
            get {
                return Keys_SR.GetString("CashFlowField");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Field Value.
        /// </summary>
        public static string CashFlowFieldValue {
            get {
                return Keys_SR.GetString("CashFlowFieldValue");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Origin.
        /// </summary>
        public static string CashFlowOrigin {
            get {
                return Keys_SR.GetString("CashFlowOrigin");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source selected is not allowed..
        /// </summary>
        public static string CashFlowOriginIsNotAllowedForThisOperation {
            get {
                return Keys_SR.GetString("CashFlowOriginIsNotAllowedForThisOperation");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flows.
        /// </summary>
        public static string CashFlows {
            get {
                return Keys_SR.GetString("CashFlows");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flows Generator.
        /// </summary>
        public static string CashFlowsGenerator {
            get {
                return Keys_SR.GetString("CashFlowsGenerator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual.
        /// </summary>
        public static string CashFlowStatus_Actual {
            get {
                return Keys_SR.GetString("CashFlowStatus_Actual");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmed.
        /// </summary>
        public static string CashFlowStatus_Confirmed {
            get {
                return Keys_SR.GetString("CashFlowStatus_Confirmed");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Original.
        /// </summary>
        public static string CashFlowStatus_Original {
            get {
                return Keys_SR.GetString("CashFlowStatus_Original");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Trn. Currency.
        /// </summary>
        public static string CashFlowTransactionCurrencyImportCalculator {
            get {
                return Keys_SR.GetString("CashFlowTransactionCurrencyImportCalculator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Flow Val. Date.
        /// </summary>
        public static string CashFlowValueDateImportCalculator {
            get {
                return Keys_SR.GetString("CashFlowValueDateImportCalculator");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grid Code.
        /// </summary>
        public static string CashGridCode {
            get {
                return Keys_SR.GetString("CashGridCode");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Widget Content Definition Filter.
        /// </summary>
        public static string CashGridFilter {
            get {
                return Keys_SR.GetString("CashGridFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Widget Content Rights.
        /// </summary>
        public static string CashGridRights {
            get {
                return Keys_SR.GetString("CashGridRights");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Widget Content Definition.
        /// </summary>
        public static string CashGridStructure {
            get {
                return Keys_SR.GetString("CashGridStructure");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Management Transfer.
        /// </summary>
        public static string CashManagementTransfer {
            get {
                return Keys_SR.GetString("CashManagementTransfer");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portlet Definition Filter.
        /// </summary>
        public static string CashPortletFilter {
            get {
                return Keys_SR.GetString("CashPortletFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portlet Definition.
        /// </summary>
        public static string CashPortletStructure {
            get {
                return Keys_SR.GetString("CashPortletStructure");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dynamic Structure Definition Filter.
        /// </summary>
        public static string CashPositionFilter {
            get {
                return Keys_SR.GetString("CashPositionFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Ignored Entries of Layer-1.
        /// </summary>
        public static string CashRcnEngineStat_IgnoredEnt1 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_IgnoredEnt1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Imported Entries of Layer-1.
        /// </summary>
        public static string CashRcnEngineStat_ImpEnt1 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_ImpEnt1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Imported Entries of Layer-2.
        /// </summary>
        public static string CashRcnEngineStat_ImpEnt2 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_ImpEnt2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Entries of Layer-1 Added to Pre-Results.
        /// </summary>
        public static string CashRcnEngineStat_PreEnt1New {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_PreEnt1New");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Entries of Layer-2 Added to Pre-Results.
        /// </summary>
        public static string CashRcnEngineStat_PreEnt2New {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_PreEnt2New");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of Results in Pre-Results.
        /// </summary>
        public static string CashRcnEngineStat_PreResults {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_PreResults");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Rec. Entries of Layer-1.
        /// </summary>
        public static string CashRcnEngineStat_RecEnt1 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_RecEnt1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Rec. Entries of Layer-2.
        /// </summary>
        public static string CashRcnEngineStat_RecEnt2 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_RecEnt2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Rejected Entries of Layer-1.
        /// </summary>
        public static string CashRcnEngineStat_RejectEnt1 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_RejectEnt1");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Rejected Entries of Layer-2.
        /// </summary>
        public static string CashRcnEngineStat_RejectEnt2 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_RejectEnt2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Elapsed (in Seconds).
        /// </summary>
        public static string CashRcnEngineStat_TimeSpent {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_TimeSpent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No. of Updated Entries while Reconciling Entries of Layer-2.
        /// </summary>
        public static string CashRcnEngineStat_UpdEnt2 {
            get {
                return Keys_SR.GetString("CashRcnEngineStat_UpdEnt2");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconciliation Rule Parameters.
        /// </summary>
        public static string CashRcnProcess2Params {
            get {
                return Keys_SR.GetString("CashRcnProcess2Params");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reconciliation Rule.
        /// </summary>
        public static string CashRcnProcess2Rule {
            get {
                return Keys_SR.GetString("CashRcnProcess2Rule");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reporting.
        /// </summary>
        public static string CashRcnStatsByDate {
            get {
                return Keys_SR.GetString("CashRcnStatsByDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reporting Filter.
        /// </summary>
        public static string CashRcnStatsByDateFilter {
            get {
                return Keys_SR.GetString("CashRcnStatsByDateFilter");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reporting Definition.
        /// </summary>
        public static string CashRcnStatsByDateStructure {
            get {
                return Keys_SR.GetString("CashRcnStatsByDateStructure");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cash Reporting.
        /// </summary>
        public static string CashReporting {
            get {
                return Keys_SR.GetString("CashReporting");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cur.
        /// </summary>
        public static string Ccy {
            get {
                return Keys_SR.GetString("Ccy");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cel.
        /// </summary>
        public static string Ceiling {
            get {
                return Keys_SR.GetString("Ceiling");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ceilings are unique on the same account/transaction relationship.
        /// </summary>
        public static string CeilingsUnique {
            get {
                return Keys_SR.GetString("CeilingsUnique");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cent.
        /// </summary>
        public static string Cent {
            get {
                return Keys_SR.GetString("Cent");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bnk.
        /// </summary>
        public static string ChargesAcctId {
            get {
                return Keys_SR.GetString("ChargesAcctId");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Charges Account Type.
        /// </summary>
        public static string ChargesAcctType {
            get {
                return Keys_SR.GetString("ChargesAcctType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chart Type.
        /// </summary>
        public static string ChartType {
            get {
                return Keys_SR.GetString("ChartType");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chq. NB.
        /// </summary>
        public static string ChequeNB {
            get {
                return Keys_SR.GetString("ChequeNB");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Child Entity.
        /// </summary>
        public static string ChildEntity {
            get {
                return Keys_SR.GetString("ChildEntity");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to City.
        /// </summary>
        public static string City {
            get {
                return Keys_SR.GetString("City");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close Balance On TRN DATE.
        /// </summary>
        public static string ClosingBalanceOnTrnDate {
            get {
                return Keys_SR.GetString("ClosingBalanceOnTrnDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close Balance On VAL DATE.
        /// </summary>
        public static string ClosingBalanceOnValueDate {
            get {
                return Keys_SR.GetString("ClosingBalanceOnValueDate");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CMNFLOW.
        /// </summary>
        public static string Cmnflow {
            get {
                return Keys_SR.GetString("Cmnflow");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company From.
        /// </summary>
        public static string CmpFrom {
            get {
                return Keys_SR.GetString("CmpFrom");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Company To.
        /// </summary>
        public static string CmpTo {
            get {
                return Keys_SR.GetString("CmpTo");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Val. Account.
        /// </summary>
        public static string CntrvAccount {
            get {
                return Keys_SR.GetString("CntrvAccount");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dummy Amount.
        /// </summary>
        public static string CntrvAmount {
            get {
                return Keys_SR.GetString("CntrvAmount");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Credit Dummy Amount.
        /// </summary>
        public static string CntrvAmountCre {
            get {
                return Keys_SR.GetString("CntrvAmountCre");
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dummy Amount For Trans. in FU..
        /// </summary>
        public static string CntrvAmountInSingleCurrency {
            get {
                return Keys_SR.GetString("CntrvAmountInSingleCurrency");
            }
        }
    }
}
