using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.CashGrid;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.CashFlowsGeneration
{
    /// <summary>
    /// Profile of a generator whose screen edits its cash flows in a grid: the record's flows go to
    /// the screen as <see cref="CashFlowModel"/> rows, each fee under the flow it belongs to.
    /// </summary>
    public class EditableCashFlowsGeneratorProfile<TEntity, TViewModel> : BaseCashFlowsGeneratorProfile<TEntity, TViewModel>
        where TEntity : CashFlowsGenerator
        where TViewModel : TEntity, IViewModel, IEditableCashFlowsGeneratorVM
    {
        public EditableCashFlowsGeneratorProfile()
        {
            MapEntitytoVM
                .ForMember(vm => vm.CashFlowsModel, opts => opts.Ignore())
                .AfterMap((e, vm) =>
                {
                    vm.CashFlowsModel = new HashSet<CashFlowModel>(e.CashFlows.Where(cf => cf.ParentFlow == null).Select(cf =>
                    {
                        var model = ViewModelHelper.Mapper.Map<CashFlowModel>(cf);
                        model.Fees = e.CashFlows.Where(fee => fee.ParentFlow == cf).Select(fee => ViewModelHelper.Mapper.Map<CashFlowModel>(fee)).ToList();
                        return model;
                    }));
                });

            MapVMtoEntity.ForSourceMember(vm => vm.CashFlowsModel, opts => opts.DoNotValidate());
        }
    }
}
