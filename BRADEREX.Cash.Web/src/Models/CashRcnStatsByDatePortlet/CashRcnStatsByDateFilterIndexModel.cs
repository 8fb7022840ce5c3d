/*
 * Defines the read-only list view for CashRcnStatsByDateFilter records keyed by long. The
 * constructor hands the path suffix and context filters to the base model. The override then fills
 * the predefined view with eight columns and a single sort on Code.
 */
namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
    using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using ALRIMEX.Web.Main.Models.ReadOnlyModel;
    using System.Collections.Generic;

    public class CashRcnStatsByDateFilterIndexModel : BaseReadOnlyModel<CashRcnStatsByDateFilter, long>
    {
        /// <summary>
        /// Does nothing of its own; both arguments pass unchanged to BaseReadOnlyModel.
        /// </summary>
        public CashRcnStatsByDateFilterIndexModel(
            string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(
                entityPathSuffix,
                contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Rejects a null view up front, because every later step calls into it.
            if (parametersView == null)
            {
                throw new System.ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.Code);
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.IsDefault);
            // Shows the profile by its Code, reached through the Profile navigation property
            // rather than the profile itself.
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.Profile.Code);
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.DateFilterType);
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.DateStep);
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.DateFrom);
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.DateTo);
            parametersView.AddColumn<CashRcnStatsByDateFilter, long>(entity => entity.DefaultView);

            // Code is the only sort key, so rows come back ordered by it alone.
            parametersView.AddSorting<CashRcnStatsByDateFilter, long>(entity => entity.Code);
        }
    }
}
