/*
 * Computes reconciliation balances for bank accounts by combining bank statement balances with the
 * summed balances of the GL accounts linked to each bank account. GetTheoreticalBalancesForDate
 * collects bank balances, GL balances totalized per bank account through the RC_RC2GLA link table,
 * and non-reconciled statement sums for both sides. CalculateTheoreticalBal then adds each side's
 * unreconciled counterpart amount to the other side's current balance. The remaining overrides
 * give the base balance engine its watermark data, balance type, SQL fragments and column metadata
 * for bank statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.BL.DB;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
    public class AccountBalanceRepository : AccountBalanceBaseRecRepository<AccountBalance, Account2Rec, Account, BnkStatementBalanceImpactOrigin, BalanceWatermarkBnkR, BnkBalanceImpact, BnkStatement, long>, IAccountBalanceRepository
    {
        /// <summary>
        /// These two names are the keys SetWaterMarkData reads from originalProps when isOriginal
        /// is true.
        /// </summary>
        static AccountBalanceRepository()
        {
            _propsGetImpactFromOriginalStatement = new[]{"Account", "TrnDate"};
        }

        /// <summary>
        /// When isOriginal is true, First throws InvalidOperationException if a key is absent, and
        /// the casts throw if a value has another type.
        /// </summary>
        protected override void SetWaterMarkData(BalanceWatermarkBnkR wm, BnkStatement stmt, bool isOriginal, params (string, object)[] originalProps)
        {
            if (wm == null)
                throw new ArgumentNullException(nameof(wm));
            if (stmt == null)
                throw new ArgumentNullException(nameof(stmt));

            if (isOriginal)
            {
                wm.Acc = (Account2Rec)originalProps.First(x => x.Item1 == "Account").Item2;
                wm.Date = (DateTime)originalProps.First(x => x.Item1 == "TrnDate").Item2;
            }
            else
            {
                wm.Acc = stmt.Account;
                wm.Date = stmt.TrnDate;
            }
        }

        /// <summary>
        /// DateTime.MaxValue takes every statement into account, and Single holds because one id
        /// yields exactly one result.
        /// </summary>
        public override TheoreticalBalanceResult GetLastTheoreticalBalance(long accId, bool basedOnReconciled = false)
        {
            return GetTheoreticalBalancesForDate(new List<long>(1) { accId }, DateTime.MaxValue, basedOnReconciled).Single();
        }

        public override IReadOnlyCollection<TheoreticalBalanceResult> GetTheoreticalBalancesForDate(IEnumerable<long> accIds, DateTime date, bool basedOnReconciled = false, bool useCache = true)
        {
            // Materialized once because the ids are enumerated by several calls below.
            var accIdsArr = accIds.ToArray();
            var bnkBals = GetBalancesByDate(accIdsArr, date, true, useCache);
            var glTotlBals = GetGLsTotalizedBalanceByBnkAccForDate(accIdsArr, date, useCache);
            var glsAccsMap = GetGlAccToBnkAccMap(accIdsArr);

            // The reversed map is indexed by bank account id, and its values are tested with
            // Contains against GL ids.
            var accsGlMap = glsAccsMap.ReverseWithSameKeys();
            var bnkNonRec = IocContainer.Get<IStatementRepository<BnkStatement,long>>().GetNonRecStatementsSumByAcc(accIdsArr, date);
            var glNonRec = IocContainer.Get<IStatementRepository<GlStatement,long>>().GetNonRecStatementsSumByAcc(glsAccsMap.Keys.ToArray(), date);
            // Non-reconciled GL debit and credit are summed per bank account over all its linked
            // GLs. Accounts with no GL get a zero pair, so the later dictionary lookup always
            // finds an entry.
            var glsStmtsByAcc = new Dictionary<long, DebitCreditAmountPair>();
            foreach (var accId in accIdsArr)
            {
                var nonRec = new DebitCreditAmountPair(decimal.Zero, decimal.Zero);
                if (accsGlMap.ContainsKey(accId))
                {
                    var thisAccGls = accsGlMap[accId];
                    foreach (var dcPair in glNonRec.Where(t => thisAccGls.Contains(t.Key)))
                    {
                        nonRec.Debit += dcPair.Value.Debit;
                        nonRec.Credit += dcPair.Value.Credit;
                    }
                }
                glsStmtsByAcc.Add(accId, nonRec);
            }
            // This per-account flag chooses whether counterpart amounts are added or subtracted.
            var isOppositeDirection = RcnInfoHelper.IsOppositeDirectionByAccounts(accIdsArr);
            var result = new List<TheoreticalBalanceResult>();
            foreach (var accId in accIdsArr)
            {
                // First throws if a balance result is missing, and the bnkNonRec indexer throws
                // KeyNotFoundException when the statement repository returned no entry for the
                // account.
                var bankBal = bnkBals.First(t => t.AccId == accId);
                var glBal = glTotlBals.First(t => t.AccId == accId);
                var nonRecBnk = bnkNonRec[accId];
                var nonRecGl = glsStmtsByAcc[accId];
                result.Add(CalculateTheoreticalBal(accId, basedOnReconciled, isOppositeDirection[accId], bankBal, glBal, nonRecBnk.Total, nonRecGl.Total));
            }
            return result;
        }
        /// <summary>
        /// Without basedOnReconciled, each side gets the other side's non-reconciled total. For
        /// example, bank current 1000 plus GL non-rec 200 gives 1200, and GL current 900 plus bank
        /// non-rec 300 gives 1200. An opposite direction subtracts instead. With basedOnReconciled,
        /// the reconciled balances are used unchanged. Inited needs both sides inited, and
        /// Acceptable is always true.
        /// </summary>
        protected static TheoreticalBalanceResult CalculateTheoreticalBal(long accId, bool basedOnReconciled, bool isOppositeDirection, BalanceResult bankBal, BalanceResult glBal, decimal nonRecBnk, decimal nonRecGl)
        {
            if (bankBal == null)
                throw new ArgumentNullException(nameof(bankBal));
            if (glBal == null)
                throw new ArgumentNullException(nameof(glBal));

            var dir = isOppositeDirection ? -1 : 1;
            var bankBalAmount = basedOnReconciled ? bankBal.ReconciledBalance : bankBal.CurrentBalance + (dir) * nonRecGl;
            var glBalAmount = basedOnReconciled ? glBal.ReconciledBalance : glBal.CurrentBalance + (dir) * nonRecBnk;

            return new TheoreticalBalanceResult
            {
                AccId = accId,
                BankBalance = bankBalAmount,
                GLBalance = glBalAmount,
                Inited = bankBal.Inited && glBal.Inited,
                Acceptable = true
            };
        }
        /// <summary>
        /// Single holds because one bank account id yields one result.
        /// </summary>
        protected BalanceResult GetLastGLsTotalizedBalance(long accId)
        {
            return GetGLsTotalizedBalanceByBnkAccForDate(new List<long>(1) { accId }, DateTime.MaxValue).Single();
        }
        /// <summary>
        /// The GL ids are sorted into a quoted comma-separated list, so GLs 7 and 3 give "'3','7'".
        /// Every requested bank account gets a result, with Inited true and zero amounts when it
        /// has no GLs.
        /// </summary>
        public IList<BalanceResult> GetGLsTotalizedBalanceByBnkAccForDate(IEnumerable<long> accIds, DateTime date, bool useCache= true)
        {
            var accIdsArr = accIds.ToArray();
            var acc2glRepo = IocContainer.Get<IAccountBalanceGlRepository>();
            var glToAccMap = GetGlAccToBnkAccMap(accIdsArr);
            var glIds = glToAccMap.Select(t => t.Key).OrderBy(x => x).Aggregate(string.Empty, (current, id) => current + "'" + id.ToStringInvariant() + "',").TrimEndChar(',');
            var glBalRes = ((IAccountBalanceBaseRepository<AccountBalanceGl, GlAccount2Rec, GlStatement, long, ReconciledEntityDefStatus, BalTypeRec>)acc2glRepo).GetBalancesByDate(glIds, date, true, useCache);

            // The map indexer throws if a GL balance comes back for an id that is not in the map.
            var glBalGrps = glBalRes.GroupBy(t => glToAccMap[t.AccId]).ToList();
            // Group count is only a capacity hint; the list ends with one entry per requested
            // account.
            var res = new List<BalanceResult>(glBalGrps.Count);
            foreach (var accId in accIdsArr)
            {
                var thisAccGls = glBalGrps.Find(t => t.Key == accId);
                var thisAccBalRes = new BalanceResult
                {
                    Inited = true,
                    AccId = accId
                };
                if (thisAccGls != null)
                {
                    foreach (var acc2GlBal in thisAccGls)
                    {
                        // Inited stays true only while every linked GL balance is inited.
                        thisAccBalRes.Inited = thisAccBalRes.Inited && acc2GlBal.Inited;
                        thisAccBalRes.CurrentBalance += acc2GlBal.CurrentBalance;
                        thisAccBalRes.NonReconciledBalance += acc2GlBal.NonReconciledBalance;
                        thisAccBalRes.ReconciledBalance += acc2GlBal.ReconciledBalance;
                    }
                }
                res.Add(thisAccBalRes);
            }
            return res;
        }

        /// <summary>
        /// Keys are GL link ids and values are bank account ids. Dictionary.Add throws on a
        /// repeated GL id, so each GL may map to only one bank account here.
        /// </summary>
        protected static IReadOnlyDictionary<long, long> GetGlAccToBnkAccMap(IEnumerable<long> accIds)
        {
            var result = new Dictionary<long, long>();
            var accIdsComaSepS =
                accIds.Aggregate(string.Empty, (current, id) => current + "'" + id.ToStringInvariant() + "',").TrimEndChar(',');

            var sql = $"(SELECT RC2GLA_ID, RC2ACC_ID FROM RC_RC2GLA WHERE RC2ACC_ID IN ({accIdsComaSepS}))";
            using (var cmd = IocContainer.Get<ISessionHelper>().CreateCommand(sql).CreateDbCommand())
            {
                using (IDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        result.Add(dr.GetInt64(0), dr.GetInt64(1));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Always the book balance type, whatever byTransDate is.
        /// </summary>
        protected override BalTypeRec GetTypeForBalance(bool byTransDate)
        {
            return BalTypeRec.BookTp;
        }
        /// <summary>
        /// Each bank statement B joins at most one match row, the highest STMBNK2GL_E1_ID whose
        /// match has ResTp 0 or 1. This keeps statements with several match rows from being counted
        /// more than once.
        /// </summary>
        protected override string GetStatusSourceFromStatementSQLExpr()
        {
            return
@"LEFT JOIN RC_STMBNK2GL_E1 E
ON E.STMBNK2GL_E1_ID = (SELECT MAX(EE.STMBNK2GL_E1_ID) -- join only 1 rec result. Ignore all propositions
                        FROM RC_STMBNK2GL_E1 EE LEFT JOIN RC_STMBNK2GL BG1 ON EE.STMBNK2GL_ID = BG1.STMBNK2GL_ID
                        WHERE EE.STMBNK_ID = B.STMBNK_ID AND BG1.ResTp IN (0, 1))
LEFT JOIN RC_STMBNK2GL BG
ON E.STMBNK2GL_ID = BG.STMBNK2GL_ID";
        }
        /// <summary>
        /// Selects the statement type with code SYSTECH, whatever balTp is.
        /// </summary>
        protected override string GetStatementForInitialCorrectionTypeSLExpr(BalTypeRec balTp)
        {
            return "(SELECT BNKSTTP_ID FROM GS_BNKSTTP WHERE CODE = 'SYSTECH')";
        }
        /// <summary>
        /// balTp is ignored. The date dimension is TRNDATE, the non-nullable type dimension is the
        /// primary-key column of BnkStatementType, and USEINBALANCEVAL is the balance flag column.
        /// </summary>
        protected override void GetMetadataByBalType(BalTypeRec balTp, out string dateDimCol, out string typeDimCol, out bool isTypeDimNullable, out string dateDimNullCol, out string balanceFlagCol)
        {
            dateDimNullCol = null;
            isTypeDimNullable = false;
            dateDimCol = "TrnDate".ToUpperInvariant();
            typeDimCol = EntityMetaDataManager.EntityMetaData(typeof(BnkStatementType)).PKName;
            balanceFlagCol = "UseInBalanceVal".ToUpperInvariant();
        }
    }
}
