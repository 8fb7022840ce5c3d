/*
 * Extends the generator mapping so the view model gets the entity's cash flows as formatted grid
 * rows. Once the entity is mapped, its CashFlows collection is mapped item by item through the
 * CashFlow-to-TrnCashFlowVM map defined below. That map's AfterMap gets an ICashDirectionConverter
 * from the container and builds signed amount strings and a currency rate.
 */
using System.Collections.Generic;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Modularity;
using MiroLin;
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.Web.Models.CashGrid;


namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    public class CashFlowsGeneratorProfile<TEntity, TViewModel> : BaseCashFlowsGeneratorProfile<TEntity, TViewModel>
        where TEntity : CashFlowsGenerator
        where TViewModel : TEntity, IViewModel, ICashFlowsGeneratorVM<TViewModel>
    {
        public CashFlowsGeneratorProfile() : base()
        {
            MapEntitytoVM.ForMember(vm => vm.TrnCashFlows, opts =>
                    {
                        opts.Ignore();
                    })
                .AfterMap((e, vm) =>
                {
                    // A new set is assigned first, so the mapped rows are added to an empty
                    // collection and not to any set the view model already held.
                    vm.TrnCashFlows = new HashSet<TrnCashFlowVM<TViewModel>>();

                    ViewModelHelper.Mapper.Map(e.CashFlows, vm.TrnCashFlows);
                
                });

            // TrnCashFlows exists only on the view model, so the reverse map leaves it out of
            // configuration validation.
            MapVMtoEntity.ForSourceMember(vm => vm.TrnCashFlows, opts => opts.DoNotValidate());



            CreateMap<CashFlow, TrnCashFlowVM<TViewModel>>()
                .ForMember(e => e.Account, opt => opt.Ignore())
                .ForMember(e => e.FlowCode, opt => opt.Ignore())
                .ForMember(e => e.BudgetCode, opt => opt.Ignore())
                .ForMember(e => e.Id, opt => opt.Ignore())
                .ForMember(e => e.Owner, opts => opts.Ignore())
                .ForMember(e => e.FormattedTrnAmount, opt => opt.Ignore())
                .ForMember(e => e.FormattedCntrvAmount, opt => opt.Ignore())
                .ForMember(e => e.CcyRate, opt => opt.Ignore())
                .AfterMap((cf, cfVM) =>
                {
                    var converter = IocContainer.Get<ICashDirectionConverter>();
                    cfVM.FormattedTrnAmount = converter.GetFormattedAmountWithDirectionSymbol(cf.TrnAmount, cf.IsDebit, cf.TrnCurrency.Id, cf.TrnCurrency.DecimalsNumber);
                    // The counter-value amount is formatted in the account master's currency, so
                    // Account, Master and Currency must all be set on every mapped cash flow.
                    cfVM.FormattedCntrvAmount = converter.GetFormattedAmountWithDirectionSymbol(cf.Amount, cf.IsDebit, cf.Account.Master.Currency.Id, cf.Account.Master.Currency.DecimalsNumber);
                    if (cf.TrnAmount != 0)
                    {
                        // With Amount 250 and TrnAmount 100 the rate is 2.5, which is passed on
                        // with precision 6. A zero TrnAmount skips this step, and CcyRate keeps
                        // its default.
                        var ccyRate = cf.Amount / cf.TrnAmount;
                        cfVM.CcyRate = MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDecimalString(ccyRate, 6);
                    }
                    
                });

        }

    }


}
