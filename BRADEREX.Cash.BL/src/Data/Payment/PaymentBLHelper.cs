/*
 * Looks up the preferred main bank account identifier of a real account. It loads the main
 * identifiers owned by the account, keeps those of type Iban, Local or FreeForm that have a value,
 * and returns the best-ranked one or null.
 */
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using static MiroLin.BL.NhibQueryableExt;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public static class PaymentBLHelper
    {
        public static TAccIdentifier? GetAccountIdentifier<TAccIdentifier, TAccount>(long? accountId)
            where TAccIdentifier : BankAccountIdentifierBase<TAccIdentifier, TAccount>
            where TAccount : AccountBase, IRealAccount
        {
            // A missing account id yields null without querying the repository.
            if (!accountId.HasValue)
            {
                return null;
            }

            // main identifiers only, ordered by type (IBAN->NOIBAN->OTHER)
            var accList = IocContainer.Get<IRepository<TAccIdentifier, long>>().Queryable
                .Where(idn => idn.Owner.Id == accountId && idn.Main).NCacheable().ToList();
            if (accList.Count == 0)
            {
                return null;
            }

            // Ranks Iban as 0, Local as 1 and FreeForm as 2, and OrderBy is stable, so ties keep
            // list order. Example: an account with FreeForm and Local main identifiers returns the
            // Local one, and one whose identifiers all lack values returns null.
            return accList
                .Where(idn => idn.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban && idn.Value != null ||
                    idn.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local && idn.Value != null ||
                    idn.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.FreeForm && idn.Value != null)
                .OrderBy(i => i.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Iban ? 0 :
                    i.IdentifierType == MiroLin.BL.Validation.CustomValidation.IBAN.AccountIDType.Local ? 1 : 2)
                .FirstOrDefault();
        }
    }
}
