namespace BRADEREX.GeneralSetup.BL {
    using System;
    
    
    /// <summary>
    ///   Provides strongly typed access to localized resources.
    /// </summary>
    // This class was auto-generated with the ResXResourceManager.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR {
        
        internal SR() {
        }

        /// <summary>Localized property _ClosingBalanceAmount</summary>
        public static string _ClosingBalanceAmount {
            get { return Keys_SR.GetString("_ClosingBalanceAmount"); }
        }

        /// <summary>Localized property _IsClosingBalanceDebit</summary>
        public static string _IsClosingBalanceDebit {
            get { return Keys_SR.GetString("_IsClosingBalanceDebit"); }
        }

        /// <summary>Localized property _IsOpeningBalanceDebit</summary>
        public static string _IsOpeningBalanceDebit {
            get { return Keys_SR.GetString("_IsOpeningBalanceDebit"); }
        }

        /// <summary>Localized property _OpeningBalanceAmount</summary>
        public static string _OpeningBalanceAmount {
            get { return Keys_SR.GetString("_OpeningBalanceAmount"); }
        }

        /// <summary>Localized property Absent</summary>
        public static string Absent {
            get { return Keys_SR.GetString("Absent"); }
        }

        /// <summary>Localized property AccAuthBatchDoubleSignature</summary>
        public static string AccAuthBatchDoubleSignature {
            get { return Keys_SR.GetString("AccAuthBatchDoubleSignature"); }
        }

        /// <summary>Localized property Account</summary>
        public static string Account {
            get { return Keys_SR.GetString("Account"); }
        }

        /// <summary>Localized property AccountB</summary>
        public static string AccountB {
            get { return Keys_SR.GetString("AccountB"); }
        }

        /// <summary>Localized property AccountBase</summary>
        public static string AccountBase {
            get { return Keys_SR.GetString("AccountBase"); }
        }

        /// <summary>Localized property AccountBaseFileStore</summary>
        public static string AccountBaseFileStore {
            get { return Keys_SR.GetString("AccountBaseFileStore"); }
        }

        /// <summary>Localized property AccountBB</summary>
        public static string AccountBB {
            get { return Keys_SR.GetString("AccountBB"); }
        }

        /// <summary>Localized property AccountCP</summary>
        public static string AccountCP {
            get { return Keys_SR.GetString("AccountCP"); }
        }

        /// <summary>Localized property AccountCurrency</summary>
        public static string AccountCurrency {
            get { return Keys_SR.GetString("AccountCurrency"); }
        }

        /// <summary>Localized property AccountFormat</summary>
        public static string AccountFormat {
            get { return Keys_SR.GetString("AccountFormat"); }
        }

        /// <summary>Localized property AccountFormat_IbanIndependent_Hint</summary>
        public static string AccountFormat_IbanIndependent_Hint {
            get { return Keys_SR.GetString("AccountFormat_IbanIndependent_Hint"); }
        }

        /// <summary>Localized property AccountGroup</summary>
        public static string AccountGroup {
            get { return Keys_SR.GetString("AccountGroup"); }
        }

        /// <summary>Localized property AccountId</summary>
        public static string AccountId {
            get { return Keys_SR.GetString("AccountId"); }
        }

        /// <summary>Localized property AccountIDDoesNotMatchFormat</summary>
        public static string AccountIDDoesNotMatchFormat {
            get { return Keys_SR.GetString("AccountIDDoesNotMatchFormat"); }
        }

        /// <summary>Localized property AccountIDDoesNotMatchLength</summary>
        public static string AccountIDDoesNotMatchLength {
            get { return Keys_SR.GetString("AccountIDDoesNotMatchLength"); }
        }

        /// <summary>Localized property AccountIdentifier</summary>
        public static string AccountIdentifier {
            get { return Keys_SR.GetString("AccountIdentifier"); }
        }

        /// <summary>Localized property AccountIdentifierSetting</summary>
        public static string AccountIdentifierSetting {
            get { return Keys_SR.GetString("AccountIdentifierSetting"); }
        }

        /// <summary>Localized property AccountIdLookup</summary>
        public static string AccountIdLookup {
            get { return Keys_SR.GetString("AccountIdLookup"); }
        }

        /// <summary>Localized property AccountIdType</summary>
        public static string AccountIdType {
            get { return Keys_SR.GetString("AccountIdType"); }
        }

        /// <summary>Localized property AccountIdValue</summary>
        public static string AccountIdValue {
            get { return Keys_SR.GetString("AccountIdValue"); }
        }

        /// <summary>Localized property AccountLockFailed</summary>
        public static string AccountLockFailed {
            get { return Keys_SR.GetString("AccountLockFailed"); }
        }

        /// <summary>Localized property AccountName</summary>
        public static string AccountName {
            get { return Keys_SR.GetString("AccountName"); }
        }

        /// <summary>Localized property AccountOwner</summary>
        public static string AccountOwner {
            get { return Keys_SR.GetString("AccountOwner"); }
        }

        /// <summary>Localized property AccountServicerReference</summary>
        public static string AccountServicerReference {
            get { return Keys_SR.GetString("AccountServicerReference"); }
        }

        /// <summary>Localized property AccountServicerReference2</summary>
        public static string AccountServicerReference2 {
            get { return Keys_SR.GetString("AccountServicerReference2"); }
        }

        /// <summary>Localized property AccountShort</summary>
        public static string AccountShort {
            get { return Keys_SR.GetString("AccountShort"); }
        }

        /// <summary>Localized property AccOwnerType</summary>
        public static string AccOwnerType {
            get { return Keys_SR.GetString("AccOwnerType"); }
        }

        /// <summary>Localized property Active</summary>
        public static string Active {
            get { return Keys_SR.GetString("Active"); }
        }

        /// <summary>Localized property AdditionalInfo</summary>
        public static string AdditionalInfo {
            get { return Keys_SR.GetString("AdditionalInfo"); }
        }

        /// <summary>Localized property AdditionalInformation</summary>
        public static string AdditionalInformation {
            get { return Keys_SR.GetString("AdditionalInformation"); }
        }

        /// <summary>Localized property AdditionalInformation1</summary>
        public static string AdditionalInformation1 {
            get { return Keys_SR.GetString("AdditionalInformation1"); }
        }

        /// <summary>Localized property AdditionalInformation2</summary>
        public static string AdditionalInformation2 {
            get { return Keys_SR.GetString("AdditionalInformation2"); }
        }

        /// <summary>Localized property AdditionalInformation3</summary>
        public static string AdditionalInformation3 {
            get { return Keys_SR.GetString("AdditionalInformation3"); }
        }

        /// <summary>Localized property AdditionalInformation4</summary>
        public static string AdditionalInformation4 {
            get { return Keys_SR.GetString("AdditionalInformation4"); }
        }

        /// <summary>Localized property AdditionalInformation5</summary>
        public static string AdditionalInformation5 {
            get { return Keys_SR.GetString("AdditionalInformation5"); }
        }

        /// <summary>Localized property AdditionalInformation6</summary>
        public static string AdditionalInformation6 {
            get { return Keys_SR.GetString("AdditionalInformation6"); }
        }

        /// <summary>Localized property AdditionalTransactionInfo</summary>
        public static string AdditionalTransactionInfo {
            get { return Keys_SR.GetString("AdditionalTransactionInfo"); }
        }

        /// <summary>Localized property Addr</summary>
        public static string Addr {
            get { return Keys_SR.GetString("Addr"); }
        }

        /// <summary>Localized property Address</summary>
        public static string Address {
            get { return Keys_SR.GetString("Address"); }
        }

        /// <summary>Localized property Addresses</summary>
        public static string Addresses {
            get { return Keys_SR.GetString("Addresses"); }
        }

        /// <summary>Localized property AddressType</summary>
        public static string AddressType {
            get { return Keys_SR.GetString("AddressType"); }
        }

        /// <summary>Localized property AllowInvalidIBANCheckSumDescription</summary>
        public static string AllowInvalidIBANCheckSumDescription {
            get { return Keys_SR.GetString("AllowInvalidIBANCheckSumDescription"); }
        }

        /// <summary>Localized property AllowInvalidIbanChecksumForBankAcc</summary>
        public static string AllowInvalidIbanChecksumForBankAcc {
            get { return Keys_SR.GetString("AllowInvalidIbanChecksumForBankAcc"); }
        }

        /// <summary>Localized property AllowInvalidIbanChecksumForBankBrAcc</summary>
        public static string AllowInvalidIbanChecksumForBankBrAcc {
            get { return Keys_SR.GetString("AllowInvalidIbanChecksumForBankBrAcc"); }
        }

        /// <summary>Localized property AllowInvalidIbanChecksumForCmpAcc</summary>
        public static string AllowInvalidIbanChecksumForCmpAcc {
            get { return Keys_SR.GetString("AllowInvalidIbanChecksumForCmpAcc"); }
        }

        /// <summary>Localized property AllowInvalidIbanChecksumForCPAcc</summary>
        public static string AllowInvalidIbanChecksumForCPAcc {
            get { return Keys_SR.GetString("AllowInvalidIbanChecksumForCPAcc"); }
        }

        /// <summary>Localized property Amount</summary>
        public static string Amount {
            get { return Keys_SR.GetString("Amount"); }
        }

        /// <summary>Localized property Appartment</summary>
        public static string Appartment {
            get { return Keys_SR.GetString("Appartment"); }
        }

        /// <summary>Localized property ApprovalSteps</summary>
        public static string ApprovalSteps {
            get { return Keys_SR.GetString("ApprovalSteps"); }
        }

        /// <summary>Localized property Area</summary>
        public static string Area {
            get { return Keys_SR.GetString("Area"); }
        }

        /// <summary>Localized property Ask</summary>
        public static string Ask {
            get { return Keys_SR.GetString("Ask"); }
        }

        /// <summary>Localized property Attachment</summary>
        public static string Attachment {
            get { return Keys_SR.GetString("Attachment"); }
        }

        /// <summary>Localized property AvailabilityCondition</summary>
        public static string AvailabilityCondition {
            get { return Keys_SR.GetString("AvailabilityCondition"); }
        }

        /// <summary>Localized property Average</summary>
        public static string Average {
            get { return Keys_SR.GetString("Average"); }
        }

        /// <summary>Localized property Avg</summary>
        public static string Avg {
            get { return Keys_SR.GetString("Avg"); }
        }

        /// <summary>Localized property BalanceRecords</summary>
        public static string BalanceRecords {
            get { return Keys_SR.GetString("BalanceRecords"); }
        }

        /// <summary>Localized property BalancesDatesContinuityCheckEqualOnly</summary>
        public static string BalancesDatesContinuityCheckEqualOnly {
            get { return Keys_SR.GetString("BalancesDatesContinuityCheckEqualOnly"); }
        }

        /// <summary>Localized property BalancesDatesContinuityCheckLaterOnly</summary>
        public static string BalancesDatesContinuityCheckLaterOnly {
            get { return Keys_SR.GetString("BalancesDatesContinuityCheckLaterOnly"); }
        }

        /// <summary>Localized property BalancesDatesContinuityCheckLaterOrEqual</summary>
        public static string BalancesDatesContinuityCheckLaterOrEqual {
            get { return Keys_SR.GetString("BalancesDatesContinuityCheckLaterOrEqual"); }
        }

        /// <summary>Localized property BalancesDatesContinuityCheckNone</summary>
        public static string BalancesDatesContinuityCheckNone {
            get { return Keys_SR.GetString("BalancesDatesContinuityCheckNone"); }
        }

        /// <summary>Localized property Bank</summary>
        public static string Bank {
            get { return Keys_SR.GetString("Bank"); }
        }

        /// <summary>Localized property BankAccountIdentifierB</summary>
        public static string BankAccountIdentifierB {
            get { return Keys_SR.GetString("BankAccountIdentifierB"); }
        }

        /// <summary>Localized property BankAccountIdentifierBB</summary>
        public static string BankAccountIdentifierBB {
            get { return Keys_SR.GetString("BankAccountIdentifierBB"); }
        }

        /// <summary>Localized property BankAccountIdentifierC</summary>
        public static string BankAccountIdentifierC {
            get { return Keys_SR.GetString("BankAccountIdentifierC"); }
        }

        /// <summary>Localized property BankAccountIdentifierCLookup</summary>
        public static string BankAccountIdentifierCLookup {
            get { return Keys_SR.GetString("BankAccountIdentifierCLookup"); }
        }

        /// <summary>Localized property BankAccountIdentifierCP</summary>
        public static string BankAccountIdentifierCP {
            get { return Keys_SR.GetString("BankAccountIdentifierCP"); }
        }

        /// <summary>Localized property BankAccountIdentifierCPLookup</summary>
        public static string BankAccountIdentifierCPLookup {
            get { return Keys_SR.GetString("BankAccountIdentifierCPLookup"); }
        }

        /// <summary>Localized property BankAndGLAccSameCompany</summary>
        public static string BankAndGLAccSameCompany {
            get { return Keys_SR.GetString("BankAndGLAccSameCompany"); }
        }

        /// <summary>Localized property BankBranchContact</summary>
        public static string BankBranchContact {
            get { return Keys_SR.GetString("BankBranchContact"); }
        }

        /// <summary>Localized property BankCountry</summary>
        public static string BankCountry {
            get { return Keys_SR.GetString("BankCountry"); }
        }

        /// <summary>Localized property BankGroup</summary>
        public static string BankGroup {
            get { return Keys_SR.GetString("BankGroup"); }
        }

        /// <summary>Localized property BankId</summary>
        public static string BankId {
            get { return Keys_SR.GetString("BankId"); }
        }

        /// <summary>Localized property BankTransactionCode</summary>
        public static string BankTransactionCode {
            get { return Keys_SR.GetString("BankTransactionCode"); }
        }

        /// <summary>Localized property BankTransactionFamilyCode</summary>
        public static string BankTransactionFamilyCode {
            get { return Keys_SR.GetString("BankTransactionFamilyCode"); }
        }

        /// <summary>Localized property BankTransactionLocalCode</summary>
        public static string BankTransactionLocalCode {
            get { return Keys_SR.GetString("BankTransactionLocalCode"); }
        }

        /// <summary>Localized property BankTransactionSubFamilyCode</summary>
        public static string BankTransactionSubFamilyCode {
            get { return Keys_SR.GetString("BankTransactionSubFamilyCode"); }
        }

        /// <summary>Localized property Basis</summary>
        public static string Basis {
            get { return Keys_SR.GetString("Basis"); }
        }

        /// <summary>Localized property BBANFormat</summary>
        public static string BBANFormat {
            get { return Keys_SR.GetString("BBANFormat"); }
        }

        /// <summary>Localized property BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts</summary>
        public static string BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts {
            get { return Keys_SR.GetString("BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts"); }
        }

        /// <summary>Localized property BC_OpeningBalanceDoesntMatchToLastClosingBalance</summary>
        public static string BC_OpeningBalanceDoesntMatchToLastClosingBalance {
            get { return Keys_SR.GetString("BC_OpeningBalanceDoesntMatchToLastClosingBalance"); }
        }

        /// <summary>Localized property BC_SeparateEntriesCannotBeImported</summary>
        public static string BC_SeparateEntriesCannotBeImported {
            get { return Keys_SR.GetString("BC_SeparateEntriesCannotBeImported"); }
        }

        /// <summary>Localized property BC_StatementOpeningBalanceDateLessThanLastImportedClosingDate</summary>
        public static string BC_StatementOpeningBalanceDateLessThanLastImportedClosingDate {
            get { return Keys_SR.GetString("BC_StatementOpeningBalanceDateLessThanLastImportedClosingDate"); }
        }

        /// <summary>Localized property BC_StatementOpeningBalanceDateNotEqualToLastImportedClosingDate</summary>
        public static string BC_StatementOpeningBalanceDateNotEqualToLastImportedClosingDate {
            get { return Keys_SR.GetString("BC_StatementOpeningBalanceDateNotEqualToLastImportedClosingDate"); }
        }

        /// <summary>Localized property BC_StatementOpeningBalanceDateNotLaterThanLastImportedClosingDate</summary>
        public static string BC_StatementOpeningBalanceDateNotLaterThanLastImportedClosingDate {
            get { return Keys_SR.GetString("BC_StatementOpeningBalanceDateNotLaterThanLastImportedClosingDate"); }
        }

        /// <summary>Localized property BC_ThereAreNbEarlierNotImportedStatements</summary>
        public static string BC_ThereAreNbEarlierNotImportedStatements {
            get { return Keys_SR.GetString("BC_ThereAreNbEarlierNotImportedStatements"); }
        }

        /// <summary>Localized property BestMatchTriangleEntityAlreadyExists</summary>
        public static string BestMatchTriangleEntityAlreadyExists {
            get { return Keys_SR.GetString("BestMatchTriangleEntityAlreadyExists"); }
        }

        /// <summary>Localized property Bid</summary>
        public static string Bid {
            get { return Keys_SR.GetString("Bid"); }
        }

        /// <summary>Localized property BillingStatement</summary>
        public static string BillingStatement {
            get { return Keys_SR.GetString("BillingStatement"); }
        }

        /// <summary>Localized property BillingStatementCompensation</summary>
        public static string BillingStatementCompensation {
            get { return Keys_SR.GetString("BillingStatementCompensation"); }
        }

        /// <summary>Localized property BillingStatementCurrencyExchange</summary>
        public static string BillingStatementCurrencyExchange {
            get { return Keys_SR.GetString("BillingStatementCurrencyExchange"); }
        }

        /// <summary>Localized property BillingStatementGroup</summary>
        public static string BillingStatementGroup {
            get { return Keys_SR.GetString("BillingStatementGroup"); }
        }

        /// <summary>Localized property BillingStatementService</summary>
        public static string BillingStatementService {
            get { return Keys_SR.GetString("BillingStatementService"); }
        }

        /// <summary>Localized property BnkFileStatement</summary>
        public static string BnkFileStatement {
            get { return Keys_SR.GetString("BnkFileStatement"); }
        }

        /// <summary>Localized property BnkFileStatementEntries</summary>
        public static string BnkFileStatementEntries {
            get { return Keys_SR.GetString("BnkFileStatementEntries"); }
        }

        /// <summary>Localized property BnkFileStatementEntry</summary>
        public static string BnkFileStatementEntry {
            get { return Keys_SR.GetString("BnkFileStatementEntry"); }
        }

        /// <summary>Localized property BnkFileStatementEntryDetails</summary>
        public static string BnkFileStatementEntryDetails {
            get { return Keys_SR.GetString("BnkFileStatementEntryDetails"); }
        }

        /// <summary>Localized property BnkFileStatements</summary>
        public static string BnkFileStatements {
            get { return Keys_SR.GetString("BnkFileStatements"); }
        }

        /// <summary>Localized property BnkStatementType</summary>
        public static string BnkStatementType {
            get { return Keys_SR.GetString("BnkStatementType"); }
        }

        /// <summary>Localized property BookingDateTime</summary>
        public static string BookingDateTime {
            get { return Keys_SR.GetString("BookingDateTime"); }
        }

        /// <summary>Localized property Borrower</summary>
        public static string Borrower {
            get { return Keys_SR.GetString("Borrower"); }
        }

        /// <summary>Localized property BothListsCannotBeEmpty</summary>
        public static string BothListsCannotBeEmpty {
            get { return Keys_SR.GetString("BothListsCannotBeEmpty"); }
        }

        /// <summary>Localized property Branch</summary>
        public static string Branch {
            get { return Keys_SR.GetString("Branch"); }
        }

        /// <summary>Localized property BranchCalendar</summary>
        public static string BranchCalendar {
            get { return Keys_SR.GetString("BranchCalendar"); }
        }

        /// <summary>Localized property BranchCalendarAlreadyExists</summary>
        public static string BranchCalendarAlreadyExists {
            get { return Keys_SR.GetString("BranchCalendarAlreadyExists"); }
        }

        /// <summary>Localized property BranchCode</summary>
        public static string BranchCode {
            get { return Keys_SR.GetString("BranchCode"); }
        }

        /// <summary>Localized property BranchCountry</summary>
        public static string BranchCountry {
            get { return Keys_SR.GetString("BranchCountry"); }
        }

        /// <summary>Localized property BranchCountryRegion</summary>
        public static string BranchCountryRegion {
            get { return Keys_SR.GetString("BranchCountryRegion"); }
        }

        /// <summary>Localized property BranchId</summary>
        public static string BranchId {
            get { return Keys_SR.GetString("BranchId"); }
        }

        /// <summary>Localized property BTC</summary>
        public static string BTC {
            get { return Keys_SR.GetString("BTC"); }
        }

        /// <summary>Localized property BTC_Local</summary>
        public static string BTC_Local {
            get { return Keys_SR.GetString("BTC_Local"); }
        }

        /// <summary>Localized property BudgetCategory</summary>
        public static string BudgetCategory {
            get { return Keys_SR.GetString("BudgetCategory"); }
        }

        /// <summary>Localized property BudgetCode</summary>
        public static string BudgetCode {
            get { return Keys_SR.GetString("BudgetCode"); }
        }

        /// <summary>Localized property Building</summary>
        public static string Building {
            get { return Keys_SR.GetString("Building"); }
        }

        /// <summary>Localized property CalcRate</summary>
        public static string CalcRate {
            get { return Keys_SR.GetString("CalcRate"); }
        }

        /// <summary>Localized property CalculatedDateDay</summary>
        public static string CalculatedDateDay {
            get { return Keys_SR.GetString("CalculatedDateDay"); }
        }

        /// <summary>Localized property Calendar</summary>
        public static string Calendar {
            get { return Keys_SR.GetString("Calendar"); }
        }

        /// <summary>Localized property CanBeMultiple</summary>
        public static string CanBeMultiple {
            get { return Keys_SR.GetString("CanBeMultiple"); }
        }

        /// <summary>Localized property CannotChangeMainCurrency</summary>
        public static string CannotChangeMainCurrency {
            get { return Keys_SR.GetString("CannotChangeMainCurrency"); }
        }

        /// <summary>Localized property CannotDeleteCurrencyFromList</summary>
        public static string CannotDeleteCurrencyFromList {
            get { return Keys_SR.GetString("CannotDeleteCurrencyFromList"); }
        }

        /// <summary>Localized property CannotValidateAccountIDWithoutPartMap</summary>
        public static string CannotValidateAccountIDWithoutPartMap {
            get { return Keys_SR.GetString("CannotValidateAccountIDWithoutPartMap"); }
        }

        /// <summary>Localized property CannotValidteAccountIDWithoutFormat</summary>
        public static string CannotValidteAccountIDWithoutFormat {
            get { return Keys_SR.GetString("CannotValidteAccountIDWithoutFormat"); }
        }

        /// <summary>Localized property Capital</summary>
        public static string Capital {
            get { return Keys_SR.GetString("Capital"); }
        }

        /// <summary>Localized property Category</summary>
        public static string Category {
            get { return Keys_SR.GetString("Category"); }
        }

        /// <summary>Localized property CcyConversion</summary>
        public static string CcyConversion {
            get { return Keys_SR.GetString("CcyConversion"); }
        }

        /// <summary>Localized property CDPolicy</summary>
        public static string CDPolicy {
            get { return Keys_SR.GetString("CDPolicy"); }
        }

        /// <summary>Localized property ChargesAmount</summary>
        public static string ChargesAmount {
            get { return Keys_SR.GetString("ChargesAmount"); }
        }

        /// <summary>Localized property ChargesAmountCurrency</summary>
        public static string ChargesAmountCurrency {
            get { return Keys_SR.GetString("ChargesAmountCurrency"); }
        }

        /// <summary>Localized property ChargesBearer</summary>
        public static string ChargesBearer {
            get { return Keys_SR.GetString("ChargesBearer"); }
        }

        /// <summary>Localized property ChargesCreditIndicator</summary>
        public static string ChargesCreditIndicator {
            get { return Keys_SR.GetString("ChargesCreditIndicator"); }
        }

        /// <summary>Localized property ChargesId</summary>
        public static string ChargesId {
            get { return Keys_SR.GetString("ChargesId"); }
        }

        /// <summary>Localized property ChargesIssuer</summary>
        public static string ChargesIssuer {
            get { return Keys_SR.GetString("ChargesIssuer"); }
        }

        /// <summary>Localized property Chart</summary>
        public static string Chart {
            get { return Keys_SR.GetString("Chart"); }
        }

        /// <summary>Localized property CheckNumber</summary>
        public static string CheckNumber {
            get { return Keys_SR.GetString("CheckNumber"); }
        }

        /// <summary>Localized property ChequeNB</summary>
        public static string ChequeNB {
            get { return Keys_SR.GetString("ChequeNB"); }
        }

        /// <summary>Localized property City</summary>
        public static string City {
            get { return Keys_SR.GetString("City"); }
        }

        /// <summary>Localized property CloseDate</summary>
        public static string CloseDate {
            get { return Keys_SR.GetString("CloseDate"); }
        }

        /// <summary>Localized property ClosingBalance</summary>
        public static string ClosingBalance {
            get { return Keys_SR.GetString("ClosingBalance"); }
        }

        /// <summary>Localized property ClosingBalanceAmount</summary>
        public static string ClosingBalanceAmount {
            get { return Keys_SR.GetString("ClosingBalanceAmount"); }
        }

        /// <summary>Localized property ClosingBalanceCreditIndicator</summary>
        public static string ClosingBalanceCreditIndicator {
            get { return Keys_SR.GetString("ClosingBalanceCreditIndicator"); }
        }

        /// <summary>Localized property ClosingBalanceCurrency</summary>
        public static string ClosingBalanceCurrency {
            get { return Keys_SR.GetString("ClosingBalanceCurrency"); }
        }

        /// <summary>Localized property ClosingBalanceDateTime</summary>
        public static string ClosingBalanceDateTime {
            get { return Keys_SR.GetString("ClosingBalanceDateTime"); }
        }

        /// <summary>Localized property Code</summary>
        public static string Code {
            get { return Keys_SR.GetString("Code"); }
        }

        /// <summary>Localized property CodeNotEditableForPredefinedIdentityType</summary>
        public static string CodeNotEditableForPredefinedIdentityType {
            get { return Keys_SR.GetString("CodeNotEditableForPredefinedIdentityType"); }
        }

        /// <summary>Localized property Comment</summary>
        public static string Comment {
            get { return Keys_SR.GetString("Comment"); }
        }

        /// <summary>Localized property Comments</summary>
        public static string Comments {
            get { return Keys_SR.GetString("Comments"); }
        }

        /// <summary>Localized property Companies</summary>
        public static string Companies {
            get { return Keys_SR.GetString("Companies"); }
        }

        /// <summary>Localized property Company</summary>
        public static string Company {
            get { return Keys_SR.GetString("Company"); }
        }

        /// <summary>Localized property CompanyCountry</summary>
        public static string CompanyCountry {
            get { return Keys_SR.GetString("CompanyCountry"); }
        }

        /// <summary>Localized property CompanyCountryRegion</summary>
        public static string CompanyCountryRegion {
            get { return Keys_SR.GetString("CompanyCountryRegion"); }
        }

        /// <summary>Localized property CompanyFileStore</summary>
        public static string CompanyFileStore {
            get { return Keys_SR.GetString("CompanyFileStore"); }
        }

        /// <summary>Localized property CompanyGroup</summary>
        public static string CompanyGroup {
            get { return Keys_SR.GetString("CompanyGroup"); }
        }

        /// <summary>Localized property Contact</summary>
        public static string Contact {
            get { return Keys_SR.GetString("Contact"); }
        }

        /// <summary>Localized property ConvertionLog</summary>
        public static string ConvertionLog {
            get { return Keys_SR.GetString("ConvertionLog"); }
        }

        /// <summary>Localized property Counter_Party</summary>
        public static string Counter_Party {
            get { return Keys_SR.GetString("Counter_Party"); }
        }

        /// <summary>Localized property CounterParty</summary>
        public static string CounterParty {
            get { return Keys_SR.GetString("CounterParty"); }
        }

        /// <summary>Localized property CounterValueAmount</summary>
        public static string CounterValueAmount {
            get { return Keys_SR.GetString("CounterValueAmount"); }
        }

        /// <summary>Localized property CounterValueAmountCurrency</summary>
        public static string CounterValueAmountCurrency {
            get { return Keys_SR.GetString("CounterValueAmountCurrency"); }
        }

        /// <summary>Localized property CounterValueAmountExchangeRate</summary>
        public static string CounterValueAmountExchangeRate {
            get { return Keys_SR.GetString("CounterValueAmountExchangeRate"); }
        }

        /// <summary>Localized property CounterValueAmountSrcCurrency</summary>
        public static string CounterValueAmountSrcCurrency {
            get { return Keys_SR.GetString("CounterValueAmountSrcCurrency"); }
        }

        /// <summary>Localized property CounterValueAmountTrgtCurrency</summary>
        public static string CounterValueAmountTrgtCurrency {
            get { return Keys_SR.GetString("CounterValueAmountTrgtCurrency"); }
        }

        /// <summary>Localized property CounterValueAmountUnitCurrency</summary>
        public static string CounterValueAmountUnitCurrency {
            get { return Keys_SR.GetString("CounterValueAmountUnitCurrency"); }
        }

        /// <summary>Localized property Country</summary>
        public static string Country {
            get { return Keys_SR.GetString("Country"); }
        }

        /// <summary>Localized property CountryFlag</summary>
        public static string CountryFlag {
            get { return Keys_SR.GetString("CountryFlag"); }
        }

        /// <summary>Localized property CountryRegion</summary>
        public static string CountryRegion {
            get { return Keys_SR.GetString("CountryRegion"); }
        }

        /// <summary>Localized property CreationDateTime</summary>
        public static string CreationDateTime {
            get { return Keys_SR.GetString("CreationDateTime"); }
        }

        /// <summary>Localized property Credit</summary>
        public static string Credit {
            get { return Keys_SR.GetString("Credit"); }
        }

        /// <summary>Localized property CreditIndicator</summary>
        public static string CreditIndicator {
            get { return Keys_SR.GetString("CreditIndicator"); }
        }

        /// <summary>Localized property CreditorAccount</summary>
        public static string CreditorAccount {
            get { return Keys_SR.GetString("CreditorAccount"); }
        }

        /// <summary>Localized property CreditorAccountId</summary>
        public static string CreditorAccountId {
            get { return Keys_SR.GetString("CreditorAccountId"); }
        }

        /// <summary>Localized property CreditorAddress</summary>
        public static string CreditorAddress {
            get { return Keys_SR.GetString("CreditorAddress"); }
        }

        /// <summary>Localized property CreditorCode</summary>
        public static string CreditorCode {
            get { return Keys_SR.GetString("CreditorCode"); }
        }

        /// <summary>Localized property CreditorId</summary>
        public static string CreditorId {
            get { return Keys_SR.GetString("CreditorId"); }
        }

        /// <summary>Localized property CreditorName</summary>
        public static string CreditorName {
            get { return Keys_SR.GetString("CreditorName"); }
        }

        /// <summary>Localized property CSIban</summary>
        public static string CSIban {
            get { return Keys_SR.GetString("CSIban"); }
        }

        /// <summary>Localized property CSNational</summary>
        public static string CSNational {
            get { return Keys_SR.GetString("CSNational"); }
        }

        /// <summary>Localized property CurrenciesFrom</summary>
        public static string CurrenciesFrom {
            get { return Keys_SR.GetString("CurrenciesFrom"); }
        }

        /// <summary>Localized property CurrenciesTo</summary>
        public static string CurrenciesTo {
            get { return Keys_SR.GetString("CurrenciesTo"); }
        }

        /// <summary>Localized property Currency</summary>
        public static string Currency {
            get { return Keys_SR.GetString("Currency"); }
        }

        /// <summary>Localized property CurrencyBankAndGLmustBeEqual</summary>
        public static string CurrencyBankAndGLmustBeEqual {
            get { return Keys_SR.GetString("CurrencyBankAndGLmustBeEqual"); }
        }

        /// <summary>Localized property CurrencyPairQPExists</summary>
        public static string CurrencyPairQPExists {
            get { return Keys_SR.GetString("CurrencyPairQPExists"); }
        }

        /// <summary>Localized property CurrencyRate</summary>
        public static string CurrencyRate {
            get { return Keys_SR.GetString("CurrencyRate"); }
        }

        /// <summary>Localized property CurrencyRateQuote</summary>
        public static string CurrencyRateQuote {
            get { return Keys_SR.GetString("CurrencyRateQuote"); }
        }

        /// <summary>Localized property CurrencyType</summary>
        public static string CurrencyType {
            get { return Keys_SR.GetString("CurrencyType"); }
        }

        /// <summary>Localized property CurrFrom</summary>
        public static string CurrFrom {
            get { return Keys_SR.GetString("CurrFrom"); }
        }

        /// <summary>Localized property CurrFromId</summary>
        public static string CurrFromId {
            get { return Keys_SR.GetString("CurrFromId"); }
        }

        /// <summary>Localized property CurrNotFoundInPredefinedList</summary>
        public static string CurrNotFoundInPredefinedList {
            get { return Keys_SR.GetString("CurrNotFoundInPredefinedList"); }
        }

        /// <summary>Localized property CurrNotFoundInPredefinedListWithMain</summary>
        public static string CurrNotFoundInPredefinedListWithMain {
            get { return Keys_SR.GetString("CurrNotFoundInPredefinedListWithMain"); }
        }

        /// <summary>Localized property CurrRateDate</summary>
        public static string CurrRateDate {
            get { return Keys_SR.GetString("CurrRateDate"); }
        }

        /// <summary>Localized property CurrRefId</summary>
        public static string CurrRefId {
            get { return Keys_SR.GetString("CurrRefId"); }
        }

        /// <summary>Localized property CurrTo</summary>
        public static string CurrTo {
            get { return Keys_SR.GetString("CurrTo"); }
        }

        /// <summary>Localized property CurrToId</summary>
        public static string CurrToId {
            get { return Keys_SR.GetString("CurrToId"); }
        }

        /// <summary>Localized property Date</summary>
        public static string Date {
            get { return Keys_SR.GetString("Date"); }
        }

        /// <summary>Localized property DateCannotBeLessThan</summary>
        public static string DateCannotBeLessThan {
            get { return Keys_SR.GetString("DateCannotBeLessThan"); }
        }

        /// <summary>Localized property DateDay</summary>
        public static string DateDay {
            get { return Keys_SR.GetString("DateDay"); }
        }

        /// <summary>Localized property DeactivateCTPOnImportSettingsHint</summary>
        public static string DeactivateCTPOnImportSettingsHint {
            get { return Keys_SR.GetString("DeactivateCTPOnImportSettingsHint"); }
        }

        /// <summary>Localized property Debit</summary>
        public static string Debit {
            get { return Keys_SR.GetString("Debit"); }
        }

        /// <summary>Localized property DebtorAccount</summary>
        public static string DebtorAccount {
            get { return Keys_SR.GetString("DebtorAccount"); }
        }

        /// <summary>Localized property DebtorAccountId</summary>
        public static string DebtorAccountId {
            get { return Keys_SR.GetString("DebtorAccountId"); }
        }

        /// <summary>Localized property DebtorAddress</summary>
        public static string DebtorAddress {
            get { return Keys_SR.GetString("DebtorAddress"); }
        }

        /// <summary>Localized property DebtorCode</summary>
        public static string DebtorCode {
            get { return Keys_SR.GetString("DebtorCode"); }
        }

        /// <summary>Localized property DebtorId</summary>
        public static string DebtorId {
            get { return Keys_SR.GetString("DebtorId"); }
        }

        /// <summary>Localized property DebtorName</summary>
        public static string DebtorName {
            get { return Keys_SR.GetString("DebtorName"); }
        }

        /// <summary>Localized property DecimalsNumber</summary>
        public static string DecimalsNumber {
            get { return Keys_SR.GetString("DecimalsNumber"); }
        }

        /// <summary>Localized property DefaultCcy</summary>
        public static string DefaultCcy {
            get { return Keys_SR.GetString("DefaultCcy"); }
        }

        /// <summary>Localized property DefaultForCountry</summary>
        public static string DefaultForCountry {
            get { return Keys_SR.GetString("DefaultForCountry"); }
        }

        /// <summary>Localized property Delegatee</summary>
        public static string Delegatee {
            get { return Keys_SR.GetString("Delegatee"); }
        }

        /// <summary>Localized property DelegationAlreadyExist</summary>
        public static string DelegationAlreadyExist {
            get { return Keys_SR.GetString("DelegationAlreadyExist"); }
        }

        /// <summary>Localized property Delegator</summary>
        public static string Delegator {
            get { return Keys_SR.GetString("Delegator"); }
        }

        /// <summary>Localized property Department</summary>
        public static string Department {
            get { return Keys_SR.GetString("Department"); }
        }

        /// <summary>Localized property DependentEmptyLocal</summary>
        public static string DependentEmptyLocal {
            get { return Keys_SR.GetString("DependentEmptyLocal"); }
        }

        /// <summary>Localized property Description</summary>
        public static string Description {
            get { return Keys_SR.GetString("Description"); }
        }

        /// <summary>Localized property Direction</summary>
        public static string Direction {
            get { return Keys_SR.GetString("Direction"); }
        }

        /// <summary>Localized property Disbursement</summary>
        public static string Disbursement {
            get { return Keys_SR.GetString("Disbursement"); }
        }

        /// <summary>Localized property DoesNotCorrespondTo</summary>
        public static string DoesNotCorrespondTo {
            get { return Keys_SR.GetString("DoesNotCorrespondTo"); }
        }

        /// <summary>Localized property Domicliation</summary>
        public static string Domicliation {
            get { return Keys_SR.GetString("Domicliation"); }
        }

        /// <summary>Localized property DuplicateDefaultBAF</summary>
        public static string DuplicateDefaultBAF {
            get { return Keys_SR.GetString("DuplicateDefaultBAF"); }
        }

        /// <summary>Localized property EconomicType</summary>
        public static string EconomicType {
            get { return Keys_SR.GetString("EconomicType"); }
        }

        /// <summary>Localized property ElectronicSequenceNumber</summary>
        public static string ElectronicSequenceNumber {
            get { return Keys_SR.GetString("ElectronicSequenceNumber"); }
        }

        /// <summary>Localized property Employee</summary>
        public static string Employee {
            get { return Keys_SR.GetString("Employee"); }
        }

        /// <summary>Localized property Employee_Attachment</summary>
        public static string Employee_Attachment {
            get { return Keys_SR.GetString("Employee_Attachment"); }
        }

        /// <summary>Localized property Employee_Subordinates</summary>
        public static string Employee_Subordinates {
            get { return Keys_SR.GetString("Employee_Subordinates"); }
        }

        /// <summary>Localized property Employee_Supervisers</summary>
        public static string Employee_Supervisers {
            get { return Keys_SR.GetString("Employee_Supervisers"); }
        }

        /// <summary>Localized property EmployeeDelegations</summary>
        public static string EmployeeDelegations {
            get { return Keys_SR.GetString("EmployeeDelegations"); }
        }

        /// <summary>Localized property EmployeeFileStore</summary>
        public static string EmployeeFileStore {
            get { return Keys_SR.GetString("EmployeeFileStore"); }
        }

        /// <summary>Localized property EmployeeManager</summary>
        public static string EmployeeManager {
            get { return Keys_SR.GetString("EmployeeManager"); }
        }

        /// <summary>Localized property EmployeeRelation</summary>
        public static string EmployeeRelation {
            get { return Keys_SR.GetString("EmployeeRelation"); }
        }

        /// <summary>Localized property EmployeeRelationType</summary>
        public static string EmployeeRelationType {
            get { return Keys_SR.GetString("EmployeeRelationType"); }
        }

        /// <summary>Localized property Employees</summary>
        public static string Employees {
            get { return Keys_SR.GetString("Employees"); }
        }

        /// <summary>Localized property EmployeeSubordinate</summary>
        public static string EmployeeSubordinate {
            get { return Keys_SR.GetString("EmployeeSubordinate"); }
        }

        /// <summary>Localized property Employer</summary>
        public static string Employer {
            get { return Keys_SR.GetString("Employer"); }
        }

        /// <summary>Localized property EmptyBBANAndAll</summary>
        public static string EmptyBBANAndAll {
            get { return Keys_SR.GetString("EmptyBBANAndAll"); }
        }

        /// <summary>Localized property EmptyCountryForDefBAF</summary>
        public static string EmptyCountryForDefBAF {
            get { return Keys_SR.GetString("EmptyCountryForDefBAF"); }
        }

        /// <summary>Localized property EmptyFreeForm</summary>
        public static string EmptyFreeForm {
            get { return Keys_SR.GetString("EmptyFreeForm"); }
        }

        /// <summary>Localized property EndDate</summary>
        public static string EndDate {
            get { return Keys_SR.GetString("EndDate"); }
        }

        /// <summary>Localized property EndToEndId</summary>
        public static string EndToEndId {
            get { return Keys_SR.GetString("EndToEndId"); }
        }

        /// <summary>Localized property Entities</summary>
        public static string Entities {
            get { return Keys_SR.GetString("Entities"); }
        }

        /// <summary>Localized property Entity1PropertyValueDoesntMatchToEntity2PropertyValue</summary>
        public static string Entity1PropertyValueDoesntMatchToEntity2PropertyValue {
            get { return Keys_SR.GetString("Entity1PropertyValueDoesntMatchToEntity2PropertyValue"); }
        }

        /// <summary>Localized property EntriesPostingError</summary>
        public static string EntriesPostingError {
            get { return Keys_SR.GetString("EntriesPostingError"); }
        }

        /// <summary>Localized property EntryDetails</summary>
        public static string EntryDetails {
            get { return Keys_SR.GetString("EntryDetails"); }
        }

        /// <summary>Localized property ErrBicIdentifierHasWrongLength</summary>
        public static string ErrBicIdentifierHasWrongLength {
            get { return Keys_SR.GetString("ErrBicIdentifierHasWrongLength"); }
        }

        /// <summary>Localized property ErrCodeNumberForCurrentDateForTheEntityShouldBeUnique</summary>
        public static string ErrCodeNumberForCurrentDateForTheEntityShouldBeUnique {
            get { return Keys_SR.GetString("ErrCodeNumberForCurrentDateForTheEntityShouldBeUnique"); }
        }

        /// <summary>Localized property ErrEitherBranchOrItsBICandCountryShouldBeProvided</summary>
        public static string ErrEitherBranchOrItsBICandCountryShouldBeProvided {
            get { return Keys_SR.GetString("ErrEitherBranchOrItsBICandCountryShouldBeProvided"); }
        }

        /// <summary>Localized property Error</summary>
        public static string Error {
            get { return Keys_SR.GetString("Error"); }
        }

        /// <summary>Localized property ErrorFolderCompanyAndCounterpartyMustBeDifferent</summary>
        public static string ErrorFolderCompanyAndCounterpartyMustBeDifferent {
            get { return Keys_SR.GetString("ErrorFolderCompanyAndCounterpartyMustBeDifferent"); }
        }

        /// <summary>Localized property ErrorInterestRateAlreadyExist</summary>
        public static string ErrorInterestRateAlreadyExist {
            get { return Keys_SR.GetString("ErrorInterestRateAlreadyExist"); }
        }

        /// <summary>Localized property ErrorNotUniqueIdentifier</summary>
        public static string ErrorNotUniqueIdentifier {
            get { return Keys_SR.GetString("ErrorNotUniqueIdentifier"); }
        }

        /// <summary>Localized property ErrorNotUniqueIdentifierForCurrency</summary>
        public static string ErrorNotUniqueIdentifierForCurrency {
            get { return Keys_SR.GetString("ErrorNotUniqueIdentifierForCurrency"); }
        }

        /// <summary>Localized property ErrPropertyIsMandatory</summary>
        public static string ErrPropertyIsMandatory {
            get { return Keys_SR.GetString("ErrPropertyIsMandatory"); }
        }

        /// <summary>Localized property ErrWrongIdentifierLegth</summary>
        public static string ErrWrongIdentifierLegth {
            get { return Keys_SR.GetString("ErrWrongIdentifierLegth"); }
        }

        /// <summary>Localized property ExchangeRate</summary>
        public static string ExchangeRate {
            get { return Keys_SR.GetString("ExchangeRate"); }
        }

        /// <summary>Localized property FieldNotUnique</summary>
        public static string FieldNotUnique {
            get { return Keys_SR.GetString("FieldNotUnique"); }
        }

        /// <summary>Localized property FieldsNotUnique</summary>
        public static string FieldsNotUnique {
            get { return Keys_SR.GetString("FieldsNotUnique"); }
        }

        /// <summary>Localized property File1</summary>
        public static string File1 {
            get { return Keys_SR.GetString("File1"); }
        }

        /// <summary>Localized property File2</summary>
        public static string File2 {
            get { return Keys_SR.GetString("File2"); }
        }

        /// <summary>Localized property FileEntryImportStateExcluded</summary>
        public static string FileEntryImportStateExcluded {
            get { return Keys_SR.GetString("FileEntryImportStateExcluded"); }
        }

        /// <summary>Localized property FileEntryImportStateImported</summary>
        public static string FileEntryImportStateImported {
            get { return Keys_SR.GetString("FileEntryImportStateImported"); }
        }

        /// <summary>Localized property FileEntryImportStateNew</summary>
        public static string FileEntryImportStateNew {
            get { return Keys_SR.GetString("FileEntryImportStateNew"); }
        }

        /// <summary>Localized property FileEntryImportStateRejected</summary>
        public static string FileEntryImportStateRejected {
            get { return Keys_SR.GetString("FileEntryImportStateRejected"); }
        }

        /// <summary>Localized property FileEntryImportStateValidated</summary>
        public static string FileEntryImportStateValidated {
            get { return Keys_SR.GetString("FileEntryImportStateValidated"); }
        }

        /// <summary>Localized property Files</summary>
        public static string Files {
            get { return Keys_SR.GetString("Files"); }
        }

        /// <summary>Localized property FileStatementImportStateCompletelyImported</summary>
        public static string FileStatementImportStateCompletelyImported {
            get { return Keys_SR.GetString("FileStatementImportStateCompletelyImported"); }
        }

        /// <summary>Localized property FileStatementImportStateIgnoredForAbsentAccounts</summary>
        public static string FileStatementImportStateIgnoredForAbsentAccounts {
            get { return Keys_SR.GetString("FileStatementImportStateIgnoredForAbsentAccounts"); }
        }

        /// <summary>Localized property FileStatementImportStateIgnoredForModule</summary>
        public static string FileStatementImportStateIgnoredForModule {
            get { return Keys_SR.GetString("FileStatementImportStateIgnoredForModule"); }
        }

        /// <summary>Localized property FileStatementImportStateImported</summary>
        public static string FileStatementImportStateImported {
            get { return Keys_SR.GetString("FileStatementImportStateImported"); }
        }

        /// <summary>Localized property FileStatementImportStateImportedBalanceControlOverridden</summary>
        public static string FileStatementImportStateImportedBalanceControlOverridden {
            get { return Keys_SR.GetString("FileStatementImportStateImportedBalanceControlOverridden"); }
        }

        /// <summary>Localized property FileStatementImportStateNew</summary>
        public static string FileStatementImportStateNew {
            get { return Keys_SR.GetString("FileStatementImportStateNew"); }
        }

        /// <summary>Localized property FileStatementImportStateNotPosted</summary>
        public static string FileStatementImportStateNotPosted {
            get { return Keys_SR.GetString("FileStatementImportStateNotPosted"); }
        }

        /// <summary>Localized property FileStatementImportStatePartlyImported</summary>
        public static string FileStatementImportStatePartlyImported {
            get { return Keys_SR.GetString("FileStatementImportStatePartlyImported"); }
        }

        /// <summary>Localized property FileStatementImportStateRejected</summary>
        public static string FileStatementImportStateRejected {
            get { return Keys_SR.GetString("FileStatementImportStateRejected"); }
        }

        /// <summary>Localized property FileStatementImportStateRejectedOnEntryLevel</summary>
        public static string FileStatementImportStateRejectedOnEntryLevel {
            get { return Keys_SR.GetString("FileStatementImportStateRejectedOnEntryLevel"); }
        }

        /// <summary>Localized property FileStatementImportStateRejectedOnStatementLevel</summary>
        public static string FileStatementImportStateRejectedOnStatementLevel {
            get { return Keys_SR.GetString("FileStatementImportStateRejectedOnStatementLevel"); }
        }

        /// <summary>Localized property FileStatementImportStateValidated</summary>
        public static string FileStatementImportStateValidated {
            get { return Keys_SR.GetString("FileStatementImportStateValidated"); }
        }

        /// <summary>Localized property First</summary>
        public static string First {
            get { return Keys_SR.GetString("First"); }
        }

        /// <summary>Localized property Folder</summary>
        public static string Folder {
            get { return Keys_SR.GetString("Folder"); }
        }

        /// <summary>Localized property FolderCounterParty</summary>
        public static string FolderCounterParty {
            get { return Keys_SR.GetString("FolderCounterParty"); }
        }

        /// <summary>Localized property Format</summary>
        public static string Format {
            get { return Keys_SR.GetString("Format"); }
        }

        /// <summary>Localized property FormatsMismatch</summary>
        public static string FormatsMismatch {
            get { return Keys_SR.GetString("FormatsMismatch"); }
        }

        /// <summary>Localized property FormatsMismatchShort</summary>
        public static string FormatsMismatchShort {
            get { return Keys_SR.GetString("FormatsMismatchShort"); }
        }

        /// <summary>Localized property FormatsSetup</summary>
        public static string FormatsSetup {
            get { return Keys_SR.GetString("FormatsSetup"); }
        }

        /// <summary>Localized property FormatTooLong</summary>
        public static string FormatTooLong {
            get { return Keys_SR.GetString("FormatTooLong"); }
        }

        /// <summary>Localized property FreeForm</summary>
        public static string FreeForm {
            get { return Keys_SR.GetString("FreeForm"); }
        }

        /// <summary>Localized property FreeFormat</summary>
        public static string FreeFormat {
            get { return Keys_SR.GetString("FreeFormat"); }
        }

        /// <summary>Localized property FreeFormSupported</summary>
        public static string FreeFormSupported {
            get { return Keys_SR.GetString("FreeFormSupported"); }
        }

        /// <summary>Localized property From</summary>
        public static string From {
            get { return Keys_SR.GetString("From"); }
        }

        /// <summary>Localized property GenericType</summary>
        public static string GenericType {
            get { return Keys_SR.GetString("GenericType"); }
        }

        /// <summary>Localized property GLAccount</summary>
        public static string GLAccount {
            get { return Keys_SR.GetString("GLAccount"); }
        }

        /// <summary>Localized property GlAccountImportLookup</summary>
        public static string GlAccountImportLookup {
            get { return Keys_SR.GetString("GlAccountImportLookup"); }
        }

        /// <summary>Localized property GLAccountShort</summary>
        public static string GLAccountShort {
            get { return Keys_SR.GetString("GLAccountShort"); }
        }

        /// <summary>Localized property GLContractNumber</summary>
        public static string GLContractNumber {
            get { return Keys_SR.GetString("GLContractNumber"); }
        }

        /// <summary>Localized property GLCurrencyCodeOriginalAmount</summary>
        public static string GLCurrencyCodeOriginalAmount {
            get { return Keys_SR.GetString("GLCurrencyCodeOriginalAmount"); }
        }

        /// <summary>Localized property GLDeadlineDate</summary>
        public static string GLDeadlineDate {
            get { return Keys_SR.GetString("GLDeadlineDate"); }
        }

        /// <summary>Localized property GLExchangeRateOrignalAmount</summary>
        public static string GLExchangeRateOrignalAmount {
            get { return Keys_SR.GetString("GLExchangeRateOrignalAmount"); }
        }

        /// <summary>Localized property GlFileStatement</summary>
        public static string GlFileStatement {
            get { return Keys_SR.GetString("GlFileStatement"); }
        }

        /// <summary>Localized property GlFileStatementEntries</summary>
        public static string GlFileStatementEntries {
            get { return Keys_SR.GetString("GlFileStatementEntries"); }
        }

        /// <summary>Localized property GlFileStatementEntry</summary>
        public static string GlFileStatementEntry {
            get { return Keys_SR.GetString("GlFileStatementEntry"); }
        }

        /// <summary>Localized property GlFileStatements</summary>
        public static string GlFileStatements {
            get { return Keys_SR.GetString("GlFileStatements"); }
        }

        /// <summary>Localized property GLJournalTransaction</summary>
        public static string GLJournalTransaction {
            get { return Keys_SR.GetString("GLJournalTransaction"); }
        }

        /// <summary>Localized property GlNumber</summary>
        public static string GlNumber {
            get { return Keys_SR.GetString("GlNumber"); }
        }

        /// <summary>Localized property GLNumberAndCompanyMustBeUnique</summary>
        public static string GLNumberAndCompanyMustBeUnique {
            get { return Keys_SR.GetString("GLNumberAndCompanyMustBeUnique"); }
        }

        /// <summary>Localized property GLOriginalAmount</summary>
        public static string GLOriginalAmount {
            get { return Keys_SR.GetString("GLOriginalAmount"); }
        }

        /// <summary>Localized property GLOriginalDirection</summary>
        public static string GLOriginalDirection {
            get { return Keys_SR.GetString("GLOriginalDirection"); }
        }

        /// <summary>Localized property GlType</summary>
        public static string GlType {
            get { return Keys_SR.GetString("GlType"); }
        }

        /// <summary>Localized property Group</summary>
        public static string Group {
            get { return Keys_SR.GetString("Group"); }
        }

        /// <summary>Localized property GroupIdentification</summary>
        public static string GroupIdentification {
            get { return Keys_SR.GetString("GroupIdentification"); }
        }

        /// <summary>Localized property GroupingType</summary>
        public static string GroupingType {
            get { return Keys_SR.GetString("GroupingType"); }
        }

        /// <summary>Localized property Groups</summary>
        public static string Groups {
            get { return Keys_SR.GetString("Groups"); }
        }

        /// <summary>Localized property HostAmount</summary>
        public static string HostAmount {
            get { return Keys_SR.GetString("HostAmount"); }
        }

        /// <summary>Localized property HostAmountCurrency</summary>
        public static string HostAmountCurrency {
            get { return Keys_SR.GetString("HostAmountCurrency"); }
        }

        /// <summary>Localized property HostAmountSign</summary>
        public static string HostAmountSign {
            get { return Keys_SR.GetString("HostAmountSign"); }
        }

        /// <summary>Localized property Iban</summary>
        public static string Iban {
            get { return Keys_SR.GetString("Iban"); }
        }

        /// <summary>Localized property IBAN</summary>
        public static string IBAN {
            get { return Keys_SR.GetString("IBAN"); }
        }

        /// <summary>Localized property IBANAccountId</summary>
        public static string IBANAccountId {
            get { return Keys_SR.GetString("IBANAccountId"); }
        }

        /// <summary>Localized property IBANChecksumInvalid</summary>
        public static string IBANChecksumInvalid {
            get { return Keys_SR.GetString("IBANChecksumInvalid"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_0</summary>
        public static string ibanControl_FieldMask_0 {
            get { return Keys_SR.GetString("ibanControl_FieldMask_0"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_b</summary>
        public static string ibanControl_FieldMask_b {
            get { return Keys_SR.GetString("ibanControl_FieldMask_b"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_c</summary>
        public static string ibanControl_FieldMask_c {
            get { return Keys_SR.GetString("ibanControl_FieldMask_c"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_i</summary>
        public static string ibanControl_FieldMask_i {
            get { return Keys_SR.GetString("ibanControl_FieldMask_i"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_ISO</summary>
        public static string ibanControl_FieldMask_ISO {
            get { return Keys_SR.GetString("ibanControl_FieldMask_ISO"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_k</summary>
        public static string ibanControl_FieldMask_k {
            get { return Keys_SR.GetString("ibanControl_FieldMask_k"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_l</summary>
        public static string ibanControl_FieldMask_l {
            get { return Keys_SR.GetString("ibanControl_FieldMask_l"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_m</summary>
        public static string ibanControl_FieldMask_m {
            get { return Keys_SR.GetString("ibanControl_FieldMask_m"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_n</summary>
        public static string ibanControl_FieldMask_n {
            get { return Keys_SR.GetString("ibanControl_FieldMask_n"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_o</summary>
        public static string ibanControl_FieldMask_o {
            get { return Keys_SR.GetString("ibanControl_FieldMask_o"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_p</summary>
        public static string ibanControl_FieldMask_p {
            get { return Keys_SR.GetString("ibanControl_FieldMask_p"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_q</summary>
        public static string ibanControl_FieldMask_q {
            get { return Keys_SR.GetString("ibanControl_FieldMask_q"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_r</summary>
        public static string ibanControl_FieldMask_r {
            get { return Keys_SR.GetString("ibanControl_FieldMask_r"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_s</summary>
        public static string ibanControl_FieldMask_s {
            get { return Keys_SR.GetString("ibanControl_FieldMask_s"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_t</summary>
        public static string ibanControl_FieldMask_t {
            get { return Keys_SR.GetString("ibanControl_FieldMask_t"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_u</summary>
        public static string ibanControl_FieldMask_u {
            get { return Keys_SR.GetString("ibanControl_FieldMask_u"); }
        }

        /// <summary>Localized property ibanControl_FieldMask_x</summary>
        public static string ibanControl_FieldMask_x {
            get { return Keys_SR.GetString("ibanControl_FieldMask_x"); }
        }

        /// <summary>Localized property IBANFormat</summary>
        public static string IBANFormat {
            get { return Keys_SR.GetString("IBANFormat"); }
        }

        /// <summary>Localized property IbanFormula</summary>
        public static string IbanFormula {
            get { return Keys_SR.GetString("IbanFormula"); }
        }

        /// <summary>Localized property IbanIndependent</summary>
        public static string IbanIndependent {
            get { return Keys_SR.GetString("IbanIndependent"); }
        }

        /// <summary>Localized property Ibans</summary>
        public static string Ibans {
            get { return Keys_SR.GetString("Ibans"); }
        }

        /// <summary>Localized property Id</summary>
        public static string Id {
            get { return Keys_SR.GetString("Id"); }
        }

        /// <summary>Localized property Identifier</summary>
        public static string Identifier {
            get { return Keys_SR.GetString("Identifier"); }
        }

        /// <summary>Localized property IdentifierCode</summary>
        public static string IdentifierCode {
            get { return Keys_SR.GetString("IdentifierCode"); }
        }

        /// <summary>Localized property IdentifierGroup</summary>
        public static string IdentifierGroup {
            get { return Keys_SR.GetString("IdentifierGroup"); }
        }

        /// <summary>Localized property Identifiers</summary>
        public static string Identifiers {
            get { return Keys_SR.GetString("Identifiers"); }
        }

        /// <summary>Localized property IdentifiersGroups</summary>
        public static string IdentifiersGroups {
            get { return Keys_SR.GetString("IdentifiersGroups"); }
        }

        /// <summary>Localized property IdentifierType</summary>
        public static string IdentifierType {
            get { return Keys_SR.GetString("IdentifierType"); }
        }

        /// <summary>Localized property Ignore</summary>
        public static string Ignore {
            get { return Keys_SR.GetString("Ignore"); }
        }

        /// <summary>Localized property ImportErrors</summary>
        public static string ImportErrors {
            get { return Keys_SR.GetString("ImportErrors"); }
        }

        /// <summary>Localized property ImportFailed</summary>
        public static string ImportFailed {
            get { return Keys_SR.GetString("ImportFailed"); }
        }

        /// <summary>Localized property ImportLog</summary>
        public static string ImportLog {
            get { return Keys_SR.GetString("ImportLog"); }
        }

        /// <summary>Localized property ImportResultEntry</summary>
        public static string ImportResultEntry {
            get { return Keys_SR.GetString("ImportResultEntry"); }
        }

        /// <summary>Localized property ImportSucceeded</summary>
        public static string ImportSucceeded {
            get { return Keys_SR.GetString("ImportSucceeded"); }
        }

        /// <summary>Localized property IndependentEmptyIBAN</summary>
        public static string IndependentEmptyIBAN {
            get { return Keys_SR.GetString("IndependentEmptyIBAN"); }
        }

        /// <summary>Localized property IndexRate</summary>
        public static string IndexRate {
            get { return Keys_SR.GetString("IndexRate"); }
        }

        /// <summary>Localized property InstructedAmount</summary>
        public static string InstructedAmount {
            get { return Keys_SR.GetString("InstructedAmount"); }
        }

        /// <summary>Localized property InstructedAmountCurrency</summary>
        public static string InstructedAmountCurrency {
            get { return Keys_SR.GetString("InstructedAmountCurrency"); }
        }

        /// <summary>Localized property InstructedAmountExchangeRate</summary>
        public static string InstructedAmountExchangeRate {
            get { return Keys_SR.GetString("InstructedAmountExchangeRate"); }
        }

        /// <summary>Localized property InstructedAmountExchContractId</summary>
        public static string InstructedAmountExchContractId {
            get { return Keys_SR.GetString("InstructedAmountExchContractId"); }
        }

        /// <summary>Localized property InstructedAmountQuotationDate</summary>
        public static string InstructedAmountQuotationDate {
            get { return Keys_SR.GetString("InstructedAmountQuotationDate"); }
        }

        /// <summary>Localized property InstructedAmountSourceCurrency</summary>
        public static string InstructedAmountSourceCurrency {
            get { return Keys_SR.GetString("InstructedAmountSourceCurrency"); }
        }

        /// <summary>Localized property InstructedAmountTargetCurrency</summary>
        public static string InstructedAmountTargetCurrency {
            get { return Keys_SR.GetString("InstructedAmountTargetCurrency"); }
        }

        /// <summary>Localized property InstructedAmountUnitCurrency</summary>
        public static string InstructedAmountUnitCurrency {
            get { return Keys_SR.GetString("InstructedAmountUnitCurrency"); }
        }

        /// <summary>Localized property InstructionId</summary>
        public static string InstructionId {
            get { return Keys_SR.GetString("InstructionId"); }
        }

        /// <summary>Localized property IntercoAccount</summary>
        public static string IntercoAccount {
            get { return Keys_SR.GetString("IntercoAccount"); }
        }

        /// <summary>Localized property IntercoChart</summary>
        public static string IntercoChart {
            get { return Keys_SR.GetString("IntercoChart"); }
        }

        /// <summary>Localized property InterestAmount</summary>
        public static string InterestAmount {
            get { return Keys_SR.GetString("InterestAmount"); }
        }

        /// <summary>Localized property InterestAmountCurrency</summary>
        public static string InterestAmountCurrency {
            get { return Keys_SR.GetString("InterestAmountCurrency"); }
        }

        /// <summary>Localized property InterestAndTaxAmount</summary>
        public static string InterestAndTaxAmount {
            get { return Keys_SR.GetString("InterestAndTaxAmount"); }
        }

        /// <summary>Localized property InterestCreditIndicator</summary>
        public static string InterestCreditIndicator {
            get { return Keys_SR.GetString("InterestCreditIndicator"); }
        }

        /// <summary>Localized property InterestRate</summary>
        public static string InterestRate {
            get { return Keys_SR.GetString("InterestRate"); }
        }

        /// <summary>Localized property InvalidFormat</summary>
        public static string InvalidFormat {
            get { return Keys_SR.GetString("InvalidFormat"); }
        }

        /// <summary>Localized property InvalidParentAccountEntityType</summary>
        public static string InvalidParentAccountEntityType {
            get { return Keys_SR.GetString("InvalidParentAccountEntityType"); }
        }

        /// <summary>Localized property IsAlreadyImported</summary>
        public static string IsAlreadyImported {
            get { return Keys_SR.GetString("IsAlreadyImported"); }
        }

        /// <summary>Localized property IsDefault</summary>
        public static string IsDefault {
            get { return Keys_SR.GetString("IsDefault"); }
        }

        /// <summary>Localized property IsInterco</summary>
        public static string IsInterco {
            get { return Keys_SR.GetString("IsInterco"); }
        }

        /// <summary>Localized property IsNot</summary>
        public static string IsNot {
            get { return Keys_SR.GetString("IsNot"); }
        }

        /// <summary>Localized property IsPredefined</summary>
        public static string IsPredefined {
            get { return Keys_SR.GetString("IsPredefined"); }
        }

        /// <summary>Localized property IsUndefined</summary>
        public static string IsUndefined {
            get { return Keys_SR.GetString("IsUndefined"); }
        }

        /// <summary>Localized property IsUndefinedToo</summary>
        public static string IsUndefinedToo {
            get { return Keys_SR.GetString("IsUndefinedToo"); }
        }

        /// <summary>Localized property IsUsedInstead</summary>
        public static string IsUsedInstead {
            get { return Keys_SR.GetString("IsUsedInstead"); }
        }

        /// <summary>Localized property IsZero</summary>
        public static string IsZero {
            get { return Keys_SR.GetString("IsZero"); }
        }

        /// <summary>Localized property JobTitle</summary>
        public static string JobTitle {
            get { return Keys_SR.GetString("JobTitle"); }
        }

        /// <summary>Localized property JournalLedgerType</summary>
        public static string JournalLedgerType {
            get { return Keys_SR.GetString("JournalLedgerType"); }
        }

        /// <summary>Localized property Language</summary>
        public static string Language {
            get { return Keys_SR.GetString("Language"); }
        }

        /// <summary>Localized property Last</summary>
        public static string Last {
            get { return Keys_SR.GetString("Last"); }
        }

        /// <summary>Localized property LastNameIsRequired</summary>
        public static string LastNameIsRequired {
            get { return Keys_SR.GetString("LastNameIsRequired"); }
        }

        /// <summary>Localized property LedgerDocumentNumber</summary>
        public static string LedgerDocumentNumber {
            get { return Keys_SR.GetString("LedgerDocumentNumber"); }
        }

        /// <summary>Localized property LegalStatus</summary>
        public static string LegalStatus {
            get { return Keys_SR.GetString("LegalStatus"); }
        }

        /// <summary>Localized property Lender</summary>
        public static string Lender {
            get { return Keys_SR.GetString("Lender"); }
        }

        /// <summary>Localized property LetterBackground</summary>
        public static string LetterBackground {
            get { return Keys_SR.GetString("LetterBackground"); }
        }

        /// <summary>Localized property LetterTemplateDetail</summary>
        public static string LetterTemplateDetail {
            get { return Keys_SR.GetString("LetterTemplateDetail"); }
        }

        /// <summary>Localized property LifecycleStatus</summary>
        public static string LifecycleStatus {
            get { return Keys_SR.GetString("LifecycleStatus"); }
        }

        /// <summary>Localized property Line1</summary>
        public static string Line1 {
            get { return Keys_SR.GetString("Line1"); }
        }

        /// <summary>Localized property Line2</summary>
        public static string Line2 {
            get { return Keys_SR.GetString("Line2"); }
        }

        /// <summary>Localized property Links</summary>
        public static string Links {
            get { return Keys_SR.GetString("Links"); }
        }

        /// <summary>Localized property Local</summary>
        public static string Local {
            get { return Keys_SR.GetString("Local"); }
        }

        /// <summary>Localized property LocalFormula</summary>
        public static string LocalFormula {
            get { return Keys_SR.GetString("LocalFormula"); }
        }

        /// <summary>Localized property LockState</summary>
        public static string LockState {
            get { return Keys_SR.GetString("LockState"); }
        }

        /// <summary>Localized property LoginUser</summary>
        public static string LoginUser {
            get { return Keys_SR.GetString("LoginUser"); }
        }

        /// <summary>Localized property LookForFreeForm</summary>
        public static string LookForFreeForm {
            get { return Keys_SR.GetString("LookForFreeForm"); }
        }

        /// <summary>Localized property LookForIban</summary>
        public static string LookForIban {
            get { return Keys_SR.GetString("LookForIban"); }
        }

        /// <summary>Localized property LookForLocal</summary>
        public static string LookForLocal {
            get { return Keys_SR.GetString("LookForLocal"); }
        }

        /// <summary>Localized property Main</summary>
        public static string Main {
            get { return Keys_SR.GetString("Main"); }
        }

        /// <summary>Localized property MainCurrency</summary>
        public static string MainCurrency {
            get { return Keys_SR.GetString("MainCurrency"); }
        }

        /// <summary>Localized property MainCurrencyAmbiguity</summary>
        public static string MainCurrencyAmbiguity {
            get { return Keys_SR.GetString("MainCurrencyAmbiguity"); }
        }

        /// <summary>Localized property MandateId</summary>
        public static string MandateId {
            get { return Keys_SR.GetString("MandateId"); }
        }

        /// <summary>Localized property Mask</summary>
        public static string Mask {
            get { return Keys_SR.GetString("Mask"); }
        }

        /// <summary>Localized property Match</summary>
        public static string Match {
            get { return Keys_SR.GetString("Match"); }
        }

        /// <summary>Localized property MaxLength</summary>
        public static string MaxLength {
            get { return Keys_SR.GetString("MaxLength"); }
        }

        /// <summary>Localized property Middle</summary>
        public static string Middle {
            get { return Keys_SR.GetString("Middle"); }
        }

        /// <summary>Localized property MissingIBANPrefix</summary>
        public static string MissingIBANPrefix {
            get { return Keys_SR.GetString("MissingIBANPrefix"); }
        }

        /// <summary>Localized property ModificationDateTime</summary>
        public static string ModificationDateTime {
            get { return Keys_SR.GetString("ModificationDateTime"); }
        }

        /// <summary>Localized property Module_Description</summary>
        public static string Module_Description {
            get { return Keys_SR.GetString("Module_Description"); }
        }

        /// <summary>Localized property Module_Name</summary>
        public static string Module_Name {
            get { return Keys_SR.GetString("Module_Name"); }
        }

        /// <summary>Localized property MonthBasis</summary>
        public static string MonthBasis {
            get { return Keys_SR.GetString("MonthBasis"); }
        }

        /// <summary>Localized property Name</summary>
        public static string Name {
            get { return Keys_SR.GetString("Name"); }
        }

        /// <summary>Localized property NationalCDPolicy</summary>
        public static string NationalCDPolicy {
            get { return Keys_SR.GetString("NationalCDPolicy"); }
        }

        /// <summary>Localized property NationalCheckDigitsInvalidForAccountID</summary>
        public static string NationalCheckDigitsInvalidForAccountID {
            get { return Keys_SR.GetString("NationalCheckDigitsInvalidForAccountID"); }
        }

        /// <summary>Localized property NbofEntries</summary>
        public static string NbofEntries {
            get { return Keys_SR.GetString("NbofEntries"); }
        }

        /// <summary>Localized property NbofImportedEntries</summary>
        public static string NbofImportedEntries {
            get { return Keys_SR.GetString("NbofImportedEntries"); }
        }

        /// <summary>Localized property NetAddress</summary>
        public static string NetAddress {
            get { return Keys_SR.GetString("NetAddress"); }
        }

        /// <summary>Localized property NetAddresses</summary>
        public static string NetAddresses {
            get { return Keys_SR.GetString("NetAddresses"); }
        }

        /// <summary>Localized property NetAddressType</summary>
        public static string NetAddressType {
            get { return Keys_SR.GetString("NetAddressType"); }
        }

        /// <summary>Localized property None</summary>
        public static string None {
            get { return Keys_SR.GetString("None"); }
        }

        /// <summary>Localized property NonResident</summary>
        public static string NonResident {
            get { return Keys_SR.GetString("NonResident"); }
        }

        /// <summary>Localized property Notes</summary>
        public static string Notes {
            get { return Keys_SR.GetString("Notes"); }
        }

        /// <summary>Localized property NumberOfTransactions</summary>
        public static string NumberOfTransactions {
            get { return Keys_SR.GetString("NumberOfTransactions"); }
        }

        /// <summary>Localized property OnlyOneListCanBeEmpty</summary>
        public static string OnlyOneListCanBeEmpty {
            get { return Keys_SR.GetString("OnlyOneListCanBeEmpty"); }
        }

        /// <summary>Localized property OpeningAmount</summary>
        public static string OpeningAmount {
            get { return Keys_SR.GetString("OpeningAmount"); }
        }

        /// <summary>Localized property OpeningBalance</summary>
        public static string OpeningBalance {
            get { return Keys_SR.GetString("OpeningBalance"); }
        }

        /// <summary>Localized property OpeningBalanceAmount</summary>
        public static string OpeningBalanceAmount {
            get { return Keys_SR.GetString("OpeningBalanceAmount"); }
        }

        /// <summary>Localized property OpeningBalanceCreditIndicator</summary>
        public static string OpeningBalanceCreditIndicator {
            get { return Keys_SR.GetString("OpeningBalanceCreditIndicator"); }
        }

        /// <summary>Localized property OpeningBalanceCurrency</summary>
        public static string OpeningBalanceCurrency {
            get { return Keys_SR.GetString("OpeningBalanceCurrency"); }
        }

        /// <summary>Localized property OpeningBalanceDateTime</summary>
        public static string OpeningBalanceDateTime {
            get { return Keys_SR.GetString("OpeningBalanceDateTime"); }
        }

        /// <summary>Localized property Operation</summary>
        public static string Operation {
            get { return Keys_SR.GetString("Operation"); }
        }

        /// <summary>Localized property OtherFields</summary>
        public static string OtherFields {
            get { return Keys_SR.GetString("OtherFields"); }
        }

        /// <summary>Localized property Owner</summary>
        public static string Owner {
            get { return Keys_SR.GetString("Owner"); }
        }

        /// <summary>Localized property ParentClosingAmount</summary>
        public static string ParentClosingAmount {
            get { return Keys_SR.GetString("ParentClosingAmount"); }
        }

        /// <summary>Localized property ParentFile</summary>
        public static string ParentFile {
            get { return Keys_SR.GetString("ParentFile"); }
        }

        /// <summary>Localized property ParentOpeningAmount</summary>
        public static string ParentOpeningAmount {
            get { return Keys_SR.GetString("ParentOpeningAmount"); }
        }

        /// <summary>Localized property ParentStatement</summary>
        public static string ParentStatement {
            get { return Keys_SR.GetString("ParentStatement"); }
        }

        /// <summary>Localized property ParentStatementGroup</summary>
        public static string ParentStatementGroup {
            get { return Keys_SR.GetString("ParentStatementGroup"); }
        }

        /// <summary>Localized property PartMismatchForAccountIDGroup</summary>
        public static string PartMismatchForAccountIDGroup {
            get { return Keys_SR.GetString("PartMismatchForAccountIDGroup"); }
        }

        /// <summary>Localized property PartyBase</summary>
        public static string PartyBase {
            get { return Keys_SR.GetString("PartyBase"); }
        }

        /// <summary>Localized property PartyType</summary>
        public static string PartyType {
            get { return Keys_SR.GetString("PartyType"); }
        }

        /// <summary>Localized property PaymentInformationId</summary>
        public static string PaymentInformationId {
            get { return Keys_SR.GetString("PaymentInformationId"); }
        }

        /// <summary>Localized property PeriodType</summary>
        public static string PeriodType {
            get { return Keys_SR.GetString("PeriodType"); }
        }

        /// <summary>Localized property Person</summary>
        public static string Person {
            get { return Keys_SR.GetString("Person"); }
        }

        /// <summary>Localized property PersonName</summary>
        public static string PersonName {
            get { return Keys_SR.GetString("PersonName"); }
        }

        /// <summary>Localized property Phone</summary>
        public static string Phone {
            get { return Keys_SR.GetString("Phone"); }
        }

        /// <summary>Localized property PhoneNumber</summary>
        public static string PhoneNumber {
            get { return Keys_SR.GetString("PhoneNumber"); }
        }

        /// <summary>Localized property Phones</summary>
        public static string Phones {
            get { return Keys_SR.GetString("Phones"); }
        }

        /// <summary>Localized property PhoneType</summary>
        public static string PhoneType {
            get { return Keys_SR.GetString("PhoneType"); }
        }

        /// <summary>Localized property Picture</summary>
        public static string Picture {
            get { return Keys_SR.GetString("Picture"); }
        }

        /// <summary>Localized property Portfolio</summary>
        public static string Portfolio {
            get { return Keys_SR.GetString("Portfolio"); }
        }

        /// <summary>Localized property Position</summary>
        public static string Position {
            get { return Keys_SR.GetString("Position"); }
        }

        /// <summary>Localized property PositionType</summary>
        public static string PositionType {
            get { return Keys_SR.GetString("PositionType"); }
        }

        /// <summary>Localized property PricingAmount</summary>
        public static string PricingAmount {
            get { return Keys_SR.GetString("PricingAmount"); }
        }

        /// <summary>Localized property PricingCurrency</summary>
        public static string PricingCurrency {
            get { return Keys_SR.GetString("PricingCurrency"); }
        }

        /// <summary>Localized property PricingSign</summary>
        public static string PricingSign {
            get { return Keys_SR.GetString("PricingSign"); }
        }

        /// <summary>Localized property Priority</summary>
        public static string Priority {
            get { return Keys_SR.GetString("Priority"); }
        }

        /// <summary>Localized property ProductLogo</summary>
        public static string ProductLogo {
            get { return Keys_SR.GetString("ProductLogo"); }
        }

        /// <summary>Localized property Province</summary>
        public static string Province {
            get { return Keys_SR.GetString("Province"); }
        }

        /// <summary>Localized property PurposeCode</summary>
        public static string PurposeCode {
            get { return Keys_SR.GetString("PurposeCode"); }
        }

        /// <summary>Localized property QpCode</summary>
        public static string QpCode {
            get { return Keys_SR.GetString("QpCode"); }
        }

        /// <summary>Localized property QpDescription</summary>
        public static string QpDescription {
            get { return Keys_SR.GetString("QpDescription"); }
        }

        /// <summary>Localized property QuotationDate</summary>
        public static string QuotationDate {
            get { return Keys_SR.GetString("QuotationDate"); }
        }

        /// <summary>Localized property QuotationPlace</summary>
        public static string QuotationPlace {
            get { return Keys_SR.GetString("QuotationPlace"); }
        }

        /// <summary>Localized property QuotationPlaceIdentificationRule</summary>
        public static string QuotationPlaceIdentificationRule {
            get { return Keys_SR.GetString("QuotationPlaceIdentificationRule"); }
        }

        /// <summary>Localized property Rate</summary>
        public static string Rate {
            get { return Keys_SR.GetString("Rate"); }
        }

        /// <summary>Localized property RateDate</summary>
        public static string RateDate {
            get { return Keys_SR.GetString("RateDate"); }
        }

        /// <summary>Localized property RateType</summary>
        public static string RateType {
            get { return Keys_SR.GetString("RateType"); }
        }

        /// <summary>Localized property Receipt</summary>
        public static string Receipt {
            get { return Keys_SR.GetString("Receipt"); }
        }

        /// <summary>Localized property ReceiverIdentification</summary>
        public static string ReceiverIdentification {
            get { return Keys_SR.GetString("ReceiverIdentification"); }
        }

        /// <summary>Localized property ReceiverLegalName</summary>
        public static string ReceiverLegalName {
            get { return Keys_SR.GetString("ReceiverLegalName"); }
        }

        /// <summary>Localized property ReceiverName</summary>
        public static string ReceiverName {
            get { return Keys_SR.GetString("ReceiverName"); }
        }

        /// <summary>Localized property ReceiverPostalAddressCntSubDv</summary>
        public static string ReceiverPostalAddressCntSubDv {
            get { return Keys_SR.GetString("ReceiverPostalAddressCntSubDv"); }
        }

        /// <summary>Localized property ReceiverPostalAddressCountry</summary>
        public static string ReceiverPostalAddressCountry {
            get { return Keys_SR.GetString("ReceiverPostalAddressCountry"); }
        }

        /// <summary>Localized property ReceiverPostalAddressLine</summary>
        public static string ReceiverPostalAddressLine {
            get { return Keys_SR.GetString("ReceiverPostalAddressLine"); }
        }

        /// <summary>Localized property ReceiverPostalAddressPostCode</summary>
        public static string ReceiverPostalAddressPostCode {
            get { return Keys_SR.GetString("ReceiverPostalAddressPostCode"); }
        }

        /// <summary>Localized property ReceiverPostalAddressStrName</summary>
        public static string ReceiverPostalAddressStrName {
            get { return Keys_SR.GetString("ReceiverPostalAddressStrName"); }
        }

        /// <summary>Localized property ReceiverPostalAddressTownName</summary>
        public static string ReceiverPostalAddressTownName {
            get { return Keys_SR.GetString("ReceiverPostalAddressTownName"); }
        }

        /// <summary>Localized property ReceiverPostalAddressType</summary>
        public static string ReceiverPostalAddressType {
            get { return Keys_SR.GetString("ReceiverPostalAddressType"); }
        }

        /// <summary>Localized property ReconciliationDate</summary>
        public static string ReconciliationDate {
            get { return Keys_SR.GetString("ReconciliationDate"); }
        }

        /// <summary>Localized property RefCurrency</summary>
        public static string RefCurrency {
            get { return Keys_SR.GetString("RefCurrency"); }
        }

        /// <summary>Localized property RelatedCmp</summary>
        public static string RelatedCmp {
            get { return Keys_SR.GetString("RelatedCmp"); }
        }

        /// <summary>Localized property RemittanceInformation</summary>
        public static string RemittanceInformation {
            get { return Keys_SR.GetString("RemittanceInformation"); }
        }

        /// <summary>Localized property RemittanceInformationRef</summary>
        public static string RemittanceInformationRef {
            get { return Keys_SR.GetString("RemittanceInformationRef"); }
        }

        /// <summary>Localized property ReportIdentification</summary>
        public static string ReportIdentification {
            get { return Keys_SR.GetString("ReportIdentification"); }
        }

        /// <summary>Localized property ReturnInformationAnyBIC</summary>
        public static string ReturnInformationAnyBIC {
            get { return Keys_SR.GetString("ReturnInformationAnyBIC"); }
        }

        /// <summary>Localized property ReturnInformationCode</summary>
        public static string ReturnInformationCode {
            get { return Keys_SR.GetString("ReturnInformationCode"); }
        }

        /// <summary>Localized property ReturnInformationReasonCode</summary>
        public static string ReturnInformationReasonCode {
            get { return Keys_SR.GetString("ReturnInformationReasonCode"); }
        }

        /// <summary>Localized property ReversalIndicator</summary>
        public static string ReversalIndicator {
            get { return Keys_SR.GetString("ReversalIndicator"); }
        }

        /// <summary>Localized property ReversAmountsPostInvertDirection</summary>
        public static string ReversAmountsPostInvertDirection {
            get { return Keys_SR.GetString("ReversAmountsPostInvertDirection"); }
        }

        /// <summary>Localized property ReversAmountsPostNegative</summary>
        public static string ReversAmountsPostNegative {
            get { return Keys_SR.GetString("ReversAmountsPostNegative"); }
        }

        /// <summary>Localized property RoleDescr_AccSetupAdmin</summary>
        public static string RoleDescr_AccSetupAdmin {
            get { return Keys_SR.GetString("RoleDescr_AccSetupAdmin"); }
        }

        /// <summary>Localized property RoleDescr_AccSetupView</summary>
        public static string RoleDescr_AccSetupView {
            get { return Keys_SR.GetString("RoleDescr_AccSetupView"); }
        }

        /// <summary>Localized property RoleDescr_CmpSetupAdmin</summary>
        public static string RoleDescr_CmpSetupAdmin {
            get { return Keys_SR.GetString("RoleDescr_CmpSetupAdmin"); }
        }

        /// <summary>Localized property RoleDescr_CmpSetupView</summary>
        public static string RoleDescr_CmpSetupView {
            get { return Keys_SR.GetString("RoleDescr_CmpSetupView"); }
        }

        /// <summary>Localized property RoleDescr_SimpleSetupAdmin</summary>
        public static string RoleDescr_SimpleSetupAdmin {
            get { return Keys_SR.GetString("RoleDescr_SimpleSetupAdmin"); }
        }

        /// <summary>Localized property RoleDescr_SimpleSetupView</summary>
        public static string RoleDescr_SimpleSetupView {
            get { return Keys_SR.GetString("RoleDescr_SimpleSetupView"); }
        }

        /// <summary>Localized property SByAccountBase</summary>
        public static string SByAccountBase {
            get { return Keys_SR.GetString("SByAccountBase"); }
        }

        /// <summary>Localized property SByCompany</summary>
        public static string SByCompany {
            get { return Keys_SR.GetString("SByCompany"); }
        }

        /// <summary>Localized property SByCounterParty</summary>
        public static string SByCounterParty {
            get { return Keys_SR.GetString("SByCounterParty"); }
        }

        /// <summary>Localized property SenderIdentification</summary>
        public static string SenderIdentification {
            get { return Keys_SR.GetString("SenderIdentification"); }
        }

        /// <summary>Localized property SenderLegalName</summary>
        public static string SenderLegalName {
            get { return Keys_SR.GetString("SenderLegalName"); }
        }

        /// <summary>Localized property SenderName</summary>
        public static string SenderName {
            get { return Keys_SR.GetString("SenderName"); }
        }

        /// <summary>Localized property SenderPostalAddressCntrSubDiv</summary>
        public static string SenderPostalAddressCntrSubDiv {
            get { return Keys_SR.GetString("SenderPostalAddressCntrSubDiv"); }
        }

        /// <summary>Localized property SenderPostalAddressCountry</summary>
        public static string SenderPostalAddressCountry {
            get { return Keys_SR.GetString("SenderPostalAddressCountry"); }
        }

        /// <summary>Localized property SenderPostalAddressLine</summary>
        public static string SenderPostalAddressLine {
            get { return Keys_SR.GetString("SenderPostalAddressLine"); }
        }

        /// <summary>Localized property SenderPostalAddressPostCode</summary>
        public static string SenderPostalAddressPostCode {
            get { return Keys_SR.GetString("SenderPostalAddressPostCode"); }
        }

        /// <summary>Localized property SenderPostalAddressStreetName</summary>
        public static string SenderPostalAddressStreetName {
            get { return Keys_SR.GetString("SenderPostalAddressStreetName"); }
        }

        /// <summary>Localized property SenderPostalAddressTownName</summary>
        public static string SenderPostalAddressTownName {
            get { return Keys_SR.GetString("SenderPostalAddressTownName"); }
        }

        /// <summary>Localized property SenderPostalAddressType</summary>
        public static string SenderPostalAddressType {
            get { return Keys_SR.GetString("SenderPostalAddressType"); }
        }

        /// <summary>Localized property ServiceBankId</summary>
        public static string ServiceBankId {
            get { return Keys_SR.GetString("ServiceBankId"); }
        }

        /// <summary>Localized property ServiceChargeHostAmount</summary>
        public static string ServiceChargeHostAmount {
            get { return Keys_SR.GetString("ServiceChargeHostAmount"); }
        }

        /// <summary>Localized property ServiceChargeHostAmountSign</summary>
        public static string ServiceChargeHostAmountSign {
            get { return Keys_SR.GetString("ServiceChargeHostAmountSign"); }
        }

        /// <summary>Localized property ServiceChargeHostCurrency</summary>
        public static string ServiceChargeHostCurrency {
            get { return Keys_SR.GetString("ServiceChargeHostCurrency"); }
        }

        /// <summary>Localized property ServiceCommonCode</summary>
        public static string ServiceCommonCode {
            get { return Keys_SR.GetString("ServiceCommonCode"); }
        }

        /// <summary>Localized property ServiceCommonCodeIssuer</summary>
        public static string ServiceCommonCodeIssuer {
            get { return Keys_SR.GetString("ServiceCommonCodeIssuer"); }
        }

        /// <summary>Localized property ServiceDescription</summary>
        public static string ServiceDescription {
            get { return Keys_SR.GetString("ServiceDescription"); }
        }

        /// <summary>Localized property ServiceOrigChrgSettlAmntSign</summary>
        public static string ServiceOrigChrgSettlAmntSign {
            get { return Keys_SR.GetString("ServiceOrigChrgSettlAmntSign"); }
        }

        /// <summary>Localized property ServiceOrigChrgSettlementAmnt</summary>
        public static string ServiceOrigChrgSettlementAmnt {
            get { return Keys_SR.GetString("ServiceOrigChrgSettlementAmnt"); }
        }

        /// <summary>Localized property ServiceOrigChrgSettlementCurr</summary>
        public static string ServiceOrigChrgSettlementCurr {
            get { return Keys_SR.GetString("ServiceOrigChrgSettlementCurr"); }
        }

        /// <summary>Localized property ServiceOriginalChrgPriceAmnt</summary>
        public static string ServiceOriginalChrgPriceAmnt {
            get { return Keys_SR.GetString("ServiceOriginalChrgPriceAmnt"); }
        }

        /// <summary>Localized property ServiceOriginalChrgPriceCurr</summary>
        public static string ServiceOriginalChrgPriceCurr {
            get { return Keys_SR.GetString("ServiceOriginalChrgPriceCurr"); }
        }

        /// <summary>Localized property ServiceOriginalChrgPriceSign</summary>
        public static string ServiceOriginalChrgPriceSign {
            get { return Keys_SR.GetString("ServiceOriginalChrgPriceSign"); }
        }

        /// <summary>Localized property ServicePaymentMethod</summary>
        public static string ServicePaymentMethod {
            get { return Keys_SR.GetString("ServicePaymentMethod"); }
        }

        /// <summary>Localized property ServicePriceCurrency</summary>
        public static string ServicePriceCurrency {
            get { return Keys_SR.GetString("ServicePriceCurrency"); }
        }

        /// <summary>Localized property ServicePriceMethod</summary>
        public static string ServicePriceMethod {
            get { return Keys_SR.GetString("ServicePriceMethod"); }
        }

        /// <summary>Localized property ServiceTaxCalculation</summary>
        public static string ServiceTaxCalculation {
            get { return Keys_SR.GetString("ServiceTaxCalculation"); }
        }

        /// <summary>Localized property ServiceTaxeCode</summary>
        public static string ServiceTaxeCode {
            get { return Keys_SR.GetString("ServiceTaxeCode"); }
        }

        /// <summary>Localized property ServiceTaxeRegion</summary>
        public static string ServiceTaxeRegion {
            get { return Keys_SR.GetString("ServiceTaxeRegion"); }
        }

        /// <summary>Localized property ServiceTaxHostAmount</summary>
        public static string ServiceTaxHostAmount {
            get { return Keys_SR.GetString("ServiceTaxHostAmount"); }
        }

        /// <summary>Localized property ServiceTaxHostAmountSign</summary>
        public static string ServiceTaxHostAmountSign {
            get { return Keys_SR.GetString("ServiceTaxHostAmountSign"); }
        }

        /// <summary>Localized property ServiceTaxHostCurrency</summary>
        public static string ServiceTaxHostCurrency {
            get { return Keys_SR.GetString("ServiceTaxHostCurrency"); }
        }

        /// <summary>Localized property ServiceTaxPricingAmount</summary>
        public static string ServiceTaxPricingAmount {
            get { return Keys_SR.GetString("ServiceTaxPricingAmount"); }
        }

        /// <summary>Localized property ServiceTaxPricingAmountSign</summary>
        public static string ServiceTaxPricingAmountSign {
            get { return Keys_SR.GetString("ServiceTaxPricingAmountSign"); }
        }

        /// <summary>Localized property ServiceTaxPricingCurrency</summary>
        public static string ServiceTaxPricingCurrency {
            get { return Keys_SR.GetString("ServiceTaxPricingCurrency"); }
        }

        /// <summary>Localized property ServiceType</summary>
        public static string ServiceType {
            get { return Keys_SR.GetString("ServiceType"); }
        }

        /// <summary>Localized property ServiceUnitPriceAmount</summary>
        public static string ServiceUnitPriceAmount {
            get { return Keys_SR.GetString("ServiceUnitPriceAmount"); }
        }

        /// <summary>Localized property ServiceUnitPriceCurrency</summary>
        public static string ServiceUnitPriceCurrency {
            get { return Keys_SR.GetString("ServiceUnitPriceCurrency"); }
        }

        /// <summary>Localized property ServiceUnitPriceSign</summary>
        public static string ServiceUnitPriceSign {
            get { return Keys_SR.GetString("ServiceUnitPriceSign"); }
        }

        /// <summary>Localized property ServiceVolume</summary>
        public static string ServiceVolume {
            get { return Keys_SR.GetString("ServiceVolume"); }
        }

        /// <summary>Localized property SettingDeactivateCTPOnImport</summary>
        public static string SettingDeactivateCTPOnImport {
            get { return Keys_SR.GetString("SettingDeactivateCTPOnImport"); }
        }

        /// <summary>Localized property SettingDirectionExpeseHint</summary>
        public static string SettingDirectionExpeseHint {
            get { return Keys_SR.GetString("SettingDirectionExpeseHint"); }
        }

        /// <summary>Localized property SetupEntityCorrespondingToProperty1ValueAndToProperty2ValueNotFound</summary>
        public static string SetupEntityCorrespondingToProperty1ValueAndToProperty2ValueNotFound {
            get { return Keys_SR.GetString("SetupEntityCorrespondingToProperty1ValueAndToProperty2ValueNotFound"); }
        }

        /// <summary>Localized property SetupEntityCorrespondingToPropertyValueFoundMany</summary>
        public static string SetupEntityCorrespondingToPropertyValueFoundMany {
            get { return Keys_SR.GetString("SetupEntityCorrespondingToPropertyValueFoundMany"); }
        }

        /// <summary>Localized property SetupEntityCorrespondingToPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue</summary>
        public static string SetupEntityCorrespondingToPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue {
            get { return Keys_SR.GetString("SetupEntityCorrespondingToPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue"); }
        }

        /// <summary>Localized property SetupEntityCorrespondingToPropertyValueIsUsedInstead</summary>
        public static string SetupEntityCorrespondingToPropertyValueIsUsedInstead {
            get { return Keys_SR.GetString("SetupEntityCorrespondingToPropertyValueIsUsedInstead"); }
        }

        /// <summary>Localized property SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed</summary>
        public static string SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed {
            get { return Keys_SR.GetString("SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed"); }
        }

        /// <summary>Localized property SetupEntityCorrespondingToPropertyValueNotFound</summary>
        public static string SetupEntityCorrespondingToPropertyValueNotFound {
            get { return Keys_SR.GetString("SetupEntityCorrespondingToPropertyValueNotFound"); }
        }

        /// <summary>Localized property SetupEntityWithCodeNotFound</summary>
        public static string SetupEntityWithCodeNotFound {
            get { return Keys_SR.GetString("SetupEntityWithCodeNotFound"); }
        }

        /// <summary>Localized property SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue</summary>
        public static string SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue {
            get { return Keys_SR.GetString("SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue"); }
        }

        /// <summary>Localized property SetupEntityWithPropertyValueIsNotUsedIn</summary>
        public static string SetupEntityWithPropertyValueIsNotUsedIn {
            get { return Keys_SR.GetString("SetupEntityWithPropertyValueIsNotUsedIn"); }
        }

        /// <summary>Localized property SetupEntityWithPropertyValueNotFound</summary>
        public static string SetupEntityWithPropertyValueNotFound {
            get { return Keys_SR.GetString("SetupEntityWithPropertyValueNotFound"); }
        }

        /// <summary>Localized property Signature</summary>
        public static string Signature {
            get { return Keys_SR.GetString("Signature"); }
        }

        /// <summary>Localized property SourceCurrency</summary>
        public static string SourceCurrency {
            get { return Keys_SR.GetString("SourceCurrency"); }
        }

        /// <summary>Localized property SourcePosition</summary>
        public static string SourcePosition {
            get { return Keys_SR.GetString("SourcePosition"); }
        }

        /// <summary>Localized property SourceStatementId</summary>
        public static string SourceStatementId {
            get { return Keys_SR.GetString("SourceStatementId"); }
        }

        /// <summary>Localized property SourceType</summary>
        public static string SourceType {
            get { return Keys_SR.GetString("SourceType"); }
        }

        /// <summary>Localized property SpecialDays</summary>
        public static string SpecialDays {
            get { return Keys_SR.GetString("SpecialDays"); }
        }

        /// <summary>Localized property StartDate</summary>
        public static string StartDate {
            get { return Keys_SR.GetString("StartDate"); }
        }

        /// <summary>Localized property State</summary>
        public static string State {
            get { return Keys_SR.GetString("State"); }
        }

        /// <summary>Localized property StatementAccntBalanceCurrCode</summary>
        public static string StatementAccntBalanceCurrCode {
            get { return Keys_SR.GetString("StatementAccntBalanceCurrCode"); }
        }

        /// <summary>Localized property StatementAccntServicerCntctNm</summary>
        public static string StatementAccntServicerCntctNm {
            get { return Keys_SR.GetString("StatementAccntServicerCntctNm"); }
        }

        /// <summary>Localized property StatementAccountLevel</summary>
        public static string StatementAccountLevel {
            get { return Keys_SR.GetString("StatementAccountLevel"); }
        }

        /// <summary>Localized property StatementAccountServicerIdent</summary>
        public static string StatementAccountServicerIdent {
            get { return Keys_SR.GetString("StatementAccountServicerIdent"); }
        }

        /// <summary>Localized property StatementCashAccountCurrency</summary>
        public static string StatementCashAccountCurrency {
            get { return Keys_SR.GetString("StatementCashAccountCurrency"); }
        }

        /// <summary>Localized property StatementCashAccountId</summary>
        public static string StatementCashAccountId {
            get { return Keys_SR.GetString("StatementCashAccountId"); }
        }

        /// <summary>Localized property StatementCashAccountName</summary>
        public static string StatementCashAccountName {
            get { return Keys_SR.GetString("StatementCashAccountName"); }
        }

        /// <summary>Localized property StatementCompensation</summary>
        public static string StatementCompensation {
            get { return Keys_SR.GetString("StatementCompensation"); }
        }

        /// <summary>Localized property StatementCompensationMethod</summary>
        public static string StatementCompensationMethod {
            get { return Keys_SR.GetString("StatementCompensationMethod"); }
        }

        /// <summary>Localized property StatementCreationDateTime</summary>
        public static string StatementCreationDateTime {
            get { return Keys_SR.GetString("StatementCreationDateTime"); }
        }

        /// <summary>Localized property StatementCurrencyExchange</summary>
        public static string StatementCurrencyExchange {
            get { return Keys_SR.GetString("StatementCurrencyExchange"); }
        }

        /// <summary>Localized property StatementDebitAccountId</summary>
        public static string StatementDebitAccountId {
            get { return Keys_SR.GetString("StatementDebitAccountId"); }
        }

        /// <summary>Localized property StatementEndDate</summary>
        public static string StatementEndDate {
            get { return Keys_SR.GetString("StatementEndDate"); }
        }

        /// <summary>Localized property StatementEntryId</summary>
        public static string StatementEntryId {
            get { return Keys_SR.GetString("StatementEntryId"); }
        }

        /// <summary>Localized property StatementId</summary>
        public static string StatementId {
            get { return Keys_SR.GetString("StatementId"); }
        }

        /// <summary>Localized property StatementIdentification</summary>
        public static string StatementIdentification {
            get { return Keys_SR.GetString("StatementIdentification"); }
        }

        /// <summary>Localized property StatementService</summary>
        public static string StatementService {
            get { return Keys_SR.GetString("StatementService"); }
        }

        /// <summary>Localized property StatementSettlementCurrCode</summary>
        public static string StatementSettlementCurrCode {
            get { return Keys_SR.GetString("StatementSettlementCurrCode"); }
        }

        /// <summary>Localized property StatementStartDate</summary>
        public static string StatementStartDate {
            get { return Keys_SR.GetString("StatementStartDate"); }
        }

        /// <summary>Localized property StatementStatus</summary>
        public static string StatementStatus {
            get { return Keys_SR.GetString("StatementStatus"); }
        }

        /// <summary>Localized property StatementTaxCalculationMethod</summary>
        public static string StatementTaxCalculationMethod {
            get { return Keys_SR.GetString("StatementTaxCalculationMethod"); }
        }

        /// <summary>Localized property StatementTaxNonResidenceCntr</summary>
        public static string StatementTaxNonResidenceCntr {
            get { return Keys_SR.GetString("StatementTaxNonResidenceCntr"); }
        }

        /// <summary>Localized property StatementTaxRegion</summary>
        public static string StatementTaxRegion {
            get { return Keys_SR.GetString("StatementTaxRegion"); }
        }

        /// <summary>Localized property StmntCreationDateTime</summary>
        public static string StmntCreationDateTime {
            get { return Keys_SR.GetString("StmntCreationDateTime"); }
        }

        /// <summary>Localized property Street</summary>
        public static string Street {
            get { return Keys_SR.GetString("Street"); }
        }

        /// <summary>Localized property StrtWorkRelDate</summary>
        public static string StrtWorkRelDate {
            get { return Keys_SR.GetString("StrtWorkRelDate"); }
        }

        /// <summary>Localized property Subjecttofees</summary>
        public static string Subjecttofees {
            get { return Keys_SR.GetString("Subjecttofees"); }
        }

        /// <summary>Localized property Suffix</summary>
        public static string Suffix {
            get { return Keys_SR.GetString("Suffix"); }
        }

        /// <summary>Localized property TargetCurrency</summary>
        public static string TargetCurrency {
            get { return Keys_SR.GetString("TargetCurrency"); }
        }

        /// <summary>Localized property TaxAmount</summary>
        public static string TaxAmount {
            get { return Keys_SR.GetString("TaxAmount"); }
        }

        /// <summary>Localized property TaxBaseAmount</summary>
        public static string TaxBaseAmount {
            get { return Keys_SR.GetString("TaxBaseAmount"); }
        }

        /// <summary>Localized property TaxIdentification</summary>
        public static string TaxIdentification {
            get { return Keys_SR.GetString("TaxIdentification"); }
        }

        /// <summary>Localized property TaxRate</summary>
        public static string TaxRate {
            get { return Keys_SR.GetString("TaxRate"); }
        }

        /// <summary>Localized property TaxTotalAmount</summary>
        public static string TaxTotalAmount {
            get { return Keys_SR.GetString("TaxTotalAmount"); }
        }

        /// <summary>Localized property TaxType</summary>
        public static string TaxType {
            get { return Keys_SR.GetString("TaxType"); }
        }

        /// <summary>Localized property Thumb</summary>
        public static string Thumb {
            get { return Keys_SR.GetString("Thumb"); }
        }

        /// <summary>Localized property Title</summary>
        public static string Title {
            get { return Keys_SR.GetString("Title"); }
        }

        /// <summary>Localized property To</summary>
        public static string To {
            get { return Keys_SR.GetString("To"); }
        }

        /// <summary>Localized property ToChildCompany</summary>
        public static string ToChildCompany {
            get { return Keys_SR.GetString("ToChildCompany"); }
        }

        /// <summary>Localized property TransactionAmount</summary>
        public static string TransactionAmount {
            get { return Keys_SR.GetString("TransactionAmount"); }
        }

        /// <summary>Localized property TransactionAmountCurrency</summary>
        public static string TransactionAmountCurrency {
            get { return Keys_SR.GetString("TransactionAmountCurrency"); }
        }

        /// <summary>Localized property TransactionAmountExchangeRate</summary>
        public static string TransactionAmountExchangeRate {
            get { return Keys_SR.GetString("TransactionAmountExchangeRate"); }
        }

        /// <summary>Localized property TransactionAmountSrcCurrency</summary>
        public static string TransactionAmountSrcCurrency {
            get { return Keys_SR.GetString("TransactionAmountSrcCurrency"); }
        }

        /// <summary>Localized property TransactionAmountTrgtCurrency</summary>
        public static string TransactionAmountTrgtCurrency {
            get { return Keys_SR.GetString("TransactionAmountTrgtCurrency"); }
        }

        /// <summary>Localized property TransactionAmountUnitCurrency</summary>
        public static string TransactionAmountUnitCurrency {
            get { return Keys_SR.GetString("TransactionAmountUnitCurrency"); }
        }

        /// <summary>Localized property TransactionDate</summary>
        public static string TransactionDate {
            get { return Keys_SR.GetString("TransactionDate"); }
        }

        /// <summary>Localized property TransactionId</summary>
        public static string TransactionId {
            get { return Keys_SR.GetString("TransactionId"); }
        }

        /// <summary>Localized property TransactionInstructionId</summary>
        public static string TransactionInstructionId {
            get { return Keys_SR.GetString("TransactionInstructionId"); }
        }

        /// <summary>Localized property Type</summary>
        public static string Type {
            get { return Keys_SR.GetString("Type"); }
        }

        /// <summary>Localized property TypeCode</summary>
        public static string TypeCode {
            get { return Keys_SR.GetString("TypeCode"); }
        }

        /// <summary>Localized property UltimateCreditorAddress</summary>
        public static string UltimateCreditorAddress {
            get { return Keys_SR.GetString("UltimateCreditorAddress"); }
        }

        /// <summary>Localized property UltimateCreditorAnyBIC</summary>
        public static string UltimateCreditorAnyBIC {
            get { return Keys_SR.GetString("UltimateCreditorAnyBIC"); }
        }

        /// <summary>Localized property UltimateCreditorCode</summary>
        public static string UltimateCreditorCode {
            get { return Keys_SR.GetString("UltimateCreditorCode"); }
        }

        /// <summary>Localized property UltimateCreditorId</summary>
        public static string UltimateCreditorId {
            get { return Keys_SR.GetString("UltimateCreditorId"); }
        }

        /// <summary>Localized property UltimateCreditorName</summary>
        public static string UltimateCreditorName {
            get { return Keys_SR.GetString("UltimateCreditorName"); }
        }

        /// <summary>Localized property UltimateDebtorAddress</summary>
        public static string UltimateDebtorAddress {
            get { return Keys_SR.GetString("UltimateDebtorAddress"); }
        }

        /// <summary>Localized property UltimateDebtorCode</summary>
        public static string UltimateDebtorCode {
            get { return Keys_SR.GetString("UltimateDebtorCode"); }
        }

        /// <summary>Localized property UltimateDebtorId</summary>
        public static string UltimateDebtorId {
            get { return Keys_SR.GetString("UltimateDebtorId"); }
        }

        /// <summary>Localized property UltimateDebtorName</summary>
        public static string UltimateDebtorName {
            get { return Keys_SR.GetString("UltimateDebtorName"); }
        }

        /// <summary>Localized property Undefined</summary>
        public static string Undefined {
            get { return Keys_SR.GetString("Undefined"); }
        }

        /// <summary>Localized property UndoPostingFiled</summary>
        public static string UndoPostingFiled {
            get { return Keys_SR.GetString("UndoPostingFiled"); }
        }

        /// <summary>Localized property UnitCurrency</summary>
        public static string UnitCurrency {
            get { return Keys_SR.GetString("UnitCurrency"); }
        }

        /// <summary>Localized property UserAlreadyInUse</summary>
        public static string UserAlreadyInUse {
            get { return Keys_SR.GetString("UserAlreadyInUse"); }
        }

        /// <summary>Localized property Value</summary>
        public static string Value {
            get { return Keys_SR.GetString("Value"); }
        }

        /// <summary>Localized property ValueAmount</summary>
        public static string ValueAmount {
            get { return Keys_SR.GetString("ValueAmount"); }
        }

        /// <summary>Localized property ValueCurrency</summary>
        public static string ValueCurrency {
            get { return Keys_SR.GetString("ValueCurrency"); }
        }

        /// <summary>Localized property ValueDate</summary>
        public static string ValueDate {
            get { return Keys_SR.GetString("ValueDate"); }
        }

        /// <summary>Localized property ValueDateTime</summary>
        public static string ValueDateTime {
            get { return Keys_SR.GetString("ValueDateTime"); }
        }

        /// <summary>Localized property ValueNoCS</summary>
        public static string ValueNoCS {
            get { return Keys_SR.GetString("ValueNoCS"); }
        }

        /// <summary>Localized property ValueSign</summary>
        public static string ValueSign {
            get { return Keys_SR.GetString("ValueSign"); }
        }

        /// <summary>Localized property Visual</summary>
        public static string Visual {
            get { return Keys_SR.GetString("Visual"); }
        }

        /// <summary>Localized property VoucherNB</summary>
        public static string VoucherNB {
            get { return Keys_SR.GetString("VoucherNB"); }
        }

        /// <summary>Localized property Warning</summary>
        public static string Warning {
            get { return Keys_SR.GetString("Warning"); }
        }

        /// <summary>Localized property Warnings</summary>
        public static string Warnings {
            get { return Keys_SR.GetString("Warnings"); }
        }

        /// <summary>Localized property YearBasis</summary>
        public static string YearBasis {
            get { return Keys_SR.GetString("YearBasis"); }
        }

        /// <summary>Localized property Zip</summary>
        public static string Zip {
            get { return Keys_SR.GetString("Zip"); }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR {
            
            public const string _ClosingBalanceAmount = "_ClosingBalanceAmount";
            
            public const string _IsClosingBalanceDebit = "_IsClosingBalanceDebit";
            
            public const string _IsOpeningBalanceDebit = "_IsOpeningBalanceDebit";
            
            public const string _OpeningBalanceAmount = "_OpeningBalanceAmount";
            
            public const string Absent = "Absent";
            
            public const string AccAuthBatchDoubleSignature = "AccAuthBatchDoubleSignature";
            
            public const string Account = "Account";
            
            public const string AccountB = "AccountB";
            
            public const string AccountBase = "AccountBase";
            
            public const string AccountBaseFileStore = "AccountBaseFileStore";
            
            public const string AccountBB = "AccountBB";
            
            public const string AccountCP = "AccountCP";
            
            public const string AccountCurrency = "AccountCurrency";
            
            public const string AccountFormat = "AccountFormat";
            
            public const string AccountFormat_IbanIndependent_Hint = "AccountFormat_IbanIndependent_Hint";
            
            public const string AccountGroup = "AccountGroup";
            
            public const string AccountId = "AccountId";
            
            public const string AccountIDDoesNotMatchFormat = "AccountIDDoesNotMatchFormat";
            
            public const string AccountIDDoesNotMatchLength = "AccountIDDoesNotMatchLength";
            
            public const string AccountIdentifier = "AccountIdentifier";
            
            public const string AccountIdentifierSetting = "AccountIdentifierSetting";
            
            public const string AccountIdLookup = "AccountIdLookup";
            
            public const string AccountIdType = "AccountIdType";
            
            public const string AccountIdValue = "AccountIdValue";
            
            public const string AccountLockFailed = "AccountLockFailed";
            
            public const string AccountName = "AccountName";
            
            public const string AccountOwner = "AccountOwner";
            
            public const string AccountServicerReference = "AccountServicerReference";
            
            public const string AccountServicerReference2 = "AccountServicerReference2";
            
            public const string AccountShort = "AccountShort";
            
            public const string AccOwnerType = "AccOwnerType";
            
            public const string Active = "Active";
            
            public const string AdditionalInfo = "AdditionalInfo";
            
            public const string AdditionalInformation = "AdditionalInformation";
            
            public const string AdditionalInformation1 = "AdditionalInformation1";
            
            public const string AdditionalInformation2 = "AdditionalInformation2";
            
            public const string AdditionalInformation3 = "AdditionalInformation3";
            
            public const string AdditionalInformation4 = "AdditionalInformation4";
            
            public const string AdditionalInformation5 = "AdditionalInformation5";
            
            public const string AdditionalInformation6 = "AdditionalInformation6";
            
            public const string AdditionalTransactionInfo = "AdditionalTransactionInfo";
            
            public const string Addr = "Addr";
            
            public const string Address = "Address";
            
            public const string Addresses = "Addresses";
            
            public const string AddressType = "AddressType";
            
            public const string AllowInvalidIBANCheckSumDescription = "AllowInvalidIBANCheckSumDescription";
            
            public const string AllowInvalidIbanChecksumForBankAcc = "AllowInvalidIbanChecksumForBankAcc";
            
            public const string AllowInvalidIbanChecksumForBankBrAcc = "AllowInvalidIbanChecksumForBankBrAcc";
            
            public const string AllowInvalidIbanChecksumForCmpAcc = "AllowInvalidIbanChecksumForCmpAcc";
            
            public const string AllowInvalidIbanChecksumForCPAcc = "AllowInvalidIbanChecksumForCPAcc";
            
            public const string Amount = "Amount";
            
            public const string Appartment = "Appartment";
            
            public const string ApprovalSteps = "ApprovalSteps";
            
            public const string Area = "Area";
            
            public const string Ask = "Ask";
            
            public const string Attachment = "Attachment";
            
            public const string AvailabilityCondition = "AvailabilityCondition";
            
            public const string Average = "Average";
            
            public const string Avg = "Avg";
            
            public const string BalanceRecords = "BalanceRecords";
            
            public const string BalancesDatesContinuityCheckEqualOnly = "BalancesDatesContinuityCheckEqualOnly";
            
            public const string BalancesDatesContinuityCheckLaterOnly = "BalancesDatesContinuityCheckLaterOnly";
            
            public const string BalancesDatesContinuityCheckLaterOrEqual = "BalancesDatesContinuityCheckLaterOrEqual";
            
            public const string BalancesDatesContinuityCheckNone = "BalancesDatesContinuityCheckNone";
            
            public const string Bank = "Bank";
            
            public const string BankAccountIdentifierB = "BankAccountIdentifierB";
            
            public const string BankAccountIdentifierBB = "BankAccountIdentifierBB";
            
            public const string BankAccountIdentifierC = "BankAccountIdentifierC";
            
            public const string BankAccountIdentifierCLookup = "BankAccountIdentifierCLookup";
            
            public const string BankAccountIdentifierCP = "BankAccountIdentifierCP";
            
            public const string BankAccountIdentifierCPLookup = "BankAccountIdentifierCPLookup";
            
            public const string BankAndGLAccSameCompany = "BankAndGLAccSameCompany";
            
            public const string BankBranchContact = "BankBranchContact";
            
            public const string BankCountry = "BankCountry";
            
            public const string BankGroup = "BankGroup";
            
            public const string BankId = "BankId";
            
            public const string BankTransactionCode = "BankTransactionCode";
            
            public const string BankTransactionFamilyCode = "BankTransactionFamilyCode";
            
            public const string BankTransactionLocalCode = "BankTransactionLocalCode";
            
            public const string BankTransactionSubFamilyCode = "BankTransactionSubFamilyCode";
            
            public const string Basis = "Basis";
            
            public const string BBANFormat = "BBANFormat";
            
            public const string BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts = "BC_DiscrepancyOpeningAndClosingBalanceDoesntMatchToSumEntriesAmounts";
            
            public const string BC_OpeningBalanceDoesntMatchToLastClosingBalance = "BC_OpeningBalanceDoesntMatchToLastClosingBalance";
            
            public const string BC_SeparateEntriesCannotBeImported = "BC_SeparateEntriesCannotBeImported";
            
            public const string BC_StatementOpeningBalanceDateLessThanLastImportedClosingDate = "BC_StatementOpeningBalanceDateLessThanLastImportedClosingDate";
            
            public const string BC_StatementOpeningBalanceDateNotEqualToLastImportedClosingDate = "BC_StatementOpeningBalanceDateNotEqualToLastImportedClosingDate";
            
            public const string BC_StatementOpeningBalanceDateNotLaterThanLastImportedClosingDate = "BC_StatementOpeningBalanceDateNotLaterThanLastImportedClosingDate";
            
            public const string BC_ThereAreNbEarlierNotImportedStatements = "BC_ThereAreNbEarlierNotImportedStatements";
            
            public const string BestMatchTriangleEntityAlreadyExists = "BestMatchTriangleEntityAlreadyExists";
            
            public const string Bid = "Bid";
            
            public const string BillingStatement = "BillingStatement";
            
            public const string BillingStatementCompensation = "BillingStatementCompensation";
            
            public const string BillingStatementCurrencyExchange = "BillingStatementCurrencyExchange";
            
            public const string BillingStatementGroup = "BillingStatementGroup";
            
            public const string BillingStatementService = "BillingStatementService";
            
            public const string BnkFileStatement = "BnkFileStatement";
            
            public const string BnkFileStatementEntries = "BnkFileStatementEntries";
            
            public const string BnkFileStatementEntry = "BnkFileStatementEntry";
            
            public const string BnkFileStatementEntryDetails = "BnkFileStatementEntryDetails";
            
            public const string BnkFileStatements = "BnkFileStatements";
            
            public const string BnkStatementType = "BnkStatementType";
            
            public const string BookingDateTime = "BookingDateTime";
            
            public const string Borrower = "Borrower";
            
            public const string BothListsCannotBeEmpty = "BothListsCannotBeEmpty";
            
            public const string Branch = "Branch";
            
            public const string BranchCalendar = "BranchCalendar";
            
            public const string BranchCalendarAlreadyExists = "BranchCalendarAlreadyExists";
            
            public const string BranchCode = "BranchCode";
            
            public const string BranchCountry = "BranchCountry";
            
            public const string BranchCountryRegion = "BranchCountryRegion";
            
            public const string BranchId = "BranchId";
            
            public const string BTC = "BTC";
            
            public const string BTC_Local = "BTC_Local";
            
            public const string BudgetCategory = "BudgetCategory";
            
            public const string BudgetCode = "BudgetCode";
            
            public const string Building = "Building";
            
            public const string CalcRate = "CalcRate";
            
            public const string CalculatedDateDay = "CalculatedDateDay";
            
            public const string Calendar = "Calendar";
            
            public const string CanBeMultiple = "CanBeMultiple";
            
            public const string CannotChangeMainCurrency = "CannotChangeMainCurrency";
            
            public const string CannotDeleteCurrencyFromList = "CannotDeleteCurrencyFromList";
            
            public const string CannotValidateAccountIDWithoutPartMap = "CannotValidateAccountIDWithoutPartMap";
            
            public const string CannotValidteAccountIDWithoutFormat = "CannotValidteAccountIDWithoutFormat";
            
            public const string Capital = "Capital";
            
            public const string Category = "Category";
            
            public const string CcyConversion = "CcyConversion";
            
            public const string CDPolicy = "CDPolicy";
            
            public const string ChargesAmount = "ChargesAmount";
            
            public const string ChargesAmountCurrency = "ChargesAmountCurrency";
            
            public const string ChargesBearer = "ChargesBearer";
            
            public const string ChargesCreditIndicator = "ChargesCreditIndicator";
            
            public const string ChargesId = "ChargesId";
            
            public const string ChargesIssuer = "ChargesIssuer";
            
            public const string Chart = "Chart";
            
            public const string CheckNumber = "CheckNumber";
            
            public const string ChequeNB = "ChequeNB";
            
            public const string City = "City";
            
            public const string CloseDate = "CloseDate";
            
            public const string ClosingBalance = "ClosingBalance";
            
            public const string ClosingBalanceAmount = "ClosingBalanceAmount";
            
            public const string ClosingBalanceCreditIndicator = "ClosingBalanceCreditIndicator";
            
            public const string ClosingBalanceCurrency = "ClosingBalanceCurrency";
            
            public const string ClosingBalanceDateTime = "ClosingBalanceDateTime";
            
            public const string Code = "Code";
            
            public const string CodeNotEditableForPredefinedIdentityType = "CodeNotEditableForPredefinedIdentityType";
            
            public const string Comment = "Comment";
            
            public const string Comments = "Comments";
            
            public const string Companies = "Companies";
            
            public const string Company = "Company";
            
            public const string CompanyCountry = "CompanyCountry";
            
            public const string CompanyCountryRegion = "CompanyCountryRegion";
            
            public const string CompanyFileStore = "CompanyFileStore";
            
            public const string CompanyGroup = "CompanyGroup";
            
            public const string Contact = "Contact";
            
            public const string ConvertionLog = "ConvertionLog";
            
            public const string Counter_Party = "Counter_Party";
            
            public const string CounterParty = "CounterParty";
            
            public const string CounterValueAmount = "CounterValueAmount";
            
            public const string CounterValueAmountCurrency = "CounterValueAmountCurrency";
            
            public const string CounterValueAmountExchangeRate = "CounterValueAmountExchangeRate";
            
            public const string CounterValueAmountSrcCurrency = "CounterValueAmountSrcCurrency";
            
            public const string CounterValueAmountTrgtCurrency = "CounterValueAmountTrgtCurrency";
            
            public const string CounterValueAmountUnitCurrency = "CounterValueAmountUnitCurrency";
            
            public const string Country = "Country";
            
            public const string CountryFlag = "CountryFlag";
            
            public const string CountryRegion = "CountryRegion";
            
            public const string CreationDateTime = "CreationDateTime";
            
            public const string Credit = "Credit";
            
            public const string CreditIndicator = "CreditIndicator";
            
            public const string CreditorAccount = "CreditorAccount";
            
            public const string CreditorAccountId = "CreditorAccountId";
            
            public const string CreditorAddress = "CreditorAddress";
            
            public const string CreditorCode = "CreditorCode";
            
            public const string CreditorId = "CreditorId";
            
            public const string CreditorName = "CreditorName";
            
            public const string CSIban = "CSIban";
            
            public const string CSNational = "CSNational";
            
            public const string CurrenciesFrom = "CurrenciesFrom";
            
            public const string CurrenciesTo = "CurrenciesTo";
            
            public const string Currency = "Currency";
            
            public const string CurrencyBankAndGLmustBeEqual = "CurrencyBankAndGLmustBeEqual";
            
            public const string CurrencyPairQPExists = "CurrencyPairQPExists";
            
            public const string CurrencyRate = "CurrencyRate";
            
            public const string CurrencyRateQuote = "CurrencyRateQuote";
            
            public const string CurrencyType = "CurrencyType";
            
            public const string CurrFrom = "CurrFrom";
            
            public const string CurrFromId = "CurrFromId";
            
            public const string CurrNotFoundInPredefinedList = "CurrNotFoundInPredefinedList";
            
            public const string CurrNotFoundInPredefinedListWithMain = "CurrNotFoundInPredefinedListWithMain";
            
            public const string CurrRateDate = "CurrRateDate";
            
            public const string CurrRefId = "CurrRefId";
            
            public const string CurrTo = "CurrTo";
            
            public const string CurrToId = "CurrToId";
            
            public const string Date = "Date";
            
            public const string DateCannotBeLessThan = "DateCannotBeLessThan";
            
            public const string DateDay = "DateDay";
            
            public const string DeactivateCTPOnImportSettingsHint = "DeactivateCTPOnImportSettingsHint";
            
            public const string Debit = "Debit";
            
            public const string DebtorAccount = "DebtorAccount";
            
            public const string DebtorAccountId = "DebtorAccountId";
            
            public const string DebtorAddress = "DebtorAddress";
            
            public const string DebtorCode = "DebtorCode";
            
            public const string DebtorId = "DebtorId";
            
            public const string DebtorName = "DebtorName";
            
            public const string DecimalsNumber = "DecimalsNumber";
            
            public const string DefaultCcy = "DefaultCcy";
            
            public const string DefaultForCountry = "DefaultForCountry";
            
            public const string Delegatee = "Delegatee";
            
            public const string DelegationAlreadyExist = "DelegationAlreadyExist";
            
            public const string Delegator = "Delegator";
            
            public const string Department = "Department";
            
            public const string DependentEmptyLocal = "DependentEmptyLocal";
            
            public const string Description = "Description";
            
            public const string Direction = "Direction";
            
            public const string Disbursement = "Disbursement";
            
            public const string DoesNotCorrespondTo = "DoesNotCorrespondTo";
            
            public const string Domicliation = "Domicliation";
            
            public const string DuplicateDefaultBAF = "DuplicateDefaultBAF";
            
            public const string EconomicType = "EconomicType";
            
            public const string ElectronicSequenceNumber = "ElectronicSequenceNumber";
            
            public const string Employee = "Employee";
            
            public const string Employee_Attachment = "Employee_Attachment";
            
            public const string Employee_Subordinates = "Employee_Subordinates";
            
            public const string Employee_Supervisers = "Employee_Supervisers";
            
            public const string EmployeeDelegations = "EmployeeDelegations";
            
            public const string EmployeeFileStore = "EmployeeFileStore";
            
            public const string EmployeeManager = "EmployeeManager";
            
            public const string EmployeeRelation = "EmployeeRelation";
            
            public const string EmployeeRelationType = "EmployeeRelationType";
            
            public const string Employees = "Employees";
            
            public const string EmployeeSubordinate = "EmployeeSubordinate";
            
            public const string Employer = "Employer";
            
            public const string EmptyBBANAndAll = "EmptyBBANAndAll";
            
            public const string EmptyCountryForDefBAF = "EmptyCountryForDefBAF";
            
            public const string EmptyFreeForm = "EmptyFreeForm";
            
            public const string EndDate = "EndDate";
            
            public const string EndToEndId = "EndToEndId";
            
            public const string Entities = "Entities";
            
            public const string Entity1PropertyValueDoesntMatchToEntity2PropertyValue = "Entity1PropertyValueDoesntMatchToEntity2PropertyValue";
            
            public const string EntriesPostingError = "EntriesPostingError";
            
            public const string EntryDetails = "EntryDetails";
            
            public const string ErrBicIdentifierHasWrongLength = "ErrBicIdentifierHasWrongLength";
            
            public const string ErrCodeNumberForCurrentDateForTheEntityShouldBeUnique = "ErrCodeNumberForCurrentDateForTheEntityShouldBeUnique";
            
            public const string ErrEitherBranchOrItsBICandCountryShouldBeProvided = "ErrEitherBranchOrItsBICandCountryShouldBeProvided";
            
            public const string Error = "Error";
            
            public const string ErrorFolderCompanyAndCounterpartyMustBeDifferent = "ErrorFolderCompanyAndCounterpartyMustBeDifferent";
            
            public const string ErrorInterestRateAlreadyExist = "ErrorInterestRateAlreadyExist";
            
            public const string ErrorNotUniqueIdentifier = "ErrorNotUniqueIdentifier";
            
            public const string ErrorNotUniqueIdentifierForCurrency = "ErrorNotUniqueIdentifierForCurrency";
            
            public const string ErrPropertyIsMandatory = "ErrPropertyIsMandatory";
            
            public const string ErrWrongIdentifierLegth = "ErrWrongIdentifierLegth";
            
            public const string ExchangeRate = "ExchangeRate";
            
            public const string FieldNotUnique = "FieldNotUnique";
            
            public const string FieldsNotUnique = "FieldsNotUnique";
            
            public const string File1 = "File1";
            
            public const string File2 = "File2";
            
            public const string FileEntryImportStateExcluded = "FileEntryImportStateExcluded";
            
            public const string FileEntryImportStateImported = "FileEntryImportStateImported";
            
            public const string FileEntryImportStateNew = "FileEntryImportStateNew";
            
            public const string FileEntryImportStateRejected = "FileEntryImportStateRejected";
            
            public const string FileEntryImportStateValidated = "FileEntryImportStateValidated";
            
            public const string Files = "Files";
            
            public const string FileStatementImportStateCompletelyImported = "FileStatementImportStateCompletelyImported";
            
            public const string FileStatementImportStateIgnoredForAbsentAccounts = "FileStatementImportStateIgnoredForAbsentAccounts";
            
            public const string FileStatementImportStateIgnoredForModule = "FileStatementImportStateIgnoredForModule";
            
            public const string FileStatementImportStateImported = "FileStatementImportStateImported";
            
            public const string FileStatementImportStateImportedBalanceControlOverridden = "FileStatementImportStateImportedBalanceControlOverridden";
            
            public const string FileStatementImportStateNew = "FileStatementImportStateNew";
            
            public const string FileStatementImportStateNotPosted = "FileStatementImportStateNotPosted";
            
            public const string FileStatementImportStatePartlyImported = "FileStatementImportStatePartlyImported";
            
            public const string FileStatementImportStateRejected = "FileStatementImportStateRejected";
            
            public const string FileStatementImportStateRejectedOnEntryLevel = "FileStatementImportStateRejectedOnEntryLevel";
            
            public const string FileStatementImportStateRejectedOnStatementLevel = "FileStatementImportStateRejectedOnStatementLevel";
            
            public const string FileStatementImportStateValidated = "FileStatementImportStateValidated";
            
            public const string First = "First";
            
            public const string Folder = "Folder";
            
            public const string FolderCounterParty = "FolderCounterParty";
            
            public const string Format = "Format";
            
            public const string FormatsMismatch = "FormatsMismatch";
            
            public const string FormatsMismatchShort = "FormatsMismatchShort";
            
            public const string FormatsSetup = "FormatsSetup";
            
            public const string FormatTooLong = "FormatTooLong";
            
            public const string FreeForm = "FreeForm";
            
            public const string FreeFormat = "FreeFormat";
            
            public const string FreeFormSupported = "FreeFormSupported";
            
            public const string From = "From";
            
            public const string GenericType = "GenericType";
            
            public const string GLAccount = "GLAccount";
            
            public const string GlAccountImportLookup = "GlAccountImportLookup";
            
            public const string GLAccountShort = "GLAccountShort";
            
            public const string GLContractNumber = "GLContractNumber";
            
            public const string GLCurrencyCodeOriginalAmount = "GLCurrencyCodeOriginalAmount";
            
            public const string GLDeadlineDate = "GLDeadlineDate";
            
            public const string GLExchangeRateOrignalAmount = "GLExchangeRateOrignalAmount";
            
            public const string GlFileStatement = "GlFileStatement";
            
            public const string GlFileStatementEntries = "GlFileStatementEntries";
            
            public const string GlFileStatementEntry = "GlFileStatementEntry";
            
            public const string GlFileStatements = "GlFileStatements";
            
            public const string GLJournalTransaction = "GLJournalTransaction";
            
            public const string GlNumber = "GlNumber";
            
            public const string GLNumberAndCompanyMustBeUnique = "GLNumberAndCompanyMustBeUnique";
            
            public const string GLOriginalAmount = "GLOriginalAmount";
            
            public const string GLOriginalDirection = "GLOriginalDirection";
            
            public const string GlType = "GlType";
            
            public const string Group = "Group";
            
            public const string GroupIdentification = "GroupIdentification";
            
            public const string GroupingType = "GroupingType";
            
            public const string Groups = "Groups";
            
            public const string HostAmount = "HostAmount";
            
            public const string HostAmountCurrency = "HostAmountCurrency";
            
            public const string HostAmountSign = "HostAmountSign";
            
            public const string Iban = "Iban";
            
            public const string IBAN = "IBAN";
            
            public const string IBANAccountId = "IBANAccountId";
            
            public const string IBANChecksumInvalid = "IBANChecksumInvalid";
            
            public const string ibanControl_FieldMask_0 = "ibanControl_FieldMask_0";
            
            public const string ibanControl_FieldMask_b = "ibanControl_FieldMask_b";
            
            public const string ibanControl_FieldMask_c = "ibanControl_FieldMask_c";
            
            public const string ibanControl_FieldMask_i = "ibanControl_FieldMask_i";
            
            public const string ibanControl_FieldMask_ISO = "ibanControl_FieldMask_ISO";
            
            public const string ibanControl_FieldMask_k = "ibanControl_FieldMask_k";
            
            public const string ibanControl_FieldMask_l = "ibanControl_FieldMask_l";
            
            public const string ibanControl_FieldMask_m = "ibanControl_FieldMask_m";
            
            public const string ibanControl_FieldMask_n = "ibanControl_FieldMask_n";
            
            public const string ibanControl_FieldMask_o = "ibanControl_FieldMask_o";
            
            public const string ibanControl_FieldMask_p = "ibanControl_FieldMask_p";
            
            public const string ibanControl_FieldMask_q = "ibanControl_FieldMask_q";
            
            public const string ibanControl_FieldMask_r = "ibanControl_FieldMask_r";
            
            public const string ibanControl_FieldMask_s = "ibanControl_FieldMask_s";
            
            public const string ibanControl_FieldMask_t = "ibanControl_FieldMask_t";
            
            public const string ibanControl_FieldMask_u = "ibanControl_FieldMask_u";
            
            public const string ibanControl_FieldMask_x = "ibanControl_FieldMask_x";
            
            public const string IBANFormat = "IBANFormat";
            
            public const string IbanFormula = "IbanFormula";
            
            public const string IbanIndependent = "IbanIndependent";
            
            public const string Ibans = "Ibans";
            
            public const string Id = "Id";
            
            public const string Identifier = "Identifier";
            
            public const string IdentifierCode = "IdentifierCode";
            
            public const string IdentifierGroup = "IdentifierGroup";
            
            public const string Identifiers = "Identifiers";
            
            public const string IdentifiersGroups = "IdentifiersGroups";
            
            public const string IdentifierType = "IdentifierType";
            
            public const string Ignore = "Ignore";
            
            public const string ImportErrors = "ImportErrors";
            
            public const string ImportFailed = "ImportFailed";
            
            public const string ImportLog = "ImportLog";
            
            public const string ImportResultEntry = "ImportResultEntry";
            
            public const string ImportSucceeded = "ImportSucceeded";
            
            public const string IndependentEmptyIBAN = "IndependentEmptyIBAN";
            
            public const string IndexRate = "IndexRate";
            
            public const string InstructedAmount = "InstructedAmount";
            
            public const string InstructedAmountCurrency = "InstructedAmountCurrency";
            
            public const string InstructedAmountExchangeRate = "InstructedAmountExchangeRate";
            
            public const string InstructedAmountExchContractId = "InstructedAmountExchContractId";
            
            public const string InstructedAmountQuotationDate = "InstructedAmountQuotationDate";
            
            public const string InstructedAmountSourceCurrency = "InstructedAmountSourceCurrency";
            
            public const string InstructedAmountTargetCurrency = "InstructedAmountTargetCurrency";
            
            public const string InstructedAmountUnitCurrency = "InstructedAmountUnitCurrency";
            
            public const string InstructionId = "InstructionId";
            
            public const string IntercoAccount = "IntercoAccount";
            
            public const string IntercoChart = "IntercoChart";
            
            public const string InterestAmount = "InterestAmount";
            
            public const string InterestAmountCurrency = "InterestAmountCurrency";
            
            public const string InterestAndTaxAmount = "InterestAndTaxAmount";
            
            public const string InterestCreditIndicator = "InterestCreditIndicator";
            
            public const string InterestRate = "InterestRate";
            
            public const string InvalidFormat = "InvalidFormat";
            
            public const string InvalidParentAccountEntityType = "InvalidParentAccountEntityType";
            
            public const string IsAlreadyImported = "IsAlreadyImported";
            
            public const string IsDefault = "IsDefault";
            
            public const string IsInterco = "IsInterco";
            
            public const string IsNot = "IsNot";
            
            public const string IsPredefined = "IsPredefined";
            
            public const string IsUndefined = "IsUndefined";
            
            public const string IsUndefinedToo = "IsUndefinedToo";
            
            public const string IsUsedInstead = "IsUsedInstead";
            
            public const string IsZero = "IsZero";
            
            public const string JobTitle = "JobTitle";
            
            public const string JournalLedgerType = "JournalLedgerType";
            
            public const string Language = "Language";
            
            public const string Last = "Last";
            
            public const string LastNameIsRequired = "LastNameIsRequired";
            
            public const string LedgerDocumentNumber = "LedgerDocumentNumber";
            
            public const string LegalStatus = "LegalStatus";
            
            public const string Lender = "Lender";
            
            public const string LetterBackground = "LetterBackground";
            
            public const string LetterTemplateDetail = "LetterTemplateDetail";
            
            public const string LifecycleStatus = "LifecycleStatus";
            
            public const string Line1 = "Line1";
            
            public const string Line2 = "Line2";
            
            public const string Links = "Links";
            
            public const string Local = "Local";
            
            public const string LocalFormula = "LocalFormula";
            
            public const string LockState = "LockState";
            
            public const string LoginUser = "LoginUser";
            
            public const string LookForFreeForm = "LookForFreeForm";
            
            public const string LookForIban = "LookForIban";
            
            public const string LookForLocal = "LookForLocal";
            
            public const string Main = "Main";
            
            public const string MainCurrency = "MainCurrency";
            
            public const string MainCurrencyAmbiguity = "MainCurrencyAmbiguity";
            
            public const string MandateId = "MandateId";
            
            public const string Mask = "Mask";
            
            public const string Match = "Match";
            
            public const string MaxLength = "MaxLength";
            
            public const string Middle = "Middle";
            
            public const string MissingIBANPrefix = "MissingIBANPrefix";
            
            public const string ModificationDateTime = "ModificationDateTime";
            
            public const string Module_Description = "Module_Description";
            
            public const string Module_Name = "Module_Name";
            
            public const string MonthBasis = "MonthBasis";
            
            public const string Name = "Name";
            
            public const string NationalCDPolicy = "NationalCDPolicy";
            
            public const string NationalCheckDigitsInvalidForAccountID = "NationalCheckDigitsInvalidForAccountID";
            
            public const string NbofEntries = "NbofEntries";
            
            public const string NbofImportedEntries = "NbofImportedEntries";
            
            public const string NetAddress = "NetAddress";
            
            public const string NetAddresses = "NetAddresses";
            
            public const string NetAddressType = "NetAddressType";
            
            public const string None = "None";
            
            public const string NonResident = "NonResident";
            
            public const string Notes = "Notes";
            
            public const string NumberOfTransactions = "NumberOfTransactions";
            
            public const string OnlyOneListCanBeEmpty = "OnlyOneListCanBeEmpty";
            
            public const string OpeningAmount = "OpeningAmount";
            
            public const string OpeningBalance = "OpeningBalance";
            
            public const string OpeningBalanceAmount = "OpeningBalanceAmount";
            
            public const string OpeningBalanceCreditIndicator = "OpeningBalanceCreditIndicator";
            
            public const string OpeningBalanceCurrency = "OpeningBalanceCurrency";
            
            public const string OpeningBalanceDateTime = "OpeningBalanceDateTime";
            
            public const string Operation = "Operation";
            
            public const string OtherFields = "OtherFields";
            
            public const string Owner = "Owner";
            
            public const string ParentClosingAmount = "ParentClosingAmount";
            
            public const string ParentFile = "ParentFile";
            
            public const string ParentOpeningAmount = "ParentOpeningAmount";
            
            public const string ParentStatement = "ParentStatement";
            
            public const string ParentStatementGroup = "ParentStatementGroup";
            
            public const string PartMismatchForAccountIDGroup = "PartMismatchForAccountIDGroup";
            
            public const string PartyBase = "PartyBase";
            
            public const string PartyType = "PartyType";
            
            public const string PaymentInformationId = "PaymentInformationId";
            
            public const string PeriodType = "PeriodType";
            
            public const string Person = "Person";
            
            public const string PersonName = "PersonName";
            
            public const string Phone = "Phone";
            
            public const string PhoneNumber = "PhoneNumber";
            
            public const string Phones = "Phones";
            
            public const string PhoneType = "PhoneType";
            
            public const string Picture = "Picture";
            
            public const string Portfolio = "Portfolio";
            
            public const string Position = "Position";
            
            public const string PositionType = "PositionType";
            
            public const string PricingAmount = "PricingAmount";
            
            public const string PricingCurrency = "PricingCurrency";
            
            public const string PricingSign = "PricingSign";
            
            public const string Priority = "Priority";
            
            public const string ProductLogo = "ProductLogo";
            
            public const string Province = "Province";
            
            public const string PurposeCode = "PurposeCode";
            
            public const string QpCode = "QpCode";
            
            public const string QpDescription = "QpDescription";
            
            public const string QuotationDate = "QuotationDate";
            
            public const string QuotationPlace = "QuotationPlace";
            
            public const string QuotationPlaceIdentificationRule = "QuotationPlaceIdentificationRule";
            
            public const string Rate = "Rate";
            
            public const string RateDate = "RateDate";
            
            public const string RateType = "RateType";
            
            public const string Receipt = "Receipt";
            
            public const string ReceiverIdentification = "ReceiverIdentification";
            
            public const string ReceiverLegalName = "ReceiverLegalName";
            
            public const string ReceiverName = "ReceiverName";
            
            public const string ReceiverPostalAddressCntSubDv = "ReceiverPostalAddressCntSubDv";
            
            public const string ReceiverPostalAddressCountry = "ReceiverPostalAddressCountry";
            
            public const string ReceiverPostalAddressLine = "ReceiverPostalAddressLine";
            
            public const string ReceiverPostalAddressPostCode = "ReceiverPostalAddressPostCode";
            
            public const string ReceiverPostalAddressStrName = "ReceiverPostalAddressStrName";
            
            public const string ReceiverPostalAddressTownName = "ReceiverPostalAddressTownName";
            
            public const string ReceiverPostalAddressType = "ReceiverPostalAddressType";
            
            public const string ReconciliationDate = "ReconciliationDate";
            
            public const string RefCurrency = "RefCurrency";
            
            public const string RelatedCmp = "RelatedCmp";
            
            public const string RemittanceInformation = "RemittanceInformation";
            
            public const string RemittanceInformationRef = "RemittanceInformationRef";
            
            public const string ReportIdentification = "ReportIdentification";
            
            public const string ReturnInformationAnyBIC = "ReturnInformationAnyBIC";
            
            public const string ReturnInformationCode = "ReturnInformationCode";
            
            public const string ReturnInformationReasonCode = "ReturnInformationReasonCode";
            
            public const string ReversalIndicator = "ReversalIndicator";
            
            public const string ReversAmountsPostInvertDirection = "ReversAmountsPostInvertDirection";
            
            public const string ReversAmountsPostNegative = "ReversAmountsPostNegative";
            
            public const string RoleDescr_AccSetupAdmin = "RoleDescr_AccSetupAdmin";
            
            public const string RoleDescr_AccSetupView = "RoleDescr_AccSetupView";
            
            public const string RoleDescr_CmpSetupAdmin = "RoleDescr_CmpSetupAdmin";
            
            public const string RoleDescr_CmpSetupView = "RoleDescr_CmpSetupView";
            
            public const string RoleDescr_SimpleSetupAdmin = "RoleDescr_SimpleSetupAdmin";
            
            public const string RoleDescr_SimpleSetupView = "RoleDescr_SimpleSetupView";
            
            public const string SByAccountBase = "SByAccountBase";
            
            public const string SByCompany = "SByCompany";
            
            public const string SByCounterParty = "SByCounterParty";
            
            public const string SenderIdentification = "SenderIdentification";
            
            public const string SenderLegalName = "SenderLegalName";
            
            public const string SenderName = "SenderName";
            
            public const string SenderPostalAddressCntrSubDiv = "SenderPostalAddressCntrSubDiv";
            
            public const string SenderPostalAddressCountry = "SenderPostalAddressCountry";
            
            public const string SenderPostalAddressLine = "SenderPostalAddressLine";
            
            public const string SenderPostalAddressPostCode = "SenderPostalAddressPostCode";
            
            public const string SenderPostalAddressStreetName = "SenderPostalAddressStreetName";
            
            public const string SenderPostalAddressTownName = "SenderPostalAddressTownName";
            
            public const string SenderPostalAddressType = "SenderPostalAddressType";
            
            public const string ServiceBankId = "ServiceBankId";
            
            public const string ServiceChargeHostAmount = "ServiceChargeHostAmount";
            
            public const string ServiceChargeHostAmountSign = "ServiceChargeHostAmountSign";
            
            public const string ServiceChargeHostCurrency = "ServiceChargeHostCurrency";
            
            public const string ServiceCommonCode = "ServiceCommonCode";
            
            public const string ServiceCommonCodeIssuer = "ServiceCommonCodeIssuer";
            
            public const string ServiceDescription = "ServiceDescription";
            
            public const string ServiceOrigChrgSettlAmntSign = "ServiceOrigChrgSettlAmntSign";
            
            public const string ServiceOrigChrgSettlementAmnt = "ServiceOrigChrgSettlementAmnt";
            
            public const string ServiceOrigChrgSettlementCurr = "ServiceOrigChrgSettlementCurr";
            
            public const string ServiceOriginalChrgPriceAmnt = "ServiceOriginalChrgPriceAmnt";
            
            public const string ServiceOriginalChrgPriceCurr = "ServiceOriginalChrgPriceCurr";
            
            public const string ServiceOriginalChrgPriceSign = "ServiceOriginalChrgPriceSign";
            
            public const string ServicePaymentMethod = "ServicePaymentMethod";
            
            public const string ServicePriceCurrency = "ServicePriceCurrency";
            
            public const string ServicePriceMethod = "ServicePriceMethod";
            
            public const string ServiceTaxCalculation = "ServiceTaxCalculation";
            
            public const string ServiceTaxeCode = "ServiceTaxeCode";
            
            public const string ServiceTaxeRegion = "ServiceTaxeRegion";
            
            public const string ServiceTaxHostAmount = "ServiceTaxHostAmount";
            
            public const string ServiceTaxHostAmountSign = "ServiceTaxHostAmountSign";
            
            public const string ServiceTaxHostCurrency = "ServiceTaxHostCurrency";
            
            public const string ServiceTaxPricingAmount = "ServiceTaxPricingAmount";
            
            public const string ServiceTaxPricingAmountSign = "ServiceTaxPricingAmountSign";
            
            public const string ServiceTaxPricingCurrency = "ServiceTaxPricingCurrency";
            
            public const string ServiceType = "ServiceType";
            
            public const string ServiceUnitPriceAmount = "ServiceUnitPriceAmount";
            
            public const string ServiceUnitPriceCurrency = "ServiceUnitPriceCurrency";
            
            public const string ServiceUnitPriceSign = "ServiceUnitPriceSign";
            
            public const string ServiceVolume = "ServiceVolume";
            
            public const string SettingDeactivateCTPOnImport = "SettingDeactivateCTPOnImport";
            
            public const string SettingDirectionExpeseHint = "SettingDirectionExpeseHint";
            
            public const string SetupEntityCorrespondingToProperty1ValueAndToProperty2ValueNotFound = "SetupEntityCorrespondingToProperty1ValueAndToProperty2ValueNotFound";
            
            public const string SetupEntityCorrespondingToPropertyValueFoundMany = "SetupEntityCorrespondingToPropertyValueFoundMany";
            
            public const string SetupEntityCorrespondingToPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue = "SetupEntityCorrespondingToPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue";
            
            public const string SetupEntityCorrespondingToPropertyValueIsUsedInstead = "SetupEntityCorrespondingToPropertyValueIsUsedInstead";
            
            public const string SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed = "SetupEntityCorrespondingToPropertyValueMatchingToProperty1NotFoundMatchingToProperty2IsUsed";
            
            public const string SetupEntityCorrespondingToPropertyValueNotFound = "SetupEntityCorrespondingToPropertyValueNotFound";
            
            public const string SetupEntityWithCodeNotFound = "SetupEntityWithCodeNotFound";
            
            public const string SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue = "SetupEntityWithPropertyValueHasPropertyValueWhichDoesntMatchToEntity2PropertyValue";
            
            public const string SetupEntityWithPropertyValueIsNotUsedIn = "SetupEntityWithPropertyValueIsNotUsedIn";
            
            public const string SetupEntityWithPropertyValueNotFound = "SetupEntityWithPropertyValueNotFound";
            
            public const string Signature = "Signature";
            
            public const string SourceCurrency = "SourceCurrency";
            
            public const string SourcePosition = "SourcePosition";
            
            public const string SourceStatementId = "SourceStatementId";
            
            public const string SourceType = "SourceType";
            
            public const string SpecialDays = "SpecialDays";
            
            public const string StartDate = "StartDate";
            
            public const string State = "State";
            
            public const string StatementAccntBalanceCurrCode = "StatementAccntBalanceCurrCode";
            
            public const string StatementAccntServicerCntctNm = "StatementAccntServicerCntctNm";
            
            public const string StatementAccountLevel = "StatementAccountLevel";
            
            public const string StatementAccountServicerIdent = "StatementAccountServicerIdent";
            
            public const string StatementCashAccountCurrency = "StatementCashAccountCurrency";
            
            public const string StatementCashAccountId = "StatementCashAccountId";
            
            public const string StatementCashAccountName = "StatementCashAccountName";
            
            public const string StatementCompensation = "StatementCompensation";
            
            public const string StatementCompensationMethod = "StatementCompensationMethod";
            
            public const string StatementCreationDateTime = "StatementCreationDateTime";
            
            public const string StatementCurrencyExchange = "StatementCurrencyExchange";
            
            public const string StatementDebitAccountId = "StatementDebitAccountId";
            
            public const string StatementEndDate = "StatementEndDate";
            
            public const string StatementEntryId = "StatementEntryId";
            
            public const string StatementId = "StatementId";
            
            public const string StatementIdentification = "StatementIdentification";
            
            public const string StatementService = "StatementService";
            
            public const string StatementSettlementCurrCode = "StatementSettlementCurrCode";
            
            public const string StatementStartDate = "StatementStartDate";
            
            public const string StatementStatus = "StatementStatus";
            
            public const string StatementTaxCalculationMethod = "StatementTaxCalculationMethod";
            
            public const string StatementTaxNonResidenceCntr = "StatementTaxNonResidenceCntr";
            
            public const string StatementTaxRegion = "StatementTaxRegion";
            
            public const string StmntCreationDateTime = "StmntCreationDateTime";
            
            public const string Street = "Street";
            
            public const string StrtWorkRelDate = "StrtWorkRelDate";
            
            public const string Subjecttofees = "Subjecttofees";
            
            public const string Suffix = "Suffix";
            
            public const string TargetCurrency = "TargetCurrency";
            
            public const string TaxAmount = "TaxAmount";
            
            public const string TaxBaseAmount = "TaxBaseAmount";
            
            public const string TaxIdentification = "TaxIdentification";
            
            public const string TaxRate = "TaxRate";
            
            public const string TaxTotalAmount = "TaxTotalAmount";
            
            public const string TaxType = "TaxType";
            
            public const string Thumb = "Thumb";
            
            public const string Title = "Title";
            
            public const string To = "To";
            
            public const string ToChildCompany = "ToChildCompany";
            
            public const string TransactionAmount = "TransactionAmount";
            
            public const string TransactionAmountCurrency = "TransactionAmountCurrency";
            
            public const string TransactionAmountExchangeRate = "TransactionAmountExchangeRate";
            
            public const string TransactionAmountSrcCurrency = "TransactionAmountSrcCurrency";
            
            public const string TransactionAmountTrgtCurrency = "TransactionAmountTrgtCurrency";
            
            public const string TransactionAmountUnitCurrency = "TransactionAmountUnitCurrency";
            
            public const string TransactionDate = "TransactionDate";
            
            public const string TransactionId = "TransactionId";
            
            public const string TransactionInstructionId = "TransactionInstructionId";
            
            public const string Type = "Type";
            
            public const string TypeCode = "TypeCode";
            
            public const string UltimateCreditorAddress = "UltimateCreditorAddress";
            
            public const string UltimateCreditorAnyBIC = "UltimateCreditorAnyBIC";
            
            public const string UltimateCreditorCode = "UltimateCreditorCode";
            
            public const string UltimateCreditorId = "UltimateCreditorId";
            
            public const string UltimateCreditorName = "UltimateCreditorName";
            
            public const string UltimateDebtorAddress = "UltimateDebtorAddress";
            
            public const string UltimateDebtorCode = "UltimateDebtorCode";
            
            public const string UltimateDebtorId = "UltimateDebtorId";
            
            public const string UltimateDebtorName = "UltimateDebtorName";
            
            public const string Undefined = "Undefined";
            
            public const string UndoPostingFiled = "UndoPostingFiled";
            
            public const string UnitCurrency = "UnitCurrency";
            
            public const string UserAlreadyInUse = "UserAlreadyInUse";
            
            public const string Value = "Value";
            
            public const string ValueAmount = "ValueAmount";
            
            public const string ValueCurrency = "ValueCurrency";
            
            public const string ValueDate = "ValueDate";
            
            public const string ValueDateTime = "ValueDateTime";
            
            public const string ValueNoCS = "ValueNoCS";
            
            public const string ValueSign = "ValueSign";
            
            public const string Visual = "Visual";
            
            public const string VoucherNB = "VoucherNB";
            
            public const string Warning = "Warning";
            
            public const string Warnings = "Warnings";
            
            public const string YearBasis = "YearBasis";
            
            public const string Zip = "Zip";
            
            public static System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("BRADEREX.GeneralSetup.BL.SR.srt", typeof(SR).Assembly);
            
            public static string GetString(string key) {
                if ((MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0)) {
                    return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }
                else {
                    return "l:" + key;
                }
            }
            
            public static string GetString(string key, object[] args) {
                if ((MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0)) {
                    return string.Format(resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
                }
                else {
                    return "l:" + key;
                }
            }
        }
    }
}
