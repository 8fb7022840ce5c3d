/*
 * Prepares the manual reconciliation info panel. Init first runs the base initialization and sets
 * defaults: the current UTC time for both dates, the current-date sliding formula and opposite
 * direction. It then replaces those defaults with the transaction date, reconciliation date and
 * create date filters that the shared statement helper finds in the grid filter model. It also
 * serializes the active filters, apart from the account filter, to JSON for the UI. The static
 * members supply the account combobox configuration as JSON and the transaction date property
 * path.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Reconciliation.Web.Controllers.ManualRcn;
using BRADEREX.Reconciliation.Web.Helpers;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;

namespace BRADEREX.Reconciliation.Web.Models.ManualReconciliation
{
    public class ManualRcnInfoModel : BaseRecRcnInfoModel<ManualRcnBnkGlStatement>
    {
        public RcnBnkGl2Bnk Results { get; set; }
        /// <summary>
        /// Empty when Results or its Result is null, and Init sets Results only when a create-date
        /// filter exists. CreateDateTimeCS formats the same start time in the C# date format.
        /// </summary>
        public string CreateDateTimeStr => Results?.Result?.Run.StartDateTime.ToString(UserCultureLocalizationHelper.ShortDateFormat) ?? string.Empty;
        public string CreateDateTimeCS => Results?.Result?.Run.StartDateTime.ToString(BaseLocalizationHelper.CSharpDateFormat) ?? string.Empty;
        public string ReconciliationDateFormula { get; set; }

        public string SavedFiltersDataForUI { get; set; }

        /// <summary>
        /// The defaults are assigned after base.Init and then overwritten by filter values, so a
        /// filter value always takes precedence over the current time. IsOppositeDirection is set
        /// to true after base.Init, so any value set during base initialization is overwritten.
        /// </summary>
        public override void Init(ControllerContext context, GridFilterModel filterModel)
        {
            base.Init(context, filterModel);
            RenderViewName = "_ManualRcnInfoPanel";
            ReconciliationDate = DateTimeHelper.UtcNow;
            ReconciliationDateFormula = SlidingDateCalculator.CurrentDate().ToFormula();
            TransactionDate = DateTimeHelper.UtcNow;
            IsOppositeDirection = true;
            // This keeps any entries added during base initialization and only guarantees that the
            // list is not null.
            Discrepancy = Discrepancy ?? new System.Collections.Generic.List<DiscrepancyInfo>();
            IReconciliationSharedStatementHelper<ManualRcnBnkGlStatement, long> helper = IocContainer.Get<IReconciliationSharedStatementHelper<ManualRcnBnkGlStatement, long>>();
            // Filters whose first operator is Null are dropped, and so is the account filter. Only
            // the first FilterList entry of each remaining filter is serialized, as its path,
            // operator string, value type, wrapped value and IsRequired flag. The result is null
            // when filterModel is null.
            SavedFiltersDataForUI = filterModel != null ? filterModel.Filters.Where(f => f.FilterList[0].Operator != FilterOperator.Null && f.PropertyPath != ManualRcnInfoModel.AccPath).Select(f =>
            new
            {
                f.PropertyPath,
                Operator = f.FilterList[0].Operator.ToStringEnum(),
                ValueType = new PropertyPathInfo(f.PropertyPath).PropertyType.GetFilterValueType(f.PropertyPath, out _),
                FilterValue = new { Value = f.FilterList[0].FilterValue },
                f.IsRequired
            }).ToJson() : null;
            // A missing filter or an empty value leaves the UTC-now default in place.
            FilterItem filter = helper.GetTransactionDateFilterItem(filterModel);
            if (filter != null && !string.IsNullOrEmpty(filter.FilterValue))
            {
                TransactionDate = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(filter.FilterValue);
            }
            filter = helper.GetReconciliationDateFilterItem(filterModel);
            if (filter != null && !string.IsNullOrEmpty(filter.FilterValue))
            {
                ReconciliationDate = (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(filter.FilterValue);
                // The raw filter text replaces the current-date formula, while ReconciliationDate
                // holds its value converted to DateTime.
                ReconciliationDateFormula = filter.FilterValue;
            }
            // Unlike the two checks above, an empty value still creates Results, with the start
            // time set to now.
            filter = helper.GetCreateDateTimeFilterItem(filterModel);
            if (filter != null)
            {
                // This object chain exists only to carry the start time that CreateDateTimeStr and
                // CreateDateTimeCS read.
                Results = new RcnBnkGl2Bnk { Result = new BRADEREX.Reconciliation.BL.Data.RcnBnkGlResult { Run = new OperationRegistry { StartDateTime = string.IsNullOrEmpty(filter.FilterValue) ? DateTimeHelper.UtcNow : (DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(filter.FilterValue) } } };
            }
        }

        /// <summary>
        /// Built once, when the type is initialised. The caption comes from Account2Rec's master
        /// code and the value from its id, with lookup URLs from Account2RecController and the
        /// filter list URL from ManualRcnController. DataValueProperty points at the statement's
        /// Account.Id path.
        /// </summary>
        public static string AccountComboboxData { get; }  = new
        {
            GetCaption = ControllerTools.GetControllerActionLink<Account2RecController>(t => "ConfigurationLookup", true),
            CaptionProperty = PropertyPathInfo.Create<Account2Rec, string>(b => b.Master.Code),
            CaptionField = PropertyPathInfo.Create<Account2Rec, string>(b => b.Master.Code).PropertyPath_AsFieldName,
            ValueProperty = PropertyPathInfo.Create<Account2Rec, long>(b => b.Id),
            ValueField = PropertyPathInfo.Create<Account2Rec, long>(b => b.Id).PropertyPath_AsFieldName,

            IdsListUrl = ControllerTools.GetControllerActionLink<Account2RecController>(t => "GetFilterLookupIdsList", true),
            GetCaptionUrl = ControllerTools.GetControllerActionLink<Account2RecController>(t => "LoadSingleLookup", true),
            GetMultiLookupCaptionUrl = ControllerTools.GetControllerActionLink<Account2RecController>(t => "LoadMultiLookup", true),
            FilterListUrl = ControllerTools.GetControllerActionLink<ManualRcnController>(t => nameof(t.GetFilterLookupValuesList), true),

            DataValueProperty = PropertyPathInfo.Create<ManualRcnBnkGlStatement, long>(a => a.Account.Id)
        }.ToJson();

        public static string TrnDataPath { get; } = PropertyPathInfo.Create<ManualRcnBnkGlStatement, DateTime>(a => a.TrnDate);
    }
}
