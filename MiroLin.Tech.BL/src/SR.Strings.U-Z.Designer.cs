namespace MiroLin.Tech.BL {
    public partial class SR {

        public static string USA {
            get {
                return Keys_SR.GetString("USA");
            }
        }

        public static string UsedIn {
            get {
                return Keys_SR.GetString("UsedIn");
            }
        }

        public static string UsedStructVer {
            get {
                return Keys_SR.GetString("UsedStructVer");
            }
        }

        public static string UseGroupings {
            get {
                return Keys_SR.GetString("UseGroupings");
            }
        }

        public static string UseInBalanceTrn {
            get {
                return Keys_SR.GetString("UseInBalanceTrn");
            }
        }

        public static string UseInBalanceVal {
            get {
                return Keys_SR.GetString("UseInBalanceVal");
            }
        }

        public static string UseLocalizationConstInsteadOfValue {
            get {
                return Keys_SR.GetString("UseLocalizationConstInsteadOfValue");
            }
        }

        public static string User {
            get {
                return Keys_SR.GetString("User");
            }
        }

        public static string UserCode {
            get {
                return Keys_SR.GetString("UserCode");
            }
        }

        public static string UserDefinedColType {
            get {
                return Keys_SR.GetString("UserDefinedColType");
            }
        }

        public static string UserHasTwoRolesWith4yPolicyErrorMsg(object frstRole, object scndRole) {
            return Keys_SR.GetString("UserHasTwoRolesWith4yPolicyErrorMsg", new object[] { frstRole, scndRole });
        }

        public static string UserHost {
            get {
                return Keys_SR.GetString("UserHost");
            }
        }

        public static string UserInterfaceLang {
            get {
                return Keys_SR.GetString("UserInterfaceLang");
            }
        }

        public static string UserIP {
            get {
                return Keys_SR.GetString("UserIP");
            }
        }

        public static string UserNotification {
            get {
                return Keys_SR.GetString("UserNotification");
            }
        }

        public static string UserNotifications {
            get {
                return Keys_SR.GetString("UserNotifications");
            }
        }

        public static string UserOrigin {
            get {
                return Keys_SR.GetString("UserOrigin");
            }
        }

        public static string UserProfile {
            get {
                return Keys_SR.GetString("UserProfile");
            }
        }

        public static string UserProfileLabel {
            get {
                return Keys_SR.GetString("UserProfileLabel");
            }
        }

        public static string UserRoles {
            get {
                return Keys_SR.GetString("UserRoles");
            }
        }

        public static string Users {
            get {
                return Keys_SR.GetString("Users");
            }
        }

        public static string UsersActions {
            get {
                return Keys_SR.GetString("UsersActions");
            }
        }

        public static string UserSecurityInfo {
            get {
                return Keys_SR.GetString("UserSecurityInfo");
            }
        }

        public static string UserTechInfo {
            get {
                return Keys_SR.GetString("UserTechInfo");
            }
        }

        public static string UserValidator {
            get {
                return Keys_SR.GetString("UserValidator");
            }
        }

        public static string UserValidator_ConditionResultValue {
            get {
                return Keys_SR.GetString("UserValidator_ConditionResultValue");
            }
        }

        public static string UserValidator_Conds_Hint {
            get {
                return Keys_SR.GetString("UserValidator_Conds_Hint");
            }
        }

        public static string UserValidator_IsErrorIfConditionTrue_Hint {
            get {
                return Keys_SR.GetString("UserValidator_IsErrorIfConditionTrue_Hint");
            }
        }

        public static string UserValidators {
            get {
                return Keys_SR.GetString("UserValidators");
            }
        }

        public static string UseSetup {
            get {
                return Keys_SR.GetString("UseSetup");
            }
        }

        public static string UseTemplate {
            get {
                return Keys_SR.GetString("UseTemplate");
            }
        }

        public static string Validation {
            get {
                return Keys_SR.GetString("Validation");
            }
        }

        public static string ValidationAllStatementsMustHaveSameAccount {
            get {
                return Keys_SR.GetString("ValidationAllStatementsMustHaveSameAccount");
            }
        }

        public static string ValidationEntitiesNotFoundInProposal {
            get {
                return Keys_SR.GetString("ValidationEntitiesNotFoundInProposal");
            }
        }

        public static string ValidationErrAccNotFilled {
            get {
                return Keys_SR.GetString("ValidationErrAccNotFilled");
            }
        }

        public static string ValidationErrAnyStatement {
            get {
                return Keys_SR.GetString("ValidationErrAnyStatement");
            }
        }

        public static string ValidationErrAnyStatementOnBothSides {
            get {
                return Keys_SR.GetString("ValidationErrAnyStatementOnBothSides");
            }
        }

        public static string ValidationErrBalanceFlagsChanged {
            get {
                return Keys_SR.GetString("ValidationErrBalanceFlagsChanged");
            }
        }

        public static string ValidationErrCanNotBeChanged {
            get {
                return Keys_SR.GetString("ValidationErrCanNotBeChanged");
            }
        }

        public static string ValidationErrCodeWrongCharacters {
            get {
                return Keys_SR.GetString("ValidationErrCodeWrongCharacters");
            }
        }

        public static string ValidationErrDeleteMetaRule {
            get {
                return Keys_SR.GetString("ValidationErrDeleteMetaRule");
            }
        }

        public static string ValidationErrDeliverUsersRequired {
            get {
                return Keys_SR.GetString("ValidationErrDeliverUsersRequired");
            }
        }

        public static string ValidationErrEntityAlreadyAddedToProposal {
            get {
                return Keys_SR.GetString("ValidationErrEntityAlreadyAddedToProposal");
            }
        }

        public static string ValidationErrExtensionCannotBeEmpty {
            get {
                return Keys_SR.GetString("ValidationErrExtensionCannotBeEmpty");
            }
        }

        public static string ValidationErrFldrPathNotValid {
            get {
                return Keys_SR.GetString("ValidationErrFldrPathNotValid");
            }
        }

        public static string ValidationErrGroupCapacityShouldBeBetween {
            get {
                return Keys_SR.GetString("ValidationErrGroupCapacityShouldBeBetween");
            }
        }

        public static string ValidationErrIsUsedIn {
            get {
                return Keys_SR.GetString("ValidationErrIsUsedIn");
            }
        }

        public static string ValidationErrMultipleAccFilled {
            get {
                return Keys_SR.GetString("ValidationErrMultipleAccFilled");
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

        public static string ValidationErrReportDateBeforeInitDate {
            get {
                return Keys_SR.GetString("ValidationErrReportDateBeforeInitDate");
            }
        }

        public static string ValidationErrReportDateBeforeInitDateForAll {
            get {
                return Keys_SR.GetString("ValidationErrReportDateBeforeInitDateForAll");
            }
        }

        public static string ValidationErrSomeReconciledOrCanceled {
            get {
                return Keys_SR.GetString("ValidationErrSomeReconciledOrCanceled");
            }
        }

        public static string ValidationErrStatementOfOneType {
            get {
                return Keys_SR.GetString("ValidationErrStatementOfOneType");
            }
        }

        public static string ValidationNoResultExistsForSelected {
            get {
                return Keys_SR.GetString("ValidationNoResultExistsForSelected");
            }
        }

        public static string ValidationNoStatementSelected {
            get {
                return Keys_SR.GetString("ValidationNoStatementSelected");
            }
        }

        public static string ValidationPrintWithDetails {
            get {
                return Keys_SR.GetString("ValidationPrintWithDetails");
            }
        }

        public static string ValidationProposalNullOrInvalid {
            get {
                return Keys_SR.GetString("ValidationProposalNullOrInvalid");
            }
        }

        public static string ValidationScript {
            get {
                return Keys_SR.GetString("ValidationScript");
            }
        }

        public static string ValidatorFailed {
            get {
                return Keys_SR.GetString("ValidatorFailed");
            }
        }

        public static string Validators {
            get {
                return Keys_SR.GetString("Validators");
            }
        }

        public static string ValidErrPresent {
            get {
                return Keys_SR.GetString("ValidErrPresent");
            }
        }

        public static string Value {
            get {
                return Keys_SR.GetString("Value");
            }
        }

        public static string ValueAxis {
            get {
                return Keys_SR.GetString("ValueAxis");
            }
        }

        public static string ValueModeTemplateCanBeUsedOnlyWithUdfTypeTemplate {
            get {
                return Keys_SR.GetString("ValueModeTemplateCanBeUsedOnlyWithUdfTypeTemplate");
            }
        }

        public static string Variable {
            get {
                return Keys_SR.GetString("Variable");
            }
        }

        public static string View {
            get {
                return Keys_SR.GetString("View");
            }
        }

        public static string Warning {
            get {
                return Keys_SR.GetString("Warning");
            }
        }

        public static string WarningEvent {
            get {
                return Keys_SR.GetString("WarningEvent");
            }
        }

        public static string WarningMissingField {
            get {
                return Keys_SR.GetString("WarningMissingField");
            }
        }

        public static string Warnings {
            get {
                return Keys_SR.GetString("Warnings");
            }
        }

        public static string WarningSelectAllValueSetting {
            get {
                return Keys_SR.GetString("WarningSelectAllValueSetting");
            }
        }

        public static string WarningsLegend {
            get {
                return Keys_SR.GetString("WarningsLegend");
            }
        }

        public static string WarningsLegendDescription {
            get {
                return Keys_SR.GetString("WarningsLegendDescription");
            }
        }

        public static string Waterfall {
            get {
                return Keys_SR.GetString("Waterfall");
            }
        }

        public static string WaterfallHorizontal {
            get {
                return Keys_SR.GetString("WaterfallHorizontal");
            }
        }

        public static string WeakPasswordStrength {
            get {
                return Keys_SR.GetString("WeakPasswordStrength");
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

        public static string White {
            get {
                return Keys_SR.GetString("White");
            }
        }

        public static string WhiteList {
            get {
                return Keys_SR.GetString("WhiteList");
            }
        }

        public static string WillBeExecuted {
            get {
                return Keys_SR.GetString("WillBeExecuted");
            }
        }

        public static string Workflow {
            get {
                return Keys_SR.GetString("Workflow");
            }
        }

        public static string wrnPropertyOfApprovableEntityIsNotFinished {
            get {
                return Keys_SR.GetString("wrnPropertyOfApprovableEntityIsNotFinished");
            }
        }

        public static string WrongAmountFormatError {
            get {
                return Keys_SR.GetString("WrongAmountFormatError");
            }
        }

        public static string Xaml {
            get {
                return Keys_SR.GetString("Xaml");
            }
        }

        public static string XEye {
            get {
                return Keys_SR.GetString("XEye");
            }
        }

        public static string XEyeAcceptDialog {
            get {
                return Keys_SR.GetString("XEyeAcceptDialog");
            }
        }

        public static string XEyeAll {
            get {
                return Keys_SR.GetString("XEyeAll");
            }
        }

        public static string XEyeCategory {
            get {
                return Keys_SR.GetString("XEyeCategory");
            }
        }

        public static string XEyeChecked {
            get {
                return Keys_SR.GetString("XEyeChecked");
            }
        }

        public static string XEyeDeclineDialog {
            get {
                return Keys_SR.GetString("XEyeDeclineDialog");
            }
        }

        public static string XEyeManagersOfInitiator {
            get {
                return Keys_SR.GetString("XEyeManagersOfInitiator");
            }
        }

        public static string XEyeNotif_TicketAllowed {
            get {
                return Keys_SR.GetString("XEyeNotif_TicketAllowed");
            }
        }

        public static string XEyeNotif_TicketAssigned {
            get {
                return Keys_SR.GetString("XEyeNotif_TicketAssigned");
            }
        }

        public static string XEyeNotif_TicketCreated {
            get {
                return Keys_SR.GetString("XEyeNotif_TicketCreated");
            }
        }

        public static string XEyeNotif_TicketRejected {
            get {
                return Keys_SR.GetString("XEyeNotif_TicketRejected");
            }
        }

        public static string XEyePolicy {
            get {
                return Keys_SR.GetString("XEyePolicy");
            }
        }

        public static string XEyePolicyGlobalExists {
            get {
                return Keys_SR.GetString("XEyePolicyGlobalExists");
            }
        }

        public static string XEyeProcessDefinition {
            get {
                return Keys_SR.GetString("XEyeProcessDefinition");
            }
        }

        public static string XEyeProcessOneStep {
            get {
                return Keys_SR.GetString("XEyeProcessOneStep");
            }
        }

        public static string XEyeProcessOneStep_ManagersOfInitiator_Hint {
            get {
                return Keys_SR.GetString("XEyeProcessOneStep_ManagersOfInitiator_Hint");
            }
        }

        public static string XEyeProcessOneStep_OnBehalfOfAllowed_Hint {
            get {
                return Keys_SR.GetString("XEyeProcessOneStep_OnBehalfOfAllowed_Hint");
            }
        }

        public static string XEyeProcessOneStep_SubordinatesOfInitiator_Hint {
            get {
                return Keys_SR.GetString("XEyeProcessOneStep_SubordinatesOfInitiator_Hint");
            }
        }

        public static string XEyeProcessOneStepIncorrect {
            get {
                return Keys_SR.GetString("XEyeProcessOneStepIncorrect");
            }
        }

        public static string XEyeStateInfo {
            get {
                return Keys_SR.GetString("XEyeStateInfo");
            }
        }

        public static string XEyeSubordinatesOfInitiator {
            get {
                return Keys_SR.GetString("XEyeSubordinatesOfInitiator");
            }
        }

        public static string XEyeTicket {
            get {
                return Keys_SR.GetString("XEyeTicket");
            }
        }

        public static string XEyeTicket_EntityVersion {
            get {
                return Keys_SR.GetString("XEyeTicket_EntityVersion");
            }
        }

        public static string XEyeTicket_ShadowCopyId {
            get {
                return Keys_SR.GetString("XEyeTicket_ShadowCopyId");
            }
        }

        public static string XEyeTicket_ShadowCopyId_Hint {
            get {
                return Keys_SR.GetString("XEyeTicket_ShadowCopyId_Hint");
            }
        }

        public static string XEyeTicketMyActive {
            get {
                return Keys_SR.GetString("XEyeTicketMyActive");
            }
        }

        public static string XEyeTicketMyActiveSuffix {
            get {
                return Keys_SR.GetString("XEyeTicketMyActiveSuffix");
            }
        }

        public static string XEyeTicketStep {
            get {
                return Keys_SR.GetString("XEyeTicketStep");
            }
        }

        public static string XEyeTicketStepNotValidError {
            get {
                return Keys_SR.GetString("XEyeTicketStepNotValidError");
            }
        }

        public static string XEyeTicketStepUserAction {
            get {
                return Keys_SR.GetString("XEyeTicketStepUserAction");
            }
        }

        public static string Year {
            get {
                return Keys_SR.GetString("Year");
            }
        }

        public static string Yellow {
            get {
                return Keys_SR.GetString("Yellow");
            }
        }

        public static string Yes {
            get {
                return Keys_SR.GetString("Yes");
            }
        }

        public static string ZeroAllowed {
            get {
                return Keys_SR.GetString("ZeroAllowed");
            }
        }

        public static string ZeroNotAllowed {
            get {
                return Keys_SR.GetString("ZeroNotAllowed");
            }
        }
    }
}
