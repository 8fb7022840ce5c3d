/*
 * Repository for portlet structures, with all behavior coming from the base repository.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletStructureRepository : EntityUnboundStructureRepositoryBase<RecSummaryPortletStructure>
    {
    }
}
