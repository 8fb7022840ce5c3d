/*
 * Binds the structure, its repository and the portlet rights together for view right definitions,
 * adding no members.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    public class RecSummaryPortletStructureRightDef : EntityProjectionSettingsRepositoryViewDef<RecSummaryPortletStructure, RecSummaryPortletStructureRepository, RecSummaryPortletRights>
    {
    }
}
