/*
 * Declares the DiTreasuryFilter repository, inheriting all behaviour and adding no members.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public class DiTreasuryFilterRepository : EntityProjectionSettingsRepository<DiTreasuryFilter>
    {
    }
}
