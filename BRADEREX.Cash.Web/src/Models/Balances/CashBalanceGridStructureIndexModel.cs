/*
 * Sets up a read-only grid of cash grid structures keyed by long. The view override shows the
 * Code, IsDefault and profile Code columns and sorts by Code. The filter override keeps only
 * structures whose entity path matches the CashFlow class and whose suffix matches this model's.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models.Balances
{
    public class CashBalanceGridStructureIndexModel : BaseReadOnlyModel<CashGridStructureVM, long>
    {
        /// <summary>
        /// The suffix goes to the base constructor, and the filter override later compares rows
        /// against the EntityPathSuffix property.
        /// </summary>
        public CashBalanceGridStructureIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected at once, so no column is added to nothing.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<CashGridStructure, long>(
                entity => entity.Code);

            parametersView.AddColumn<CashGridStructure, long>(
                entity => entity.IsDefault);

            parametersView.AddColumn<CashGridStructure, long>(
                entity => entity.Profile.Code);

            parametersView.AddSorting<CashGridStructure, long>(
                entity => entity.Code);
        }

        protected override void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // The registry returns the CashFlow class id as a string, which is then compared for
            // equality with each structure's stored entity path.
            var cashClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(CashFlow));

            parameters.AddFilter<CashGridStructure, long>(
                entity => entity.EntityPath,
                FilterOperator.Equal,
                cashClassId);

            parameters.AddFilter<CashGridStructure, long>(
                entity => entity.EntityPathSuffix,
                FilterOperator.Equal,
                EntityPathSuffix);
        }
    }
}
