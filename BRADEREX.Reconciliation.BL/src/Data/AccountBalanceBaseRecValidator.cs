using System.Linq;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using TSR = MiroLin.Tech.BL.SR;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Balance records of an account: the account is required; a correction needs the setting that allows them and
    /// an initial balance on or before its date; without the setting that allows entries before the initial balance,
    /// the initial balance may not be dated after the account's first statement.
    /// </summary>
    public class AccountBalanceBaseRecValidator<TBal, TAccExtender, TAcc, TSt> : ValidationDefEx<TBal>
        where TBal : AccountBalanceBaseRec<TAccExtender>
        where TAccExtender : EntityExtender<TAcc, long>
        where TAcc : class, IEntity<long>
        where TSt : EntityVersioned<long>, IRcnStatement, IAccountStatement<TAccExtender, TAcc, long>
    {
        public AccountBalanceBaseRecValidator()
        {
            Define(x => x.Acc).NotNullable();

            ValidateInstance.ByForBusinessLogicOnly((bal, context) =>
            {
                if (bal.Acc == null)
                    return true;
                var accId = bal.Acc.Id;
                if (bal.BalTp == BalRecordType.Correction)
                {
                    if (!new RecAllowCorrectionBalanceRecordsSetting().Value)
                    {
                        context.AddInvalid<TBal, BalRecordType>(TSR.SettingBalEngAllowCorrectionBalanceRecordsDescription, x => x.BalTp);
                        return false;
                    }
                    var initial = IocContainer.Get<IRepository<TBal, long>>().Queryable
                        .Where(b => b.Acc.Id == accId && b.BalTp == BalRecordType.Initial).Select(b => (System.DateTime?)b.TrnDate).FirstOrDefault();
                    if (initial == null || initial > bal.TrnDate)
                    {
                        context.AddInvalid<TBal, System.DateTime>(TSR.ErrCorrectionRecordCannotExistsBeforeCalculated, x => x.TrnDate);
                        return false;
                    }
                }
                else if (!new RecAllowEntriesBeforeInitialBalanceSetting().Value
                         && IocContainer.Get<IRepository<TSt, long>>().Queryable.Any(s => s.Account.Id == accId && s.TrnDate < bal.TrnDate))
                {
                    context.AddInvalid<TBal, System.DateTime>(TSR.ErrInitalBalanceRecDateMustBeLessThenStatemen, x => x.TrnDate);
                    return false;
                }
                return true;
            });
        }
    }
}
