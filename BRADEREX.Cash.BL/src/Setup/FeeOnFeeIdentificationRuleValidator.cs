/*
 * Validates a fee-on-fee identification rule. It requires both the fee and the fee-on-fee,
 * compares their Ids so a fee cannot be charged on itself, and requires a start date no later than
 * the end date, either of which may be null.
 */
using NHibernate.Validator.Engine;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Setup
{
    public class FeeOnFeeIdentificationRuleValidator : ValidationDefEx<FeeOnFeeIdentificationRule>
    {
        public FeeOnFeeIdentificationRuleValidator()
        {
            this.Define(e => e.Fee).NotNullable();

            this.Define(e => e.FeeOnFee).NotNullable();

            // The message is formatted with the invariant culture from localized names of both
            // fields.
            this.DefineRelation(e => e.Fee.Id, Relation.NotEqualTo, e => e.FeeOnFee.Id)
                .WithMessage(string.Format(Cult.Inv(), MiroLin.BL.SR.NotEqualMessage, SR.Fee, SR.FeeOnFee));

            this.DefineRelation(e => e.StartDate, Relation.NullableLessOrEqualToNullable, e => e.EndDate);
        }
    }
}
