/*
 * Binds the generic transfer configuration base to the payment transfer entity, view model,
 * participants and properties types.
 */
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferConfiguration :
        PaymentTransferBaseConfiguration<PaymentTransfer, PaymentTransferVM, PaymentTransferParticipants,
            PaymentTransferProperties>
    {
    }
}
