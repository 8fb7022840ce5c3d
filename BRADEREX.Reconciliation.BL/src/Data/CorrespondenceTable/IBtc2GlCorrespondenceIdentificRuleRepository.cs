/*
 * Repository contract for correspondence identification rules, adding an existence check and a
 * per-account rule lookup; the correspondence repository calls the lookup with isForManualRcn set
 * to true and treats null as no rule.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.BL.Setup;

using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.Tech.BL;
using MiroLin.Tools;

using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    public interface IBtc2GlCorrespondenceIdentificRuleRepository : IRepositoryExtended<Btc2GlCorrespondenceIdentificRule, long>
    {
        bool CheckExisting(Btc2GlCorrespondenceIdentificRule rule);
        Btc2GlCorrespondenceIdentificRule GetCorrespondenceRule(Account2Rec acc, bool isForManualRcn);
    }
}
