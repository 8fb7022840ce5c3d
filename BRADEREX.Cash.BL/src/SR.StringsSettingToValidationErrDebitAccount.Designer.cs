namespace BRADEREX.Cash.BL {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class SR {

		 public static string SettingDirectionExpeseHint {
            get {
                return SR.Keys_SR.GetString("SettingDirectionExpeseHint");
            }
        }
        
        public static string SettingDirectionIncomeHint {
            get {
                return SR.Keys_SR.GetString("SettingDirectionIncomeHint");
            }
        }
        
        public static string SettingsXCSServiceConfiguration {
            get {
                return SR.Keys_SR.GetString("SettingsXCSServiceConfiguration");
            }
        }
        
        public static string SettingXCSOverrideDefaultXCSWebServices {
            get {
                return SR.Keys_SR.GetString("SettingXCSOverrideDefaultXCSWebServices");
            }
        }
        
        public static string SettingXCSOverrideDefaultXCSWebServicesHint {
            get {
                return SR.Keys_SR.GetString("SettingXCSOverrideDefaultXCSWebServicesHint");
            }
        }
        
        public static string SettingXCSPayFormatWorkgroup {
            get {
                return SR.Keys_SR.GetString("SettingXCSPayFormatWorkgroup");
            }
        }
        
        public static string SettingXCSPayFormatWorkgroupHint {
            get {
                return SR.Keys_SR.GetString("SettingXCSPayFormatWorkgroupHint");
            }
        }
        
        public static string SettingXCSSCAServicePath {
            get {
                return SR.Keys_SR.GetString("SettingXCSSCAServicePath");
            }
        }
        
        public static string SettingXCSSCAServicePathHint {
            get {
                return SR.Keys_SR.GetString("SettingXCSSCAServicePathHint");
            }
        }
        
        public static string SettingXCSSCDTServicePath {
            get {
                return SR.Keys_SR.GetString("SettingXCSSCDTServicePath");
            }
        }
        
        public static string SettingXCSSCDTServicePathHint {
            get {
                return SR.Keys_SR.GetString("SettingXCSSCDTServicePathHint");
            }
        }
        
        public static string SettingXCSUserName {
            get {
                return SR.Keys_SR.GetString("SettingXCSUserName");
            }
        }
        
        public static string SettingXCSUserNameHint {
            get {
                return SR.Keys_SR.GetString("SettingXCSUserNameHint");
            }
        }
        
        public static string SettingXCSUserPassword {
            get {
                return SR.Keys_SR.GetString("SettingXCSUserPassword");
            }
        }
        
        public static string SetupData {
            get {
                return SR.Keys_SR.GetString("SetupData");
            }
        }
        
        public static string ShowAllRows {
            get {
                return SR.Keys_SR.GetString("ShowAllRows");
            }
        }
        
        public static string ShowCodeDescr {
            get {
                return SR.Keys_SR.GetString("ShowCodeDescr");
            }
        }
        
        public static string ShowFullBalance {
            get {
                return SR.Keys_SR.GetString("ShowFullBalance");
            }
        }
        
        public static string ShowIntPostedPremiums {
            get {
                return SR.Keys_SR.GetString("ShowIntPostedPremiums");
            }
        }
        
        public static string ShowPostedPremiums {
            get {
                return SR.Keys_SR.GetString("ShowPostedPremiums");
            }
        }
        
        public static string SincerelyYoursPhrase {
            get {
                return SR.Keys_SR.GetString("SincerelyYoursPhrase");
            }
        }
        
        public static string SixMonths {
            get {
                return SR.Keys_SR.GetString("SixMonths");
            }
        }
        
        public static string SocialSecurityBenefit {
            get {
                return SR.Keys_SR.GetString("SocialSecurityBenefit");
            }
        }
        
        public static string Sortings {
            get {
                return SR.Keys_SR.GetString("Sortings");
            }
        }
        
        public static string SpotExchange {
            get {
                return SR.Keys_SR.GetString("SpotExchange");
            }
        }
        
        public static string SpotExchange_Transactions {
            get {
                return SR.Keys_SR.GetString("SpotExchange_Transactions");
            }
        }
        
        public static string SpotExchangeParticipants_MirrorCntrvAccount {
            get {
                return SR.Keys_SR.GetString("SpotExchangeParticipants_MirrorCntrvAccount");
            }
        }
        
        public static string SpotExchangeParticipants_MirrorInitialAccount {
            get {
                return SR.Keys_SR.GetString("SpotExchangeParticipants_MirrorInitialAccount");
            }
        }
        
        public static string SpotExchangeProperties_IntercoCntrvAccountCmp {
            get {
                return SR.Keys_SR.GetString("SpotExchangeProperties_IntercoCntrvAccountCmp");
            }
        }
        
        public static string SpotExchangeProperties_IntercoCntrvAccountCntrp {
            get {
                return SR.Keys_SR.GetString("SpotExchangeProperties_IntercoCntrvAccountCntrp");
            }
        }
        
        public static string SpotExchangeProperties_IntercoInitialAccountCmp {
            get {
                return SR.Keys_SR.GetString("SpotExchangeProperties_IntercoInitialAccountCmp");
            }
        }
        
        public static string SpotExchangeProperties_IntercoInitialAccountCntrp {
            get {
                return SR.Keys_SR.GetString("SpotExchangeProperties_IntercoInitialAccountCntrp");
            }
        }
        
        public static string SpotRate {
            get {
                return SR.Keys_SR.GetString("SpotRate");
            }
        }
        
        public static string SpreadsheetMaxCols {
            get {
                return SR.Keys_SR.GetString("SpreadsheetMaxCols");
            }
        }
        
        public static string SpreadsheetMaxRows {
            get {
                return SR.Keys_SR.GetString("SpreadsheetMaxRows");
            }
        }
        
        public static string Standard {
            get {
                return SR.Keys_SR.GetString("Standard");
            }
        }
        
        public static string StartDate {
            get {
                return SR.Keys_SR.GetString("StartDate");
            }
        }
        
        public static string StartPosition {
            get {
                return SR.Keys_SR.GetString("StartPosition");
            }
        }
        
        public static string StartReferenceDate {
            get {
                return SR.Keys_SR.GetString("StartReferenceDate");
            }
        }
        
        public static string State {
            get {
                return SR.Keys_SR.GetString("State");
            }
        }
        
        public static string StateDate {
            get {
                return SR.Keys_SR.GetString("StateDate");
            }
        }
        
        public static string StatementOrigin_AlgCreated {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_AlgCreated");
            }
        }
        
        public static string StatementOrigin_AutomaticBalancing {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_AutomaticBalancing");
            }
        }
        
        public static string StatementOrigin_Imported {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_Imported");
            }
        }
        
        public static string StatementOrigin_InitialOrCorrection {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_InitialOrCorrection");
            }
        }
        
        public static string StatementOrigin_IntercoPayment {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_IntercoPayment");
            }
        }
        
        public static string StatementOrigin_ManualCreated {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_ManualCreated");
            }
        }
        
        public static string StatementOrigin_Payment {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_Payment");
            }
        }
        
        public static string StatementOrigin_ReconciliationCreated {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_ReconciliationCreated");
            }
        }
        
        public static string StatementOrigin_Treasury {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_Treasury");
            }
        }
        
        public static string StatementOrigin_ZBA {
            get {
                return SR.Keys_SR.GetString("StatementOrigin_ZBA");
            }
        }
        
        public static string StatementRelation {
            get {
                return SR.Keys_SR.GetString("StatementRelation");
            }
        }
        
        public static string Status {
            get {
                return SR.Keys_SR.GetString("Status");
            }
        }
        
        public static string Statuses {
            get {
                return SR.Keys_SR.GetString("Statuses");
            }
        }
        
        public static string StepFee {
            get {
                return SR.Keys_SR.GetString("StepFee");
            }
        }
        
        public static string StepNumber {
            get {
                return SR.Keys_SR.GetString("StepNumber");
            }
        }
        
        public static string Steps {
            get {
                return SR.Keys_SR.GetString("Steps");
            }
        }
        
        public static string StringToSearch {
            get {
                return SR.Keys_SR.GetString("StringToSearch");
            }
        }
        
        public static string StringToSearchRule {
            get {
                return SR.Keys_SR.GetString("StringToSearchRule");
            }
        }
        
        public static string SubCategory {
            get {
                return SR.Keys_SR.GetString("SubCategory");
            }
        }
        
        public static string Subject {
            get {
                return SR.Keys_SR.GetString("Subject");
            }
        }
        
        public static string SubjectToFees {
            get {
                return SR.Keys_SR.GetString("SubjectToFees");
            }
        }
        
        public static string SubjToLim {
            get {
                return SR.Keys_SR.GetString("SubjToLim");
            }
        }
        
        public static string SubPeriod {
            get {
                return SR.Keys_SR.GetString("SubPeriod");
            }
        }
        
        public static string Substring {
            get {
                return SR.Keys_SR.GetString("Substring");
            }
        }
        
        public static string Sum1 {
            get {
                return SR.Keys_SR.GetString("Sum1");
            }
        }
        
        public static string Sum2 {
            get {
                return SR.Keys_SR.GetString("Sum2");
            }
        }
        
        public static string Supplier {
            get {
                return SR.Keys_SR.GetString("Supplier");
            }
        }
        
        public static string SystemCode {
            get {
                return SR.Keys_SR.GetString("SystemCode");
            }
        }
        
        public static string TaxPayment {
            get {
                return SR.Keys_SR.GetString("TaxPayment");
            }
        }
        
        public static string TBAA {
            get {
                return SR.Keys_SR.GetString("TBAA");
            }
        }
        
        public static string Tens {
            get {
                return SR.Keys_SR.GetString("Tens");
            }
        }
        
        public static string TermAlreadyExists {
            get {
                return SR.Keys_SR.GetString("TermAlreadyExists");
            }
        }
        
        public static string TermExists {
            get {
                return SR.Keys_SR.GetString("TermExists");
            }
        }
        
        public static string Thousands {
            get {
                return SR.Keys_SR.GetString("Thousands");
            }
        }
        
        public static string TimeStep {
            get {
                return SR.Keys_SR.GetString("TimeStep");
            }
        }
        
        public static string To {
            get {
                return SR.Keys_SR.GetString("To");
            }
        }
        
        public static string ToApprove {
            get {
                return SR.Keys_SR.GetString("ToApprove");
            }
        }
        
        public static string ToComplete {
            get {
                return SR.Keys_SR.GetString("ToComplete");
            }
        }
        
        public static string ToDate {
            get {
                return SR.Keys_SR.GetString("ToDate");
            }
        }
        
        public static string ToDelete {
            get {
                return SR.Keys_SR.GetString("ToDelete");
            }
        }
        
        public static string ToModify {
            get {
                return SR.Keys_SR.GetString("ToModify");
            }
        }
        
        public static string TotalDiscrepancy {
            get {
                return SR.Keys_SR.GetString("TotalDiscrepancy");
            }
        }
        
        public static string Totalized {
            get {
                return SR.Keys_SR.GetString("Totalized");
            }
        }
        
        public static string Trade {
            get {
                return SR.Keys_SR.GetString("Trade");
            }
        }
        
        public static string TradeSettlementPayment {
            get {
                return SR.Keys_SR.GetString("TradeSettlementPayment");
            }
        }
        
        public static string Transaction {
            get {
                return SR.Keys_SR.GetString("Transaction");
            }
        }
        
        public static string TransactionAdditionalInfo {
            get {
                return SR.Keys_SR.GetString("TransactionAdditionalInfo");
            }
        }
        
        public static string TransactionAmountDecimalNb {
            get {
                return SR.Keys_SR.GetString("TransactionAmountDecimalNb");
            }
        }
        
        public static string TransactionCashFlowIsActual {
            get {
                return SR.Keys_SR.GetString("TransactionCashFlowIsActual");
            }
        }
        
        public static string TransactionCode {
            get {
                return SR.Keys_SR.GetString("TransactionCode");
            }
        }
        
        public static string TransactionCreatedCashFlowEditErr {
            get {
                return SR.Keys_SR.GetString("TransactionCreatedCashFlowEditErr");
            }
        }
        
        public static string TransactionFeesImputation {
            get {
                return SR.Keys_SR.GetString("TransactionFeesImputation");
            }
        }
        
        public static string TransactionGeneralInfo {
            get {
                return SR.Keys_SR.GetString("TransactionGeneralInfo");
            }
        }
        
        public static string TransactionId {
            get {
                return SR.Keys_SR.GetString("TransactionId");
            }
        }
        
        public static string TransactionIntraCompanyIndicator {
            get {
                return SR.Keys_SR.GetString("TransactionIntraCompanyIndicator");
            }
        }
        
        public static string TransactionLimits {
            get {
                return SR.Keys_SR.GetString("TransactionLimits");
            }
        }
        
        public static string TransactionParticipants {
            get {
                return SR.Keys_SR.GetString("TransactionParticipants");
            }
        }
        
        public static string TransactionProperties {
            get {
                return SR.Keys_SR.GetString("TransactionProperties");
            }
        }
        
        public static string TransactionReason {
            get {
                return SR.Keys_SR.GetString("TransactionReason");
            }
        }
        
        public static string TransactionSendingStat {
            get {
                return SR.Keys_SR.GetString("TransactionSendingStat");
            }
        }
        
        public static string TransactionType {
            get {
                return SR.Keys_SR.GetString("TransactionType");
            }
        }
        
        public static string TransactionType_Actual {
            get {
                return SR.Keys_SR.GetString("TransactionType_Actual");
            }
        }
        
        public static string TransactionType_All {
            get {
                return SR.Keys_SR.GetString("TransactionType_All");
            }
        }
        
        public static string TransactionUrgentIndicator {
            get {
                return SR.Keys_SR.GetString("TransactionUrgentIndicator");
            }
        }
        
        public static string Transfers {
            get {
                return SR.Keys_SR.GetString("Transfers");
            }
        }
        
        public static string TransfersStatusReturnedSuccessfully {
            get {
                return SR.Keys_SR.GetString("TransfersStatusReturnedSuccessfully");
            }
        }
        
        public static string Treasury {
            get {
                return SR.Keys_SR.GetString("Treasury");
            }
        }
        
        public static string TreasuryTansfers {
            get {
                return SR.Keys_SR.GetString("TreasuryTansfers");
            }
        }
        
        public static string TreasuryTransactionSendToBankSuccessfully {
            get {
                return SR.Keys_SR.GetString("TreasuryTransactionSendToBankSuccessfully");
            }
        }
        
        public static string TreasuryTransfer {
            get {
                return SR.Keys_SR.GetString("TreasuryTransfer");
            }
        }
        
        public static string TreasuryTransferApprovalRights {
            get {
                return SR.Keys_SR.GetString("TreasuryTransferApprovalRights");
            }
        }
        
        public static string TreasuryTransferJson {
            get {
                return SR.Keys_SR.GetString("TreasuryTransferJson");
            }
        }
        
        public static string TreasuryZBAOrigin {
            get {
                return SR.Keys_SR.GetString("TreasuryZBAOrigin");
            }
        }
        
        public static string Trim {
            get {
                return SR.Keys_SR.GetString("Trim");
            }
        }
        
        public static string TrnAmount {
            get {
                return SR.Keys_SR.GetString("TrnAmount");
            }
        }
        
        public static string TrnAmountDebit {
            get {
                return SR.Keys_SR.GetString("TrnAmountDebit");
            }
        }
        
        public static string TrnAmountDecNb {
            get {
                return SR.Keys_SR.GetString("TrnAmountDecNb");
            }
        }
        
        public static string TrnAmountInSingleCurrency {
            get {
                return SR.Keys_SR.GetString("TrnAmountInSingleCurrency");
            }
        }
        
        public static string TrnAmountWithDir {
            get {
                return SR.Keys_SR.GetString("TrnAmountWithDir");
            }
        }
        
        public static string TrnCcy {
            get {
                return SR.Keys_SR.GetString("TrnCcy");
            }
        }
        
        public static string TrnCode {
            get {
                return SR.Keys_SR.GetString("TrnCode");
            }
        }
        
        public static string TrnCurrency {
            get {
                return SR.Keys_SR.GetString("TrnCurrency");
            }
        }
        
        public static string TrnDate {
            get {
                return SR.Keys_SR.GetString("TrnDate");
            }
        }
        
        public static string TrnDateIsManadatoryForInitialBalRec {
            get {
                return SR.Keys_SR.GetString("TrnDateIsManadatoryForInitialBalRec");
            }
        }
        
        public static string TrnDescription {
            get {
                return SR.Keys_SR.GetString("TrnDescription");
            }
        }
        
        public static string TrnNumber {
            get {
                return SR.Keys_SR.GetString("TrnNumber");
            }
        }
        
        public static string TrnNumberShouldBeUniqueForTrnCodeAndCurrentDate {
            get {
                return SR.Keys_SR.GetString("TrnNumberShouldBeUniqueForTrnCodeAndCurrentDate");
            }
        }
        
        public static string TrnStatus {
            get {
                return SR.Keys_SR.GetString("TrnStatus");
            }
        }
        
        public static string TwoCeilingsError {
            get {
                return SR.Keys_SR.GetString("TwoCeilingsError");
            }
        }
        
        public static string UltimateCreditorAnyBIC {
            get {
                return SR.Keys_SR.GetString("UltimateCreditorAnyBIC");
            }
        }
        
        public static string UltimateCreditorId {
            get {
                return SR.Keys_SR.GetString("UltimateCreditorId");
            }
        }
        
        public static string UltimateCreditorName {
            get {
                return SR.Keys_SR.GetString("UltimateCreditorName");
            }
        }
        
        public static string UltimateDebtorCode {
            get {
                return SR.Keys_SR.GetString("UltimateDebtorCode");
            }
        }
        
        public static string UltimateDebtorId {
            get {
                return SR.Keys_SR.GetString("UltimateDebtorId");
            }
        }
        
        public static string UltimateDebtorName {
            get {
                return SR.Keys_SR.GetString("UltimateDebtorName");
            }
        }
        
        public static string Unit {
            get {
                return SR.Keys_SR.GetString("Unit");
            }
        }
        
        public static string UnitCost {
            get {
                return SR.Keys_SR.GetString("UnitCost");
            }
        }
        
        public static string UnitSteps {
            get {
                return SR.Keys_SR.GetString("UnitSteps");
            }
        }
        
        public static string Unreconcilation {
            get {
                return SR.Keys_SR.GetString("Unreconcilation");
            }
        }
        
        public static string UpdateDateTime {
            get {
                return SR.Keys_SR.GetString("UpdateDateTime");
            }
        }
        
        public static string UseInReconciliation {
            get {
                return SR.Keys_SR.GetString("UseInReconciliation");
            }
        }
        
        public static string UserName {
            get {
                return SR.Keys_SR.GetString("UserName");
            }
        }
        
        public static string UseSmartGrouping {
            get {
                return SR.Keys_SR.GetString("UseSmartGrouping");
            }
        }
        
        public static string Val_Btc2FlowMatchNotFound(object btcCaption, object btcValue) {
            return SR.Keys_SR.GetString("Val_Btc2FlowMatchNotFound", new object[] {
                        btcCaption,
                        btcValue});
        }
        
        public static string Val_BtcDirectionMustBeSame(object btcCaption, object bankTranCaption) {
            return SR.Keys_SR.GetString("Val_BtcDirectionMustBeSame", new object[] {
                        btcCaption,
                        bankTranCaption});
        }
        
        public static string Val_BTCGroup {
            get {
                return SR.Keys_SR.GetString("Val_BTCGroup");
            }
        }
        
        public static string Val_CancellationOfNotSingleCashFlow(object cashFlowCaption) {
            return SR.Keys_SR.GetString("Val_CancellationOfNotSingleCashFlow", new object[] {
                        cashFlowCaption});
        }
        
        public static string Val_CopySchemeShouldBeExists(object copySchemeCaption) {
            return SR.Keys_SR.GetString("Val_CopySchemeShouldBeExists", new object[] {
                        copySchemeCaption});
        }
        
        public static string Val_CorrespondenceMinOneAtBothSide {
            get {
                return SR.Keys_SR.GetString("Val_CorrespondenceMinOneAtBothSide");
            }
        }
        
        public static string Val_CorrespondenceOnlyOneAtBothSides {
            get {
                return SR.Keys_SR.GetString("Val_CorrespondenceOnlyOneAtBothSides");
            }
        }
        
        public static string Val_CorrespondenceWithConditionExists {
            get {
                return SR.Keys_SR.GetString("Val_CorrespondenceWithConditionExists");
            }
        }
        
        public static string Val_CurShouldBeDefined {
            get {
                return SR.Keys_SR.GetString("Val_CurShouldBeDefined");
            }
        }
        
        public static string Val_Direction {
            get {
                return SR.Keys_SR.GetString("Val_Direction");
            }
        }
        
        public static string Val_DirectionOfBTCAndFlowMustMatch(object btcCaption, object flowCaption, object btcVal, object flowVal) {
            return SR.Keys_SR.GetString("Val_DirectionOfBTCAndFlowMustMatch", new object[] {
                        btcCaption,
                        flowCaption,
                        btcVal,
                        flowVal});
        }
        
        public static string Val_DiscrShouldBeGreaterThan0 {
            get {
                return SR.Keys_SR.GetString("Val_DiscrShouldBeGreaterThan0");
            }
        }
        
        public static string Val_FailedToGetFlowCodeForBtc(object flowCodeCaption, object btcValue) {
            return SR.Keys_SR.GetString("Val_FailedToGetFlowCodeForBtc", new object[] {
                        flowCodeCaption,
                        btcValue});
        }
        
        public static string Val_FieldOfEntityMustBeSame(object fieldCaption, object entityCaption) {
            return SR.Keys_SR.GetString("Val_FieldOfEntityMustBeSame", new object[] {
                        fieldCaption,
                        entityCaption});
        }
        
        public static string Val_FlowCodeNotFilled(object flowCodeCaption) {
            return SR.Keys_SR.GetString("Val_FlowCodeNotFilled", new object[] {
                        flowCodeCaption});
        }
        
        public static string Val_ImposibleToRestore(object cashFlowCaption) {
            return SR.Keys_SR.GetString("Val_ImposibleToRestore", new object[] {
                        cashFlowCaption});
        }
        
        public static string Val_ImpossibleToMapCurrencies(object crn1, object crn2) {
            return SR.Keys_SR.GetString("Val_ImpossibleToMapCurrencies", new object[] {
                        crn1,
                        crn2});
        }
        
        public static string Val_ImpossibleToUpdateFieldByCopyScheme(object fieldCaption, object cashFlowCaption) {
            return SR.Keys_SR.GetString("Val_ImpossibleToUpdateFieldByCopyScheme", new object[] {
                        fieldCaption,
                        cashFlowCaption});
        }
        
        public static string Val_ImpossibleToUpdateNumber(object numberCaption, object cashFlowCaption) {
            return SR.Keys_SR.GetString("Val_ImpossibleToUpdateNumber", new object[] {
                        numberCaption,
                        cashFlowCaption});
        }
        
        public static string Val_ImpossibleToUpdateTrnAm(object trnAmountCaption, object cashFlowCaption) {
            return SR.Keys_SR.GetString("Val_ImpossibleToUpdateTrnAm", new object[] {
                        trnAmountCaption,
                        cashFlowCaption});
        }
        
        public static string Val_KeepModeDiscrLimitRequired {
            get {
                return SR.Keys_SR.GetString("Val_KeepModeDiscrLimitRequired");
            }
        }
        
        public static string Val_NoLimitDefinition {
            get {
                return SR.Keys_SR.GetString("Val_NoLimitDefinition");
            }
        }
        
        public static string Val_NotFoundCorrespRule(object ruleCaption, object accounCode) {
            return SR.Keys_SR.GetString("Val_NotFoundCorrespRule", new object[] {
                        ruleCaption,
                        accounCode});
        }
        
        public static string Val_QuantityOfFlowCodesFrom1to2 {
            get {
                return SR.Keys_SR.GetString("Val_QuantityOfFlowCodesFrom1to2");
            }
        }
        
        public static string Val_RecWithDiscIsNotSupported(object cfCaption) {
            return SR.Keys_SR.GetString("Val_RecWithDiscIsNotSupported", new object[] {
                        cfCaption});
        }
        
        public static string Val_ResultingCashFlowAmountIsZero(object cashFlowCaption) {
            return SR.Keys_SR.GetString("Val_ResultingCashFlowAmountIsZero", new object[] {
                        cashFlowCaption});
        }
        
        public static string Val_TargetCashFlowNotFound {
            get {
                return SR.Keys_SR.GetString("Val_TargetCashFlowNotFound");
            }
        }
        
        public static string Val_TranDateMustBeSame(object bankTranCaption) {
            return SR.Keys_SR.GetString("Val_TranDateMustBeSame", new object[] {
                        bankTranCaption});
        }
        
        public static string Val_TwoFlowCodesWithDifferentDirections {
            get {
                return SR.Keys_SR.GetString("Val_TwoFlowCodesWithDifferentDirections");
            }
        }
        
        public static string ValidationAllStatementsMustHaveSameAccount {
            get {
                return SR.Keys_SR.GetString("ValidationAllStatementsMustHaveSameAccount");
            }
        }
        
        public static string ValidationAllStatementsMustHaveSameAmounSign {
            get {
                return SR.Keys_SR.GetString("ValidationAllStatementsMustHaveSameAmounSign");
            }
        }
        
        public static string ValidationAllStatementsMustHaveSameDirection {
            get {
                return SR.Keys_SR.GetString("ValidationAllStatementsMustHaveSameDirection");
            }
        }
        
        public static string ValidationBankAccshouldBeSame {
            get {
                return SR.Keys_SR.GetString("ValidationBankAccshouldBeSame");
            }
        }
        
        public static string ValidationCeilingMoreZero {
            get {
                return SR.Keys_SR.GetString("ValidationCeilingMoreZero");
            }
        }
        
        public static string ValidationCurrencyIsNotCompatible {
            get {
                return SR.Keys_SR.GetString("ValidationCurrencyIsNotCompatible");
            }
        }
        
        public static string ValidationErrAccForTermsByCcy {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccForTermsByCcy");
            }
        }
        
        public static string ValidationErrAccForTermsByTotal {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccForTermsByTotal");
            }
        }
        
        public static string ValidationErrAccInSameCcy {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccInSameCcy");
            }
        }
        
        public static string ValidationErrAccNotFilled {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccNotFilled");
            }
        }
        
        public static string ValidationErrAccountIsAlreadyUsedInAnotherPool {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccountIsAlreadyUsedInAnotherPool");
            }
        }
        
        public static string ValidationErrAccountsMustBelongToBank {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccountsMustBelongToBank");
            }
        }
        
        public static string ValidationErrAccountsMustBelongToChartCompanies {
            get {
                return SR.Keys_SR.GetString("ValidationErrAccountsMustBelongToChartCompanies");
            }
        }
        
        public static string ValidationErrAmountZero {
            get {
                return SR.Keys_SR.GetString("ValidationErrAmountZero");
            }
        }
        
        public static string ValidationErrAnyStatement {
            get {
                return SR.Keys_SR.GetString("ValidationErrAnyStatement");
            }
        }
        
        public static string ValidationErrBalanceRowsRequired {
            get {
                return SR.Keys_SR.GetString("ValidationErrBalanceRowsRequired");
            }
        }
        
        public static string ValidationErrBankRequired {
            get {
                return SR.Keys_SR.GetString("ValidationErrBankRequired");
            }
        }
        
        public static string ValidationErrBnkTrnFieldMustBeString {
            get {
                return SR.Keys_SR.GetString("ValidationErrBnkTrnFieldMustBeString");
            }
        }
        
        public static string ValidationErrBudgetSubCatGrouping {
            get {
                return SR.Keys_SR.GetString("ValidationErrBudgetSubCatGrouping");
            }
        }
        
        public static string ValidationErrCannotContainIntercompanyAccounts {
            get {
                return SR.Keys_SR.GetString("ValidationErrCannotContainIntercompanyAccounts");
            }
        }
        
        public static string ValidationErrCannotDeleteBalCashFlows {
            get {
                return SR.Keys_SR.GetString("ValidationErrCannotDeleteBalCashFlows");
            }
        }
        
        public static string ValidationErrCannotDeleteHasActualFlows {
            get {
                return SR.Keys_SR.GetString("ValidationErrCannotDeleteHasActualFlows");
            }
        }
        
        public static string ValidationErrCannotDeleteIntercoCashFlows {
            get {
                return SR.Keys_SR.GetString("ValidationErrCannotDeleteIntercoCashFlows");
            }
        }
        
        public static string ValidationErrCantBeChanged {
            get {
                return SR.Keys_SR.GetString("ValidationErrCantBeChanged");
            }
        }
        
        public static string ValidationErrCashFlowFieldMustBeFilled {
            get {
                return SR.Keys_SR.GetString("ValidationErrCashFlowFieldMustBeFilled");
            }
        }
        
        public static string ValidationErrCashFlowFieldMustBeString {
            get {
                return SR.Keys_SR.GetString("ValidationErrCashFlowFieldMustBeString");
            }
        }
        
        public static string ValidationErrCashFlowFieldValueWithScan {
            get {
                return SR.Keys_SR.GetString("ValidationErrCashFlowFieldValueWithScan");
            }
        }
        
        public static string ValidationErrCashFlowFieldWithScan {
            get {
                return SR.Keys_SR.GetString("ValidationErrCashFlowFieldWithScan");
            }
        }
        
        public static string ValidationErrCcyMustBe {
            get {
                return SR.Keys_SR.GetString("ValidationErrCcyMustBe");
            }
        }
        
        public static string ValidationErrCeilingNotIncrease {
            get {
                return SR.Keys_SR.GetString("ValidationErrCeilingNotIncrease");
            }
        }
        
        public static string ValidationErrCeilingNull {
            get {
                return SR.Keys_SR.GetString("ValidationErrCeilingNull");
            }
        }
        
        public static string ValidationErrCFWrongDirection {
            get {
                return SR.Keys_SR.GetString("ValidationErrCFWrongDirection");
            }
        }
        
        public static string ValidationErrChartNotExist {
            get {
                return SR.Keys_SR.GetString("ValidationErrChartNotExist");
            }
        }
        
        public static string ValidationErrCodeGroupingRequired {
            get {
                return SR.Keys_SR.GetString("ValidationErrCodeGroupingRequired");
            }
        }
        
        public static string ValidationErrCodeSubCatGrouping {
            get {
                return SR.Keys_SR.GetString("ValidationErrCodeSubCatGrouping");
            }
        }
        
        public static string ValidationErrCombOfAccAndStrToSrchShouldBeUnique {
            get {
                return SR.Keys_SR.GetString("ValidationErrCombOfAccAndStrToSrchShouldBeUnique");
            }
        }
        
        public static string ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongPools {
            get {
                return SR.Keys_SR.GetString("ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongPools");
            }
        }
        
        public static string ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongRules {
            get {
                return SR.Keys_SR.GetString("ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongRules");
            }
        }
        
        public static string ValidationErrCombOfCptAccAndPivotStrToSrchShouldBeUniqueAmongPools {
            get {
                return SR.Keys_SR.GetString("ValidationErrCombOfCptAccAndPivotStrToSrchShouldBeUniqueAmongPools");
            }
        }
        
        public static string ValidationErrCompaniesAlreadyUsed {
            get {
                return SR.Keys_SR.GetString("ValidationErrCompaniesAlreadyUsed");
            }
        }
        
        public static string ValidationErrCompanyNotLinked {
            get {
                return SR.Keys_SR.GetString("ValidationErrCompanyNotLinked");
            }
        }
        
        public static string ValidationErrCreditAccountCannotBeUsedAsFeeAccount {
            get {
                return SR.Keys_SR.GetString("ValidationErrCreditAccountCannotBeUsedAsFeeAccount");
            }
        }
        
        public static string ValidationErrCreditAccountIDMain {
            get {
                return SR.Keys_SR.GetString("ValidationErrCreditAccountIDMain");
            }
        }
        
        public static string ValidationErrDebitAccountIDMain {
            get {
                return SR.Keys_SR.GetString("ValidationErrDebitAccountIDMain");
            }
        }
    }
}
