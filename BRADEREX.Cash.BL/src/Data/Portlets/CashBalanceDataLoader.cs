/*
 * Builds and runs one SQL query that returns converted account balances per period, optionally
 * split into account groups. PrepareData2 has the balance repository prepare impacts for the
 * accounts and date range, then prepares rates. GetBalancesByDates joins the impact table with
 * RATES_TMPTABLE, which it does not fill itself. Periods become rows of a VALUES table aliased
 * stp, and each group becomes one subquery column; ReadDecimalsWithPrev turns the result into a
 * period-by-group matrix.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.Portlets
{
    /// <summary>
    /// Загрузчик данных для дашборда-куба баланса счетов.
    /// </summary>
    class CashBalanceDataLoader : FlowCashDataLoader
    {
        public CashBalanceDataLoader(BaseDataLoaderConfig<CashFlowStatus> config) : base(config, false, false)  
        { }

        public void PrepareData2(DateTime fromDate, DateTime toDate)
        {
            var accstIds = this.Accounts.Select(x => x.Id);
            IocContainer.Get<IAccountCfBalanceRepository>().PrepareImapactsForCube(this.GetBalType(), accstIds, fromDate, toDate);

            this.PrepareRates();
        }

        protected override string GetTempTablesSQL()
        {
            return string.Empty;
        }

        /// <summary>
        /// Renders ids as a parenthesized SQL list, e.g. 1, 2, 3 becomes "(1, 2, 3)".
        /// </summary>
        private static string RepresentSQLArray<T>(IEnumerable<T> ids)
            where T : struct
        {
            return "(" + string.Join(", ", ids) + ")";
        }

        public decimal[,] GetBalancesByDates(IList<ICashGridPeriod> cols, IReadOnlyCollection<IEnumerable<long>> accsIds)
        {
            if (cols == null) throw new ArgumentNullException(nameof(cols));

            var entityMetaData = EntityMetaDataManager.EntityMetaData(ImpactType);
            var codeMeta = GetCodeMetadata();
            var cashEmd = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
            var accEmd = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
            var cuEmd = EntityMetaDataManager.EntityMetaData(typeof(Currency));
            var relAccsToCur = accEmd.Relations.FirstOrDefault(x => x.Value.PropertyName == "Currency").Value;
            var sbFrom = PooledLargeStringBuilder.Get().Append("FROM ( VALUES ");
            // The first period's step is applied to every period, so cols must be non-empty.
            var step = cols[0].Step;
            foreach (var col in cols)
            {
                // Day periods supply only StartDate, other steps add EndDate to match the stp
                // column list; the trailing comma is cut later.
                sbFrom.AppendLine(step == CashDateStep.Day
                    ? $"({SlidingDateCalculator.ConvertDateToSQLDateStr(col.StartDate)})," :
                    $"({SlidingDateCalculator.ConvertDateToSQLDateStr(col.StartDate)}, {SlidingDateCalculator.ConvertDateToSQLDateStr(col.EndDate)}),");
            }
            var sbMailSelect = PooledLargeStringBuilder.Get();
            var i = 0;
            // The do-while runs at least once, so a null accsIds gives a single unfiltered
            // subquery; otherwise i indexes one subquery per group.
            do
            {
                // Sums AmountAgr times the RT.AVG rate per date within the period, and TOP 1 with
                // descending date order keeps only the latest date's total; a period with no rows
                // yields NULL.
                sbMailSelect.AppendLine($@"(
SELECT TOP 1 ROUND(ISNULL(SUM(
    {"AmountAgr".ToUpperInvariant()}*RT.AVG
),0), " + DecimalsNumber.ToStringInvariant() + @") AS AMOUNT
FROM " + entityMetaData.TableName + " CFL" + @"
    JOIN " + accEmd.TableName + " ACC ON CFL." + cashEmd.PKName + " = ACC." + accEmd.PKName + @"
    JOIN " + RATES_TMPTABLE + " RT ON ACC." + relAccsToCur.DBColName + " " + "COLLATE DATABASE_DEFAULT" + " = RT." + cuEmd.PKName + " " + "COLLATE DATABASE_DEFAULT" + @"
    LEFT JOIN " + codeMeta.TableName + " FCD ON CFL." + codeMeta.PKName + " = FCD." + codeMeta.PKName + @"
WHERE " + GetDateSQLFilter(step, "stp", "CFL") + @"
" + (accsIds != null ? "  AND CFL." + cashEmd.PKName + " IN " + RepresentSQLArray(accsIds.ElementAt(i)) + " " : string.Empty) + @"
    and " + GetStatusSQLFilter() + @"
group by CFL." + GetDateColName() + " order by CFL." + GetDateColName() + @" desc
),");
                i++;
            } while (accsIds != null && i < accsIds.Count);
            
            var fromStatement = PooledLargeStringBuilder.GetStringAndRelease(sbFrom);
            var statementEndDateDeclaration = step == CashDateStep.Day ? string.Empty : ", EndDate";
            var selectStatement = PooledLargeStringBuilder.GetStringAndRelease(sbMailSelect);
            // Strips the trailing commas left by the last VALUES row and the last subquery.
            var lastVarIndex = fromStatement.LastIndexOf(',');
            var lastPartIndex = selectStatement.LastIndexOf(',');
            var sqlStringWithoutReconciliationFilters = "SELECT " + selectStatement.Remove(lastPartIndex) + Environment.NewLine +
                                                        fromStatement.Remove(lastVarIndex) + ") AS stp (StartDate" + statementEndDateDeclaration + ") ";

            // Equals the number of subquery columns, one when accsIds is null.
            var groupsCount = accsIds != null ? accsIds.Count : 1;

            return ReadDecimalsWithPrev(sqlStringWithoutReconciliationFilters, groupsCount, cols.Count);
        }


        /// <summary>
        /// Fills balances[period, group] in reader order, and a NULL copies the previous period's
        /// value, or 0 in the first period: 5, NULL, 7 becomes 5, 5, 7. Missing rows stay 0.
        /// </summary>
        private static decimal[,] ReadDecimalsWithPrev(string sql, int groupsCount, int stepsCount)
        {
            using (IDataReader result = IocContainer.Get<ISessionHelper>()
                .CreateCommand(sql).ExecuteReader())
            {
                var balances = new decimal[stepsCount, groupsCount];
                for (int col = 0; result.Read() && col < stepsCount; col++)
                {
                    for (int row = 0; row < groupsCount; row++)
                    {
                        balances[col, row] = !result.IsDBNull(row)
                            ? result.GetDecimal(row) : col > 0 ? balances[col - 1, row] : decimal.Zero;
                    }
                }
                return balances;
            }
        }
        
        /// <summary>
        /// Day matches one date exactly, and other steps match the inclusive StartDate to EndDate
        /// range.
        /// </summary>
        protected string GetDateSQLFilter(CashDateStep step, string aliasForDates, string alias = "CFL")
        {
            return step == CashDateStep.Day ?
                $" {alias}.{GetDateColName()} = {aliasForDates}.StartDate " :
                $" {alias}.{GetDateColName()} >= {aliasForDates}.StartDate AND {alias}.{GetDateColName()} <= {aliasForDates}.EndDate ";
        }
    }
}
