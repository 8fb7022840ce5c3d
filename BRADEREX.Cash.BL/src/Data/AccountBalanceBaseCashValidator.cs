using MiroLin.BL;
using NHibernate.Validator.Cfg.Loquacious;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// Rules shared by the initial and correcting balances of cash accounts: an account and at least one of
    /// the two dates (the balance is placed at the earlier one).
    /// </summary>
    public abstract class AccountBalanceBaseCashValidator<TBal, TAcc, TSt> : ValidationDef<TBal>
        where TBal : AccountBalanceBaseCash<TAcc>
        where TAcc : IEntity<long>
        where TSt : class
    {
        protected AccountBalanceBaseCashValidator()
        {
            Define(e => e.Acc).NotNullable();
            ValidateInstance.By((bal, ctx) =>
            {
                if (bal.ValueDate != null || bal.TrnDate != null)
                    return true;
                ctx.AddInvalid<TBal, System.DateTime?>(MiroLin.BL.SR.ValidationErrPropRequired, e => e.ValueDate);
                return false;
            });
        }
    }
}
