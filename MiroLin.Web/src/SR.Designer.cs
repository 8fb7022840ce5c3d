namespace MiroLin.Web {
    using MiroLin.BL.Localization;
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class SR {
        
        internal SR() {
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("ResXResourceManager", "1.0.0.0")]
        public class Keys_SR {
            
            /// <summary>
            ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
            /// </summary>
            public static global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("MiroLin.Web.SR.srt", typeof(SR).Assembly);
            
            public const string Accept = "Accept";
            
            public const string Activate = "Activate";
            
            public const string Activated = "Activated";
            
            public const string Add = "Add";
            
            public const string AddAll = "AddAll";
            
            public const string AddComments = "AddComments";
            
            public const string AddCondition = "AddCondition";
            
            public const string AddDetails = "AddDetails";
            
            public const string AddFile = "AddFile";
            
            public const string AddFiles = "AddFiles";
            
            public const string AddGroup = "AddGroup";
            
            public const string AddHeaders = "AddHeaders";
            
            public const string AddIds = "AddIds";
            
            public const string AdditionalInfo = "AdditionalInfo";
            
            public const string AddLink = "AddLink";
            
            public const string AddNewProperty = "AddNewProperty";
            
            public const string AddPPFieldBtnText = "AddPPFieldBtnText";
            
            public const string AddRow = "AddRow";
            
            public const string Aggregate = "Aggregate";
            
            public const string AlreadyActive = "AlreadyActive";
            
            public const string AlreadyInactive = "AlreadyInactive";
            
            public const string And = "And";
            
            public const string AnonymousAccessDenied = "AnonymousAccessDenied";
            
            public const string Apply = "Apply";
            
            public const string ApplyTableFormat = "ApplyTableFormat";
            
            public const string ApprovalStatusErrorMessage = "ApprovalStatusErrorMessage";
            
            public const string AreYouSureYouWantToDelete = "AreYouSureYouWantToDelete";
            
            public const string Asc = "Asc";
            
            public const string AtPrepos = "AtPrepos";
            
            public const string Attachments = "Attachments";
            
            public const string AutoAddRequired = "AutoAddRequired";
            
            public const string AutoApply = "AutoApply";
            
            public const string AutoApplyHelp = "AutoApplyHelp";
            
            public const string AutoCalcActive = "AutoCalcActive";
            
            public const string BACS = "BACS";
            
            public const string Balances = "Balances";
            
            public const string BankArea = "BankArea";
            
            public const string BankCondition = "BankCondition";
            
            public const string BatchOperations = "BatchOperations";
            
            public const string BatchTasks = "BatchTasks";
            
            public const string BAVDS = "BAVDS";
            
            public const string Bottom = "Bottom";
            
            public const string Busy = "Busy";
            
            public const string CacheLastUpdateTime = "CacheLastUpdateTime";
            
            public const string Cancel = "Cancel";
            
            public const string CannotModifyManyComentsByBatchAnymore = "CannotModifyManyComentsByBatchAnymore";
            
            public const string CannotSaveDashboardWithNoProfile = "CannotSaveDashboardWithNoProfile";
            
            public const string Caption = "Caption";
            
            public const string ChanchesLostAreYouSureYouWantToProceed = "ChanchesLostAreYouSureYouWantToProceed";
            
            public const string ChangeByBatch = "ChangeByBatch";
            
            public const string ChartCategoryAxis = "ChartCategoryAxis";
            
            public const string ChartDisplayType = "ChartDisplayType";
            
            public const string ChartLineType = "ChartLineType";
            
            public const string ChartPortlet = "ChartPortlet";
            
            public const string ChartPortletHere = "ChartPortletHere";
            
            public const string ChartType = "ChartType";
            
            public const string ChartValueAxis = "ChartValueAxis";
            
            public const string ChartXAxis = "ChartXAxis";
            
            public const string ChartYAxis = "ChartYAxis";
            
            public const string CleanAll = "CleanAll";
            
            public const string ClickToExpandDashboards = "ClickToExpandDashboards";
            
            public const string Clone = "Clone";
            
            public const string Close = "Close";
            
            public const string CloseAll = "CloseAll";
            
            public const string CloseFilterConfiguration = "CloseFilterConfiguration";
            
            public const string CloseLayoutConfiguration = "CloseLayoutConfiguration";
            
            public const string Collapse = "Collapse";
            
            public const string CollapseGroup = "CollapseGroup";
            
            public const string CollapsePortlet = "CollapsePortlet";
            
            public const string ColumnName = "ColumnName";
            
            public const string CombineDetailNameWithHeader = "CombineDetailNameWithHeader";
            
            public const string CommentAddedToMultiple = "CommentAddedToMultiple";
            
            public const string CommentEditPlaceholder = "CommentEditPlaceholder";
            
            public const string Comments = "Comments";
            
            public const string CompareOnlyTwoRevisions = "CompareOnlyTwoRevisions";
            
            public const string CompareRevisionsOfSingleEntity = "CompareRevisionsOfSingleEntity";
            
            public const string ConditionRequiredColumns = "ConditionRequiredColumns";
            
            public const string ConditionRequiredEditor = "ConditionRequiredEditor";
            
            public const string ConditionRequiredMessage = "ConditionRequiredMessage";
            
            public const string Configuration = "Configuration";
            
            public const string ConfigurePortlet = "ConfigurePortlet";
            
            public const string Confirmation = "Confirmation";
            
            public const string Copied = "Copied";
            
            public const string Copy = "Copy";
            
            public const string CPW = "CPW";
            
            public const string Create = "Create";
            
            public const string CreateByDefaultTemplate = "CreateByDefaultTemplate";
            
            public const string CreateBySelectedTemplate = "CreateBySelectedTemplate";
            
            public const string CreateByTemplate = "CreateByTemplate";
            
            public const string CreateNewDashboard = "CreateNewDashboard";
            
            public const string CreateNewFavoritesPortlet = "CreateNewFavoritesPortlet";
            
            public const string CreateWithoutTemplate = "CreateWithoutTemplate";
            
            public const string CustomColumnWidthApplied = "CustomColumnWidthApplied";
            
            public const string CustomizeUI = "CustomizeUI";
            
            public const string CustomSortingApplied = "CustomSortingApplied";
            
            public const string DashboardNameEmpty = "DashboardNameEmpty";
            
            public const string Date = "Date";
            
            public const string Days = "Days";
            
            public const string Deactivate = "Deactivate";
            
            public const string Default = "Default";
            
            public const string DefaultErrorCaption = "DefaultErrorCaption";
            
            public const string DefaultPageSizeUsed = "DefaultPageSizeUsed";
            
            public const string DefaultTaskDescription = "DefaultTaskDescription";
            
            public const string DelDlgExtenderContent = "DelDlgExtenderContent";
            
            public const string DelDlgListViewItemContent = "DelDlgListViewItemContent";
            
            public const string Delete = "Delete";
            
            public const string DeleteCommentConfirmation = "DeleteCommentConfirmation";
            
            public const string DeleteItem = "DeleteItem";
            
            public const string DeletePortlet = "DeletePortlet";
            
            public const string Desc = "Desc";
            
            public const string Details = "Details";
            
            public const string DisableByDenyOnly = "DisableByDenyOnly";
            
            public const string DisabledPagingWarning = "DisabledPagingWarning";
            
            public const string DiscrepancyDetails = "DiscrepancyDetails";
            
            public const string DownloadFile = "DownloadFile";
            
            public const string DoYouWantToProceed = "DoYouWantToProceed";
            
            public const string DuplNMasterFieldsTo1stDetailHeader = "DuplNMasterFieldsTo1stDetailHeader";
            
            public const string Edit = "Edit";
            
            public const string EditLinksPortletDialogCaption = "EditLinksPortletDialogCaption";
            
            public const string EditName = "EditName";
            
            public const string EmptyDashboardColumnText = "EmptyDashboardColumnText";
            
            public const string EnableAutoCalculationValue = "EnableAutoCalculationValue";
            
            public const string EnterComment = "EnterComment";
            
            public const string EnterValue = "EnterValue";
            
            public const string Entities = "Entities";
            
            public const string EntitiesConfiguration = "EntitiesConfiguration";
            
            public const string Enums = "Enums";
            
            public const string ErrIncorrectBindValue = "ErrIncorrectBindValue";
            
            public const string ErrorDataFormat = "ErrorDataFormat";
            
            public const string ErrorInsertNode = "ErrorInsertNode";
            
            public const string ErrorNoneSelectedToChange = "ErrorNoneSelectedToChange";
            
            public const string ErrorReadonly = "ErrorReadonly";
            
            public const string ErrorRequest = "ErrorRequest";
            
            public const string Every = "Every";
            
            public const string ExcelName = "ExcelName";
            
            public const string ExcelSettingsHeader = "ExcelSettingsHeader";
            
            public const string Expand = "Expand";
            
            public const string ExpandPortlet = "ExpandPortlet";
            
            public const string Export = "Export";
            
            public const string ExportAll = "ExportAll";
            
            public const string ExportChecked = "ExportChecked";
            
            public const string False = "False";
            
            public const string FieldIsRequired = "FieldIsRequired";
            
            public const string FileDescription = "FileDescription";
            
            public const string FileExportImport = "FileExportImport";
            
            public const string FileIsTooBig = "FileIsTooBig";
            
            public const string FileNotAuthorized = "FileNotAuthorized";
            
            public const string FileNotFound = "FileNotFound";
            
            public const string FileTypeNotAllowed = "FileTypeNotAllowed";
            
            public const string Filter = "Filter";
            
            public const string FilterSettings = "FilterSettings";
            
            public const string Format = "Format";
            
            public const string From = "From";
            
            public const string FrozenColumn = "FrozenColumn";
            
            public const string Function = "Function";
            
            public const string General = "General";
            
            public const string GlobalTags = "GlobalTags";
            
            public const string GoBack = "GoBack";
            
            public const string GridCommandDestroy = "GridCommandDestroy";
            
            public const string GridDataLoadError = "GridDataLoadError";
            
            public const string GridGroupingEmpty = "GridGroupingEmpty";
            
            public const string GridPagingDisplay = "GridPagingDisplay";
            
            public const string GridPagingDisplayOnlyTop = "GridPagingDisplayOnlyTop";
            
            public const string GridPagingDisplayPagingDisabled = "GridPagingDisplayPagingDisabled";
            
            public const string GridPagingDisplayVirtualState0 = "GridPagingDisplayVirtualState0";
            
            public const string GridPagingDisplayVirtualState1 = "GridPagingDisplayVirtualState1";
            
            public const string GridPagingEmpty = "GridPagingEmpty";
            
            public const string GridPagingFirst = "GridPagingFirst";
            
            public const string GridPagingItemsPerPage = "GridPagingItemsPerPage";
            
            public const string GridPagingLast = "GridPagingLast";
            
            public const string GridPagingNext = "GridPagingNext";
            
            public const string GridPagingOf = "GridPagingOf";
            
            public const string GridPagingPage = "GridPagingPage";
            
            public const string GridPagingPrevious = "GridPagingPrevious";
            
            public const string GridPagingRefresh = "GridPagingRefresh";
            
            public const string GridPortlet = "GridPortlet";
            
            public const string GridPortletHere = "GridPortletHere";
            
            public const string GridSelectedItems = "GridSelectedItems";
            
            public const string GridToolbarCreate = "GridToolbarCreate";
            
            public const string HeavyJobLogs = "HeavyJobLogs";
            
            public const string Help_LedgerCurrency = "Help_LedgerCurrency";
            
            public const string HideMasterRow = "HideMasterRow";
            
            public const string HideViewSettings = "HideViewSettings";
            
            public const string Hint = "Hint";
            
            public const string Hour = "Hour";
            
            public const string Import = "Import";
            
            public const string ImportDefaultCountries = "ImportDefaultCountries";
            
            public const string ImportDefaultCurrencies = "ImportDefaultCurrencies";
            
            public const string ImportEmptyCodeId = "ImportEmptyCodeId";
            
            public const string ImportExport = "ImportExport";
            
            public const string ImportExportJSON = "ImportExportJSON";
            
            public const string ImportHelperAuto = "ImportHelperAuto";
            
            public const string ImportUserProfiles = "ImportUserProfiles";
            
            public const string ImpossibleSaveROSettings = "ImpossibleSaveROSettings";
            
            public const string IncorrectDataFormat = "IncorrectDataFormat";
            
            public const string Info = "Info";
            
            public const string InhouseBanking = "InhouseBanking";
            
            public const string InstanceOnly = "InstanceOnly";
            
            public const string Interfaces = "Interfaces";
            
            public const string InternalError = "InternalError";
            
            public const string InternalErrorContext = "InternalErrorContext";
            
            public const string InvalidLayoutError = "InvalidLayoutError";
            
            public const string IsActivated = "IsActivated";
            
            public const string IsNotApplied = "IsNotApplied";
            
            public const string IsOverwriteExistingTemplate = "IsOverwriteExistingTemplate";
            
            public const string IsUseParameters = "IsUseParameters";
            
            public const string ItemsCount = "ItemsCount";
            
            public const string ItemsTotal = "ItemsTotal";
            
            public const string JSONImportImpossible = "JSONImportImpossible";
            
            public const string JSONnoContainerInFile = "JSONnoContainerInFile";
            
            public const string JSONParseFailed = "JSONParseFailed";
            
            public const string JSONStringifyFailed = "JSONStringifyFailed";
            
            public const string KendoUpload_cancel = "KendoUpload_cancel";
            
            public const string KendoUpload_dropFilesHere = "KendoUpload_dropFilesHere";
            
            public const string KendoUpload_headerStatusUploaded = "KendoUpload_headerStatusUploaded";
            
            public const string KendoUpload_headerStatusUploading = "KendoUpload_headerStatusUploading";
            
            public const string KendoUpload_multipleNotAllowed = "KendoUpload_multipleNotAllowed";
            
            public const string KendoUpload_remove = "KendoUpload_remove";
            
            public const string KendoUpload_retry = "KendoUpload_retry";
            
            public const string KendoUpload_select = "KendoUpload_select";
            
            public const string KendoUpload_statusFailed = "KendoUpload_statusFailed";
            
            public const string KendoUpload_statusUploaded = "KendoUpload_statusUploaded";
            
            public const string KendoUpload_statusUploading = "KendoUpload_statusUploading";
            
            public const string KendoUpload_statusWarning = "KendoUpload_statusWarning";
            
            public const string KendoUpload_uploadSelectedFiles = "KendoUpload_uploadSelectedFiles";
            
            public const string Landscape = "Landscape";
            
            public const string LastComment = "LastComment";
            
            public const string Layout = "Layout";
            
            public const string Left = "Left";
            
            public const string Less = "Less";
            
            public const string Letters = "Letters";
            
            public const string LinksPortletHere = "LinksPortletHere";
            
            public const string LoadingNew = "LoadingNew";
            
            public const string Manage = "Manage";
            
            public const string Management = "Management";
            
            public const string MarkAllAsRead = "MarkAllAsRead";
            
            public const string MarkAsRead = "MarkAsRead";
            
            public const string MarketData = "MarketData";
            
            public const string Millimeter = "Millimeter";
            
            public const string Minify = "Minify";
            
            public const string Minute = "Minute";
            
            public const string MinutesOfHour = "MinutesOfHour";
            
            public const string Misc = "Misc";
            
            public const string Month = "Month";
            
            public const string MonthAndYear = "MonthAndYear";
            
            public const string More = "More";
            
            public const string MsgDeleteFilePermanently = "MsgDeleteFilePermanently";
            
            public const string New = "New";
            
            public const string NewNotifications = "NewNotifications";
            
            public const string Next = "Next";
            
            public const string NextUpdateAt = "NextUpdateAt";
            
            public const string No = "No";
            
            public const string NoEmptyColumns = "NoEmptyColumns";
            
            public const string NoFieldsAvailable = "NoFieldsAvailable";
            
            public const string NoNotifications = "NoNotifications";
            
            public const string NoResults = "NoResults";
            
            public const string Not = "Not";
            
            public const string NotClosed = "NotClosed";
            
            public const string NotCommunicated = "NotCommunicated";
            
            public const string NotDefined = "NotDefined";
            
            public const string NotifJobDoneMsgTemplate = "NotifJobDoneMsgTemplate";
            
            public const string NotifJobErrorMsgTemplate = "NotifJobErrorMsgTemplate";
            
            public const string NotifJobShowEntity = "NotifJobShowEntity";
            
            public const string NotifJobShowLog = "NotifJobShowLog";
            
            public const string NotifOperationEntity = "NotifOperationEntity";
            
            public const string NotifShowCommentedEntity = "NotifShowCommentedEntity";
            
            public const string NotSet = "NotSet";
            
            public const string NotSupportedInEditMode = "NotSupportedInEditMode";
            
            public const string Number = "Number";
            
            public const string Off = "Off";
            
            public const string Ok = "Ok";
            
            public const string On = "On";
            
            public const string OnPrepos = "OnPrepos";
            
            public const string OnThePrepos = "OnThePrepos";
            
            public const string OpenFilterConfiguration = "OpenFilterConfiguration";
            
            public const string OpenLayoutConfiguration = "OpenLayoutConfiguration";
            
            public const string OperationRegistry = "OperationRegistry";
            
            public const string Operator = "Operator";
            
            public const string OptionalValidationDialogText = "OptionalValidationDialogText";
            
            public const string OptionalValidationDialogTitle = "OptionalValidationDialogTitle";
            
            public const string OptionalValidationDlgQuestion = "OptionalValidationDlgQuestion";
            
            public const string OptionalValidationDlgText = "OptionalValidationDlgText";
            
            public const string OptionalValidationDlgTitle = "OptionalValidationDlgTitle";
            
            public const string OptionalValidationIgnore = "OptionalValidationIgnore";
            
            public const string OR = "OR";
            
            public const string Order = "Order";
            
            public const string OrGroup = "OrGroup";
            
            public const string OtherSetup = "OtherSetup";
            
            public const string PageMargins = "PageMargins";
            
            public const string PageOrientation = "PageOrientation";
            
            public const string PartialImport = "PartialImport";
            
            public const string PartialImport_ToolTip = "PartialImport_ToolTip";
            
            public const string PassNotLog = "PassNotLog";
            
            public const string PdfSettingsHeader = "PdfSettingsHeader";
            
            public const string Points = "Points";
            
            public const string Portlet = "Portlet";
            
            public const string PortletNotConfigured = "PortletNotConfigured";
            
            public const string Portlets = "Portlets";
            
            public const string PortletSettings = "PortletSettings";
            
            public const string PortletWillBeHere = "PortletWillBeHere";
            
            public const string Portrait = "Portrait";
            
            public const string Previous = "Previous";
            
            public const string Private = "Private";
            
            public const string Process = "Process";
            
            public const string Public = "Public";
            
            public const string Quarter = "Quarter";
            
            public const string QuickFilterModeApplied = "QuickFilterModeApplied";
            
            public const string QuickFilterName = "QuickFilterName";
            
            public const string Reconciliation = "Reconciliation";
            
            public const string ReconciliationAccounts = "ReconciliationAccounts";
            
            public const string Redo = "Redo";
            
            public const string Refresh = "Refresh";
            
            public const string RefreshDashboard = "RefreshDashboard";
            
            public const string RefreshInterval = "RefreshInterval";
            
            public const string RefreshPortlet = "RefreshPortlet";
            
            public const string RefreshWidget = "RefreshWidget";
            
            public const string ReloadPage = "ReloadPage";
            
            public const string Remove = "Remove";
            
            public const string RemoveAll = "RemoveAll";
            
            public const string RemoveJobsResultsBySelectedDialog = "RemoveJobsResultsBySelectedDialog";
            
            public const string RemoveOperationsResultsBySelectedDialog = "RemoveOperationsResultsBySelectedDialog";
            
            public const string Replace = "Replace";
            
            public const string ReplaceFrom = "ReplaceFrom";
            
            public const string ReplaceTo = "ReplaceTo";
            
            public const string Report = "Report";
            
            public const string Reports = "Reports";
            
            public const string ResetFilterRow = "ResetFilterRow";
            
            public const string ResetLocalGridSettings = "ResetLocalGridSettings";
            
            public const string ReverseNumber = "ReverseNumber";
            
            public const string Right = "Right";
            
            public const string Row = "Row";
            
            public const string RowsPerFooter = "RowsPerFooter";
            
            public const string RowsPerHeader = "RowsPerHeader";
            
            public const string RunTaskDialogConfirmationCaption = "RunTaskDialogConfirmationCaption";
            
            public const string RunTaskDialogParamsHeaderCapion = "RunTaskDialogParamsHeaderCapion";
            
            public const string RunTaskImpossibleDialogCaption = "RunTaskImpossibleDialogCaption";
            
            public const string Save = "Save";
            
            public const string SaveAndClone = "SaveAndClone";
            
            public const string SaveAndEdit = "SaveAndEdit";
            
            public const string SaveAndNew = "SaveAndNew";
            
            public const string SaveAs = "SaveAs";
            
            public const string SaveAsChartWidgetInfo = "SaveAsChartWidgetInfo";
            
            public const string SaveAsTemplate = "SaveAsTemplate";
            
            public const string SaveCardToFavorites = "SaveCardToFavorites";
            
            public const string SaveToFavorites = "SaveToFavorites";
            
            public const string Select = "Select";
            
            public const string SelectAll = "SelectAll";
            
            public const string SelectAllItems = "SelectAllItems";
            
            public const string SelectBalancingTransferTemplate = "SelectBalancingTransferTemplate";
            
            public const string SelectColumn = "SelectColumn";
            
            public const string SelectConfig = "SelectConfig";
            
            public const string SelectDashboard = "SelectDashboard";
            
            public const string SelectedAllItems = "SelectedAllItems";
            
            public const string SelectedConfig = "SelectedConfig";
            
            public const string SelectGeneralRecDate = "SelectGeneralRecDate";
            
            public const string SelectGridForPortlet = "SelectGridForPortlet";
            
            public const string SelectMaxWarning = "SelectMaxWarning";
            
            public const string SelectPaymentTransferTemplate = "SelectPaymentTransferTemplate";
            
            public const string SelectPortlet = "SelectPortlet";
            
            public const string SelectPrintTemplate = "SelectPrintTemplate";
            
            public const string SelectWarning = "SelectWarning";
            
            public const string SendComment = "SendComment";
            
            public const string SeriaAxis = "SeriaAxis";
            
            public const string SetLock = "SetLock";
            
            public const string SettingsErrUpdateOtherPrivate = "SettingsErrUpdateOtherPrivate";
            
            public const string SettingsErrUpdateRightsGroup = "SettingsErrUpdateRightsGroup";
            
            public const string SettingsErrUpdateRightsOtherGroup = "SettingsErrUpdateRightsOtherGroup";
            
            public const string SettingsErrUpdateRightsPublic = "SettingsErrUpdateRightsPublic";
            
            public const string Setup = "Setup";
            
            public const string SheetName = "SheetName";
            
            public const string ShowClosed = "ShowClosed";
            
            public const string ShowMore = "ShowMore";
            
            public const string ShowViewSettings = "ShowViewSettings";
            
            public const string Snooze = "Snooze";
            
            public const string SplitAmountFormatted = "SplitAmountFormatted";
            
            public const string Statements = "Statements";
            
            public const string Status = "Status";
            
            public const string Structure = "Structure";
            
            public const string Submit = "Submit";
            
            public const string Substring = "Substring";
            
            public const string SwitchDashboard = "SwitchDashboard";
            
            public const string SXACS = "SXACS";
            
            public const string SXAVDS = "SXAVDS";
            
            public const string SysTypes = "SysTypes";
            
            public const string TemplateData = "TemplateData";
            
            public const string TemplateSavedSuccessfully = "TemplateSavedSuccessfully";
            
            public const string TimeWhenLastUpdated = "TimeWhenLastUpdated";
            
            public const string To = "To";
            
            public const string Top = "Top";
            
            public const string True = "True";
            
            public const string Type = "Type";
            
            public const string Types = "Types";
            
            public const string UDFDefNewRequiredFieldConfirmation = "UDFDefNewRequiredFieldConfirmation";
            
            public const string UDFs = "UDFs";
            
            public const string Undo = "Undo";
            
            public const string Units = "Units";
            
            public const string UpdateAllFields = "UpdateAllFields";
            
            public const string UseInExtender = "UseInExtender";
            
            public const string UseInRows = "UseInRows";
            
            public const string Users = "Users";
            
            public const string UseTemplate = "UseTemplate";
            
            public const string Validation = "Validation";
            
            public const string Value = "Value";
            
            public const string VDD = "VDD";
            
            public const string ViewGridDetails = "ViewGridDetails";
            
            public const string ViewGridInDetails = "ViewGridInDetails";
            
            public const string ViewSettings = "ViewSettings";
            
            public const string Warning = "Warning";
            
            public const string WidgetEditorTitle = "WidgetEditorTitle";
            
            public const string XEyeMode = "XEyeMode";
            
            public const string Year = "Year";
            
            public const string Yes = "Yes";
            
            public static string GetString(string key) {
                if ((LocalizationHelper.DisplayLocalizationConst() == 0)) {
                    return resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo);
                }
                else {
                    return string.Concat("l:", key);
                }
            }
            
            public static string GetString(string key, object[] args) {
                if ((LocalizationHelper.DisplayLocalizationConst() == 0)) {
                    return string.Format(resourceManager.GetString(key, LocalizationHelper.CurrentUserCultureInfo), args);
                }
                else {
                    return string.Concat("l:", key);
                }
            }
        }
        
        public static string Accept {
            get {
                return Keys_SR.GetString("Accept");
            }
        }
        
        public static string Activate {
            get {
                return Keys_SR.GetString("Activate");
            }
        }
        
        public static string Activated {
            get {
                return Keys_SR.GetString("Activated");
            }
        }
        
        public static string Add {
            get {
                return Keys_SR.GetString("Add");
            }
        }
        
        public static string AddAll {
            get {
                return Keys_SR.GetString("AddAll");
            }
        }
        
        public static string AddComments {
            get {
                return Keys_SR.GetString("AddComments");
            }
        }
        
        public static string AddCondition {
            get {
                return Keys_SR.GetString("AddCondition");
            }
        }
        
        public static string AddDetails {
            get {
                return Keys_SR.GetString("AddDetails");
            }
        }
        
        public static string AddFile {
            get {
                return Keys_SR.GetString("AddFile");
            }
        }
        
        public static string AddFiles {
            get {
                return Keys_SR.GetString("AddFiles");
            }
        }
        
        public static string AddGroup {
            get {
                return Keys_SR.GetString("AddGroup");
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
        
        public static string AdditionalInfo {
            get {
                return Keys_SR.GetString("AdditionalInfo");
            }
        }
        
        public static string AddLink {
            get {
                return Keys_SR.GetString("AddLink");
            }
        }
        
        public static string AddNewProperty {
            get {
                return Keys_SR.GetString("AddNewProperty");
            }
        }
        
        public static string AddPPFieldBtnText {
            get {
                return Keys_SR.GetString("AddPPFieldBtnText");
            }
        }
        
        public static string AddRow {
            get {
                return Keys_SR.GetString("AddRow");
            }
        }
        
        public static string Aggregate {
            get {
                return Keys_SR.GetString("Aggregate");
            }
        }
        
        public static string AlreadyActive {
            get {
                return Keys_SR.GetString("AlreadyActive");
            }
        }
        
        public static string AlreadyInactive {
            get {
                return Keys_SR.GetString("AlreadyInactive");
            }
        }
        
        public static string And {
            get {
                return Keys_SR.GetString("And");
            }
        }
        
        public static string AnonymousAccessDenied {
            get {
                return Keys_SR.GetString("AnonymousAccessDenied");
            }
        }
        
        public static string Apply {
            get {
                return Keys_SR.GetString("Apply");
            }
        }
        
        public static string ApplyTableFormat {
            get {
                return Keys_SR.GetString("ApplyTableFormat");
            }
        }
        
        public static string ApprovalStatusErrorMessage {
            get {
                return Keys_SR.GetString("ApprovalStatusErrorMessage");
            }
        }
        
        public static string AreYouSureYouWantToDelete {
            get {
                return Keys_SR.GetString("AreYouSureYouWantToDelete");
            }
        }
        
        public static string Asc {
            get {
                return Keys_SR.GetString("Asc");
            }
        }
        
        public static string AtPrepos {
            get {
                return Keys_SR.GetString("AtPrepos");
            }
        }
        
        public static string Attachments {
            get {
                return Keys_SR.GetString("Attachments");
            }
        }
        
        public static string AutoAddRequired {
            get {
                return Keys_SR.GetString("AutoAddRequired");
            }
        }
        
        public static string AutoApply {
            get {
                return Keys_SR.GetString("AutoApply");
            }
        }
        
        public static string AutoApplyHelp {
            get {
                return Keys_SR.GetString("AutoApplyHelp");
            }
        }
        
        public static string AutoCalcActive {
            get {
                return Keys_SR.GetString("AutoCalcActive");
            }
        }
        
        public static string BACS {
            get {
                return Keys_SR.GetString("BACS");
            }
        }
        
        public static string Balances {
            get {
                return Keys_SR.GetString("Balances");
            }
        }
        
        public static string BankArea {
            get {
                return Keys_SR.GetString("BankArea");
            }
        }
        
        public static string BankCondition {
            get {
                return Keys_SR.GetString("BankCondition");
            }
        }
        
        public static string BatchOperations {
            get {
                return Keys_SR.GetString("BatchOperations");
            }
        }
        
        public static string BatchTasks {
            get {
                return Keys_SR.GetString("BatchTasks");
            }
        }
        
        public static string BAVDS {
            get {
                return Keys_SR.GetString("BAVDS");
            }
        }
        
        public static string Bottom {
            get {
                return Keys_SR.GetString("Bottom");
            }
        }
        
        public static string Busy {
            get {
                return Keys_SR.GetString("Busy");
            }
        }
        
        public static string CacheLastUpdateTime {
            get {
                return Keys_SR.GetString("CacheLastUpdateTime");
            }
        }
        
        public static string Cancel {
            get {
                return Keys_SR.GetString("Cancel");
            }
        }
        
        public static string CannotModifyManyComentsByBatchAnymore {
            get {
                return Keys_SR.GetString("CannotModifyManyComentsByBatchAnymore");
            }
        }
        
        public static string CannotSaveDashboardWithNoProfile {
            get {
                return Keys_SR.GetString("CannotSaveDashboardWithNoProfile");
            }
        }
        
        public static string Caption {
            get {
                return Keys_SR.GetString("Caption");
            }
        }
        
        public static string ChanchesLostAreYouSureYouWantToProceed {
            get {
                return Keys_SR.GetString("ChanchesLostAreYouSureYouWantToProceed");
            }
        }
        
        public static string ChangeByBatch {
            get {
                return Keys_SR.GetString("ChangeByBatch");
            }
        }
        
        public static string ChartCategoryAxis {
            get {
                return Keys_SR.GetString("ChartCategoryAxis");
            }
        }
        
        public static string ChartDisplayType {
            get {
                return Keys_SR.GetString("ChartDisplayType");
            }
        }
        
        public static string ChartLineType {
            get {
                return Keys_SR.GetString("ChartLineType");
            }
        }
        
        public static string ChartPortlet {
            get {
                return Keys_SR.GetString("ChartPortlet");
            }
        }
        
        public static string ChartPortletHere {
            get {
                return Keys_SR.GetString("ChartPortletHere");
            }
        }
        
        public static string ChartType {
            get {
                return Keys_SR.GetString("ChartType");
            }
        }
        
        public static string ChartValueAxis {
            get {
                return Keys_SR.GetString("ChartValueAxis");
            }
        }
        
        public static string ChartXAxis {
            get {
                return Keys_SR.GetString("ChartXAxis");
            }
        }
        
        public static string ChartYAxis {
            get {
                return Keys_SR.GetString("ChartYAxis");
            }
        }
        
        public static string CleanAll {
            get {
                return Keys_SR.GetString("CleanAll");
            }
        }
        
        public static string ClickToExpandDashboards {
            get {
                return Keys_SR.GetString("ClickToExpandDashboards");
            }
        }
        
        public static string Clone {
            get {
                return Keys_SR.GetString("Clone");
            }
        }
        
        public static string Close {
            get {
                return Keys_SR.GetString("Close");
            }
        }
        
        public static string CloseAll {
            get {
                return Keys_SR.GetString("CloseAll");
            }
        }
        
        public static string CloseFilterConfiguration {
            get {
                return Keys_SR.GetString("CloseFilterConfiguration");
            }
        }
        
        public static string CloseLayoutConfiguration {
            get {
                return Keys_SR.GetString("CloseLayoutConfiguration");
            }
        }
        
        public static string Collapse {
            get {
                return Keys_SR.GetString("Collapse");
            }
        }
        
        public static string CollapseGroup {
            get {
                return Keys_SR.GetString("CollapseGroup");
            }
        }
        
        public static string CollapsePortlet {
            get {
                return Keys_SR.GetString("CollapsePortlet");
            }
        }
        
        public static string ColumnName {
            get {
                return Keys_SR.GetString("ColumnName");
            }
        }
        
        public static string CombineDetailNameWithHeader {
            get {
                return Keys_SR.GetString("CombineDetailNameWithHeader");
            }
        }
        
        public static string CommentAddedToMultiple {
            get {
                return Keys_SR.GetString("CommentAddedToMultiple");
            }
        }
        
        public static string CommentEditPlaceholder {
            get {
                return Keys_SR.GetString("CommentEditPlaceholder");
            }
        }
        
        public static string Comments {
            get {
                return Keys_SR.GetString("Comments");
            }
        }
        
        public static string CompareOnlyTwoRevisions {
            get {
                return Keys_SR.GetString("CompareOnlyTwoRevisions");
            }
        }
        
        public static string CompareRevisionsOfSingleEntity {
            get {
                return Keys_SR.GetString("CompareRevisionsOfSingleEntity");
            }
        }
        
        public static string ConditionRequiredColumns {
            get {
                return Keys_SR.GetString("ConditionRequiredColumns");
            }
        }
        
        public static string ConditionRequiredEditor {
            get {
                return Keys_SR.GetString("ConditionRequiredEditor");
            }
        }
        
        public static string ConditionRequiredMessage {
            get {
                return Keys_SR.GetString("ConditionRequiredMessage");
            }
        }
        
        public static string Configuration {
            get {
                return Keys_SR.GetString("Configuration");
            }
        }
        
        public static string ConfigurePortlet {
            get {
                return Keys_SR.GetString("ConfigurePortlet");
            }
        }
        
        public static string Confirmation {
            get {
                return Keys_SR.GetString("Confirmation");
            }
        }
        
        public static string Copied {
            get {
                return Keys_SR.GetString("Copied");
            }
        }
        
        public static string Copy {
            get {
                return Keys_SR.GetString("Copy");
            }
        }
        
        public static string CPW {
            get {
                return Keys_SR.GetString("CPW");
            }
        }
        
        public static string Create {
            get {
                return Keys_SR.GetString("Create");
            }
        }
        
        public static string CreateByDefaultTemplate {
            get {
                return Keys_SR.GetString("CreateByDefaultTemplate");
            }
        }
        
        public static string CreateBySelectedTemplate {
            get {
                return Keys_SR.GetString("CreateBySelectedTemplate");
            }
        }
        
        public static string CreateByTemplate {
            get {
                return Keys_SR.GetString("CreateByTemplate");
            }
        }
        
        public static string CreateNewDashboard {
            get {
                return Keys_SR.GetString("CreateNewDashboard");
            }
        }
        
        public static string CreateNewFavoritesPortlet {
            get {
                return Keys_SR.GetString("CreateNewFavoritesPortlet");
            }
        }
        
        public static string CreateWithoutTemplate {
            get {
                return Keys_SR.GetString("CreateWithoutTemplate");
            }
        }
        
        public static string CustomColumnWidthApplied {
            get {
                return Keys_SR.GetString("CustomColumnWidthApplied");
            }
        }
        
        public static string CustomizeUI {
            get {
                return Keys_SR.GetString("CustomizeUI");
            }
        }
        
        public static string CustomSortingApplied {
            get {
                return Keys_SR.GetString("CustomSortingApplied");
            }
        }
        
        public static string DashboardNameEmpty {
            get {
                return Keys_SR.GetString("DashboardNameEmpty");
            }
        }
        
        public static string Date {
            get {
                return Keys_SR.GetString("Date");
            }
        }
        
        public static string Days {
            get {
                return Keys_SR.GetString("Days");
            }
        }
        
        public static string Deactivate {
            get {
                return Keys_SR.GetString("Deactivate");
            }
        }
        
        public static string Default {
            get {
                return Keys_SR.GetString("Default");
            }
        }
        
        public static string DefaultErrorCaption {
            get {
                return Keys_SR.GetString("DefaultErrorCaption");
            }
        }
        
        public static string DefaultPageSizeUsed {
            get {
                return Keys_SR.GetString("DefaultPageSizeUsed");
            }
        }
        
        public static string DefaultTaskDescription {
            get {
                return Keys_SR.GetString("DefaultTaskDescription");
            }
        }
        
        public static string DelDlgExtenderContent {
            get {
                return Keys_SR.GetString("DelDlgExtenderContent");
            }
        }
        
        public static string DelDlgListViewItemContent {
            get {
                return Keys_SR.GetString("DelDlgListViewItemContent");
            }
        }
        
        public static string Delete {
            get {
                return Keys_SR.GetString("Delete");
            }
        }
        
        public static string DeleteCommentConfirmation {
            get {
                return Keys_SR.GetString("DeleteCommentConfirmation");
            }
        }
        
        public static string DeleteItem {
            get {
                return Keys_SR.GetString("DeleteItem");
            }
        }
        
        public static string DeletePortlet {
            get {
                return Keys_SR.GetString("DeletePortlet");
            }
        }
        
        public static string Desc {
            get {
                return Keys_SR.GetString("Desc");
            }
        }
        
        public static string Details {
            get {
                return Keys_SR.GetString("Details");
            }
        }
        
        public static string DisableByDenyOnly {
            get {
                return Keys_SR.GetString("DisableByDenyOnly");
            }
        }
        
        public static string DisabledPagingWarning {
            get {
                return Keys_SR.GetString("DisabledPagingWarning");
            }
        }
        
        public static string DiscrepancyDetails {
            get {
                return Keys_SR.GetString("DiscrepancyDetails");
            }
        }
        
        public static string DownloadFile {
            get {
                return Keys_SR.GetString("DownloadFile");
            }
        }
        
        public static string DoYouWantToProceed {
            get {
                return Keys_SR.GetString("DoYouWantToProceed");
            }
        }
        
        public static string DuplNMasterFieldsTo1stDetailHeader {
            get {
                return Keys_SR.GetString("DuplNMasterFieldsTo1stDetailHeader");
            }
        }
        
        public static string Edit {
            get {
                return Keys_SR.GetString("Edit");
            }
        }
        
        public static string EditLinksPortletDialogCaption {
            get {
                return Keys_SR.GetString("EditLinksPortletDialogCaption");
            }
        }
        
        public static string EditName {
            get {
                return Keys_SR.GetString("EditName");
            }
        }
        
        public static string EmptyDashboardColumnText {
            get {
                return Keys_SR.GetString("EmptyDashboardColumnText");
            }
        }
        
        public static string EnableAutoCalculationValue {
            get {
                return Keys_SR.GetString("EnableAutoCalculationValue");
            }
        }
        
        public static string EnterComment {
            get {
                return Keys_SR.GetString("EnterComment");
            }
        }
        
        public static string EnterValue {
            get {
                return Keys_SR.GetString("EnterValue");
            }
        }
        
        public static string Entities {
            get {
                return Keys_SR.GetString("Entities");
            }
        }
        
        public static string EntitiesConfiguration {
            get {
                return Keys_SR.GetString("EntitiesConfiguration");
            }
        }
        
        public static string Enums {
            get {
                return Keys_SR.GetString("Enums");
            }
        }
        
        public static string ErrIncorrectBindValue {
            get {
                return Keys_SR.GetString("ErrIncorrectBindValue");
            }
        }
        
        public static string ErrorDataFormat {
            get {
                return Keys_SR.GetString("ErrorDataFormat");
            }
        }
        
        public static string ErrorInsertNode(object key, object value) {
            return Keys_SR.GetString("ErrorInsertNode", new object[] {
                        key,
                        value});
        }
        
        public static string ErrorNoneSelectedToChange {
            get {
                return Keys_SR.GetString("ErrorNoneSelectedToChange");
            }
        }
        
        public static string ErrorReadonly(object option) {
            return Keys_SR.GetString("ErrorReadonly", new object[] {
                        option});
        }
        
        public static string ErrorRequest(object status) {
            return Keys_SR.GetString("ErrorRequest", new object[] {
                        status});
        }
        
        public static string Every {
            get {
                return Keys_SR.GetString("Every");
            }
        }
        
        public static string ExcelName {
            get {
                return Keys_SR.GetString("ExcelName");
            }
        }
        
        public static string ExcelSettingsHeader {
            get {
                return Keys_SR.GetString("ExcelSettingsHeader");
            }
        }
        
        public static string Expand {
            get {
                return Keys_SR.GetString("Expand");
            }
        }
        
        public static string ExpandPortlet {
            get {
                return Keys_SR.GetString("ExpandPortlet");
            }
        }
        
        public static string Export {
            get {
                return Keys_SR.GetString("Export");
            }
        }
        
        public static string ExportAll {
            get {
                return Keys_SR.GetString("ExportAll");
            }
        }
        
        public static string ExportChecked {
            get {
                return Keys_SR.GetString("ExportChecked");
            }
        }
        
        public static string False {
            get {
                return Keys_SR.GetString("False");
            }
        }
        
        public static string FieldIsRequired {
            get {
                return Keys_SR.GetString("FieldIsRequired");
            }
        }
        
        public static string FileDescription {
            get {
                return Keys_SR.GetString("FileDescription");
            }
        }
        
        public static string FileExportImport {
            get {
                return Keys_SR.GetString("FileExportImport");
            }
        }
        
        public static string FileIsTooBig {
            get {
                return Keys_SR.GetString("FileIsTooBig");
            }
        }
        
        public static string FileNotAuthorized {
            get {
                return Keys_SR.GetString("FileNotAuthorized");
            }
        }
        
        public static string FileNotFound {
            get {
                return Keys_SR.GetString("FileNotFound");
            }
        }
        
        public static string FileTypeNotAllowed {
            get {
                return Keys_SR.GetString("FileTypeNotAllowed");
            }
        }
        
        public static string Filter {
            get {
                return Keys_SR.GetString("Filter");
            }
        }
        
        public static string FilterSettings {
            get {
                return Keys_SR.GetString("FilterSettings");
            }
        }
        
        public static string Format {
            get {
                return Keys_SR.GetString("Format");
            }
        }
        
        public static string From {
            get {
                return Keys_SR.GetString("From");
            }
        }
        
        public static string FrozenColumn {
            get {
                return Keys_SR.GetString("FrozenColumn");
            }
        }
        
        public static string Function {
            get {
                return Keys_SR.GetString("Function");
            }
        }
        
        public static string General {
            get {
                return Keys_SR.GetString("General");
            }
        }
        
        public static string GlobalTags {
            get {
                return Keys_SR.GetString("GlobalTags");
            }
        }
        
        public static string GoBack {
            get {
                return Keys_SR.GetString("GoBack");
            }
        }
        
        public static string GridCommandDestroy {
            get {
                return Keys_SR.GetString("GridCommandDestroy");
            }
        }
        
        public static string GridDataLoadError {
            get {
                return Keys_SR.GetString("GridDataLoadError");
            }
        }
        
        public static string GridGroupingEmpty {
            get {
                return Keys_SR.GetString("GridGroupingEmpty");
            }
        }
        
        public static string GridPagingDisplay {
            get {
                return Keys_SR.GetString("GridPagingDisplay");
            }
        }
        
        public static string GridPagingDisplayOnlyTop {
            get {
                return Keys_SR.GetString("GridPagingDisplayOnlyTop");
            }
        }
        
        public static string GridPagingDisplayPagingDisabled {
            get {
                return Keys_SR.GetString("GridPagingDisplayPagingDisabled");
            }
        }
        
        public static string GridPagingDisplayVirtualState0 {
            get {
                return Keys_SR.GetString("GridPagingDisplayVirtualState0");
            }
        }
        
        public static string GridPagingDisplayVirtualState1 {
            get {
                return Keys_SR.GetString("GridPagingDisplayVirtualState1");
            }
        }
        
        public static string GridPagingEmpty {
            get {
                return Keys_SR.GetString("GridPagingEmpty");
            }
        }
        
        public static string GridPagingFirst {
            get {
                return Keys_SR.GetString("GridPagingFirst");
            }
        }
        
        public static string GridPagingItemsPerPage {
            get {
                return Keys_SR.GetString("GridPagingItemsPerPage");
            }
        }
        
        public static string GridPagingLast {
            get {
                return Keys_SR.GetString("GridPagingLast");
            }
        }
        
        public static string GridPagingNext {
            get {
                return Keys_SR.GetString("GridPagingNext");
            }
        }
        
        public static string GridPagingOf {
            get {
                return Keys_SR.GetString("GridPagingOf");
            }
        }
        
        public static string GridPagingPage {
            get {
                return Keys_SR.GetString("GridPagingPage");
            }
        }
        
        public static string GridPagingPrevious {
            get {
                return Keys_SR.GetString("GridPagingPrevious");
            }
        }
        
        public static string GridPagingRefresh {
            get {
                return Keys_SR.GetString("GridPagingRefresh");
            }
        }
        
        public static string GridPortlet {
            get {
                return Keys_SR.GetString("GridPortlet");
            }
        }
        
        public static string GridPortletHere {
            get {
                return Keys_SR.GetString("GridPortletHere");
            }
        }
        
        public static string GridSelectedItems {
            get {
                return Keys_SR.GetString("GridSelectedItems");
            }
        }
        
        public static string GridToolbarCreate {
            get {
                return Keys_SR.GetString("GridToolbarCreate");
            }
        }
        
        public static string HeavyJobLogs {
            get {
                return Keys_SR.GetString("HeavyJobLogs");
            }
        }
        
        public static string Help_LedgerCurrency(object TrnAmountInSingleCur) {
            return Keys_SR.GetString("Help_LedgerCurrency", new object[] {
                        TrnAmountInSingleCur});
        }
        
        public static string HideMasterRow {
            get {
                return Keys_SR.GetString("HideMasterRow");
            }
        }
        
        public static string HideViewSettings {
            get {
                return Keys_SR.GetString("HideViewSettings");
            }
        }
        
        public static string Hint {
            get {
                return Keys_SR.GetString("Hint");
            }
        }
        
        public static string Hour {
            get {
                return Keys_SR.GetString("Hour");
            }
        }
        
        public static string Import {
            get {
                return Keys_SR.GetString("Import");
            }
        }
        
        public static string ImportDefaultCountries {
            get {
                return Keys_SR.GetString("ImportDefaultCountries");
            }
        }
        
        public static string ImportDefaultCurrencies {
            get {
                return Keys_SR.GetString("ImportDefaultCurrencies");
            }
        }
        
        public static string ImportEmptyCodeId {
            get {
                return Keys_SR.GetString("ImportEmptyCodeId");
            }
        }
        
        public static string ImportExport {
            get {
                return Keys_SR.GetString("ImportExport");
            }
        }
        
        public static string ImportExportJSON {
            get {
                return Keys_SR.GetString("ImportExportJSON");
            }
        }
        
        public static string ImportHelperAuto {
            get {
                return Keys_SR.GetString("ImportHelperAuto");
            }
        }
        
        public static string ImportUserProfiles {
            get {
                return Keys_SR.GetString("ImportUserProfiles");
            }
        }
        
        public static string ImpossibleSaveROSettings {
            get {
                return Keys_SR.GetString("ImpossibleSaveROSettings");
            }
        }
        
        public static string IncorrectDataFormat {
            get {
                return Keys_SR.GetString("IncorrectDataFormat");
            }
        }
        
        public static string Info {
            get {
                return Keys_SR.GetString("Info");
            }
        }
        
        public static string InhouseBanking {
            get {
                return Keys_SR.GetString("InhouseBanking");
            }
        }
        
        public static string InstanceOnly {
            get {
                return Keys_SR.GetString("InstanceOnly");
            }
        }
        
        public static string Interfaces {
            get {
                return Keys_SR.GetString("Interfaces");
            }
        }
        
        public static string InternalError {
            get {
                return Keys_SR.GetString("InternalError");
            }
        }
        
        public static string InternalErrorContext {
            get {
                return Keys_SR.GetString("InternalErrorContext");
            }
        }
        
        public static string InvalidLayoutError {
            get {
                return Keys_SR.GetString("InvalidLayoutError");
            }
        }
        
        public static string IsActivated {
            get {
                return Keys_SR.GetString("IsActivated");
            }
        }
        
        public static string IsNotApplied {
            get {
                return Keys_SR.GetString("IsNotApplied");
            }
        }
        
        public static string IsOverwriteExistingTemplate {
            get {
                return Keys_SR.GetString("IsOverwriteExistingTemplate");
            }
        }
        
        public static string IsUseParameters {
            get {
                return Keys_SR.GetString("IsUseParameters");
            }
        }
        
        public static string ItemsCount(object count) {
            return Keys_SR.GetString("ItemsCount", new object[] {
                        count});
        }
        
        public static string ItemsTotal(object count) {
            return Keys_SR.GetString("ItemsTotal", new object[] {
                        count});
        }
        
        public static string JSONImportImpossible {
            get {
                return Keys_SR.GetString("JSONImportImpossible");
            }
        }
        
        public static string JSONnoContainerInFile {
            get {
                return Keys_SR.GetString("JSONnoContainerInFile");
            }
        }
        
        public static string JSONParseFailed {
            get {
                return Keys_SR.GetString("JSONParseFailed");
            }
        }
        
        public static string JSONStringifyFailed {
            get {
                return Keys_SR.GetString("JSONStringifyFailed");
            }
        }
        
        public static string KendoUpload_cancel {
            get {
                return Keys_SR.GetString("KendoUpload_cancel");
            }
        }
        
        public static string KendoUpload_dropFilesHere {
            get {
                return Keys_SR.GetString("KendoUpload_dropFilesHere");
            }
        }
        
        public static string KendoUpload_headerStatusUploaded {
            get {
                return Keys_SR.GetString("KendoUpload_headerStatusUploaded");
            }
        }
        
        public static string KendoUpload_headerStatusUploading {
            get {
                return Keys_SR.GetString("KendoUpload_headerStatusUploading");
            }
        }
        
        public static string KendoUpload_multipleNotAllowed {
            get {
                return Keys_SR.GetString("KendoUpload_multipleNotAllowed");
            }
        }
        
        public static string KendoUpload_remove {
            get {
                return Keys_SR.GetString("KendoUpload_remove");
            }
        }
        
        public static string KendoUpload_retry {
            get {
                return Keys_SR.GetString("KendoUpload_retry");
            }
        }
        
        public static string KendoUpload_select {
            get {
                return Keys_SR.GetString("KendoUpload_select");
            }
        }
        
        public static string KendoUpload_statusFailed {
            get {
                return Keys_SR.GetString("KendoUpload_statusFailed");
            }
        }
        
        public static string KendoUpload_statusUploaded {
            get {
                return Keys_SR.GetString("KendoUpload_statusUploaded");
            }
        }
        
        public static string KendoUpload_statusUploading {
            get {
                return Keys_SR.GetString("KendoUpload_statusUploading");
            }
        }
        
        public static string KendoUpload_statusWarning {
            get {
                return Keys_SR.GetString("KendoUpload_statusWarning");
            }
        }
        
        public static string KendoUpload_uploadSelectedFiles {
            get {
                return Keys_SR.GetString("KendoUpload_uploadSelectedFiles");
            }
        }
        
        public static string Landscape {
            get {
                return Keys_SR.GetString("Landscape");
            }
        }
        
        public static string LastComment {
            get {
                return Keys_SR.GetString("LastComment");
            }
        }
        
        public static string Layout {
            get {
                return Keys_SR.GetString("Layout");
            }
        }
        
        public static string Left {
            get {
                return Keys_SR.GetString("Left");
            }
        }
        
        public static string Less {
            get {
                return Keys_SR.GetString("Less");
            }
        }
        
        public static string Letters {
            get {
                return Keys_SR.GetString("Letters");
            }
        }
        
        public static string LinksPortletHere {
            get {
                return Keys_SR.GetString("LinksPortletHere");
            }
        }
        
        public static string LoadingNew {
            get {
                return Keys_SR.GetString("LoadingNew");
            }
        }
        
        public static string Manage {
            get {
                return Keys_SR.GetString("Manage");
            }
        }
        
        public static string Management {
            get {
                return Keys_SR.GetString("Management");
            }
        }
        
        public static string MarkAllAsRead {
            get {
                return Keys_SR.GetString("MarkAllAsRead");
            }
        }
        
        public static string MarkAsRead {
            get {
                return Keys_SR.GetString("MarkAsRead");
            }
        }
        
        public static string MarketData {
            get {
                return Keys_SR.GetString("MarketData");
            }
        }
        
        public static string Millimeter {
            get {
                return Keys_SR.GetString("Millimeter");
            }
        }
        
        public static string Minify {
            get {
                return Keys_SR.GetString("Minify");
            }
        }
        
        public static string Minute {
            get {
                return Keys_SR.GetString("Minute");
            }
        }
        
        public static string MinutesOfHour {
            get {
                return Keys_SR.GetString("MinutesOfHour");
            }
        }
        
        public static string Misc {
            get {
                return Keys_SR.GetString("Misc");
            }
        }
        
        public static string Month {
            get {
                return Keys_SR.GetString("Month");
            }
        }
        
        public static string MonthAndYear {
            get {
                return Keys_SR.GetString("MonthAndYear");
            }
        }
        
        public static string More {
            get {
                return Keys_SR.GetString("More");
            }
        }
        
        public static string MsgDeleteFilePermanently {
            get {
                return Keys_SR.GetString("MsgDeleteFilePermanently");
            }
        }
        
        public static string New {
            get {
                return Keys_SR.GetString("New");
            }
        }
        
        public static string NewNotifications {
            get {
                return Keys_SR.GetString("NewNotifications");
            }
        }
        
        public static string Next {
            get {
                return Keys_SR.GetString("Next");
            }
        }
        
        public static string NextUpdateAt {
            get {
                return Keys_SR.GetString("NextUpdateAt");
            }
        }
        
        public static string No {
            get {
                return Keys_SR.GetString("No");
            }
        }
        
        public static string NoEmptyColumns {
            get {
                return Keys_SR.GetString("NoEmptyColumns");
            }
        }
        
        public static string NoFieldsAvailable {
            get {
                return Keys_SR.GetString("NoFieldsAvailable");
            }
        }
        
        public static string NoNotifications {
            get {
                return Keys_SR.GetString("NoNotifications");
            }
        }
        
        public static string NoResults {
            get {
                return Keys_SR.GetString("NoResults");
            }
        }
        
        public static string Not {
            get {
                return Keys_SR.GetString("Not");
            }
        }
        
        public static string NotClosed {
            get {
                return Keys_SR.GetString("NotClosed");
            }
        }
        
        public static string NotCommunicated {
            get {
                return Keys_SR.GetString("NotCommunicated");
            }
        }
        
        public static string NotDefined {
            get {
                return Keys_SR.GetString("NotDefined");
            }
        }
        
        public static string NotifJobDoneMsgTemplate {
            get {
                return Keys_SR.GetString("NotifJobDoneMsgTemplate");
            }
        }
        
        public static string NotifJobErrorMsgTemplate {
            get {
                return Keys_SR.GetString("NotifJobErrorMsgTemplate");
            }
        }
        
        public static string NotifJobShowEntity {
            get {
                return Keys_SR.GetString("NotifJobShowEntity");
            }
        }
        
        public static string NotifJobShowLog {
            get {
                return Keys_SR.GetString("NotifJobShowLog");
            }
        }
        
        public static string NotifOperationEntity {
            get {
                return Keys_SR.GetString("NotifOperationEntity");
            }
        }
        
        public static string NotifShowCommentedEntity {
            get {
                return Keys_SR.GetString("NotifShowCommentedEntity");
            }
        }
        
        public static string NotSet {
            get {
                return Keys_SR.GetString("NotSet");
            }
        }
        
        public static string NotSupportedInEditMode {
            get {
                return Keys_SR.GetString("NotSupportedInEditMode");
            }
        }
        
        public static string Number {
            get {
                return Keys_SR.GetString("Number");
            }
        }
        
        public static string Off {
            get {
                return Keys_SR.GetString("Off");
            }
        }
        
        public static string Ok {
            get {
                return Keys_SR.GetString("Ok");
            }
        }
        
        public static string On {
            get {
                return Keys_SR.GetString("On");
            }
        }
        
        public static string OnPrepos {
            get {
                return Keys_SR.GetString("OnPrepos");
            }
        }
        
        public static string OnThePrepos {
            get {
                return Keys_SR.GetString("OnThePrepos");
            }
        }
        
        public static string OpenFilterConfiguration {
            get {
                return Keys_SR.GetString("OpenFilterConfiguration");
            }
        }
        
        public static string OpenLayoutConfiguration {
            get {
                return Keys_SR.GetString("OpenLayoutConfiguration");
            }
        }
        
        public static string OperationRegistry {
            get {
                return Keys_SR.GetString("OperationRegistry");
            }
        }
        
        public static string Operator {
            get {
                return Keys_SR.GetString("Operator");
            }
        }
        
        public static string OptionalValidationDialogText {
            get {
                return Keys_SR.GetString("OptionalValidationDialogText");
            }
        }
        
        public static string OptionalValidationDialogTitle {
            get {
                return Keys_SR.GetString("OptionalValidationDialogTitle");
            }
        }
        
        public static string OptionalValidationDlgQuestion {
            get {
                return Keys_SR.GetString("OptionalValidationDlgQuestion");
            }
        }
        
        public static string OptionalValidationDlgText {
            get {
                return Keys_SR.GetString("OptionalValidationDlgText");
            }
        }
        
        public static string OptionalValidationDlgTitle {
            get {
                return Keys_SR.GetString("OptionalValidationDlgTitle");
            }
        }
        
        public static string OptionalValidationIgnore {
            get {
                return Keys_SR.GetString("OptionalValidationIgnore");
            }
        }
        
        public static string OR {
            get {
                return Keys_SR.GetString("OR");
            }
        }
        
        public static string Order {
            get {
                return Keys_SR.GetString("Order");
            }
        }
        
        public static string OrGroup {
            get {
                return Keys_SR.GetString("OrGroup");
            }
        }
        
        public static string OtherSetup {
            get {
                return Keys_SR.GetString("OtherSetup");
            }
        }
        
        public static string PageMargins {
            get {
                return Keys_SR.GetString("PageMargins");
            }
        }
        
        public static string PageOrientation {
            get {
                return Keys_SR.GetString("PageOrientation");
            }
        }
        
        public static string PartialImport {
            get {
                return Keys_SR.GetString("PartialImport");
            }
        }
        
        public static string PartialImport_ToolTip {
            get {
                return Keys_SR.GetString("PartialImport_ToolTip");
            }
        }
        
        public static string PassNotLog {
            get {
                return Keys_SR.GetString("PassNotLog");
            }
        }
        
        public static string PdfSettingsHeader {
            get {
                return Keys_SR.GetString("PdfSettingsHeader");
            }
        }
        
        public static string Points {
            get {
                return Keys_SR.GetString("Points");
            }
        }
        
        public static string Portlet {
            get {
                return Keys_SR.GetString("Portlet");
            }
        }
        
        public static string PortletNotConfigured {
            get {
                return Keys_SR.GetString("PortletNotConfigured");
            }
        }
        
        public static string Portlets {
            get {
                return Keys_SR.GetString("Portlets");
            }
        }
        
        public static string PortletSettings {
            get {
                return Keys_SR.GetString("PortletSettings");
            }
        }
        
        public static string PortletWillBeHere(object portlet) {
            return Keys_SR.GetString("PortletWillBeHere", new object[] {
                        portlet});
        }
        
        public static string Portrait {
            get {
                return Keys_SR.GetString("Portrait");
            }
        }
        
        public static string Previous {
            get {
                return Keys_SR.GetString("Previous");
            }
        }
        
        public static string Private {
            get {
                return Keys_SR.GetString("Private");
            }
        }
        
        public static string Process {
            get {
                return Keys_SR.GetString("Process");
            }
        }
        
        public static string Public {
            get {
                return Keys_SR.GetString("Public");
            }
        }
        
        public static string Quarter {
            get {
                return Keys_SR.GetString("Quarter");
            }
        }
        
        public static string QuickFilterModeApplied {
            get {
                return Keys_SR.GetString("QuickFilterModeApplied");
            }
        }
        
        public static string QuickFilterName {
            get {
                return Keys_SR.GetString("QuickFilterName");
            }
        }
        
        public static string Reconciliation {
            get {
                return Keys_SR.GetString("Reconciliation");
            }
        }
        
        public static string ReconciliationAccounts {
            get {
                return Keys_SR.GetString("ReconciliationAccounts");
            }
        }
        
        public static string Redo {
            get {
                return Keys_SR.GetString("Redo");
            }
        }
        
        public static string Refresh {
            get {
                return Keys_SR.GetString("Refresh");
            }
        }
        
        public static string RefreshDashboard {
            get {
                return Keys_SR.GetString("RefreshDashboard");
            }
        }
        
        public static string RefreshInterval {
            get {
                return Keys_SR.GetString("RefreshInterval");
            }
        }
        
        public static string RefreshPortlet {
            get {
                return Keys_SR.GetString("RefreshPortlet");
            }
        }
        
        public static string RefreshWidget {
            get {
                return Keys_SR.GetString("RefreshWidget");
            }
        }
        
        public static string ReloadPage {
            get {
                return Keys_SR.GetString("ReloadPage");
            }
        }
        
        public static string Remove {
            get {
                return Keys_SR.GetString("Remove");
            }
        }
        
        public static string RemoveAll {
            get {
                return Keys_SR.GetString("RemoveAll");
            }
        }
        
        public static string RemoveJobsResultsBySelectedDialog {
            get {
                return Keys_SR.GetString("RemoveJobsResultsBySelectedDialog");
            }
        }
        
        public static string RemoveOperationsResultsBySelectedDialog {
            get {
                return Keys_SR.GetString("RemoveOperationsResultsBySelectedDialog");
            }
        }
        
        public static string Replace {
            get {
                return Keys_SR.GetString("Replace");
            }
        }
        
        public static string ReplaceFrom {
            get {
                return Keys_SR.GetString("ReplaceFrom");
            }
        }
        
        public static string ReplaceTo {
            get {
                return Keys_SR.GetString("ReplaceTo");
            }
        }
        
        public static string Report {
            get {
                return Keys_SR.GetString("Report");
            }
        }
        
        public static string Reports {
            get {
                return Keys_SR.GetString("Reports");
            }
        }
        
        public static string ResetFilterRow {
            get {
                return Keys_SR.GetString("ResetFilterRow");
            }
        }
        
        public static string ResetLocalGridSettings {
            get {
                return Keys_SR.GetString("ResetLocalGridSettings");
            }
        }
        
        public static string ReverseNumber {
            get {
                return Keys_SR.GetString("ReverseNumber");
            }
        }
        
        public static string Right {
            get {
                return Keys_SR.GetString("Right");
            }
        }
        
        public static string Row {
            get {
                return Keys_SR.GetString("Row");
            }
        }
        
        public static string RowsPerFooter {
            get {
                return Keys_SR.GetString("RowsPerFooter");
            }
        }
        
        public static string RowsPerHeader {
            get {
                return Keys_SR.GetString("RowsPerHeader");
            }
        }
        
        public static string RunTaskDialogConfirmationCaption {
            get {
                return Keys_SR.GetString("RunTaskDialogConfirmationCaption");
            }
        }
        
        public static string RunTaskDialogParamsHeaderCapion {
            get {
                return Keys_SR.GetString("RunTaskDialogParamsHeaderCapion");
            }
        }
        
        public static string RunTaskImpossibleDialogCaption {
            get {
                return Keys_SR.GetString("RunTaskImpossibleDialogCaption");
            }
        }
        
        public static string Save {
            get {
                return Keys_SR.GetString("Save");
            }
        }
        
        public static string SaveAndClone {
            get {
                return Keys_SR.GetString("SaveAndClone");
            }
        }
        
        public static string SaveAndEdit {
            get {
                return Keys_SR.GetString("SaveAndEdit");
            }
        }
        
        public static string SaveAndNew {
            get {
                return Keys_SR.GetString("SaveAndNew");
            }
        }
        
        public static string SaveAs {
            get {
                return Keys_SR.GetString("SaveAs");
            }
        }
        
        public static string SaveAsChartWidgetInfo {
            get {
                return Keys_SR.GetString("SaveAsChartWidgetInfo");
            }
        }
        
        public static string SaveAsTemplate {
            get {
                return Keys_SR.GetString("SaveAsTemplate");
            }
        }
        
        public static string SaveCardToFavorites {
            get {
                return Keys_SR.GetString("SaveCardToFavorites");
            }
        }
        
        public static string SaveToFavorites {
            get {
                return Keys_SR.GetString("SaveToFavorites");
            }
        }
        
        public static string Select {
            get {
                return Keys_SR.GetString("Select");
            }
        }
        
        public static string SelectAll {
            get {
                return Keys_SR.GetString("SelectAll");
            }
        }
        
        public static string SelectAllItems {
            get {
                return Keys_SR.GetString("SelectAllItems");
            }
        }
        
        public static string SelectBalancingTransferTemplate {
            get {
                return Keys_SR.GetString("SelectBalancingTransferTemplate");
            }
        }
        
        public static string SelectColumn {
            get {
                return Keys_SR.GetString("SelectColumn");
            }
        }
        
        public static string SelectConfig(object config) {
            return Keys_SR.GetString("SelectConfig", new object[] {
                        config});
        }
        
        public static string SelectDashboard {
            get {
                return Keys_SR.GetString("SelectDashboard");
            }
        }
        
        public static string SelectedAllItems {
            get {
                return Keys_SR.GetString("SelectedAllItems");
            }
        }
        
        public static string SelectedConfig(object config) {
            return Keys_SR.GetString("SelectedConfig", new object[] {
                        config});
        }
        
        public static string SelectGeneralRecDate {
            get {
                return Keys_SR.GetString("SelectGeneralRecDate");
            }
        }
        
        public static string SelectGridForPortlet {
            get {
                return Keys_SR.GetString("SelectGridForPortlet");
            }
        }
        
        public static string SelectMaxWarning {
            get {
                return Keys_SR.GetString("SelectMaxWarning");
            }
        }
        
        public static string SelectPaymentTransferTemplate {
            get {
                return Keys_SR.GetString("SelectPaymentTransferTemplate");
            }
        }
        
        public static string SelectPortlet {
            get {
                return Keys_SR.GetString("SelectPortlet");
            }
        }
        
        public static string SelectPrintTemplate {
            get {
                return Keys_SR.GetString("SelectPrintTemplate");
            }
        }
        
        public static string SelectWarning {
            get {
                return Keys_SR.GetString("SelectWarning");
            }
        }
        
        public static string SendComment {
            get {
                return Keys_SR.GetString("SendComment");
            }
        }
        
        public static string SeriaAxis {
            get {
                return Keys_SR.GetString("SeriaAxis");
            }
        }
        
        public static string SetLock {
            get {
                return Keys_SR.GetString("SetLock");
            }
        }
        
        public static string SettingsErrUpdateOtherPrivate {
            get {
                return Keys_SR.GetString("SettingsErrUpdateOtherPrivate");
            }
        }
        
        public static string SettingsErrUpdateRightsGroup {
            get {
                return Keys_SR.GetString("SettingsErrUpdateRightsGroup");
            }
        }
        
        public static string SettingsErrUpdateRightsOtherGroup {
            get {
                return Keys_SR.GetString("SettingsErrUpdateRightsOtherGroup");
            }
        }
        
        public static string SettingsErrUpdateRightsPublic {
            get {
                return Keys_SR.GetString("SettingsErrUpdateRightsPublic");
            }
        }
        
        public static string Setup {
            get {
                return Keys_SR.GetString("Setup");
            }
        }
        
        public static string SheetName {
            get {
                return Keys_SR.GetString("SheetName");
            }
        }
        
        public static string ShowClosed {
            get {
                return Keys_SR.GetString("ShowClosed");
            }
        }
        
        public static string ShowMore {
            get {
                return Keys_SR.GetString("ShowMore");
            }
        }
        
        public static string ShowViewSettings {
            get {
                return Keys_SR.GetString("ShowViewSettings");
            }
        }
        
        public static string Snooze {
            get {
                return Keys_SR.GetString("Snooze");
            }
        }
        
        public static string SplitAmountFormatted {
            get {
                return Keys_SR.GetString("SplitAmountFormatted");
            }
        }
        
        public static string Statements {
            get {
                return Keys_SR.GetString("Statements");
            }
        }
        
        public static string Status {
            get {
                return Keys_SR.GetString("Status");
            }
        }
        
        public static string Structure {
            get {
                return Keys_SR.GetString("Structure");
            }
        }
        
        public static string Submit {
            get {
                return Keys_SR.GetString("Submit");
            }
        }
        
        public static string Substring {
            get {
                return Keys_SR.GetString("Substring");
            }
        }
        
        public static string SwitchDashboard {
            get {
                return Keys_SR.GetString("SwitchDashboard");
            }
        }
        
        public static string SXACS {
            get {
                return Keys_SR.GetString("SXACS");
            }
        }
        
        public static string SXAVDS {
            get {
                return Keys_SR.GetString("SXAVDS");
            }
        }
        
        public static string SysTypes {
            get {
                return Keys_SR.GetString("SysTypes");
            }
        }
        
        public static string TemplateData {
            get {
                return Keys_SR.GetString("TemplateData");
            }
        }
        
        public static string TemplateSavedSuccessfully {
            get {
                return Keys_SR.GetString("TemplateSavedSuccessfully");
            }
        }
        
        public static string TimeWhenLastUpdated {
            get {
                return Keys_SR.GetString("TimeWhenLastUpdated");
            }
        }
        
        public static string To {
            get {
                return Keys_SR.GetString("To");
            }
        }
        
        public static string Top {
            get {
                return Keys_SR.GetString("Top");
            }
        }
        
        public static string True {
            get {
                return Keys_SR.GetString("True");
            }
        }
        
        public static string Type {
            get {
                return Keys_SR.GetString("Type");
            }
        }
        
        public static string Types {
            get {
                return Keys_SR.GetString("Types");
            }
        }
        
        public static string UDFDefNewRequiredFieldConfirmation {
            get {
                return Keys_SR.GetString("UDFDefNewRequiredFieldConfirmation");
            }
        }
        
        public static string UDFs {
            get {
                return Keys_SR.GetString("UDFs");
            }
        }
        
        public static string Undo {
            get {
                return Keys_SR.GetString("Undo");
            }
        }
        
        public static string Units {
            get {
                return Keys_SR.GetString("Units");
            }
        }
        
        public static string UpdateAllFields {
            get {
                return Keys_SR.GetString("UpdateAllFields");
            }
        }
        
        public static string UseInExtender {
            get {
                return Keys_SR.GetString("UseInExtender");
            }
        }
        
        public static string UseInRows {
            get {
                return Keys_SR.GetString("UseInRows");
            }
        }
        
        public static string Users {
            get {
                return Keys_SR.GetString("Users");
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
        
        public static string Value {
            get {
                return Keys_SR.GetString("Value");
            }
        }
        
        public static string VDD {
            get {
                return Keys_SR.GetString("VDD");
            }
        }
        
        public static string ViewGridDetails {
            get {
                return Keys_SR.GetString("ViewGridDetails");
            }
        }
        
        public static string ViewGridInDetails {
            get {
                return Keys_SR.GetString("ViewGridInDetails");
            }
        }
        
        public static string ViewSettings {
            get {
                return Keys_SR.GetString("ViewSettings");
            }
        }
        
        public static string Warning {
            get {
                return Keys_SR.GetString("Warning");
            }
        }
        
        public static string WidgetEditorTitle {
            get {
                return Keys_SR.GetString("WidgetEditorTitle");
            }
        }
        
        public static string XEyeMode {
            get {
                return Keys_SR.GetString("XEyeMode");
            }
        }
        
        public static string Year {
            get {
                return Keys_SR.GetString("Year");
            }
        }
        
        public static string Yes {
            get {
                return Keys_SR.GetString("Yes");
            }
        }
    }
}
