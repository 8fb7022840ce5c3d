/*
 * Repository for saved summary-portlet filters, with all behavior inherited.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletFilterRepository : EntityProjectionSettingsRepository<RecSummaryPortletFilter>
    {
    }
}
