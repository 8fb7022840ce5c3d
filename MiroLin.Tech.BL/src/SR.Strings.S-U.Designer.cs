#pragma warning disable 1591

namespace MiroLin.Tech.BL {
    
    
    /// <summary>
    ///    A strongly-typed resource class.
    /// </summary>
    public partial class SR {

        public static string SettingEmailUserName  {
            get {
                return Keys_SR.GetString("SettingEmailUserName");
            }
        }

        public static string SettingEmailUserNameHint  {
            get {
                return Keys_SR.GetString("SettingEmailUserNameHint");
            }
        }

        public static string SettingEmailUserPassword  {
            get {
                return Keys_SR.GetString("SettingEmailUserPassword");
            }
        }

        public static string SettingEmailUseSSL  {
            get {
                return Keys_SR.GetString("SettingEmailUseSSL");
            }
        }

        public static string SettingEmailUseSSLHint  {
            get {
                return Keys_SR.GetString("SettingEmailUseSSLHint");
            }
        }

        public static string SettingEnforceXRTLoginWebHint  {
            get {
                return Keys_SR.GetString("SettingEnforceXRTLoginWebHint");
            }
        }

        public static string SettingExcludeActualFlows  {
            get {
                return Keys_SR.GetString("SettingExcludeActualFlows");
            }
        }

        public static string SettingExcludeActualFlowsHint  {
            get {
                return Keys_SR.GetString("SettingExcludeActualFlowsHint");
            }
        }

        public static string SettingHideGridAfterFilterChanged  {
            get {
                return Keys_SR.GetString("SettingHideGridAfterFilterChanged");
            }
        }

        public static string SettingHideGridAfterFilterChangedHint  {
            get {
                return Keys_SR.GetString("SettingHideGridAfterFilterChangedHint");
            }
        }

        public static string SettingHideMasterRow  {
            get {
                return Keys_SR.GetString("SettingHideMasterRow");
            }
        }

        public static string SettingId  {
            get {
                return Keys_SR.GetString("SettingId");
            }
        }

        public static string SettingInternalSXAUrlHint  {
            get {
                return Keys_SR.GetString("SettingInternalSXAUrlHint");
            }
        }

        public static string SettingPostingIgnoredForAbsentAccounts  {
            get {
                return Keys_SR.GetString("SettingPostingIgnoredForAbsentAccounts");
            }
        }

        public static string SettingPostingIgnoredForAbsentAccountsHint  {
            get {
                return Keys_SR.GetString("SettingPostingIgnoredForAbsentAccountsHint");
            }
        }

        public static string SettingPostingIgnoredForAccountsNotUsedInModule  {
            get {
                return Keys_SR.GetString("SettingPostingIgnoredForAccountsNotUsedInModule");
            }
        }

        public static string SettingPostingIgnoredForAccountsNotUsedInModuleHint  {
            get {
                return Keys_SR.GetString("SettingPostingIgnoredForAccountsNotUsedInModuleHint");
            }
        }

        public static string SettingPreserveSecurityForUsersDeletedInSXCSHint  {
            get {
                return Keys_SR.GetString("SettingPreserveSecurityForUsersDeletedInSXCSHint");
            }
        }

        public static string SettingPrintAllExcelPrefix  {
            get {
                return Keys_SR.GetString("SettingPrintAllExcelPrefix");
            }
        }

        public static string SettingPrintAllExcelPrefixHint  {
            get {
                return Keys_SR.GetString("SettingPrintAllExcelPrefixHint");
            }
        }

        public static string SettingPublicSCSUrlHint  {
            get {
                return Keys_SR.GetString("SettingPublicSCSUrlHint");
            }
        }

        public static string SettingPublicSXAUrlHint  {
            get {
                return Keys_SR.GetString("SettingPublicSXAUrlHint");
            }
        }

        public static string SettingRegionalSettings  {
            get {
                return Keys_SR.GetString("SettingRegionalSettings");
            }
        }

        public static string SettingRegionalSettingsHint  {
            get {
                return Keys_SR.GetString("SettingRegionalSettingsHint");
            }
        }

        public static string SettingRememberXEyeMode  {
            get {
                return Keys_SR.GetString("SettingRememberXEyeMode");
            }
        }

        public static string SettingRememberXEyeModeHint  {
            get {
                return Keys_SR.GetString("SettingRememberXEyeModeHint");
            }
        }

        public static string SettingResetPasswordUrlHint  {
            get {
                return Keys_SR.GetString("SettingResetPasswordUrlHint");
            }
        }

        public static string SettingReversAmountsCancelationBTC  {
            get {
                return Keys_SR.GetString("SettingReversAmountsCancelationBTC");
            }
        }

        public static string Settings  {
            get {
                return Keys_SR.GetString("Settings");
            }
        }

        public static string SettingsBalEngineCategory  {
            get {
                return Keys_SR.GetString("SettingsBalEngineCategory");
            }
        }

        public static string SettingsDirection  {
            get {
                return Keys_SR.GetString("SettingsDirection");
            }
        }

        public static string SettingsEmailCategory  {
            get {
                return Keys_SR.GetString("SettingsEmailCategory");
            }
        }

        public static string SettingsEmailCredsCategory  {
            get {
                return Keys_SR.GetString("SettingsEmailCredsCategory");
            }
        }

        public static string SettingsExcelExportCategory  {
            get {
                return Keys_SR.GetString("SettingsExcelExportCategory");
            }
        }

        public static string SettingsGeneralCategory  {
            get {
                return Keys_SR.GetString("SettingsGeneralCategory");
            }
        }

        public static string SettingShowDateTimeAsUTC  {
            get {
                return Keys_SR.GetString("SettingShowDateTimeAsUTC");
            }
        }

        public static string SettingShowDateTimeAsUTCHint  {
            get {
                return Keys_SR.GetString("SettingShowDateTimeAsUTCHint");
            }
        }

        public static string SettingShowJSONImpExp  {
            get {
                return Keys_SR.GetString("SettingShowJSONImpExp");
            }
        }

        public static string SettingShowJSONImpExpHint  {
            get {
                return Keys_SR.GetString("SettingShowJSONImpExpHint");
            }
        }

        public static string SettingShowNotEnoughUserRightForAction  {
            get {
                return Keys_SR.GetString("SettingShowNotEnoughUserRightForAction");
            }
        }

        public static string SettingShowNotEnoughUserRightForActionHint  {
            get {
                return Keys_SR.GetString("SettingShowNotEnoughUserRightForActionHint");
            }
        }

        public static string SettingShowRecApprovalMessage  {
            get {
                return Keys_SR.GetString("SettingShowRecApprovalMessage");
            }
        }

        public static string SettingShowRecApprovalMessageHint  {
            get {
                return Keys_SR.GetString("SettingShowRecApprovalMessageHint");
            }
        }

        public static string SettingsImport  {
            get {
                return Keys_SR.GetString("SettingsImport");
            }
        }

        public static string SettingSlidingDateShowCalcDate  {
            get {
                return Keys_SR.GetString("SettingSlidingDateShowCalcDate");
            }
        }

        public static string SettingSlidingDateShowCalcDateHint  {
            get {
                return Keys_SR.GetString("SettingSlidingDateShowCalcDateHint");
            }
        }

        public static string SettingsLocalizationCategory  {
            get {
                return Keys_SR.GetString("SettingsLocalizationCategory");
            }
        }

        public static string SettingsRecEngine  {
            get {
                return Keys_SR.GetString("SettingsRecEngine");
            }
        }

        public static string SettingsShowChangePreRecGroupMessage  {
            get {
                return Keys_SR.GetString("SettingsShowChangePreRecGroupMessage");
            }
        }

        public static string SettingsShowChangePreRecGroupMessageHint  {
            get {
                return Keys_SR.GetString("SettingsShowChangePreRecGroupMessageHint");
            }
        }

        public static string SettingsVisualCategory  {
            get {
                return Keys_SR.GetString("SettingsVisualCategory");
            }
        }

        public static string SettingsXEyeCategory  {
            get {
                return Keys_SR.GetString("SettingsXEyeCategory");
            }
        }

        public static string SettingUseTemplates  {
            get {
                return Keys_SR.GetString("SettingUseTemplates");
            }
        }

        public static string SettingXEyeExcludeInitiator  {
            get {
                return Keys_SR.GetString("SettingXEyeExcludeInitiator");
            }
        }

        public static string SettingXEyeExcludeInitiatorHint  {
            get {
                return Keys_SR.GetString("SettingXEyeExcludeInitiatorHint");
            }
        }
        
        public static string Setup  {
            get {
                return Keys_SR.GetString("Setup");
            }
        }

        public static string SheetName  {
            get {
                return Keys_SR.GetString("SheetName");
            }
        }

        public static string Shift  {
            get {
                return Keys_SR.GetString("Shift");
            }
        }

        public static string ShortenDecimal  {
            get {
                return Keys_SR.GetString("ShortenDecimal");
            }
        }

        public static string ShowCodesInsteadLink  {
            get {
                return Keys_SR.GetString("ShowCodesInsteadLink");
            }
        }

        public static string ShowNotificationIf  {
            get {
                return Keys_SR.GetString("ShowNotificationIf");
            }
        }

        public static string ShowTotalAggregates  {
            get {
                return Keys_SR.GetString("ShowTotalAggregates");
            }
        }

        public static string SimpleRight  {
            get {
                return Keys_SR.GetString("SimpleRight");
            }
        }

        public static string SkipApproval  {
            get {
                return Keys_SR.GetString("SkipApproval");
            }
        }

        public static string Smooth  {
            get {
                return Keys_SR.GetString("Smooth");
            }
        }

        public static string SmoothLine  {
            get {
                return Keys_SR.GetString("SmoothLine");
            }
        }

        public static string Sortings  {
            get {
                return Keys_SR.GetString("Sortings");
            }
        }

        public static string SortOrder  {
            get {
                return Keys_SR.GetString("SortOrder");
            }
        }

        public static string SourceClassId  {
            get {
                return Keys_SR.GetString("SourceClassId");
            }
        }

        public static string SourceEntityId  {
            get {
                return Keys_SR.GetString("SourceEntityId");
            }
        }

        public static string SourceField  {
            get {
                return Keys_SR.GetString("SourceField");
            }
        }

        public static string Spacy  {
            get {
                return Keys_SR.GetString("Spacy");
            }
        }

        public static string Spain  {
            get {
                return Keys_SR.GetString("Spain");
            }
        }

        public static string Spanish  {
            get {
                return Keys_SR.GetString("Spanish");
            }
        }

        public static string Specified  {
            get {
                return Keys_SR.GetString("Specified");
            }
        }

        public static string SpecifiedView  {
            get {
                return Keys_SR.GetString("SpecifiedView");
            }
        }

        public static string SpecifiedViewA  {
            get {
                return Keys_SR.GetString("SpecifiedViewA");
            }
        }

        public static string SpecifiedViewB  {
            get {
                return Keys_SR.GetString("SpecifiedViewB");
            }
        }

        public static string SqlInSizeSetting  {
            get {
                return Keys_SR.GetString("SqlInSizeSetting");
            }
        }

        public static string Standard  {
            get {
                return Keys_SR.GetString("Standard");
            }
        }

        public static string Start  {
            get {
                return Keys_SR.GetString("Start");
            }
        }

        public static string StartDateTime  {
            get {
                return Keys_SR.GetString("StartDateTime");
            }
        }

        public static string StartTime  {
            get {
                return Keys_SR.GetString("StartTime");
            }
        }

        public static string State  {
            get {
                return Keys_SR.GetString("State");
            }
        }

        public static string StatementOrigin_Balancing  {
            get {
                return Keys_SR.GetString("StatementOrigin_Balancing");
            }
        }

        public static string StatementOrigin_Imported  {
            get {
                return Keys_SR.GetString("StatementOrigin_Imported");
            }
        }

        public static string StatementOrigin_ImportedEdtAmount  {
            get {
                return Keys_SR.GetString("StatementOrigin_ImportedEdtAmount");
            }
        }

        public static string StatementOrigin_ImportedEdtMisc  {
            get {
                return Keys_SR.GetString("StatementOrigin_ImportedEdtMisc");
            }
        }

        public static string StatementOrigin_InitialOrCorrection  {
            get {
                return Keys_SR.GetString("StatementOrigin_InitialOrCorrection");
            }
        }

        public static string StatementOrigin_ManualCreated  {
            get {
                return Keys_SR.GetString("StatementOrigin_ManualCreated");
            }
        }

        public static string StatementRelation  {
            get {
                return Keys_SR.GetString("StatementRelation");
            }
        }

        public static string Statements  {
            get {
                return Keys_SR.GetString("Statements");
            }
        }

        public static string Status  {
            get {
                return Keys_SR.GetString("Status");
            }
        }

        public static string StatusName  {
            get {
                return Keys_SR.GetString("StatusName");
            }
        }

        public static string Step  {
            get {
                return Keys_SR.GetString("Step");
            }
        }

        public static string Steps  {
            get {
                return Keys_SR.GetString("Steps");
            }
        }

        public static string Stop  {
            get {
                return Keys_SR.GetString("Stop");
            }
        }

        public static string StoreOutFile  {
            get {
                return Keys_SR.GetString("StoreOutFile");
            }
        }

        public static string Strategies  {
            get {
                return Keys_SR.GetString("Strategies");
            }
        }

        public static string Strategy  {
            get {
                return Keys_SR.GetString("Strategy");
            }
        }

        public static string StrctDupStrtgRecalculation  {
            get {
                return Keys_SR.GetString("StrctDupStrtgRecalculation");
            }
        }

        public static string StrctFldTpDetailEnd  {
            get {
                return Keys_SR.GetString("StrctFldTpDetailEnd");
            }
        }

        public static string StrctFldTpDetailSeparator  {
            get {
                return Keys_SR.GetString("StrctFldTpDetailSeparator");
            }
        }

        public static string StrctFldTpDetailStart  {
            get {
                return Keys_SR.GetString("StrctFldTpDetailStart");
            }
        }

        public static string StrctFldTpDummy  {
            get {
                return Keys_SR.GetString("StrctFldTpDummy");
            }
        }

        public static string StrctFldTpProperty  {
            get {
                return Keys_SR.GetString("StrctFldTpProperty");
            }
        }

        public static string StrctFldTpRowStart  {
            get {
                return Keys_SR.GetString("StrctFldTpRowStart");
            }
        }

        public static string StrctUsgTpBoth  {
            get {
                return Keys_SR.GetString("StrctUsgTpBoth");
            }
        }

        public static string StrctUsgTpExport  {
            get {
                return Keys_SR.GetString("StrctUsgTpExport");
            }
        }
        
        public static string StrctUsgTpImport  {
            get {
                return Keys_SR.GetString("StrctUsgTpImport");
            }
        }

        public static string String  {
            get {
                return Keys_SR.GetString("String");
            }
        }

        public static string Structure_BooleanFormat_Help  {
            get {
                return Keys_SR.GetString("Structure_BooleanFormat_Help");
            }
        }

        public static string Structure_CheckImportDuplicates_Help  {
            get {
                return Keys_SR.GetString("Structure_CheckImportDuplicates_Help");
            }
        }

        public static string Structure_ClintScriptPath_Help  {
            get {
                return Keys_SR.GetString("Structure_ClintScriptPath_Help");
            }
        }

        public static string Structure_DecimalFormat_Help  {
            get {
                return Keys_SR.GetString("Structure_DecimalFormat_Help");
            }
        }

        public static string Structure_DecimalFormatAmounts_Help  {
            get {
                return Keys_SR.GetString("Structure_DecimalFormatAmounts_Help");
            }
        }

        public static string Structure_DecimalsNumber_Help  {
            get {
                return Keys_SR.GetString("Structure_DecimalsNumber_Help");
            }
        }

        public static string Structure_DecimalsNumberAmounts_Help  {
            get {
                return Keys_SR.GetString("Structure_DecimalsNumberAmounts_Help");
            }
        }

        public static string Structure_ImportHelperName_Help  {
            get {
                return Keys_SR.GetString("Structure_ImportHelperName_Help");
            }
        }

        public static string StructureCode  {
            get {
                return Keys_SR.GetString("StructureCode");
            }
        }

        public static string StructuredSubGroup  {
            get {
                return Keys_SR.GetString("StructuredSubGroup");
            }
        }

        public static string StructureDupStrtg_Condition_Tooltip  {
            get {
                return Keys_SR.GetString("StructureDupStrtg_Condition_Tooltip");
            }
        }

        public static string StructureDupStrtg_Order_Tooltip  {
            get {
                return Keys_SR.GetString("StructureDupStrtg_Order_Tooltip");
            }
        }

        public static string StructureDupStrtg_Recalculation_Tooltip  {
            get {
                return Keys_SR.GetString("StructureDupStrtg_Recalculation_Tooltip");
            }
        }

        public static string StructureDupStrtg_Strategy_Tooltip  {
            get {
                return Keys_SR.GetString("StructureDupStrtg_Strategy_Tooltip");
            }
        }

        public static string StructureDupStrtg_UpdateFields_Tooltip  {
            get {
                return Keys_SR.GetString("StructureDupStrtg_UpdateFields_Tooltip");
            }
        }

        public static string StructureInBatchTask  {
            get {
                return Keys_SR.GetString("StructureInBatchTask");
            }
        }

        public static string StructureInImportExport  {
            get {
                return Keys_SR.GetString("StructureInImportExport");
            }
        }

        public static string StructureInImportFolder  {
            get {
                return Keys_SR.GetString("StructureInImportFolder");
            }
        }

        public static string StructureParsingFailed  {
            get {
                return Keys_SR.GetString("StructureParsingFailed");
            }
        }

        public static string StructurePostFld_Default_Tooltip  {
            get {
                return Keys_SR.GetString("StructurePostFld_Default_Tooltip");
            }
        }

        public static string StructurePostFld_FileFieldPath_Tooltip  {
            get {
                return Keys_SR.GetString("StructurePostFld_FileFieldPath_Tooltip");
            }
        }

        public static string StructurePostFld_Type_Tooltip  {
            get {
                return Keys_SR.GetString("StructurePostFld_Type_Tooltip");
            }
        }

        public static string StructurePrefStrtg_Condition_Tooltip  {
            get {
                return Keys_SR.GetString("StructurePrefStrtg_Condition_Tooltip");
            }
        }

        public static string StructurePrefStrtg_Order_Tooltip  {
            get {
                return Keys_SR.GetString("StructurePrefStrtg_Order_Tooltip");
            }
        }

        public static string StructurePrefStrtg_Strategy_Tooltip  {
            get {
                return Keys_SR.GetString("StructurePrefStrtg_Strategy_Tooltip");
            }
        }

        public static string StructureRowField_AltKeyDupStrategyKey_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_AltKeyDupStrategyKey_Tooltip");
            }
        }

        public static string StructureRowField_Condition_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_Condition_Tooltip");
            }
        }

        public static string StructureRowField_Converters_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_Converters_Tooltip");
            }
        }

        public static string StructureRowField_DefaultValue_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_DefaultValue_Tooltip");
            }
        }

        public static string StructureRowField_Format_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_Format_Tooltip");
            }
        }

        public static string StructureRowField_IsIncluded_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_IsIncluded_Tooltip");
            }
        }

        public static string StructureRowField_IsMandatory_Tooltip  {
            get {
                return Keys_SR.GetString("StructureRowField_IsMandatory_Tooltip");
            }
        }

        public static string Substring  {
            get {
                return Keys_SR.GetString("Substring");
            }
        }

        public static string Success  {
            get {
                return Keys_SR.GetString("Success");
            }
        }

        public static string SuccessEvent  {
            get {
                return Keys_SR.GetString("SuccessEvent");
            }
        }

        public static string Sum1  {
            get {
                return Keys_SR.GetString("Sum1");
            }
        }

        public static string Sum2  {
            get {
                return Keys_SR.GetString("Sum2");
            }
        }

        public static string SuppressScheduling  {
            get {
                return Keys_SR.GetString("SuppressScheduling");
            }
        }

        public static string SXCSSynchronization  {
            get {
                return Keys_SR.GetString("SXCSSynchronization");
            }
        }

        public static string System  {
            get {
                return Keys_SR.GetString("System");
            }
        }

        public static string TargetClassId  {
            get {
                return Keys_SR.GetString("TargetClassId");
            }
        }

        public static string TargetEntityId  {
            get {
                return Keys_SR.GetString("TargetEntityId");
            }
        }

        public static string TargetField  {
            get {
                return Keys_SR.GetString("TargetField");
            }
        }

        public static string TargetUserProperty  {
            get {
                return Keys_SR.GetString("TargetUserProperty");
            }
        }

        public static string TemplateEntityTypeMustBeSameAsUdfEntityType  {
            get {
                return Keys_SR.GetString("TemplateEntityTypeMustBeSameAsUdfEntityType");
            }
        }

        public static string TempLineNumber  {
            get {
                return Keys_SR.GetString("TempLineNumber");
            }
        }

        public static string Tenant  {
            get {
                return Keys_SR.GetString("Tenant");
            }
        }

        public static string TestImport  {
            get {
                return Keys_SR.GetString("TestImport");
            }
        }

        public static string Text  {
            get {
                return Keys_SR.GetString("Text");
            }
        }

        public static string TextFile  {
            get {
                return Keys_SR.GetString("TextFile");
            }
        }

        public static string ThrdPrtsSecuring  {
            get {
                return Keys_SR.GetString("ThrdPrtsSecuring");
            }
        }

        public static string Thread  {
            get {
                return Keys_SR.GetString("Thread");
            }
        }

        public static string TicketEntityDoesntMatchCondition  {
            get {
                return Keys_SR.GetString("TicketEntityDoesntMatchCondition");
            }
        }

        public static string TicketGroupingTemplate  {
            get {
                return Keys_SR.GetString("TicketGroupingTemplate");
            }
        }

        public static string TicketTemplate  {
            get {
                return Keys_SR.GetString("TicketTemplate");
            }
        }

        public static string TicketTemplate_Condition_Hint  {
            get {
                return Keys_SR.GetString("TicketTemplate_Condition_Hint");
            }
        }

        public static string TicketTemplate_IsDefault_Hint  {
            get {
                return Keys_SR.GetString("TicketTemplate_IsDefault_Hint");
            }
        }

        public static string TicketTemplate_IsSubTicket_Hint  {
            get {
                return Keys_SR.GetString("TicketTemplate_IsSubTicket_Hint");
            }
        }

        public static string TicketTemplate_Mode_Hint  {
            get {
                return Keys_SR.GetString("TicketTemplate_Mode_Hint");
            }
        }

        public static string TimeoutInMinBetweenLoggingMemorySetting  {
            get {
                return Keys_SR.GetString("TimeoutInMinBetweenLoggingMemorySetting");
            }
        }

        public static string TimeoutInMinBetweenLoggingMemorySettingHint  {
            get {
                return Keys_SR.GetString("TimeoutInMinBetweenLoggingMemorySettingHint");
            }
        }

        public static string TimePeriod  {
            get {
                return Keys_SR.GetString("TimePeriod");
            }
        }

        public static string TimeZoneId  {
            get {
                return Keys_SR.GetString("TimeZoneId");
            }
        }

        public static string Title  {
            get {
                return Keys_SR.GetString("Title");
            }
        }

        public static string ToApprove  {
            get {
                return Keys_SR.GetString("ToApprove");
            }
        }

        public static string ToComplete  {
            get {
                return Keys_SR.GetString("ToComplete");
            }
        }

        public static string ToDate  {
            get {
                return Keys_SR.GetString("ToDate");
            }
        }

        public static string ToDelete  {
            get {
                return Keys_SR.GetString("ToDelete");
            }
        }

        public static string ToEmail  {
            get {
                return Keys_SR.GetString("ToEmail");
            }
        }

        public static string ToModify  {
            get {
                return Keys_SR.GetString("ToModify");
            }
        }

        public static string TooFewNonAlphanumericCharacters  {
            get {
                return Keys_SR.GetString("TooFewNonAlphanumericCharacters");
            }
        }

        public static string Tooltip_StrctFldTpDetailEnd  {
            get {
                return Keys_SR.GetString("Tooltip_StrctFldTpDetailEnd");
            }
        }

        public static string Tooltip_StrctFldTpDetailSeparator  {
            get {
                return Keys_SR.GetString("Tooltip_StrctFldTpDetailSeparator");
            }
        }

        public static string Tooltip_StrctFldTpDetailStart  {
            get {
                return Keys_SR.GetString("Tooltip_StrctFldTpDetailStart");
            }
        }

        public static string Tooltip_StrctFldTpDummy  {
            get {
                return Keys_SR.GetString("Tooltip_StrctFldTpDummy");
            }
        }

        public static string Tooltip_StrctFldTpProperty  {
            get {
                return Keys_SR.GetString("Tooltip_StrctFldTpProperty");
            }
        }

        public static string Tooltip_StrctFldTpRowStart  {
            get {
                return Keys_SR.GetString("Tooltip_StrctFldTpRowStart");
            }
        }

        public static string Total  {
            get {
                return Keys_SR.GetString("Total");
            }
        }

        public static string TotalCancelations  {
            get {
                return Keys_SR.GetString("TotalCancelations");
            }
        }

        public static string TotalDiscrepancy  {
            get {
                return Keys_SR.GetString("TotalDiscrepancy");
            }
        }

        public static string TotalPreCancelations  {
            get {
                return Keys_SR.GetString("TotalPreCancelations");
            }
        }

        public static string TotalPreReconcilied  {
            get {
                return Keys_SR.GetString("TotalPreReconcilied");
            }
        }

        public static string TotalReconcilied  {
            get {
                return Keys_SR.GetString("TotalReconcilied");
            }
        }

        public static string TransactionAtTisk  {
            get {
                return Keys_SR.GetString("TransactionAtTisk");
            }
        }

        public static string TreatmentFailed  {
            get {
                return Keys_SR.GetString("TreatmentFailed");
            }
        }

        public static string Trim  {
            get {
                return Keys_SR.GetString("Trim");
            }
        }

        public static string TrnAmount  {
            get {
                return Keys_SR.GetString("TrnAmount");
            }
        }

        public static string Type  {
            get {
                return Keys_SR.GetString("Type");
            }
        }

        public static string Types  {
            get {
                return Keys_SR.GetString("Types");
            }
        }

        public static string UDF  {
            get {
                return Keys_SR.GetString("UDF");
            }
        }

        public static string UdfCalculatedValueMode  {
            get {
                return Keys_SR.GetString("UdfCalculatedValueMode");
            }
        }

        public static string UDFDef  {
            get {
                return Keys_SR.GetString("UDFDef");
            }
        }

        public static string UDFDef_CalculatedVal_Hint  {
            get {
                return Keys_SR.GetString("UDFDef_CalculatedVal_Hint");
            }
        }

        public static string UDFDef_DefaultVal_Hint  {
            get {
                return Keys_SR.GetString("UDFDef_DefaultVal_Hint");
            }
        }

        public static string UDFDef_IsReadOnly_Hint  {
            get {
                return Keys_SR.GetString("UDFDef_IsReadOnly_Hint");
            }
        }

        public static string UDFDef_RecalculationType_Hint  {
            get {
                return Keys_SR.GetString("UDFDef_RecalculationType_Hint");
            }
        }

        public static string UDFDef_ValidationScript_Hint  {
            get {
                return Keys_SR.GetString("UDFDef_ValidationScript_Hint");
            }
        }

        public static string UDFDef_ValueMode_Hint  {
            get {
                return Keys_SR.GetString("UDFDef_ValueMode_Hint");
            }
        }

        public static string UDFDictionary  {
            get {
                return Keys_SR.GetString("UDFDictionary");
            }
        }

        public static string UDFDictionaryValue  {
            get {
                return Keys_SR.GetString("UDFDictionaryValue");
            }
        }

        public static string UDFLegendDescription  {
            get {
                return Keys_SR.GetString("UDFLegendDescription");
            }
        }

        public static string UdfRecalculationType  {
            get {
                return Keys_SR.GetString("UdfRecalculationType");
            }
        }

        public static string UDFs  {
            get {
                return Keys_SR.GetString("UDFs");
            }
        }

        public static string UdfTemplate  {
            get {
                return Keys_SR.GetString("UdfTemplate");
            }
        }

        public static string UDFTp  {
            get {
                return Keys_SR.GetString("UDFTp");
            }
        }

        public static string UDFTpBase  {
            get {
                return Keys_SR.GetString("UDFTpBase");
            }
        }

        public static string UDFType  {
            get {
                return Keys_SR.GetString("UDFType");
            }
        }

        public static string Underline  {
            get {
                return Keys_SR.GetString("Underline");
            }
        }

        public static string UndoFilePostingImport  {
            get {
                return Keys_SR.GetString("UndoFilePostingImport");
            }
        }

        public static string UndoFilesPostingImport  {
            get {
                return Keys_SR.GetString("UndoFilesPostingImport");
            }
        }

        public static string UndoImportFromBankAreaCannotBeDone  {
            get {
                return Keys_SR.GetString("UndoImportFromBankAreaCannotBeDone");
            }
        }

        public static string UndoPosting  {
            get {
                return Keys_SR.GetString("UndoPosting");
            }
        }

        public static string UndoPostingFailed  {
            get {
                return Keys_SR.GetString("UndoPostingFailed");
            }
        }

        public static string UndoPostingImpossibleByDelCond  {
            get {
                return Keys_SR.GetString("UndoPostingImpossibleByDelCond");
            }
        }

        public static string UndoPostings  {
            get {
                return Keys_SR.GetString("UndoPostings");
            }
        }

        public static string UniquePropertyDuplicated  {
            get {
                return Keys_SR.GetString("UniquePropertyDuplicated");
            }
        }

        public static string Unknown  {
            get {
                return Keys_SR.GetString("Unknown");
            }
        }

        public static string UnknownEntryGenericType  {
            get {
                return Keys_SR.GetString("UnknownEntryGenericType");
            }
        }

        public static string UnknownStructureField  {
            get {
                return Keys_SR.GetString("UnknownStructureField");
            }
        }

        public static string Unreconcilation  {
            get {
                return Keys_SR.GetString("Unreconcilation");
            }
        }

        public static string Updated  {
            get {
                return Keys_SR.GetString("Updated");
            }
        }

        public static string UpdatedOk  {
            get {
                return Keys_SR.GetString("UpdatedOk");
            }
        }

        public static string UpdateFields  {
            get {
                return Keys_SR.GetString("UpdateFields");
            }
        }

        public static string UpdateLayout  {
            get {
                return Keys_SR.GetString("UpdateLayout");
            }
        }

        public static string UpdaterCode  {
            get {
                return Keys_SR.GetString("UpdaterCode");
            }
        }

        public static string US  {
            get {
                return Keys_SR.GetString("US");
            }
        }
    }
}

#pragma warning restore 1591
