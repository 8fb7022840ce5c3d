/*
 * Ties DiTreasuryFilter, DiTreasuryFilterRepository and DiTreasuryRights together as generic
 * arguments, adding no members.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public class DiTreasuryFilterRightDef : EntityProjectionSettingsRepositoryFltDef<DiTreasuryFilter, DiTreasuryFilterRepository, DiTreasuryRights>
    {
    }
}
