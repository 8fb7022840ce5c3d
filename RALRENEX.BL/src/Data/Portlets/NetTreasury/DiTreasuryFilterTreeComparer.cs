/*
 * Tree comparer for DiTreasuryFilter; the constructor only calls the base, so all comparison is
 * inherited.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public class DiTreasuryFilterTreeComparer : BaseEntityFilterParametersTreeComparer<DiTreasuryFilter>
    {
        public DiTreasuryFilterTreeComparer()
            : base()
        { }
    }
}
