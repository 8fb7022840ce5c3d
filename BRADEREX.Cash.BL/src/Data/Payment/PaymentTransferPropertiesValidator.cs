/*
 * Validates payment transfer properties with only the rules of the base properties validator,
 * because the constructor adds none of its own.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Constraints;
using MiroLin.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferPropertiesValidator : BasePaymentTransferPropertiesValidator<PaymentTransferProperties>
    {
        public PaymentTransferPropertiesValidator() : base()
        {
        }

    }
}
