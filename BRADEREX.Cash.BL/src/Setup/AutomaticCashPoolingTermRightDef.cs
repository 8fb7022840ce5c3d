/*
 * Ties functional rights for cash pooling terms to IAutomaticCashPoolingTermRepository and
 * AutomaticCashPoolingTermRights, and adds no members.
 */
using System;

using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermRightDef
        :  RepositoryFunctionalRightDef<AutomaticCashPoolingTerm, Int64, IAutomaticCashPoolingTermRepository,
            AutomaticCashPoolingTermRights>
    {
    }

}
