namespace MiroLin.Tech.BL
{
    public partial class SR {
        
        public static string NoAttachmentInFile {
            get {
                return Keys_SR.GetString("NoAttachmentInFile");
            }
        }
        
        public static string NoClintRegKey {
            get {
                return Keys_SR.GetString("NoClintRegKey");
            }
        }
        
        public static string NoCorrespondingDetailMarkupError {
            get {
                return Keys_SR.GetString("NoCorrespondingDetailMarkupError");
            }
        }
        
        public static string NoEnt {
            get {
                return Keys_SR.GetString("NoEnt");
            }
        }
        
        public static string NoEntity {
            get {
                return Keys_SR.GetString("NoEntity");
            }
        }
        
        public static string NoFilesToImport {
            get {
                return Keys_SR.GetString("NoFilesToImport");
            }
        }
        
        public static string NoFuncRightsForCancelEntities {
            get {
                return Keys_SR.GetString("NoFuncRightsForCancelEntities");
            }
        }
        
        public static string NoFuncRightsForFinishPreRecon {
            get {
                return Keys_SR.GetString("NoFuncRightsForFinishPreRecon");
            }
        }
        
        public static string NoFuncRightsForOperation {
            get {
                return Keys_SR.GetString("NoFuncRightsForOperation");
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
        
        public static string NoRightsToUpdate {
            get {
                return Keys_SR.GetString("NoRightsToUpdate");
            }
        }
        
        public static string Normal {
            get {
                return Keys_SR.GetString("Normal");
            }
        }
        
        public static string NotAllLookupFieldsError {
            get {
                return Keys_SR.GetString("NotAllLookupFieldsError");
            }
        }
        
        public static string NotAllowedInImportPathError {
            get {
                return Keys_SR.GetString("NotAllowedInImportPathError");
            }
        }
        
        public static string NotAllRequiredInImportError {
            get {
                return Keys_SR.GetString("NotAllRequiredInImportError");
            }
        }
        
        public static string NotAuthorNotPrevApprover {
            get {
                return Keys_SR.GetString("NotAuthorNotPrevApprover");
            }
        }
        
        public static string NotConverted {
            get {
                return Keys_SR.GetString("NotConverted");
            }
        }
        
        public static string NotDefined {
            get {
                return Keys_SR.GetString("NotDefined");
            }
        }
        
        public static string Notes {
            get {
                return Keys_SR.GetString("Notes");
            }
        }
        
        public static string NotExistsOrEmpty {
            get {
                return Keys_SR.GetString("NotExistsOrEmpty");
            }
        }
        
        public static string NotifByEmail {
            get {
                return Keys_SR.GetString("NotifByEmail");
            }
        }
        
        public static string NotifComment {
            get {
                return Keys_SR.GetString("NotifComment");
            }
        }
        
        public static string Notification {
            get {
                return Keys_SR.GetString("Notification");
            }
        }
        
        public static string NotificationByAction {
            get {
                return Keys_SR.GetString("NotificationByAction");
            }
        }
        
        public static string NotificationByEvent {
            get {
                return Keys_SR.GetString("NotificationByEvent");
            }
        }
        
        public static string NotificationMyNotReadSuffix {
            get {
                return Keys_SR.GetString("NotificationMyNotReadSuffix");
            }
        }
        
        public static string NotifWhenLogon {
            get {
                return Keys_SR.GetString("NotifWhenLogon");
            }
        }
        
        public static string NotifWhenOnline {
            get {
                return Keys_SR.GetString("NotifWhenOnline");
            }
        }
        
        public static string NotMandatoryInImportError {
            get {
                return Keys_SR.GetString("NotMandatoryInImportError");
            }
        }
        
        public static string NotReconciled {
            get {
                return Keys_SR.GetString("NotReconciled");
            }
        }
        
        public static string NotSet {
            get {
                return Keys_SR.GetString("NotSet");
            }
        }
        
        public static string NotTheAuthor {
            get {
                return Keys_SR.GetString("NotTheAuthor");
            }
        }
        
        public static string NotUsed {
            get {
                return Keys_SR.GetString("NotUsed");
            }
        }
        
        public static string Num {
            get {
                return Keys_SR.GetString("Num");
            }
        }
        
        public static string NumberOfBankEntriesImported {
            get {
                return Keys_SR.GetString("NumberOfBankEntriesImported");
            }
        }
        
        public static string NumberOfEntitiesDeleted {
            get {
                return Keys_SR.GetString("NumberOfEntitiesDeleted");
            }
        }
        
        public static string NumberOfEntitiesExported {
            get {
                return Keys_SR.GetString("NumberOfEntitiesExported");
            }
        }
        
        public static string NumberOfEntitiesIgnored {
            get {
                return Keys_SR.GetString("NumberOfEntitiesIgnored");
            }
        }
        
        public static string NumberOfEntitiesImported {
            get {
                return Keys_SR.GetString("NumberOfEntitiesImported");
            }
        }
        
        public static string NumberOfEntitiesRejected {
            get {
                return Keys_SR.GetString("NumberOfEntitiesRejected");
            }
        }
        
        public static string NumberOfEntitiesUpdated {
            get {
                return Keys_SR.GetString("NumberOfEntitiesUpdated");
            }
        }
        
        public static string NumberOfEntitiesUpdIgnored {
            get {
                return Keys_SR.GetString("NumberOfEntitiesUpdIgnored");
            }
        }
        
        public static string NumeratorField {
            get {
                return Keys_SR.GetString("NumeratorField");
            }
        }
        
        public static string Numeric {
            get {
                return Keys_SR.GetString("Numeric");
            }
        }
        
        public static string ODBC {
            get {
                return Keys_SR.GetString("ODBC");
            }
        }
        
        public static string ODBCMill {
            get {
                return Keys_SR.GetString("ODBCMill");
            }
        }
        
        public static string OffclLists {
            get {
                return Keys_SR.GetString("OffclLists");
            }
        }
        
        public static string OfficeDocument {
            get {
                return Keys_SR.GetString("OfficeDocument");
            }
        }
        
        public static string OldPassword {
            get {
                return Keys_SR.GetString("OldPassword");
            }
        }
        
        public static string OnBehalfOf {
            get {
                return Keys_SR.GetString("OnBehalfOf");
            }
        }
        
        public static string OnBehalfOfAllowed {
            get {
                return Keys_SR.GetString("OnBehalfOfAllowed");
            }
        }
        
        public static string OneToMany {
            get {
                return Keys_SR.GetString("OneToMany");
            }
        }
        
        public static string OneToManyExt {
            get {
                return Keys_SR.GetString("OneToManyExt");
            }
        }
        
        public static string OneToManyExtLegendDescription {
            get {
                return Keys_SR.GetString("OneToManyExtLegendDescription");
            }
        }
        
        public static string OneToManyLegendDescription {
            get {
                return Keys_SR.GetString("OneToManyLegendDescription");
            }
        }
        
        public static string OneToManyRelation {
            get {
                return Keys_SR.GetString("OneToManyRelation");
            }
        }
        
        public static string OneToManyUDF {
            get {
                return Keys_SR.GetString("OneToManyUDF");
            }
        }
        
        public static string OneToManyUDFLegendDescription {
            get {
                return Keys_SR.GetString("OneToManyUDFLegendDescription");
            }
        }
        
        public static string OneToOne {
            get {
                return Keys_SR.GetString("OneToOne");
            }
        }
        
        public static string OneToOneLegendDescription {
            get {
                return Keys_SR.GetString("OneToOneLegendDescription");
            }
        }
        
        public static string OnlyTheAuthor {
            get {
                return Keys_SR.GetString("OnlyTheAuthor");
            }
        }
        
        public static string OnlyTopRecords {
            get {
                return Keys_SR.GetString("OnlyTopRecords");
            }
        }
        
        public static string OperationCode {
            get {
                return Keys_SR.GetString("OperationCode");
            }
        }
        
        public static string OperationCodeEnum_CNCL {
            get {
                return Keys_SR.GetString("OperationCodeEnum_CNCL");
            }
        }
        
        public static string OperationCodeEnum_EXPORT {
            get {
                return Keys_SR.GetString("OperationCodeEnum_EXPORT");
            }
        }
        
        public static string OperationCodeEnum_IMPORT {
            get {
                return Keys_SR.GetString("OperationCodeEnum_IMPORT");
            }
        }
        
        public static string OperationCodeEnum_POSTING {
            get {
                return Keys_SR.GetString("OperationCodeEnum_POSTING");
            }
        }
        
        public static string OperationCodeEnum_PRECNCL {
            get {
                return Keys_SR.GetString("OperationCodeEnum_PRECNCL");
            }
        }
        
        public static string OperationCodeEnum_PREREC {
            get {
                return Keys_SR.GetString("OperationCodeEnum_PREREC");
            }
        }
        
        public static string OperationCodeEnum_REC {
            get {
                return Keys_SR.GetString("OperationCodeEnum_REC");
            }
        }
        
        public static string OperationCodeEnum_REIMPORT {
            get {
                return Keys_SR.GetString("OperationCodeEnum_REIMPORT");
            }
        }
        
        public static string OperationCodeEnum_REPOSTING {
            get {
                return Keys_SR.GetString("OperationCodeEnum_REPOSTING");
            }
        }
        
        public static string OperationCodeEnum_UNDOIMP {
            get {
                return Keys_SR.GetString("OperationCodeEnum_UNDOIMP");
            }
        }
        
        public static string OperationCodeEnum_UNDOPOST {
            get {
                return Keys_SR.GetString("OperationCodeEnum_UNDOPOST");
            }
        }
        
        public static string OperationRegistry {
            get {
                return Keys_SR.GetString("OperationRegistry");
            }
        }
        
        public static string OperationStatistics {
            get {
                return Keys_SR.GetString("OperationStatistics");
            }
        }
        
        public static string Operator {
            get {
                return Keys_SR.GetString("Operator");
            }
        }
        
        public static string OptionalDescr {
            get {
                return Keys_SR.GetString("OptionalDescr");
            }
        }
        
        public static string OptionalShort {
            get {
                return Keys_SR.GetString("OptionalShort");
            }
        }
        
        public static string Orange {
            get {
                return Keys_SR.GetString("Orange");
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
        
        public static string OrderDirection {
            get {
                return Keys_SR.GetString("OrderDirection");
            }
        }
        
        public static string OrGroupNumber {
            get {
                return Keys_SR.GetString("OrGroupNumber");
            }
        }
        
        public static string Origin {
            get {
                return Keys_SR.GetString("Origin");
            }
        }
        
        public static string Original {
            get {
                return Keys_SR.GetString("Original");
            }
        }
        
        public static string OriginAsMngr {
            get {
                return Keys_SR.GetString("OriginAsMngr");
            }
        }
        
        public static string OriginAsRole {
            get {
                return Keys_SR.GetString("OriginAsRole");
            }
        }
        
        public static string OriginAsSub {
            get {
                return Keys_SR.GetString("OriginAsSub");
            }
        }
        
        public static string OriginDirectlySet {
            get {
                return Keys_SR.GetString("OriginDirectlySet");
            }
        }
        
        public static string OriginFlags {
            get {
                return Keys_SR.GetString("OriginFlags");
            }
        }
        
        public static string OriginFlags_EditedAmt {
            get {
                return Keys_SR.GetString("OriginFlags_EditedAmt");
            }
        }
        
        public static string OriginFlags_EditedDims {
            get {
                return Keys_SR.GetString("OriginFlags_EditedDims");
            }
        }
        
        public static string OriginFlags_EditedMisc {
            get {
                return Keys_SR.GetString("OriginFlags_EditedMisc");
            }
        }
        
        public static string OriginFlags_NotEdited {
            get {
                return Keys_SR.GetString("OriginFlags_NotEdited");
            }
        }
        
        public static string OutgoingFileStateExported {
            get {
                return Keys_SR.GetString("OutgoingFileStateExported");
            }
        }
        
        public static string OutgoingFileStateFailed {
            get {
                return Keys_SR.GetString("OutgoingFileStateFailed");
            }
        }
        
        public static string OutgoingFileStateInProcess {
            get {
                return Keys_SR.GetString("OutgoingFileStateInProcess");
            }
        }
        
        public static string OutgoingFileStateNew {
            get {
                return Keys_SR.GetString("OutgoingFileStateNew");
            }
        }
        
        public static string Output {
            get {
                return Keys_SR.GetString("Output");
            }
        }
        
        public static string OutputCacheDurationSetting {
            get {
                return Keys_SR.GetString("OutputCacheDurationSetting");
            }
        }
        
        public static string OutputCacheDurationSettingHint {
            get {
                return Keys_SR.GetString("OutputCacheDurationSettingHint");
            }
        }
        
        public static string OutputFilePresent {
            get {
                return Keys_SR.GetString("OutputFilePresent");
            }
        }
        
        public static string Overlapped {
            get {
                return Keys_SR.GetString("Overlapped");
            }
        }
        
        public static string OverlappedStart {
            get {
                return Keys_SR.GetString("OverlappedStart");
            }
        }
        
        public static string OverlapSrcPath {
            get {
                return Keys_SR.GetString("OverlapSrcPath");
            }
        }
        
        public static string PageFooterContent {
            get {
                return Keys_SR.GetString("PageFooterContent");
            }
        }
        
        public static string PageFooterStartPage {
            get {
                return Keys_SR.GetString("PageFooterStartPage");
            }
        }
        
        public static string PageHeaderContent {
            get {
                return Keys_SR.GetString("PageHeaderContent");
            }
        }
        
        public static string PageHeaderStartPage {
            get {
                return Keys_SR.GetString("PageHeaderStartPage");
            }
        }
        
        public static string Pages {
            get {
                return Keys_SR.GetString("Pages");
            }
        }
        
        public static string PagesDetached {
            get {
                return Keys_SR.GetString("PagesDetached");
            }
        }
        
        public static string PageSize {
            get {
                return Keys_SR.GetString("PageSize");
            }
        }
        
        public static string PagingDisabled {
            get {
                return Keys_SR.GetString("PagingDisabled");
            }
        }
        
        public static string Paramaters {
            get {
                return Keys_SR.GetString("Paramaters");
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
        
        public static string ParamValuesStr {
            get {
                return Keys_SR.GetString("ParamValuesStr");
            }
        }
        
        public static string ParentFolder {
            get {
                return Keys_SR.GetString("ParentFolder");
            }
        }
        
        public static string Password {
            get {
                return Keys_SR.GetString("Password");
            }
        }
        
        public static string PasswordsDontMatch {
            get {
                return Keys_SR.GetString("PasswordsDontMatch");
            }
        }
        
        public static string PasswordTooShort {
            get {
                return Keys_SR.GetString("PasswordTooShort");
            }
        }
        
        public static string Path {
            get {
                return Keys_SR.GetString("Path");
            }
        }
        
        public static string PaymentsSecuring {
            get {
                return Keys_SR.GetString("PaymentsSecuring");
            }
        }
        
        public static string Period {
            get {
                return Keys_SR.GetString("Period");
            }
        }
        
        public static string PerItem {
            get {
                return Keys_SR.GetString("PerItem");
            }
        }
        
        public static string Permission {
            get {
                return Keys_SR.GetString("Permission");
            }
        }
        
        public static string Personal {
            get {
                return Keys_SR.GetString("Personal");
            }
        }
        
        public static string PersPrfl {
            get {
                return Keys_SR.GetString("PersPrfl");
            }
        }
        
        public static string Picture {
            get {
                return Keys_SR.GetString("Picture");
            }
        }
        
        public static string PictureAttachment {
            get {
                return Keys_SR.GetString("PictureAttachment");
            }
        }
        
        public static string Pie {
            get {
                return Keys_SR.GetString("Pie");
            }
        }
        
        public static string PivotGrid {
            get {
                return Keys_SR.GetString("PivotGrid");
            }
        }
        
        public static string PivotTable {
            get {
                return Keys_SR.GetString("PivotTable");
            }
        }
        
        public static string Point {
            get {
                return Keys_SR.GetString("Point");
            }
        }
        
        public static string Polar {
            get {
                return Keys_SR.GetString("Polar");
            }
        }
        
        public static string PolarArea {
            get {
                return Keys_SR.GetString("PolarArea");
            }
        }
        
        public static string PolarLine {
            get {
                return Keys_SR.GetString("PolarLine");
            }
        }
        
        public static string PolarScatter {
            get {
                return Keys_SR.GetString("PolarScatter");
            }
        }
        
        public static string Policies {
            get {
                return Keys_SR.GetString("Policies");
            }
        }
        
        public static string Portlet {
            get {
                return Keys_SR.GetString("Portlet");
            }
        }
        
        public static string PortletPeriod_AllTime {
            get {
                return Keys_SR.GetString("PortletPeriod_AllTime");
            }
        }
        
        public static string PortletPeriod_ThisMonth {
            get {
                return Keys_SR.GetString("PortletPeriod_ThisMonth");
            }
        }
        
        public static string PortletPeriod_ThisWeek {
            get {
                return Keys_SR.GetString("PortletPeriod_ThisWeek");
            }
        }
        
        public static string PortletPeriod_Today {
            get {
                return Keys_SR.GetString("PortletPeriod_Today");
            }
        }
        
        public static string Portlets {
            get {
                return Keys_SR.GetString("Portlets");
            }
        }
        
        public static string Portugal {
            get {
                return Keys_SR.GetString("Portugal");
            }
        }
        
        public static string Portuguese {
            get {
                return Keys_SR.GetString("Portuguese");
            }
        }
        
        public static string Position {
            get {
                return Keys_SR.GetString("Position");
            }
        }
        
        public static string PositionInList {
            get {
                return Keys_SR.GetString("PositionInList");
            }
        }
        
        public static string PossibleEnumVals {
            get {
                return Keys_SR.GetString("PossibleEnumVals");
            }
        }
        
        public static string PossibleEnumValsDetail {
            get {
                return Keys_SR.GetString("PossibleEnumValsDetail");
            }
        }
        
        public static string PostedCash {
            get {
                return Keys_SR.GetString("PostedCash");
            }
        }
        
        public static string PostedCashPerc {
            get {
                return Keys_SR.GetString("PostedCashPerc");
            }
        }
        
        public static string PostedRec {
            get {
                return Keys_SR.GetString("PostedRec");
            }
        }
        
        public static string PostedRecPerc {
            get {
                return Keys_SR.GetString("PostedRecPerc");
            }
        }
        
        public static string Posting {
            get {
                return Keys_SR.GetString("Posting");
            }
        }
        
        public static string PostProcAndFileFieldAreOfDiffTypes(object ppPath) {
            return Keys_SR.GetString("PostProcAndFileFieldAreOfDiffTypes", new object[] {
                        ppPath});
        }
        
        public static string PostProcRecalcStrategyEnumIgnore {
            get {
                return Keys_SR.GetString("PostProcRecalcStrategyEnumIgnore");
            }
        }
        
        public static string PostProcRecalcStrategyEnumRecalcAll {
            get {
                return Keys_SR.GetString("PostProcRecalcStrategyEnumRecalcAll");
            }
        }
        
        public static string PostProcRecalcStrategyEnumRecalcChanged {
            get {
                return Keys_SR.GetString("PostProcRecalcStrategyEnumRecalcChanged");
            }
        }
        
        public static string PPFieldsDefaultNotSpecified(object localizedPath) {
            return Keys_SR.GetString("PPFieldsDefaultNotSpecified", new object[] {
                        localizedPath});
        }
        
        public static string PredefinedColCode {
            get {
                return Keys_SR.GetString("PredefinedColCode");
            }
        }
        
        public static string Prefiltering {
            get {
                return Keys_SR.GetString("Prefiltering");
            }
        }
        
        public static string Preflts {
            get {
                return Keys_SR.GetString("Preflts");
            }
        }
        
        public static string PreReconciliation {
            get {
                return Keys_SR.GetString("PreReconciliation");
            }
        }
        
        public static string PreserveSecurityForUsersDeletedInSXCS {
            get {
                return Keys_SR.GetString("PreserveSecurityForUsersDeletedInSXCS");
            }
        }
        
        public static string Print {
            get {
                return Keys_SR.GetString("Print");
            }
        }
        
        public static string PrintAllExcel {
            get {
                return Keys_SR.GetString("PrintAllExcel");
            }
        }
        
        public static string Prio {
            get {
                return Keys_SR.GetString("Prio");
            }
        }
        
        public static string Private {
            get {
                return Keys_SR.GetString("Private");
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
        
        public static string ProcessedByClint {
            get {
                return Keys_SR.GetString("ProcessedByClint");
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
        
        public static string ProcFields {
            get {
                return Keys_SR.GetString("ProcFields");
            }
        }
        
        public static string ProfileSettings {
            get {
                return Keys_SR.GetString("ProfileSettings");
            }
        }
        
        public static string Proirity {
            get {
                return Keys_SR.GetString("Proirity");
            }
        }
        
        public static string Property {
            get {
                return Keys_SR.GetString("Property");
            }
        }
        
        public static string Property_Path {
            get {
                return Keys_SR.GetString("Property_Path");
            }
        }
        
        public static string PropertyFunc {
            get {
                return Keys_SR.GetString("PropertyFunc");
            }
        }
        
        public static string PropertyFuncLegendDescription {
            get {
                return Keys_SR.GetString("PropertyFuncLegendDescription");
            }
        }
        
        public static string PropertyLegendDescription {
            get {
                return Keys_SR.GetString("PropertyLegendDescription");
            }
        }
        
        public static string PropertyName {
            get {
                return Keys_SR.GetString("PropertyName");
            }
        }
        
        public static string PropertyPath_Info {
            get {
                return Keys_SR.GetString("PropertyPath_Info");
            }
        }
        
        public static string PropertyType {
            get {
                return Keys_SR.GetString("PropertyType");
            }
        }
        
        public static string ProposalInsteadReconciliation {
            get {
                return Keys_SR.GetString("ProposalInsteadReconciliation");
            }
        }
        
        public static string ProvideLinkToObject {
            get {
                return Keys_SR.GetString("ProvideLinkToObject");
            }
        }
        
        public static string Public {
            get {
                return Keys_SR.GetString("Public");
            }
        }
        
        public static string PublicAppSetting {
            get {
                return Keys_SR.GetString("PublicAppSetting");
            }
        }
        
        public static string PublicDashboardsRights {
            get {
                return Keys_SR.GetString("PublicDashboardsRights");
            }
        }
        
        public static string PublicSCSUrl {
            get {
                return Keys_SR.GetString("PublicSCSUrl");
            }
        }
        
        public static string PublicSXAUrl {
            get {
                return Keys_SR.GetString("PublicSXAUrl");
            }
        }
        
        public static string PublicURLs {
            get {
                return Keys_SR.GetString("PublicURLs");
            }
        }
        
        public static string Purple {
            get {
                return Keys_SR.GetString("Purple");
            }
        }
        
        public static string Quarter {
            get {
                return Keys_SR.GetString("Quarter");
            }
        }
        
        public static string Radar {
            get {
                return Keys_SR.GetString("Radar");
            }
        }
        
        public static string RadarArea {
            get {
                return Keys_SR.GetString("RadarArea");
            }
        }
        
        public static string RadarColumn {
            get {
                return Keys_SR.GetString("RadarColumn");
            }
        }
        
        public static string RadarLine {
            get {
                return Keys_SR.GetString("RadarLine");
            }
        }
        
        public static string RawValue {
            get {
                return Keys_SR.GetString("RawValue");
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
        
        public static string RcnRuleParamDatePart {
            get {
                return Keys_SR.GetString("RcnRuleParamDatePart");
            }
        }
        
        public static string RcnRuleParamEndDate {
            get {
                return Keys_SR.GetString("RcnRuleParamEndDate");
            }
        }
        
        public static string RcnRuleParamExpressionToFind {
            get {
                return Keys_SR.GetString("RcnRuleParamExpressionToFind");
            }
        }
        
        public static string RcnRuleParamFormat {
            get {
                return Keys_SR.GetString("RcnRuleParamFormat");
            }
        }
        
        public static string RcnRuleParamLength {
            get {
                return Keys_SR.GetString("RcnRuleParamLength");
            }
        }
        
        public static string RcnRuleParamOption {
            get {
                return Keys_SR.GetString("RcnRuleParamOption");
            }
        }
        
        public static string RcnRuleParamStartPosition {
            get {
                return Keys_SR.GetString("RcnRuleParamStartPosition");
            }
        }
        
        public static string RcnRuleParamToString {
            get {
                return Keys_SR.GetString("RcnRuleParamToString");
            }
        }
        
        public static string RcnRuleParamTrimingSymbol {
            get {
                return Keys_SR.GetString("RcnRuleParamTrimingSymbol");
            }
        }
        
        public static string Ready {
            get {
                return Keys_SR.GetString("Ready");
            }
        }
        
        public static string ReasonCode {
            get {
                return Keys_SR.GetString("ReasonCode");
            }
        }
        
        public static string Reasons {
            get {
                return Keys_SR.GetString("Reasons");
            }
        }
        
        public static string ReasonsCount {
            get {
                return Keys_SR.GetString("ReasonsCount");
            }
        }
        
        public static string ReasonsHash {
            get {
                return Keys_SR.GetString("ReasonsHash");
            }
        }
        
        public static string RecalcStrategy {
            get {
                return Keys_SR.GetString("RecalcStrategy");
            }
        }
        
        public static string RecErrDiscrepancyNotAllowedd(object currentD, object allowedD) {
            return Keys_SR.GetString("RecErrDiscrepancyNotAllowedd", new object[] {
                        currentD,
                        allowedD});
        }
        
        public static string RecErrDiscrepancyNotZero {
            get {
                return Keys_SR.GetString("RecErrDiscrepancyNotZero");
            }
        }
        
        public static string RecErrDiscrepancyNotZeroFunc(object currentD) {
            return Keys_SR.GetString("RecErrDiscrepancyNotZeroFunc", new object[] {
                        currentD});
        }
        
        public static string ReconciledEntityDefStatus_NotReconciled {
            get {
                return Keys_SR.GetString("ReconciledEntityDefStatus_NotReconciled");
            }
        }
        
        public static string ReconciledEntityDefStatus_Reconciled {
            get {
                return Keys_SR.GetString("ReconciledEntityDefStatus_Reconciled");
            }
        }
        
        public static string ReconciledEntityState_Canceled {
            get {
                return Keys_SR.GetString("ReconciledEntityState_Canceled");
            }
        }
        
        public static string ReconciledEntityState_CancellationProposal {
            get {
                return Keys_SR.GetString("ReconciledEntityState_CancellationProposal");
            }
        }
        
        public static string ReconciledEntityState_NotReconciled {
            get {
                return Keys_SR.GetString("ReconciledEntityState_NotReconciled");
            }
        }
        
        public static string ReconciledEntityState_PreCanceled {
            get {
                return Keys_SR.GetString("ReconciledEntityState_PreCanceled");
            }
        }
        
        public static string ReconciledEntityState_PreReconciled {
            get {
                return Keys_SR.GetString("ReconciledEntityState_PreReconciled");
            }
        }
        
        public static string ReconciledEntityState_ProposalCancellation {
            get {
                return Keys_SR.GetString("ReconciledEntityState_ProposalCancellation");
            }
        }
        
        public static string ReconciledEntityState_Reconciled {
            get {
                return Keys_SR.GetString("ReconciledEntityState_Reconciled");
            }
        }
    }
}
