/*
 * Loads bank balances per account for the cash grid. With the CalculatedBalance provider, it uses
 * the base loader's rows plus an aggregate of everything dated before the first column. Any other
 * provider takes the last bank file statement per period. The estimated-treasury flag, fixed in
 * the constructor, switches the impact entity, the status column, the amount sign and the
 * aggregate query. GetInitialBalance and GetInitialData then read the loaded data for one account
 * key. Both SQL paths select from the session temp tables #CS_CPW_PERIOD and #CS_CPW_RATE.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;

#endregion

namespace BRADEREX.Cash.BL.Data.Balances
{

  public class BankBalanceDataLoader : BaseDataLoader<ReconciledEntityDefStatus>
  {
    private readonly BankBalanceProvider _bankBalanceProvider;
    private readonly bool _isForEstimatedTreasury;

    public BankBalanceDataLoader(
      BaseDataLoaderConfig<ReconciledEntityDefStatus> config
    , BankBalanceProvider bankBalanceProvider
    , bool isForEstimatedTreasury
    )
    : base(config)
    {
      _isForEstimatedTreasury = isForEstimatedTreasury;
      // Estimated treasury streams BankTransaction rows; otherwise the balance-impact entity is
      // the stream.
      ImpactType = _isForEstimatedTreasury ? typeof(BankTransaction) : typeof(CashBnkBalanceImpactI);
      _bankBalanceProvider = bankBalanceProvider;
    }

    public override void PrepareImapactsForCube(DateTime fromDate, DateTime toDate)
    {
      // Estimated treasury skips cube preparation. Otherwise the repository prepares impacts for
      // the account ids over the range, using the balance type from the date type.
      if(_isForEstimatedTreasury)
      {
        return;
      }

      IocContainer.Get<IAccountBnkBalanceRepository>().PrepareImapactsForCube( GetBalType()
                                                                             , Accounts.Select(x => x.Id)
                                                                             , fromDate
                                                                             , toDate);
    }

    public decimal?[] GetInitialBalance(string key, bool loadFull)
    {
      // With no accounts, a single zero is returned instead of one value per column.
      if(Accounts.Count == 0)
      {
        return new decimal?[] { decimal.Zero };
      }

      if(_bankBalanceProvider == BankBalanceProvider.CalculatedBalance)
      {
        // A single value comes from the aggregated totals for the account rather than per-column
        // values.
        return new decimal?[1] { GetTotalAgrByAcc(key, loadFull) };
      }

      var arr = new decimal?[Columns.Count];
      var relevantRows = RawData.Where(x => x.Account == key).ToList();

      for(var i = 0; i < Columns.Count; i++)
      {
        // Each column gets null when the account has no row for that period, else the sum of its
        // rows. For example, rows (period 0, 100) and (period 0, 20) with two columns give [120,
        // null].
        arr[i] = relevantRows.All(x => x.Period != i) ? (decimal?)null : relevantRows.Where(x => x.Period == i).Sum(x => x.Amount);
      }

      return arr;
    }

    public CashGridDataItem GetInitialData(string key, IReadOnlyList<string> codes, bool onlyHeader)
    {
      if(Accounts.Count == 0)
      {
        // Without accounts there is nothing to show, so null is returned. First throws when no
        // account's master code equals key.
        return null;
      }

      var acc = Accounts.First(a => a.Master.Code == key);

      var item = new CashGridDataItem
                 {
                   Code = acc.Master.Code,
                   Name = acc.Master.Code,
                   Totals = onlyHeader ? new decimal[Columns.Count] : GetTotalByCodesByGroupings(codes, key, 0, new string[0]) // no need for header items to load all their balances
                 };
      return item;
    }

    protected BalTypeCashBnk GetBalType()
    {
      // Transaction dates map to TransTp; any other date type maps to ValueTp.
      return DateType == CashDateType.Transaction ? BalTypeCashBnk.TransTp : BalTypeCashBnk.ValueTp;
    }

    protected override EntityMapMetaData GetCodeMetadata()
    {
      return EntityMetaDataManager.EntityMetaData(typeof(BnkStatementType));    
    }

    protected override string GetStatusColName()
    {
      return _isForEstimatedTreasury
               ? /*Status property in EstTreasury =>*/ "RecState".ToUpperInvariant()
               : /*Status property in BnkStatement =>*/ "Status".ToUpperInvariant();
    }

    protected override string GetCodesSQLFilter(IReadOnlyList<string> codes, bool includeSysCode = false)
    {
      // No SQL code filter and no code filtering of raw rows apply in this loader.
      return string.Empty;
    }

    protected override IQueryable<CashGridRawData<ReconciledEntityDefStatus>> GetFilteredByCodes(
      IQueryable<CashGridRawData<ReconciledEntityDefStatus>> q
    , IReadOnlyList<string> codes
    )
    {
      return q;
    }

    protected override int FillDimensionsData(IDataReader r, CashGridRawData<ReconciledEntityDefStatus> item, int index)
    {
      if(r == null)
      {
        throw new ArgumentNullException("r");
      }

      if(item == null)
      {
        throw new ArgumentNullException("item");
      }

      // The account code sits in the column after the base dimensions, matching the ",ACC.CODE"
      // that GetDimensionsSQL appends. The returned index is the last column read.
      index = base.FillDimensionsData(r, item, index);
      item.Account = r.GetString(++index);

      return index;
    }

    protected override string GetDimensionsSQL()
    {
      // The appended column order must stay in step with FillDimensionsData, which reads it by
      // position.
      return base.GetDimensionsSQL() + ",ACC.CODE";
    }

    protected override IQueryable<CashGridRawData<ReconciledEntityDefStatus>> GetFilteredByParam(
      IQueryable<CashGridRawData<ReconciledEntityDefStatus>> q
    , string param
    )
    {
      return q.Where(x => x.Account == param);
    }

    protected override string GetAmountSQLSelect()
    {
      // Debit rows become negative; for example, Amount 50 with IsDebit = 1 selects -50.
      var result = _isForEstimatedTreasury
                     ? $@"(CASE WHEN {"IsDebit".ToUpperInvariant()} = 1 THEN -1 ELSE 1 END)*{"Amount".ToUpperInvariant()}"
                     : base.GetAmountSQLSelect();

      return result;
    }

    public override void LoadRawData()
    {
      // Any provider other than CalculatedBalance reads closing balances from bank file
      // statements.
      if(_bankBalanceProvider == BankBalanceProvider.CalculatedBalance)
      {
        base.LoadRawData();
        LoadRawAgrData();
      }
      else
      {
        LoadRawDataForCalculatedBalance();
      }
    }

    private void LoadRawDataForCalculatedBalance()
    {
      // No query is run without accounts; an empty list keeps later reads of RawData working.
      if(Accounts.Count == 0)
      {
        RawData = new List<CashGridRawData<ReconciledEntityDefStatus>>();
        return;
      }

      // The SQL signs the closing amount by its credit indicator (credit positive, otherwise
      // negative). It converts the amount with the average rate, rounds it to DecimalsNumber and
      // limits rows to the inlined list of account ids.
      var streamMeta = EntityMetaDataManager.EntityMetaData(typeof(BnkFileStatement));
      var accountMeta = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
      var currencyStreamMeta = EntityMetaDataManager.EntityMetaData(typeof(Currency));
      var currencyGridMeta = accountMeta.Relations.FirstOrDefault(x => x.Value.PropertyName == "Currency").Value;

      // for every period get latest BnkFileStatement (it contains balances at the end of the day)
      // there might be many BnkFileStatements for one day - CreationDateTime is used to find latest
      var cmdTxt = $@"
WITH summary AS (
    SELECT
        PRD.PERIOD_ID
        ,ROUND(
            (CASE WHEN {"ClosingBalanceCreditIndicator".ToUpperInvariant()} = 1 THEN 1 ELSE -1 END)*{"ClosingBalanceAmount".ToUpperInvariant()}*RT.AVG
        , {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
        {GetDimensionsSQL()}
        ,row_number() OVER (PARTITION BY PRD.PERIOD_ID{GetDimensionsSQL()} ORDER BY CFL.{"CreationDateTime".ToUpperInvariant()} DESC) as row_num
    FROM #CS_CPW_PERIOD PRD
        JOIN {streamMeta.TableName} CFL ON convert(date, CFL.{"ClosingBalanceDateTime".ToUpperInvariant()}) between PRD.STARTDATE and PRD.ENDDATE
        JOIN {accountMeta.TableName} ACC ON CFL.{accountMeta.PKName} = ACC.{accountMeta.PKName}
        JOIN #CS_CPW_RATE RT ON ACC.{currencyGridMeta.DBColName} COLLATE DATABASE_DEFAULT = RT.{currencyStreamMeta.PKName} COLLATE DATABASE_DEFAULT
    WHERE 
        ACC.{accountMeta.PKName} in ({string.Join(", ", Accounts.Select(a => $"'{a.Id.ToStringInvariant()}'"))})
)
SELECT s.*
    FROM summary s
    WHERE s.row_num = 1
    ORDER BY s.PERIOD_ID ASC
";

      RawData = new List<CashGridRawData<ReconciledEntityDefStatus>>();

      using(var r = IocContainer.Get<ISessionHelper>().CreateCommand(cmdTxt).ExecuteReader())
      {
        while(r.Read())
        {
          var col = 0;
          // Columns are read by position in the order PERIOD_ID, AMOUNT, then the dimensions. The
          // dimensions start after column 1, so row_num at the end is never read.
          var row = new CashGridRawData<ReconciledEntityDefStatus>
                    {
                      Period = r.GetInt16(col),
                      Amount = r.GetDecimal(++col) // Amount is equal to what Balance shows in a Grid
                    };

          FillDimensionsData(r, row, col);

          RawData.Add(row);
        }
      }
    }

    protected override void LoadRawAgrData()
    {
      // Without estimated treasury, the base aggregate query is used unchanged.
      if(!_isForEstimatedTreasury)
      {
        base.LoadRawAgrData();
        return;
      }

      var streamMeta = EntityMetaDataManager.EntityMetaData(ImpactType);
      var codeMeta = GetCodeMetadata();
      var accCfMeta = EntityMetaDataManager.EntityMetaData(typeof(Account2Cash));
      var accountMeta = EntityMetaDataManager.EntityMetaData(typeof(AccountBase));
      var currencyStreamMeta = EntityMetaDataManager.EntityMetaData(typeof(Currency));
      var currencyGridMeta = accountMeta.Relations.First(x => x.Value.PropertyName == "Currency").Value;

      var streamAmount = GetAmountSQLSelect();
      string streamRate;
      if(RateType == RateTypeOptions.AskBid)
      {
        // With AskBid rates, debit rows use the bid rate and others the ask rate; otherwise the
        // average rate applies.
        streamRate = $@"
        (CASE
            WHEN {"IsDebit".ToUpperInvariant()} = 1 THEN RT.BID
            ELSE RT.ASK
        END)
";
      }
      else
      {
        streamRate = "RT.AVG";
      }

      // This sums signed amount times rate for all rows dated before the first column's start,
      // grouped by account, code and status. It gives the balance carried into the grid, and
      // ISNULL turns an empty sum into 0.
      var cmdTxt = $@"
SELECT ROUND(ISNULL(SUM({streamAmount}*{streamRate}),0), {DecimalsNumber.ToStringInvariant()}) AS AMOUNT
    , ACC.CODE, FCD.CODE, CFL.{GetStatusColName()}
FROM {streamMeta.TableName} CFL
    JOIN {accountMeta.TableName} ACC ON CFL.{accCfMeta.PKName} = ACC.{accountMeta.PKName}
    JOIN #CS_CPW_RATE RT ON ACC.{currencyGridMeta.DBColName} COLLATE DATABASE_DEFAULT = RT.{currencyStreamMeta.PKName} COLLATE DATABASE_DEFAULT
    LEFT JOIN {codeMeta.TableName} FCD ON CFL.{codeMeta.PKName} = FCD.{codeMeta.PKName}
WHERE CFL.{GetDateColName()} < {SlidingDateCalculator.ConvertDateToSQLDateStr(Columns[0].StartDate)}
GROUP BY ACC.CODE, FCD.CODE, CFL.{GetStatusColName()}
";
      RawAgrData = new List<CashGridRawData<ReconciledEntityDefStatus>>();
      using(var r = IocContainer.Get<ISessionHelper>().CreateCommand(cmdTxt).ExecuteReader())
      {
        while(r.Read())
        {
          var col = 0;
          var row = new CashGridRawData<ReconciledEntityDefStatus>
                    {
                      Amount = r.GetDecimal(col),
                      Account = r.GetString(++col),
                      Code = r.IsDBNull(++col) ? "CPW_BC_EMPTY" : r.GetString(col),
                      Status = (ReconciledEntityDefStatus)Enum.ToObject(typeof(ReconciledEntityDefStatus), r.GetByte(++col))
                    };

          RawAgrData.Add(row);
        }
      }
    }
  }
}
