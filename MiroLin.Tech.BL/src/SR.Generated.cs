/*
 * Exposes a fixed set of localized texts as read-only static members of SR, each of which passes
 * one string key to Keys_SR.GetString and returns the result unchanged. Apart from the
 * constructor, almost every member is a property that passes only its key. Two members are methods
 * that pass the key followed by caller values, and GetString decides how those values appear in
 * the text. The class declares no fields and keeps no state, so members can be read in any order,
 * from anywhere, with no setup call first. Callers reach everything as SR.Name, for example
 * SR.Abs, without an instance.
 */
namespace MiroLin.Tech.BL {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class SR {
        
        /// <summary>
        /// Only static members appear in this class, so no instance is ever needed. The internal
        /// constructor stops code outside this assembly from creating one, while code inside the
        /// assembly still can.
        /// </summary>
        internal SR() {
        }

        /// <summary>
        /// Every property here follows one pattern: the getter passes its own name, as a string
        /// literal, to Keys_SR.GetString and returns the result unchanged. The key is a literal
        /// rather than nameof, so renaming a property leaves its lookup key untouched. Changing
        /// only the key breaks the link with no build error and shows up only when the text is
        /// read. Nothing is cached in this class, so each read performs a fresh lookup, and a
        /// caller that needs the same text many times in a loop can keep it in a local. The class
        /// carries DebuggerNonUserCode, so with Just My Code the debugger steps over these getters.
        /// To inspect a lookup, break inside Keys_SR.GetString instead.
        /// </summary>
        public static string Abs {
            // The property has a getter and no setter, so an assignment such as SR.Abs = "x" does
            // not compile. The only way to change what callers see is to change what GetString
            // returns for the key.
            get {
                // The value is handed back exactly as GetString produced it. This getter adds no
                // null check, trimming or fallback of its own, so whatever GetString returns for
                // an unknown or empty entry is what every caller receives.
                return Keys_SR.GetString("Abs");
            }
        }
        
        /// <summary>
        /// Acc is a separate key from Accounting and Accounts below. Because each property names
        /// its own literal, a text meant to be shared by two of them must be entered under both
        /// keys.
        /// </summary>
        public static string Acc {
            get {
                return Keys_SR.GetString("Acc");
            }
        }
        
        /// <summary>
        /// A getter runs when it is read, not at compile time, so a property like this is not a
        /// constant expression. It cannot be used as an attribute argument, a const field value, a
        /// default parameter value or a switch case label. Code that needs one of these must use a
        /// literal or a const instead.
        /// </summary>
        public static string AccessToXEyeEntityNotAllowed {
            get {
                return Keys_SR.GetString("AccessToXEyeEntityNotAllowed");
            }
        }
        
        public static string Accounting {
            get {
                return Keys_SR.GetString("Accounting");
            }
        }
        
        /// <summary>
        /// Accounts and Accounting are looked up independently. Reading both makes two calls to
        /// GetString, even if the caller shows them side by side.
        /// </summary>
        public static string Accounts {
            get {
                return Keys_SR.GetString("Accounts");
            }
        }
        
        /// <summary>
        /// This property shares its name with System.Action, so inside this class a bare Action
        /// resolves to this string. A delegate of that type declared in this class must be written
        /// as System.Action.
        /// </summary>
        public static string Action {
            // Outside this class the property is always reached as SR.Action, so the clash with
            // System.Action only affects code written inside SR. A file that imports SR with using
            // static brings the bare name Action into its own scope as well, and there it can
            // clash too.
            get {
                return Keys_SR.GetString("Action");
            }
        }
        
        public static string ActionsString {
            get {
                return Keys_SR.GetString("ActionsString");
            }
        }
        
        /// <summary>
        /// ActionType and ActionsString are plain property reads with no arguments. Any value a
        /// caller wants placed next to the text has to be joined by the caller.
        /// </summary>
        public static string ActionType {
            get {
                return Keys_SR.GetString("ActionType");
            }
        }
        
        public static string ActionWithEntity {
            get {
                return Keys_SR.GetString("ActionWithEntity");
            }
        }
        
        public static string Activate {
            get {
                return Keys_SR.GetString("Activate");
            }
        }
        
        public static string Activity {
            get {
                return Keys_SR.GetString("Activity");
            }
        }
        
        /// <summary>
        /// The ActivityType_ keys share one prefix and differ only by suffix, with the underscore
        /// kept in each key. Adding a new suffix needs both a property here and a text stored under
        /// exactly the same name.
        /// </summary>
        public static string ActivityType_AcceptPreRec {
            get {
                return Keys_SR.GetString("ActivityType_AcceptPreRec");
            }
        }
        
        /// <summary>
        /// Nothing in this class maps a suffix string such as AutoRec to the matching property.
        /// Code that chooses among the ActivityType_ texts from a runtime value has to name each
        /// property itself, for example in a switch that returns SR.ActivityType_AutoRec for one
        /// case.
        /// </summary>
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
        
        /// <summary>
        /// UnRec is the last of the nine ActivityType_ properties. Pairs such as ManualRec and
        /// UnRec still produce two unrelated lookups, with no shared fragment between them.
        /// </summary>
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
        
        /// <summary>
        /// This getter takes no arguments, so the text comes back as GetString returns it, with
        /// nothing substituted. If a message like this one needs values filled in, follow the
        /// method form further down, which passes values after the key.
        /// </summary>
        public static string ActualProcParamValuesMustBeFilled {
            get {
                return Keys_SR.GetString("ActualProcParamValuesMustBeFilled");
            }
        }
        
        public static string AddBatch {
            get {
                return Keys_SR.GetString("AddBatch");
            }
        }
        
        public static string AddComments {
            get {
                return Keys_SR.GetString("AddComments");
            }
        }
        
        public static string AddDetails {
            get {
                return Keys_SR.GetString("AddDetails");
            }
        }
        
        public static string AddHeaders {
            get {
                return Keys_SR.GetString("AddHeaders");
            }
        }
        
        public static string AddIds {
            get {
                return Keys_SR.GetString("AddIds");
            }
        }
        
        public static string AdditionalData {
            get {
                return Keys_SR.GetString("AdditionalData");
            }
        }
        
        public static string AdvConditionsForbidden {
            get {
                return Keys_SR.GetString("AdvConditionsForbidden");
            }
        }
        
        /// <summary>
        /// Aggregate, AggregateFilterId, AggregateFilters, AggregateLastGroupingLevelOnly and
        /// Aggregates each do their own lookup. A shared beginning in their names gives them
        /// nothing in common at run time.
        /// </summary>
        public static string Aggregate {
            get {
                return Keys_SR.GetString("Aggregate");
            }
        }
        
        public static string AggregateFilterId {
            get {
                return Keys_SR.GetString("AggregateFilterId");
            }
        }
        
        public static string AggregateFilters {
            get {
                return Keys_SR.GetString("AggregateFilters");
            }
        }
        
        public static string AggregateLastGroupingLevelOnly {
            get {
                return Keys_SR.GetString("AggregateLastGroupingLevelOnly");
            }
        }
        
        public static string Aggregates {
            get {
                return Keys_SR.GetString("Aggregates");
            }
        }
        
        public static string Alert {
            get {
                return Keys_SR.GetString("Alert");
            }
        }
        
        public static string AlertContent {
            get {
                return Keys_SR.GetString("AlertContent");
            }
        }
        
        /// <summary>
        /// A key may hold more than one underscore, as this one does. The full literal is passed,
        /// so AlertContent alone and this key are different entries, and reading SR.AlertContent
        /// never yields this hint.
        /// </summary>
        public static string AlertContent_RenderTicketInNotification_Hint {
            get {
                return Keys_SR.GetString("AlertContent_RenderTicketInNotification_Hint");
            }
        }
        
        public static string AlertDefinition {
            get {
                return Keys_SR.GetString("AlertDefinition");
            }
        }
        
        /// <summary>
        /// The AlertDefinition_ hint keys sit beside the plain AlertDefinition and
        /// AlertDefinitionProcess keys. Only the literal in each getter decides which text is read.
        /// </summary>
        public static string AlertDefinition_Condition_Hint {
            get {
                return Keys_SR.GetString("AlertDefinition_Condition_Hint");
            }
        }
        
        public static string AlertDefinition_IsOneAlertForAllEntries_Hint {
            get {
                return Keys_SR.GetString("AlertDefinition_IsOneAlertForAllEntries_Hint");
            }
        }
        
        public static string AlertDefinition_TargetUserProperty_Hint {
            get {
                return Keys_SR.GetString("AlertDefinition_TargetUserProperty_Hint");
            }
        }
        
        public static string AlertDefinitionProcess {
            get {
                return Keys_SR.GetString("AlertDefinitionProcess");
            }
        }
        
        public static string AlertEvent {
            get {
                return Keys_SR.GetString("AlertEvent");
            }
        }
        
        public static string AlertPerEntOnlyWithEntIdErr {
            get {
                return Keys_SR.GetString("AlertPerEntOnlyWithEntIdErr");
            }
        }
        
        public static string AlertsCaregory {
            get {
                return Keys_SR.GetString("AlertsCaregory");
            }
        }
        
        /// <summary>
        /// SR.All is a string, not a collection or a predicate. A caller comparing it with user
        /// input using == compares characters, because string equality in C# is by value, so a
        /// match depends on the exact text GetString returns.
        /// </summary>
        public static string All {
            get {
                return Keys_SR.GetString("All");
            }
        }
        
        public static string AllAuthorized {
            get {
                return Keys_SR.GetString("AllAuthorized");
            }
        }
        
        public static string AllConditionsMustHaveEntityTypeSameAsUdfEntity {
            get {
                return Keys_SR.GetString("AllConditionsMustHaveEntityTypeSameAsUdfEntity");
            }
        }
        
        public static string Allowed {
            get {
                return Keys_SR.GetString("Allowed");
            }
        }
        
        /// <summary>
        /// AllowedModulesString and Allowed are separate keys. The first returns its own text and
        /// is not built from the second.
        /// </summary>
        public static string AllowedModulesString {
            get {
                return Keys_SR.GetString("AllowedModulesString");
            }
        }
        
        public static string AllowFrozenColumns {
            get {
                return Keys_SR.GetString("AllowFrozenColumns");
            }
        }
        
        public static string AltKey {
            get {
                return Keys_SR.GetString("AltKey");
            }
        }
        
        public static string Always {
            get {
                return Keys_SR.GetString("Always");
            }
        }
        
        public static string AlwaysTrue {
            get {
                return Keys_SR.GetString("AlwaysTrue");
            }
        }
        
        /// <summary>
        /// AmountC, AmountI and AmountR are plain keys. They have no link to the
        /// BalanceImpactBase_AmountC and BalanceImpactBase_AmountR entries further on, and each
        /// name reaches only its own literal.
        /// </summary>
        public static string AmountC {
            get {
                return Keys_SR.GetString("AmountC");
            }
        }
        
        public static string AmountI {
            get {
                return Keys_SR.GetString("AmountI");
            }
        }
        
        public static string AmountR {
            get {
                return Keys_SR.GetString("AmountR");
            }
        }
        
        public static string AnalyzePrereconciled {
            get {
                return Keys_SR.GetString("AnalyzePrereconciled");
            }
        }
        
        public static string And {
            get {
                return Keys_SR.GetString("And");
            }
        }
        
        /// <summary>
        /// An all-capital identifier is legal in C#, and the key is passed with the same capitals
        /// as the property name.
        /// </summary>
        public static string ANSI {
            get {
                return Keys_SR.GetString("ANSI");
            }
        }
        
        /// <summary>
        /// Any and AnyType are read separately, and so are Any and ApprovalType_Any. Three
        /// different names give three different lookups.
        /// </summary>
        public static string Any {
            get {
                return Keys_SR.GetString("Any");
            }
        }
        
        public static string AnyType {
            get {
                return Keys_SR.GetString("AnyType");
            }
        }
        
        public static string Applicability {
            get {
                return Keys_SR.GetString("Applicability");
            }
        }
        
        public static string ApplicableIn {
            get {
                return Keys_SR.GetString("ApplicableIn");
            }
        }
        
        public static string ApplyTableFormat {
            get {
                return Keys_SR.GetString("ApplyTableFormat");
            }
        }
        
        public static string ApprovalRequest {
            get {
                return Keys_SR.GetString("ApprovalRequest");
            }
        }
        
        public static string ApprovalRequestNotification {
            get {
                return Keys_SR.GetString("ApprovalRequestNotification");
            }
        }
        
        public static string ApprovalType {
            get {
                return Keys_SR.GetString("ApprovalType");
            }
        }
        
        /// <summary>
        /// ApprovalType_All and ApprovalType_Any are separate keys from the plain All and Any
        /// further up. Changing one text does not change the other.
        /// </summary>
        public static string ApprovalType_All {
            get {
                return Keys_SR.GetString("ApprovalType_All");
            }
        }
        
        public static string ApprovalType_Any {
            get {
                return Keys_SR.GetString("ApprovalType_Any");
            }
        }
        
        public static string AppSettingStore {
            get {
                return Keys_SR.GetString("AppSettingStore");
            }
        }
        
        public static string Area {
            get {
                return Keys_SR.GetString("Area");
            }
        }
        
        /// <summary>
        /// Although the name reads like a yes-or-no question, the property returns a string, not a
        /// bool. It cannot be used directly as an if condition. The same holds for
        /// AreFilesDeletedAfterImport below.
        /// </summary>
        public static string AreFilesAllowedToDuplicate {
            get {
                return Keys_SR.GetString("AreFilesAllowedToDuplicate");
            }
        }
        
        public static string AreFilesDeletedAfterImport {
            get {
                return Keys_SR.GetString("AreFilesDeletedAfterImport");
            }
        }
        
        public static string Ascending {
            get {
                return Keys_SR.GetString("Ascending");
            }
        }
        
        /// <summary>
        /// This is a method rather than a property because the message takes two values. Both are
        /// passed on after the key, userName first and roleName second, so the stored text must
        /// place them in that order. Both parameters are typed object, so a call that swaps them
        /// still compiles and puts each name in the other's place in the message.
        /// </summary>
        public static string AssocUserAlrHas4YPolInAnoRoleErrorMsg(object userName, object roleName) {
            // A value-type argument such as an int is boxed on its way into the object parameters
            // before it reaches GetString. A null for either argument is passed on as null,
            // because this method checks neither one. The result is exactly what GetString returns
            // for the key and the two values.
            return Keys_SR.GetString("AssocUserAlrHas4YPolInAnoRoleErrorMsg", userName, roleName);
        }
        
        public static string AttacheDateTime {
            get {
                return Keys_SR.GetString("AttacheDateTime");
            }
        }
        
        public static string AttachedNode {
            get {
                return Keys_SR.GetString("AttachedNode");
            }
        }
        
        public static string AttachedNodeLegendDescription {
            get {
                return Keys_SR.GetString("AttachedNodeLegendDescription");
            }
        }
        
        public static string AttachmentFor {
            get {
                return Keys_SR.GetString("AttachmentFor");
            }
        }
        
        public static string AttachmentForPropPathInvalid {
            get {
                return Keys_SR.GetString("AttachmentForPropPathInvalid");
            }
        }
        
        public static string AttachmentRole {
            get {
                return Keys_SR.GetString("AttachmentRole");
            }
        }
        
        /// <summary>
        /// AttachmentRoleFull and AttachmentTypeFull are keys of their own beside AttachmentRole
        /// and AttachmentType. A short text and a long text for the same item are therefore kept
        /// apart, and the caller chooses one by reading the matching property.
        /// </summary>
        public static string AttachmentRoleFull {
            get {
                return Keys_SR.GetString("AttachmentRoleFull");
            }
        }
        
        public static string Attachments {
            get {
                return Keys_SR.GetString("Attachments");
            }
        }
        
        public static string AttachmentType {
            get {
                return Keys_SR.GetString("AttachmentType");
            }
        }
        
        public static string AttachmentTypeFull {
            get {
                return Keys_SR.GetString("AttachmentTypeFull");
            }
        }
        
        public static string Auto {
            get {
                return Keys_SR.GetString("Auto");
            }
        }
        
        /// <summary>
        /// Auto and Automatic read distinct keys, so the two words can hold different texts.
        /// </summary>
        public static string Automatic {
            get {
                return Keys_SR.GetString("Automatic");
            }
        }
        
        public static string Availability {
            get {
                return Keys_SR.GetString("Availability");
            }
        }
        
        public static string BackColor {
            get {
                return Keys_SR.GetString("BackColor");
            }
        }
        
        public static string BalanceAnalysis {
            get {
                return Keys_SR.GetString("BalanceAnalysis");
            }
        }
        
        /// <summary>
        /// Each BalanceImpactBase_ key here is looked up on its own, so the Agr variants are
        /// distinct entries from their plain counterparts.
        /// </summary>
        public static string BalanceImpactBase_AmountC {
            get {
                return Keys_SR.GetString("BalanceImpactBase_AmountC");
            }
        }
        
        public static string BalanceImpactBase_AmountCAgr {
            get {
                return Keys_SR.GetString("BalanceImpactBase_AmountCAgr");
            }
        }
        
        /// <summary>
        /// Among these properties, AmountD has no Agr variant, unlike AmountC and AmountR. An
        /// aggregated text for it would need a new property with its own key.
        /// </summary>
        public static string BalanceImpactBase_AmountD {
            get {
                return Keys_SR.GetString("BalanceImpactBase_AmountD");
            }
        }
        
        public static string BalanceImpactBase_AmountR {
            get {
                return Keys_SR.GetString("BalanceImpactBase_AmountR");
            }
        }
        
        public static string BalanceImpactBase_AmountRAgr {
            get {
                return Keys_SR.GetString("BalanceImpactBase_AmountRAgr");
            }
        }
        
        public static string Balances {
            get {
                return Keys_SR.GetString("Balances");
            }
        }
        
        /// <summary>
        /// The BalRecordType_ suffixes, Calculated, Correction and Initial, are the whole set of
        /// such keys shown in this class. Any further value needs its own property and entry.
        /// </summary>
        public static string BalRecordType_Calculated {
            get {
                return Keys_SR.GetString("BalRecordType_Calculated");
            }
        }
        
        public static string BalRecordType_Correction {
            get {
                return Keys_SR.GetString("BalRecordType_Correction");
            }
        }
        
        public static string BalRecordType_Initial {
            get {
                return Keys_SR.GetString("BalRecordType_Initial");
            }
        }
        
        public static string BalTp {
            get {
                return Keys_SR.GetString("BalTp");
            }
        }
        
        /// <summary>
        /// A long key like this one is passed in full. A shortened form of the name would reach a
        /// different entry.
        /// </summary>
        public static string BankAccountIdentifierCPLookupWithCTPCreation {
            get {
                return Keys_SR.GetString("BankAccountIdentifierCPLookupWithCTPCreation");
            }
        }
        
        public static string BankArea {
            get {
                return Keys_SR.GetString("BankArea");
            }
        }
        
        public static string BankCancellation {
            get {
                return Keys_SR.GetString("BankCancellation");
            }
        }
        
        public static string Bar {
            get {
                return Keys_SR.GetString("Bar");
            }
        }
        
        public static string BaseEndpoint {
            get {
                return Keys_SR.GetString("BaseEndpoint");
            }
        }
        
        public static string BaseLogsPortletFilter {
            get {
                return Keys_SR.GetString("BaseLogsPortletFilter");
            }
        }
        
        public static string BatchEditByChecked {
            get {
                return Keys_SR.GetString("BatchEditByChecked");
            }
        }
        
        /// <summary>
        /// BatchEditCount is a property, so it cannot accept the count it is named after. Any
        /// number shown with this text has to be added by the caller, and the same applies to
        /// BatchReimportFailedCount and BatchReimportImportedCount.
        /// </summary>
        public static string BatchEditCount {
            get {
                return Keys_SR.GetString("BatchEditCount");
            }
        }
        
        public static string BatcherNotOk {
            get {
                return Keys_SR.GetString("BatcherNotOk");
            }
        }
        
        public static string BatchHash {
            get {
                return Keys_SR.GetString("BatchHash");
            }
        }
        
        public static string BatchReimportByChecked {
            get {
                return Keys_SR.GetString("BatchReimportByChecked");
            }
        }
        
        public static string BatchReimportFailedCount {
            get {
                return Keys_SR.GetString("BatchReimportFailedCount");
            }
        }
        
        public static string BatchReimportImportedCount {
            get {
                return Keys_SR.GetString("BatchReimportImportedCount");
            }
        }
        
        public static string BatchTasks {
            get {
                return Keys_SR.GetString("BatchTasks");
            }
        }
        
        /// <summary>
        /// BCCEmail here and CCEmail further down are separate keys, each read on its own.
        /// </summary>
        public static string BCCEmail {
            get {
                return Keys_SR.GetString("BCCEmail");
            }
        }
        
        public static string Behaviour {
            get {
                return Keys_SR.GetString("Behaviour");
            }
        }
        
        /// <summary>
        /// Black, Blue and Cyan return display text only. Nothing in this class turns SR.Black into
        /// a colour value, so a caller that needs a real colour must get it some other way.
        /// </summary>
        public static string Black {
            get {
                return Keys_SR.GetString("Black");
            }
        }
        
        public static string BlackList {
            get {
                return Keys_SR.GetString("BlackList");
            }
        }
        
        public static string Blue {
            get {
                return Keys_SR.GetString("Blue");
            }
        }
        
        public static string Bold {
            get {
                return Keys_SR.GetString("Bold");
            }
        }
        
        /// <summary>
        /// This property hides System.Boolean for code inside this class, in the same way as
        /// DateTime further down. The keyword bool is unaffected, but a bare Boolean written here
        /// refers to this string.
        /// </summary>
        public static string Boolean {
            get {
                return Keys_SR.GetString("Boolean");
            }
        }
        
        /// <summary>
        /// BooleanFormat returns whatever text GetString gives for its key. This getter does not
        /// check that the text is usable as a format before handing it back.
        /// </summary>
        public static string BooleanFormat {
            get {
                return Keys_SR.GetString("BooleanFormat");
            }
        }
        
        public static string Both {
            get {
                return Keys_SR.GetString("Both");
            }
        }
        
        /// <summary>
        /// Language names such as BritishFrench and Catalan are read through GetString like every
        /// other entry, so their wording depends entirely on what GetString returns for each key.
        /// </summary>
        public static string BritishFrench {
            get {
                return Keys_SR.GetString("BritishFrench");
            }
        }
        
        public static string ByCondition {
            get {
                return Keys_SR.GetString("ByCondition");
            }
        }
        
        public static string ByDictionary {
            get {
                return Keys_SR.GetString("ByDictionary");
            }
        }
        
        public static string ByEntity {
            get {
                return Keys_SR.GetString("ByEntity");
            }
        }
        
        public static string CalcTemplateMustBeEmpty {
            get {
                return Keys_SR.GetString("CalcTemplateMustBeEmpty");
            }
        }
        
        public static string CalculatedFileField {
            get {
                return Keys_SR.GetString("CalculatedFileField");
            }
        }
        
        public static string CalculatedVal {
            get {
                return Keys_SR.GetString("CalculatedVal");
            }
        }
        
        public static string CalculatorName {
            get {
                return Keys_SR.GetString("CalculatorName");
            }
        }
        
        public static string Calendar {
            get {
                return Keys_SR.GetString("Calendar");
            }
        }
        
        public static string Cancellation {
            get {
                return Keys_SR.GetString("Cancellation");
            }
        }
        
        public static string CancellationRules {
            get {
                return Keys_SR.GetString("CancellationRules");
            }
        }
        
        public static string CancellProposition {
            get {
                return Keys_SR.GetString("CancellProposition");
            }
        }
        
        public static string CanDelegate {
            get {
                return Keys_SR.GetString("CanDelegate");
            }
        }
        
        public static string CanImport {
            get {
                return Keys_SR.GetString("CanImport");
            }
        }
        
        /// <summary>
        /// CannotChangeJobHandler, CannotChangeJobSchedule and CannotCreateSuchJob are three
        /// independent messages. None of them takes a value, so the job concerned can only be named
        /// by text the caller adds.
        /// </summary>
        public static string CannotChangeJobHandler {
            get {
                return Keys_SR.GetString("CannotChangeJobHandler");
            }
        }
        
        public static string CannotChangeJobSchedule {
            get {
                return Keys_SR.GetString("CannotChangeJobSchedule");
            }
        }
        
        public static string CannotCreateSuchJob {
            get {
                return Keys_SR.GetString("CannotCreateSuchJob");
            }
        }
        
        public static string CannotOpenExcelFIle {
            get {
                return Keys_SR.GetString("CannotOpenExcelFIle");
            }
        }
        
        public static string CanReimport {
            get {
                return Keys_SR.GetString("CanReimport");
            }
        }
        
        public static string CanRunAsSysBatcher {
            get {
                return Keys_SR.GetString("CanRunAsSysBatcher");
            }
        }
        
        public static string Caption {
            get {
                return Keys_SR.GetString("Caption");
            }
        }
        
        public static string CardGeneration {
            get {
                return Keys_SR.GetString("CardGeneration");
            }
        }
        
        public static string Catalan {
            get {
                return Keys_SR.GetString("Catalan");
            }
        }
        
        public static string Category {
            get {
                return Keys_SR.GetString("Category");
            }
        }
        
        public static string CategoryAxis {
            get {
                return Keys_SR.GetString("CategoryAxis");
            }
        }
        
        /// <summary>
        /// CategoryAxis_Info is a separate entry from CategoryAxis above. The _Info suffix is part
        /// of the key and has to stay when the key is renamed.
        /// </summary>
        public static string CategoryAxis_Info {
            get {
                return Keys_SR.GetString("CategoryAxis_Info");
            }
        }
        
        public static string CCEmail {
            get {
                return Keys_SR.GetString("CCEmail");
            }
        }
        
        public static string Ceiling {
            get {
                return Keys_SR.GetString("Ceiling");
            }
        }
        
        public static string Cents {
            get {
                return Keys_SR.GetString("Cents");
            }
        }
        
        public static string CharIndex {
            get {
                return Keys_SR.GetString("CharIndex");
            }
        }
        
        public static string CharIndexUserFriendly {
            get {
                return Keys_SR.GetString("CharIndexUserFriendly");
            }
        }
        
        public static string ChartDisplayAll {
            get {
                return Keys_SR.GetString("ChartDisplayAll");
            }
        }
        
        public static string ChartDisplayHide {
            get {
                return Keys_SR.GetString("ChartDisplayHide");
            }
        }
        
        public static string ChartDisplayShow {
            get {
                return Keys_SR.GetString("ChartDisplayShow");
            }
        }
        
        /// <summary>
        /// ChartDisplayType sits beside ChartDisplayAll, ChartDisplayHide and ChartDisplayShow, but
        /// this class links none of them. Each is a plain text read.
        /// </summary>
        public static string ChartDisplayType {
            get {
                return Keys_SR.GetString("ChartDisplayType");
            }
        }
        
        public static string ChartFieldConfig {
            get {
                return Keys_SR.GetString("ChartFieldConfig");
            }
        }
        
        public static string ChartLineType {
            get {
                return Keys_SR.GetString("ChartLineType");
            }
        }
        
        public static string Charts {
            get {
                return Keys_SR.GetString("Charts");
            }
        }
        
        public static string ChartType {
            get {
                return Keys_SR.GetString("ChartType");
            }
        }
        
        public static string CheckImportDuplicates {
            get {
                return Keys_SR.GetString("CheckImportDuplicates");
            }
        }
        
        public static string CheckReimport {
            get {
                return Keys_SR.GetString("CheckReimport");
            }
        }
        
        public static string CheckServiceJobStatus {
            get {
                return Keys_SR.GetString("CheckServiceJobStatus");
            }
        }
        
        public static string ClassId {
            get {
                return Keys_SR.GetString("ClassId");
            }
        }
        
        /// <summary>
        /// The three ClassIdMode properties, Category, Entity and Module, are separate keys from
        /// ClassId. Choosing one by mode is left to the caller.
        /// </summary>
        public static string ClassIdModeCategory {
            get {
                return Keys_SR.GetString("ClassIdModeCategory");
            }
        }
        
        public static string ClassIdModeEntity {
            get {
                return Keys_SR.GetString("ClassIdModeEntity");
            }
        }
        
        public static string ClassIdModeModule {
            get {
                return Keys_SR.GetString("ClassIdModeModule");
            }
        }
        
        /// <summary>
        /// The key is passed with the casing shown, ClientID with a capital D, so the stored entry
        /// has to be spelled the same way. ClientIDNotValid below follows the same spelling.
        /// </summary>
        public static string ClientID {
            get {
                return Keys_SR.GetString("ClientID");
            }
        }
        
        public static string ClientIDNotValid {
            get {
                return Keys_SR.GetString("ClientIDNotValid");
            }
        }
        
        public static string ClintNotInstalled {
            get {
                return Keys_SR.GetString("ClintNotInstalled");
            }
        }
        
        public static string ClintScriptPath {
            get {
                return Keys_SR.GetString("ClintScriptPath");
            }
        }
        
        public static string Close {
            get {
                return Keys_SR.GetString("Close");
            }
        }
        
        public static string Code {
            get {
                return Keys_SR.GetString("Code");
            }
        }
        
        /// <summary>
        /// From UserDescription to DashboardBankArea the properties sit outside the alphabetical
        /// run around them. Declaration order has no effect on lookups, so each getter still reads
        /// only the key written inside it.
        /// </summary>
        public static string UserDescription {
            get {
                return Keys_SR.GetString("UserDescription");
            }
        }
        
        public static string UserName {
            get {
                return Keys_SR.GetString("UserName");
            }
        }
        
        public static string ForDashboard {
            get {
                return Keys_SR.GetString("ForDashboard");
            }
        }
        
        public static string BankFiles {
            get {
                return Keys_SR.GetString("BankFiles");
            }
        }
        
        /// <summary>
        /// DashboardBankArea and BankArea are unrelated keys, and changing one leaves the other as
        /// it was.
        /// </summary>
        public static string DashboardBankArea {
            get {
                return Keys_SR.GetString("DashboardBankArea");
            }
        }
        
        public static string Color {
            get {
                return Keys_SR.GetString("Color");
            }
        }
        
        public static string ColorNegative {
            get {
                return Keys_SR.GetString("ColorNegative");
            }
        }
        
        public static string Column {
            get {
                return Keys_SR.GetString("Column");
            }
        }
        
        public static string ColumnExpression {
            get {
                return Keys_SR.GetString("ColumnExpression");
            }
        }
        
        /// <summary>
        /// ColumnFunction and ColumnExpression are read independently of Column and Columns.
        /// </summary>
        public static string ColumnFunction {
            get {
                return Keys_SR.GetString("ColumnFunction");
            }
        }
        
        public static string Columns {
            get {
                return Keys_SR.GetString("Columns");
            }
        }
        
        /// <summary>
        /// ColumnsWidthBestFit and the ColumnWidthBestFit key just below differ by one letter and
        /// are looked up separately. A wording change made to one does not reach the other.
        /// </summary>
        public static string ColumnsWidthBestFit {
            get {
                return Keys_SR.GetString("ColumnsWidthBestFit");
            }
        }
        
        public static string ColumnWidthBestFit {
            get {
                return Keys_SR.GetString("ColumnWidthBestFit");
            }
        }
        
        public static string CombinedBy {
            get {
                return Keys_SR.GetString("CombinedBy");
            }
        }
        
        public static string CombineDetailNameWithHeader {
            get {
                return Keys_SR.GetString("CombineDetailNameWithHeader");
            }
        }
        
        public static string Command {
            get {
                return Keys_SR.GetString("Command");
            }
        }
        
        public static string Comment {
            get {
                return Keys_SR.GetString("Comment");
            }
        }
        
        /// <summary>
        /// The LegendDescription keys, for AttachedNode, Comment and Component, each stand alone.
        /// Nothing here builds them from their shorter counterparts.
        /// </summary>
        public static string CommentLegendDescription {
            get {
                return Keys_SR.GetString("CommentLegendDescription");
            }
        }
        
        public static string Comments {
            get {
                return Keys_SR.GetString("Comments");
            }
        }
        
        public static string Compact {
            get {
                return Keys_SR.GetString("Compact");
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
        
        public static string Component {
            get {
                return Keys_SR.GetString("Component");
            }
        }
        
        public static string ComponentLegendDescription {
            get {
                return Keys_SR.GetString("ComponentLegendDescription");
            }
        }
        
        public static string Compress {
            get {
                return Keys_SR.GetString("Compress");
            }
        }
        
        /// <summary>
        /// The CondCheckType keys end in Hint, and that suffix is part of each key, so it must be
        /// kept when an entry is added or renamed.
        /// </summary>
        public static string CondCheckTypeCurrentHint {
            get {
                return Keys_SR.GetString("CondCheckTypeCurrentHint");
            }
        }
        
        public static string CondCheckTypeDefaultHint {
            get {
                return Keys_SR.GetString("CondCheckTypeDefaultHint");
            }
        }
        
        public static string CondCheckTypeInitialHint {
            get {
                return Keys_SR.GetString("CondCheckTypeInitialHint");
            }
        }
        
        public static string CondCheckTypeNoHint {
            get {
                return Keys_SR.GetString("CondCheckTypeNoHint");
            }
        }
        
        /// <summary>
        /// This is the one-value counterpart of the method above, and its single argument is passed
        /// on after the key. Because the parameter is typed object, any value compiles here, null
        /// included. How that value appears in the text is decided inside Keys_SR.GetString, not in
        /// this class.
        /// </summary>
        public static string CondClassIdCannotChgValError(object usedyB) {
            // The parameter keeps the name usedyB in the public signature. A caller that uses a
            // named argument must write usedyB: exactly, so renaming the parameter breaks those
            // call sites at compile time even though positional calls still work.
            return Keys_SR.GetString("CondClassIdCannotChgValError", usedyB);
        }
        
        public static string Condition {
            get {
                return Keys_SR.GetString("Condition");
            }
        }
        
        public static string ConditionGlobalCheck {
            get {
                return Keys_SR.GetString("ConditionGlobalCheck");
            }
        }
        
        public static string ConditionIsNot {
            get {
                return Keys_SR.GetString("ConditionIsNot");
            }
        }
        
        public static string ConditionRequiredError {
            get {
                return Keys_SR.GetString("ConditionRequiredError");
            }
        }
        
        public static string Conditions {
            get {
                return Keys_SR.GetString("Conditions");
            }
        }
        
        /// <summary>
        /// ConditionsCannotBeNullInByConditionMode and ConditionsMustBeEmptyInNotByConditionMode
        /// are two messages for opposite cases. They are unrelated to the ByCondition key above,
        /// which is read on its own.
        /// </summary>
        public static string ConditionsCannotBeNullInByConditionMode {
            get {
                return Keys_SR.GetString("ConditionsCannotBeNullInByConditionMode");
            }
        }
        
        public static string ConditionsMustBeEmptyInNotByConditionMode {
            get {
                return Keys_SR.GetString("ConditionsMustBeEmptyInNotByConditionMode");
            }
        }
        
        public static string CondsLink {
            get {
                return Keys_SR.GetString("CondsLink");
            }
        }
        
        public static string Configuration {
            get {
                return Keys_SR.GetString("Configuration");
            }
        }
        
        public static string ConfigurationModify {
            get {
                return Keys_SR.GetString("ConfigurationModify");
            }
        }
        
        public static string ConsultAccStatements {
            get {
                return Keys_SR.GetString("ConsultAccStatements");
            }
        }
        
        /// <summary>
        /// The eleven Consult properties, from ConsultAccStatements to ConsultTrnsfrsBackground,
        /// each read a key of their own. A shared wording prefix has to be repeated in every entry.
        /// </summary>
        public static string ConsultAudit {
            get {
                return Keys_SR.GetString("ConsultAudit");
            }
        }
        
        public static string ConsultContracts {
            get {
                return Keys_SR.GetString("ConsultContracts");
            }
        }
        
        public static string ConsultExportation {
            get {
                return Keys_SR.GetString("ConsultExportation");
            }
        }
        
        public static string ConsultGroup {
            get {
                return Keys_SR.GetString("ConsultGroup");
            }
        }
        
        public static string ConsultIntradayStatements {
            get {
                return Keys_SR.GetString("ConsultIntradayStatements");
            }
        }
        
        public static string ConsultManualImportStatements {
            get {
                return Keys_SR.GetString("ConsultManualImportStatements");
            }
        }
        
        public static string ConsultOpersStatements {
            get {
                return Keys_SR.GetString("ConsultOpersStatements");
            }
        }
        
        public static string ConsultReporting {
            get {
                return Keys_SR.GetString("ConsultReporting");
            }
        }
        
        public static string ConsultStatusStatements {
            get {
                return Keys_SR.GetString("ConsultStatusStatements");
            }
        }
        
        public static string ConsultTrnsfrsBackground {
            get {
                return Keys_SR.GetString("ConsultTrnsfrsBackground");
            }
        }
        
        public static string Content {
            get {
                return Keys_SR.GetString("Content");
            }
        }
        
        public static string Converters {
            get {
                return Keys_SR.GetString("Converters");
            }
        }
        
        public static string Copy {
            get {
                return Keys_SR.GetString("Copy");
            }
        }
        
        public static string CoTCategory {
            get {
                return Keys_SR.GetString("CoTCategory");
            }
        }
        
        /// <summary>
        /// CoTSchedule and CronSchedule are distinct keys, and so are CoTCategory and Category.
        /// Similar names here do not share text.
        /// </summary>
        public static string CoTSchedule {
            get {
                return Keys_SR.GetString("CoTSchedule");
            }
        }
        
        public static string CouldNotBeDefinedByFileName {
            get {
                return Keys_SR.GetString("CouldNotBeDefinedByFileName");
            }
        }
        
        public static string CountryFlag {
            get {
                return Keys_SR.GetString("CountryFlag");
            }
        }
        
        public static string Created {
            get {
                return Keys_SR.GetString("Created");
            }
        }
        
        /// <summary>
        /// CreateDateTime, CreatedDateTime, CreationDateTime and Created are four separate keys.
        /// Each property reads only its own entry, so editing or removing one of these texts leaves
        /// the other three unchanged.
        /// </summary>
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
        
        public static string CreatedDateTime {
            get {
                return Keys_SR.GetString("CreatedDateTime");
            }
        }
        
        /// <summary>
        /// CreatePreCanceled, CreatePreReconciled and CreateReconciled are three lookups. Each can
        /// be changed without touching the other two.
        /// </summary>
        public static string CreatePreCanceled {
            get {
                return Keys_SR.GetString("CreatePreCanceled");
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
        
        public static string Creation {
            get {
                return Keys_SR.GetString("Creation");
            }
        }
        
        public static string CreationDateTime {
            get {
                return Keys_SR.GetString("CreationDateTime");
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
        
        public static string CronJobWillNeverRun {
            get {
                return Keys_SR.GetString("CronJobWillNeverRun");
            }
        }
        
        public static string CronSchedule {
            get {
                return Keys_SR.GetString("CronSchedule");
            }
        }
        
        /// <summary>
        /// This property returns a message text only. It does not look at any key or setting
        /// itself.
        /// </summary>
        public static string CryptoKeyNotConfigured {
            get {
                return Keys_SR.GetString("CryptoKeyNotConfigured");
            }
        }
        
        /// <summary>
        /// This getter does not consult NumberFormatInfo.CurrencySymbol. It returns only the text
        /// that GetString gives for the key.
        /// </summary>
        public static string CurrencySymbol {
            get {
                return Keys_SR.GetString("CurrencySymbol");
            }
        }
        
        public static string Current {
            get {
                return Keys_SR.GetString("Current");
            }
        }
        
        /// <summary>
        /// CurrentTime and CurrentTimeInSchedule return labels, not times. Neither getter reads the
        /// clock.
        /// </summary>
        public static string CurrentTime {
            get {
                return Keys_SR.GetString("CurrentTime");
            }
        }
        
        public static string CurrentTimeInSchedule {
            get {
                return Keys_SR.GetString("CurrentTimeInSchedule");
            }
        }
        
        public static string Custom {
            get {
                return Keys_SR.GetString("Custom");
            }
        }
        
        public static string Cyan {
            get {
                return Keys_SR.GetString("Cyan");
            }
        }
        
        public static string Dashboard {
            get {
                return Keys_SR.GetString("Dashboard");
            }
        }
        
        /// <summary>
        /// The underscore is part of the key, so Dashboard_Name and DashboardManagement are
        /// unrelated entries. Keep it exactly as written when adding a key of this shape.
        /// </summary>
        public static string Dashboard_Id {
            get {
                return Keys_SR.GetString("Dashboard_Id");
            }
        }
        
        /// <summary>
        /// Dashboard_IsDefault returns a string, not a bool, even though its name reads like a
        /// flag.
        /// </summary>
        public static string Dashboard_IsDefault {
            get {
                return Keys_SR.GetString("Dashboard_IsDefault");
            }
        }
        
        public static string Dashboard_Name {
            get {
                return Keys_SR.GetString("Dashboard_Name");
            }
        }
        
        public static string DashboardManagement {
            get {
                return Keys_SR.GetString("DashboardManagement");
            }
        }
        
        public static string DashboardModify {
            get {
                return Keys_SR.GetString("DashboardModify");
            }
        }
        
        /// <summary>
        /// Dashboards and Dashboard are separate keys, so the plural text is not derived from the
        /// singular.
        /// </summary>
        public static string Dashboards {
            get {
                return Keys_SR.GetString("Dashboards");
            }
        }
        
        public static string Data {
            get {
                return Keys_SR.GetString("Data");
            }
        }
        
        public static string DataBag {
            get {
                return Keys_SR.GetString("DataBag");
            }
        }
        
        public static string Date {
            get {
                return Keys_SR.GetString("Date");
            }
        }
        
        public static string DateConditions {
            get {
                return Keys_SR.GetString("DateConditions");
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
        
        /// <summary>
        /// DateFormat returns whatever text GetString gives for the key, and nothing here checks
        /// it. Passing it as a format to System.DateTime.ToString works only if that text is a
        /// valid format string, and an invalid one makes that call throw FormatException.
        /// </summary>
        public static string DateFormat {
            get {
                return Keys_SR.GetString("DateFormat");
            }
        }
        
        public static string DatePart {
            get {
                return Keys_SR.GetString("DatePart");
            }
        }
        
        /// <summary>
        /// DatePeriod, DatePart and DateDiff are read independently of Date. Each one returns only
        /// its own entry.
        /// </summary>
        public static string DatePeriod {
            get {
                return Keys_SR.GetString("DatePeriod");
            }
        }
        
        /// <summary>
        /// Inside this class a bare DateTime means this string property, not System.DateTime, even
        /// with using System in scope. Any member added here that needs the date type must write
        /// System.DateTime, or it will bind to the property and fail to compile.
        /// </summary>
        public static string DateTime {
            get {
                return Keys_SR.GetString("DateTime");
            }
        }
    }
}
