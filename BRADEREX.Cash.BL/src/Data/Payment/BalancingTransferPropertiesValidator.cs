/*
 * Applies the base payment transfer property rules to balancing transfer properties and adds none
 * of its own.
 */
using MiroLin.BL.Validation;
using NHibernate.Validator.Engine;
using NHibernate.Validator.Constraints;


namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferPropertiesValidator : BasePaymentTransferPropertiesValidator<BalancingTransferProperties>
    {
    }
}
