namespace BRADEREX.Cash.BL {
    using System;
    
    
    public partial class SR {
        
        // ReSharper disable InconsistentNaming

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public partial class Keys_SR {
            
            public const string Abs = "Abs";
            
            public const string Acc = "Acc";
            
            public const string AccFee = "AccFee";
            
            public const string AccForPremiums = "AccForPremiums";
            
            public const string AccForTerms = "AccForTerms";
            
            public const string Account = "Account";

            public const string Account2Cash = "Account2Cash";

            public const string AccountBalance = "AccountBalance";

            public const string AccountBalanceBnk = "AccountBalanceBnk";

            public const string AccountBalanceCf = "AccountBalanceCf";

            public const string AccountBase2Cash = "AccountBase2Cash";

            public const string AccountFrom = "AccountFrom";
            
            public const string AccountGroups = "AccountGroups";
            
            public const string AccountIdType = "AccountIdType";
            
            public const string AccountIdValue = "AccountIdValue";

            public const string AccountManagamentFee = "AccountManagamentFee";
            
            public const string AccountNumber = "AccountNumber";
            
            public const string AccountRef = "AccountRef";
            
            public const string Accounts = "Accounts";
            
            public const string AccountsGroupings = "AccountsGroupings";
            
            public const string AccountTo = "AccountTo";
            
            public const string AccountTypeSelection = "AccountTypeSelection";
            
            public const string AccToCr = "AccToCr";
            
            public const string AccToDb = "AccToDb";
            
            public const string ActivateAnticipation = "ActivateAnticipation";

            public const string ActivateReworking = "ActivateReworking";
            
            public const string ActualParamValues = "ActualParamValues";
            
            public const string ActualParamValuesMustBeFilled = "ActualParamValuesMustBeFilled";
            
            public const string AdditionalInfo = "AdditionalInfo";
            
            public const string AdditionalReworkingDaysFormula = "AdditionalReworkingDaysFormula";
            
            public const string AdditionalTransactionInfo = "AdditionalTransactionInfo";
            
            public const string AddressLine1 = "AddressLine1";
            
            public const string AddressLine2 = "AddressLine2";
            
            public const string AFBalanceTypeActual = "AFBalanceTypeActual";
            
            public const string AFBalanceTypeDeltaAF = "AFBalanceTypeDeltaAF";
            
            public const string AFBalanceTypeDeltaAFpct = "AFBalanceTypeDeltaAFpct";
            
            public const string AFBalanceTypeDeltaFA = "AFBalanceTypeDeltaFA";
            
            public const string AFBalanceTypeDeltaFApct = "AFBalanceTypeDeltaFApct";
            
            public const string AFBalanceTypeForecast = "AFBalanceTypeForecast";
            
            public const string All = "All";
            
            public const string AllAccounts = "AllAccounts";
            
            public const string AllAuthorized = "AllAuthorized";
            
            public const string AllCashFlowMustHaveSameFlowCodeIfOtherFlowCodeIsNotSelected = "AllCashFlowMustHaveSameFlowCodeIfOtherFlowCodeIsNotSelected";

            public const string AllIntercoFlowCodesRequired = "AllIntercoFlowCodesRequired";
            
            public const string AllocationOfFees = "AllocationOfFees";
            
            public const string AllowMultipleValue = "AllowMultipleValue";
            
            public const string AllSelectedBankTransactionsMustHaveSameAccount = "AllSelectedBankTransactionsMustHaveSameAccount";
            
            public const string AlwAmount = "AlwAmount";
            
            public const string AlwCurr = "AlwCurr";
            
            public const string AmortizationsCode = "AmortizationsCode";
            
            public const string Amount = "Amount";
            
            public const string AmountAlignmentCredit = "AmountAlignmentCredit";
            
            public const string AmountAlignmentDebit = "AmountAlignmentDebit";
            
            public const string AmountCalcType = "AmountCalcType";
            
            public const string AmountFloor = "AmountFloor";
            
            public const string AmountPercentageNull = "AmountPercentageNull";
            
            public const string AmountsAlignment = "AmountsAlignment";
            
            public const string AmountSteps = "AmountSteps";
            
            public const string ApplicableIn = "ApplicableIn";
            
            public const string ApplicableInGen = "ApplicableInGen";
            
            public const string ApplicableInRec = "ApplicableInRec";
            
            public const string AppliedPeriod = "AppliedPeriod";
            
            public const string AppliedRate = "AppliedRate";
            
            public const string ApprovalSteps = "ApprovalSteps";
            
            public const string Approved = "Approved";
            
            public const string AskBid = "AskBid";
            
            public const string AtLeast1DateMustBeInitialized = "AtLeast1DateMustBeInitialized";
            
            public const string AuthCurr = "AuthCurr";
            
            public const string AuthorizationLimit = "AuthorizationLimit";
            
            public const string AuthorizationShouldBeGreaterOrEqualToValidationLimit = "AuthorizationShouldBeGreaterOrEqualToValidationLimit";
            
            public const string Automatic = "Automatic";
            
            public const string AutomaticBalancing = "AutomaticBalancing";
            
            public const string AutomaticBalancingFilter = "AutomaticBalancingFilter";
            
            public const string AutomaticCashPoolingTerm = "AutomaticCashPoolingTerm";
            
            public const string AutomaticGen = "AutomaticGen";
            
            public const string AutomaticRec = "AutomaticRec";
            
            public const string AvailabilityCondition = "AvailabilityCondition";
            
            public const string Available = "Available";
            
            public const string AvailableBalances = "AvailableBalances";
            
            public const string Average = "Average";
            
            public const string AvrgOfNmbr = "AvrgOfNmbr";
            
            public const string BalanceGroupingType = "BalanceGroupingType";

            public const string BalanceRows = "BalanceRows";
            
            public const string BalanceToRetain = "BalanceToRetain";
            
            public const string BalanceWatermarkBnkC = "BalanceWatermarkBnkC";
            
            public const string BalanceWatermarkCF = "BalanceWatermarkCF";
            
            public const string BalancingGlType = "BalancingGlType";

            public const string BalancingTolerance = "BalancingTolerance";

            public const string BalancingTransaction = "BalancingTransaction";
            
            public const string BalancingTransferTemplate = "BalancingTransferTemplate";

            public const string BalancingType = "BalancingType";

            public const string BalAvrg = "BalAvrg";
            
            public const string BalTransaction = "BalTransaction";
            
            public const string Bank = "Bank";
            
            public const string BankAccountID = "BankAccountID";
            
            public const string BankAccounts = "BankAccounts";
            
            public const string BankAccountsPool = "BankAccountsPool";
            
            public const string BankAccountType = "BankAccountType";

            public const string BankAccPools = "BankAccPools";
            
            public const string BankBalanceAvailability = "BankBalanceAvailability";
            
            public const string BankBranch = "BankBranch";
            
            public const string BankBranches = "BankBranches";
            
            public const string BankCancellation = "BankCancellation";
            
            public const string BankCommunication = "BankCommunication";
            
            public const string BankCondition = "BankCondition";
            
            public const string BankContractTerm = "BankContractTerm";
            
            public const string BankFileStructure = "BankFileStructure";
            
            public const string BankFileStructureDTS = "BankFileStructureDTS";
            
            public const string BankGroups = "BankGroups";
            
            public const string BankingBatch = "BankingBatch";
            
            public const string BankingFile = "BankingFile";
            
            public const string BankingStatus = "BankingStatus";
            
            public const string BankingStatusError = "BankingStatusError";
            
            public const string Banks = "Banks";
            
            public const string BankTransaction = "BankTransaction";
            
            public const string BankTransactionOnHold = "BankTransactionOnHold";
            
            public const string BankTransactionOrigin = "BankTransactionOrigin";
            
            public const string BankTrnField = "BankTrnField";
            
            public const string BatchSendToBankSuccessfully = "BatchSendToBankSuccessfully";

            public const string BenCountryCode = "BenCountryCode";
            
            public const string Beneficiary = "Beneficiary";
            
            public const string BeneficiaryCode = "BeneficiaryCode";
            
            public const string BeneficiaryCountryCode = "BeneficiaryCountryCode";
            
            public const string BeneficiaryName = "BeneficiaryName";
            
            public const string BeneficiaryNationalId = "BeneficiaryNationalId";
            
            public const string BeneficiaryPostalCode = "BeneficiaryPostalCode";
            
            public const string BeneficiaryTypeId = "BeneficiaryTypeId";
            
            public const string Biannually = "Biannually";
            
            public const string BIC = "BIC";
            
            public const string BMT_Account = "BMT_Account";
            
            public const string BMT_Bank = "BMT_Bank";

            public const string BMT_Company = "BMT_Company";

            public const string BnkBalanceImpact = "BnkBalanceImpact";
            
            public const string BnkFileEntryDetails = "BnkFileEntryDetails";
            
            public const string BnkFileEntryLink2Cash = "BnkFileEntryLink2Cash";
            
            public const string BnkFileEntryLink2CashImportError = "BnkFileEntryLink2CashImportError";
            
            public const string BnkFileStatementLink2Cash = "BnkFileStatementLink2Cash";
            
            public const string BnkFileStatementLink2CashImportError = "BnkFileStatementLink2CashImportError";
            
            public const string BnkStatementTypes = "BnkStatementTypes";
            
            public const string Both = "Both";
            
            public const string BranchCountry = "BranchCountry";
            
            public const string Branches = "Branches";

            public const string BreakdownForMoreThan1CF = "BreakdownForMoreThan1CF";
            
            public const string BreakdownRule = "BreakdownRule";
            
            public const string BsdReport = "BsdReport";
            
            public const string BsdReportFileStore = "BsdReportFileStore";

            public const string BTC = "BTC";

            public const string Btc2FlowCorrespondence = "Btc2FlowCorrespondence";

            public const string Btc2FlowCorrespondenceBmt = "Btc2FlowCorrespondenceBmt";

            public const string Btc2FlowSingleCorrespondence = "Btc2FlowSingleCorrespondence";
            
            public const string BTCCodeAndLocal = "BTCCodeAndLocal";
            
            public const string BTCLocal = "BTCLocal";
            
            public const string BTCs = "BTCs";
            
            public const string Budget = "Budget";
            
            public const string BudgetCode = "BudgetCode";
            
            public const string BudgetCodes = "BudgetCodes";

            public const string BudgetCodeSelectionType = "BudgetCodeSelectionType";
            
            public const string BudgetCodeSubstitutionRule = "BudgetCodeSubstitutionRule";
            
            public const string Buy = "Buy";
            
            public const string CalcInterestForNegativeRates = "CalcInterestForNegativeRates";
            
            public const string CalculateBalances = "CalculateBalances";
            
            public const string CalculateBySystem = "CalculateBySystem";
            
            public const string CalculatedBalance = "CalculatedBalance";
            
            public const string CalculationBasis = "CalculationBasis";
            
            public const string CalculationBasisEnumBasis360 = "CalculationBasisEnumBasis360";
            
            public const string CalculationBasisEnumBasis365 = "CalculationBasisEnumBasis365";
            
            public const string CalculationBasisEnumBasisCustom = "CalculationBasisEnumBasisCustom";
            
            public const string CalculationType = "CalculationType";

            public const string CancelateBankEntities = "CancelateBankEntities";
            
            public const string CancelateFlowEntities = "CancelateFlowEntities";
            
            public const string CancelateSendTransferToBank = "CancelateSendTransferToBank";
            
            public const string Cancellation = "Cancellation";
            
            public const string CancellProposition = "CancellProposition";
            
            public const string CannotCreateCorrectionWthoutInitial = "CannotCreateCorrectionWthoutInitial";
            
            public const string CapitalizedInterests = "CapitalizedInterests";
            
            public const string CashBalanceChartStructure = "CashBalanceChartStructure";
            
            public const string CashBalancePortletRights = "CashBalancePortletRights";

            public const string CashBnkBalanceImpact = "CashBnkBalanceImpact";

            public const string CashBnkBalanceImpact2 = "CashBnkBalanceImpact2";

            public const string CashBnkBalanceImpact2I = "CashBnkBalanceImpact2I";

            public const string CashBnkBalanceImpactI = "CashBnkBalanceImpactI";
            
            public const string CashFlow = "CashFlow";

            public const string CashFlow_ExternalRef_Hint = "CashFlow_ExternalRef_Hint";
            
            public const string CashFlow_Generator = "CashFlow_Generator";
            
            public const string CashFlow_Number_Hint = "CashFlow_Number_Hint";
            
            public const string CashFlow_Route_Hint = "CashFlow_Route_Hint";

            public const string CashFlowBalanceImpact = "CashFlowBalanceImpact";

            public const string CashFlowBalanceImpact2 = "CashFlowBalanceImpact2";

            public const string CashFlowBalanceImpact2I = "CashFlowBalanceImpact2I";

            public const string CashFlowBalanceImpactI = "CashFlowBalanceImpactI";
            
            public const string CashFlowCancellationAmountImportCalculator = "CashFlowCancellationAmountImportCalculator";
            
            public const string CashFlowDirectionImportCalculator = "CashFlowDirectionImportCalculator";
            
            public const string CashFlowEntry = "CashFlowEntry";
            
            public const string CashFlowExternalRef = "CashFlowExternalRef";
            
            public const string CashFlowField = "CashFlowField";
            
            public const string CashFlowFieldValue = "CashFlowFieldValue";

            public const string CashFlowOrigin = "CashFlowOrigin";
            
            public const string CashFlowOriginIsNotAllowedForThisOperation = "CashFlowOriginIsNotAllowedForThisOperation";
            
            public const string CashFlows = "CashFlows";
            
            public const string CashFlowsGenerator = "CashFlowsGenerator";
            
            public const string CashFlowStatus_Actual = "CashFlowStatus_Actual";
            
            public const string CashFlowStatus_Confirmed = "CashFlowStatus_Confirmed";
            
            public const string CashFlowStatus_Original = "CashFlowStatus_Original";
            
            public const string CashFlowTransactionCurrencyImportCalculator = "CashFlowTransactionCurrencyImportCalculator";
            
            public const string CashFlowValueDateImportCalculator = "CashFlowValueDateImportCalculator";
            
            public const string CashGridCode = "CashGridCode";
            
            public const string CashGridFilter = "CashGridFilter";
            
            public const string CashGridRights = "CashGridRights";
            
            public const string CashGridStructure = "CashGridStructure";
            
            public const string CashManagementTransfer = "CashManagementTransfer";
            
            public const string CashPortletFilter = "CashPortletFilter";
            
            public const string CashPortletStructure = "CashPortletStructure";
            
            public const string CashPositionFilter = "CashPositionFilter";
            
            public const string CashRcnEngineStat_IgnoredEnt1 = "CashRcnEngineStat_IgnoredEnt1";
            
            public const string CashRcnEngineStat_ImpEnt1 = "CashRcnEngineStat_ImpEnt1";
            
            public const string CashRcnEngineStat_ImpEnt2 = "CashRcnEngineStat_ImpEnt2";
            
            public const string CashRcnEngineStat_PreEnt1New = "CashRcnEngineStat_PreEnt1New";
            
            public const string CashRcnEngineStat_PreEnt2New = "CashRcnEngineStat_PreEnt2New";
            
            public const string CashRcnEngineStat_PreResults = "CashRcnEngineStat_PreResults";
            
            public const string CashRcnEngineStat_RecEnt1 = "CashRcnEngineStat_RecEnt1";
            
            public const string CashRcnEngineStat_RecEnt2 = "CashRcnEngineStat_RecEnt2";
            
            public const string CashRcnEngineStat_RejectEnt1 = "CashRcnEngineStat_RejectEnt1";
            
            public const string CashRcnEngineStat_RejectEnt2 = "CashRcnEngineStat_RejectEnt2";
            
            public const string CashRcnEngineStat_TimeSpent = "CashRcnEngineStat_TimeSpent";
            
            public const string CashRcnEngineStat_UpdEnt2 = "CashRcnEngineStat_UpdEnt2";
            
            public const string CashRcnProcess2Params = "CashRcnProcess2Params";
            
            public const string CashRcnProcess2Rule = "CashRcnProcess2Rule";
            
            public const string CashRcnStatsByDate = "CashRcnStatsByDate";
            
            public const string CashRcnStatsByDateFilter = "CashRcnStatsByDateFilter";
            
            public const string CashRcnStatsByDateStructure = "CashRcnStatsByDateStructure";
            
            public const string CashReporting = "CashReporting";
            
            public const string Ccy = "Ccy";
            
            public const string Ceiling = "Ceiling";
            
            public const string CeilingsUnique = "CeilingsUnique";
            
            public const string Cent = "Cent";
            
            public const string ChargesAcctId = "ChargesAcctId";
            
            public const string ChargesAcctType = "ChargesAcctType";
            
            public const string ChartType = "ChartType";

            public const string ChequeNB = "ChequeNB";
            
            public const string ChildEntity = "ChildEntity";
            
            public const string City = "City";
            
            public const string ClosingBalanceOnTrnDate = "ClosingBalanceOnTrnDate";
            
            public const string ClosingBalanceOnValueDate = "ClosingBalanceOnValueDate";
            
            public const string Cmnflow = "Cmnflow";
            
            public const string CmpFrom = "CmpFrom";
            
            public const string CmpTo = "CmpTo";
            
            public const string CntrvAccount = "CntrvAccount";
            
            public const string CntrvAmount = "CntrvAmount";
            
            public const string CntrvAmountCre = "CntrvAmountCre";
            
            public const string CntrvAmountInSingleCurrency = "CntrvAmountInSingleCurrency";

            public const string CntrvAmountWithDir = "CntrvAmountWithDir";
            
            public const string CntrvCcy = "CntrvCcy";
            
            public const string CntrvCurrency = "CntrvCurrency";
            
            public const string Code = "Code";

            public const string CollFlow = "CollFlow";
            
            public const string ColorCurrentDay = "ColorCurrentDay";
            
            public const string ColorHoliday = "ColorHoliday";
            
            public const string Commission = "Commission";
            
            public const string CommissionAmount = "CommissionAmount";
            
            public const string CommissionDiscrepancyFirstPhrase = "CommissionDiscrepancyFirstPhrase";
            
            public const string CommissionDiscrepancyNoData = "CommissionDiscrepancyNoData";
            
            public const string CommissionRule = "CommissionRule";
            
            public const string Companies = "Companies";
            
            public const string Company = "Company";

            public const string Company2Cash = "Company2Cash";
            
            public const string CompanyGroups = "CompanyGroups";
            
            public const string ComparCalculations = "ComparCalculations";
            
            public const string Comparison = "Comparison";
            
            public const string Completed = "Completed";
            
            public const string ComPostingMode = "ComPostingMode";
            
            public const string Conf_DiscrExceeds = "Conf_DiscrExceeds";
            
            public const string Conf_MultiAccRec = "Conf_MultiAccRec";
            
            public const string Confirm_FlowCodeOppositeToBtc = "Confirm_FlowCodeOppositeToBtc";
            
            public const string Contract = "Contract";
            
            public const string ContractStartDate = "ContractStartDate";
            
            public const string ConversionCurrency = "ConversionCurrency";
            
            public const string CopySchema = "CopySchema";
            
            public const string CopyScheme = "CopyScheme";
            
            public const string CopyScheme_CopyUDFsWithSameName = "CopyScheme_CopyUDFsWithSameName";
            
            public const string CopyScheme_IsDefault = "CopyScheme_IsDefault";
            
            public const string CopyScheme_Name = "CopyScheme_Name";
            
            public const string CopyScheme_Number = "CopyScheme_Number";
            
            public const string CopyScheme_SEPAInfo = "CopyScheme_SEPAInfo";
            
            public const string CopyScheme_Type = "CopyScheme_Type";
            
            public const string CopySchemeFieldMatch = "CopySchemeFieldMatch";

            public const string Correspondence = "Correspondence";
            
            public const string Correspondences = "Correspondences";
            
            public const string CorrespondenceType = "CorrespondenceType";
            
            public const string Counterparty = "Counterparty";

            public const string CounterPartyAccount2Cash = "CounterPartyAccount2Cash";
            
            public const string Countervalue = "Countervalue";
            
            public const string Country = "Country";
            
            public const string CptProcessing = "CptProcessing";
            
            public const string CPW = "CPW";
            
            public const string CPWBalanceTypeBank = "CPWBalanceTypeBank";
            
            public const string CPWBalanceTypeCash = "CPWBalanceTypeCash";
            
            public const string CPWBalanceTypeDeltaBnkCf = "CPWBalanceTypeDeltaBnkCf";
            
            public const string CPWBalanceTypeDeltaCfBnk = "CPWBalanceTypeDeltaCfBnk";
            
            public const string CpwHintBalEnd = "CpwHintBalEnd";
            
            public const string CpwHintBalEndPart = "CpwHintBalEndPart";
            
            public const string CpwHintBalOper = "CpwHintBalOper";
            
            public const string CpwHintBalOperPart = "CpwHintBalOperPart";
            
            public const string CpwHintBalStart = "CpwHintBalStart";
            
            public const string CpwHintBalStartPart = "CpwHintBalStartPart";
            
            public const string CpwHintFilterStatus = "CpwHintFilterStatus";
            
            public const string CpZip = "CpZip";
            
            public const string CreateDateTime = "CreateDateTime";
            
            public const string CreatedBy = "CreatedBy";
            
            public const string CreateFromCPW = "CreateFromCPW";
            
            public const string CreateInterco = "CreateInterco";
            
            public const string CreatePreReconciled = "CreatePreReconciled";
            
            public const string CreateReconciled = "CreateReconciled";
            
            public const string CreationDateTime = "CreationDateTime";
            
            public const string Credit = "Credit";

            public const string CreditBudgetCode = "CreditBudgetCode";
            
            public const string CreditDevA = "CreditDevA";
            
            public const string CreditDevB = "CreditDevB";
            
            public const string CreditFlowCode = "CreditFlowCode";
            
            public const string CreditFlowDescription = "CreditFlowDescription";
            
            public const string CreditInterestTerm = "CreditInterestTerm";
            
            public const string CreditorAccount = "CreditorAccount";
            
            public const string CreditorAcctId = "CreditorAcctId";
            
            public const string CreditorAcctType = "CreditorAcctType";
            
            public const string CreditorAdressLine1 = "CreditorAdressLine1";
            
            public const string CreditorAdressLine2 = "CreditorAdressLine2";
            
            public const string CreditorAgtBIC = "CreditorAgtBIC";
            
            public const string CreditorAgtCountryCode = "CreditorAgtCountryCode";
            
            public const string CreditorCode = "CreditorCode";
            
            public const string CreditorCountryCode = "CreditorCountryCode";
            
            public const string CreditorId = "CreditorId";
            
            public const string CreditorName = "CreditorName";
            
            public const string CreditorPostalCode = "CreditorPostalCode";
            
            public const string CreditorTown = "CreditorTown";
            
            public const string CreditRule = "CreditRule";
            
            public const string CreditTolerance = "CreditTolerance";
            
            public const string CreID = "CreID";
            
            public const string CreNonResident = "CreNonResident";
            
            public const string CrFlBdCd = "CrFlBdCd";
            
            public const string CrFlCntrvAmount = "CrFlCntrvAmount";
            
            public const string CrFlDescr = "CrFlDescr";
            
            public const string CrFlFees = "CrFlFees";
            
            public const string CrFlRef = "CrFlRef";
            
            public const string CrFlStatus = "CrFlStatus";
            
            public const string CrFlValDate = "CrFlValDate";

            public const string CriteriaNameIsUnique = "CriteriaNameIsUnique";

            public const string Criterias = "Criterias";

            public const string CTPAccWithCTPImport = "CTPAccWithCTPImport";
            
            public const string CurMandatoryDLim = "CurMandatoryDLim";
            
            public const string Currencies = "Currencies";
            
            public const string Currency = "Currency";
            
            public const string CurrencyIsNotCompatibleAllSelectedEntitiesMustHaveOneCurrency = "CurrencyIsNotCompatibleAllSelectedEntitiesMustHaveOneCurrency";
            
            public const string CurrencyRate = "CurrencyRate";
            
            public const string Custom = "Custom";
            
            public const string Daily = "Daily";
            
            public const string DataRow = "DataRow";
            
            public const string Date = "Date";

            public const string DateDiff = "DateDiff";
            
            public const string DateDiffWithCriterion = "DateDiffWithCriterion";
            
            public const string DateEnd = "DateEnd";
            
            public const string DateFilterType = "DateFilterType";
            
            public const string DatePart = "DatePart";
            
            public const string DateStep = "DateStep";
            
            public const string DateType = "DateType";
            
            public const string DateTypeTransaction = "DateTypeTransaction";
            
            public const string DateTypeValue = "DateTypeValue";
            
            public const string Day = "Day";
            
            public const string DayOfYear = "DayOfYear";
            
            public const string DbFlBdCd = "DbFlBdCd";
            
            public const string DbFlCntrvAmount = "DbFlCntrvAmount";
            
            public const string DbFlDescr = "DbFlDescr";
            
            public const string DbFlFees = "DbFlFees";
            
            public const string DbFlRef = "DbFlRef";
            
            public const string DbFlStatus = "DbFlStatus";
            
            public const string DbFlValDate = "DbFlValDate";
            
            public const string DearPhrase = "DearPhrase";
            
            public const string DebAccCountryCode = "DebAccCountryCode";
            
            public const string DebID = "DebID";
            
            public const string Debit = "Debit";
            
            public const string DebitAmountProvider = "DebitAmountProvider";

            public const string DebitBudgetCode = "DebitBudgetCode";
            
            public const string DebitDevA = "DebitDevA";
            
            public const string DebitDevB = "DebitDevB";
            
            public const string DebitFlowCode = "DebitFlowCode";

            public const string DebitFlowDescription = "DebitFlowDescription";
            
            public const string DebitInterestTerm = "DebitInterestTerm";
            
            public const string DebitRule = "DebitRule";
            
            public const string DebitTolerance = "DebitTolerance";
            
            public const string DebNonResident = "DebNonResident";
            
            public const string DebtorAccount = "DebtorAccount";
            
            public const string DebtorAccountId = "DebtorAccountId";
            
            public const string DebtorAcctCountryCode = "DebtorAcctCountryCode";
            
            public const string DebtorAcctCurrency = "DebtorAcctCurrency";
            
            public const string DebtorAcctId = "DebtorAcctId";
            
            public const string DebtorAcctType = "DebtorAcctType";
            
            public const string DebtorAdressLine1 = "DebtorAdressLine1";
            
            public const string DebtorAdressLine2 = "DebtorAdressLine2";
            
            public const string DebtorAgentBIC = "DebtorAgentBIC";
            
            public const string DebtorAgentName = "DebtorAgentName";
            
            public const string DebtorCode = "DebtorCode";
            
            public const string DebtorCountryCode = "DebtorCountryCode";
            
            public const string DebtorId = "DebtorId";
            
            public const string DebtorIdType = "DebtorIdType";
            
            public const string DebtorName = "DebtorName";
            
            public const string DebtorName1 = "DebtorName1";
            
            public const string DebtorPostalCode = "DebtorPostalCode";
            
            public const string DebtorTown = "DebtorTown";
            
            public const string Default = "Default";
            
            public const string DefValue = "DefValue";
            
            public const string DeliveryDate = "DeliveryDate";
            
            public const string Description = "Description";

            public const string DimentionForStats = "DimentionForStats";
            
            public const string Direction = "Direction";
            
            public const string DisbFlow = "DisbFlow";
            
            public const string Disbursement = "Disbursement";
            
            public const string DiscrAmount = "DiscrAmount";
            
            public const string DiscrCurrency = "DiscrCurrency";
            
            public const string Discrepancy = "Discrepancy";
            
            public const string DiscrepancyByCommission = "DiscrepancyByCommission";
            
            public const string DiscrepancyByValueDate = "DiscrepancyByValueDate";

            public const string DiscrepancyLimit = "DiscrepancyLimit";
            
            public const string DiscrIsPercentage = "DiscrIsPercentage";
            
            public const string DiscrLimitExists = "DiscrLimitExists";
            
            public const string Dividend = "Dividend";
            
            public const string EconomicCountry = "EconomicCountry";
            
            public const string EconomicReason = "EconomicReason";
            
            public const string EconomicType = "EconomicType";
            
            public const string Elements = "Elements";

            public const string ElementTp = "ElementTp";

            public const string EmptyBudgetCode = "EmptyBudgetCode";
            
            public const string EndDate = "EndDate";
            
            public const string EndToEndId = "EndToEndId";
            
            public const string Ent1GroupingType = "Ent1GroupingType";
            
            public const string Ent2GroupingType = "Ent2GroupingType";
            
            public const string Entities1 = "Entities1";
            
            public const string Entities2 = "Entities2";
            
            public const string EntityForAccountSelection = "EntityForAccountSelection";

            public const string EntityName_CopyScheme = "EntityName_CopyScheme";
            
            public const string EntriesGrouping = "EntriesGrouping";
            
            public const string EntriesWithLessDateExistsMsg = "EntriesWithLessDateExistsMsg";
            
            public const string ErrAllTransactionsAreWrong = "ErrAllTransactionsAreWrong";
            
            public const string ErrAllTransfersShouldHaveSendErrorStatus = "ErrAllTransfersShouldHaveSendErrorStatus";
            
            public const string ErrAtLeastOneTemplatePropertyShouldBeSet = "ErrAtLeastOneTemplatePropertyShouldBeSet";
            
            public const string ErrAtLeastOneTransactionHasError = "ErrAtLeastOneTransactionHasError";
            
            public const string ErrBankingBatchIsEmpty = "ErrBankingBatchIsEmpty";
            
            public const string ErrBankingBatchWithSelectedIdDoesNotExist = "ErrBankingBatchWithSelectedIdDoesNotExist";
            
            public const string ErrBatchCanBeSentAndRecreatedWhenAllTransfersAreWrong = "ErrBatchCanBeSentAndRecreatedWhenAllTransfersAreWrong";
            
            public const string ErrBatchIdentiferIsNotCorrect = "ErrBatchIdentiferIsNotCorrect";
            
            public const string ErrBicIdentifierHasWrongLength = "ErrBicIdentifierHasWrongLength";
            
            public const string ErrBicIdentifierIsMandatory = "ErrBicIdentifierIsMandatory";
            
            public const string ErrBranchIsNotValid = "ErrBranchIsNotValid";
            
            public const string errCantSendHasReconciledCashFlow = "errCantSendHasReconciledCashFlow";
            
            public const string ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct = "ErrCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct";
            
            public const string ErrCompanyIsNotValid = "ErrCompanyIsNotValid";
            
            public const string ErrCounterPartyIsNotValid = "ErrCounterPartyIsNotValid";
            
            public const string ErrCounterpartyShouldBeActive = "ErrCounterpartyShouldBeActive";
            
            public const string ErrCountryIsMandatory = "ErrCountryIsMandatory";
            
            public const string ErrCrCashFlowIsRequired = "ErrCrCashFlowIsRequired";
            
            public const string ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct = "ErrCreCntrvAmountShouldBeEqualAppliedRateAndTrnAmountProduct";
            
            public const string ErrCreditAccountIdNotValid = "ErrCreditAccountIdNotValid";
            
            public const string ErrDbCashFlowIsRequired = "ErrDbCashFlowIsRequired";
            
            public const string ErrDebitAccountIdNotValid = "ErrDebitAccountIdNotValid";
            
            public const string ErrDebtorAgentBICShouldBe8or11or12Length = "ErrDebtorAgentBICShouldBe8or11or12Length";
            
            public const string ErrDefaultEntityIdValueIsNotValid = "ErrDefaultEntityIdValueIsNotValid";
            
            public const string ErrDescriptionIsMandatory = "ErrDescriptionIsMandatory";
            
            public const string ErrEconomicTypeAndCountryShouldBeBothFilledOrBothEmpty = "ErrEconomicTypeAndCountryShouldBeBothFilledOrBothEmpty";
            
            public const string ErrFatalErrorDuringTransfersSening = "ErrFatalErrorDuringTransfersSening";
            
            public const string ErrFatalErrorTransfersSentButFailToUpdate = "ErrFatalErrorTransfersSentButFailToUpdate";
            
            public const string ErrFlowCreationActionValidFor1StatusIsNotAllowed = "ErrFlowCreationActionValidFor1StatusIsNotAllowed";
            
            public const string ErrIssuingAgentBICShouldBe8or11or12Length = "ErrIssuingAgentBICShouldBe8or11or12Length";
            
            public const string ErrMainIdentifierIsMandatory = "ErrMainIdentifierIsMandatory";
            
            public const string ErrNetworkProblemRequestTimedOut = "ErrNetworkProblemRequestTimedOut";
            
            public const string ErrNonEditableForAlreadySent = "ErrNonEditableForAlreadySent";
            
            public const string ErrNonEditableNotSendErrorNotErroneousSending = "ErrNonEditableNotSendErrorNotErroneousSending";
            
            public const string ErrNonExistingFileId = "ErrNonExistingFileId";
            
            public const string ErrNoVirtualAccountsWhenCreateInterco = "ErrNoVirtualAccountsWhenCreateInterco";
            
            public const string Error = "Error";
            
            public const string ErrorCantUpdateTransactionWithActualFlows = "ErrorCantUpdateTransactionWithActualFlows";
            
            public const string ErrorCntrvAccMustBelongToCmp = "ErrorCntrvAccMustBelongToCmp";
            
            public const string ErrorCntrvAndInitialAccCcyMustBeDifferent = "ErrorCntrvAndInitialAccCcyMustBeDifferent";
            
            public const string ErrorInitialAccMustBelongToCmp = "ErrorInitialAccMustBelongToCmp";
            
            public const string ErrorMessage = "ErrorMessage";
            
            public const string ErrorTrnTypeHasNotIntercoFlows = "ErrorTrnTypeHasNotIntercoFlows";
            
            public const string ErrPrepareTrnToSendFail = "ErrPrepareTrnToSendFail";
            
            public const string ErrSCSauthenticationFailed = "ErrSCSauthenticationFailed";
            
            public const string ErrSentTransferCantBeRemovedFromBankingBatch = "ErrSentTransferCantBeRemovedFromBankingBatch";
            
            public const string ErrServiceResponseFailure = "ErrServiceResponseFailure";
            
            public const string ErrServiceResponseFormatIsNotCorrect = "ErrServiceResponseFormatIsNotCorrect";
            
            public const string ErrShouldBeActive = "ErrShouldBeActive";
            
            public const string ErrShouldBeMain = "ErrShouldBeMain";
            
            public const string ErrShouldNotBeEmpty = "ErrShouldNotBeEmpty";
            
            public const string ErrShouldNotContainComma = "ErrShouldNotContainComma";
            
            public const string ErrTransactionCannotBeChanged = "ErrTransactionCannotBeChanged";
            
            public const string ErrTransactionIsChangedByOtherUser = "ErrTransactionIsChangedByOtherUser";
            
            public const string ErrTransactionIsSendByOtherUser = "ErrTransactionIsSendByOtherUser";
            
            public const string ErrTransactionSendingIsInProgress = "ErrTransactionSendingIsInProgress";
            
            public const string ErrTransactionWithStatusOtherThanToCompleteOrReadyCannotBeDeleted = "ErrTransactionWithStatusOtherThanToCompleteOrReadyCannotBeDeleted";
            
            public const string ErrTransferDoesNotHaveEnoghRights = "ErrTransferDoesNotHaveEnoghRights";
            
            public const string ErrTransferHasWrongStatusToBeSentToBank = "ErrTransferHasWrongStatusToBeSentToBank";
            
            public const string ErrTransferWithWarningsCannotBeSentToBank = "ErrTransferWithWarningsCannotBeSentToBank";
            
            public const string ErrTreasuryTransferHasWrongStatusToGetBankingStatus = "ErrTreasuryTransferHasWrongStatusToGetBankingStatus";
            
            public const string ErrTrnCurrIsNotValid = "ErrTrnCurrIsNotValid";
            
            public const string ErrTrnSendingBatchTaskCreationFail = "ErrTrnSendingBatchTaskCreationFail";
            
            public const string ErrValueShouldBeValid = "ErrValueShouldBeValid";
            
            public const string ErrWebResponseWasNotSuccessful = "ErrWebResponseWasNotSuccessful";
            
            public const string ErrWinServiceIsNotStarted = "ErrWinServiceIsNotStarted";
            
            public const string ErrWrongFileStateDateFormat = "ErrWrongFileStateDateFormat";
            
            public const string ErrWrongStatusForSentTransferCancelation = "ErrWrongStatusForSentTransferCancelation";
            
            public const string ErrWrongTransactionTypeCategory = "ErrWrongTransactionTypeCategory";
            
            public const string ErrXSCServiceSettingsAreWrong = "ErrXSCServiceSettingsAreWrong";
            
            public const string ErrXSCwinServiceSettingsAreWrong = "ErrXSCwinServiceSettingsAreWrong";
            
            public const string EstimatedTreasury = "EstimatedTreasury";
            
            public const string ExceedAmount = "ExceedAmount";
            
            public const string ExcludeClosedDays = "ExcludeClosedDays";
            
            public const string Exempted = "Exempted";
            
            public const string ExpandAll = "ExpandAll";

            public const string Explicit = "Explicit";
            
            public const string Fee = "Fee";
            
            public const string FeeAcc = "FeeAcc";
            
            public const string FeeAccID = "FeeAccID";
            
            public const string FeeAccount = "FeeAccount";

            public const string FeeAllFieldsAreEmpty = "FeeAllFieldsAreEmpty";
            
            public const string FeeAmount = "FeeAmount";
            
            public const string FeeCurr = "FeeCurr";
            
            public const string FeeCurrency = "FeeCurrency";
            
            public const string FeeLevel = "FeeLevel";
            
            public const string FeeOnFee = "FeeOnFee";
            
            public const string FeeOnFeeIdentificationRule = "FeeOnFeeIdentificationRule";
            
            public const string Fees = "Fees";
            
            public const string FeeStep = "FeeStep";
            
            public const string FeeSteps = "FeeSteps";

            public const string FileFinalBalance = "FileFinalBalance";
            
            public const string FileId = "FileId";
            
            public const string FileStatus = "FileStatus";
            
            public const string Filters = "Filters";
            
            public const string Final = "Final";
            
            public const string FinalAvailability = "FinalAvailability";
            
            public const string FinishPreReconciliation = "FinishPreReconciliation";
            
            public const string FixedAmount = "FixedAmount";
            
            public const string FixedCost = "FixedCost";
            
            public const string FixedSteps = "FixedSteps";
            
            public const string Floor = "Floor";
            
            public const string FloorCurrency = "FloorCurrency";
            
            public const string Flow = "Flow";
            
            public const string FlowCancellation = "FlowCancellation";
            
            public const string FlowCategory = "FlowCategory";
            
            public const string FlowCode = "FlowCode";
            
            public const string FlowCodes = "FlowCodes";

            public const string FlowSelectionType = "FlowSelectionType";
            
            public const string FlowSubcategory = "FlowSubcategory";
            
            public const string FormatType = "FormatType";
            
            public const string FormatType_Accrued = "FormatType_Accrued";
            
            public const string FormatType_Detailed = "FormatType_Detailed";
            
            public const string FormatType_Standard = "FormatType_Standard";
            
            public const string Formula = "Formula";
            
            public const string Frequency = "Frequency";
            
            public const string From = "From";
            
            public const string FromAuthorizationLimit = "FromAuthorizationLimit";
            
            public const string FromDate = "FromDate";
            
            public const string FrozenColumn = "FrozenColumn";
            
            public const string FrozenRow = "FrozenRow";
            
            public const string General = "General";
            
            public const string GeneralFeeIdentificationRule = "GeneralFeeIdentificationRule";
            
            public const string GeneralInfo = "GeneralInfo";

            public const string GeneralReconciliationDate = "GeneralReconciliationDate";
            
            public const string GenerateCashFlows = "GenerateCashFlows";

            public const string Generated = "Generated";
            
            public const string GenerateFee = "GenerateFee";
            
            public const string Generation = "Generation";
            
            public const string GenerationSetting = "GenerationSetting";
            
            public const string GenerationSettings = "GenerationSettings";
            
            public const string Generator = "Generator";
            
            public const string GeneratorDescription = "GeneratorDescription";
            
            public const string GetBankingStatusError = "GetBankingStatusError";
            
            public const string GetDate = "GetDate";
            
            public const string GetTransfersStatus = "GetTransfersStatus";
            
            public const string GovernmentPayment = "GovernmentPayment";
            
            public const string Group = "Group";
            
            public const string GroupDescription = "GroupDescription";

            public const string Grouping = "Grouping";
            
            public const string Groupings = "Groupings";

            public const string GroupingType = "GroupingType";

            public const string GroupingType_Account = "GroupingType_Account";

            public const string GroupingType_Entity = "GroupingType_Entity";

            public const string GroupingType_Total = "GroupingType_Total";
            
            public const string GroupRow = "GroupRow";
            
            public const string GrpRecordCond = "GrpRecordCond";
            
            public const string Hash = "Hash";
            
            public const string HasInterco = "HasInterco";
            
            public const string Hedging = "Hedging";
            
            public const string HideAccRows = "HideAccRows";
            
            public const string HideHolidays = "HideHolidays";
            
            public const string HideInterco = "HideInterco";
            
            public const string HideTechRow = "HideTechRow";
            
            public const string HighestOverdraft = "HighestOverdraft";
            
            public const string Hour = "Hour";
            
            public const string HousingBenefit = "HousingBenefit";
            
            public const string Hundreds = "Hundreds";
            
            public const string Id = "Id";
            
            public const string IdentifierValue = "IdentifierValue";
            
            public const string IdServiceJob = "IdServiceJob";
            
            public const string ImportedEntry = "ImportedEntry";
            
            public const string ImportErrors = "ImportErrors";
            
            public const string ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows = "ImpossibleToUpdate0OfCashFlowBecauseOfDifferentFieldSValuesOfSelectedCashFlows";
            
            public const string IncludeActual = "IncludeActual";
            
            public const string IncludeCommissionsToReworking = "IncludeCommissionsToReworking";
            
            public const string IncludeConfirmed = "IncludeConfirmed";
            
            public const string IncludeFirstFlow = "IncludeFirstFlow";
            
            public const string IncludeOriginal = "IncludeOriginal";
            
            public const string InfinityCeilingNotFound = "InfinityCeilingNotFound";
            
            public const string Initial = "Initial";
            
            public const string InitialAccount = "InitialAccount";
            
            public const string InitialBalEntriesWithGreaterTrnDateExistsMsg = "InitialBalEntriesWithGreaterTrnDateExistsMsg";
            
            public const string InitialBalEntriesWithGreaterValueDateExistsMsg = "InitialBalEntriesWithGreaterValueDateExistsMsg";
            
            public const string InitiatingPartyCountryCode = "InitiatingPartyCountryCode";
            
            public const string InitiatingPartyName = "InitiatingPartyName";
            
            public const string InitiatingPartyNationalId = "InitiatingPartyNationalId";
            
            public const string InitPartyCountryCode = "InitPartyCountryCode";
            
            public const string InitPartyIdType = "InitPartyIdType";
            
            public const string InitPartyName = "InitPartyName";
            
            public const string InitPartyNationalId = "InitPartyNationalId";
            
            public const string InitPartyPostalCode = "InitPartyPostalCode";
            
            public const string InstructedAmount = "InstructedAmount";
            
            public const string InstructedAmountExchangeRate = "InstructedAmountExchangeRate";
            
            public const string InstructedAmountSourceCurrency = "InstructedAmountSourceCurrency";
            
            public const string InstructionId = "InstructionId";
            
            public const string InstructionPriority = "InstructionPriority";
            
            public const string Interco = "Interco";
            
            public const string IntercoAccCmp2Cntrprty = "IntercoAccCmp2Cntrprty";
            
            public const string IntercoAccCntrprty2Cmp = "IntercoAccCntrprty2Cmp";
            
            public const string IntercoAccount = "IntercoAccount";
            
            public const string IntercoAccounts = "IntercoAccounts";
            
            public const string IntercoCashFlowEditErr = "IntercoCashFlowEditErr";
            
            public const string IntercoChart = "IntercoChart";
            
            public const string IntercoChartLink = "IntercoChartLink";
            
            public const string IntercoCntrpAccount = "IntercoCntrpAccount";
            
            public const string IntercoCntrpCmp = "IntercoCntrpCmp";
            
            public const string IntercoFlowsFor = "IntercoFlowsFor";
            
            public const string IntercoFlowsGenerationRule = "IntercoFlowsGenerationRule";
            
            public const string Intercompany = "Intercompany";
            
            public const string IntercompanyAccounts = "IntercompanyAccounts";
            
            public const string IntercoNature = "IntercoNature";
            
            public const string IntercoPairs = "IntercoPairs";
            
            public const string IntercoPayment = "IntercoPayment";
            
            public const string IntercoPaymentType = "IntercoPaymentType";
            
            public const string IntercoRoute = "IntercoRoute";
            
            public const string IntercoTrnCode = "IntercoTrnCode";
            
            public const string IntercoUseChart = "IntercoUseChart";
            
            public const string Interest = "Interest";
            
            public const string InterestRateSetup = "InterestRateSetup";
            
            public const string InterestRateStep = "InterestRateStep";
            
            public const string InterestRateSteps = "InterestRateSteps";
            
            public const string InterestsCode = "InterestsCode";
            
            public const string IntermediaryBranch2PaymentTransfer = "IntermediaryBranch2PaymentTransfer";
            
            public const string IntrmBnkAddr1 = "IntrmBnkAddr1";
            
            public const string IntrmBnkAddr2 = "IntrmBnkAddr2";
            
            public const string IntrmBnkBIC = "IntrmBnkBIC";
            
            public const string IntrmBnkBranchName = "IntrmBnkBranchName";
            
            public const string IntrmBnkCity = "IntrmBnkCity";
            
            public const string IntrmBnkCountry = "IntrmBnkCountry";
            
            public const string IntrmBnkZIP = "IntrmBnkZIP";
            
            public const string InvalidDirection = "InvalidDirection";
            
            public const string IsAdvanced = "IsAdvanced";
            
            public const string IsCalculated = "IsCalculated";
            
            public const string IsCancellation = "IsCancellation";
            
            public const string IsCntrvAmountManual = "IsCntrvAmountManual";
            
            public const string IsCreOccPrty = "IsCreOccPrty";
            
            public const string IsDebit = "IsDebit";
            
            public const string IsDiscrepancyDebit = "IsDiscrepancyDebit";
            
            public const string IsEnt1 = "IsEnt1";
            
            public const string IsFeeDebit = "IsFeeDebit";
            
            public const string IsForArAndMr = "IsForArAndMr";
            
            public const string IsManual = "IsManual";
            
            public const string IsMetaRule = "IsMetaRule";
            
            public const string IsOptional = "IsOptional";
            
            public const string IsPercentage = "IsPercentage";
            
            public const string IsPredefined = "IsPredefined";
            
            public const string IsPublic = "IsPublic";

            public const string IsSimplifiedRule = "IsSimplifiedRule";
            
            public const string IsSubstring = "IsSubstring";
            
            public const string Issuer = "Issuer";

            public const string IssuerAndBeneficiary = "IssuerAndBeneficiary";
            
            public const string IssuingAgentBIC = "IssuingAgentBIC";
            
            public const string IsToCheckIfTransactionsAlreadySent = "IsToCheckIfTransactionsAlreadySent";
            
            public const string KeepForMoreThan1CF = "KeepForMoreThan1CF";
            
            public const string LastEntered = "LastEntered";

            public const string LastPhrase = "LastPhrase";

            public const string Left = "Left";
            
            public const string LeftGroupingType = "LeftGroupingType";
            
            public const string LeftMap = "LeftMap";
            
            public const string Length = "Length";
            
            public const string Level = "Level";

            public const string LifecycleMessages = "LifecycleMessages";

            public const string LifecycleStatus = "LifecycleStatus";

            public const string LifecycleStatusNotes = "LifecycleStatusNotes";
            
            public const string LimitsForTrnCodeExists = "LimitsForTrnCodeExists";
            
            public const string LinkedFlowCodes = "LinkedFlowCodes";
            
            public const string LinkedSetup = "LinkedSetup";
            
            public const string Loan = "Loan";
            
            public const string MainEntity = "MainEntity";
            
            public const string ManagementFeeAmount = "ManagementFeeAmount";

            public const string MandateId = "MandateId";
            
            public const string Manual = "Manual";
            
            public const string ManualGen = "ManualGen";
            
            public const string ManualRec = "ManualRec";
            
            public const string Margin = "Margin";
            
            public const string MarkupOnlyForNegativeRates = "MarkupOnlyForNegativeRates";
            
            public const string MarkupPercentage = "MarkupPercentage";
            
            public const string Maximum = "Maximum";
            
            public const string MaximumCost = "MaximumCost";
            
            public const string Microsecond = "Microsecond";
            
            public const string Millions = "Millions";
            
            public const string Millisecond = "Millisecond";
            
            public const string MinimumCost = "MinimumCost";
            
            public const string MinimumTransferAmounts = "MinimumTransferAmounts";
            
            public const string MinTrAmountCredit = "MinTrAmountCredit";
            
            public const string MinTrAmountDebit = "MinTrAmountDebit";
            
            public const string Minute = "Minute";
            
            public const string Mirror = "Mirror";
            
            public const string Mirrored = "Mirrored";
            
            public const string Mirroring = "Mirroring";
            
            public const string MirrorType = "MirrorType";
            
            public const string MissingStepNumber = "MissingStepNumber";
            
            public const string ModificationDateTime = "ModificationDateTime";
            
            public const string ModifiedBy = "ModifiedBy";
            
            public const string Module_Description = "Module_Description";
            
            public const string Module_Name = "Module_Name";
            
            public const string Month = "Month";
            
            public const string Monthly = "Monthly";
            
            public const string MsgTrnSendingOkRusult = "MsgTrnSendingOkRusult";
            
            public const string msgTrnSendingRusult = "msgTrnSendingRusult";
            
            public const string msgTrnSuccessfulSending = "msgTrnSuccessfulSending";
            
            public const string Multiple = "Multiple";
            
            public const string Name = "Name";
            
            public const string Nanosecond = "Nanosecond";
            
            public const string NoFuncRightsForCancelBankEntries = "NoFuncRightsForCancelBankEntries";
            
            public const string NoFuncRightsForCancelFlowEntries = "NoFuncRightsForCancelFlowEntries";
            
            public const string NoFuncRightsForFinishPreRecon = "NoFuncRightsForFinishPreRecon";
            
            public const string NoFuncRightsForPreCancelEntries = "NoFuncRightsForPreCancelEntries";
            
            public const string NoFuncRightsForPreReconEntries = "NoFuncRightsForPreReconEntries";
            
            public const string NoFuncRightsForReconEntries = "NoFuncRightsForReconEntries";
            
            public const string NoFuncRightsForUnrecon = "NoFuncRightsForUnrecon";
            
            public const string None = "None";
            
            public const string NotAllTransfersSuccessfullySent = "NotAllTransfersSuccessfullySent";
            
            public const string NotAvailable = "NotAvailable";
            
            public const string NotCommunicated = "NotCommunicated";
            
            public const string Notes = "Notes";
            
            public const string NotExempted = "NotExempted";
            
            public const string NotTheAuthorNotChecker = "NotTheAuthorNotChecker";
            
            public const string NotUsed = "NotUsed";
            
            public const string NotUsedBalType = "NotUsedBalType";
            
            public const string Num = "Num";
            
            public const string Number = "Number";
            
            public const string OccasionalCounterParty = "OccasionalCounterParty";
            
            public const string OccasionalCounterPartyAccount = "OccasionalCounterPartyAccount";
            
            public const string OnlyWithDiscrepancy = "OnlyWithDiscrepancy";
            
            public const string OnlyWithNoBankSt = "OnlyWithNoBankSt";
            
            public const string OpeningBalanceOnTrnDate = "OpeningBalanceOnTrnDate";
            
            public const string OpeningBalanceOnValueDate = "OpeningBalanceOnValueDate";
            
            public const string Operating = "Operating";
            
            public const string OperationRegistry = "OperationRegistry";
            
            public const string OptionProvider_InRelationToContract = "OptionProvider_InRelationToContract";
            
            public const string OptionProvider_Standard = "OptionProvider_Standard";
            
            public const string Order = "Order";
            
            public const string OrderBy = "OrderBy";
            
            public const string Origin = "Origin";
            
            public const string Other = "Other";
            
            public const string OtherCorrectionByDateExists = "OtherCorrectionByDateExists";

            public const string OtherCorrectionWithGreaterDateExists = "OtherCorrectionWithGreaterDateExists";
            
            public const string Others = "Others";
            
            public const string OutputFormat = "OutputFormat";
            
            public const string Pairs = "Pairs";
            
            public const string Parameters = "Parameters";
            
            public const string Params = "Params";
            
            public const string ParentFlow = "ParentFlow";
            
            public const string Participants = "Participants";

            public const string PartyBase2Cash = "PartyBase2Cash";
            
            public const string Password = "Password";
            
            public const string PayEquivalentInCurrency = "PayEquivalentInCurrency";
            
            public const string PaymentEndOf = "PaymentEndOf";
            
            public const string PaymentInformationId = "PaymentInformationId";
            
            public const string PaymentsCode = "PaymentsCode";
            
            public const string PaymentTransfer = "PaymentTransfer";
            
            public const string PaymentTransferBaseSetup_AccBranchCountry = "PaymentTransferBaseSetup_AccBranchCountry";
            
            public const string PaymentTransferBaseSetup_AccCurrency = "PaymentTransferBaseSetup_AccCurrency";
            
            public const string PaymentTransferBaseSetup_AccDescription = "PaymentTransferBaseSetup_AccDescription";
            
            public const string PaymentTransferBaseSetup_CpCountry = "PaymentTransferBaseSetup_CpCountry";
            
            public const string PaymentTransferBaseSetup_Format = "PaymentTransferBaseSetup_Format";
            
            public const string PaymentTransferBaseSetup_IdentifierCode = "PaymentTransferBaseSetup_IdentifierCode";
            
            public const string PaymentTransferBaseSetup_NationalIdentifier = "PaymentTransferBaseSetup_NationalIdentifier";

            public const string PaymentTransferCashFlowOrigin = "PaymentTransferCashFlowOrigin";
            
            public const string PaymentTransferOrigin = "PaymentTransferOrigin";
            
            public const string PaymentTransferParticipants_BenPrty = "PaymentTransferParticipants_BenPrty";
            
            public const string PaymentTransferParticipants_InPrty = "PaymentTransferParticipants_InPrty";
            
            public const string PaymentTransferTemplate = "PaymentTransferTemplate";
            
            public const string PaymentWithIntermediaryTransfer = "PaymentWithIntermediaryTransfer";
            
            public const string Pension = "Pension";
            
            public const string Periodic = "Periodic";
            
            public const string PeriodicFlowsNumber = "PeriodicFlowsNumber";
            
            public const string Periodicity = "Periodicity";
            
            public const string PeriodProvider = "PeriodProvider";
            
            public const string PivotAccount = "PivotAccount";

            public const string PivotStringToSearch = "PivotStringToSearch";
            
            public const string PleaseSelectFlowCode = "PleaseSelectFlowCode";
            
            public const string Posting = "Posting";
            
            public const string PostingMode = "PostingMode";
            
            public const string Premium = "Premium";
            
            public const string PremiumForPeriodInterval = "PremiumForPeriodInterval";
            
            public const string PreparationDateTime = "PreparationDateTime";
            
            public const string Prepared = "Prepared";

            public const string PreparedBy = "PreparedBy";

            public const string PreReconciliation = "PreReconciliation";

            public const string Prio = "Prio";
            
            public const string PrmType = "PrmType";
            
            public const string Process = "Process";
            
            public const string Processed = "Processed";

            public const string Processes = "Processes";
            
            public const string ProcessingDate = "ProcessingDate";
            
            public const string ProcessPms = "ProcessPms";
            
            public const string Properties = "Properties";
            
            public const string Property_Path = "Property_Path";
            
            public const string PropertyName = "PropertyName";

            public const string PropertyPath = "PropertyPath";
            
            public const string ProximityFormula = "ProximityFormula";
            
            public const string Purpose = "Purpose";
            
            public const string Quarter = "Quarter";
            
            public const string Quarterly = "Quarterly";
            
            public const string Rate = "Rate";
            
            public const string RateDate = "RateDate";
            
            public const string RateDateOption = "RateDateOption";
            
            public const string RateDateOptions = "RateDateOptions";

            public const string RateIndex = "RateIndex";
            
            public const string RateIndexPart = "RateIndexPart";
            
            public const string RateType = "RateType";

            public const string RcnBnkFlow2Bnk = "RcnBnkFlow2Bnk";

            public const string RcnBnkFlow2Flow = "RcnBnkFlow2Flow";

            public const string RcnBnkFlowOp = "RcnBnkFlowOp";
            public const string RcnBnkFlowResult = "RcnBnkFlowResult";

            public const string RcnEngineStat = "RcnEngineStat";
            
            public const string RcnProcess2Job = "RcnProcess2Job";

            public const string RcnProcessLog = "RcnProcessLog";
            
            public const string RcnResPeriod = "RcnResPeriod";
            
            public const string RcnResStats = "RcnResStats";
            
            public const string RcnResStatsFilter = "RcnResStatsFilter";
            
            public const string RcnResStatsStructure = "RcnResStatsStructure";
            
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
            
            public const string RcnStatsByDateFilter = "RcnStatsByDateFilter";
            
            public const string Ready = "Ready";
            
            public const string Reasons = "Reasons";
            
            public const string Receipt = "Receipt";
            
            public const string RecErrDiscrepancyNotAllowed = "RecErrDiscrepancyNotAllowed";
            
            public const string RecErrDiscrepancyNotZero = "RecErrDiscrepancyNotZero";
            
            public const string Reconciliation = "Reconciliation";

            public const string ReconciliationDateFormula = "ReconciliationDateFormula";
            
            public const string ReconciliationParam = "ReconciliationParam";
            
            public const string ReconciliationProcess = "ReconciliationProcess";
            
            public const string ReconciliationProcessParams = "ReconciliationProcessParams";
            
            public const string ReconciliationResult = "ReconciliationResult";
            
            public const string ReconciliationRights = "ReconciliationRights";
            
            public const string ReconciliationRule = "ReconciliationRule";
            
            public const string ReconProposition = "ReconProposition";

            public const string RecResults = "RecResults";

            public const string RecType = "RecType";

            public const string Reference = "Reference";
            
            public const string ReferenceCurrency = "ReferenceCurrency";
            
            public const string RejectDescrFoundAccountCTPCodeDiffers = "RejectDescrFoundAccountCTPCodeDiffers";
            
            public const string RejectDescrFoundAccountIDsMismatchCheckDigits = "RejectDescrFoundAccountIDsMismatchCheckDigits";

            public const string RejectDescrFoundAccountIDsMismatchNationalCheckDigits = "RejectDescrFoundAccountIDsMismatchNationalCheckDigits";
            
            public const string RelatedFlows = "RelatedFlows";
            
            public const string RemittanceDateTime = "RemittanceDateTime";
            
            public const string RemittanceInformation = "RemittanceInformation";
            
            public const string RemittanceInformationRef = "RemittanceInformationRef";
            
            public const string Remitted = "Remitted";
            
            public const string RemittedBy = "RemittedBy";
            
            public const string RemoveARJobResults = "RemoveARJobResults";
            
            public const string RemoveARJobsResults = "RemoveARJobsResults";
            
            public const string RemoveJobResults = "RemoveJobResults";
            
            public const string RemoveJobsResults = "RemoveJobsResults";
            
            public const string RemoveOperationResults = "RemoveOperationResults";
            
            public const string RemoveOperationsResults = "RemoveOperationsResults";
            
            public const string Report_Account = "Report_Account";
            
            public const string Report_AccountId = "Report_AccountId";
            
            public const string Report_AccountIdIsNotSet = "Report_AccountIdIsNotSet";
            
            public const string Report_AccountManagementFee = "Report_AccountManagementFee";
            
            public const string Report_AnticipationAmount = "Report_AnticipationAmount";
            
            public const string Report_AppliedRate = "Report_AppliedRate";
            
            public const string Report_Authorization = "Report_Authorization";
            
            public const string Report_AverageBalance = "Report_AverageBalance";
            
            public const string Report_AverageCreditRate = "Report_AverageCreditRate";
            
            public const string Report_AverageOverdraftRate = "Report_AverageOverdraftRate";
            
            public const string Report_Balance = "Report_Balance";
            
            public const string Report_BankAccountAnalysisTitle = "Report_BankAccountAnalysisTitle";
            
            public const string Report_BankBalance = "Report_BankBalance";
            
            public const string Report_Basis = "Report_Basis";
            
            public const string Report_CapitalizedBalance = "Report_CapitalizedBalance";
            
            public const string Report_CashBalance = "Report_CashBalance";
            
            public const string Report_CashFlowStatus = "Report_CashFlowStatus";
            
            public const string Report_CommissionBasis = "Report_CommissionBasis";
            
            public const string Report_Commissions = "Report_Commissions";
            
            public const string Report_Copyright = "Report_Copyright";
            
            public const string Report_CreditInterest = "Report_CreditInterest";
            
            public const string Report_Currency = "Report_Currency";
            
            public const string Report_Date = "Report_Date";
            
            public const string Report_DebitInterest = "Report_DebitInterest";
            
            public const string Report_Difference = "Report_Difference";
            
            public const string Report_DiscrepancyAnalysisTitle = "Report_DiscrepancyAnalysisTitle";
            
            public const string Report_From = "Report_From";
            
            public const string Report_HighestOverdraft = "Report_HighestOverdraft";
            
            public const string Report_HighestOverdraftAllowance = "Report_HighestOverdraftAllowance";
            
            public const string Report_HighestOverdraftFee = "Report_HighestOverdraftFee";
            
            public const string Report_NA = "Report_NA";
            
            public const string Report_NotUsedFee = "Report_NotUsedFee";
            
            public const string Report_NumberOfDays = "Report_NumberOfDays";
            
            public const string Report_OtherCommissionBasis = "Report_OtherCommissionBasis";
            
            public const string Report_OtherCommissions = "Report_OtherCommissions";
            
            public const string Report_Period = "Report_Period";
            
            public const string Report_ReworkingAmount = "Report_ReworkingAmount";
            
            public const string Report_ReworkingAnticipationAmount = "Report_ReworkingAnticipationAmount";
            
            public const string Report_Statistics = "Report_Statistics";
            
            public const string Report_To = "Report_To";
            
            public const string Report_Total = "Report_Total";
            
            public const string Report_TotalBankAccountAnalysis = "Report_TotalBankAccountAnalysis";
            
            public const string Report_TotalCreditAmounts = "Report_TotalCreditAmounts";
            
            public const string Report_TotalDebitAmounts = "Report_TotalDebitAmounts";
            
            public const string Report_Transaction = "Report_Transaction";
            
            public const string Report_TransactionDate = "Report_TransactionDate";
            
            public const string Report_Value = "Report_Value";
            
            public const string ReportCashFlowStatus = "ReportCashFlowStatus";
            
            public const string ReportOutput = "ReportOutput";
            
            public const string ReportTransactionType = "ReportTransactionType";
            
            public const string ResNum = "ResNum";

            public const string ResTp = "ResTp";

            public const string Result = "Result";

            public const string Results = "Results";

            public const string RetCode = "RetCode";

            public const string Reviewed = "Reviewed";

            public const string ReworkingAndAnticipation = "ReworkingAndAnticipation";

            public const string ReworkingProvider = "ReworkingProvider";

            public const string Right = "Right";
            
            public const string RightCreateOneTimeCTP = "RightCreateOneTimeCTP";
            
            public const string RightDeleteOneTimeCTP = "RightDeleteOneTimeCTP";
            
            public const string RightGroupingType = "RightGroupingType";
            
            public const string RightMap = "RightMap";
            
            public const string RightsCategory_SetupCPWTypes = "RightsCategory_SetupCPWTypes";
            
            public const string RightUpdateOneTimeCTP = "RightUpdateOneTimeCTP";
            
            public const string RoleDescr_ReconAdmin = "RoleDescr_ReconAdmin";
            
            public const string RoleDescr_ReconView = "RoleDescr_ReconView";

            public const string RollingStep = "RollingStep";
            
            public const string Round = "Round";
            
            public const string Roundup = "Roundup";
            
            public const string Route = "Route";
            
            public const string Rows = "Rows";
            
            public const string Rule = "Rule";
            
            public const string Rules = "Rules";

            public const string RuleType = "RuleType";
            
            public const string Run = "Run";
            
            public const string RunCashBalancesCalc = "RunCashBalancesCalc";
            
            public const string RunCashRcnProcess = "RunCashRcnProcess";
            
            public const string RunCashRcnProcesses = "RunCashRcnProcesses";
            
            public const string RunDate = "RunDate";
            
            public const string RunID = "RunID";
            
            public const string RunRcnProcess = "RunRcnProcess";
            
            public const string RunRcnProcesses = "RunRcnProcesses";
            
            public const string RunStartDateTime = "RunStartDateTime";
            
            public const string Salary = "Salary";
            
            public const string Scan = "Scan";
            
            public const string SCASService = "SCASService";

            public const string SCDTSService = "SCDTSService";
            
            public const string Script = "Script";
            
            public const string Second = "Second";
            
            public const string Securities = "Securities";
            
            public const string SelectBy = "SelectBy";
            
            public const string SelectedCashFlowWithId0IsLinkedWithNotSelectedParent = "SelectedCashFlowWithId0IsLinkedWithNotSelectedParent";
            
            public const string Sell = "Sell";

            public const string SendDateTime = "SendDateTime";

            public const string SendError = "SendError";

            public const string Sending = "Sending";

            public const string SendingCanceled = "SendingCanceled";
            
            public const string SendingCanceledManually = "SendingCanceledManually";

            public const string SendingDateTime = "SendingDateTime";

            public const string SendingError = "SendingError";
            
            public const string SendRight = "SendRight";
            
            public const string SendToBankSuccessfully = "SendToBankSuccessfully";
            
            public const string SendTransfersToBank = "SendTransfersToBank";
            
            public const string SendTransferToBank = "SendTransferToBank";
            
            public const string Sent = "Sent";

            public const string SentBy = "SentBy";
            
            public const string SepaInfoExt = "SepaInfoExt";
            
            public const string Separated = "Separated";
            
            public const string SeparatedPremiums = "SeparatedPremiums";
            
            public const string ServiceResponse = "ServiceResponse";
            
            public const string SettingDirectionExpeseHint = "SettingDirectionExpeseHint";
            
            public const string SettingDirectionIncomeHint = "SettingDirectionIncomeHint";
            
            public const string SettingsXCSServiceConfiguration = "SettingsXCSServiceConfiguration";
            
            public const string SettingXCSOverrideDefaultXCSWebServices = "SettingXCSOverrideDefaultXCSWebServices";
            
            public const string SettingXCSOverrideDefaultXCSWebServicesHint = "SettingXCSOverrideDefaultXCSWebServicesHint";
            
            public const string SettingXCSPayFormatWorkgroup = "SettingXCSPayFormatWorkgroup";
            
            public const string SettingXCSPayFormatWorkgroupHint = "SettingXCSPayFormatWorkgroupHint";
            
            public const string SettingXCSSCAServicePath = "SettingXCSSCAServicePath";
            
            public const string SettingXCSSCAServicePathHint = "SettingXCSSCAServicePathHint";
            
            public const string SettingXCSSCDTServicePath = "SettingXCSSCDTServicePath";
            
            public const string SettingXCSSCDTServicePathHint = "SettingXCSSCDTServicePathHint";
            
            public const string SettingXCSUserName = "SettingXCSUserName";
            
            public const string SettingXCSUserNameHint = "SettingXCSUserNameHint";
            
            public const string SettingXCSUserPassword = "SettingXCSUserPassword";
            
            public const string SetupData = "SetupData";
            
            public const string ShowAllRows = "ShowAllRows";
            
            public const string ShowCodeDescr = "ShowCodeDescr";
            
            public const string ShowFullBalance = "ShowFullBalance";
            
            public const string ShowIntPostedPremiums = "ShowIntPostedPremiums";
            
            public const string ShowPostedPremiums = "ShowPostedPremiums";
            
            public const string SincerelyYoursPhrase = "SincerelyYoursPhrase";
            
            public const string SixMonths = "SixMonths";
            
            public const string SocialSecurityBenefit = "SocialSecurityBenefit";
            
            public const string Sortings = "Sortings";
            
            public const string SpotExchange = "SpotExchange";
            
            public const string SpotExchange_Transactions = "SpotExchange_Transactions";
            
            public const string SpotExchangeParticipants_MirrorCntrvAccount = "SpotExchangeParticipants_MirrorCntrvAccount";
            
            public const string SpotExchangeParticipants_MirrorInitialAccount = "SpotExchangeParticipants_MirrorInitialAccount";
            
            public const string SpotExchangeProperties_IntercoCntrvAccountCmp = "SpotExchangeProperties_IntercoCntrvAccountCmp";
            
            public const string SpotExchangeProperties_IntercoCntrvAccountCntrp = "SpotExchangeProperties_IntercoCntrvAccountCntrp";
            
            public const string SpotExchangeProperties_IntercoInitialAccountCmp = "SpotExchangeProperties_IntercoInitialAccountCmp";

            public const string SpotExchangeProperties_IntercoInitialAccountCntrp = "SpotExchangeProperties_IntercoInitialAccountCntrp";
            
            public const string SpotRate = "SpotRate";
            
            public const string SpreadsheetMaxCols = "SpreadsheetMaxCols";

            public const string SpreadsheetMaxRows = "SpreadsheetMaxRows";
            
            public const string Standard = "Standard";
            
            public const string StartDate = "StartDate";
            
            public const string StartPosition = "StartPosition";
            
            public const string StartReferenceDate = "StartReferenceDate";
            
            public const string State = "State";
            
            public const string StateDate = "StateDate";
            
            public const string StatementOrigin_AlgCreated = "StatementOrigin_AlgCreated";
            
            public const string StatementOrigin_AutomaticBalancing = "StatementOrigin_AutomaticBalancing";
            
            public const string StatementOrigin_Imported = "StatementOrigin_Imported";
            
            public const string StatementOrigin_InitialOrCorrection = "StatementOrigin_InitialOrCorrection";
            
            public const string StatementOrigin_IntercoPayment = "StatementOrigin_IntercoPayment";
            
            public const string StatementOrigin_ManualCreated = "StatementOrigin_ManualCreated";
            
            public const string StatementOrigin_Payment = "StatementOrigin_Payment";
            
            public const string StatementOrigin_ReconciliationCreated = "StatementOrigin_ReconciliationCreated";
            
            public const string StatementOrigin_Treasury = "StatementOrigin_Treasury";
            
            public const string StatementOrigin_ZBA = "StatementOrigin_ZBA";
            
            public const string StatementRelation = "StatementRelation";
            
            public const string Status = "Status";
            
            public const string Statuses = "Statuses";
            
            public const string StepFee = "StepFee";
            
            public const string StepNumber = "StepNumber";
            
            public const string Steps = "Steps";

            public const string StringToSearch = "StringToSearch";
            
            public const string StringToSearchRule = "StringToSearchRule";
            
            public const string SubCategory = "SubCategory";
            
            public const string Subject = "Subject";
            
            public const string SubjectToFees = "SubjectToFees";
            
            public const string SubjToLim = "SubjToLim";
            
            public const string SubPeriod = "SubPeriod";
            
            public const string Substring = "Substring";
            
            public const string Sum1 = "Sum1";
            
            public const string Sum2 = "Sum2";
            
            public const string Supplier = "Supplier";
            
            public const string SystemCode = "SystemCode";
            
            public const string TaxPayment = "TaxPayment";
            
            public const string TBAA = "TBAA";
            
            public const string Tens = "Tens";

            public const string TermAlreadyExists = "TermAlreadyExists";
            
            public const string TermExists = "TermExists";
            
            public const string Thousands = "Thousands";
            
            public const string TimeStep = "TimeStep";
            
            public const string To = "To";
            
            public const string ToApprove = "ToApprove";
            
            public const string ToComplete = "ToComplete";
            
            public const string ToDate = "ToDate";
            
            public const string ToDelete = "ToDelete";
            
            public const string ToModify = "ToModify";
            
            public const string TotalDiscrepancy = "TotalDiscrepancy";
            
            public const string Totalized = "Totalized";

            public const string Trade = "Trade";
            
            public const string TradeSettlementPayment = "TradeSettlementPayment";
            
            public const string Transaction = "Transaction";
            
            public const string TransactionAdditionalInfo = "TransactionAdditionalInfo";
            
            public const string TransactionAmountDecimalNb = "TransactionAmountDecimalNb";
            
            public const string TransactionCashFlowIsActual = "TransactionCashFlowIsActual";
            
            public const string TransactionCode = "TransactionCode";
            
            public const string TransactionCreatedCashFlowEditErr = "TransactionCreatedCashFlowEditErr";
            
            public const string TransactionFeesImputation = "TransactionFeesImputation";
            
            public const string TransactionGeneralInfo = "TransactionGeneralInfo";
            
            public const string TransactionId = "TransactionId";
            
            public const string TransactionIntraCompanyIndicator = "TransactionIntraCompanyIndicator";
            
            public const string TransactionLimits = "TransactionLimits";
            
            public const string TransactionParticipants = "TransactionParticipants";

            public const string TransactionProperties = "TransactionProperties";
            
            public const string TransactionReason = "TransactionReason";
            
            public const string TransactionSendingStat = "TransactionSendingStat";
            
            public const string TransactionType = "TransactionType";
            
            public const string TransactionType_Actual = "TransactionType_Actual";
            
            public const string TransactionType_All = "TransactionType_All";
            
            public const string TransactionUrgentIndicator = "TransactionUrgentIndicator";
            
            public const string Transfers = "Transfers";
            
            public const string TransfersStatusReturnedSuccessfully = "TransfersStatusReturnedSuccessfully";
            
            public const string Treasury = "Treasury";
            
            public const string TreasuryTansfers = "TreasuryTansfers";
            
            public const string TreasuryTransactionSendToBankSuccessfully = "TreasuryTransactionSendToBankSuccessfully";
            
            public const string TreasuryTransfer = "TreasuryTransfer";
            
            public const string TreasuryTransferApprovalRights = "TreasuryTransferApprovalRights";
            
            public const string TreasuryTransferJson = "TreasuryTransferJson";
            
            public const string TreasuryZBAOrigin = "TreasuryZBAOrigin";
            
            public const string Trim = "Trim";

            public const string TrnAmount = "TrnAmount";
            
            public const string TrnAmountDebit = "TrnAmountDebit";
            
            public const string TrnAmountDecNb = "TrnAmountDecNb";
            
            public const string TrnAmountInSingleCurrency = "TrnAmountInSingleCurrency";
            
            public const string TrnAmountWithDir = "TrnAmountWithDir";

            public const string TrnCcy = "TrnCcy";
            
            public const string TrnCode = "TrnCode";
            
            public const string TrnCurrency = "TrnCurrency";
            
            public const string TrnDate = "TrnDate";
            
            public const string TrnDateIsManadatoryForInitialBalRec = "TrnDateIsManadatoryForInitialBalRec";
            
            public const string TrnDescription = "TrnDescription";
            
            public const string TrnNumber = "TrnNumber";
            
            public const string TrnNumberShouldBeUniqueForTrnCodeAndCurrentDate = "TrnNumberShouldBeUniqueForTrnCodeAndCurrentDate";
            
            public const string TrnStatus = "TrnStatus";
            
            public const string TwoCeilingsError = "TwoCeilingsError";
            
            public const string UltimateCreditorAnyBIC = "UltimateCreditorAnyBIC";
            
            public const string UltimateCreditorId = "UltimateCreditorId";
            
            public const string UltimateCreditorName = "UltimateCreditorName";
            
            public const string UltimateDebtorCode = "UltimateDebtorCode";
            
            public const string UltimateDebtorId = "UltimateDebtorId";
            
            public const string UltimateDebtorName = "UltimateDebtorName";
            
            public const string Unit = "Unit";
            
            public const string UnitCost = "UnitCost";
            
            public const string UnitSteps = "UnitSteps";
            
            public const string Unreconcilation = "Unreconcilation";
            
            public const string UpdateDateTime = "UpdateDateTime";
            
            public const string UseInReconciliation = "UseInReconciliation";

            public const string UserName = "UserName";

            public const string UseSmartGrouping = "UseSmartGrouping";

            public const string Val_Btc2FlowMatchNotFound = "Val_Btc2FlowMatchNotFound";
            
            public const string Val_BtcDirectionMustBeSame = "Val_BtcDirectionMustBeSame";
            
            public const string Val_BTCGroup = "Val_BTCGroup";
            
            public const string Val_CancellationOfNotSingleCashFlow = "Val_CancellationOfNotSingleCashFlow";
            
            public const string Val_CopySchemeShouldBeExists = "Val_CopySchemeShouldBeExists";
            
            public const string Val_CorrespondenceMinOneAtBothSide = "Val_CorrespondenceMinOneAtBothSide";
            
            public const string Val_CorrespondenceOnlyOneAtBothSides = "Val_CorrespondenceOnlyOneAtBothSides";
            
            public const string Val_CorrespondenceWithConditionExists = "Val_CorrespondenceWithConditionExists";
            
            public const string Val_CurShouldBeDefined = "Val_CurShouldBeDefined";
            
            public const string Val_Direction = "Val_Direction";
            
            public const string Val_DirectionOfBTCAndFlowMustMatch = "Val_DirectionOfBTCAndFlowMustMatch";
            
            public const string Val_DiscrShouldBeGreaterThan0 = "Val_DiscrShouldBeGreaterThan0";
            
            public const string Val_FailedToGetFlowCodeForBtc = "Val_FailedToGetFlowCodeForBtc";

            public const string Val_FieldOfEntityMustBeSame = "Val_FieldOfEntityMustBeSame";

            public const string Val_FlowCodeNotFilled = "Val_FlowCodeNotFilled";
            
            public const string Val_ImposibleToRestore = "Val_ImposibleToRestore";
            
            public const string Val_ImpossibleToMapCurrencies = "Val_ImpossibleToMapCurrencies";
            
            public const string Val_ImpossibleToUpdateFieldByCopyScheme = "Val_ImpossibleToUpdateFieldByCopyScheme";
            
            public const string Val_ImpossibleToUpdateNumber = "Val_ImpossibleToUpdateNumber";
            
            public const string Val_ImpossibleToUpdateTrnAm = "Val_ImpossibleToUpdateTrnAm";
            
            public const string Val_KeepModeDiscrLimitRequired = "Val_KeepModeDiscrLimitRequired";
            
            public const string Val_NoLimitDefinition = "Val_NoLimitDefinition";
            
            public const string Val_NotFoundCorrespRule = "Val_NotFoundCorrespRule";
            
            public const string Val_QuantityOfFlowCodesFrom1to2 = "Val_QuantityOfFlowCodesFrom1to2";
            
            public const string Val_RecWithDiscIsNotSupported = "Val_RecWithDiscIsNotSupported";
            
            public const string Val_ResultingCashFlowAmountIsZero = "Val_ResultingCashFlowAmountIsZero";
            
            public const string Val_TargetCashFlowNotFound = "Val_TargetCashFlowNotFound";

            public const string Val_TranDateMustBeSame = "Val_TranDateMustBeSame";
            
            public const string Val_TwoFlowCodesWithDifferentDirections = "Val_TwoFlowCodesWithDifferentDirections";
            
            public const string ValidationAllStatementsMustHaveSameAccount = "ValidationAllStatementsMustHaveSameAccount";
            
            public const string ValidationAllStatementsMustHaveSameAmounSign = "ValidationAllStatementsMustHaveSameAmounSign";
            
            public const string ValidationAllStatementsMustHaveSameDirection = "ValidationAllStatementsMustHaveSameDirection";
            
            public const string ValidationBankAccshouldBeSame = "ValidationBankAccshouldBeSame";
            
            public const string ValidationCeilingMoreZero = "ValidationCeilingMoreZero";
            
            public const string ValidationCurrencyIsNotCompatible = "ValidationCurrencyIsNotCompatible";
            
            public const string ValidationErrAccForTermsByCcy = "ValidationErrAccForTermsByCcy";
            
            public const string ValidationErrAccForTermsByTotal = "ValidationErrAccForTermsByTotal";
            
            public const string ValidationErrAccInSameCcy = "ValidationErrAccInSameCcy";
            
            public const string ValidationErrAccNotFilled = "ValidationErrAccNotFilled";
            
            public const string ValidationErrAccountIsAlreadyUsedInAnotherPool = "ValidationErrAccountIsAlreadyUsedInAnotherPool";
            
            public const string ValidationErrAccountsMustBelongToBank = "ValidationErrAccountsMustBelongToBank";
            
            public const string ValidationErrAccountsMustBelongToChartCompanies = "ValidationErrAccountsMustBelongToChartCompanies";
            
            public const string ValidationErrAmountZero = "ValidationErrAmountZero";
            
            public const string ValidationErrAnyStatement = "ValidationErrAnyStatement";
            
            public const string ValidationErrBalanceRowsRequired = "ValidationErrBalanceRowsRequired";
            
            public const string ValidationErrBankRequired = "ValidationErrBankRequired";
            
            public const string ValidationErrBnkTrnFieldMustBeString = "ValidationErrBnkTrnFieldMustBeString";
            
            public const string ValidationErrBudgetSubCatGrouping = "ValidationErrBudgetSubCatGrouping";
            
            public const string ValidationErrCannotContainIntercompanyAccounts = "ValidationErrCannotContainIntercompanyAccounts";
            
            public const string ValidationErrCannotDeleteBalCashFlows = "ValidationErrCannotDeleteBalCashFlows";
            
            public const string ValidationErrCannotDeleteHasActualFlows = "ValidationErrCannotDeleteHasActualFlows";
            
            public const string ValidationErrCannotDeleteIntercoCashFlows = "ValidationErrCannotDeleteIntercoCashFlows";
            
            public const string ValidationErrCantBeChanged = "ValidationErrCantBeChanged";
            
            public const string ValidationErrCashFlowFieldMustBeFilled = "ValidationErrCashFlowFieldMustBeFilled";
            
            public const string ValidationErrCashFlowFieldMustBeString = "ValidationErrCashFlowFieldMustBeString";
            
            public const string ValidationErrCashFlowFieldValueWithScan = "ValidationErrCashFlowFieldValueWithScan";
            
            public const string ValidationErrCashFlowFieldWithScan = "ValidationErrCashFlowFieldWithScan";
            
            public const string ValidationErrCcyMustBe = "ValidationErrCcyMustBe";
            
            public const string ValidationErrCeilingNotIncrease = "ValidationErrCeilingNotIncrease";
            
            public const string ValidationErrCeilingNull = "ValidationErrCeilingNull";
            
            public const string ValidationErrCFWrongDirection = "ValidationErrCFWrongDirection";
            
            public const string ValidationErrChartNotExist = "ValidationErrChartNotExist";
            
            public const string ValidationErrCodeGroupingRequired = "ValidationErrCodeGroupingRequired";
            
            public const string ValidationErrCodeSubCatGrouping = "ValidationErrCodeSubCatGrouping";
            
            public const string ValidationErrCombOfAccAndStrToSrchShouldBeUnique = "ValidationErrCombOfAccAndStrToSrchShouldBeUnique";

            public const string ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongPools = "ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongPools";

            public const string ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongRules = "ValidationErrCombOfAccAndStrToSrchShouldBeUniqueAmongRules";
            
            public const string ValidationErrCombOfCptAccAndPivotStrToSrchShouldBeUniqueAmongPools = "ValidationErrCombOfCptAccAndPivotStrToSrchShouldBeUniqueAmongPools";
            
            public const string ValidationErrCompaniesAlreadyUsed = "ValidationErrCompaniesAlreadyUsed";
            
            public const string ValidationErrCompanyNotLinked = "ValidationErrCompanyNotLinked";
            
            public const string ValidationErrCreditAccountCannotBeUsedAsFeeAccount = "ValidationErrCreditAccountCannotBeUsedAsFeeAccount";
            
            public const string ValidationErrCreditAccountIDMain = "ValidationErrCreditAccountIDMain";
            
            public const string ValidationErrDebitAccountIDMain = "ValidationErrDebitAccountIDMain";
            
            public const string ValidationErrDebitAndCreaditAccountShouldNotBeEqual = "ValidationErrDebitAndCreaditAccountShouldNotBeEqual";
            
            public const string ValidationErrDefaultMustExist = "ValidationErrDefaultMustExist";
            
            public const string ValidationErrDeleteMirrored = "ValidationErrDeleteMirrored";
            
            public const string ValidationErrDeleteReconciledSt = "ValidationErrDeleteReconciledSt";
            
            public const string ValidationErrDifferentDirections = "ValidationErrDifferentDirections";
            
            public const string ValidationErrDuplicatedLinks = "ValidationErrDuplicatedLinks";
            
            public const string ValidationErrEqualAmountsForSameCurrency = "ValidationErrEqualAmountsForSameCurrency";
            
            public const string ValidationErrFeeAccountIDMain = "ValidationErrFeeAccountIDMain";
            
            public const string ValidationErrFeeAccountIDShouldBeEmptyForNoneOrBeneficiaryAllocationOfFees = "ValidationErrFeeAccountIDShouldBeEmptyForNoneOrBeneficiaryAllocationOfFees";
            
            public const string ValidationErrFeeNumber = "ValidationErrFeeNumber";
            
            public const string ValidationErrFloorAmountNotFilled = "ValidationErrFloorAmountNotFilled";
            
            public const string ValidationErrIntercoAccCmpDiff = "ValidationErrIntercoAccCmpDiff";
            
            public const string ValidationErrIntercoAccRequired = "ValidationErrIntercoAccRequired";
            
            public const string ValidationErrIntercoCntrpAccCmpSame = "ValidationErrIntercoCntrpAccCmpSame";
            
            public const string ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty = "ValidationErrIntermediaryBankBICorBranchAndAddrShouldNotBeEmpty";
            
            public const string ValidationErrIsUsedIn = "ValidationErrIsUsedIn";
            
            public const string ValidationErrLastCeilingNotNull = "ValidationErrLastCeilingNotNull";
            
            public const string ValidationErrLastCeilingNotZero = "ValidationErrLastCeilingNotZero";
            
            public const string ValidationErrMoreThan1Company = "ValidationErrMoreThan1Company";
            
            public const string ValidationErrMultipleAccFilled = "ValidationErrMultipleAccFilled";
            
            public const string ValidationErrMustBe = "ValidationErrMustBe";
            
            public const string ValidationErrMustBelongTo = "ValidationErrMustBelongTo";
            
            public const string ValidationErrOneDefaultPerCcy = "ValidationErrOneDefaultPerCcy";
            
            public const string ValidationErrOnlyOneAccountsGrouping = "ValidationErrOnlyOneAccountsGrouping";
            
            public const string ValidationErrOnlyOneGrouping = "ValidationErrOnlyOneGrouping";
            
            public const string ValidationErrPairCcyNotEqual = "ValidationErrPairCcyNotEqual";
            
            public const string ValidationErrParamsNotFilled = "ValidationErrParamsNotFilled";
            
            public const string ValidationErrPaymentEndOf = "ValidationErrPaymentEndOf";
            
            public const string ValidationErrPercentageCannotBeZero = "ValidationErrPercentageCannotBeZero";
            
            public const string ValidationErrPeriodicityNone = "ValidationErrPeriodicityNone";
            
            public const string ValidationErrPivotAccountMustBePartOfAccountSelection = "ValidationErrPivotAccountMustBePartOfAccountSelection";

            public const string ValidationErrPivotStrToSrchShouldBeUniqueAmongPools = "ValidationErrPivotStrToSrchShouldBeUniqueAmongPools";
            
            public const string ValidationErrPreCanceled = "ValidationErrPreCanceled";
            
            public const string ValidationErrPreReconciled = "ValidationErrPreReconciled";
            
            public const string ValidationErrPropRequired = "ValidationErrPropRequired";
            
            public const string ValidationErrRequired = "ValidationErrRequired";
            
            public const string ValidationErrRuleMustContainOneFlowCode = "ValidationErrRuleMustContainOneFlowCode";

            public const string ValidationErrRuleWithCurrentChartExists = "ValidationErrRuleWithCurrentChartExists";
            
            public const string ValidationErrSameCntrpCompany = "ValidationErrSameCntrpCompany";
            
            public const string ValidationErrSelectAtLeastOneEntity = "ValidationErrSelectAtLeastOneEntity";
            
            public const string ValidationErrSelectedAccountsMustHaveTheSameCurrency = "ValidationErrSelectedAccountsMustHaveTheSameCurrency";
            
            public const string ValidationErrSomeReconciled = "ValidationErrSomeReconciled";
            
            public const string ValidationErrSomeReconciledOrCanceled = "ValidationErrSomeReconciledOrCanceled";
            
            public const string ValidationErrStatementOfOneType = "ValidationErrStatementOfOneType";
            
            public const string ValidationErrSumOfPercMustBe100 = "ValidationErrSumOfPercMustBe100";

            public const string ValidationErrSuperior = "ValidationErrSuperior";
            
            public const string ValidationErrToCmpEmpty = "ValidationErrToCmpEmpty";
            
            public const string ValidationErrTrnTypeMirrorRequired = "ValidationErrTrnTypeMirrorRequired";
            
            public const string ValidationErrUpdateIsPredefined = "ValidationErrUpdateIsPredefined";
            
            public const string ValidationErrUpdateReconciledSt = "ValidationErrUpdateReconciledSt";
            
            public const string ValidationErrWrongRelatedCmp = "ValidationErrWrongRelatedCmp";
            
            public const string ValidationErrZBAAccountsMustBelongToAccountSelection = "ValidationErrZBAAccountsMustBelongToAccountSelection";
            
            public const string ValidationForecastHasSource = "ValidationForecastHasSource";
            
            public const string ValidationLimit = "ValidationLimit";

            public const string ValidationMultiAccWithMoreThanOneFlow = "ValidationMultiAccWithMoreThanOneFlow";

            public const string Value = "Value";
            
            public const string ValueAddedTaxPayment = "ValueAddedTaxPayment";
            
            public const string ValueDate = "ValueDate";
            
            public const string ValueDateDiscrepancyClaimText = "ValueDateDiscrepancyClaimText";
            
            public const string ValueDateDiscrepancyFirstPhrase = "ValueDateDiscrepancyFirstPhrase";
            
            public const string ValueDateDiscrepancyNoData = "ValueDateDiscrepancyNoData";
            
            public const string ValueDateIsManadatoryForInitialBalRec = "ValueDateIsManadatoryForInitialBalRec";
            
            public const string ViewType = "ViewType";
            
            public const string ViewTypeBalance = "ViewTypeBalance";
            
            public const string ViewTypeClassic = "ViewTypeClassic";
            
            public const string ViewTypeDayPosition = "ViewTypeDayPosition";
            
            public const string VirtualRoute = "VirtualRoute";
            
            public const string VoucherNB = "VoucherNB";
            
            public const string Warnings = "Warnings";
            
            public const string Week = "Week";
            
            public const string Weekday = "Weekday";
            
            public const string Withholding = "Withholding";
            
            public const string WrnPropertyOfEntityIsNotFinished = "WrnPropertyOfEntityIsNotFinished";
            
            public const string xx = "xx";
            
            public const string Year = "Year";
            
            public const string ZbaSettings = "ZbaSettings";
        }
    }
}
