/*
 * Supplies the read-only list model for credit line report filters, which are keyed by long. Its
 * only logic is the override that fills the predefined grid view: it checks its argument,
 * registers a fixed set of filter columns and sets the default sort on the filter code.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.CreditLineReport;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Portlets
{
    using SR = RALRENEX.BL.SR;

    /// <summary>
    /// Модель, для отображения окна поиска фильтра
    /// </summary>
    public class CreditLineReportFilterIndexModel : BaseReadOnlyModel<CreditLineReportFilter, long>
    {
        /// <summary>
        /// Hands the path suffix and the context-dependent filters to the base model unchanged.
        /// </summary>
        public CreditLineReportFilterIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters): base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Задает предопределенные параметры представления грида со списком фильтров отчета по кредитным линиям
        /// </summary>
        /// <param name="parametersView">Объект, содержащий параметры представления грида</param>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Rejects a missing settings object before any column is added, so the view is never
            // left partly filled.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.Code);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.ATDate);
            // Related entities are shown through one property each: the quotation place by its
            // code and both currencies by their name.
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.QuotationPlace.Code);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.ReportCcy.Name);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.ReferenceCcy.Name);
            // Only the four validity period bound columns pass an explicit SR caption as a second
            // argument; the columns above pass none.
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.StartValidityPeriodFrom, SR.TrnStartDateFromDate);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.StartValidityPeriodTo, SR.TrnStartDateToDate);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.EndValidityPeriodFrom, SR.TrnEndDateFromDate);
            parametersView.AddColumn<CreditLineReportFilter, long>(entity => entity.EndValidityPeriodTo, SR.TrnEndDateToDate);
            // The grid is sorted on Code alone, set after all columns have been added.
            parametersView.AddSorting<CreditLineReportFilter, long>(entity => entity.Code);

        }
    }
}
