/*
 * Maps a reconciliation process rule entity to its view model and back. StatementRelation comes
 * from the linked Rule, and RedefineOptions is derived from the two optional overrides. Going
 * back, the Rule and the parameter values are set in AfterMap.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MiroLin.Web.ViewModels;
using CashRcnProcess2Rule=BRADEREX.Cash.BL.Setup.AutoRec.CashRcnProcess2Rule;


namespace BRADEREX.Cash.Web.Models
{
	public class CashRcnProcess2RuleProfile : BaseViewModelProfile<CashRcnProcess2Rule, CashRcnProcess2RuleV>
	{
		public CashRcnProcess2RuleProfile()
		{
			MapEntitytoVM
				.ForMember(d => d.StatementRelation, opt => opt.MapFrom(s => s.Rule.StatementRelation))
				.ForMember(d => d.RedefineOptions, opt => opt.MapFrom(s => s.AnalyzePrereconciled != null || s.IsFirstMatchReconciled != null));

			MapVMtoEntity.ForSourceMember(s => s.StatementRelation, opt => opt.DoNotValidate())
				.ForSourceMember(s => s.RedefineOptions, opt => opt.DoNotValidate())
				.EqualityComparison((vm, e) => vm.Id == e.Id)
				.ForMember(e => e.ActualParamValues, opt => opt.Ignore())
				.ForMember(e => e.Process, opt => opt.Ignore())
				.ForMember(e => e.Rule, opt => opt.Ignore()) // the rule itself, not a copy: see AfterMap
                .AfterMap((vm, e) =>
                {
                    // Maps into the entity's existing parameter collection.
                    ViewModelHelper.Mapper.Map(vm.ActualParamValues, e.ActualParamValues);
                    e.Rule = vm.Rule;

					if (vm.RedefineOptions)
					{
                        ViewModelHelper.Mapper.Map(vm.AnalyzePrereconciled, e.AnalyzePrereconciled);
                        ViewModelHelper.Mapper.Map(vm.IsFirstMatchReconciled, e.IsFirstMatchReconciled);
                    }
					else
					{
						// Clearing both overrides makes the entity-to-view-model mapping report
						// RedefineOptions as false again.
						e.AnalyzePrereconciled = null;
						e.IsFirstMatchReconciled = null;
					}
				});
		}
	}
}
