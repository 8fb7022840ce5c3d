namespace BRADEREX.GeneralSetup.Web
{
    using MiroLin.BL.Localization;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Resources;

    [GeneratedCode("ResXResourceManager", "1.0.0.0"), DebuggerNonUserCode]
    public class SR
    {
        internal SR()
        {
        }

        public static string AccountMainIban
        {
            get
            {
                return Keys_SR.GetString("AccountMainIban");
            }
        }

        public static string Accounts
        {
            get
            {
                return Keys_SR.GetString("Accounts");
            }
        }

        public static string Actions
        {
            get
            {
                return Keys_SR.GetString("Actions");
            }
        }

        public static string AdditionalInfo
        {
            get
            {
                return Keys_SR.GetString("AdditionalInfo");
            }
        }

        public static string Addresses
        {
            get
            {
                return Keys_SR.GetString("Addresses");
            }
        }

        public static string AnyRuleDayOfWeek
        {
            get
            {
                return Keys_SR.GetString("AnyRuleDayOfWeek");
            }
        }

        public static string ApprovalRight
        {
            get
            {
                return Keys_SR.GetString("ApprovalRight");
            }
        }

        public static string ApprovalStatus
        {
            get
            {
                return Keys_SR.GetString("ApprovalStatus");
            }
        }

        public static string ApprovalStatusName
        {
            get
            {
                return Keys_SR.GetString("ApprovalStatusName");
            }
        }

        public static string ApprovalStepOrder
        {
            get
            {
                return Keys_SR.GetString("ApprovalStepOrder");
            }
        }

        public static string ApprovalStepsRights
        {
            get
            {
                return Keys_SR.GetString("ApprovalStepsRights");
            }
        }

        public static string AreaName
        {
            get
            {
                return Keys_SR.GetString("AreaName");
            }
        }

        public static string AskChartView
        {
            get
            {
                return Keys_SR.GetString("AskChartView");
            }
        }

        public static string AttachmentRole
        {
            get
            {
                return Keys_SR.GetString("AttachmentRole");
            }
        }

        public static string AttachmentType
        {
            get
            {
                return Keys_SR.GetString("AttachmentType");
            }
        }

        public static string Banks
        {
            get
            {
                return Keys_SR.GetString("Banks");
            }
        }

        public static string BatchEdit
        {
            get
            {
                return Keys_SR.GetString("BatchEdit");
            }
        }

        public static string BnkFileStatementEntry
        {
            get
            {
                return Keys_SR.GetString("BnkFileStatementEntry");
            }
        }

        public static string BranchInfo
        {
            get
            {
                return Keys_SR.GetString("BranchInfo");
            }
        }

        public static string Calendar
        {
            get
            {
                return Keys_SR.GetString("Calendar");
            }
        }

        public static string CalendarRules
        {
            get
            {
                return Keys_SR.GetString("CalendarRules");
            }
        }

        public static string CalendarsView
        {
            get
            {
                return Keys_SR.GetString("CalendarsView");
            }
        }

        public static string CanBeDelegatedBy
        {
            get
            {
                return Keys_SR.GetString("CanBeDelegatedBy");
            }
        }

        public static string CancelChangesButton
        {
            get
            {
                return Keys_SR.GetString("CancelChangesButton");
            }
        }

        public static string CanDelegateTo
        {
            get
            {
                return Keys_SR.GetString("CanDelegateTo");
            }
        }

        public static string Capital
        {
            get
            {
                return Keys_SR.GetString("Capital");
            }
        }

        public static string CapitalDescription
        {
            get
            {
                return Keys_SR.GetString("CapitalDescription");
            }
        }

        public static string CapitalRequirements
        {
            get
            {
                return Keys_SR.GetString("CapitalRequirements");
            }
        }

        public static string Cash
        {
            get
            {
                return Keys_SR.GetString("Cash");
            }
        }

        public static string CHAR_MASK
        {
            get
            {
                return Keys_SR.GetString("CHAR_MASK");
            }
        }

        public static string Charges
        {
            get
            {
                return Keys_SR.GetString("Charges");
            }
        }

        public static string Code
        {
            get
            {
                return Keys_SR.GetString("Code");
            }
        }

        public static string ColorDays
        {
            get
            {
                return Keys_SR.GetString("ColorDays");
            }
        }

        public static string Combination
        {
            get
            {
                return Keys_SR.GetString("Combination");
            }
        }

        public static string Companies
        {
            get
            {
                return Keys_SR.GetString("Companies");
            }
        }

        public static string CompanyCode
        {
            get
            {
                return Keys_SR.GetString("CompanyCode");
            }
        }

        public static string CompanyCodeDescription
        {
            get
            {
                return Keys_SR.GetString("CompanyCodeDescription");
            }
        }

        public static string CompanyCodeRequirements
        {
            get
            {
                return Keys_SR.GetString("CompanyCodeRequirements");
            }
        }

        public static string CompanyDescription
        {
            get
            {
                return Keys_SR.GetString("CompanyDescription");
            }
        }

        public static string CompanyDescriptionDescription
        {
            get
            {
                return Keys_SR.GetString("CompanyDescriptionDescription");
            }
        }

        public static string CompanyDescriptionPage
        {
            get
            {
                return Keys_SR.GetString("CompanyDescriptionPage");
            }
        }

        public static string CompanyDescriptionRequirements
        {
            get
            {
                return Keys_SR.GetString("CompanyDescriptionRequirements");
            }
        }

        public static string CompanyNotes
        {
            get
            {
                return Keys_SR.GetString("CompanyNotes");
            }
        }

        public static string CompanyNotesDescription
        {
            get
            {
                return Keys_SR.GetString("CompanyNotesDescription");
            }
        }

        public static string CompanyNotesPage
        {
            get
            {
                return Keys_SR.GetString("CompanyNotesPage");
            }
        }

        public static string CompanyNotesRequirements
        {
            get
            {
                return Keys_SR.GetString("CompanyNotesRequirements");
            }
        }

        public static string ConditionTab
        {
            get
            {
                return Keys_SR.GetString("ConditionTab");
            }
        }

        public static string ContactData
        {
            get
            {
                return Keys_SR.GetString("ContactData");
            }
        }

        public static string ContactDetail
        {
            get
            {
                return Keys_SR.GetString("ContactDetail");
            }
        }

        public static string ContactInfo
        {
            get
            {
                return Keys_SR.GetString("ContactInfo");
            }
        }

        public static string ContactName
        {
            get
            {
                return Keys_SR.GetString("ContactName");
            }
        }

        public static string ContactPerson
        {
            get
            {
                return Keys_SR.GetString("ContactPerson");
            }
        }

        public static string Core
        {
            get
            {
                return Keys_SR.GetString("Core");
            }
        }

        public static string Costs
        {
            get
            {
                return Keys_SR.GetString("Costs");
            }
        }

        public static string Creditor
        {
            get
            {
                return Keys_SR.GetString("Creditor");
            }
        }

        public static string Currency
        {
            get
            {
                return Keys_SR.GetString("Currency");
            }
        }

        public static string DateFormat
        {
            get
            {
                return Keys_SR.GetString("DateFormat");
            }
        }

        public static string DateInputExplanation
        {
            get
            {
                return Keys_SR.GetString("DateInputExplanation");
            }
        }

        public static string DateTitle
        {
            get
            {
                return Keys_SR.GetString("DateTitle");
            }
        }

        public static string Debtor
        {
            get
            {
                return Keys_SR.GetString("Debtor");
            }
        }

        public static string Delegatee
        {
            get
            {
                return Keys_SR.GetString("Delegatee");
            }
        }

        public static string Delegator
        {
            get
            {
                return Keys_SR.GetString("Delegator");
            }
        }

        public static string Description
        {
            get
            {
                return Keys_SR.GetString("Description");
            }
        }

        public static string Details
        {
            get
            {
                return Keys_SR.GetString("Details");
            }
        }

        public static string DirectionTitle
        {
            get
            {
                return Keys_SR.GetString("DirectionTitle");
            }
        }

        public static string DoYouWantToDeleteSelectedEntityApprovalRules
        {
            get
            {
                return Keys_SR.GetString("DoYouWantToDeleteSelectedEntityApprovalRules");
            }
        }

        public static string EmployeeData
        {
            get
            {
                return Keys_SR.GetString("EmployeeData");
            }
        }

        public static string EmployeeRelations
        {
            get
            {
                return Keys_SR.GetString("EmployeeRelations");
            }
        }

        public static string EndDate
        {
            get
            {
                return Keys_SR.GetString("EndDate");
            }
        }

        public static string EntityApprovalRule
        {
            get
            {
                return Keys_SR.GetString("EntityApprovalRule");
            }
        }

        public static string EntityIdentifier
        {
            get
            {
                return Keys_SR.GetString("EntityIdentifier");
            }
        }

        public static string EntriesAlreadyImported
        {
            get
            {
                return Keys_SR.GetString("EntriesAlreadyImported");
            }
        }

        public static string ExactValue
        {
            get
            {
                return Keys_SR.GetString("ExactValue");
            }
        }

        public static string ExportToPdfView
        {
            get
            {
                return Keys_SR.GetString("ExportToPdfView");
            }
        }

        public static string Extension
        {
            get
            {
                return Keys_SR.GetString("Extension");
            }
        }

        public static string File
        {
            get
            {
                return Keys_SR.GetString("File");
            }
        }

        public static string File1
        {
            get
            {
                return Keys_SR.GetString("File1");
            }
        }

        public static string File2
        {
            get
            {
                return Keys_SR.GetString("File2");
            }
        }

        public static string FileNotAuthorized
        {
            get
            {
                return Keys_SR.GetString("FileNotAuthorized");
            }
        }

        public static string FileNotFound
        {
            get
            {
                return Keys_SR.GetString("FileNotFound");
            }
        }

        public static string FormulaDescription
        {
            get
            {
                return Keys_SR.GetString("FormulaDescription");
            }
        }

        public static string General
        {
            get
            {
                return Keys_SR.GetString("General");
            }
        }

        public static string GeneralInfo
        {
            get
            {
                return Keys_SR.GetString("GeneralInfo");
            }
        }

        public static string GeneralLedger
        {
            get
            {
                return Keys_SR.GetString("GeneralLedger");
            }
        }

        public static string GlFileStatementEntry
        {
            get
            {
                return Keys_SR.GetString("GlFileStatementEntry");
            }
        }

        public static string GroupedByQp
        {
            get
            {
                return Keys_SR.GetString("GroupedByQp");
            }
        }

        public static string ibanControl_CaptionAutofix
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionAutofix");
            }
        }

        public static string ibanControl_CaptionInvalidBBAN
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionInvalidBBAN");
            }
        }

        public static string ibanControl_CaptionInvalidCheck
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionInvalidCheck");
            }
        }

        public static string ibanControl_CaptionInvalidFreeForm
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionInvalidFreeForm");
            }
        }

        public static string ibanControl_CaptionInvalidIBAN
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionInvalidIBAN");
            }
        }

        public static string ibanControl_CaptionInvalidNationalCheck
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionInvalidNationalCheck");
            }
        }

        public static string ibanControl_CaptionNoFormatSelected
        {
            get
            {
                return Keys_SR.GetString("ibanControl_CaptionNoFormatSelected");
            }
        }

        public static string ibanControl_Mask_Alpha
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Alpha");
            }
        }

        public static string ibanControl_Mask_Betta
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Betta");
            }
        }

        public static string ibanControl_Mask_Gamma
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Gamma");
            }
        }

        public static string ibanControl_Mask_Lambda
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Lambda");
            }
        }

        public static string ibanControl_Mask_Mu
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Mu");
            }
        }

        public static string ibanControl_Mask_Omega
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Omega");
            }
        }

        public static string ibanControl_Mask_Phi
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Phi");
            }
        }

        public static string ibanControl_Mask_Readonly
        {
            get
            {
                return Keys_SR.GetString("ibanControl_Mask_Readonly");
            }
        }

        public static string Identification
        {
            get
            {
                return Keys_SR.GetString("Identification");
            }
        }

        public static string Identifiers
        {
            get
            {
                return Keys_SR.GetString("Identifiers");
            }
        }

        public static string ImportCountries
        {
            get
            {
                return Keys_SR.GetString("ImportCountries");
            }
        }

        public static string ImportCurrencies
        {
            get
            {
                return Keys_SR.GetString("ImportCurrencies");
            }
        }

        public static string InstructedAmount
        {
            get
            {
                return Keys_SR.GetString("InstructedAmount");
            }
        }

        public static string IntercoInfo
        {
            get
            {
                return Keys_SR.GetString("IntercoInfo");
            }
        }

        public static string InterestAndTax
        {
            get
            {
                return Keys_SR.GetString("InterestAndTax");
            }
        }

        public static string InterestRates
        {
            get
            {
                return Keys_SR.GetString("InterestRates");
            }
        }

        public static string InterestRatesTab
        {
            get
            {
                return Keys_SR.GetString("InterestRatesTab");
            }
        }

        public static string IsActive
        {
            get
            {
                return Keys_SR.GetString("IsActive");
            }
        }

        public static string IsPredefined
        {
            get
            {
                return Keys_SR.GetString("IsPredefined");
            }
        }

        public static string Legend
        {
            get
            {
                return Keys_SR.GetString("Legend");
            }
        }

        public static string Lowercase
        {
            get
            {
                return Keys_SR.GetString("Lowercase");
            }
        }

        public static string Main
        {
            get
            {
                return Keys_SR.GetString("Main");
            }
        }

        public static string MainContact
        {
            get
            {
                return Keys_SR.GetString("MainContact");
            }
        }

        public static string Managers
        {
            get
            {
                return Keys_SR.GetString("Managers");
            }
        }

        public static string Miscellaneous
        {
            get
            {
                return Keys_SR.GetString("Miscellaneous");
            }
        }

        public static string Name
        {
            get
            {
                return Keys_SR.GetString("Name");
            }
        }

        public static string NetAddresses
        {
            get
            {
                return Keys_SR.GetString("NetAddresses");
            }
        }

        public static string NoModulesToPost
        {
            get
            {
                return Keys_SR.GetString("NoModulesToPost");
            }
        }

        public static string NotAllRejectsSelectedDueToHash
        {
            get
            {
                return Keys_SR.GetString("NotAllRejectsSelectedDueToHash");
            }
        }

        public static string NumberOfSteps
        {
            get
            {
                return Keys_SR.GetString("NumberOfSteps");
            }
        }

        public static string Numeric
        {
            get
            {
                return Keys_SR.GetString("Numeric");
            }
        }

        public static string Order
        {
            get
            {
                return Keys_SR.GetString("Order");
            }
        }

        public static string OverrideBC
        {
            get
            {
                return Keys_SR.GetString("OverrideBC");
            }
        }

        public static string PART_CODE
        {
            get
            {
                return Keys_SR.GetString("PART_CODE");
            }
        }

        public static string PART_LENGTH
        {
            get
            {
                return Keys_SR.GetString("PART_LENGTH");
            }
        }

        public static string Person
        {
            get
            {
                return Keys_SR.GetString("Person");
            }
        }

        public static string Phones
        {
            get
            {
                return Keys_SR.GetString("Phones");
            }
        }

        public static string Picture
        {
            get
            {
                return Keys_SR.GetString("Picture");
            }
        }

        public static string PossibleCodes
        {
            get
            {
                return Keys_SR.GetString("PossibleCodes");
            }
        }

        public static string PossibleMasks
        {
            get
            {
                return Keys_SR.GetString("PossibleMasks");
            }
        }

        public static string PostedSuccessfully
        {
            get
            {
                return Keys_SR.GetString("PostedSuccessfully");
            }
        }

        public static string PostFileEntries
        {
            get
            {
                return Keys_SR.GetString("PostFileEntries");
            }
        }

        public static string PostFileEntry
        {
            get
            {
                return Keys_SR.GetString("PostFileEntry");
            }
        }

        public static string PostFileStmt
        {
            get
            {
                return Keys_SR.GetString("PostFileStmt");
            }
        }

        public static string PostFileStmts
        {
            get
            {
                return Keys_SR.GetString("PostFileStmts");
            }
        }

        public static string Posting
        {
            get
            {
                return Keys_SR.GetString("Posting");
            }
        }

        public static string PostingFailed
        {
            get
            {
                return Keys_SR.GetString("PostingFailed");
            }
        }

        public static string PostTo
        {
            get
            {
                return Keys_SR.GetString("PostTo");
            }
        }

        public static string PredefinedCurrencies
        {
            get
            {
                return Keys_SR.GetString("PredefinedCurrencies");
            }
        }

        public static string QuotationPlaceCodeTitle
        {
            get
            {
                return Keys_SR.GetString("QuotationPlaceCodeTitle");
            }
        }

        public static string RateTitle
        {
            get
            {
                return Keys_SR.GetString("RateTitle");
            }
        }

        public static string ReasonsCount
        {
            get
            {
                return Keys_SR.GetString("ReasonsCount");
            }
        }

        public static string Receiver
        {
            get
            {
                return Keys_SR.GetString("Receiver");
            }
        }

        public static string Reconciliation
        {
            get
            {
                return Keys_SR.GetString("Reconciliation");
            }
        }

        public static string RejectStructure
        {
            get
            {
                return Keys_SR.GetString("RejectStructure");
            }
        }

        public static string RejectStructureHelp
        {
            get
            {
                return Keys_SR.GetString("RejectStructureHelp");
            }
        }

        public static string Relation
        {
            get
            {
                return Keys_SR.GetString("Relation");
            }
        }

        public static string RelationType
        {
            get
            {
                return Keys_SR.GetString("RelationType");
            }
        }

        public static string RollbackApprovalRight
        {
            get
            {
                return Keys_SR.GetString("RollbackApprovalRight");
            }
        }

        public static string RollbackValidators
        {
            get
            {
                return Keys_SR.GetString("RollbackValidators");
            }
        }

        public static string RulesPriority
        {
            get
            {
                return Keys_SR.GetString("RulesPriority");
            }
        }

        public static string SaveChangesButton
        {
            get
            {
                return Keys_SR.GetString("SaveChangesButton");
            }
        }

        public static string SelectDirection
        {
            get
            {
                return Keys_SR.GetString("SelectDirection");
            }
        }

        public static string Sender
        {
            get
            {
                return Keys_SR.GetString("Sender");
            }
        }

        public static string StartDate
        {
            get
            {
                return Keys_SR.GetString("StartDate");
            }
        }

        public static string StatusName
        {
            get
            {
                return Keys_SR.GetString("StatusName");
            }
        }

        public static string Steps
        {
            get
            {
                return Keys_SR.GetString("Steps");
            }
        }

        public static string StructureFields
        {
            get
            {
                return Keys_SR.GetString("StructureFields");
            }
        }

        public static string Subordinates
        {
            get
            {
                return Keys_SR.GetString("Subordinates");
            }
        }

        public static string TestCurrencies
        {
            get
            {
                return Keys_SR.GetString("TestCurrencies");
            }
        }

        public static string ThereAreNoEntriesToPost
        {
            get
            {
                return Keys_SR.GetString("ThereAreNoEntriesToPost");
            }
        }

        public static string Tip_AddressFlag
        {
            get
            {
                return Keys_SR.GetString("Tip_AddressFlag");
            }
        }

        public static string Tip_AddressFlagDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_AddressFlagDescription");
            }
        }

        public static string Tip_AddressTypeDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_AddressTypeDescription");
            }
        }

        public static string Tip_CapitalDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_CapitalDescription");
            }
        }

        public static string Tip_Code
        {
            get
            {
                return Keys_SR.GetString("Tip_Code");
            }
        }

        public static string Tip_CodeDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_CodeDescription");
            }
        }

        public static string Tip_CountryDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_CountryDescription");
            }
        }

        public static string Tip_Description
        {
            get
            {
                return Keys_SR.GetString("Tip_Description");
            }
        }

        public static string Tip_DescriptionDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_DescriptionDescription");
            }
        }

        public static string Tip_Notes
        {
            get
            {
                return Keys_SR.GetString("Tip_Notes");
            }
        }

        public static string Tip_NotesDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_NotesDescription");
            }
        }

        public static string Tip_RuleMandatory
        {
            get
            {
                return Keys_SR.GetString("Tip_RuleMandatory");
            }
        }

        public static string Tip_RuleMandatoryForNew
        {
            get
            {
                return Keys_SR.GetString("Tip_RuleMandatoryForNew");
            }
        }

        public static string Tip_RuleNone
        {
            get
            {
                return Keys_SR.GetString("Tip_RuleNone");
            }
        }

        public static string Tip_RuleOptional
        {
            get
            {
                return Keys_SR.GetString("Tip_RuleOptional");
            }
        }

        public static string Tip_RuleSelectFromAvailableValues
        {
            get
            {
                return Keys_SR.GetString("Tip_RuleSelectFromAvailableValues");
            }
        }

        public static string Tip_ZipDescription
        {
            get
            {
                return Keys_SR.GetString("Tip_ZipDescription");
            }
        }

        public static string TipOne
        {
            get
            {
                return Keys_SR.GetString("TipOne");
            }
        }

        public static string Tips
        {
            get
            {
                return Keys_SR.GetString("Tips");
            }
        }

        public static string TodayImpBankEntries
        {
            get
            {
                return Keys_SR.GetString("TodayImpBankEntries");
            }
        }

        public static string TodayStatements
        {
            get
            {
                return Keys_SR.GetString("TodayStatements");
            }
        }

        public static string TodayStatementsByCompany
        {
            get
            {
                return Keys_SR.GetString("TodayStatementsByCompany");
            }
        }

        public static string Transaction
        {
            get
            {
                return Keys_SR.GetString("Transaction");
            }
        }

        public static string UndoPosting
        {
            get
            {
                return Keys_SR.GetString("UndoPosting");
            }
        }

        public static string UndoPostingFailed
        {
            get
            {
                return Keys_SR.GetString("UndoPostingFailed");
            }
        }

        public static string UndoPostingTo
        {
            get
            {
                return Keys_SR.GetString("UndoPostingTo");
            }
        }

        public static string UndoStatementsPostingDialog
        {
            get
            {
                return Keys_SR.GetString("UndoStatementsPostingDialog");
            }
        }

        public static string Uppercase
        {
            get
            {
                return Keys_SR.GetString("Uppercase");
            }
        }

        public static string Validators
        {
            get
            {
                return Keys_SR.GetString("Validators");
            }
        }

        [GeneratedCode("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR
        {
            public const string AccountMainIban = "AccountMainIban";
            public const string Accounts = "Accounts";
            public const string Actions = "Actions";
            public const string AdditionalInfo = "AdditionalInfo";
            public const string Addresses = "Addresses";
            public const string AnyRuleDayOfWeek = "AnyRuleDayOfWeek";
            public const string ApprovalRight = "ApprovalRight";
            public const string ApprovalStatus = "ApprovalStatus";
            public const string ApprovalStatusName = "ApprovalStatusName";
            public const string ApprovalStepOrder = "ApprovalStepOrder";
            public const string ApprovalStepsRights = "ApprovalStepsRights";
            public const string AreaName = "AreaName";
            public const string AskChartView = "AskChartView";
            public const string AttachmentRole = "AttachmentRole";
            public const string AttachmentType = "AttachmentType";
            public const string Banks = "Banks";
            public const string BatchEdit = "BatchEdit";
            public const string BnkFileStatementEntry = "BnkFileStatementEntry";
            public const string BranchInfo = "BranchInfo";
            public const string Calendar = "Calendar";
            public const string CalendarRules = "CalendarRules";
            public const string CalendarsView = "CalendarsView";
            public const string CanBeDelegatedBy = "CanBeDelegatedBy";
            public const string CancelChangesButton = "CancelChangesButton";
            public const string CanDelegateTo = "CanDelegateTo";
            public const string Capital = "Capital";
            public const string CapitalDescription = "CapitalDescription";
            public const string CapitalRequirements = "CapitalRequirements";
            public const string Cash = "Cash";
            public const string CHAR_MASK = "CHAR_MASK";
            public const string Charges = "Charges";
            public const string Code = "Code";
            public const string ColorDays = "ColorDays";
            public const string Combination = "Combination";
            public const string Companies = "Companies";
            public const string CompanyCode = "CompanyCode";
            public const string CompanyCodeDescription = "CompanyCodeDescription";
            public const string CompanyCodeRequirements = "CompanyCodeRequirements";
            public const string CompanyDescription = "CompanyDescription";
            public const string CompanyDescriptionDescription = "CompanyDescriptionDescription";
            public const string CompanyDescriptionPage = "CompanyDescriptionPage";
            public const string CompanyDescriptionRequirements = "CompanyDescriptionRequirements";
            public const string CompanyNotes = "CompanyNotes";
            public const string CompanyNotesDescription = "CompanyNotesDescription";
            public const string CompanyNotesPage = "CompanyNotesPage";
            public const string CompanyNotesRequirements = "CompanyNotesRequirements";
            public const string ConditionTab = "ConditionTab";
            public const string ContactData = "ContactData";
            public const string ContactDetail = "ContactDetail";
            public const string ContactInfo = "ContactInfo";
            public const string ContactName = "ContactName";
            public const string ContactPerson = "ContactPerson";
            public const string Core = "Core";
            public const string Costs = "Costs";
            public const string Creditor = "Creditor";
            public const string Currency = "Currency";
            public const string DateFormat = "DateFormat";
            public const string DateInputExplanation = "DateInputExplanation";
            public const string DateTitle = "DateTitle";
            public const string Debtor = "Debtor";
            public const string Delegatee = "Delegatee";
            public const string Delegator = "Delegator";
            public const string Description = "Description";
            public const string Details = "Details";
            public const string DirectionTitle = "DirectionTitle";
            public const string DoYouWantToDeleteSelectedEntityApprovalRules = "DoYouWantToDeleteSelectedEntityApprovalRules";
            public const string EmployeeData = "EmployeeData";
            public const string EmployeeRelations = "EmployeeRelations";
            public const string EndDate = "EndDate";
            public const string EntityApprovalRule = "EntityApprovalRule";
            public const string EntityIdentifier = "EntityIdentifier";
            public const string EntriesAlreadyImported = "EntriesAlreadyImported";
            public const string ExactValue = "ExactValue";
            public const string ExportToPdfView = "ExportToPdfView";
            public const string Extension = "Extension";
            public const string File = "File";
            public const string File1 = "File1";
            public const string File2 = "File2";
            public const string FileNotAuthorized = "FileNotAuthorized";
            public const string FileNotFound = "FileNotFound";
            public const string FormulaDescription = "FormulaDescription";
            public const string General = "General";
            public const string GeneralInfo = "GeneralInfo";
            public const string GeneralLedger = "GeneralLedger";
            public const string GlFileStatementEntry = "GlFileStatementEntry";
            public const string GroupedByQp = "GroupedByQp";
            public const string ibanControl_CaptionAutofix = "ibanControl_CaptionAutofix";
            public const string ibanControl_CaptionInvalidBBAN = "ibanControl_CaptionInvalidBBAN";
            public const string ibanControl_CaptionInvalidCheck = "ibanControl_CaptionInvalidCheck";
            public const string ibanControl_CaptionInvalidFreeForm = "ibanControl_CaptionInvalidFreeForm";
            public const string ibanControl_CaptionInvalidIBAN = "ibanControl_CaptionInvalidIBAN";
            public const string ibanControl_CaptionInvalidNationalCheck = "ibanControl_CaptionInvalidNationalCheck";
            public const string ibanControl_CaptionNoFormatSelected = "ibanControl_CaptionNoFormatSelected";
            public const string ibanControl_Mask_Alpha = "ibanControl_Mask_Alpha";
            public const string ibanControl_Mask_Betta = "ibanControl_Mask_Betta";
            public const string ibanControl_Mask_Gamma = "ibanControl_Mask_Gamma";
            public const string ibanControl_Mask_Lambda = "ibanControl_Mask_Lambda";
            public const string ibanControl_Mask_Mu = "ibanControl_Mask_Mu";
            public const string ibanControl_Mask_Omega = "ibanControl_Mask_Omega";
            public const string ibanControl_Mask_Phi = "ibanControl_Mask_Phi";
            public const string ibanControl_Mask_Readonly = "ibanControl_Mask_Readonly";
            public const string Identification = "Identification";
            public const string Identifiers = "Identifiers";
            public const string ImportCountries = "ImportCountries";
            public const string ImportCurrencies = "ImportCurrencies";
            public const string InstructedAmount = "InstructedAmount";
            public const string IntercoInfo = "IntercoInfo";
            public const string InterestAndTax = "InterestAndTax";
            public const string InterestRates = "InterestRates";
            public const string InterestRatesTab = "InterestRatesTab";
            public const string IsActive = "IsActive";
            public const string IsPredefined = "IsPredefined";
            public const string Legend = "Legend";
            public const string Lowercase = "Lowercase";
            public const string Main = "Main";
            public const string MainContact = "MainContact";
            public const string Managers = "Managers";
            public const string Miscellaneous = "Miscellaneous";
            public const string Name = "Name";
            public const string NetAddresses = "NetAddresses";
            public const string NoModulesToPost = "NoModulesToPost";
            public const string NotAllRejectsSelectedDueToHash = "NotAllRejectsSelectedDueToHash";
            public const string NumberOfSteps = "NumberOfSteps";
            public const string Numeric = "Numeric";
            public const string Order = "Order";
            public const string OverrideBC = "OverrideBC";
            public const string PART_CODE = "PART_CODE";
            public const string PART_LENGTH = "PART_LENGTH";
            public const string Person = "Person";
            public const string Phones = "Phones";
            public const string Picture = "Picture";
            public const string PossibleCodes = "PossibleCodes";
            public const string PossibleMasks = "PossibleMasks";
            public const string PostedSuccessfully = "PostedSuccessfully";
            public const string PostFileEntries = "PostFileEntries";
            public const string PostFileEntry = "PostFileEntry";
            public const string PostFileStmt = "PostFileStmt";
            public const string PostFileStmts = "PostFileStmts";
            public const string Posting = "Posting";
            public const string PostingFailed = "PostingFailed";
            public const string PostTo = "PostTo";
            public const string PredefinedCurrencies = "PredefinedCurrencies";
            public const string QuotationPlaceCodeTitle = "QuotationPlaceCodeTitle";
            public const string RateTitle = "RateTitle";
            public const string ReasonsCount = "ReasonsCount";
            public const string Receiver = "Receiver";
            public const string Reconciliation = "Reconciliation";
            public const string RejectStructure = "RejectStructure";
            public const string RejectStructureHelp = "RejectStructureHelp";
            public const string Relation = "Relation";
            public const string RelationType = "RelationType";
            public const string RollbackApprovalRight = "RollbackApprovalRight";
            public const string RollbackValidators = "RollbackValidators";
            public const string RulesPriority = "RulesPriority";
            public const string SaveChangesButton = "SaveChangesButton";
            public const string SelectDirection = "SelectDirection";
            public const string Sender = "Sender";
            public const string StartDate = "StartDate";
            public const string StatusName = "StatusName";
            public const string Steps = "Steps";
            public const string StructureFields = "StructureFields";
            public const string Subordinates = "Subordinates";
            public const string TestCurrencies = "TestCurrencies";
            public const string ThereAreNoEntriesToPost = "ThereAreNoEntriesToPost";
            public const string Tip_AddressFlag = "Tip_AddressFlag";
            public const string Tip_AddressFlagDescription = "Tip_AddressFlagDescription";
            public const string Tip_AddressTypeDescription = "Tip_AddressTypeDescription";
            public const string Tip_CapitalDescription = "Tip_CapitalDescription";
            public const string Tip_Code = "Tip_Code";
            public const string Tip_CodeDescription = "Tip_CodeDescription";
            public const string Tip_CountryDescription = "Tip_CountryDescription";
            public const string Tip_Description = "Tip_Description";
            public const string Tip_DescriptionDescription = "Tip_DescriptionDescription";
            public const string Tip_Notes = "Tip_Notes";
            public const string Tip_NotesDescription = "Tip_NotesDescription";
            public const string Tip_RuleMandatory = "Tip_RuleMandatory";
            public const string Tip_RuleMandatoryForNew = "Tip_RuleMandatoryForNew";
            public const string Tip_RuleNone = "Tip_RuleNone";
            public const string Tip_RuleOptional = "Tip_RuleOptional";
            public const string Tip_RuleSelectFromAvailableValues = "Tip_RuleSelectFromAvailableValues";
            public const string Tip_ZipDescription = "Tip_ZipDescription";
            public const string TipOne = "TipOne";
            public const string Tips = "Tips";
            public const string TodayImpBankEntries = "TodayImpBankEntries";
            public const string TodayStatements = "TodayStatements";
            public const string TodayStatementsByCompany = "TodayStatementsByCompany";
            public const string Transaction = "Transaction";
            public const string UndoPosting = "UndoPosting";
            public const string UndoPostingFailed = "UndoPostingFailed";
            public const string UndoPostingTo = "UndoPostingTo";
            public const string UndoStatementsPostingDialog = "UndoStatementsPostingDialog";
            public const string Uppercase = "Uppercase";
            public const string Validators = "Validators";

            public static string GetString(string key)
            {
                if (LocalizationHelper.DisplayLocalizationConst() == 0)
                {
                    return resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo);
                }
                return ("l:" + key);
            }

            public static string GetString(string key, object[] args)
            {
                if (LocalizationHelper.DisplayLocalizationConst() != 0)
                {
                    return ("l:" + key);
                }
                return string.Format(resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo), args);
            }

            public static ResourceManager resourceManager = new ResourceManager("BRADEREX.GeneralSetup.Web.SR.srt", typeof(SR).Assembly);
        }
    }
}
