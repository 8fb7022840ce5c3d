/*
 * Binds the filter entity, its repository and the portlet rights type together for right
 * definitions.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletFilterRightDef : EntityProjectionSettingsRepositoryFltDef<RecSummaryPortletFilter, RecSummaryPortletFilterRepository, RecSummaryPortletRights>
    {
    }
}
