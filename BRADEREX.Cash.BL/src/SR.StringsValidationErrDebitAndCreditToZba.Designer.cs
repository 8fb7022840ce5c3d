namespace BRADEREX.Cash.BL {
    public partial class SR {
        
        public static string ValidationErrDebitAndCreaditAccountShouldNotBeEqual {
            get {
                return Keys_SR.GetString("ValidationErrDebitAndCreaditAccountShouldNotBeEqual");
            }
        }
        
        public static string ValidationErrDefaultMustExist {
            get {
                return Keys_SR.GetString("ValidationErrDefaultMustExist");
            }
        }
        
        public static string ValidationErrDeleteMirrored {
            get {
                return Keys_SR.GetString("ValidationErrDeleteMirrored");
            }
        }
        
        public static string ValidationErrDeleteReconciledSt {
            get {
                return Keys_SR.GetString("ValidationErrDeleteReconciledSt");
            }
        }
        
        public static string ValidationErrDifferentDirections {
            get {
                return Keys_SR.GetString("ValidationErrDifferentDirections");
            }
        }
        
        public static string ValidationErrDuplicatedLinks {
            get {
                return Keys_SR.GetString("ValidationErrDuplicatedLinks");
            }
        }
        
        public static string ValidationErrEqualAmountsForSameCurrency {
            get {
                return Keys_SR.GetString("ValidationErrEqualAmountsForSameCurrency");
            }
        }
        
        public static string ValidationErrFeeAccountIDMain {
            get {
                return Keys_SR.GetString("ValidationErrFeeAccountIDMain");
            }
        }
        
        public static string ValidationErrFeeAccountIDShouldBeEmptyForNoneOrBeneficiaryAllocationOfFees {
            get {
                return Keys_SR.GetString("ValidationErrFeeAccountIDShouldBeEmptyForNoneOrBeneficiaryAllocationOfFees");
            }
        }
        
        public static string ValidationErrFeeNumber {
            get {
                return Keys_SR.GetString("ValidationErrFeeNumber");
            }
        }
        
        public static string ValidationErrFloorAmountNotFilled {
            get {
                return Keys_SR.GetString("ValidationErrFloorAmountNotFilled");
            }
        }
        
        public static string ValidationErrIntercoAccCmpDiff {
            get {
                return Keys_SR.GetString("ValidationErrIntercoAccCmpDiff");
            }
        }
        
        public static string ValidationErrIntercoAccRequired {
            get {
                return Keys_SR.GetString("ValidationErrIntercoAccRequired");
            }
        }
        
        public static string ValidationErrIntercoCntrpAccCmpSame {
            get {
                return Keys_SR.GetString("ValidationErrIntercoCntrpAccCmpSame");
            }
        }
        
        public static string ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty {
            get {
                return Keys_SR.GetString("ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty");
            }
        }
        
        public static string ValidationErrIsUsedIn {
            get {
                return Keys_SR.GetString("ValidationErrIsUsedIn");
            }
        }
        
        public static string ValidationErrLastCeilingNotNull {
            get {
                return Keys_SR.GetString("ValidationErrLastCeilingNotNull");
            }
        }
        
        public static string ValidationErrLastCeilingNotZero {
            get {
                return Keys_SR.GetString("ValidationErrLastCeilingNotZero");
            }
        }
        
        public static string ValidationErrMoreThan1Company {
            get {
                return Keys_SR.GetString("ValidationErrMoreThan1Company");
            }
        }
        
        public static string ValidationErrMultipleAccFilled {
            get {
                return Keys_SR.GetString("ValidationErrMultipleAccFilled");
            }
        }
        
        public static string ValidationErrMustBe {
            get {
                return Keys_SR.GetString("ValidationErrMustBe");
            }
        }
        
        public static string ValidationErrMustBelongTo {
            get {
                return Keys_SR.GetString("ValidationErrMustBelongTo");
            }
        }
        
        public static string ValidationErrOneDefaultPerCcy {
            get {
                return Keys_SR.GetString("ValidationErrOneDefaultPerCcy");
            }
        }
        
        public static string ValidationErrOnlyOneAccountsGrouping {
            get {
                return Keys_SR.GetString("ValidationErrOnlyOneAccountsGrouping");
            }
        }
        
        public static string ValidationErrOnlyOneGrouping {
            get {
                return Keys_SR.GetString("ValidationErrOnlyOneGrouping");
            }
        }
        
        public static string ValidationErrPairCcyNotEqual {
            get {
                return Keys_SR.GetString("ValidationErrPairCcyNotEqual");
            }
        }
        
        public static string ValidationErrParamsNotFilled {
            get {
                return Keys_SR.GetString("ValidationErrParamsNotFilled");
            }
        }
        
        public static string ValidationErrPaymentEndOf {
            get {
                return Keys_SR.GetString("ValidationErrPaymentEndOf");
            }
        }
        
        public static string ValidationErrPercentageCannotBeZero {
            get {
                return Keys_SR.GetString("ValidationErrPercentageCannotBeZero");
            }
        }
        
        public static string ValidationErrPeriodicityNone {
            get {
                return Keys_SR.GetString("ValidationErrPeriodicityNone");
            }
        }
        
        public static string ValidationErrPivotAccountMustBePartOfAccountSelection {
            get {
                return Keys_SR.GetString("ValidationErrPivotAccountMustBePartOfAccountSelection");
            }
        }
        
        public static string ValidationErrPivotStrToSrchShouldBeUniqueAmongPools {
            get {
                return Keys_SR.GetString("ValidationErrPivotStrToSrchShouldBeUniqueAmongPools");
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
        
        public static string ValidationErrPropRequired {
            get {
                return Keys_SR.GetString("ValidationErrPropRequired");
            }
        }
        
        public static string ValidationErrRequired {
            get {
                return Keys_SR.GetString("ValidationErrRequired");
            }
        }
        
        public static string ValidationErrRuleMustContainOneFlowCode {
            get {
                return Keys_SR.GetString("ValidationErrRuleMustContainOneFlowCode");
            }
        }
        
        public static string ValidationErrRuleWithCurrentChartExists {
            get {
                return Keys_SR.GetString("ValidationErrRuleWithCurrentChartExists");
            }
        }
        
        public static string ValidationErrSameCntrpCompany {
            get {
                return Keys_SR.GetString("ValidationErrSameCntrpCompany");
            }
        }
        
        public static string ValidationErrSelectAtLeastOneEntity {
            get {
                return Keys_SR.GetString("ValidationErrSelectAtLeastOneEntity");
            }
        }
        
        public static string ValidationErrSelectedAccountsMustHaveTheSameCurrency {
            get {
                return Keys_SR.GetString("ValidationErrSelectedAccountsMustHaveTheSameCurrency");
            }
        }
        
        public static string ValidationErrSomeReconciled {
            get {
                return Keys_SR.GetString("ValidationErrSomeReconciled");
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
        
        public static string ValidationErrSumOfPercMustBe100 {
            get {
                return Keys_SR.GetString("ValidationErrSumOfPercMustBe100");
            }
        }
        
        public static string ValidationErrSuperior {
            get {
                return Keys_SR.GetString("ValidationErrSuperior");
            }
        }
        
        public static string ValidationErrToCmpEmpty {
            get {
                return Keys_SR.GetString("ValidationErrToCmpEmpty");
            }
        }
        
        public static string ValidationErrTrnTypeMirrorRequired {
            get {
                return Keys_SR.GetString("ValidationErrTrnTypeMirrorRequired");
            }
        }
        
        public static string ValidationErrUpdateIsPredefined {
            get {
                return Keys_SR.GetString("ValidationErrUpdateIsPredefined");
            }
        }
        
        public static string ValidationErrUpdateReconciledSt {
            get {
                return Keys_SR.GetString("ValidationErrUpdateReconciledSt");
            }
        }
        
        public static string ValidationErrWrongRelatedCmp {
            get {
                return Keys_SR.GetString("ValidationErrWrongRelatedCmp");
            }
        }
        
        public static string ValidationErrZBAAccountsMustBelongToAccountSelection {
            get {
                return Keys_SR.GetString("ValidationErrZBAAccountsMustBelongToAccountSelection");
            }
        }
        
        public static string ValidationForecastHasSource {
            get {
                return Keys_SR.GetString("ValidationForecastHasSource");
            }
        }
        
        public static string ValidationLimit {
            get {
                return Keys_SR.GetString("ValidationLimit");
            }
        }
        
        public static string ValidationMultiAccWithMoreThanOneFlow {
            get {
                return Keys_SR.GetString("ValidationMultiAccWithMoreThanOneFlow");
            }
        }
        
        public static string Value {
            get {
                return Keys_SR.GetString("Value");
            }
        }
        
        public static string ValueAddedTaxPayment {
            get {
                return Keys_SR.GetString("ValueAddedTaxPayment");
            }
        }
        
        public static string ValueDate {
            get {
                return Keys_SR.GetString("ValueDate");
            }
        }
        
        public static string ValueDateDiscrepancyClaimText {
            get {
                return Keys_SR.GetString("ValueDateDiscrepancyClaimText");
            }
        }
        
        public static string ValueDateDiscrepancyFirstPhrase {
            get {
                return Keys_SR.GetString("ValueDateDiscrepancyFirstPhrase");
            }
        }
        
        public static string ValueDateDiscrepancyNoData {
            get {
                return Keys_SR.GetString("ValueDateDiscrepancyNoData");
            }
        }
        
        public static string ValueDateIsManadatoryForInitialBalRec {
            get {
                return Keys_SR.GetString("ValueDateIsManadatoryForInitialBalRec");
            }
        }
        
        public static string ViewType {
            get {
                return Keys_SR.GetString("ViewType");
            }
        }
        
        public static string ViewTypeBalance {
            get {
                return Keys_SR.GetString("ViewTypeBalance");
            }
        }
        
        public static string ViewTypeClassic {
            get {
                return Keys_SR.GetString("ViewTypeClassic");
            }
        }
        
        public static string ViewTypeDayPosition {
            get {
                return Keys_SR.GetString("ViewTypeDayPosition");
            }
        }
        
        public static string VirtualRoute {
            get {
                return Keys_SR.GetString("VirtualRoute");
            }
        }
        
        public static string VoucherNB {
            get {
                return Keys_SR.GetString("VoucherNB");
            }
        }
        
        public static string Warnings {
            get {
                return Keys_SR.GetString("Warnings");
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
        
        public static string Withholding {
            get {
                return Keys_SR.GetString("Withholding");
            }
        }
        
        public static string WrnPropertyOfEntityIsNotFinished {
            get {
                return Keys_SR.GetString("WrnPropertyOfEntityIsNotFinished");
            }
        }
        
        public static string xx {
            get {
                return Keys_SR.GetString("xx");
            }
        }
        
        public static string Year {
            get {
                return Keys_SR.GetString("Year");
            }
        }
        
        public static string ZbaSettings {
            get {
                return Keys_SR.GetString("ZbaSettings");
            }
        }
    }
}
