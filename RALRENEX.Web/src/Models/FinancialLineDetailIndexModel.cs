/*
 * Supplies the read-only index listing of FinancialLineDetail records, keyed by long. The
 * constructor passes the path suffix and context filters straight to BaseReadOnlyModel. The
 * overrides give the base class its data processing and a predefined view of nine columns and two
 * sort keys.
 */
using RALRENEX.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using RALRENEX.BL;

namespace RALRENEX.Web.Models
{
    /// <summary>
    /// Keeps no state of its own; everything beyond the two overrides comes from BaseReadOnlyModel.
    /// </summary>
    public class FinancialLineDetailIndexModel : BaseReadOnlyModel<FinancialLineDetail, long>
    {
        public FinancialLineDetailIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override IDataProcessing GetDataProcessingFactory()
        {
            // The base helper resolves FinancialLineDetailDataProcessing, so listing data for this
            // model goes through that processing type.
            return GetDataProcessing<FinancialLineDetailDataProcessing>();
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Checked before any column is added, so a null argument never leaves a half-filled
            // view.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));
            // Most columns reach through navigation paths (FinancialLine, Company.Master,
            // Counterparty.Master, TrnType), so each row shows values from related entities.
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.FinancialLine.Code);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.FinancialLine.Description);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.Company.Master.Code);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.Counterparty.Master.Code);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.TrnType.Code);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.Currency.Id);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.Amount);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.FinancialLine.ValidityFrom);
            parametersView.AddColumn<FinancialLineDetail, long>(entity => entity.FinancialLine.ValidityTo);

            //Sorting
            parametersView.AddSorting<FinancialLineDetail, long>(entity => entity.FinancialLine.Code);
            parametersView.AddSorting<FinancialLineDetail, long>(entity => entity.Currency);
        }
    }
}
