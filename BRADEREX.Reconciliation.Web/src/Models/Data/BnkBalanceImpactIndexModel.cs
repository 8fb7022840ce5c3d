/*
 * Grid index model for bank balance-impact records, layered on the generic balance-impact base
 * with the statement origin type as an extra type argument. It names its data processing type and
 * adds account master code and statement type code columns plus an account-id quick filter. It
 * then lets the base add the rest to the same parameter objects.
 */
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReconciliationResult;

using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.Data
{
    /// <summary>
    /// Модель индекса истории грид BnkBalanceImpact
    /// </summary>
    [DisplayEntityName("BalanceAnalysisBnk", typeof(SR))]
    public class BnkBalanceImpactIndexModel :
        BalanceImpactIndexModelBase<BnkBalanceImpactI, Account2Rec, BnkStatementBalanceImpactOrigin, ReconciledEntityDefStatus, BalTypeRec>
    {
        /// <summary>
        /// Конструктор для Json в списке параметров
        /// </summary>
        public BnkBalanceImpactIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        #region Methods

        /// <summary>
        /// Получить процессинг данных грида
        /// </summary>
        protected override IDataProcessing GetDataProcessingFactory()
        {
            // Only the processing type is chosen here; the inherited helper produces the instance.
            return GetDataProcessing<BnkBalanceImpactDataProcessing>();
        }

        /// <summary>
        /// Заполнить предложенные параметры отображения грида при инициализации страницы.
        /// </summary>
        /// <param name="parametersView">Объект параметров отображения грид.</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Null is rejected before any column is added or the base is called.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));
            parametersView.AddColumn<BnkBalanceImpactI, long>(entity => entity.Acc.Master.Code);
            // Unlike BnkBalanceImpact2IndexModel, this model adds a statement type code column and
            // no grouping.
            parametersView.AddColumn<BnkBalanceImpactI, long>(entity => entity.StatementTp.Code);
            base.FillPredefinedSettingsView(parametersView);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));
            // Filters on the account id, and this filter is added before the base adds its own
            // quick filters.
            parametersFilter.AddFilter<BnkBalanceImpactI, long>(entity => entity.Acc.Id);
            base.FillPredefinedQuickFilter(parametersFilter);
        }

        #endregion
    }
}
