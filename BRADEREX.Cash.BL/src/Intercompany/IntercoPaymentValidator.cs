/*
 * Adds one rule to the cash-flow generator validation: the payment's transaction currency must be
 * the currency of either the from or the to account's master.
 */
using System.Collections.Generic;
using NHibernate.Validator.Engine;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentValidator : CashFlowsGeneratorValidator<IntercoPayment>
    {
        public IntercoPaymentValidator()
        {
            ValidateInstance.By((pmnt, ctx) =>
            {
                // A set of the two currency Ids. When both accounts share a currency it holds one
                // Id, so X and X give {X}, and a TrnCcy of X passes.
                var currIdsValid = new HashSet<string>() { pmnt.Participants.AcFrom.Master.Currency.Id, pmnt.Participants.AcTo.Master.Currency.Id };

                if (currIdsValid.Contains(pmnt.Properties.TrnCcy.Id))
                    return true;

                ctx.AddInvalid<IntercoPayment, GeneralSetup.BL.Currency>(SR.ErrTrnCurrIsNotValid, e => e.Properties.TrnCcy);
                return false;
            });
        }
    }
}
