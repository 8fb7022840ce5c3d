namespace BRADEREX.Cash.Web.Models.ActualForecastBalances
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Setup;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;

    /// <summary>
    /// AFBalanceGridStructureIndexModel.
    /// </summary>
    public class AFBalanceGridStructureIndexModel : BaseReadOnlyModel<CashGridStructureVM, long>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AFBalanceGridStructureIndexModel" /> class.
        /// </summary>
        /// <param name="entityPathSuffix">The entity path suffix.</param>
        /// <param name="contextDependentFilters">The context dependent filters.</param>
        public AFBalanceGridStructureIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Fills the predefined settings view.
        /// </summary>
        /// <param name="parametersView">The parameters view.</param>
        /// <exception cref="System.ArgumentNullException">parametersView.</exception>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException("parametersView");
            }

            // Columns appear in the order they are added here: code, default flag, then profile
            // code.
            parametersView.AddColumn<CashGridStructure, long>(
                entity => entity.Code,
                null,
                AggregateFunction.None);
            parametersView.AddColumn<CashGridStructure, long>(
                entity => entity.IsDefault,
                null,
                AggregateFunction.None);
            // The path runs through Profile, so this column relies on the layout's Profile
            // reference being loaded or joinable by the projection.
            parametersView.AddColumn<CashGridStructure, long>(
                entity => entity.Profile.Code,
                null,
                AggregateFunction.None);

            // Sorting by Code gives a stable order for the list; a layout's position follows its
            // code, not its insertion order.
            parametersView.AddSorting<CashGridStructure, long>(entity => entity.Code);
        }

        /// <summary>Устанавливает параметры фильтрации представления "по умолчанию" средствами параметров фильтрации.</summary>
        /// <param name="parameters">Параметры фильтрации для формирования представления</param>
        /// <param name="viewParameters">Параметры для формирования представления (может быть null)</param>
        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            // EntityPath holds the registry's string id for the CashFlow type, so only layouts
            // saved for cash flow records match this equality filter.
            var cashFlowTypeId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CashFlow));
            parameters.AddFilter<CashGridStructure, long>(t => t.EntityPath, FilterOperator.Equal, cashFlowTypeId);

            // Both filters must hold together, so a layout is listed only when it matches the
            // CashFlow type and the suffix this model was built with.
            parameters.AddFilter<CashGridStructure, long>(t => t.EntityPathSuffix, FilterOperator.Equal, this.EntityPathSuffix);
        }
    }
}
