namespace BRADEREX.AccAuthorization.BL {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SR {
        
        #region Class
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR {
            public const global::System.String AaLevels = "AaLevels";
            public const global::System.String ValidationResultLockedByXEye = "ValidationResultLockedByXEye";
            public const global::System.String AccAll = "AccAll";
            public const global::System.String AccAuth = "AccAuth";
            public const global::System.String AccAuthApprovalState = "AccAuthApprovalState";
            public const global::System.String AccAuthLetter = "AccAuthLetter";
            public const global::System.String AccAuthLetterArchived = "AccAuthLetterArchived";
            public const global::System.String AccAuthLetterConnotCreateForCmpWoBRADEREX =
                "AccAuthLetterConnotCreateForCmpWoBRADEREX";
            public const global::System.String AccAuthLetterDraft = "AccAuthLetterDraft";
            public const global::System.String AccAuthLetterFileStore = "AccAuthLetterFileStore";
            public const global::System.String AccAuthLetterLapsed = "AccAuthLetterLapsed";
            public const global::System.String AccAuthLetterSent = "AccAuthLetterSent";
            public const global::System.String AccAuthLetterUserTemplate = "AccAuthLetterUserTemplate";
            public const global::System.String AccAuthTrackedValues = "AccAuthTrackedValues";
            public const global::System.String Account2Auth = "Account2Auth";
            public const global::System.String AccountOperationSubType = "AccountOperationSubType";
            public const global::System.String AccountOperationType = "AccountOperationType";
            public const global::System.String Accounts = "Accounts";
            public const global::System.String AccountsForMultipleRequired = "AccountsForMultipleRequired";
            public const global::System.String AccSeparate = "AccSeparate";
            public const global::System.String AddCancelledInfo = "AddCancelledInfo";
            public const global::System.String All = "All";
            public const global::System.String AllowLettersOnlyForValidatedAuth =
                "AllowLettersOnlyForValidatedAuth";
            public const global::System.String Amount = "Amount";
            public const global::System.String AmountAndCurrencyForPeriod = "AmountAndCurrencyForPeriod";
            public const global::System.String AndWhichWillHaveTheAuthorityForFollowingAccountsPhrase =
                "AndWhichWillHaveTheAuthorityForFollowingAccountsPhrase";
            public const global::System.String AndWhichWillHaveTheAuthorityToAccomplishOperationsPhrase =
                "AndWhichWillHaveTheAuthorityToAccomplishOperationsPhrase";
            public const global::System.String Archived = "Archived";
            public const global::System.String Authorisations = "Authorisations";
            public const global::System.String AuthorizationForPhrase = "AuthorizationForPhrase";
            public const global::System.String AuthorizedOperationsForPeriodFromPhrase =
                "AuthorizedOperationsForPeriodFromPhrase";
            public const global::System.String AuthorizedOperationsPhrase = "AuthorizedOperationsPhrase";
            public const global::System.String BankCorrespondenceFileStore = "BankCorrespondenceFileStore";
            public const global::System.String BankCorrespondenceHistory = "BankCorrespondenceHistory";
            public const global::System.String BankDelegation = "BankDelegation";
            public const global::System.String BankDelegationForPhrase = "BankDelegationForPhrase";
            public const global::System.String BatchCreationTemplate = "BatchCreationTemplate";
            public const global::System.String BCHAccount = "BCHAccount";
            public const global::System.String BodyPhrase1 = "BodyPhrase1";
            public const global::System.String BodyPhrase2 = "BodyPhrase2";
            public const global::System.String BodyPhrase3 = "BodyPhrase3";
            public const global::System.String BodyPhrase4 = "BodyPhrase4";
            public const global::System.String Branch = "Branch";
            public const global::System.String Branches = "Branches";
            public const global::System.String BranchesFromSameBankRequired =
                "BranchesFromSameBankRequired";
            public const global::System.String BSDCodePhrase = "BSDCodePhrase";
            public const global::System.String BsdReport = "BsdReport";
            public const global::System.String BsdReportFileStore = "BsdReportFileStore";
            public const global::System.String CancelDelegation = "CancelDelegation";
            public const global::System.String Cancelled = "Cancelled";
            public const global::System.String CanDeleteLetter = "CanDeleteLetter";
            public const global::System.String CannotCreateDelegationForNotActiveAcc =
                "CannotCreateDelegationForNotActiveAcc";
            public const global::System.String CannotCreateDelegationTemplateForNotActiveAcc =
                "CannotCreateDelegationTemplateForNotActiveAcc";
            public const global::System.String CannotEditCancelled = "CannotEditCancelled";
            public const global::System.String CannotEditDelegationWithLetters =
                "CannotEditDelegationWithLetters";
            public const global::System.String ChildEntity = "ChildEntity";
            public const global::System.String Closed = "Closed";
            public const global::System.String CncAuthorisations = "CncAuthorisations";
            public const global::System.String Comment = "Comment";
            public const global::System.String Companies = "Companies";
            public const global::System.String Company = "Company";
            public const global::System.String Company2Auth = "Company2Auth";
            public const global::System.String CompanyLogo = "CompanyLogo";
            public const global::System.String CompId = "CompId";
            public const global::System.String ConfirmedByBank = "ConfirmedByBank";
            public const global::System.String Contact = "Contact";
            public const global::System.String Correspondence = "Correspondence";
            public const global::System.String CorrespondenceType = "CorrespondenceType";
            public const global::System.String CreationDate = "CreationDate";
            public const global::System.String CreationUser = "CreationUser";
            public const global::System.String CurrencyRequiredForAmount = "CurrencyRequiredForAmount";
            public const global::System.String Date = "Date";
            public const global::System.String DearPhrase = "DearPhrase";
            public const global::System.String DefaultTemplate = "DefaultTemplate";
            public const global::System.String Delegatee = "Delegatee";
            public const global::System.String DelegateeGroups = "DelegateeGroups";
            public const global::System.String DelegationExists = "DelegationExists";
            public const global::System.String DelegationIntersection = "DelegationIntersection";
            public const global::System.String Delegator = "Delegator";
            public const global::System.String Delegators = "Delegators";
            public const global::System.String DeleteDraftLetters = "DeleteDraftLetters";
            public const global::System.String DeleteObsoleteRequests = "DeleteObsoleteRequests";
            public const global::System.String DependantBranches = "DependantBranches";
            public const global::System.String DescForLetters = "DescForLetters";
            public const global::System.String DetailCncTemplateContent = "DetailCncTemplateContent";
            public const global::System.String DetailGroupingFields = "DetailGroupingFields";
            public const global::System.String DetailTemplateContent = "DetailTemplateContent";
            public const global::System.String Document = "Document";
            public const global::System.String Done = "Done";
            public const global::System.String Double = "Double";
            public const global::System.String Draft = "Draft";
            public const global::System.String Employee2Auth = "Employee2Auth";
            public const global::System.String EmployeeGroup = "EmployeeGroup";
            public const global::System.String EndDate = "EndDate";
            public const global::System.String Exception_CannotGetReportTemplate =
                "Exception_CannotGetReportTemplate";
            public const global::System.String Fields = "Fields";
            public const global::System.String File_Description = "File_Description";
            public const global::System.String File_Name = "File_Name";
            public const global::System.String File_Size = "File_Size";
            public const global::System.String Files = "Files";
            public const global::System.String FooterTemplateContent = "FooterTemplateContent";
            public const global::System.String ForPeriodFromPhrase = "ForPeriodFromPhrase";
            public const global::System.String ForTheFollowingAccountsPhrase =
                "ForTheFollowingAccountsPhrase";
            public const global::System.String FR_Archive = "FR_Archive";
            public const global::System.String FR_Confirm = "FR_Confirm";
            public const global::System.String FR_MakeLapsed = "FR_MakeLapsed";
            public const global::System.String FR_RegenerateByRule = "FR_RegenerateByRule";
            public const global::System.String FR_Send = "FR_Send";
            public const global::System.String General = "General";
            public const global::System.String GeneralInfoTemplateContent = "GeneralInfoTemplateContent";
            public const global::System.String GroupAll = "GroupAll";
            public const global::System.String GroupFields = "GroupFields";
            public const global::System.String GroupSeparate = "GroupSeparate";
            public const global::System.String HeaderTemplateContent = "HeaderTemplateContent";
            public const global::System.String Id = "Id";
            public const global::System.String Inconsistent = "Inconsistent";
            public const global::System.String InformBank = "InformBank";
            public const global::System.String InvalidAttachmentType = "InvalidAttachmentType";
            public const global::System.String Letter_Appt = "Letter_Appt";
            public const global::System.String Letter_DefaultDescr = "Letter_DefaultDescr";
            public const global::System.String Letter_ShowDefaultLetter = "Letter_ShowDefaultLetter";
            public const global::System.String Letter_ToBranch = "Letter_ToBranch";
            public const global::System.String LetterCategory = "LetterCategory";
            public const global::System.String LetterPackCode = "LetterPackCode";
            public const global::System.String LetterRule = "LetterRule";
            public const global::System.String Letters = "Letters";
            public const global::System.String LetterTemplate = "LetterTemplate";
            public const global::System.String LimitMax = "LimitMax";
            public const global::System.String LimitMin = "LimitMin";
            public const global::System.String LimitRange = "LimitRange";
            public const global::System.String LimitWord = "LimitWord";
            public const global::System.String ListOfAccountsPhrase = "ListOfAccountsPhrase";
            public const global::System.String ListOfAuthorizedPersonsPhrase =
                "ListOfAuthorizedPersonsPhrase";
            public const global::System.String ListOfPersonsPhrase = "ListOfPersonsPhrase";
            public const global::System.String LtLevels = "LtLevels";
            public const global::System.String MainBranch = "MainBranch";
            public const global::System.String MainBranchRequired = "MainBranchRequired";
            public const global::System.String MainCompany = "MainCompany";
            public const global::System.String MainCompanyRequired = "MainCompanyRequired";
            public const global::System.String MainContact = "MainContact";
            public const global::System.String MainEntity = "MainEntity";
            public const global::System.String MaxAmount = "MaxAmount";
            public const global::System.String MaximumNotZero = "MaximumNotZero";
            public const global::System.String MaximumRequired = "MaximumRequired";
            public const global::System.String MinimumShouldBeLess = "MinimumShouldBeLess";
            public const global::System.String Module_Description = "Module_Description";
            public const global::System.String Module_Name = "Module_Name";
            public const global::System.String Multiple = "Multiple";
            public const global::System.String MultipleRejectResultMessage =
                "MultipleRejectResultMessage";
            public const global::System.String MultipleValidationResultMessage =
                "MultipleValidationResultMessage";
            public const global::System.String NegativeNotAllowed = "NegativeNotAllowed";
            public const global::System.String NoCompaniesSelected = "NoCompaniesSelected";
            public const global::System.String NoCurrency = "NoCurrency";
            public const global::System.String NotReady = "NotReady";
            public const global::System.String NoWfLevels = "NoWfLevels";
            public const global::System.String Number = "Number";
            public const global::System.String ObjectPhrase = "ObjectPhrase";
            public const global::System.String ObjectTitle = "ObjectTitle";
            public const global::System.String ObsoleteRule = "ObsoleteRule";
            public const global::System.String OperAll = "OperAll";
            public const global::System.String Operations = "Operations";
            public const global::System.String OperationSubTypeEmpty = "OperationSubTypeEmpty";
            public const global::System.String OperationSubTypeExists = "OperationSubTypeExists";
            public const global::System.String OperationTemplate = "OperationTemplate";
            public const global::System.String OperationType = "OperationType";
            public const global::System.String OperSeparate = "OperSeparate";
            public const global::System.String OriginTemplateDescription = "OriginTemplateDescription";
            public const global::System.String PackCode = "PackCode";
            public const global::System.String PageFooterStartPage = "PageFooterStartPage";
            public const global::System.String PageFooterTemplateContent = "PageFooterTemplateContent";
            public const global::System.String PageHeaderStartPage = "PageHeaderStartPage";
            public const global::System.String PageHeaderTemplateContent = "PageHeaderTemplateContent";
            public const global::System.String Params = "Params";
            public const global::System.String Period = "Period";
            public const global::System.String PerWord = "PerWord";
            public const global::System.String PleaseFindEnclosedPhrase = "PleaseFindEnclosedPhrase";
            public const global::System.String PleaseFindTheDelegationsPhrase =
                "PleaseFindTheDelegationsPhrase";
            public const global::System.String PolitePhrase1 = "PolitePhrase1";
            public const global::System.String PolitePhrase2 = "PolitePhrase2";
            public const global::System.String PresidentList = "PresidentList";
            public const global::System.String PreValidated = "PreValidated";
            public const global::System.String Ready = "Ready";
            public const global::System.String Recipient = "Recipient";
            public const global::System.String RecipientAttPhrase = "RecipientAttPhrase";
            public const global::System.String RelatedState = "RelatedState";
            public const global::System.String Report_Account = "Report_Account";
            public const global::System.String Report_AccountCategory = "Report_AccountCategory";
            public const global::System.String Report_AccountCode = "Report_AccountCode";
            public const global::System.String Report_Active = "Report_Active";
            public const global::System.String Report_Bank = "Report_Bank";
            public const global::System.String Report_Branch = "Report_Branch";
            public const global::System.String Report_BSDReportByAccount = "Report_BSDReportByAccount";
            public const global::System.String Report_BSDReportbyBankSignatureDelegation =
                "Report_BSDReportbyBankSignatureDelegation";
            public const global::System.String Report_BSDReportByCompany = "Report_BSDReportByCompany";
            public const global::System.String Report_BSDReportByDelegatee = "Report_BSDReportByDelegatee";
            public const global::System.String Report_BSDReportByOpearionType =
                "Report_BSDReportByOpearionType";
            public const global::System.String Report_Company = "Report_Company";
            public const global::System.String Report_ContactName = "Report_ContactName";
            public const global::System.String Report_ContactTel = "Report_ContactTel";
            public const global::System.String Report_Copyright = "Report_Copyright";
            public const global::System.String Report_CreationDate = "Report_CreationDate";
            public const global::System.String Report_Currency = "Report_Currency";
            public const global::System.String Report_DelegType = "Report_DelegType";
            public const global::System.String Report_Department = "Report_Department";
            public const global::System.String Report_Description = "Report_Description";
            public const global::System.String Report_EndDate = "Report_EndDate";
            public const global::System.String Report_GLAccount = "Report_GLAccount";
            public const global::System.String Report_ID = "Report_ID";
            public const global::System.String Report_Inactive = "Report_Inactive";
            public const global::System.String Report_LimitMax = "Report_LimitMax";
            public const global::System.String Report_LimitMin = "Report_LimitMin";
            public const global::System.String Report_ListOfAccounts = "Report_ListOfAccounts";
            public const global::System.String Report_ListOfEmployees = "Report_ListOfEmployees";
            public const global::System.String Report_Name = "Report_Name";
            public const global::System.String Report_NoLimit = "Report_NoLimit";
            public const global::System.String Report_NoPeriodLimit = "Report_NoPeriodLimit";
            public const global::System.String Report_Notes = "Report_Notes";
            public const global::System.String Report_Operation = "Report_Operation";
            public const global::System.String Report_OperationCode = "Report_OperationCode";
            public const global::System.String Report_OrigTempDesc = "Report_OrigTempDesc";
            public const global::System.String Report_PerWord = "Report_PerWord";
            public const global::System.String Report_Position = "Report_Position";
            public const global::System.String Report_RIBCode = "Report_RIBCode";
            public const global::System.String Report_Roles = "Report_Roles";
            public const global::System.String Report_Service = "Report_Service";
            public const global::System.String Report_StartDate = "Report_StartDate";
            public const global::System.String Report_State = "Report_State";
            public const global::System.String Report_Status = "Report_Status";
            public const global::System.String Report_Surname = "Report_Surname";
            public const global::System.String Report_Zero = "Report_Zero";
            public const global::System.String RoleDescr_AccAuthAdmin = "RoleDescr_AccAuthAdmin";
            public const global::System.String RoleDescr_AccAuthView = "RoleDescr_AccAuthView";
            public const global::System.String RoleDescr_LetterAdmin = "RoleDescr_LetterAdmin";
            public const global::System.String RoleDescr_LetterView = "RoleDescr_LetterView";
            public const global::System.String SaveTemplate = "SaveTemplate";
            public const global::System.String Selection = "Selection";
            public const global::System.String Sender = "Sender";
            public const global::System.String SenderDepartmentName = "SenderDepartmentName";
            public const global::System.String SenderPlace = "SenderPlace";
            public const global::System.String SenderSectionTitle = "SenderSectionTitle";
            public const global::System.String SenderTelephone = "SenderTelephone";
            public const global::System.String SenderTelephonePhrase = "SenderTelephonePhrase";
            public const global::System.String Sent = "Sent";
            public const global::System.String SentDate = "SentDate";
            public const global::System.String SentViaDS = "SentViaDS";
            public const global::System.String SetObsoleteRequestsDone = "SetObsoleteRequestsDone";
            public const global::System.String Signature = "Signature";
            public const global::System.String SignatureGroup = "SignatureGroup";
            public const global::System.String SignatureType = "SignatureType";
            public const global::System.String SingaturesCount = "SingaturesCount";
            public const global::System.String Single = "Single";
            public const global::System.String SpecialLetter = "SpecialLetter";
            public const global::System.String StartDate = "StartDate";
            public const global::System.String Status = "Status";
            public const global::System.String SubjectPhrase = "SubjectPhrase";
            public const global::System.String Submitted = "Submitted";
            public const global::System.String Subsidiaries = "Subsidiaries";
            public const global::System.String SubSuffix = "SubSuffix";
            public const global::System.String SubTypes = "SubTypes";
            public const global::System.String Suppressed = "Suppressed";
            public const global::System.String TemplateCode = "TemplateCode";
            public const global::System.String TemplateContentGrouping = "TemplateContentGrouping";
            public const global::System.String TemplateEmpty = "TemplateEmpty";
            public const global::System.String TemplateFileStore = "TemplateFileStore";
            public const global::System.String TemplateLetterNotShown = "TemplateLetterNotShown";
            public const global::System.String ToWord = "ToWord";
            public const global::System.String TrackedEntityValues = "TrackedEntityValues";
            public const global::System.String Types = "Types";
            public const global::System.String Unknown = "Unknown";
            public const global::System.String Users = "Users";
            public const global::System.String Validated = "Validated";
            public const global::System.String ValidationErrAmountNegative = "ValidationErrAmountNegative";
            public const global::System.String ValidationErrAmountNegativeOrZero =
                "ValidationErrAmountNegativeOrZero";
            public const global::System.String ValidationResultAlreadyValidated =
                "ValidationResultAlreadyValidated";
            public const global::System.String ValidationResultAlreadyValidatedByUser =
                "ValidationResultAlreadyValidatedByUser";
            public const global::System.String ValidationResultCancelledDelegation =
                "ValidationResultCancelledDelegation";
            public const global::System.String ValidationResultNothingToReject =
                "ValidationResultNothingToReject";
            public const global::System.String ValidationResultNotRejected = "ValidationResultNotRejected";
            public const global::System.String ValidationResultNotValidated = "ValidationResultNotValidated";
            public const global::System.String ValidationResultPreValidated = "ValidationResultPreValidated";
            public const global::System.String ValidationResultRejected = "ValidationResultRejected";
            public const global::System.String ValidationResultShouldBeValidatedByOthersFirst =
                "ValidationResultShouldBeValidatedByOthersFirst";
            public const global::System.String ValidationResultUserHasNoRights =
                "ValidationResultUserHasNoRights";
            public const global::System.String ValidationResultValidated = "ValidationResultValidated";
            public const global::System.String YoursFaithfullyPhrase = "YoursFaithfullyPhrase";
            
            
            
            public static global::System.String GetString(global::System.String key) {
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0) {
                
                    
                    return resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo);
                }
                else 
                    return "l:" + key;
            }
            
            
            public static String GetString(System.String key, object[] args) {
                
                if (MiroLin.BL.Localization.LocalizationHelper.DisplayLocalizationConst() == 0)
                {
                    return string.Format(resourceManager.GetString(key, MiroLin.BL.Localization.LocalizationHelper.CurrentUserCultureInfo), args);
                }
                else
                {
                    return "l:" + key;
                }
            }
            
            public static System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager("BRADEREX.AccAuthorization.BL.SR.srt", typeof(SR).Assembly);
        }
        #endregion
        
        internal SR() {
        }
      public static string ValidationResultLockedByXEye {
          get {
              return SR.Keys_SR.GetString("ValidationResultLockedByXEye");
          }
      }
      
      public static string AaLevels {
          get {
              return SR.Keys_SR.GetString("AaLevels");
          }
      }
      public static string AccAll {
          get {
              return SR.Keys_SR.GetString("AccAll");
          }
      }
      public static string AccAuth {
          get {
              return SR.Keys_SR.GetString("AccAuth");
          }
      }
      public static string AccAuthApprovalState {
          get {
              return SR.Keys_SR.GetString("AccAuthApprovalState");
          }
      }
      public static string AccAuthLetter {
          get {
              return SR.Keys_SR.GetString("AccAuthLetter");
          }
      }
      public static string AccAuthLetterArchived {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterArchived");
          }
      }
      public static string AccAuthLetterConnotCreateForCmpWoBRADEREX {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterConnotCreateForCmpWoBRADEREX");
          }
      }
      public static string AccAuthLetterDraft {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterDraft");
          }
      }
      public static string AccAuthLetterFileStore {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterFileStore");
          }
      }
      public static string AccAuthLetterLapsed {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterLapsed");
          }
      }
      public static string AccAuthLetterSent {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterSent");
          }
      }
      public static string AccAuthLetterUserTemplate {
          get {
              return SR.Keys_SR.GetString("AccAuthLetterUserTemplate");
          }
      }
      public static string AccAuthTrackedValues {
          get {
              return SR.Keys_SR.GetString("AccAuthTrackedValues");
          }
      }
      public static string Account2Auth {
          get {
              return SR.Keys_SR.GetString("Account2Auth");
          }
      }
      public static string AccountOperationSubType {
          get {
              return SR.Keys_SR.GetString("AccountOperationSubType");
          }
      }
      public static string AccountOperationType {
          get {
              return SR.Keys_SR.GetString("AccountOperationType");
          }
      }
      public static string Accounts {
          get {
              return SR.Keys_SR.GetString("Accounts");
          }
      }
      public static string AccountsForMultipleRequired {
          get {
              return SR.Keys_SR.GetString("AccountsForMultipleRequired");
          }
      }
      public static string AccSeparate {
          get {
              return SR.Keys_SR.GetString("AccSeparate");
          }
      }
      public static string AddCancelledInfo {
          get {
              return SR.Keys_SR.GetString("AddCancelledInfo");
          }
      }
      public static string All {
          get {
              return SR.Keys_SR.GetString("All");
          }
      }
      public static string AllowLettersOnlyForValidatedAuth {
          get {
              return SR.Keys_SR.GetString("AllowLettersOnlyForValidatedAuth");
          }
      }
      public static string Amount {
          get {
              return SR.Keys_SR.GetString("Amount");
          }
      }
      public static string AmountAndCurrencyForPeriod {
          get {
              return SR.Keys_SR.GetString("AmountAndCurrencyForPeriod");
          }
      }
      public static string AndWhichWillHaveTheAuthorityForFollowingAccountsPhrase {
          get {
              return SR.Keys_SR.GetString("AndWhichWillHaveTheAuthorityForFollowingAccountsPhrase");
          }
      }
      public static string AndWhichWillHaveTheAuthorityToAccomplishOperationsPhrase {
          get {
              return SR.Keys_SR.GetString("AndWhichWillHaveTheAuthorityToAccomplishOperationsPhrase");
          }
      }
      public static string Archived {
          get {
              return SR.Keys_SR.GetString("Archived");
          }
      }
      public static string Authorisations {
          get {
              return SR.Keys_SR.GetString("Authorisations");
          }
      }
      public static string AuthorizationForPhrase {
          get {
              return SR.Keys_SR.GetString("AuthorizationForPhrase");
          }
      }
      public static string AuthorizedOperationsForPeriodFromPhrase {
          get {
              return SR.Keys_SR.GetString("AuthorizedOperationsForPeriodFromPhrase");
          }
      }
      public static string AuthorizedOperationsPhrase {
          get {
              return SR.Keys_SR.GetString("AuthorizedOperationsPhrase");
          }
      }
      public static string BankCorrespondenceFileStore {
          get {
              return SR.Keys_SR.GetString("BankCorrespondenceFileStore");
          }
      }
      public static string BankCorrespondenceHistory {
          get {
              return SR.Keys_SR.GetString("BankCorrespondenceHistory");
          }
      }
      public static string BankDelegation {
          get {
              return SR.Keys_SR.GetString("BankDelegation");
          }
      }
      public static string BankDelegationForPhrase {
          get {
              return SR.Keys_SR.GetString("BankDelegationForPhrase");
          }
      }
      public static string BatchCreationTemplate {
          get {
              return SR.Keys_SR.GetString("BatchCreationTemplate");
          }
      }
      public static string BCHAccount {
          get {
              return SR.Keys_SR.GetString("BCHAccount");
          }
      }
      public static string BodyPhrase1 {
          get {
              return SR.Keys_SR.GetString("BodyPhrase1");
          }
      }
      public static string BodyPhrase2 {
          get {
              return SR.Keys_SR.GetString("BodyPhrase2");
          }
      }
      public static string BodyPhrase3 {
          get {
              return SR.Keys_SR.GetString("BodyPhrase3");
          }
      }
      public static string BodyPhrase4 {
          get {
              return SR.Keys_SR.GetString("BodyPhrase4");
          }
      }
      public static string Branch {
          get {
              return SR.Keys_SR.GetString("Branch");
          }
      }
      public static string Branches {
          get {
              return SR.Keys_SR.GetString("Branches");
          }
      }
      public static string BranchesFromSameBankRequired {
          get {
              return SR.Keys_SR.GetString("BranchesFromSameBankRequired");
          }
      }
      public static string BSDCodePhrase {
          get {
              return SR.Keys_SR.GetString("BSDCodePhrase");
          }
      }
      public static string BsdReport {
          get {
              return SR.Keys_SR.GetString("BsdReport");
          }
      }
      public static string BsdReportFileStore {
          get {
              return SR.Keys_SR.GetString("BsdReportFileStore");
          }
      }
      public static string CancelDelegation {
          get {
              return SR.Keys_SR.GetString("CancelDelegation");
          }
      }
      public static string Cancelled {
          get {
              return SR.Keys_SR.GetString("Cancelled");
          }
      }
      public static string CanDeleteLetter {
          get {
              return SR.Keys_SR.GetString("CanDeleteLetter");
          }
      }
      public static string CannotCreateDelegationForNotActiveAcc {
          get {
              return SR.Keys_SR.GetString("CannotCreateDelegationForNotActiveAcc");
          }
      }
      public static string CannotCreateDelegationTemplateForNotActiveAcc {
          get {
              return SR.Keys_SR.GetString("CannotCreateDelegationTemplateForNotActiveAcc");
          }
      }
      public static string CannotEditCancelled {
          get {
              return SR.Keys_SR.GetString("CannotEditCancelled");
          }
      }
      public static string CannotEditDelegationWithLetters {
          get {
              return SR.Keys_SR.GetString("CannotEditDelegationWithLetters");
          }
      }
      public static string ChildEntity {
          get {
              return SR.Keys_SR.GetString("ChildEntity");
          }
      }
      public static string Closed {
          get {
              return SR.Keys_SR.GetString("Closed");
          }
      }
      public static string CncAuthorisations {
          get {
              return SR.Keys_SR.GetString("CncAuthorisations");
          }
      }
      public static string Comment {
          get {
              return SR.Keys_SR.GetString("Comment");
          }
      }
      public static string Companies {
          get {
              return SR.Keys_SR.GetString("Companies");
          }
      }
      public static string Company {
          get {
              return SR.Keys_SR.GetString("Company");
          }
      }
      public static string Company2Auth {
          get {
              return SR.Keys_SR.GetString("Company2Auth");
          }
      }
      public static string CompanyLogo {
          get {
              return SR.Keys_SR.GetString("CompanyLogo");
          }
      }
      public static string CompId {
          get {
              return SR.Keys_SR.GetString("CompId");
          }
      }
      public static string ConfirmedByBank {
          get {
              return SR.Keys_SR.GetString("ConfirmedByBank");
          }
      }
      public static string Contact {
          get {
              return SR.Keys_SR.GetString("Contact");
          }
      }
      public static string Correspondence {
          get {
              return SR.Keys_SR.GetString("Correspondence");
          }
      }
      public static string CorrespondenceType {
          get {
              return SR.Keys_SR.GetString("CorrespondenceType");
          }
      }
      public static string CreationDate {
          get {
              return SR.Keys_SR.GetString("CreationDate");
          }
      }
      public static string CreationUser {
          get {
              return SR.Keys_SR.GetString("CreationUser");
          }
      }
      public static string CurrencyRequiredForAmount {
          get {
              return SR.Keys_SR.GetString("CurrencyRequiredForAmount");
          }
      }
      public static string Date {
          get {
              return SR.Keys_SR.GetString("Date");
          }
      }
      public static string DearPhrase {
          get {
              return SR.Keys_SR.GetString("DearPhrase");
          }
      }
      public static string DefaultTemplate {
          get {
              return SR.Keys_SR.GetString("DefaultTemplate");
          }
      }
      public static string Delegatee {
          get {
              return SR.Keys_SR.GetString("Delegatee");
          }
      }
      public static string DelegateeGroups {
          get {
              return SR.Keys_SR.GetString("DelegateeGroups");
          }
      }
      public static string DelegationExists {
          get {
              return SR.Keys_SR.GetString("DelegationExists");
          }
      }
      public static string DelegationIntersection {
          get {
              return SR.Keys_SR.GetString("DelegationIntersection");
          }
      }
      public static string Delegator {
          get {
              return SR.Keys_SR.GetString("Delegator");
          }
      }
      public static string Delegators {
          get {
              return SR.Keys_SR.GetString("Delegators");
          }
      }
      public static string DeleteDraftLetters {
          get {
              return SR.Keys_SR.GetString("DeleteDraftLetters");
          }
      }
      public static string DeleteObsoleteRequests {
          get {
              return SR.Keys_SR.GetString("DeleteObsoleteRequests");
          }
      }
      public static string DependantBranches {
          get {
              return SR.Keys_SR.GetString("DependantBranches");
          }
      }
      public static string DescForLetters {
          get {
              return SR.Keys_SR.GetString("DescForLetters");
          }
      }
      public static string DetailCncTemplateContent {
          get {
              return SR.Keys_SR.GetString("DetailCncTemplateContent");
          }
      }
      public static string DetailGroupingFields {
          get {
              return SR.Keys_SR.GetString("DetailGroupingFields");
          }
      }
      public static string DetailTemplateContent {
          get {
              return SR.Keys_SR.GetString("DetailTemplateContent");
          }
      }
      public static string Document {
          get {
              return SR.Keys_SR.GetString("Document");
          }
      }
      public static string Done {
          get {
              return SR.Keys_SR.GetString("Done");
          }
      }
      public static string Double {
          get {
              return SR.Keys_SR.GetString("Double");
          }
      }
      public static string Draft {
          get {
              return SR.Keys_SR.GetString("Draft");
          }
      }
      public static string Employee2Auth {
          get {
              return SR.Keys_SR.GetString("Employee2Auth");
          }
      }
      public static string EmployeeGroup {
          get {
              return SR.Keys_SR.GetString("EmployeeGroup");
          }
      }
      public static string EndDate {
          get {
              return SR.Keys_SR.GetString("EndDate");
          }
      }
      public static string Exception_CannotGetReportTemplate {
          get {
              return SR.Keys_SR.GetString("Exception_CannotGetReportTemplate");
          }
      }
      public static string Fields {
          get {
              return SR.Keys_SR.GetString("Fields");
          }
      }
      public static string File_Description {
          get {
              return SR.Keys_SR.GetString("File_Description");
          }
      }
      public static string File_Name {
          get {
              return SR.Keys_SR.GetString("File_Name");
          }
      }
      public static string File_Size {
          get {
              return SR.Keys_SR.GetString("File_Size");
          }
      }
      public static string Files {
          get {
              return SR.Keys_SR.GetString("Files");
          }
      }
      public static string FooterTemplateContent {
          get {
              return SR.Keys_SR.GetString("FooterTemplateContent");
          }
      }
      public static string ForPeriodFromPhrase {
          get {
              return SR.Keys_SR.GetString("ForPeriodFromPhrase");
          }
      }
      public static string ForTheFollowingAccountsPhrase {
          get {
              return SR.Keys_SR.GetString("ForTheFollowingAccountsPhrase");
          }
      }
      public static string FR_Archive {
          get {
              return SR.Keys_SR.GetString("FR_Archive");
          }
      }
      public static string FR_Confirm {
          get {
              return SR.Keys_SR.GetString("FR_Confirm");
          }
      }
      public static string FR_MakeLapsed {
          get {
              return SR.Keys_SR.GetString("FR_MakeLapsed");
          }
      }
      public static string FR_RegenerateByRule {
          get {
              return SR.Keys_SR.GetString("FR_RegenerateByRule");
          }
      }
      public static string FR_Send {
          get {
              return SR.Keys_SR.GetString("FR_Send");
          }
      }
      public static string General {
          get {
              return SR.Keys_SR.GetString("General");
          }
      }
      public static string GeneralInfoTemplateContent {
          get {
              return SR.Keys_SR.GetString("GeneralInfoTemplateContent");
          }
      }
      public static string GroupAll {
          get {
              return SR.Keys_SR.GetString("GroupAll");
          }
      }
      public static string GroupFields {
          get {
              return SR.Keys_SR.GetString("GroupFields");
          }
      }
      public static string GroupSeparate {
          get {
              return SR.Keys_SR.GetString("GroupSeparate");
          }
      }
      public static string HeaderTemplateContent {
          get {
              return SR.Keys_SR.GetString("HeaderTemplateContent");
          }
      }
      public static string Id {
          get {
              return SR.Keys_SR.GetString("Id");
          }
      }
      public static string Inconsistent {
          get {
              return SR.Keys_SR.GetString("Inconsistent");
          }
      }
      public static string InformBank {
          get {
              return SR.Keys_SR.GetString("InformBank");
          }
      }
      public static string InvalidAttachmentType {
          get {
              return SR.Keys_SR.GetString("InvalidAttachmentType");
          }
      }
      public static string Letter_Appt {
          get {
              return SR.Keys_SR.GetString("Letter_Appt");
          }
      }
      public static string Letter_DefaultDescr {
          get {
              return SR.Keys_SR.GetString("Letter_DefaultDescr");
          }
      }
      public static string Letter_ShowDefaultLetter {
          get {
              return SR.Keys_SR.GetString("Letter_ShowDefaultLetter");
          }
      }
      public static string Letter_ToBranch {
          get {
              return SR.Keys_SR.GetString("Letter_ToBranch");
          }
      }
      public static string LetterCategory {
          get {
              return SR.Keys_SR.GetString("LetterCategory");
          }
      }
      public static string LetterPackCode {
          get {
              return SR.Keys_SR.GetString("LetterPackCode");
          }
      }
      public static string LetterRule {
          get {
              return SR.Keys_SR.GetString("LetterRule");
          }
      }
      public static string Letters {
          get {
              return SR.Keys_SR.GetString("Letters");
          }
      }
      public static string LetterTemplate {
          get {
              return SR.Keys_SR.GetString("LetterTemplate");
          }
      }
      public static string LimitMax {
          get {
              return SR.Keys_SR.GetString("LimitMax");
          }
      }
      public static string LimitMin {
          get {
              return SR.Keys_SR.GetString("LimitMin");
          }
      }
      public static string LimitRange {
          get {
              return SR.Keys_SR.GetString("LimitRange");
          }
      }
      public static string LimitWord {
          get {
              return SR.Keys_SR.GetString("LimitWord");
          }
      }
      public static string ListOfAccountsPhrase {
          get {
              return SR.Keys_SR.GetString("ListOfAccountsPhrase");
          }
      }
      public static string ListOfAuthorizedPersonsPhrase {
          get {
              return SR.Keys_SR.GetString("ListOfAuthorizedPersonsPhrase");
          }
      }
      public static string ListOfPersonsPhrase {
          get {
              return SR.Keys_SR.GetString("ListOfPersonsPhrase");
          }
      }
      public static string LtLevels {
          get {
              return SR.Keys_SR.GetString("LtLevels");
          }
      }
      public static string MainBranch {
          get {
              return SR.Keys_SR.GetString("MainBranch");
          }
      }
      public static string MainBranchRequired {
          get {
              return SR.Keys_SR.GetString("MainBranchRequired");
          }
      }
      public static string MainCompany {
          get {
              return SR.Keys_SR.GetString("MainCompany");
          }
      }
      public static string MainCompanyRequired {
          get {
              return SR.Keys_SR.GetString("MainCompanyRequired");
          }
      }
      public static string MainContact {
          get {
              return SR.Keys_SR.GetString("MainContact");
          }
      }
      public static string MainEntity {
          get {
              return SR.Keys_SR.GetString("MainEntity");
          }
      }
      public static string MaxAmount {
          get {
              return SR.Keys_SR.GetString("MaxAmount");
          }
      }
      public static string MaximumNotZero {
          get {
              return SR.Keys_SR.GetString("MaximumNotZero");
          }
      }
      public static string MaximumRequired {
          get {
              return SR.Keys_SR.GetString("MaximumRequired");
          }
      }
      public static string MinimumShouldBeLess {
          get {
              return SR.Keys_SR.GetString("MinimumShouldBeLess");
          }
      }
      public static string Module_Description {
          get {
              return SR.Keys_SR.GetString("Module_Description");
          }
      }
      public static string Module_Name {
          get {
              return SR.Keys_SR.GetString("Module_Name");
          }
      }
      public static string Multiple {
          get {
              return SR.Keys_SR.GetString("Multiple");
          }
      }
      public static string MultipleRejectResultMessage {
          get {
              return SR.Keys_SR.GetString("MultipleRejectResultMessage");
          }
      }
      public static string MultipleValidationResultMessage {
          get {
              return SR.Keys_SR.GetString("MultipleValidationResultMessage");
          }
      }
      public static string NegativeNotAllowed {
          get {
              return SR.Keys_SR.GetString("NegativeNotAllowed");
          }
      }
      public static string NoCompaniesSelected {
          get {
              return SR.Keys_SR.GetString("NoCompaniesSelected");
          }
      }
      public static string NoCurrency {
          get {
              return SR.Keys_SR.GetString("NoCurrency");
          }
      }
      public static string NotReady {
          get {
              return SR.Keys_SR.GetString("NotReady");
          }
      }
      public static string NoWfLevels {
          get {
              return SR.Keys_SR.GetString("NoWfLevels");
          }
      }
      public static string Number {
          get {
              return SR.Keys_SR.GetString("Number");
          }
      }
      public static string ObjectPhrase {
          get {
              return SR.Keys_SR.GetString("ObjectPhrase");
          }
      }
      public static string ObjectTitle {
          get {
              return SR.Keys_SR.GetString("ObjectTitle");
          }
      }
      public static string ObsoleteRule {
          get {
              return SR.Keys_SR.GetString("ObsoleteRule");
          }
      }
      public static string OperAll {
          get {
              return SR.Keys_SR.GetString("OperAll");
          }
      }
      public static string Operations {
          get {
              return SR.Keys_SR.GetString("Operations");
          }
      }
      public static string OperationSubTypeEmpty {
          get {
              return SR.Keys_SR.GetString("OperationSubTypeEmpty");
          }
      }
      public static string OperationSubTypeExists {
          get {
              return SR.Keys_SR.GetString("OperationSubTypeExists");
          }
      }
      public static string OperationTemplate {
          get {
              return SR.Keys_SR.GetString("OperationTemplate");
          }
      }
      public static string OperationType {
          get {
              return SR.Keys_SR.GetString("OperationType");
          }
      }
      public static string OperSeparate {
          get {
              return SR.Keys_SR.GetString("OperSeparate");
          }
      }
      public static string OriginTemplateDescription {
          get {
              return SR.Keys_SR.GetString("OriginTemplateDescription");
          }
      }
      public static string PackCode {
          get {
              return SR.Keys_SR.GetString("PackCode");
          }
      }
      public static string PageFooterStartPage {
          get {
              return SR.Keys_SR.GetString("PageFooterStartPage");
          }
      }
      public static string PageFooterTemplateContent {
          get {
              return SR.Keys_SR.GetString("PageFooterTemplateContent");
          }
      }
      public static string PageHeaderStartPage {
          get {
              return SR.Keys_SR.GetString("PageHeaderStartPage");
          }
      }
      public static string PageHeaderTemplateContent {
          get {
              return SR.Keys_SR.GetString("PageHeaderTemplateContent");
          }
      }
      public static string Params {
          get {
              return SR.Keys_SR.GetString("Params");
          }
      }
      public static string Period {
          get {
              return SR.Keys_SR.GetString("Period");
          }
      }
      public static string PerWord {
          get {
              return SR.Keys_SR.GetString("PerWord");
          }
      }
      public static string PleaseFindEnclosedPhrase {
          get {
              return SR.Keys_SR.GetString("PleaseFindEnclosedPhrase");
          }
      }
      public static string PleaseFindTheDelegationsPhrase {
          get {
              return SR.Keys_SR.GetString("PleaseFindTheDelegationsPhrase");
          }
      }
      public static string PolitePhrase1 {
          get {
              return SR.Keys_SR.GetString("PolitePhrase1");
          }
      }
      public static string PolitePhrase2 {
          get {
              return SR.Keys_SR.GetString("PolitePhrase2");
          }
      }
      public static string PresidentList {
          get {
              return SR.Keys_SR.GetString("PresidentList");
          }
      }
      public static string PreValidated {
          get {
              return SR.Keys_SR.GetString("PreValidated");
          }
      }
      public static string Ready {
          get {
              return SR.Keys_SR.GetString("Ready");
          }
      }
      public static string Recipient {
          get {
              return SR.Keys_SR.GetString("Recipient");
          }
      }
      public static string RecipientAttPhrase {
          get {
              return SR.Keys_SR.GetString("RecipientAttPhrase");
          }
      }
      public static string RelatedState {
          get {
              return SR.Keys_SR.GetString("RelatedState");
          }
      }
      public static string Report_Account {
          get {
              return SR.Keys_SR.GetString("Report_Account");
          }
      }
      public static string Report_AccountCategory {
          get {
              return SR.Keys_SR.GetString("Report_AccountCategory");
          }
      }
      public static string Report_AccountCode {
          get {
              return SR.Keys_SR.GetString("Report_AccountCode");
          }
      }
      public static string Report_Active {
          get {
              return SR.Keys_SR.GetString("Report_Active");
          }
      }
      public static string Report_Bank {
          get {
              return SR.Keys_SR.GetString("Report_Bank");
          }
      }
      public static string Report_Branch {
          get {
              return SR.Keys_SR.GetString("Report_Branch");
          }
      }
      public static string Report_BSDReportByAccount {
          get {
              return SR.Keys_SR.GetString("Report_BSDReportByAccount");
          }
      }
      public static string Report_BSDReportbyBankSignatureDelegation {
          get {
              return SR.Keys_SR.GetString("Report_BSDReportbyBankSignatureDelegation");
          }
      }
      public static string Report_BSDReportByCompany {
          get {
              return SR.Keys_SR.GetString("Report_BSDReportByCompany");
          }
      }
      public static string Report_BSDReportByDelegatee {
          get {
              return SR.Keys_SR.GetString("Report_BSDReportByDelegatee");
          }
      }
      public static string Report_BSDReportByOpearionType {
          get {
              return SR.Keys_SR.GetString("Report_BSDReportByOpearionType");
          }
      }
      public static string Report_Company {
          get {
              return SR.Keys_SR.GetString("Report_Company");
          }
      }
      public static string Report_ContactName {
          get {
              return SR.Keys_SR.GetString("Report_ContactName");
          }
      }
      public static string Report_ContactTel {
          get {
              return SR.Keys_SR.GetString("Report_ContactTel");
          }
      }
      public static string Report_Copyright {
          get {
              return SR.Keys_SR.GetString("Report_Copyright");
          }
      }
      public static string Report_CreationDate {
          get {
              return SR.Keys_SR.GetString("Report_CreationDate");
          }
      }
      public static string Report_Currency {
          get {
              return SR.Keys_SR.GetString("Report_Currency");
          }
      }
      public static string Report_DelegType {
          get {
              return SR.Keys_SR.GetString("Report_DelegType");
          }
      }
      public static string Report_Department {
          get {
              return SR.Keys_SR.GetString("Report_Department");
          }
      }
      public static string Report_Description {
          get {
              return SR.Keys_SR.GetString("Report_Description");
          }
      }
      public static string Report_EndDate {
          get {
              return SR.Keys_SR.GetString("Report_EndDate");
          }
      }
      public static string Report_GLAccount {
          get {
              return SR.Keys_SR.GetString("Report_GLAccount");
          }
      }
      public static string Report_ID {
          get {
              return SR.Keys_SR.GetString("Report_ID");
          }
      }
      public static string Report_Inactive {
          get {
              return SR.Keys_SR.GetString("Report_Inactive");
          }
      }
      public static string Report_LimitMax {
          get {
              return SR.Keys_SR.GetString("Report_LimitMax");
          }
      }
      public static string Report_LimitMin {
          get {
              return SR.Keys_SR.GetString("Report_LimitMin");
          }
      }
      public static string Report_ListOfAccounts {
          get {
              return SR.Keys_SR.GetString("Report_ListOfAccounts");
          }
      }
      public static string Report_ListOfEmployees {
          get {
              return SR.Keys_SR.GetString("Report_ListOfEmployees");
          }
      }
      public static string Report_Name {
          get {
              return SR.Keys_SR.GetString("Report_Name");
          }
      }
      public static string Report_NoLimit {
          get {
              return SR.Keys_SR.GetString("Report_NoLimit");
          }
      }
      public static string Report_NoPeriodLimit {
          get {
              return SR.Keys_SR.GetString("Report_NoPeriodLimit");
          }
      }
      public static string Report_Notes {
          get {
              return SR.Keys_SR.GetString("Report_Notes");
          }
      }
      public static string Report_Operation {
          get {
              return SR.Keys_SR.GetString("Report_Operation");
          }
      }
      public static string Report_OperationCode {
          get {
              return SR.Keys_SR.GetString("Report_OperationCode");
          }
      }
      public static string Report_OrigTempDesc {
          get {
              return SR.Keys_SR.GetString("Report_OrigTempDesc");
          }
      }
      public static string Report_PerWord {
          get {
              return SR.Keys_SR.GetString("Report_PerWord");
          }
      }
      public static string Report_Position {
          get {
              return SR.Keys_SR.GetString("Report_Position");
          }
      }
      public static string Report_RIBCode {
          get {
              return SR.Keys_SR.GetString("Report_RIBCode");
          }
      }
      public static string Report_Roles {
          get {
              return SR.Keys_SR.GetString("Report_Roles");
          }
      }
      public static string Report_Service {
          get {
              return SR.Keys_SR.GetString("Report_Service");
          }
      }
      public static string Report_StartDate {
          get {
              return SR.Keys_SR.GetString("Report_StartDate");
          }
      }
      public static string Report_State {
          get {
              return SR.Keys_SR.GetString("Report_State");
          }
      }
      public static string Report_Status {
          get {
              return SR.Keys_SR.GetString("Report_Status");
          }
      }
      public static string Report_Surname {
          get {
              return SR.Keys_SR.GetString("Report_Surname");
          }
      }
      public static string Report_Zero {
          get {
              return SR.Keys_SR.GetString("Report_Zero");
          }
      }
      public static string RoleDescr_AccAuthAdmin {
          get {
              return SR.Keys_SR.GetString("RoleDescr_AccAuthAdmin");
          }
      }
      public static string RoleDescr_AccAuthView {
          get {
              return SR.Keys_SR.GetString("RoleDescr_AccAuthView");
          }
      }
      public static string RoleDescr_LetterAdmin {
          get {
              return SR.Keys_SR.GetString("RoleDescr_LetterAdmin");
          }
      }
      public static string RoleDescr_LetterView {
          get {
              return SR.Keys_SR.GetString("RoleDescr_LetterView");
          }
      }
      public static string SaveTemplate {
          get {
              return SR.Keys_SR.GetString("SaveTemplate");
          }
      }
      public static string Selection {
          get {
              return SR.Keys_SR.GetString("Selection");
          }
      }
      public static string Sender {
          get {
              return SR.Keys_SR.GetString("Sender");
          }
      }
      public static string SenderDepartmentName {
          get {
              return SR.Keys_SR.GetString("SenderDepartmentName");
          }
      }
      public static string SenderPlace {
          get {
              return SR.Keys_SR.GetString("SenderPlace");
          }
      }
      public static string SenderSectionTitle {
          get {
              return SR.Keys_SR.GetString("SenderSectionTitle");
          }
      }
      public static string SenderTelephone {
          get {
              return SR.Keys_SR.GetString("SenderTelephone");
          }
      }
      public static string SenderTelephonePhrase {
          get {
              return SR.Keys_SR.GetString("SenderTelephonePhrase");
          }
      }
      public static string Sent {
          get {
              return SR.Keys_SR.GetString("Sent");
          }
      }
      public static string SentDate {
          get {
              return SR.Keys_SR.GetString("SentDate");
          }
      }
      public static string SentViaDS {
          get {
              return SR.Keys_SR.GetString("SentViaDS");
          }
      }
      public static string SetObsoleteRequestsDone {
          get {
              return SR.Keys_SR.GetString("SetObsoleteRequestsDone");
          }
      }
      public static string Signature {
          get {
              return SR.Keys_SR.GetString("Signature");
          }
      }
      public static string SignatureGroup {
          get {
              return SR.Keys_SR.GetString("SignatureGroup");
          }
      }
      public static string SignatureType {
          get {
              return SR.Keys_SR.GetString("SignatureType");
          }
      }
      public static string SingaturesCount {
          get {
              return SR.Keys_SR.GetString("SingaturesCount");
          }
      }
      public static string Single {
          get {
              return SR.Keys_SR.GetString("Single");
          }
      }
      public static string SpecialLetter {
          get {
              return SR.Keys_SR.GetString("SpecialLetter");
          }
      }
      public static string StartDate {
          get {
              return SR.Keys_SR.GetString("StartDate");
          }
      }
      public static string Status {
          get {
              return SR.Keys_SR.GetString("Status");
          }
      }
      public static string SubjectPhrase {
          get {
              return SR.Keys_SR.GetString("SubjectPhrase");
          }
      }
      public static string Submitted {
          get {
              return SR.Keys_SR.GetString("Submitted");
          }
      }
      public static string Subsidiaries {
          get {
              return SR.Keys_SR.GetString("Subsidiaries");
          }
      }
      public static string SubSuffix {
          get {
              return SR.Keys_SR.GetString("SubSuffix");
          }
      }
      public static string SubTypes {
          get {
              return SR.Keys_SR.GetString("SubTypes");
          }
      }
      public static string Suppressed {
          get {
              return SR.Keys_SR.GetString("Suppressed");
          }
      }
      public static string TemplateCode {
          get {
              return SR.Keys_SR.GetString("TemplateCode");
          }
      }
      public static string TemplateContentGrouping {
          get {
              return SR.Keys_SR.GetString("TemplateContentGrouping");
          }
      }
      public static string TemplateEmpty {
          get {
              return SR.Keys_SR.GetString("TemplateEmpty");
          }
      }
      public static string TemplateFileStore {
          get {
              return SR.Keys_SR.GetString("TemplateFileStore");
          }
      }
      public static string TemplateLetterNotShown {
          get {
              return SR.Keys_SR.GetString("TemplateLetterNotShown");
          }
      }
      public static string ToWord {
          get {
              return SR.Keys_SR.GetString("ToWord");
          }
      }
      public static string TrackedEntityValues {
          get {
              return SR.Keys_SR.GetString("TrackedEntityValues");
          }
      }
      public static string Types {
          get {
              return SR.Keys_SR.GetString("Types");
          }
      }
      public static string Unknown {
          get {
              return SR.Keys_SR.GetString("Unknown");
          }
      }
      public static string Users {
          get {
              return SR.Keys_SR.GetString("Users");
          }
      }
      public static string Validated {
          get {
              return SR.Keys_SR.GetString("Validated");
          }
      }
      public static string ValidationErrAmountNegative {
          get {
              return SR.Keys_SR.GetString("ValidationErrAmountNegative");
          }
      }
      public static string ValidationErrAmountNegativeOrZero {
          get {
              return SR.Keys_SR.GetString("ValidationErrAmountNegativeOrZero");
          }
      }
      public static string ValidationResultAlreadyValidated {
          get {
              return SR.Keys_SR.GetString("ValidationResultAlreadyValidated");
          }
      }
      public static string ValidationResultAlreadyValidatedByUser {
          get {
              return SR.Keys_SR.GetString("ValidationResultAlreadyValidatedByUser");
          }
      }
      public static string ValidationResultCancelledDelegation {
          get {
              return SR.Keys_SR.GetString("ValidationResultCancelledDelegation");
          }
      }
      public static string ValidationResultNothingToReject {
          get {
              return SR.Keys_SR.GetString("ValidationResultNothingToReject");
          }
      }
      public static string ValidationResultNotRejected {
          get {
              return SR.Keys_SR.GetString("ValidationResultNotRejected");
          }
      }
      public static string ValidationResultNotValidated {
          get {
              return SR.Keys_SR.GetString("ValidationResultNotValidated");
          }
      }
      public static string ValidationResultPreValidated {
          get {
              return SR.Keys_SR.GetString("ValidationResultPreValidated");
          }
      }
      public static string ValidationResultRejected {
          get {
              return SR.Keys_SR.GetString("ValidationResultRejected");
          }
      }
      public static string ValidationResultShouldBeValidatedByOthersFirst {
          get {
              return SR.Keys_SR.GetString("ValidationResultShouldBeValidatedByOthersFirst");
          }
      }
      public static string ValidationResultUserHasNoRights {
          get {
              return SR.Keys_SR.GetString("ValidationResultUserHasNoRights");
          }
      }
      public static string ValidationResultValidated {
          get {
              return SR.Keys_SR.GetString("ValidationResultValidated");
          }
      }
      public static string YoursFaithfullyPhrase {
          get {
              return SR.Keys_SR.GetString("YoursFaithfullyPhrase");
          }
      }
   }
}
