/*
 * Repository for stored RcnStatsByDateFilter settings, with all behaviour inherited from its
 * generic base.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnStatsByDateFilterRepository
        : EntityProjectionSettingsRepository<
            RcnStatsByDateFilter>
    {
    }
}
