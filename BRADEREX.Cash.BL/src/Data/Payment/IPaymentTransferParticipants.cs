/*
 * Declares the BenPrty counterparty and the InPrty company of a payment transfer.
 */
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IPaymentTransferParticipants
    {
        CounterParty BenPrty { get; set; }
        Company InPrty { get; set; }
    }
}
