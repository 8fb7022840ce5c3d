/*
 * Statement repository contract for GL statements with long ids, adding the DeleteBalancing
 * operation on a single GL statement.
 */
using MiroLin.Tech.BL.RecEngine;
using System;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using static System.String;
using BSR = BRADEREX.GeneralSetup.BL.SR;

namespace BRADEREX.Reconciliation.BL.Data
{
    public interface IGlStatementRepository : IStatementRepository<GlStatement, long>
    {
        void DeleteBalancing(GlStatement entity);
    }
}
