/*
 * A functional-right repository keyed by string that also synchronizes defined rights with the
 * database.
 */
using MiroLin.BL;
using System;

namespace MiroLin.Tech.BL.Security
{
    public interface IFunctionalRightRepository : IRepositoryExtended<FunctionalRight, String>
    {
        void SynchronizeDefinedFunctionalRightsWithDB();
    }
}
