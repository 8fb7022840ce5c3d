/*
 * Validates payment transfer participants. AccToDb is required, an instance rule checks the debit
 * and credit identifiers against their accounts, and a comparison rule requires DebID to be
 * neither null nor empty. Each failed check in the instance rule adds its own message and the rule
 * goes on, so one call can report several errors.
 */
using BRADEREX.GeneralSetup.BL;
using NHibernate.Validator.Engine;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferBaseParticipantsValidator<TParticipants, TAcc, TCreditAcc, TCreditAccIdentifier>
        : Transaction.TransactionParticipantsValidator<TParticipants>
        where TParticipants : PaymentTransferBaseParticipants, IParticapants<TAcc, TCreditAcc, TCreditAccIdentifier>, new()
        where TAcc : AccountBase
        where TCreditAcc : MiroLin.BL.EntityExtender<TAcc, long>
        where TCreditAccIdentifier : IBankAccountIdentifier
    {
        public PaymentTransferBaseParticipantsValidator()
        {
            Define(p => p.AccToDb).NotNullable();
            ValidateInstance.By((balTrnfr, validationContext) =>
            {
                var result = true;
                // Null identifiers pass here; only an identifier whose Main is false fails, and
                // the same holds for CreID below.
                if (balTrnfr.DebID?.Main == false)
                {
                    validationContext.AddInvalid(SR.ValidationErrDebitAccountIDMain);
                    result = false;
                }
                var creID = balTrnfr.CreID;
                if (creID?.Main == false)
                {
                    validationContext.AddInvalid(SR.ValidationErrCreditAccountIDMain);
                    result = false;
                }
                // The debit identifier must belong to the debited account, compared by Id. The
                // message is attached to DebID so it points at that field.
                if (balTrnfr.AccToDb != null && balTrnfr.DebID != null && balTrnfr.AccToDb.Id != balTrnfr.DebID.Owner.Id)
                {
                    validationContext.AddInvalid<TParticipants, object>(SR.ErrDebitAccountIdNotValid, p => p.DebID);
                    result = false;
                }

                // Debiting and crediting the same account is rejected, matched by Id; when AccToCr
                // is null the check is skipped.
                if (balTrnfr.AccToCr != null && balTrnfr.AccToCr?.Id == balTrnfr.AccToDb?.Id)
                {
                    validationContext.AddInvalid(SR.ValidationErrDebitAndCreaditAccountShouldNotBeEqual);
                    result = false;
                }
                return result;
            });
            // This comparison rule is grouped under OPTIONAL_TAGS instead of being left untagged
            // like the rules above.
            DefineComparison(p => p.DebID)
                            .NotNullableAndNotEmpty()
                            .WithTags(PaymentTransferbaseValidationHelper.OPTIONAL_TAGS);
        }
    }
}
