using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <summary>
    /// Base repository for reconciliation-side balance records. It fixes the status and
    /// balance-type arguments to ReconciledEntityDefStatus and BalTypeRec, and uses the Rec
    /// settings for entries dated or created before the initial balance.
    /// </summary>
    public abstract class AccountBalanceBaseRecRepository<TBal, TAccExtender, TAcc, TOrigin, TBalWM, TBalImp, TSt, TStId>
        : AccountBalanceBaseRepository<TBal, TAccExtender, TAcc, TBalWM, TBalImp, TSt, TStId, TOrigin, ReconciledEntityDefStatus, BalTypeRec,
            RecEntriesWithLessThenInitialDatesUsedInBalCalculationSetting,
            RecEntriesCreatedBeforeInitialBalanceExcludedFrombalCalculationSetting>,
          IAccountBalanceBaseRepositoryRec<TBal, TAccExtender, TSt, TStId, BalTypeRec>
        where TBal : AccountBalanceBaseRec<TAccExtender>, new()
        where TAccExtender : EntityExtender<TAcc, long>
        where TAcc : class, IEntity<long>
        where TOrigin : IOrigin
        where TBalWM : BalanceWatermark<TAccExtender>, new()
        where TBalImp : BalanceImpactBase<TAccExtender, TOrigin, ReconciledEntityDefStatus, BalTypeRec>, new()
        where TSt : EntityVersioned<TStId>, IRcnStatement, IModificationTimeStampsAndUser, IAccountStatement<TAccExtender, TAcc, long>
        where TStId : IEquatable<TStId>
    {
        /// <summary>
        /// Runs once per closed generic type. It registers TrnDate so that, when a balance record's
        /// date changes, the impact is computed from the original date as well as the new one.
        /// </summary>
        static AccountBalanceBaseRecRepository()
        {
            _propsGetImpactFromOriginalBalanceRecord.Add(nameof(AccountBalanceBaseRec<TAccExtender>.TrnDate));
        }

        /// <summary>
        /// When isOriginal is true, the watermark takes the account and date from the values
        /// captured before the change. This lets the range that held the record before a move be
        /// recalculated.
        /// </summary>
        protected override void SetWaterMarkData(TBalWM wm, TBal balance, bool isOriginal, ValueTuple<string, object>[] originalProps)
        {
            if (wm == null)
                throw new ArgumentNullException(nameof(wm));
            if (balance == null)
                throw new ArgumentNullException(nameof(balance));

            if (isOriginal)
            {
                // First throws if the captured values lack an Acc or TrnDate entry. The cast
                // throws if the stored value has a different type.
                wm.Acc = (TAccExtender)originalProps.First(x => x.Item1 == nameof(wm.Acc)).Item2;
                wm.Date = (DateTime)originalProps.First(x => x.Item1 == nameof(balance.TrnDate)).Item2;
                return;
            }

            wm.Acc = balance.Acc;
            wm.Date = balance.TrnDate;
        }

        #region  Public methods

        /// <summary>
        /// Возвращает информацию о расчетном неподтвержденном остатке состояния по дате на подтвержденный остаток и
        /// возможности точного расчета. Если точное восстановление состояния по дате невозможно (отсутствуют операции до/после указанной в выписках)
        /// считает расчетный подтвержденный остаток на основе выбранного подтвержденного остатка до указанной даты
        /// (была ли подтверждена первая транзакция позже даты - не важно, в случае со стороннем банком в другом часовом поясе это допустимая ситуация).
        /// </summary>
        /// <param name="accId">Счет</param>
        /// <param name="basedOnReconciled">Учитывать ли при расчете остатка подтвержденные операции (выписки - от внешнего источника) </param>
        public abstract TheoreticalBalanceResult GetLastTheoreticalBalance(long accId, bool basedOnReconciled = false);

        /// <summary>
        /// Возвращает информацию о результатах расчета теоретического остатка по дате
        /// </summary>
        public abstract IReadOnlyCollection<TheoreticalBalanceResult> GetTheoreticalBalancesForDate(IEnumerable<long> accIds, DateTime date, bool basedOnReconciled = false,
            bool useCache = true);
        #endregion

        #region  Protected methods

        /// <summary>
        /// Представление статуса подтверждения (в виде PackRecResultExt) для записей, являющихся подтвержденными
        /// </summary>
        protected override ReconciledEntityDefStatus ReconciledStatus => ReconciledEntityDefStatus.Reconciled;

        /// <summary>
        /// Представление статуса подтверждения (в виде PackRecResultExt) для записей, не подтвержденных
        /// </summary>
        protected override ReconciledEntityDefStatus NotReconciledStatus => ReconciledEntityDefStatus.NotReconciled;

        /// <summary>
        /// Признак того, что в балансе учитывается Дата Валютирования
        /// </summary>
        public override bool IsValueDateBalanceSupported => false;

        /// <summary>
        /// Получить дату начального остатка
        /// </summary>
        /// <param name="accId">Фильтр по счету</param>
        /// <param name="byValueDate">Дата по которой определяется начальный остаток (учитывая запись(учет) записи или дату валютирования)</param>
        /// <returns>Дата начального остатка</returns>
        public override DateTime? GetInitialBalanceDate(long accId, bool byValueDate = false)
        {
            // SingleOrDefault throws if the query returns more than one initial balance for the
            // account. That means at most one per account is expected, and none gives null.
            return _getInitialBalRec.F(accId).SingleOrDefault()?.TrnDate;
        }

        /// <summary>
        /// Получить дату создания записи начального остатка
        /// </summary>
        /// <param name="accId">Фильтр по счету</param>
        /// <param name="byValueDate">Дата по которой определяется начальный остаток (учитывая запись(учет) записи или дату валютирования)</param>
        /// <returns>Дата создания записи начального остатка</returns>
        public override DateTime? GetInitialBalanceCreationDate(long accId, bool byValueDate = false)
        {
            // Follows the same rule as GetInitialBalanceDate: null when there is no initial
            // balance, and an exception when there is more than one.
            return (_getInitialBalRec.F(accId).SingleOrDefault())?.CreationDateTime;
        }

        /// <summary>
        /// Проверить создан ли начальный остаток
        /// </summary>
        /// <param name="accId">Фильтр по счету</param>
        /// <param name="byValueDate">Дата по которой определяется начальный остаток (учитывая запись(учет) записи или дату валютирования)</param>
        /// <returns></returns>
        public override bool IsInitialBalanceCreated(long? accId, bool? byValueDate = false)
        {
            // With no account given, this answers whether any balance record exists at all in the
            // repository, not only initial ones.
            return accId.HasValue
                ? GetInitialBalanceDate(accId.Value).HasValue
                : IocContainer.Get<IRepository<TBal, long>>().Queryable.Any();
        }

        /// <summary>
        /// Добавить условие выборки операций до даты начального остатка
        /// </summary>
        protected override IQueryable<TSt> AddFilterByDateLessThenIBDate(IQueryable<TSt> qr, TBal balance, ValueTuple<string, object>[] originalProps, BalFlagMode byDate)
        {
            if (balance == null)
                throw new ArgumentNullException(nameof(balance));

            // When original values are supplied, the cutoff uses the date before the change, so
            // statements selected under the old initial balance date are still found.
            var trnDate = originalProps == null
                ? balance.TrnDate
                : (DateTime)originalProps.First(x => x.Item1 == nameof(AccountBalanceBaseRec<TAccExtender>.TrnDate)).Item2;
            // The comparison is inclusive, so statements dated on the initial balance date itself
            // also fall before it.
            return
                qr.Where(x =>
                    x.TrnDate <=
                    trnDate); // Значение в операции до IB (в Origin тоже нет IB)
        }

        /// <summary>
        /// The mode is ignored, and both flags are always set together, because value-date balances
        /// are not supported here.
        /// </summary>
        protected override void SetBalFlag(TSt stmt, bool value, BalFlagMode mode)
        {
            if (stmt == null)
                throw new ArgumentNullException(nameof(stmt));

            stmt.UseInBalanceVal = value;
            stmt.UseInBalanceTrn = value;
        }
        #endregion
    }
}
