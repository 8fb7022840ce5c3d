/*
 * Contract that returns a statement entry's GL type codes as one comma-separated string and lets
 * callers empty the cache behind it.
 */
using MiroLin.Tech.BL;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    public interface IBtc2GlCorrespondenceRepository : IRepositoryExtended<Btc2GlCorrespondence, long>
    {
        string GetGlTypesById(long entryId);

        void ClearBTC2GlDictionary();
    }
}
