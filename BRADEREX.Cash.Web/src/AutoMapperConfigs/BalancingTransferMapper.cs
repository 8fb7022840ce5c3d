/*
 * Converts automatic-balancing transfers between the BalancingTransfer entity and the flat
 * BalancingTransferDTO, in both directions. The entity-to-DTO map flattens nested objects into
 * their codes and ids. The DTO-to-entity map copies plain values, then in AfterMap turns those
 * codes and ids back into entities by querying repositories taken from IocContainer. The reverse
 * map reads a bool from context.Items["IsForSave"], so callers must pass it in the mapping
 * options. When interco creation is requested, the reverse map also looks for an intercompany
 * chart holding both account owners and stores the shortest company path as Route.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;
using MiroLin.BL.NhibTune.IdGenerators;
using System.Linq;

namespace BRADEREX.Cash.Web.AutoMapperConfigs
{
    public class BalancingTransferMapper : Profile
    {
        /// <summary>
        /// AutoMapper runs this constructor once, when the profile is added to a configuration; it
        /// registers both maps.
        /// </summary>
        public BalancingTransferMapper()
        {
            // An entity with Id 0 gets a fresh id from LongIdGenerator, so every DTO row has its
            // own non-zero id. For example, Id 0 becomes the next generated id, while Id 42 stays
            // 42. Flows is ignored, so DTOs carry no cash-flow data.
            CreateMap<BalancingTransfer, BalancingTransferDTO>()
                .ForMember(dest => dest.Id, conf => conf.MapFrom(x => x.Id == 0 ? LongIdGenerator.GetNext() : x.Id))
                .ForMember(dest => dest.TrnCode, conf => conf.MapFrom(source => source.GeneralInfo.Type.Code))
                .ForMember(dest => dest.TrnNumber, conf => conf.MapFrom(source => source.GeneralInfo.TrnNumber))
                .ForMember(dest => dest.Reference, conf => conf.MapFrom(source => source.Properties.Reference))
                .ForMember(dest => dest.AccToDb, conf => conf.MapFrom(source => source.Participants.AccToDb.Master.Code))
                .ForMember(dest => dest.DebID, conf => conf.MapFrom(source => source.Participants.DebID.Id))
                .ForMember(dest => dest.AccToCr, conf => conf.MapFrom(source => source.Participants.AccToCr.Master.Code))
                .ForMember(dest => dest.CreID, conf => conf.MapFrom(source => source.Participants.CreID.Id))
                .ForMember(dest => dest.TrnAmount, conf => conf.MapFrom(source => source.Properties.TrnAmount))
                .ForMember(dest => dest.TrnCcy, conf => conf.MapFrom(source => source.Properties.TrnCcy.Id))
                .ForMember(dest => dest.CntrvAmount, conf => conf.MapFrom(source => source.Properties.CntrvAmount))
                .ForMember(dest => dest.CntrvAmountCre, conf => conf.MapFrom(source => source.Properties.CntrvAmountCre))
                .ForMember(dest => dest.QP, conf => conf.MapFrom(source => source.Properties.QP.Code))
                .ForMember(dest => dest.RateDate, conf => conf.MapFrom(source => source.Properties.RateDate))
                .ForMember(dest => dest.AppliedRate, conf => conf.MapFrom(source => source.Properties.AppliedRate))
                .ForMember(dest => dest.TrnDate, conf => conf.MapFrom(source => source.Properties.TrnDate))
                .ForMember(dest => dest.Description, conf => conf.MapFrom(source => source.GeneralInfo.Description))
                .ForMember(dest => dest.Reasons, conf => conf.MapFrom(source => source.Properties.Reasons))
                .ForMember(dest => dest.Purpose, conf => conf.MapFrom(source => source.Properties.Purpose))
                .ForMember(dest => dest.EconomicType, conf => conf.MapFrom(source => source.Properties.EconomicType.Code))
                .ForMember(dest => dest.Country, conf => conf.MapFrom(source => source.Properties.Country.Id))
                .ForMember(dest => dest.InstructionPriority, conf => conf.MapFrom(source => source.Properties.InstructionPriority))
                .ForMember(dest => dest.CreateInterco, conf => conf.MapFrom(source => source.Properties.CreateInterco))
                .ForMember(dest => dest.Route, conf => conf.MapFrom(source => source.Properties.Route))
                .ForMember(dest => dest.VirtualRoute, conf => conf.MapFrom(source => source.Properties.VirtualRoute))
                .ForMember(dest => dest.Flows, conf => conf.Ignore());

            // Id becomes 0 when IsForSave is true, so the entity is saved as new; otherwise the
            // DTO id is kept. GenerateCashFlows is always true. GeneralInfo and Properties are
            // skipped here because AfterMap writes into them, which means they must already exist
            // on the destination.
            CreateMap<BalancingTransferDTO, BalancingTransfer>()
                .IgnoreAllNonExistingDestProps()
                .ForMember(dest => dest.Id, conf => conf.MapFrom((src, _, __, context) => (bool)context.Items["IsForSave"] ? 0 : src.Id))
                .ForMember(dest => dest.GenerateCashFlows, conf => conf.MapFrom(_ => true))
                .ForMember(dest => dest.GeneralInfo, conf => conf.Ignore())
                .ForMember(dest => dest.Properties, conf => conf.Ignore())
                .AfterMap((source, dest) =>
                 {
                     // Repositories are taken from the container on every mapping call, not once
                     // per profile.
                     var accounts = IocContainer.Get<IRepository<Account2Cash, long>>();
                     var currency = IocContainer.Get<IRepository<Currency, string>>();
                     var trnType = IocContainer.Get<IRepository<CashTransactionType, int>>();
                     var identifiers = IocContainer.Get<IRepository<BankAccountIdentifierC, long>>();
                     var quotationPlace= IocContainer.Get<IRepository<QuotationPlace, int>>();
                     var ecoTypes= IocContainer.Get<IRepository<EconomicType, long>>();
                     var countries = IocContainer.Get<IRepository<Country, string>>();

                     // Each lookup is wrapped with NToFuture before any result is read. Results
                     // are first read at the FirstOrDefault calls below.
                     var trnTypeResult = trnType.Queryable.Where(x => x.Code == source.TrnCode).NToFuture();
                     var accToCrResult = accounts.Queryable.Where(x => x.Master.Code == source.AccToCr).NToFuture();
                     var accToDbResult = accounts.Queryable.Where(x => x.Master.Code == source.AccToDb).NToFuture();
                     var currencyResult = currency.Queryable.Where(x => x.Id == source.TrnCcy).NToFuture();
                     var quotationResult = quotationPlace.Queryable.Where(x => x.Code == source.QP).NToFuture();
                     var ecoTypesResult = ecoTypes.Queryable.Where(x => x.Code == source.EconomicType).NToFuture();
                     var countryResult = countries.Queryable.Where(x => x.Id == source.Country).NToFuture();
                     // A CreID of 0 means no identifier was chosen, so the credit account's
                     // identifier marked Main is used. For example, CreID 0 with AccToCr "X" picks
                     // the Main identifier owned by account X; CreID 15 picks identifier 15. DebID
                     // is resolved the same way against AccToDb.
                     var creIDResult = source.CreID == 0 ? identifiers.Queryable.Where(idn => idn.Owner.Code == source.AccToCr && idn.Main).NToFuture() : identifiers.Queryable.Where(idn => idn.Id == source.CreID).NToFuture();
                     var debIDResult = source.DebID == 0 ? identifiers.Queryable.Where(idn => idn.Owner.Code == source.AccToDb && idn.Main).NToFuture() : identifiers.Queryable.Where(idn => idn.Id == source.DebID).NToFuture();
                     // FirstOrDefault gives null when nothing matches. For example, an unknown
                     // TrnCode leaves Type null, and nothing here checks for that.
                     dest.GeneralInfo.Type = trnTypeResult.FirstOrDefault();
                     dest.GeneralInfo.Description = source.Description;
                     dest.GeneralInfo.TrnNumber = source.TrnNumber; 
                     dest.Participants.AccToCr = accToCrResult.FirstOrDefault();
                     dest.Participants.AccToDb = accToDbResult.FirstOrDefault();
                     dest.Participants.CreID = creIDResult.FirstOrDefault();
                     dest.Participants.DebID = debIDResult.FirstOrDefault();
                     dest.Properties.TrnCcy = currencyResult.FirstOrDefault();
                     dest.Properties.TrnDate = source.TrnDate;
                     dest.Properties.TrnAmount = source.TrnAmount;
                     dest.Properties.Reference = source.Reference;
                     dest.Properties.CntrvAmount = source.CntrvAmount;
                     dest.Properties.CntrvAmountCre = source.CntrvAmountCre;
                     dest.Properties.QP = quotationResult.FirstOrDefault();
                     dest.Properties.RateDate = source.RateDate;
                     dest.Properties.AppliedRate = source.AppliedRate;
                     dest.Properties.Reasons = source.Reasons;
                     dest.Properties.Purpose = source.Purpose;
                     dest.Properties.EconomicType = ecoTypesResult.FirstOrDefault();
                     dest.Properties.Country = countryResult.FirstOrDefault();
                     dest.Properties.InstructionPriority = source.InstructionPriority;
                     // The origin marks the resulting cash flows as coming from automatic
                     // balancing.
                     dest.Properties.Origin = new PaymentTransferCashFlowOrigin(new AutomaticBalancingOrigin());

                     // The DTO flag is only a request. The entity's CreateInterco is set to true
                     // only when a chart is found below. If the flag is false or no chart exists,
                     // this map never sets CreateInterco or Route on the entity.
                     if (source.CreateInterco)
                     {
                         // Both accounts must have resolved above, because their Master.AccOwner
                         // is read with no null check.
                         var cmpFrom = dest.Participants.AccToCr.Master.AccOwner;
                         var cmpTo = dest.Participants.AccToDb.Master.AccOwner;
                         // The chart must list both the credit-side and the debit-side owning
                         // company.
                         var chart =
                             IocContainer.Get<IIntercoChartRepository>()
                                 .GetChartByExpressionEager(x =>
                                     x.Companies.Any(c => c.Cmp.Id == cmpFrom.Id) &&
                                     x.Companies.Any(c => c.Cmp.Id == cmpTo.Id));
                         // If no chart links the two companies, the transfer stays non-interco.
                         if (chart != null)
                         {
                             dest.Properties.CreateInterco = true;
                             var intercoPath =
                                 IocContainer.Get<IIntercoPaymentBL>()
                                     .FindShortestPath(cmpFrom, cmpTo, chart);
                             // Route stores the company ids along the path, joined by semicolons.
                             // For example, a path through companies 3, 7 and 9 gives "3;7;9".
                             dest.Properties.Route = string.Join(";", intercoPath.Select(x => x.Id));
                         }
                     }
                 });
        }
    }
}
