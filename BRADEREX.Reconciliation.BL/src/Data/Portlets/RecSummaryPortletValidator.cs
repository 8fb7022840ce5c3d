/*
 * Validator for saved summary-portlet filters; its constructor only calls the parameterless base
 * constructor.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletValidator : BaseSettingParametersValidator<RecSummaryPortletFilter>
    {
        public RecSummaryPortletValidator()
            : base()
        {
        }
    }
}
