/*
 * Adds balancing rules on top of the base participant rules. The credit account is required, the
 * credit identifier must belong to that account, and the not-empty rule on the identifier carries
 * the optional tags.
 */
using MiroLin.BL.Validation.Editability;
using MiroLin.Tools;
using NHibernate.Validator.Constraints;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using MiroLin.BL.XEye;
using BRADEREX.Cash.BL.Setup.Payment;
using NHibernate.Validator.Engine;
using MiroLin.BL.Validation;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferParticipantsValidator : PaymentTransferBaseParticipantsValidator<BalancingTransferParticipants,
            GeneralSetup.BL.AccountBaseCompany,
            BRADEREX.Cash.BL.Setup.Account2Cash,
            GeneralSetup.BL.BankAccountIdentifierC>
    {
        public BalancingTransferParticipantsValidator()
        {

            this.Define(e => e.AccToCr).NotNullable();

            this.ValidateInstance.By((balTrnfr, validationContext) =>
           {
               bool result = true;
               // The rule passes when either side is null, because NotNullable reports a missing
               // AccToCr. For example, AccToCr.Id 5 with CreID.Owner.Id 7 reports
               // ErrCreditAccountIdNotValid on CreID.
               if(balTrnfr.AccToCr != null && balTrnfr.CreID != null && balTrnfr.AccToCr.Id != balTrnfr.CreID.Owner.Id)
               {
                   validationContext.AddInvalid<BalancingTransferParticipants, GeneralSetup.BL.BankAccountIdentifierC>(
                   SR.ErrCreditAccountIdNotValid,
                   p => p.CreID);
                    result = false;
               }

               return result;
           });

            this.DefineComparison(e => e.CreID).NotNullableAndNotEmpty().WithTags(PaymentTransferbaseValidationHelper.OPTIONAL_TAGS);
        }
    }
}
