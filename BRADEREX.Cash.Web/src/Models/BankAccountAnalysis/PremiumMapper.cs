/*
 * AutoMapper profile that builds three maps: a Premium or a bare CashFlow to the flat PremiumDTO,
 * and a PremiumDTO back to a CashFlow. The outbound maps replace each related entity with its code
 * or id, and give the DTO a freshly generated id whenever the cash flow's id is 0. The inbound map
 * needs a boolean "IsForSave" entry in the mapping context's Items. After the scalar members are
 * copied, it looks up the related entities by those codes through repositories taken from the IoC
 * container.
 */
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.NhibTune.IdGenerators;

namespace BRADEREX.Cash.Web.Models.BankAccountAnalysis
{
	public class PremiumMapper : Profile
	{
		public PremiumMapper()
		{
			// A Premium wraps a CashFlow, so nearly every member is read through source.CashFlow.
			// Only the analysis dates and IsPosted come from the Premium itself. An unsaved cash
			// flow (Id 0) gets a new id from LongIdGenerator on every mapping, so mapping the same
			// unsaved item twice yields two different ids.
			CreateMap<Premium, PremiumDTO>()
				.ForMember(dest => dest.Id, conf => conf.MapFrom(x => 0 == x.CashFlow.Id ? LongIdGenerator.GetNext() : x.CashFlow.Id))
				.ForMember(dest => dest.Account, conf => conf.MapFrom(source => source.CashFlow.Account.Master.Code))
				.ForMember(dest => dest.BudgetCode, conf => conf.MapFrom(source => source.CashFlow.BudgetCode.Code))
				.ForMember(dest => dest.FlowCode, conf => conf.MapFrom(source => source.CashFlow.FlowCode.Code))
				.ForMember(dest => dest.TrnCurrency, conf => conf.MapFrom(source => source.CashFlow.TrnCurrency.Id))
				.ForMember(dest => dest.QuotationPlace, conf => conf.MapFrom(source => source.CashFlow.QuotationPlace.Code))
				.ForMember(dest => dest.Status, conf => conf.MapFrom(source => source.CashFlow.Status))
				.ForMember(dest => dest.IsDebit, conf => conf.MapFrom(source => source.CashFlow.IsDebit))
				.ForMember(dest => dest.TrnDate, conf => conf.MapFrom(source => source.CashFlow.TrnDate))
				.ForMember(dest => dest.ValueDate, conf => conf.MapFrom(source => source.CashFlow.ValueDate))
				.ForMember(dest => dest.TrnAmount, conf => conf.MapFrom(source => source.CashFlow.TrnAmount))
				.ForMember(dest => dest.Amount, conf => conf.MapFrom(source => source.CashFlow.Amount))
				.ForMember(dest => dest.Description, conf => conf.MapFrom(source => source.CashFlow.Description))
				.ForMember(dest => dest.Reference, conf => conf.MapFrom(source => source.CashFlow.Reference))
				.ForMember(dest => dest.AnalysisFrom, conf => conf.MapFrom(source => source.AnalysisStartDate))
				.ForMember(dest => dest.AnalysisTo, conf => conf.MapFrom(source => source.AnalysisEndDate))
				.ForMember(dest => dest.ExternalRef, conf => conf.MapFrom(source => source.CashFlow.ExternalRef))
				.ForMember(dest => dest.IsPosted, conf => conf.MapFrom(source => source.IsPosted));
			// This is the same flattening, read straight from a CashFlow. IsPosted is always true
			// here. The two analysis dates are excluded from member mapping because the AfterMap
			// step below fills them in.
			CreateMap<CashFlow, PremiumDTO>()
				.ForMember(dest => dest.Id, conf => conf.MapFrom(x => 0 == x.Id ? LongIdGenerator.GetNext() : x.Id))
				.ForMember(dest => dest.Account, conf => conf.MapFrom(source => source.Account.Master.Code))
				.ForMember(dest => dest.BudgetCode, conf => conf.MapFrom(source => source.BudgetCode.Code))
				.ForMember(dest => dest.FlowCode, conf => conf.MapFrom(source => source.FlowCode.Code))
				.ForMember(dest => dest.TrnCurrency, conf => conf.MapFrom(source => source.TrnCurrency.Id))
				.ForMember(dest => dest.QuotationPlace, conf => conf.MapFrom(source => source.QuotationPlace.Code))
				.ForMember(dest => dest.Status, conf => conf.MapFrom(source => source.Status))
				.ForMember(dest => dest.IsDebit, conf => conf.MapFrom(source => source.IsDebit))
				.ForMember(dest => dest.TrnDate, conf => conf.MapFrom(source => source.TrnDate))
				.ForMember(dest => dest.ValueDate, conf => conf.MapFrom(source => source.ValueDate))
				.ForMember(dest => dest.TrnAmount, conf => conf.MapFrom(source => source.TrnAmount))
				.ForMember(dest => dest.Amount, conf => conf.MapFrom(source => source.Amount))
				.ForMember(dest => dest.Description, conf => conf.MapFrom(source => source.Description))
				.ForMember(dest => dest.Reference, conf => conf.MapFrom(source => source.Reference))
				.ForMember(dest => dest.ExternalRef, conf => conf.MapFrom(source => source.ExternalRef))
				.ForMember(dest => dest.IsPosted, conf => conf.MapFrom(_ => true))
				.ForMember(dest => dest.AnalysisFrom, conf => conf.Ignore())
				.ForMember(dest => dest.AnalysisTo, conf => conf.Ignore())
				.AfterMap((source, dest) =>
				{
					// The analysis interval exists only inside the ExternalRef text. ExternalRef
					// must therefore be in a form PremiumReference.Parse accepts, or this step
					// fails to produce the dates.
					var pref = PremiumReference.Parse(source.ExternalRef);
					dest.AnalysisFrom = pref.AnalysisInterval.Start;
					dest.AnalysisTo = pref.AnalysisInterval.End;
				});
			// The related-entity members are ignored here and resolved by code in AfterMap. The Id
			// resolver depends on context.Items["IsForSave"] being present and holding a bool; a
			// missing key or a null or non-bool value makes the lookup or the cast throw.
			CreateMap<PremiumDTO, CashFlow>()
				.IgnoreAllNonExistingDestProps()
				.ForMember(dest => dest.Id, conf => conf.MapFrom(
					           new System.Func<PremiumDTO, CashFlow, long, ResolutionContext, string>((src, _, __, context) =>
					           {
						           // Outside a save, the DTO's id is carried over. For a save, the
						           // resolver yields null instead of the client-side id.
						           if (!(bool) context.Items["IsForSave"])
						           {
							           return src.Id;
						           }

						           return null;
					           })))
				.ForMember(dest => dest.Account, conf => conf.Ignore())
				.ForMember(dest => dest.FlowCode, conf => conf.Ignore())
				.ForMember(dest => dest.BudgetCode, conf => conf.Ignore())
				.ForMember(dest => dest.TrnCurrency, conf => conf.Ignore())
				.ForMember(dest => dest.QuotationPlace, conf => conf.Ignore())
				.AfterMap((source, dest) =>
				{
					// The repositories are fetched from the container on every mapping call, not
					// once per profile.
					var accountRepo = IocContainer.Get<IRepository<Account2Cash, long>>();
					var currencyRepo = IocContainer.Get<IRepository<Currency, string>>();
					var flowCodeRepo = IocContainer.Get<IRepository<FlowCode, int>>();
					var budgetCodeRepo = IocContainer.Get<IRepository<BudgetCode, int>>();
					var quotationPlaceRepo = IocContainer.Get<IRepository<QuotationPlace, int>>();
					// Each query filters on a value from the DTO: the account by its master code,
					// the currency by id, and the others by code. All five queries are set up
					// before the first result is read below.
					var accountFuture = accountRepo.Queryable.Where(x => x.Master.Code == source.Account).NToFuture();
					var currencyFuture = currencyRepo.Queryable.Where(x => x.Id == source.TrnCurrency).NToFuture();
					var flowCodeFuture = flowCodeRepo.Queryable.Where(x => x.Code == source.FlowCode).NToFuture();
					var budgetCodeFuture = budgetCodeRepo.Queryable.Where(x => x.Code == source.BudgetCode).NToFuture();
					var quotationPlaceFuture = quotationPlaceRepo.Queryable.Where(x => x.Code == source.QuotationPlace).NToFuture();
					// FirstOrDefault leaves a reference null when no row matches the DTO's code.
					// When several rows match, the first one returned is used.
					dest.Account = accountFuture.FirstOrDefault();
					dest.FlowCode = flowCodeFuture.FirstOrDefault();
					dest.BudgetCode = budgetCodeFuture.FirstOrDefault();
					dest.TrnCurrency = currencyFuture.FirstOrDefault();
					dest.QuotationPlace = quotationPlaceFuture.FirstOrDefault();
					// Origin is always overwritten with a Premium origin, whatever the DTO or an
					// earlier step supplied.
					dest.Origin = new CashFlowOrigin(StatementOriginCash.Premium);
				});
		}
	}
}
