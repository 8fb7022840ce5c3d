/*
 * Declares the long-keyed repository for Btc2FlowCorrespondenceIdentificRule, adding an existence
 * check and a rule lookup by cash account and the nullable isForManualRcn flag.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public interface IBtc2FlowCorrespondenceIdentificRuleRepository:
        IRepositoryExtended<Btc2FlowCorrespondenceIdentificRule,long>
    {
        bool CheckExisting(Btc2FlowCorrespondenceIdentificRule rule);
        Btc2FlowCorrespondenceIdentificRule GetCorrespondenceRule(Account2Cash acc, bool? isForManualRcn);

    }
}
