namespace BRADEREX.Cash.BL {
    public partial class SR {
        
        public static string Number {
            get {
                return Keys_SR.GetString("Number");
            }
        }
        
        public static string OccasionalCounterParty {
            get {
                return Keys_SR.GetString("OccasionalCounterParty");
            }
        }
        
        public static string OccasionalCounterPartyAccount {
            get {
                return Keys_SR.GetString("OccasionalCounterPartyAccount");
            }
        }
        
        public static string OnlyWithDiscrepancy {
            get {
                return Keys_SR.GetString("OnlyWithDiscrepancy");
            }
        }
        
        public static string OnlyWithNoBankSt {
            get {
                return Keys_SR.GetString("OnlyWithNoBankSt");
            }
        }
        
        public static string OpeningBalanceOnTrnDate {
            get {
                return Keys_SR.GetString("OpeningBalanceOnTrnDate");
            }
        }
        
        public static string OpeningBalanceOnValueDate {
            get {
                return Keys_SR.GetString("OpeningBalanceOnValueDate");
            }
        }
        
        public static string Operating {
            get {
                return Keys_SR.GetString("Operating");
            }
        }
        
        public static string OperationRegistry {
            get {
                return Keys_SR.GetString("OperationRegistry");
            }
        }
        
        public static string OptionProvider_InRelationToContract {
            get {
                return Keys_SR.GetString("OptionProvider_InRelationToContract");
            }
        }
        
        public static string OptionProvider_Standard {
            get {
                return Keys_SR.GetString("OptionProvider_Standard");
            }
        }
        
        public static string Order {
            get {
                return Keys_SR.GetString("Order");
            }
        }
        
        public static string OrderBy {
            get {
                return Keys_SR.GetString("OrderBy");
            }
        }
        
        public static string Origin {
            get {
                return Keys_SR.GetString("Origin");
            }
        }
        
        public static string Other {
            get {
                return Keys_SR.GetString("Other");
            }
        }
        
        public static string OtherCorrectionByDateExists {
            get {
                return Keys_SR.GetString("OtherCorrectionByDateExists");
            }
        }
        
        public static string OtherCorrectionWithGreaterDateExists {
            get {
                return Keys_SR.GetString("OtherCorrectionWithGreaterDateExists");
            }
        }
        
        public static string Others {
            get {
                return Keys_SR.GetString("Others");
            }
        }
        
        public static string OutputFormat {
            get {
                return Keys_SR.GetString("OutputFormat");
            }
        }
        
        public static string Pairs {
            get {
                return Keys_SR.GetString("Pairs");
            }
        }
        
        public static string Parameters {
            get {
                return Keys_SR.GetString("Parameters");
            }
        }
        
        public static string Params {
            get {
                return Keys_SR.GetString("Params");
            }
        }
        
        public static string ParentFlow {
            get {
                return Keys_SR.GetString("ParentFlow");
            }
        }
        
        public static string Participants {
            get {
                return Keys_SR.GetString("Participants");
            }
        }
        
        public static string PartyBase2Cash {
            get {
                return Keys_SR.GetString("PartyBase2Cash");
            }
        }
        
        public static string Password {
            get {
                return Keys_SR.GetString("Password");
            }
        }
        
        public static string PayEquivalentInCurrency {
            get {
                return Keys_SR.GetString("PayEquivalentInCurrency");
            }
        }
        
        public static string PaymentEndOf {
            get {
                return Keys_SR.GetString("PaymentEndOf");
            }
        }
        
        public static string PaymentInformationId {
            get {
                return Keys_SR.GetString("PaymentInformationId");
            }
        }
        
        public static string PaymentsCode {
            get {
                return Keys_SR.GetString("PaymentsCode");
            }
        }
        
        public static string PaymentTransfer {
            get {
                return Keys_SR.GetString("PaymentTransfer");
            }
        }
        
        public static string PaymentTransferBaseSetup_AccBranchCountry {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_AccBranchCountry");
            }
        }
        
        public static string PaymentTransferBaseSetup_AccCurrency {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_AccCurrency");
            }
        }
        
        public static string PaymentTransferBaseSetup_AccDescription {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_AccDescription");
            }
        }
        
        public static string PaymentTransferBaseSetup_CpCountry {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_CpCountry");
            }
        }
        
        public static string PaymentTransferBaseSetup_Format {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_Format");
            }
        }
        
        public static string PaymentTransferBaseSetup_IdentifierCode {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_IdentifierCode");
            }
        }
        
        public static string PaymentTransferBaseSetup_NationalIdentifier {
            get {
                return Keys_SR.GetString("PaymentTransferBaseSetup_NationalIdentifier");
            }
        }
        
        public static string PaymentTransferCashFlowOrigin {
            get {
                return Keys_SR.GetString("PaymentTransferCashFlowOrigin");
            }
        }
        
        public static string PaymentTransferOrigin {
            get {
                return Keys_SR.GetString("PaymentTransferOrigin");
            }
        }
        
        public static string PaymentTransferParticipants_BenPrty {
            get {
                return Keys_SR.GetString("PaymentTransferParticipants_BenPrty");
            }
        }
        
        public static string PaymentTransferParticipants_InPrty {
            get {
                return Keys_SR.GetString("PaymentTransferParticipants_InPrty");
            }
        }
        
        public static string PaymentTransferTemplate {
            get {
                return Keys_SR.GetString("PaymentTransferTemplate");
            }
        }
        
        public static string PaymentWithIntermediaryTransfer {
            get {
                return Keys_SR.GetString("PaymentWithIntermediaryTransfer");
            }
        }
        
        public static string Pension {
            get {
                return Keys_SR.GetString("Pension");
            }
        }
        
        public static string Periodic {
            get {
                return Keys_SR.GetString("Periodic");
            }
        }
        
        public static string PeriodicFlowsNumber {
            get {
                return Keys_SR.GetString("PeriodicFlowsNumber");
            }
        }
        
        public static string Periodicity {
            get {
                return Keys_SR.GetString("Periodicity");
            }
        }
        
        public static string PeriodProvider {
            get {
                return Keys_SR.GetString("PeriodProvider");
            }
        }
        
        public static string PivotAccount {
            get {
                return Keys_SR.GetString("PivotAccount");
            }
        }
        
        public static string PivotStringToSearch {
            get {
                return Keys_SR.GetString("PivotStringToSearch");
            }
        }
        
        public static string PleaseSelectFlowCode {
            get {
                return Keys_SR.GetString("PleaseSelectFlowCode");
            }
        }
        
        public static string Posting {
            get {
                return Keys_SR.GetString("Posting");
            }
        }
        
        public static string PostingMode {
            get {
                return Keys_SR.GetString("PostingMode");
            }
        }
        
        public static string Premium {
            get {
                return Keys_SR.GetString("Premium");
            }
        }
        
        public static string PremiumForPeriodInterval {
            get {
                return Keys_SR.GetString("PremiumForPeriodInterval");
            }
        }
        
        public static string PreparationDateTime {
            get {
                return Keys_SR.GetString("PreparationDateTime");
            }
        }
        
        public static string Prepared {
            get {
                return Keys_SR.GetString("Prepared");
            }
        }
        
        public static string PreparedBy {
            get {
                return Keys_SR.GetString("PreparedBy");
            }
        }
        
        public static string PreReconciliation {
            get {
                return Keys_SR.GetString("PreReconciliation");
            }
        }
        
        public static string Prio {
            get {
                return Keys_SR.GetString("Prio");
            }
        }
        
        public static string PrmType {
            get {
                return Keys_SR.GetString("PrmType");
            }
        }
        
        public static string Process {
            get {
                return Keys_SR.GetString("Process");
            }
        }
        
        public static string Processed {
            get {
                return Keys_SR.GetString("Processed");
            }
        }
        
        public static string Processes {
            get {
                return Keys_SR.GetString("Processes");
            }
        }
        
        public static string ProcessingDate {
            get {
                return Keys_SR.GetString("ProcessingDate");
            }
        }
        
        public static string ProcessPms {
            get {
                return Keys_SR.GetString("ProcessPms");
            }
        }
        
        public static string Properties {
            get {
                return Keys_SR.GetString("Properties");
            }
        }
        
        public static string Property_Path {
            get {
                return Keys_SR.GetString("Property_Path");
            }
        }
        
        public static string PropertyName {
            get {
                return Keys_SR.GetString("PropertyName");
            }
        }
        
        public static string PropertyPath {
            get {
                return Keys_SR.GetString("PropertyPath");
            }
        }
        
        public static string ProximityFormula {
            get {
                return Keys_SR.GetString("ProximityFormula");
            }
        }
        
        public static string Purpose {
            get {
                return Keys_SR.GetString("Purpose");
            }
        }
        
        public static string Quarter {
            get {
                return Keys_SR.GetString("Quarter");
            }
        }
        
        public static string Quarterly {
            get {
                return Keys_SR.GetString("Quarterly");
            }
        }
        
        public static string Rate {
            get {
                return Keys_SR.GetString("Rate");
            }
        }
        
        public static string RateDate {
            get {
                return Keys_SR.GetString("RateDate");
            }
        }
        
        public static string RateDateOption {
            get {
                return Keys_SR.GetString("RateDateOption");
            }
        }
        
        public static string RateDateOptions {
            get {
                return Keys_SR.GetString("RateDateOptions");
            }
        }
        
        public static string RateIndex {
            get {
                return Keys_SR.GetString("RateIndex");
            }
        }
        
        public static string RateIndexPart {
            get {
                return Keys_SR.GetString("RateIndexPart");
            }
        }
        
        public static string RateType {
            get {
                return Keys_SR.GetString("RateType");
            }
        }
        
        public static string RcnBnkFlow2Bnk {
            get {
                return Keys_SR.GetString("RcnBnkFlow2Bnk");
            }
        }
        
        public static string RcnBnkFlow2Flow {
            get {
                return Keys_SR.GetString("RcnBnkFlow2Flow");
            }
        }
        
        public static string RcnBnkFlowOp {
            get {
                return Keys_SR.GetString("RcnBnkFlowOp");
            }
        }
        
        public static string RcnBnkFlowResult {
            get {
                return Keys_SR.GetString("RcnBnkFlowResult");
            }
        }
        
        public static string RcnEngineStat {
            get {
                return Keys_SR.GetString("RcnEngineStat");
            }
        }
        
        public static string RcnProcess2Job {
            get {
                return Keys_SR.GetString("RcnProcess2Job");
            }
        }
        
        public static string RcnProcessLog {
            get {
                return Keys_SR.GetString("RcnProcessLog");
            }
        }
        
        public static string RcnResPeriod {
            get {
                return Keys_SR.GetString("RcnResPeriod");
            }
        }
        
        public static string RcnResStats {
            get {
                return Keys_SR.GetString("RcnResStats");
            }
        }
        
        public static string RcnResStatsFilter {
            get {
                return Keys_SR.GetString("RcnResStatsFilter");
            }
        }
        
        public static string RcnResStatsStructure {
            get {
                return Keys_SR.GetString("RcnResStatsStructure");
            }
        }
        
        public static string RcnRuleDependencyOperation_Equal {
            get {
                return Keys_SR.GetString("RcnRuleDependencyOperation_Equal");
            }
        }
        
        public static string RcnRuleDependencyOperation_GreaterThan {
            get {
                return Keys_SR.GetString("RcnRuleDependencyOperation_GreaterThan");
            }
        }
        
        public static string RcnRuleDependencyOperation_GreaterThanOrEqual {
            get {
                return Keys_SR.GetString("RcnRuleDependencyOperation_GreaterThanOrEqual");
            }
        }
        
        public static string RcnRuleDependencyOperation_LessThan {
            get {
                return Keys_SR.GetString("RcnRuleDependencyOperation_LessThan");
            }
        }
        
        public static string RcnRuleDependencyOperation_LessThanOrEqual {
            get {
                return Keys_SR.GetString("RcnRuleDependencyOperation_LessThanOrEqual");
            }
        }
        
        public static string RcnRuleGroupingType_Exact {
            get {
                return Keys_SR.GetString("RcnRuleGroupingType_Exact");
            }
        }
        
        public static string RcnRuleGroupingType_Group {
            get {
                return Keys_SR.GetString("RcnRuleGroupingType_Group");
            }
        }
        
        public static string RcnRuleGroupingType_One {
            get {
                return Keys_SR.GetString("RcnRuleGroupingType_One");
            }
        }
        
        public static string RcnRuleOpator_BETWEEN {
            get {
                return Keys_SR.GetString("RcnRuleOpator_BETWEEN");
            }
        }
        
        public static string RcnRuleOpator_Equal {
            get {
                return Keys_SR.GetString("RcnRuleOpator_Equal");
            }
        }
        
        public static string RcnRuleOpator_GreaterThan {
            get {
                return Keys_SR.GetString("RcnRuleOpator_GreaterThan");
            }
        }
        
        public static string RcnRuleOpator_GreaterThanOrEqual {
            get {
                return Keys_SR.GetString("RcnRuleOpator_GreaterThanOrEqual");
            }
        }
        
        public static string RcnRuleOpator_IN {
            get {
                return Keys_SR.GetString("RcnRuleOpator_IN");
            }
        }
        
        public static string RcnRuleOpator_LessThan {
            get {
                return Keys_SR.GetString("RcnRuleOpator_LessThan");
            }
        }
        
        public static string RcnRuleOpator_LessThanOrEqual {
            get {
                return Keys_SR.GetString("RcnRuleOpator_LessThanOrEqual");
            }
        }
        
        public static string RcnRuleOpator_LIKE {
            get {
                return Keys_SR.GetString("RcnRuleOpator_LIKE");
            }
        }
        
        public static string RcnRuleOpator_NotEqual {
            get {
                return Keys_SR.GetString("RcnRuleOpator_NotEqual");
            }
        }
        
        public static string RcnStatsByDateFilter {
            get {
                return Keys_SR.GetString("RcnStatsByDateFilter");
            }
        }
        
        public static string Ready {
            get {
                return Keys_SR.GetString("Ready");
            }
        }
        
        public static string Reasons {
            get {
                return Keys_SR.GetString("Reasons");
            }
        }
        
        public static string Receipt {
            get {
                return Keys_SR.GetString("Receipt");
            }
        }
        
        public static string RecErrDiscrepancyNotAllowed {
            get {
                return Keys_SR.GetString("RecErrDiscrepancyNotAllowed");
            }
        }
        
        public static string RecErrDiscrepancyNotZero {
            get {
                return Keys_SR.GetString("RecErrDiscrepancyNotZero");
            }
        }
        
        public static string Reconciliation {
            get {
                return Keys_SR.GetString("Reconciliation");
            }
        }
        
        public static string ReconciliationDateFormula {
            get {
                return Keys_SR.GetString("ReconciliationDateFormula");
            }
        }
        
        public static string ReconciliationParam {
            get {
                return Keys_SR.GetString("ReconciliationParam");
            }
        }
        
        public static string ReconciliationProcess {
            get {
                return Keys_SR.GetString("ReconciliationProcess");
            }
        }
        
        public static string ReconciliationProcessParams {
            get {
                return Keys_SR.GetString("ReconciliationProcessParams");
            }
        }
        
        public static string ReconciliationResult {
            get {
                return Keys_SR.GetString("ReconciliationResult");
            }
        }
        
        public static string ReconciliationRights {
            get {
                return Keys_SR.GetString("ReconciliationRights");
            }
        }
        
        public static string ReconciliationRule {
            get {
                return Keys_SR.GetString("ReconciliationRule");
            }
        }
        
        public static string ReconProposition {
            get {
                return Keys_SR.GetString("ReconProposition");
            }
        }
        
        public static string RecResults {
            get {
                return Keys_SR.GetString("RecResults");
            }
        }
        
        public static string RecType {
            get {
                return Keys_SR.GetString("RecType");
            }
        }
        
        public static string Reference {
            get {
                return Keys_SR.GetString("Reference");
            }
        }
        
        public static string ReferenceCurrency {
            get {
                return Keys_SR.GetString("ReferenceCurrency");
            }
        }
        
        public static string RejectDescrFoundAccountCTPCodeDiffers {
            get {
                return Keys_SR.GetString("RejectDescrFoundAccountCTPCodeDiffers");
            }
        }
        
        public static string RejectDescrFoundAccountIDsMismatchCheckDigits {
            get {
                return Keys_SR.GetString("RejectDescrFoundAccountIDsMismatchCheckDigits");
            }
        }
        
        public static string RejectDescrFoundAccountIDsMismatchNationalCheckDigits {
            get {
                return Keys_SR.GetString("RejectDescrFoundAccountIDsMismatchNationalCheckDigits");
            }
        }
        
        public static string RelatedFlows {
            get {
                return Keys_SR.GetString("RelatedFlows");
            }
        }
        
        public static string RemittanceDateTime {
            get {
                return Keys_SR.GetString("RemittanceDateTime");
            }
        }
        
        public static string RemittanceInformation {
            get {
                return Keys_SR.GetString("RemittanceInformation");
            }
        }
        
        public static string RemittanceInformationRef {
            get {
                return Keys_SR.GetString("RemittanceInformationRef");
            }
        }
        
        public static string Remitted {
            get {
                return Keys_SR.GetString("Remitted");
            }
        }
        
        public static string RemittedBy {
            get {
                return Keys_SR.GetString("RemittedBy");
            }
        }
        
        public static string RemoveARJobResults {
            get {
                return Keys_SR.GetString("RemoveARJobResults");
            }
        }
        
        public static string RemoveARJobsResults {
            get {
                return Keys_SR.GetString("RemoveARJobsResults");
            }
        }
        
        public static string RemoveJobResults {
            get {
                return Keys_SR.GetString("RemoveJobResults");
            }
        }
        
        public static string RemoveJobsResults {
            get {
                return Keys_SR.GetString("RemoveJobsResults");
            }
        }
        
        public static string RemoveOperationResults {
            get {
                return Keys_SR.GetString("RemoveOperationResults");
            }
        }
        
        public static string RemoveOperationsResults {
            get {
                return Keys_SR.GetString("RemoveOperationsResults");
            }
        }
        
        public static string Report_Account {
            get {
                return Keys_SR.GetString("Report_Account");
            }
        }
        
        public static string Report_AccountId {
            get {
                return Keys_SR.GetString("Report_AccountId");
            }
        }
        
        public static string Report_AccountIdIsNotSet {
            get {
                return Keys_SR.GetString("Report_AccountIdIsNotSet");
            }
        }
        
        public static string Report_AccountManagementFee {
            get {
                return Keys_SR.GetString("Report_AccountManagementFee");
            }
        }
        
        public static string Report_AnticipationAmount {
            get {
                return Keys_SR.GetString("Report_AnticipationAmount");
            }
        }
        
        public static string Report_AppliedRate {
            get {
                return Keys_SR.GetString("Report_AppliedRate");
            }
        }
        
        public static string Report_Authorization {
            get {
                return Keys_SR.GetString("Report_Authorization");
            }
        }
        
        public static string Report_AverageBalance {
            get {
                return Keys_SR.GetString("Report_AverageBalance");
            }
        }
        
        public static string Report_AverageCreditRate {
            get {
                return Keys_SR.GetString("Report_AverageCreditRate");
            }
        }
        
        public static string Report_AverageOverdraftRate {
            get {
                return Keys_SR.GetString("Report_AverageOverdraftRate");
            }
        }
        
        public static string Report_Balance {
            get {
                return Keys_SR.GetString("Report_Balance");
            }
        }
        
        public static string Report_BankAccountAnalysisTitle {
            get {
                return Keys_SR.GetString("Report_BankAccountAnalysisTitle");
            }
        }
        
        public static string Report_BankBalance {
            get {
                return Keys_SR.GetString("Report_BankBalance");
            }
        }
        
        public static string Report_Basis {
            get {
                return Keys_SR.GetString("Report_Basis");
            }
        }
        
        public static string Report_CapitalizedBalance {
            get {
                return Keys_SR.GetString("Report_CapitalizedBalance");
            }
        }
        
        public static string Report_CashBalance {
            get {
                return Keys_SR.GetString("Report_CashBalance");
            }
        }
        
        public static string Report_CashFlowStatus {
            get {
                return Keys_SR.GetString("Report_CashFlowStatus");
            }
        }
        
        public static string Report_CommissionBasis {
            get {
                return Keys_SR.GetString("Report_CommissionBasis");
            }
        }
        
        public static string Report_Commissions {
            get {
                return Keys_SR.GetString("Report_Commissions");
            }
        }
        
        public static string Report_Copyright {
            get {
                return Keys_SR.GetString("Report_Copyright");
            }
        }
        
        public static string Report_CreditInterest {
            get {
                return Keys_SR.GetString("Report_CreditInterest");
            }
        }
        
        public static string Report_Currency {
            get {
                return Keys_SR.GetString("Report_Currency");
            }
        }
        
        public static string Report_Date {
            get {
                return Keys_SR.GetString("Report_Date");
            }
        }
        
        public static string Report_DebitInterest {
            get {
                return Keys_SR.GetString("Report_DebitInterest");
            }
        }
        
        public static string Report_Difference {
            get {
                return Keys_SR.GetString("Report_Difference");
            }
        }
        
        public static string Report_DiscrepancyAnalysisTitle {
            get {
                return Keys_SR.GetString("Report_DiscrepancyAnalysisTitle");
            }
        }
        
        public static string Report_From {
            get {
                return Keys_SR.GetString("Report_From");
            }
        }
        
        public static string Report_HighestOverdraft {
            get {
                return Keys_SR.GetString("Report_HighestOverdraft");
            }
        }
        
        public static string Report_HighestOverdraftAllowance {
            get {
                return Keys_SR.GetString("Report_HighestOverdraftAllowance");
            }
        }
        
        public static string Report_HighestOverdraftFee {
            get {
                return Keys_SR.GetString("Report_HighestOverdraftFee");
            }
        }
        
        public static string Report_NA {
            get {
                return Keys_SR.GetString("Report_NA");
            }
        }
        
        public static string Report_NotUsedFee {
            get {
                return Keys_SR.GetString("Report_NotUsedFee");
            }
        }
        
        public static string Report_NumberOfDays {
            get {
                return Keys_SR.GetString("Report_NumberOfDays");
            }
        }
        
        public static string Report_OtherCommissionBasis {
            get {
                return Keys_SR.GetString("Report_OtherCommissionBasis");
            }
        }
        
        public static string Report_OtherCommissions {
            get {
                return Keys_SR.GetString("Report_OtherCommissions");
            }
        }
        
        public static string Report_Period {
            get {
                return Keys_SR.GetString("Report_Period");
            }
        }
        
        public static string Report_ReworkingAmount {
            get {
                return Keys_SR.GetString("Report_ReworkingAmount");
            }
        }
        
        public static string Report_ReworkingAnticipationAmount {
            get {
                return Keys_SR.GetString("Report_ReworkingAnticipationAmount");
            }
        }
        
        public static string Report_Statistics {
            get {
                return Keys_SR.GetString("Report_Statistics");
            }
        }
        
        public static string Report_To {
            get {
                return Keys_SR.GetString("Report_To");
            }
        }
        
        public static string Report_Total {
            get {
                return Keys_SR.GetString("Report_Total");
            }
        }
        
        public static string Report_TotalBankAccountAnalysis {
            get {
                return Keys_SR.GetString("Report_TotalBankAccountAnalysis");
            }
        }
        
        public static string Report_TotalCreditAmounts {
            get {
                return Keys_SR.GetString("Report_TotalCreditAmounts");
            }
        }
        
        public static string Report_TotalDebitAmounts {
            get {
                return Keys_SR.GetString("Report_TotalDebitAmounts");
            }
        }
        
        public static string Report_Transaction {
            get {
                return Keys_SR.GetString("Report_Transaction");
            }
        }
        
        public static string Report_TransactionDate {
            get {
                return Keys_SR.GetString("Report_TransactionDate");
            }
        }
        
        public static string Report_Value {
            get {
                return Keys_SR.GetString("Report_Value");
            }
        }
        
        public static string ReportCashFlowStatus {
            get {
                return Keys_SR.GetString("ReportCashFlowStatus");
            }
        }
        
        public static string ReportOutput {
            get {
                return Keys_SR.GetString("ReportOutput");
            }
        }
        
        public static string ReportTransactionType {
            get {
                return Keys_SR.GetString("ReportTransactionType");
            }
        }
        
        public static string ResNum {
            get {
                return Keys_SR.GetString("ResNum");
            }
        }
        
        public static string ResTp {
            get {
                return Keys_SR.GetString("ResTp");
            }
        }
        
        public static string Result {
            get {
                return Keys_SR.GetString("Result");
            }
        }
        
        public static string Results {
            get {
                return Keys_SR.GetString("Results");
            }
        }
        
        public static string RetCode {
            get {
                return Keys_SR.GetString("RetCode");
            }
        }
        
        public static string Reviewed {
            get {
                return Keys_SR.GetString("Reviewed");
            }
        }
        
        public static string ReworkingAndAnticipation {
            get {
                return Keys_SR.GetString("ReworkingAndAnticipation");
            }
        }
        
        public static string ReworkingProvider {
            get {
                return Keys_SR.GetString("ReworkingProvider");
            }
        }
        
        public static string Right {
            get {
                return Keys_SR.GetString("Right");
            }
        }
        
        public static string RightCreateOneTimeCTP {
            get {
                return Keys_SR.GetString("RightCreateOneTimeCTP");
            }
        }
        
        public static string RightDeleteOneTimeCTP {
            get {
                return Keys_SR.GetString("RightDeleteOneTimeCTP");
            }
        }
        
        public static string RightGroupingType {
            get {
                return Keys_SR.GetString("RightGroupingType");
            }
        }
        
        public static string RightMap {
            get {
                return Keys_SR.GetString("RightMap");
            }
        }
        
        public static string RightsCategory_SetupCPWTypes {
            get {
                return Keys_SR.GetString("RightsCategory_SetupCPWTypes");
            }
        }
        
        public static string RightUpdateOneTimeCTP {
            get {
                return Keys_SR.GetString("RightUpdateOneTimeCTP");
            }
        }
        
        public static string RoleDescr_ReconAdmin {
            get {
                return Keys_SR.GetString("RoleDescr_ReconAdmin");
            }
        }
        
        public static string RoleDescr_ReconView {
            get {
                return Keys_SR.GetString("RoleDescr_ReconView");
            }
        }
        
        public static string RollingStep {
            get {
                return Keys_SR.GetString("RollingStep");
            }
        }
        
        public static string Round {
            get {
                return Keys_SR.GetString("Round");
            }
        }
        
        public static string Roundup {
            get {
                return Keys_SR.GetString("Roundup");
            }
        }
        
        public static string Route {
            get {
                return Keys_SR.GetString("Route");
            }
        }
        
        public static string Rows {
            get {
                return Keys_SR.GetString("Rows");
            }
        }
        
        public static string Rule {
            get {
                return Keys_SR.GetString("Rule");
            }
        }
        
        public static string Rules {
            get {
                return Keys_SR.GetString("Rules");
            }
        }
        
        public static string RuleType {
            get {
                return Keys_SR.GetString("RuleType");
            }
        }
        
        public static string Run {
            get {
                return Keys_SR.GetString("Run");
            }
        }
        
        public static string RunCashBalancesCalc {
            get {
                return Keys_SR.GetString("RunCashBalancesCalc");
            }
        }
        
        public static string RunCashRcnProcess {
            get {
                return Keys_SR.GetString("RunCashRcnProcess");
            }
        }
        
        public static string RunCashRcnProcesses {
            get {
                return Keys_SR.GetString("RunCashRcnProcesses");
            }
        }
        
        public static string RunDate {
            get {
                return Keys_SR.GetString("RunDate");
            }
        }
        
        public static string RunID {
            get {
                return Keys_SR.GetString("RunID");
            }
        }
        
        public static string RunRcnProcess {
            get {
                return Keys_SR.GetString("RunRcnProcess");
            }
        }
        
        public static string RunRcnProcesses {
            get {
                return Keys_SR.GetString("RunRcnProcesses");
            }
        }
        
        public static string RunStartDateTime {
            get {
                return Keys_SR.GetString("RunStartDateTime");
            }
        }
        
        public static string Salary {
            get {
                return Keys_SR.GetString("Salary");
            }
        }
        
        public static string Scan {
            get {
                return Keys_SR.GetString("Scan");
            }
        }
        
        public static string SCASService {
            get {
                return Keys_SR.GetString("SCASService");
            }
        }
        
        public static string SCDTSService {
            get {
                return Keys_SR.GetString("SCDTSService");
            }
        }
        
        public static string Script {
            get {
                return Keys_SR.GetString("Script");
            }
        }
        
        public static string Second {
            get {
                return Keys_SR.GetString("Second");
            }
        }
        
        public static string Securities {
            get {
                return Keys_SR.GetString("Securities");
            }
        }
        
        public static string SelectBy {
            get {
                return Keys_SR.GetString("SelectBy");
            }
        }
        
        public static string SelectedCashFlowWithId0IsLinkedWithNotSelectedParent {
            get {
                return Keys_SR.GetString("SelectedCashFlowWithId0IsLinkedWithNotSelectedParent");
            }
        }
        
        public static string Sell {
            get {
                return Keys_SR.GetString("Sell");
            }
        }
        
        public static string SendDateTime {
            get {
                return Keys_SR.GetString("SendDateTime");
            }
        }
        
        public static string SendError {
            get {
                return Keys_SR.GetString("SendError");
            }
        }
        
        public static string Sending {
            get {
                return Keys_SR.GetString("Sending");
            }
        }
        
        public static string SendingCanceled {
            get {
                return Keys_SR.GetString("SendingCanceled");
            }
        }
        
        public static string SendingCanceledManually {
            get {
                return Keys_SR.GetString("SendingCanceledManually");
            }
        }
        
        public static string SendingDateTime {
            get {
                return Keys_SR.GetString("SendingDateTime");
            }
        }
        
        public static string SendingError {
            get {
                return Keys_SR.GetString("SendingError");
            }
        }
        
        public static string SendRight {
            get {
                return Keys_SR.GetString("SendRight");
            }
        }
        
        public static string SendToBankSuccessfully {
            get {
                return Keys_SR.GetString("SendToBankSuccessfully");
            }
        }
        
        public static string SendTransfersToBank {
            get {
                return Keys_SR.GetString("SendTransfersToBank");
            }
        }
        
        public static string SendTransferToBank {
            get {
                return Keys_SR.GetString("SendTransferToBank");
            }
        }
        
        public static string Sent {
            get {
                return Keys_SR.GetString("Sent");
            }
        }
        
        public static string SentBy {
            get {
                return Keys_SR.GetString("SentBy");
            }
        }
        
        public static string SepaInfoExt {
            get {
                return Keys_SR.GetString("SepaInfoExt");
            }
        }
        
        public static string Separated {
            get {
                return Keys_SR.GetString("Separated");
            }
        }
        
        public static string SeparatedPremiums {
            get {
                return Keys_SR.GetString("SeparatedPremiums");
            }
        }
        
        public static string ServiceResponse {
            get {
                return Keys_SR.GetString("ServiceResponse");
            }
        }
    }
}
