/*
 * Builds the view model for the manual bank-flow reconciliation info panel from the current grid
 * filters. Init runs the base initialization, sets the panel view, defaults both dates to the
 * current UTC time, and then overrides them with dates parsed from filter items found by a
 * reconciliation helper resolved from the IoC container. It also serializes the active filters to
 * JSON for the UI. A placeholder Results is built only when a create-date filter exists, and the
 * two CreateDateTime properties format its start time.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Controllers.ManualRcn;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
    public class CashManualRcnInfoModel : BaseCashRcnInfoModel<ManualRcnBnkFlowStatement>
    {
        /// <summary>
        /// Stays null unless Init finds a create-date filter, in which case it holds only the run
        /// start time.
        /// </summary>
        public RcnBnkFlow2Bnk Results { get; set; }
        /// <summary>
        /// Keeps the reconciliation date filter's raw text, alongside the converted
        /// ReconciliationDate.
        /// </summary>
        public string ReconciliationDateFormula { get; set; }
        public string SavedFiltersDataForUI { get; set; }

        public string AccountComboboxData => _accountComboboxData;

        /// <summary>
        /// If Results, Result or Run is null, the chain yields null and an empty string is
        /// returned; this uses the user's short date format, the next property uses the C# format
        /// string.
        /// </summary>
        public string CreateDateTimeStr => Results?.Result?.Run.StartDateTime.ToString(UserCultureLocalizationHelper.ShortDateFormat, Cult.Cur()) ?? string.Empty;
        public string CreateDateTimeCS => Results?.Result?.Run.StartDateTime.ToString(MiroLin.BL.Localization.BaseLocalizationHelper.CSharpDateFormat, Cult.Cur()) ?? string.Empty;

        /// <summary>
        /// Static readonly, so the lookup links and property paths are resolved once per type and
        /// every instance returns the same JSON string.
        /// </summary>
        private static readonly string _accountComboboxData = new
        {
            WindParams = ControllerTools.GetControllerActionLink((Account2CashController t) => "ConfigurationLookup"),
            TextField = PropertyPathInfo.Create((Account2Cash b) => b.Master.Code),
            TextField_AsFieldName = PropertyPathInfo.Create((Account2Cash b) => b.Master.Code).PropertyPath_AsFieldName,
            ValueField = PropertyPathInfo.Create((Account2Cash b) => b.Id),
            ValueField_AsFieldName = PropertyPathInfo.Create((Account2Cash b) => b.Id).PropertyPath_AsFieldName,
            LoadMasterValuesActionUrl = ControllerTools.GetControllerActionLink((Account2CashController t) => "GetFilterLookupIdsList"),
            LoadSingleLookupActionUrl = ControllerTools.GetControllerActionLink((Account2CashController t) => "LoadSingleLookup"),
            LoadMultiLookupActionUrl = ControllerTools.GetControllerActionLink((Account2CashController t) => "LoadMultiLookup"),
            LoadValuesActionUrl = ControllerTools.GetControllerActionLink((ManualRcnController t) => nameof(t.GetFilterLookupValuesList)),
            FilterFieldName = PropertyPathInfo.Create((ManualRcnBnkFlowStatement a) => a.Account.Id)
        }.ToJson();

        public override void Init(ControllerContext context, GridFilterModel filterModel)
        {
            base.Init(context, filterModel);

            RenderViewName = "_CashManualRcnInfoPanel";

            // Resolved on every Init call; it locates the date filter items inside filterModel.
            var helper = IocContainer.Get<IReconciliationSharedStatementHelper<ManualRcnBnkFlowStatement, long>>();

            // Defaults that are replaced only when the matching filter exists and has a non-empty
            // value.
            ReconciliationDate = DateTimeHelper.UtcNow;
            TransactionDate = DateTimeHelper.UtcNow;
            IsOppositeDirection = false;
            // Keeps a list that is already set and creates an empty one only when it is null.
            Discrepancy = Discrepancy ?? new List<DiscrepancyInfo>();

            // Gives null when filterModel is null. Only the first entry of each FilterList is
            // read, and filters whose first operator is Null or whose path equals AccPath are
            // dropped. Value is wrapped in an object, so each JSON item carries a nested
            // FilterValue field.
            SavedFiltersDataForUI = filterModel != null ? filterModel.Filters.Where(f => f.FilterList[0].Operator != FilterOperator.Null && f.PropertyPath != AccPath)
                .Select(f => new
                {
                    Name = (string)f.PropertyPath,
                    Operator = f.FilterList[0].Operator.ToStringEnum(),
                    Type = new PropertyPathInfo(f.PropertyPath).PropertyType.GetFilterValueType(f.PropertyPath, out _),
                    Value = new { f.FilterList[0].FilterValue },
                    IsRequired = f.IsRequired
                }).ToJson() : null;
            FilterItem transactionDateFilter = helper.GetTransactionDateFilterItem(filterModel);
            if (transactionDateFilter != null && !string.IsNullOrEmpty(transactionDateFilter.FilterValue))
            {
                // The converter returns object, so the cast unboxes the parsed DateTime.
                TransactionDate = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(transactionDateFilter.FilterValue);
            }
            FilterItem reconciliationDateFilter = helper.GetReconciliationDateFilterItem(filterModel);
            if (reconciliationDateFilter != null && !string.IsNullOrEmpty(reconciliationDateFilter.FilterValue))
            {
                ReconciliationDateFormula = reconciliationDateFilter.FilterValue;
                ReconciliationDate = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(reconciliationDateFilter.FilterValue);
            }
            FilterItem createDateTimeFilter = helper.GetCreateDateTimeFilterItem(filterModel);
            // Without a create-date filter, Init stops here and Results keeps its current value.
            if (createDateTimeFilter == null) return;
            Results = new RcnBnkFlow2Bnk
            {
                Result = new RcnBnkFlowResult
                {
                    Run = new OperationRegistry
                    {
                        StartDateTime = string.IsNullOrEmpty(createDateTimeFilter.FilterValue) ? DateTimeHelper.UtcNow : (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(createDateTimeFilter.FilterValue)
                    }
                }
            };
        }
    }
}
