/*
 * Repository for Btc2FlowCorrespondence records. After every save or delete, whether it succeeds
 * or throws, it clears the flow code dictionary and the commission rule dictionary, so data cached
 * from correspondences is rebuilt on next use.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using BRADEREX.Cash.BL.Setup;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public class Btc2FlowCorrespondenceRepository : RepositoryExtended<Btc2FlowCorrespondence, long>,
        IBtc2FlowCorrespondenceRepository
    {
        protected override Btc2FlowCorrespondence SaveOrUpdateImpl(Btc2FlowCorrespondence entity)
        {
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                IocContainer.Get<BRADEREX.Cash.BL.Setup.IFlowCodeRepository>().ClearBTC2FlowDictionary();
                IocContainer.Get<BRADEREX.Cash.BL.Setup.ICommissionRuleRepository>().ClearCommissionRuleDictionary();
            }
        }

        protected override void DoDelete(Btc2FlowCorrespondence entity)
        {
            try
            {
                base.DoDelete(entity);
            }
            finally
            {
                IocContainer.Get<BRADEREX.Cash.BL.Setup.IFlowCodeRepository>().ClearBTC2FlowDictionary();
                IocContainer.Get<BRADEREX.Cash.BL.Setup.ICommissionRuleRepository>().ClearCommissionRuleDictionary();
            }
        }
    }
}
