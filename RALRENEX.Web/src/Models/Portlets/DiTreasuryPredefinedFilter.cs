/*
 * Supplies a predefined treasury filter preset marked with FilterApplicability Id "1". FillFilter
 * lets the base class populate the filter first and then overrides selected values.
 */
namespace RALRENEX.Web.Models.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using RALRENEX.BL.Data.Portlets.NetTreasury;
    using System;

    [FilterApplicability(Id = "1")]
    public class DiTreasuryPredefinedFilter : DiPortletsPredefinedFilterBase<DiTreasuryFilter, DiTreasuryRights>
    {
        public DiTreasuryPredefinedFilter(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }

        protected override void FillFilter(DiTreasuryFilter parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }
            // Base filling runs first, so the assignments below replace whatever it set for these
            // fields.
            base.FillFilter(parametersFilter);

            parametersFilter.Code = "Base grid";
            // DateTo is set to null and DateFrom to the current date, so the range starts today
            // with no end.
            parametersFilter.DateTo = null;
            parametersFilter.DateFrom = _currentDate;
            parametersFilter.ViewType = TreasuryReportViewType.Date;
            // Every DITransactionSubCategory value is preselected.
            parametersFilter.Categories = GetAllValuesFromEnum<RALRENEX.BL.Setup.Transaction.DITransactionSubCategory>();
            parametersFilter.SwitchToChart = false;
        }
    }
}
