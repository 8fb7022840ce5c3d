namespace BRADEREX.Reconciliation.BL
{
    using System;
    using System.Reflection;
    using System.Resources;
    using MiroLin.BL.Localization;

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR
    {

        internal SR()
        {
        }

        public static string Abs {
            get {
                return Keys_SR.GetString("Abs");
            }
        }

        public static string Acc {
            get {
                return Keys_SR.GetString("Acc");
            }
        }

        public static string Account {
            get {
                return Keys_SR.GetString("Account");
            }
        }

        public static string Account2Rec {
            get {
                return Keys_SR.GetString("Account2Rec");
            }
        }

        public static string AccountBalance {
            get {
                return Keys_SR.GetString("AccountBalance");
            }
        }

        public static string AccountIsUsedInReconciliation {
            get {
                return Keys_SR.GetString("AccountIsUsedInReconciliation");
            }
        }

        public static string AccountRef {
            get {
                return Keys_SR.GetString("AccountRef");
            }
        }

        public static string Accounts {
            get {
                return Keys_SR.GetString("Accounts");
            }
        }

        public static string ActivityType_AcceptPreRec {
            get {
                return Keys_SR.GetString("ActivityType_AcceptPreRec");
            }
        }

        public static string ActivityType_AutoRec {
            get {
                return Keys_SR.GetString("ActivityType_AutoRec");
            }
        }

        public static string ActivityType_BalanceCorrection {
            get {
                return Keys_SR.GetString("ActivityType_BalanceCorrection");
            }
        }

        public static string ActivityType_Import {
            get {
                return Keys_SR.GetString("ActivityType_Import");
            }
        }

        public static string ActivityType_ImportedEdit {
            get {
                return Keys_SR.GetString("ActivityType_ImportedEdit");
            }
        }

        public static string ActivityType_InitialBalance {
            get {
                return Keys_SR.GetString("ActivityType_InitialBalance");
            }
        }

        public static string ActivityType_ManualEdit {
            get {
                return Keys_SR.GetString("ActivityType_ManualEdit");
            }
        }

        public static string ActivityType_ManualRec {
            get {
                return Keys_SR.GetString("ActivityType_ManualRec");
            }
        }

        public static string ActivityType_UnRec {
            get {
                return Keys_SR.GetString("ActivityType_UnRec");
            }
        }

        public static string ActualParamValues {
            get {
                return Keys_SR.GetString("ActualParamValues");
            }
        }

        public static string ActualParamValuesMustBeFilled {
            get {
                return Keys_SR.GetString("ActualParamValuesMustBeFilled");
            }
        }

        public static string Allcomments {
            get {
                return Keys_SR.GetString("Allcomments");
            }
        }

        public static string AllowMultipleValue {
            get {
                return Keys_SR.GetString("AllowMultipleValue");
            }
        }

        public static string Amount {
            get {
                return Keys_SR.GetString("Amount");
            }
        }

        public static string ApplicableIn {
            get {
                return Keys_SR.GetString("ApplicableIn");
            }
        }

        public static string Automatic {
            get {
                return Keys_SR.GetString("Automatic");
            }
        }

        public static string BalanceRecords {
            get {
                return Keys_SR.GetString("BalanceRecords");
            }
        }

        public static string BalanceWatermark {
            get {
                return Keys_SR.GetString("BalanceWatermark");
            }
        }

        public static string BalancingGlType {
            get {
                return Keys_SR.GetString("BalancingGlType");
            }
        }

        public static string BankAndGLAccSameCompany {
            get {
                return Keys_SR.GetString("BankAndGLAccSameCompany");
            }
        }

        public static string BankBranch {
            get {
                return Keys_SR.GetString("BankBranch");
            }
        }

        public static string BankBranches {
            get {
                return Keys_SR.GetString("BankBranches");
            }
        }

        public static string BankCancellation {
            get {
                return Keys_SR.GetString("BankCancellation");
            }
        }

        public static string BankData {
            get {
                return Keys_SR.GetString("BankData");
            }
        }

        public static string BankEntry {
            get {
                return Keys_SR.GetString("BankEntry");
            }
        }

        public static string Banks {
            get {
                return Keys_SR.GetString("Banks");
            }
        }

        public static string BnkBalanceImpact {
            get {
                return Keys_SR.GetString("BnkBalanceImpact");
            }
        }

        public static string BnkBalanceImpact2 {
            get {
                return Keys_SR.GetString("BnkBalanceImpact2");
            }
        }

        public static string BnkBalanceImpact2I {
            get {
                return Keys_SR.GetString("BnkBalanceImpact2I");
            }
        }

        public static string BnkBalanceImpactI {
            get {
                return Keys_SR.GetString("BnkBalanceImpactI");
            }
        }

        public static string BnkFileEntryDetails {
            get {
                return Keys_SR.GetString("BnkFileEntryDetails");
            }
        }

        public static string BnkFileEntryLink2Rec {
            get {
                return Keys_SR.GetString("BnkFileEntryLink2Rec");
            }
        }

        public static string BnkFileEntryLink2RecImportError {
            get {
                return Keys_SR.GetString("BnkFileEntryLink2RecImportError");
            }
        }

        public static string BnkFileStatementLink2Rec {
            get {
                return Keys_SR.GetString("BnkFileStatementLink2Rec");
            }
        }

        public static string BnkFileStatementLink2RecImportError {
            get {
                return Keys_SR.GetString("BnkFileStatementLink2RecImportError");
            }
        }

        public static string BnkStatement {
            get {
                return Keys_SR.GetString("BnkStatement");
            }
        }

        public static string BnkStatementOrigin {
            get {
                return Keys_SR.GetString("BnkStatementOrigin");
            }
        }

        public static string BnkStatementTypes {
            get {
                return Keys_SR.GetString("BnkStatementTypes");
            }
        }

        public static string Both {
            get {
                return Keys_SR.GetString("Both");
            }
        }

        public static string BranchCountry {
            get {
                return Keys_SR.GetString("BranchCountry");
            }
        }

        public static string Branches {
            get {
                return Keys_SR.GetString("Branches");
            }
        }

        public static string BRADEREXReconciliation {
            get {
                return Keys_SR.GetString("BRADEREXReconciliation");
            }
        }

        public static string BsdReport {
            get {
                return Keys_SR.GetString("BsdReport");
            }
        }

        public static string BsdReportFileStore {
            get {
                return Keys_SR.GetString("BsdReportFileStore");
            }
        }

        public static string BTC_GlType {
            get {
                return Keys_SR.GetString("BTC_GlType");
            }
        }

        public static string Btc2GlCorrespondence {
            get {
                return Keys_SR.GetString("Btc2GlCorrespondence");
            }
        }

        public static string Btc2GlCorrespondenceBmt {
            get {
                return Keys_SR.GetString("Btc2GlCorrespondenceBmt");
            }
        }

        public static string Btc2GlSingleCorrespondence {
            get {
                return Keys_SR.GetString("Btc2GlSingleCorrespondence");
            }
        }

        public static string BTCLocal {
            get {
                return Keys_SR.GetString("BTCLocal");
            }
        }

        public static string BTCs {
            get {
                return Keys_SR.GetString("BTCs");
            }
        }

        public static string CalcBalancesImpact {
            get {
                return Keys_SR.GetString("CalcBalancesImpact");
            }
        }

        public static string CancelateBankEntities {
            get {
                return Keys_SR.GetString("CancelateBankEntities");
            }
        }

        public static string CancelateGLEntities {
            get {
                return Keys_SR.GetString("CancelateGLEntities");
            }
        }

        public static string Cancellation {
            get {
                return Keys_SR.GetString("Cancellation");
            }
        }

        public static string CancellProposition {
            get {
                return Keys_SR.GetString("CancellProposition");
            }
        }

        public static string CannotCreateCorrectionWithoutInitial {
            get {
                return Keys_SR.GetString("CannotCreateCorrectionWithoutInitial");
            }
        }

        public static string Ceiling {
            get {
                return Keys_SR.GetString("Ceiling");
            }
        }

        public static string Cheque {
            get {
                return Keys_SR.GetString("Cheque");
            }
        }

        public static string ChequeNB {
            get {
                return Keys_SR.GetString("ChequeNB");
            }
        }

        public static string ChequeVoucherNB {
            get {
                return Keys_SR.GetString("ChequeVoucherNB");
            }
        }

        public static string ChildEntity {
            get {
                return Keys_SR.GetString("ChildEntity");
            }
        }

        public static string CntrvAmountAccordingDirection {
            get {
                return Keys_SR.GetString("CntrvAmountAccordingDirection");
            }
        }

        public static string Code {
            get {
                return Keys_SR.GetString("Code");
            }
        }

        public static string CommentsMode {
            get {
                return Keys_SR.GetString("CommentsMode");
            }
        }

        public static string Companies {
            get {
                return Keys_SR.GetString("Companies");
            }
        }

        public static string Company {
            get {
                return Keys_SR.GetString("Company");
            }
        }

        public static string Company2Rec {
            get {
                return Keys_SR.GetString("Company2Rec");
            }
        }

        public static string ComparCalculations {
            get {
                return Keys_SR.GetString("ComparCalculations");
            }
        }

        public static string Comparison {
            get {
                return Keys_SR.GetString("Comparison");
            }
        }

        public static string Correspondence {
            get {
                return Keys_SR.GetString("Correspondence");
            }
        }

        public static string Correspondences {
            get {
                return Keys_SR.GetString("Correspondences");
            }
        }

        public static string CreateDateTime {
            get {
                return Keys_SR.GetString("CreateDateTime");
            }
        }

        public static string CreatedBy {
            get {
                return Keys_SR.GetString("CreatedBy");
            }
        }

        public static string CreatePreReconciled {
            get {
                return Keys_SR.GetString("CreatePreReconciled");
            }
        }

        public static string CreateReconciled {
            get {
                return Keys_SR.GetString("CreateReconciled");
            }
        }

        public static string CreationDateTime {
            get {
                return Keys_SR.GetString("CreationDateTime");
            }
        }

        public static string Credit {
            get {
                return Keys_SR.GetString("Credit");
            }
        }

        public static string CreditAmount {
            get {
                return Keys_SR.GetString("CreditAmount");
            }
        }

        public static string CreditBalance {
            get {
                return Keys_SR.GetString("CreditBalance");
            }
        }

        public static string CriteriaForBankCancel {
            get {
                return Keys_SR.GetString("CriteriaForBankCancel");
            }
        }

        public static string CriteriaForDate {
            get {
                return Keys_SR.GetString("CriteriaForDate");
            }
        }

        public static string CriteriaForGlCancel {
            get {
                return Keys_SR.GetString("CriteriaForGlCancel");
            }
        }

        public static string CriteriaForNumeric {
            get {
                return Keys_SR.GetString("CriteriaForNumeric");
            }
        }

        public static string CriteriaForString {
            get {
                return Keys_SR.GetString("CriteriaForString");
            }
        }

        public static string CriteriaNameIsUnique {
            get {
                return Keys_SR.GetString("CriteriaNameIsUnique");
            }
        }

        public static string Criterias {
            get {
                return Keys_SR.GetString("Criterias");
            }
        }

        public static string Currency {
            get {
                return Keys_SR.GetString("Currency");
            }
        }

        public static string CurrencyBankAndGLmustBeEqual {
            get {
                return Keys_SR.GetString("CurrencyBankAndGLmustBeEqual");
            }
        }

        public static string CurShouldBeDefined {
            get {
                return Keys_SR.GetString("CurShouldBeDefined");
            }
        }

        public static string DateDiff {
            get {
                return Keys_SR.GetString("DateDiff");
            }
        }

        public static string DateDiffWithCriterion {
            get {
                return Keys_SR.GetString("DateDiffWithCriterion");
            }
        }

        public static string DateFilterType {
            get {
                return Keys_SR.GetString("DateFilterType");
            }
        }

        public static string DatePart {
            get {
                return Keys_SR.GetString("DatePart");
            }
        }

        public static string DateStep {
            get {
                return Keys_SR.GetString("DateStep");
            }
        }

        public static string Day {
            get {
                return Keys_SR.GetString("Day");
            }
        }

        public static string DayOfYear {
            get {
                return Keys_SR.GetString("DayOfYear");
            }
        }

        public static string Debit {
            get {
                return Keys_SR.GetString("Debit");
            }
        }

        public static string DebitAmount {
            get {
                return Keys_SR.GetString("DebitAmount");
            }
        }

        public static string DebitBalance {
            get {
                return Keys_SR.GetString("DebitBalance");
            }
        }

        public static string DefValue {
            get {
                return Keys_SR.GetString("DefValue");
            }
        }

        public static string Description {
            get {
                return Keys_SR.GetString("Description");
            }
        }

        public static string Description2 {
            get {
                return Keys_SR.GetString("Description2");
            }
        }

        public static string Dimension {
            get {
                return Keys_SR.GetString("Dimension");
            }
        }

        public static string DimentionBy {
            get {
                return Keys_SR.GetString("DimentionBy");
            }
        }

        public static string DimentionForStats {
            get {
                return Keys_SR.GetString("DimentionForStats");
            }
        }

        public static string Direction {
            get {
                return Keys_SR.GetString("Direction");
            }
        }

        public static string DiscrAmount {
            get {
                return Keys_SR.GetString("DiscrAmount");
            }
        }

        public static string DiscrCurrency {
            get {
                return Keys_SR.GetString("DiscrCurrency");
            }
        }

        public static string Discrepancy {
            get {
                return Keys_SR.GetString("Discrepancy");
            }
        }

        public static string DiscrepancyGroupToGroup {
            get {
                return Keys_SR.GetString("DiscrepancyGroupToGroup");
            }
        }

        public static string DiscrepancyLimit {
            get {
                return Keys_SR.GetString("DiscrepancyLimit");
            }
        }

        public static string DiscrepancyLimitShort {
            get {
                return Keys_SR.GetString("DiscrepancyLimitShort");
            }
        }

        public static string DiscrepancyOneToGroup {
            get {
                return Keys_SR.GetString("DiscrepancyOneToGroup");
            }
        }

        public static string DiscrepancyOneToOne {
            get {
                return Keys_SR.GetString("DiscrepancyOneToOne");
            }
        }

        public static string DiscrIsPercentage {
            get {
                return Keys_SR.GetString("DiscrIsPercentage");
            }
        }

        public static string DiscrLimitExists {
            get {
                return Keys_SR.GetString("DiscrLimitExists");
            }
        }

        public static string DocumentNB {
            get {
                return Keys_SR.GetString("DocumentNB");
            }
        }

        public static string Elements {
            get {
                return Keys_SR.GetString("Elements");
            }
        }

        public static string ElementTp {
            get {
                return Keys_SR.GetString("ElementTp");
            }
        }

        public static string Ent1GroupingType {
            get {
                return Keys_SR.GetString("Ent1GroupingType");
            }
        }

        public static string Ent2GroupingType {
            get {
                return Keys_SR.GetString("Ent2GroupingType");
            }
        }

        public static string Entities1 {
            get {
                return Keys_SR.GetString("Entities1");
            }
        }

        public static string Entities2 {
            get {
                return Keys_SR.GetString("Entities2");
            }
        }

        public static string EntityType {
            get {
                return Keys_SR.GetString("EntityType");
            }
        }

        public static string EntriesGrouping {
            get {
                return Keys_SR.GetString("EntriesGrouping");
            }
        }

        public static string EntriesWithLessDateExistsMsg {
            get {
                return Keys_SR.GetString("EntriesWithLessDateExistsMsg");
            }
        }

        public static string EventDateTime {
            get {
                return Keys_SR.GetString("EventDateTime");
            }
        }

        public static string Explicit {
            get {
                return Keys_SR.GetString("Explicit");
            }
        }

        public static string ExternalRef {
            get {
                return Keys_SR.GetString("ExternalRef");
            }
        }

        public static string FilterByExactDateDiff {
            get {
                return Keys_SR.GetString("FilterByExactDateDiff");
            }
        }

        public static string FilterByExactDatePart {
            get {
                return Keys_SR.GetString("FilterByExactDatePart");
            }
        }

        public static string FilterByExactScan {
            get {
                return Keys_SR.GetString("FilterByExactScan");
            }
        }

        public static string FilterByOpposite {
            get {
                return Keys_SR.GetString("FilterByOpposite");
            }
        }

        public static string FilterByOppositeDateDiffWithCriterion {
            get {
                return Keys_SR.GetString("FilterByOppositeDateDiffWithCriterion");
            }
        }

        public static string FilterByOppositeDatePart {
            get {
                return Keys_SR.GetString("FilterByOppositeDatePart");
            }
        }

        public static string FilterByOppositeNoFuncBank {
            get {
                return Keys_SR.GetString("FilterByOppositeNoFuncBank");
            }
        }

        public static string FilterByOppositeUDF {
            get {
                return Keys_SR.GetString("FilterByOppositeUDF");
            }
        }

        public static string Filters {
            get {
                return Keys_SR.GetString("Filters");
            }
        }

        public static string FinishPreReconciliation {
            get {
                return Keys_SR.GetString("FinishPreReconciliation");
            }
        }

        public static string Floor {
            get {
                return Keys_SR.GetString("Floor");
            }
        }

        public static string FourRulesWithPriorityAndGroups {
            get {
                return Keys_SR.GetString("FourRulesWithPriorityAndGroups");
            }
        }

        public static string FunctionDateDiffInCriteria {
            get {
                return Keys_SR.GetString("FunctionDateDiffInCriteria");
            }
        }

        public static string FunctionDatePartInCriteria {
            get {
                return Keys_SR.GetString("FunctionDatePartInCriteria");
            }
        }

        public static string FunctionFreeTextInCriteria {
            get {
                return Keys_SR.GetString("FunctionFreeTextInCriteria");
            }
        }

        public static string FunctionFreeTextInFilterWithOppositeCritera {
            get {
                return Keys_SR.GetString("FunctionFreeTextInFilterWithOppositeCritera");
            }
        }

        public static string FunctionFreeTextInSimpleFilter {
            get {
                return Keys_SR.GetString("FunctionFreeTextInSimpleFilter");
            }
        }

        public static string FunctionSubstringInCriteria {
            get {
                return Keys_SR.GetString("FunctionSubstringInCriteria");
            }
        }

        public static string FunctionTrimInCriteria {
            get {
                return Keys_SR.GetString("FunctionTrimInCriteria");
            }
        }

        public static string GeneralReconciliationDate {
            get {
                return Keys_SR.GetString("GeneralReconciliationDate");
            }
        }

        public static string GetDate {
            get {
                return Keys_SR.GetString("GetDate");
            }
        }

        public static string GlAcc {
            get {
                return Keys_SR.GetString("GlAcc");
            }
        }

        public static string GlAccount2Rec {
            get {
                return Keys_SR.GetString("GlAccount2Rec");
            }
        }

        public static string GlAccountBalance {
            get {
                return Keys_SR.GetString("GlAccountBalance");
            }
        }

        public static string GlAccounts {
            get {
                return Keys_SR.GetString("GlAccounts");
            }
        }

        public static string GlBalanceImpact {
            get {
                return Keys_SR.GetString("GlBalanceImpact");
            }
        }

        public static string GlBalanceImpact2 {
            get {
                return Keys_SR.GetString("GlBalanceImpact2");
            }
        }

        public static string GlBalanceImpact2I {
            get {
                return Keys_SR.GetString("GlBalanceImpact2I");
            }
        }

        public static string GlBalanceImpactI {
            get {
                return Keys_SR.GetString("GlBalanceImpactI");
            }
        }

        public static string GlCancellation {
            get {
                return Keys_SR.GetString("GlCancellation");
            }
        }

        public static string GlCompanyCode {
            get {
                return Keys_SR.GetString("GlCompanyCode");
            }
        }

        public static string GlCurrency {
            get {
                return Keys_SR.GetString("GlCurrency");
            }
        }

        public static string GLData {
            get {
                return Keys_SR.GetString("GLData");
            }
        }

        public static string GlEntry {
            get {
                return Keys_SR.GetString("GlEntry");
            }
        }

        public static string GlFileEntryCurrencyDoesntMatchToGlAccountCurrency {
            get {
                return Keys_SR.GetString("GlFileEntryCurrencyDoesntMatchToGlAccountCurrency");
            }
        }

        public static string GlFileEntryLink2Rec {
            get {
                return Keys_SR.GetString("GlFileEntryLink2Rec");
            }
        }

        public static string GlFileStatementLink2Rec {
            get {
                return Keys_SR.GetString("GlFileStatementLink2Rec");
            }
        }

        public static string GlNumber {
            get {
                return Keys_SR.GetString("GlNumber");
            }
        }

        public static string GlStatement {
            get {
                return Keys_SR.GetString("GlStatement");
            }
        }

        public static string GlStatementOrigin {
            get {
                return Keys_SR.GetString("GlStatementOrigin");
            }
        }

        public static string GlTp {
            get {
                return Keys_SR.GetString("GlTp");
            }
        }

        public static string GLTypes {
            get {
                return Keys_SR.GetString("GLTypes");
            }
        }

        public static string Group {
            get {
                return Keys_SR.GetString("Group");
            }
        }

        public static string Grouping {
            get {
                return Keys_SR.GetString("Grouping");
            }
        }

        public static string GroupingByCriteria {
            get {
                return Keys_SR.GetString("GroupingByCriteria");
            }
        }

        public static string GroupingByCriteriaWithDateFunc {
            get {
                return Keys_SR.GetString("GroupingByCriteriaWithDateFunc");
            }
        }

        public static string GroupingByCriteriaWithStrFunc {
            get {
                return Keys_SR.GetString("GroupingByCriteriaWithStrFunc");
            }
        }

        public static string GroupingBySeveralCriteria {
            get {
                return Keys_SR.GetString("GroupingBySeveralCriteria");
            }
        }

        public static string GroupingCriteriaByExact {
            get {
                return Keys_SR.GetString("GroupingCriteriaByExact");
            }
        }

        public static string GroupingWithFuncCriteriaByExact {
            get {
                return Keys_SR.GetString("GroupingWithFuncCriteriaByExact");
            }
        }

        public static string GroupingWithFuncCriteriaByExact1 {
            get {
                return Keys_SR.GetString("GroupingWithFuncCriteriaByExact1");
            }
        }

        public static string GrpRecordCond {
            get {
                return Keys_SR.GetString("GrpRecordCond");
            }
        }

        public static string HideEntries {
            get {
                return Keys_SR.GetString("HideEntries");
            }
        }

        public static string Hour {
            get {
                return Keys_SR.GetString("Hour");
            }
        }

        public static string Id {
            get {
                return Keys_SR.GetString("Id");
            }
        }

        public static string ImportedEntry {
            get {
                return Keys_SR.GetString("ImportedEntry");
            }
        }

        public static string ImportErrors {
            get {
                return Keys_SR.GetString("ImportErrors");
            }
        }

        public static string InitialBalEntriesWithGreaterDateExistsMsg {
            get {
                return Keys_SR.GetString("InitialBalEntriesWithGreaterDateExistsMsg");
            }
        }

        public static string IsAdvanced {
            get {
                return Keys_SR.GetString("IsAdvanced");
            }
        }

        public static string IsCalculated {
            get {
                return Keys_SR.GetString("IsCalculated");
            }
        }

        public static string IsCancellation {
            get {
                return Keys_SR.GetString("IsCancellation");
            }
        }

        public static string IsCorrelated {
            get {
                return Keys_SR.GetString("IsCorrelated");
            }
        }

        public static string IsDebit {
            get {
                return Keys_SR.GetString("IsDebit");
            }
        }

        public static string IsDiscrepancyDebit {
            get {
                return Keys_SR.GetString("IsDiscrepancyDebit");
            }
        }

        public static string IsEnt1 {
            get {
                return Keys_SR.GetString("IsEnt1");
            }
        }

        public static string IsForArAndMr {
            get {
                return Keys_SR.GetString("IsForArAndMr");
            }
        }

        public static string IsManual {
            get {
                return Keys_SR.GetString("IsManual");
            }
        }

        public static string IsMetaRule {
            get {
                return Keys_SR.GetString("IsMetaRule");
            }
        }

        public static string IsOptional {
            get {
                return Keys_SR.GetString("IsOptional");
            }
        }

        public static string IsPercentage {
            get {
                return Keys_SR.GetString("IsPercentage");
            }
        }

        public static string IsPredefined {
            get {
                return Keys_SR.GetString("IsPredefined");
            }
        }

        public static string IsRecDirectionRedefined {
            get {
                return Keys_SR.GetString("IsRecDirectionRedefined");
            }
        }

        public static string IsReconcilied {
            get {
                return Keys_SR.GetString("IsReconcilied");
            }
        }

        public static string IsSimple {
            get {
                return Keys_SR.GetString("IsSimple");
            }
        }

        public static string IsSimplifiedRule {
            get {
                return Keys_SR.GetString("IsSimplifiedRule");
            }
        }

        public static string LastModifiedBy {
            get {
                return Keys_SR.GetString("LastModifiedBy");
            }
        }

        public static string Left {
            get {
                return Keys_SR.GetString("Left");
            }
        }

        public static string LeftGroupingType {
            get {
                return Keys_SR.GetString("LeftGroupingType");
            }
        }

        public static string LeftMap {
            get {
                return Keys_SR.GetString("LeftMap");
            }
        }

        public static string Level {
            get {
                return Keys_SR.GetString("Level");
            }
        }

        public static string LinkedGlTypes {
            get {
                return Keys_SR.GetString("LinkedGlTypes");
            }
        }

        public static string MainEntity {
            get {
                return Keys_SR.GetString("MainEntity");
            }
        }

        public static string ManualReconciliation {
            get {
                return Keys_SR.GetString("ManualReconciliation");
            }
        }

        public static string Microsecond {
            get {
                return Keys_SR.GetString("Microsecond");
            }
        }

        public static string Millisecond {
            get {
                return Keys_SR.GetString("Millisecond");
            }
        }

        public static string Minute {
            get {
                return Keys_SR.GetString("Minute");
            }
        }

        public static string ModificationDateTime {
            get {
                return Keys_SR.GetString("ModificationDateTime");
            }
        }

        public static string ModifiedBy {
            get {
                return Keys_SR.GetString("ModifiedBy");
            }
        }

        public static string Module_Description {
            get {
                return Keys_SR.GetString("Module_Description");
            }
        }

        public static string Module_Name {
            get {
                return Keys_SR.GetString("Module_Name");
            }
        }

        public static string Month {
            get {
                return Keys_SR.GetString("Month");
            }
        }

        public static string MoreThanOneCriteria {
            get {
                return Keys_SR.GetString("MoreThanOneCriteria");
            }
        }

        public static string Msg {
            get {
                return Keys_SR.GetString("Msg");
            }
        }

        public static string Name {
            get {
                return Keys_SR.GetString("Name");
            }
        }

        public static string Nanosecond {
            get {
                return Keys_SR.GetString("Nanosecond");
            }
        }

        public static string Nocomments {
            get {
                return Keys_SR.GetString("Nocomments");
            }
        }

        public static string NoFuncRightsForCancelBankEntries {
            get {
                return Keys_SR.GetString("NoFuncRightsForCancelBankEntries");
            }
        }

        public static string NoFuncRightsForCancelGLEntries {
            get {
                return Keys_SR.GetString("NoFuncRightsForCancelGLEntries");
            }
        }

        public static string NoFuncRightsForFinishPreRecon {
            get {
                return Keys_SR.GetString("NoFuncRightsForFinishPreRecon");
            }
        }

        public static string NoFuncRightsForPreCancelEntries {
            get {
                return Keys_SR.GetString("NoFuncRightsForPreCancelEntries");
            }
        }

        public static string NoFuncRightsForPreReconEntries {
            get {
                return Keys_SR.GetString("NoFuncRightsForPreReconEntries");
            }
        }

        public static string NoFuncRightsForReconEntries {
            get {
                return Keys_SR.GetString("NoFuncRightsForReconEntries");
            }
        }

        public static string NoFuncRightsForUnrecon {
            get {
                return Keys_SR.GetString("NoFuncRightsForUnrecon");
            }
        }

        public static string None {
            get {
                return Keys_SR.GetString("None");
            }
        }

        public static string NonReconciled {
            get {
                return Keys_SR.GetString("NonReconciled");
            }
        }

        public static string NoResultsErrorMessage {
            get {
                return Keys_SR.GetString("NoResultsErrorMessage");
            }
        }

        public static string Notes {
            get {
                return Keys_SR.GetString("Notes");
            }
        }

        public static string Num {
            get {
                return Keys_SR.GetString("Num");
            }
        }

        public static string OneOptionalCriteria {
            get {
                return Keys_SR.GetString("OneOptionalCriteria");
            }
        }

        public static string OnlyLastComment {
            get {
                return Keys_SR.GetString("OnlyLastComment");
            }
        }

        public static string OperationRegistry {
            get {
                return Keys_SR.GetString("OperationRegistry");
            }
        }

        public static string OptionalCriteria {
            get {
                return Keys_SR.GetString("OptionalCriteria");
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

        public static string OtherCorrectionOrInitialExists {
            get {
                return Keys_SR.GetString("OtherCorrectionOrInitialExists");
            }
        }

        public static string OtherCorrectionOrInitialExistsByDate {
            get {
                return Keys_SR.GetString("OtherCorrectionOrInitialExistsByDate");
            }
        }

        public static string OutputFormat {
            get {
                return Keys_SR.GetString("OutputFormat");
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

        public static string Period {
            get {
                return Keys_SR.GetString("Period");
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

        public static string Processes {
            get {
                return Keys_SR.GetString("Processes");
            }
        }

        public static string ProcessPms {
            get {
                return Keys_SR.GetString("ProcessPms");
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

        public static string Quarter {
            get {
                return Keys_SR.GetString("Quarter");
            }
        }

        public static string QuatationPlace {
            get {
                return Keys_SR.GetString("QuatationPlace");
            }
        }

        public static string RcnBnkGl2Bnk {
            get {
                return Keys_SR.GetString("RcnBnkGl2Bnk");
            }
        }

        public static string RcnBnkGl2Gl {
            get {
                return Keys_SR.GetString("RcnBnkGl2Gl");
            }
        }

        public static string RcnBnkGl2Op {
            get {
                return Keys_SR.GetString("RcnBnkGl2Op");
            }
        }

        public static string RcnBnkGlResult {
            get {
                return Keys_SR.GetString("RcnBnkGlResult");
            }
        }

        public static string RcnByAccountEntriesSummaryRptFilter {
            get {
                return Keys_SR.GetString("RcnByAccountEntriesSummaryRptFilter");
            }
        }

        public static string RcnByAccountRptFilter {
            get {
                return Keys_SR.GetString("RcnByAccountRptFilter");
            }
        }

        public static string RcnByAccountSummaryRptFilter {
            get {
                return Keys_SR.GetString("RcnByAccountSummaryRptFilter");
            }
        }

        public static string RcnByCompanySummaryRptFilter {
            get {
                return Keys_SR.GetString("RcnByCompanySummaryRptFilter");
            }
        }

        public static string RcnEngineStat {
            get {
                return Keys_SR.GetString("RcnEngineStat");
            }
        }

        public static string RcnEngineStat_Cncl1Results {
            get {
                return Keys_SR.GetString("RcnEngineStat_Cncl1Results");
            }
        }

        public static string RcnEngineStat_Cncl2Results {
            get {
                return Keys_SR.GetString("RcnEngineStat_Cncl2Results");
            }
        }

        public static string RcnEngineStat_CnclEnt1 {
            get {
                return Keys_SR.GetString("RcnEngineStat_CnclEnt1");
            }
        }

        public static string RcnEngineStat_CnclEnt2 {
            get {
                return Keys_SR.GetString("RcnEngineStat_CnclEnt2");
            }
        }

        public static string RcnEngineStat_IgnoredEnt1 {
            get {
                return Keys_SR.GetString("RcnEngineStat_IgnoredEnt1");
            }
        }

        public static string RcnEngineStat_ImpEnt1 {
            get {
                return Keys_SR.GetString("RcnEngineStat_ImpEnt1");
            }
        }

        public static string RcnEngineStat_ImpEnt2 {
            get {
                return Keys_SR.GetString("RcnEngineStat_ImpEnt2");
            }
        }

        public static string RcnEngineStat_PreCncl1Results {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreCncl1Results");
            }
        }

        public static string RcnEngineStat_PreCncl2Results {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreCncl2Results");
            }
        }

        public static string RcnEngineStat_PreCnclEnt1 {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreCnclEnt1");
            }
        }

        public static string RcnEngineStat_PreCnclEnt2 {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreCnclEnt2");
            }
        }

        public static string RcnEngineStat_PreEnt1New {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreEnt1New");
            }
        }

        public static string RcnEngineStat_PreEnt2New {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreEnt2New");
            }
        }

        public static string RcnEngineStat_PreEnt2NewBal {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreEnt2NewBal");
            }
        }

        public static string RcnEngineStat_PreResults {
            get {
                return Keys_SR.GetString("RcnEngineStat_PreResults");
            }
        }

        public static string RcnEngineStat_RecEnt1 {
            get {
                return Keys_SR.GetString("RcnEngineStat_RecEnt1");
            }
        }

        public static string RcnEngineStat_RecEnt2 {
            get {
                return Keys_SR.GetString("RcnEngineStat_RecEnt2");
            }
        }

        public static string RcnEngineStat_RecEnt2Bal {
            get {
                return Keys_SR.GetString("RcnEngineStat_RecEnt2Bal");
            }
        }

        public static string RcnEngineStat_RejectEnt1 {
            get {
                return Keys_SR.GetString("RcnEngineStat_RejectEnt1");
            }
        }

        public static string RcnEngineStat_RejectEnt2 {
            get {
                return Keys_SR.GetString("RcnEngineStat_RejectEnt2");
            }
        }

        public static string RcnEngineStat_TimeSpent {
            get {
                return Keys_SR.GetString("RcnEngineStat_TimeSpent");
            }
        }

        public static string RcnEngineStat_UpdEnt2 {
            get {
                return Keys_SR.GetString("RcnEngineStat_UpdEnt2");
            }
        }

        public static string RcnProcess2Job {
            get {
                return Keys_SR.GetString("RcnProcess2Job");
            }
        }

        public static string RcnProcess2Params {
            get {
                return Keys_SR.GetString("RcnProcess2Params");
            }
        }

        public static string RcnProcess2Rule {
            get {
                return Keys_SR.GetString("RcnProcess2Rule");
            }
        }

        public static string RcnProcessLog {
            get {
                return Keys_SR.GetString("RcnProcessLog");
            }
        }

        public static string RcnReportOnDate {
            get {
                return Keys_SR.GetString("RcnReportOnDate");
            }
        }

        public static string RcnReportOnDateFilter {
            get {
                return Keys_SR.GetString("RcnReportOnDateFilter");
            }
        }

        public static string RcnReportOnDateStructure {
            get {
                return Keys_SR.GetString("RcnReportOnDateStructure");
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

        public static string RcnResultFilter {
            get {
                return Keys_SR.GetString("RcnResultFilter");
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

        public static string RcnSortCriteria_AmountField {
            get {
                return Keys_SR.GetString("RcnSortCriteria_AmountField");
            }
        }

        public static string RcnSortCriteria_BtcGlCode {
            get {
                return Keys_SR.GetString("RcnSortCriteria_BtcGlCode");
            }
        }

        public static string RcnSortCriteria_Cheque {
            get {
                return Keys_SR.GetString("RcnSortCriteria_Cheque");
            }
        }

        public static string RcnSortCriteria_ReconciledOnReportDate {
            get {
                return Keys_SR.GetString("RcnSortCriteria_ReconciledOnReportDate");
            }
        }

        public static string RcnStatsByDate {
            get {
                return Keys_SR.GetString("RcnStatsByDate");
            }
        }

        public static string RcnStatsByDateFilter {
            get {
                return Keys_SR.GetString("RcnStatsByDateFilter");
            }
        }

        public static string RcnStatsByDateStructure {
            get {
                return Keys_SR.GetString("RcnStatsByDateStructure");
            }
        }

        public static string RcnStatsDateFilter_ModificationDate {
            get {
                return Keys_SR.GetString("RcnStatsDateFilter_ModificationDate");
            }
        }

        public static string RcnStatsDateFilter_TrnDate {
            get {
                return Keys_SR.GetString("RcnStatsDateFilter_TrnDate");
            }
        }

        public static string RcnVerifyBalRptFilter {
            get {
                return Keys_SR.GetString("RcnVerifyBalRptFilter");
            }
        }

        public static string RecAccount {
            get {
                return Keys_SR.GetString("RecAccount");
            }
        }

        public static string RecBank {
            get {
                return Keys_SR.GetString("RecBank");
            }
        }

        public static string RecBranch {
            get {
                return Keys_SR.GetString("RecBranch");
            }
        }

        public static string RecBTC {
            get {
                return Keys_SR.GetString("RecBTC");
            }
        }

        public static string RecByAccountEntriesReportTitle {
            get {
                return Keys_SR.GetString("RecByAccountEntriesReportTitle");
            }
        }

        public static string RecByAccountEntriesSumReportTitle {
            get {
                return Keys_SR.GetString("RecByAccountEntriesSumReportTitle");
            }
        }

        public static string RecByAccountReportTitle {
            get {
                return Keys_SR.GetString("RecByAccountReportTitle");
            }
        }

        public static string RecByAccountSumReportTitle {
            get {
                return Keys_SR.GetString("RecByAccountSumReportTitle");
            }
        }

        public static string RecByAccReportTitle {
            get {
                return Keys_SR.GetString("RecByAccReportTitle");
            }
        }

        public static string RecByAccSumReportTitle {
            get {
                return Keys_SR.GetString("RecByAccSumReportTitle");
            }
        }

        public static string RecByCompanySumReportTitle {
            get {
                return Keys_SR.GetString("RecByCompanySumReportTitle");
            }
        }

        public static string RecCompany {
            get {
                return Keys_SR.GetString("RecCompany");
            }
        }

        public static string RecDirection {
            get {
                return Keys_SR.GetString("RecDirection");
            }
        }

        public static string RecDirection_Opposit {
            get {
                return Keys_SR.GetString("RecDirection_Opposit");
            }
        }

        public static string RecDirection_Same {
            get {
                return Keys_SR.GetString("RecDirection_Same");
            }
        }

        public static string RecErrDiscrepancyNotAllowed(object currentD, object allowedD) {
            return Keys_SR.GetString("RecErrDiscrepancyNotAllowed", new object[] {
                        currentD,
                        allowedD});
        }

        public static string RecErrDiscrepancyNotZero {
            get {
                return Keys_SR.GetString("RecErrDiscrepancyNotZero");
            }
        }

        public static string Reconciled {
            get {
                return Keys_SR.GetString("Reconciled");
            }
        }

        public static string Reconciliation {
            get {
                return Keys_SR.GetString("Reconciliation");
            }
        }

        public static string ReconciliationDate {
            get {
                return Keys_SR.GetString("ReconciliationDate");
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

        public static string ReconciliationResultActivity {
            get {
                return Keys_SR.GetString("ReconciliationResultActivity");
            }
        }

        public static string ReconciliationResultCreationDt {
            get {
                return Keys_SR.GetString("ReconciliationResultCreationDt");
            }
        }

        public static string ReconciliationResultId {
            get {
                return Keys_SR.GetString("ReconciliationResultId");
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

        public static string ReconNotes {
            get {
                return Keys_SR.GetString("ReconNotes");
            }
        }

        public static string ReconProposition {
            get {
                return Keys_SR.GetString("ReconProposition");
            }
        }

        public static string RecReporting {
            get {
                return Keys_SR.GetString("RecReporting");
            }
        }

        public static string RecResults {
            get {
                return Keys_SR.GetString("RecResults");
            }
        }

        public static string RecSummaryPortlet {
            get {
                return Keys_SR.GetString("RecSummaryPortlet");
            }
        }

        public static string RecSummaryPortletFilter {
            get {
                return Keys_SR.GetString("RecSummaryPortletFilter");
            }
        }

        public static string RecSummaryPortletStructure {
            get {
                return Keys_SR.GetString("RecSummaryPortletStructure");
            }
        }

        public static string RecType {
            get {
                return Keys_SR.GetString("RecType");
            }
        }

        public static string RecVerifyBalReportTitle {
            get {
                return Keys_SR.GetString("RecVerifyBalReportTitle");
            }
        }

        public static string ReferenceCurrency {
            get {
                return Keys_SR.GetString("ReferenceCurrency");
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

        public static string Report_Bank {
            get {
                return Keys_SR.GetString("Report_Bank");
            }
        }

        public static string Report_BankBalanceOn {
            get {
                return Keys_SR.GetString("Report_BankBalanceOn");
            }
        }

        public static string Report_BankCcy {
            get {
                return Keys_SR.GetString("Report_BankCcy");
            }
        }

        public static string Report_BankCurrency {
            get {
                return Keys_SR.GetString("Report_BankCurrency");
            }
        }

        public static string Report_BankEntries {
            get {
                return Keys_SR.GetString("Report_BankEntries");
            }
        }

        public static string Report_BankEntryTotal {
            get {
                return Keys_SR.GetString("Report_BankEntryTotal");
            }
        }

        public static string Report_BnkBalance {
            get {
                return Keys_SR.GetString("Report_BnkBalance");
            }
        }

        public static string Report_BnkBalanceInGLCcy {
            get {
                return Keys_SR.GetString("Report_BnkBalanceInGLCcy");
            }
        }

        public static string Report_Cheque {
            get {
                return Keys_SR.GetString("Report_Cheque");
            }
        }

        public static string Report_Code {
            get {
                return Keys_SR.GetString("Report_Code");
            }
        }

        public static string Report_Comments {
            get {
                return Keys_SR.GetString("Report_Comments");
            }
        }

        public static string Report_Company {
            get {
                return Keys_SR.GetString("Report_Company");
            }
        }

        public static string Report_Copyright {
            get {
                return Keys_SR.GetString("Report_Copyright");
            }
        }

        public static string Report_Credit {
            get {
                return Keys_SR.GetString("Report_Credit");
            }
        }

        public static string Report_Currency {
            get {
                return Keys_SR.GetString("Report_Currency");
            }
        }

        public static string Report_Debit {
            get {
                return Keys_SR.GetString("Report_Debit");
            }
        }

        public static string Report_Description {
            get {
                return Keys_SR.GetString("Report_Description");
            }
        }

        public static string Report_EntryTotal {
            get {
                return Keys_SR.GetString("Report_EntryTotal");
            }
        }

        public static string Report_GL {
            get {
                return Keys_SR.GetString("Report_GL");
            }
        }

        public static string Report_GLAccount {
            get {
                return Keys_SR.GetString("Report_GLAccount");
            }
        }

        public static string Report_GLAccounts {
            get {
                return Keys_SR.GetString("Report_GLAccounts");
            }
        }

        public static string Report_GLBalance {
            get {
                return Keys_SR.GetString("Report_GLBalance");
            }
        }

        public static string Report_GLBalanceOn {
            get {
                return Keys_SR.GetString("Report_GLBalanceOn");
            }
        }

        public static string Report_GLCcy {
            get {
                return Keys_SR.GetString("Report_GLCcy");
            }
        }

        public static string Report_GLEntries {
            get {
                return Keys_SR.GetString("Report_GLEntries");
            }
        }

        public static string Report_GLEntryTotal {
            get {
                return Keys_SR.GetString("Report_GLEntryTotal");
            }
        }

        public static string Report_R {
            get {
                return Keys_SR.GetString("Report_R");
            }
        }

        public static string Report_SubtotalByCode {
            get {
                return Keys_SR.GetString("Report_SubtotalByCode");
            }
        }

        public static string Report_SubtotalByTrxGlDate {
            get {
                return Keys_SR.GetString("Report_SubtotalByTrxGlDate");
            }
        }

        public static string Report_SubtotalByValDate {
            get {
                return Keys_SR.GetString("Report_SubtotalByValDate");
            }
        }

        public static string Report_TheoreticalBankBalance {
            get {
                return Keys_SR.GetString("Report_TheoreticalBankBalance");
            }
        }

        public static string Report_TheoreticalGlBalance {
            get {
                return Keys_SR.GetString("Report_TheoreticalGlBalance");
            }
        }

        public static string Report_Total {
            get {
                return Keys_SR.GetString("Report_Total");
            }
        }

        public static string Report_TrxGlDate {
            get {
                return Keys_SR.GetString("Report_TrxGlDate");
            }
        }

        public static string Report_ValueDate {
            get {
                return Keys_SR.GetString("Report_ValueDate");
            }
        }

        public static string Report_VerifyBalanceTitle {
            get {
                return Keys_SR.GetString("Report_VerifyBalanceTitle");
            }
        }

        public static string ReportBalanceVerification {
            get {
                return Keys_SR.GetString("ReportBalanceVerification");
            }
        }

        public static string ReportBy {
            get {
                return Keys_SR.GetString("ReportBy");
            }
        }

        public static string ReportByAccount {
            get {
                return Keys_SR.GetString("ReportByAccount");
            }
        }

        public static string ReportByAccountEntriesSummary {
            get {
                return Keys_SR.GetString("ReportByAccountEntriesSummary");
            }
        }

        public static string ReportByAccountSummary {
            get {
                return Keys_SR.GetString("ReportByAccountSummary");
            }
        }

        public static string ReportByCompanySummary {
            get {
                return Keys_SR.GetString("ReportByCompanySummary");
            }
        }

        public static string ReportCurrency {
            get {
                return Keys_SR.GetString("ReportCurrency");
            }
        }

        public static string ReportDate {
            get {
                return Keys_SR.GetString("ReportDate");
            }
        }

        public static string ResNum {
            get {
                return Keys_SR.GetString("ResNum");
            }
        }

        public static string ResRcnDateValidationMsg {
            get {
                return Keys_SR.GetString("ResRcnDateValidationMsg");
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

        public static string Right {
            get {
                return Keys_SR.GetString("Right");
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

        public static string RoleDescr_ImportAdmin {
            get {
                return Keys_SR.GetString("RoleDescr_ImportAdmin");
            }
        }

        public static string RoleDescr_ImportView {
            get {
                return Keys_SR.GetString("RoleDescr_ImportView");
            }
        }

        public static string RoleDescr_ManageEntryAdmin {
            get {
                return Keys_SR.GetString("RoleDescr_ManageEntryAdmin");
            }
        }

        public static string RoleDescr_ManageEntryView {
            get {
                return Keys_SR.GetString("RoleDescr_ManageEntryView");
            }
        }

        public static string RoleDescr_ReconAdmin {
            get {
                return Keys_SR.GetString("RoleDescr_ReconAdmin");
            }
        }

        public static string RoleDescr_ReconSetupAdmin {
            get {
                return Keys_SR.GetString("RoleDescr_ReconSetupAdmin");
            }
        }

        public static string RoleDescr_ReconSetupView {
            get {
                return Keys_SR.GetString("RoleDescr_ReconSetupView");
            }
        }

        public static string RoleDescr_ReconView {
            get {
                return Keys_SR.GetString("RoleDescr_ReconView");
            }
        }

        public static string RoleDescr_RecReportsAdmin {
            get {
                return Keys_SR.GetString("RoleDescr_RecReportsAdmin");
            }
        }

        public static string RoleDescr_RecReportsView {
            get {
                return Keys_SR.GetString("RoleDescr_RecReportsView");
            }
        }

        public static string Round {
            get {
                return Keys_SR.GetString("Round");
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

        public static string RunRecRcnProcess {
            get {
                return Keys_SR.GetString("RunRecRcnProcess");
            }
        }

        public static string RunRecRcnProcesses {
            get {
                return Keys_SR.GetString("RunRecRcnProcesses");
            }
        }

        public static string RunStartDateTime {
            get {
                return Keys_SR.GetString("RunStartDateTime");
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

        public static string SettingCreditSymbolHint {
            get {
                return Keys_SR.GetString("SettingCreditSymbolHint");
            }
        }

        public static string SettingDebitSymbolHint {
            get {
                return Keys_SR.GetString("SettingDebitSymbolHint");
            }
        }

        public static string SettingsAllowInitialBalanceEnrterOlderThenEntries {
            get {
                return Keys_SR.GetString("SettingsAllowInitialBalanceEnrterOlderThenEntries");
            }
        }

        public static string SettingsCanBeChangedBeforeRecResults {
            get {
                return Keys_SR.GetString("SettingsCanBeChangedBeforeRecResults");
            }
        }

        public static string SettingsNodeDirections {
            get {
                return Keys_SR.GetString("SettingsNodeDirections");
            }
        }

        public static string SettingsNodeDirectionsCanBeRedefined {
            get {
                return Keys_SR.GetString("SettingsNodeDirectionsCanBeRedefined");
            }
        }

        public static string SettingsNodeDirectionsCanBeRedefinedHint {
            get {
                return Keys_SR.GetString("SettingsNodeDirectionsCanBeRedefinedHint");
            }
        }

        public static string SettingsNodeDirectionsHint {
            get {
                return Keys_SR.GetString("SettingsNodeDirectionsHint");
            }
        }

        public static string SettingsRecEngine {
            get {
                return Keys_SR.GetString("SettingsRecEngine");
            }
        }

        public static string SortingCriterias {
            get {
                return Keys_SR.GetString("SortingCriterias");
            }
        }

        public static string SortingField {
            get {
                return Keys_SR.GetString("SortingField");
            }
        }

        public static string Sortings {
            get {
                return Keys_SR.GetString("Sortings");
            }
        }

        public static string SortingType {
            get {
                return Keys_SR.GetString("SortingType");
            }
        }

        public static string State {
            get {
                return Keys_SR.GetString("State");
            }
        }

        public static string StatementOrigin_Balancing {
            get {
                return Keys_SR.GetString("StatementOrigin_Balancing");
            }
        }

        public static string StatementOrigin_Imported {
            get {
                return Keys_SR.GetString("StatementOrigin_Imported");
            }
        }

        public static string StatementOrigin_ImportedEdtAmount {
            get {
                return Keys_SR.GetString("StatementOrigin_ImportedEdtAmount");
            }
        }

        public static string StatementOrigin_ImportedEdtMisc {
            get {
                return Keys_SR.GetString("StatementOrigin_ImportedEdtMisc");
            }
        }

        public static string StatementOrigin_InitialOrCorrection {
            get {
                return Keys_SR.GetString("StatementOrigin_InitialOrCorrection");
            }
        }

        public static string StatementOrigin_ManualCreated {
            get {
                return Keys_SR.GetString("StatementOrigin_ManualCreated");
            }
        }

        public static string StatementRelation {
            get {
                return Keys_SR.GetString("StatementRelation");
            }
        }

        public static string StatementTp {
            get {
                return Keys_SR.GetString("StatementTp");
            }
        }

        public static string Status {
            get {
                return Keys_SR.GetString("Status");
            }
        }

        public static string StmntCreationDateTime {
            get {
                return Keys_SR.GetString("StmntCreationDateTime");
            }
        }

        public static string Substring {
            get {
                return Keys_SR.GetString("Substring");
            }
        }

        public static string SubtotalBy {
            get {
                return Keys_SR.GetString("SubtotalBy");
            }
        }

        public static string SubTotalField {
            get {
                return Keys_SR.GetString("SubTotalField");
            }
        }

        public static string Sum1 {
            get {
                return Keys_SR.GetString("Sum1");
            }
        }

        public static string Sum2 {
            get {
                return Keys_SR.GetString("Sum2");
            }
        }

        public static string TheoreticalCreditBalance {
            get {
                return Keys_SR.GetString("TheoreticalCreditBalance");
            }
        }

        public static string TheoreticalDebitBalance {
            get {
                return Keys_SR.GetString("TheoreticalDebitBalance");
            }
        }

        public static string Trim {
            get {
                return Keys_SR.GetString("Trim");
            }
        }

        public static string TrnAmount {
            get {
                return Keys_SR.GetString("TrnAmount");
            }
        }

        public static string TrnAmountAccordingDirection {
            get {
                return Keys_SR.GetString("TrnAmountAccordingDirection");
            }
        }

        public static string TrnCurrency {
            get {
                return Keys_SR.GetString("TrnCurrency");
            }
        }

        public static string TrnDate {
            get {
                return Keys_SR.GetString("TrnDate");
            }
        }

        public static string Trx_GlDate {
            get {
                return Keys_SR.GetString("Trx_GlDate");
            }
        }

        public static string TwoRulesWithFirstRuleFirstMatch {
            get {
                return Keys_SR.GetString("TwoRulesWithFirstRuleFirstMatch");
            }
        }

        public static string TwoRulesWithMainFirstMatch {
            get {
                return Keys_SR.GetString("TwoRulesWithMainFirstMatch");
            }
        }

        public static string TwoRulesWithOneCancel {
            get {
                return Keys_SR.GetString("TwoRulesWithOneCancel");
            }
        }

        public static string TwoRulesWithPriority {
            get {
                return Keys_SR.GetString("TwoRulesWithPriority");
            }
        }

        public static string UdfDateFInCriteria {
            get {
                return Keys_SR.GetString("UdfDateFInCriteria");
            }
        }

        public static string UdfDateInCriteria {
            get {
                return Keys_SR.GetString("UdfDateInCriteria");
            }
        }

        public static string UDFDateInGrouping {
            get {
                return Keys_SR.GetString("UDFDateInGrouping");
            }
        }

        public static string UDFDateWithFuncInGrouping {
            get {
                return Keys_SR.GetString("UDFDateWithFuncInGrouping");
            }
        }

        public static string UdfStrFInCriteria {
            get {
                return Keys_SR.GetString("UdfStrFInCriteria");
            }
        }

        public static string UdfStrInCriteria {
            get {
                return Keys_SR.GetString("UdfStrInCriteria");
            }
        }

        public static string UDFStrInGrouping {
            get {
                return Keys_SR.GetString("UDFStrInGrouping");
            }
        }

        public static string UDFStrWithFuncInGrouping {
            get {
                return Keys_SR.GetString("UDFStrWithFuncInGrouping");
            }
        }

        public static string Unreconcilation {
            get {
                return Keys_SR.GetString("Unreconcilation");
            }
        }

        public static string UseSmartGrouping {
            get {
                return Keys_SR.GetString("UseSmartGrouping");
            }
        }

        public static string Val_CorrespondenceMinOneAtBothSide {
            get {
                return Keys_SR.GetString("Val_CorrespondenceMinOneAtBothSide");
            }
        }

        public static string Val_CorrespondenceOnlyOneAtBothSides {
            get {
                return Keys_SR.GetString("Val_CorrespondenceOnlyOneAtBothSides");
            }
        }

        public static string Val_CorrespondenceWithConditionExists {
            get {
                return Keys_SR.GetString("Val_CorrespondenceWithConditionExists");
            }
        }

        public static string Val_CurShouldBeDefined {
            get {
                return Keys_SR.GetString("Val_CurShouldBeDefined");
            }
        }

        public static string Val_DiscrShouldBeGreaterThan0 {
            get {
                return Keys_SR.GetString("Val_DiscrShouldBeGreaterThan0");
            }
        }

        public static string Val_NotFoundCorrespRule(object ruleCaption, object accounCode) {
            return Keys_SR.GetString("Val_NotFoundCorrespRule", new object[] {
                        ruleCaption,
                        accounCode});
        }

        public static string ValidationAllStatementsMustHaveSameAccount {
            get {
                return Keys_SR.GetString("ValidationAllStatementsMustHaveSameAccount");
            }
        }

        public static string ValidationErrAccNotFilled {
            get {
                return Keys_SR.GetString("ValidationErrAccNotFilled");
            }
        }

        public static string ValidationErrAmountNegative {
            get {
                return Keys_SR.GetString("ValidationErrAmountNegative");
            }
        }

        public static string ValidationErrAmountZero {
            get {
                return Keys_SR.GetString("ValidationErrAmountZero");
            }
        }

        public static string ValidationErrAnyStatement {
            get {
                return Keys_SR.GetString("ValidationErrAnyStatement");
            }
        }

        public static string ValidationErrCompanyNotInRec {
            get {
                return Keys_SR.GetString("ValidationErrCompanyNotInRec");
            }
        }

        public static string ValidationErrDeleteCanceledSt {
            get {
                return Keys_SR.GetString("ValidationErrDeleteCanceledSt");
            }
        }

        public static string ValidationErrDeleteNoneBalanceSt {
            get {
                return Keys_SR.GetString("ValidationErrDeleteNoneBalanceSt");
            }
        }

        public static string ValidationErrDeleteReconciledSt {
            get {
                return Keys_SR.GetString("ValidationErrDeleteReconciledSt");
            }
        }

        public static string ValidationErrEditBalanceSt {
            get {
                return Keys_SR.GetString("ValidationErrEditBalanceSt");
            }
        }

        public static string ValidationErrMultipleAccFilled {
            get {
                return Keys_SR.GetString("ValidationErrMultipleAccFilled");
            }
        }

        public static string ValidationErrNullCurrency {
            get {
                return Keys_SR.GetString("ValidationErrNullCurrency");
            }
        }

        public static string ValidationErrParamsNotFilled {
            get {
                return Keys_SR.GetString("ValidationErrParamsNotFilled");
            }
        }

        public static string ValidationErrPreCanceled {
            get {
                return Keys_SR.GetString("ValidationErrPreCanceled");
            }
        }

        public static string ValidationErrPreReconciled {
            get {
                return Keys_SR.GetString("ValidationErrPreReconciled");
            }
        }

        public static string ValidationErrSomeReconciledOrCanceled {
            get {
                return Keys_SR.GetString("ValidationErrSomeReconciledOrCanceled");
            }
        }

        public static string ValidationErrSortingCriteria {
            get {
                return Keys_SR.GetString("ValidationErrSortingCriteria");
            }
        }

        public static string ValidationErrStatementOfOneType {
            get {
                return Keys_SR.GetString("ValidationErrStatementOfOneType");
            }
        }

        public static string ValidationErrUpdateReconciledSt {
            get {
                return Keys_SR.GetString("ValidationErrUpdateReconciledSt");
            }
        }

        public static string ValueDate {
            get {
                return Keys_SR.GetString("ValueDate");
            }
        }

        public static string VoucherNB {
            get {
                return Keys_SR.GetString("VoucherNB");
            }
        }

        public static string Week {
            get {
                return Keys_SR.GetString("Week");
            }
        }

        public static string Weekday {
            get {
                return Keys_SR.GetString("Weekday");
            }
        }

        public static string Year {
            get {
                return Keys_SR.GetString("Year");
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR
        {

            public const string Abs = "Abs";

            public const string Acc = "Acc";

            public const string Account = "Account";

            public const string Account2Rec = "Account2Rec";

            public const string AccountBalance = "AccountBalance";

            public const string AccountIsUsedInReconciliation = "AccountIsUsedInReconciliation";

            public const string AccountRef = "AccountRef";

            public const string Accounts = "Accounts";

            public const string ActivityType_AcceptPreRec = "ActivityType_AcceptPreRec";

            public const string ActivityType_AutoRec = "ActivityType_AutoRec";

            public const string ActivityType_BalanceCorrection = "ActivityType_BalanceCorrection";

            public const string ActivityType_Import = "ActivityType_Import";

            public const string ActivityType_ImportedEdit = "ActivityType_ImportedEdit";

            public const string ActivityType_InitialBalance = "ActivityType_InitialBalance";

            public const string ActivityType_ManualEdit = "ActivityType_ManualEdit";

            public const string ActivityType_ManualRec = "ActivityType_ManualRec";

            public const string ActivityType_UnRec = "ActivityType_UnRec";

            public const string ActualParamValues = "ActualParamValues";

            public const string ActualParamValuesMustBeFilled = "ActualParamValuesMustBeFilled";

            public const string Allcomments = "Allcomments";

            public const string AllowMultipleValue = "AllowMultipleValue";

            public const string Amount = "Amount";

            public const string ApplicableIn = "ApplicableIn";

            public const string Automatic = "Automatic";

            public const string BalanceRecords = "BalanceRecords";

            public const string BalanceWatermark = "BalanceWatermark";

            public const string BalancingGlType = "BalancingGlType";

            public const string BankAndGLAccSameCompany = "BankAndGLAccSameCompany";

            public const string BankBranch = "BankBranch";

            public const string BankBranches = "BankBranches";

            public const string BankCancellation = "BankCancellation";

            public const string BankData = "BankData";

            public const string BankEntry = "BankEntry";

            public const string Banks = "Banks";

            public const string BnkBalanceImpact = "BnkBalanceImpact";

            public const string BnkBalanceImpact2 = "BnkBalanceImpact2";

            public const string BnkBalanceImpact2I = "BnkBalanceImpact2I";

            public const string BnkBalanceImpactI = "BnkBalanceImpactI";

            public const string BnkFileEntryDetails = "BnkFileEntryDetails";

            public const string BnkFileEntryLink2Rec = "BnkFileEntryLink2Rec";

            public const string BnkFileEntryLink2RecImportError = "BnkFileEntryLink2RecImportError";

            public const string BnkFileStatementLink2Rec = "BnkFileStatementLink2Rec";

            public const string BnkFileStatementLink2RecImportError = "BnkFileStatementLink2RecImportError";

            public const string BnkStatement = "BnkStatement";

            public const string BnkStatementOrigin = "BnkStatementOrigin";

            public const string BnkStatementTypes = "BnkStatementTypes";

            public const string Both = "Both";

            public const string BranchCountry = "BranchCountry";

            public const string Branches = "Branches";

            public const string BRADEREXReconciliation = "BRADEREXReconciliation";

            public const string BsdReport = "BsdReport";

            public const string BsdReportFileStore = "BsdReportFileStore";

            public const string BTC_GlType = "BTC_GlType";

            public const string Btc2GlCorrespondence = "Btc2GlCorrespondence";

            public const string Btc2GlCorrespondenceBmt = "Btc2GlCorrespondenceBmt";

            public const string Btc2GlSingleCorrespondence = "Btc2GlSingleCorrespondence";

            public const string BTCLocal = "BTCLocal";

            public const string BTCs = "BTCs";

            public const string CalcBalancesImpact = "CalcBalancesImpact";

            public const string CancelateBankEntities = "CancelateBankEntities";

            public const string CancelateGLEntities = "CancelateGLEntities";

            public const string Cancellation = "Cancellation";

            public const string CancellProposition = "CancellProposition";

            public const string CannotCreateCorrectionWithoutInitial = "CannotCreateCorrectionWithoutInitial";

            public const string Ceiling = "Ceiling";

            public const string Cheque = "Cheque";

            public const string ChequeNB = "ChequeNB";

            public const string ChequeVoucherNB = "ChequeVoucherNB";

            public const string ChildEntity = "ChildEntity";

            public const string CntrvAmountAccordingDirection = "CntrvAmountAccordingDirection";

            public const string Code = "Code";

            public const string CommentsMode = "CommentsMode";

            public const string Companies = "Companies";

            public const string Company = "Company";

            public const string Company2Rec = "Company2Rec";

            public const string ComparCalculations = "ComparCalculations";

            public const string Comparison = "Comparison";

            public const string Correspondence = "Correspondence";

            public const string Correspondences = "Correspondences";

            public const string CreateDateTime = "CreateDateTime";

            public const string CreatedBy = "CreatedBy";

            public const string CreatePreReconciled = "CreatePreReconciled";

            public const string CreateReconciled = "CreateReconciled";

            public const string CreationDateTime = "CreationDateTime";

            public const string Credit = "Credit";

            public const string CreditAmount = "CreditAmount";

            public const string CreditBalance = "CreditBalance";

            public const string CriteriaForBankCancel = "CriteriaForBankCancel";

            public const string CriteriaForDate = "CriteriaForDate";

            public const string CriteriaForGlCancel = "CriteriaForGlCancel";

            public const string CriteriaForNumeric = "CriteriaForNumeric";

            public const string CriteriaForString = "CriteriaForString";

            public const string CriteriaNameIsUnique = "CriteriaNameIsUnique";

            public const string Criterias = "Criterias";

            public const string Currency = "Currency";

            public const string CurrencyBankAndGLmustBeEqual = "CurrencyBankAndGLmustBeEqual";

            public const string CurShouldBeDefined = "CurShouldBeDefined";

            public const string DateDiff = "DateDiff";

            public const string DateDiffWithCriterion = "DateDiffWithCriterion";

            public const string DateFilterType = "DateFilterType";

            public const string DatePart = "DatePart";

            public const string DateStep = "DateStep";

            public const string Day = "Day";

            public const string DayOfYear = "DayOfYear";

            public const string Debit = "Debit";

            public const string DebitAmount = "DebitAmount";

            public const string DebitBalance = "DebitBalance";

            public const string DefValue = "DefValue";

            public const string Description = "Description";

            public const string Description2 = "Description2";

            public const string Dimension = "Dimension";

            public const string DimentionBy = "DimentionBy";

            public const string DimentionForStats = "DimentionForStats";

            public const string Direction = "Direction";

            public const string DiscrAmount = "DiscrAmount";

            public const string DiscrCurrency = "DiscrCurrency";

            public const string Discrepancy = "Discrepancy";

            public const string DiscrepancyGroupToGroup = "DiscrepancyGroupToGroup";

            public const string DiscrepancyLimit = "DiscrepancyLimit";

            public const string DiscrepancyLimitShort = "DiscrepancyLimitShort";

            public const string DiscrepancyOneToGroup = "DiscrepancyOneToGroup";

            public const string DiscrepancyOneToOne = "DiscrepancyOneToOne";

            public const string DiscrIsPercentage = "DiscrIsPercentage";

            public const string DiscrLimitExists = "DiscrLimitExists";

            public const string DocumentNB = "DocumentNB";

            public const string Elements = "Elements";

            public const string ElementTp = "ElementTp";

            public const string Ent1GroupingType = "Ent1GroupingType";

            public const string Ent2GroupingType = "Ent2GroupingType";

            public const string Entities1 = "Entities1";

            public const string Entities2 = "Entities2";

            public const string EntityType = "EntityType";

            public const string EntriesGrouping = "EntriesGrouping";

            public const string EntriesWithLessDateExistsMsg = "EntriesWithLessDateExistsMsg";

            public const string EventDateTime = "EventDateTime";

            public const string Explicit = "Explicit";

            public const string ExternalRef = "ExternalRef";

            public const string FilterByExactDateDiff = "FilterByExactDateDiff";

            public const string FilterByExactDatePart = "FilterByExactDatePart";

            public const string FilterByExactScan = "FilterByExactScan";

            public const string FilterByOpposite = "FilterByOpposite";

            public const string FilterByOppositeDateDiffWithCriterion = "FilterByOppositeDateDiffWithCriterion";

            public const string FilterByOppositeDatePart = "FilterByOppositeDatePart";

            public const string FilterByOppositeNoFuncBank = "FilterByOppositeNoFuncBank";

            public const string FilterByOppositeUDF = "FilterByOppositeUDF";

            public const string Filters = "Filters";

            public const string FinishPreReconciliation = "FinishPreReconciliation";

            public const string Floor = "Floor";

            public const string FourRulesWithPriorityAndGroups = "FourRulesWithPriorityAndGroups";

            public const string FunctionDateDiffInCriteria = "FunctionDateDiffInCriteria";

            public const string FunctionDatePartInCriteria = "FunctionDatePartInCriteria";

            public const string FunctionFreeTextInCriteria = "FunctionFreeTextInCriteria";

            public const string FunctionFreeTextInFilterWithOppositeCritera = "FunctionFreeTextInFilterWithOppositeCritera";

            public const string FunctionFreeTextInSimpleFilter = "FunctionFreeTextInSimpleFilter";

            public const string FunctionSubstringInCriteria = "FunctionSubstringInCriteria";

            public const string FunctionTrimInCriteria = "FunctionTrimInCriteria";

            public const string GeneralReconciliationDate = "GeneralReconciliationDate";

            public const string GetDate = "GetDate";

            public const string GlAcc = "GlAcc";

            public const string GlAccount2Rec = "GlAccount2Rec";

            public const string GlAccountBalance = "GlAccountBalance";

            public const string GlAccounts = "GlAccounts";

            public const string GlBalanceImpact = "GlBalanceImpact";

            public const string GlBalanceImpact2 = "GlBalanceImpact2";

            public const string GlBalanceImpact2I = "GlBalanceImpact2I";

            public const string GlBalanceImpactI = "GlBalanceImpactI";

            public const string GlCancellation = "GlCancellation";

            public const string GlCompanyCode = "GlCompanyCode";

            public const string GlCurrency = "GlCurrency";

            public const string GLData = "GLData";

            public const string GlEntry = "GlEntry";

            public const string GlFileEntryCurrencyDoesntMatchToGlAccountCurrency = "GlFileEntryCurrencyDoesntMatchToGlAccountCurrency";

            public const string GlFileEntryLink2Rec = "GlFileEntryLink2Rec";

            public const string GlFileStatementLink2Rec = "GlFileStatementLink2Rec";

            public const string GlNumber = "GlNumber";

            public const string GlStatement = "GlStatement";

            public const string GlStatementOrigin = "GlStatementOrigin";

            public const string GlTp = "GlTp";

            public const string GLTypes = "GLTypes";

            public const string Group = "Group";

            public const string Grouping = "Grouping";

            public const string GroupingByCriteria = "GroupingByCriteria";

            public const string GroupingByCriteriaWithDateFunc = "GroupingByCriteriaWithDateFunc";

            public const string GroupingByCriteriaWithStrFunc = "GroupingByCriteriaWithStrFunc";

            public const string GroupingBySeveralCriteria = "GroupingBySeveralCriteria";

            public const string GroupingCriteriaByExact = "GroupingCriteriaByExact";

            public const string GroupingWithFuncCriteriaByExact = "GroupingWithFuncCriteriaByExact";

            public const string GroupingWithFuncCriteriaByExact1 = "GroupingWithFuncCriteriaByExact1";

            public const string GrpRecordCond = "GrpRecordCond";

            public const string HideEntries = "HideEntries";

            public const string Hour = "Hour";

            public const string Id = "Id";

            public const string ImportedEntry = "ImportedEntry";

            public const string ImportErrors = "ImportErrors";

            public const string InitialBalEntriesWithGreaterDateExistsMsg = "InitialBalEntriesWithGreaterDateExistsMsg";

            public const string IsAdvanced = "IsAdvanced";

            public const string IsCalculated = "IsCalculated";

            public const string IsCancellation = "IsCancellation";

            public const string IsCorrelated = "IsCorrelated";

            public const string IsDebit = "IsDebit";

            public const string IsDiscrepancyDebit = "IsDiscrepancyDebit";

            public const string IsEnt1 = "IsEnt1";

            public const string IsForArAndMr = "IsForArAndMr";

            public const string IsManual = "IsManual";

            public const string IsMetaRule = "IsMetaRule";

            public const string IsOptional = "IsOptional";

            public const string IsPercentage = "IsPercentage";

            public const string IsPredefined = "IsPredefined";

            public const string IsRecDirectionRedefined = "IsRecDirectionRedefined";

            public const string IsReconcilied = "IsReconcilied";

            public const string IsSimple = "IsSimple";

            public const string IsSimplifiedRule = "IsSimplifiedRule";

            public const string LastModifiedBy = "LastModifiedBy";

            public const string Left = "Left";

            public const string LeftGroupingType = "LeftGroupingType";

            public const string LeftMap = "LeftMap";

            public const string Level = "Level";

            public const string LinkedGlTypes = "LinkedGlTypes";

            public const string MainEntity = "MainEntity";

            public const string ManualReconciliation = "ManualReconciliation";

            public const string Microsecond = "Microsecond";

            public const string Millisecond = "Millisecond";

            public const string Minute = "Minute";

            public const string ModificationDateTime = "ModificationDateTime";

            public const string ModifiedBy = "ModifiedBy";

            public const string Module_Description = "Module_Description";

            public const string Module_Name = "Module_Name";

            public const string Month = "Month";

            public const string MoreThanOneCriteria = "MoreThanOneCriteria";

            public const string Msg = "Msg";

            public const string Name = "Name";

            public const string Nanosecond = "Nanosecond";

            public const string Nocomments = "Nocomments";

            public const string NoFuncRightsForCancelBankEntries = "NoFuncRightsForCancelBankEntries";

            public const string NoFuncRightsForCancelGLEntries = "NoFuncRightsForCancelGLEntries";

            public const string NoFuncRightsForFinishPreRecon = "NoFuncRightsForFinishPreRecon";

            public const string NoFuncRightsForPreCancelEntries = "NoFuncRightsForPreCancelEntries";

            public const string NoFuncRightsForPreReconEntries = "NoFuncRightsForPreReconEntries";

            public const string NoFuncRightsForReconEntries = "NoFuncRightsForReconEntries";

            public const string NoFuncRightsForUnrecon = "NoFuncRightsForUnrecon";

            public const string None = "None";

            public const string NonReconciled = "NonReconciled";

            public const string NoResultsErrorMessage = "NoResultsErrorMessage";

            public const string Notes = "Notes";

            public const string Num = "Num";

            public const string OneOptionalCriteria = "OneOptionalCriteria";

            public const string OnlyLastComment = "OnlyLastComment";

            public const string OperationRegistry = "OperationRegistry";

            public const string OptionalCriteria = "OptionalCriteria";

            public const string OrderBy = "OrderBy";

            public const string Origin = "Origin";

            public const string OtherCorrectionOrInitialExists = "OtherCorrectionOrInitialExists";

            public const string OtherCorrectionOrInitialExistsByDate = "OtherCorrectionOrInitialExistsByDate";

            public const string OutputFormat = "OutputFormat";

            public const string Parameters = "Parameters";

            public const string Params = "Params";

            public const string Period = "Period";

            public const string PreReconciliation = "PreReconciliation";

            public const string Prio = "Prio";

            public const string PrmType = "PrmType";

            public const string Process = "Process";

            public const string Processes = "Processes";

            public const string ProcessPms = "ProcessPms";

            public const string Property_Path = "Property_Path";

            public const string PropertyName = "PropertyName";

            public const string PropertyPath = "PropertyPath";

            public const string Quarter = "Quarter";

            public const string QuatationPlace = "QuatationPlace";

            public const string RcnBnkGl2Bnk = "RcnBnkGl2Bnk";

            public const string RcnBnkGl2Gl = "RcnBnkGl2Gl";

            public const string RcnBnkGl2Op = "RcnBnkGl2Op";

            public const string RcnBnkGlResult = "RcnBnkGlResult";

            public const string RcnByAccountEntriesSummaryRptFilter = "RcnByAccountEntriesSummaryRptFilter";

            public const string RcnByAccountRptFilter = "RcnByAccountRptFilter";

            public const string RcnByAccountSummaryRptFilter = "RcnByAccountSummaryRptFilter";

            public const string RcnByCompanySummaryRptFilter = "RcnByCompanySummaryRptFilter";

            public const string RcnEngineStat = "RcnEngineStat";

            public const string RcnEngineStat_Cncl1Results = "RcnEngineStat_Cncl1Results";

            public const string RcnEngineStat_Cncl2Results = "RcnEngineStat_Cncl2Results";

            public const string RcnEngineStat_CnclEnt1 = "RcnEngineStat_CnclEnt1";

            public const string RcnEngineStat_CnclEnt2 = "RcnEngineStat_CnclEnt2";

            public const string RcnEngineStat_IgnoredEnt1 = "RcnEngineStat_IgnoredEnt1";

            public const string RcnEngineStat_ImpEnt1 = "RcnEngineStat_ImpEnt1";

            public const string RcnEngineStat_ImpEnt2 = "RcnEngineStat_ImpEnt2";

            public const string RcnEngineStat_PreCncl1Results = "RcnEngineStat_PreCncl1Results";

            public const string RcnEngineStat_PreCncl2Results = "RcnEngineStat_PreCncl2Results";

            public const string RcnEngineStat_PreCnclEnt1 = "RcnEngineStat_PreCnclEnt1";

            public const string RcnEngineStat_PreCnclEnt2 = "RcnEngineStat_PreCnclEnt2";

            public const string RcnEngineStat_PreEnt1New = "RcnEngineStat_PreEnt1New";

            public const string RcnEngineStat_PreEnt2New = "RcnEngineStat_PreEnt2New";

            public const string RcnEngineStat_PreEnt2NewBal = "RcnEngineStat_PreEnt2NewBal";

            public const string RcnEngineStat_PreResults = "RcnEngineStat_PreResults";

            public const string RcnEngineStat_RecEnt1 = "RcnEngineStat_RecEnt1";

            public const string RcnEngineStat_RecEnt2 = "RcnEngineStat_RecEnt2";

            public const string RcnEngineStat_RecEnt2Bal = "RcnEngineStat_RecEnt2Bal";

            public const string RcnEngineStat_RejectEnt1 = "RcnEngineStat_RejectEnt1";

            public const string RcnEngineStat_RejectEnt2 = "RcnEngineStat_RejectEnt2";

            public const string RcnEngineStat_TimeSpent = "RcnEngineStat_TimeSpent";

            public const string RcnEngineStat_UpdEnt2 = "RcnEngineStat_UpdEnt2";

            public const string RcnProcess2Job = "RcnProcess2Job";

            public const string RcnProcess2Params = "RcnProcess2Params";

            public const string RcnProcess2Rule = "RcnProcess2Rule";

            public const string RcnProcessLog = "RcnProcessLog";

            public const string RcnReportOnDate = "RcnReportOnDate";

            public const string RcnReportOnDateFilter = "RcnReportOnDateFilter";

            public const string RcnReportOnDateStructure = "RcnReportOnDateStructure";

            public const string RcnResPeriod = "RcnResPeriod";

            public const string RcnResStats = "RcnResStats";

            public const string RcnResStatsFilter = "RcnResStatsFilter";

            public const string RcnResStatsStructure = "RcnResStatsStructure";

            public const string RcnResultFilter = "RcnResultFilter";

            public const string RcnRuleDependencyOperation_Equal = "RcnRuleDependencyOperation_Equal";

            public const string RcnRuleDependencyOperation_GreaterThan = "RcnRuleDependencyOperation_GreaterThan";

            public const string RcnRuleDependencyOperation_GreaterThanOrEqual = "RcnRuleDependencyOperation_GreaterThanOrEqual";

            public const string RcnRuleDependencyOperation_LessThan = "RcnRuleDependencyOperation_LessThan";

            public const string RcnRuleDependencyOperation_LessThanOrEqual = "RcnRuleDependencyOperation_LessThanOrEqual";

            public const string RcnRuleGroupingType_Exact = "RcnRuleGroupingType_Exact";

            public const string RcnRuleGroupingType_Group = "RcnRuleGroupingType_Group";

            public const string RcnRuleGroupingType_One = "RcnRuleGroupingType_One";

            public const string RcnRuleOpator_BETWEEN = "RcnRuleOpator_BETWEEN";

            public const string RcnRuleOpator_Equal = "RcnRuleOpator_Equal";

            public const string RcnRuleOpator_GreaterThan = "RcnRuleOpator_GreaterThan";

            public const string RcnRuleOpator_GreaterThanOrEqual = "RcnRuleOpator_GreaterThanOrEqual";

            public const string RcnRuleOpator_IN = "RcnRuleOpator_IN";

            public const string RcnRuleOpator_LessThan = "RcnRuleOpator_LessThan";

            public const string RcnRuleOpator_LessThanOrEqual = "RcnRuleOpator_LessThanOrEqual";

            public const string RcnRuleOpator_LIKE = "RcnRuleOpator_LIKE";

            public const string RcnRuleOpator_NotEqual = "RcnRuleOpator_NotEqual";

            public const string RcnSortCriteria_AmountField = "RcnSortCriteria_AmountField";

            public const string RcnSortCriteria_BtcGlCode = "RcnSortCriteria_BtcGlCode";

            public const string RcnSortCriteria_Cheque = "RcnSortCriteria_Cheque";

            public const string RcnSortCriteria_ReconciledOnReportDate = "RcnSortCriteria_ReconciledOnReportDate";

            public const string RcnStatsByDate = "RcnStatsByDate";

            public const string RcnStatsByDateFilter = "RcnStatsByDateFilter";

            public const string RcnStatsByDateStructure = "RcnStatsByDateStructure";

            public const string RcnStatsDateFilter_ModificationDate = "RcnStatsDateFilter_ModificationDate";

            public const string RcnStatsDateFilter_TrnDate = "RcnStatsDateFilter_TrnDate";

            public const string RcnVerifyBalRptFilter = "RcnVerifyBalRptFilter";

            public const string RecAccount = "RecAccount";

            public const string RecBank = "RecBank";

            public const string RecBranch = "RecBranch";

            public const string RecBTC = "RecBTC";

            public const string RecByAccountEntriesReportTitle = "RecByAccountEntriesReportTitle";

            public const string RecByAccountEntriesSumReportTitle = "RecByAccountEntriesSumReportTitle";

            public const string RecByAccountReportTitle = "RecByAccountReportTitle";

            public const string RecByAccountSumReportTitle = "RecByAccountSumReportTitle";

            public const string RecByAccReportTitle = "RecByAccReportTitle";

            public const string RecByAccSumReportTitle = "RecByAccSumReportTitle";

            public const string RecByCompanySumReportTitle = "RecByCompanySumReportTitle";

            public const string RecCompany = "RecCompany";

            public const string RecDirection = "RecDirection";

            public const string RecDirection_Opposit = "RecDirection_Opposit";

            public const string RecDirection_Same = "RecDirection_Same";

            public const string RecErrDiscrepancyNotAllowed = "RecErrDiscrepancyNotAllowed";

            public const string RecErrDiscrepancyNotZero = "RecErrDiscrepancyNotZero";

            public const string Reconciled = "Reconciled";

            public const string Reconciliation = "Reconciliation";

            public const string ReconciliationDate = "ReconciliationDate";

            public const string ReconciliationDateFormula = "ReconciliationDateFormula";

            public const string ReconciliationParam = "ReconciliationParam";

            public const string ReconciliationProcess = "ReconciliationProcess";

            public const string ReconciliationProcessParams = "ReconciliationProcessParams";

            public const string ReconciliationResultActivity = "ReconciliationResultActivity";

            public const string ReconciliationResultCreationDt = "ReconciliationResultCreationDt";

            public const string ReconciliationResultId = "ReconciliationResultId";

            public const string ReconciliationRights = "ReconciliationRights";

            public const string ReconciliationRule = "ReconciliationRule";

            public const string ReconNotes = "ReconNotes";

            public const string ReconProposition = "ReconProposition";

            public const string RecReporting = "RecReporting";

            public const string RecResults = "RecResults";

            public const string RecSummaryPortlet = "RecSummaryPortlet";

            public const string RecSummaryPortletFilter = "RecSummaryPortletFilter";

            public const string RecSummaryPortletStructure = "RecSummaryPortletStructure";

            public const string RecType = "RecType";

            public const string RecVerifyBalReportTitle = "RecVerifyBalReportTitle";

            public const string ReferenceCurrency = "ReferenceCurrency";

            public const string RemoveARJobResults = "RemoveARJobResults";

            public const string RemoveARJobsResults = "RemoveARJobsResults";

            public const string RemoveJobResults = "RemoveJobResults";

            public const string RemoveJobsResults = "RemoveJobsResults";

            public const string RemoveOperationResults = "RemoveOperationResults";

            public const string RemoveOperationsResults = "RemoveOperationsResults";

            public const string Report_Account = "Report_Account";

            public const string Report_Bank = "Report_Bank";

            public const string Report_BankBalanceOn = "Report_BankBalanceOn";

            public const string Report_BankCcy = "Report_BankCcy";

            public const string Report_BankCurrency = "Report_BankCurrency";

            public const string Report_BankEntries = "Report_BankEntries";

            public const string Report_BankEntryTotal = "Report_BankEntryTotal";

            public const string Report_BnkBalance = "Report_BnkBalance";

            public const string Report_BnkBalanceInGLCcy = "Report_BnkBalanceInGLCcy";

            public const string Report_Cheque = "Report_Cheque";

            public const string Report_Code = "Report_Code";

            public const string Report_Comments = "Report_Comments";

            public const string Report_Company = "Report_Company";

            public const string Report_Copyright = "Report_Copyright";

            public const string Report_Credit = "Report_Credit";

            public const string Report_Currency = "Report_Currency";

            public const string Report_Debit = "Report_Debit";

            public const string Report_Description = "Report_Description";

            public const string Report_EntryTotal = "Report_EntryTotal";

            public const string Report_GL = "Report_GL";

            public const string Report_GLAccount = "Report_GLAccount";

            public const string Report_GLAccounts = "Report_GLAccounts";

            public const string Report_GLBalance = "Report_GLBalance";

            public const string Report_GLBalanceOn = "Report_GLBalanceOn";

            public const string Report_GLCcy = "Report_GLCcy";

            public const string Report_GLEntries = "Report_GLEntries";

            public const string Report_GLEntryTotal = "Report_GLEntryTotal";

            public const string Report_R = "Report_R";

            public const string Report_SubtotalByCode = "Report_SubtotalByCode";

            public const string Report_SubtotalByTrxGlDate = "Report_SubtotalByTrxGlDate";

            public const string Report_SubtotalByValDate = "Report_SubtotalByValDate";

            public const string Report_TheoreticalBankBalance = "Report_TheoreticalBankBalance";

            public const string Report_TheoreticalGlBalance = "Report_TheoreticalGlBalance";

            public const string Report_Total = "Report_Total";

            public const string Report_TrxGlDate = "Report_TrxGlDate";

            public const string Report_ValueDate = "Report_ValueDate";

            public const string Report_VerifyBalanceTitle = "Report_VerifyBalanceTitle";

            public const string ReportBalanceVerification = "ReportBalanceVerification";

            public const string ReportBy = "ReportBy";

            public const string ReportByAccount = "ReportByAccount";

            public const string ReportByAccountEntriesSummary = "ReportByAccountEntriesSummary";

            public const string ReportByAccountSummary = "ReportByAccountSummary";

            public const string ReportByCompanySummary = "ReportByCompanySummary";

            public const string ReportCurrency = "ReportCurrency";

            public const string ReportDate = "ReportDate";

            public const string ResNum = "ResNum";

            public const string ResRcnDateValidationMsg = "ResRcnDateValidationMsg";

            public const string ResTp = "ResTp";

            public const string Result = "Result";

            public const string Results = "Results";

            public const string Right = "Right";

            public const string RightGroupingType = "RightGroupingType";

            public const string RightMap = "RightMap";

            public const string RoleDescr_ImportAdmin = "RoleDescr_ImportAdmin";

            public const string RoleDescr_ImportView = "RoleDescr_ImportView";

            public const string RoleDescr_ManageEntryAdmin = "RoleDescr_ManageEntryAdmin";

            public const string RoleDescr_ManageEntryView = "RoleDescr_ManageEntryView";

            public const string RoleDescr_ReconAdmin = "RoleDescr_ReconAdmin";

            public const string RoleDescr_ReconSetupAdmin = "RoleDescr_ReconSetupAdmin";

            public const string RoleDescr_ReconSetupView = "RoleDescr_ReconSetupView";

            public const string RoleDescr_ReconView = "RoleDescr_ReconView";

            public const string RoleDescr_RecReportsAdmin = "RoleDescr_RecReportsAdmin";

            public const string RoleDescr_RecReportsView = "RoleDescr_RecReportsView";

            public const string Round = "Round";

            public const string Rule = "Rule";

            public const string Rules = "Rules";

            public const string RuleType = "RuleType";

            public const string Run = "Run";

            public const string RunDate = "RunDate";

            public const string RunID = "RunID";

            public const string RunRcnProcess = "RunRcnProcess";

            public const string RunRcnProcesses = "RunRcnProcesses";

            public const string RunRecRcnProcess = "RunRecRcnProcess";

            public const string RunRecRcnProcesses = "RunRecRcnProcesses";

            public const string RunStartDateTime = "RunStartDateTime";

            public const string Script = "Script";

            public const string Second = "Second";

            public const string SettingCreditSymbolHint = "SettingCreditSymbolHint";

            public const string SettingDebitSymbolHint = "SettingDebitSymbolHint";

            public const string SettingsAllowInitialBalanceEnrterOlderThenEntries = "SettingsAllowInitialBalanceEnrterOlderThenEntries";

            public const string SettingsCanBeChangedBeforeRecResults = "SettingsCanBeChangedBeforeRecResults";

            public const string SettingsNodeDirections = "SettingsNodeDirections";

            public const string SettingsNodeDirectionsCanBeRedefined = "SettingsNodeDirectionsCanBeRedefined";

            public const string SettingsNodeDirectionsCanBeRedefinedHint = "SettingsNodeDirectionsCanBeRedefinedHint";

            public const string SettingsNodeDirectionsHint = "SettingsNodeDirectionsHint";

            public const string SettingsRecEngine = "SettingsRecEngine";

            public const string SortingCriterias = "SortingCriterias";

            public const string SortingField = "SortingField";

            public const string Sortings = "Sortings";

            public const string SortingType = "SortingType";

            public const string State = "State";

            public const string StatementOrigin_Balancing = "StatementOrigin_Balancing";

            public const string StatementOrigin_Imported = "StatementOrigin_Imported";

            public const string StatementOrigin_ImportedEdtAmount = "StatementOrigin_ImportedEdtAmount";

            public const string StatementOrigin_ImportedEdtMisc = "StatementOrigin_ImportedEdtMisc";

            public const string StatementOrigin_InitialOrCorrection = "StatementOrigin_InitialOrCorrection";

            public const string StatementOrigin_ManualCreated = "StatementOrigin_ManualCreated";

            public const string StatementRelation = "StatementRelation";

            public const string StatementTp = "StatementTp";

            public const string Status = "Status";

            public const string StmntCreationDateTime = "StmntCreationDateTime";

            public const string Substring = "Substring";

            public const string SubtotalBy = "SubtotalBy";

            public const string SubTotalField = "SubTotalField";

            public const string Sum1 = "Sum1";

            public const string Sum2 = "Sum2";

            public const string TheoreticalCreditBalance = "TheoreticalCreditBalance";

            public const string TheoreticalDebitBalance = "TheoreticalDebitBalance";

            public const string Trim = "Trim";

            public const string TrnAmount = "TrnAmount";

            public const string TrnAmountAccordingDirection = "TrnAmountAccordingDirection";

            public const string TrnCurrency = "TrnCurrency";

            public const string TrnDate = "TrnDate";

            public const string Trx_GlDate = "Trx_GlDate";

            public const string TwoRulesWithFirstRuleFirstMatch = "TwoRulesWithFirstRuleFirstMatch";

            public const string TwoRulesWithMainFirstMatch = "TwoRulesWithMainFirstMatch";

            public const string TwoRulesWithOneCancel = "TwoRulesWithOneCancel";

            public const string TwoRulesWithPriority = "TwoRulesWithPriority";

            public const string UdfDateFInCriteria = "UdfDateFInCriteria";

            public const string UdfDateInCriteria = "UdfDateInCriteria";

            public const string UDFDateInGrouping = "UDFDateInGrouping";

            public const string UDFDateWithFuncInGrouping = "UDFDateWithFuncInGrouping";

            public const string UdfStrFInCriteria = "UdfStrFInCriteria";

            public const string UdfStrInCriteria = "UdfStrInCriteria";

            public const string UDFStrInGrouping = "UDFStrInGrouping";

            public const string UDFStrWithFuncInGrouping = "UDFStrWithFuncInGrouping";

            public const string Unreconcilation = "Unreconcilation";

            public const string UseSmartGrouping = "UseSmartGrouping";

            public const string Val_CorrespondenceMinOneAtBothSide = "Val_CorrespondenceMinOneAtBothSide";

            public const string Val_CorrespondenceOnlyOneAtBothSides = "Val_CorrespondenceOnlyOneAtBothSides";

            public const string Val_CorrespondenceWithConditionExists = "Val_CorrespondenceWithConditionExists";

            public const string Val_CurShouldBeDefined = "Val_CurShouldBeDefined";

            public const string Val_DiscrShouldBeGreaterThan0 = "Val_DiscrShouldBeGreaterThan0";

            public const string Val_NotFoundCorrespRule = "Val_NotFoundCorrespRule";

            public const string ValidationAllStatementsMustHaveSameAccount = "ValidationAllStatementsMustHaveSameAccount";

            public const string ValidationErrAccNotFilled = "ValidationErrAccNotFilled";

            public const string ValidationErrAmountNegative = "ValidationErrAmountNegative";

            public const string ValidationErrAmountZero = "ValidationErrAmountZero";

            public const string ValidationErrAnyStatement = "ValidationErrAnyStatement";

            public const string ValidationErrCompanyNotInRec = "ValidationErrCompanyNotInRec";

            public const string ValidationErrDeleteCanceledSt = "ValidationErrDeleteCanceledSt";

            public const string ValidationErrDeleteNoneBalanceSt = "ValidationErrDeleteNoneBalanceSt";

            public const string ValidationErrDeleteReconciledSt = "ValidationErrDeleteReconciledSt";

            public const string ValidationErrEditBalanceSt = "ValidationErrEditBalanceSt";

            public const string ValidationErrMultipleAccFilled = "ValidationErrMultipleAccFilled";

            public const string ValidationErrNullCurrency = "ValidationErrNullCurrency";

            public const string ValidationErrParamsNotFilled = "ValidationErrParamsNotFilled";

            public const string ValidationErrPreCanceled = "ValidationErrPreCanceled";

            public const string ValidationErrPreReconciled = "ValidationErrPreReconciled";

            public const string ValidationErrSomeReconciledOrCanceled = "ValidationErrSomeReconciledOrCanceled";

            public const string ValidationErrSortingCriteria = "ValidationErrSortingCriteria";

            public const string ValidationErrStatementOfOneType = "ValidationErrStatementOfOneType";

            public const string ValidationErrUpdateReconciledSt = "ValidationErrUpdateReconciledSt";

            public const string ValueDate = "ValueDate";

            public const string VoucherNB = "VoucherNB";

            public const string Week = "Week";

            public const string Weekday = "Weekday";

            public const string Year = "Year";

            public static string GetString(string key) {
                if ((LocalizationHelper.DisplayLocalizationConst() == 0)) {
                    return resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo);
                }
                else {
                    return ("l:" + key);
                }
            }

            public static string GetString(string key, object[] args) {
                if ((LocalizationHelper.DisplayLocalizationConst() != 0)) {
                    return ("l:" + key);
                }
                else {
                    string keyData = resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo);
                    return string.Format(keyData, args);
                }
            }

            public static ResourceManager resourceManager = new ResourceManager("BRADEREX.Reconciliation.BL.SR.srt", typeof(SR).Assembly);
        }
    }
}
