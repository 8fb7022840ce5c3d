namespace MiroLin.Tech.BL {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class SR {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public partial class Keys_SR {
            public const string Abs = "Abs";

            public const string Acc = "Acc";

            public const string AccessToXEyeEntityNotAllowed = "AccessToXEyeEntityNotAllowed";

            public const string Accounting = "Accounting";

            public const string Accounts = "Accounts";

            public const string Action = "Action";

            public const string ActionsString = "ActionsString";

            public const string ActionType = "ActionType";

            public const string ActionWithEntity = "ActionWithEntity";

            public const string Activate = "Activate";

            public const string Activity = "Activity";

            public const string ActivityType_AcceptPreRec = "ActivityType_AcceptPreRec";

            public const string ActivityType_AutoRec = "ActivityType_AutoRec";

            public const string ActivityType_BalanceCorrection = "ActivityType_BalanceCorrection";

            public const string ActivityType_Import = "ActivityType_Import";

            public const string ActivityType_ImportedEdit = "ActivityType_ImportedEdit";

            public const string ActivityType_InitialBalance = "ActivityType_InitialBalance";

            public const string ActivityType_ManualEdit = "ActivityType_ManualEdit";

            public const string ActivityType_ManualRec = "ActivityType_ManualRec";

            public const string ActivityType_UnRec = "ActivityType_UnRec";

            public const string ActualParamValues = "ActualParamValues";

            public const string ActualProcParamValuesMustBeFilled = "ActualProcParamValuesMustBeFilled";

            public const string AddBatch = "AddBatch";

            public const string AddComments = "AddComments";

            public const string AddDetails = "AddDetails";

            public const string AddHeaders = "AddHeaders";

            public const string AddIds = "AddIds";

            public const string AdditionalData = "AdditionalData";

            public const string AdvConditionsForbidden = "AdvConditionsForbidden";

            public const string Aggregate = "Aggregate";

            public const string AggregateFilterId = "AggregateFilterId";

            public const string AggregateFilters = "AggregateFilters";

            public const string AggregateLastGroupingLevelOnly = "AggregateLastGroupingLevelOnly";

            public const string Aggregates = "Aggregates";

            public const string Alert = "Alert";

            public const string AlertContent = "AlertContent";

            public const string AlertContent_RenderTicketInNotification_Hint = "AlertContent_RenderTicketInNotification_Hint";

            public const string AlertDefinition = "AlertDefinition";

            public const string AlertDefinition_Condition_Hint = "AlertDefinition_Condition_Hint";

            public const string AlertDefinition_IsOneAlertForAllEntries_Hint = "AlertDefinition_IsOneAlertForAllEntries_Hint";

            public const string AlertDefinition_TargetUserProperty_Hint = "AlertDefinition_TargetUserProperty_Hint";

            public const string AlertDefinitionProcess = "AlertDefinitionProcess";

            public const string AlertEvent = "AlertEvent";

            public const string AlertPerEntOnlyWithEntIdErr = "AlertPerEntOnlyWithEntIdErr";

            public const string AlertsCaregory = "AlertsCaregory";

            public const string All = "All";

            public const string AllAuthorized = "AllAuthorized";

            public const string AllConditionsMustHaveEntityTypeSameAsUdfEntity = "AllConditionsMustHaveEntityTypeSameAsUdfEntity";

            public const string Allowed = "Allowed";

            public const string AllowedModulesString = "AllowedModulesString";

            public const string AllowFrozenColumns = "AllowFrozenColumns";

            public const string AltKey = "AltKey";

            public const string Always = "Always";

            public const string AlwaysTrue = "AlwaysTrue";

            public const string AmountC = "AmountC";

            public const string AmountI = "AmountI";

            public const string AmountR = "AmountR";

            public const string AnalyzePrereconciled = "AnalyzePrereconciled";

            public const string And = "And";

            public const string ANSI = "ANSI";

            public const string Any = "Any";

            public const string AnyType = "AnyType";

            public const string Applicability = "Applicability";

            public const string ApplicableIn = "ApplicableIn";

            public const string ApplyTableFormat = "ApplyTableFormat";

            public const string ApprovalRequest = "ApprovalRequest";

            public const string ApprovalRequestNotification = "ApprovalRequestNotification";

            public const string ApprovalType = "ApprovalType";

            public const string ApprovalType_All = "ApprovalType_All";

            public const string ApprovalType_Any = "ApprovalType_Any";

            public const string AppSettingStore = "AppSettingStore";

            public const string Area = "Area";

            public const string AreFilesAllowedToDuplicate = "AreFilesAllowedToDuplicate";

            public const string AreFilesDeletedAfterImport = "AreFilesDeletedAfterImport";

            public const string Ascending = "Ascending";

            public const string AssocUserAlrHas4YPolInAnoRoleErrorMsg = "AssocUserAlrHas4YPolInAnoRoleErrorMsg";

            public const string AttacheDateTime = "AttacheDateTime";

            public const string AttachedNode = "AttachedNode";

            public const string AttachedNodeLegendDescription = "AttachedNodeLegendDescription";

            public const string AttachmentFor = "AttachmentFor";

            public const string AttachmentForPropPathInvalid = "AttachmentForPropPathInvalid";

            public const string AttachmentRole = "AttachmentRole";

            public const string AttachmentRoleFull = "AttachmentRoleFull";

            public const string Attachments = "Attachments";

            public const string AttachmentType = "AttachmentType";

            public const string AttachmentTypeFull = "AttachmentTypeFull";

            public const string Auto = "Auto";

            public const string Automatic = "Automatic";

            public const string Availability = "Availability";

            public const string BackColor = "BackColor";

            public const string BalanceAnalysis = "BalanceAnalysis";

            public const string BalanceImpactBase_AmountC = "BalanceImpactBase_AmountC";

            public const string BalanceImpactBase_AmountCAgr = "BalanceImpactBase_AmountCAgr";

            public const string BalanceImpactBase_AmountD = "BalanceImpactBase_AmountD";

            public const string BalanceImpactBase_AmountR = "BalanceImpactBase_AmountR";

            public const string BalanceImpactBase_AmountRAgr = "BalanceImpactBase_AmountRAgr";

            public const string Balances = "Balances";

            public const string BalRecordType_Calculated = "BalRecordType_Calculated";

            public const string BalRecordType_Correction = "BalRecordType_Correction";

            public const string BalRecordType_Initial = "BalRecordType_Initial";

            public const string BalTp = "BalTp";

            public const string BankAccountIdentifierCPLookupWithCTPCreation = "BankAccountIdentifierCPLookupWithCTPCreation";

            public const string BankArea = "BankArea";

            public const string BankCancellation = "BankCancellation";

            public const string Bar = "Bar";

            public const string BaseEndpoint = "BaseEndpoint";

            public const string BaseLogsPortletFilter = "BaseLogsPortletFilter";

            public const string BatchEditByChecked = "BatchEditByChecked";

            public const string BatchEditCount = "BatchEditCount";

            public const string BatcherNotOk = "BatcherNotOk";

            public const string BatchHash = "BatchHash";

            public const string BatchReimportByChecked = "BatchReimportByChecked";

            public const string BatchReimportFailedCount = "BatchReimportFailedCount";

            public const string BatchReimportImportedCount = "BatchReimportImportedCount";

            public const string BatchTasks = "BatchTasks";

            public const string BCCEmail = "BCCEmail";

            public const string Behaviour = "Behaviour";

            public const string Black = "Black";

            public const string BlackList = "BlackList";

            public const string Blue = "Blue";

            public const string Bold = "Bold";

            public const string Boolean = "Boolean";

            public const string BooleanFormat = "BooleanFormat";

            public const string Both = "Both";

            public const string BritishFrench = "BritishFrench";

            public const string ByCondition = "ByCondition";

            public const string ByDictionary = "ByDictionary";

            public const string ByEntity = "ByEntity";

            public const string CalcTemplateMustBeEmpty = "CalcTemplateMustBeEmpty";

            public const string CalculatedFileField = "CalculatedFileField";

            public const string CalculatedVal = "CalculatedVal";

            public const string CalculatorName = "CalculatorName";

            public const string Calendar = "Calendar";

            public const string Cancellation = "Cancellation";

            public const string CancellationRules = "CancellationRules";

            public const string CancellProposition = "CancellProposition";

            public const string CanDelegate = "CanDelegate";

            public const string CanImport = "CanImport";

            public const string CannotChangeJobHandler = "CannotChangeJobHandler";

            public const string CannotChangeJobSchedule = "CannotChangeJobSchedule";

            public const string CannotCreateSuchJob = "CannotCreateSuchJob";

            public const string CannotOpenExcelFIle = "CannotOpenExcelFIle";

            public const string CanReimport = "CanReimport";

            public const string CanRunAsSysBatcher = "CanRunAsSysBatcher";

            public const string Caption = "Caption";

            public const string CardGeneration = "CardGeneration";

            public const string Catalan = "Catalan";

            public const string Category = "Category";

            public const string CategoryAxis = "CategoryAxis";

            public const string CategoryAxis_Info = "CategoryAxis_Info";

            public const string CCEmail = "CCEmail";

            public const string Ceiling = "Ceiling";

            public const string Cents = "Cents";

            public const string CharIndex = "CharIndex";

            public const string CharIndexUserFriendly = "CharIndexUserFriendly";

            public const string ChartDisplayAll = "ChartDisplayAll";

            public const string ChartDisplayHide = "ChartDisplayHide";

            public const string ChartDisplayShow = "ChartDisplayShow";

            public const string ChartDisplayType = "ChartDisplayType";

            public const string ChartFieldConfig = "ChartFieldConfig";

            public const string ChartLineType = "ChartLineType";

            public const string Charts = "Charts";

            public const string ChartType = "ChartType";

            public const string CheckImportDuplicates = "CheckImportDuplicates";

            public const string CheckReimport = "CheckReimport";

            public const string CheckServiceJobStatus = "CheckServiceJobStatus";

            public const string ClassId = "ClassId";

            public const string ClassIdModeCategory = "ClassIdModeCategory";

            public const string ClassIdModeEntity = "ClassIdModeEntity";

            public const string ClassIdModeModule = "ClassIdModeModule";

            public const string ClientID = "ClientID";

            public const string ClientIDNotValid = "ClientIDNotValid";

            public const string ClintNotInstalled = "ClintNotInstalled";

            public const string ClintScriptPath = "ClintScriptPath";

            public const string Close = "Close";

            public const string Code = "Code";

            public const string Color = "Color";

            public const string ColorNegative = "ColorNegative";

            public const string Column = "Column";

            public const string ColumnExpression = "ColumnExpression";

            public const string ColumnFunction = "ColumnFunction";

            public const string Columns = "Columns";

            public const string ColumnsWidthBestFit = "ColumnsWidthBestFit";

            public const string ColumnWidthBestFit = "ColumnWidthBestFit";

            public const string CombinedBy = "CombinedBy";

            public const string CombineDetailNameWithHeader = "CombineDetailNameWithHeader";

            public const string Command = "Command";

            public const string Comment = "Comment";

            public const string CommentLegendDescription = "CommentLegendDescription";

            public const string Comments = "Comments";

            public const string Compact = "Compact";

            public const string ComparCalculations = "ComparCalculations";

            public const string Comparison = "Comparison";

            public const string Component = "Component";

            public const string ComponentLegendDescription = "ComponentLegendDescription";

            public const string Compress = "Compress";

            public const string CondCheckTypeCurrentHint = "CondCheckTypeCurrentHint";

            public const string CondCheckTypeDefaultHint = "CondCheckTypeDefaultHint";

            public const string CondCheckTypeInitialHint = "CondCheckTypeInitialHint";

            public const string CondCheckTypeNoHint = "CondCheckTypeNoHint";

            public const string CondClassIdCannotChgValError = "CondClassIdCannotChgValError";

            public const string Condition = "Condition";

            public const string ConditionGlobalCheck = "ConditionGlobalCheck";

            public const string ConditionIsNot = "ConditionIsNot";

            public const string ConditionRequiredError = "ConditionRequiredError";

            public const string Conditions = "Conditions";

            public const string ConditionsCannotBeNullInByConditionMode = "ConditionsCannotBeNullInByConditionMode";

            public const string ConditionsMustBeEmptyInNotByConditionMode = "ConditionsMustBeEmptyInNotByConditionMode";

            public const string CondsLink = "CondsLink";

            public const string Configuration = "Configuration";

            public const string ConfigurationModify = "ConfigurationModify";

            public const string ConsultAccStatements = "ConsultAccStatements";

            public const string ConsultAudit = "ConsultAudit";

            public const string ConsultContracts = "ConsultContracts";

            public const string ConsultExportation = "ConsultExportation";

            public const string ConsultGroup = "ConsultGroup";

            public const string ConsultIntradayStatements = "ConsultIntradayStatements";

            public const string ConsultManualImportStatements = "ConsultManualImportStatements";

            public const string ConsultOpersStatements = "ConsultOpersStatements";

            public const string ConsultReporting = "ConsultReporting";

            public const string ConsultStatusStatements = "ConsultStatusStatements";

            public const string ConsultTrnsfrsBackground = "ConsultTrnsfrsBackground";

            public const string Content = "Content";

            public const string Converters = "Converters";

            public const string Copy = "Copy";

            public const string CoTCategory = "CoTCategory";

            public const string CoTSchedule = "CoTSchedule";

            public const string CouldNotBeDefinedByFileName = "CouldNotBeDefinedByFileName";

            public const string CountryFlag = "CountryFlag";

            public const string Created = "Created";

            public const string CreateDateTime = "CreateDateTime";

            public const string CreatedBy = "CreatedBy";

            public const string CreatedDateTime = "CreatedDateTime";

            public const string CreatePreCanceled = "CreatePreCanceled";

            public const string CreatePreReconciled = "CreatePreReconciled";

            public const string CreateReconciled = "CreateReconciled";

            public const string Creation = "Creation";

            public const string CreationDateTime = "CreationDateTime";

            public const string CriteriaNameIsUnique = "CriteriaNameIsUnique";

            public const string Criterias = "Criterias";

            public const string CronJobWillNeverRun = "CronJobWillNeverRun";

            public const string CronSchedule = "CronSchedule";

            public const string CryptoKeyNotConfigured = "CryptoKeyNotConfigured";

            public const string CurrencySymbol = "CurrencySymbol";

            public const string Current = "Current";

            public const string CurrentTime = "CurrentTime";

            public const string CurrentTimeInSchedule = "CurrentTimeInSchedule";

            public const string Custom = "Custom";

            public const string Cyan = "Cyan";

            public const string Dashboard = "Dashboard";

            public const string Dashboard_Id = "Dashboard_Id";

            public const string Dashboard_IsDefault = "Dashboard_IsDefault";

            public const string Dashboard_Name = "Dashboard_Name";

            public const string DashboardManagement = "DashboardManagement";

            public const string DashboardModify = "DashboardModify";

            public const string Dashboards = "Dashboards";

            public const string Data = "Data";

            public const string DataBag = "DataBag";

            public const string Date = "Date";

            public const string DateConditions = "DateConditions";

            public const string DateDiff = "DateDiff";

            public const string DateDiffWithCriterion = "DateDiffWithCriterion";

            public const string DateFormat = "DateFormat";

            public const string DatePart = "DatePart";

            public const string DatePeriod = "DatePeriod";

            public const string DateTime = "DateTime";

            public const string DateTimeFormat = "DateTimeFormat";

            public const string Day = "Day";

            public const string DayOfYear = "DayOfYear";

            public const string Deactivate = "Deactivate";

            public const string DecimalFormat = "DecimalFormat";

            public const string DecimalFormatAmountAsDecimal = "DecimalFormatAmountAsDecimal";

            public const string DecimalFormatAmounts = "DecimalFormatAmounts";

            public const string DecimalFormatComma = "DecimalFormatComma";

            public const string DecimalFormatDot = "DecimalFormatDot";

            public const string DecimalFormatEnum = "DecimalFormatEnum";

            public const string DecimalFormatNone = "DecimalFormatNone";

            public const string Decimals = "Decimals";

            public const string DecimalsNumber = "DecimalsNumber";

            public const string DecimalsNumberAmounts = "DecimalsNumberAmounts";

            public const string Default = "Default";

            public const string DefaultDelimiter = "DefaultDelimiter";

            public const string DefaultFormat = "DefaultFormat";

            public const string DefaultGridPageSize = "DefaultGridPageSize";

            public const string DefaultGroup = "DefaultGroup";

            public const string DefaultImportProcessorFor = "DefaultImportProcessorFor";

            public const string DefaultMilisecconds = "DefaultMilisecconds";

            public const string DefaultModuleCode = "DefaultModuleCode";

            public const string DefaultOrEmpty = "DefaultOrEmpty";

            public const string DefaultPrivate = "DefaultPrivate";

            public const string DefaultPublic = "DefaultPublic";

            public const string DefaultRowType = "DefaultRowType";

            public const string DefaultScrollPageSize = "DefaultScrollPageSize";

            public const string DefaultVal = "DefaultVal";

            public const string DefaultValue = "DefaultValue";

            public const string DefaultValueForDashboardPortletsRefresh = "DefaultValueForDashboardPortletsRefresh";

            public const string DefaultView = "DefaultView";

            public const string DefaultViewTypeA = "DefaultViewTypeA";

            public const string DefaultViewTypeB = "DefaultViewTypeB";

            public const string DelByCondConfirmation = "DelByCondConfirmation";

            public const string DelByCondFailed = "DelByCondFailed";

            public const string DeleteByCondition = "DeleteByCondition";

            public const string Deletion = "Deletion";

            public const string Delimiter = "Delimiter";

            public const string DelimiterRequiredError = "DelimiterRequiredError";

            public const string DeliveryType = "DeliveryType";

            public const string Denied = "Denied";

            public const string DenominatorField = "DenominatorField";

            public const string DenormalizedMetadata = "DenormalizedMetadata";

            public const string DenyOnly = "DenyOnly";

            public const string DependOn = "DependOn";

            public const string DependsOnEntity = "DependsOnEntity";

            public const string DependsOnRootEntity = "DependsOnRootEntity";

            public const string Descending = "Descending";

            public const string Description = "Description";

            public const string DescriptionCalculated = "DescriptionCalculated";

            public const string DetailConfiguration = "DetailConfiguration";

            public const string DetailMarkupDuplicatedError = "DetailMarkupDuplicatedError";

            public const string DetailMarkupMissingError = "DetailMarkupMissingError";

            public const string DetailMarkupSymbolDuplicationError = "DetailMarkupSymbolDuplicationError";

            public const string DetailMode_Advanced = "DetailMode_Advanced";

            public const string DetailMode_OneAfterAnother = "DetailMode_OneAfterAnother";

            public const string DetailMode_Tabbed = "DetailMode_Tabbed";

            public const string DetailPageConfiguration = "DetailPageConfiguration";

            public const string Details = "Details";

            public const string DetailViewWithWarnings = "DetailViewWithWarnings";

            public const string DetailViewWithXEye = "DetailViewWithXEye";

            public const string DictionaryValues = "DictionaryValues";

            public const string DirectionExpese = "DirectionExpese";

            public const string DirectionIncome = "DirectionIncome";

            public const string DisabledByActiveXEye = "DisabledByActiveXEye";

            public const string Discrepancy = "Discrepancy";

            public const string DiscrepancyLimit = "DiscrepancyLimit";

            public const string DisplayName = "DisplayName";

            public const string Domain = "Domain";

            public const string Donut = "Donut";

            public const string DoubleFormat = "DoubleFormat";

            public const string DSignUserNoAccount = "DSignUserNoAccount";

            public const string DType = "DType";

            public const string Dummy = "Dummy";

            public const string DuplicateFileField = "DuplicateFileField";

            public const string DuplNMasterFieldsTo1stDetailHeader = "DuplNMasterFieldsTo1stDetailHeader";

            public const string DupStrgs = "DupStrgs";

            public const string Elements = "Elements";

            public const string Email = "Email";

            public const string EmailSubject = "EmailSubject";

            public const string EmailText = "EmailText";

            public const string EmptyGroupings = "EmptyGroupings";

            public const string EmptySeparatorError = "EmptySeparatorError";

            public const string Encoding = "Encoding";

            public const string EncodingName = "EncodingName";

            public const string EndDate = "EndDate";

            public const string EndDateTime = "EndDateTime";

            public const string EnforceXRTLoginWeb = "EnforceXRTLoginWeb";

            public const string English = "English";

            public const string EntHdl_Always = "EntHdl_Always";

            public const string EntHdl_Changed = "EntHdl_Changed";

            public const string EntHdl_Once = "EntHdl_Once";

            public const string Entities = "Entities";

            public const string EntitiesRemoved = "EntitiesRemoved";

            public const string EntitiesSkipped = "EntitiesSkipped";

            public const string Entity = "Entity";

            public const string EntityClassId = "EntityClassId";

            public const string EntityCode = "EntityCode";

            public const string EntityCondition = "EntityCondition";

            public const string EntityCondition_AdvancedType = "EntityCondition_AdvancedType";

            public const string EntityCondition_DependsONRootEntity_Hint = "EntityCondition_DependsONRootEntity_Hint";

            public const string EntityCondition_IsAdvanced_Hint = "EntityCondition_IsAdvanced_Hint";

            public const string EntityCondition_ShowInFilters_Hint = "EntityCondition_ShowInFilters_Hint";

            public const string EntityCondition_TimeZoneId_Hint = "EntityCondition_TimeZoneId_Hint";

            public const string EntityConditionFilterError = "EntityConditionFilterError";

            public const string EntityDoesNotSupportApprovalProcess = "EntityDoesNotSupportApprovalProcess";

            public const string EntityFilterParameter = "EntityFilterParameter";

            public const string EntityFilterParameter_IsValueAnotherProp = "EntityFilterParameter_IsValueAnotherProp";

            public const string EntityFilterParameters = "EntityFilterParameters";

            public const string EntityHandle = "EntityHandle";

            public const string EntityId = "EntityId";

            public const string EntityIdentifier = "EntityIdentifier";

            public const string EntityLegendDescription = "EntityLegendDescription";

            public const string EntityModify = "EntityModify";

            public const string EntityName = "EntityName";

            public const string EntityName_BaseLog = "EntityName_BaseLog";

            public const string EntityName_BaseLogFilterPortletFilter = "EntityName_BaseLogFilterPortletFilter";

            public const string EntityName_BaseLogPortletStructure = "EntityName_BaseLogPortletStructure";

            public const string EntityName_BaseLogsPortlet = "EntityName_BaseLogsPortlet";

            public const string EntityName_BaseLogsPortletFilter = "EntityName_BaseLogsPortletFilter";

            public const string EntityName_Converter = "EntityName_Converter";

            public const string EntityName_CopyScheme = "EntityName_CopyScheme";

            public const string EntityName_CryptoAPIPassword = "EntityName_CryptoAPIPassword";

            public const string EntityName_Dashboard = "EntityName_Dashboard";

            public const string EntityName_EntityComment = "EntityName_EntityComment";

            public const string EntityName_EntityFileLink = "EntityName_EntityFileLink";

            public const string EntityName_EntityUnboundStructure = "EntityName_EntityUnboundStructure";

            public const string EntityName_EntityWarnings = "EntityName_EntityWarnings";

            public const string EntityName_ExportFolder = "EntityName_ExportFolder";

            public const string EntityName_FuncRole = "EntityName_FuncRole";

            public const string EntityName_HeavyJobPortlet = "EntityName_HeavyJobPortlet";

            public const string EntityName_HeavyJobPortletFilter = "EntityName_HeavyJobPortletFilter";

            public const string EntityName_HeavyJobPortletStructure = "EntityName_HeavyJobPortletStructure";

            public const string EntityName_HeavyJobTaskName = "EntityName_HeavyJobTaskName";

            public const string EntityName_ImportDuplicatesStrategy = "EntityName_ImportDuplicatesStrategy";

            public const string EntityName_ImportFolder = "EntityName_ImportFolder";

            public const string EntityName_ImportPrefilterStrategy = "EntityName_ImportPrefilterStrategy";

            public const string EntityName_ImportReject = "EntityName_ImportReject";

            public const string EntityName_ImportStatusPortlet = "EntityName_ImportStatusPortlet";

            public const string EntityName_ImportStatusPortletFilter = "EntityName_ImportStatusPortletFilter";

            public const string EntityName_ImportStatusPortletStructure = "EntityName_ImportStatusPortletStructure";

            public const string EntityName_IncomingFile = "EntityName_IncomingFile";

            public const string EntityName_Log = "EntityName_Log";

            public const string EntityName_OperationRegistry = "EntityName_OperationRegistry";

            public const string EntityName_OutgoingFile = "EntityName_OutgoingFile";

            public const string EntityName_OutgoingMail = "EntityName_OutgoingMail";

            public const string EntityName_Parameter = "EntityName_Parameter";

            public const string EntityName_PlatformManagement = "EntityName_PlatformManagement";

            public const string EntityName_PostProcessedField = "EntityName_PostProcessedField";

            public const string EntityName_ReportExecutionResult = "EntityName_ReportExecutionResult";

            public const string EntityName_SearchConfiguration = "EntityName_SearchConfiguration";

            public const string EntityName_SecurityPolicy = "EntityName_SecurityPolicy";

            public const string EntityName_SecurityToken = "EntityName_SecurityToken";

            public const string EntityName_Structure = "EntityName_Structure";

            public const string EntityName_Task = "EntityName_Task";

            public const string EntityName_User = "EntityName_User";

            public const string EntityName_UserActivityLog = "EntityName_UserActivityLog";

            public const string EntityName_UserRole = "EntityName_UserRole";

            public const string EntityName_UserTechInfo = "EntityName_UserTechInfo";

            public const string EntityNameCol = "EntityNameCol";

            public const string EntityNotFound = "EntityNotFound";

            public const string EntityPath = "EntityPath";

            public const string EntityRevisionNumber = "EntityRevisionNumber";

            public const string EntitySouldHaveAtLeastOneApprovalStep = "EntitySouldHaveAtLeastOneApprovalStep";

            public const string EntitySouldHaveUniqueApprovalStepCode = "EntitySouldHaveUniqueApprovalStepCode";

            public const string EntitySouldHaveUniqueApprovalStepOrder = "EntitySouldHaveUniqueApprovalStepOrder";

            public const string EntitySpecificParameters = "EntitySpecificParameters";

            public const string EntityUnboundStructure = "EntityUnboundStructure";

            public const string EntityUnboundStructureChartField = "EntityUnboundStructureChartField";

            public const string EntityUnboundStructureField = "EntityUnboundStructureField";

            public const string EntityUnboundStructureInfoField = "EntityUnboundStructureInfoField";

            public const string EntityVer = "EntityVer";

            public const string EntityVerHasChanged = "EntityVerHasChanged";

            public const string EntityViewAggregateAllParameter = "EntityViewAggregateAllParameter";

            public const string EntityViewAggregateGroupParameter = "EntityViewAggregateGroupParameter";

            public const string EntityViewColumnForSortParameter = "EntityViewColumnForSortParameter";

            public const string EntityViewColumnForXGroupParameter = "EntityViewColumnForXGroupParameter";

            public const string EntityViewColumnParameter = "EntityViewColumnParameter";

            public const string EntityViewDetailParameter = "EntityViewDetailParameter";

            public const string EntityViewParameters = "EntityViewParameters";

            public const string EntityViewPlot = "EntityViewPlot";

            public const string EntityWithCodeExists = "EntityWithCodeExists";

            public const string EntityWithCodeNotExists = "EntityWithCodeNotExists";

            public const string EntriesMissingFields = "EntriesMissingFields";

            public const string EntSelectedByCondition = "EntSelectedByCondition";

            public const string EntsSelectedByCondition = "EntsSelectedByCondition";

            public const string ErrActionValidFor1StatusIsNotAllowed = "ErrActionValidFor1StatusIsNotAllowed";

            public const string ErrActionValidFor2StatusesIsNotAllowed = "ErrActionValidFor2StatusesIsNotAllowed";

            public const string ErrActionValidFor3StatusesIsNotAllowed = "ErrActionValidFor3StatusesIsNotAllowed";

            public const string ErrApprovalRuleDoesNotExist = "ErrApprovalRuleDoesNotExist";

            public const string errApprovalStepOrderLessZeroOrMoreMax = "errApprovalStepOrderLessZeroOrMoreMax";

            public const string ErrCalculatedBalanceCannotBeEditedManually = "ErrCalculatedBalanceCannotBeEditedManually";

            public const string ErrCannotChangeBecaseUsed = "ErrCannotChangeBecaseUsed";

            public const string ErrCannotCreateBecauseDuplicateExists = "ErrCannotCreateBecauseDuplicateExists";

            public const string ErrCorrectionRecordCannotExistsBeforeCalculated = "ErrCorrectionRecordCannotExistsBeforeCalculated";

            public const string ErrCorrectionRecordDateMustBeGreaterThenLastCalculated = "ErrCorrectionRecordDateMustBeGreaterThenLastCalculated";

            public const string ErrDefaultEntityIdValueIsNotValid = "ErrDefaultEntityIdValueIsNotValid";

            public const string ErrEntityNotFoundByPropertyVal = "ErrEntityNotFoundByPropertyVal";

            public const string ErrFileExportFailed = "ErrFileExportFailed";

            public const string ErrFileExportFilterViewWrongType = "ErrFileExportFilterViewWrongType";

            public const string ErrFileExportFilterWrongType = "ErrFileExportFilterWrongType";

            public const string ErrFileExportNoClassId = "ErrFileExportNoClassId";

            public const string ErrFileExportNoFilter = "ErrFileExportNoFilter";

            public const string ErrFileExportNoPath = "ErrFileExportNoPath";

            public const string ErrFileExportNoStruct = "ErrFileExportNoStruct";

            public const string ErrFileExportNoView = "ErrFileExportNoView";

            public const string ErrFileImportFailed = "ErrFileImportFailed";

            public const string ErrIncorrectEndpoint = "ErrIncorrectEndpoint";

            public const string ErrIncorrectStatusForActionRollbackApproved = "ErrIncorrectStatusForActionRollbackApproved";

            public const string ErrInitalAlreadyExists = "ErrInitalAlreadyExists";

            public const string ErrInitalBalanceRecDateMustBeLessThenStatemen = "ErrInitalBalanceRecDateMustBeLessThenStatemen";

            public const string ErrInsufficientRightsForActionApprove = "ErrInsufficientRightsForActionApprove";

            public const string ErrInsufficientRightsForActionReject = "ErrInsufficientRightsForActionReject";

            public const string ErrInsufficientRightsForActionReview = "ErrInsufficientRightsForActionReview";

            public const string ErrInsufficientRightsForActionRollbackApproved = "ErrInsufficientRightsForActionRollbackApproved";

            public const string ErrInvalidImportFileId = "ErrInvalidImportFileId";

            public const string Error = "Error";

            public const string ErrOrActivateApprovalProcessForTheEntity = "ErrOrActivateApprovalProcessForTheEntity";

            public const string ErrorCode = "ErrorCode";

            public const string ErrorCreateSettingsWithSameCodeAndProfile = "ErrorCreateSettingsWithSameCodeAndProfile";

            public const string ErrorDuringConverterExecution1 = "ErrorDuringConverterExecution1";

            public const string ErrorDuringConverterExecution2 = "ErrorDuringConverterExecution2";

            public const string ErrorIncorrectStructureUsageType = "ErrorIncorrectStructureUsageType";

            public const string ErrorMessage = "ErrorMessage";

            public const string ErrorOnly1FilePossible = "ErrorOnly1FilePossible";

            public const string ErrOutgoingMailFailed = "ErrOutgoingMailFailed";

            public const string errPropertyOfApprovableEntityIsNotFinished = "errPropertyOfApprovableEntityIsNotFinished";

            public const string ESignDocStatus_Completed = "ESignDocStatus_Completed";

            public const string ESignDocStatus_Declined = "ESignDocStatus_Declined";

            public const string ESignDocStatus_Delivered = "ESignDocStatus_Delivered";

            public const string ESignDocStatus_None = "ESignDocStatus_None";

            public const string ESignDocStatus_Sent = "ESignDocStatus_Sent";

            public const string EuDefMill = "EuDefMill";

            public const string Event = "Event";

            public const string EventDateTime = "EventDateTime";

            public const string EventDuration = "EventDuration";

            public const string ExcelName = "ExcelName";

            public const string Exception = "Exception";

            public const string ExceptionEmptyTypeForImport = "ExceptionEmptyTypeForImport";

            public const string ExceptionMessage = "ExceptionMessage";

            public const string ExceptionNoExtRepForType = "ExceptionNoExtRepForType";

            public const string ExceptionStackTrace = "ExceptionStackTrace";

            public const string ExcludeFromExport = "ExcludeFromExport";

            public const string ExcludeFromProcess = "ExcludeFromProcess";

            public const string ExecutedBy = "ExecutedBy";

            public const string ExecuteUnderUser = "ExecuteUnderUser";

            public const string ExecuteUser = "ExecuteUser";

            public const string Execution = "Execution";

            public const string ExitCode = "ExitCode";

            public const string Explicit = "Explicit";

            public const string ExportByFilterPrefix = "ExportByFilterPrefix";

            public const string ExportByFilterPrefixHint = "ExportByFilterPrefixHint";

            public const string ExportFile = "ExportFile";

            public const string ExportStructByFilter = "ExportStructByFilter";

            public const string ExportStructNotForImport = "ExportStructNotForImport";

            public const string ExportStructuresMissed = "ExportStructuresMissed";

            public const string Extender = "Extender";

            public const string ExtenderLegendDescription = "ExtenderLegendDescription";

            public const string ExtenderShortcut = "ExtenderShortcut";

            public const string Extension = "Extension";

            public const string ExtensionToRename = "ExtensionToRename";

            public const string F106 = "F106";

            public const string F107 = "F107";

            public const string F108 = "F108";

            public const string F114 = "F114";

            public const string FcsCode = "FcsCode";

            public const string Field = "Field";

            public const string FieldCanBeSpecifiedOnlyOnce = "FieldCanBeSpecifiedOnlyOnce";

            public const string FieldCanOnlyBeAddedTogetherWithLookup = "FieldCanOnlyBeAddedTogetherWithLookup";

            public const string FieldExpressionName = "FieldExpressionName";

            public const string FieldFollowImediatelyError = "FieldFollowImediatelyError";

            public const string FieldFromFileNotSpecified = "FieldFromFileNotSpecified";

            public const string FieldIsRequiredWithConditionError = "FieldIsRequiredWithConditionError";

            public const string FieldMatches = "FieldMatches";

            public const string FieldMustBeSpecifiedBeforeLookup = "FieldMustBeSpecifiedBeforeLookup";

            public const string FieldOfEntityIsMandatoryError = "FieldOfEntityIsMandatoryError";

            public const string Fields = "Fields";

            public const string FieldsSameTypeError = "FieldsSameTypeError";

            public const string FieldType = "FieldType";

            public const string File = "File";

            public const string FileAlreadyImported = "FileAlreadyImported";

            public const string FileBroken = "FileBroken";

            public const string FileConversionFailed = "FileConversionFailed";

            public const string FileConvertedOk = "FileConvertedOk";

            public const string FileCryptoKeyGettingFailed = "FileCryptoKeyGettingFailed";

            public const string FileDecryptionFailed = "FileDecryptionFailed";

            public const string FileDuplicatesImpoerted = "FileDuplicatesImpoerted";

            public const string FileEncryptionFailed = "FileEncryptionFailed";

            public const string FileExportImport = "FileExportImport";

            public const string FileFieldPath = "FileFieldPath";

            public const string FileHelperMsg_AccessFileNameIsNull = "FileHelperMsg_AccessFileNameIsNull";

            public const string FileHelperMsg_ArgsCanBeNull = "FileHelperMsg_ArgsCanBeNull";

            public const string FileHelperMsg_ArrayIsNullMinLen = "FileHelperMsg_ArrayIsNullMinLen";

            public const string FileHelperMsg_ArrayLengthGreaterThanMin = "FileHelperMsg_ArrayLengthGreaterThanMin";

            public const string FileHelperMsg_ArrayLengthLessThanMin = "FileHelperMsg_ArrayLengthLessThanMin";

            public const string FileHelperMsg_ArrayLenWrongMax = "FileHelperMsg_ArrayLenWrongMax";

            public const string FileHelperMsg_ArrayLenWrongMin = "FileHelperMsg_ArrayLenWrongMin";

            public const string FileHelperMsg_AssemblyIsEmpty = "FileHelperMsg_AssemblyIsEmpty";

            public const string FileHelperMsg_BoolNotRecognized = "FileHelperMsg_BoolNotRecognized";

            public const string FileHelperMsg_BufferSizeIsNonPositive = "FileHelperMsg_BufferSizeIsNonPositive";

            public const string FileHelperMsg_CantBeNull = "FileHelperMsg_CantBeNull";

            public const string FileHelperMsg_CantBeSame = "FileHelperMsg_CantBeSame";

            public const string FileHelperMsg_ClassTooShort = "FileHelperMsg_ClassTooShort";

            public const string FileHelperMsg_ClassWithOutDefaultConstructor = "FileHelperMsg_ClassWithOutDefaultConstructor";

            public const string FileHelperMsg_ClassWithOutFields = "FileHelperMsg_ClassWithOutFields";

            public const string FileHelperMsg_ClassWithOutRecordAttribute = "FileHelperMsg_ClassWithOutRecordAttribute";

            public const string FileHelperMsg_ColumnOutOfRange = "FileHelperMsg_ColumnOutOfRange";

            public const string FileHelperMsg_ConstructorForConverterNotFound = "FileHelperMsg_ConstructorForConverterNotFound";

            public const string FileHelperMsg_ConversionError = "FileHelperMsg_ConversionError";

            public const string FileHelperMsg_ConverterIsWrong = "FileHelperMsg_ConverterIsWrong";

            public const string FileHelperMsg_ConverterNotFound = "FileHelperMsg_ConverterNotFound";

            public const string FileHelperMsg_ConvertExceptionCustomConverterException = "FileHelperMsg_ConvertExceptionCustomConverterException";

            public const string FileHelperMsg_ConvertExceptionLessChars = "FileHelperMsg_ConvertExceptionLessChars";

            public const string FileHelperMsg_ConvertExceptionMoreChars = "FileHelperMsg_ConvertExceptionMoreChars";

            public const string FileHelperMsg_ConvertExceptionUsingFormat = "FileHelperMsg_ConvertExceptionUsingFormat";

            public const string FileHelperMsg_CSVNotEnoughInfo = "FileHelperMsg_CSVNotEnoughInfo";

            public const string FileHelperMsg_CustomAttrNotSupported = "FileHelperMsg_CustomAttrNotSupported";

            public const string FileHelperMsg_CustomConverterMustInheritConverterBase = "FileHelperMsg_CustomConverterMustInheritConverterBase";

            public const string FileHelperMsg_CustomConverterNeeded = "FileHelperMsg_CustomConverterNeeded";

            public const string FileHelperMsg_DatabaseNameIsEmpty = "FileHelperMsg_DatabaseNameIsEmpty";

            public const string FileHelperMsg_DataLink1RecordTypeIsNull = "FileHelperMsg_DataLink1RecordTypeIsNull";

            public const string FileHelperMsg_DataLink2RecordTypeIsNull = "FileHelperMsg_DataLink2RecordTypeIsNull";

            public const string FileHelperMsg_DefaultBoolNotRecognized = "FileHelperMsg_DefaultBoolNotRecognized";

            public const string FileHelperMsg_DelimitedRecordAttributeAbsent = "FileHelperMsg_DelimitedRecordAttributeAbsent";

            public const string FileHelperMsg_DelimiterIsEmpty = "FileHelperMsg_DelimiterIsEmpty";

            public const string FileHelperMsg_DelimiterNotFoundAfterField = "FileHelperMsg_DelimiterNotFoundAfterField";

            public const string FileHelperMsg_DiffRecordTypeUsed = "FileHelperMsg_DiffRecordTypeUsed";

            public const string FileHelperMsg_ElementsNumberNotSame = "FileHelperMsg_ElementsNumberNotSame";

            public const string FileHelperMsg_EmptyClassName = "FileHelperMsg_EmptyClassName";

            public const string FileHelperMsg_EmptyCommentString = "FileHelperMsg_EmptyCommentString";

            public const string FileHelperMsg_EmptyConstructorForConverter = "FileHelperMsg_EmptyConstructorForConverter";

            public const string FileHelperMsg_EmptyFieldName = "FileHelperMsg_EmptyFieldName";

            public const string FileHelperMsg_EmptyFieldType = "FileHelperMsg_EmptyFieldType";

            public const string FileHelperMsg_EmptyStringFound = "FileHelperMsg_EmptyStringFound";

            public const string FileHelperMsg_EmptyTypeArrNotValidMultiRecordEngine = "FileHelperMsg_EmptyTypeArrNotValidMultiRecordEngine";

            public const string FileHelperMsg_EndOfStreamInsideField = "FileHelperMsg_EndOfStreamInsideField";

            public const string FileHelperMsg_EnumValueNotFound = "FileHelperMsg_EnumValueNotFound";

            public const string FileHelperMsg_EOLInsideField = "FileHelperMsg_EOLInsideField";

            public const string FileHelperMsg_ErrorCompilingExpression = "FileHelperMsg_ErrorCompilingExpression";

            public const string FileHelperMsg_ExcelFileNotFound = "FileHelperMsg_ExcelFileNotFound";

            public const string FileHelperMsg_ExecuteInBatchSizeIsZero = "FileHelperMsg_ExecuteInBatchSizeIsZero";

            public const string FileHelperMsg_ExpectingFieldOptional = "FileHelperMsg_ExpectingFieldOptional";

            public const string FileHelperMsg_FieldAlignAttrIsWrong = "FileHelperMsg_FieldAlignAttrIsWrong";

            public const string FileHelperMsg_FieldArrayLengthAttrIsInvalid = "FileHelperMsg_FieldArrayLengthAttrIsInvalid";

            public const string FileHelperMsg_FieldArrayLengthAttrIsWrong = "FileHelperMsg_FieldArrayLengthAttrIsWrong";

            public const string FileHelperMsg_FieldDelimiterAttrIsWrong = "FileHelperMsg_FieldDelimiterAttrIsWrong";

            public const string FileHelperMsg_FieldFixedLengthAttrConflict = "FileHelperMsg_FieldFixedLengthAttrConflict";

            public const string FileHelperMsg_FieldFixedLengthAttrIsWrong = "FileHelperMsg_FieldFixedLengthAttrIsWrong";

            public const string FileHelperMsg_FieldLengthIsZero = "FileHelperMsg_FieldLengthIsZero";

            public const string FileHelperMsg_FieldNonComparable = "FileHelperMsg_FieldNonComparable";

            public const string FileHelperMsg_FieldNotFound = "FileHelperMsg_FieldNotFound";

            public const string FileHelperMsg_FieldNotStartsWithQuotedChar = "FileHelperMsg_FieldNotStartsWithQuotedChar";

            public const string FileHelperMsg_FieldNullValueIsMissing = "FileHelperMsg_FieldNullValueIsMissing";

            public const string FileHelperMsg_FieldOptional = "FileHelperMsg_FieldOptional";

            public const string FileHelperMsg_FieldQuotedAttrIsWrong = "FileHelperMsg_FieldQuotedAttrIsWrong";

            public const string FileHelperMsg_FieldSeparatorNull = "FileHelperMsg_FieldSeparatorNull";

            public const string FileHelperMsg_FileStorageProviderNoName = "FileHelperMsg_FileStorageProviderNoName";

            public const string FileHelperMsg_FileStorageProviderNoType = "FileHelperMsg_FileStorageProviderNoType";

            public const string FileHelperMsg_FillRecordCallbackIsNull = "FileHelperMsg_FillRecordCallbackIsNull";

            public const string FileHelperMsg_FixedLengthRecordAttrAbsent = "FileHelperMsg_FixedLengthRecordAttrAbsent";

            public const string FileHelperMsg_ForbiddenDelimiter = "FileHelperMsg_ForbiddenDelimiter";

            public const string FileHelperMsg_GetInsertSqlCallbackIsNull = "FileHelperMsg_GetInsertSqlCallbackIsNull";

            public const string FileHelperMsg_ImputIsNotEnum = "FileHelperMsg_ImputIsNotEnum";

            public const string FileHelperMsg_InvalidCharCOnverterFormat = "FileHelperMsg_InvalidCharCOnverterFormat";

            public const string FileHelperMsg_InvalidDateTimeConverterFormat = "FileHelperMsg_InvalidDateTimeConverterFormat";

            public const string FileHelperMsg_InvalidGUIDFormat = "FileHelperMsg_InvalidGUIDFormat";

            public const string FileHelperMsg_InvalidIdentifier = "FileHelperMsg_InvalidIdentifier";

            public const string FileHelperMsg_JaggedArrayNotSupported = "FileHelperMsg_JaggedArrayNotSupported";

            public const string FileHelperMsg_LineIsEmpty = "FileHelperMsg_LineIsEmpty";

            public const string FileHelperMsg_MissingFieldArrayLenghtInNotLastField = "FileHelperMsg_MissingFieldArrayLenghtInNotLastField";

            public const string FileHelperMsg_MixOfStandardAndAutoPropertiesFields = "FileHelperMsg_MixOfStandardAndAutoPropertiesFields";

            public const string FileHelperMsg_MustCallBeginReadBeforeLoop = "FileHelperMsg_MustCallBeginReadBeforeLoop";

            public const string FileHelperMsg_NeitherNullOrEmpty = "FileHelperMsg_NeitherNullOrEmpty";

            public const string FileHelperMsg_NewLineInsideValue = "FileHelperMsg_NewLineInsideValue";

            public const string FileHelperMsg_NoBeginReadFileCall = "FileHelperMsg_NoBeginReadFileCall";

            public const string FileHelperMsg_NoBeginWriteFileCall = "FileHelperMsg_NoBeginWriteFileCall";

            public const string FileHelperMsg_NoFieldFixedLengthAttr = "FileHelperMsg_NoFieldFixedLengthAttr";

            public const string FileHelperMsg_NoFieldInRecordClass = "FileHelperMsg_NoFieldInRecordClass";

            public const string FileHelperMsg_NoFormatMatched = "FileHelperMsg_NoFormatMatched";

            public const string FileHelperMsg_NullAssigned = "FileHelperMsg_NullAssigned";

            public const string FileHelperMsg_NullDateTimeConverter = "FileHelperMsg_NullDateTimeConverter";

            public const string FileHelperMsg_NullRecordClass = "FileHelperMsg_NullRecordClass";

            public const string FileHelperMsg_NullTypeArrNotValidMultiRecordEngine = "FileHelperMsg_NullTypeArrNotValidMultiRecordEngine";

            public const string FileHelperMsg_NullValueFoundNoFieldNullValueAttribute = "FileHelperMsg_NullValueFoundNoFieldNullValueAttribute";

            public const string FileHelperMsg_NullValueWrongType = "FileHelperMsg_NullValueWrongType";

            public const string FileHelperMsg_OleDbConnectionIsEmpty = "FileHelperMsg_OleDbConnectionIsEmpty";

            public const string FileHelperMsg_PartialFieldOrder = "FileHelperMsg_PartialFieldOrder";

            public const string FileHelperMsg_PartialFieldOrderInAutoProperty = "FileHelperMsg_PartialFieldOrderInAutoProperty";

            public const string FileHelperMsg_PathIsEmpty = "FileHelperMsg_PathIsEmpty";

            public const string FileHelperMsg_Provider1IsNull = "FileHelperMsg_Provider1IsNull";

            public const string FileHelperMsg_Provider2IsNull = "FileHelperMsg_Provider2IsNull";

            public const string FileHelperMsg_ProviderIsNull = "FileHelperMsg_ProviderIsNull";

            public const string FileHelperMsg_QuotedCharBeforeSeparator = "FileHelperMsg_QuotedCharBeforeSeparator";

            public const string FileHelperMsg_QuotedNullChar = "FileHelperMsg_QuotedNullChar";

            public const string FileHelperMsg_ReadNotStarted = "FileHelperMsg_ReadNotStarted";

            public const string FileHelperMsg_ReadWhileWriting = "FileHelperMsg_ReadWhileWriting";

            public const string FileHelperMsg_RecordCannotBeHandled = "FileHelperMsg_RecordCannotBeHandled";

            public const string FileHelperMsg_RecordCannotBeHandledAtIndex = "FileHelperMsg_RecordCannotBeHandledAtIndex";

            public const string FileHelperMsg_RecordClassNonComparable = "FileHelperMsg_RecordClassNonComparable";

            public const string FileHelperMsg_RecordIsNullAtIndex = "FileHelperMsg_RecordIsNullAtIndex";

            public const string FileHelperMsg_RecordsCannotBeNull = "FileHelperMsg_RecordsCannotBeNull";

            public const string FileHelperMsg_RecordselectorIsNull = "FileHelperMsg_RecordselectorIsNull";

            public const string FileHelperMsg_RecordSelectorIsNullOnRead = "FileHelperMsg_RecordSelectorIsNullOnRead";

            public const string FileHelperMsg_RecordTypeMismatch = "FileHelperMsg_RecordTypeMismatch";

            public const string FileHelperMsg_RecordTypeNotConfigured = "FileHelperMsg_RecordTypeNotConfigured";

            public const string FileHelperMsg_RecordWithoutValues = "FileHelperMsg_RecordWithoutValues";

            public const string FileHelperMsg_SameFieldOrder = "FileHelperMsg_SameFieldOrder";

            public const string FileHelperMsg_SameMinMaxLengthForArrayNotLastField = "FileHelperMsg_SameMinMaxLengthForArrayNotLastField";

            public const string FileHelperMsg_SecondTypeIsMissing = "FileHelperMsg_SecondTypeIsMissing";

            public const string FileHelperMsg_SelectorFailed = "FileHelperMsg_SelectorFailed";

            public const string FileHelperMsg_SelectSqlPropIsEmpty = "FileHelperMsg_SelectSqlPropIsEmpty";

            public const string FileHelperMsg_ServerNameIsEmpty = "FileHelperMsg_ServerNameIsEmpty";

            public const string FileHelperMsg_SpaceBeforeQuotedChar = "FileHelperMsg_SpaceBeforeQuotedChar";

            public const string FileHelperMsg_StreamReaderIsNull = "FileHelperMsg_StreamReaderIsNull";

            public const string FileHelperMsg_StreamWriterIsNull = "FileHelperMsg_StreamWriterIsNull";

            public const string FileHelperMsg_StringLenGreaterThanDefined = "FileHelperMsg_StringLenGreaterThanDefined";

            public const string FileHelperMsg_StringLenLessThanDefined = "FileHelperMsg_StringLenLessThanDefined";

            public const string FileHelperMsg_StringNotStartsWithQuoteChar = "FileHelperMsg_StringNotStartsWithQuoteChar";

            public const string FileHelperMsg_StructRecordClass = "FileHelperMsg_StructRecordClass";

            public const string FileHelperMsg_SuppliedRecordSelectorFailed = "FileHelperMsg_SuppliedRecordSelectorFailed";

            public const string FileHelperMsg_TemplateFileNotFound = "FileHelperMsg_TemplateFileNotFound";

            public const string FileHelperMsg_TestQuote = "FileHelperMsg_TestQuote";

            public const string FileHelperMsg_TextBeforeNewLine = "FileHelperMsg_TextBeforeNewLine";

            public const string FileHelperMsg_TextReaderIsNull = "FileHelperMsg_TextReaderIsNull";

            public const string FileHelperMsg_TextWriterIsNull = "FileHelperMsg_TextWriterIsNull";

            public const string FileHelperMsg_TooManyArrayDimensions = "FileHelperMsg_TooManyArrayDimensions";

            public const string FileHelperMsg_TrimModeIsInvalid = "FileHelperMsg_TrimModeIsInvalid";

            public const string FileHelperMsg_TypeIsNullAtIndex = "FileHelperMsg_TypeIsNullAtIndex";

            public const string FileHelperMsg_TypeIsPassedTwice = "FileHelperMsg_TypeIsPassedTwice";

            public const string FileHelperMsg_TypeNotExpected = "FileHelperMsg_TypeNotExpected";

            public const string FileHelperMsg_UnclosedQuoteString = "FileHelperMsg_UnclosedQuoteString";

            public const string FileHelperMsg_UnclosedQuoteStringComplete = "FileHelperMsg_UnclosedQuoteStringComplete";

            public const string FileHelperMsg_UnknownCharConverterFlag = "FileHelperMsg_UnknownCharConverterFlag";

            public const string FileHelperMsg_UpperLowerCaseFailed = "FileHelperMsg_UpperLowerCaseFailed";

            public const string FileHelperMsg_UseEmptyArray = "FileHelperMsg_UseEmptyArray";

            public const string FileHelperMsg_ValueIsDiscarded = "FileHelperMsg_ValueIsDiscarded";

            public const string FileHelperMsg_ValueMustBeGreater = "FileHelperMsg_ValueMustBeGreater";

            public const string FileHelperMsg_ValueNonPopulated = "FileHelperMsg_ValueNonPopulated";

            public const string FileHelperMsg_ValueNullOrEmpty = "FileHelperMsg_ValueNullOrEmpty";

            public const string FileHelperMsg_WorkBookFileNotSpecified = "FileHelperMsg_WorkBookFileNotSpecified";

            public const string FileHelperMsg_WriteNotStarted = "FileHelperMsg_WriteNotStarted";

            public const string FileHelperMsg_WriteRecordIsNull = "FileHelperMsg_WriteRecordIsNull";

            public const string FileHelperMsg_WriteWhileReading = "FileHelperMsg_WriteWhileReading";

            public const string FileHelperMsg_WrongConverter = "FileHelperMsg_WrongConverter";

            public const string FileHelperMsg_WrongDecimalAndGroupSeparator = "FileHelperMsg_WrongDecimalAndGroupSeparator";

            public const string FileHelperMsg_WrongDecimalSeparator = "FileHelperMsg_WrongDecimalSeparator";

            public const string FileHelperMsg_WrongExcelInstalled = "FileHelperMsg_WrongExcelInstalled";

            public const string FileHelperMsg_WrongRecordType = "FileHelperMsg_WrongRecordType";

            public const string FileHelperMsg_XlSheetWasNotFound = "FileHelperMsg_XlSheetWasNotFound";

            public const string FileHelperMsg_ZeroFieldFixedLength = "FileHelperMsg_ZeroFieldFixedLength";

            public const string FileImportFailed = "FileImportFailed";

            public const string FileIsProcessed = "FileIsProcessed";

            public const string FileLinkType = "FileLinkType";

            public const string FileName = "FileName";

            public const string FileNotFoundForId = "FileNotFoundForId";

            public const string FileSize = "FileSize";

            public const string FileState = "FileState";

            public const string FileStore = "FileStore";

            public const string Filter = "Filter";

            public const string FilterColumnAliasForValue = "FilterColumnAliasForValue";

            public const string FilterPropertySetter = "FilterPropertySetter";

            public const string FilterPropertyValue = "FilterPropertyValue";

            public const string Filters = "Filters";

            public const string FilterType = "FilterType";

            public const string FilterTypeCondition = "FilterTypeCondition";

            public const string FinishPreCanceled = "FinishPreCanceled";

            public const string FinishPreReconciliation = "FinishPreReconciliation";

            public const string FirstMatchReconciled = "FirstMatchReconciled";

            public const string Fixed = "Fixed";

            public const string FixedValue = "FixedValue";

            public const string FldrPath = "FldrPath";

            public const string FldrPathNotInAllowedPaths = "FldrPathNotInAllowedPaths";

            public const string Floor = "Floor";

            public const string FlowCancellation = "FlowCancellation";

            public const string FontStyle = "FontStyle";

            public const string Footer = "Footer";

            public const string FooterContent = "FooterContent";

            public const string ForeverScroll = "ForeverScroll";

            public const string ForExport = "ForExport";

            public const string Format = "Format";

            public const string FR_AuditView = "FR_AuditView";

            public const string FR_Change = "FR_Change";

            public const string FR_CheckAllRequired = "FR_CheckAllRequired";

            public const string FR_CheckAnyRequired = "FR_CheckAnyRequired";

            public const string FR_CheckRestrictedByDenyOnly = "FR_CheckRestrictedByDenyOnly";

            public const string FR_CmntCreate = "FR_CmntCreate";

            public const string FR_CmntDelete = "FR_CmntDelete";

            public const string FR_CmntDeleteAll = "FR_CmntDeleteAll";

            public const string FR_CmntUpd = "FR_CmntUpd";

            public const string FR_CmntView = "FR_CmntView";

            public const string FR_Create = "FR_Create";

            public const string FR_DBAdminPanel = "FR_DBAdminPanel";

            public const string FR_Delete = "FR_Delete";

            public const string FR_DownloadContent = "FR_DownloadContent";

            public const string FR_FailedMessage = "FR_FailedMessage";

            public const string FR_FailedMessage_2 = "FR_FailedMessage_2";

            public const string FR_FailedMessage_NotSupported = "FR_FailedMessage_NotSupported";

            public const string FR_Insert = "FR_Insert";

            public const string FR_Manage = "FR_Manage";

            public const string FR_ManageGroupDashboard = "FR_ManageGroupDashboard";

            public const string FR_ManageGroupFilter = "FR_ManageGroupFilter";

            public const string FR_ManageGroupSettings = "FR_ManageGroupSettings";

            public const string FR_ManageGroupView = "FR_ManageGroupView";

            public const string FR_ManagePrivateDashboard = "FR_ManagePrivateDashboard";

            public const string FR_ManagePrivateFilter = "FR_ManagePrivateFilter";

            public const string FR_ManagePrivateSettings = "FR_ManagePrivateSettings";

            public const string FR_ManagePrivateView = "FR_ManagePrivateView";

            public const string FR_ManagePublicDashboard = "FR_ManagePublicDashboard";

            public const string FR_ManagePublicFilter = "FR_ManagePublicFilter";

            public const string FR_ManagePublicSettings = "FR_ManagePublicSettings";

            public const string FR_ManagePublicView = "FR_ManagePublicView";

            public const string FR_Print = "FR_Print";

            public const string FR_Read = "FR_Read";

            public const string FR_Run = "FR_Run";

            public const string FR_RunExport = "FR_RunExport";

            public const string FR_RunImport = "FR_RunImport";

            public const string FR_RunPost = "FR_RunPost";

            public const string FR_RunTechnologicalExport = "FR_RunTechnologicalExport";

            public const string FR_RunTechnologicalImport = "FR_RunTechnologicalImport";

            public const string FR_Select = "FR_Select";

            public const string FR_UndoPost = "FR_UndoPost";

            public const string FR_Update = "FR_Update";

            public const string France = "France";

            public const string Free_Text = "Free_Text";

            public const string FREETEXT = "FREETEXT";

            public const string French = "French";

            public const string FromDate = "FromDate";

            public const string FromDateGreaterThenToErrMsg = "FromDateGreaterThenToErrMsg";

            public const string FromDateLessThanToErrMsg = "FromDateLessThanToErrMsg";

            public const string FromTimeGreaterThenToErrMsg = "FromTimeGreaterThenToErrMsg";

            public const string FromTimeLessThanToErrMsg = "FromTimeLessThanToErrMsg";

            public const string AlreDor = "AlreDor";

            public const string AlreDorHandler = "AlreDorHandler";

            public const string FullName = "FullName";

            public const string FullTextField = "FullTextField";

            public const string FullTextIndexRebuild = "FullTextIndexRebuild";

            public const string FullTextIndexUpdate = "FullTextIndexUpdate";

            public const string FunctionalPredefined = "FunctionalPredefined";

            public const string FunctionalRight = "FunctionalRight";

            public const string FunctionalRightCategory_Access = "FunctionalRightCategory_Access";

            public const string FunctionalRightCategory_AccessException = "FunctionalRightCategory_AccessException";

            public const string FunctionalRightCategory_Modification = "FunctionalRightCategory_Modification";

            public const string FunctionalRightCategory_Operation = "FunctionalRightCategory_Operation";

            public const string FunctionalRights = "FunctionalRights";

            public const string FunctionName = "FunctionName";

            public const string FunctionNames = "FunctionNames";

            public const string Funnel = "Funnel";

            public const string GeneralInfo = "GeneralInfo";

            public const string GeneralInfoContent = "GeneralInfoContent";

            public const string GeneralRights = "GeneralRights";

            public const string GeneratedDescr = "GeneratedDescr";

            public const string GeneratedLookupParam = "GeneratedLookupParam";

            public const string GeneratedLookupParamLegendDescription = "GeneratedLookupParamLegendDescription";

            public const string GeneratedShort = "GeneratedShort";

            public const string GenerateTemplate = "GenerateTemplate";

            public const string Generation = "Generation";

            public const string GenerationRules = "GenerationRules";

            public const string German = "German";

            public const string GetDate = "GetDate";

            public const string GlCancellation = "GlCancellation";

            public const string GlobalSettings = "GlobalSettings";

            public const string GreatBritain = "GreatBritain";

            public const string Green = "Green";

            public const string Grid = "Grid";

            public const string GridFilterIsFalse = "GridFilterIsFalse";

            public const string GridFilterIsTrue = "GridFilterIsTrue";

            public const string GridManagement = "GridManagement";

            public const string GridType = "GridType";

            public const string Group = "Group";

            public const string GroupAppSetting = "GroupAppSetting";

            public const string GroupDashboardsRights = "GroupDashboardsRights";

            public const string GroupedBy = "GroupedBy";

            public const string GroupHeader = "GroupHeader";

            public const string Grouping = "Grouping";

            public const string GroupingAggregates = "GroupingAggregates";

            public const string Groupings = "Groupings";

            public const string GrpPrfl = "GrpPrfl";

            public const string GrpRecordCond = "GrpRecordCond";

            public const string GuiActions = "GuiActions";

            public const string GuidFormat = "GuidFormat";

            public const string GuiSettings = "GuiSettings";

            public const string GuiTheme = "GuiTheme";

            public const string GuiType = "GuiType";

            public const string GuiWidth = "GuiWidth";

            public const string HandleEntryByOneRule = "HandleEntryByOneRule";

            public const string HandlerName = "HandlerName";

            public const string HasAggregates = "HasAggregates";

            public const string Hash = "Hash";

            public const string HasWidgetsBar = "HasWidgetsBar";

            public const string Header = "Header";

            public const string HeaderContent = "HeaderContent";

            public const string HeavyJob = "HeavyJob";

            public const string HeavyJob_CronSchedule_Hint = "HeavyJob_CronSchedule_Hint";

            public const string HeavyJobDelegation = "HeavyJobDelegation";

            public const string HeavyJobLog = "HeavyJobLog";

            public const string HeavyJobPortletFilterRights = "HeavyJobPortletFilterRights";

            public const string HeavyJobTaskNameRights = "HeavyJobTaskNameRights";

            public const string Help_AnalyzePrereconciled = "Help_AnalyzePrereconciled";

            public const string Help_FirstMatchReconciled = "Help_FirstMatchReconciled";

            public const string Help_GroupingType = "Help_GroupingType";

            public const string Help_HandleEntryByOneRule = "Help_HandleEntryByOneRule";

            public const string Help_IsEmptyStringsEqual = "Help_IsEmptyStringsEqual";

            public const string Help_IsForArAndMr = "Help_IsForArAndMr";

            public const string Help_ProposalInsteadReconciliation = "Help_ProposalInsteadReconciliation";

            public const string Help_SmartGroupingUsage = "Help_SmartGroupingUsage";

            public const string Help_StatementRelation = "Help_StatementRelation";

            public const string HideAllPredefinedFilters = "HideAllPredefinedFilters";

            public const string HideAllPredefinedViews = "HideAllPredefinedViews";

            public const string HideMasterRow = "HideMasterRow";

            public const string HideScheduleFromBatchDialogsSettings = "HideScheduleFromBatchDialogsSettings";

            public const string HideViewSettings = "HideViewSettings";

            public const string Hijra = "Hijra";

            public const string Hijri = "Hijri";

            public const string Hour = "Hour";

            public const string Id = "Id";

            public const string Ignored = "Ignored";

            public const string IgnoredStatementsCash = "IgnoredStatementsCash";

            public const string IgnoredStatementsRec = "IgnoredStatementsRec";

            public const string ImportDuplicatedNotAllowed = "ImportDuplicatedNotAllowed";

            public const string ImportDuplicatesStrategyEnumReject = "ImportDuplicatesStrategyEnumReject";

            public const string ImportDuplicatesStrategyEnumUpdate = "ImportDuplicatesStrategyEnumUpdate";

            public const string ImportDuplicatesStrategyEnumUpdateAndHalt = "ImportDuplicatesStrategyEnumUpdateAndHalt";

            public const string Imported = "Imported";

            public const string ImportedPerc = "ImportedPerc";

            public const string ImportErrorLevelError = "ImportErrorLevelError";

            public const string ImportErrorLevelFatal = "ImportErrorLevelFatal";

            public const string ImportErrorLevelWarning = "ImportErrorLevelWarning";

            public const string ImportErrors_CONVERTER_EXECUTION_ERROR_901 = "ImportErrors_CONVERTER_EXECUTION_ERROR_901";

            public const string ImportErrors_DTS_ERROR_921 = "ImportErrors_DTS_ERROR_921";

            public const string ImportErrors_ENTITY_DUPSTRATEGY_REJECTED_916 = "ImportErrors_ENTITY_DUPSTRATEGY_REJECTED_916";

            public const string ImportErrors_ENTITY_EXISTS_ERROR_917 = "ImportErrors_ENTITY_EXISTS_ERROR_917";

            public const string ImportErrors_ENTITY_LOCK_FAILELD_915 = "ImportErrors_ENTITY_LOCK_FAILELD_915";

            public const string ImportErrors_ENTITY_NO_RIGHTS_ERROR_924 = "ImportErrors_ENTITY_NO_RIGHTS_ERROR_924";

            public const string ImportErrors_ENTITY_NO_SUCH_PROPERTY_ERROR_913 = "ImportErrors_ENTITY_NO_SUCH_PROPERTY_ERROR_913";

            public const string ImportErrors_ENTITY_NOT_FOUND_ERROR_910 = "ImportErrors_ENTITY_NOT_FOUND_ERROR_910";

            public const string ImportErrors_ENTITY_PREFILTER_REJECTED_920 = "ImportErrors_ENTITY_PREFILTER_REJECTED_920";

            public const string ImportErrors_ENTITY_REFERENCE_NOT_RESOLVED_907 = "ImportErrors_ENTITY_REFERENCE_NOT_RESOLVED_907";

            public const string ImportErrors_ENTITY_SAVE_DB_ERROR_908 = "ImportErrors_ENTITY_SAVE_DB_ERROR_908";

            public const string ImportErrors_ENTITY_SKIPPED_BY_CONDITION_918 = "ImportErrors_ENTITY_SKIPPED_BY_CONDITION_918";

            public const string ImportErrors_ENTITY_SKIPPED_BY_NO_EFFECT_919 = "ImportErrors_ENTITY_SKIPPED_BY_NO_EFFECT_919";

            public const string ImportErrors_ENTITY_UDF_NOT_CONFIGURED_ERROR_912 = "ImportErrors_ENTITY_UDF_NOT_CONFIGURED_ERROR_912";

            public const string ImportErrors_ENTITY_UNIQUE_FIELD_DUPLICATED_922 = "ImportErrors_ENTITY_UNIQUE_FIELD_DUPLICATED_922";

            public const string ImportErrors_ENTITY_UPD_VALIDATION_ERROR_923 = "ImportErrors_ENTITY_UPD_VALIDATION_ERROR_923";

            public const string ImportErrors_ENTITY_VALIDATION_ERROR_905 = "ImportErrors_ENTITY_VALIDATION_ERROR_905";

            public const string ImportErrors_ENTITY_WRONG_REFERENCE_FIELD_914 = "ImportErrors_ENTITY_WRONG_REFERENCE_FIELD_914";

            public const string ImportErrors_FILE_DUPLICATION_ERROR_903 = "ImportErrors_FILE_DUPLICATION_ERROR_903";

            public const string ImportErrors_FILE_HAS_REJECTS_ERROR_906 = "ImportErrors_FILE_HAS_REJECTS_ERROR_906";

            public const string ImportErrors_FILE_STRUCTURE_DEFINITION_ERROR_904 = "ImportErrors_FILE_STRUCTURE_DEFINITION_ERROR_904";

            public const string ImportErrors_FILE_STRUCTURE_USAGE_TYPE_ERROR_909 = "ImportErrors_FILE_STRUCTURE_USAGE_TYPE_ERROR_909";

            public const string ImportErrors_GENERAL_FILE_IMPORT_ERROR_999 = "ImportErrors_GENERAL_FILE_IMPORT_ERROR_999";

            public const string ImportErrors_JSON_FILE_READING_ERROR_902 = "ImportErrors_JSON_FILE_READING_ERROR_902";

            public const string ImportErrors_MULTIPLE_ENTITIES_PRESENT_ERROR_911 = "ImportErrors_MULTIPLE_ENTITIES_PRESENT_ERROR_911";

            public const string ImportErrors_NO_ERROR_0 = "ImportErrors_NO_ERROR_0";

            public const string ImportExport = "ImportExport";

            public const string ImportFailed = "ImportFailed";
            
            public const string ImportFile = "ImportFile";

            public const string ImportFiles = "ImportFiles";

            public const string ImportFileWithDelByCond = "ImportFileWithDelByCond";

            public const string ImportFldr = "ImportFldr";

            public const string ImportFldrs = "ImportFldrs";

            public const string ImportFldrWithDelByCond = "ImportFldrWithDelByCond";

            public const string ImportFolderWithIdNotFound1 = "ImportFolderWithIdNotFound1";

            public const string ImportFolderWithIdNotFound2 = "ImportFolderWithIdNotFound2";

            public const string ImportFromJson = "ImportFromJson";

            public const string ImportHelperName = "ImportHelperName";

            public const string ImportIgnored = "ImportIgnored";

            public const string ImportIgnoredAsDeleted = "ImportIgnoredAsDeleted";

            public const string ImportImpossible = "ImportImpossible";

            public const string ImportOk = "ImportOk";

            public const string ImportPrefilterStrategyEnumIgnore = "ImportPrefilterStrategyEnumIgnore";

            public const string ImportPrefilterStrategyEnumImport = "ImportPrefilterStrategyEnumImport";

            public const string ImportPrefilterStrategyEnumReject = "ImportPrefilterStrategyEnumReject";

            public const string ImportReject_FixedData = "ImportReject_FixedData";

            public const string ImportReject_FixedData_Hint = "ImportReject_FixedData_Hint";

            public const string ImportUsageTypeIsRequiredError = "ImportUsageTypeIsRequiredError";

            public const string ImpossibleDeletePersonalProfile = "ImpossibleDeletePersonalProfile";

            public const string ImpossibleDuplicatePersonalProfile = "ImpossibleDuplicatePersonalProfile";

            public const string ImpossibleEditDefaultProfile = "ImpossibleEditDefaultProfile";

            public const string IncludeAttachments = "IncludeAttachments";

            public const string IncludeInSearch = "IncludeInSearch";

            public const string IncludePrerec = "IncludePrerec";

            public const string IncomingFile = "IncomingFile";

            public const string IncomingFileId = "IncomingFileId";

            public const string IncomingFileStateDuplicatedNotAllowed = "IncomingFileStateDuplicatedNotAllowed";

            public const string IncomingFileStateFailed = "IncomingFileStateFailed";

            public const string IncomingFileStateImported = "IncomingFileStateImported";

            public const string IncomingFileStateImportedWithRejects = "IncomingFileStateImportedWithRejects";

            public const string IncomingFileStateInProcess = "IncomingFileStateInProcess";

            public const string IncomingFileStateNew = "IncomingFileStateNew";

            public const string IncorrectDetailPathError = "IncorrectDetailPathError";

            public const string IncorrectEntityTypeError = "IncorrectEntityTypeError";

            public const string IncorrectPathError = "IncorrectPathError";

            public const string IncorrectSeparatorLengthError = "IncorrectSeparatorLengthError";

            public const string InFilteringRow = "InFilteringRow";

            public const string Info = "Info";

            public const string InfoFieldConfig = "InfoFieldConfig";

            public const string Information = "Information";

            public const string InformationEvent = "InformationEvent";

            public const string Inheritance = "Inheritance";

            public const string InheritanceLegendDescription = "InheritanceLegendDescription";

            public const string InhouseBanking = "InhouseBanking";

            public const string InitBalanceCreated = "InitBalanceCreated";

            public const string Initial = "Initial";

            public const string InitializationScript = "InitializationScript";

            public const string InitialVsModified = "InitialVsModified";

            public const string InitiatingUser = "InitiatingUser";

            public const string InProgress = "InProgress";

            public const string InternalSXAUrl = "InternalSXAUrl";

            public const string InvalidCronExpression = "InvalidCronExpression";

            public const string InvalidImportFolderId = "InvalidImportFolderId";

            public const string InvalidImportFolderParameters = "InvalidImportFolderParameters";

            public const string InvalidJobParameters = "InvalidJobParameters";

            public const string InvalidPassword = "InvalidPassword";

            public const string IsActive = "IsActive";

            public const string IsAdvanced = "IsAdvanced";

            public const string IsAggregate = "IsAggregate";

            public const string IsAgregated = "IsAgregated";

            public const string IsAllowed = "IsAllowed";

            public const string IsAllowedByDefault = "IsAllowedByDefault";

            public const string IsAllowedToDuplicate = "IsAllowedToDuplicate";

            public const string IsCancellation = "IsCancellation";

            public const string IsChecked = "IsChecked";

            public const string IsClosed = "IsClosed";

            public const string IsCollapsed = "IsCollapsed";

            public const string IsCorrelated = "IsCorrelated";

            public const string IsCustom = "IsCustom";

            public const string IsDebitC = "IsDebitC";

            public const string IsDebitI = "IsDebitI";

            public const string IsDebitR = "IsDebitR";

            public const string IsDefault = "IsDefault";

            public const string IsDenyOnly = "IsDenyOnly";

            public const string IsDiscrepancyDebit = "IsDiscrepancyDebit";

            public const string IsDraft = "IsDraft";

            public const string IsEdited = "IsEdited";

            public const string IsEmptyStringsEqual = "IsEmptyStringsEqual";

            public const string IsEncrypted = "IsEncrypted";

            public const string IsEnt1 = "IsEnt1";

            public const string IsErrorIfConditionTrue = "IsErrorIfConditionTrue";

            public const string IsExpressionArgument = "IsExpressionArgument";

            public const string IsFixed = "IsFixed";

            public const string IsForCalculation = "IsForCalculation";

            public const string IsForFilter = "IsForFilter";

            public const string IsForInstance = "IsForInstance";

            public const string IsForInternalUse = "IsForInternalUse";

            public const string IsFrozenColumn = "IsFrozenColumn";

            public const string IsGlobal = "IsGlobal";

            public const string IsGuiActionsFixed = "IsGuiActionsFixed";

            public const string IsGuiHeaderFixed = "IsGuiHeaderFixed";

            public const string IsIgnored = "IsIgnored";

            public const string IsIncluded = "IsIncluded";

            public const string IsInDefault = "IsInDefault";

            public const string IsInOrGroup = "IsInOrGroup";

            public const string IsInternal = "IsInternal";

            public const string IsLocked = "IsLocked";

            public const string IsLowPrioNoConflictWin = "IsLowPrioNoConflictWin";

            public const string IsMandatory = "IsMandatory";

            public const string IsManual = "IsManual";

            public const string IsMappedColumn = "IsMappedColumn";

            public const string IsMimimised = "IsMimimised";

            public const string IsModified = "IsModified";

            public const string IsMultiRow = "IsMultiRow";

            public const string IsNot = "IsNot";

            public const string IsNotCondition = "IsNotCondition";

            public const string ISO = "ISO";

            public const string ISO8601 = "ISO8601";

            public const string ISOCode = "ISOCode";

            public const string IsOneAlertForAllEntries = "IsOneAlertForAllEntries";

            public const string IsOnlyMine = "IsOnlyMine";

            public const string IsOptional = "IsOptional";

            public const string IsPaused = "IsPaused";

            public const string IsPercentage = "IsPercentage";

            public const string IsPredefined = "IsPredefined";

            public const string IsPrevContent = "IsPrevContent";

            public const string IsRead = "IsRead";

            public const string IsReadOnly = "IsReadOnly";

            public const string IsRequired = "IsRequired";

            public const string IsScheduled = "IsScheduled";

            public const string IsServerSide = "IsServerSide";

            public const string IsSetInMenu = "IsSetInMenu";

            public const string IsShowed = "IsShowed";

            public const string IsSimplifiedRule = "IsSimplifiedRule";

            public const string IsSubTicket = "IsSubTicket";

            public const string IsUniqueName = "IsUniqueName";

            public const string IsWarning = "IsWarning";

            public const string IsWarningsIgnored = "IsWarningsIgnored";

            public const string IsWithWarnings = "IsWithWarnings";

            public const string Italian = "Italian";

            public const string ItalianFormat = "ItalianFormat";

            public const string Italic = "Italic";

            public const string Italy = "Italy";

            public const string Japan = "Japan";

            public const string Job = "Job";

            public const string JobCompleteTime = "JobCompleteTime";

            public const string JobDone = "JobDone";

            public const string JobEntity = "JobEntity";

            public const string JobName = "JobName";

            public const string JobRunState = "JobRunState";

            public const string JobState = "JobState";

            public const string JobStateDone = "JobStateDone";

            public const string JobStateError = "JobStateError";

            public const string JobStateNew = "JobStateNew";

            public const string JobStateNone = "JobStateNone";

            public const string JobStateRunning = "JobStateRunning";

            public const string JobStateSuccess = "JobStateSuccess";

            public const string JobStateWaitingForRun = "JobStateWaitingForRun";

            public const string JSONRootObjCreationFailed = "JSONRootObjCreationFailed";

            public const string KendoFilterPropertyType = "KendoFilterPropertyType";

            public const string KeyGroup = "KeyGroup";

            public const string LastEditDateTime = "LastEditDateTime";

            public const string LastJobResultType = "LastJobResultType";

            public const string LastLoginDateTime = "LastLoginDateTime";

            public const string LastModifiedDateTime = "LastModifiedDateTime";

            public const string LastNotifsReceivedDateTime = "LastNotifsReceivedDateTime";

            public const string LastPasswordChangedDateTime = "LastPasswordChangedDateTime";

            public const string LastRunDateTime = "LastRunDateTime";

            public const string LastRunDuration = "LastRunDuration";

            public const string LastRunFrom = "LastRunFrom";

            public const string LastRunState = "LastRunState";

            public const string LastRunTo = "LastRunTo";

            public const string LaunchSignatureWeb = "LaunchSignatureWeb";

            public const string LayoutId = "LayoutId";

            public const string Layouts = "Layouts";

            public const string Left = "Left";

            public const string LeftGroupingType = "LeftGroupingType";

            public const string LeftValue1 = "LeftValue1";

            public const string LeftValue2 = "LeftValue2";

            public const string LeftValue2InExportError = "LeftValue2InExportError";

            public const string Length = "Length";

            public const string LengthGreaterZeroError = "LengthGreaterZeroError";

            public const string Letters = "Letters";

            public const string Level = "Level";

            public const string LifecycleMessages = "LifecycleMessages";

            public const string LifecycleStatus = "LifecycleStatus";

            public const string Light = "Light";

            public const string Line = "Line";

            public const string LineNumber = "LineNumber";

            public const string LinkOfListP = "LinkOfListP";

            public const string LinkPerEntity = "LinkPerEntity";

            public const string LinkPerEntityHint = "LinkPerEntityHint";

            public const string Links = "Links";

            public const string LoadedOk = "LoadedOk";

            public const string LoadFilesToStoreInFolder = "LoadFilesToStoreInFolder";

            public const string LocalCultureID = "LocalCultureID";

            public const string Location = "Location";

            public const string Log = "Log";

            public const string Logger = "Logger";

            public const string LoggingClearOldLogFiles = "LoggingClearOldLogFiles";

            public const string LogicOp = "LogicOp";

            public const string LogicOperationAnd = "LogicOperationAnd";

            public const string LogicOperationOr = "LogicOperationOr";

            public const string LoginPage = "LoginPage";

            public const string LogStatus = "LogStatus";

            public const string LogStatus_All = "LogStatus_All";

            public const string LogStatus_Debug = "LogStatus_Debug";

            public const string LogStatus_Error = "LogStatus_Error";

            public const string LogStatus_Info = "LogStatus_Info";

            public const string LogStatus_None = "LogStatus_None";

            public const string LogStatus_Success = "LogStatus_Success";

            public const string LogStatus_Warn = "LogStatus_Warn";

            public const string LogType = "LogType";

            public const string LogType_Application = "LogType_Application";

            public const string LogType_BatchTask = "LogType_BatchTask";

            public const string LogType_Security = "LogType_Security";

            public const string Lookup = "Lookup";

            public const string LookupNotSpecified = "LookupNotSpecified";

            public const string LookupParameters = "LookupParameters";

            public const string Lookups = "Lookups";

            public const string Magenta = "Magenta";

            public const string Management = "Management";

            public const string ManualReconciliation = "ManualReconciliation";

            public const string ManyToMany = "ManyToMany";

            public const string ManyToManyLegendDescription = "ManyToManyLegendDescription";

            public const string ManyToOne = "ManyToOne";

            public const string ManyToOneLegendDescription = "ManyToOneLegendDescription";

            public const string Master = "Master";

            public const string MaxGroupCapacity = "MaxGroupCapacity";

            public const string MaxSelectAllValueSetting = "MaxSelectAllValueSetting";

            public const string MaxUploadFileSizeInMb = "MaxUploadFileSizeInMb";

            public const string MenuCategory_AnalisisLogs = "MenuCategory_AnalisisLogs";

            public const string MenuCategory_BnkStp = "MenuCategory_BnkStp";

            public const string MenuCategory_CmpStp = "MenuCategory_CmpStp";

            public const string MenuCategory_ConsultBnkCommunication = "MenuCategory_ConsultBnkCommunication";

            public const string MenuCategory_ConsultBnkStatements = "MenuCategory_ConsultBnkStatements";

            public const string MenuCategory_ControlAntifraudService = "MenuCategory_ControlAntifraudService";

            public const string MenuCategory_ControlPaymentService = "MenuCategory_ControlPaymentService";

            public const string MenuCategory_MarketDataStp = "MenuCategory_MarketDataStp";

            public const string MenuCategory_OtherSetup = "MenuCategory_OtherSetup";

            public const string MenuCategory_SetupBankCondition = "MenuCategory_SetupBankCondition";

            public const string MenuCategory_SetupCPW = "MenuCategory_SetupCPW";

            public const string MenuCategory_Signature = "MenuCategory_Signature";

            public const string Message = "Message";

            public const string Messages = "Messages";

            public const string Microsecond = "Microsecond";

            public const string Millisecond = "Millisecond";

            public const string Minute = "Minute";

            public const string Mode = "Mode";

            public const string Modification = "Modification";

            public const string ModificationDateTime = "ModificationDateTime";

            public const string Modified = "Modified";

            public const string ModifiedBy = "ModifiedBy";

            public const string Modifier = "Modifier";

            public const string Module_Cash = "Module_Cash";

            public const string Module_Description = "Module_Description";

            public const string Module_Name = "Module_Name";

            public const string Module_Reconciliation = "Module_Reconciliation";

            public const string ModuleName = "ModuleName";

            public const string ModuleNotFound = "ModuleNotFound";

            public const string MonPayAndAntifraudProcess = "MonPayAndAntifraudProcess";

            public const string Month = "Month";

            public const string More1Ent = "More1Ent";

            public const string Msg = "Msg";

            public const string MultiLine = "MultiLine";

            public const string Name = "Name";

            public const string Nanosecond = "Nanosecond";

            public const string NegativeAllowed = "NegativeAllowed";

            public const string NegativeNotAllowed = "NegativeNotAllowed";

            public const string NewPassword = "NewPassword";

            public const string NewPassword2 = "NewPassword2";

            public const string NHCacheOff = "NHCacheOff";

            public const string No = "No";

            public const string NoAttachmentInFile = "NoAttachmentInFile";

            public const string NoClintRegKey = "NoClintRegKey";

            public const string NoCorrespondingDetailMarkupError = "NoCorrespondingDetailMarkupError";

            public const string NoEnt = "NoEnt";

            public const string NoEntity = "NoEntity";

            public const string NoFilesToImport = "NoFilesToImport";

            public const string NoFuncRightsForCancelEntities = "NoFuncRightsForCancelEntities";

            public const string NoFuncRightsForFinishPreRecon = "NoFuncRightsForFinishPreRecon";

            public const string NoFuncRightsForOperation = "NoFuncRightsForOperation";

            public const string NoFuncRightsForPreCancelEntries = "NoFuncRightsForPreCancelEntries";

            public const string NoFuncRightsForPreReconEntries = "NoFuncRightsForPreReconEntries";

            public const string NoFuncRightsForReconEntries = "NoFuncRightsForReconEntries";

            public const string NoFuncRightsForUnrecon = "NoFuncRightsForUnrecon";

            public const string None = "None";

            public const string NoRightsToUpdate = "NoRightsToUpdate";

            public const string Normal = "Normal";

            public const string NotAllLookupFieldsError = "NotAllLookupFieldsError";

            public const string NotAllowedInImportPathError = "NotAllowedInImportPathError";

            public const string NotAllRequiredInImportError = "NotAllRequiredInImportError";

            public const string NotAuthorNotPrevApprover = "NotAuthorNotPrevApprover";

            public const string NotConverted = "NotConverted";

            public const string NotDefined = "NotDefined";

            public const string Notes = "Notes";

            public const string NotExistsOrEmpty = "NotExistsOrEmpty";

            public const string NotifByEmail = "NotifByEmail";

            public const string NotifComment = "NotifComment";

            public const string Notification = "Notification";

            public const string NotificationByAction = "NotificationByAction";

            public const string NotificationByEvent = "NotificationByEvent";

            public const string NotificationMyNotReadSuffix = "NotificationMyNotReadSuffix";

            public const string NotifWhenLogon = "NotifWhenLogon";

            public const string NotifWhenOnline = "NotifWhenOnline";

            public const string NotMandatoryInImportError = "NotMandatoryInImportError";

            public const string NotReconciled = "NotReconciled";

            public const string NotSet = "NotSet";

            public const string NotTheAuthor = "NotTheAuthor";

            public const string NotUsed = "NotUsed";

            public const string Num = "Num";

            public const string NumberOfBankEntriesImported = "NumberOfBankEntriesImported";

            public const string NumberOfEntitiesDeleted = "NumberOfEntitiesDeleted";

            public const string NumberOfEntitiesExported = "NumberOfEntitiesExported";

            public const string NumberOfEntitiesIgnored = "NumberOfEntitiesIgnored";

            public const string NumberOfEntitiesImported = "NumberOfEntitiesImported";

            public const string NumberOfEntitiesRejected = "NumberOfEntitiesRejected";

            public const string NumberOfEntitiesUpdated = "NumberOfEntitiesUpdated";

            public const string NumberOfEntitiesUpdIgnored = "NumberOfEntitiesUpdIgnored";

            public const string NumeratorField = "NumeratorField";

            public const string Numeric = "Numeric";

            public const string ODBC = "ODBC";

            public const string ODBCMill = "ODBCMill";

            public const string OffclLists = "OffclLists";

            public const string OfficeDocument = "OfficeDocument";

            public const string OldPassword = "OldPassword";

            public const string OnBehalfOf = "OnBehalfOf";

            public const string OnBehalfOfAllowed = "OnBehalfOfAllowed";

            public const string OneToMany = "OneToMany";

            public const string OneToManyExt = "OneToManyExt";

            public const string OneToManyExtLegendDescription = "OneToManyExtLegendDescription";

            public const string OneToManyLegendDescription = "OneToManyLegendDescription";

            public const string OneToManyRelation = "OneToManyRelation";

            public const string OneToManyUDF = "OneToManyUDF";

            public const string OneToManyUDFLegendDescription = "OneToManyUDFLegendDescription";

            public const string OneToOne = "OneToOne";

            public const string OneToOneLegendDescription = "OneToOneLegendDescription";

            public const string OnlyTheAuthor = "OnlyTheAuthor";

            public const string OnlyTopRecords = "OnlyTopRecords";

            public const string OperationCode = "OperationCode";

            public const string OperationCodeEnum_CNCL = "OperationCodeEnum_CNCL";

            public const string OperationCodeEnum_EXPORT = "OperationCodeEnum_EXPORT";

            public const string OperationCodeEnum_IMPORT = "OperationCodeEnum_IMPORT";

            public const string OperationCodeEnum_POSTING = "OperationCodeEnum_POSTING";

            public const string OperationCodeEnum_PRECNCL = "OperationCodeEnum_PRECNCL";

            public const string OperationCodeEnum_PREREC = "OperationCodeEnum_PREREC";

            public const string OperationCodeEnum_REC = "OperationCodeEnum_REC";

            public const string OperationCodeEnum_REIMPORT = "OperationCodeEnum_REIMPORT";

            public const string OperationCodeEnum_REPOSTING = "OperationCodeEnum_REPOSTING";

            public const string OperationCodeEnum_UNDOIMP = "OperationCodeEnum_UNDOIMP";

            public const string OperationCodeEnum_UNDOPOST = "OperationCodeEnum_UNDOPOST";

            public const string OperationRegistry = "OperationRegistry";

            public const string OperationStatistics = "OperationStatistics";

            public const string Operator = "Operator";

            public const string OptionalDescr = "OptionalDescr";

            public const string OptionalShort = "OptionalShort";

            public const string Orange = "Orange";

            public const string Order = "Order";

            public const string OrderBy = "OrderBy";

            public const string OrderDirection = "OrderDirection";

            public const string OrGroupNumber = "OrGroupNumber";

            public const string Origin = "Origin";

            public const string Original = "Original";

            public const string OriginAsMngr = "OriginAsMngr";

            public const string OriginAsRole = "OriginAsRole";

            public const string OriginAsSub = "OriginAsSub";

            public const string OriginDirectlySet = "OriginDirectlySet";

            public const string OriginFlags = "OriginFlags";

            public const string OriginFlags_EditedAmt = "OriginFlags_EditedAmt";

            public const string OriginFlags_EditedDims = "OriginFlags_EditedDims";

            public const string OriginFlags_EditedMisc = "OriginFlags_EditedMisc";

            public const string OriginFlags_NotEdited = "OriginFlags_NotEdited";

            public const string OutgoingFileStateExported = "OutgoingFileStateExported";

            public const string OutgoingFileStateFailed = "OutgoingFileStateFailed";

            public const string OutgoingFileStateInProcess = "OutgoingFileStateInProcess";

            public const string OutgoingFileStateNew = "OutgoingFileStateNew";

            public const string Output = "Output";

            public const string OutputCacheDurationSetting = "OutputCacheDurationSetting";

            public const string OutputCacheDurationSettingHint = "OutputCacheDurationSettingHint";

            public const string OutputFilePresent = "OutputFilePresent";

            public const string Overlapped = "Overlapped";

            public const string OverlappedStart = "OverlappedStart";

            public const string OverlapSrcPath = "OverlapSrcPath";

            public const string PageFooterContent = "PageFooterContent";

            public const string PageFooterStartPage = "PageFooterStartPage";

            public const string PageHeaderContent = "PageHeaderContent";

            public const string PageHeaderStartPage = "PageHeaderStartPage";

            public const string Pages = "Pages";

            public const string PagesDetached = "PagesDetached";

            public const string PageSize = "PageSize";

            public const string PagingDisabled = "PagingDisabled";

            public const string Paramaters = "Paramaters";

            public const string Parameters = "Parameters";

            public const string Params = "Params";

            public const string ParamValuesStr = "ParamValuesStr";

            public const string ParentFolder = "ParentFolder";

            public const string Password = "Password";

            public const string PasswordsDontMatch = "PasswordsDontMatch";

            public const string PasswordTooShort = "PasswordTooShort";

            public const string Path = "Path";

            public const string PaymentsSecuring = "PaymentsSecuring";

            public const string Period = "Period";

            public const string PerItem = "PerItem";

            public const string Permission = "Permission";

            public const string Personal = "Personal";

            public const string PersPrfl = "PersPrfl";

            public const string Picture = "Picture";

            public const string PictureAttachment = "PictureAttachment";

            public const string Pie = "Pie";

            public const string PivotGrid = "PivotGrid";

            public const string PivotTable = "PivotTable";

            public const string Point = "Point";

            public const string Polar = "Polar";

            public const string PolarArea = "PolarArea";

            public const string PolarLine = "PolarLine";

            public const string PolarScatter = "PolarScatter";

            public const string Policies = "Policies";

            public const string Portlet = "Portlet";

            public const string PortletPeriod_AllTime = "PortletPeriod_AllTime";

            public const string PortletPeriod_ThisMonth = "PortletPeriod_ThisMonth";

            public const string PortletPeriod_ThisWeek = "PortletPeriod_ThisWeek";

            public const string PortletPeriod_Today = "PortletPeriod_Today";

            public const string Portlets = "Portlets";

            public const string Portugal = "Portugal";

            public const string Portuguese = "Portuguese";

            public const string Position = "Position";

            public const string PositionInList = "PositionInList";

            public const string PossibleEnumVals = "PossibleEnumVals";

            public const string PossibleEnumValsDetail = "PossibleEnumValsDetail";

            public const string PostedCash = "PostedCash";

            public const string PostedCashPerc = "PostedCashPerc";

            public const string PostedRec = "PostedRec";

            public const string PostedRecPerc = "PostedRecPerc";

            public const string Posting = "Posting";

            public const string PostProcAndFileFieldAreOfDiffTypes = "PostProcAndFileFieldAreOfDiffTypes";

            public const string PostProcRecalcStrategyEnumIgnore = "PostProcRecalcStrategyEnumIgnore";

            public const string PostProcRecalcStrategyEnumRecalcAll = "PostProcRecalcStrategyEnumRecalcAll";

            public const string PostProcRecalcStrategyEnumRecalcChanged = "PostProcRecalcStrategyEnumRecalcChanged";

            public const string PPFieldsDefaultNotSpecified = "PPFieldsDefaultNotSpecified";

            public const string PredefinedColCode = "PredefinedColCode";

            public const string Prefiltering = "Prefiltering";

            public const string Preflts = "Preflts";

            public const string PreReconciliation = "PreReconciliation";

            public const string PreserveSecurityForUsersDeletedInSXCS = "PreserveSecurityForUsersDeletedInSXCS";

            public const string Print = "Print";

            public const string PrintAllExcel = "PrintAllExcel";

            public const string Prio = "Prio";

            public const string Private = "Private";

            public const string Process = "Process";

            public const string Processed = "Processed";

            public const string ProcessedByClint = "ProcessedByClint";

            public const string Processes = "Processes";

            public const string ProcessPms = "ProcessPms";

            public const string ProcFields = "ProcFields";

            public const string ProfileSettings = "ProfileSettings";

            public const string Proirity = "Proirity";

            public const string Property = "Property";

            public const string Property_Path = "Property_Path";

            public const string PropertyFunc = "PropertyFunc";

            public const string PropertyFuncLegendDescription = "PropertyFuncLegendDescription";

            public const string PropertyLegendDescription = "PropertyLegendDescription";

            public const string PropertyName = "PropertyName";

            public const string PropertyPath_Info = "PropertyPath_Info";

            public const string PropertyType = "PropertyType";

            public const string ProposalInsteadReconciliation = "ProposalInsteadReconciliation";

            public const string ProvideLinkToObject = "ProvideLinkToObject";

            public const string Public = "Public";

            public const string PublicAppSetting = "PublicAppSetting";

            public const string PublicDashboardsRights = "PublicDashboardsRights";

            public const string PublicSCSUrl = "PublicSCSUrl";

            public const string PublicSXAUrl = "PublicSXAUrl";

            public const string PublicURLs = "PublicURLs";

            public const string Purple = "Purple";

            public const string Quarter = "Quarter";

            public const string Radar = "Radar";

            public const string RadarArea = "RadarArea";

            public const string RadarColumn = "RadarColumn";

            public const string RadarLine = "RadarLine";

            public const string RawValue = "RawValue";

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

            public const string RcnRuleParamDatePart = "RcnRuleParamDatePart";

            public const string RcnRuleParamEndDate = "RcnRuleParamEndDate";

            public const string RcnRuleParamExpressionToFind = "RcnRuleParamExpressionToFind";

            public const string RcnRuleParamFormat = "RcnRuleParamFormat";

            public const string RcnRuleParamLength = "RcnRuleParamLength";

            public const string RcnRuleParamOption = "RcnRuleParamOption";

            public const string RcnRuleParamStartPosition = "RcnRuleParamStartPosition";

            public const string RcnRuleParamToString = "RcnRuleParamToString";

            public const string RcnRuleParamTrimingSymbol = "RcnRuleParamTrimingSymbol";

            public const string Ready = "Ready";

            public const string ReasonCode = "ReasonCode";

            public const string Reasons = "Reasons";

            public const string ReasonsCount = "ReasonsCount";

            public const string ReasonsHash = "ReasonsHash";

            public const string RecalcStrategy = "RecalcStrategy";

            public const string RecErrDiscrepancyNotAllowedd = "RecErrDiscrepancyNotAllowedd";

            public const string RecErrDiscrepancyNotZero = "RecErrDiscrepancyNotZero";

            public const string RecErrDiscrepancyNotZeroFunc = "RecErrDiscrepancyNotZeroFunc";

            public const string ReconciledEntityDefStatus_NotReconciled = "ReconciledEntityDefStatus_NotReconciled";

            public const string ReconciledEntityDefStatus_Reconciled = "ReconciledEntityDefStatus_Reconciled";

            public const string ReconciledEntityState_Canceled = "ReconciledEntityState_Canceled";

            public const string ReconciledEntityState_CancellationProposal = "ReconciledEntityState_CancellationProposal";

            public const string ReconciledEntityState_NotReconciled = "ReconciledEntityState_NotReconciled";

            public const string ReconciledEntityState_PreCanceled = "ReconciledEntityState_PreCanceled";

            public const string ReconciledEntityState_PreReconciled = "ReconciledEntityState_PreReconciled";

            public const string ReconciledEntityState_ProposalCancellation = "ReconciledEntityState_ProposalCancellation";

            public const string ReconciledEntityState_Reconciled = "ReconciledEntityState_Reconciled";

            public const string ReconciledEntityState_ReconciliationProposal = "ReconciledEntityState_ReconciliationProposal";

            public const string Reconciliation = "Reconciliation";

            public const string ReconciliationDate = "ReconciliationDate";

            public const string ReconciliationRules = "ReconciliationRules";

            public const string ReconProposition = "ReconProposition";

            public const string RecResultDescriptionHeader = "RecResultDescriptionHeader";

            public const string RecState = "RecState";

            public const string Red = "Red";

            public const string ReEncryptFiles = "ReEncryptFiles";

            public const string Ref = "Ref";

            public const string ReferenceTaskId = "ReferenceTaskId";

            public const string RefObjectControllerName = "RefObjectControllerName";

            public const string Reimport = "Reimport";

            public const string ReimportAll = "ReimportAll";

            public const string ReimportAllRejects = "ReimportAllRejects";

            public const string ReimportChecked = "ReimportChecked";

            public const string ReimportFailed = "ReimportFailed";

            public const string ReimportImpossible = "ReimportImpossible";

            public const string ReimportSuccess = "ReimportSuccess";

            public const string Reject = "Reject";

            public const string RejectDescrCannotResolveCalcFromFields = "RejectDescrCannotResolveCalcFromFields";

            public const string RejectDescrCannotResolveDetail = "RejectDescrCannotResolveDetail";

            public const string RejectDescrCannotResolveEntity = "RejectDescrCannotResolveEntity";

            public const string RejectDescrCannotResolveEntityByCombinationOfTwoFields = "RejectDescrCannotResolveEntityByCombinationOfTwoFields";

            public const string RejectDescrDuplicateFoundByProperty = "RejectDescrDuplicateFoundByProperty";

            public const string RejectDescrMultipleDuplicates = "RejectDescrMultipleDuplicates";

            public const string RejectDescrMultipleEntitiesFound = "RejectDescrMultipleEntitiesFound";

            public const string RejectDescrRejectedByDuplicateStrategy = "RejectDescrRejectedByDuplicateStrategy";

            public const string RejectDescrRejectedByNoCondition = "RejectDescrRejectedByNoCondition";

            public const string RejectDescrRejectedByNoEffect = "RejectDescrRejectedByNoEffect";

            public const string RejectDescrRejectedByPrefilter = "RejectDescrRejectedByPrefilter";

            public const string RejectDescrRejectedByRights = "RejectDescrRejectedByRights";

            public const string RejectDescrWrongReferenceField = "RejectDescrWrongReferenceField";

            public const string Rejected = "Rejected";

            public const string RejectedEntriesCash = "RejectedEntriesCash";

            public const string RejectedEntriesRec = "RejectedEntriesRec";

            public const string RejectedStatementsCash = "RejectedStatementsCash";

            public const string RejectedStatementsRec = "RejectedStatementsRec";

            public const string RejectIsAlreadyDeleted_NoDelete = "RejectIsAlreadyDeleted_NoDelete";

            public const string RejectIsAlreadyImported_NoDelete = "RejectIsAlreadyImported_NoDelete";

            public const string RejectRight = "RejectRight";

            public const string RejectsBatchFilter = "RejectsBatchFilter";

            public const string RejectsBatchFilterByCorrected = "RejectsBatchFilterByCorrected";

            public const string RejectsBatchFilterSameReasons = "RejectsBatchFilterSameReasons";

            public const string RejectsBatchFilterSelectedRejects = "RejectsBatchFilterSelectedRejects";

            public const string RejectsPresent = "RejectsPresent";

            public const string RejectsRemoved = "RejectsRemoved";

            public const string RejectsSelected = "RejectsSelected";

            public const string RejectStateImportedWithEdit = "RejectStateImportedWithEdit";

            public const string RejectStateModified = "RejectStateModified";

            public const string RejectStateNew = "RejectStateNew";

            public const string RejectStatePermanent = "RejectStatePermanent";

            public const string RejectStateReimportFailed = "RejectStateReimportFailed";

            public const string RejectWithoutFile_NoDelete = "RejectWithoutFile_NoDelete";

            public const string RememberCollapsedGroups = "RememberCollapsedGroups";

            public const string RemoveJobResults = "RemoveJobResults";

            public const string RemoveJobsResults = "RemoveJobsResults";

            public const string RemoveOperationResults = "RemoveOperationResults";

            public const string RemoveOperationsResults = "RemoveOperationsResults";

            public const string RenderTicketInNotification = "RenderTicketInNotification";

            public const string Report = "Report";

            public const string Report_NoDataMessage = "Report_NoDataMessage";

            public const string ReportDateFormula = "ReportDateFormula";

            public const string Reports = "Reports";

            public const string RequestParams = "RequestParams";

            public const string RequestUrl = "RequestUrl";

            public const string RequiredResource = "RequiredResource";

            public const string ResetPasswordUrl = "ResetPasswordUrl";

            public const string ResourceIsLocked = "ResourceIsLocked";

            public const string ResTp = "ResTp";

            public const string Result = "Result";

            public const string Return_Type = "Return_Type";

            public const string RevisionDataEx = "RevisionDataEx";

            public const string RevisionDateTime = "RevisionDateTime";

            public const string RevisionNumber = "RevisionNumber";

            public const string RevisionType = "RevisionType";

            public const string Right = "Right";

            public const string RightGroupingType = "RightGroupingType";

            public const string Rights = "Rights";

            public const string RightsCategory_Administration = "RightsCategory_Administration";

            public const string RightsCategory_Analysis = "RightsCategory_Analysis";

            public const string RightsCategory_MainInfo = "RightsCategory_MainInfo";

            public const string RightsCategory_Portlet = "RightsCategory_Portlet";

            public const string RightsCategory_Process = "RightsCategory_Process";

            public const string RightsCategory_Report = "RightsCategory_Report";

            public const string RightsCategory_Setup = "RightsCategory_Setup";

            public const string RightsCategory_SetupImpExp = "RightsCategory_SetupImpExp";

            public const string RightsCategory_SetupMarket = "RightsCategory_SetupMarket";

            public const string RightsCategory_SetupRec = "RightsCategory_SetupRec";

            public const string RightsCategory_SetupSecurity = "RightsCategory_SetupSecurity";

            public const string RightsCategory_SetupTypes = "RightsCategory_SetupTypes";

            public const string RightsContainer = "RightsContainer";

            public const string RightType = "RightType";

            public const string RightValue = "RightValue";

            public const string RightValueNotEnumError = "RightValueNotEnumError";

            public const string RoleDescr_AdminWithoutSby = "RoleDescr_AdminWithoutSby";

            public const string RoleDescr_LogAdmin = "RoleDescr_LogAdmin";

            public const string RoleDescr_LogView = "RoleDescr_LogView";

            public const string RoleDescr_PubDashAdmin = "RoleDescr_PubDashAdmin";

            public const string RoleDescr_PubDashView = "RoleDescr_PubDashView";

            public const string RoleDescr_SecurityPolicyAdmin = "RoleDescr_SecurityPolicyAdmin";

            public const string RoleDescr_SecurityPolicyView = "RoleDescr_SecurityPolicyView";

            public const string RoleDescr_UserAdmin = "RoleDescr_UserAdmin";

            public const string RoleDescr_UserView = "RoleDescr_UserView";

            public const string RollbackApprovalRight = "RollbackApprovalRight";

            public const string RollbackApproved = "RollbackApproved";

            public const string RollbackValidators = "RollbackValidators";

            public const string Round = "Round";

            public const string RowType = "RowType";

            public const string RowTypeDefault = "RowTypeDefault";

            public const string Rule = "Rule";

            public const string Rules = "Rules";

            public const string RuleType = "RuleType";

            public const string RunAs = "RunAs";

            public const string RunCount = "RunCount";

            public const string RunDate = "RunDate";

            public const string RunExport = "RunExport";

            public const string RunID = "RunID";

            public const string RunImport = "RunImport";

            public const string RunRcn = "RunRcn";

            public const string RunRcnAs = "RunRcnAs";

            public const string RunRemoveOperationsResultsJobIds = "RunRemoveOperationsResultsJobIds";

            public const string RunRemoveOperationsResultsMessage = "RunRemoveOperationsResultsMessage";

            public const string RunRemoveOperationsResultsNotifTitle = "RunRemoveOperationsResultsNotifTitle";

            public const string RunUndo = "RunUndo";

            public const string SageIdEmail = "SageIdEmail";

            public const string Sandbox = "Sandbox";

            public const string SaveAll = "SaveAll";

            public const string SByDefForPolicyDefs = "SByDefForPolicyDefs";

            public const string SByDefForPolicyNewlyCreatedSByType = "SByDefForPolicyNewlyCreatedSByType";

            public const string SByDefForPolicySByType = "SByDefForPolicySByType";

            public const string SByNewlyCreatedTypeAllow = "SByNewlyCreatedTypeAllow";

            public const string SByNewlyCreatedTypeDeny = "SByNewlyCreatedTypeDeny";

            public const string SByNewlyCreatedTypeIgnore = "SByNewlyCreatedTypeIgnore";

            public const string SByTypeAllowAll = "SByTypeAllowAll";

            public const string SByTypeConfigure = "SByTypeConfigure";

            public const string SByTypeDenyAll = "SByTypeDenyAll";

            public const string SByTypeNo = "SByTypeNo";

            public const string Scatter = "Scatter";

            public const string ScatterLine = "ScatterLine";

            public const string Schedule = "Schedule";

            public const string Schedule_IsActivatedByDefault = "Schedule_IsActivatedByDefault";

            public const string Schedule_IsActivatedByDefault_Hint = "Schedule_IsActivatedByDefault_Hint";

            public const string SchedullerTooltipDateFrom = "SchedullerTooltipDateFrom";

            public const string SchedullerTooltipDateTo = "SchedullerTooltipDateTo";

            public const string SchedullerTooltipFormula = "SchedullerTooltipFormula";

            public const string SchedullerTooltipIsAllowed = "SchedullerTooltipIsAllowed";

            public const string SchedullerTooltipTimeFrom = "SchedullerTooltipTimeFrom";

            public const string SchedullerTooltipTimeTo = "SchedullerTooltipTimeTo";

            public const string Script = "Script";

            public const string SearchPattern = "SearchPattern";

            public const string Second = "Second";

            public const string SecPolicyGlobalExists = "SecPolicyGlobalExists";

            public const string SecuritiesBy = "SecuritiesBy";

            public const string SecurityPolicies = "SecurityPolicies";

            public const string SecurityToken = "SecurityToken";

            public const string SecurityViewerSummaryRights = "SecurityViewerSummaryRights";

            public const string SelectTcktToRenderInNotif = "SelectTcktToRenderInNotif";

            public const string SelectTemplate = "SelectTemplate";

            public const string SelectUserForBatchTask = "SelectUserForBatchTask";

            public const string SEPAZone = "SEPAZone";

            public const string SerialNumber = "SerialNumber";

            public const string SeriaType = "SeriaType";

            public const string SeriesAxis = "SeriesAxis";

            public const string SeriesAxis_Info = "SeriesAxis_Info";

            public const string ServerGrouping = "ServerGrouping";

            public const string ServerSideCondition = "ServerSideCondition";

            public const string ServiceBankFilesManagement = "ServiceBankFilesManagement";

            public const string ServiceBaseAddress = "ServiceBaseAddress";

            public const string ServiceConfig = "ServiceConfig";

            public const string ServiceInfo = "ServiceInfo";

            public const string ServiceProcedures = "ServiceProcedures";

            public const string ServiceWorkflows = "ServiceWorkflows";

            public const string SetAsDefault = "SetAsDefault";

            public const string SetInstanceToUseGroupings = "SetInstanceToUseGroupings";

            public const string SettingAddComments = "SettingAddComments";

            public const string SettingAddCommentsHint = "SettingAddCommentsHint";

            public const string SettingAddHeaders = "SettingAddHeaders";

            public const string SettingAddHeadersHint = "SettingAddHeadersHint";

            public const string SettingAddId = "SettingAddId";

            public const string SettingAddIdHint = "SettingAddIdHint";

            public const string SettingApplyTableFormat = "SettingApplyTableFormat";

            public const string SettingBalEngAllowCorrectionBalanceRecords = "SettingBalEngAllowCorrectionBalanceRecords";

            public const string SettingBalEngAllowCorrectionBalanceRecordsDescription = "SettingBalEngAllowCorrectionBalanceRecordsDescription";

            public const string SettingBalEngAllowEntriesBeforeInitialBalance = "SettingBalEngAllowEntriesBeforeInitialBalance";

            public const string SettingBalEngAllowEntriesBeforeInitialBalanceDescription = "SettingBalEngAllowEntriesBeforeInitialBalanceDescription";

            public const string SettingBalEngAllowInitialBalanceChange = "SettingBalEngAllowInitialBalanceChange";

            public const string SettingBalEngAllowInitialBalanceChangeDescription1 = "SettingBalEngAllowInitialBalanceChangeDescription1";

            public const string SettingBalEngAllowInitialBalanceChangeDescription2 = "SettingBalEngAllowInitialBalanceChangeDescription2";

            public const string SettingBalEngCorrectionBalRecordsIsForbiden = "SettingBalEngCorrectionBalRecordsIsForbiden";

            public const string SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculation = "SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculation";

            public const string SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculationComment = "SettingBalEngEntriesCreatedBeforeInitialBalanceNotUsedInBalCalculationComment";

            public const string SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationCash = "SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationCash";

            public const string SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationDescription = "SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationDescription";

            public const string SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationRec = "SettingBalEngEntriesWithLessThenInotialDatesUsedInBalCalculationRec";

            public const string SettingBalEngInitialBalanceModificationForbidenInOtherDay = "SettingBalEngInitialBalanceModificationForbidenInOtherDay";

            public const string SettingBalEngSettingCanBeChangedOnlyBeforeAnyInitialBalCreated = "SettingBalEngSettingCanBeChangedOnlyBeforeAnyInitialBalCreated";

            public const string SettingBankImpAutomaticPostingDisabled = "SettingBankImpAutomaticPostingDisabled";

            public const string SettingBankImpAutomaticPostingDisabledHint = "SettingBankImpAutomaticPostingDisabledHint";

            public const string SettingBankImpBalancesAmountsContinuityCheck = "SettingBankImpBalancesAmountsContinuityCheck";

            public const string SettingBankImpBalancesAmountsContinuityCheckHint = "SettingBankImpBalancesAmountsContinuityCheckHint";

            public const string SettingBankImpBalancesDatesContinuityCheck = "SettingBankImpBalancesDatesContinuityCheck";

            public const string SettingBankImpBalancesDatesContinuityCheckHint = "SettingBankImpBalancesDatesContinuityCheckHint";

            public const string SettingBankImpReversAmountsPost = "SettingBankImpReversAmountsPost";

            public const string SettingBatchTaskDefTimeZone = "SettingBatchTaskDefTimeZone";

            public const string SettingBatchTaskHideSchedule = "SettingBatchTaskHideSchedule";

            public const string SettingBatchTaskHideScheduleHint = "SettingBatchTaskHideScheduleHint";

            public const string SettingBatchTasksDefaultUser = "SettingBatchTasksDefaultUser";

            public const string SettingBatchTasksDefaultUserHint = "SettingBatchTasksDefaultUserHint";

            public const string SettingCombineDetailNameWithHeader = "SettingCombineDetailNameWithHeader";

            public const string SettingDebugElements = "SettingDebugElements";

            public const string SettingDebugElementsHint = "SettingDebugElementsHint";

            public const string SettingDefaultDirectionExpense = "SettingDefaultDirectionExpense";

            public const string SettingDefaultDirectionIncome = "SettingDefaultDirectionIncome";

            public const string SettingDirectionCanBeRedefiedHint = "SettingDirectionCanBeRedefiedHint";

            public const string SettingDirectionExpese = "SettingDirectionExpese";

            public const string SettingDirectionExpeseHint = "SettingDirectionExpeseHint";

            public const string SettingDirectionIncome = "SettingDirectionIncome";

            public const string SettingDirectionIncomeHint = "SettingDirectionIncomeHint";

            public const string SettingDuplNMasterFieldsTo1stDetailHeader = "SettingDuplNMasterFieldsTo1stDetailHeader";

            public const string SettingEmailFromAddress = "SettingEmailFromAddress";

            public const string SettingEmailFromAddressHint = "SettingEmailFromAddressHint";

            public const string SettingEmailIISPickupDirectory = "SettingEmailIISPickupDirectory";

            public const string SettingEmailSMTPPort = "SettingEmailSMTPPort";

            public const string SettingEmailSMTPPortHint = "SettingEmailSMTPPortHint";

            public const string SettingEmailSMTPUrl = "SettingEmailSMTPUrl";

            public const string SettingEmailSMTPUrlHint = "SettingEmailSMTPUrlHint";

            public const string SettingEmailUseIISPickup = "SettingEmailUseIISPickup";

            public const string SettingEmailUseIISPickupDescription = "SettingEmailUseIISPickupDescription";

            public const string SettingEmailUserName = "SettingEmailUserName";

            public const string SettingEmailUserNameHint = "SettingEmailUserNameHint";

            public const string SettingEmailUserPassword = "SettingEmailUserPassword";

            public const string SettingEmailUseSSL = "SettingEmailUseSSL";

            public const string SettingEmailUseSSLHint = "SettingEmailUseSSLHint";

            public const string SettingEnforceXRTLoginWebHint = "SettingEnforceXRTLoginWebHint";

            public const string SettingExcludeActualFlows = "SettingExcludeActualFlows";

            public const string SettingExcludeActualFlowsHint = "SettingExcludeActualFlowsHint";

            public const string SettingHideGridAfterFilterChanged = "SettingHideGridAfterFilterChanged";

            public const string SettingHideGridAfterFilterChangedHint = "SettingHideGridAfterFilterChangedHint";

            public const string SettingHideMasterRow = "SettingHideMasterRow";

            public const string SettingId = "SettingId";

            public const string SettingInternalSXAUrlHint = "SettingInternalSXAUrlHint";

            public const string SettingPostingIgnoredForAbsentAccounts = "SettingPostingIgnoredForAbsentAccounts";

            public const string SettingPostingIgnoredForAbsentAccountsHint = "SettingPostingIgnoredForAbsentAccountsHint";

            public const string SettingPostingIgnoredForAccountsNotUsedInModule = "SettingPostingIgnoredForAccountsNotUsedInModule";

            public const string SettingPostingIgnoredForAccountsNotUsedInModuleHint = "SettingPostingIgnoredForAccountsNotUsedInModuleHint";

            public const string SettingPreserveSecurityForUsersDeletedInSXCSHint = "SettingPreserveSecurityForUsersDeletedInSXCSHint";

            public const string SettingPrintAllExcelPrefix = "SettingPrintAllExcelPrefix";

            public const string SettingPrintAllExcelPrefixHint = "SettingPrintAllExcelPrefixHint";

            public const string SettingPublicSCSUrlHint = "SettingPublicSCSUrlHint";

            public const string SettingPublicSXAUrlHint = "SettingPublicSXAUrlHint";

            public const string SettingRegionalSettings = "SettingRegionalSettings";

            public const string SettingRegionalSettingsHint = "SettingRegionalSettingsHint";

            public const string SettingRememberXEyeMode = "SettingRememberXEyeMode";

            public const string SettingRememberXEyeModeHint = "SettingRememberXEyeModeHint";

            public const string SettingResetPasswordUrlHint = "SettingResetPasswordUrlHint";

            public const string SettingReversAmountsCancelationBTC = "SettingReversAmountsCancelationBTC";

            public const string Settings = "Settings";

            public const string SettingsBalEngineCategory = "SettingsBalEngineCategory";

            public const string SettingsDirection = "SettingsDirection";

            public const string SettingsEmailCategory = "SettingsEmailCategory";

            public const string SettingsEmailCredsCategory = "SettingsEmailCredsCategory";

            public const string SettingsExcelExportCategory = "SettingsExcelExportCategory";

            public const string SettingsGeneralCategory = "SettingsGeneralCategory";

            public const string SettingShowDateTimeAsUTC = "SettingShowDateTimeAsUTC";

            public const string SettingShowDateTimeAsUTCHint = "SettingShowDateTimeAsUTCHint";

            public const string SettingShowJSONImpExp = "SettingShowJSONImpExp";

            public const string SettingShowJSONImpExpHint = "SettingShowJSONImpExpHint";

            public const string SettingShowNotEnoughUserRightForAction = "SettingShowNotEnoughUserRightForAction";

            public const string SettingShowNotEnoughUserRightForActionHint = "SettingShowNotEnoughUserRightForActionHint";

            public const string SettingShowRecApprovalMessage = "SettingShowRecApprovalMessage";

            public const string SettingShowRecApprovalMessageHint = "SettingShowRecApprovalMessageHint";

            public const string SettingsImport = "SettingsImport";

            public const string SettingSlidingDateShowCalcDate = "SettingSlidingDateShowCalcDate";

            public const string SettingSlidingDateShowCalcDateHint = "SettingSlidingDateShowCalcDateHint";

            public const string SettingsLocalizationCategory = "SettingsLocalizationCategory";

            public const string SettingsRecEngine = "SettingsRecEngine";

            public const string SettingsShowChangePreRecGroupMessage = "SettingsShowChangePreRecGroupMessage";

            public const string SettingsShowChangePreRecGroupMessageHint = "SettingsShowChangePreRecGroupMessageHint";

            public const string SettingsVisualCategory = "SettingsVisualCategory";

            public const string SettingsXEyeCategory = "SettingsXEyeCategory";

            public const string SettingUseTemplates = "SettingUseTemplates";

            public const string SettingXEyeExcludeInitiator = "SettingXEyeExcludeInitiator";

            public const string SettingXEyeExcludeInitiatorHint = "SettingXEyeExcludeInitiatorHint";

            public const string Setup = "Setup";

            public const string SheetName = "SheetName";

            public const string Shift = "Shift";

            public const string ShortenDecimal = "ShortenDecimal";

            public const string ShowCodesInsteadLink = "ShowCodesInsteadLink";

            public const string ShowNotificationIf = "ShowNotificationIf";

            public const string ShowTotalAggregates = "ShowTotalAggregates";

            public const string SimpleRight = "SimpleRight";

            public const string SkipApproval = "SkipApproval";

            public const string Smooth = "Smooth";

            public const string SmoothLine = "SmoothLine";

            public const string Sortings = "Sortings";

            public const string SortOrder = "SortOrder";

            public const string SourceClassId = "SourceClassId";

            public const string SourceEntityId = "SourceEntityId";

            public const string SourceField = "SourceField";

            public const string Spacy = "Spacy";

            public const string Spain = "Spain";

            public const string Spanish = "Spanish";

            public const string Specified = "Specified";

            public const string SpecifiedView = "SpecifiedView";

            public const string SpecifiedViewA = "SpecifiedViewA";

            public const string SpecifiedViewB = "SpecifiedViewB";

            public const string SqlInSizeSetting = "SqlInSizeSetting";

            public const string Standard = "Standard";

            public const string Start = "Start";

            public const string StartDateTime = "StartDateTime";

            public const string StartTime = "StartTime";

            public const string State = "State";

            public const string StatementOrigin_Balancing = "StatementOrigin_Balancing";

            public const string StatementOrigin_Imported = "StatementOrigin_Imported";

            public const string StatementOrigin_ImportedEdtAmount = "StatementOrigin_ImportedEdtAmount";

            public const string StatementOrigin_ImportedEdtMisc = "StatementOrigin_ImportedEdtMisc";

            public const string StatementOrigin_InitialOrCorrection = "StatementOrigin_InitialOrCorrection";

            public const string StatementOrigin_ManualCreated = "StatementOrigin_ManualCreated";

            public const string StatementRelation = "StatementRelation";

            public const string Statements = "Statements";

            public const string Status = "Status";

            public const string StatusName = "StatusName";

            public const string Step = "Step";

            public const string Steps = "Steps";

            public const string Stop = "Stop";

            public const string StoreOutFile = "StoreOutFile";

            public const string Strategies = "Strategies";

            public const string Strategy = "Strategy";

            public const string StrctDupStrtgRecalculation = "StrctDupStrtgRecalculation";

            public const string StrctFldTpDetailEnd = "StrctFldTpDetailEnd";

            public const string StrctFldTpDetailSeparator = "StrctFldTpDetailSeparator";

            public const string StrctFldTpDetailStart = "StrctFldTpDetailStart";

            public const string StrctFldTpDummy = "StrctFldTpDummy";

            public const string StrctFldTpProperty = "StrctFldTpProperty";

            public const string StrctFldTpRowStart = "StrctFldTpRowStart";

            public const string StrctUsgTpBoth = "StrctUsgTpBoth";

            public const string StrctUsgTpExport = "StrctUsgTpExport";

            public const string StrctUsgTpImport = "StrctUsgTpImport";

            public const string String = "String";

            public const string Structure_BooleanFormat_Help = "Structure_BooleanFormat_Help";

            public const string Structure_CheckImportDuplicates_Help = "Structure_CheckImportDuplicates_Help";

            public const string Structure_ClintScriptPath_Help = "Structure_ClintScriptPath_Help";

            public const string Structure_DecimalFormat_Help = "Structure_DecimalFormat_Help";

            public const string Structure_DecimalFormatAmounts_Help = "Structure_DecimalFormatAmounts_Help";

            public const string Structure_DecimalsNumber_Help = "Structure_DecimalsNumber_Help";

            public const string Structure_DecimalsNumberAmounts_Help = "Structure_DecimalsNumberAmounts_Help";

            public const string Structure_ImportHelperName_Help = "Structure_ImportHelperName_Help";

            public const string StructureCode = "StructureCode";

            public const string StructuredSubGroup = "StructuredSubGroup";

            public const string StructureDupStrtg_Condition_Tooltip = "StructureDupStrtg_Condition_Tooltip";

            public const string StructureDupStrtg_Order_Tooltip = "StructureDupStrtg_Order_Tooltip";

            public const string StructureDupStrtg_Recalculation_Tooltip = "StructureDupStrtg_Recalculation_Tooltip";

            public const string StructureDupStrtg_Strategy_Tooltip = "StructureDupStrtg_Strategy_Tooltip";

            public const string StructureDupStrtg_UpdateFields_Tooltip = "StructureDupStrtg_UpdateFields_Tooltip";

            public const string StructureInBatchTask = "StructureInBatchTask";

            public const string StructureInImportExport = "StructureInImportExport";

            public const string StructureInImportFolder = "StructureInImportFolder";

            public const string StructureParsingFailed = "StructureParsingFailed";

            public const string StructurePostFld_Default_Tooltip = "StructurePostFld_Default_Tooltip";

            public const string StructurePostFld_FileFieldPath_Tooltip = "StructurePostFld_FileFieldPath_Tooltip";

            public const string StructurePostFld_Type_Tooltip = "StructurePostFld_Type_Tooltip";

            public const string StructurePrefStrtg_Condition_Tooltip = "StructurePrefStrtg_Condition_Tooltip";

            public const string StructurePrefStrtg_Order_Tooltip = "StructurePrefStrtg_Order_Tooltip";

            public const string StructurePrefStrtg_Strategy_Tooltip = "StructurePrefStrtg_Strategy_Tooltip";

            public const string StructureRowField_AltKeyDupStrategyKey_Tooltip = "StructureRowField_AltKeyDupStrategyKey_Tooltip";

            public const string StructureRowField_Condition_Tooltip = "StructureRowField_Condition_Tooltip";

            public const string StructureRowField_Converters_Tooltip = "StructureRowField_Converters_Tooltip";

            public const string StructureRowField_DefaultValue_Tooltip = "StructureRowField_DefaultValue_Tooltip";

            public const string StructureRowField_Format_Tooltip = "StructureRowField_Format_Tooltip";

            public const string StructureRowField_IsIncluded_Tooltip = "StructureRowField_IsIncluded_Tooltip";

            public const string StructureRowField_IsMandatory_Tooltip = "StructureRowField_IsMandatory_Tooltip";

            public const string Substring = "Substring";

            public const string Success = "Success";

            public const string SuccessEvent = "SuccessEvent";

            public const string Sum1 = "Sum1";

            public const string Sum2 = "Sum2";

            public const string SuppressScheduling = "SuppressScheduling";

            public const string SXCSSynchronization = "SXCSSynchronization";

            public const string System = "System";

            public const string TargetClassId = "TargetClassId";

            public const string TargetEntityId = "TargetEntityId";

            public const string TargetField = "TargetField";

            public const string TargetUserProperty = "TargetUserProperty";

            public const string TemplateEntityTypeMustBeSameAsUdfEntityType = "TemplateEntityTypeMustBeSameAsUdfEntityType";

            public const string TempLineNumber = "TempLineNumber";

            public const string Tenant = "Tenant";

            public const string TestImport = "TestImport";

            public const string Text = "Text";

            public const string TextFile = "TextFile";

            public const string ThrdPrtsSecuring = "ThrdPrtsSecuring";

            public const string Thread = "Thread";

            public const string TicketEntityDoesntMatchCondition = "TicketEntityDoesntMatchCondition";

            public const string TicketGroupingTemplate = "TicketGroupingTemplate";

            public const string TicketTemplate = "TicketTemplate";

            public const string TicketTemplate_Condition_Hint = "TicketTemplate_Condition_Hint";

            public const string TicketTemplate_IsDefault_Hint = "TicketTemplate_IsDefault_Hint";

            public const string TicketTemplate_IsSubTicket_Hint = "TicketTemplate_IsSubTicket_Hint";

            public const string TicketTemplate_Mode_Hint = "TicketTemplate_Mode_Hint";

            public const string TimeoutInMinBetweenLoggingMemorySetting = "TimeoutInMinBetweenLoggingMemorySetting";

            public const string TimeoutInMinBetweenLoggingMemorySettingHint = "TimeoutInMinBetweenLoggingMemorySettingHint";

            public const string TimePeriod = "TimePeriod";

            public const string TimeZoneId = "TimeZoneId";

            public const string Title = "Title";

            public const string ToApprove = "ToApprove";

            public const string ToComplete = "ToComplete";

            public const string ToDate = "ToDate";

            public const string ToDelete = "ToDelete";

            public const string ToEmail = "ToEmail";

            public const string ToModify = "ToModify";

            public const string TooFewNonAlphanumericCharacters = "TooFewNonAlphanumericCharacters";

            public const string Tooltip_StrctFldTpDetailEnd = "Tooltip_StrctFldTpDetailEnd";

            public const string Tooltip_StrctFldTpDetailSeparator = "Tooltip_StrctFldTpDetailSeparator";

            public const string Tooltip_StrctFldTpDetailStart = "Tooltip_StrctFldTpDetailStart";

            public const string Tooltip_StrctFldTpDummy = "Tooltip_StrctFldTpDummy";

            public const string Tooltip_StrctFldTpProperty = "Tooltip_StrctFldTpProperty";

            public const string Tooltip_StrctFldTpRowStart = "Tooltip_StrctFldTpRowStart";

            public const string Total = "Total";

            public const string TotalCancelations = "TotalCancelations";

            public const string TotalDiscrepancy = "TotalDiscrepancy";

            public const string TotalPreCancelations = "TotalPreCancelations";

            public const string TotalPreReconcilied = "TotalPreReconcilied";

            public const string TotalReconcilied = "TotalReconcilied";

            public const string TransactionAtTisk = "TransactionAtTisk";

            public const string TreatmentFailed = "TreatmentFailed";

            public const string Trim = "Trim";

            public const string TrnAmount = "TrnAmount";

            public const string Type = "Type";

            public const string Types = "Types";

            public const string UDF = "UDF";

            public const string UdfCalculatedValueMode = "UdfCalculatedValueMode";

            public const string UDFDef = "UDFDef";

            public const string UDFDef_CalculatedVal_Hint = "UDFDef_CalculatedVal_Hint";

            public const string UDFDef_DefaultVal_Hint = "UDFDef_DefaultVal_Hint";

            public const string UDFDef_IsReadOnly_Hint = "UDFDef_IsReadOnly_Hint";

            public const string UDFDef_RecalculationType_Hint = "UDFDef_RecalculationType_Hint";

            public const string UDFDef_ValidationScript_Hint = "UDFDef_ValidationScript_Hint";

            public const string UDFDef_ValueMode_Hint = "UDFDef_ValueMode_Hint";

            public const string UDFDictionary = "UDFDictionary";

            public const string UDFDictionaryValue = "UDFDictionaryValue";

            public const string UDFLegendDescription = "UDFLegendDescription";

            public const string UdfRecalculationType = "UdfRecalculationType";

            public const string UDFs = "UDFs";

            public const string UdfTemplate = "UdfTemplate";

            public const string UDFTp = "UDFTp";

            public const string UDFTpBase = "UDFTpBase";

            public const string UDFType = "UDFType";

            public const string Underline = "Underline";

            public const string UndoFilePostingImport = "UndoFilePostingImport";

            public const string UndoFilesPostingImport = "UndoFilesPostingImport";

            public const string UndoImportFromBankAreaCannotBeDone = "UndoImportFromBankAreaCannotBeDone";

            public const string UndoPosting = "UndoPosting";

            public const string UndoPostingFailed = "UndoPostingFailed";

            public const string UndoPostingImpossibleByDelCond = "UndoPostingImpossibleByDelCond";

            public const string UndoPostings = "UndoPostings";

            public const string UniquePropertyDuplicated = "UniquePropertyDuplicated";

            public const string Unknown = "Unknown";

            public const string UnknownEntryGenericType = "UnknownEntryGenericType";

            public const string UnknownStructureField = "UnknownStructureField";

            public const string Unreconcilation = "Unreconcilation";

            public const string Updated = "Updated";

            public const string UpdatedOk = "UpdatedOk";

            public const string UpdateFields = "UpdateFields";

            public const string UpdateLayout = "UpdateLayout";

            public const string UpdaterCode = "UpdaterCode";

            public const string US = "US";

            public const string USA = "USA";

            public const string UsedIn = "UsedIn";

            public const string UsedStructVer = "UsedStructVer";

            public const string UseGroupings = "UseGroupings";

            public const string UseInBalanceTrn = "UseInBalanceTrn";

            public const string UseInBalanceVal = "UseInBalanceVal";

            public const string UseLocalizationConstInsteadOfValue = "UseLocalizationConstInsteadOfValue";

            public const string User = "User";

            public const string UserCode = "UserCode";

            public const string UserDefinedColType = "UserDefinedColType";

            public const string UserHasTwoRolesWith4yPolicyErrorMsg = "UserHasTwoRolesWith4yPolicyErrorMsg";

            public const string UserHost = "UserHost";

            public const string UserInterfaceLang = "UserInterfaceLang";

            public const string UserIP = "UserIP";

            public const string UserNotification = "UserNotification";

            public const string UserNotifications = "UserNotifications";

            public const string UserOrigin = "UserOrigin";

            public const string UserProfile = "UserProfile";

            public const string UserProfileLabel = "UserProfileLabel";

            public const string UserRoles = "UserRoles";

            public const string Users = "Users";

            public const string UsersActions = "UsersActions";

            public const string UserSecurityInfo = "UserSecurityInfo";

            public const string UserTechInfo = "UserTechInfo";

            public const string UserValidator = "UserValidator";

            public const string UserValidator_ConditionResultValue = "UserValidator_ConditionResultValue";

            public const string UserValidator_Conds_Hint = "UserValidator_Conds_Hint";

            public const string UserValidator_IsErrorIfConditionTrue_Hint = "UserValidator_IsErrorIfConditionTrue_Hint";

            public const string UserValidators = "UserValidators";

            public const string UseSetup = "UseSetup";

            public const string UseTemplate = "UseTemplate";

            public const string Validation = "Validation";

            public const string ValidationAllStatementsMustHaveSameAccount = "ValidationAllStatementsMustHaveSameAccount";

            public const string ValidationEntitiesNotFoundInProposal = "ValidationEntitiesNotFoundInProposal";

            public const string ValidationErrAccNotFilled = "ValidationErrAccNotFilled";

            public const string ValidationErrAnyStatement = "ValidationErrAnyStatement";

            public const string ValidationErrAnyStatementOnBothSides = "ValidationErrAnyStatementOnBothSides";

            public const string ValidationErrBalanceFlagsChanged = "ValidationErrBalanceFlagsChanged";

            public const string ValidationErrCanNotBeChanged = "ValidationErrCanNotBeChanged";

            public const string ValidationErrCodeWrongCharacters = "ValidationErrCodeWrongCharacters";

            public const string ValidationErrDeleteMetaRule = "ValidationErrDeleteMetaRule";

            public const string ValidationErrDeliverUsersRequired = "ValidationErrDeliverUsersRequired";

            public const string ValidationErrEntityAlreadyAddedToProposal = "ValidationErrEntityAlreadyAddedToProposal";

            public const string ValidationErrExtensionCannotBeEmpty = "ValidationErrExtensionCannotBeEmpty";

            public const string ValidationErrFldrPathNotValid = "ValidationErrFldrPathNotValid";

            public const string ValidationErrGroupCapacityShouldBeBetween = "ValidationErrGroupCapacityShouldBeBetween";

            public const string ValidationErrIsUsedIn = "ValidationErrIsUsedIn";

            public const string ValidationErrMultipleAccFilled = "ValidationErrMultipleAccFilled";

            public const string ValidationErrParamsNotFilled = "ValidationErrParamsNotFilled";

            public const string ValidationErrPreCanceled = "ValidationErrPreCanceled";

            public const string ValidationErrPreReconciled = "ValidationErrPreReconciled";

            public const string ValidationErrReportDateBeforeInitDate = "ValidationErrReportDateBeforeInitDate";

            public const string ValidationErrReportDateBeforeInitDateForAll = "ValidationErrReportDateBeforeInitDateForAll";

            public const string ValidationErrSomeReconciledOrCanceled = "ValidationErrSomeReconciledOrCanceled";

            public const string ValidationErrStatementOfOneType = "ValidationErrStatementOfOneType";

            public const string ValidationNoResultExistsForSelected = "ValidationNoResultExistsForSelected";

            public const string ValidationNoStatementSelected = "ValidationNoStatementSelected";

            public const string ValidationPrintWithDetails = "ValidationPrintWithDetails";

            public const string ValidationProposalNullOrInvalid = "ValidationProposalNullOrInvalid";

            public const string ValidationScript = "ValidationScript";

            public const string ValidatorFailed = "ValidatorFailed";

            public const string Validators = "Validators";

            public const string ValidErrPresent = "ValidErrPresent";

            public const string Value = "Value";

            public const string ValueAxis = "ValueAxis";

            public const string ValueModeTemplateCanBeUsedOnlyWithUdfTypeTemplate = "ValueModeTemplateCanBeUsedOnlyWithUdfTypeTemplate";

            public const string Variable = "Variable";

            public const string View = "View";

            public const string Warning = "Warning";

            public const string WarningEvent = "WarningEvent";

            public const string WarningMissingField = "WarningMissingField";

            public const string Warnings = "Warnings";

            public const string WarningSelectAllValueSetting = "WarningSelectAllValueSetting";

            public const string WarningsLegend = "WarningsLegend";

            public const string WarningsLegendDescription = "WarningsLegendDescription";

            public const string Waterfall = "Waterfall";

            public const string WaterfallHorizontal = "WaterfallHorizontal";

            public const string WeakPasswordStrength = "WeakPasswordStrength";

            public const string Week = "Week";

            public const string Weekday = "Weekday";

            public const string White = "White";

            public const string WhiteList = "WhiteList";

            public const string WillBeExecuted = "WillBeExecuted";

            public const string Workflow = "Workflow";

            public const string wrnPropertyOfApprovableEntityIsNotFinished = "wrnPropertyOfApprovableEntityIsNotFinished";

            public const string WrongAmountFormatError = "WrongAmountFormatError";

            public const string Xaml = "Xaml";

            public const string XEye = "XEye";

            public const string XEyeAcceptDialog = "XEyeAcceptDialog";

            public const string XEyeAll = "XEyeAll";

            public const string XEyeCategory = "XEyeCategory";

            public const string XEyeChecked = "XEyeChecked";

            public const string XEyeDeclineDialog = "XEyeDeclineDialog";

            public const string XEyeManagersOfInitiator = "XEyeManagersOfInitiator";

            public const string XEyeNotif_TicketAllowed = "XEyeNotif_TicketAllowed";

            public const string XEyeNotif_TicketAssigned = "XEyeNotif_TicketAssigned";

            public const string XEyeNotif_TicketCreated = "XEyeNotif_TicketCreated";

            public const string XEyeNotif_TicketRejected = "XEyeNotif_TicketRejected";

            public const string XEyePolicy = "XEyePolicy";

            public const string XEyePolicyGlobalExists = "XEyePolicyGlobalExists";

            public const string XEyeProcessDefinition = "XEyeProcessDefinition";

            public const string XEyeProcessOneStep = "XEyeProcessOneStep";

            public const string XEyeProcessOneStep_ManagersOfInitiator_Hint = "XEyeProcessOneStep_ManagersOfInitiator_Hint";

            public const string XEyeProcessOneStep_OnBehalfOfAllowed_Hint = "XEyeProcessOneStep_OnBehalfOfAllowed_Hint";

            public const string XEyeProcessOneStep_SubordinatesOfInitiator_Hint = "XEyeProcessOneStep_SubordinatesOfInitiator_Hint";

            public const string XEyeProcessOneStepIncorrect = "XEyeProcessOneStepIncorrect";

            public const string XEyeStateInfo = "XEyeStateInfo";

            public const string XEyeSubordinatesOfInitiator = "XEyeSubordinatesOfInitiator";

            public const string XEyeTicket = "XEyeTicket";

            public const string XEyeTicket_EntityVersion = "XEyeTicket_EntityVersion";

            public const string XEyeTicket_ShadowCopyId = "XEyeTicket_ShadowCopyId";

            public const string XEyeTicket_ShadowCopyId_Hint = "XEyeTicket_ShadowCopyId_Hint";

            public const string XEyeTicketMyActive = "XEyeTicketMyActive";

            public const string XEyeTicketMyActiveSuffix = "XEyeTicketMyActiveSuffix";

            public const string XEyeTicketStep = "XEyeTicketStep";

            public const string XEyeTicketStepNotValidError = "XEyeTicketStepNotValidError";

            public const string XEyeTicketStepUserAction = "XEyeTicketStepUserAction";

            public const string Year = "Year";

            public const string Yellow = "Yellow";

            public const string Yes = "Yes";

            public const string ZeroAllowed = "ZeroAllowed";

            public const string ZeroNotAllowed = "ZeroNotAllowed";
        }
    }
}
