/*
 * Bundles ten repositories into one IReposContainer object, so a consumer can take a single object
 * rather than ten separate ones. The constructor takes every repository as an argument and stores
 * each in the matching public property. No argument is checked for null, and every property has a
 * public setter, so any repository can be replaced after construction.
 */
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.Tech.BL.UDF;
using System;

namespace BRADEREX.Cash.BL.Data
{
    public sealed class CfReposCont : IReposContainer
    {
        public IRepository<Account2Cash, Int64> AccRepo { get; set; }
        public IRepository<FlowCode, Int32> FlowCodeRepo { get; set; }
        public IRepository<BreakdownRule, int> BreakdownRuleRepo { get; set; }
        public IRepository<BudgetCode, Int32> BudgetCodeRepo { get; set; }
        public IRepository<CashFlow, Int64> CashFlowRepo { get; set; }
        public IRepository<QuotationPlace, int> QuotationPlaceRepo { get; set; }
        public IRepository<Currency, string> CurrencyRepo { get; set; }
        /// <summary>
        /// Despite its short name, this repository holds BalancingTransfer entities keyed by long.
        /// </summary>
        public IRepository<BalancingTransfer, Int64> TrnRepo { get; set; }
        public IUDFDictionaryRepository UdfDictRepo { get; set; }
        public IRepository<UDFDef, Int32> UdfDefRepo { get; set; }


        /// <summary>
        /// Plain assignment only: a null argument is stored as is and only surfaces when that
        /// repository is first used.
        /// </summary>
        public CfReposCont(IRepository<Account2Cash, long> accRepo, IRepository<FlowCode, int> flowCodeRepo, IRepository<BreakdownRule, int> breakdownRuleRepo, IRepository<BudgetCode, int> budgetCodeRepo, IRepository<CashFlow, long> cashFlowRepo, IRepository<QuotationPlace, int> quotationPlaceRepo, IRepository<Currency, string> currencyRepo, IRepository<BalancingTransfer, long> trnRepo, IUDFDictionaryRepository udfDictRepo, IRepository<UDFDef, int> udfDefRepo)
        {
            AccRepo = accRepo;
            FlowCodeRepo = flowCodeRepo;
            BreakdownRuleRepo = breakdownRuleRepo;
            BudgetCodeRepo = budgetCodeRepo;
            CashFlowRepo = cashFlowRepo;
            QuotationPlaceRepo = quotationPlaceRepo;
            CurrencyRepo = currencyRepo;
            TrnRepo = trnRepo;
            UdfDictRepo = udfDictRepo;
            UdfDefRepo = udfDefRepo;
        }
    }
}
