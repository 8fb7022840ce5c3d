/*
 * Wraps a movable leasing transaction entity as an editable view model. It inherits the entity's
 * own fields and adds screen state: a schedule model, a set of generated cash flows, flags about
 * actual flows and earlier versions, quotation places and account currencies. Initialize copies an
 * entity into the view model through the shared mapper. MapToModel copies the edited values back
 * onto Owner, so Owner must hold the target entity before it is called.
 */
using AutoMapper;
using Newtonsoft.Json;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.Web.Models.Schedule;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data;

namespace RALRENEX.Web.Models.Transactions
{
    [DisplayEntityName("MovableLeasing", typeof(BL.SR))]
    public class MovableLeasingVM : RALRENEX.BL.Data.Transactions.MovableLeasing, IViewModel<BL.Data.Transactions.MovableLeasing>, IBaseTransactionVM<MovableLeasingScheduleModel>, ICashFlowsGeneratorVM<MovableLeasingVM>
    {
        #region Extended properties 
        public MovableLeasingScheduleModel ScheduleModel { get; set; }
        public bool UseVMValidationOnModelBind { get; set; }
        public IEntity Owner { get; set; }
        /// <summary>
        /// Default and WithExtenders both start as true on every new instance, unlike the other
        /// flags, which start false.
        /// </summary>
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;
        /// <summary>
        /// Each cash flow is typed to this view model, which links it to the ICashFlowsGeneratorVM
        /// contract. It is null until something assigns it.
        /// </summary>
        public HashSet<TrnCashFlowVM<MovableLeasingVM>> TrnCashFlows { get; set; }

        /// <summary>
        /// Returns true as soon as any flow has Actual status, and false for an empty set.
        /// Enumerable.Any throws ArgumentNullException if TrnCashFlows has not been set.
        /// </summary>
        public bool HasActuals() => TrnCashFlows.Any(x => x.Status == CashFlowStatus.Actual);
        public bool InitialFlowIsActual { get; set; }
        public bool AmortizationFlowIsActual { get; set; }
        public Currency FirstRedemptionCcy { get; set; }

        public string SideBPartyType { get; set; }

        public bool ValidateCounterparty { get; set; }

        public string RegulatedDirection { get; set; }

        public bool HasNextVersion { get; set; }

        public bool GenerateFlows { get; set; }

        public decimal FinLineAmount { get; set; }

        public string FinLineCcy { get; set; }

        public Currency PrevVersionCcy { get; set; }

        public decimal PrevCcyAmount { get; set; }

        public decimal PrevCcyRegulatedAmount { get; set; }

        public bool PrevTrnIsPrepaid { get; set; }

        public Currency ChangeCcyRegulatedCcy { get; set; }

        /// <summary>
        /// Quotation places come in a grid of five flow kinds (rent, tax, fee, payment, repayment)
        /// by three parties (bank, intercompany company, intercompany counterparty), for fifteen
        /// properties in all.
        /// </summary>
        public QuotationPlace FlowsRentBankQP { get; set; }

        public QuotationPlace FlowsRentIntercoCmpQP { get; set; }

        public QuotationPlace FlowsRentIntercoCntrpQP { get; set; }

        public QuotationPlace FlowsTaxBankQP { get; set; }

        public QuotationPlace FlowsTaxIntercoCmpQP { get; set; }

        public QuotationPlace FlowsTaxIntercoCntrpQP { get; set; }

        public QuotationPlace FlowsFeeBankQP { get; set; }

        public QuotationPlace FlowsFeeIntercoCmpQP { get; set; }

        public QuotationPlace FlowsFeeIntercoCntrpQP { get; set; }

        public QuotationPlace FlowsPaymentBankQP { get; set; }

        public QuotationPlace FlowsPaymentIntercoCmpQP { get; set; }

        public QuotationPlace FlowsPaymentIntercoCntrpQP { get; set; }

        public QuotationPlace FlowsRepaymentBankQP { get; set; }

        public QuotationPlace FlowsRepaymentIntercoCmpQP { get; set; }

        public QuotationPlace FlowsRepaymentIntercoCntrpQP { get; set; }

        /// <summary>
        /// Account currencies follow the same party split for six flow kinds, adding penalty, for
        /// eighteen strings. Penalty has no quotation place above.
        /// </summary>
        public string RentBnkAccCcy { get; set; }
        public string PaymentBnkAccCcy { get; set; }
        public string RepaymentBnkAccCcy { get; set; }
        public string TaxBnkAccCcy { get; set; }
        public string FeeBnkAccCcy { get; set; }
        public string PenaltyBnkAccCcy { get; set; }
        public string RentIntCmpAccCcy { get; set; }
        public string PaymentIntCmpAccCcy { get; set; }
        public string RepaymentIntCmpAccCcy { get; set; }
        public string TaxIntCmpAccCcy { get; set; }
        public string FeeIntCmpAccCcy { get; set; }
        public string PenaltyIntCmpAccCcy { get; set; }
        public string RentIntCntrAccCcy { get; set; }
        public string PaymentIntCntrAccCcy { get; set; }
        public string RepaymentIntCntrAccCcy { get; set; }
        public string TaxIntCntrAccCcy { get; set; }
        public string FeeIntCntrAccCcy { get; set; }
        public string PenaltyIntCntrAccCcy { get; set; }

        #endregion

        #region IViewModel<BL.Data.Transactions.MovableLeasing> members

        /// <summary>
        /// The entity is cast with "as", so an entity of another type reaches the mapper as a null
        /// source.
        /// </summary>
        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map((entity as BL.Data.Transactions.MovableLeasing), this);
        }

        /// <summary>
        /// This is the reverse of Initialize. Owner is cast with "as", so an Owner that is unset or
        /// of another type gives the mapper a null destination.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, (Owner as BL.Data.Transactions.MovableLeasing));
        }

        #endregion
    }
}
