/*
 * The read-only list model for OperationStatistics records, keyed by long. Its default grid shows
 * the entity code, operation code and result. These are the same three fields the registry card
 * shows as a table inside its statistics field.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Administration.Web.Models.OperationRegistry
{
    public class OperationStatisticsIndexModel : BaseReadOnlyModel<OperationStatistics, long>
    {
        public OperationStatisticsIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Определение предопределенного представления сущности.
        /// </summary>
        /// <param name="parametersView">Параметры представления.</param>
        /// <exception cref="ArgumentNullException">Если параметры представления равны null.</exception>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The check runs before any column is added, so a null input fails with
            // ArgumentNullException instead of a NullReferenceException on the first AddColumn
            // call.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Only these three plain columns are defined, with no sorting, details or paging
            // settings.
            parametersView.AddColumn<OperationStatistics, long>(entity => entity.EntityCode);
            parametersView.AddColumn<OperationStatistics, long>(entity => entity.OperationCode);
            parametersView.AddColumn<OperationStatistics, long>(entity => entity.Result);
        }
    }
}
