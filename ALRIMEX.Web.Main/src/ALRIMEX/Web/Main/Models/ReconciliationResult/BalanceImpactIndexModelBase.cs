/*
 * Configures a read-only pivot grid of balance impact entities.
 * BalanceImpactIndexModelBaseDataPrep overrides the view, edit and delete command binders and the
 * id column binder with empty bodies. BalanceImpactIndexModelBase then sets the predefined view,
 * the default quick filter on the date property and a client-side aggregate for non-additive
 * measures. Each of these three overrides reads the date property from DataProcessing, which must
 * be a BalanceImpactDataProcessingBase with the same type arguments.
 */
using System;
using Kendo.Mvc.UI.Fluent;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.RecEngine;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ALRIMEX.Web.Main.Models.ReconciliationResult
{
    public abstract class BalanceImpactIndexModelBaseDataPrep<TBalImpact>
        : BaseReadOnlyModel<TBalImpact, long>
        where TBalImpact : Entity<long>
    {
        protected BalanceImpactIndexModelBaseDataPrep(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        public override void ConfigureViewCommandDynamic(GridColumnFactory<object> columnFactory) { }
        public override void ConfigureEditCommandDynamic(GridColumnFactory<object> columnFactory) { }
        public override void ConfigureDeleteCommandDynamic(GridColumnFactory<object> columnFactory) { }
        public override void BindIdColumnDynamic(GridColumnFactory<object> col) { }
    }

    public abstract class BalanceImpactIndexModelBase<TBalImpact, TAcc, TOrigin, TStatusEnum, TBalType> 
        : BalanceImpactIndexModelBaseDataPrep<TBalImpact>
        where TBalImpact : BalanceImpactBase<TAcc, TOrigin, TStatusEnum, TBalType>, new()
        where TAcc : IEntity<long>
        where TOrigin : IOrigin
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {

        protected BalanceImpactIndexModelBase(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        /// <summary>
        /// Pivot grid without paging. It has origin and status columns, a date column sorted
        /// ascending, and three amount columns that are each summed into a footer total.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Casting through object lets the generic DataProcessing be treated as the balance
            // impact processing type; any other type throws an InvalidCastException here.
            var dataProcessing = (BalanceImpactDataProcessingBase<TBalImpact, TAcc, TOrigin, TStatusEnum, TBalType>)(object)DataProcessing;

            parametersView.PagingDisabled = true;
            parametersView.GridType = GridControlType.PivotGrid;
            parametersView.AddColumn<TBalImpact, long>(entity => entity.Origin);
            parametersView.AddColumn<TBalImpact, long>(entity => entity.Status);
            parametersView.AddColumn<TBalImpact, long>(dataProcessing.DatePropExpression, null, default, true);
            parametersView.AddSorting<TBalImpact, long>(dataProcessing.DatePropExpression, OrderDirection.Asc);
            parametersView.AddColumn<TBalImpact, long>(entity => entity.AmountC);
            parametersView.AddAggregate<TBalImpact, long>(entity => entity.AmountC,
                new List<AggregateFunction>() { AggregateFunction.Sum },
                ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<TBalImpact, long>(entity => entity.AmountD);
            parametersView.AddAggregate<TBalImpact, long>(entity => entity.AmountD,
                new List<AggregateFunction>() { AggregateFunction.Sum },
                ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
            parametersView.AddColumn<TBalImpact, long>(entity => entity.AmountAgr);
            parametersView.AddAggregate<TBalImpact, long>(entity => entity.AmountAgr,
                new List<AggregateFunction>() { AggregateFunction.Sum },
                ColumnAggregateType.Total, ColumnAggregateDisplay.Footer);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            var dataProcessing = (BalanceImpactDataProcessingBase<TBalImpact, TAcc, TOrigin, TStatusEnum, TBalType>)(object)DataProcessing;

            // Auto-apply is off by default, and its setting is tied to the given storage key.
            QfConfiguration
                .SetAutoApplyDefault(false)
                .SetAutoApplyStorageKey("AUTO_SYNC_BALANCES_ENABLED");

            // The default range runs from the first day of the current month to the current date.
            // Both ends are passed as SlidingDateCalculator formulas rather than fixed dates.
            parametersFilter.AddFilter<TBalImpact, long>(dataProcessing.DatePropExpression,
                FilterOperator.GreaterThanOrEqual, SlidingDateCalculator.FirstDateOfCurrentMonth().ToFormula());
            parametersFilter.AddFilter<TBalImpact, long>(dataProcessing.DatePropExpression,
                FilterOperator.LessThanOrEqual, SlidingDateCalculator.CurrentDate().ToFormula());
        }

        /// <summary>
        /// Measures that must not be summed across dates. The set is static, so there is one per
        /// closed generic type, and lookups rely on PropertyPathInfo equality.
        /// </summary>
        private static readonly ISet<PropertyPathInfo> _nonAdditiveProperties = new HashSet<PropertyPathInfo>
            { new PropertyPathInfo((Expression<Func<TBalImpact, decimal>>)(a => a.AmountAgr)) };

        private static bool IsPivotCubeMeasureNonAdditiveByDate(PropertyPathInfo propertyPath) => _nonAdditiveProperties.Contains(propertyPath);

        /// <summary>
        /// A Sum over a non-additive measure, here only AmountAgr, is replaced by client-side
        /// functions that receive the date field name. Every other case falls through to the base
        /// binding.
        /// </summary>
        public override void BindPivotCubeMeasureAggregate(PivotAjaxDataSourceSchemaCubeMeasureBuilder<object> mBuilder, 
            PropertyPathInfo propertyPath,
            AggregateFunction aggrFunc)
        {
            if (mBuilder == null)
                throw new ArgumentNullException(nameof(mBuilder));

            var dataProcessing = (BalanceImpactDataProcessingBase<TBalImpact, TAcc, TOrigin, TStatusEnum, TBalType>)(object)DataProcessing;

            if (aggrFunc == AggregateFunction.Sum && IsPivotCubeMeasureNonAdditiveByDate(propertyPath))
            {
                // The doubled braces in the interpolated string produce literal braces for the
                // JavaScript function body, and the date field name is embedded in single quotes.
                mBuilder
                    .Aggregate($"function(value, state, context) {{ return braderex.moduleData['braderex.gridOptions'].instance.aggregates.nonAdditiveByDate(value, state, context, '{new PropertyPathInfo(dataProcessing.DatePropExpression).PropertyPath_AsFieldName}'); }}")
                    .Result("braderex.moduleData[\"braderex.gridOptions\"].instance.aggregates.nonAdditiveByDateResult");
            }
            else
                base.BindPivotCubeMeasureAggregate(mBuilder, propertyPath, aggrFunc);
        }
    }
}
