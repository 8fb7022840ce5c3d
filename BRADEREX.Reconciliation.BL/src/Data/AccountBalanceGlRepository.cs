using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
    /// <sumary>
    /// Репозиторий балансов ГК.
    /// </sumary>
    public class AccountBalanceGlRepository
        : AccountBalanceBaseRecRepository<AccountBalanceGl, GlAccount2Rec, GlAccount, GlStatementBalanceImpactOrigin, BalanceWatermarkGl,
                GlBalanceImpact, GlStatement, long>,
            IAccountBalanceGlRepository
    {
        /// <summary>
        /// Неприемлимый оттеоретический остаток результат расчета
        /// </summary>
        private static readonly TheoreticalBalanceResult _tbbNotAcceptable = new TheoreticalBalanceResult {
            Acceptable = false
        };

        /// <summary>
        /// GL statement impacts are recomputed from the original Account and TrnDate, so moving a
        /// statement to another account or date updates both ranges.
        /// </summary>
        static AccountBalanceGlRepository()
        {
            _propsGetImpactFromOriginalStatement = new[] { nameof(GlStatement.Account), nameof(GlStatement.TrnDate) };
        }

        /// <summary>
        /// Same rule as the balance overload, applied to statements. The original Account and
        /// TrnDate come from the captured values.
        /// </summary>
        protected override void SetWaterMarkData(BalanceWatermarkGl wm, GlStatement stmt, bool isOriginal, ValueTuple<string, object>[] originalProps)
        {
            if (wm == null)
                throw new ArgumentNullException(nameof(wm));
            if (stmt == null)
                throw new ArgumentNullException(nameof(stmt));

            if (isOriginal)
            {
                wm.Acc = (GlAccount2Rec)originalProps.First(x => x.Item1 == nameof(stmt.Account)).Item2;
                wm.Date = (DateTime)originalProps.First(x => x.Item1 == nameof(stmt.TrnDate)).Item2;
                return;
            }

            wm.Acc = stmt.Account;
            wm.Date = stmt.TrnDate;
        }

        /// <summary>
        /// Возвращает информацию о расчетном неподтвержденном остатке состояния по дате на подтвержденный остаток и
        /// возможности точного расчета. Если точное восстановление состояния по дате невозможно (отсутствуют операции до/после указанной в выписках)
        /// считает расчетный подтвержденный остаток на основе выбранного подтвержденного остатка до указанной даты
        /// (была ли подтверждена первая транзакция позже даты - не важно, в случае со стороннем банком в другом часовом поясе это допустимая ситуация).
        /// </summary>
        /// <param name="accId">Счет</param>
        /// <returns></returns>
        public override TheoreticalBalanceResult GetLastTheoreticalBalance(long accId, bool basedOnReconciled = false)
        {
            // Get returns the GL account configuration. When it has no linked bank account, the
            // result is marked not acceptable instead of computing a balance.
            var cfg = IocContainer.Get<IRepository<GlAccount2Rec, long>>().Get(accId);
            // Delegates to the bank account balance repository using the linked account's id, not
            // the GL config id.
            return cfg.Account == null
                ? _tbbNotAcceptable
                : IocContainer.Get<IAccountBalanceRepository>().GetLastTheoreticalBalance(cfg.Account.Id, basedOnReconciled);
        }

        /// <summary>
        /// Возвращает информацию о результатах расчета теоретического остатка по дате
        /// </summary>
        /// <param name="accIds"></param>
        /// <returns></returns>
        public override IReadOnlyCollection<TheoreticalBalanceResult> GetTheoreticalBalancesForDate(IEnumerable<long> accIds, DateTime date, bool basedOnReconciled = false,
            bool useCache = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Определить тип актуального остатка
        /// </summary>
        protected override BalTypeRec GetTypeForBalance(bool byTransDate) => BalTypeRec.BookTp;

        #region Аналитика

        protected override string GetStatusSourceFromStatementSQLExpr()
        {
            // The subquery picks the highest E2 id among matches whose ResTp is 0 or 1. This keeps
            // one row per GL statement, so balance rows are not duplicated.
            return @"LEFT JOIN RC_STMBNK2GL_E2 E
ON STMBNK2GL_E2_ID = (SELECT MAX(EE.STMBNK2GL_E2_ID) -- join only 1 rec result. Ignore all propositions
                      FROM RC_STMBNK2GL_E2 EE LEFT JOIN RC_STMBNK2GL BG1 ON EE.STMBNK2GL_ID = BG1.STMBNK2GL_ID
                      WHERE EE.STMGL_ID = B.STMGL_ID AND BG1.ResTp IN (0, 1))
LEFT JOIN RC_STMBNK2GL BG
ON E.STMBNK2GL_ID = BG.STMBNK2GL_ID";
        }

        protected override string GetStatementForInitialCorrectionTypeSLExpr(BalTypeRec balTp)
        {
            // The correction statement type is looked up by code at query time. That code row must
            // exist in GS_GLSTTP.
            return @"(SELECT GLSTTP_ID FROM GS_GLSTTP WHERE CODE = 'SYSTECH')";
        }

        protected override void GetMetadataByBalType(BalTypeRec balTp, out string dateDimCol,
            out string typeDimCol, out bool isTypeDimNullable, out string dateDimNullCol, out string balanceFlagCol)
        {
            // There is no nullable date column and the type dimension is never null, because GL
            // balances track only the transaction date.
            dateDimNullCol = null;
            isTypeDimNullable = false;
            dateDimCol = nameof(GlStatement.TrnDate).ToUpperInvariant();
            typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(GlType)).PKName;
            // Only UseInBalanceVal is read, which works because SetBalFlag always writes both
            // flags equal.
            balanceFlagCol = nameof(GlStatement.UseInBalanceVal).ToUpperInvariant();
        }

        #endregion
    }
}
