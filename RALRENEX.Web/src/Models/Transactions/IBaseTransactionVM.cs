/*
 * Sets out the contracts that a transaction view model fulfils. The base contract carries party
 * and regulation fields, flow-generation flags, the financing line amount and currency, a
 * next-version flag and a HasActuals check. The generic contract adds a payment schedule model of
 * a chosen type. ITransactionWithAccounts stands apart and lists currency codes for Bnk, IntCmp
 * and IntCntr accounts, each for the same seven flow kinds.
 */
using MiroLin.Web.ViewModels;
using RALRENEX.Web.Models.Schedule;
using System.Web;

namespace RALRENEX.Web.Models.Transactions
{
    public interface IBaseTransactionVM : IViewModel
    {
        string SideBPartyType { get; set; }

        bool GenerateFlows { get; set; }
        bool InitialFlowIsActual { get; set; }
        bool AmortizationFlowIsActual { get; set; }

        string RegulatedDirection { get; set; }
        bool ValidateCounterparty { get; set; }
        decimal FinLineAmount { get; set; }
        string FinLineCcy { get; set; }

        bool HasNextVersion { get; set; }
        /// <summary>
        /// HasActuals is a method rather than a settable property, so MVC model binding never
        /// assigns it.
        /// </summary>
        bool HasActuals();
    }

    public interface IBaseTransactionVM<TScheduleModel> : IBaseTransactionVM
        where TScheduleModel : IBasePaymentScheduleModel
    {
        TScheduleModel ScheduleModel { get; set; }
    }

    public interface ITransactionWithAccounts
    {
        string InitialBnkAccCcy { get; set; }
        string InterestBnkAccCcy { get; set; }
        string AmortizationBnkAccCcy { get; set; }
        string TaxBnkAccCcy { get;  set; }
        string FeeBnkAccCcy { get; set; }
        string RedemptionBnkAccCcy { get;  set; }
        string PenaltyBnkAccCcy { get; set; }

        string InitialIntCmpAccCcy { get; set; }
        string InterestIntCmpAccCcy { get; set; }
        string AmortizationIntCmpAccCcy { get; set; }
        string TaxIntCmpAccCcy { get; set; }
        string FeeIntCmpAccCcy { get; set; }
        string RedemptionIntCmpAccCcy { get; set; }
        string PenaltyIntCmpAccCcy { get; set; }

        string InitialIntCntrAccCcy { get; set; }
        string InterestIntCntrAccCcy { get; set; }
        string AmortizationIntCntrAccCcy { get; set; }
        string TaxIntCntrAccCcy { get;  set; }
        string FeeIntCntrAccCcy { get; set; }
        string RedemptionIntCntrAccCcy { get;  set; }
        string PenaltyIntCntrAccCcy { get; set; }
    }
}
