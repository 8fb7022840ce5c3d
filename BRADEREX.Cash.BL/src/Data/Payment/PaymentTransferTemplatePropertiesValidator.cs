/*
 * Adds two property rules for PaymentTransferTemplateProperties: Reasons may hold at most 140
 * characters.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferTemplatePropertiesValidator : ValidationDefEx<PaymentTransferTemplateProperties>
    {
        public PaymentTransferTemplatePropertiesValidator()
        {
            Define(e => e.Reasons).MaxLength(140);

            // GreaterThan rejects zero itself, so both 0 and negative amounts fail.
            DefineComparison(x => x.TrnAmount).Compare(Relation.GreaterThan, decimal.Zero);
        }
    }
}
