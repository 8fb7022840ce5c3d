/*
 * Defines two read-only grid index models for balance records. BnkBalanceImpact2IndexModel builds
 * on the generic balance-impact base. It names its data processing type, adds an account master
 * code column, a grouping on that code and an account-id quick filter, and then passes the same
 * parameter objects to the base so it can add the rest. GlAccountBalanceIndexModel derives from
 * the plain read-only base and builds its whole default layout itself: five entity columns, one
 * calculated amount column taken from its calc-field config, and a two-level sort. Its quick
 * filters on account code and transaction date also never call the base.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.ReconciliationResult;

using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.Data
{
    /// <summary>
    /// Модель индекса истории грид BnkBalanceImpact2
    /// </summary>
    [DisplayEntityName("BalanceByDateBnk", typeof(SR))]
    public class BnkBalanceImpact2IndexModel :
        BalanceImpact2IndexModelBase<BnkBalanceImpact2I, Account2Rec, ReconciledEntityDefStatus, BalTypeRec>
    {
        /// <summary>
        /// Конструктор для Json в списке параметров
        /// </summary>
        public BnkBalanceImpact2IndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #region Methods

        /// <summary>
        /// Получить процессинг данных грида
        /// </summary>
        protected override IDataProcessing GetDataProcessingFactory()
        {
            // Only the type argument is chosen here; producing the instance is left to the
            // inherited GetDataProcessing helper.
            return GetDataProcessing<BnkBalanceImpact2DataProcessing>();
        }

        /// <summary>
        /// Заполнить предложенные параметры отображения грида при инициализации страницы.
        /// </summary>
        /// <param name="parametersView">Объект параметров отображения грид.</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Null is rejected before anything is added, so the failure is an
            // ArgumentNullException here rather than an error inside the base call.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));
            // The column and grouping are added before the base call, so they come ahead of
            // whatever the base adds to the same parameter object.
            parametersView.AddColumn<BnkBalanceImpact2I, long>(entity => entity.Acc.Master.Code);
            // Grouping uses the same path as the column just added, so rows are grouped by the
            // value shown in that column.
            parametersView.AddGrouping<BnkBalanceImpact2I, long>(entity => entity.Acc.Master.Code);
            base.FillPredefinedSettingsView(parametersView);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));
            // The quick filter is keyed on the account id, not on the master code shown in the
            // grid.
            parametersFilter.AddFilter<BnkBalanceImpact2I, long>(entity => entity.Acc.Id);
            base.FillPredefinedQuickFilter(parametersFilter);
        }

        #endregion
    }

    /// <summary>
    /// Unlike the model above, this one does not hand any step to a base layout method; every
    /// column, sort and filter is declared below.
    /// </summary>
    [DisplayEntityName("BalanceRecordsGl", typeof(SR))]
    public class GlAccountBalanceIndexModel : BaseReadOnlyModel<AccountBalanceGl, long>
    {
        #region Constructors
        /// <summary>
        /// Конструктор для Json в списке параметров
        /// </summary>
        public GlAccountBalanceIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }
        #endregion

        #region Methods.Protected

        /// <summary>
        /// Получить объект статических вычисляемых полей грид.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // The calc-field config type chosen here must match the type that
            // FillPredefinedSettingsView casts CalcFieldsConfig to, or that cast yields null.
            return GetCalcFieldsConfig<GlAccountBalanceFileConfig, object>();
        }

        /// <summary>
        /// Заполнить предложенные параметры отображения грида при инициализации страницы.
        /// </summary>
        /// <param name="parametersView">Объект параметров отображения грид.</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Five entity columns are added in this sequence, and the calculated amount column
            // comes after them.
            parametersView.AddColumn<AccountBalanceGl, long>(entity => entity.Acc.Master.Code);
            parametersView.AddColumn<AccountBalanceGl, long>(entity => entity.TrnDate);
            parametersView.AddColumn<AccountBalanceGl, long>(entity => entity.BalTp);
            parametersView.AddColumn<AccountBalanceGl, long>(entity => entity.User.Code);
            parametersView.AddColumn<AccountBalanceGl, long>(entity => entity.Notes);

            // The `as` cast yields null if CalcFieldsConfig is not a GlAccountBalanceFileConfig.
            parametersView.AddCalcColumn(CalcFieldsConfig as GlAccountBalanceFileConfig, fileLine => fileLine.AmountIFormatted);

            // The primary sort is account code ascending and the secondary sort is date
            // descending. For example, rows of account 100 come before rows of account 200, and
            // within one account the latest TrnDate comes first.
            parametersView.AddSorting<AccountBalanceGl, long>(entity => entity.Acc.Master.Code, OrderDirection.Asc);
            parametersView.AddSorting<AccountBalanceGl, long>(entity => entity.TrnDate, OrderDirection.Desc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            // Both quick filters use the default operator and an empty string, so no filter value
            // is preset.
            parametersFilter.AddFilter<AccountBalanceGl, long>(entity => entity.Acc.Master.Code, default(FilterOperator), string.Empty);
            parametersFilter.AddFilter<AccountBalanceGl, long>(entity => entity.TrnDate, default(FilterOperator), string.Empty);
        }
        #endregion Methods.Protected
    }
}
