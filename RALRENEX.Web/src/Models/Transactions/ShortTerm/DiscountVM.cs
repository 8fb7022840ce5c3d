/*
 * Defines the discount view model, which inherits the Discount entity and adds form state: the
 * schedule, cash flows, actual-flow flags, previous-version currency data and account currency
 * codes for each flow. Initialize copies an entity into the view model, and MapToModel copies it
 * back into Owner through the shared mapper, so Owner must be set before MapToModel runs. The
 * extension methods build a schedule model sorted by date for four short-term entity types.
 * DiscountVMProfile adds the discount version to the entity-to-VM map, so ScheduleModel is filled
 * whenever that mapping runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    [DisplayEntityName("Discount", typeof(RALRENEX.BL.SR))]
    public class DiscountVM
        : Discount, IViewModel<Discount>, IShortTermTransactionVM<DiscountScheduleModel>, ITransactionWithAccounts, ICashFlowsGeneratorVM<DiscountVM>
    {
        public bool UseVMValidationOnModelBind { get; set; }
        /// <summary>
        /// MapToModel writes into this object cast with as to Discount, so an Owner of another type
        /// reaches the mapper as null.
        /// </summary>
        public IEntity Owner { get; set; }

        public DiscountScheduleModel ScheduleModel { get; set; }
        /// <summary>
        /// HasActuals enumerates this set, so it must be non-null before that call.
        /// </summary>
        public HashSet<TrnCashFlowVM<DiscountVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Returns true once any cash flow has Actual status, and false for an empty set.
        /// </summary>
        public bool HasActuals()
        {
            return TrnCashFlows.Any(x => x.Status == CashFlowStatus.Actual);
        }

        public bool InitialFlowIsActual { get; set; }
        public bool AmortizationFlowIsActual { get; set; }
        public DateTime AmortizationPaymentDate { get; set; }
        public string SideBPartyType { get; set; }
        public bool ValidateCounterparty { get; set; }
        public string RegulatedDirection { get; set; }
        public bool HasNextVersion { get; set; }

        /// <summary>
        /// Default and WithExtenders start as true, while the other bool flags start as false.
        /// </summary>
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;

        public bool GenerateFlows { get; set; }

        public decimal FinLineAmount { get; set; }

        public string FinLineCcy { get; set; }

        public decimal TotalRedemptionOP { get; set; }

        public Currency CarryForwardPaymentCcy { get; set; }
        public Currency PrevVersionCcy { get; set; }
        public decimal PrevCcyAmount { get; set; }
        public decimal PrevCcyRegulatedAmount { get; set; }
        public bool PrevTrnIsPrepaid { get; set; }
        public Currency ChangeCcyRegulatedCcy { get; set; }

        /// <summary>
        /// Currency codes for each flow kind's bank account. The same seven kinds repeat below for
        /// the IntCmp and IntCntr account groups.
        /// </summary>
        public string InitialBnkAccCcy { get; set; }
        public string InterestBnkAccCcy { get; set; }
        public string AmortizationBnkAccCcy { get; set; }
        public string TaxBnkAccCcy { get; set; }
        public string FeeBnkAccCcy { get; set; }
        public string RedemptionBnkAccCcy { get; set; }
        public string PenaltyBnkAccCcy { get; set; }

        public string InitialIntCmpAccCcy { get; set; }
        public string InterestIntCmpAccCcy { get; set; }
        public string AmortizationIntCmpAccCcy { get; set; }
        public string TaxIntCmpAccCcy { get; set; }
        public string FeeIntCmpAccCcy { get; set; }
        public string RedemptionIntCmpAccCcy { get; set; }
        public string PenaltyIntCmpAccCcy { get; set; }

        public string InitialIntCntrAccCcy { get; set; }
        public string InterestIntCntrAccCcy { get; set; }
        public string AmortizationIntCntrAccCcy { get; set; }
        public string TaxIntCntrAccCcy { get; set; }
        public string FeeIntCntrAccCcy { get; set; }
        public string RedemptionIntCntrAccCcy { get; set; }
        public string PenaltyIntCntrAccCcy { get; set; }

        /// <summary>
        /// The entity is cast with as, so a non-Discount entity gives the mapper a null source.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as Discount, this);
        }

        /// <summary>
        /// Reverses Initialize by copying this view model's values onto Owner.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as Discount);
        }
    }

    public class DiscountVMEditability : ShortTermVMEditability<Discount, DiscountVM, DiscountSchedule, DiscountScheduleModel, DiscountTax, DiscountFee, DiscountPenalty, DiscountFileStore>
    {
    }

    public class DiscountConfiguration : ShortTermConfigurationVM<Discount, DiscountVM, DiscountSchedule, DiscountScheduleModel, DiscountTax, DiscountFee, DiscountPenalty, DiscountFileStore>
    {
    }

    /// <summary>
    /// The four ToScheduleModel overloads run identical steps over different entity, schedule row
    /// and schedule model types.
    /// </summary>
    public static class TransactionWebExtensions
    {
        /// <summary>
        /// Builds the model from the Prepaid value and end date and adds mapped rows in date order.
        /// It makes the model read-only when a later version exists or participants change, then
        /// calls Init once the rows and Editable are final.
        /// </summary>
        public static DiscountScheduleModel ToScheduleModel(this Discount src)
        {
            // A null source throws before any container lookup.
            if (src == null) throw new ArgumentNullException(nameof(src));

            var result = new DiscountScheduleModel(src.Interests.MaturityDates.Prepaid, src.Properties.EndDate);

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            // Rows are sorted by TheorDate ascending. OrderBy is stable, so rows with equal dates
            // keep their stored order.
            foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
            {
                result.Data.Add(mapper.Map<DiscountSchedule, ShortTermScheduleItem>(item));
            }

            var repo = IocContainer.Get<IDITransactionBaseRepository<Discount>>();

            // Either condition alone locks the schedule. Editable is never set to true here, so an
            // editable result keeps whatever value the constructor gave it.
            if (repo.GetNextVersion(src) != null || BaseTransactionDIValidator.IsChangeParticipants(src)) // for renegotiation we need to show pretty list, too
            {
                result.Editable = false;
            }

            result.Init();

            return result;
        }

        /// <summary>
        /// Same steps as the Discount overload, applied to BondCredit and its schedule rows.
        /// </summary>
        public static BondCreditScheduleModel ToScheduleModel(this BondCredit src)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));

            var result = new BondCreditScheduleModel(src.Interests.MaturityDates.Prepaid, src.Properties.EndDate);

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
            {
                result.Data.Add(mapper.Map<BondCreditSchedule, ShortTermScheduleItem>(item));
            }

            var repo = IocContainer.Get<IDITransactionBaseRepository<BondCredit>>();

            if (repo.GetNextVersion(src) != null || BaseTransactionDIValidator.IsChangeParticipants(src)) // for renegotiation we need to show pretty list, too
            {
                result.Editable = false;
            }

            result.Init();

            return result;
        }

        /// <summary>
        /// Same steps as the Discount overload, applied to TermDeposit and its schedule rows.
        /// </summary>
        public static TermDepositScheduleModel ToScheduleModel(this TermDeposit src)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));

            var result = new TermDepositScheduleModel(src.Interests.MaturityDates.Prepaid, src.Properties.EndDate);

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
            {
                result.Data.Add(mapper.Map<TermDepositSchedule, ShortTermScheduleItem>(item));
            }

            var repo = IocContainer.Get<IDITransactionBaseRepository<TermDeposit>>();

            if (repo.GetNextVersion(src) != null || BaseTransactionDIValidator.IsChangeParticipants(src)) // for renegotiation we need to show pretty list, too
            {
                result.Editable = false;
            }

            result.Init();

            return result;
        }

        /// <summary>
        /// Same steps as the Discount overload, applied to StraightLoan and its schedule rows.
        /// </summary>
        public static StraightLoanScheduleModel ToScheduleModel(this StraightLoan src)
        {
            if (src == null) throw new ArgumentNullException(nameof(src));

            var result = new StraightLoanScheduleModel(src.Interests.MaturityDates.Prepaid, src.Properties.EndDate);

            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            foreach (var item in src.Schedule.OrderBy(x => x.TheorDate))
            {
                result.Data.Add(mapper.Map<StraightLoanSchedule, ShortTermScheduleItem>(item));
            }

            var repo = IocContainer.Get<IDITransactionBaseRepository<StraightLoan>>();

            if (repo.GetNextVersion(src) != null || BaseTransactionDIValidator.IsChangeParticipants(src)) // for renegotiation we need to show pretty list, too
            {
                result.Editable = false;
            }

            result.Init();

            return result;
        }
    }

    /// <summary>
    /// Extends the base profile's entity-to-VM map so that ScheduleModel comes from
    /// ToScheduleModel. That call resolves the mapper and repository from IocContainer on every
    /// mapping.
    /// </summary>
    public class DiscountVMProfile : ShortTermVMProfile<Discount, DiscountVM, DiscountTax, DiscountFee, DiscountPenalty, DiscountSchedule, DiscountScheduleModel, DiscountFileStore>
    {
        public DiscountVMProfile()
        {
            MapEntitytoVM
                .ForMember(dest => dest.ScheduleModel,
                 opts => opts.MapFrom(src => src.ToScheduleModel())
                )
             ;
        }
    }
}
