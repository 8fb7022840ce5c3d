/*
 * Loads cash-flow amounts from the database into RawData, grouped by period, code, status and
 * account and converted with bid or ask rates, then builds grid rows by filtering that list in
 * memory. PrepareData runs PrepareRates before LoadRawData, and every total read by
 * GetActualsByCodeAndAccs and GetForecastsByCodeAndAccs comes from RawData, so LoadRawData must
 * have run first. The query adds, for each unreconciled cash flow that is now Actual, its latest
 * Original or Confirmed revision from the audit table, reported with status Original. This lets
 * actuals and the forecasts they replaced be shown side by side.
 */
using BRADEREX.Cash.BL.Data.CPW;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BRADEREX.Cash.BL.Data.ActualForecastBalances
{
	public abstract class BaseAFCashDataLoader<TCode, TCodeId> : BaseCashDataLoader<TCode, TCodeId>,
		IAFFlowFlowCashDataLoader where TCode : EntityVersioned<TCodeId>, IEntityWithCode
		where TCodeId : System.IEquatable<TCodeId>
	{
		protected BaseAFCashDataLoader(BaseDataLoaderConfig<CashFlowStatus> config, bool loadAllRows, bool showCodeDescr)
			: base(config, loadAllRows, showCodeDescr)
		{
			// LoadRawData reads table and key names from the metadata of this type.
			ImpactType = typeof(CashFlow);
		}

		public override void PrepareData(System.DateTime fromDate, System.DateTime toDate)
		{
			// PrepareRates runs first because LoadRawData's query joins the #CS_CPW_RATE table by
			// account currency.
			this.PrepareRates();
			this.LoadRawData();
		}

		public override CashGridDataItem GetInitialData(
			string key,
			BRADEREX.GeneralSetup.BL.TrxDirection direction,
			IReadOnlyList<string> codes,
			bool onlyHeader)
		{
			// With no accounts there is no header row, and callers get null. Otherwise the
			// header's Totals are a zero-filled array with one slot per column.
			if (this.Accounts.Count == 0)
				return null;
			CashGridDataItem cashGridDataItem = new CashGridDataItem();
			cashGridDataItem.Code = key;
			cashGridDataItem.Name = direction == TrxDirection.Debit ? SR.Disbursement : SR.Receipt;
			cashGridDataItem.Totals = new decimal[this.Columns.Count];
			cashGridDataItem.Direction = direction;
			return cashGridDataItem;
		}

		public CashGridDataItem GetActualsByCodeAndAccs(
			string code,
			IEnumerable<BRADEREX.Cash.BL.Setup.Account2Cash> accs)
		{
			CashGridDataItem actualsByCodeAndAccs = new CashGridDataItem();
			actualsByCodeAndAccs.Code = code;
			actualsByCodeAndAccs.Name = code;
			// Actuals take only rows with status Actual, and Direction is set to Credit whatever
			// the code's own direction.
			actualsByCodeAndAccs.Totals = this.GetTotalByDateByCodes(new List<string>()
			{
				code
			}, accs, new List<CashFlowStatus>()
			{
		  CashFlowStatus.Actual
			});
			actualsByCodeAndAccs.Direction = TrxDirection.Credit;
			return actualsByCodeAndAccs;
		}

		public CashGridDataItem GetForecastsByCodeAndAccs(
			string code,
			IEnumerable<BRADEREX.Cash.BL.Setup.Account2Cash> accs)
		{
			CashGridDataItem forecastsByCodeAndAccs = new CashGridDataItem();
			forecastsByCodeAndAccs.Code = code;
			forecastsByCodeAndAccs.Name = code;
			// Forecasts take Original and Confirmed rows. These include the audit revisions that
			// the query relabels as Original for cash flows that have since become Actual.
			forecastsByCodeAndAccs.Totals = this.GetTotalByDateByCodes(new List<string>()
			{
				code
			}, accs, new List<CashFlowStatus>()
			{
		  CashFlowStatus.Original,
		  CashFlowStatus.Confirmed
			});
			forecastsByCodeAndAccs.Direction = TrxDirection.Credit;
			return forecastsByCodeAndAccs;
		}

		public override void LoadRawData()
		{
			EntityMapMetaData impactMetaData = EntityMetaDataManager.EntityMetaData(ImpactType);
			EntityMapMetaData codeMetadata = GetCodeMetadata();
			EntityMapMetaData account2CashMetaData = EntityMetaDataManager.EntityMetaData(typeof(BRADEREX.Cash.BL.Setup.Account2Cash));
			EntityMapMetaData accountMetaData = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
			EntityMapMetaData currencyMetaData = EntityMetaDataManager.EntityMetaData(typeof(Currency));
			// The account relation whose property is named Currency supplies the account column
			// that is matched against the rate table's currency key.
			EntityMapMetaDataRel accountCurrencyRel = accountMetaData.Relations
					.FirstOrDefault((x) => x.Value.PropertyName == "Currency")
					.Value;
			var accountSqlFilter = this.GetAccountSQLFilter(this.Accounts);
			// Only cash flows in these reconciliation states contribute their earlier forecast
			// revision in the query's second branch.
			List<ReconciledEntityState> reconciledEntityStateList = new List<ReconciledEntityState>()
			{
		  ReconciledEntityState.NotReconciled,
		  ReconciledEntityState.PreReconciled
			};
			
			// Each amount is multiplied by BID when DIRECTION is 1 and by ASK otherwise, so 100 at
			// a BID of 1.1 becomes 110. The sum per group is rounded to DecimalsNumber places. The
			// first branch places each current cash flow in the period that contains its date. The
			// second branch ranks audit rows by REV descending per key, keeps the latest Original
			// or Confirmed one, and uses that revision's date and code. It keeps it only where the
			// current row is Actual and in an allowed reconciliation state.
			string sql = $"\r\nSELECT\r\n    PERIOD_ID,\r\n    ROUND(ISNULL(SUM({"Amount".ToUpperInvariant()}),0), {this.DecimalsNumber.ToStringInvariant()}),\r\n    CODE,\r\n    {"Status".ToUpperInvariant()},\r\n    ACC_CODE\r\nFROM \r\n(\r\n    select {"Amount".ToUpperInvariant()}*(CASE WHEN {this.GetDirectionTableAlias()}.DIRECTION = 1 THEN RT.BID ELSE RT.ASK END) as AMOUNT,\r\n        PRD.PERIOD_ID,\r\n        FCD.CODE,\r\n        CFL.{"Status".ToUpperInvariant()},\r\n        ACC.CODE ACC_CODE\r\n    FROM #CS_CPW_PERIOD PRD\r\n        JOIN {impactMetaData.TableName} CFL ON CFL.{this.GetDateColName()} between STARTDATE and ENDDATE\r\n        JOIN {accountMetaData.TableName} ACC ON CFL.{account2CashMetaData.PKName} = ACC.{accountMetaData.PKName}\r\n        JOIN #CS_CPW_RATE RT ON ACC.{accountCurrencyRel.DBColName} COLLATE DATABASE_DEFAULT = RT.{currencyMetaData.PKName} COLLATE DATABASE_DEFAULT\r\n        LEFT JOIN {codeMetadata.TableName} FCD ON CFL.{codeMetadata.PKName} = FCD.{codeMetadata.PKName}\r\n        {this.GetCodeSQLJoin()}\r\n    WHERE CFL.{impactMetaData.PKName} > 0 \r\n        AND CFL.{account2CashMetaData.PKName} {accountSqlFilter}\r\n        {this.GetCodesSQLFilter(this.Codes, false)}\r\nUNION ALL\r\n    select CFL_A.{"Amount".ToUpperInvariant()}*(CASE WHEN {this.GetDirectionTableAlias()}.DIRECTION = 1 THEN RT.BID ELSE RT.ASK END) as AMOUNT,\r\n        PRD.PERIOD_ID,\r\n        FCD.CODE,\r\n        CAST({CashFlowStatus.Original.ToStringEnumVal()} as tinyint) {"Status".ToUpperInvariant()},\r\n        ACC.CODE ACC_CODE\r\n    FROM {impactMetaData.TableName} CFL \r\n        JOIN {accountMetaData.TableName} ACC ON CFL.{account2CashMetaData.PKName} = ACC.{accountMetaData.PKName}\r\n        JOIN #CS_CPW_RATE RT ON ACC.{accountCurrencyRel.DBColName} COLLATE DATABASE_DEFAULT = RT.{currencyMetaData.PKName} COLLATE DATABASE_DEFAULT\r\n        JOIN (select * from (\r\n                select *, row_number() over (partition by {impactMetaData.PKName} order by REV desc) as row_num\r\n                from {impactMetaData.TableName}_A where {this.GetStatusSQLFilter(new List<CashFlowStatus>() { CashFlowStatus.Original, CashFlowStatus.Confirmed }, true)}\r\n            ) as LAST_CFL where LAST_CFL.row_num = 1\r\n        ) as CFL_A on CFL.{impactMetaData.PKName} = CFL_A.{impactMetaData.PKName}\r\n        RIGHT JOIN #CS_CPW_PERIOD PRD ON CFL_A.{this.GetDateColName()} between STARTDATE and ENDDATE\r\n        LEFT JOIN {codeMetadata.TableName} FCD ON CFL_A.{codeMetadata.PKName} = FCD.{codeMetadata.PKName}\r\n        {this.GetCodeSQLJoin()}\r\n    WHERE\r\n        CFL.{impactMetaData.PKName} > 0 \r\n        AND {this.GetRecStateSQLFilter(reconciledEntityStateList)}\r\n        and CFL.{account2CashMetaData.PKName} {accountSqlFilter}\r\n        {this.GetCodesSQLFilter(this.Codes, false)}\r\n        and {this.GetStatusSQLFilter(new List<CashFlowStatus>() { CashFlowStatus.Actual })}\r\n) a\r\ngroup by PERIOD_ID, CODE, {"Status".ToUpperInvariant()}, ACC_CODE\r\norder by PERIOD_ID asc;\r\n";
			// Each call replaces RawData instead of appending, so repeated loads do not double the
			// totals.
			this.RawData = new List<CashGridRawData<CashFlowStatus>>();
			
			using (IDataReader reader = IocContainer.Get<ISessionHelper>().CreateCommand(sql).ExecuteReader())
			{
				while (reader.Read())
				{
					CashGridRawData<CashFlowStatus> gridRecord = new CashGridRawData<CashFlowStatus>()
					{
						Period = reader.GetInt16(0)
					};
					gridRecord.Amount = reader.GetDecimal(1);
					// A cash flow whose code finds no match in the LEFT JOIN comes back as NULL
					// and is stored under the fixed code CPW_BC_EMPTY, so Code is never null.
					gridRecord.Code = reader.IsDBNull(2) ? "CPW_BC_EMPTY" : reader.GetString(2);
					// Both union branches yield STATUS as a tinyint, which is why GetByte can read
					// it for every row.
					gridRecord.Status = (CashFlowStatus)reader.GetByte(3);
					gridRecord.Account = reader.GetString(4);
					this.RawData.Add(gridRecord);
				}
			}
		}

		/// <summary>
		/// Column index i collects rows whose Period equals i. For example, with three columns and
		/// rows (Period 0, 5), (0, 7) and (2, 1), the result is [12, 0, 1]. Rows whose period is
		/// outside the column range are ignored, and an empty match leaves zeros.
		/// </summary>
		protected decimal[] GetTotalByDateByCodes(
			IReadOnlyList<string> codes,
			IEnumerable<BRADEREX.Cash.BL.Setup.Account2Cash> accs,
			IList<CashFlowStatus> statuses)
		{
			decimal[] totals = new decimal[this.Columns.Count];
			IQueryable<CashGridRawData<CashFlowStatus>> queryable = this.GetFilteredByCodes(this.RawData.AsQueryable(), codes);
			IQueryable<CashGridRawData<CashFlowStatus>> q = this.GetFilteredByAcc(queryable, accs);
			IQueryable<CashGridRawData<CashFlowStatus>> filteredByStatus = this.GetFilteredByStatus(q, statuses);
			// Each column re-scans the whole filtered sequence, so the cost grows with columns
			// times rows.
			for (int i = 0; i < this.Columns.Count; ++i)
				totals[i] = filteredByStatus.Where((x) => x.Period == i)
							.Sum((x) => x.Amount);
			return totals;
		}

		protected IQueryable<CashGridRawData<CashFlowStatus>> GetFilteredByAcc(
			IQueryable<CashGridRawData<CashFlowStatus>> q,
			IEnumerable<BRADEREX.Cash.BL.Setup.Account2Cash> accs)
		{
			// Rows are matched on the account's Master.Code because RawData.Account holds
			// ACC.CODE. The SQL account filter uses Account2Cash.Id instead.
			string[] accCodes = accs.Select((a) => a.Master.Code).ToArray<string>();
			return q.Where<CashGridRawData<CashFlowStatus>>((x) => accCodes.Contains<string>(x.Account));
		}

		protected IQueryable<CashGridRawData<CashFlowStatus>> GetFilteredByStatus(
			IQueryable<CashGridRawData<CashFlowStatus>> q,
			IList<CashFlowStatus> statuses)
		{
			// An empty status list matches no rows, so every total becomes zero.
			return q.Where<CashGridRawData<CashFlowStatus>>((x) => statuses.Contains(x.Status));
		}

		protected string GetAccountSQLFilter(IEnumerable<BRADEREX.Cash.BL.Setup.Account2Cash> accounts)
		{
			// This builds a quoted list of Ids such as in ('1','2'), which is appended directly
			// after a column name.
			return $"in ({string.Join(",", accounts.Select((a) => $"'{a.Id.ToStringInvariant()}'").ToArray<string>())})";
		}

		protected string GetStatusSQLFilter(
			IList<CashFlowStatus> statuses,
			bool skipAlias = false)
		{
			string alias = skipAlias ? string.Empty : "CFL.";
			string column = "Status".ToUpperInvariant();
			// Statuses are written as their byte values. Passing skipAlias drops the CFL. prefix,
			// as the audit subquery does, because it has no alias.
			string values = string.Join<byte>(",", statuses.Select((a) => (byte)a).ToArray<byte>());
			return $"{alias}{column} in ({values})";
		}

		protected string GetRecStateSQLFilter(IList<ReconciledEntityState> states, bool skipAlias = false)
		{
			string alias = skipAlias ? string.Empty : "CFL.";
			string column = "RecState".ToUpperInvariant();
			// This produces RECSTATE in (...) with each reconciliation state written as its byte
			// value.
			string values = string.Join<byte>(",", states.Select((ReconciledEntityState a) => (byte)a).ToArray<byte>());
			return $"{alias}{column} in ({values})";
		}
	}
}
