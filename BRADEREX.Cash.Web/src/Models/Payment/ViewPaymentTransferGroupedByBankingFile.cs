/*
 * Registers the banking-file grouped view of payment transfers under applicability Id "4". The
 * constructor passes the path suffix to the generic base, which receives the transfer types.
 */
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Cash.Web.Models.Payment
{
    [ViewApplicability(Id = "4")]
    public class ViewPaymentTransferGroupedByBankingFile : ViewPaymentTransferBaseGroupedByBankingFile<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        public ViewPaymentTransferGroupedByBankingFile(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }
}
