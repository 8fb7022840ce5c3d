/*
 * Sets up two-way AutoMapper mappings between a financial line entity and its view model. Going to
 * the view model, the four All flags become All/Multiple switches, the entity's details are split
 * by detail type into four sets, and stored lines also get currency conversion data on their
 * details and fees. Going back, the switches become flags again, and the schedule, each detail
 * group and the fees are merged into the entity's existing collections instead of replacing them.
 * In these merges, items whose Id matches are updated in place, items with Id 0 or an unknown Id
 * become new repository templates, and entity items the view model no longer lists are removed.
 */
using AutoMapper;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Config;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.Web.Models.Schedule;
using System.Collections.Generic;
using MiroLin.Web.Automapper;
using System;
using System.Linq;

namespace RALRENEX.Web.Models.CreditLines
{
    /// <summary>
    /// The view model type derives from the line type, so it carries the entity's own members (such
    /// as Fees) besides its detail sets and schedule model.
    /// </summary>
    public class BaseFinLineProfile<TFinLine, TViewModel, TSchedule, TScheduleModel, TDetailVM> : CashFlowsGeneratorProfile<TFinLine, TViewModel>
    where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
    where TViewModel : TFinLine, IViewModel, IFinLineVM<TDetailVM, TScheduleModel>, ICashFlowsGeneratorVM<TViewModel>
    where TSchedule : FinLineSchedule<TFinLine>
    where TScheduleModel : FinLineScheduleModel
    where TDetailVM : FinLineDetailVM<TViewModel>
    {
        public BaseFinLineProfile()
            : base()
        {
            // A true All flag maps to the All switch and false to Multiple; the schedule and all
            // detail collections are skipped here and built in AfterMap.
            MapEntitytoVM
                .ForMember(dest => dest.TrnTypesSwitch, opts => opts.MapFrom(src => src.AllTrnTypes ? AllOrMultipleSwitch.All : AllOrMultipleSwitch.Multiple))
                .ForMember(dest => dest.CompaniesSwitch, opts => opts.MapFrom(src => src.AllCompanies ? AllOrMultipleSwitch.All : AllOrMultipleSwitch.Multiple))
                .ForMember(dest => dest.CounterpartiesSwitch, opts => opts.MapFrom(src => src.AllCounterparties ? AllOrMultipleSwitch.All : AllOrMultipleSwitch.Multiple))
                .ForMember(dest => dest.AccountsSwitch, opts => opts.MapFrom(src => src.AllAccounts ? AllOrMultipleSwitch.All : AllOrMultipleSwitch.Multiple))
                .ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.Details, opts => opts.Ignore())
                .ForMember(dest => dest.GlobalLimits, opts => opts.Ignore())
                .ForMember(dest => dest.CompanyDetails, opts => opts.Ignore())
                .ForMember(dest => dest.CounterpartyDetails, opts => opts.Ignore())
                .ForMember(dest => dest.TrnTypeDetails, opts => opts.Ignore())
                .AfterMap((e, vm) =>
                {
                    // Details whose type is none of the four listed land in no set; each target
                    // set is created fresh before the mapper fills it.
                    var globalLimits = e.Details.Where(x => x.DetailType == FinLineDetailType.GlobalLimit).ToHashSet();
                    vm.GlobalLimits = new HashSet<TDetailVM>();
                    ViewModelHelper.Mapper.Map(globalLimits, vm.GlobalLimits);

                    var companyDetails = e.Details.Where(x => x.DetailType == FinLineDetailType.Company).ToHashSet();
                    vm.CompanyDetails = new HashSet<TDetailVM>();
                    ViewModelHelper.Mapper.Map(companyDetails, vm.CompanyDetails);

                    var counterpartyDetails = e.Details.Where(x => x.DetailType == FinLineDetailType.Counterparty).ToHashSet();
                    vm.CounterpartyDetails = new HashSet<TDetailVM>();
                    ViewModelHelper.Mapper.Map(counterpartyDetails, vm.CounterpartyDetails);

                    var trnTypeDetails = e.Details.Where(x => x.DetailType == FinLineDetailType.TrnType).ToHashSet();
                    vm.TrnTypeDetails = new HashSet<TDetailVM>();
                    ViewModelHelper.Mapper.Map(trnTypeDetails, vm.TrnTypeDetails);

                    // Conversion data is filled only when the entity's Id is non-zero.
                    if (e.Id != 0)
                    {
                        UpdateDetailsConversionData(vm.GlobalLimits, e.Currency);
                        UpdateDetailsConversionData(vm.CompanyDetails, e.Currency);
                        UpdateDetailsConversionData(vm.CounterpartyDetails, e.Currency);
                        UpdateDetailsConversionData(vm.TrnTypeDetails, e.Currency);
                        // The entity's fees are the source here and the view model's
                        // already-mapped fees are the target, matched by Id.
                        UpdateFlatFeesConversionData(e.Fees, vm);
                    }
                });

            // Only the All switch gives true; any other switch value gives false. Schedule,
            // Details and Fees are skipped so AfterMap can merge them into the tracked
            // collections.
            MapVMtoEntity
                .ForMember(dest => dest.AllTrnTypes, opts => opts.MapFrom(src => src.TrnTypesSwitch == AllOrMultipleSwitch.All))
                .ForMember(dest => dest.AllCompanies, opts => opts.MapFrom(src => src.CompaniesSwitch == AllOrMultipleSwitch.All))
                .ForMember(dest => dest.AllCounterparties, opts => opts.MapFrom(src => src.CounterpartiesSwitch == AllOrMultipleSwitch.All))
                .ForMember(dest => dest.AllAccounts, opts => opts.MapFrom(src => src.AccountsSwitch == AllOrMultipleSwitch.All))
                .ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.Details, opts => opts.Ignore())
                .ForMember(dest => dest.Fees, opts => opts.Ignore())
                .AfterMap((vm, trn) =>
                {
                    IMapper mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                    MapVmSchedule(mapper, vm.ScheduleModel, trn);
                    // Each call removes only details of its own type, so the four calls do not
                    // drop each other's results.
                    MapVMDetails(mapper, vm.GlobalLimits, trn, FinLineDetailType.GlobalLimit);
                    MapVMDetails(mapper, vm.CompanyDetails, trn, FinLineDetailType.Company);
                    MapVMDetails(mapper, vm.CounterpartyDetails, trn, FinLineDetailType.Counterparty);
                    MapVMDetails(mapper, vm.TrnTypeDetails, trn, FinLineDetailType.TrnType);
                    MapVMFees(mapper, vm.Fees, trn);
                });



            CreateMap<FinancialLineDetail, TDetailVM>()
                .ForMember(dest => dest.Owner, opt => opt.Ignore());


            // DetailType is left alone so existing details keep their type and new ones keep the
            // type MapVMDetails set on them.
            CreateMap<TDetailVM, FinancialLineDetail>()
                .ForMember(dest => dest.DetailType, opt => opt.Ignore())
                .ForMember(dest => dest.FinancialLine, opt => opt.Ignore())
                .ForMember(dest => dest.Transactions, opt => opt.Ignore())
                ;
        }

        /// <summary>
        /// Merges the posted schedule rows into the line's schedule. Example: posted Ids "5", ""
        /// and "abc" against stored rows 5 and 7 update row 5, add two new rows and remove row 7.
        /// </summary>
        private static void MapVmSchedule(IMapper mapper, TScheduleModel scheduleVm, TFinLine finLine)
        {
            IRepository<TSchedule, long> scheduleRepo = IocContainer.Get<IRepository<TSchedule, long>>();
            var toAdd = new List<TSchedule>();
            var toUpdate = new List<long>();
            foreach (FinLineScheduleItem item in scheduleVm.Data)
            {
                // A failed parse leaves id at 0, so an empty or non-numeric Id is treated as a new
                // row.
                long.TryParse(item.Id, out long id);
                var scheduleEntity = finLine.Schedule.FirstOrDefault(x => x.Id == id);
                if (id == 0 || scheduleEntity == null)
                {
                    scheduleEntity = scheduleRepo.CreateNewTemplate();
                    toAdd.Add(scheduleEntity);
                }
                else
                {
                    toUpdate.Add(scheduleEntity.Id);
                }
                mapper.Map(item, scheduleEntity);
                // Rows that arrive without a currency take the line's currency.
                if (scheduleEntity.Ccy == null)
                    scheduleEntity.Ccy = finLine.Currency;
            }
            // Removal runs before adding: new templates are not in toUpdate, so adding them first
            // would have them removed again. ToList copies the matches so the set is not changed
            // while it is enumerated.
            foreach (var item in finLine.Schedule.Where(x => !toUpdate.Contains(x.Id)).ToList())
                finLine.Schedule.Remove(item);

            foreach (var item in toAdd)
                finLine.Schedule.Add(item);
        }

        /// <summary>
        /// Merges one detail group into the line's shared Details set, touching only details of the
        /// given type.
        /// </summary>
        private static void MapVMDetails(IMapper mapper, HashSet<TDetailVM> detailsVm, TFinLine finLine, FinLineDetailType detailType)
        {
            IRepository<FinancialLineDetail, long> detailRepo = IocContainer.Get<IRepository<FinancialLineDetail, long>>();
            var toAdd = new List<FinancialLineDetail>();
            var toUpdate = new List<long>();

            foreach (var detailVm in detailsVm)
            {
                // Here the view model Id is numeric and is compared directly, unlike the string
                // Ids of schedule rows.
                FinancialLineDetail detail = finLine.Details.FirstOrDefault(x => x.Id == detailVm.Id);
                if (detailVm.Id == 0 || detail == null)
                {
                    detail = detailRepo.CreateNewTemplate();
                    detail.DetailType = detailType;
                    toAdd.Add(detail);
                }
                else
                {
                    toUpdate.Add(detail.Id);
                }
                mapper.Map(detailVm, detail);
            }
            // Same remove-then-add order as the schedule merge, limited to this detail type.
            foreach (var item in finLine.Details.Where(x => x.DetailType == detailType && !toUpdate.Contains(x.Id)).ToList())
                finLine.Details.Remove(item);
            foreach (var item in toAdd)
                finLine.Details.Add(item);

            // After the merge at least one GlobalLimit detail always exists. Example: an empty
            // GlobalLimits set for a line with Amount 1000 yields one detail in the line currency
            // with Amount and MainCcyAmount both 1000.
            if (detailType == FinLineDetailType.GlobalLimit)
            {
                if (!finLine.Details.Any(x => x.DetailType == FinLineDetailType.GlobalLimit))
                {
                    var detail = detailRepo.CreateNewTemplate();
                    detail.DetailType = FinLineDetailType.GlobalLimit;
                    detail.Currency = finLine.Currency;
                    detail.Amount = finLine.Amount;
                    detail.MainCcyAmount = finLine.Amount;
                    finLine.Details.Add(detail);
                }
            }
        }

        private static void MapVMFees(IMapper mapper, ISet<FinLineFee> feesVm, TFinLine finLine)
        {
            // The fee merge is handed to the MapCmpPseudoOwned mapper extension, with the entity's
            // fee set as the destination.
            mapper.MapCmpPseudoOwned<FinLineFee, long, BaseFinancialLine>(feesVm, finLine.Fees);
        }

        /// <summary>
        /// Despite its name, vm is the view model's fee owner; feesTrn are the entity's fees. Each
        /// entity fee that has a QP and a view model fee with the same Id gets its RateQuote set,
        /// even when no rate is looked up.
        /// </summary>
        private static void UpdateFlatFeesConversionData(ISet<FinLineFee> feesTrn, TFinLine vm)
        {
            foreach (FinLineFee from in feesTrn)
            {
                var to = vm.Fees.FirstOrDefault(x => x.Id == from.Id);
                if (to != null && from.QP != null)
                {
                    // A rate is looked up only when the entity fee has no stored direction and its
                    // currency differs from its account master's currency. The quote is Debit and
                    // dated at the fee's StartDate.
                    if (string.IsNullOrEmpty(from.RateDirection) && from.Ccy.Id != from.Account.Master.Currency.Id)
                    {
                        var quote = CurrencyRateQuoteHelper.GetQuote(from.Account.Master, from.Ccy.Id, from.Account.Master.Currency.Id, RateDirection.Debit, from.StartDate, from.QP);
                        var localisation = UserCultureLocalizationHelper.GetDateNumberCulture();
                        // With a null culture, format and provider are both null, and
                        // DateTime.ToString falls back to its general pattern and the current
                        // culture.
                        var format = localisation?.DateTimeFormat.ShortDatePattern;
                        to.RateDate = quote.CurrRateDate?.ToString(format, localisation);
                        CurrencyRate originalDirectRate = quote.OriginalDirectRate;
                        if (originalDirectRate != null)
                        {
                            to.RateDirection = $"{originalDirectRate.CurrFrom.Id}-{originalDirectRate.CurrTo.Id}";
                            // The rate side depends on how the stored rate pair lines up with the
                            // requested pair: Bid when the stored pair's source currency equals
                            // the quote's source and the direction is Debit, or when the
                            // direction is Credit and the sources differ; Ask otherwise.
                            decimal appliedRate = ((originalDirectRate.CurrFrom.Id == quote.CurrFromId && quote.Direction == RateDirection.Debit) ||
                                         (quote.Direction == RateDirection.Credit && originalDirectRate.CurrFrom.Id != quote.CurrFromId)) ? originalDirectRate.Bid : originalDirectRate.Ask;
                            // Example: when the stored pair's source currency is the quote's
                            // source, a Debit quote takes Bid and a Credit quote takes Ask.
                            to.SpotRate = UserCultureLocalizationHelper.GetDecimalString(appliedRate, 6);
                        }
                    }
                    //Fill rateQuote
                    to.RateQuote = new CurrencyRateQuote() { qpCode = from.QP.Code };
                }
            }
        }

        /// <summary>
        /// Unlike the fee path, the quote passes no account, is dated at the current UTC time, and
        /// no RateDate is written.
        /// </summary>
        private static void UpdateDetailsConversionData(ISet<TDetailVM> vmDetails, Currency finLineCcy)
        {
            // The flag is true when the business layer reports the line is not financing; that
            // case quotes Debit, the financing case quotes Credit.
            bool isFin = !IocContainer.Get<IFinLineBaseBL<TFinLine>>().IsFinancing();
            foreach (TDetailVM item in vmDetails)
            {
                // Only details with a QP, no stored direction and a currency other than the line's
                // get a rate; others keep what the mapper gave them.
                if (item.QP != null && string.IsNullOrEmpty(item.RateDirection) && item.Currency.Id != finLineCcy.Id)
                {
                    CurrencyRateQuote quote = CurrencyRateQuoteHelper.GetQuote(null, item.Currency.Id, finLineCcy.Id, isFin ? RateDirection.Debit : RateDirection.Credit, DateTimeHelper.UtcNow, item.QP);
                    CurrencyRate originalDirectRate = quote.OriginalDirectRate;
                    if (originalDirectRate != null)
                    {
                        // The direction is stored as the stored pair's currency Ids joined by a
                        // hyphen, whichever way round the quote was requested.
                        item.RateDirection = $"{originalDirectRate.CurrFrom.Id}-{originalDirectRate.CurrTo.Id}";
                        // The same Bid/Ask rule as for flat fees: Bid when the stored pair's
                        // source currency equals the quote's source and the direction is Debit,
                        // or when the direction is Credit and the sources differ; Ask otherwise.
                        decimal appliedRate = ((originalDirectRate.CurrFrom.Id == quote.CurrFromId && quote.Direction == RateDirection.Debit) ||
                                     (quote.Direction == RateDirection.Credit && originalDirectRate.CurrFrom.Id != quote.CurrFromId)) ? originalDirectRate.Bid : originalDirectRate.Ask;
                        // The rate goes into the view model as a string with six decimals,
                        // formatted through the user culture helper.
                        item.SpotRate = UserCultureLocalizationHelper.GetDecimalString(appliedRate, 6);
                    }
                }
            }
        }
    }
}
