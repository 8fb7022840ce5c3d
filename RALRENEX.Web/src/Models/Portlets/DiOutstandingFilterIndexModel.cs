/*
 * Read-only list model for DiOutstandingFilter records. It passes the path suffix and the
 * context-dependent filters unchanged to the base model. It then sets the default view: columns
 * for code, default flag, AT date, quotation place, report currency and the transaction start and
 * end date ranges, sorted by code.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Portlets.Outstanding;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using MiroLin.BL;

namespace RALRENEX.Web.Models.Portlets
{
    public class DiOutstandingFilterIndexModel : BaseReadOnlyModel<DiOutstandingFilter, long>
    {
        public DiOutstandingFilterIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(
                entityPathSuffix,
                contextDependentFilters)
        { }

        /// <summary>
        /// This fills the predefined view that the base model supplies. A null view throws before
        /// any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");
            // Each column is added in turn, and the calls keep the fixed display order.
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.Code);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.ATDate);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.QuotationPlace.Code);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.ReportCcy.Name);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.TrnStartDateFromDate);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.TrnStartDateToDate);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.TrnEndDateFromDate);
            parametersView.AddColumn<DiOutstandingFilter, long>(entity => entity.TrnEndDateToDate);
            // Ascending code is the only sort set up here, so other columns stay unsorted by
            // default.
            parametersView.AddSorting<DiOutstandingFilter, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }
}
