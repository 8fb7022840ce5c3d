namespace MiroLin.Tech.BL
{
	public partial class SR {
	    public static string FileHelperMsg_TypeIsNullAtIndex {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_TypeIsNullAtIndex");
	      }
	    }
	    public static string FileHelperMsg_TypeIsPassedTwice {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_TypeIsPassedTwice");
	      }
	    }
	    public static string FileHelperMsg_TypeNotExpected {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_TypeNotExpected");
	      }
	    }
	    public static string FileHelperMsg_UnclosedQuoteString {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_UnclosedQuoteString");
	      }
	    }
	    public static string FileHelperMsg_UnclosedQuoteStringComplete {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_UnclosedQuoteStringComplete");
	      }
	    }
	    public static string FileHelperMsg_UnknownCharConverterFlag {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_UnknownCharConverterFlag");
	      }
	    }
	    public static string FileHelperMsg_UpperLowerCaseFailed {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_UpperLowerCaseFailed");
	      }
	    }
	    public static string FileHelperMsg_UseEmptyArray {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_UseEmptyArray");
	      }
	    }
	    public static string FileHelperMsg_ValueIsDiscarded {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_ValueIsDiscarded");
	      }
	    }
	    public static string FileHelperMsg_ValueMustBeGreater {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_ValueMustBeGreater");
	      }
	    }
	    public static string FileHelperMsg_ValueNonPopulated {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_ValueNonPopulated");
	      }
	    }
	    public static string FileHelperMsg_ValueNullOrEmpty {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_ValueNullOrEmpty");
	      }
	    }
	    public static string FileHelperMsg_WorkBookFileNotSpecified {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WorkBookFileNotSpecified");
	      }
	    }
	    public static string FileHelperMsg_WriteNotStarted {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WriteNotStarted");
	      }
	    }
	    public static string FileHelperMsg_WriteRecordIsNull {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WriteRecordIsNull");
	      }
	    }
	    public static string FileHelperMsg_WriteWhileReading {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WriteWhileReading");
	      }
	    }
	    public static string FileHelperMsg_WrongConverter {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WrongConverter");
	      }
	    }
	    public static string FileHelperMsg_WrongDecimalAndGroupSeparator {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WrongDecimalAndGroupSeparator");
	      }
	    }
	    public static string FileHelperMsg_WrongDecimalSeparator {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WrongDecimalSeparator");
	      }
	    }
	    public static string FileHelperMsg_WrongExcelInstalled {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WrongExcelInstalled");
	      }
	    }
	    public static string FileHelperMsg_WrongRecordType {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_WrongRecordType");
	      }
	    }
	    public static string FileHelperMsg_XlSheetWasNotFound {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_XlSheetWasNotFound");
	      }
	    }
	    public static string FileHelperMsg_ZeroFieldFixedLength {
	      get {
	        return SR.Keys_SR.GetString("FileHelperMsg_ZeroFieldFixedLength");
	      }
	    }
	    public static string FileImportFailed {
	      get {
	        return SR.Keys_SR.GetString("FileImportFailed");
	      }
	    }
	    public static string FileIsProcessed {
	      get {
	        return SR.Keys_SR.GetString("FileIsProcessed");
	      }
	    }
	    public static string FileLinkType {
	      get {
	        return SR.Keys_SR.GetString("FileLinkType");
	      }
	    }
	    public static string FileName {
	      get {
	        return SR.Keys_SR.GetString("FileName");
	      }
	    }
	    public static string FileNotFoundForId {
	      get {
	        return SR.Keys_SR.GetString("FileNotFoundForId");
	      }
	    }
	    public static string FileSize {
	      get {
	        return SR.Keys_SR.GetString("FileSize");
	      }
	    }
	    public static string FileState {
	      get {
	        return SR.Keys_SR.GetString("FileState");
	      }
	    }
	    public static string FileStore {
	      get {
	        return SR.Keys_SR.GetString("FileStore");
	      }
	    }
	    public static string Filter {
	      get {
	        return SR.Keys_SR.GetString("Filter");
	      }
	    }
	    public static string FilterColumnAliasForValue {
	      get {
	        return SR.Keys_SR.GetString("FilterColumnAliasForValue");
	      }
	    }
	    public static string FilterPropertySetter {
	      get {
	        return SR.Keys_SR.GetString("FilterPropertySetter");
	      }
	    }
	    public static string FilterPropertyValue {
	      get {
	        return SR.Keys_SR.GetString("FilterPropertyValue");
	      }
	    }
	    public static string Filters {
	      get {
	        return SR.Keys_SR.GetString("Filters");
	      }
	    }
	    public static string FilterType {
	      get {
	        return SR.Keys_SR.GetString("FilterType");
	      }
	    }
	    public static string FilterTypeCondition {
	      get {
	        return SR.Keys_SR.GetString("FilterTypeCondition");
	      }
	    }
	    public static string FinishPreCanceled {
	      get {
	        return SR.Keys_SR.GetString("FinishPreCanceled");
	      }
	    }
	    public static string FinishPreReconciliation {
	      get {
	        return SR.Keys_SR.GetString("FinishPreReconciliation");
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
	    public static string FixedValue {
	      get {
	        return SR.Keys_SR.GetString("FixedValue");
	      }
	    }
	    public static string FldrPath {
	      get {
	        return SR.Keys_SR.GetString("FldrPath");
	      }
	    }
	    public static string FldrPathNotInAllowedPaths(object folderPath, object allowedPaths) {
	      return SR.Keys_SR.GetString("FldrPathNotInAllowedPaths", new object[] {
                    folderPath,
                    allowedPaths});
	    }
	    public static string Floor {
	      get {
	        return SR.Keys_SR.GetString("Floor");
	      }
	    }
	    public static string FlowCancellation {
	      get {
	        return SR.Keys_SR.GetString("FlowCancellation");
	      }
	    }
	    public static string FontStyle {
	      get {
	        return SR.Keys_SR.GetString("FontStyle");
	      }
	    }
	    public static string Footer {
	      get {
	        return SR.Keys_SR.GetString("Footer");
	      }
	    }
	    public static string FooterContent {
	      get {
	        return SR.Keys_SR.GetString("FooterContent");
	      }
	    }
	    public static string ForeverScroll {
	      get {
	        return SR.Keys_SR.GetString("ForeverScroll");
	      }
	    }
	    public static string ForExport {
	      get {
	        return SR.Keys_SR.GetString("ForExport");
	      }
	    }
	    public static string Format {
	      get {
	        return SR.Keys_SR.GetString("Format");
	      }
	    }
	    public static string FR_AuditView {
	      get {
	        return SR.Keys_SR.GetString("FR_AuditView");
	      }
	    }
	    public static string FR_Change {
	      get {
	        return SR.Keys_SR.GetString("FR_Change");
	      }
	    }
	    public static string FR_CheckAllRequired {
	      get {
	        return SR.Keys_SR.GetString("FR_CheckAllRequired");
	      }
	    }
	    public static string FR_CheckAnyRequired {
	      get {
	        return SR.Keys_SR.GetString("FR_CheckAnyRequired");
	      }
	    }
	    public static string FR_CheckRestrictedByDenyOnly {
	      get {
	        return SR.Keys_SR.GetString("FR_CheckRestrictedByDenyOnly");
	      }
	    }
	    public static string FR_CmntCreate {
	      get {
	        return SR.Keys_SR.GetString("FR_CmntCreate");
	      }
	    }
	    public static string FR_CmntDelete {
	      get {
	        return SR.Keys_SR.GetString("FR_CmntDelete");
	      }
	    }
	    public static string FR_CmntDeleteAll {
	      get {
	        return SR.Keys_SR.GetString("FR_CmntDeleteAll");
	      }
	    }
	    public static string FR_CmntUpd {
	      get {
	        return SR.Keys_SR.GetString("FR_CmntUpd");
	      }
	    }
	    public static string FR_CmntView {
	      get {
	        return SR.Keys_SR.GetString("FR_CmntView");
	      }
	    }
	    public static string FR_Create {
	      get {
	        return SR.Keys_SR.GetString("FR_Create");
	      }
	    }
	    public static string FR_DBAdminPanel {
	      get {
	        return SR.Keys_SR.GetString("FR_DBAdminPanel");
	      }
	    }
	    public static string FR_Delete {
	      get {
	        return SR.Keys_SR.GetString("FR_Delete");
	      }
	    }
	    public static string FR_DownloadContent {
	      get {
	        return SR.Keys_SR.GetString("FR_DownloadContent");
	      }
	    }
	    public static string FR_FailedMessage {
	      get {
	        return SR.Keys_SR.GetString("FR_FailedMessage");
	      }
	    }
	    public static string FR_FailedMessage_2 {
	      get {
	        return SR.Keys_SR.GetString("FR_FailedMessage_2");
	      }
	    }
	    public static string FR_FailedMessage_NotSupported {
	      get {
	        return SR.Keys_SR.GetString("FR_FailedMessage_NotSupported");
	      }
	    }
	    public static string FR_Insert {
	      get {
	        return SR.Keys_SR.GetString("FR_Insert");
	      }
	    }
	    public static string FR_Manage {
	      get {
	        return SR.Keys_SR.GetString("FR_Manage");
	      }
	    }
	    public static string FR_ManageGroupDashboard {
	      get {
	        return SR.Keys_SR.GetString("FR_ManageGroupDashboard");
	      }
	    }
	    public static string FR_ManageGroupFilter {
	      get {
	        return SR.Keys_SR.GetString("FR_ManageGroupFilter");
	      }
	    }
	    public static string FR_ManageGroupSettings {
	      get {
	        return SR.Keys_SR.GetString("FR_ManageGroupSettings");
	      }
	    }
	    public static string FR_ManageGroupView {
	      get {
	        return SR.Keys_SR.GetString("FR_ManageGroupView");
	      }
	    }
	    public static string FR_ManagePrivateDashboard {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePrivateDashboard");
	      }
	    }
	    public static string FR_ManagePrivateFilter {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePrivateFilter");
	      }
	    }
	    public static string FR_ManagePrivateSettings {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePrivateSettings");
	      }
	    }
	    public static string FR_ManagePrivateView {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePrivateView");
	      }
	    }
	    public static string FR_ManagePublicDashboard {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePublicDashboard");
	      }
	    }
	    public static string FR_ManagePublicFilter {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePublicFilter");
	      }
	    }
	    public static string FR_ManagePublicSettings {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePublicSettings");
	      }
	    }
	    public static string FR_ManagePublicView {
	      get {
	        return SR.Keys_SR.GetString("FR_ManagePublicView");
	      }
	    }
	    public static string FR_Print {
	      get {
	        return SR.Keys_SR.GetString("FR_Print");
	      }
	    }
	    public static string FR_Read {
	      get {
	        return SR.Keys_SR.GetString("FR_Read");
	      }
	    }
	    public static string FR_Run {
	      get {
	        return SR.Keys_SR.GetString("FR_Run");
	      }
	    }
	    public static string FR_RunExport {
	      get {
	        return SR.Keys_SR.GetString("FR_RunExport");
	      }
	    }
	    public static string FR_RunImport {
	      get {
	        return SR.Keys_SR.GetString("FR_RunImport");
	      }
	    }
	    public static string FR_RunPost {
	      get {
	        return SR.Keys_SR.GetString("FR_RunPost");
	      }
	    }
	    public static string FR_RunTechnologicalExport {
	      get {
	        return SR.Keys_SR.GetString("FR_RunTechnologicalExport");
	      }
	    }
	    public static string FR_RunTechnologicalImport {
	      get {
	        return SR.Keys_SR.GetString("FR_RunTechnologicalImport");
	      }
	    }
	    public static string FR_Select {
	      get {
	        return SR.Keys_SR.GetString("FR_Select");
	      }
	    }
	    public static string FR_UndoPost {
	      get {
	        return SR.Keys_SR.GetString("FR_UndoPost");
	      }
	    }
	    public static string FR_Update {
	      get {
	        return SR.Keys_SR.GetString("FR_Update");
	      }
	    }
	    public static string France {
	      get {
	        return SR.Keys_SR.GetString("France");
	      }
	    }
	    public static string Free_Text {
	      get {
	        return SR.Keys_SR.GetString("Free_Text");
	      }
	    }
	    public static string FREETEXT {
	      get {
	        return SR.Keys_SR.GetString("FREETEXT");
	      }
	    }
	    public static string French {
	      get {
	        return SR.Keys_SR.GetString("French");
	      }
	    }
	    public static string FromDate {
	      get {
	        return SR.Keys_SR.GetString("FromDate");
	      }
	    }
	    public static string FromDateGreaterThenToErrMsg {
	      get {
	        return SR.Keys_SR.GetString("FromDateGreaterThenToErrMsg");
	      }
	    }
	    public static string FromDateLessThanToErrMsg {
	      get {
	        return SR.Keys_SR.GetString("FromDateLessThanToErrMsg");
	      }
	    }
	    public static string FromTimeGreaterThenToErrMsg {
	      get {
	        return SR.Keys_SR.GetString("FromTimeGreaterThenToErrMsg");
	      }
	    }
	    public static string FromTimeLessThanToErrMsg {
	      get {
	        return SR.Keys_SR.GetString("FromTimeLessThanToErrMsg");
	      }
	    }
	    public static string AlreDor {
	      get {
	        return SR.Keys_SR.GetString("AlreDor");
	      }
	    }
	    public static string AlreDorHandler {
	      get {
	        return SR.Keys_SR.GetString("AlreDorHandler");
	      }
	    }
	    public static string FullName {
	      get {
	        return SR.Keys_SR.GetString("FullName");
	      }
	    }
	    public static string FullTextField {
	      get {
	        return SR.Keys_SR.GetString("FullTextField");
	      }
	    }
	    public static string FullTextIndexRebuild {
	      get {
	        return SR.Keys_SR.GetString("FullTextIndexRebuild");
	      }
	    }
	    public static string FullTextIndexUpdate {
	      get {
	        return SR.Keys_SR.GetString("FullTextIndexUpdate");
	      }
	    }
	    public static string FunctionalPredefined {
	      get {
	        return SR.Keys_SR.GetString("FunctionalPredefined");
	      }
	    }
	    public static string FunctionalRight {
	      get {
	        return SR.Keys_SR.GetString("FunctionalRight");
	      }
	    }
	    public static string FunctionalRightCategory_Access {
	      get {
	        return SR.Keys_SR.GetString("FunctionalRightCategory_Access");
	      }
	    }
	    public static string FunctionalRightCategory_AccessException {
	      get {
	        return SR.Keys_SR.GetString("FunctionalRightCategory_AccessException");
	      }
	    }
	    public static string FunctionalRightCategory_Modification {
	      get {
	        return SR.Keys_SR.GetString("FunctionalRightCategory_Modification");
	      }
	    }
	    public static string FunctionalRightCategory_Operation {
	      get {
	        return SR.Keys_SR.GetString("FunctionalRightCategory_Operation");
	      }
	    }
	    public static string FunctionalRights {
	      get {
	        return SR.Keys_SR.GetString("FunctionalRights");
	      }
	    }
	    public static string FunctionName {
	      get {
	        return SR.Keys_SR.GetString("FunctionName");
	      }
	    }
	    public static string FunctionNames {
	      get {
	        return SR.Keys_SR.GetString("FunctionNames");
	      }
	    }
	    public static string Funnel {
	      get {
	        return SR.Keys_SR.GetString("Funnel");
	      }
	    }
	    public static string GeneralInfo {
	      get {
	        return SR.Keys_SR.GetString("GeneralInfo");
	      }
	    }
	    public static string GeneralInfoContent {
	      get {
	        return SR.Keys_SR.GetString("GeneralInfoContent");
	      }
	    }
	    public static string GeneralRights {
	      get {
	        return SR.Keys_SR.GetString("GeneralRights");
	      }
	    }
	    public static string GeneratedDescr {
	      get {
	        return SR.Keys_SR.GetString("GeneratedDescr");
	      }
	    }
	    public static string GeneratedLookupParam {
	      get {
	        return SR.Keys_SR.GetString("GeneratedLookupParam");
	      }
	    }
	    public static string GeneratedLookupParamLegendDescription {
	      get {
	        return SR.Keys_SR.GetString("GeneratedLookupParamLegendDescription");
	      }
	    }
	    public static string GeneratedShort {
	      get {
	        return SR.Keys_SR.GetString("GeneratedShort");
	      }
	    }
	    public static string GenerateTemplate {
	      get {
	        return SR.Keys_SR.GetString("GenerateTemplate");
	      }
	    }
	    public static string Generation {
	      get {
	        return SR.Keys_SR.GetString("Generation");
	      }
	    }
	    public static string GenerationRules {
	      get {
	        return SR.Keys_SR.GetString("GenerationRules");
	      }
	    }
	    public static string German {
	      get {
	        return SR.Keys_SR.GetString("German");
	      }
	    }
	    public static string GetDate {
	      get {
	        return SR.Keys_SR.GetString("GetDate");
	      }
	    }
	    public static string GlCancellation {
	      get {
	        return SR.Keys_SR.GetString("GlCancellation");
	      }
	    }
	    public static string GlobalSettings {
	      get {
	        return SR.Keys_SR.GetString("GlobalSettings");
	      }
	    }
	    public static string GreatBritain {
	      get {
	        return SR.Keys_SR.GetString("GreatBritain");
	      }
	    }
	    public static string Green {
	      get {
	        return SR.Keys_SR.GetString("Green");
	      }
	    }
	    public static string Grid {
	      get {
	        return SR.Keys_SR.GetString("Grid");
	      }
	    }
	    public static string GridFilterIsFalse {
	      get {
	        return SR.Keys_SR.GetString("GridFilterIsFalse");
	      }
	    }
	    public static string GridFilterIsTrue {
	      get {
	        return SR.Keys_SR.GetString("GridFilterIsTrue");
	      }
	    }
	    public static string GridManagement {
	      get {
	        return SR.Keys_SR.GetString("GridManagement");
	      }
	    }
	    public static string GridType {
	      get {
	        return SR.Keys_SR.GetString("GridType");
	      }
	    }
	    public static string Group {
	      get {
	        return SR.Keys_SR.GetString("Group");
	      }
	    }
	    public static string GroupAppSetting {
	      get {
	        return SR.Keys_SR.GetString("GroupAppSetting");
	      }
	    }
	    public static string GroupDashboardsRights {
	      get {
	        return SR.Keys_SR.GetString("GroupDashboardsRights");
	      }
	    }
	    public static string GroupedBy {
	      get {
	        return SR.Keys_SR.GetString("GroupedBy");
	      }
	    }
	    public static string GroupHeader {
	      get {
	        return SR.Keys_SR.GetString("GroupHeader");
	      }
	    }
	    public static string Grouping {
	      get {
	        return SR.Keys_SR.GetString("Grouping");
	      }
	    }
	    public static string GroupingAggregates {
	      get {
	        return SR.Keys_SR.GetString("GroupingAggregates");
	      }
	    }
	    public static string Groupings {
	      get {
	        return SR.Keys_SR.GetString("Groupings");
	      }
	    }
	    public static string GrpPrfl {
	      get {
	        return SR.Keys_SR.GetString("GrpPrfl");
	      }
	    }
	    public static string GrpRecordCond {
	      get {
	        return SR.Keys_SR.GetString("GrpRecordCond");
	      }
	    }
	    public static string GuiActions {
	      get {
	        return SR.Keys_SR.GetString("GuiActions");
	      }
	    }
	    public static string GuidFormat {
	      get {
	        return SR.Keys_SR.GetString("GuidFormat");
	      }
	    }
	    public static string GuiSettings {
	      get {
	        return SR.Keys_SR.GetString("GuiSettings");
	      }
	    }
	    public static string GuiTheme {
	      get {
	        return SR.Keys_SR.GetString("GuiTheme");
	      }
	    }
	    public static string GuiType {
	      get {
	        return SR.Keys_SR.GetString("GuiType");
	      }
	    }
	    public static string GuiWidth {
	      get {
	        return SR.Keys_SR.GetString("GuiWidth");
	      }
	    }
	    public static string HandleEntryByOneRule {
	      get {
	        return SR.Keys_SR.GetString("HandleEntryByOneRule");
	      }
	    }
	    public static string HandlerName {
	      get {
	        return SR.Keys_SR.GetString("HandlerName");
	      }
	    }
	    public static string HasAggregates {
	      get {
	        return SR.Keys_SR.GetString("HasAggregates");
	      }
	    }
	    public static string Hash {
	      get {
	        return SR.Keys_SR.GetString("Hash");
	      }
	    }
	    public static string HasWidgetsBar {
	      get {
	        return SR.Keys_SR.GetString("HasWidgetsBar");
	      }
	    }
	    public static string Header {
	      get {
	        return SR.Keys_SR.GetString("Header");
	      }
	    }
	    public static string HeaderContent {
	      get {
	        return SR.Keys_SR.GetString("HeaderContent");
	      }
	    }
	    public static string HeavyJob {
	      get {
	        return SR.Keys_SR.GetString("HeavyJob");
	      }
	    }
	    public static string HeavyJob_CronSchedule_Hint {
	      get {
	        return SR.Keys_SR.GetString("HeavyJob_CronSchedule_Hint");
	      }
	    }
	    public static string HeavyJobDelegation {
	      get {
	        return SR.Keys_SR.GetString("HeavyJobDelegation");
	      }
	    }
	    public static string HeavyJobLog {
	      get {
	        return SR.Keys_SR.GetString("HeavyJobLog");
	      }
	    }
	    public static string HeavyJobPortletFilterRights {
	      get {
	        return SR.Keys_SR.GetString("HeavyJobPortletFilterRights");
	      }
	    }
	    public static string HeavyJobTaskNameRights {
	      get {
	        return SR.Keys_SR.GetString("HeavyJobTaskNameRights");
	      }
	    }
	    public static string Help_AnalyzePrereconciled {
	      get {
	        return SR.Keys_SR.GetString("Help_AnalyzePrereconciled");
	      }
	    }
	    public static string Help_FirstMatchReconciled {
	      get {
	        return SR.Keys_SR.GetString("Help_FirstMatchReconciled");
	      }
	    }
	    public static string Help_GroupingType(object one, object group, object exact) {
	      return SR.Keys_SR.GetString("Help_GroupingType", new object[] {
                    one,
                    group,
                    exact});
	    }
	    public static string Help_HandleEntryByOneRule {
	      get {
	        return SR.Keys_SR.GetString("Help_HandleEntryByOneRule");
	      }
	    }
	    public static string Help_IsEmptyStringsEqual {
	      get {
	        return SR.Keys_SR.GetString("Help_IsEmptyStringsEqual");
	      }
	    }
	    public static string Help_IsForArAndMr(object yes, object no) {
	      return SR.Keys_SR.GetString("Help_IsForArAndMr", new object[] {
                    yes,
                    no});
	    }
	    public static string Help_ProposalInsteadReconciliation {
	      get {
	        return SR.Keys_SR.GetString("Help_ProposalInsteadReconciliation");
	      }
	    }
	    public static string Help_SmartGroupingUsage {
	      get {
	        return SR.Keys_SR.GetString("Help_SmartGroupingUsage");
	      }
	    }
	    public static string Help_StatementRelation(object explict, object parameters, object usesetup) {
	      return SR.Keys_SR.GetString("Help_StatementRelation", new object[] {
                    explict,
                    parameters,
                    usesetup});
	    }
	    public static string HideAllPredefinedFilters {
	      get {
	        return SR.Keys_SR.GetString("HideAllPredefinedFilters");
	      }
	    }
	    public static string HideAllPredefinedViews {
	      get {
	        return SR.Keys_SR.GetString("HideAllPredefinedViews");
	      }
	    }
	    public static string HideMasterRow {
	      get {
	        return SR.Keys_SR.GetString("HideMasterRow");
	      }
	    }
	    public static string HideScheduleFromBatchDialogsSettings {
	      get {
	        return SR.Keys_SR.GetString("HideScheduleFromBatchDialogsSettings");
	      }
	    }
	    public static string HideViewSettings {
	      get {
	        return SR.Keys_SR.GetString("HideViewSettings");
	      }
	    }
	    public static string Hijra {
	      get {
	        return SR.Keys_SR.GetString("Hijra");
	      }
	    }
	    public static string Hijri {
	      get {
	        return SR.Keys_SR.GetString("Hijri");
	      }
	    }
	    public static string Hour {
	      get {
	        return SR.Keys_SR.GetString("Hour");
	      }
	    }
	    public static string Id {
	      get {
	        return SR.Keys_SR.GetString("Id");
	      }
	    }
	    public static string Ignored {
	      get {
	        return SR.Keys_SR.GetString("Ignored");
	      }
	    }
	    public static string IgnoredStatementsCash {
	      get {
	        return SR.Keys_SR.GetString("IgnoredStatementsCash");
	      }
	    }
	    public static string IgnoredStatementsRec {
	      get {
	        return SR.Keys_SR.GetString("IgnoredStatementsRec");
	      }
	    }
	    public static string ImportDuplicatedNotAllowed {
	      get {
	        return SR.Keys_SR.GetString("ImportDuplicatedNotAllowed");
	      }
	    }
	    public static string ImportDuplicatesStrategyEnumReject {
	      get {
	        return SR.Keys_SR.GetString("ImportDuplicatesStrategyEnumReject");
	      }
	    }
	    public static string ImportDuplicatesStrategyEnumUpdate {
	      get {
	        return SR.Keys_SR.GetString("ImportDuplicatesStrategyEnumUpdate");
	      }
	    }
	    public static string ImportDuplicatesStrategyEnumUpdateAndHalt {
	      get {
	        return SR.Keys_SR.GetString("ImportDuplicatesStrategyEnumUpdateAndHalt");
	      }
	    }
	    public static string Imported {
	      get {
	        return SR.Keys_SR.GetString("Imported");
	      }
	    }
	    public static string ImportedPerc {
	      get {
	        return SR.Keys_SR.GetString("ImportedPerc");
	      }
	    }
	    public static string ImportErrorLevelError {
	      get {
	        return SR.Keys_SR.GetString("ImportErrorLevelError");
	      }
	    }
	    public static string ImportErrorLevelFatal {
	      get {
	        return SR.Keys_SR.GetString("ImportErrorLevelFatal");
	      }
	    }
	    public static string ImportErrorLevelWarning {
	      get {
	        return SR.Keys_SR.GetString("ImportErrorLevelWarning");
	      }
	    }
	    public static string ImportErrors_CONVERTER_EXECUTION_ERROR_901 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_CONVERTER_EXECUTION_ERROR_901");
	      }
	    }
	    public static string ImportErrors_DTS_ERROR_921 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_DTS_ERROR_921");
	      }
	    }
	    public static string ImportErrors_ENTITY_DUPSTRATEGY_REJECTED_916 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_DUPSTRATEGY_REJECTED_916");
	      }
	    }
	    public static string ImportErrors_ENTITY_EXISTS_ERROR_917 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_EXISTS_ERROR_917");
	      }
	    }
	    public static string ImportErrors_ENTITY_LOCK_FAILELD_915 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_LOCK_FAILELD_915");
	      }
	    }
	    public static string ImportErrors_ENTITY_NO_RIGHTS_ERROR_924 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_NO_RIGHTS_ERROR_924");
	      }
	    }
	    public static string ImportErrors_ENTITY_NO_SUCH_PROPERTY_ERROR_913 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_NO_SUCH_PROPERTY_ERROR_913");
	      }
	    }
	    public static string ImportErrors_ENTITY_NOT_FOUND_ERROR_910 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_NOT_FOUND_ERROR_910");
	      }
	    }
	    public static string ImportErrors_ENTITY_PREFILTER_REJECTED_920 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_PREFILTER_REJECTED_920");
	      }
	    }
	    public static string ImportErrors_ENTITY_REFERENCE_NOT_RESOLVED_907 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_REFERENCE_NOT_RESOLVED_907");
	      }
	    }
	    public static string ImportErrors_ENTITY_SAVE_DB_ERROR_908 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_SAVE_DB_ERROR_908");
	      }
	    }
	    public static string ImportErrors_ENTITY_SKIPPED_BY_CONDITION_918 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_SKIPPED_BY_CONDITION_918");
	      }
	    }
	    public static string ImportErrors_ENTITY_SKIPPED_BY_NO_EFFECT_919 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_SKIPPED_BY_NO_EFFECT_919");
	      }
	    }
	    public static string ImportErrors_ENTITY_UDF_NOT_CONFIGURED_ERROR_912 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_UDF_NOT_CONFIGURED_ERROR_912");
	      }
	    }
	    public static string ImportErrors_ENTITY_UNIQUE_FIELD_DUPLICATED_922 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_UNIQUE_FIELD_DUPLICATED_922");
	      }
	    }
	    public static string ImportErrors_ENTITY_UPD_VALIDATION_ERROR_923 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_UPD_VALIDATION_ERROR_923");
	      }
	    }
	    public static string ImportErrors_ENTITY_VALIDATION_ERROR_905 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_VALIDATION_ERROR_905");
	      }
	    }
	    public static string ImportErrors_ENTITY_WRONG_REFERENCE_FIELD_914 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_ENTITY_WRONG_REFERENCE_FIELD_914");
	      }
	    }
	    public static string ImportErrors_FILE_DUPLICATION_ERROR_903 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_FILE_DUPLICATION_ERROR_903");
	      }
	    }
	    public static string ImportErrors_FILE_HAS_REJECTS_ERROR_906 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_FILE_HAS_REJECTS_ERROR_906");
	      }
	    }
	    public static string ImportErrors_FILE_STRUCTURE_DEFINITION_ERROR_904 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_FILE_STRUCTURE_DEFINITION_ERROR_904");
	      }
	    }
	    public static string ImportErrors_FILE_STRUCTURE_USAGE_TYPE_ERROR_909 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_FILE_STRUCTURE_USAGE_TYPE_ERROR_909");
	      }
	    }
	    public static string ImportErrors_GENERAL_FILE_IMPORT_ERROR_999 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_GENERAL_FILE_IMPORT_ERROR_999");
	      }
	    }
	    public static string ImportErrors_JSON_FILE_READING_ERROR_902 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_JSON_FILE_READING_ERROR_902");
	      }
	    }
	    public static string ImportErrors_MULTIPLE_ENTITIES_PRESENT_ERROR_911 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_MULTIPLE_ENTITIES_PRESENT_ERROR_911");
	      }
	    }
	    public static string ImportErrors_NO_ERROR_0 {
	      get {
	        return SR.Keys_SR.GetString("ImportErrors_NO_ERROR_0");
	      }
	    }
  }
}
