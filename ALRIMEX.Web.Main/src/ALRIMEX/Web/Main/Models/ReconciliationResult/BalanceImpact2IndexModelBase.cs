/*
 * Configures the grid view and the quick filter for balance-impact entities. Both overrides cast
 * DataProcessing to BalanceImpact2DataProcessingBase to get its date property expression. The date
 * column, the date grouping, the primary sort and the quick filter's date range therefore all use
 * that same property. The explicit cast throws InvalidCastException if DataProcessing is of
 * another type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.ReconciliationResult
{
    /// <summary>
    /// База для категорий и назначений платежей
    /// </summary>
    public abstract class BalanceImpact2IndexModelBase<TBalImpact, TAcc, TStatusEnum, TBalType> : BalanceImpactIndexModelBaseDataPrep<TBalImpact>
        where TBalImpact : BalanceImpactBase2<TAcc, TStatusEnum, TBalType>, new()
        where TAcc : IEntity<long>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        protected BalanceImpact2IndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }



        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // The cast succeeds only when DataProcessing is a BalanceImpact2DataProcessingBase
            // with the same four type arguments.
            var balImpactDataProcessing = (BalanceImpact2DataProcessingBase<TBalImpact, TAcc, TStatusEnum, TBalType>) DataProcessing;

            // With paging off, all matching rows load at once, so each date group and its sum are
            // computed over the full set and not over one page.
            parametersView.PagingDisabled = true;
            parametersView.GridType = GridControlType.Grid;
            parametersView.AddColumn<TBalImpact, long>(entity => entity.Status);
            parametersView.AddColumn<TBalImpact, long>(balImpactDataProcessing.DatePropExpression);
            parametersView.AddColumn<TBalImpact, long>(entity => entity.AmountC); // сумма в C
            parametersView.AddColumn<TBalImpact, long>(entity => entity.AmountD); // сумма в D
            // AmountC and AmountD show per-row values only. AmountAgr is the sole column that gets
            // a group aggregate below.
            parametersView.AddColumn<TBalImpact, long>(entity => entity.AmountAgr); // суммарный эффект
            parametersView.AddGrouping<TBalImpact, long>(balImpactDataProcessing.DatePropExpression);
            parametersView.AddGroupingAggregate<TBalImpact, long>(entity => entity.AmountAgr, new List<AggregateFunction>() {AggregateFunction.Sum}, true);
            // поставил сразу так, т.к. нужно складывать по дням
            parametersView.AddSorting<TBalImpact, long>(balImpactDataProcessing.DatePropExpression); // первичная сортировка по дате
            // This is the secondary sort, ordering rows by status within each date.
            parametersView.AddSorting<TBalImpact, long>(entity => entity.Status);
        }
        #region helper's
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }


            var balImpactDataProcessing = (BalanceImpact2DataProcessingBase<TBalImpact, TAcc, TStatusEnum, TBalType>) DataProcessing;


            // Auto-apply of the quick filter defaults to off and is tied to the given storage key.
            // Both settings are chained on the same configuration object.
            QfConfiguration.SetAutoApplyDefault(false).SetAutoApplyStorageKey(
                "AUTO_SYNC_BALANCES_ENABLED");
            // Together with the next filter, this gives an inclusive range from the first day of
            // the current month to today. For example, opened on the 17th, it covers the 1st
            // through the 17th. Both bounds are stored as sliding formulas, so they shift with the
            // calendar and are not fixed dates.
            parametersFilter.AddFilter(balImpactDataProcessing.DatePropExpression, FilterOperator.GreaterThanOrEqual,
                SlidingDateCalculator.FirstDateOfCurrentMonth().ToFormula());
            parametersFilter.AddFilter(balImpactDataProcessing.DatePropExpression, FilterOperator.LessThanOrEqual,
                SlidingDateCalculator.CurrentDate().ToFormula());
        }

        #endregion
    }
}
