namespace BRADEREX.Administration.Web {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR {
        
        internal SR() {
        }
        
        public static string Accept {
            get {
                return Keys_SR.GetString(Keys_SR.Accept);
            }
        }
        
        public static string AcceptAll {
            get {
                return Keys_SR.GetString(Keys_SR.AcceptAll);
            }
        }
        
        public static string AcceptAllMessage {
            get {
                return Keys_SR.GetString(Keys_SR.AcceptAllMessage);
            }
        }
        
        public static string AcceptMessage {
            get {
                return Keys_SR.GetString(Keys_SR.AcceptMessage);
            }
        }
        
        public static string ActivateFor {
            get {
                return Keys_SR.GetString(Keys_SR.ActivateFor);
            }
        }
        
        public static string AddCondition {
            get {
                return Keys_SR.GetString(Keys_SR.AddCondition);
            }
        }
        
        public static string AddGroup {
            get {
                return Keys_SR.GetString(Keys_SR.AddGroup);
            }
        }
        
        public static string AlertFilterExpression(object alertCode) {
            return Keys_SR.GetString(Keys_SR.AlertFilterExpression, new object[] { alertCode });
        }
        
        public static string AllowedModulesList {
            get {
                return Keys_SR.GetString(Keys_SR.AllowedModulesList);
            }
        }
        
        public static string AppData {
            get {
                return Keys_SR.GetString(Keys_SR.AppData);
            }
        }
        
        public static string AppInfo {
            get {
                return Keys_SR.GetString(Keys_SR.AppInfo);
            }
        }
        
        public static string ApplyTo(object rightName) {
            return Keys_SR.GetString(Keys_SR.ApplyTo, new object[] { rightName });
        }
        
        public static string ApplyToLink(object rightName) {
            return Keys_SR.GetString(Keys_SR.ApplyToLink, new object[] { rightName });
        }
        
        public static string AppVer {
            get {
                return Keys_SR.GetString(Keys_SR.AppVer);
            }
        }
        
        public static string AreaName {
            get {
                return Keys_SR.GetString(Keys_SR.AreaName);
            }
        }
        
        public static string AttachedFieldsCount {
            get {
                return Keys_SR.GetString(Keys_SR.AttachedFieldsCount);
            }
        }
        
        public static string AuditData {
            get {
                return Keys_SR.GetString(Keys_SR.AuditData);
            }
        }
        
        public static string BankFileInformationPage {
            get {
                return Keys_SR.GetString(Keys_SR.BankFileInformationPage);
            }
        }
        
        public static string BatchCreate {
            get {
                return Keys_SR.GetString(Keys_SR.BatchCreate);
            }
        }
        
        public static string BatchExecutorStatus {
            get {
                return Keys_SR.GetString(Keys_SR.BatchExecutorStatus);
            }
        }
        
        public static string BatchOperations {
            get {
                return Keys_SR.GetString(Keys_SR.BatchOperations);
            }
        }
        
        public static string Behavior {
            get {
                return Keys_SR.GetString(Keys_SR.Behavior);
            }
        }
        
        public static string BlankSeparator {
            get {
                return Keys_SR.GetString(Keys_SR.BlankSeparator);
            }
        }
        
        public static string ByRunID {
            get {
                return Keys_SR.GetString(Keys_SR.ByRunID);
            }
        }
        
        public static string Calculated {
            get {
                return Keys_SR.GetString(Keys_SR.Calculated);
            }
        }
        
        public static string CannotApplyCondsMsg {
            get {
                return Keys_SR.GetString(Keys_SR.CannotApplyCondsMsg);
            }
        }
        
        public static string CanReimport {
            get {
                return Keys_SR.GetString(Keys_SR.CanReimport);
            }
        }
        
        public static string Cash {
            get {
                return Keys_SR.GetString(Keys_SR.Cash);
            }
        }
        
        public static string CheckResult {
            get {
                return Keys_SR.GetString(Keys_SR.CheckResult);
            }
        }
        
        public static string CheckType {
            get {
                return Keys_SR.GetString(Keys_SR.CheckType);
            }
        }
        
        public static string CheckUpdate {
            get {
                return Keys_SR.GetString(Keys_SR.CheckUpdate);
            }
        }
        
        public static string ChooseActionRole {
            get {
                return Keys_SR.GetString(Keys_SR.ChooseActionRole);
            }
        }
        
        public static string Conditions {
            get {
                return Keys_SR.GetString(Keys_SR.Conditions);
            }
        }
        
        public static string ConsentCheckTokenUpdate {
            get {
                return Keys_SR.GetString(Keys_SR.ConsentCheckTokenUpdate);
            }
        }
        
        public static string CreationDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.CreationDateTime);
            }
        }
        
        public static string CryptoKeyWarning {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning);
            }
        }
        
        public static string CryptoKeyWarning1 {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning1);
            }
        }
        
        public static string CryptoKeyWarning2 {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning2);
            }
        }
        
        public static string CryptoKeyWarning3 {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning3);
            }
        }
        
        public static string CryptoKeyWarning4 {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning4);
            }
        }
        
        public static string CryptoKeyWarning5 {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning5);
            }
        }
        
        public static string CryptoKeyWarning6 {
            get {
                return Keys_SR.GetString(Keys_SR.CryptoKeyWarning6);
            }
        }
        
        public static string DataType {
            get {
                return Keys_SR.GetString(Keys_SR.DataType);
            }
        }
        
        public static string DBManagement {
            get {
                return Keys_SR.GetString(Keys_SR.DBManagement);
            }
        }
        
        public static string DBName {
            get {
                return Keys_SR.GetString(Keys_SR.DBName);
            }
        }
        
        public static string DBServerName {
            get {
                return Keys_SR.GetString(Keys_SR.DBServerName);
            }
        }
        
        public static string DBVer {
            get {
                return Keys_SR.GetString(Keys_SR.DBVer);
            }
        }
        
        public static string DecimalFormatComma {
            get {
                return Keys_SR.GetString(Keys_SR.DecimalFormatComma);
            }
        }
        
        public static string DecimalFormatDot {
            get {
                return Keys_SR.GetString(Keys_SR.DecimalFormatDot);
            }
        }
        
        public static string DecimalFormatNone {
            get {
                return Keys_SR.GetString(Keys_SR.DecimalFormatNone);
            }
        }
        
        public static string Decline {
            get {
                return Keys_SR.GetString(Keys_SR.Decline);
            }
        }
        
        public static string DeclineAll {
            get {
                return Keys_SR.GetString(Keys_SR.DeclineAll);
            }
        }
        
        public static string DeclineAllMessage {
            get {
                return Keys_SR.GetString(Keys_SR.DeclineAllMessage);
            }
        }
        
        public static string DeclineMessage {
            get {
                return Keys_SR.GetString(Keys_SR.DeclineMessage);
            }
        }
        
        public static string DetailCashResults {
            get {
                return Keys_SR.GetString(Keys_SR.DetailCashResults);
            }
        }
        
        public static string DetailView {
            get {
                return Keys_SR.GetString(Keys_SR.DetailView);
            }
        }
        
        public static string DsblOneAlrtForAllWarning(object showIdsLocalized) {
            return Keys_SR.GetString(Keys_SR.DsblOneAlrtForAllWarning, new object[] { showIdsLocalized });
        }
        
        public static string DSignConsentOkTokenUpdated {
            get {
                return Keys_SR.GetString(Keys_SR.DSignConsentOkTokenUpdated);
            }
        }
        
        public static string DSignManagement {
            get {
                return Keys_SR.GetString(Keys_SR.DSignManagement);
            }
        }
        
        public static string DSignNotAvailable {
            get {
                return Keys_SR.GetString(Keys_SR.DSignNotAvailable);
            }
        }
        
        public static string Empty {
            get {
                return Keys_SR.GetString(Keys_SR.Empty);
            }
        }
        
        public static string EportFolderProps {
            get {
                return Keys_SR.GetString(Keys_SR.EportFolderProps);
            }
        }
        
        public static string ErrorCode {
            get {
                return Keys_SR.GetString(Keys_SR.ErrorCode);
            }
        }
        
        public static string EventDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.EventDateTime);
            }
        }
        
        public static string ExcludeDuplicate {
            get {
                return Keys_SR.GetString(Keys_SR.ExcludeDuplicate);
            }
        }
        
        public static string FileData {
            get {
                return Keys_SR.GetString(Keys_SR.FileData);
            }
        }
        
        public static string FileFields {
            get {
                return Keys_SR.GetString(Keys_SR.FileFields);
            }
        }
        
        public static string FilePath {
            get {
                return Keys_SR.GetString(Keys_SR.FilePath);
            }
        }
        
        public static string FileType {
            get {
                return Keys_SR.GetString(Keys_SR.FileType);
            }
        }
        
        public static string Formats {
            get {
                return Keys_SR.GetString(Keys_SR.Formats);
            }
        }
        
        public static string FormCacheStatus {
            get {
                return Keys_SR.GetString(Keys_SR.FormCacheStatus);
            }
        }
        
        public static string FormDetailesCacheStatus {
            get {
                return Keys_SR.GetString(Keys_SR.FormDetailesCacheStatus);
            }
        }
        
        public static string FromDate {
            get {
                return Keys_SR.GetString(Keys_SR.FromDate);
            }
        }
        
        public static string FTSIManagement {
            get {
                return Keys_SR.GetString(Keys_SR.FTSIManagement);
            }
        }
        
        public static string FunctionalRightsViewer {
            get {
                return Keys_SR.GetString(Keys_SR.FunctionalRightsViewer);
            }
        }
        
        public static string General {
            get {
                return Keys_SR.GetString(Keys_SR.General);
            }
        }
        
        public static string GeneralInfo {
            get {
                return Keys_SR.GetString(Keys_SR.GeneralInfo);
            }
        }
        
        public static string Grant {
            get {
                return Keys_SR.GetString(Keys_SR.Grant);
            }
        }
        
        public static string GrantConsent {
            get {
                return Keys_SR.GetString(Keys_SR.GrantConsent);
            }
        }
        
        public static string GroupCustom {
            get {
                return Keys_SR.GetString(Keys_SR.GroupCustom);
            }
        }
        
        public static string IfCondition {
            get {
                return Keys_SR.GetString(Keys_SR.IfCondition);
            }
        }
        
        public static string IfConditions {
            get {
                return Keys_SR.GetString(Keys_SR.IfConditions);
            }
        }
        
        public static string Import {
            get {
                return Keys_SR.GetString(Keys_SR.Import);
            }
        }
        
        public static string ImportBtn {
            get {
                return Keys_SR.GetString(Keys_SR.ImportBtn);
            }
        }
        
        public static string ImportedPerc {
            get {
                return Keys_SR.GetString(Keys_SR.ImportedPerc);
            }
        }
        
        public static string ImportExcel {
            get {
                return Keys_SR.GetString(Keys_SR.ImportExcel);
            }
        }
        
        public static string ImportFile {
            get {
                return Keys_SR.GetString(Keys_SR.ImportFile);
            }
        }
        
        public static string ImportFiles {
            get {
                return Keys_SR.GetString(Keys_SR.ImportFiles);
            }
        }
        
        public static string ImportProfiles {
            get {
                return Keys_SR.GetString(Keys_SR.ImportProfiles);
            }
        }
        
        public static string ImportSecPolicies {
            get {
                return Keys_SR.GetString(Keys_SR.ImportSecPolicies);
            }
        }
        
        public static string ImportStructure {
            get {
                return Keys_SR.GetString(Keys_SR.ImportStructure);
            }
        }
        
        public static string ImportStructures {
            get {
                return Keys_SR.GetString(Keys_SR.ImportStructures);
            }
        }
        
        public static string ImportUserRoles {
            get {
                return Keys_SR.GetString(Keys_SR.ImportUserRoles);
            }
        }
        
        public static string Inaccessible {
            get {
                return Keys_SR.GetString(Keys_SR.Inaccessible);
            }
        }
        
        public static string Information {
            get {
                return Keys_SR.GetString(Keys_SR.Information);
            }
        }
        
        public static string InitialData {
            get {
                return Keys_SR.GetString(Keys_SR.InitialData);
            }
        }
        
        public static string Initiator {
            get {
                return Keys_SR.GetString(Keys_SR.Initiator);
            }
        }
        
        public static string initVsModCondOnlyBothCkTp(object condName) {
            return Keys_SR.GetString(Keys_SR.initVsModCondOnlyBothCkTp, new object[] { condName });
        }
        
        public static string Is {
            get {
                return Keys_SR.GetString(Keys_SR.Is);
            }
        }
        
        public static string JobDoesntExist {
            get {
                return Keys_SR.GetString(Keys_SR.JobDoesntExist);
            }
        }
        
        public static string JobDoesntHaveEntity {
            get {
                return Keys_SR.GetString(Keys_SR.JobDoesntHaveEntity);
            }
        }
        
        public static string LastModifiedDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.LastModifiedDateTime);
            }
        }
        
        public static string LastState {
            get {
                return Keys_SR.GetString(Keys_SR.LastState);
            }
        }
        
        public static string LetterCategory {
            get {
                return Keys_SR.GetString(Keys_SR.LetterCategory);
            }
        }
        
        public static string LinkedRightNotSupportCkTps(object linkedRightName, object checkTypes) {
            return Keys_SR.GetString(Keys_SR.LinkedRightNotSupportCkTps, new object[] { linkedRightName, checkTypes });
        }
        
        public static string LinkedToCondsOf(object refRightName) {
            return Keys_SR.GetString(Keys_SR.LinkedToCondsOf, new object[] { refRightName });
        }
        
        public static string LoggingManagement {
            get {
                return Keys_SR.GetString(Keys_SR.LoggingManagement);
            }
        }
        
        public static string LogStatus {
            get {
                return Keys_SR.GetString(Keys_SR.LogStatus);
            }
        }
        
        public static string LogType {
            get {
                return Keys_SR.GetString(Keys_SR.LogType);
            }
        }
        
        public static string LuceneDBPath {
            get {
                return Keys_SR.GetString(Keys_SR.LuceneDBPath);
            }
        }
        
        public static string MailTemplate {
            get {
                return Keys_SR.GetString(Keys_SR.MailTemplate);
            }
        }
        
        public static string MissingFields {
            get {
                return Keys_SR.GetString(Keys_SR.MissingFields);
            }
        }
        
        public static string ModificationDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.ModificationDateTime);
            }
        }
        
        public static string More1Ent {
            get {
                return Keys_SR.GetString(Keys_SR.More1Ent);
            }
        }
        
        public static string MyTaskToday {
            get {
                return Keys_SR.GetString(Keys_SR.MyTaskToday);
            }
        }
        
        public static string MyToday {
            get {
                return Keys_SR.GetString(Keys_SR.MyToday);
            }
        }
        
        public static string NoAttachmentFile {
            get {
                return Keys_SR.GetString(Keys_SR.NoAttachmentFile);
            }
        }
        
        public static string NoEnt {
            get {
                return Keys_SR.GetString(Keys_SR.NoEnt);
            }
        }
        
        public static string NoFileFound {
            get {
                return Keys_SR.GetString(Keys_SR.NoFileFound);
            }
        }
        
        public static string NoImportedStatements {
            get {
                return Keys_SR.GetString(Keys_SR.NoImportedStatements);
            }
        }
        
        public static string NoModulesToPost {
            get {
                return Keys_SR.GetString(Keys_SR.NoModulesToPost);
            }
        }
        
        public static string NoneSeparator {
            get {
                return Keys_SR.GetString(Keys_SR.NoneSeparator);
            }
        }
        
        public static string NonScheduled {
            get {
                return Keys_SR.GetString(Keys_SR.NonScheduled);
            }
        }
        
        public static string NoStructureSelected {
            get {
                return Keys_SR.GetString(Keys_SR.NoStructureSelected);
            }
        }
        
        public static string NotEmpty {
            get {
                return Keys_SR.GetString(Keys_SR.NotEmpty);
            }
        }
        
        public static string NotEnoughRights {
            get {
                return Keys_SR.GetString(Keys_SR.NotEnoughRights);
            }
        }
        
        public static string ODataStatus {
            get {
                return Keys_SR.GetString(Keys_SR.ODataStatus);
            }
        }
        
        public static string OverrideBC {
            get {
                return Keys_SR.GetString(Keys_SR.OverrideBC);
            }
        }
        
        public static string PageApp {
            get {
                return Keys_SR.GetString(Keys_SR.PageApp);
            }
        }
        
        public static string PageDB {
            get {
                return Keys_SR.GetString(Keys_SR.PageDB);
            }
        }
        
        public static string PageSecurity {
            get {
                return Keys_SR.GetString(Keys_SR.PageSecurity);
            }
        }
        
        public static string PageTools {
            get {
                return Keys_SR.GetString(Keys_SR.PageTools);
            }
        }
        
        public static string Path {
            get {
                return Keys_SR.GetString(Keys_SR.Path);
            }
        }
        
        public static string PlatformManagement {
            get {
                return Keys_SR.GetString(Keys_SR.PlatformManagement);
            }
        }
        
        public static string Policies {
            get {
                return Keys_SR.GetString(Keys_SR.Policies);
            }
        }
        
        public static string Policy_ApplicabilityHint {
            get {
                return Keys_SR.GetString(Keys_SR.Policy_ApplicabilityHint);
            }
        }
        
        public static string Policy_ApplicabilityHintXEye {
            get {
                return Keys_SR.GetString(Keys_SR.Policy_ApplicabilityHintXEye);
            }
        }
        
        public static string Policy_AvailabilityHint {
            get {
                return Keys_SR.GetString(Keys_SR.Policy_AvailabilityHint);
            }
        }
        
        public static string PostProcFields {
            get {
                return Keys_SR.GetString(Keys_SR.PostProcFields);
            }
        }
        
        public static string PostTo {
            get {
                return Keys_SR.GetString(Keys_SR.PostTo);
            }
        }
        
        public static string PrivateKeyPath {
            get {
                return Keys_SR.GetString(Keys_SR.PrivateKeyPath);
            }
        }
        
        public static string Proceed {
            get {
                return Keys_SR.GetString(Keys_SR.Proceed);
            }
        }
        
        public static string Processing {
            get {
                return Keys_SR.GetString(Keys_SR.Processing);
            }
        }
        
        public static string Property {
            get {
                return Keys_SR.GetString(Keys_SR.Property);
            }
        }
        
        public static string ReasonsCount {
            get {
                return Keys_SR.GetString(Keys_SR.ReasonsCount);
            }
        }
        
        public static string Reconciliation {
            get {
                return Keys_SR.GetString(Keys_SR.Reconciliation);
            }
        }
        
        public static string Recreate {
            get {
                return Keys_SR.GetString(Keys_SR.Recreate);
            }
        }
        
        public static string ReCreateIndex {
            get {
                return Keys_SR.GetString(Keys_SR.ReCreateIndex);
            }
        }
        
        public static string ReCreateIndexDialog {
            get {
                return Keys_SR.GetString(Keys_SR.ReCreateIndexDialog);
            }
        }
        
        public static string ReCreateIndexWarning {
            get {
                return Keys_SR.GetString(Keys_SR.ReCreateIndexWarning);
            }
        }
        
        public static string RedisStatus {
            get {
                return Keys_SR.GetString(Keys_SR.RedisStatus);
            }
        }
        
        public static string RefByCondsOfFolRights {
            get {
                return Keys_SR.GetString(Keys_SR.RefByCondsOfFolRights);
            }
        }
        
        public static string Refresh {
            get {
                return Keys_SR.GetString(Keys_SR.Refresh);
            }
        }
        
        public static string ReimportAll {
            get {
                return Keys_SR.GetString(Keys_SR.ReimportAll);
            }
        }
        
        public static string ReimportChecked {
            get {
                return Keys_SR.GetString(Keys_SR.ReimportChecked);
            }
        }
        
        public static string ReimportFailed {
            get {
                return Keys_SR.GetString(Keys_SR.ReimportFailed);
            }
        }
        
        public static string ReimportImpossible {
            get {
                return Keys_SR.GetString(Keys_SR.ReimportImpossible);
            }
        }
        
        public static string ReimportSuccess {
            get {
                return Keys_SR.GetString(Keys_SR.ReimportSuccess);
            }
        }
        
        public static string RejectData {
            get {
                return Keys_SR.GetString(Keys_SR.RejectData);
            }
        }
        
        public static string RemoveLinkTo(object rightName) {
            return Keys_SR.GetString(Keys_SR.RemoveLinkTo, new object[] { rightName });
        }
        
        public static string RightIsAlrdLinkedTo(object rightName, object refRightName) {
            return Keys_SR.GetString(Keys_SR.RightIsAlrdLinkedTo, new object[] { rightName, refRightName });
        }
        
        public static string RightIsRefByRights(object rightName) {
            return Keys_SR.GetString(Keys_SR.RightIsRefByRights, new object[] { rightName });
        }
        
        public static string RightNotSupportCkTps(object rightName) {
            return Keys_SR.GetString(Keys_SR.RightNotSupportCkTps, new object[] { rightName });
        }
        
        public static string Role {
            get {
                return Keys_SR.GetString(Keys_SR.Role);
            }
        }
        
        public static string RunFileImport {
            get {
                return Keys_SR.GetString(Keys_SR.RunFileImport);
            }
        }
        
        public static string RunFileImportDialog {
            get {
                return Keys_SR.GetString(Keys_SR.RunFileImportDialog);
            }
        }
        
        public static string RunFilesImport {
            get {
                return Keys_SR.GetString(Keys_SR.RunFilesImport);
            }
        }
        
        public static string RunFilesImportDialog {
            get {
                return Keys_SR.GetString(Keys_SR.RunFilesImportDialog);
            }
        }
        
        public static string RunFolderImport {
            get {
                return Keys_SR.GetString(Keys_SR.RunFolderImport);
            }
        }
        
        public static string RunFolderImportDialog {
            get {
                return Keys_SR.GetString(Keys_SR.RunFolderImportDialog);
            }
        }
        
        public static string Running {
            get {
                return Keys_SR.GetString(Keys_SR.Running);
            }
        }
        
        public static string SaveAsExcel {
            get {
                return Keys_SR.GetString(Keys_SR.SaveAsExcel);
            }
        }
        
        public static string SByRightsViewer {
            get {
                return Keys_SR.GetString(Keys_SR.SByRightsViewer);
            }
        }
        
        public static string Scheduled {
            get {
                return Keys_SR.GetString(Keys_SR.Scheduled);
            }
        }
        
        public static string SchemaName {
            get {
                return Keys_SR.GetString(Keys_SR.SchemaName);
            }
        }
        
        public static string SDataStatus {
            get {
                return Keys_SR.GetString(Keys_SR.SDataStatus);
            }
        }
        
        public static string SearchFields {
            get {
                return Keys_SR.GetString(Keys_SR.SearchFields);
            }
        }
        
        public static string SearchIndex {
            get {
                return Keys_SR.GetString(Keys_SR.SearchIndex);
            }
        }
        
        public static string SecurityManagement {
            get {
                return Keys_SR.GetString(Keys_SR.SecurityManagement);
            }
        }
        
        public static string SecurityPolicies {
            get {
                return Keys_SR.GetString(Keys_SR.SecurityPolicies);
            }
        }
        
        public static string SecurityViewerFilterHint1 {
            get {
                return Keys_SR.GetString(Keys_SR.SecurityViewerFilterHint1);
            }
        }
        
        public static string SecurityViewerFilterHint2 {
            get {
                return Keys_SR.GetString(Keys_SR.SecurityViewerFilterHint2);
            }
        }
        
        public static string SecurityViewerFilterPlaceholder {
            get {
                return Keys_SR.GetString(Keys_SR.SecurityViewerFilterPlaceholder);
            }
        }
        
        public static string ServerName {
            get {
                return Keys_SR.GetString(Keys_SR.ServerName);
            }
        }
        
        public static string SetupCondsErrorProcessNotExist {
            get {
                return Keys_SR.GetString(Keys_SR.SetupCondsErrorProcessNotExist);
            }
        }
        
        public static string ShowDetails {
            get {
                return Keys_SR.GetString(Keys_SR.ShowDetails);
            }
        }
        
        public static string Simplified {
            get {
                return Keys_SR.GetString(Keys_SR.Simplified);
            }
        }
        
        public static string Steps {
            get {
                return Keys_SR.GetString(Keys_SR.Steps);
            }
        }
        
        public static string StepUserAction {
            get {
                return Keys_SR.GetString(Keys_SR.StepUserAction);
            }
        }
        
        public static string Stopped {
            get {
                return Keys_SR.GetString(Keys_SR.Stopped);
            }
        }
        
        public static string SyncWithDB {
            get {
                return Keys_SR.GetString(Keys_SR.SyncWithDB);
            }
        }
        
        public static string TestEmail {
            get {
                return Keys_SR.GetString(Keys_SR.TestEmail);
            }
        }
        
        public static string Than {
            get {
                return Keys_SR.GetString(Keys_SR.Than);
            }
        }
        
        public static string Then {
            get {
                return Keys_SR.GetString(Keys_SR.Then);
            }
        }
        
        public static string ToDate {
            get {
                return Keys_SR.GetString(Keys_SR.ToDate);
            }
        }
        
        public static string Type {
            get {
                return Keys_SR.GetString(Keys_SR.Type);
            }
        }
        
        public static string UDFDef {
            get {
                return Keys_SR.GetString(Keys_SR.UDFDef);
            }
        }
        
        public static string UndoPostingTo {
            get {
                return Keys_SR.GetString(Keys_SR.UndoPostingTo);
            }
        }
        
        public static string UndoStatementsPostingDialog {
            get {
                return Keys_SR.GetString(Keys_SR.UndoStatementsPostingDialog);
            }
        }
        
        public static string UserCode {
            get {
                return Keys_SR.GetString(Keys_SR.UserCode);
            }
        }
        
        public static string UserDescription {
            get {
                return Keys_SR.GetString(Keys_SR.UserDescription);
            }
        }
        
        public static string UserEmail {
            get {
                return Keys_SR.GetString(Keys_SR.UserEmail);
            }
        }
        
        public static string UserId {
            get {
                return Keys_SR.GetString(Keys_SR.UserId);
            }
        }
        
        public static string UserName {
            get {
                return Keys_SR.GetString(Keys_SR.UserName);
            }
        }
        
        public static string UserRolesListCaption {
            get {
                return Keys_SR.GetString(Keys_SR.UserRolesListCaption);
            }
        }
        
        public static string Users {
            get {
                return Keys_SR.GetString(Keys_SR.Users);
            }
        }
        
        public static string UsersHavingThisRole {
            get {
                return Keys_SR.GetString(Keys_SR.UsersHavingThisRole);
            }
        }
        
        public static string UsersToDeliver {
            get {
                return Keys_SR.GetString(Keys_SR.UsersToDeliver);
            }
        }
        
        public static string ValidErrPresent {
            get {
                return Keys_SR.GetString(Keys_SR.ValidErrPresent);
            }
        }
        
        public static string ViewResult {
            get {
                return Keys_SR.GetString(Keys_SR.ViewResult);
            }
        }
        
        public static string VisualizationType {
            get {
                return Keys_SR.GetString(Keys_SR.VisualizationType);
            }
        }
        
        public static string WithMessage {
            get {
                return Keys_SR.GetString(Keys_SR.WithMessage);
            }
        }
        
        public static string XEyeCurrentActiveStep {
            get {
                return Keys_SR.GetString(Keys_SR.XEyeCurrentActiveStep);
            }
        }
        
        public static string XEyeProcessNotFound {
            get {
                return Keys_SR.GetString(Keys_SR.XEyeProcessNotFound);
            }
        }
        
        public static string XEyeStepsInWorkflow {
            get {
                return Keys_SR.GetString(Keys_SR.XEyeStepsInWorkflow);
            }
        }
        
        public static string XEyeTicketsGridRightCode {
            get {
                return Keys_SR.GetString(Keys_SR.XEyeTicketsGridRightCode);
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public static string ChangePassword {
            get {
                return Keys_SR.GetString(Keys_SR.ChangePassword);
            }
        }
        
        public static string ChangeSageIdPassword {
            get {
                return Keys_SR.GetString(Keys_SR.ChangeSageIdPassword);
            }
        }
        
        public static string Code {
            get {
                return Keys_SR.GetString(Keys_SR.Code);
            }
        }
        
        public static string ConfirmPassword {
            get {
                return Keys_SR.GetString(Keys_SR.ConfirmPassword);
            }
        }
        
        public static string Contacts {
            get {
                return Keys_SR.GetString(Keys_SR.Contacts);
            }
        }
        
        public static string CreateDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.CreateDateTime);
            }
        }
        
        public static string CronSchedule {
            get {
                return Keys_SR.GetString(Keys_SR.CronSchedule);
            }
        }
        
        public static string CurrentPassword {
            get {
                return Keys_SR.GetString(Keys_SR.CurrentPassword);
            }
        }
        
        public static string Data {
            get {
                return Keys_SR.GetString(Keys_SR.Data);
            }
        }
        
        public static string DataBag {
            get {
                return Keys_SR.GetString(Keys_SR.DataBag);
            }
        }
        
        public static string DownloadFile {
            get {
                return Keys_SR.GetString(Keys_SR.DownloadFile);
            }
        }
        
        public static string EntityName {
            get {
                return Keys_SR.GetString(Keys_SR.EntityName);
            }
        }
        
        public static string GeneralInformation {
            get {
                return Keys_SR.GetString(Keys_SR.GeneralInformation);
            }
        }
        
        public static string HandlerName {
            get {
                return Keys_SR.GetString(Keys_SR.HandlerName);
            }
        }
        
        public static string Id {
            get {
                return Keys_SR.GetString(Keys_SR.Id);
            }
        }
        
        public static string ImpossibleDeletePersonalProfile {
            get {
                return Keys_SR.GetString(Keys_SR.ImpossibleDeletePersonalProfile);
            }
        }
        
        public static string ImpossibleEditDefaultProfile {
            get {
                return Keys_SR.GetString(Keys_SR.ImpossibleEditDefaultProfile);
            }
        }
        
        public static string IsPredefined {
            get {
                return Keys_SR.GetString(Keys_SR.IsPredefined);
            }
        }
        
        public static string JobEntity {
            get {
                return Keys_SR.GetString(Keys_SR.JobEntity);
            }
        }
        
        public static string JobName {
            get {
                return Keys_SR.GetString(Keys_SR.JobName);
            }
        }
        
        public static string LastRunDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.LastRunDateTime);
            }
        }
        
        public static string LastRunDuration {
            get {
                return Keys_SR.GetString(Keys_SR.LastRunDuration);
            }
        }
        
        public static string LastRunState {
            get {
                return Keys_SR.GetString(Keys_SR.LastRunState);
            }
        }
        
        public static string MapToExistingSageID {
            get {
                return Keys_SR.GetString(Keys_SR.MapToExistingSageID);
            }
        }
        
        public static string MapToNewSageID {
            get {
                return Keys_SR.GetString(Keys_SR.MapToNewSageID);
            }
        }
        
        public static string NewPassword {
            get {
                return Keys_SR.GetString(Keys_SR.NewPassword);
            }
        }
        
        public static string Password {
            get {
                return Keys_SR.GetString(Keys_SR.Password);
            }
        }
        
        public static string Result {
            get {
                return Keys_SR.GetString(Keys_SR.Result);
            }
        }
        
        public static string RunCount {
            get {
                return Keys_SR.GetString(Keys_SR.RunCount);
            }
        }
        
        public static string SageID {
            get {
                return Keys_SR.GetString(Keys_SR.SageID);
            }
        }
        
        public static string State {
            get {
                return Keys_SR.GetString(Keys_SR.State);
            }
        }
        
        public static string UnregisterSageID {
            get {
                return Keys_SR.GetString(Keys_SR.UnregisterSageID);
            }
        }
        
        public static string UnregisteringSageIdFailed {
            get {
                return Keys_SR.GetString(Keys_SR.UnregisteringSageIdFailed);
            }
        }
        
        public static string UnregisteringSageIdSucceeded {
            get {
                return Keys_SR.GetString(Keys_SR.UnregisteringSageIdSucceeded);
            }
        }
        
        public static string UserIsAlreadyMappedToSageID {
            get {
                return Keys_SR.GetString(Keys_SR.UserIsAlreadyMappedToSageID);
            }
        }
        
        public static string LastLoginDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.LastLoginDateTime);
            }
        }
        
        public static string LastPasswordChangedDateTime {
            get {
                return Keys_SR.GetString(Keys_SR.LastPasswordChangedDateTime);
            }
        }
        
        public static string UserSettings {
            get {
                return Keys_SR.GetString(Keys_SR.UserSettings);
            }
        }
        
        public static string IsLocked {
            get {
                return Keys_SR.GetString(Keys_SR.IsLocked);
            }
        }
        
        public static string Roles {
            get {
                return Keys_SR.GetString(Keys_SR.Roles);
            }
        }
        
        public class Keys_SR {
            
            public const string LastLoginDateTime = "LastLoginDateTime";
            
            public const string LastPasswordChangedDateTime = "LastPasswordChangedDateTime";
            
            public const string UserSettings = "UserSettings";
            
            public const string IsLocked = "IsLocked";
            
            public const string Roles = "Roles";
            
            public const string ChangePassword = "ChangePassword";
            
            public const string ChangeSageIdPassword = "ChangeSageIdPassword";
            
            public const string Code = "Code";
            
            public const string ConfirmPassword = "ConfirmPassword";
            
            public const string Contacts = "Contacts";
            
            public const string CreateDateTime = "CreateDateTime";
            
            public const string CronSchedule = "CronSchedule";
            
            public const string CurrentPassword = "CurrentPassword";
            
            public const string Data = "Data";
            
            public const string DataBag = "DataBag";
            
            public const string DownloadFile = "DownloadFile";
            
            public const string EntityName = "EntityName";
            
            public const string GeneralInformation = "GeneralInformation";
            
            public const string HandlerName = "HandlerName";
            
            public const string Id = "Id";
            
            public const string ImpossibleDeletePersonalProfile = "ImpossibleDeletePersonalProfile";
            
            public const string ImpossibleEditDefaultProfile = "ImpossibleEditDefaultProfile";
            
            public const string IsPredefined = "IsPredefined";
            
            public const string JobEntity = "JobEntity";
            
            public const string JobName = "JobName";
            
            public const string LastRunDateTime = "LastRunDateTime";
            
            public const string LastRunDuration = "LastRunDuration";
            
            public const string LastRunState = "LastRunState";
            
            public const string MapToExistingSageID = "MapToExistingSageID";
            
            public const string MapToNewSageID = "MapToNewSageID";
            
            public const string NewPassword = "NewPassword";
            
            public const string Password = "Password";
            
            public const string Result = "Result";
            
            public const string RunCount = "RunCount";
            
            public const string SageID = "SageID";
            
            public const string State = "State";
            
            public const string UnregisterSageID = "UnregisterSageID";
            
            public const string UnregisteringSageIdFailed = "UnregisteringSageIdFailed";
            
            public const string UnregisteringSageIdSucceeded = "UnregisteringSageIdSucceeded";
            
            public const string UserIsAlreadyMappedToSageID = "UserIsAlreadyMappedToSageID";
            
            public const string Accept = "Accept";
            
            public const string AcceptAll = "AcceptAll";
            
            public const string AcceptAllMessage = "AcceptAllMessage";
            
            public const string AcceptMessage = "AcceptMessage";
            
            public const string ActivateFor = "ActivateFor";
            
            public const string AddCondition = "AddCondition";
            
            public const string AddGroup = "AddGroup";
            
            public const string AlertFilterExpression = "AlertFilterExpression";
            
            public const string AllowedModulesList = "AllowedModulesList";
            
            public const string AppData = "AppData";
            
            public const string AppInfo = "AppInfo";
            
            public const string ApplyTo = "ApplyTo";
            
            public const string ApplyToLink = "ApplyToLink";
            
            public const string AppVer = "AppVer";
            
            public const string AreaName = "AreaName";
            
            public const string AttachedFieldsCount = "AttachedFieldsCount";
            
            public const string AuditData = "AuditData";
            
            public const string BankFileInformationPage = "BankFileInformationPage";
            
            public const string BatchCreate = "BatchCreate";
            
            public const string BatchExecutorStatus = "BatchExecutorStatus";
            
            public const string BatchOperations = "BatchOperations";
            
            public const string Behavior = "Behavior";
            
            public const string BlankSeparator = "BlankSeparator";
            
            public const string ByRunID = "ByRunID";
            
            public const string Calculated = "Calculated";
            
            public const string CannotApplyCondsMsg = "CannotApplyCondsMsg";
            
            public const string CanReimport = "CanReimport";
            
            public const string Cash = "Cash";
            
            public const string CheckResult = "CheckResult";
            
            public const string CheckType = "CheckType";
            
            public const string CheckUpdate = "CheckUpdate";
            
            public const string ChooseActionRole = "ChooseActionRole";
            
            public const string Conditions = "Conditions";
            
            public const string ConsentCheckTokenUpdate = "ConsentCheckTokenUpdate";
            
            public const string CreationDateTime = "CreationDateTime";
            
            public const string CryptoKeyWarning = "CryptoKeyWarning";
            
            public const string CryptoKeyWarning1 = "CryptoKeyWarning1";
            
            public const string CryptoKeyWarning2 = "CryptoKeyWarning2";
            
            public const string CryptoKeyWarning3 = "CryptoKeyWarning3";
            
            public const string CryptoKeyWarning4 = "CryptoKeyWarning4";
            
            public const string CryptoKeyWarning5 = "CryptoKeyWarning5";
            
            public const string CryptoKeyWarning6 = "CryptoKeyWarning6";
            
            public const string DataType = "DataType";
            
            public const string DBManagement = "DBManagement";
            
            public const string DBName = "DBName";
            
            public const string DBServerName = "DBServerName";
            
            public const string DBVer = "DBVer";
            
            public const string DecimalFormatComma = "DecimalFormatComma";
            
            public const string DecimalFormatDot = "DecimalFormatDot";
            
            public const string DecimalFormatNone = "DecimalFormatNone";
            
            public const string Decline = "Decline";
            
            public const string DeclineAll = "DeclineAll";
            
            public const string DeclineAllMessage = "DeclineAllMessage";
            
            public const string DeclineMessage = "DeclineMessage";
            
            public const string DetailCashResults = "DetailCashResults";
            
            public const string DetailView = "DetailView";
            
            public const string DsblOneAlrtForAllWarning = "DsblOneAlrtForAllWarning";
            
            public const string DSignConsentOkTokenUpdated = "DSignConsentOkTokenUpdated";
            
            public const string DSignManagement = "DSignManagement";
            
            public const string DSignNotAvailable = "DSignNotAvailable";
            
            public const string Empty = "Empty";
            
            public const string EportFolderProps = "EportFolderProps";
            
            public const string ErrorCode = "ErrorCode";
            
            public const string EventDateTime = "EventDateTime";
            
            public const string ExcludeDuplicate = "ExcludeDuplicate";
            
            public const string FileData = "FileData";
            
            public const string FileFields = "FileFields";
            
            public const string FilePath = "FilePath";
            
            public const string FileType = "FileType";
            
            public const string Formats = "Formats";
            
            public const string FormCacheStatus = "FormCacheStatus";
            
            public const string FormDetailesCacheStatus = "FormDetailesCacheStatus";
            
            public const string FromDate = "FromDate";
            
            public const string FTSIManagement = "FTSIManagement";
            
            public const string FunctionalRightsViewer = "FunctionalRightsViewer";
            
            public const string General = "General";
            
            public const string GeneralInfo = "GeneralInfo";
            
            public const string Grant = "Grant";
            
            public const string GrantConsent = "GrantConsent";
            
            public const string GroupCustom = "GroupCustom";
            
            public const string IfCondition = "IfCondition";
            
            public const string IfConditions = "IfConditions";
            
            public const string Import = "Import";
            
            public const string ImportBtn = "ImportBtn";
            
            public const string ImportedPerc = "ImportedPerc";
            
            public const string ImportExcel = "ImportExcel";
            
            public const string ImportFile = "ImportFile";
            
            public const string ImportFiles = "ImportFiles";
            
            public const string ImportProfiles = "ImportProfiles";
            
            public const string ImportSecPolicies = "ImportSecPolicies";
            
            public const string ImportStructure = "ImportStructure";
            
            public const string ImportStructures = "ImportStructures";
            
            public const string ImportUserRoles = "ImportUserRoles";
            
            public const string Inaccessible = "Inaccessible";
            
            public const string Information = "Information";
            
            public const string InitialData = "InitialData";
            
            public const string Initiator = "Initiator";
            
            public const string initVsModCondOnlyBothCkTp = "initVsModCondOnlyBothCkTp";
            
            public const string Is = "Is";
            
            public const string JobDoesntExist = "JobDoesntExist";
            
            public const string JobDoesntHaveEntity = "JobDoesntHaveEntity";
            
            public const string LastModifiedDateTime = "LastModifiedDateTime";
            
            public const string LastState = "LastState";
            
            public const string LetterCategory = "LetterCategory";
            
            public const string LinkedRightNotSupportCkTps = "LinkedRightNotSupportCkTps";
            
            public const string LinkedToCondsOf = "LinkedToCondsOf";
            
            public const string LoggingManagement = "LoggingManagement";
            
            public const string LogStatus = "LogStatus";
            
            public const string LogType = "LogType";
            
            public const string LuceneDBPath = "LuceneDBPath";
            
            public const string MailTemplate = "MailTemplate";
            
            public const string MissingFields = "MissingFields";
            
            public const string ModificationDateTime = "ModificationDateTime";
            
            public const string More1Ent = "More1Ent";
            
            public const string MyTaskToday = "MyTaskToday";
            
            public const string MyToday = "MyToday";
            
            public const string NoAttachmentFile = "NoAttachmentFile";
            
            public const string NoEnt = "NoEnt";
            
            public const string NoFileFound = "NoFileFound";
            
            public const string NoImportedStatements = "NoImportedStatements";
            
            public const string NoModulesToPost = "NoModulesToPost";
            
            public const string NoneSeparator = "NoneSeparator";
            
            public const string NonScheduled = "NonScheduled";
            
            public const string NoStructureSelected = "NoStructureSelected";
            
            public const string NotEmpty = "NotEmpty";
            
            public const string NotEnoughRights = "NotEnoughRights";
            
            public const string ODataStatus = "ODataStatus";
            
            public const string OverrideBC = "OverrideBC";
            
            public const string PageApp = "PageApp";
            
            public const string PageDB = "PageDB";
            
            public const string PageSecurity = "PageSecurity";
            
            public const string PageTools = "PageTools";
            
            public const string Path = "Path";
            
            public const string PlatformManagement = "PlatformManagement";
            
            public const string Policies = "Policies";
            
            public const string Policy_ApplicabilityHint = "Policy_ApplicabilityHint";
            
            public const string Policy_ApplicabilityHintXEye = "Policy_ApplicabilityHintXEye";
            
            public const string Policy_AvailabilityHint = "Policy_AvailabilityHint";
            
            public const string PostProcFields = "PostProcFields";
            
            public const string PostTo = "PostTo";
            
            public const string PrivateKeyPath = "PrivateKeyPath";
            
            public const string Proceed = "Proceed";
            
            public const string Processing = "Processing";
            
            public const string Property = "Property";
            
            public const string ReasonsCount = "ReasonsCount";
            
            public const string Reconciliation = "Reconciliation";
            
            public const string Recreate = "Recreate";
            
            public const string ReCreateIndex = "ReCreateIndex";
            
            public const string ReCreateIndexDialog = "ReCreateIndexDialog";
            
            public const string ReCreateIndexWarning = "ReCreateIndexWarning";
            
            public const string RedisStatus = "RedisStatus";
            
            public const string RefByCondsOfFolRights = "RefByCondsOfFolRights";
            
            public const string Refresh = "Refresh";
            
            public const string ReimportAll = "ReimportAll";
            
            public const string ReimportChecked = "ReimportChecked";
            
            public const string ReimportFailed = "ReimportFailed";
            
            public const string ReimportImpossible = "ReimportImpossible";
            
            public const string ReimportSuccess = "ReimportSuccess";
            
            public const string RejectData = "RejectData";
            
            public const string RemoveLinkTo = "RemoveLinkTo";
            
            public const string RightIsAlrdLinkedTo = "RightIsAlrdLinkedTo";
            
            public const string RightIsRefByRights = "RightIsRefByRights";
            
            public const string RightNotSupportCkTps = "RightNotSupportCkTps";
            
            public const string Role = "Role";
            
            public const string RunFileImport = "RunFileImport";
            
            public const string RunFileImportDialog = "RunFileImportDialog";
            
            public const string RunFilesImport = "RunFilesImport";
            
            public const string RunFilesImportDialog = "RunFilesImportDialog";
            
            public const string RunFolderImport = "RunFolderImport";
            
            public const string RunFolderImportDialog = "RunFolderImportDialog";
            
            public const string Running = "Running";
            
            public const string SaveAsExcel = "SaveAsExcel";
            
            public const string SByRightsViewer = "SByRightsViewer";
            
            public const string Scheduled = "Scheduled";
            
            public const string SchemaName = "SchemaName";
            
            public const string SDataStatus = "SDataStatus";
            
            public const string SearchFields = "SearchFields";
            
            public const string SearchIndex = "SearchIndex";
            
            public const string SecurityManagement = "SecurityManagement";
            
            public const string SecurityPolicies = "SecurityPolicies";
            
            public const string SecurityViewerFilterHint1 = "SecurityViewerFilterHint1";
            
            public const string SecurityViewerFilterHint2 = "SecurityViewerFilterHint2";
            
            public const string SecurityViewerFilterPlaceholder = "SecurityViewerFilterPlaceholder";
            
            public const string ServerName = "ServerName";
            
            public const string SetupCondsErrorProcessNotExist = "SetupCondsErrorProcessNotExist";
            
            public const string ShowDetails = "ShowDetails";
            
            public const string Simplified = "Simplified";
            
            public const string Steps = "Steps";
            
            public const string StepUserAction = "StepUserAction";
            
            public const string Stopped = "Stopped";
            
            public const string SyncWithDB = "SyncWithDB";
            
            public const string TestEmail = "TestEmail";
            
            public const string Than = "Than";
            
            public const string Then = "Then";
            
            public const string ToDate = "ToDate";
            
            public const string Type = "Type";
            
            public const string UDFDef = "UDFDef";
            
            public const string UndoPostingTo = "UndoPostingTo";
            
            public const string UndoStatementsPostingDialog = "UndoStatementsPostingDialog";
            
            public const string UserCode = "UserCode";
            
            public const string UserDescription = "UserDescription";
            
            public const string UserEmail = "UserEmail";
            
            public const string UserId = "UserId";
            
            public const string UserName = "UserName";
            
            public const string UserRolesListCaption = "UserRolesListCaption";
            
            public const string Users = "Users";
            
            public const string UsersHavingThisRole = "UsersHavingThisRole";
            
            public const string UsersToDeliver = "UsersToDeliver";
            
            public const string ValidErrPresent = "ValidErrPresent";
            
            public const string ViewResult = "ViewResult";
            
            public const string VisualizationType = "VisualizationType";
            
            public const string WithMessage = "WithMessage";
            
            public const string XEyeCurrentActiveStep = "XEyeCurrentActiveStep";
            
            public const string XEyeProcessNotFound = "XEyeProcessNotFound";
            
            public const string XEyeStepsInWorkflow = "XEyeStepsInWorkflow";
            
            public const string XEyeTicketsGridRightCode = "XEyeTicketsGridRightCode";
            
            public static string GetString(string key) {
                if ((MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0)) {
                    return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }
                else {
                    return ("l:" + key);
                }
            }
            
            public static string GetString(string key, object[] args) {
                if ((MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() != 0)) {
                    return ("l:" + key);
                }
                else {
                    return string.Format(resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
                }
            }
            
            public static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("BRADEREX.Administration.Web.SR.srt", typeof(SR).Assembly);
        }
    }
}
