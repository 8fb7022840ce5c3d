/*
 * Registers the batch view of payment transfers under applicability Id "2". The generic base
 * ViewPaymentTransferBaseForBatch receives the transfer, participants and properties types and
 * defines the view, and the constructor only forwards the path suffix to it.
 */
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.Web.Models.Payment
{
    [ViewApplicability(Id = "2")]
    public class ViewPaymentTransferForBatch : ViewPaymentTransferBaseForBatch<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        public ViewPaymentTransferForBatch(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }
}
