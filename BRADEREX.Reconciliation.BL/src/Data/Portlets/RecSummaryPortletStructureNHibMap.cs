/*
 * NHibernate mapping for the portlet structure, relying entirely on the parameterless base
 * constructor.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletStructureNHibMap : EntityUnboundStructureNhibMap<RecSummaryPortletStructure>
    {
        public RecSummaryPortletStructureNHibMap()
            : base()
        {
        }
    }
}
