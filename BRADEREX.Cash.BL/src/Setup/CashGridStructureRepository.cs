/*
 * Queries CashGridStructure with the profile and all four child collections fetched eagerly, and
 * sets toCache to true so the loaded structures can be cached whole.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.BL.Setup
{
    public class CashGridStructureRepository : MiroLin.Tech.BL.EntityProjectionSettings.EntityProjectionSettingsRepository<CashGridStructure>
    {
        protected override IQueryable<CashGridStructure> ConfigureQuery(IQueryable<CashGridStructure> q, out bool toCache)
        {
            toCache = true;
            return q.Fetch(t => t.Profile).FetchMany(t => t.Rows).FetchMany(t => t.Groupings)
                .FetchMany(t => t.AccountsGroupings).FetchMany(t => t.BalanceRows);
        }
    }
}
