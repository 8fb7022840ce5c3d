/*
 * Validates intercompany payment properties only through the inherited transaction properties
 * validator, adding no rules or members of its own.
 */
using MiroLin.BL.Validation.CustomValidation.Core;
using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentPropertiesValidator : TransactionPropertiesValidator<IntercoPaymentProperties>
    {
        public IntercoPaymentPropertiesValidator()
            : base(null)
        {
        }
    }
}
