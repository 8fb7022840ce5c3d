/*
 * Declares a repository contract for correspondences, adding nothing beyond the extended
 * repository.
 */
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public interface IBtc2FlowCorrespondenceRepository : IRepositoryExtended<Btc2FlowCorrespondence, long>
    {
    }
}
