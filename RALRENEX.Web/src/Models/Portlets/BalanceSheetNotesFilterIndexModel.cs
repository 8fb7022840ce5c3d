/*
 * Sets up the default list view for balance sheet notes filters: the constructor hands the path
 * suffix and context filters to the read-only base, and the override fills the view parameters
 * with nine columns and one ascending sort on Code.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Portlets
{
    public class BalanceSheetNotesFilterIndexModel: BaseReadOnlyModel<BalanceSheetNotesFilter, long>
    {
        public BalanceSheetNotesFilterIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected before anything is added, so no caller gets a partly filled
            // view.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Every call passes long as the second type argument, the same key type given to the
            // base model, whatever the type of the property shown.
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.Code);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.IsDefault);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.ATDate);
            // QuotationPlace.Code and ReportCcy.Name reach through to a field of a related entity.
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.QuotationPlace.Code);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.ReportCcy.Name);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.TrnStartDateFromDate);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.TrnStartDateToDate);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.TrnEndDateFromDate);
            parametersView.AddColumn<BalanceSheetNotesFilter, long>(entity => entity.TrnEndDateToDate);
            
            // This is the only sort, so rows with equal Code get no further ordering from this
            // view.
            parametersView.AddSorting<BalanceSheetNotesFilter, long>(entity => entity.Code, OrderDirection.Asc);
        }
    }
}
