/*
 * Adds the cash-specific layer over the generic balance repository, for Account2Cash balances that
 * carry both a transaction date and a value date. It places balance watermarks at the earlier of
 * the two dates and finds an account's initial balance in either date dimension. It narrows
 * statement queries to those dated on or before an initial balance and sets the per-dimension
 * balance flags on statements. Date lookups by name in originalProps rely on the property names
 * registered in the static constructor; "Acc" is looked up there too.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.BalanceEngine;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
    public abstract class AccountBalanceBaseCashRepository<TBal, TBalWM, TBalImp, TSt, TStId, TOrigin, TStatusEnum, TBalType> :
                                                AccountBalanceBaseRepository<TBal, Account2Cash, AccountBaseCompany, TBalWM, TBalImp,
                                                                               TSt, TStId, TOrigin, TStatusEnum, TBalType,
                                                                               CashEntriesWithLessThenInitialDatesUsedInBalCalculationSetting, 
                                                                               CashEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>,
                                                IAccountBalanceBaseRepositoryCash<TBal, Account2Cash, TSt, TStId, TStatusEnum, TBalType>
        where TBal : AccountBalanceBaseCash<Account2Cash>, new()
        where TBalWM : BalanceWatermark<Account2Cash>, new()
        where TBalImp : BalanceImpactBase<Account2Cash, TOrigin, TStatusEnum, TBalType>, new()
        where TSt : EntityVersioned<TStId>, MiroLin.Tech.BL.RecEngine.IRcnStatement, MiroLin.Tech.BL.Envers.IModificationTimeStampsAndUser,
                    MiroLin.Tech.BL.RecEngine.IAccountStatement<Account2Cash, AccountBaseCompany, long>
        where TStId : IEquatable<TStId>
        where TOrigin : MiroLin.Tech.BL.RecEngine.IOrigin
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
        /// <summary>
        /// Adds ValueDate and TrnDate to the base's list of balance properties whose original
        /// values are collected, so that the lookups by those names below can find them; First
        /// throws InvalidOperationException when a name is absent.
        /// </summary>
        static AccountBalanceBaseCashRepository()
        {
            _propsGetImpactFromOriginalBalanceRecord.Add("ValueDate");
            _propsGetImpactFromOriginalBalanceRecord.Add("TrnDate");
        }

        protected override void SetWaterMarkData(TBalWM wm, TBal balance, bool isOriginal, (string, object)[] originalProps)
        {
            if (wm == null) throw new ArgumentNullException(nameof(wm));
            if (balance == null) throw new ArgumentNullException(nameof(balance));
            (DateTime? dt0, DateTime? dt1) dates;

            // With original values, the watermark follows the account and dates the balance had
            // before the change, not the current ones.
            if (isOriginal)
            {
                wm.Acc = (Account2Cash)originalProps.First(x => x.Item1 == "Acc").Item2;
                dates.dt0 = (DateTime?)originalProps.First(x => x.Item1 == "ValueDate").Item2;
                dates.dt1 = (DateTime?)originalProps.First(x => x.Item1 == "TrnDate").Item2;
            }
            else
            {
                wm.Acc = balance.Acc;
                dates.dt0 = balance.ValueDate;
                dates.dt1 = balance.TrnDate;
            }

            // The watermark takes the earlier non-null date: ValueDate 5 March and TrnDate 3 March
            // give 3 March, and only TrnDate set gives TrnDate; with both null the cast throws
            // InvalidOperationException.
            if (dates.dt0 is null)
                wm.Date = (DateTime)dates.dt1;
            else
            {
                if (dates.dt1 is null)
                    wm.Date = (DateTime)dates.dt0;
                else
                    wm.Date = (DateTime)dates.dt0 < (DateTime)dates.dt1 ? (DateTime)dates.dt0 : (DateTime)dates.dt1;
            }
        }

        public override bool IsValueDateBalanceSupported => true;

        /// <summary>
        /// Gives the initial balance's date in the requested dimension, or null when the account
        /// has no initial balance there.
        /// </summary>
        public override DateTime? GetInitialBalanceDate(long accId, bool byValueDate = false)
        {
            var initBal = GetInitialBalanceImpl(accId, byValueDate);
            
            return byValueDate ? initBal?.ValueDate : initBal?.TrnDate;
        }

        public override DateTime? GetInitialBalanceCreationDate(long accId, bool byValueDate = false)
        {
            return GetInitialBalanceImpl(accId, byValueDate)?.CreationDateTime;
        }
        
        /// <summary>
        /// Keeps the record that has a date in the requested dimension; SingleOrDefault returns
        /// null when none matches and throws when several do, so at most one initial balance per
        /// account and dimension is expected.
        /// </summary>
        private static TBal GetInitialBalanceImpl(long accId, bool byValueDate)
        {
            var initBal = _getInitialBalRec.F(accId);

            if (!byValueDate)
            {
                return initBal.SingleOrDefault(x => x.TrnDate != null);
            }
            return initBal.SingleOrDefault(x => x.ValueDate != null);
        }

        /// <summary>
        /// With accId 7 and byValueDate null, a value-date initial balance is checked first and a
        /// transaction-date one is the fallback, so either counts; with accId null, any TBal row
        /// having a date in the given dimension, or any row at all, makes the result true.
        /// </summary>
        public override bool IsInitialBalanceCreated(long? accId, bool? byValueDate = false)
        {
            IQueryable<TBal> query;

            if (accId != null)
            {
                if (byValueDate != null)
                    return GetInitialBalanceDate((long)accId, (bool)byValueDate) != null;
                if (GetInitialBalanceDate((long)accId, true) == null)
                    return GetInitialBalanceDate((long)accId, false) != null;
                return true;
            }
            query = IocContainer.Get<IRepository<TBal, long>>().Queryable;

            if (byValueDate != null)
            {
                if (!(bool)byValueDate)
                {
                    query = query.Where(x => x.TrnDate != default(DateTime?));
                }
                else
                    query = query.Where(x => x.ValueDate != default(DateTime?));
            }
            return query.Any();
        }

        /// <summary>
        /// Statements dated on or before the initial balance's date in the given dimension (Both: in either one). With
        /// original values the dates before the change are used.
        /// </summary>
        protected override IQueryable<TSt> AddFilterByDateLessThenIBDate(IQueryable<TSt> qr, TBal balance, (string, object)[] originalProps, BalFlagMode byDate)
        {
            if (balance == null) throw new ArgumentNullException(nameof(balance));
            // Original values, when given, make the cutoff the initial balance's dates before the
            // change.
            var trnDate = originalProps == null ? balance.TrnDate : (DateTime?)originalProps.First(x => x.Item1 == "TrnDate").Item2;
            var valueDate = originalProps == null ? balance.ValueDate : (DateTime?)originalProps.First(x => x.Item1 == "ValueDate").Item2;
            switch (byDate)
            {
                case BalFlagMode.TrnDate:
                    return qr.Where(x => x.TrnDate <= trnDate);
                case BalFlagMode.ValueDate:
                    return qr.Where(x => x.ValueDate <= valueDate);
                default:
                    // Both keeps a statement dated on or before either cutoff, so one with a later
                    // TrnDate but an earlier ValueDate still matches.
                    return qr.Where(x => x.TrnDate <= trnDate || x.ValueDate <= valueDate);
            }
        }

        /// <summary>Sets the flag of the given dimension (Both: the two flags).</summary>
        protected override void SetBalFlag(TSt stmt, bool value, BalFlagMode mode)
        {
            if (stmt == null) throw new ArgumentNullException(nameof(stmt));
            // Both fails both comparisons' exclusions, so it sets the two flags.
            if (mode != BalFlagMode.ValueDate)
                stmt.UseInBalanceTrn = value;
            if (mode != BalFlagMode.TrnDate)
                stmt.UseInBalanceVal = value;
        }
    }
}
