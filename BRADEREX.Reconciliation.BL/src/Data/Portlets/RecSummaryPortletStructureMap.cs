/*
 * Base mapping for the portlet structure; its empty constructor adds nothing.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletStructureMap : EntityUnboundStructureBaseMap<RecSummaryPortletStructure>
    {
        public RecSummaryPortletStructureMap()
        {
        }
    }
}
