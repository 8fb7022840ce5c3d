/*
 * Ties the date filter, its repository and the portlet rights type together in one definition,
 * with behaviour inherited from the base.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnStatsByDateFilterRightDef
        : EntityProjectionSettingsRepositoryFltDef<
            RcnStatsByDateFilter,
            RcnStatsByDateFilterRepository,
            RcnStatsByDateRights>
    {
    }
}
