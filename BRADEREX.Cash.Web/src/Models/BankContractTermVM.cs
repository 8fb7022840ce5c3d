/*
 * Holds the view model for a bank contract term, with its AutoMapper profile and a validation
 * rule. Initialize copies an entity into this object, and MapToModel copies it back onto Owner, so
 * Owner must be set to the target entity first. The profile's entity-to-view-model map sets the
 * report filter to the current UTC month. Its AfterMap step then resolves a calendar and an
 * interval service to build the interval display strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools.ExtensionClasses;
using MiroLin.Web.ViewModels;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models
{
	[DisplayEntityName("BankContractTerm", typeof(SR))]
	public class BankContractTermVM : BankContractTerm, IViewModel<BankContractTerm>
	{

		public bool Default { get; set; }

		public IEntity Owner { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

		[Display(Name = "From", ResourceType = typeof(SR))]
		public DateTime? ReportFilterStartDate { get; set; }

		[Display(Name = "To", ResourceType = typeof(SR))]
		public DateTime? ReportFilterEndDate { get; set; }

		public string AnalysisInterval { get; set; }

		public string ReworkingInterval { get; set; }

		public string Calendar { get; set; }

		public OptionProvider PeriodProvider { get; set; }


		public void Initialize(IEntity entity)
		{
			// The entity is cast with as, so an entity that is not a BankContractTerm reaches the
			// mapper as null.
			ViewModelHelper.Mapper.Map<BankContractTerm, BankContractTermVM>(entity as BankContractTerm, this);
		}

		public void MapToModel()
		{
			// This maps onto the existing Owner object rather than creating a new entity.
			ViewModelHelper.Mapper.Map(this, Owner as BankContractTerm);
		}
	}

	public class BankContractTermVMProfile : BaseViewModelProfile<BankContractTerm, BankContractTermVM>
	{
		public BankContractTermVMProfile()
		{
			// The filter dates never come from the entity; each mapping resets them to the bounds
			// of the current UTC month. The four computed members are ignored here because
			// AfterMap fills them.
			MapEntitytoVM.ForMember(vm => vm.ReportFilterStartDate, opt => opt.MapFrom(_ => DateTimeHelper.UtcNow.StartOfMonth()))
				.ForMember(vm => vm.ReportFilterEndDate, opt => opt.MapFrom(_ => DateTimeHelper.UtcNow.EndOfMonth()))
				.ForMember(vm => vm.PeriodProvider, opt => opt.Ignore())
				.ForMember(vm => vm.AnalysisInterval, opt => opt.Ignore())
				.ForMember(vm => vm.ReworkingInterval, opt => opt.Ignore())
				.ForMember(vm => vm.Calendar, opt => opt.Ignore())
				.AfterMap((e,vm) =>
				{
					// Services are resolved from the container on every mapping.
					var intervalService = IocContainer.Get<BRADEREX.Cash.BL.BankAccountAnalysis.IIntervalService>();
					var culture = IocContainer.Get<IUserLocalization>().CultureInfo;

					// The branch and bank ids are null when those navigations are missing, and the
					// returned calendar may be null, which is why Code is read with ?.
					var calendar = IocContainer.Get<BRADEREX.GeneralSetup.BL.Modularity.IBranchCalendarRepository>()
						.GetMappedCalendarForRollingDate(e.BankBranch?.Id, e.Bank?.Id);
					// AfterMap runs after the member rules above, so both filter dates already
					// hold the month bounds when .Value reads them.
					var analysisInterval = intervalService.GetAnalysisInterval(e, vm.ReportFilterStartDate.Value, vm.ReportFilterEndDate.Value, calendar);
					// The reworking interval is derived from the analysis interval, so this call
					// must follow the previous one.
					var reworkingInterval = intervalService.GetReworkingBalanceInterval(e, analysisInterval, calendar);
					vm.AnalysisInterval = analysisInterval.ToShortDateString(culture);
					vm.ReworkingInterval = reworkingInterval.ToShortDateString(culture);
					vm.Calendar = calendar?.Code;
				});
		}
	}

	public class BankContractTermVMValidator : ValidationDefEx<BankContractTermVM>
	{
		public BankContractTermVMValidator()
		{
			// An end date equal to the start date passes this rule.
			DefineRelation(x => x.ReportFilterEndDate, Relation.GreaterOrEqualTo, x => x.ReportFilterStartDate).WithTags(MiroLin.Web.Models.Validation.VMvalidation.VM_VALIDATION_ONLY_ARR);
		}
	}
}
