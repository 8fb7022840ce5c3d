/*
 * Loads budget flows for day-position columns, where each column is tied to its own set of
 * accounts rather than a date range. The periods temp table maps each account id to its column
 * index, and flows are joined to periods by account. GetTotalAgr sums AmountAgr times the average
 * rate for flows dated the day before the first column, one row per period. GetDateSQLFilter
 * restricts other queries to the first column's start date.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.CPW
{
	public class BudgetDayPositionDataLoader : BudgetCashDataLoader
	{
		public BudgetDayPositionDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr)
			: base(config, loadAllRows, showCodeDescr)
		{
		}

		protected override IQueryable<CashFlow> GetFilteredByAcc(IQueryable<CashFlow> q,
			ICashGridPeriod date, string param)
		{
			if (date == null) throw new ArgumentNullException(nameof(date));

			// The period must be a CashDayPositionGridPeriod or the cast throws. Flows are matched
			// on that period's account ids.
			var accIds = ((CashDayPositionGridPeriod)date).Accounts.Select(a => a.Id).ToArray();

			return q.Where(c => accIds.Contains(c.Account.Id));
		}

		protected override decimal[] GetTotalAgr(bool loadFull)
		{
			var flowMD = EntityMetaDataManager.EntityMetaData(this.ImpactType);
			var codeMD = GetCodeMetadata();
			var account2CashMD = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
			var accountMD = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
			var currencyMD = EntityMetaDataManager.EntityMetaData(typeof(Currency));
			var accountCurrencyRel =
				accountMD.Relations.FirstOrDefault(x => x.Value.PropertyName == "Currency").Value;

			// A full load skips the code and status filters.
			var filter = loadFull
				? string.Empty
				: $@"{GetCodesSQLFilter(this.Codes, true)} and {GetStatusSQLFilter()}";

			// LEFT JOINs from the periods table keep every account row. Rows without a flow pass
			// the WHERE through the null test, and ISNULL turns an empty sum into 0. Grouping and
			// ordering by PERIOD_ID puts the result rows in column order.
			var sql = $@"
SELECT ROUND(ISNULL(SUM({"AmountAgr".ToUpperInvariant()}*RT.AVG),0), {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
FROM #CS_CPW_PERIOD PRD
    LEFT JOIN {flowMD.TableName} CFL ON {GetPeriodsSQLJoinCondition()}
    LEFT JOIN {accountMD.TableName} ACC ON CFL.{account2CashMD.PKName} = ACC.{accountMD.PKName}
    LEFT JOIN #CS_CPW_RATE RT ON ACC.{accountCurrencyRel.DBColName} COLLATE DATABASE_DEFAULT = RT.{currencyMD.PKName} COLLATE DATABASE_DEFAULT
    LEFT JOIN {codeMD.TableName} FCD ON CFL.{codeMD.PKName} = FCD.{codeMD.PKName}
WHERE CFL.{account2CashMD.PKName} is null or
    (CFL.{GetDateColName()} = {MiroLin.BL.SlidingDate.SlidingDateCalculator.ConvertDateToSQLDateStr(Columns[0].StartDate.AddDays(-1))}
    {filter})
group by PRD.PERIOD_ID order by PRD.PERIOD_ID asc
";

			return ReadDecimalRows(sql, this.Columns.Count);
		}

		protected override string GetTempTablesSQL()
		{
			// ACCID is the primary key, so an account may appear in only one column; a repeated
			// account makes the insert fail.
			var script = PooledStringBuilder.Get(512)
			                                .Append(@"
IF OBJECT_ID('tempdb..")
			                                .Append(PERIODS_TMPTABLE)
			                                .Append(@"') IS NOT NULL DROP TABLE ")
			                                .Append(PERIODS_TMPTABLE)
			                                .Append(@";
CREATE TABLE ").Append(PERIODS_TMPTABLE).Append(@" (
    PERIOD_ID SMALLINT NOT NULL,
    ACCID BIGINT NOT NULL,
    PRIMARY KEY (ACCID)
);

INSERT INTO ").Append(PERIODS_TMPTABLE).Append(@"
VALUES ");

			// One VALUES tuple is written per account of each column. For example, column 0 with
			// accounts 5 and 7 gives "(0, '5'),(0, '7'),".
			for (var i = 0; i < this.Columns.Count; i++)
			{
				foreach (var period in ((CashDayPositionGridPeriod) this.Columns[i]).Accounts)
					script.Append('(').Append(i.ToStringInvariant())
					      .Append(", '").Append(period.Id.ToStringInvariant()).Append("'),");
			}

			// Removes the comma left after the last tuple before the statement terminator.
			script = script.TrimEnd(',');

			script.Append(';');

			// Returns the builder to the pool, so script must not be used after this.
			return script.GetStringAndRelease();
		}

		protected override string GetPeriodsSQLJoinCondition()
		{
			var account2CashMD = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));

			// Flows are tied to a period through their account, matching the ACCID column filled
			// in the temp table.
			return $@"CFL.{account2CashMD.PKName} = PRD.ACCID";
		}

		protected override string GetDateSQLFilter()
		{
			// Unlike the opening total, which uses the day before, this matches the first column's
			// start date exactly.
			return "and CFL." + GetDateColName() + " = " + MiroLin.BL.SlidingDate.SlidingDateCalculator.ConvertDateToSQLDateStr(Columns[0].StartDate);
		}
	}
}
