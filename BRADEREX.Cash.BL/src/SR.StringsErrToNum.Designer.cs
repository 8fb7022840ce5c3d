namespace BRADEREX.Cash.BL
{
    using System.Resources;


    public partial class SR
    {
        
        public static string ErrTransactionIsSendByOtherUser
        {
            get
            {
                return Keys_SR.GetString("ErrTransactionIsSendByOtherUser");
            }
        }
        
        public static string ErrTransactionSendingIsInProgress
        {
            get
            {
                return Keys_SR.GetString("ErrTransactionSendingIsInProgress");
            }
        }
        
        public static string ErrTransactionWithStatusOtherThanToCompleteOrReadyCannotBeDeleted
        {
            get
            {
                return Keys_SR.GetString("ErrTransactionWithStatusOtherThanToCompleteOrReadyCannotBeDeleted");
            }
        }
        
        public static string ErrTransferDoesNotHaveEnoghRights
        {
            get
            {
                return Keys_SR.GetString("ErrTransferDoesNotHaveEnoghRights");
            }
        }
        
        public static string ErrTransferHasWrongStatusToBeSentToBank
        {
            get
            {
                return Keys_SR.GetString("ErrTransferHasWrongStatusToBeSentToBank");
            }
        }
        
        public static string ErrTransferWithWarningsCannotBeSentToBank
        {
            get
            {
                return Keys_SR.GetString("ErrTransferWithWarningsCannotBeSentToBank");
            }
        }
        
        public static string ErrTreasuryTransferHasWrongStatusToGetBankingStatus
        {
            get
            {
                return Keys_SR.GetString("ErrTreasuryTransferHasWrongStatusToGetBankingStatus");
            }
        }
        
        public static string ErrTrnCurrIsNotValid
        {
            get
            {
                return Keys_SR.GetString("ErrTrnCurrIsNotValid");
            }
        }
        
        public static string ErrTrnSendingBatchTaskCreationFail
        {
            get
            {
                return Keys_SR.GetString("ErrTrnSendingBatchTaskCreationFail");
            }
        }
        
        public static string ErrValueShouldBeValid
        {
            get
            {
                return Keys_SR.GetString("ErrValueShouldBeValid");
            }
        }
        
        public static string ErrWebResponseWasNotSuccessful
        {
            get
            {
                return Keys_SR.GetString("ErrWebResponseWasNotSuccessful");
            }
        }
        
        public static string ErrWinServiceIsNotStarted
        {
            get
            {
                return Keys_SR.GetString("ErrWinServiceIsNotStarted");
            }
        }
        
        public static string ErrWrongFileStateDateFormat
        {
            get
            {
                return Keys_SR.GetString("ErrWrongFileStateDateFormat");
            }
        }
        
        public static string ErrWrongStatusForSentTransferCancelation
        {
            get
            {
                return Keys_SR.GetString("ErrWrongStatusForSentTransferCancelation");
            }
        }
        
        public static string ErrWrongTransactionTypeCategory
        {
            get
            {
                return Keys_SR.GetString("ErrWrongTransactionTypeCategory");
            }
        }
        
        public static string ErrXSCServiceSettingsAreWrong
        {
            get
            {
                return Keys_SR.GetString("ErrXSCServiceSettingsAreWrong");
            }
        }
        
        public static string ErrXSCwinServiceSettingsAreWrong
        {
            get
            {
                return Keys_SR.GetString("ErrXSCwinServiceSettingsAreWrong");
            }
        }
        
        public static string EstimatedTreasury
        {
            get
            {
                return Keys_SR.GetString("EstimatedTreasury");
            }
        }
        
        public static string ExceedAmount
        {
            get
            {
                return Keys_SR.GetString("ExceedAmount");
            }
        }
        
        public static string ExcludeClosedDays
        {
            get
            {
                return Keys_SR.GetString("ExcludeClosedDays");
            }
        }
        
        public static string Exempted
        {
            get
            {
                return Keys_SR.GetString("Exempted");
            }
        }
        
        public static string ExpandAll
        {
            get
            {
                return Keys_SR.GetString("ExpandAll");
            }
        }
        
        public static string Explicit
        {
            get
            {
                return Keys_SR.GetString("Explicit");
            }
        }
        
        public static string Fee
        {
            get
            {
                return Keys_SR.GetString("Fee");
            }
        }
        
        public static string FeeAcc
        {
            get
            {
                return Keys_SR.GetString("FeeAcc");
            }
        }
        
        public static string FeeAccID
        {
            get
            {
                return Keys_SR.GetString("FeeAccID");
            }
        }
        
        public static string FeeAccount
        {
            get
            {
                return Keys_SR.GetString("FeeAccount");
            }
        }
        
        public static string FeeAllFieldsAreEmpty
        {
            get
            {
                return Keys_SR.GetString("FeeAllFieldsAreEmpty");
            }
        }
        
        public static string FeeAmount
        {
            get
            {
                return Keys_SR.GetString("FeeAmount");
            }
        }
        
        public static string FeeCurr
        {
            get
            {
                return Keys_SR.GetString("FeeCurr");
            }
        }
        
        public static string FeeCurrency
        {
            get
            {
                return Keys_SR.GetString("FeeCurrency");
            }
        }
        
        public static string FeeLevel
        {
            get
            {
                return Keys_SR.GetString("FeeLevel");
            }
        }
        
        public static string FeeOnFee
        {
            get
            {
                return Keys_SR.GetString("FeeOnFee");
            }
        }
        
        public static string FeeOnFeeIdentificationRule
        {
            get
            {
                return Keys_SR.GetString("FeeOnFeeIdentificationRule");
            }
        }
        
        public static string Fees
        {
            get
            {
                return Keys_SR.GetString("Fees");
            }
        }
        
        public static string FeeStep
        {
            get
            {
                return Keys_SR.GetString("FeeStep");
            }
        }
        
        public static string FeeSteps
        {
            get
            {
                return Keys_SR.GetString("FeeSteps");
            }
        }
        
        public static string FileFinalBalance
        {
            get
            {
                return Keys_SR.GetString("FileFinalBalance");
            }
        }
        
        public static string FileId
        {
            get
            {
                return Keys_SR.GetString("FileId");
            }
        }
        
        public static string FileStatus
        {
            get
            {
                return Keys_SR.GetString("FileStatus");
            }
        }
        
        public static string Filters
        {
            get
            {
                return Keys_SR.GetString("Filters");
            }
        }
        
        public static string Final
        {
            get
            {
                return Keys_SR.GetString("Final");
            }
        }
        
        public static string FinalAvailability
        {
            get
            {
                return Keys_SR.GetString("FinalAvailability");
            }
        }
        
        public static string FinishPreReconciliation
        {
            get
            {
                return Keys_SR.GetString("FinishPreReconciliation");
            }
        }
        
        public static string FixedAmount
        {
            get
            {
                return Keys_SR.GetString("FixedAmount");
            }
        }
        
        public static string FixedCost
        {
            get
            {
                return Keys_SR.GetString("FixedCost");
            }
        }
        
        public static string FixedSteps
        {
            get
            {
                return Keys_SR.GetString("FixedSteps");
            }
        }
        
        public static string Floor
        {
            get
            {
                return Keys_SR.GetString("Floor");
            }
        }
        
        public static string FloorCurrency
        {
            get
            {
                return Keys_SR.GetString("FloorCurrency");
            }
        }
        
        public static string Flow
        {
            get
            {
                return Keys_SR.GetString("Flow");
            }
        }
        
        public static string FlowCancellation
        {
            get
            {
                return Keys_SR.GetString("FlowCancellation");
            }
        }
        
        public static string FlowCategory
        {
            get
            {
                return Keys_SR.GetString("FlowCategory");
            }
        }
        
        public static string FlowCode
        {
            get
            {
                return Keys_SR.GetString("FlowCode");
            }
        }
        
        public static string FlowCodes
        {
            get
            {
                return Keys_SR.GetString("FlowCodes");
            }
        }
        
        public static string FlowSelectionType
        {
            get
            {
                return Keys_SR.GetString("FlowSelectionType");
            }
        }
        
        public static string FlowSubcategory
        {
            get
            {
                return Keys_SR.GetString("FlowSubcategory");
            }
        }
        
        public static string FormatType
        {
            get
            {
                return Keys_SR.GetString("FormatType");
            }
        }
        
        public static string FormatType_Accrued
        {
            get
            {
                return Keys_SR.GetString("FormatType_Accrued");
            }
        }
        
        public static string FormatType_Detailed
        {
            get
            {
                return Keys_SR.GetString("FormatType_Detailed");
            }
        }
        
        public static string FormatType_Standard
        {
            get
            {
                return Keys_SR.GetString("FormatType_Standard");
            }
        }
        
        public static string Formula
        {
            get
            {
                return Keys_SR.GetString("Formula");
            }
        }
        
        public static string Frequency
        {
            get
            {
                return Keys_SR.GetString("Frequency");
            }
        }
        
        public static string From
        {
            get
            {
                return Keys_SR.GetString("From");
            }
        }
        
        public static string FromAuthorizationLimit
        {
            get
            {
                return Keys_SR.GetString("FromAuthorizationLimit");
            }
        }
        
        public static string FromDate
        {
            get
            {
                return Keys_SR.GetString("FromDate");
            }
        }
        
        public static string FrozenColumn
        {
            get
            {
                return Keys_SR.GetString("FrozenColumn");
            }
        }
        
        public static string FrozenRow
        {
            get
            {
                return Keys_SR.GetString("FrozenRow");
            }
        }
        
        public static string General
        {
            get
            {
                return Keys_SR.GetString("General");
            }
        }
        
        public static string GeneralFeeIdentificationRule
        {
            get
            {
                return Keys_SR.GetString("GeneralFeeIdentificationRule");
            }
        }
        
        public static string GeneralInfo
        {
            get
            {
                return Keys_SR.GetString("GeneralInfo");
            }
        }
        
        public static string GeneralReconciliationDate
        {
            get
            {
                return Keys_SR.GetString("GeneralReconciliationDate");
            }
        }
        
        public static string GenerateCashFlows
        {
            get
            {
                return Keys_SR.GetString("GenerateCashFlows");
            }
        }
        
        public static string Generated
        {
            get
            {
                return Keys_SR.GetString("Generated");
            }
        }
        
        public static string GenerateFee
        {
            get
            {
                return Keys_SR.GetString("GenerateFee");
            }
        }
        
        public static string Generation
        {
            get
            {
                return Keys_SR.GetString("Generation");
            }
        }
        
        public static string GenerationSetting
        {
            get
            {
                return Keys_SR.GetString("GenerationSetting");
            }
        }
        
        public static string GenerationSettings
        {
            get
            {
                return Keys_SR.GetString("GenerationSettings");
            }
        }
        
        public static string Generator
        {
            get
            {
                return Keys_SR.GetString("Generator");
            }
        }
        
        public static string GeneratorDescription
        {
            get
            {
                return Keys_SR.GetString("GeneratorDescription");
            }
        }
        
        public static string GetBankingStatusError
        {
            get
            {
                return Keys_SR.GetString("GetBankingStatusError");
            }
        }
        
        public static string GetDate
        {
            get
            {
                return Keys_SR.GetString("GetDate");
            }
        }
        
        public static string GetTransfersStatus
        {
            get
            {
                return Keys_SR.GetString("GetTransfersStatus");
            }
        }
        
        public static string GovernmentPayment
        {
            get
            {
                return Keys_SR.GetString("GovernmentPayment");
            }
        }
        
        public static string Group
        {
            get
            {
                return Keys_SR.GetString("Group");
            }
        }
        
        public static string GroupDescription
        {
            get
            {
                return Keys_SR.GetString("GroupDescription");
            }
        }
        
        public static string Grouping
        {
            get
            {
                return Keys_SR.GetString("Grouping");
            }
        }
        
        public static string Groupings
        {
            get
            {
                return Keys_SR.GetString("Groupings");
            }
        }
        
        public static string GroupingType
        {
            get
            {
                return Keys_SR.GetString("GroupingType");
            }
        }
        
        public static string GroupingType_Account
        {
            get
            {
                return Keys_SR.GetString("GroupingType_Account");
            }
        }
        
        public static string GroupingType_Entity
        {
            get
            {
                return Keys_SR.GetString("GroupingType_Entity");
            }
        }
        
        public static string GroupingType_Total
        {
            get
            {
                return Keys_SR.GetString("GroupingType_Total");
            }
        }
        
        public static string GroupRow
        {
            get
            {
                return Keys_SR.GetString("GroupRow");
            }
        }
        
        public static string GrpRecordCond
        {
            get
            {
                return Keys_SR.GetString("GrpRecordCond");
            }
        }
        
        public static string Hash
        {
            get
            {
                return Keys_SR.GetString("Hash");
            }
        }
        
        public static string HasInterco
        {
            get
            {
                return Keys_SR.GetString("HasInterco");
            }
        }
        
        public static string Hedging
        {
            get
            {
                return Keys_SR.GetString("Hedging");
            }
        }
        
        public static string HideAccRows
        {
            get
            {
                return Keys_SR.GetString("HideAccRows");
            }
        }
        
        public static string HideHolidays
        {
            get
            {
                return Keys_SR.GetString("HideHolidays");
            }
        }
        
        public static string HideInterco
        {
            get
            {
                return Keys_SR.GetString("HideInterco");
            }
        }
        
        public static string HideTechRow
        {
            get
            {
                return Keys_SR.GetString("HideTechRow");
            }
        }
        
        public static string HighestOverdraft
        {
            get
            {
                return Keys_SR.GetString("HighestOverdraft");
            }
        }
        
        public static string Hour
        {
            get
            {
                return Keys_SR.GetString("Hour");
            }
        }
        
        public static string HousingBenefit
        {
            get
            {
                return Keys_SR.GetString("HousingBenefit");
            }
        }
        
        public static string Hundreds
        {
            get
            {
                return Keys_SR.GetString("Hundreds");
            }
        }
        
        public static string Id
        {
            get
            {
                return Keys_SR.GetString("Id");
            }
        }
        
        public static string IdentifierValue
        {
            get
            {
                return Keys_SR.GetString("IdentifierValue");
            }
        }
        
        public static string IdServiceJob
        {
            get
            {
                return Keys_SR.GetString("IdServiceJob");
            }
        }
        
        public static string ImportedEntry
        {
            get
            {
                return Keys_SR.GetString("ImportedEntry");
            }
        }
        
        public static string ImportErrors
        {
            get
            {
                return Keys_SR.GetString("ImportErrors");
            }
        }
        
        public static string ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows
        {
            get
            {
                return Keys_SR.GetString("ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows");
            }
        }
        
        public static string IncludeActual
        {
            get
            {
                return Keys_SR.GetString("IncludeActual");
            }
        }
        
        public static string IncludeCommissionsToReworking
        {
            get
            {
                return Keys_SR.GetString("IncludeCommissionsToReworking");
            }
        }
        
        public static string IncludeConfirmed
        {
            get
            {
                return Keys_SR.GetString("IncludeConfirmed");
            }
        }
        
        public static string IncludeFirstFlow
        {
            get
            {
                return Keys_SR.GetString("IncludeFirstFlow");
            }
        }
        
        public static string IncludeOriginal
        {
            get
            {
                return Keys_SR.GetString("IncludeOriginal");
            }
        }
        
        public static string InfinityCeilingNotFound
        {
            get
            {
                return Keys_SR.GetString("InfinityCeilingNotFound");
            }
        }
        
        public static string Initial
        {
            get
            {
                return Keys_SR.GetString("Initial");
            }
        }
        
        public static string InitialAccount
        {
            get
            {
                return Keys_SR.GetString("InitialAccount");
            }
        }
        
        public static string InitialBalEntriesWithGreaterTrnDateExistsMsg
        {
            get
            {
                return Keys_SR.GetString("InitialBalEntriesWithGreaterTrnDateExistsMsg");
            }
        }
        
        public static string InitialBalEntriesWithGreaterValueDateExistsMsg
        {
            get
            {
                return Keys_SR.GetString("InitialBalEntriesWithGreaterValueDateExistsMsg");
            }
        }
        
        public static string InitiatingPartyCountryCode
        {
            get
            {
                return Keys_SR.GetString("InitiatingPartyCountryCode");
            }
        }
        
        public static string InitiatingPartyName
        {
            get
            {
                return Keys_SR.GetString("InitiatingPartyName");
            }
        }
        
        public static string InitiatingPartyNationalId
        {
            get
            {
                return Keys_SR.GetString("InitiatingPartyNationalId");
            }
        }
        
        public static string InitPartyCountryCode
        {
            get
            {
                return Keys_SR.GetString("InitPartyCountryCode");
            }
        }
        
        public static string InitPartyIdType
        {
            get
            {
                return Keys_SR.GetString("InitPartyIdType");
            }
        }
        
        public static string InitPartyName
        {
            get
            {
                return Keys_SR.GetString("InitPartyName");
            }
        }
        
        public static string InitPartyNationalId
        {
            get
            {
                return Keys_SR.GetString("InitPartyNationalId");
            }
        }
        
        public static string InitPartyPostalCode
        {
            get
            {
                return Keys_SR.GetString("InitPartyPostalCode");
            }
        }
        
        public static string InstructedAmount
        {
            get
            {
                return Keys_SR.GetString("InstructedAmount");
            }
        }
        
        public static string InstructedAmountExchangeRate
        {
            get
            {
                return Keys_SR.GetString("InstructedAmountExchangeRate");
            }
        }
        
        public static string InstructedAmountSourceCurrency
        {
            get
            {
                return Keys_SR.GetString("InstructedAmountSourceCurrency");
            }
        }
        
        public static string InstructionId
        {
            get
            {
                return Keys_SR.GetString("InstructionId");
            }
        }
        
        public static string InstructionPriority
        {
            get
            {
                return Keys_SR.GetString("InstructionPriority");
            }
        }
        
        public static string Interco
        {
            get
            {
                return Keys_SR.GetString("Interco");
            }
        }
        
        public static string IntercoAccCmp2Cntrprty
        {
            get
            {
                return Keys_SR.GetString("IntercoAccCmp2Cntrprty");
            }
        }
        
        public static string IntercoAccCntrprty2Cmp
        {
            get
            {
                return Keys_SR.GetString("IntercoAccCntrprty2Cmp");
            }
        }
        
        public static string IntercoAccount
        {
            get
            {
                return Keys_SR.GetString("IntercoAccount");
            }
        }
        
        public static string IntercoAccounts
        {
            get
            {
                return Keys_SR.GetString("IntercoAccounts");
            }
        }
        
        public static string IntercoCashFlowEditErr
        {
            get
            {
                return Keys_SR.GetString("IntercoCashFlowEditErr");
            }
        }
        
        public static string IntercoChart
        {
            get
            {
                return Keys_SR.GetString("IntercoChart");
            }
        }
        
        public static string IntercoChartLink
        {
            get
            {
                return Keys_SR.GetString("IntercoChartLink");
            }
        }
        
        public static string IntercoCntrpAccount
        {
            get
            {
                return Keys_SR.GetString("IntercoCntrpAccount");
            }
        }
        
        public static string IntercoCntrpCmp
        {
            get
            {
                return Keys_SR.GetString("IntercoCntrpCmp");
            }
        }
        
        public static string IntercoFlowsFor
        {
            get
            {
                return Keys_SR.GetString("IntercoFlowsFor");
            }
        }
        
        public static string IntercoFlowsGenerationRule
        {
            get
            {
                return Keys_SR.GetString("IntercoFlowsGenerationRule");
            }
        }
        
        public static string Intercompany
        {
            get
            {
                return Keys_SR.GetString("Intercompany");
            }
        }
        
        public static string IntercompanyAccounts
        {
            get
            {
                return Keys_SR.GetString("IntercompanyAccounts");
            }
        }
        
        public static string IntercoNature
        {
            get
            {
                return Keys_SR.GetString("IntercoNature");
            }
        }
        
        public static string IntercoPairs
        {
            get
            {
                return Keys_SR.GetString("IntercoPairs");
            }
        }
        
        public static string IntercoPayment
        {
            get
            {
                return Keys_SR.GetString("IntercoPayment");
            }
        }
        
        public static string IntercoPaymentType
        {
            get
            {
                return Keys_SR.GetString("IntercoPaymentType");
            }
        }
        
        public static string IntercoRoute
        {
            get
            {
                return Keys_SR.GetString("IntercoRoute");
            }
        }
        
        public static string IntercoTrnCode
        {
            get
            {
                return Keys_SR.GetString("IntercoTrnCode");
            }
        }
        
        public static string IntercoUseChart
        {
            get
            {
                return Keys_SR.GetString("IntercoUseChart");
            }
        }
        
        public static string Interest
        {
            get
            {
                return Keys_SR.GetString("Interest");
            }
        }
        
        public static string InterestRateSetup
        {
            get
            {
                return Keys_SR.GetString("InterestRateSetup");
            }
        }
        
        public static string InterestRateStep
        {
            get
            {
                return Keys_SR.GetString("InterestRateStep");
            }
        }
        
        public static string InterestRateSteps
        {
            get
            {
                return Keys_SR.GetString("InterestRateSteps");
            }
        }
        
        public static string InterestsCode
        {
            get
            {
                return Keys_SR.GetString("InterestsCode");
            }
        }
        
        public static string IntermediaryBranch2PaymentTransfer
        {
            get
            {
                return Keys_SR.GetString("IntermediaryBranch2PaymentTransfer");
            }
        }
        
        public static string IntrmBnkAddr1
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkAddr1");
            }
        }
        
        public static string IntrmBnkAddr2
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkAddr2");
            }
        }
        
        public static string IntrmBnkBIC
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkBIC");
            }
        }
        
        public static string IntrmBnkBranchName
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkBranchName");
            }
        }
        
        public static string IntrmBnkCity
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkCity");
            }
        }
        
        public static string IntrmBnkCountry
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkCountry");
            }
        }
        
        public static string IntrmBnkZIP
        {
            get
            {
                return Keys_SR.GetString("IntrmBnkZIP");
            }
        }
        
        public static string InvalidDirection
        {
            get
            {
                return Keys_SR.GetString("InvalidDirection");
            }
        }
        
        public static string IsAdvanced
        {
            get
            {
                return Keys_SR.GetString("IsAdvanced");
            }
        }
        
        public static string IsCalculated
        {
            get
            {
                return Keys_SR.GetString("IsCalculated");
            }
        }
        
        public static string IsCancellation
        {
            get
            {
                return Keys_SR.GetString("IsCancellation");
            }
        }
        
        public static string IsCntrvAmountManual
        {
            get
            {
                return Keys_SR.GetString("IsCntrvAmountManual");
            }
        }
        
        public static string IsCreOccPrty
        {
            get
            {
                return Keys_SR.GetString("IsCreOccPrty");
            }
        }
        
        public static string IsDebit
        {
            get
            {
                return Keys_SR.GetString("IsDebit");
            }
        }
        
        public static string IsDiscrepancyDebit
        {
            get
            {
                return Keys_SR.GetString("IsDiscrepancyDebit");
            }
        }
        
        public static string IsEnt1
        {
            get
            {
                return Keys_SR.GetString("IsEnt1");
            }
        }
        
        public static string IsFeeDebit
        {
            get
            {
                return Keys_SR.GetString("IsFeeDebit");
            }
        }
        
        public static string IsForArAndMr
        {
            get
            {
                return Keys_SR.GetString("IsForArAndMr");
            }
        }
        
        public static string IsManual
        {
            get
            {
                return Keys_SR.GetString("IsManual");
            }
        }
        
        public static string IsMetaRule
        {
            get
            {
                return Keys_SR.GetString("IsMetaRule");
            }
        }
        
        public static string IsOptional
        {
            get
            {
                return Keys_SR.GetString("IsOptional");
            }
        }
        
        public static string IsPercentage
        {
            get
            {
                return Keys_SR.GetString("IsPercentage");
            }
        }
        
        public static string IsPredefined
        {
            get
            {
                return Keys_SR.GetString("IsPredefined");
            }
        }
        
        public static string IsPublic
        {
            get
            {
                return Keys_SR.GetString("IsPublic");
            }
        }
        
        public static string IsSimplifiedRule
        {
            get
            {
                return Keys_SR.GetString("IsSimplifiedRule");
            }
        }
        
        public static string IsSubstring
        {
            get
            {
                return Keys_SR.GetString("IsSubstring");
            }
        }
        
        public static string Issuer
        {
            get
            {
                return Keys_SR.GetString("Issuer");
            }
        }
        
        public static string IssuerAndBeneficiary
        {
            get
            {
                return Keys_SR.GetString("IssuerAndBeneficiary");
            }
        }
        
        public static string IssuingAgentBIC
        {
            get
            {
                return Keys_SR.GetString("IssuingAgentBIC");
            }
        }
        
        public static string IsToCheckIfTransactionsAlreadySent
        {
            get
            {
                return Keys_SR.GetString("IsToCheckIfTransactionsAlreadySent");
            }
        }
        
        public static string KeepForMoreThan1CF
        {
            get
            {
                return Keys_SR.GetString("KeepForMoreThan1CF");
            }
        }
        
        public static string LastEntered
        {
            get
            {
                return Keys_SR.GetString("LastEntered");
            }
        }
        
        public static string LastPhrase
        {
            get
            {
                return Keys_SR.GetString("LastPhrase");
            }
        }
        
        public static string Left
        {
            get
            {
                return Keys_SR.GetString("Left");
            }
        }
        
        public static string LeftGroupingType
        {
            get
            {
                return Keys_SR.GetString("LeftGroupingType");
            }
        }
        
        public static string LeftMap
        {
            get
            {
                return Keys_SR.GetString("LeftMap");
            }
        }
        
        public static string Length
        {
            get
            {
                return Keys_SR.GetString("Length");
            }
        }
        
        public static string Level
        {
            get
            {
                return Keys_SR.GetString("Level");
            }
        }
        
        public static string LifecycleMessages
        {
            get
            {
                return Keys_SR.GetString("LifecycleMessages");
            }
        }
        
        public static string LifecycleStatus
        {
            get
            {
                return Keys_SR.GetString("LifecycleStatus");
            }
        }
        
        public static string LifecycleStatusNotes
        {
            get
            {
                return Keys_SR.GetString("LifecycleStatusNotes");
            }
        }
        
        public static string LimitsForTrnCodeExists
        {
            get
            {
                return Keys_SR.GetString("LimitsForTrnCodeExists");
            }
        }
        
        public static string LinkedFlowCodes
        {
            get
            {
                return Keys_SR.GetString("LinkedFlowCodes");
            }
        }
        
        public static string LinkedSetup
        {
            get
            {
                return Keys_SR.GetString("LinkedSetup");
            }
        }
        
        public static string Loan
        {
            get
            {
                return Keys_SR.GetString("Loan");
            }
        }
        
        public static string MainEntity
        {
            get
            {
                return Keys_SR.GetString("MainEntity");
            }
        }
        
        public static string ManagementFeeAmount
        {
            get
            {
                return Keys_SR.GetString("ManagementFeeAmount");
            }
        }
        
        public static string MandateId
        {
            get
            {
                return Keys_SR.GetString("MandateId");
            }
        }
        
        public static string Manual
        {
            get
            {
                return Keys_SR.GetString("Manual");
            }
        }
        
        public static string ManualGen
        {
            get
            {
                return Keys_SR.GetString("ManualGen");
            }
        }
        
        public static string ManualRec
        {
            get
            {
                return Keys_SR.GetString("ManualRec");
            }
        }
        
        public static string Margin
        {
            get
            {
                return Keys_SR.GetString("Margin");
            }
        }
        
        public static string MarkupOnlyForNegativeRates
        {
            get
            {
                return Keys_SR.GetString("MarkupOnlyForNegativeRates");
            }
        }
        
        public static string MarkupPercentage
        {
            get
            {
                return Keys_SR.GetString("MarkupPercentage");
            }
        }
        
        public static string Maximum
        {
            get
            {
                return Keys_SR.GetString("Maximum");
            }
        }
        
        public static string MaximumCost
        {
            get
            {
                return Keys_SR.GetString("MaximumCost");
            }
        }
        
        public static string Microsecond
        {
            get
            {
                return Keys_SR.GetString("Microsecond");
            }
        }
        
        public static string Millions
        {
            get
            {
                return Keys_SR.GetString("Millions");
            }
        }
        
        public static string Millisecond
        {
            get
            {
                return Keys_SR.GetString("Millisecond");
            }
        }
        
        public static string MinimumCost
        {
            get
            {
                return Keys_SR.GetString("MinimumCost");
            }
        }
        
        public static string MinimumTransferAmounts
        {
            get
            {
                return Keys_SR.GetString("MinimumTransferAmounts");
            }
        }
        
        public static string MinTrAmountCredit
        {
            get
            {
                return Keys_SR.GetString("MinTrAmountCredit");
            }
        }
        
        public static string MinTrAmountDebit
        {
            get
            {
                return Keys_SR.GetString("MinTrAmountDebit");
            }
        }
        
        public static string Minute
        {
            get
            {
                return Keys_SR.GetString("Minute");
            }
        }
        
        public static string Mirror
        {
            get
            {
                return Keys_SR.GetString("Mirror");
            }
        }
        
        public static string Mirrored
        {
            get
            {
                return Keys_SR.GetString("Mirrored");
            }
        }
        
        public static string Mirroring
        {
            get
            {
                return Keys_SR.GetString("Mirroring");
            }
        }
        
        public static string MirrorType
        {
            get
            {
                return Keys_SR.GetString("MirrorType");
            }
        }
        
        public static string MissingStepNumber
        {
            get
            {
                return Keys_SR.GetString("MissingStepNumber");
            }
        }
        
        public static string ModificationDateTime
        {
            get
            {
                return Keys_SR.GetString("ModificationDateTime");
            }
        }
        
        public static string ModifiedBy
        {
            get
            {
                return Keys_SR.GetString("ModifiedBy");
            }
        }
        
        public static string Module_Description
        {
            get
            {
                return Keys_SR.GetString("Module_Description");
            }
        }
        
        public static string Module_Name
        {
            get
            {
                return Keys_SR.GetString("Module_Name");
            }
        }
        
        public static string Month
        {
            get
            {
                return Keys_SR.GetString("Month");
            }
        }
        
        public static string Monthly
        {
            get
            {
                return Keys_SR.GetString("Monthly");
            }
        }
        
        public static string MsgTrnSendingOkRusult
        {
            get
            {
                return Keys_SR.GetString("MsgTrnSendingOkRusult");
            }
        }
        
        public static string msgTrnSendingRusult
        {
            get
            {
                return Keys_SR.GetString("msgTrnSendingRusult");
            }
        }
        
        public static string msgTrnSuccessfulSending
        {
            get
            {
                return Keys_SR.GetString("msgTrnSuccessfulSending");
            }
        }
        
        public static string Multiple
        {
            get
            {
                return Keys_SR.GetString("Multiple");
            }
        }
        
        public static string Name
        {
            get
            {
                return Keys_SR.GetString("Name");
            }
        }
        
        public static string Nanosecond
        {
            get
            {
                return Keys_SR.GetString("Nanosecond");
            }
        }
        
        public static string NoFuncRightsForCancelBankEntries
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForCancelBankEntries");
            }
        }
        
        public static string NoFuncRightsForCancelFlowEntries
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForCancelFlowEntries");
            }
        }
        
        public static string NoFuncRightsForFinishPreRecon
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForFinishPreRecon");
            }
        }
        
        public static string NoFuncRightsForPreCancelEntries
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForPreCancelEntries");
            }
        }
        
        public static string NoFuncRightsForPreReconEntries
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForPreReconEntries");
            }
        }
        
        public static string NoFuncRightsForReconEntries
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForReconEntries");
            }
        }
        
        public static string NoFuncRightsForUnrecon
        {
            get
            {
                return Keys_SR.GetString("NoFuncRightsForUnrecon");
            }
        }
        
        public static string None
        {
            get
            {
                return Keys_SR.GetString("None");
            }
        }
        
        public static string NotAllTransfersSuccessfullySent
        {
            get
            {
                return Keys_SR.GetString("NotAllTransfersSuccessfullySent");
            }
        }
        
        public static string NotAvailable
        {
            get
            {
                return Keys_SR.GetString("NotAvailable");
            }
        }
        
        public static string NotCommunicated
        {
            get
            {
                return Keys_SR.GetString("NotCommunicated");
            }
        }
        
        public static string Notes
        {
            get
            {
                return Keys_SR.GetString("Notes");
            }
        }
        
        public static string NotExempted
        {
            get
            {
                return Keys_SR.GetString("NotExempted");
            }
        }
        
        public static string NotTheAuthorNotChecker
        {
            get
            {
                return Keys_SR.GetString("NotTheAuthorNotChecker");
            }
        }
        
        public static string NotUsed
        {
            get
            {
                return Keys_SR.GetString("NotUsed");
            }
        }
        
        public static string NotUsedBalType
        {
            get
            {
                return Keys_SR.GetString("NotUsedBalType");
            }
        }
        
        public static string Num
        {
            get
            {
                return Keys_SR.GetString("Num");
            }
        }
    }
}
