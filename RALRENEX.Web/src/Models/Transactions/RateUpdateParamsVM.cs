/*
 * Provides the view model for rate update parameters and its AutoMapper profile. Initialize copies
 * an entity into the view model, and MapToModel writes it back to Owner, so Owner must hold a
 * RateUpdateParams first. Mapping an entity to the view model fills Transactions from the business
 * layer's filtered list, then attaches each row's interest rate by matching Id.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MiroLin.BL.Localization;

namespace RALRENEX.Web.Models.Transactions
{
    [DisplayEntityName("RateUpdateParams", typeof(BL.SR))]
    public class RateUpdateParamsVM : RateUpdateParams, IViewModel<RateUpdateParams>
    {
        /// <summary>
        /// Hides the base member with new, so the view model's own value starts true; code reading
        /// it through a RateUpdateParams reference sees the base member instead.
        /// </summary>
        public new bool Default { get; set; } = true;

        public new bool WithExtenders { get; set; } = true;
        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        public HashSet<BaseTransactionVM<RateUpdateParamsVM>> Transactions { get; set; }

        public void Initialize(IEntity entity)
        {
		ViewModelHelper.Mapper.Map(entity as RateUpdateParams, this);
	}

		public void MapToModel()
		{
			ViewModelHelper.Mapper.Map(this, Owner as RateUpdateParams);
		}

		
	}
	
	public class RateUpdateParamsVMProfile : BaseViewModelProfile<RateUpdateParams, RateUpdateParamsVM>
	{
		public RateUpdateParamsVMProfile()
		{

			MapEntitytoVM
				.ForMember(dest => dest.Transactions, opts => opts.Ignore())
				.AfterMap((RateUpdateParams e, RateUpdateParamsVM vm) =>
				{
					IList<(BaseTransactionDI Transaction, string InterestRate)> filteredTransactions = RateUpdateParamsBL.GetFilteredTransactions(e);

					IEnumerable<BaseTransactionDI> filteredTransactionsList = filteredTransactions.Select(x => x.Transaction);

					// A fresh set is created on every mapping, so rows from an earlier mapping of
					// this view model are dropped.
					vm.Transactions = new HashSet<BaseTransactionVM<RateUpdateParamsVM>>();


					ViewModelHelper.Mapper.Map(filteredTransactionsList, vm.Transactions);

					foreach (BaseTransactionVM<RateUpdateParamsVM> trnVm in vm.Transactions)
					{
						// First throws if a mapped row's Id matches no filtered transaction; if
						// several share an Id, the first one's rate is used.
						trnVm.InterestRate = filteredTransactions.First(x => x.Transaction.Id == trnVm.Id).InterestRate;
					}
				});

			// Transactions exists only on the view model, so it is excluded from validation of the
			// reverse map.
			MapVMtoEntity.ForSourceMember(vm => vm.Transactions, opts => opts.DoNotValidate());


			CreateMap<BaseTransactionDI, BaseTransactionVM<RateUpdateParamsVM>>()
				.ForMember(e => e.Owner, opt => opt.Ignore())
				.ForMember(e => e.InterestRate, opt => opt.Ignore())
				.ForMember(e => e.TrnNumber, opt => opt.MapFrom(e => e.GeneralInfo.TrnNumber))
				.ForMember(e => e.TrnType, opt => opt.MapFrom(e => e.GeneralInfo.Type.Code))
				.ForMember(e => e.Company, opt => opt.MapFrom(e => e.Participants.Company.Master.Code))
				.ForMember(e => e.Counterparty, opt => opt.MapFrom(e => e.Participants.Counterparty.Master.Code))
				.ForMember(e => e.TrnDate, opt => opt.MapFrom(e => e.Properties.TrnDate))
				.ForMember(e => e.StartDate, opt => opt.MapFrom(e => e.Properties.StartDate))
				.ForMember(e => e.EndDate, opt => opt.MapFrom(e => e.Properties.EndDate))
				.ForMember(e => e.TrnCcy, opt => opt.MapFrom(e => e.Properties.TrnCcy.Id))
				.ForMember(e => e.TrnAmount, opt => opt.MapFrom(e => e.Properties.TrnAmount))
				.AfterMap((b, __) =>
				{

				});

			
		}
	}
}
