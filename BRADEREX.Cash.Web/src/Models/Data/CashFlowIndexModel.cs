/*
 * Configures grid models for cash-flow balance-impact views. Each concrete class picks its
 * data-processing type through GetDataProcessingFactory and adds its predefined columns, groupings
 * or quick filters before handing over to its base class. The TB model adds account dimensions and
 * the budget code. The V and T models share BalanceImpact2CfIndexModelBase, which shows and groups
 * by account master code and quick-filters by account id. V and T differ only in the processing
 * type they return.
 */
using System.Collections.Generic;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.ReconciliationResult;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.Web.Models.Data
{
    [DisplayEntityNameAttribute("BalanceAnalysisCashTB", typeof(SR))]
    public class BalanceImpactCfIndexModelTB : BalanceImpactCfIndexModelBase
    {
        public BalanceImpactCfIndexModelTB(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Returns the processing type that feeds this grid; the generic GetDataProcessing helper
        /// resolves it from the type argument.
        /// </summary>
        protected override IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<BalanceImpactCfDataProcessingTB>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Account dimension columns are added first, then the budget code. The base settings
            // run last, so the base adds its own columns after these.
            AddAccountDimsToView(parametersView);

            parametersView.AddColumn<CashFlowBalanceImpactI, long>(entity => entity.BudgetCode.Code);

            base.FillPredefinedSettingsView(parametersView);
        }
    }

    /// <summary>
    /// Fixes the generic base to the cash-flow entity, account, status and balance types, so the V
    /// and T subclasses only choose their data processing.
    /// </summary>
    public abstract class BalanceImpact2CfIndexModelBase : BalanceImpact2IndexModelBase<CashFlowBalanceImpact2I,
        Account2Cash, CashFlowStatus, BalTypeCashCf>
    {
        protected BalanceImpact2CfIndexModelBase(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column or grouping is added, so
            // it never reaches the base.
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));

            // The same account master code path is both a column and the grouping key, so each
            // group's code is also visible in its rows.
            parametersView.AddColumn<CashFlowBalanceImpact2I, long>(entity => entity.Acc.Master.Code);

            parametersView.AddGrouping<CashFlowBalanceImpact2I, long>(entity => entity.Acc.Master.Code);

            base.FillPredefinedSettingsView(parametersView);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new System.ArgumentNullException(nameof(parametersFilter));

            // The quick filter uses the account id rather than the master code used for grouping.
            parametersFilter.AddFilter<CashFlowBalanceImpact2I, long>(entity => entity.Acc.Id);

            base.FillPredefinedQuickFilter(parametersFilter);
        }
    }

    [DisplayEntityNameAttribute("BalanceByDateCashV", typeof(SR))]
    public class BalanceImpact2CfIndexModelV : BalanceImpact2CfIndexModelBase
    {
        public BalanceImpact2CfIndexModelV(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The processing type is the only thing that differs from BalanceImpact2CfIndexModelT.
        /// </summary>
        protected override IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<BalanceImpact2CfDataProcessingV>();
        }
    }

    [DisplayEntityNameAttribute("BalanceByDateCashT", typeof(SR))]
    public class BalanceImpact2CfIndexModelT : BalanceImpact2CfIndexModelBase
    {
        public BalanceImpact2CfIndexModelT(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            return GetDataProcessing<BalanceImpact2CfDataProcessingT>();
        }
    }
}
