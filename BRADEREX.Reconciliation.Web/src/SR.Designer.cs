namespace BRADEREX.Reconciliation.Web {
    /// <summary>
    ///   Provides access to localized static string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR {
        
        internal SR() {
        }
        public static string AccountRequired {
            get {
                return Keys_SR.GetString("AccountRequired");
            }
        }
        
        public static string Accounts2RecPopup {
            get {
                return Keys_SR.GetString("Accounts2RecPopup");
            }
        }
        
        public static string AdditionalInfo {
            get {
                return Keys_SR.GetString("AdditionalInfo");
            }
        }
        
        public static string AddToPreReconcileAction {
            get {
                return Keys_SR.GetString("AddToPreReconcileAction");
            }
        }
        
        public static string AddToSelectionAction {
            get {
                return Keys_SR.GetString("AddToSelectionAction");
            }
        }
        
        public static string AlreadyCancelled {
            get {
                return Keys_SR.GetString("AlreadyCancelled");
            }
        }
        
        public static string AlreadyReconciled {
            get {
                return Keys_SR.GetString("AlreadyReconciled");
            }
        }
        
        public static string AnalyzePrereconciled {
            get {
                return Keys_SR.GetString("AnalyzePrereconciled");
            }
        }
        
        public static string AreaName {
            get {
                return Keys_SR.GetString("AreaName");
            }
        }
        
        public static string AutoReconcilation {
            get {
                return Keys_SR.GetString("AutoReconcilation");
            }
        }
        
        public static string AutoReconciledCount {
            get {
                return Keys_SR.GetString("AutoReconciledCount");
            }
        }
        
        public static string Balance {
            get {
                return Keys_SR.GetString("Balance");
            }
        }
        
        public static string BalanceAnalysisBnk {
            get {
                return Keys_SR.GetString("BalanceAnalysisBnk");
            }
        }
        
        public static string BalanceAnalysisGl {
            get {
                return Keys_SR.GetString("BalanceAnalysisGl");
            }
        }
        
        public static string BalanceByDateBnk {
            get {
                return Keys_SR.GetString("BalanceByDateBnk");
            }
        }
        
        public static string BalanceByDateGl {
            get {
                return Keys_SR.GetString("BalanceByDateGl");
            }
        }
        
        public static string BalanceDate {
            get {
                return Keys_SR.GetString("BalanceDate");
            }
        }
        
        public static string BalanceRecordsBank {
            get {
                return Keys_SR.GetString("BalanceRecordsBank");
            }
        }
        
        public static string BalanceRecordsGl {
            get {
                return Keys_SR.GetString("BalanceRecordsGl");
            }
        }
        
        public static string BalNotInitialized {
            get {
                return Keys_SR.GetString("BalNotInitialized");
            }
        }
        
        public static string BankFileDetails {
            get {
                return Keys_SR.GetString("BankFileDetails");
            }
        }
        
        public static string BankPreReconciledEntries {
            get {
                return Keys_SR.GetString("BankPreReconciledEntries");
            }
        }
        
        public static string BankReconciledEntries {
            get {
                return Keys_SR.GetString("BankReconciledEntries");
            }
        }
        
        public static string BankStatementsImportedGlobally {
            get {
                return Keys_SR.GetString("BankStatementsImportedGlobally");
            }
        }
        
        public static string BankStatementsImportedToday {
            get {
                return Keys_SR.GetString("BankStatementsImportedToday");
            }
        }
        
        public static string BankStatementsImportedTodayByBank {
            get {
                return Keys_SR.GetString("BankStatementsImportedTodayByBank");
            }
        }
        
        public static string BankStatementsNumber {
            get {
                return Keys_SR.GetString("BankStatementsNumber");
            }
        }
        
        public static string BankTB {
            get {
                return Keys_SR.GetString("BankTB");
            }
        }
        
        public static string BnkFileEntryLink2RecVm {
            get {
                return Keys_SR.GetString("BnkFileEntryLink2RecVm");
            }
        }
        
        public static string BnkFileStatementLink2RecVm {
            get {
                return Keys_SR.GetString("BnkFileStatementLink2RecVm");
            }
        }
        
        public static string BnkGLBaseStatement_RcnStateFromEntry_Hint {
            get {
                return Keys_SR.GetString("BnkGLBaseStatement_RcnStateFromEntry_Hint");
            }
        }
        
        public static string BnkGLBaseStatement_ResTp_Hint {
            get {
                return Keys_SR.GetString("BnkGLBaseStatement_ResTp_Hint");
            }
        }
        
        public static string BnkGlResultType {
            get {
                return Keys_SR.GetString("BnkGlResultType");
            }
        }
        
        public static string BnkGlStatement {
            get {
                return Keys_SR.GetString("BnkGlStatement");
            }
        }
        
        public static string BnkGlTrnDate {
            get {
                return Keys_SR.GetString("BnkGlTrnDate");
            }
        }
        
        public static string BnkProposal {
            get {
                return Keys_SR.GetString("BnkProposal");
            }
        }
        
        public static string BnkProposalWithDescr {
            get {
                return Keys_SR.GetString("BnkProposalWithDescr");
            }
        }
        
        public static string BnkStatements {
            get {
                return Keys_SR.GetString("BnkStatements");
            }
        }
        
        public static string BnkStatements1 {
            get {
                return Keys_SR.GetString("BnkStatements1");
            }
        }
        
        public static string BnkStatements2 {
            get {
                return Keys_SR.GetString("BnkStatements2");
            }
        }
        
        public static string BsdReportIndexModel {
            get {
                return Keys_SR.GetString("BsdReportIndexModel");
            }
        }
        
        public static string ByBank {
            get {
                return Keys_SR.GetString("ByBank");
            }
        }
        
        public static string ByCompany {
            get {
                return Keys_SR.GetString("ByCompany");
            }
        }
        
        public static string CancelAction {
            get {
                return Keys_SR.GetString("CancelAction");
            }
        }
        
        public static string Cancelled {
            get {
                return Keys_SR.GetString("Cancelled");
            }
        }
        
        public static string CancellProposal {
            get {
                return SR.Keys_SR.GetString("CancellProposal");
            }
        }
        
        public static string CancelStatements {
            get {
                return SR.Keys_SR.GetString("CancelStatements");
            }
        }
        
        public static string CannotReconcile {
            get {
                return SR.Keys_SR.GetString("CannotReconcile");
            }
        }
        
        public static string ChooseRcnRuleTypeToCreate {
            get {
                return SR.Keys_SR.GetString("ChooseRcnRuleTypeToCreate");
            }
        }
        
        public static string ConditionTab {
            get {
                return SR.Keys_SR.GetString("ConditionTab");
            }
        }
        
        public static string CountervalueAmount {
            get {
                return SR.Keys_SR.GetString("CountervalueAmount");
            }
        }
        
        public static string CreateBankCancellation {
            get {
                return SR.Keys_SR.GetString("CreateBankCancellation");
            }
        }
        
        public static string CreateCancellation {
            get {
                return SR.Keys_SR.GetString("CreateCancellation");
            }
        }
        
        public static string CreateGlCancellation {
            get {
                return SR.Keys_SR.GetString("CreateGlCancellation");
            }
        }
        
        public static string CreateReconciliation {
            get {
                return SR.Keys_SR.GetString("CreateReconciliation");
            }
        }
        
        public static string CRemainingCount2ARCount {
            get {
                return SR.Keys_SR.GetString("CRemainingCount2ARCount");
            }
        }
        
        public static string CRemainingCount2MRCount {
            get {
                return SR.Keys_SR.GetString("CRemainingCount2MRCount");
            }
        }
        
        public static string Criteria {
            get {
                return SR.Keys_SR.GetString("Criteria");
            }
        }
        
        public static string CriteriaDependencies {
            get {
                return SR.Keys_SR.GetString("CriteriaDependencies");
            }
        }
        
        public static string CriteriaDependency {
            get {
                return SR.Keys_SR.GetString("CriteriaDependency");
            }
        }
        
        public static string CriteriaDependencyAlredyExists {
            get {
                return SR.Keys_SR.GetString("CriteriaDependencyAlredyExists");
            }
        }
        
        public static string CriteriaNameIsRequired {
            get {
                return SR.Keys_SR.GetString("CriteriaNameIsRequired");
            }
        }
        
        public static string CriteriaNameIsUnique {
            get {
                return SR.Keys_SR.GetString("CriteriaNameIsUnique");
            }
        }
        
        public static string CriteriaNameRegularExpression {
            get {
                return SR.Keys_SR.GetString("CriteriaNameRegularExpression");
            }
        }
        
        public static string Criterion {
            get {
                return SR.Keys_SR.GetString("Criterion");
            }
        }
        
        public static string CurrentBalance {
            get {
                return SR.Keys_SR.GetString("CurrentBalance");
            }
        }
        
        public static string CurrentBalanceInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("CurrentBalanceInSingleCurrency");
            }
        }
        
        public static string CurrentByBank {
            get {
                return SR.Keys_SR.GetString("CurrentByBank");
            }
        }
        
        public static string CurrentByCompany {
            get {
                return SR.Keys_SR.GetString("CurrentByCompany");
            }
        }
        
        public static string DateStep {
            get {
                return SR.Keys_SR.GetString("DateStep");
            }
        }
        
        public static string Discrepancy {
            get {
                return SR.Keys_SR.GetString("Discrepancy");
            }
        }
        
        public static string EntityCode {
            get {
                return SR.Keys_SR.GetString("EntityCode");
            }
        }
        
        public static string Entries2ARCount {
            get {
                return SR.Keys_SR.GetString("Entries2ARCount");
            }
        }
        
        public static string Entries2MRCount {
            get {
                return SR.Keys_SR.GetString("Entries2MRCount");
            }
        }
        
        public static string EntriesByStatus {
            get {
                return SR.Keys_SR.GetString("EntriesByStatus");
            }
        }
        
        public static string EntriesCount {
            get {
                return SR.Keys_SR.GetString("EntriesCount");
            }
        }
        
        public static string EntriesOnStartCount {
            get {
                return SR.Keys_SR.GetString("EntriesOnStartCount");
            }
        }
        
        public static string EntriesToSearch {
            get {
                return SR.Keys_SR.GetString("EntriesToSearch");
            }
        }
        
        public static string EntrySearch {
            get {
                return SR.Keys_SR.GetString("EntrySearch");
            }
        }
        
        public static string EntrySearchStatement {
            get {
                return SR.Keys_SR.GetString("EntrySearchStatement");
            }
        }
        
        public static string EsDefView {
            get {
                return SR.Keys_SR.GetString("EsDefView");
            }
        }
        
        public static string Explicit {
            get {
                return SR.Keys_SR.GetString("Explicit");
            }
        }
        
        public static string ExportAllExcel {
            get {
                return SR.Keys_SR.GetString("ExportAllExcel");
            }
        }
        
        public static string Field {
            get {
                return SR.Keys_SR.GetString("Field");
            }
        }
        
        public static string Filter {
            get {
                return SR.Keys_SR.GetString("Filter");
            }
        }
        
        public static string FilterRightHandValue {
            get {
                return SR.Keys_SR.GetString("FilterRightHandValue");
            }
        }
        
        public static string FilterRightHandValueIsMandatory {
            get {
                return SR.Keys_SR.GetString("FilterRightHandValueIsMandatory");
            }
        }
        
        public static string Filters {
            get {
                return SR.Keys_SR.GetString("Filters");
            }
        }
        
        public static string FirstMatchReconciled {
            get {
                return SR.Keys_SR.GetString("FirstMatchReconciled");
            }
        }
        
        public static string Fixed {
            get {
                return SR.Keys_SR.GetString("Fixed");
            }
        }
        
        public static string FriendlyPeriodName {
            get {
                return SR.Keys_SR.GetString("FriendlyPeriodName");
            }
        }
        
        public static string Function {
            get {
                return SR.Keys_SR.GetString("Function");
            }
        }
        
        public static string GeneralTab {
            get {
                return SR.Keys_SR.GetString("GeneralTab");
            }
        }
        
        public static string GetGridExcel {
            get {
                return SR.Keys_SR.GetString("GetGridExcel");
            }
        }
        
        public static string GL_AutoReconciledCount {
            get {
                return SR.Keys_SR.GetString("GL_AutoReconciledCount");
            }
        }
        
        public static string GL_CRemainingCount2ARCount {
            get {
                return SR.Keys_SR.GetString("GL_CRemainingCount2ARCount");
            }
        }
        
        public static string GL_CRemainingCount2MRCount {
            get {
                return SR.Keys_SR.GetString("GL_CRemainingCount2MRCount");
            }
        }
        
        public static string GL_Entries2ARCount {
            get {
                return SR.Keys_SR.GetString("GL_Entries2ARCount");
            }
        }
        
        public static string GL_Entries2MRCount {
            get {
                return SR.Keys_SR.GetString("GL_Entries2MRCount");
            }
        }
        
        public static string GL_EntriesCount {
            get {
                return SR.Keys_SR.GetString("GL_EntriesCount");
            }
        }
        
        public static string GL_EntriesOnStartCount {
            get {
                return SR.Keys_SR.GetString("GL_EntriesOnStartCount");
            }
        }
        
        public static string GL_ImportedCount {
            get {
                return SR.Keys_SR.GetString("GL_ImportedCount");
            }
        }
        
        public static string GL_ManualReconciledCount {
            get {
                return SR.Keys_SR.GetString("GL_ManualReconciledCount");
            }
        }
        
        public static string GL_MCRemainingCount2AR_MR {
            get {
                return SR.Keys_SR.GetString("GL_MCRemainingCount2AR_MR");
            }
        }
        
        public static string GL_NonReconciledCount {
            get {
                return SR.Keys_SR.GetString("GL_NonReconciledCount");
            }
        }
        
        public static string GL_NonReconciledCountWithBtn {
            get {
                return SR.Keys_SR.GetString("GL_NonReconciledCountWithBtn");
            }
        }
        
        public static string GL_NotRecOnStartCount {
            get {
                return SR.Keys_SR.GetString("GL_NotRecOnStartCount");
            }
        }
        
        public static string GL_ProposalsCount {
            get {
                return SR.Keys_SR.GetString("GL_ProposalsCount");
            }
        }
        
        public static string GL_Reconciled_AR_MR {
            get {
                return SR.Keys_SR.GetString("GL_Reconciled_AR_MR");
            }
        }
        
        public static string GL_Reconciled_AR_MR_MultipleInfo {
            get {
                return SR.Keys_SR.GetString("GL_Reconciled_AR_MR_MultipleInfo");
            }
        }
        
        public static string GL_RecOnStartCount {
            get {
                return SR.Keys_SR.GetString("GL_RecOnStartCount");
            }
        }
        
        public static string GL_RecToRemaining {
            get {
                return SR.Keys_SR.GetString("GL_RecToRemaining");
            }
        }
        
        public static string GL_Remaining {
            get {
                return SR.Keys_SR.GetString("GL_Remaining");
            }
        }
        
        public static string GLAccount {
            get {
                return SR.Keys_SR.GetString("GLAccount");
            }
        }
        
        public static string GlAccounts {
            get {
                return SR.Keys_SR.GetString("GlAccounts");
            }
        }
        
        public static string GlBnkTrnDate {
            get {
                return SR.Keys_SR.GetString("GlBnkTrnDate");
            }
        }
        
        public static string GLCurrentBalance {
            get {
                return SR.Keys_SR.GetString("GLCurrentBalance");
            }
        }
        
        public static string GLCurrentBalanceInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("GLCurrentBalanceInSingleCurrency");
            }
        }
        
        public static string GlFileEntryLink2RecVm {
            get {
                return SR.Keys_SR.GetString("GlFileEntryLink2RecVm");
            }
        }
        
        public static string GlFileStatementLink2RecVm {
            get {
                return SR.Keys_SR.GetString("GlFileStatementLink2RecVm");
            }
        }
        
        public static string GLPreReconciledEntries {
            get {
                return SR.Keys_SR.GetString("GLPreReconciledEntries");
            }
        }
        
        public static string GlProposal {
            get {
                return SR.Keys_SR.GetString("GlProposal");
            }
        }
        
        public static string GlProposalWithDescr {
            get {
                return SR.Keys_SR.GetString("GlProposalWithDescr");
            }
        }
        
        public static string GLReconciledEntries {
            get {
                return SR.Keys_SR.GetString("GLReconciledEntries");
            }
        }
        
        public static string GlStatement {
            get {
                return SR.Keys_SR.GetString("GlStatement");
            }
        }
        
        public static string GlStatements {
            get {
                return SR.Keys_SR.GetString("GlStatements");
            }
        }
        
        public static string GlStatements1 {
            get {
                return SR.Keys_SR.GetString("GlStatements1");
            }
        }
        
        public static string GlStatements2 {
            get {
                return SR.Keys_SR.GetString("GlStatements2");
            }
        }
        
        public static string GlStatementsNumber {
            get {
                return SR.Keys_SR.GetString("GlStatementsNumber");
            }
        }
        
        public static string GLTB {
            get {
                return SR.Keys_SR.GetString("GLTB");
            }
        }
        
        public static string GLTheoreticalBalance {
            get {
                return SR.Keys_SR.GetString("GLTheoreticalBalance");
            }
        }
        
        public static string GLTheoreticalBalanceInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("GLTheoreticalBalanceInSingleCurrency");
            }
        }
        
        public static string GoToMr {
            get {
                return SR.Keys_SR.GetString("GoToMr");
            }
        }
        
        public static string HidePreReconciled {
            get {
                return SR.Keys_SR.GetString("HidePreReconciled");
            }
        }
        
        public static string HideSelected {
            get {
                return SR.Keys_SR.GetString("HideSelected");
            }
        }
        
        public static string Import {
            get {
                return SR.Keys_SR.GetString("Import");
            }
        }
        
        public static string ImportBankFileEntry {
            get {
                return SR.Keys_SR.GetString("ImportBankFileEntry");
            }
        }
        
        public static string ImportedCount {
            get {
                return SR.Keys_SR.GetString("ImportedCount");
            }
        }
        
        public static string ImportGlFileEntry {
            get {
                return SR.Keys_SR.GetString("ImportGlFileEntry");
            }
        }
        
        public static string IsEmptyStringsEqual {
            get {
                return SR.Keys_SR.GetString("IsEmptyStringsEqual");
            }
        }
        
        public static string IsFirstMatchWin {
            get {
                return SR.Keys_SR.GetString("IsFirstMatchWin");
            }
        }
        
        public static string IsLowPrioNoConflictWin {
            get {
                return SR.Keys_SR.GetString("IsLowPrioNoConflictWin");
            }
        }
        
        public static string IsOptional {
            get {
                return SR.Keys_SR.GetString("IsOptional");
            }
        }
        
        public static string LeftCriterion {
            get {
                return SR.Keys_SR.GetString("LeftCriterion");
            }
        }
        
        public static string LimitTab {
            get {
                return SR.Keys_SR.GetString("LimitTab");
            }
        }
        
        public static string Main {
            get {
                return SR.Keys_SR.GetString("Main");
            }
        }
        
        public static string ManRecStatement {
            get {
                return SR.Keys_SR.GetString("ManRecStatement");
            }
        }
        
        public static string Manual {
            get {
                return SR.Keys_SR.GetString("Manual");
            }
        }
        
        public static string ManualCancelDialog {
            get {
                return SR.Keys_SR.GetString("ManualCancelDialog");
            }
        }
        
        public static string ManualCancelResMsg {
            get {
                return SR.Keys_SR.GetString("ManualCancelResMsg");
            }
        }
        
        public static string ManualPreCancelDialog {
            get {
                return SR.Keys_SR.GetString("ManualPreCancelDialog");
            }
        }
        
        public static string ManualPreCancelResMsg {
            get {
                return SR.Keys_SR.GetString("ManualPreCancelResMsg");
            }
        }
        
        public static string ManualPreRcnDialog {
            get {
                return SR.Keys_SR.GetString("ManualPreRcnDialog");
            }
        }
        
        public static string ManualPreRcnResMsg {
            get {
                return SR.Keys_SR.GetString("ManualPreRcnResMsg");
            }
        }
        
        public static string ManualRcn {
            get {
                return SR.Keys_SR.GetString("ManualRcn");
            }
        }
        
        public static string ManualRcnActionDialog {
            get {
                return SR.Keys_SR.GetString("ManualRcnActionDialog");
            }
        }
        
        public static string ManualRcnDialog {
            get {
                return SR.Keys_SR.GetString("ManualRcnDialog");
            }
        }
        
        public static string ManualRcnNewPreRcnDialog {
            get {
                return SR.Keys_SR.GetString("ManualRcnNewPreRcnDialog");
            }
        }
        
        public static string ManualRcnRcnErrMsg {
            get {
                return SR.Keys_SR.GetString("ManualRcnRcnErrMsg");
            }
        }
        
        public static string ManualRcnResMsg {
            get {
                return SR.Keys_SR.GetString("ManualRcnResMsg");
            }
        }
        
        public static string ManualReconciledCount {
            get {
                return SR.Keys_SR.GetString("ManualReconciledCount");
            }
        }
        
        public static string ManualUnRcnDialog {
            get {
                return SR.Keys_SR.GetString("ManualUnRcnDialog");
            }
        }
        
        public static string ManualUnRcnErrMsg {
            get {
                return SR.Keys_SR.GetString("ManualUnRcnErrMsg");
            }
        }
        
        public static string ManualUnRcnResMsg {
            get {
                return SR.Keys_SR.GetString("ManualUnRcnResMsg");
            }
        }
        
        public static string MCRemainingCount2AR_MR {
            get {
                return SR.Keys_SR.GetString("MCRemainingCount2AR_MR");
            }
        }
        
        public static string MrDefView {
            get {
                return SR.Keys_SR.GetString("MrDefView");
            }
        }
        
        public static string Name {
            get {
                return SR.Keys_SR.GetString("Name");
            }
        }
        
        public static string NonDeletableCriteriaUsedInCriteriaDependency {
            get {
                return SR.Keys_SR.GetString("NonDeletableCriteriaUsedInCriteriaDependency");
            }
        }
        
        public static string NonInsertableCriteriaDependencies {
            get {
                return SR.Keys_SR.GetString("NonInsertableCriteriaDependencies");
            }
        }
        
        public static string NonReconciledBalance {
            get {
                return SR.Keys_SR.GetString("NonReconciledBalance");
            }
        }
        
        public static string NonReconciledBalanceInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("NonReconciledBalanceInSingleCurrency");
            }
        }
        
        public static string NonReconciledCount {
            get {
                return SR.Keys_SR.GetString("NonReconciledCount");
            }
        }
        
        public static string NonReconciledCountWithBtn {
            get {
                return SR.Keys_SR.GetString("NonReconciledCountWithBtn");
            }
        }
        
        public static string NotReconciled {
            get {
                return SR.Keys_SR.GetString("NotReconciled");
            }
        }
        
        public static string NotRecOnStartCount {
            get {
                return SR.Keys_SR.GetString("NotRecOnStartCount");
            }
        }
        
        public static string NRecordsSelected {
            get {
                return SR.Keys_SR.GetString("NRecordsSelected");
            }
        }
        
        public static string OnlyLastComment {
            get {
                return SR.Keys_SR.GetString("OnlyLastComment");
            }
        }
        
        public static string Order {
            get {
                return SR.Keys_SR.GetString("Order");
            }
        }
        
        public static string OrderBy {
            get {
                return SR.Keys_SR.GetString("OrderBy");
            }
        }
        
        public static string Others {
            get {
                return SR.Keys_SR.GetString("Others");
            }
        }
        
        public static string Paramaters {
            get {
                return SR.Keys_SR.GetString("Paramaters");
            }
        }
        
        public static string Parameters {
            get {
                return SR.Keys_SR.GetString("Parameters");
            }
        }
        
        public static string Perc_AR {
            get {
                return SR.Keys_SR.GetString("Perc_AR");
            }
        }
        
        public static string Perc_MR {
            get {
                return SR.Keys_SR.GetString("Perc_MR");
            }
        }
        
        public static string Perc_Oper_AR {
            get {
                return SR.Keys_SR.GetString("Perc_Oper_AR");
            }
        }
        
        public static string Perc_Oper_MR {
            get {
                return SR.Keys_SR.GetString("Perc_Oper_MR");
            }
        }
        
        public static string Perc_Oper_Rec {
            get {
                return SR.Keys_SR.GetString("Perc_Oper_Rec");
            }
        }
        
        public static string Perc_Rec {
            get {
                return SR.Keys_SR.GetString("Perc_Rec");
            }
        }
        
        public static string PreCancellation {
            get {
                return SR.Keys_SR.GetString("PreCancellation");
            }
        }
        
        public static string PredefView_LinkedGlTypes {
            get {
                return SR.Keys_SR.GetString("PredefView_LinkedGlTypes");
            }
        }
        
        public static string PreReconcile {
            get {
                return SR.Keys_SR.GetString("PreReconcile");
            }
        }
        
        public static string PreReconcileAction {
            get {
                return SR.Keys_SR.GetString("PreReconcileAction");
            }
        }
        
        public static string PreReconciled {
            get {
                return SR.Keys_SR.GetString("PreReconciled");
            }
        }
        
        public static string Prio {
            get {
                return SR.Keys_SR.GetString("Prio");
            }
        }
        
        public static string ProcessesO {
            get {
                return SR.Keys_SR.GetString("ProcessesO");
            }
        }
        
        public static string PropertyPath {
            get {
                return SR.Keys_SR.GetString("PropertyPath");
            }
        }
        
        public static string ProposalsCount {
            get {
                return SR.Keys_SR.GetString("ProposalsCount");
            }
        }
        
        public static string PropositionInsteadReconciliation {
            get {
                return SR.Keys_SR.GetString("PropositionInsteadReconciliation");
            }
        }
        
        public static string QfBnkChequeNb {
            get {
                return SR.Keys_SR.GetString("QfBnkChequeNb");
            }
        }
        
        public static string QfBnkDescription {
            get {
                return SR.Keys_SR.GetString("QfBnkDescription");
            }
        }
        
        public static string QfBnkDocumentNb {
            get {
                return SR.Keys_SR.GetString("QfBnkDocumentNb");
            }
        }
        
        public static string QfBnkIsDebit {
            get {
                return SR.Keys_SR.GetString("QfBnkIsDebit");
            }
        }
        
        public static string QfGlChequeNb {
            get {
                return SR.Keys_SR.GetString("QfGlChequeNb");
            }
        }
        
        public static string QfGlDescription {
            get {
                return SR.Keys_SR.GetString("QfGlDescription");
            }
        }
        
        public static string QfGlDocumentNb {
            get {
                return SR.Keys_SR.GetString("QfGlDocumentNb");
            }
        }
        
        public static string QfGlIsDebit {
            get {
                return SR.Keys_SR.GetString("QfGlIsDebit");
            }
        }
        
        public static string QfGlVoucherNo {
            get {
                return SR.Keys_SR.GetString("QfGlVoucherNo");
            }
        }
        
        public static string QfTabAmounts {
            get {
                return SR.Keys_SR.GetString("QfTabAmounts");
            }
        }
        
        public static string QfTabCodes {
            get {
                return SR.Keys_SR.GetString("QfTabCodes");
            }
        }
        
        public static string QfTabDates {
            get {
                return SR.Keys_SR.GetString("QfTabDates");
            }
        }
        
        public static string QfTabDetails {
            get {
                return SR.Keys_SR.GetString("QfTabDetails");
            }
        }
        
        public static string QfTabPrincipal {
            get {
                return SR.Keys_SR.GetString("QfTabPrincipal");
            }
        }
        
        public static string RcnCreDate {
            get {
                return SR.Keys_SR.GetString("RcnCreDate");
            }
        }
        
        public static string RcnDate {
            get {
                return SR.Keys_SR.GetString("RcnDate");
            }
        }
        
        public static string RcnDateShort {
            get {
                return SR.Keys_SR.GetString("RcnDateShort");
            }
        }
        
        public static string RcnProcess {
            get {
                return SR.Keys_SR.GetString("RcnProcess");
            }
        }
        
        public static string RcnResultsCount {
            get {
                return SR.Keys_SR.GetString("RcnResultsCount");
            }
        }
        
        public static string RecAccountReportByEntriesWarning {
            get {
                return SR.Keys_SR.GetString("RecAccountReportByEntriesWarning");
            }
        }
        
        public static string RecAccountWithBalances {
            get {
                return SR.Keys_SR.GetString("RecAccountWithBalances");
            }
        }
        
        public static string RecByAccountEntriesSumReportTitle {
            get {
                return SR.Keys_SR.GetString("RecByAccountEntriesSumReportTitle");
            }
        }
        
        public static string RecByAccountReportTitle {
            get {
                return SR.Keys_SR.GetString("RecByAccountReportTitle");
            }
        }
        
        public static string RecByAccountSumReportTitle {
            get {
                return SR.Keys_SR.GetString("RecByAccountSumReportTitle");
            }
        }
        
        public static string RecByCompanySumReportTitle {
            get {
                return SR.Keys_SR.GetString("RecByCompanySumReportTitle");
            }
        }
        
        public static string RecByDate {
            get {
                return SR.Keys_SR.GetString("RecByDate");
            }
        }
        
        public static string Reconcilation {
            get {
                return SR.Keys_SR.GetString("Reconcilation");
            }
        }
        
        public static string Reconcile {
            get {
                return SR.Keys_SR.GetString("Reconcile");
            }
        }
        
        public static string ReconcileAction {
            get {
                return SR.Keys_SR.GetString("ReconcileAction");
            }
        }
        
        public static string ReconcileCancelAction {
            get {
                return SR.Keys_SR.GetString("ReconcileCancelAction");
            }
        }
        
        public static string Reconciled {
            get {
                return SR.Keys_SR.GetString("Reconciled");
            }
        }
        
        public static string Reconciled_AR_MR {
            get {
                return SR.Keys_SR.GetString("Reconciled_AR_MR");
            }
        }
        
        public static string Reconciled_AR_MR_MultipleInfo {
            get {
                return SR.Keys_SR.GetString("Reconciled_AR_MR_MultipleInfo");
            }
        }
        
        public static string ReconciledBalance {
            get {
                return SR.Keys_SR.GetString("ReconciledBalance");
            }
        }
        
        public static string ReconciledBalanceInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("ReconciledBalanceInSingleCurrency");
            }
        }
        
        public static string ReconciledByBankChart {
            get {
                return SR.Keys_SR.GetString("ReconciledByBankChart");
            }
        }
        
        public static string ReconciledByCompanyChart {
            get {
                return SR.Keys_SR.GetString("ReconciledByCompanyChart");
            }
        }
        
        public static string ReconciliationByAccount {
            get {
                return SR.Keys_SR.GetString("ReconciliationByAccount");
            }
        }
        
        public static string ReconciliationProcess {
            get {
                return SR.Keys_SR.GetString("ReconciliationProcess");
            }
        }
        
        public static string ReconciliationProcessParams {
            get {
                return SR.Keys_SR.GetString("ReconciliationProcessParams");
            }
        }
        
        public static string ReconciliationReport {
            get {
                return SR.Keys_SR.GetString("ReconciliationReport");
            }
        }
        
        public static string ReconciliationResult {
            get {
                return SR.Keys_SR.GetString("ReconciliationResult");
            }
        }
        
        public static string ReconciliationRule {
            get {
                return SR.Keys_SR.GetString("ReconciliationRule");
            }
        }
        
        public static string ReconsiliationByResultType {
            get {
                return SR.Keys_SR.GetString("ReconsiliationByResultType");
            }
        }
        
        public static string RecOnStartCount {
            get {
                return SR.Keys_SR.GetString("RecOnStartCount");
            }
        }
        
        public static string RecToRemaining {
            get {
                return SR.Keys_SR.GetString("RecToRemaining");
            }
        }
        
        public static string RecVerifyBalReportTitle {
            get {
                return SR.Keys_SR.GetString("RecVerifyBalReportTitle");
            }
        }
        
        public static string RedefineOptions {
            get {
                return SR.Keys_SR.GetString("RedefineOptions");
            }
        }
        
        public static string Remaining {
            get {
                return SR.Keys_SR.GetString("Remaining");
            }
        }
        
        public static string RemoveFromSelected {
            get {
                return SR.Keys_SR.GetString("RemoveFromSelected");
            }
        }
        
        public static string Reports {
            get {
                return SR.Keys_SR.GetString("Reports");
            }
        }
        
        public static string RightCriterion {
            get {
                return SR.Keys_SR.GetString("RightCriterion");
            }
        }
        
        public static string Rules {
            get {
                return SR.Keys_SR.GetString("Rules");
            }
        }
        
        public static string RulesO {
            get {
                return SR.Keys_SR.GetString("RulesO");
            }
        }
        
        public static string RunProcess {
            get {
                return SR.Keys_SR.GetString("RunProcess");
            }
        }
        
        public static string RunProcessDialog {
            get {
                return SR.Keys_SR.GetString("RunProcessDialog");
            }
        }
        
        public static string RunProcesses {
            get {
                return SR.Keys_SR.GetString("RunProcesses");
            }
        }
        
        public static string Scrollable {
            get {
                return SR.Keys_SR.GetString("Scrollable");
            }
        }
        
        public static string ScrollableRec {
            get {
                return SR.Keys_SR.GetString("ScrollableRec");
            }
        }
        
        public static string SEPAInfo {
            get {
                return SR.Keys_SR.GetString("SEPAInfo");
            }
        }
        
        public static string Settings {
            get {
                return SR.Keys_SR.GetString("Settings");
            }
        }
        
        public static string ShowPreReconciled {
            get {
                return SR.Keys_SR.GetString("ShowPreReconciled");
            }
        }
        
        public static string ShowSelected {
            get {
                return SR.Keys_SR.GetString("ShowSelected");
            }
        }
        
        public static string SortCriteria {
            get {
                return SR.Keys_SR.GetString("SortCriteria");
            }
        }
        
        public static string Sortings {
            get {
                return SR.Keys_SR.GetString("Sortings");
            }
        }
        
        public static string SortType {
            get {
                return SR.Keys_SR.GetString("SortType");
            }
        }
        
        public static string StatementRelation {
            get {
                return SR.Keys_SR.GetString("StatementRelation");
            }
        }
        
        public static string StatementsNumber {
            get {
                return SR.Keys_SR.GetString("StatementsNumber");
            }
        }
        
        public static string Subtotal {
            get {
                return SR.Keys_SR.GetString("Subtotal");
            }
        }
        
        public static string SubtotalBy {
            get {
                return SR.Keys_SR.GetString("SubtotalBy");
            }
        }
        
        public static string TBDiscrepancy {
            get {
                return SR.Keys_SR.GetString("TBDiscrepancy");
            }
        }
        
        public static string TheorBalance {
            get {
                return SR.Keys_SR.GetString("TheorBalance");
            }
        }
        
        public static string TheoreticalBalance {
            get {
                return SR.Keys_SR.GetString("TheoreticalBalance");
            }
        }
        
        public static string TheoreticalBalanceDiscrepancy {
            get {
                return SR.Keys_SR.GetString("TheoreticalBalanceDiscrepancy");
            }
        }
        
        public static string TheoreticalBalanceDiscrepancyInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("TheoreticalBalanceDiscrepancyInSingleCurrency");
            }
        }
        
        public static string TheoreticalBalanceInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("TheoreticalBalanceInSingleCurrency");
            }
        }
        
        public static string TotalBankCancellated {
            get {
                return SR.Keys_SR.GetString("TotalBankCancellated");
            }
        }
        
        public static string TotalDiscrepancy {
            get {
                return SR.Keys_SR.GetString("TotalDiscrepancy");
            }
        }
        
        public static string TotalDiscrepancyBnk {
            get {
                return SR.Keys_SR.GetString("TotalDiscrepancyBnk");
            }
        }
        
        public static string TotalDiscrepancyGl {
            get {
                return SR.Keys_SR.GetString("TotalDiscrepancyGl");
            }
        }
        
        public static string TotalGlCancellated {
            get {
                return SR.Keys_SR.GetString("TotalGlCancellated");
            }
        }
        
        public static string Transaction {
            get {
                return SR.Keys_SR.GetString("Transaction");
            }
        }
        
        public static string TrnCurrencyLabel {
            get {
                return SR.Keys_SR.GetString("TrnCurrencyLabel");
            }
        }
        
        public static string UnReconciledCount {
            get {
                return SR.Keys_SR.GetString("UnReconciledCount");
            }
        }
        
        public static string UnreconcileStatements {
            get {
                return SR.Keys_SR.GetString("UnreconcileStatements");
            }
        }
        
        public static string UseCriterion {
            get {
                return SR.Keys_SR.GetString("UseCriterion");
            }
        }
        
        public static string UsedCriterionIsNonDeletable {
            get {
                return SR.Keys_SR.GetString("UsedCriterionIsNonDeletable");
            }
        }
        
        public static string UseGlStatementCriteria {
            get {
                return SR.Keys_SR.GetString("UseGlStatementCriteria");
            }
        }
        
        public static string UseOppositeCriteria {
            get {
                return SR.Keys_SR.GetString("UseOppositeCriteria");
            }
        }
        
        public static string UseSutup {
            get {
                return SR.Keys_SR.GetString("UseSutup");
            }
        }
        
        public static string Val_BnkAndGlMandatory {
            get {
                return SR.Keys_SR.GetString("Val_BnkAndGlMandatory");
            }
        }
        
        public static string Val_BnkStmTypesMandatory {
            get {
                return SR.Keys_SR.GetString("Val_BnkStmTypesMandatory");
            }
        }
        
        public static string Val_ChangeParStatementRelation {
            get {
                return SR.Keys_SR.GetString("Val_ChangeParStatementRelation");
            }
        }
        
        public static string Val_DangWordsForbidden(object words) {
            return Keys_SR.GetString("Val_DangWordsForbidden", new object[] { words });
        }
        
        public static string Val_GlTypesMandatory {
            get {
                return SR.Keys_SR.GetString("Val_GlTypesMandatory");
            }
        }
        
        public static string Val_PropPathRequired {
            get {
                return SR.Keys_SR.GetString("Val_PropPathRequired");
            }
        }
        
        public static string Val_RecOrCancelRulesMandatory {
            get {
                return SR.Keys_SR.GetString("Val_RecOrCancelRulesMandatory");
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
        
        public static string Accounts {
            get {
                return Keys_SR.GetString("Accounts");
            }
        }
        
        public static string Audit {
            get {
                return Keys_SR.GetString("Audit");
            }
        }
        
        public static string Cancellation {
            get {
                return Keys_SR.GetString("Cancellation");
            }
        }
        
        public static string Cheque {
            get {
                return Keys_SR.GetString("Cheque");
            }
        }
        
        public static string Companies {
            get {
                return Keys_SR.GetString("Companies");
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
        
        public static string Currency {
            get {
                return Keys_SR.GetString("Currency");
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
        
        public static string Description {
            get {
                return Keys_SR.GetString("Description");
            }
        }
        
        public static string Dimension {
            get {
                return Keys_SR.GetString("Dimension");
            }
        }
        
        public static string General {
            get {
                return Keys_SR.GetString("General");
            }
        }
        
        public static string GlAcc {
            get {
                return Keys_SR.GetString("GlAcc");
            }
        }
        
        public static string GoToManualReconciliationBtn {
            get {
                return Keys_SR.GetString("GoToManualReconciliationBtn");
            }
        }
        
        public static string HideEntries {
            get {
                return Keys_SR.GetString("HideEntries");
            }
        }
        
        public static string IsPredefined {
            get {
                return Keys_SR.GetString("IsPredefined");
            }
        }
        
        public static string IsReconcilied {
            get {
                return Keys_SR.GetString("IsReconcilied");
            }
        }
        
        public static string QuatationPlace {
            get {
                return Keys_SR.GetString("QuatationPlace");
            }
        }
        
        public static string RecResult {
            get {
                return Keys_SR.GetString("RecResult");
            }
        }
        
        public static string RecResultWithDescr {
            get {
                return Keys_SR.GetString("RecResultWithDescr");
            }
        }
        
        public static string ReconProposition {
            get {
                return Keys_SR.GetString("ReconProposition");
            }
        }
        
        public static string ReconciliationDate {
            get {
                return Keys_SR.GetString("ReconciliationDate");
            }
        }
        
        public static string ReconciliationResultActivity {
            get {
                return Keys_SR.GetString("ReconciliationResultActivity");
            }
        }
        
        public static string ReferenceCurrency {
            get {
                return Keys_SR.GetString("ReferenceCurrency");
            }
        }
        
        public static string ReportBy {
            get {
                return Keys_SR.GetString("ReportBy");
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
        
        public static string Report_Comments {
            get {
                return Keys_SR.GetString("Report_Comments");
            }
        }
        
        public static string ResultsBtn {
            get {
                return Keys_SR.GetString("ResultsBtn");
            }
        }
        
        public static string SortingCriterias {
            get {
                return Keys_SR.GetString("SortingCriterias");
            }
        }
        
        public static string Status {
            get {
                return Keys_SR.GetString("Status");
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
        
        public static string Trx_GlDate {
            get {
                return Keys_SR.GetString("Trx_GlDate");
            }
        }
        
        public static string ValueDate {
            get {
                return Keys_SR.GetString("ValueDate");
            }
        }
        
        public static string WidgetDisplayNameTemplate {
            get {
                return Keys_SR.GetString("WidgetDisplayNameTemplate");
            }
        }
        
        public static string WidgetDisplaySmallNameTemplate {
            get {
                return Keys_SR.GetString("WidgetDisplaySmallNameTemplate");
            }
        }
        
        public static string WidgetToDisplay {
            get {
                return Keys_SR.GetString("WidgetToDisplay");
            }
        }
        
        public static string BnkStatement {
            get {
                return Keys_SR.GetString("BnkStatement");
            }
        }
        
        public static string LinkedGlTypes {
            get {
                return Keys_SR.GetString("LinkedGlTypes");
            }
        }
        
        public static string ResRcnDateValidationMsg {
            get {
                return Keys_SR.GetString("ResRcnDateValidationMsg");
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR {
            public const string BnkStatement = "BnkStatement";
            public const string LinkedGlTypes = "LinkedGlTypes";
            public const string ResRcnDateValidationMsg = "ResRcnDateValidationMsg";
            public const string Acc = "Acc";
            public const string Account = "Account";
            public const string Accounts = "Accounts";
            public const string Audit = "Audit";
            public const string Cancellation = "Cancellation";
            public const string Cheque = "Cheque";
            public const string Companies = "Companies";
            public const string CreditAmount = "CreditAmount";
            public const string CreditBalance = "CreditBalance";
            public const string Currency = "Currency";
            public const string DebitAmount = "DebitAmount";
            public const string DebitBalance = "DebitBalance";
            public const string Description = "Description";
            public const string Dimension = "Dimension";
            public const string General = "General";
            public const string GlAcc = "GlAcc";
            public const string GoToManualReconciliationBtn = "GoToManualReconciliationBtn";
            public const string HideEntries = "HideEntries";
            public const string IsPredefined = "IsPredefined";
            public const string IsReconcilied = "IsReconcilied";
            public const string QuatationPlace = "QuatationPlace";
            public const string RecResult = "RecResult";
            public const string RecResultWithDescr = "RecResultWithDescr";
            public const string ReconProposition = "ReconProposition";
            public const string ReconciliationDate = "ReconciliationDate";
            public const string ReconciliationResultActivity = "ReconciliationResultActivity";
            public const string ReferenceCurrency = "ReferenceCurrency";
            public const string ReportBy = "ReportBy";
            public const string ReportCurrency = "ReportCurrency";
            public const string ReportDate = "ReportDate";
            public const string Report_Comments = "Report_Comments";
            public const string ResultsBtn = "ResultsBtn";
            public const string SortingCriterias = "SortingCriterias";
            public const string Status = "Status";
            public const string TheoreticalCreditBalance = "TheoreticalCreditBalance";
            public const string TheoreticalDebitBalance = "TheoreticalDebitBalance";
            public const string Trx_GlDate = "Trx_GlDate";
            public const string ValueDate = "ValueDate";
            public const string WidgetDisplayNameTemplate = "WidgetDisplayNameTemplate";
            public const string WidgetDisplaySmallNameTemplate = "WidgetDisplaySmallNameTemplate";
            public const string WidgetToDisplay = "WidgetToDisplay";
            public const string AccountRequired = "AccountRequired";
            public const string Accounts2RecPopup = "Accounts2RecPopup";
            public const string AdditionalInfo = "AdditionalInfo";
            public const string AddToPreReconcileAction = "AddToPreReconcileAction";
            public const string AddToSelectionAction = "AddToSelectionAction";
            public const string AlreadyCancelled = "AlreadyCancelled";
            public const string AlreadyReconciled = "AlreadyReconciled";
            public const string AnalyzePrereconciled = "AnalyzePrereconciled";
            public const string AreaName = "AreaName";
            public const string AutoReconcilation = "AutoReconcilation";
            public const string AutoReconciledCount = "AutoReconciledCount";
            public const string Balance = "Balance";
            public const string BalanceAnalysisBnk = "BalanceAnalysisBnk";
            public const string BalanceAnalysisGl = "BalanceAnalysisGl";
            public const string BalanceByDateBnk = "BalanceByDateBnk";
            public const string BalanceByDateGl = "BalanceByDateGl";
            public const string BalanceDate = "BalanceDate";
            public const string BalanceRecordsBank = "BalanceRecordsBank";
            public const string BalanceRecordsGl = "BalanceRecordsGl";
            public const string BalNotInitialized = "BalNotInitialized";
            public const string BankFileDetails = "BankFileDetails";
            public const string BankPreReconciledEntries = "BankPreReconciledEntries";
            public const string BankReconciledEntries = "BankReconciledEntries";
            public const string BankStatementsImportedGlobally = "BankStatementsImportedGlobally";
            public const string BankStatementsImportedToday = "BankStatementsImportedToday";
            public const string BankStatementsImportedTodayByBank = "BankStatementsImportedTodayByBank";
            public const string BankStatementsNumber = "BankStatementsNumber";
            public const string BankTB = "BankTB";
            public const string BnkFileEntryLink2RecVm = "BnkFileEntryLink2RecVm";
            public const string BnkFileStatementLink2RecVm = "BnkFileStatementLink2RecVm";
            public const string BnkGLBaseStatement_RcnStateFromEntry_Hint = "BnkGLBaseStatement_RcnStateFromEntry_Hint";
            public const string BnkGLBaseStatement_ResTp_Hint = "BnkGLBaseStatement_ResTp_Hint";
            public const string BnkGlResultType = "BnkGlResultType";
            public const string BnkGlStatement = "BnkGlStatement";
            public const string BnkGlTrnDate = "BnkGlTrnDate";
            public const string BnkProposal = "BnkProposal";
            public const string BnkProposalWithDescr = "BnkProposalWithDescr";
            public const string BnkStatements = "BnkStatements";
            public const string BnkStatements1 = "BnkStatements1";
            public const string BnkStatements2 = "BnkStatements2";
            public const string BsdReportIndexModel = "BsdReportIndexModel";
            public const string ByBank = "ByBank";
            public const string ByCompany = "ByCompany";
            public const string CancelAction = "CancelAction";
            public const string Cancelled = "Cancelled";
            public const string CancellProposal = "CancellProposal";
            public const string CancelStatements = "CancelStatements";
            public const string CannotReconcile = "CannotReconcile";
            public const string ChooseRcnRuleTypeToCreate = "ChooseRcnRuleTypeToCreate";
            public const string ConditionTab = "ConditionTab";
            public const string CountervalueAmount = "CountervalueAmount";
            public const string CreateBankCancellation = "CreateBankCancellation";
            public const string CreateCancellation = "CreateCancellation";
            public const string CreateGlCancellation = "CreateGlCancellation";
            public const string CreateReconciliation = "CreateReconciliation";
            public const string CRemainingCount2ARCount = "CRemainingCount2ARCount";
            public const string CRemainingCount2MRCount = "CRemainingCount2MRCount";
            public const string Criteria = "Criteria";
            public const string CriteriaDependencies = "CriteriaDependencies";
            public const string CriteriaDependency = "CriteriaDependency";
            public const string CriteriaDependencyAlredyExists = "CriteriaDependencyAlredyExists";
            public const string CriteriaNameIsRequired = "CriteriaNameIsRequired";
            public const string CriteriaNameIsUnique = "CriteriaNameIsUnique";
            public const string CriteriaNameRegularExpression = "CriteriaNameRegularExpression";
            public const string Criterion = "Criterion";
            public const string CurrentBalance = "CurrentBalance";
            public const string CurrentBalanceInSingleCurrency = "CurrentBalanceInSingleCurrency";
            public const string CurrentByBank = "CurrentByBank";
            public const string CurrentByCompany = "CurrentByCompany";
            public const string DateStep = "DateStep";
            public const string Discrepancy = "Discrepancy";
            public const string EntityCode = "EntityCode";
            public const string Entries2ARCount = "Entries2ARCount";
            public const string Entries2MRCount = "Entries2MRCount";
            public const string EntriesByStatus = "EntriesByStatus";
            public const string EntriesCount = "EntriesCount";
            public const string EntriesOnStartCount = "EntriesOnStartCount";
            public const string EntriesToSearch = "EntriesToSearch";
            public const string EntrySearch = "EntrySearch";
            public const string EntrySearchStatement = "EntrySearchStatement";
            public const string EsDefView = "EsDefView";
            public const string Explicit = "Explicit";
            public const string ExportAllExcel = "ExportAllExcel";
            public const string Field = "Field";
            public const string Filter = "Filter";
            public const string FilterRightHandValue = "FilterRightHandValue";
            public const string FilterRightHandValueIsMandatory = "FilterRightHandValueIsMandatory";
            public const string Filters = "Filters";
            public const string FirstMatchReconciled = "FirstMatchReconciled";
            public const string Fixed = "Fixed";
            public const string FriendlyPeriodName = "FriendlyPeriodName";
            public const string Function = "Function";
            public const string GeneralTab = "GeneralTab";
            public const string GetGridExcel = "GetGridExcel";
            public const string GL_AutoReconciledCount = "GL_AutoReconciledCount";
            public const string GL_CRemainingCount2ARCount = "GL_CRemainingCount2ARCount";
            public const string GL_CRemainingCount2MRCount = "GL_CRemainingCount2MRCount";
            public const string GL_Entries2ARCount = "GL_Entries2ARCount";
            public const string GL_Entries2MRCount = "GL_Entries2MRCount";
            public const string GL_EntriesCount = "GL_EntriesCount";
            public const string GL_EntriesOnStartCount = "GL_EntriesOnStartCount";
            public const string GL_ImportedCount = "GL_ImportedCount";
            public const string GL_ManualReconciledCount = "GL_ManualReconciledCount";
            public const string GL_MCRemainingCount2AR_MR = "GL_MCRemainingCount2AR_MR";
            public const string GL_NonReconciledCount = "GL_NonReconciledCount";
            public const string GL_NonReconciledCountWithBtn = "GL_NonReconciledCountWithBtn";
            public const string GL_NotRecOnStartCount = "GL_NotRecOnStartCount";
            public const string GL_ProposalsCount = "GL_ProposalsCount";
            public const string GL_Reconciled_AR_MR = "GL_Reconciled_AR_MR";
            public const string GL_Reconciled_AR_MR_MultipleInfo = "GL_Reconciled_AR_MR_MultipleInfo";
            public const string GL_RecOnStartCount = "GL_RecOnStartCount";
            public const string GL_RecToRemaining = "GL_RecToRemaining";
            public const string GL_Remaining = "GL_Remaining";
            public const string GLAccount = "GLAccount";
            public const string GlAccounts = "GlAccounts";
            public const string GlBnkTrnDate = "GlBnkTrnDate";
            public const string GLCurrentBalance = "GLCurrentBalance";
            public const string GLCurrentBalanceInSingleCurrency = "GLCurrentBalanceInSingleCurrency";
            public const string GlFileEntryLink2RecVm = "GlFileEntryLink2RecVm";
            public const string GlFileStatementLink2RecVm = "GlFileStatementLink2RecVm";
            public const string GLPreReconciledEntries = "GLPreReconciledEntries";
            public const string GlProposal = "GlProposal";
            public const string GlProposalWithDescr = "GlProposalWithDescr";
            public const string GLReconciledEntries = "GLReconciledEntries";
            public const string GlStatement = "GlStatement";
            public const string GlStatements = "GlStatements";
            public const string GlStatements1 = "GlStatements1";
            public const string GlStatements2 = "GlStatements2";
            public const string GlStatementsNumber = "GlStatementsNumber";
            public const string GLTB = "GLTB";
            public const string GLTheoreticalBalance = "GLTheoreticalBalance";
            public const string GLTheoreticalBalanceInSingleCurrency = "GLTheoreticalBalanceInSingleCurrency";
            public const string GoToMr = "GoToMr";
            public const string HidePreReconciled = "HidePreReconciled";
            public const string HideSelected = "HideSelected";
            public const string Import = "Import";
            public const string ImportBankFileEntry = "ImportBankFileEntry";
            public const string ImportedCount = "ImportedCount";
            public const string ImportGlFileEntry = "ImportGlFileEntry";
            public const string IsEmptyStringsEqual = "IsEmptyStringsEqual";
            public const string IsFirstMatchWin = "IsFirstMatchWin";
            public const string IsLowPrioNoConflictWin = "IsLowPrioNoConflictWin";
            public const string IsOptional = "IsOptional";
            public const string LeftCriterion = "LeftCriterion";
            public const string LimitTab = "LimitTab";
            public const string Main = "Main";
            public const string ManRecStatement = "ManRecStatement";
            public const string Manual = "Manual";
            public const string ManualCancelDialog = "ManualCancelDialog";
            public const string ManualCancelResMsg = "ManualCancelResMsg";
            public const string ManualPreCancelDialog = "ManualPreCancelDialog";
            public const string ManualPreCancelResMsg = "ManualPreCancelResMsg";
            public const string ManualPreRcnDialog = "ManualPreRcnDialog";
            public const string ManualPreRcnResMsg = "ManualPreRcnResMsg";
            public const string ManualRcn = "ManualRcn";
            public const string ManualRcnActionDialog = "ManualRcnActionDialog";
            public const string ManualRcnDialog = "ManualRcnDialog";
            public const string ManualRcnNewPreRcnDialog = "ManualRcnNewPreRcnDialog";
            public const string ManualRcnRcnErrMsg = "ManualRcnRcnErrMsg";
            public const string ManualRcnResMsg = "ManualRcnResMsg";
            public const string ManualReconciledCount = "ManualReconciledCount";
            public const string ManualUnRcnDialog = "ManualUnRcnDialog";
            public const string ManualUnRcnErrMsg = "ManualUnRcnErrMsg";
            public const string ManualUnRcnResMsg = "ManualUnRcnResMsg";
            public const string MCRemainingCount2AR_MR = "MCRemainingCount2AR_MR";
            public const string MrDefView = "MrDefView";
            public const string Name = "Name";
            public const string NonDeletableCriteriaUsedInCriteriaDependency = "NonDeletableCriteriaUsedInCriteriaDependency";
            public const string NonInsertableCriteriaDependencies = "NonInsertableCriteriaDependencies";
            public const string NonReconciledBalance = "NonReconciledBalance";
            public const string NonReconciledBalanceInSingleCurrency = "NonReconciledBalanceInSingleCurrency";
            public const string NonReconciledCount = "NonReconciledCount";
            public const string NonReconciledCountWithBtn = "NonReconciledCountWithBtn";
            public const string NotReconciled = "NotReconciled";
            public const string NotRecOnStartCount = "NotRecOnStartCount";
            public const string NRecordsSelected = "NRecordsSelected";
            public const string OnlyLastComment = "OnlyLastComment";
            public const string Order = "Order";
            public const string OrderBy = "OrderBy";
            public const string Others = "Others";
            public const string Paramaters = "Paramaters";
            public const string Parameters = "Parameters";
            public const string Perc_AR = "Perc_AR";
            public const string Perc_MR = "Perc_MR";
            public const string Perc_Oper_AR = "Perc_Oper_AR";
            public const string Perc_Oper_MR = "Perc_Oper_MR";
            public const string Perc_Oper_Rec = "Perc_Oper_Rec";
            public const string Perc_Rec = "Perc_Rec";
            public const string PreCancellation = "PreCancellation";
            public const string PredefView_LinkedGlTypes = "PredefView_LinkedGlTypes";
            public const string PreReconcile = "PreReconcile";
            public const string PreReconcileAction = "PreReconcileAction";
            public const string PreReconciled = "PreReconciled";
            public const string Prio = "Prio";
            public const string ProcessesO = "ProcessesO";
            public const string PropertyPath = "PropertyPath";
            public const string ProposalsCount = "ProposalsCount";
            public const string PropositionInsteadReconciliation = "PropositionInsteadReconciliation";
            public const string QfBnkChequeNb = "QfBnkChequeNb";
            public const string QfBnkDescription = "QfBnkDescription";
            public const string QfBnkDocumentNb = "QfBnkDocumentNb";
            public const string QfBnkIsDebit = "QfBnkIsDebit";
            public const string QfGlChequeNb = "QfGlChequeNb";
            public const string QfGlDescription = "QfGlDescription";
            public const string QfGlDocumentNb = "QfGlDocumentNb";
            public const string QfGlIsDebit = "QfGlIsDebit";
            public const string QfGlVoucherNo = "QfGlVoucherNo";
            public const string QfTabAmounts = "QfTabAmounts";
            public const string QfTabCodes = "QfTabCodes";
            public const string QfTabDates = "QfTabDates";
            public const string QfTabDetails = "QfTabDetails";
            public const string QfTabPrincipal = "QfTabPrincipal";
            public const string RcnCreDate = "RcnCreDate";
            public const string RcnDate = "RcnDate";
            public const string RcnDateShort = "RcnDateShort";
            public const string RcnProcess = "RcnProcess";
            public const string RcnResultsCount = "RcnResultsCount";
            public const string RecAccountReportByEntriesWarning = "RecAccountReportByEntriesWarning";
            public const string RecAccountWithBalances = "RecAccountWithBalances";
            public const string RecByAccountEntriesSumReportTitle = "RecByAccountEntriesSumReportTitle";
            public const string RecByAccountReportTitle = "RecByAccountReportTitle";
            public const string RecByAccountSumReportTitle = "RecByAccountSumReportTitle";
            public const string RecByCompanySumReportTitle = "RecByCompanySumReportTitle";
            public const string RecByDate = "RecByDate";
            public const string Reconcilation = "Reconcilation";
            public const string Reconcile = "Reconcile";
            public const string ReconcileAction = "ReconcileAction";
            public const string ReconcileCancelAction = "ReconcileCancelAction";
            public const string Reconciled = "Reconciled";
            public const string Reconciled_AR_MR = "Reconciled_AR_MR";
            public const string Reconciled_AR_MR_MultipleInfo = "Reconciled_AR_MR_MultipleInfo";
            public const string ReconciledBalance = "ReconciledBalance";
            public const string ReconciledBalanceInSingleCurrency = "ReconciledBalanceInSingleCurrency";
            public const string ReconciledByBankChart = "ReconciledByBankChart";
            public const string ReconciledByCompanyChart = "ReconciledByCompanyChart";
            public const string ReconciliationByAccount = "ReconciliationByAccount";
            public const string ReconciliationProcess = "ReconciliationProcess";
            public const string ReconciliationProcessParams = "ReconciliationProcessParams";
            public const string ReconciliationReport = "ReconciliationReport";
            public const string ReconciliationResult = "ReconciliationResult";
            public const string ReconciliationRule = "ReconciliationRule";
            public const string ReconsiliationByResultType = "ReconsiliationByResultType";
            public const string RecOnStartCount = "RecOnStartCount";
            public const string RecToRemaining = "RecToRemaining";
            public const string RecVerifyBalReportTitle = "RecVerifyBalReportTitle";
            public const string RedefineOptions = "RedefineOptions";
            public const string Remaining = "Remaining";
            public const string RemoveFromSelected = "RemoveFromSelected";
            public const string Reports = "Reports";
            public const string RightCriterion = "RightCriterion";
            public const string Rules = "Rules";
            public const string RulesO = "RulesO";
            public const string RunProcess = "RunProcess";
            public const string RunProcessDialog = "RunProcessDialog";
            public const string RunProcesses = "RunProcesses";
            public const string Scrollable = "Scrollable";
            public const string ScrollableRec = "ScrollableRec";
            public const string SEPAInfo = "SEPAInfo";
            public const string Settings = "Settings";
            public const string ShowPreReconciled = "ShowPreReconciled";
            public const string ShowSelected = "ShowSelected";
            public const string SortCriteria = "SortCriteria";
            public const string Sortings = "Sortings";
            public const string SortType = "SortType";
            public const string StatementRelation = "StatementRelation";
            public const string StatementsNumber = "StatementsNumber";
            public const string Subtotal = "Subtotal";
            public const string SubtotalBy = "SubtotalBy";
            public const string TBDiscrepancy = "TBDiscrepancy";
            public const string TheorBalance = "TheorBalance";
            public const string TheoreticalBalance = "TheoreticalBalance";
            public const string TheoreticalBalanceDiscrepancy = "TheoreticalBalanceDiscrepancy";
            public const string TheoreticalBalanceDiscrepancyInSingleCurrency = "TheoreticalBalanceDiscrepancyInSingleCurrency";
            public const string TheoreticalBalanceInSingleCurrency = "TheoreticalBalanceInSingleCurrency";
            public const string TotalBankCancellated = "TotalBankCancellated";
            public const string TotalDiscrepancy = "TotalDiscrepancy";
            public const string TotalDiscrepancyBnk = "TotalDiscrepancyBnk";
            public const string TotalDiscrepancyGl = "TotalDiscrepancyGl";
            public const string TotalGlCancellated = "TotalGlCancellated";
            public const string Transaction = "Transaction";
            public const string TrnCurrencyLabel = "TrnCurrencyLabel";
            public const string UnReconciledCount = "UnReconciledCount";
            public const string UnreconcileStatements = "UnreconcileStatements";
            public const string UseCriterion = "UseCriterion";
            public const string UsedCriterionIsNonDeletable = "UsedCriterionIsNonDeletable";
            public const string UseGlStatementCriteria = "UseGlStatementCriteria";
            public const string UseOppositeCriteria = "UseOppositeCriteria";
            public const string UseSutup = "UseSutup";
            public const string Val_BnkAndGlMandatory = "Val_BnkAndGlMandatory";
            public const string Val_BnkStmTypesMandatory = "Val_BnkStmTypesMandatory";
            public const string Val_ChangeParStatementRelation = "Val_ChangeParStatementRelation";
            public const string Val_DangWordsForbidden = "Val_DangWordsForbidden";
            public const string Val_GlTypesMandatory = "Val_GlTypesMandatory";
            public const string Val_PropPathRequired = "Val_PropPathRequired";
            public const string Val_RecOrCancelRulesMandatory = "Val_RecOrCancelRulesMandatory";
            
            public static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("BRADEREX.Reconciliation.Web.SR.srt", typeof(SR).Assembly);
            
            public static string GetString(string key) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0) {
                    return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }
                else {
                    return ("l:" + key);
                }
            }
            
            public static string GetString(string key, object[] args) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() != 0) {
                    return ("l:" + key);
                }
                else {
                    return string.Format(resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
                }
            }
        }
    }
}
