/*
 * Sets up the AutoMapper maps in both directions between a cash-flow generator entity and its view
 * model. The constructor changes the two maps that the base profile exposes, so the cash flows,
 * the generator description and GenerateCashFlows are never copied either way.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using MiroLin.Web;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using BRADEREX.GeneralSetup.Web.Models.Currency;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    public class BaseCashFlowsGeneratorProfile<TEntity, TViewModel> : BaseViewModelProfile<TEntity, TViewModel>
        where TEntity : CashFlowsGenerator
        where TViewModel : TEntity, IViewModel
    {

        public BaseCashFlowsGeneratorProfile()
        {

            // Ignored members keep whatever the destination already holds, so any value they need
            // must be set outside this mapping.
            MapEntitytoVM
                .ForMember(vm => vm.CashFlows, opts => opts.Ignore())
                .ForMember(vm => vm.GeneratorDescription, opt => opt.Ignore())
                .ForMember(vm => vm.GenerateCashFlows, opt => opt.Ignore());

            MapVMtoEntity
                .ForMember(e => e.CashFlows, opts=>opts.Ignore())
                .ForMember(e => e.GeneratorDescription, opt => opt.Ignore())
                .ForMember(e => e.GenerateCashFlows, opt=>opt.Ignore());


        }
    }
}
