/*
 * Declares the core fields of a payment transfer: amount, currency, date, origin, countervalue
 * amount, reasons, economic type, country, reference, an instruction priority flag, fee allocation
 * and the fee account identifier.
 */
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using System;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IPaymentTransferPropertiesBase
    {
        decimal TrnAmount { get; set; }
        Currency TrnCcy { get; set; }
        DateTime TrnDate { get; set; }
        PaymentTransferCashFlowOrigin Origin { get; set; }
        decimal CntrvAmount { get; set; }
        String Reasons { get; set; }
        EconomicType EconomicType { get; set; }
        Country Country { get; set; }
        String Reference { get; set; }
        Boolean InstructionPriority { get; set; }
        AllocationOfFeesType AllocationOfFees { get; set; }
        BankAccountIdentifierC FeeAccID { get; set; }
    }
}
